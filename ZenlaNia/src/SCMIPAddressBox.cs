using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using System.IO ;

namespace ZenlaNia
{
	/// <summary>
	/// IP address edit box based on the native IP address control.
	/// </summary>
	public class SCMIPAddressBox : System.Windows.Forms.UserControl, ISCMControl
	{
        #region Message Constants
        private const string WC_IPADDRESS = "SysIPAddress32";
        private const int   WM_PAINT      = 0x000F;
        private const int   WM_USER       = 0x0400;

        private const int IPM_CLEARADDRESS = WM_USER+100;
        private const int IPM_SETADDRESS = WM_USER+101;
        private const int IPM_GETADDRESS = WM_USER+102;
        private const int IPM_SETRANGE = WM_USER+103;
        private const int IPM_SETFOCUS = WM_USER+104;
        private const int IPM_ISBLANK = WM_USER+105;

        private const int ICC_INTERNET_CLASSES = 0x000000800; 
        #endregion

        #region Private Variables
		private System.ComponentModel.Container components ;
        #endregion

        #region Native Methods
        //Send message for Get  
        [DllImport("user32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int Message, int wParam, out int lParam);

        //Send message for set
        [DllImport("user32", SetLastError=true, CharSet=CharSet.Auto)] 
        static extern int SendMessage(IntPtr hWnd, int Message,int wParam,int lParam);

        //Create control window
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto), Serializable]
        public struct InitCommonControlsExType
        {
            public int dwSize;
            public int dwICC;
        }
        
        [DllImport("comctl32", CharSet=CharSet.Auto)]
        public static extern bool InitCommonControlsEx(ref InitCommonControlsExType init);

        // Struct to hold the notification header.
        //
        [StructLayout(LayoutKind.Sequential)]
        struct NMHDR
        {
            public IntPtr hwndFrom ;
            public uint idFrom ;
            public uint code ;
        } ;
        [StructLayout(LayoutKind.Sequential)]
        struct NMIPADDRESS
        {
            public NMHDR hdr ;
            public int iField ;
            public int iValue ;
        } ;
        #endregion

        #region Constructor
		public SCMIPAddressBox()
		{
			//
			// Required for Windows Form Designer support
			//

            InitializeComponent();

            // Size and font are set here so the native control has a usable default layout.
            Size = new Size( 132, 20);
            Font = new Font("Microsoft Sans Serif", 8);

            // dwSize must be the marshalled size of the struct, which is 8 bytes for two ints.
            // ICC_INTERNET_CLASSES asks comctl32 to register the IP address window class that
            // CreateParams names.
            InitCommonControlsExType init = default(InitCommonControlsExType);
            init.dwSize = Marshal.SizeOf(init);
            init.dwICC = ICC_INTERNET_CLASSES;

            try
            {
               bool ret = InitCommonControlsEx(ref init);
                if(! ret)
                    MessageBox.Show("Failed InitCommonControlsEx");
            }
            catch (System.DllNotFoundException de)
            {
                MessageBox.Show(de.Message);
            }
        } 
        #endregion

        #region IDisposable Related
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
        #endregion

        #region Properties
        public IPAddress Address
		{
			get
			{
				int ip;
				SendMessage(this.Handle, IPM_GETADDRESS, 0, out ip);
				// On a little-endian host the swap turns 0xC0A8010A into 0x0A01A8C0.
				// IPAddress(long) reads its lowest byte as the first octet, so this gives back
				// 192.168.1.10. The uint cast keeps the value from going negative when the top bit
				// is set.
				return new System.Net.IPAddress((uint) IPAddress.NetworkToHostOrder(ip));
			}
			set
			{
				byte[] ipBytes = value.GetAddressBytes();
                SetIpAddress( ipBytes );
			}
		}
        #endregion

        #region Private Methods
        /// <summary>
        /// ipBytes must hold at least four bytes, and only the first four are used. With fewer,
        /// indexing throws IndexOutOfRangeException. MakeIPAddress puts byte 0 lowest, and
        /// HostToNetworkOrder moves it back to the high byte the control expects. For example,
        /// {192,168,1,10} becomes 0x0A01A8C0 and then 0xC0A8010A.
        /// </summary>
        protected void SetIpAddress( byte[] ipBytes )
        {
            int ip = System.Net.IPAddress.HostToNetworkOrder(MakeIPAddress(ipBytes));
            SendMessage(this.Handle, IPM_SETADDRESS, 0, ip);
        }

