using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Threading;
using System.Windows.Forms;

namespace ZenlaNia
{
	/// <summary>
	/// Custom class to read and write device Status to and from the configuration manager
	/// processes
	/// </summary>
	public class Template
	{		
		public DataSet m_dsTemplate   = null;
		public DataSet m_dsQueryResult = null;

		public string m_strxmlquery  = null;
		public string m_strxmlresult = null;

		private Control m_ctlInvokeTarget;
		private EventHandler m_deleCallback;
		private EventHandler m_deleErrCallback;
		Thread m_thread;
		

		// 
		// Constructor -- also kind of an init
		//
		public Template()
		{			
			// Create the dataset objects we have that describe the template.
			m_dsTemplate   = new DataSet();
			m_dsQueryResult = new DataSet();
		}

		// 
		// Read and parse a template into memory
		//
		public bool ReadTemplateFile(string fileName)
		{
			try
			{
				// A new DataSet is created so the schema inferred from the previous file does not
				// carry over.
				m_dsTemplate.Dispose();
				m_dsTemplate = new DataSet();
				m_dsTemplate.ReadXml(fileName, XmlReadMode.InferSchema);
			}
			catch(Exception x)
			{
				string MsgText = 
					string.Format("Cannot open the configuration file\r{0}\r\rIt contains the following error:\r{1}",fileName,x.Message);
				MessageBox.Show(MsgText,"Warning!");
				return false;
			}
			return true;
		}

		// 
		// Read and parse a result template into memory
		//
		public bool ReadQueryResultFile(string fileName)
		{
			FileStream fs = null;
			XmlTextReader xtr = null;


			try
			{
				// Clear removes rows but keeps existing tables and schema, so result tables stay
				// in place between reads.
				m_dsQueryResult.Clear();
				fs = new FileStream(fileName,FileMode.Open);
				xtr = new XmlTextReader(fs);
				// With a null resolver, external DTDs and entities in the result file are not
				// fetched.
				xtr.XmlResolver = null;
				m_dsQueryResult.ReadXml(xtr);
				xtr.Close();
			}
			catch(Exception x)
			{
				// The stream is open only if it was created; closing it releases the file.
				if(fs != null)
					fs.Close();
				string MsgText = 
					string.Format("Cannot open the configuration file\r{0}\r\rIt contains the following error:\r{1}",fileName,x.Message);
				MessageBox.Show(MsgText,"Warning!");
				return false;
			}
			return true;
		}

		public string shortHive(string longHiveKey)
		{
			string [] splitHiveKey = null;
			// Only the first backslash splits the key, so any deeper path stays intact in the
			// second part. A key with no backslash is returned unchanged.
			splitHiveKey = longHiveKey.Split("\\".ToCharArray(),2);
			if(splitHiveKey.Length < 2)//can't split it so must not be a Hive
				return longHiveKey;

			string shortHiveKey;
			switch(splitHiveKey[0])
			{
				case "HKEY_CURRENT_USER":
					shortHiveKey = "HKCU\\";
					break;
				case "HKEY_LOCAL_MACHINE":
					shortHiveKey = "HKLM\\";
					break;
				case "HKEY_CLASSES_ROOT":
					shortHiveKey = "HKCR\\";
					break;
				case "HKEY_USERS":
					shortHiveKey = "HKU\\";
					break;
				case "HKEY_CURRENT_CONFIG":
					shortHiveKey = "HKCC\\";
					break;
				default:
					// An unrecognised root name is kept as it is, so values already in short form
					// pass through.
					shortHiveKey = splitHiveKey[0] + "\\";
					break;
			}
			shortHiveKey += splitHiveKey[1];
			return shortHiveKey;
		}

