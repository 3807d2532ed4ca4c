/*
 * Wraps the Remote API library so a desktop process can drive a connected Windows CE device: open
 * and close the connection, read one registry value as text, run a function in a device DLL, and
 * copy files to and from the device or delete them. Init has to succeed before the other calls,
 * and Uninit ends the session. The instance methods keep no state between calls: each opens, uses
 * and closes its own handles and pinned buffers. Most results follow the Win32 convention, where 0
 * means failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.IO;

namespace ZenlaNia
{
	public class Rapi
	{
		// rapi wrapers		
		#region Constants
		
		public static IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		
		/// <summary>
		/// Flag values, so READ | WRITE asks for both kinds of access in one call.
		/// </summary>
		[Flags()]
		public enum ACCESS : uint
		{
			READ = 0x80000000,
			WRITE = 0x40000000 ,
		}
		
		[Flags()]
		public enum SHARE : int
		{
			READ = 0x1, 
			WRITE = 0x2 ,
		}

		
		public enum ACTION : int
		{
			CREATE_NEW = 1, 
			CREATE_ALWAYS = 2 ,
			OPEN_EXISTING = 3,
			OPEN_ALWAYS = 4,
			TRUNCATE_EXISTING = 5,
		}
		
		/// <summary>
		/// Several members share a value, for example INROM and ENCRYPTED, or OFFLINE and
		/// ROMSTATICREF. Enum equality and ToString cannot tell such members apart.
		/// </summary>
		[Flags()]
		public enum FILEFLAGATT : uint
		{
			ATTRIBUTE_READONLY            = 0x00000001, 
			ATTRIBUTE_HIDDEN              = 0x00000002, 
			ATTRIBUTE_SYSTEM              = 0x00000004, 
			ATTRIBUTE_DIRECTORY           = 0x00000010, 
			ATTRIBUTE_ARCHIVE             = 0x00000020, 
			ATTRIBUTE_INROM               = 0x00000040, 
			ATTRIBUTE_ENCRYPTED           = 0x00000040, 
			ATTRIBUTE_NORMAL              = 0x00000080, 
			ATTRIBUTE_TEMPORARY           = 0x00000100, 
			ATTRIBUTE_SPARSE_FILE         = 0x00000200, 
			ATTRIBUTE_REPARSE_POINT       = 0x00000400, 
			ATTRIBUTE_COMPRESSED          = 0x00000800, 
			ATTRIBUTE_OFFLINE             = 0x00001000, 
			ATTRIBUTE_ROMSTATICREF        = 0x00001000, 
			ATTRIBUTE_NOT_CONTENT_INDEXED = 0x00002000, 
			ATTRIBUTE_ROMMODULE           = 0x00002000, 
			FLAG_WRITE_THROUGH            = 0x80000000, 
			FLAG_OVERLAPPED               = 0x40000000, 
			FLAG_NO_BUFFERING             = 0x20000000, 
			FLAG_RANDOM_ACCESS            = 0x10000000, 
			FLAG_SEQUENTIAL_SCAN          = 0x08000000, 
			FLAG_DELETE_ON_CLOSE          = 0x04000000, 
			FLAG_BACKUP_SEMANTICS         = 0x02000000, 
			FLAG_POSIX_SEMANTICS          = 0x01000000, 		
		}
		
		private enum SafeToContinue : uint
		{
			Yes = 0,
			No = 1,
		}

		private enum RegistryValueType : int
		{
			REG_NONE                       = 0,    
			REG_SZ                         = 1,    
			REG_EXPAND_SZ                  = 2,    
			REG_BINARY                     = 3,    
			REG_DWORD                      = 4,    
			REG_DWORD_BIG_ENDIAN           = 5,    
			REG_LINK                       = 6,    
			REG_MULTI_SZ                   = 7,    
			REG_RESOURCE_LIST              = 8,    
			REG_FULL_RESOURCE_DESCRIPTOR   = 9,    
			REG_RESOURCE_REQUIREMENTS_LIST = 10,
			REG_QWORD                      = 11, 
			REG_MUI_SZ                     = 21, 
		}

		/// <summary>
		/// The predefined root keys. GetRegValue passes one of them as the hKey of the first open
		/// call.
		/// </summary>
		private enum RegistryHive : uint 
		{ 
			HKEY_CLASSES_ROOT   = 0x80000000, 
			HKEY_CURRENT_USER   = 0x80000001, 
			HKEY_LOCAL_MACHINE  = 0x80000002, 
			HKEY_USERS          = 0x80000003, 
		} 
		#endregion
		
		#region Structures
		/// <summary>
		/// Sequential, so the fields get the native offsets for the process's pointer size: 0, 4
		/// and 8 in a 32 bit process, 0, 8 and 16 in a 64 bit one.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct RAPIINIT 
		{
				/// <summary>
				/// Init sets this to the struct's own marshaled size before the call.
				/// </summary>
				public int  cbsize;
				public IntPtr heRapiInit;
				public IntPtr hrRapiInit;
		}
		#endregion

		#region Unsafe Methods
		/**************************************************************/
		/******************Unsafe methods**********************/
		/**************************************************************/
		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern uint CeRapiInit();

		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern uint CeRapiInitEx(ref RAPIINIT pRapiInit);

		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern uint CeRapiUninit();
		
		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern int CeRapiInvoke(string pDllPath, string pFunctionName, uint cbInput, IntPtr pInput, ref uint pcbOutput, ref IntPtr ppOutput, uint Res1, uint Res2);
		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern int CeRapiInvoke(string pDllPath,string pFunctionName,uint cbInput,IntPtr pInput,uint Res1,uint Res2, ref IRAPIStream ppIRAPIStream, uint dwReserved);

		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern int CeCloseHandle(IntPtr Handle);
		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr CeCreateFile(string lpFileName, ACCESS dwDesiredAccess, SHARE dwShareMode, int lpSecurityAttributes, ACTION dwCreationDisposition, FILEFLAGATT dwFlagsAndAttributes, int hTemplateFile);

		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern int CeWriteFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToWrite, out int nNumberOfBytesWritten, int lpOverlapped);
		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern int CeReadFile(IntPtr hFile, IntPtr lpBuffer, int nNumberOfBytesToRead, out int nNumberOfBytesRead, int lpOverlapped);
		[DllImport("rapi.dll", CharSet = CharSet.Unicode)]
		private static extern int CeDeleteFile(string lpFileName);
		[DllImport("rapi.dll", CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern unsafe int CeRegQueryInfoKey(
			uint hKey, 
			void* lpClass, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcbClass, 
			[MarshalAs(UnmanagedType.U4)] uint* lpReserved, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcSubKeys, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcbMaxSubKeyLen, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcbMaxClassLen, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcValues,
			[MarshalAs(UnmanagedType.U4)] uint* lpcbMaxValueNameLen, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcbMaxValueLen, 
			[MarshalAs(UnmanagedType.U4)] uint* lpcbSecurityDescriptor,
			[MarshalAs(UnmanagedType.U4)] uint* lpftLastWriteTime
			);
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern unsafe int CeRegEnumValue(
			uint hKey,
			uint dwIndex,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpszValueName,
			[MarshalAs(UnmanagedType.U4)] uint* lpcbValueName,
			[MarshalAs(UnmanagedType.U4)] uint* lpReserved,
			[MarshalAs(UnmanagedType.U4)] uint* lpType,
			void* lpData,
			[MarshalAs(UnmanagedType.U4)] uint* lpcbData
			);

		[DllImport("rapi.dll",CharSet=CharSet.Unicode)]
		private static extern unsafe int CeRegEnumKeyEx(
			uint hKey,
			uint dwIndex,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpName,
			[MarshalAs(UnmanagedType.U4)] uint* lpcbName,
			[MarshalAs(UnmanagedType.U4)] uint* lpReserved,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpClass,
			[MarshalAs(UnmanagedType.U4)] uint* lpcbClass,
			[MarshalAs(UnmanagedType.U4)] uint* lpftLastWriteTime
			);
		/// <summary>
		/// phkResult receives the opened key. GetRegValue passes its root variable here, so after a
		/// successful open that variable holds the subkey handle.
		/// </summary>
		[DllImport("rapi.dll",CharSet=CharSet.Unicode)]
		private static extern int CeRegOpenKeyEx(uint hKey,[MarshalAs(UnmanagedType.LPWStr)] string lpszSubKey,[MarshalAs(UnmanagedType.U4)] uint ulOptions,[MarshalAs(UnmanagedType.U4)] uint samDesired,[MarshalAs(UnmanagedType.U4)] ref uint phkResult);
		/// <summary>
		/// The overloads differ only in how the data buffer is marshaled. lpchData goes in as the
		/// buffer's capacity and comes back as the number of bytes written.
		/// </summary>
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern int CeRegQueryValueEx(
			uint hKey,
			[MarshalAs(UnmanagedType.LPWStr)]string lpValueName,
			int lpReserved,
			ref int lpType,
			int pValue,
			ref int lpchData);
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern int CeRegQueryValueEx(
			uint hKey,
			[MarshalAs(UnmanagedType.LPWStr)]string lpValueName,
			int lpReserved,
			ref int lpType,
			StringBuilder pValue,
			ref int lpchData);
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern int CeRegQueryValueEx(
			uint hKey,
			[MarshalAs(UnmanagedType.LPWStr)]string lpValueName,
			int lpReserved,
			ref int lpType,
			[MarshalAs(UnmanagedType.U4)] ref uint pValue,
			ref int lpchData);
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern int CeRegQueryValueEx(
			uint hKey,
			[MarshalAs(UnmanagedType.LPWStr)]string lpValueName,
			int lpReserved,
			ref int lpType,
			byte[] lpData,
			ref int lpchData);
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern int CeRegSetValueEx(
			uint hKey,
			[MarshalAs(UnmanagedType.LPWStr)]string lpValueName,
			int lpReserved,
			int dwType,
			[MarshalAs(UnmanagedType.U4)] ref uint lpData,
			int cbData);
		[DllImport("rapi.dll",CharSet=CharSet.Unicode, ExactSpelling=true)]
		private static extern int CeRegSetValueEx(
			uint hKey,
			[MarshalAs(UnmanagedType.LPWStr)]string lpValueName,
			int lpReserved,
			int dwType,
			StringBuilder lpData,
			int cbData);
		[DllImport("rapi.dll")]
		private static extern int CeRegCloseKey(uint hkey);

		[DllImport("kernel32.dll")]
		private static extern uint WaitForSingleObject(int hHandle, int timeout);
		#endregion Unsafe Methods

		#region void Init()
		/// <summary>
		/// Starts the asynchronous connection, then polls its event once a second up to nTimeout
		/// times, so nTimeout is roughly a wait in seconds. When it is zero or negative, no wait
		/// happens and the method returns false. It returns true only if the event signals within
		/// the limit and hrRapiInit reads zero. On any other outcome it calls CeRapiUninit before
		/// returning false.
		/// </summary>
		public bool Init(int nTimeout)
		{
			RAPIINIT  RapiInit;

			RapiInit = new RAPIINIT();
			RapiInit.cbsize = Marshal.SizeOf(RapiInit);
			CeRapiInitEx(ref RapiInit);
			ManualResetEvent ev = new ManualResetEvent(false);
			// The event object wraps the native handle that the init call put in the struct, so
			// WaitOne waits on the device connection.
			ev.Handle = RapiInit.heRapiInit;
			int i;
			int flag = 0;
			for(i=0; i<nTimeout; i++)
			{
				if(ev.WaitOne(1000, true))
				{
					if(((IntPtr)(RapiInit.hrRapiInit)).ToInt32() == 0)
					{
						flag = 1;
					}
					// The loop stops at the first signal, whatever the result, so a failed
					// connection is not waited on again.
					break;
				}
			}
			if(flag == 0)
			{
                CeRapiUninit();
				return false;
			}
			return true;
		}
		#endregion Init()

		#region void Uninit()
		/// <summary>
		/// Call once after a successful Init, when no more device calls are needed.
		/// </summary>
		public void Uninit()
		{
			CeRapiUninit();
		}

		#endregion Init()

		#region string GetRegValue()
		/// <summary>
		/// The key must start with one of the four hive names, followed by a backslash and the
		/// subkey path, e.g. "HKEY_LOCAL_MACHINE\Software\X". The value is read into a 16384-byte
		/// buffer and turned into text according to its registry type. An unknown hive, a failed
		/// open or query, or an unhandled type all give "".
		/// </summary>
		public string GetRegValue(string key,string valu)
		{            
			string ConvertStr = "\\";
			char[] SplitChar = ConvertStr.ToCharArray();
			String[] SplitStr = null;
			uint root;
			uint res;
			String QueryStr;
			int type = 0;
			byte[] pValue = new Byte[16384];
			int datasize = pValue.Length;
			// Splitting into at most two parts leaves any further backslashes inside the subkey
			// path. A key with no backslash has no SplitStr[1], and the open call then throws
			// IndexOutOfRangeException.
			SplitStr = key.Split(SplitChar,2);
			switch(SplitStr[0])
			{
				case "HKEY_CURRENT_USER":
					root = (uint)RegistryHive.HKEY_CURRENT_USER;
					break;

				case "HKEY_LOCAL_MACHINE":
					root = (uint)RegistryHive.HKEY_LOCAL_MACHINE;
					break;

				case "HKEY_CLASSES_ROOT":
					root = (uint)RegistryHive.HKEY_CLASSES_ROOT;
					break;

				case "HKEY_USERS":
					root = (uint)RegistryHive.HKEY_USERS;
					break;

				default:
					return "";
			}
			res = (uint)CeRegOpenKeyEx(root,SplitStr[1].ToString(),0,1,ref root);
			if(res == 0)
				res = (uint)CeRegQueryValueEx(root,valu,0,ref type,pValue,ref datasize);
			// Runs on both paths, so after a successful open the subkey handle held in root is
			// released before the data is decoded.
			CeRegCloseKey(root);
			if(res == 0)
			{
				switch(type)
				{
					// Each byte becomes two hex digits with no separator, e.g. bytes 0x0A, 0xFF
					// give "0AFF".
					case (int)RegistryValueType.REG_BINARY:
						QueryStr = "";
						for(res=0;res<datasize;res++)
							QueryStr += System.BitConverter.ToString(pValue,(int)res,1);
						return QueryStr;
					case (int)RegistryValueType.REG_DWORD:
						// Reads the first four bytes in the host's byte order.
						return System.BitConverter.ToInt32(pValue,0).ToString();
					case (int)RegistryValueType.REG_EXPAND_SZ:
						QueryStr = "";
						// The text is UTF-16, two bytes per char. Stopping at datasize-2 drops the
						// terminating null: "AB" is stored as 6 bytes, so the loop reads offsets 0
						// and 2 and returns "AB".
						for(res=0;res<datasize-2;res+=2)
							QueryStr += System.Convert.ToString(System.BitConverter.ToChar(pValue,(int)res));
						return QueryStr;
					case (int)RegistryValueType.REG_SZ:
						QueryStr = "";
						for(res=0;res<datasize-2;res+=2)
							QueryStr += System.Convert.ToString(System.BitConverter.ToChar(pValue,(int)res));
						return QueryStr;
					case (int)RegistryValueType.REG_MULTI_SZ:
						QueryStr = "";
						// This loop runs over the whole data length, so the nulls between strings
						// and at the end stay in the result as '\0' chars.
						for(res=0;res<datasize;res+=2)
							QueryStr += System.Convert.ToString(System.BitConverter.ToChar(pValue,(int)res));
						return QueryStr;
					default:
						return "";
				}
			}
			return "";
 		}
		#endregion string GetRegValue()

		#region int RunDllFunc()
		/// <summary>
		/// Calls FENLARIAGetStatus in a DLL at a fixed device path. It passes no input and ignores
		/// the output pointer and size. The result of the invoke call is returned as it stands.
		/// </summary>
		public int RunDllFunc()
		{
			uint cbInput = 0;
			IntPtr pInput = IntPtr.Zero;
			uint cbOutput = 0;
			IntPtr pOutput = IntPtr.Zero;
			return CeRapiInvoke("\\temp\\FENLARIAGetStatus.dll", "FENLARIAGetStatus", cbInput, pInput, ref cbOutput, ref pOutput, 0, 0);
		}
		#endregion int RunDllFunc()

		#region int GetFile()
		/// <summary>
		/// Copies a device file to a local file, replacing any local file of that name, in
		/// 4096-byte chunks. Returns 0 if the device file cannot be opened or the local file cannot
		/// be created. Otherwise it returns the last CeReadFile result: nonzero when the copy
		/// reached end of file, 0 when a read failed partway, leaving a partial local file.
		/// </summary>
		public int GetFile(string remoteFile, string localFile)
		{
			IntPtr hFile = CeCreateFile(remoteFile, ACCESS.READ, SHARE.READ, 0, ACTION.OPEN_EXISTING, FILEFLAGATT.ATTRIBUTE_NORMAL, 0);
			if(hFile == INVALID_HANDLE_VALUE)
			{
				return 0;
			}
			FileStream fsLocal;
			try
			{
				fsLocal = new FileStream(localFile, FileMode.Create, FileAccess.Write);
			}
			catch(Exception)
			{
				// The device handle is already open at this point, so it has to be closed on this
				// early return.
				CeCloseHandle(hFile);
				return 0;
			}
			Byte[] data = new Byte[4096];
			int nRead = 0;
			int nRet = 1;
			// Pinning keeps the array at a fixed address while native code writes into it through
			// the raw pointer.
			GCHandle ghData = GCHandle.Alloc(data,GCHandleType.Pinned);
			while(nRet != 0)
			{
				nRet = CeReadFile(hFile, ghData.AddrOfPinnedObject(), 4096, out nRead, 0);
				if(nRet != 0)
				{
					// A successful read of zero bytes marks end of file. This is the normal way
					// out of the loop.
					if(nRead == 0)
						break;
					fsLocal.Write(data, 0, nRead);
				}
			}
			fsLocal.Flush();
			fsLocal.Close();
			CeCloseHandle(hFile);
			ghData.Free();
			return nRet;
		}
		#endregion int GetFile()

		#region int PutFile()
		/// <summary>
		/// Copies a local file to the device in 4096-byte chunks, creating the device file or
		/// truncating an existing one. An empty local file yields an empty device file and a result
		/// of 1. Returns 0 if either file cannot be opened or a write fails. Otherwise the result
		/// is nonzero.
		/// </summary>
		public int PutFile(string remoteFile, string localFile)
		{
			// The local file is opened first, so a missing one leaves the device file as it was.
			FileStream fsLocal;
			try
			{
				fsLocal = new FileStream(localFile, FileMode.Open, FileAccess.Read);
			}
			catch(Exception)
			{
				return 0;
			}
			IntPtr hFile = CeCreateFile(remoteFile, ACCESS.WRITE, SHARE.WRITE, 0, ACTION.CREATE_ALWAYS, FILEFLAGATT.ATTRIBUTE_NORMAL, 0);
			if(hFile == INVALID_HANDLE_VALUE)
			{
				fsLocal.Close();
				return 0;
			}
			Byte[] data = new Byte[4096];
			int nRead = 0;
			int nWrited = 0;
			int tRead = 0;
			int tWrite = 0;
			int nRet = 1;
			GCHandle ghData = GCHandle.Alloc(data,GCHandleType.Pinned);
			IntPtr pH;
			while(nRet != 0)
			{
				nRead = fsLocal.Read(data, 0, 4096);
				if(nRead == 0)
				{
					break;
				}
				tRead = 0;
				// CeWriteFile may write fewer bytes than asked, so the rest of the chunk is resent
				// from the advanced offset. E.g. after reading 4096 bytes, a write of 1000 makes
				// the next call start 1000 bytes into the buffer with 3096 bytes.
				while(tRead != nRead)
				{
					pH = new IntPtr((long)ghData.AddrOfPinnedObject() + tRead);
					tWrite = nRead - tRead;
					nRet = CeWriteFile(hFile, pH, tWrite, out nWrited, 0);
					if(nRet == 0)
					{
						// This only leaves the inner loop. The outer loop then sees nRet == 0 and
						// stops, so no further chunks are read.
						break;
					}
					tRead += nWrited;
				}
			}
			CeCloseHandle(hFile);
			fsLocal.Close();
			ghData.Free();
			return nRet;
		}
		#endregion int PutFile()

		#region int DeleteFile()
		/// <summary>
		/// Returns CeDeleteFile's Win32 result: nonzero on success, 0 on failure.
		/// </summary>
		public int DeleteFile(string remoteFile)
		{
			return CeDeleteFile(remoteFile);
		}
		#endregion int DeleteFile()
        
		///*****************Rapi interface*************/
		[ComImport, Guid("00000120-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface ISequentialStream
		{
			/// <summary>
			/// PreserveSig makes each method return its HRESULT as an int instead of throwing. For
			/// a ComImport interface the declaration order sets the method slots, so these members
			/// must not be reordered.
			/// </summary>
			[PreserveSig] 
			int Read(
				[MarshalAs(UnmanagedType.AsAny), In, Out] ref Byte pv,
				[In, MarshalAs(UnmanagedType.U4)] int cb,
				[In, Out, MarshalAs(UnmanagedType.U4)] ref int pcbRead);
			[PreserveSig]
			int Write(
				[MarshalAs(UnmanagedType.AsAny), In] ref Byte pv,
				[In, MarshalAs(UnmanagedType.U4)] int cb,
				[In, Out, MarshalAs(UnmanagedType.U4)] ref int pcbWritten);	
		}
		[ComImport, Guid("0000000c-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IStream : ISequentialStream
		{
			[PreserveSig]
			int Seek(
				[In] long dlibMove,
				[In, MarshalAs(UnmanagedType.U4)] int dwOrigin,
				[In, Out, MarshalAs(UnmanagedType.U8)] ref ulong plibNewPosition);			
			[PreserveSig]
			int SetSize(
				[In, MarshalAs(UnmanagedType.U8)] ulong libNewSize);
			[PreserveSig]
			int CopyTo(
				[MarshalAs(UnmanagedType.Interface), In] IStream pstm,
				[In, MarshalAs(UnmanagedType.U8)] ulong cb,
				[Out, MarshalAs(UnmanagedType.U8)] out ulong pcbRead,
				[Out, MarshalAs(UnmanagedType.U8)] out ulong pcbWritten);		
			[PreserveSig]
			int Commit(
				[In, MarshalAs(UnmanagedType.U4)] int grfCommitFlags);
			[PreserveSig]
			int Revert();
			[PreserveSig]
			int LockRegion(
				[In, MarshalAs(UnmanagedType.U8)] ulong libOffset,
				[In, MarshalAs(UnmanagedType.U8)] ulong cb,
				[In, MarshalAs(UnmanagedType.U4)] int dwLockType);		
			[PreserveSig]
			int UnlockRegion(
				[In, MarshalAs(UnmanagedType.U8)] ulong libOffset,
				[In, MarshalAs(UnmanagedType.U8)] ulong cb,
				[In, MarshalAs(UnmanagedType.U4)] int dwLockType );	
			[PreserveSig]
			int Stat(
				[In] ref System.Runtime.InteropServices.STATSTG pstatsg,
				[In, MarshalAs(UnmanagedType.U4)] int grfStatFlag);
			[PreserveSig]
			int Clone(
				[Out, MarshalAs(UnmanagedType.Interface)] out IStream ppstm);			
		}

		/// <summary>
		/// The stream type used by the streaming overload of CeRapiInvoke. It adds two status calls
		/// to IStream.
		/// </summary>
		[ComImport, Guid("12181059-b0e9-40e7-9278-9872e1bc9b28"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] 
		public interface IRAPIStream : IStream
		{
			// IRAPIStream methods
			[PreserveSig] 
			int SetRapiStat([In] int dwValue);
			[PreserveSig] 
			int GetRapiStat([In, Out] ref int pdwValue);		   
		}
	} /// Rapi
}
