/*
 * Stand-in for rapi.dll, the Windows CE remote API through which FENLARIA (Rapi.cs) talks to a
 * docked handheld. Neither the library nor a device exists here, so this emulates both:
 * - the device is the folder named by the RAPI_DEVICE environment variable; with no such folder
 *   the connection fails at once;
 * - device paths such as \temp\status.xml map below that folder (the device has a \temp folder);
 * - its registry is the text file registry.txt in that folder, one value a line:
 *   key <TAB> value name <TAB> type <TAB> data, type being dword (decimal or 0x hex), string,
 *   binary (two hex digits a byte) or multi (strings separated by ';');
 * - invoking \temp\FENLARIAGetStatus.dll fails unless that file was put there first; otherwise
 *   the device writes its status document, status.xml in its folder, to \temp\status.xml.
 * Only the functions that Rapi.cs calls are here. Built as librapi.so, which Mono loads for
 * rapi.dll. The mono_* symbols come from the mono executable that loads this library.
 */
#include <fcntl.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>

typedef uint16_t WCHAR;

#define S_OK 0
#define E_FAIL ((int32_t)0x80004005)
#define E_INVALIDARG ((int32_t)0x80070057)
#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_MORE_DATA 234
#define GENERIC_READ 0x80000000u
#define CREATE_ALWAYS 2
#define REG_SZ 1
#define REG_BINARY 3
#define REG_DWORD 4
#define REG_MULTI_SZ 7
#define MAX_KEYS 64

/* The layout Rapi.cs marshals: the result is written across the whole pointer-sized field. */
typedef struct {
	int32_t cbSize;
	void *heRapiInit;
	intptr_t hrRapiInit;
} RAPIINIT;

static char g_device[PATH_MAX];
static char *g_keys[MAX_KEYS];

/* A signaled Mono wait handle, owned from now on by the managed caller that wraps it. */
static void *signaled_event(void)
{
	MonoImage *corlib = mono_get_corlib();
	MonoClass *eventClass = mono_class_from_name(corlib, "System.Threading", "ManualResetEvent");
	MonoClass *waitClass = mono_class_from_name(corlib, "System.Threading", "WaitHandle");
	MonoProperty *handleProp = mono_class_get_property_from_name(waitClass, "Handle");
	MonoObject *ev = mono_object_new(mono_domain_get(), eventClass);
	mono_bool initialState = 1;
	void *ctorArgs[1] = { &initialState };
	mono_runtime_invoke(mono_class_get_method_from_name(eventClass, ".ctor", 1), ev, ctorArgs, NULL);
	void *handle = *(void **)mono_object_unbox(mono_property_get_value(handleProp, ev, NULL, NULL));
	intptr_t invalid = -1;
	void *setArgs[1] = { &invalid };
	mono_property_set_value(handleProp, ev, setArgs, NULL);
	return handle;
}