		public string longHive(string shortHiveKey)
		{
			string [] splitHiveKey = null;
			splitHiveKey = shortHiveKey.Split("\\".ToCharArray(),2);
			if(splitHiveKey.Length < 2)//can't split it so must not be a Hive
				return shortHiveKey;

			string longHiveKey;
			switch(splitHiveKey[0])
			{
				case "HKCU":
					longHiveKey = "HKEY_CURRENT_USER\\";
					break;
				case "HKLM":
					longHiveKey = "HKEY_LOCAL_MACHINE\\";
					break;
				case "HKCR":
					longHiveKey = "HKEY_CLASSES_ROOT\\";
					break;
				case "HKU":
					longHiveKey = "HKEY_USERS\\";
					break;
				case "HKCC":
					longHiveKey = "HKEY_CURRENT_CONFIG\\";
					break;
				default:
					longHiveKey = splitHiveKey[0] + "\\";
					break;
			}
			longHiveKey += splitHiveKey[1];
			return longHiveKey;
		}

		// 
		// Construct an XML file that can be passed on to a device to query
		// the configuration of the device
		//
		public bool CreateQueryXml(string fileName)
		{
			// Throws if the template has no Registry table. The code returns false only when the
			// table is there but holds no rows.
			DataRowCollection dsRows = m_dsTemplate.Tables["Registry"].Rows;
			if(dsRows.Count == 0)
				return false;

			// Passing a null encoding writes UTF-8 with no encoding attribute in the declaration.
			XmlTextWriter xmlWrt = new XmlTextWriter(fileName,null);

			xmlWrt.Formatting = Formatting.Indented;

			// Start doc
			xmlWrt.WriteStartElement("wap-provisioningdoc");
			xmlWrt.WriteStartElement("characteristic");
			xmlWrt.WriteAttributeString("type","registry");
			foreach(DataRow row in dsRows)
			{
				// Get the key and strip off the leading and trailing '"'
				string strKey = row["key"].ToString();
				// Keys are stored wrapped in double quotes. The key must be at least two
				// characters long, or Substring throws.
				strKey = strKey.Substring(1,strKey.Length-2);
				strKey = shortHive(strKey);
				xmlWrt.WriteStartElement("characteristic");
				
				xmlWrt.WriteAttributeString("type",strKey);
				xmlWrt.WriteStartElement("parm-query");
				xmlWrt.WriteAttributeString("name",row["value"].ToString());
				xmlWrt.WriteEndElement();
				xmlWrt.WriteEndElement();
			}

			//End doc
			xmlWrt.WriteEndElement();
			xmlWrt.WriteEndElement();

		
			xmlWrt.Close();
			return true;

		}

		private string DateTimeStamp()
		{
			DateTime dt = System.DateTime.Now;
			string dateStr;

			dateStr = dt.ToString("yyyyMMddHHmmss");

			return dateStr;
		}

		private string GenerateNewFileName(string strDeviceName)
		{
			string strName = "";
			strName += strDeviceName + " " + DateTimeStamp() + ".sct";
			return strName;
		}

		// 
		// Write the XML out that gets loaded to the device
		//
		public string WriteNewTemplate(string strDeviceName, string strFilePath)
		{
			if(m_dsTemplate == null)
				return "";

			
			DataView dvDevice = new DataView(m_dsTemplate.Tables["device"]);
			if(dvDevice.Count == 0)
				return "";

			//Create the name of the file, we may change it later if the device name has changed
			string filename = dvDevice[0].Row["name"].ToString();

			//the name of the device before the edits checked by the user
			string devName = strDeviceName;
			

			//create the strFilePath
			string targetDir = strFilePath;


			// The device row is renamed only when the name changed. A new timestamped file is
			// created only when the path is a directory, not a .sct file.
			if(filename != strDeviceName)
			{
				dvDevice[0].Row["name"] = strDeviceName;
				if(strFilePath.EndsWith(".sct"))
				{
					//means that the user wants to save a specific file not a directory
					targetDir = strFilePath;
				}
				else
				{
					devName = GenerateNewFileName(strDeviceName);
					targetDir = strFilePath +"\\"+ devName;
				}
			}

			//write the file
			FileStream stmDeviceConfig = new FileStream(targetDir,FileMode.Create);
			XmlTextWriter xmlwrt = new XmlTextWriter(stmDeviceConfig,System.Text.Encoding.Unicode);
			xmlwrt.Formatting = Formatting.Indented;
			m_dsTemplate.WriteXml(xmlwrt);
			xmlwrt.Close();
			// Returns the passed device name unchanged unless a new file name was generated.
			return devName;//return the new Name that has been used to save the file you just saved
		}