         /// <summary>
         /// Replacing the class name makes the window a native SysIPAddress32 control instead of a
         /// plain user control. Its address is then read and written only through IPM_ messages.
         /// </summary>
         protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ClassName = WC_IPADDRESS;
				return cp;
			}
		}
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // WM_PAINT skips the UserControl paint path and goes straight to the default
                // window procedure, so the native control draws its own fields.
                case WM_PAINT:
                    DefWndProc(ref m);
                    break;
                default:
                    base.WndProc (ref m);
                    break;
            }
        }

     
        /// <summary>
        /// The low limit goes in the low byte and the high limit in the high byte. For example, low
        /// 0 and high 255 give 0xFF00.
        /// </summary>
        private short MakeIPRange(short low,short high)
		{
			return (short)(((byte)high<<8) + (byte)low) ;
		}

		/// <summary>
		/// Here b1 goes in the highest byte, which is the opposite of the array overload below.
		/// </summary>
		private int MakeIPAddress(byte b1,byte b2,byte b3,byte b4)
		{
			return (b1<<24) + (b2<<16) + (b3<<8) + b4 ;
		}

		/// <summary>
		/// ipBytes[0] goes in the lowest byte. This is host order on little-endian machines and is
		/// swapped before sending.
		/// </summary>
		private int MakeIPAddress(byte [] ipBytes)
		{
			return (ipBytes[3]<<24) + (ipBytes[2]<<16) + (ipBytes[1]<<8) + ipBytes[0] ;
		}
		
		private byte FirstIPAddress(int ip)
		{
			return (byte)((ip>>24) & 0xFF);
		}

		private byte SecondIPAddress(int ip)
		{
			return (byte)((ip>>16) & 0xFF);
		}

		private byte ThirdIPAddress(int ip)
		{
			return (byte)((ip>>8) & 0xFF);
		}

		private byte FourthIPAddress(int ip)
		{
			return (byte)(ip & 0xFF);
		} 
        #endregion

        #region ISCMControl Members
        /// <summary>
        /// Adds an item to the control collection
        /// </summary>
        /// <param name="text">Text to display for item</param>
        public void AddItem( string text )
        {
            return;
        }

        /// <summary>
        /// Adds an item to the control collection
        /// </summary>
        /// <param name="text">Text to display for item</param>
        /// <param name="strVal">string value to use as tag for item</param>
        public void AddItem( string text, string strVal )
        {
            return;
        }

        /// <summary>
        /// gets the currently selected item index.  If no item is currently selected
        /// the first item in the control is selected and its index returned
        /// </summary>
        /// <returns>the currently selected item index</returns>
        public int GetSelectedIndex( string defaultVal )
        {
            return 0;
        }

        /// <summary>
        /// gets a string representing the data that the device would like to have 
        /// encrypted for the control.  In this case it will be the text property of
        /// the control
        /// </summary>
        /// <returns>string that needs to be encrypted</returns>
        public string GetDataString
        {
            get
            {
                return Text;
            }
        }

        /// <summary>
        /// The record is the type name string, then an Int32 byte count, then the address bytes.
        /// That is 4 bytes for IPv4, so an IPv4 address gives a count of 4 followed by four bytes.
        /// </summary>
        public void ToFile(System.IO.BinaryWriter binWriter)
        {
            // write the type info into the file so that we know how to read it in when we read from the
            // file
            binWriter.Write( "SCMIPAddressBox" );
            IPAddress ipAddr = Address;
            byte [] ipBytes = ipAddr.GetAddressBytes();
            binWriter.Write( ipBytes.GetLength(0) );
            binWriter.Write( ipBytes );

        }

        /// <summary>
        /// Reading starts at the byte count. The type name written by ToFile is not read here. When
        /// fewer than four bytes are read, the IndexOutOfRangeException from SetIpAddress is
        /// swallowed and the address stays unchanged. Other read exceptions are passed on.
        /// </summary>
        public void FromFile(System.IO.BinaryReader binReader)
        {
            try
            {
                int numBytes = binReader.ReadInt32();
                byte[] ipBytes = binReader.ReadBytes(numBytes);
                SetIpAddress(ipBytes);
            }
            catch (System.IndexOutOfRangeException)
            {
            }
        }

        #endregion
    }
}