static void to_utf8(const WCHAR *w, char *out, size_t size)
{
	size_t n = 0;
	for (; *w && n + 4 < size; w++) {
		unsigned c = *w;
		if (c < 0x80) {
			out[n++] = (char)c;
		} else if (c < 0x800) {
			out[n++] = (char)(0xC0 | c >> 6);
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			out[n++] = (char)(0xE0 | c >> 12);
			out[n++] = (char)(0x80 | (c >> 6 & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[n] = 0;
}

/* Appends s as null-terminated UTF-16LE; returns the new length, or -1 when it doesn't fit. */
static int put_utf16(uint8_t *out, int n, int size, const char *s, size_t len)
{
	const unsigned char *p = (const unsigned char *)s, *end = p + len;
	while (p <= end) {
		unsigned c = p < end ? *p : 0;
		if (c >= 0xE0 && p + 2 < end) {
			c = (c & 0x0F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F);
			p += 2;
		} else if (c >= 0xC0 && p + 1 < end) {
			c = (c & 0x1F) << 6 | (p[1] & 0x3F);
			p += 1;
		}
		if (n + 2 > size)
			return -1;
		out[n++] = (uint8_t)c;
		out[n++] = (uint8_t)(c >> 8);
		p++;
	}
	return n;
}

static void device_path(const WCHAR *name, char *out, size_t size)
{
	char rel[PATH_MAX];
	to_utf8(name, rel, sizeof rel);
	for (char *p = rel; *p; p++)
		if (*p == '\\')
			*p = '/';
	snprintf(out, size, "%s%s%s", g_device, rel[0] == '/' ? "" : "/", rel);
}

/*
 * Finds the registry line for key and value name (any value of the key when name is NULL),
 * both compared without case as the registry does. type and data point into line.
 */
static int find_value(const char *key, const char *name, char *line, size_t size, char **type, char **data)
{
	char path[PATH_MAX];
	snprintf(path, sizeof path, "%s/registry.txt", g_device);
	FILE *f = fopen(path, "r");
	int found = 0;
	while (f && !found && fgets(line, (int)size, f)) {
		line[strcspn(line, "\r\n")] = 0;
		char *valueName = strchr(line, '\t');
		*type = valueName ? strchr(valueName + 1, '\t') : NULL;
		*data = *type ? strchr(*type + 1, '\t') : NULL;
		if (!*data)
			continue;
		*valueName++ = 0;
		*(*type)++ = 0;
		*(*data)++ = 0;
		found = strcasecmp(line, key) == 0 && (!name || strcasecmp(valueName, name) == 0);
	}
	if (f)
		fclose(f);
	return found;
}

int32_t CeRapiInitEx(RAPIINIT *init)
{
	if (init->cbSize != (int32_t)sizeof(RAPIINIT))
		return E_INVALIDARG;
	const char *device = getenv("RAPI_DEVICE");
	struct stat st;
	int connected = device && stat(device, &st) == 0 && S_ISDIR(st.st_mode);
	if (connected) {
		char temp[PATH_MAX];
		snprintf(g_device, sizeof g_device, "%s", device);
		snprintf(temp, sizeof temp, "%s/temp", g_device);
		mkdir(temp, 0755);
	}
	init->heRapiInit = signaled_event();
	init->hrRapiInit = connected ? S_OK : E_FAIL;
	return S_OK;
}

int32_t CeRapiUninit(void)
{
	return S_OK;
}

int32_t CeRapiInvoke(const WCHAR *dllPath, const WCHAR *functionName, uint32_t cbInput, void *input,
	uint32_t *pcbOutput, void **ppOutput, uint32_t reserved1, uint32_t reserved2)
{
	char dll[PATH_MAX], source[PATH_MAX], target[PATH_MAX], buffer[4096];
	device_path(dllPath, dll, sizeof dll);
	if (access(dll, F_OK) != 0)
		return E_FAIL;
	snprintf(source, sizeof source, "%s/status.xml", g_device);
	snprintf(target, sizeof target, "%s/temp/status.xml", g_device);
	FILE *in = fopen(source, "rb");
	FILE *out = in ? fopen(target, "wb") : NULL;
	size_t n;
	while (out && (n = fread(buffer, 1, sizeof buffer, in)) > 0)
		fwrite(buffer, 1, n, out);
	if (in)
		fclose(in);
	if (out)
		fclose(out);
	*pcbOutput = 0;
	*ppOutput = NULL;
	return out ? S_OK : E_FAIL;
}

intptr_t CeCreateFile(const WCHAR *fileName, uint32_t desiredAccess, int32_t shareMode, int32_t security,
	int32_t creationDisposition, uint32_t flagsAndAttributes, int32_t templateFile)
{
	char path[PATH_MAX];
	device_path(fileName, path, sizeof path);
	int flags = (desiredAccess & GENERIC_READ) ? O_RDONLY : O_WRONLY;
	if (creationDisposition == CREATE_ALWAYS)
		flags |= O_CREAT | O_TRUNC;
	int fd = open(path, flags, 0644);
	return fd < 0 ? -1 : fd;
}

int32_t CeReadFile(intptr_t file, void *buffer, int32_t toRead, int32_t *read_, int32_t overlapped)
{
	ssize_t n = read((int)file, buffer, (size_t)toRead);
	*read_ = n < 0 ? 0 : (int32_t)n;
	return n >= 0;
}

int32_t CeWriteFile(intptr_t file, const void *buffer, int32_t toWrite, int32_t *written, int32_t overlapped)
{
	ssize_t n = write((int)file, buffer, (size_t)toWrite);
	*written = n < 0 ? 0 : (int32_t)n;
	return n >= 0;
}

int32_t CeCloseHandle(intptr_t file)
{
	return close((int)file) == 0;
}

int32_t CeDeleteFile(const WCHAR *fileName)
{
	char path[PATH_MAX];
	device_path(fileName, path, sizeof path);
	return unlink(path) == 0;
}

int32_t CeRegOpenKeyEx(uint32_t key, const WCHAR *subKey, uint32_t options, uint32_t desired, uint32_t *result)
{
	static const char *roots[] = { "HKEY_CLASSES_ROOT", "HKEY_CURRENT_USER", "HKEY_LOCAL_MACHINE", "HKEY_USERS" };
	char sub[PATH_MAX], name[PATH_MAX], line[20000], *type, *data;
	int slot;
	if (key < 0x80000000u || key > 0x80000003u)
		return ERROR_FILE_NOT_FOUND;
	to_utf8(subKey, sub, sizeof sub);
	snprintf(name, sizeof name, "%s\\%s", roots[key - 0x80000000u], sub);
	if (!find_value(name, NULL, line, sizeof line, &type, &data))
		return ERROR_FILE_NOT_FOUND;
	for (slot = 0; slot < MAX_KEYS && g_keys[slot]; slot++)
		;
	if (slot == MAX_KEYS)
		return ERROR_FILE_NOT_FOUND;
	g_keys[slot] = strdup(name);
	*result = (uint32_t)slot + 1;
	return ERROR_SUCCESS;
}

int32_t CeRegQueryValueEx(uint32_t key, const WCHAR *valueName, int32_t reserved, int32_t *type_,
	uint8_t *data_, int32_t *cbData)
{
	char name[PATH_MAX], line[20000], *type, *data;
	uint8_t value[16384];
	int n = 0;
	if (key < 1 || key > MAX_KEYS || !g_keys[key - 1])
		return ERROR_FILE_NOT_FOUND;
	to_utf8(valueName, name, sizeof name);
	if (!find_value(g_keys[key - 1], name, line, sizeof line, &type, &data))
		return ERROR_FILE_NOT_FOUND;
	if (strcmp(type, "dword") == 0) {
		uint32_t dword = (uint32_t)strtoul(data, NULL, 0);
		for (n = 0; n < 4; n++)
			value[n] = (uint8_t)(dword >> (8 * n));
		*type_ = REG_DWORD;
	} else if (strcmp(type, "binary") == 0) {
		unsigned byte;
		for (; n < (int)sizeof value && sscanf(data + 2 * n, "%2x", &byte) == 1; n++)
			value[n] = (uint8_t)byte;
		*type_ = REG_BINARY;
	} else if (strcmp(type, "multi") == 0) {
		for (char *s = data, *end; n >= 0; s = end + 1) {
			end = s + strcspn(s, ";");
			n = put_utf16(value, n, sizeof value, s, (size_t)(end - s));
			if (!*end)
				break;
		}
		n = n < 0 ? -1 : put_utf16(value, n, sizeof value, "", 0);
		*type_ = REG_MULTI_SZ;
	} else {
		n = put_utf16(value, 0, sizeof value, data, strlen(data));
		*type_ = REG_SZ;
	}
	if (n < 0 || n > *cbData) {
		*cbData = n < 0 ? (int32_t)sizeof value : n;
		return ERROR_MORE_DATA;
	}
	memcpy(data_, value, (size_t)n);
	*cbData = n;
	return ERROR_SUCCESS;
}

int32_t CeRegCloseKey(uint32_t key)
{
	if (key >= 1 && key <= MAX_KEYS) {
		free(g_keys[key - 1]);
		g_keys[key - 1] = NULL;
	}
	return ERROR_SUCCESS;
}