		public void  WriteNewTemplate(string strFilePath)
		{
			if(m_dsTemplate == null)
				return;
			//write the file
			FileStream stmDeviceConfig = new FileStream(strFilePath,FileMode.Create);
			XmlTextWriter xmlwrt = new XmlTextWriter(stmDeviceConfig,System.Text.Encoding.Unicode);
			xmlwrt.Formatting = Formatting.Indented;
			m_dsTemplate.WriteXml(xmlwrt);
			xmlwrt.Close();
		}

		
		public void UpdateTemplate()
		{
			DataRowCollection dmRowsIn   = m_dsQueryResult.Tables["characteristic"].Rows;
			DataRowCollection dmRowsOut  = m_dsTemplate.Tables["registry"].Rows;

			DataView dvParmQuery         = new DataView(m_dsQueryResult.Tables["parm"]);
			DataView dvTemplateconfigparam  = new DataView(m_dsTemplate.Tables["configparam"]);
			DataView dvTemplatecontrol      = new DataView(m_dsTemplate.Tables["control"]);
			DataView dvTemplatestructure    = new DataView(m_dsTemplate.Tables["structure"]);
			DataView dvTemplatemember       = new DataView(m_dsTemplate.Tables["member"]);
			DataView dvTemplateitem         = new DataView(m_dsTemplate.Tables["item"]);

			DataRowView drvTemplateConfigParam, drvTemplateControl, drvParmRow;
			byte [] bytBinaryData;
			int binOffset=0,binOffsetEnd=0,binLength=0;
			string regdata, regvalue, regkey;
			string filter;
			
			
			string lastFilteredValue = "";

			// If no entries in the result, just return.
			if(dmRowsIn.Count == 0)
				return;

			foreach(DataRow rowOut in dmRowsOut)
			{
				lastFilteredValue = "";

				foreach(DataRow rowIn in dmRowsIn)
				{
					regkey = rowOut["key"].ToString();
					regkey = regkey.Substring(1,regkey.Length-2);
					regvalue = rowOut["value"].ToString();
					// Result types use short hive names (for example HKLM\...), so they are
					// expanded before comparing with the template key.
					if(regkey == longHive(rowIn["type"].ToString()))
					{
						// Build the filter for a query of the 'parm' table
						dvParmQuery.RowFilter = string.Format("characteristic_id = '{0}'",rowIn["characteristic_id"]);
						// An empty match ends the scan over result rows for this registry row, not
						// just this result row.
						if(dvParmQuery.Count == 0)
							break;

						// Get the row for the regdata based on the filter
						drvParmRow = dvParmQuery[0];
						
						// Update the value in the 'registery' child table of Template
						filter = drvParmRow.Row["name"].ToString();
						// A parm name equal to the one just handled for this registry entry is
						// skipped, so only its first match updates the default.
						if(filter == lastFilteredValue)
							continue;
						lastFilteredValue = filter;

						if(regvalue != filter)
							continue;

						// Get the associated control row
						dvTemplatecontrol.RowFilter = string.Format("ConfigParam_Id = '{0}'",rowOut["ConfigParam_Id"]);
						if(dvTemplatecontrol.Count == 0)
							break;

						drvTemplateControl = dvTemplatecontrol[0];

						// Get the associated configparam row 
						dvTemplateconfigparam.RowFilter = string.Format("ConfigParam_Id = '{0}'",rowOut["ConfigParam_Id"]);
						if(dvTemplateconfigparam.Count == 0)
							break;

						drvTemplateConfigParam = dvTemplateconfigparam[0];

						// Get regdata
						regdata = drvParmRow.Row["value"].ToString();
						
						//
						// The device query doesn't provide a means to querying the structures.
						// So we try to catch the error here
						//

						try
						{
							if(drvTemplateConfigParam["structure"].ToString().Length > 0)
							{
								//Get the structure
								dvTemplatestructure.RowFilter = string.Format("name = '{0}'",drvTemplateConfigParam["structure"]);
								if(dvTemplatestructure.Count == 0)
									break;
								
								DataRowView drvTemplatestructure = dvTemplatestructure[0];
								
								//Get the members
								dvTemplatemember.RowFilter = string.Format("structure_id = '{0}'",drvTemplatestructure["structure_id"]);
								if(dvTemplatemember.Count == 0)
									break;
								
								
								bytBinaryData  = Convert.FromBase64String(regdata);
								binOffset = 0;
								foreach(DataRowView drvTemplateMember in dvTemplatemember)
								{
									binLength = Convert.ToInt32(drvTemplateMember["length"].ToString());
									regdata = drvTemplateMember["type"].ToString().ToLower();
									if(regdata == "string" || regdata == "tchar")
										binLength = binLength *2;
									if(drvTemplateConfigParam["Member"].ToString() == drvTemplateMember["name"].ToString())
									{
										regdata = "";
										// Indexing past the end of the decoded bytes throws, and
										// the catch below leaves regdata as the undecoded base64
										// text.
										for(binOffsetEnd = binOffset;binOffsetEnd < binOffset + binLength;binOffsetEnd++)
											regdata += toHex(bytBinaryData[binOffsetEnd]);
										regdata = DecodeBinaryString(regdata,drvTemplateMember["type"].ToString());
										break;
									}
									// Members are laid out back to back in view order, so each
									// member's offset is the sum of the byte lengths before it.
									binOffset += binLength;
								}
							}
						}
						catch(Exception)
						{
						}
						
						// Now determine what type of data we need to put in the degfault cell
						switch(drvTemplateControl["type"].ToString())
						{
							case "ComboBox":
								// Do the complicated thing of showing the correct value
								dvTemplateitem.RowFilter = string.Format("Control_Id = '{0}'",drvTemplateControl["Control_Id"]);
								foreach(DataRowView drvTemplateitem in dvTemplateitem)
								{
									if(drvTemplateitem["data"].ToString() == regdata)
									{
										drvTemplateConfigParam.Row["default"] = drvTemplateitem["value"];
										break;
									}
								}
								break;
							default:
								drvTemplateConfigParam.Row["default"] = regdata;
								break;
						}
					}
				}
			}
		}




