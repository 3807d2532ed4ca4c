/*
 * Converts a registry export (.reg) into packaging formats. ConvertReg2Xml and ConvertReg2Inf read
 * the .reg line by line. They track the current section and any hex value still continuing onto
 * further lines, and emit either nested XML characteristic/parm elements or INF AddReg lines.
 * ConvertReg2Cpf writes that XML to _setup.xml beside the executable and packs it with makecab.
 * ConvertReg2Cab writes _fenlaria.inf there and runs cabwiz. Both wrappers wait for the external
 * tool to exit and show any start failure in a message box.
 */
using System;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;

namespace RegFileConversionWizard
{
    #region Conversion class

    public class Conversion
    {
        #region Constructor

        public Conversion() { }

        #endregion

        #region Methods
        /// <summary>
        /// A .reg string value's text with its escapes (\\ and \") decoded.
        /// </summary>
        private static string UnescapeRegString(string value)
        {
            // Each backslash followed by a character collapses to that character: an escaped quote
            // yields a quote, and a doubled backslash yields one backslash. A lone backslash at
            // the very end has nothing after it and is kept.
            return Regex.Replace(value, @"\\(.)", "$1");
        }

        /// <summary>
        /// Returns false before creating xmlfile when regfile is missing. Returns false after
        /// writing only the outer elements when no [section] line is seen. Otherwise returns true.
        /// The tree is wap-provisioningdoc, then a registry characteristic, then one characteristic
        /// per key holding one parm per value.
        /// </summary>
        public bool ConvertReg2Xml(string regfile, string xmlfile)
        {
            bool returnValue = true;
            FileInfo fInfo = new FileInfo(regfile);
            if (!fInfo.Exists) return false;

            StreamReader sReader = new StreamReader(regfile);

            // With a null encoding, XmlTextWriter writes the file as UTF-8.
            XmlTextWriter xmlWriter = new XmlTextWriter(xmlfile, null);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartElement("wap-provisioningdoc");
            xmlWriter.WriteStartElement("characteristic");
            xmlWriter.WriteAttributeString("type", "registry");

            // bFoundSection keeps value lines from being written before the first key. It also
            // tells each later section that a key element is still open and must be closed.
            // bIsMultiLine marks a hex value whose text is accumulating in sValue.
            bool bFoundSection = false;
            bool bIsMultiLine = false;
            string sLine = null;
            string s; // String for temporary usage
            string sValue = null;
            string sKeys = null;
            string sTrim = "\\";
            char[] cTrim = sTrim.ToCharArray();
            string sTrim2 = "=";
            char[] cTrim2 = sTrim2.ToCharArray();
            string sTrim3 = ":";
            char[] cTrim3 = sTrim3.ToCharArray();
            string[] arrValue = null;
            string[] arrKeys = null;
            int iTemp = 0;
            int iIndex = 0;
            int iValueIndex = 0;

            while ((sLine = sReader.ReadLine()) != null)
            {
                sLine = sLine.Trim();
                // Skip empty lines
                if (sLine.Length == 0) continue;

                // Substring(0, 1) cannot fail here because empty lines were skipped just above.
                if (sLine.Substring(0, 1) == "[") // It's a section
                {
                    if (bFoundSection) xmlWriter.WriteEndElement(); // Close last section
                    bFoundSection = true;

                    // Brackets are dropped by position: [HKEY_CURRENT_USER\Software\X] gives
                    // HKEY_CURRENT_USER\Software\X. Splitting with a limit of 2 separates the root
                    // from the rest of the path, so the section needs a backslash after its root.
                    sKeys = sLine.Substring(1, sLine.Length - 2);
                    arrKeys = sKeys.Split(cTrim, 2);

                    // Long root names map to short ones, and an unknown root is kept as written.
                    // The example ends up as HKCU\Software\X.
                    switch (arrKeys[0])
                    {
                        case "HKEY_CURRENT_USER":
                            {
                                s = "HKCU\\";
                                break;
                            }
                        case "HKEY_LOCAL_MACHINE":
                            {
                                s = "HKLM\\";
                                break;
                            }
                        case "HKEY_CLASSES_ROOT":
                            {
                                s = "HKCR\\";
                                break;
                            }
                        case "HKEY_USERS":
                            {
                                s = "HKU\\";
                                break;
                            }
                        case "HKEY_CURRENT_CONFIG":
                            {
                                s = "HKCC\\";
                                break;
                            }
                        default:
                            s = arrKeys[0] + "\\";
                            break;
                    }
                    s += arrKeys[1];
                    xmlWriter.WriteStartElement("characteristic");
                    xmlWriter.WriteAttributeString("type", s);
                }

                // Only lines starting with a quote are values. Other lines, such as @= default
                // values, fall to the multi-line branch below and are ignored unless a hex value
                // is pending. The split is at the first equals sign, and the name loses its quotes
                // by position.
                if (bFoundSection && sLine.Substring(0, 1) == "\"") // hit a key/value pair
                {
                    arrKeys = sLine.Split(cTrim2, 2);
                    s = arrKeys[0].Substring(1, arrKeys[0].Length - 2);
                    xmlWriter.WriteStartElement("parm");
                    xmlWriter.WriteAttributeString("name", s);

                    if (arrKeys[1].StartsWith("\"")) // String value
                    {
                        // The outer quotes are removed and the .reg escapes (\\ and \") decoded.
                        s = UnescapeRegString(arrKeys[1].Substring(1, arrKeys[1].Length - 2));
                        xmlWriter.WriteAttributeString("value", s);
                        xmlWriter.WriteAttributeString("datatype", "string");
                    }
                    else if (arrKeys[1].StartsWith("dword")) // DWord value
                    {
                        // Skips the six characters of dword: and parses the rest as hex. For
                        // example, dword:0000000a gives 10, written in decimal. Convert.ToInt32
                        // with base 16 reads all 32 bits, so ffffffff gives -1.
                        s = arrKeys[1].Substring(6, arrKeys[1].Length - 6);
                        iTemp = Convert.ToInt32(s, 16);
                        xmlWriter.WriteAttributeString("value", iTemp.ToString());
                        xmlWriter.WriteAttributeString("datatype", "integer");
                    }
                    else if (arrKeys[1].StartsWith("hex")) // Binary value
                    {
                        // Splits at the first colon, so hex: and typed forms such as hex(2): both
                        // keep only the comma-separated byte list.
                        arrValue = arrKeys[1].Split(cTrim3, 2);
                        // A trailing backslash means the list continues on the next lines. The
                        // backslash is dropped and the parm element is left open.
                        if (arrValue[1].EndsWith("\\")) // Multi-line hex
                        {
                            bIsMultiLine = true;
                            sValue = arrValue[1].Substring(0, arrValue[1].Length - 1);
                        }
                        else // no multi-line
                        {
                            bIsMultiLine = false;
                            sValue = arrValue[1];
                            // Each byte takes three characters (two digits and a comma), so Length
                            // / 2 always leaves enough slots. The loop steps by three, and
                            // iValueIndex counts the bytes actually read. For example, 01,ff,10 (8
                            // characters) gives 4 slots and 3 bytes.
                            byte[] b = new byte[sValue.Length / 2];
                            iValueIndex = 0;
                            for (iIndex = 0; iIndex < sValue.Length; iIndex += 3)
                            {
                                b[iValueIndex] = Convert.ToByte(sValue.Substring(iIndex, 2), 16);
                                iValueIndex++;
                            }
                            // WriteBase64 after WriteStartAttribute puts the base64 text inside
                            // the value attribute, and the following WriteAttributeString closes
                            // it.
                            xmlWriter.WriteStartAttribute("value", null);
                            xmlWriter.WriteBase64(b, 0, iValueIndex);
                            xmlWriter.WriteAttributeString("datatype", "binary");
                        } // End of multi-line if
                    } // End of binary value

                    // A pending multi-line hex keeps the parm open until the branch below sees its
                    // last line.
                    if (!bIsMultiLine) xmlWriter.WriteEndElement(); // Close key element
                } // End of key/value if

                else if (bIsMultiLine) // Last line was multi-sting hex
                {
                    // Continuation lines arrive trimmed, so "  00,01,\" adds 00,01, to sValue. The
                    // final line without a backslash completes a list that decodes exactly as in
                    // the single-line case.
                    if (sLine.EndsWith("\\")) // Continue mutil-string
                    {
                        bIsMultiLine = true;
                        sValue += sLine.Substring(0, sLine.Length - 1);
                    }
                    else // Stop multi-line
                    {
                        bIsMultiLine = false;
                        sValue += sLine;
                        byte[] b = new byte[sValue.Length / 2];
                        iValueIndex = 0;
                        for (iIndex = 0; iIndex < sValue.Length; iIndex += 3)
                        {
                            b[iValueIndex] = Convert.ToByte(sValue.Substring(iIndex, 2), 16);
                            iValueIndex++;
                        }
                        xmlWriter.WriteStartAttribute("value", null);
                        xmlWriter.WriteBase64(b, 0, iValueIndex);
                        xmlWriter.WriteAttributeString("datatype", "binary");
                        xmlWriter.WriteEndElement(); // Close key element
                    }
                } // End of if-multi-line-hex

            } // End of while loop

            // With no section, no key element was opened, so only the two outer elements are
            // closed.
            if (!bFoundSection)
            {
                MessageBox.Show(".reg file format not recognized", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                returnValue = false;
            }
            else xmlWriter.WriteEndElement(); // Close last section

            // Closes the registry characteristic.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement(); // Close wap-provisioningdoc

            xmlWriter.Flush();
            xmlWriter.Close();
            sReader.Close();            

            return returnValue;
        }

        /// <summary>
        /// An existing _setup.xml beside the executable is renamed with the current file time as a
        /// suffix. After the run it is moved back; MoveTo repoints fInfo at the new name, which
        /// makes the restore possible. makecab runs whatever ConvertReg2Xml returned, and the
        /// temporary XML is deleted even when makecab fails to start.
        /// </summary>
        public void ConvertReg2Cpf(string regfile, string cpffile)
        {
            string exePath = Path.GetDirectoryName(Application.ExecutablePath);
            bool bSetupXmlExist = false;
            string setupXmlFilename = exePath + "\\_setup.xml";
            FileInfo fInfo = new FileInfo(setupXmlFilename);
            if (fInfo.Exists)
            {
                fInfo.MoveTo(setupXmlFilename + "." + DateTime.Now.ToFileTime().ToString ());
                bSetupXmlExist = true;
            }
            ConvertReg2Xml(regfile, setupXmlFilename);

            Process proc = new Process();
            proc.StartInfo.WorkingDirectory = exePath;
            proc.StartInfo.FileName = "makecab.exe";
            // compress=off is passed as a /d directive, and both paths are quoted so spaces
            // survive.
            proc.StartInfo.Arguments = "/d compress=off \"" + setupXmlFilename + "\" \"" + cpffile + "\"";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.CreateNoWindow = true;
            try
            {
                proc.Start();
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            FileInfo fSetupXml = new FileInfo(setupXmlFilename);
            if (fSetupXml.Exists) fSetupXml.Delete();

            if (bSetupXmlExist) fInfo.MoveTo(setupXmlFilename);
        }
        
		/// <summary>
		/// Writes a fixed INF header ending at [RegSettings], then one line per value in the form
		/// root,path,name,type,data. Returns false without touching inffile when regfile is
		/// missing. When no section is found, it warns and returns false, leaving a file that holds
		/// only the header.
		/// </summary>
		public bool ConvertReg2Inf(string regfile, string inffile)        
        {
            bool returnValue = true;
            FileInfo fInfo = new FileInfo(regfile);
            if (!fInfo.Exists) return false;

            StreamReader sReader = new StreamReader(regfile);
            StreamWriter sWriter = new StreamWriter(inffile);

			// Write inf header
			sWriter.WriteLine("[Version]");
			sWriter.WriteLine("Signature = \"$Windows NT$\"");
			sWriter.WriteLine("CESignature = \"$Windows CE$\"");
			sWriter.WriteLine("Provider = \"Contoso Devices\"");
			sWriter.WriteLine();
			sWriter.WriteLine("[CEStrings]");
			sWriter.WriteLine("AppName = \"FENLARIA\"");
			sWriter.WriteLine("InstallDir = %CE1%\\%AppName%");
			sWriter.WriteLine();
			sWriter.WriteLine("[SourceDisksNames]");
			sWriter.WriteLine("1 = ,\"Managed\",,");
			sWriter.WriteLine("[SourceDisksFiles]");
			sWriter.WriteLine("_fenlaria.inf = 1");
			sWriter.WriteLine();
			sWriter.WriteLine("[DefaultInstall]");
			sWriter.WriteLine("AddReg = RegSettings");
			sWriter.WriteLine();
			sWriter.WriteLine("[DestinationDirs]");
			sWriter.WriteLine("DefaultDestDir = 0,%InstallDir%");
			sWriter.WriteLine();
			sWriter.WriteLine("[RegSettings]");

			// Written in the fourth field of each value line. Which one applies is chosen from the
			// value's prefix below.
			string sDwordType = "0x00010001";
			string sBinaryType = "0x00000001";
			string sMultiBinaryType = "0x00010000";
			string sStringType = "0x00000000";

            bool bFoundSection = false;
            bool bIsMultiLine = false;
            string sLine = null;
            string s = null; // String for temporary usage
            string sValueName = null;
			string sPath = null;
			string sValue = null;
			string sType = null;
            string sTrim = "\\";
            char[] cTrim = sTrim.ToCharArray();
            string sTrim2 = "=";
            char[] cTrim2 = sTrim2.ToCharArray();
            string sTrim3 = ":";
            char[] cTrim3 = sTrim3.ToCharArray();
			string sTrim4 = ",";
			char[] cTrim4 = sTrim4.ToCharArray();
			string[] arrString = null;
            string[] arrKeys = null;
			
			while ((sLine = sReader.ReadLine()) != null)
            {
                sLine = sLine.Trim();
                // Skip empty lines
                if (sLine.Length == 0) continue;

                // A section writes nothing itself: it only sets s to the short root and sPath to
                // the path after it. Value lines below reuse those two.
                if (sLine.Substring(0, 1) == "[") // It's a section
                {
                    bFoundSection = true;
                    sPath = sLine.Substring(1, sLine.Length - 2);
                    arrKeys = sPath.Split(cTrim, 2);

                    switch (arrKeys[0])
                    {
                        case "HKEY_CURRENT_USER":
                            {
                                s = "HKCU";
                                break;
                            }
                        case "HKEY_LOCAL_MACHINE":
                            {
                                s = "HKLM";
                                break;
                            }
                        case "HKEY_CLASSES_ROOT":
                            {
                                s = "HKCR";
                                break;
                            }
                        case "HKEY_USERS":
                            {
                                s = "HKU";
                                break;
                            }
                        case "HKEY_CURRENT_CONFIG":
                            {
                                s = "HKCC";
                                break;
                            }
                        default:
                            s = arrKeys[0];
                            break;
                    }
					// sPath keeps only the part after the root, for example Software\X.
					sPath = arrKeys[1];
                }

                if (bFoundSection && sLine.Substring(0, 1) == "\"") // hit a key/value pair
                {
                    arrKeys = sLine.Split(cTrim2, 2);
					sValueName = arrKeys[0].Substring(1, arrKeys[0].Length - 2);

                    if (arrKeys[1].StartsWith("\"")) // String value
                    {
                        sValue = UnescapeRegString(arrKeys[1].Substring(1, arrKeys[1].Length - 2));
						// The decoded text is written quoted, with its quotes doubled as INF wants,
						// giving for example: HKCU,Software\X,Name,0x00000000,"text".
						sWriter.WriteLine(s + "," + sPath + "," + sValueName + "," + sStringType + ",\"" + sValue.Replace("\"", "\"\"") + "\"");
					}
                    else if (arrKeys[1].StartsWith("dword")) // DWord value
                    {
                        // Same decoding as the XML path: dword:0000000a becomes 10 in decimal.
                        sValue = arrKeys[1].Substring(6, arrKeys[1].Length - 6);
                        int iTemp = Convert.ToInt32(sValue, 16);
						sValue = iTemp.ToString();
						sWriter.WriteLine(s + "," + sPath + "," + sValueName + "," + sDwordType + "," + sValue);
					}
                    else if (arrKeys[1].StartsWith("hex")) // Binary value
                    {
						sType = sBinaryType;
						// The hex(7) check follows the plain hex default, so it overrides it.
						// Other typed forms, such as hex(2), stay binary.
						if (arrKeys[1].StartsWith("hex(7)")) sType = sMultiBinaryType;
						
						arrString = arrKeys[1].Split(cTrim3, 2);
                        // In the INF path, multi-line only marks that the following lines belong
                        // to this value. They are copied through unchanged, so their trailing
                        // backslashes remain INF line continuations.
                        if (arrString[1].EndsWith("\\")) // Multi-line hex
                        {
                            bIsMultiLine = true;
                        }
                        else // no multi-line
                        {
                            bIsMultiLine = false;
                        } 
						
						// Byte lists over 75 characters are rewrapped at 25 bytes per line.
						// GetUpperBound gives the last index. For 30 bytes, iCount is 29: the loop
						// writes bytes 0 to 28 each followed by a comma, breaks the line after the
						// 25th, and byte 29 ends the value without a comma.
						if (arrString[1].Length > 75) // the line will be too long, need split
						{
							sWriter.WriteLine(s + "," + sPath + "," + sValueName + "," + sType + ",\\");
							string[] sTemp = new string[100];
							sTemp = arrString[1].Split(cTrim4);
							int iCount = sTemp.GetUpperBound(0);
							for (int ii = 0; ii < iCount; ii++)
							{
								sWriter.Write(sTemp[ii] + ",");
								if ((ii+1) % 25 == 0)
									sWriter.WriteLine("\\");
							}
							sWriter.WriteLine(sTemp[iCount]);
						} else
							sWriter.WriteLine(s + "," + sPath + "," + sValueName + "," + sType + "," + arrString[1]);
					} // End of binary value
                }  // End of key/value if

                else if (bIsMultiLine) // Last line was multi-sting hex
                {
                    if (sLine.EndsWith("\\")) // Continue mutil-string
                    {
                        bIsMultiLine = true;
                    }
                    else // Stop multi-line
                    {
                        bIsMultiLine = false;
                    }
					// Continuation lines are written exactly as read, after trimming.
					sWriter.WriteLine(sLine);
				} // End of if-multi-line-hex

            } // End of while loop

            // Unlike the XML path there is no outer element to close; the header has already been
            // written.
            if (!bFoundSection)
            {
                MessageBox.Show(".reg file format not recognized", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                returnValue = false;
            }

			sWriter.Flush();
			sWriter.Close();
            sReader.Close();            

            return returnValue;
        }

        /// <summary>
        /// Builds _fenlaria.inf beside the executable, runs cabwiz on it and moves the resulting
        /// _fenlaria.cab to cabfile.
        /// </summary>
        public void ConvertReg2Cab(string regfile, string cabfile)
        {
			string exePath = Path.GetDirectoryName(Application.ExecutablePath);
			string infFilename = exePath + "\\_fenlaria.inf";

			// Make sure no _fenlaria.* exists
			string[] filenames = Directory.GetFiles(exePath, "_fenlaria.*");
			// Removes leftovers from earlier runs, so an old _fenlaria.cab is not mistaken for output
			// if cabwiz fails.
			foreach (string filename in filenames)
				File.Delete(filename);
			
			// The INF result is not checked; cabwiz runs on whatever was written.
			ConvertReg2Inf(regfile, infFilename);

			Process proc = new Process();
			proc.StartInfo.WorkingDirectory = exePath;
			proc.StartInfo.FileName = "cabwiz.exe";
			// Relative names resolve against the working directory. cabwiz writes _fenlaria.cab there
			// and logs errors to _fenlaria_cab.txt.
			proc.StartInfo.Arguments = "_fenlaria.inf /err _fenlaria_cab.txt";
			proc.StartInfo.UseShellExecute = false;
			proc.StartInfo.CreateNoWindow = true;
			try
			{
				proc.Start();
				proc.WaitForExit();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			// The cab is moved only if cabwiz produced it. An existing cabfile is deleted first
			// because FileInfo.MoveTo does not overwrite. The INF and the error log stay beside
			// the executable until the next run clears _fenlaria.*.
			FileInfo fInfo = new FileInfo(exePath + "\\_fenlaria.cab");
            if (fInfo.Exists)
			{
				if (File.Exists(cabfile)) File.Delete(cabfile);
				fInfo.MoveTo(cabfile);
			}
		}
        #endregion
    }
    #endregion
}
