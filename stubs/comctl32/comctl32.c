/*
 * Stand-in for comctl32.dll's InitCommonControlsEx, which SCMIPAddressBox calls to register the
 * native IP address window class. Mono has neither comctl32 nor that class (the box shows its
 * text but can't be typed into), so there is nothing to register: the call only checks the
 * structure it is given, as the real one does. Built as libcomctl32.so, which Mono loads for
 * "comctl32".
 */
#include <stdint.h>

typedef struct {
	int32_t dwSize;
	int32_t dwICC;
} INITCOMMONCONTROLSEX;

int32_t InitCommonControlsEx(const INITCOMMONCONTROLSEX *init)
{
	return init != 0 && init->dwSize == (int32_t)sizeof(INITCOMMONCONTROLSEX);
}