		private string toHex(byte b)
		{
			string strConvert = "0123456789ABCDEF";
			int intValue = Convert.ToInt32(b);
			// The high nibble selects the first digit and the low nibble the second. Example: 0x3C
			// gives "3C".
			int b1 = intValue >> 4;
			string ret = strConvert.Substring(b1,1)+strConvert.Substring(intValue & 0x0F,1);
			return ret;
		}

		private int fromHex(string h)
		{
			string strConvert = "0123456789ABCDEF";
			int i,j,ret=0;
			for(i=0;i<h.Length;i++)
			{
				// Shifts the running value one hex digit left before adding the next. A character
				// outside 0-9 or upper-case A-F adds nothing, so "1g" gives 16.
				ret = ret << 4;
				for(j=0;j<strConvert.Length;j++)
				{
					if(h.Substring(i,1) == strConvert.Substring(j,1))
					{
						ret += j;
						break;
					}
				}
			}

			return ret;
		}
		
 		// 
		// Decode the Binarey string
		//
		private string DecodeBinaryString(string strData, string strType)
		{
			string ret="";
			if(strData.Length == 0)
				return strData;
			
			switch(strType)
			{
				case "integer":
				case "index":
					if(strData.Length < 8)
						return ret;
					// Registry binary data is little-endian, so the four hex byte pairs are
					// reversed before parsing. Example: "78563412" becomes "12345678", which is
					// 305419896.
					ret = strData.Substring(6,2)+strData.Substring(4,2)+strData.Substring(2,2)+strData.Substring(0,2);
					ret = Convert.ToInt32(ret,16).ToString();
					break;
				case "DWORD":
				case "BOOL":
					if(strData.Length < 8)
						return ret;
					ret = strData.Substring(6,2)+strData.Substring(4,2)+strData.Substring(2,2)+strData.Substring(0,2);
					ret = Convert.ToUInt32(ret,16).ToString();
					break;
				case "hex":
				case "hexmask":
					ret = "0x" + strData;
					break;
				case "string":
				case "TCHAR":
				{
					int i =0;
					char c;
					while (i < strData.Length)
					{
						c = Convert.ToChar(fromHex(strData.Substring(i,2)));
						if(c == '\0')
							break;
						ret += c;
						// Each character takes two bytes (four hex digits) and only the low byte
						// is read, so this only reproduces characters below 0x100. It stops at the
						// first NUL or at the end of the data.
						i += 4;
					}
				}
					break;
				case "hexstring":
					ret = strData;
					break;
				default:
					ret = strData;
					break;
			}
			return ret;
		}

		
		public bool GetDefaults()
		{
			string regdata,regvalue,regkey;
			Rapi rapi = new Rapi();
			// The 10 is passed straight to Rapi.Init. On failure the method returns before reading
			// the template.
			if(!rapi.Init(10))
				return false;

			DataRowCollection dmRows  = m_dsTemplate.Tables["Registry"].Rows;
			if(dmRows.Count == 0)
			{
				rapi.Uninit();
				return false;
			}

			DataView dvTemplateconfigparam  = new DataView(m_dsTemplate.Tables["configparam"]);
			DataView dvTemplatecontrol      = new DataView(m_dsTemplate.Tables["control"]);
			DataView dvTemplatestructure    = new DataView(m_dsTemplate.Tables["structure"]);
			DataView dvTemplatemember       = new DataView(m_dsTemplate.Tables["member"]);
			DataView dvTemplateitem         = new DataView(m_dsTemplate.Tables["item"]);



			DataRowView drvTemplateConfigParam, drvTemplateControl;
			int binOffset=0,binLength=0;
			
			
	
			foreach(DataRow row in dmRows)
			{
				// This runs on the UI thread, so pumping messages keeps the window responsive
				// during the per-value device reads.
				Application.DoEvents();
				regkey = row["key"].ToString();
				regkey = regkey.Substring(1,regkey.Length-2);
				regvalue = row["value"].ToString();
				regdata = rapi.GetRegValue(regkey, regvalue); 

				// If the device returned no value, skip this entry.
				if(regdata.Length == 0)
					continue;
				
				// Get the associated control row
				dvTemplatecontrol.RowFilter = string.Format("ConfigParam_Id = '{0}'",row["ConfigParam_Id"]);
				// A missing control or configparam skips this entry only.
				if(dvTemplatecontrol.Count == 0)
					continue;

				drvTemplateControl = dvTemplatecontrol[0];

				// Get the associated configparam row 
				dvTemplateconfigparam.RowFilter = string.Format("ConfigParam_Id = '{0}'",row["ConfigParam_Id"]);
				if(dvTemplateconfigparam.Count == 0)
					continue;

				drvTemplateConfigParam = dvTemplateconfigparam[0];

				// Keeps the full raw value so one member can be cut from it below.
				regvalue = regdata;
				//
				// The device query doesn't provide a means to querying the structures.
				// So we try to catch the error here
				//

				try
				{
					if(drvTemplateConfigParam["structure"].ToString().Length > 0)
					{
						//Get the structure
						dvTemplatestructure.RowFilter = string.Format("name = '{0}'",drvTemplateConfigParam["structure"]);
						if(dvTemplatestructure.Count == 0)
							continue;
								
						DataRowView drvTemplatestructure = dvTemplatestructure[0];
								
						//Get the members
						dvTemplatemember.RowFilter = string.Format("structure_id = '{0}'",drvTemplatestructure["structure_id"]);
						if(dvTemplatemember.Count == 0)
							continue;
								
								
						binOffset= 0;
						foreach(DataRowView drvTemplateMember in dvTemplatemember)
						{
							// Here the device value is already a hex string, two characters per
							// byte, so every length is doubled. As in UpdateTemplate, string
							// members, two bytes a character, are doubled again.
							binLength = Convert.ToInt32(drvTemplateMember["length"].ToString())* 2;
							string memberType = drvTemplateMember["type"].ToString().ToLower();
							if(memberType == "string" || memberType == "tchar")
								binLength = binLength *2;
							if(drvTemplateConfigParam["Member"].ToString() == drvTemplateMember["name"].ToString())
							{
							
								// Substring throws if the member runs past the end of the value.
								// The empty catch below then leaves regdata as the whole raw
								// value, and that raw value is written as the default.
								regdata = regvalue.Substring(binOffset,binLength);
								regdata = DecodeBinaryString(regdata,drvTemplateMember["type"].ToString());
								break;
							}
							binOffset += binLength;
						}
					}
				}
				catch(Exception)
				{
				}
						
				// Now determine what type of data we need to put in the degfault cell
				switch(drvTemplateControl["type"].ToString())
				{
					case "ComboBox":
						// Do the complicated thing of showing the correct value
						dvTemplateitem.RowFilter = string.Format("Control_Id = '{0}'",drvTemplateControl["Control_Id"]);
						foreach(DataRowView drvTemplateitem in dvTemplateitem)
						{
							if(drvTemplateitem["data"].ToString() == regdata)
							{
								drvTemplateConfigParam.Row["default"] = drvTemplateitem["value"];
								break;
							}
						}
						break;
					default:
						drvTemplateConfigParam.Row["default"] = regdata;
						break;
				}
			}
			rapi.Uninit();
			return true;
		}
		
		public bool GetStatus(Control ctl,EventHandler dele, EventHandler deleErr)
		{
			// The callbacks are stored in fields because the worker thread reads them. A second
			// GetStatus call overwrites them while an earlier thread may still be running.
			m_ctlInvokeTarget = ctl;
			m_deleCallback = dele;
			m_deleErrCallback = deleErr;
			ThreadStart thrStart=null;
			thrStart = new ThreadStart(GetStatusThread);
			if(thrStart == null)
				return false;
			m_thread = new Thread(thrStart);
			m_thread.Start();
			return true;
	
		}

		private void GetStatusThread()
		{
		    Rapi rapi = new Rapi();
			if(!rapi.Init(10))
			{
				// Callbacks are marshalled through BeginInvoke because this runs off the UI
				// thread. The control's handle must already exist.
				m_ctlInvokeTarget.BeginInvoke(m_deleErrCallback);
				return;
			}
			int hRet;
			string tempDir = "\\temp\\";
			// Any old status file is removed first, so a stale report is not fetched if the DLL
			// fails to write a new one.
			hRet = rapi.DeleteFile(tempDir + "status.xml");
			hRet = rapi.PutFile(tempDir+"FENLARIAGetStatus.dll",Application.StartupPath+"\\FENLARIAGetStatus.dll");
			// A return of zero from PutFile counts as failure. In that case hRet stays zero and
			// the error callback runs.
			if(hRet != 0)
			{
				hRet = rapi.RunDllFunc();
				hRet = rapi.GetFile(tempDir + "status.xml",Application.StartupPath+"\\status.xml");
				rapi.DeleteFile(tempDir + "FENLARIAGetStatus.dll");
				rapi.DeleteFile(tempDir + "status.xml");
			}
			rapi.Uninit();
			// The result depends only on GetFile's return value; the return value of RunDllFunc is
			// overwritten.
			if(hRet == 0)
				m_ctlInvokeTarget.BeginInvoke(m_deleErrCallback);
			else
				m_ctlInvokeTarget.BeginInvoke(m_deleCallback);
		}

	}
}
