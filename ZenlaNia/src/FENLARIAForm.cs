/*
 * A Windows Forms main window for editing device configuration parameters. On load it scans the
 * executable's folder and all its subfolders for .sct templates. It reads each template's device
 * name and version from its first three XML elements, and fills both the Device menu and a map
 * from name to ConfigFileInfo. Picking a device loads that template into a DataSet, bound to a
 * category tree and a parameter grid, and carries earlier edits across. Edits are saved to binary
 * .scd files as a device name, a template version and then the grid's change records. A reopened
 * file is matched by name and version, or else the user picks another template. The dirty flag set
 * from grid row updates drives the save prompts on open, exit and close, and a timer animates a
 * status-bar progress bar during device requests.
 */
namespace ZenlaNia
{
	using System;
	using System.Drawing;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Diagnostics;
	using System.IO;
	using System.Threading;
	using System.Xml;

	/// <summary>
	/// The FENLARIA application
	/// </summary>
	public class FENLARIAForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FENLARIAForm"/> class.
		/// </summary>
		/// <param name="devName">
		/// The name of device that is to be started. Optional.
		/// 	If no name is specified, use the default device(first device found).
		/// </param>
		public FENLARIAForm (string devName)
		{
			// The minimum is set before the designer code runs, and the designer's client size of
			// 671 by 301 is smaller, so the window opens no smaller than 800 by 480.
			MinimumSize = new Size (800,480);
			InitializeComponent ();

			// m_progressPanel has Style OwnerDraw in the designer, so the status bar's DrawItem
			// event is forwarded to the panel's ParentDrawItemHandler, which receives each
			// owner-draw request for it.
			m_statusBar.DrawItem += new StatusBarDrawItemEventHandler (m_progressPanel.ParentDrawItemHandler);
			// The 0 to 100 range matters to timer1_Tick, which wraps the bar at Maximum and treats
			// exactly 100 as the finished state; the bar stays hidden until ProgressBar_Show(true)
			// runs.
			m_progressPanel.ProgressBar.Minimum = 0;
			m_progressPanel.ProgressBar.Maximum = 100;
			m_progressPanel.ProgressBar.Visible = false;

			// OnAbout shows this as its major, minor and build parts, 2, 1 and 0.
			m_version = new Version(2, 1, 0);

			// The default document name gives the first title, FENLARIA - Configuration1, through
			// SetTitle2FileName in OnLoad, and is the suggested name in the save dialog until a
			// file is opened.
			m_curFileName = "Configuration1.scd";
			// The dirty flag starts clear; OnRowChanged sets it from grid edits, and the prompts
			// on open, exit, close and dispose read it.
			m_bFileIsDirty = false;

			// An empty name leaves the form idle until the user picks a device; OnLoad only calls
			// DeviceChanged when this is non-empty.
			if(devName.Length > 0)
				m_curDeviceName = devName;
			else
				m_curDeviceName = "";
		}

		/// <summary>
		/// This is also reached directly from OnLoad when no template is found; the dirty flag is
		/// still clear then, so that call takes the else branch and disposes at once.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// When there are unsaved changes, SaveNonDefaults decides whether disposal goes ahead.
			// If the user cancels the prompt, neither the components nor the base form are
			// disposed, and the form stays open.
			if(m_bFileIsDirty)
			{
				// The disposing flag is passed as the closing flag, so on a managed dispose
				// SaveNonDefaults skips its unsupported-only warning and prompts only about
				// modified parameters.
				if( SaveNonDefaults("closing FENLARIA", disposing) )
				{
					if( disposing )
					{
						if(components != null)
						{
							components.Dispose();
						}
					}
					base.Dispose (disposing);
				}
			}
			else
			{
				if( disposing && components != null )
				{
					components.Dispose();
				}
				base.Dispose (disposing);
			}
		}

		// The title-bar close box asks here, while Cancel can still keep the window open.
		protected override void OnClosing (CancelEventArgs e)
		{
			// After Yes with a completed save, or after No, the dirty flag is clear, so the
			// Dispose that follows the close does not ask a second time. base.OnClosing still runs
			// after Cancel is set, so Closing subscribers see the cancelled state.
			if( m_bFileIsDirty && !SaveNonDefaults("closing FENLARIA", true) )
				e.Cancel = true;
			base.OnClosing (e);
		}

		// Load the contents of the Device Menu based on the config files that are in the FENLARIA
		// executable directory.
		protected void DiscoverConfigFiles(string strPath)
		{
			MenuItem mitem;
			string[] strEntries;
			string strFolder;
			// These two are passed by reference and overwritten by GetDeviceInfo for each file; a
			// file that fails the check is skipped, so values left over from an earlier file are
			// never added.
			string curDeviceName = "";
			string curDeviceVersionStr = "";

			// get the .sct files
			strEntries = Directory.GetFiles(strPath, "*.sct");

			// A single handler instance serves every device item; DeviceMenuItemClick tells them
			// apart by the clicked item's text.
			EventHandler DeviceMenuHandler = new EventHandler(DeviceMenuItemClick);

			foreach(string strFile in strEntries)
			{
				if (GetDeviceInfo(strFile, ref curDeviceName, ref curDeviceVersionStr))
				{
					// The version and template path are kept together; DeviceChanged later loads
					// from Path, while opening and saving an .scd compare or write Version.
					ConfigFileInfo configInfo = new ConfigFileInfo(curDeviceVersionStr, strFile);
					// Templates below the application folder get their folder name appended, e.g.
					// "Scanner" found in "...\Beta" becomes "Scanner Beta". This keeps them apart
					// from a top-level template with the same device name.
					if (strPath != m_strAppPath)
					{
						// GetParentFolder is given strPath itself, so the suffix is the name of
						// the folder being scanned, not of its parent.
						strFolder = GetParentFolder(strPath);
						curDeviceName = curDeviceName + " " + strFolder;
					}
					// Duplicate names are reported and skipped rather than overwritten, because
					// menu items and the map are both keyed by this text.
					if (m_device2ConfigInfo.Contains(curDeviceName))
					{
						MessageBox.Show("The device name '" + curDeviceName + "'" + " is already in use by another template.",
							strFile, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						// The same string is both the map key and the menu text, which lets
						// DeviceMenuItemClick and UpdateDeviceMenu work from the item text alone.
						m_device2ConfigInfo.Add(curDeviceName, configInfo );
						mitem = new MenuItem(curDeviceName);
						mitem.Click += DeviceMenuHandler;
						menuItemDevice.MenuItems.Add(mitem);
					}
				}
			}

			string[] strFolders;
			
			// Subfolders are scanned only after every file in this folder is registered, so on a
			// name clash the template higher in the tree keeps the name and the deeper one is
			// reported.
			strFolders = Directory.GetDirectories(strPath);
			foreach(string strDir in strFolders)
			{
				// This recurses into every subfolder with no depth limit. Each level appends only
				// its own last folder name.
				DiscoverConfigFiles(strDir);
			}
		}

		/// <summary>
		/// Returns the last backslash-separated segment, e.g. "C:\App\Beta" gives "Beta". A path
		/// with no backslash gives "".
		/// </summary>
		private string GetParentFolder(string strPath)
		{
			char[] delimiter = { ('\\') };
			string[] path;
			string curFolder = "";

			// For "C:\App\Beta" the split gives C:, App and Beta, so Beta is returned; a path
			// ending in a backslash has an empty last entry and gives "".
			path = strPath.Split(delimiter);
			int length = path.GetLength(0);
			
			if (length > 1)
			{
				curFolder = path[length-1];
			}
			
			return curFolder;
		}


		/// <summary>
		/// This method simply opens the Config File xml file and looks for the data
		/// that it needs and returns it.
		/// </summary>
		/// <param name="strFilePath">Filename to search</param>
		/// <param name="devName">New or Updated device name</param>
		/// <param name="fileVersion">Device version</param>
		protected bool GetDeviceInfo(string strFilePath, ref string devName, ref string fileVersion)
		{
			// The expected layout is fixed by element order: the root must be scmconfigfile, the
			// second element device with a name attribute, and the third scmfile with a version
			// attribute. Element names are compared case-insensitively.
			bool bSuccess = false;

			// Any mismatch or a found version clears this flag, and the loop then ends at its next
			// test.
			bool parsingFile = true;

			string newName;
			XmlTextReader reader = null;

			try
			{
				reader = new XmlTextReader (strFilePath);
				// With no resolver, external entities and DTDs referenced by a template are not
				// fetched while probing it.
				reader.XmlResolver = null;
				// Whitespace nodes are skipped, and only Element nodes are counted below, so text,
				// comments and the XML declaration never move the count.
				reader.WhitespaceHandling = WhitespaceHandling.None;

			    // This counts the elements seen so far. With scmconfigfile, device and scmfile as
			    // the first three elements, the cases run 0, 1 and 2 in turn. The default branch
			    // is not reached, because case 2 clears the flag on every path.
			    int numReads = 0;
				// Parsing stops as soon as any of the first three elements fails to match, or once
				// the version is read, so only the head of each template is read.
				while( reader.Read() && parsingFile != false)
				{
					if( reader.NodeType == XmlNodeType.Element)
					{
						// The post-increment means the switch tests the value before it grows, so
						// the root element is case 0.
						switch( numReads++ )
						{
							case 0:
								if( reader.Name.ToLower() != "scmconfigfile" )
									parsingFile = false;
							break;
							case 1:
								if(reader.Name.ToLower() == "device")
								{
									if( reader.HasAttributes == true)
									{
										// GetAttribute returns null when the attribute is absent,
										// which is how a device element without a name is
										// rejected.
										newName = reader.GetAttribute("name");
										if( newName != null)
										{
											// devName is updated before the version is checked. If
											// the method then returns false, the caller's variable
											// may still hold this name.
											devName = newName;
										}
										else
											parsingFile = false;
									}
									else
										parsingFile = false;
								}
								else
									parsingFile = false;
							break;
							case 2:
								if(reader.Name.ToLower() == "scmfile")
								{
									if( reader.HasAttributes == true)
									{
										newName = reader.GetAttribute("version");
										if( newName != null)
										{
											fileVersion = newName;
											bSuccess = true;

											parsingFile = false;
										}
										else
											parsingFile = false;
									}
									else
										parsingFile = false;
								}
								else
									parsingFile = false;
							break;

						default:
							break;
						}
					}
				}
				// This closes the reader on the normal path; the catch below closes it after a
				// parse error.
				reader.Close();
			}
			catch(XmlException)
			{
				// Only XmlException is handled here, and the reader is closed. Other exceptions
				// from opening the file reach the caller.
				reader.Close();
				bSuccess = false;
			}

			// True only when all three leading elements matched and a version attribute was
			// present.
			return bSuccess;
		}

		protected override void OnLoad (System.EventArgs e)
		{
			// The map is rebuilt from disk on every load, so templates added beside the executable
			// show up on the next start.
			m_device2ConfigInfo.Clear();
			// StartupPath must be stored before discovery, because DiscoverConfigFiles compares
			// every scanned folder with it to decide whether to add a folder suffix.
			m_strAppPath = Application.StartupPath;
			DiscoverConfigFiles (m_strAppPath);

			if (m_device2ConfigInfo.Count == 0)
			{
				// With no templates the form disposes itself and returns before base.OnLoad, so
				// the remaining setup never runs.
				MessageBox.Show ("FENLARIA could not start because there is no \nConfiguration Template in FENLARIA's directory", "Error!", 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Dispose (true);
				return;
			}
			// The tree and the grid both raise DescriptionChanged, and both are routed to the one
			// handler that fills the description box.
			m_treeView.DescriptionChanged += new FENLARIATreeView.DescriptChangeEventHandler (DescriptionChanged);
			m_dataGrid.DescriptionChanged += new FENLARIADataGrid.DescriptChangeEventHandler (DescriptionChanged);
			// RowUpdated from the grid drives OnRowChanged, which keeps the dirty flag, the
			// status-bar counts and the menu states in step with edits.
			m_dataGrid.RowUpdated += new FENLARIADataGrid.RowUpdateEventHandler (OnRowChanged);
			// With the default name this sets the title to FENLARIA - Configuration1.
			SetTitle2FileName(m_curFileName);
			// A device given on the command line is applied only after the event handlers are
			// wired, so its description and row updates reach the form.
			if (m_curDeviceName != "")
				DeviceChanged(m_curDeviceName);
			
			// Load subscribers are raised last, after any command-line device has been applied.
			base.OnLoad (e);
		}

		/// <summary>
		/// A copy of the XML configuration template for this instance of FENLARIA.
		/// </summary>
		private System.Data.DataSet	m_dataSet;
		/// <summary>
		/// Loads an XML configuration file in memory and sets it as the current configuration
		/// for this session of FENLARIA.
		/// This will display the contents of the configuration file to the user.
		/// </summary>
		/// <param name="fileName">XML file to be loaded.</param>
		/// <returns>Whether the file was correctly loaded is succesful.</returns>
		private bool LoadXMLFile(string fileName)
		{
			// The wait cursor covers the whole load, including parsing the template with ReadXml.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				try
				{
					// On the first call m_dataSet is still null, so Dispose throws and the
					// exception is ignored. Later calls release the previous template before
					// replacing it.
					m_dataSet.Dispose();
				}
				catch(Exception)
				{
					// Ignore this, this can happen when the function is first invoked
					// at that point there's no valid object m_dataSet to dispose of.
				}

				// Create a new DataSet and load the contents of the configuration file into it.
				m_dataSet = new DataSet();
				// The schema is inferred from the template itself. The table name and relation
				// name used below must exist in every template.
				m_dataSet.ReadXml(fileName, XmlReadMode.InferSchema);

				// Initialize the contents of the two data row controls, and bind them to the data.
				SuspendLayout();
				// The tree is bound to the ConfigCategory table, and the grid follows it through
				// the relation on the next line.
				this.m_treeView.Init(m_dataSet, "ConfigCategory");
				// "ConfigCategory.ConfigParam" is a relation path, so the grid shows the
				// parameters of the category selected in the tree.
				this.m_dataGrid.Init(m_dataSet, "ConfigCategory.ConfigParam");
				ResumeLayout();
			}
			catch(Exception ex)
			{
				string msg = string.Format("Cannot open the configuration file\r{0}\r\rIt contains the following error:\r{1}",
					fileName, ex.Message);
				MessageBox.Show(msg, "Warning!");
				// On failure the controls may still be bound to the previous data set, and the
				// caller's state is left unchanged.
				return false;
			}
			finally
			{
				// The cursor is restored in finally, so an exception during loading does not leave
				// the wait cursor showing.
				Cursor.Current = Cursors.Default;
			}
			// This is reached only when ReadXml and both Init calls succeeded.
			return true;
		}
		// Event Handlers
		private void OnCreateRegFile (object sender, System.EventArgs e)
		{
			// This handler is hooked to Export all to .reg. It and the five handlers below share
			// one pattern: a save dialog with a single filter, then on OK the grid writes the file
			// at the chosen path. Cancelling writes nothing.
			SaveFileDialog dlgSaveAs = new SaveFileDialog ();
			dlgSaveAs.Filter = ".reg Files (*.reg)|*.reg";
			dlgSaveAs.Title = "Create .reg File As";

			if (dlgSaveAs.ShowDialog () == DialogResult.OK)
				m_dataGrid.CreateRegFile (dlgSaveAs.FileName);
		}

		private void OnCreateXmlFile (object sender, System.EventArgs e)
		{
			SaveFileDialog dlgSaveAs = new SaveFileDialog ();
			dlgSaveAs.Filter = ".xml Files (*.xml)|*.xml";
			dlgSaveAs.Title = "Create .xml File As";

			if (dlgSaveAs.ShowDialog () == DialogResult.OK)
				m_dataGrid.CreateXmlFile (dlgSaveAs.FileName);
		}

		private void OnCreateCpfFile (object sender, System.EventArgs e)
		{
			SaveFileDialog dlgSaveAs = new SaveFileDialog ();
			dlgSaveAs.Filter = ".cpf Files (*.cpf)|*.cpf";
			dlgSaveAs.Title = "Create .cpf File As";

			if (dlgSaveAs.ShowDialog () == DialogResult.OK)
				m_dataGrid.CreateCpfFile (dlgSaveAs.FileName);
		}

		private void OnCreateDeltaRegFile (object sender, System.EventArgs e)
		{
			// This handler is hooked to Export changes to .reg through the field
			// menuItemCreateRegFile, while the field menuItemCreateAllRegFile calls
			// OnCreateRegFile; the .xml and .cpf items are paired the same way.
			SaveFileDialog dlgSaveAs = new SaveFileDialog ();
			dlgSaveAs.Filter = ".reg Files (*.reg)|*.reg";
			dlgSaveAs.Title = "Create .reg File As";

			if (dlgSaveAs.ShowDialog () == DialogResult.OK)
				m_dataGrid.CreateDeltaRegFile (dlgSaveAs.FileName);
		}

		private void OnCreateDeltaXmlFile (object sender, System.EventArgs e)
		{
			SaveFileDialog dlgSaveAs = new SaveFileDialog ();
			dlgSaveAs.Filter = ".xml Files (*.xml)|*.xml";
			dlgSaveAs.Title = "Create .xml File As";

			if (dlgSaveAs.ShowDialog () == DialogResult.OK)
				m_dataGrid.CreateDeltaXmlFile (dlgSaveAs.FileName);
		}

		private void OnCreateDeltaCpfFile (object sender, System.EventArgs e)
		{
			SaveFileDialog dlgSaveAs = new SaveFileDialog ();
			dlgSaveAs.Filter = ".cpf Files (*.cpf)|*.cpf";
			dlgSaveAs.Title = "Create .cpf File As";

			if (dlgSaveAs.ShowDialog () == DialogResult.OK)
				m_dataGrid.CreateDeltaCpfFile (dlgSaveAs.FileName);
		}

		private void OnExit (object sender, System.EventArgs e)
		{
			// Close raises OnClosing, which checks the same flag. After Yes with a completed save,
			// or after No, the flag is clear, so the user is asked only once. When the prompt
			// returns false the window stays open.
			if(m_bFileIsDirty)
			{
				if( SaveNonDefaults ("closing FENLARIA", true))
				{
					Close ();
				}
			}
			else
			{
				Close ();
			}
		}

		private void DescriptionChanged (object sender, DescriptChangeEventArgs evtArgs)
		{
			// The text is replaced, not appended, and UpdateForm resets it to the bare heading on
			// each device load.
			m_descriptionBox.Text = string.Format ("Description:\r\n{0}", evtArgs.Description);
		}

		private void OnAbout(object sender, System.EventArgs e)
		{
			AboutBox abtBox = new AboutBox (m_version.Major, m_version.Minor, m_version.Build);
			abtBox.ShowDialog ();
		}

		// Device menu item was clicked
		private void DeviceMenuItemClick (object sender, System.EventArgs e)
		{
			// The cast holds because only items built in DiscoverConfigFiles use this handler, and
			// their text is the map key.
			MenuItem mi = (MenuItem)sender;

			DeviceChanged(mi.Text);
		}

		private void DeviceChanged(string mDevName)
		{
			Cursor.Current = Cursors.WaitCursor;
			ListDictionary changedParams = null;
			ListDictionary unSupportedParams = null;
			
			menuItemOpenConfig.Enabled = true;

			// enable all menu items that deal with exporting config data to a file
			menuItemDefaultsFromDevice.Enabled = true;
			menuItemStatusFromDevice.Enabled = true;
			menuItemCreateRegFile.Enabled = true;
			menuItemCreateAllRegFile.Enabled = true;
			menuItemCreateXmlFile.Enabled = true;
			menuItemCreateAllXmlFile.Enabled = true;
			menuItemCreateCpfFile.Enabled = true;
			menuItemCreateAllCpfFile.Enabled = true;

			// Changed and unsupported values are copied before the new template replaces the grid
			// data. They are reapplied afterwards, so switching device carries the user's edits
			// across.
			if(m_dataGrid.TableHasNonDefaults)
			{
				// When the table has no non-default values both stay null, and the reapply step
				// after loading is skipped.
				changedParams = m_dataGrid.CopyChangedParameters;
				unSupportedParams = m_dataGrid.CopyUnSupportedParameters;
			}
			
			// The old name and info are kept so that a failed load can put them back below.
			string oldDeviceName = m_curDeviceName;
			ConfigFileInfo oldConfigInfo = m_curConfigInfo;
			m_curDeviceName = mDevName;
			if(m_device2ConfigInfo.Contains(m_curDeviceName) )
			{
				m_curConfigInfo = (ConfigFileInfo) m_device2ConfigInfo[m_curDeviceName];
			}
			else
			{
				string msg = string.Format("FENLARIA could not find an installed template that supports the {0} device\n" +
					"Please select a valid device from the Device Menu", m_curDeviceName);
				MessageBox.Show(msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// An unknown name clears the current device, but the export menus enabled above
				// stay enabled.
				m_curDeviceName = "";
				return;
			}

			// This reloads even when the chosen device is already current, which is how View >
			// Configuration refreshes after the status view.
			bool bSuccess = LoadXMLFile(m_curConfigInfo.Path);
			if(bSuccess)
			{
				if( changedParams != null )
				{
					// The tree is updated before the grid, matching the order in which both are
					// re-initialised by LoadXMLFile.
					m_treeView.UpdateConfigCategories(changedParams, unSupportedParams);
					m_dataGrid.UpdateChangedParams(changedParams, unSupportedParams);
				}
				// The counts are taken after the reapply, so carried-over edits show in the status
				// bar at once.
				UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams );
				// The Save, Restore and navigation states follow the reloaded grid; DeviceChanged
				// itself does not set the dirty flag.
				UpdateMenuStates();
			}
			else
			{
				// The grid still shows the old template, so the old device stays current.
				m_curDeviceName = oldDeviceName;
				m_curConfigInfo = oldConfigInfo;
			}
			Cursor.Current = Cursors.Default;
		}

		private void UpdateForm(int nChanged, int nUnsupport)
		{
			// Check marks are refreshed from m_curDeviceName, so callers must set the name before
			// calling this.
			UpdateDeviceMenu ();
			m_descriptionBox.Text = "Description:";
			// GetStatusCallback overwrites this panel with STATUS after calling UpdateForm.
			m_curDevicePanel.Text = m_curDeviceName;

			// enable all menu items that deal with exporting config data to a file
			menuItemDefaultsFromDevice.Enabled = true;
			menuItemStatusFromDevice.Enabled = true;
			menuItemCreateRegFile.Enabled = true;
			menuItemCreateAllRegFile.Enabled = true;
			menuItemCreateXmlFile.Enabled = true;
			menuItemCreateAllXmlFile.Enabled = true;
			menuItemCreateCpfFile.Enabled = true;
			menuItemCreateAllCpfFile.Enabled = true;

			// For example, 3 changed and 0 unsupported shows ": 3" and collapses the unsupported
			// panel.
			UpdateStatusBar(nChanged, nUnsupport);
			// This assumes the tree has at least one category node after loading; an empty
			// template would make Nodes[0] throw.
			m_treeView.SelectedNode = m_treeView.Nodes[0];
		}

		private void UpdateStatusBar(int nChanged, int nUnsupport)
		{
			m_statusBarPanel.Text = "";
			m_changedParams.Text = string.Format(": {0}", nChanged);
			if( nUnsupport > 0)
			{
				// Contents sizing lets the panel grow back from the zero width it is given while
				// the count is zero.
				m_unsupportParams.AutoSize = StatusBarPanelAutoSize.Contents;
				m_unsupportParams.Text = string.Format(": {0}", nUnsupport);
			}
			else
			{
				m_unsupportParams.AutoSize = StatusBarPanelAutoSize.None;
				// With AutoSize set to None and width 0, the unsupported-count panel is hidden
				// entirely when the count is zero.
				m_unsupportParams.Width = 0;
			}
		}

		// Updates the check mark beside the menu items.
		private void UpdateDeviceMenu()
		{
			// Only items under the Device menu are touched, and at most one is checked, since
			// discovery keeps the names unique.
			foreach( MenuItem item in menuItemDevice.MenuItems )
			{
				// Matching is by exact menu text, which includes any folder suffix added during
				// discovery.
				item.Checked = (item.Text == m_curDeviceName);
			}
		}

		// Sets the Applications title based on the configuration file name
		// that is currently being used.
		private void SetTitle2FileName(string fileName)
		{
			// The full path is stored, and OnSaveConfiguration offers it as the default save name.
			m_curFileName = fileName;

			// The name is split on both backslash and dot, and the second-to-last token is used,
			// e.g. "C:\Data\Config1.scd" gives "Config1". The name must contain a dot, or the
			// index falls before the start of the array.
			char[] delimiter = { ('\\'), ('.') };
			// With two dots, "C:\Data\Config.v2.scd" splits into C:, Data, Config, v2 and scd, so
			// the title shows v2.
			string[] tokens = fileName.Split ( delimiter );

			this.Text = "FENLARIA - " + tokens[ tokens.GetLength (0) - 2 ];
		}

		public string GetFileNameFromPath(string path)
		{
			char[] delimiter = { ('\\') };
			string[] tokens = path.Split ( delimiter );

			// Returns the text after the last backslash; a name with no backslash is returned
			// whole.
			return tokens[ tokens.GetLength (0) - 1 ];
		}

		private void OnOpenConfigFile (object sender, System.EventArgs e)
		{
			// This stays true when nothing needs saving, so the dialog opens without a prompt.
			bool bOpenFile = true;

			// Unsupported parameters alone also trigger the prompt, because opening a file
			// discards them.
			if(m_bFileIsDirty || m_dataGrid.NumUnsupportParams > 0)
			{
				// Closing is passed as false here, which turns on SaveNonDefaults' warning for a
				// configuration that holds only unsupported parameters.
				bOpenFile = SaveNonDefaults("opening a file", false);
			}

			if(bOpenFile)
			{
				// create a new open dialog
				OpenFileDialog fileDialog = new OpenFileDialog();

				// The dirty flag is cleared before the dialog, so it stays cleared even if the
				// user then cancels the dialog.
				m_bFileIsDirty = false;

				// set the various parameters to our file open dialog
				fileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
				fileDialog.Filter = "SCD files(*.scd)|*.scd";
				// RestoreDirectory puts the process's current directory back after the dialog
				// closes, so the next dialog starts from the same folder.
				fileDialog.RestoreDirectory = true;
				fileDialog.Title = "Select A System Configuration Document To Open";

				if( fileDialog.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;

					m_statusBarPanel.Text = string.Format("Opening \"{0}\"", GetFileNameFromPath(fileDialog.FileName));
					// The title and stored file name change here, before the file's header is read
					// or any template is loaded.
					SetTitle2FileName( fileDialog.FileName );
					
					FileStream fs = new FileStream(fileDialog.FileName, FileMode.Open);
					BinaryReader r = new BinaryReader(fs);

					// The .scd layout must match OnSaveConfiguration: a length-prefixed device
					// name, then the template version, then the grid's own change records.
					string tmpDevName = r.ReadString();
					// Both header strings are read with ReadString, matching the
					// BinaryWriter.Write(string) calls in OnSaveConfiguration.
					string tmpConfigVersion = r.ReadString();

					// if the device names and configuration files match just load the settings.
					if(tmpDevName.ToLower() == m_curDeviceName.ToLower() 
                        && tmpConfigVersion == m_curConfigInfo.Version)
					{
						// With the same device and version, the changes are applied to the
						// template already shown, with no reload.
						m_dataGrid.SetConfigFileChanges(r);
						UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams);
					}
					else
					{
						bool bConfigFound = false;
						// This is seeded with the current info so the variable is assigned before
						// the lookup below replaces it.
						ConfigFileInfo configInfo = m_curConfigInfo;

						try
						{
							// For a missing key the ListDictionary indexer returns null, so
							// reading Version throws the NullReferenceException handled here. That
							// is how an unknown device falls through to the template picker.
							configInfo = (ConfigFileInfo) m_device2ConfigInfo[tmpDevName];
							// A known device whose template version differs also goes to the
							// picker, not only an unknown device.
							bConfigFound = (configInfo.Version == tmpConfigVersion);
						}
						catch(NullReferenceException){bConfigFound = false;}

						if( bConfigFound ) // then load this configuration
						{
							if( LoadXMLFile(configInfo.Path) )
							{
								m_curDeviceName = tmpDevName;
								// Map lookups use ListDictionary's default key matching, which is
								// case-sensitive for strings, unlike the case-insensitive name
								// comparison above.
								m_curConfigInfo = (ConfigFileInfo) m_device2ConfigInfo[m_curDeviceName];
								
								// The reader is positioned just after the two header strings,
								// which is where SetConfigFileChanges expects to start.
								m_dataGrid.SetConfigFileChanges(r);
								UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams);
							}
						}
						else // let the user select another config file to load
						{
							// The picker receives the saved name and version, the .scd path and
							// the whole template map, and hands back a device name that is then
							// used as a map key.
							AvailConfigTemplatesForm availTemplates = new AvailConfigTemplatesForm(tmpDevName, 
																		   tmpConfigVersion, 
																		   fileDialog.FileName, 
																		   m_device2ConfigInfo);
							if( availTemplates.ShowDialog() == DialogResult.OK )
							{
								string selection = availTemplates.SelectedDeviceName;
								configInfo = (ConfigFileInfo) m_device2ConfigInfo[selection];
								if( LoadXMLFile(configInfo.Path) )
								{
									m_curDeviceName = selection;
									m_curConfigInfo = (ConfigFileInfo) m_device2ConfigInfo[m_curDeviceName];
									m_dataGrid.SetConfigFileChanges(r);
									UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams);
								}
							}
						}
					}

					// The reader and stream are closed only on this normal path; an exception
					// while reading leaves them open.
					r.Close();
					fs.Close();

					// Menu states are refreshed even when the picker was cancelled or a load
					// failed.
					UpdateMenuStates();
					m_statusBarPanel.Text = "";
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Checks if there are parameters that have been modified from their defaults, and wether user 
		/// wants to save them.
		/// </summary>
		/// <param name="text">Display to the user where is this coming from if we need to save.</param>
		/// <param name="bClosing">Is this being cause by closing the app.</param>
		/// <returns>True if there were changes and user opted to save, or if there arent' changed.
		/// False if user opted not to save.</returns>
		private bool SaveNonDefaults(string text, bool bClosing)
		{
			// This starts true, so with nothing modified and no unsupported warning the caller
			// simply goes ahead.
			bool bReturn = true;

			// Both counts are read from the grid once, before any prompt is shown.
			int nUnsupport = m_dataGrid.NumUnsupportParams;
			int nChanged = m_dataGrid.NumChangedParams;

			// First ask the user if he wants to save if there are modifications
			if(nChanged > 0)
			{
				string strMessage1;
				string strUnsupport;

				// The unsupported note and count are added to the prompt only when such parameters
				// exist.
				if( nUnsupport > 0 )
				{
					strMessage1 = "It also contains parameters that are not supported by the current device type.\n" +
						"Warning: Unsupported parameters are not saved.";
					strUnsupport = string.Format("\n\t{0} Unsupported", nUnsupport);
				}
				else
				{
					strMessage1 = "";
					strUnsupport = "";
				}

				// With 3 modified and 1 unsupported, the prompt shows the note, then a tab and "3
				// Modified", then a tab and "1 Unsupported".
				string prompt = string.Format(
					"The current configuration contains modified parameters that have not been saved. {0}" +
					"\n\t{1} Modified{2}\n\nDo you want to save the modified parameters before proceeding?", 
					strMessage1, nChanged, strUnsupport);

				DialogResult drlt = MessageBox.Show(prompt, "Before Proceeding Save Changes?", MessageBoxButtons.YesNoCancel, 
					MessageBoxIcon.Question);

				switch( drlt )
				{
					case DialogResult.Yes:
						// If the user then cancels the save dialog the changes stay unsaved, and
						// the caller does not go ahead.
						OnSaveConfiguration (this, EventArgs.Empty);
						// OnSaveConfiguration clears the flag only after the user confirms a file
						// name, so this reports whether the save dialog was completed. Declining
						// the unsupported warning inside OnSaveConfiguration also leaves the flag
						// set.
						bReturn = !m_bFileIsDirty;
						break;
					case DialogResult.Cancel:
						bReturn = false; // User wants to cancel
						break;
					case DialogResult.No:
						// Choosing No discards the changes for this check, so the form can close
						// without asking again.
						m_bFileIsDirty = false;
						break;
					default:
						break;
				}
			}// At this point we know if there are changes they were saved
			else if( nUnsupport > 0 && !bClosing )
			{
				DialogResult drlt = MessageBox.Show (string.Format("Current Configuration Contains {0} Unsupported Parameters\n\nDo you want to open a configuration file and lose this data?", nUnsupport),
					"Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if( drlt == DialogResult.No)
				{
					bReturn = false;
				}
			}//At this point we know that we want to get rid of them because we'd be opening a new file

			return bReturn;
		}

		/// <summary>
		/// This runs from the Save menu item and from SaveNonDefaults on Yes. Callers learn the
		/// outcome only from the dirty flag, which is cleared only after a file name is confirmed.
		/// </summary>
		private void OnSaveConfiguration (object sender, System.EventArgs e)
		{
			bool bSave = true;

			// Warn the user about saving this config
			if(m_dataGrid.NumUnsupportParams > 0)
			{
				string prompt = "This configuration contains unsupported parameters which will be lost after saving the file.\n" +
					"Do you want to continue saving the configuration?";
				if( MessageBox.Show(prompt, "Warning!", MessageBoxButtons.YesNo, 
					MessageBoxIcon.Warning) == DialogResult.No )
				{
					bSave = false;
				}
			}

			if( bSave )
			{
				SaveFileDialog saveDialog = new SaveFileDialog();
				// The default is the full path of the last opened file, or Configuration1.scd.
				saveDialog.FileName = m_curFileName;
				saveDialog.Filter = "FENLARIA files(*.scd)|*.scd";
				saveDialog.Title = "Save FENLARIA Configuration Changes As";
				if( saveDialog.ShowDialog() == DialogResult.OK )
				{
					// The flag is cleared before writing, so a failed write still leaves the form
					// marked clean.
					m_bFileIsDirty = false;
					// FileMode.Create replaces any existing file at that path.
					FileStream fs = new FileStream(saveDialog.FileName, FileMode.Create);
					BinaryWriter w = new BinaryWriter(fs);

					// Write out the device type
					w.Write( m_curDeviceName );
					w.Write( m_curConfigInfo.Version );

					// The grid appends its change records after the header, and
					// SetConfigFileChanges reads them back from the same position.
					m_dataGrid.WriteChangesToFile(w);
				
					// Closing the BinaryWriter also closes the FileStream under it, so the
					// stream's own Close has nothing left to do.
					w.Close();
					fs.Close();
				}
			}
		}
		private void UpdateMenuStates()
		{
			// Save and change navigation follow TableHasChanges, while Restore follows
			// TableHasNonDefaults.
			bool bTableIsDirty = m_dataGrid.TableHasChanges;
			menuItemSave.Enabled = bTableIsDirty;
			menuItemRestore.Enabled = m_dataGrid.TableHasNonDefaults;
			menuItemNextChgParam.Enabled = bTableIsDirty;
			menuItemPrevChgParam.Enabled = bTableIsDirty;
		}

		private void OnRowChanged(object sender, EventArgs evtArgs)
		{
			// Menu states are refreshed before the counts are read, on each grid row update.
			UpdateMenuStates();

			int nChanged = m_dataGrid.NumChangedParams;
			int nUnsupport = m_dataGrid.NumUnsupportParams;
			UpdateStatusBar(nChanged, nUnsupport);
			// The file counts as dirty while any change or unsupported parameter remains. Undoing
			// every change therefore clears the flag.
			m_bFileIsDirty = (nChanged > 0 || nUnsupport > 0);
		}

		private void OnRestoreDefaults(object sender, System.EventArgs e)
		{
			// The flag is cleared first, so the reload is not treated as unsaved work.
			m_bFileIsDirty = false;
			// Reloading the template discards every edit. Unlike DeviceChanged, nothing is copied
			// across first.
			LoadXMLFile(m_curConfigInfo.Path);
			UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams);
			UpdateMenuStates();
		}

		private void OnNextChgParamClick (object sender, System.EventArgs e)
		{
			m_dataGrid.ShowNextChgParam();
		}

		private void OnPrevChgParamClick (object sender, System.EventArgs e)
		{
		}

		private void menuItemSigncpf_Click(object sender, System.EventArgs e)
		{
			// The working directory is the executable's folder, the same folder where template
			// discovery starts.
			string curDir = Path.GetDirectoryName(Application.ExecutablePath);
			Process proc = new Process();
			proc.StartInfo.WorkingDirectory = curDir;
			// Runs signtool from the executable's folder and blocks the UI thread until the wizard
			// exits. A failure to start the process is shown as a message.
			proc.StartInfo.FileName = "signtool.exe";
			proc.StartInfo.Arguments = "signwizard";
			proc.StartInfo.CreateNoWindow = true;
			try
			{
				proc.Start();
				proc.WaitForExit();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}			
		}

		private void menuItemConvertReg2Cpf_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemConvertReg2Cab_Click(object sender, System.EventArgs e)
		{
			// The wizard is shown modally, and its dialog result is not used.
			RegFileConversionWizard.ConversionWizardSheet fcw = new RegFileConversionWizard.ConversionWizardSheet();
			fcw.ShowDialog();
		}
		/// <summary>
		/// This converts a .reg file into an XML provisioning document. Each [key] becomes a
		/// characteristic element nested in an outer registry characteristic, and each quoted value
		/// becomes a parm element with name, value and datatype attributes.
		/// </summary>
		private bool ConvertReg2Xml(string regfile, string xmlfile)
		{
			// Only a missing input file returns false; every other path ends in true.
			FileInfo fi_regfile = new FileInfo(regfile);
			if (!fi_regfile.Exists)
				return false;

			StreamReader sr_reg = new StreamReader(regfile);
			// With a null encoding XmlTextWriter writes UTF-8, and since WriteStartDocument is
			// never called, no XML declaration is written.
			XmlTextWriter xtw = new XmlTextWriter(xmlfile, null);
			xtw.Formatting = Formatting.Indented;
			
			// Write the prolog
			xtw.WriteStartElement("wap-provisioningdoc");
			xtw.WriteStartElement("characteristic");
			xtw.WriteAttributeString("type","registry");

			// isInRoot is set by the first [key] line, and value lines before it are ignored.
			// longLine marks a hex value whose bytes continue on later lines, and lineAdder
			// gathers those bytes.
			bool isInRoot = false;
			bool longLine = false;
			string curLine = null;
			string curRoot = null;
			string lineAdder = null;
			char[] splitter1 = "\\".ToCharArray();
			char[] splitter2 = "=".ToCharArray();
			char[] splitter3 = ":".ToCharArray();
			string[] tokens1 = null;
			string[] tokens2 = null;
			int dwordBinary=0;
			int cI=0, i=0;
			while( (curLine = sr_reg.ReadLine()) != null)
			{
				// continue if blank line
				curLine = curLine.Trim();
				if (curLine.Length == 0)
					continue;

				// first, do we have a new root line?
				//  Close off the open root and prepare for a new one
				if (curLine.Substring(0,1) == "[")
				{
					// A new key closes the previous key's characteristic first, so keys come out
					// as siblings, not nested.
					if (isInRoot)
						xtw.WriteEndElement();

					isInRoot = true;
					// The brackets are stripped and the hive is split off at the first backslash,
					// e.g. "[HKEY_LOCAL_MACHINE\Software\X]" gives "HKLM\Software\X". Unknown hive
					// names are kept as they are.
					curRoot = curLine.Substring(1,curLine.Length-2);
					tokens1 = curRoot.Split(splitter1, 2);
					switch (tokens1[0])
					{
						case "HKEY_CURRENT_USER":
							curRoot = @"HKCU\";
							break;
						case "HKEY_LOCAL_MACHINE":
							curRoot = @"HKLM\";
							break;
						case "HKEY_CLASSES_ROOT":
							curRoot = @"HKCR\";
							break;
						case "HKEY_USERS":
							curRoot = @"HKU\";
							break;
						case "HKEY_CURRENT_CONFIG":
							curRoot = @"HKCC\";
							break;
						default:
							curRoot = tokens1[0] + @"\";
							break;
					}//end switch
						
					curRoot = curRoot + tokens1[1];
					xtw.WriteStartElement("characteristic");
					xtw.WriteAttributeString("type",curRoot);
				}//end if (new root line starting with [)
					
				// if this line starts with a quote, it's probably
				// and entry we need to read
				if ( (isInRoot) && (curLine.Substring(0,1) == "\"") )
				{
					// split the line at the "="
					tokens1 = curLine.Split(splitter2, 2);

					// The quotes around the value name are removed: "\"Name\"=..." gives the name
					// Name. The split is at the first "=" only, so an "=" inside the data
					// survives.
					curRoot = tokens1[0].Substring(1, tokens1[0].Length-2);
					// A value whose type matches none of the branches below still gets a parm
					// element holding only its name.
					xtw.WriteStartElement("parm");
					xtw.WriteAttributeString("name",curRoot);

					if (tokens1[1].StartsWith("\""))
					{
						// Only the outer quotes are removed; escape sequences inside the string
						// are written as they stand.
						curRoot = tokens1[1].Substring(1,tokens1[1].Length-2);
						xtw.WriteAttributeString("value",curRoot);
						xtw.WriteAttributeString("datatype","string");						
					}
					else if (tokens1[1].StartsWith("dword"))
					{
						// Skips "dword:", e.g. "dword:0000000a" gives hex text 0000000a, which is
						// written as integer 10.
						curRoot = tokens1[1].Substring(6, tokens1[1].Length-6);
						// Convert.ToInt32 with base 16 reads eight hex digits as a two's
						// complement value, so dword:ffffffff is written as -1.
						dwordBinary = Convert.ToInt32(curRoot, 16);
						xtw.WriteAttributeString("value",Convert.ToString(dwordBinary));
						xtw.WriteAttributeString("datatype","integer");
					}
					else if (tokens1[1].StartsWith("hex"))
					{
						// The split is at the first colon, so both "hex:" and typed forms such as
						// "hex(7):" leave only the byte list.
						tokens2 = tokens1[1].Split(splitter3,2);
						if (tokens2[1].EndsWith(@"\"))
						{
							// A trailing backslash means the byte list continues on the next line.
							// The parm element is left open until the last line.
							longLine = true;
							// For example, "01,02,\" keeps "01,02," with its trailing comma, so a
							// next line of "03" joins as "01,02,03".
							lineAdder = tokens2[1].Substring(0,tokens2[1].Length-1);
						}
						else
						{
							longLine = false;
							lineAdder = tokens2[1];
							// The bytes are "xx," triplets read with a stride of 3, so Length/2 is
							// always enough room, e.g. "01,02,03" has length 8, gives 4 slots, and
							// fills 3. Only i bytes are written.
							byte[] bytes = new byte[lineAdder.Length/2];
							i=0;
							cI=0;
							for (;cI<lineAdder.Length;cI+=3)
							{
								bytes[i] = Convert.ToByte(lineAdder.Substring(cI,2),16);
								i+=1;
							}
							// The value attribute stays open while WriteBase64 fills it, and
							// starting datatype ends it; bytes 01 02 03 are written as AQID.
							xtw.WriteStartAttribute("value",null);
							xtw.WriteBase64(bytes, 0, i);
							xtw.WriteAttributeString("datatype","binary");
						}
					}

					// For a value continued on later lines, the parm element stays open and is
					// closed when the last line is handled.
					if (!longLine)
						xtw.WriteEndElement();
				}
				// We're in another line
				else if (longLine)
				{
					if (curLine.EndsWith(@"\"))
					{
						longLine = true;
						// Continuation text is appended with no separator, which relies on the
						// comma each continued line ends with.
						lineAdder += curLine.Substring(0,curLine.Length-1);
					}
					else
					{
						longLine=false;
						lineAdder += curLine;
						byte[] bytes = new byte[lineAdder.Length/2];
						i=0;
						cI=0;
						for (;cI<lineAdder.Length;cI+=3)
						{
							bytes[i] = Convert.ToByte(lineAdder.Substring(cI,2),16);
							i+=1;
						}
						xtw.WriteStartAttribute("value",null);
						xtw.WriteBase64(bytes, 0, i);
						xtw.WriteAttributeString("datatype","binary");
						// This closes the parm element left open at the first line of the value.
						xtw.WriteEndElement();
					}
				}
			}

			// A file with no [key] line produces only the two outer elements, and the method still
			// returns true.
			if (!isInRoot)
			{
				MessageBox.Show(".reg file format not recognized", "Warning", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
			else 
			{
				// This closes the last key's characteristic; the two calls below close the
				// registry characteristic and the root.
				xtw.WriteEndElement();
			}
			xtw.WriteEndElement();
			xtw.WriteEndElement();

			xtw.Flush();
			xtw.Close();
			sr_reg.Close();

			return true;		
		}


		/*get the defaults from the device*/
		private void menuItemDefaultsFromDevice_Click(object sender, System.EventArgs e)
		{
			// No template path is known until a device is chosen, and m_curConfigInfo.Path is
			// needed below.
			if (m_curDeviceName.Length == 0)
				return;
			
			// The item is disabled while the request runs and enabled again at the end, whatever
			// the outcome.
			menuItemDefaultsFromDevice.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			m_statusBarPanel.Text = "Getting defaults from device, please wait...";
			// All top-level menus are disabled for the duration and re-enabled below on every
			// path.
			enableMenuItems(false);
			ProgressBar_Show(true);

			// The template is read from the current device's path first, and a read failure skips
			// GetDefaults.
			bool bSuccess = m_template.ReadTemplateFile(m_curConfigInfo.Path);
			if (!bSuccess)
			{
				m_statusBarPanel.Text = "Error reading Template file.";
			}
			else
			{
				bSuccess = m_template.GetDefaults();
				if (bSuccess)
				{
					// On success the grid is rebuilt from the template's data set, and the user's
					// edits are carried across.
					updateSettings();
					m_statusBarPanel.Text = "Ready.";
				}
				else
				{
					m_statusBarPanel.Text = "Error getting defaults from device.";
				}
			}

			enableMenuItems(true);
			ProgressBar_Show(false);
			Cursor.Current = Cursors.Default;
			menuItemDefaultsFromDevice.Enabled = true;
		}

		// progress bar loading
		private void ProgressBar_Show(bool enable)
		{
			if (enable)
			{
				// Each start resets the bar to empty and visible and restarts the finishing count.
				m_progressPanel.ProgressBar.Value = 0;
				m_progressPanel.ProgressBar.Step = 2;
				m_progressPanel.ProgressBar.Visible = true;
				timer1.Interval = 200;
				progressDone = false;
				// Together with a 200 ms interval and a step of 2, the bar fills 0 to 100 in 50
				// ticks, about 10 s, and then wraps.
				countDown = 5;
				timer1.Start();
			}
			else
			{
				// Stopping only sets the flag. The timer then shows the bar full and hides it
				// after a short count.
				progressDone = true;
			}
		}
   
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The wait cursor is reapplied on every tick while the timer runs.
			Cursor.Current = Cursors.WaitCursor;
			if (!progressDone)
			{
				// At 98 a step takes the bar to 100; on the next tick it resets to 0, so the bar
				// keeps cycling until it is stopped.
				if (m_progressPanel.ProgressBar.Value >= m_progressPanel.ProgressBar.Maximum)
					m_progressPanel.ProgressBar.Value = m_progressPanel.ProgressBar.Minimum;
				else
					m_progressPanel.ProgressBar.PerformStep();
			}
			else
			{
				// Once done, the bar jumps to 100 and stays there for five more ticks, about 1 s,
				// before the timer stops and the bar is hidden.
				if (m_progressPanel.ProgressBar.Value == 100)
				{
					if (countDown > 0)
						countDown--;
					else
					{
						timer1.Stop();
						m_progressPanel.ProgressBar.Visible = false;
					}
				}
				else
					m_progressPanel.ProgressBar.Value = 100;
			}
		}

		private bool updateSettings()
		{
			bool bSuccess = true;

			ListDictionary changedParams = null;
			ListDictionary unSupportedParams = null;

			// As in DeviceChanged, user edits are copied before the data is replaced and reapplied
			// after.
			if(m_dataGrid.TableHasNonDefaults)
			{
				changedParams = m_dataGrid.CopyChangedParameters;
				unSupportedParams = m_dataGrid.CopyUnSupportedParameters;
			}

			// The old data set is disposed before the replacement is bound.
			m_dataSet.Dispose();
			m_dataSet = new DataSet();
			// The grid is bound to a copy, so edits in the grid do not change the template's own
			// data set.
			m_dataSet = m_template.m_dsTemplate.Copy();

			// Initialize the contents of the two data row controls, and bind them to the data.
			SuspendLayout();
			// These use the same table and relation names as LoadXMLFile, so the template's data
			// set must contain them too.
			this.m_treeView.Init(m_dataSet, "ConfigCategory");
			this.m_dataGrid.Init(m_dataSet, "ConfigCategory.ConfigParam");
			ResumeLayout();

			if(bSuccess)
			{
				if( changedParams != null )
				{
					m_treeView.UpdateConfigCategories(changedParams, unSupportedParams);
					m_dataGrid.UpdateChangedParams(changedParams, unSupportedParams);
				}
				// UpdateForm also selects the first category node, so the copied data set needs at
				// least one category.
				UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams );
			}
			
			return true;
		}

		private void menuItemStatusFromDevice_Click(object sender, System.EventArgs e)
		{
			if (m_curDeviceName.Length == 0)
				return;

			// The Get Status From Device item is hidden in the designer (Visible is false), so
			// this handler runs only if that item is made visible.
			menuItemStatusFromDevice.Enabled = false;
			Cursor.Current = Cursors.WaitCursor;
			m_statusBarPanel.Text = "Getting status from device, please wait...";
			ProgressBar_Show(true);

			// This always ends with an error message in the status bar. No device query is made on
			// this path.
			m_statusBarPanel.Text = "Error getting status from device.";

			ProgressBar_Show(false);
			Cursor.Current = Cursors.Default;
			menuItemStatusFromDevice.Enabled = true;
		}


		/*enable or disable File menu items*/
		private void enableFileMenuItems(bool flag)
		{
			// This covers every File item except Exit, including Save and Restore, whose normal
			// state comes from UpdateMenuStates.
			menuItemOpenConfig.Enabled = flag;
			menuItemSave.Enabled = flag;
			menuItemRestore.Enabled = flag;
			menuItemDefaultsFromDevice.Enabled = flag;
			menuItemStatusFromDevice.Enabled = flag;
			menuItemCreateRegFile.Enabled = flag;
			menuItemCreateXmlFile.Enabled = flag;
			menuItemCreateCpfFile.Enabled = flag;
			menuItemCreateAllRegFile.Enabled = flag;
			menuItemCreateAllXmlFile.Enabled = flag;
			menuItemCreateAllCpfFile.Enabled = flag;

		}

		/*enable or disable menu items of the First level*/
		private void enableMenuItems(bool flag)
		{
			// Whole top-level menus are disabled, so no item under them can start a second request
			// while one is running.
			menuItemFile.Enabled = flag;
			menuItemView.Enabled = flag;
			menuItemDevice.Enabled = flag;
			menuItemTools.Enabled = flag;
			menuItemHelp.Enabled = flag;

		}

		private void menuItemViewTemplate_Click(object sender, System.EventArgs e)
		{
			if (m_curDeviceName.Length == 0)
				return;

			// This reloads the current template through DeviceChanged, which carries non-default
			// values across, rebinds the grid and re-enables the File items the status view turned
			// off.
			DeviceChanged(m_curDeviceName);
		}

		private void menuItemViewStatus_Click(object sender, System.EventArgs e)
		{			
			Cursor.Current = Cursors.WaitCursor;
			m_statusBarPanel.Text = "Getting status from device, please wait...";
			enableMenuItems(false);
			ProgressBar_Show(true);

			// Fresh delegates for the success and error paths are built on each request and stored
			// in the fields below.
			m_deleGetStatus = new EventHandler(GetStatusCallback);
			m_deleGetStatusErr = new EventHandler(GetStatusErrCallback);
			// The menus stay disabled until one of the two callbacks runs. Each callback
			// re-enables them and stops the progress bar.
			m_template.GetStatus(this, m_deleGetStatus, m_deleGetStatusErr);
		}

		private EventHandler m_deleGetStatus;
		private EventHandler m_deleGetStatusErr;

		public void GetStatusCallback(object sender, EventArgs e)
		{
			// The status is read from status.xml in the application folder and shown with the same
			// loader as templates, replacing the current configuration.
			bool bSuccess = LoadXMLFile(Application.StartupPath + "\\status.xml");
			if(bSuccess)
			{
				// UpdateForm must run before the panel text is set, because it writes the device
				// name into the same panel.
				UpdateForm( m_dataGrid.NumChangedParams, m_dataGrid.NumUnsupportParams );
				m_curDevicePanel.Text = "STATUS";
				// File actions stay disabled while status is shown. Choosing View > Configuration
				// reloads the template through DeviceChanged, and that re-enables them.
				enableFileMenuItems(false);
			}
			else
			{
				// On failure the previous configuration stays on screen, and the File items keep
				// their state.
				m_statusBarPanel.Text = "Error loading status from device.";
			}

			// Menus, progress bar and cursor are restored on both outcomes.
			enableMenuItems(true);
			ProgressBar_Show(false);
			Cursor.Current = Cursors.Default;

		}

		private void GetStatusErrCallback(object sender, EventArgs e)
		{
			// This mirrors the tail of GetStatusCallback without loading anything, so the previous
			// view stays.
			enableMenuItems(true);
			m_statusBarPanel.Text = "Error getting status from device.";
			ProgressBar_Show(false);
			Cursor.Current = Cursors.Default;
		}

        #region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.StatusBar m_statusBar;
		private System.Windows.Forms.StatusBarPanel m_statusBarPanel;
		private System.Windows.Forms.StatusBarPanel m_curDevicePanel;
		private System.Windows.Forms.Panel m_mainPanel;
		private System.Windows.Forms.Panel m_gridPanel;
		/// <summary>
		/// This panel starts at width 0 in the designer; UpdateStatusBar widens it only while the
		/// unsupported count is above zero.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel m_unsupportParams;
		private System.Windows.Forms.StatusBarPanel m_changedParams;
		/// <summary>
		/// An owner-drawn panel holding the progress bar that is shown during device requests.
		/// </summary>
		private StatusBarProgressPanel m_progressPanel;

		/// <summary>
		/// Null until the first successful device selection; it is set together with
		/// m_curDeviceName and restored with it when a load fails.
		/// </summary>
		private ConfigFileInfo m_curConfigInfo;

		/// <summary>
		/// Full path of the current .scd file, or Configuration1.scd before any file is opened.
		/// </summary>
		private string m_curFileName;
		/// <summary>
		/// True while the grid holds changed or unsupported parameters that have not been saved or
		/// discarded.
		/// </summary>
		private bool m_bFileIsDirty;
		/// <summary>
		/// An empty name means no device is selected, and several handlers return early on that.
		/// </summary>
		private string m_curDeviceName;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemOpenConfig;
		private System.Windows.Forms.MenuItem menuItemSave;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItemRestore;
		private System.Windows.Forms.MenuItem menuItemCreateRegFile;
		private System.Windows.Forms.MenuItem menuItemCreateXmlFile;
		private System.Windows.Forms.MenuItem menuItemCreateCpfFile;
		private System.Windows.Forms.MenuItem menuItemCreateAllRegFile;
		private System.Windows.Forms.MenuItem menuItemCreateAllXmlFile;
		private System.Windows.Forms.MenuItem menuItemCreateAllCpfFile;
		private System.Windows.Forms.MenuItem menuItemDevice;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItemNextChgParam;
		private System.Windows.Forms.MenuItem menuItemPrevChgParam;
		private System.Windows.Forms.MenuItem menuItemTools;
		private System.Windows.Forms.MenuItem menuItemSigncpf;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItemConvertReg2Cab;
		private System.Windows.Forms.MenuItem menuItemDefaultsFromDevice;
		private System.Windows.Forms.MenuItem menuItemStatusFromDevice;

		private Version m_version;
		/// <summary>
		/// The designer builds 29 table styles on the grid, each with Status, Param and Control
		/// columns and an empty MappingName; among them only the Value column width differs.
		/// </summary>
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private DataGridStatusColumn dataGridStatusColumn1;
		private DataGridPrivateColumn dataGridPrivateColumn1;
		private DataGridControlColumn dataGridControlColumn1;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private DataGridStatusColumn dataGridStatusColumn2;
		private DataGridPrivateColumn dataGridPrivateColumn2;
		private DataGridControlColumn dataGridControlColumn2;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle3;
		private DataGridStatusColumn dataGridStatusColumn3;
		private DataGridPrivateColumn dataGridPrivateColumn3;
		private DataGridControlColumn dataGridControlColumn3;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle4;
		private DataGridStatusColumn dataGridStatusColumn4;
		private DataGridPrivateColumn dataGridPrivateColumn4;
		private DataGridControlColumn dataGridControlColumn4;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle5;
		private DataGridStatusColumn dataGridStatusColumn5;
		private DataGridPrivateColumn dataGridPrivateColumn5;
		private DataGridControlColumn dataGridControlColumn5;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle6;
		private DataGridStatusColumn dataGridStatusColumn6;
		private DataGridPrivateColumn dataGridPrivateColumn6;
		private DataGridControlColumn dataGridControlColumn6;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle7;
		private DataGridStatusColumn dataGridStatusColumn7;
		private DataGridPrivateColumn dataGridPrivateColumn7;
		private DataGridControlColumn dataGridControlColumn7;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle8;
		private DataGridStatusColumn dataGridStatusColumn8;
		private DataGridPrivateColumn dataGridPrivateColumn8;
		private DataGridControlColumn dataGridControlColumn8;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle9;
		private DataGridStatusColumn dataGridStatusColumn9;
		private DataGridPrivateColumn dataGridPrivateColumn9;
		private DataGridControlColumn dataGridControlColumn9;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle10;
		private DataGridStatusColumn dataGridStatusColumn10;
		private DataGridPrivateColumn dataGridPrivateColumn10;
		private DataGridControlColumn dataGridControlColumn10;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle11;
		private DataGridStatusColumn dataGridStatusColumn11;
		private DataGridPrivateColumn dataGridPrivateColumn11;
		private DataGridControlColumn dataGridControlColumn11;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle12;
		private DataGridStatusColumn dataGridStatusColumn12;
		private DataGridPrivateColumn dataGridPrivateColumn12;
		private DataGridControlColumn dataGridControlColumn12;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle13;
		private DataGridStatusColumn dataGridStatusColumn13;
		private DataGridPrivateColumn dataGridPrivateColumn13;
		private DataGridControlColumn dataGridControlColumn13;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle14;
		private DataGridStatusColumn dataGridStatusColumn14;
		private DataGridPrivateColumn dataGridPrivateColumn14;
		private DataGridControlColumn dataGridControlColumn14;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle15;
		private DataGridStatusColumn dataGridStatusColumn15;
		private DataGridPrivateColumn dataGridPrivateColumn15;
		private DataGridControlColumn dataGridControlColumn15;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle16;
		private DataGridStatusColumn dataGridStatusColumn16;
		private DataGridPrivateColumn dataGridPrivateColumn16;
		private DataGridControlColumn dataGridControlColumn16;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle17;
		private DataGridStatusColumn dataGridStatusColumn17;
		private DataGridPrivateColumn dataGridPrivateColumn17;
		private DataGridControlColumn dataGridControlColumn17;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle18;
		private DataGridStatusColumn dataGridStatusColumn18;
		private DataGridPrivateColumn dataGridPrivateColumn18;
		private DataGridControlColumn dataGridControlColumn18;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle19;
		private DataGridStatusColumn dataGridStatusColumn19;
		private DataGridPrivateColumn dataGridPrivateColumn19;
		private DataGridControlColumn dataGridControlColumn19;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle20;
		private DataGridStatusColumn dataGridStatusColumn20;
		private DataGridPrivateColumn dataGridPrivateColumn20;
		private DataGridControlColumn dataGridControlColumn20;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle21;
		private DataGridStatusColumn dataGridStatusColumn21;
		private DataGridPrivateColumn dataGridPrivateColumn21;
		private DataGridControlColumn dataGridControlColumn21;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle22;
		private DataGridStatusColumn dataGridStatusColumn22;
		private DataGridPrivateColumn dataGridPrivateColumn22;
		private DataGridControlColumn dataGridControlColumn22;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle23;
		private DataGridStatusColumn dataGridStatusColumn23;
		private DataGridPrivateColumn dataGridPrivateColumn23;
		private DataGridControlColumn dataGridControlColumn23;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle24;
		private DataGridStatusColumn dataGridStatusColumn24;
		private DataGridPrivateColumn dataGridPrivateColumn24;
		private DataGridControlColumn dataGridControlColumn24;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle25;
		private DataGridStatusColumn dataGridStatusColumn25;
		private DataGridPrivateColumn dataGridPrivateColumn25;
		private DataGridControlColumn dataGridControlColumn25;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle26;
		private DataGridStatusColumn dataGridStatusColumn26;
		private DataGridPrivateColumn dataGridPrivateColumn26;
		private DataGridControlColumn dataGridControlColumn26;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle27;
		private DataGridStatusColumn dataGridStatusColumn27;
		private DataGridPrivateColumn dataGridPrivateColumn27;
		private DataGridControlColumn dataGridControlColumn27;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle28;
		private DataGridStatusColumn dataGridStatusColumn28;
		private DataGridPrivateColumn dataGridPrivateColumn28;
		private DataGridControlColumn dataGridControlColumn28;
		private System.Windows.Forms.MenuItem menuItemView;
		private System.Windows.Forms.MenuItem menuItemViewTemplate;
		private System.Windows.Forms.MenuItem menuItemViewStatus;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle29;
		private DataGridStatusColumn dataGridStatusColumn29;
		private DataGridPrivateColumn dataGridPrivateColumn29;
		private DataGridControlColumn dataGridControlColumn29;
		/// <summary>
		/// Ticks every 200 ms once ProgressBar_Show starts it, and timer1_Tick drives the bar.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Set by ProgressBar_Show(false), after which timer1_Tick finishes the bar and hides it.
		/// </summary>
		private bool progressDone;
		/// <summary>
		/// The number of ticks left at 100 before the bar is hidden; every start resets it to 5.
		/// </summary>
		private int countDown = 5;

		#endregion

		private FENLARIATreeView m_treeView;
		private FENLARIADataGrid m_dataGrid;
		/// <summary>
		/// A read-only box whose text is set from DescriptionChanged events and reset by
		/// UpdateForm.
		/// </summary>
		private System.Windows.Forms.TextBox m_descriptionBox;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;

		// map device version strings to ConfigFileInfo structs
		private ListDictionary m_device2ConfigInfo = new ListDictionary();

		// Pertaining to device status
		private string m_strAppPath;
		/// <summary>
		/// Created with the form and used for device defaults and status requests; updateSettings
		/// copies its m_dsTemplate into the grid.
		/// </summary>
		private Template m_template = new Template();

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FENLARIAForm));
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.m_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.m_unsupportParams = new System.Windows.Forms.StatusBarPanel();
			this.m_changedParams = new System.Windows.Forms.StatusBarPanel();
			this.m_curDevicePanel = new System.Windows.Forms.StatusBarPanel();
			this.m_progressPanel = new ZenlaNia.StatusBarProgressPanel();
			this.m_mainPanel = new System.Windows.Forms.Panel();
			this.m_gridPanel = new System.Windows.Forms.Panel();
			this.dataGridTableStyle29 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn29 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn29 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn29 = new ZenlaNia.DataGridControlColumn();
			this.m_dataGrid = new ZenlaNia.FENLARIADataGrid();
			this.dataGridTableStyle28 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn28 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn28 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn28 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle27 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn27 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn27 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn27 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle26 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn26 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn26 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn26 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle25 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn25 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn25 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn25 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle24 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn24 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn24 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn24 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle23 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn23 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn23 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn23 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle22 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn22 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn22 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn22 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle21 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn21 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn21 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn21 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle20 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn20 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn20 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn20 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle19 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn19 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn19 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn19 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle18 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn18 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn18 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn18 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle17 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn17 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn17 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn17 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle16 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn16 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn16 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn16 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle15 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn15 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn15 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn15 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle14 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn14 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn14 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn14 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle13 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn13 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn13 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn13 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle12 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn12 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn12 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn12 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle11 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn11 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn11 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn11 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle10 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn10 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn10 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn10 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle9 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn9 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn9 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn9 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle8 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn8 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn8 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn8 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle7 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn7 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn7 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn7 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle6 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn6 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn6 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn6 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle5 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn5 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn5 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn5 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle4 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn4 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn4 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn4 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn3 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn3 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn3 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn2 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn2 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn2 = new ZenlaNia.DataGridControlColumn();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridStatusColumn1 = new ZenlaNia.DataGridStatusColumn();
			this.dataGridPrivateColumn1 = new ZenlaNia.DataGridPrivateColumn();
			this.dataGridControlColumn1 = new ZenlaNia.DataGridControlColumn();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.m_descriptionBox = new System.Windows.Forms.TextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.m_treeView = new ZenlaNia.FENLARIATreeView();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemOpenConfig = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemRestore = new System.Windows.Forms.MenuItem();
			this.menuItemDefaultsFromDevice = new System.Windows.Forms.MenuItem();
			this.menuItemStatusFromDevice = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemCreateRegFile = new System.Windows.Forms.MenuItem();
			this.menuItemCreateXmlFile = new System.Windows.Forms.MenuItem();
			this.menuItemCreateCpfFile = new System.Windows.Forms.MenuItem();
			this.menuItemCreateAllRegFile = new System.Windows.Forms.MenuItem();
			this.menuItemCreateAllXmlFile = new System.Windows.Forms.MenuItem();
			this.menuItemCreateAllCpfFile = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemViewTemplate = new System.Windows.Forms.MenuItem();
			this.menuItemViewStatus = new System.Windows.Forms.MenuItem();
			this.menuItemDevice = new System.Windows.Forms.MenuItem();
			this.menuItemTools = new System.Windows.Forms.MenuItem();
			this.menuItemSigncpf = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemConvertReg2Cab = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.menuItemNextChgParam = new System.Windows.Forms.MenuItem();
			this.menuItemPrevChgParam = new System.Windows.Forms.MenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_unsupportParams)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_changedParams)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_curDevicePanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_progressPanel)).BeginInit();
			this.m_mainPanel.SuspendLayout();
			this.m_gridPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(0, 279);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.m_statusBarPanel,
            this.m_unsupportParams,
            this.m_changedParams,
            this.m_curDevicePanel,
            this.m_progressPanel});
			this.m_statusBar.ShowPanels = true;
			this.m_statusBar.Size = new System.Drawing.Size(671, 22);
			this.m_statusBar.TabIndex = 0;
			// 
			// m_statusBarPanel
			// 
			this.m_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_statusBarPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.m_statusBarPanel.Text = "Select a device from the Device Menu";
			this.m_statusBarPanel.Width = 390;
			// 
			// m_unsupportParams
			// 
			this.m_unsupportParams.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_unsupportParams.Icon = ((System.Drawing.Icon)(resources.GetObject("m_unsupportParams.Icon")));
			this.m_unsupportParams.MinWidth = 0;
			this.m_unsupportParams.Text = ": 0";
			this.m_unsupportParams.ToolTipText = "Number of Unsupported Parameters";
			this.m_unsupportParams.Width = 0;
			// 
			// m_changedParams
			// 
			this.m_changedParams.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_changedParams.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.m_changedParams.Icon = ((System.Drawing.Icon)(resources.GetObject("m_changedParams.Icon")));
			this.m_changedParams.Text = ": 0";
			this.m_changedParams.ToolTipText = "Number of Changed Parameters";
			this.m_changedParams.Width = 48;
			// 
			// m_curDevicePanel
			// 
			this.m_curDevicePanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_curDevicePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.m_curDevicePanel.MinWidth = 100;
			// 
			// m_progressPanel
			// 
			this.m_progressPanel.MinWidth = 117;
			this.m_progressPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.m_progressPanel.Width = 117;
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_gridPanel);
			this.m_mainPanel.Controls.Add(this.splitter2);
			this.m_mainPanel.Controls.Add(this.m_descriptionBox);
			this.m_mainPanel.Controls.Add(this.splitter1);
			this.m_mainPanel.Controls.Add(this.m_treeView);
			this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_mainPanel.Location = new System.Drawing.Point(0, 0);
			this.m_mainPanel.Name = "m_mainPanel";
			this.m_mainPanel.Size = new System.Drawing.Size(671, 279);
			this.m_mainPanel.TabIndex = 1;
			// 
			// m_gridPanel
			// 
			this.m_gridPanel.Controls.Add(this.m_dataGrid);
			this.m_gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_gridPanel.Location = new System.Drawing.Point(171, 0);
			this.m_gridPanel.Name = "m_gridPanel";
			this.m_gridPanel.Size = new System.Drawing.Size(500, 208);
			this.m_gridPanel.TabIndex = 4;
			// 
			// dataGridTableStyle29
			// 
			this.dataGridTableStyle29.AllowSorting = false;
			this.dataGridTableStyle29.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle29.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn29,
            this.dataGridPrivateColumn29,
            this.dataGridControlColumn29});
			this.dataGridTableStyle29.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle29.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle29.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle29.MappingName = "";
			this.dataGridTableStyle29.RowHeadersVisible = false;
			this.dataGridTableStyle29.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle29.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn29
			// 
			this.dataGridStatusColumn29.MappingName = "Status";
			this.dataGridStatusColumn29.ReadOnly = true;
			this.dataGridStatusColumn29.Width = 20;
			// 
			// dataGridPrivateColumn29
			// 
			this.dataGridPrivateColumn29.HeaderText = "Parameter";
			this.dataGridPrivateColumn29.MappingName = "Param";
			this.dataGridPrivateColumn29.ReadOnly = true;
			this.dataGridPrivateColumn29.Width = 180;
			// 
			// dataGridControlColumn29
			// 
			this.dataGridControlColumn29.HeaderText = "Value";
			this.dataGridControlColumn29.MappingName = "Control";
			this.dataGridControlColumn29.Width = 296;
			// 
			// m_dataGrid
			// 
			this.m_dataGrid.BackgroundColor = System.Drawing.SystemColors.Window;
			this.m_dataGrid.CaptionVisible = false;
			this.m_dataGrid.DataMember = "";
			this.m_dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_dataGrid.Location = new System.Drawing.Point(0, 0);
			this.m_dataGrid.Name = "m_dataGrid";
			this.m_dataGrid.Size = new System.Drawing.Size(500, 208);
			this.m_dataGrid.TabIndex = 2;
			// 
			// dataGridTableStyle28
			// 
			this.dataGridTableStyle28.AllowSorting = false;
			this.dataGridTableStyle28.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle28.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn28,
            this.dataGridPrivateColumn28,
            this.dataGridControlColumn28});
			this.dataGridTableStyle28.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle28.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle28.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle28.MappingName = "";
			this.dataGridTableStyle28.RowHeadersVisible = false;
			this.dataGridTableStyle28.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle28.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn28
			// 
			this.dataGridStatusColumn28.MappingName = "Status";
			this.dataGridStatusColumn28.ReadOnly = true;
			this.dataGridStatusColumn28.Width = 20;
			// 
			// dataGridPrivateColumn28
			// 
			this.dataGridPrivateColumn28.HeaderText = "Parameter";
			this.dataGridPrivateColumn28.MappingName = "Param";
			this.dataGridPrivateColumn28.ReadOnly = true;
			this.dataGridPrivateColumn28.Width = 180;
			// 
			// dataGridControlColumn28
			// 
			this.dataGridControlColumn28.HeaderText = "Value";
			this.dataGridControlColumn28.MappingName = "Control";
			this.dataGridControlColumn28.Width = 296;
			// 
			// dataGridTableStyle27
			// 
			this.dataGridTableStyle27.AllowSorting = false;
			this.dataGridTableStyle27.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle27.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn27,
            this.dataGridPrivateColumn27,
            this.dataGridControlColumn27});
			this.dataGridTableStyle27.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle27.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle27.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle27.MappingName = "";
			this.dataGridTableStyle27.RowHeadersVisible = false;
			this.dataGridTableStyle27.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle27.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn27
			// 
			this.dataGridStatusColumn27.MappingName = "Status";
			this.dataGridStatusColumn27.ReadOnly = true;
			this.dataGridStatusColumn27.Width = 20;
			// 
			// dataGridPrivateColumn27
			// 
			this.dataGridPrivateColumn27.HeaderText = "Parameter";
			this.dataGridPrivateColumn27.MappingName = "Param";
			this.dataGridPrivateColumn27.ReadOnly = true;
			this.dataGridPrivateColumn27.Width = 180;
			// 
			// dataGridControlColumn27
			// 
			this.dataGridControlColumn27.HeaderText = "Value";
			this.dataGridControlColumn27.MappingName = "Control";
			this.dataGridControlColumn27.Width = 296;
			// 
			// dataGridTableStyle26
			// 
			this.dataGridTableStyle26.AllowSorting = false;
			this.dataGridTableStyle26.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle26.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn26,
            this.dataGridPrivateColumn26,
            this.dataGridControlColumn26});
			this.dataGridTableStyle26.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle26.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle26.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle26.MappingName = "";
			this.dataGridTableStyle26.RowHeadersVisible = false;
			this.dataGridTableStyle26.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle26.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn26
			// 
			this.dataGridStatusColumn26.MappingName = "Status";
			this.dataGridStatusColumn26.ReadOnly = true;
			this.dataGridStatusColumn26.Width = 20;
			// 
			// dataGridPrivateColumn26
			// 
			this.dataGridPrivateColumn26.HeaderText = "Parameter";
			this.dataGridPrivateColumn26.MappingName = "Param";
			this.dataGridPrivateColumn26.ReadOnly = true;
			this.dataGridPrivateColumn26.Width = 180;
			// 
			// dataGridControlColumn26
			// 
			this.dataGridControlColumn26.HeaderText = "Value";
			this.dataGridControlColumn26.MappingName = "Control";
			this.dataGridControlColumn26.Width = 296;
			// 
			// dataGridTableStyle25
			// 
			this.dataGridTableStyle25.AllowSorting = false;
			this.dataGridTableStyle25.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle25.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn25,
            this.dataGridPrivateColumn25,
            this.dataGridControlColumn25});
			this.dataGridTableStyle25.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle25.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle25.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle25.MappingName = "";
			this.dataGridTableStyle25.RowHeadersVisible = false;
			this.dataGridTableStyle25.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle25.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn25
			// 
			this.dataGridStatusColumn25.MappingName = "Status";
			this.dataGridStatusColumn25.ReadOnly = true;
			this.dataGridStatusColumn25.Width = 20;
			// 
			// dataGridPrivateColumn25
			// 
			this.dataGridPrivateColumn25.HeaderText = "Parameter";
			this.dataGridPrivateColumn25.MappingName = "Param";
			this.dataGridPrivateColumn25.ReadOnly = true;
			this.dataGridPrivateColumn25.Width = 180;
			// 
			// dataGridControlColumn25
			// 
			this.dataGridControlColumn25.HeaderText = "Value";
			this.dataGridControlColumn25.MappingName = "Control";
			this.dataGridControlColumn25.Width = 296;
			// 
			// dataGridTableStyle24
			// 
			this.dataGridTableStyle24.AllowSorting = false;
			this.dataGridTableStyle24.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle24.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn24,
            this.dataGridPrivateColumn24,
            this.dataGridControlColumn24});
			this.dataGridTableStyle24.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle24.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle24.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle24.MappingName = "";
			this.dataGridTableStyle24.RowHeadersVisible = false;
			this.dataGridTableStyle24.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle24.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn24
			// 
			this.dataGridStatusColumn24.MappingName = "Status";
			this.dataGridStatusColumn24.ReadOnly = true;
			this.dataGridStatusColumn24.Width = 20;
			// 
			// dataGridPrivateColumn24
			// 
			this.dataGridPrivateColumn24.HeaderText = "Parameter";
			this.dataGridPrivateColumn24.MappingName = "Param";
			this.dataGridPrivateColumn24.ReadOnly = true;
			this.dataGridPrivateColumn24.Width = 180;
			// 
			// dataGridControlColumn24
			// 
			this.dataGridControlColumn24.HeaderText = "Value";
			this.dataGridControlColumn24.MappingName = "Control";
			this.dataGridControlColumn24.Width = 296;
			// 
			// dataGridTableStyle23
			// 
			this.dataGridTableStyle23.AllowSorting = false;
			this.dataGridTableStyle23.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle23.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn23,
            this.dataGridPrivateColumn23,
            this.dataGridControlColumn23});
			this.dataGridTableStyle23.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle23.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle23.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle23.MappingName = "";
			this.dataGridTableStyle23.RowHeadersVisible = false;
			this.dataGridTableStyle23.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle23.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn23
			// 
			this.dataGridStatusColumn23.MappingName = "Status";
			this.dataGridStatusColumn23.ReadOnly = true;
			this.dataGridStatusColumn23.Width = 20;
			// 
			// dataGridPrivateColumn23
			// 
			this.dataGridPrivateColumn23.HeaderText = "Parameter";
			this.dataGridPrivateColumn23.MappingName = "Param";
			this.dataGridPrivateColumn23.ReadOnly = true;
			this.dataGridPrivateColumn23.Width = 180;
			// 
			// dataGridControlColumn23
			// 
			this.dataGridControlColumn23.HeaderText = "Value";
			this.dataGridControlColumn23.MappingName = "Control";
			this.dataGridControlColumn23.Width = 296;
			// 
			// dataGridTableStyle22
			// 
			this.dataGridTableStyle22.AllowSorting = false;
			this.dataGridTableStyle22.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle22.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn22,
            this.dataGridPrivateColumn22,
            this.dataGridControlColumn22});
			this.dataGridTableStyle22.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle22.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle22.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle22.MappingName = "";
			this.dataGridTableStyle22.RowHeadersVisible = false;
			this.dataGridTableStyle22.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle22.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn22
			// 
			this.dataGridStatusColumn22.MappingName = "Status";
			this.dataGridStatusColumn22.ReadOnly = true;
			this.dataGridStatusColumn22.Width = 20;
			// 
			// dataGridPrivateColumn22
			// 
			this.dataGridPrivateColumn22.HeaderText = "Parameter";
			this.dataGridPrivateColumn22.MappingName = "Param";
			this.dataGridPrivateColumn22.ReadOnly = true;
			this.dataGridPrivateColumn22.Width = 180;
			// 
			// dataGridControlColumn22
			// 
			this.dataGridControlColumn22.HeaderText = "Value";
			this.dataGridControlColumn22.MappingName = "Control";
			this.dataGridControlColumn22.Width = 296;
			// 
			// dataGridTableStyle21
			// 
			this.dataGridTableStyle21.AllowSorting = false;
			this.dataGridTableStyle21.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle21.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn21,
            this.dataGridPrivateColumn21,
            this.dataGridControlColumn21});
			this.dataGridTableStyle21.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle21.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle21.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle21.MappingName = "";
			this.dataGridTableStyle21.RowHeadersVisible = false;
			this.dataGridTableStyle21.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle21.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn21
			// 
			this.dataGridStatusColumn21.MappingName = "Status";
			this.dataGridStatusColumn21.ReadOnly = true;
			this.dataGridStatusColumn21.Width = 20;
			// 
			// dataGridPrivateColumn21
			// 
			this.dataGridPrivateColumn21.HeaderText = "Parameter";
			this.dataGridPrivateColumn21.MappingName = "Param";
			this.dataGridPrivateColumn21.ReadOnly = true;
			this.dataGridPrivateColumn21.Width = 180;
			// 
			// dataGridControlColumn21
			// 
			this.dataGridControlColumn21.HeaderText = "Value";
			this.dataGridControlColumn21.MappingName = "Control";
			this.dataGridControlColumn21.Width = 296;
			// 
			// dataGridTableStyle20
			// 
			this.dataGridTableStyle20.AllowSorting = false;
			this.dataGridTableStyle20.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle20.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn20,
            this.dataGridPrivateColumn20,
            this.dataGridControlColumn20});
			this.dataGridTableStyle20.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle20.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle20.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle20.MappingName = "";
			this.dataGridTableStyle20.RowHeadersVisible = false;
			this.dataGridTableStyle20.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle20.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn20
			// 
			this.dataGridStatusColumn20.MappingName = "Status";
			this.dataGridStatusColumn20.ReadOnly = true;
			this.dataGridStatusColumn20.Width = 20;
			// 
			// dataGridPrivateColumn20
			// 
			this.dataGridPrivateColumn20.HeaderText = "Parameter";
			this.dataGridPrivateColumn20.MappingName = "Param";
			this.dataGridPrivateColumn20.ReadOnly = true;
			this.dataGridPrivateColumn20.Width = 180;
			// 
			// dataGridControlColumn20
			// 
			this.dataGridControlColumn20.HeaderText = "Value";
			this.dataGridControlColumn20.MappingName = "Control";
			this.dataGridControlColumn20.Width = 296;
			// 
			// dataGridTableStyle19
			// 
			this.dataGridTableStyle19.AllowSorting = false;
			this.dataGridTableStyle19.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle19.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn19,
            this.dataGridPrivateColumn19,
            this.dataGridControlColumn19});
			this.dataGridTableStyle19.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle19.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle19.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle19.MappingName = "";
			this.dataGridTableStyle19.RowHeadersVisible = false;
			this.dataGridTableStyle19.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle19.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn19
			// 
			this.dataGridStatusColumn19.MappingName = "Status";
			this.dataGridStatusColumn19.ReadOnly = true;
			this.dataGridStatusColumn19.Width = 20;
			// 
			// dataGridPrivateColumn19
			// 
			this.dataGridPrivateColumn19.HeaderText = "Parameter";
			this.dataGridPrivateColumn19.MappingName = "Param";
			this.dataGridPrivateColumn19.ReadOnly = true;
			this.dataGridPrivateColumn19.Width = 180;
			// 
			// dataGridControlColumn19
			// 
			this.dataGridControlColumn19.HeaderText = "Value";
			this.dataGridControlColumn19.MappingName = "Control";
			this.dataGridControlColumn19.Width = 296;
			// 
			// dataGridTableStyle18
			// 
			this.dataGridTableStyle18.AllowSorting = false;
			this.dataGridTableStyle18.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle18.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn18,
            this.dataGridPrivateColumn18,
            this.dataGridControlColumn18});
			this.dataGridTableStyle18.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle18.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle18.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle18.MappingName = "";
			this.dataGridTableStyle18.RowHeadersVisible = false;
			this.dataGridTableStyle18.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle18.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn18
			// 
			this.dataGridStatusColumn18.MappingName = "Status";
			this.dataGridStatusColumn18.ReadOnly = true;
			this.dataGridStatusColumn18.Width = 20;
			// 
			// dataGridPrivateColumn18
			// 
			this.dataGridPrivateColumn18.HeaderText = "Parameter";
			this.dataGridPrivateColumn18.MappingName = "Param";
			this.dataGridPrivateColumn18.ReadOnly = true;
			this.dataGridPrivateColumn18.Width = 180;
			// 
			// dataGridControlColumn18
			// 
			this.dataGridControlColumn18.HeaderText = "Value";
			this.dataGridControlColumn18.MappingName = "Control";
			this.dataGridControlColumn18.Width = 296;
			// 
			// dataGridTableStyle17
			// 
			this.dataGridTableStyle17.AllowSorting = false;
			this.dataGridTableStyle17.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle17.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn17,
            this.dataGridPrivateColumn17,
            this.dataGridControlColumn17});
			this.dataGridTableStyle17.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle17.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle17.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle17.MappingName = "";
			this.dataGridTableStyle17.RowHeadersVisible = false;
			this.dataGridTableStyle17.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle17.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn17
			// 
			this.dataGridStatusColumn17.MappingName = "Status";
			this.dataGridStatusColumn17.ReadOnly = true;
			this.dataGridStatusColumn17.Width = 20;
			// 
			// dataGridPrivateColumn17
			// 
			this.dataGridPrivateColumn17.HeaderText = "Parameter";
			this.dataGridPrivateColumn17.MappingName = "Param";
			this.dataGridPrivateColumn17.ReadOnly = true;
			this.dataGridPrivateColumn17.Width = 180;
			// 
			// dataGridControlColumn17
			// 
			this.dataGridControlColumn17.HeaderText = "Value";
			this.dataGridControlColumn17.MappingName = "Control";
			this.dataGridControlColumn17.Width = 296;
			// 
			// dataGridTableStyle16
			// 
			this.dataGridTableStyle16.AllowSorting = false;
			this.dataGridTableStyle16.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle16.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn16,
            this.dataGridPrivateColumn16,
            this.dataGridControlColumn16});
			this.dataGridTableStyle16.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle16.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle16.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle16.MappingName = "";
			this.dataGridTableStyle16.RowHeadersVisible = false;
			this.dataGridTableStyle16.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle16.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn16
			// 
			this.dataGridStatusColumn16.MappingName = "Status";
			this.dataGridStatusColumn16.ReadOnly = true;
			this.dataGridStatusColumn16.Width = 20;
			// 
			// dataGridPrivateColumn16
			// 
			this.dataGridPrivateColumn16.HeaderText = "Parameter";
			this.dataGridPrivateColumn16.MappingName = "Param";
			this.dataGridPrivateColumn16.ReadOnly = true;
			this.dataGridPrivateColumn16.Width = 180;
			// 
			// dataGridControlColumn16
			// 
			this.dataGridControlColumn16.HeaderText = "Value";
			this.dataGridControlColumn16.MappingName = "Control";
			this.dataGridControlColumn16.Width = 296;
			// 
			// dataGridTableStyle15
			// 
			this.dataGridTableStyle15.AllowSorting = false;
			this.dataGridTableStyle15.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle15.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn15,
            this.dataGridPrivateColumn15,
            this.dataGridControlColumn15});
			this.dataGridTableStyle15.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle15.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle15.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle15.MappingName = "";
			this.dataGridTableStyle15.RowHeadersVisible = false;
			this.dataGridTableStyle15.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle15.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn15
			// 
			this.dataGridStatusColumn15.MappingName = "Status";
			this.dataGridStatusColumn15.ReadOnly = true;
			this.dataGridStatusColumn15.Width = 20;
			// 
			// dataGridPrivateColumn15
			// 
			this.dataGridPrivateColumn15.HeaderText = "Parameter";
			this.dataGridPrivateColumn15.MappingName = "Param";
			this.dataGridPrivateColumn15.ReadOnly = true;
			this.dataGridPrivateColumn15.Width = 180;
			// 
			// dataGridControlColumn15
			// 
			this.dataGridControlColumn15.HeaderText = "Value";
			this.dataGridControlColumn15.MappingName = "Control";
			this.dataGridControlColumn15.Width = 296;
			// 
			// dataGridTableStyle14
			// 
			this.dataGridTableStyle14.AllowSorting = false;
			this.dataGridTableStyle14.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle14.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn14,
            this.dataGridPrivateColumn14,
            this.dataGridControlColumn14});
			this.dataGridTableStyle14.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle14.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle14.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle14.MappingName = "";
			this.dataGridTableStyle14.RowHeadersVisible = false;
			this.dataGridTableStyle14.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle14.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn14
			// 
			this.dataGridStatusColumn14.MappingName = "Status";
			this.dataGridStatusColumn14.ReadOnly = true;
			this.dataGridStatusColumn14.Width = 20;
			// 
			// dataGridPrivateColumn14
			// 
			this.dataGridPrivateColumn14.HeaderText = "Parameter";
			this.dataGridPrivateColumn14.MappingName = "Param";
			this.dataGridPrivateColumn14.ReadOnly = true;
			this.dataGridPrivateColumn14.Width = 180;
			// 
			// dataGridControlColumn14
			// 
			this.dataGridControlColumn14.HeaderText = "Value";
			this.dataGridControlColumn14.MappingName = "Control";
			this.dataGridControlColumn14.Width = 296;
			// 
			// dataGridTableStyle13
			// 
			this.dataGridTableStyle13.AllowSorting = false;
			this.dataGridTableStyle13.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle13.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn13,
            this.dataGridPrivateColumn13,
            this.dataGridControlColumn13});
			this.dataGridTableStyle13.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle13.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle13.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle13.MappingName = "";
			this.dataGridTableStyle13.RowHeadersVisible = false;
			this.dataGridTableStyle13.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle13.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn13
			// 
			this.dataGridStatusColumn13.MappingName = "Status";
			this.dataGridStatusColumn13.ReadOnly = true;
			this.dataGridStatusColumn13.Width = 20;
			// 
			// dataGridPrivateColumn13
			// 
			this.dataGridPrivateColumn13.HeaderText = "Parameter";
			this.dataGridPrivateColumn13.MappingName = "Param";
			this.dataGridPrivateColumn13.ReadOnly = true;
			this.dataGridPrivateColumn13.Width = 180;
			// 
			// dataGridControlColumn13
			// 
			this.dataGridControlColumn13.HeaderText = "Value";
			this.dataGridControlColumn13.MappingName = "Control";
			this.dataGridControlColumn13.Width = 296;
			// 
			// dataGridTableStyle12
			// 
			this.dataGridTableStyle12.AllowSorting = false;
			this.dataGridTableStyle12.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle12.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn12,
            this.dataGridPrivateColumn12,
            this.dataGridControlColumn12});
			this.dataGridTableStyle12.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle12.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle12.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle12.MappingName = "";
			this.dataGridTableStyle12.RowHeadersVisible = false;
			this.dataGridTableStyle12.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle12.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn12
			// 
			this.dataGridStatusColumn12.MappingName = "Status";
			this.dataGridStatusColumn12.ReadOnly = true;
			this.dataGridStatusColumn12.Width = 20;
			// 
			// dataGridPrivateColumn12
			// 
			this.dataGridPrivateColumn12.HeaderText = "Parameter";
			this.dataGridPrivateColumn12.MappingName = "Param";
			this.dataGridPrivateColumn12.ReadOnly = true;
			this.dataGridPrivateColumn12.Width = 180;
			// 
			// dataGridControlColumn12
			// 
			this.dataGridControlColumn12.HeaderText = "Value";
			this.dataGridControlColumn12.MappingName = "Control";
			this.dataGridControlColumn12.Width = 296;
			// 
			// dataGridTableStyle11
			// 
			this.dataGridTableStyle11.AllowSorting = false;
			this.dataGridTableStyle11.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle11.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn11,
            this.dataGridPrivateColumn11,
            this.dataGridControlColumn11});
			this.dataGridTableStyle11.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle11.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle11.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle11.MappingName = "";
			this.dataGridTableStyle11.RowHeadersVisible = false;
			this.dataGridTableStyle11.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle11.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn11
			// 
			this.dataGridStatusColumn11.MappingName = "Status";
			this.dataGridStatusColumn11.ReadOnly = true;
			this.dataGridStatusColumn11.Width = 20;
			// 
			// dataGridPrivateColumn11
			// 
			this.dataGridPrivateColumn11.HeaderText = "Parameter";
			this.dataGridPrivateColumn11.MappingName = "Param";
			this.dataGridPrivateColumn11.ReadOnly = true;
			this.dataGridPrivateColumn11.Width = 180;
			// 
			// dataGridControlColumn11
			// 
			this.dataGridControlColumn11.HeaderText = "Value";
			this.dataGridControlColumn11.MappingName = "Control";
			this.dataGridControlColumn11.Width = 397;
			// 
			// dataGridTableStyle10
			// 
			this.dataGridTableStyle10.AllowSorting = false;
			this.dataGridTableStyle10.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle10.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn10,
            this.dataGridPrivateColumn10,
            this.dataGridControlColumn10});
			this.dataGridTableStyle10.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle10.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle10.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle10.MappingName = "";
			this.dataGridTableStyle10.RowHeadersVisible = false;
			this.dataGridTableStyle10.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle10.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn10
			// 
			this.dataGridStatusColumn10.MappingName = "Status";
			this.dataGridStatusColumn10.ReadOnly = true;
			this.dataGridStatusColumn10.Width = 20;
			// 
			// dataGridPrivateColumn10
			// 
			this.dataGridPrivateColumn10.HeaderText = "Parameter";
			this.dataGridPrivateColumn10.MappingName = "Param";
			this.dataGridPrivateColumn10.ReadOnly = true;
			this.dataGridPrivateColumn10.Width = 180;
			// 
			// dataGridControlColumn10
			// 
			this.dataGridControlColumn10.HeaderText = "Value";
			this.dataGridControlColumn10.MappingName = "Control";
			this.dataGridControlColumn10.Width = 397;
			// 
			// dataGridTableStyle9
			// 
			this.dataGridTableStyle9.AllowSorting = false;
			this.dataGridTableStyle9.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle9.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn9,
            this.dataGridPrivateColumn9,
            this.dataGridControlColumn9});
			this.dataGridTableStyle9.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle9.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle9.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle9.MappingName = "";
			this.dataGridTableStyle9.RowHeadersVisible = false;
			this.dataGridTableStyle9.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle9.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn9
			// 
			this.dataGridStatusColumn9.MappingName = "Status";
			this.dataGridStatusColumn9.ReadOnly = true;
			this.dataGridStatusColumn9.Width = 20;
			// 
			// dataGridPrivateColumn9
			// 
			this.dataGridPrivateColumn9.HeaderText = "Parameter";
			this.dataGridPrivateColumn9.MappingName = "Param";
			this.dataGridPrivateColumn9.ReadOnly = true;
			this.dataGridPrivateColumn9.Width = 180;
			// 
			// dataGridControlColumn9
			// 
			this.dataGridControlColumn9.HeaderText = "Value";
			this.dataGridControlColumn9.MappingName = "Control";
			this.dataGridControlColumn9.Width = 397;
			// 
			// dataGridTableStyle8
			// 
			this.dataGridTableStyle8.AllowSorting = false;
			this.dataGridTableStyle8.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle8.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn8,
            this.dataGridPrivateColumn8,
            this.dataGridControlColumn8});
			this.dataGridTableStyle8.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle8.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle8.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle8.MappingName = "";
			this.dataGridTableStyle8.RowHeadersVisible = false;
			this.dataGridTableStyle8.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle8.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn8
			// 
			this.dataGridStatusColumn8.MappingName = "Status";
			this.dataGridStatusColumn8.ReadOnly = true;
			this.dataGridStatusColumn8.Width = 20;
			// 
			// dataGridPrivateColumn8
			// 
			this.dataGridPrivateColumn8.HeaderText = "Parameter";
			this.dataGridPrivateColumn8.MappingName = "Param";
			this.dataGridPrivateColumn8.ReadOnly = true;
			this.dataGridPrivateColumn8.Width = 180;
			// 
			// dataGridControlColumn8
			// 
			this.dataGridControlColumn8.HeaderText = "Value";
			this.dataGridControlColumn8.MappingName = "Control";
			this.dataGridControlColumn8.Width = 397;
			// 
			// dataGridTableStyle7
			// 
			this.dataGridTableStyle7.AllowSorting = false;
			this.dataGridTableStyle7.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle7.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn7,
            this.dataGridPrivateColumn7,
            this.dataGridControlColumn7});
			this.dataGridTableStyle7.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle7.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle7.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle7.MappingName = "";
			this.dataGridTableStyle7.RowHeadersVisible = false;
			this.dataGridTableStyle7.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle7.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn7
			// 
			this.dataGridStatusColumn7.MappingName = "Status";
			this.dataGridStatusColumn7.ReadOnly = true;
			this.dataGridStatusColumn7.Width = 20;
			// 
			// dataGridPrivateColumn7
			// 
			this.dataGridPrivateColumn7.HeaderText = "Parameter";
			this.dataGridPrivateColumn7.MappingName = "Param";
			this.dataGridPrivateColumn7.ReadOnly = true;
			this.dataGridPrivateColumn7.Width = 180;
			// 
			// dataGridControlColumn7
			// 
			this.dataGridControlColumn7.HeaderText = "Value";
			this.dataGridControlColumn7.MappingName = "Control";
			this.dataGridControlColumn7.Width = 397;
			// 
			// dataGridTableStyle6
			// 
			this.dataGridTableStyle6.AllowSorting = false;
			this.dataGridTableStyle6.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle6.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn6,
            this.dataGridPrivateColumn6,
            this.dataGridControlColumn6});
			this.dataGridTableStyle6.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle6.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle6.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle6.MappingName = "";
			this.dataGridTableStyle6.RowHeadersVisible = false;
			this.dataGridTableStyle6.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle6.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn6
			// 
			this.dataGridStatusColumn6.MappingName = "Status";
			this.dataGridStatusColumn6.ReadOnly = true;
			this.dataGridStatusColumn6.Width = 20;
			// 
			// dataGridPrivateColumn6
			// 
			this.dataGridPrivateColumn6.HeaderText = "Parameter";
			this.dataGridPrivateColumn6.MappingName = "Param";
			this.dataGridPrivateColumn6.ReadOnly = true;
			this.dataGridPrivateColumn6.Width = 180;
			// 
			// dataGridControlColumn6
			// 
			this.dataGridControlColumn6.HeaderText = "Value";
			this.dataGridControlColumn6.MappingName = "Control";
			this.dataGridControlColumn6.Width = 397;
			// 
			// dataGridTableStyle5
			// 
			this.dataGridTableStyle5.AllowSorting = false;
			this.dataGridTableStyle5.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle5.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn5,
            this.dataGridPrivateColumn5,
            this.dataGridControlColumn5});
			this.dataGridTableStyle5.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle5.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle5.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle5.MappingName = "";
			this.dataGridTableStyle5.RowHeadersVisible = false;
			this.dataGridTableStyle5.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle5.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn5
			// 
			this.dataGridStatusColumn5.MappingName = "Status";
			this.dataGridStatusColumn5.ReadOnly = true;
			this.dataGridStatusColumn5.Width = 20;
			// 
			// dataGridPrivateColumn5
			// 
			this.dataGridPrivateColumn5.HeaderText = "Parameter";
			this.dataGridPrivateColumn5.MappingName = "Param";
			this.dataGridPrivateColumn5.ReadOnly = true;
			this.dataGridPrivateColumn5.Width = 180;
			// 
			// dataGridControlColumn5
			// 
			this.dataGridControlColumn5.HeaderText = "Value";
			this.dataGridControlColumn5.MappingName = "Control";
			this.dataGridControlColumn5.Width = 397;
			// 
			// dataGridTableStyle4
			// 
			this.dataGridTableStyle4.AllowSorting = false;
			this.dataGridTableStyle4.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle4.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn4,
            this.dataGridPrivateColumn4,
            this.dataGridControlColumn4});
			this.dataGridTableStyle4.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle4.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle4.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle4.MappingName = "";
			this.dataGridTableStyle4.RowHeadersVisible = false;
			this.dataGridTableStyle4.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn4
			// 
			this.dataGridStatusColumn4.MappingName = "Status";
			this.dataGridStatusColumn4.ReadOnly = true;
			this.dataGridStatusColumn4.Width = 20;
			// 
			// dataGridPrivateColumn4
			// 
			this.dataGridPrivateColumn4.HeaderText = "Parameter";
			this.dataGridPrivateColumn4.MappingName = "Param";
			this.dataGridPrivateColumn4.ReadOnly = true;
			this.dataGridPrivateColumn4.Width = 180;
			// 
			// dataGridControlColumn4
			// 
			this.dataGridControlColumn4.HeaderText = "Value";
			this.dataGridControlColumn4.MappingName = "Control";
			this.dataGridControlColumn4.Width = 397;
			// 
			// dataGridTableStyle3
			// 
			this.dataGridTableStyle3.AllowSorting = false;
			this.dataGridTableStyle3.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle3.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn3,
            this.dataGridPrivateColumn3,
            this.dataGridControlColumn3});
			this.dataGridTableStyle3.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle3.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle3.MappingName = "";
			this.dataGridTableStyle3.RowHeadersVisible = false;
			this.dataGridTableStyle3.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn3
			// 
			this.dataGridStatusColumn3.MappingName = "Status";
			this.dataGridStatusColumn3.ReadOnly = true;
			this.dataGridStatusColumn3.Width = 20;
			// 
			// dataGridPrivateColumn3
			// 
			this.dataGridPrivateColumn3.HeaderText = "Parameter";
			this.dataGridPrivateColumn3.MappingName = "Param";
			this.dataGridPrivateColumn3.ReadOnly = true;
			this.dataGridPrivateColumn3.Width = 180;
			// 
			// dataGridControlColumn3
			// 
			this.dataGridControlColumn3.HeaderText = "Value";
			this.dataGridControlColumn3.MappingName = "Control";
			this.dataGridControlColumn3.Width = 397;
			// 
			// dataGridTableStyle2
			// 
			this.dataGridTableStyle2.AllowSorting = false;
			this.dataGridTableStyle2.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle2.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn2,
            this.dataGridPrivateColumn2,
            this.dataGridControlColumn2});
			this.dataGridTableStyle2.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle2.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle2.MappingName = "";
			this.dataGridTableStyle2.RowHeadersVisible = false;
			this.dataGridTableStyle2.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn2
			// 
			this.dataGridStatusColumn2.MappingName = "Status";
			this.dataGridStatusColumn2.ReadOnly = true;
			this.dataGridStatusColumn2.Width = 20;
			// 
			// dataGridPrivateColumn2
			// 
			this.dataGridPrivateColumn2.HeaderText = "Parameter";
			this.dataGridPrivateColumn2.MappingName = "Param";
			this.dataGridPrivateColumn2.ReadOnly = true;
			this.dataGridPrivateColumn2.Width = 180;
			// 
			// dataGridControlColumn2
			// 
			this.dataGridControlColumn2.HeaderText = "Value";
			this.dataGridControlColumn2.MappingName = "Control";
			this.dataGridControlColumn2.Width = 297;
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AllowSorting = false;
			this.dataGridTableStyle1.DataGrid = this.m_dataGrid;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridStatusColumn1,
            this.dataGridPrivateColumn1,
            this.dataGridControlColumn1});
			this.dataGridTableStyle1.GridLineColor = System.Drawing.SystemColors.ControlDark;
			this.dataGridTableStyle1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "";
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
			this.dataGridTableStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// dataGridStatusColumn1
			// 
			this.dataGridStatusColumn1.MappingName = "Status";
			this.dataGridStatusColumn1.ReadOnly = true;
			this.dataGridStatusColumn1.Width = 20;
			// 
			// dataGridPrivateColumn1
			// 
			this.dataGridPrivateColumn1.HeaderText = "Parameter";
			this.dataGridPrivateColumn1.MappingName = "Param";
			this.dataGridPrivateColumn1.ReadOnly = true;
			this.dataGridPrivateColumn1.Width = 180;
			// 
			// dataGridControlColumn1
			// 
			this.dataGridControlColumn1.HeaderText = "Value";
			this.dataGridControlColumn1.MappingName = "Control";
			this.dataGridControlColumn1.Width = 297;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(171, 208);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(500, 3);
			this.splitter2.TabIndex = 3;
			this.splitter2.TabStop = false;
			// 
			// m_descriptionBox
			// 
			this.m_descriptionBox.BackColor = System.Drawing.SystemColors.Window;
			this.m_descriptionBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_descriptionBox.Location = new System.Drawing.Point(171, 211);
			this.m_descriptionBox.Multiline = true;
			this.m_descriptionBox.Name = "m_descriptionBox";
			this.m_descriptionBox.ReadOnly = true;
			this.m_descriptionBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_descriptionBox.Size = new System.Drawing.Size(500, 68);
			this.m_descriptionBox.TabIndex = 0;
			this.m_descriptionBox.TabStop = false;
			this.m_descriptionBox.Text = "";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(168, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 279);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// m_treeView
			// 
			this.m_treeView.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_treeView.HideSelection = false;
			this.m_treeView.ImageIndex = -1;
			this.m_treeView.Location = new System.Drawing.Point(0, 0);
			this.m_treeView.Name = "m_treeView";
			this.m_treeView.SelectedImageIndex = -1;
			this.m_treeView.Size = new System.Drawing.Size(168, 279);
			this.m_treeView.TabIndex = 0;
			this.m_treeView.TabStop = false;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemDevice,
            this.menuItemTools,
            this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemOpenConfig,
            this.menuItemSave,
            this.menuItem1,
            this.menuItemRestore,
            this.menuItemDefaultsFromDevice,
            this.menuItemStatusFromDevice,
            this.menuItem4,
            this.menuItemCreateRegFile,
            this.menuItemCreateXmlFile,
            this.menuItemCreateCpfFile,
            this.menuItemCreateAllRegFile,
            this.menuItemCreateAllXmlFile,
            this.menuItemCreateAllCpfFile,
            this.menuItem2,
            this.menuItemExit});
			this.menuItemFile.Text = "File";
			// 
			// menuItemOpenConfig
			// 
			this.menuItemOpenConfig.Index = 0;
			this.menuItemOpenConfig.Text = "Open Config File";
			this.menuItemOpenConfig.Click += new System.EventHandler(this.OnOpenConfigFile);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Enabled = false;
			this.menuItemSave.Index = 1;
			this.menuItemSave.Text = "Save Config Changes";
			this.menuItemSave.Click += new System.EventHandler(this.OnSaveConfiguration);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuItemRestore
			// 
			this.menuItemRestore.Enabled = false;
			this.menuItemRestore.Index = 3;
			this.menuItemRestore.Text = "Restore All Defaults";
			this.menuItemRestore.Click += new System.EventHandler(this.OnRestoreDefaults);
			// 
			// menuItemDefaultsFromDevice
			// 
			this.menuItemDefaultsFromDevice.Enabled = false;
			this.menuItemDefaultsFromDevice.Index = 4;
			this.menuItemDefaultsFromDevice.Text = "Get Defaults From Device";
			this.menuItemDefaultsFromDevice.Click += new System.EventHandler(this.menuItemDefaultsFromDevice_Click);
			// 
			// menuItemStatusFromDevice
			// 
			this.menuItemStatusFromDevice.Enabled = false;
			this.menuItemStatusFromDevice.Index = 5;
			this.menuItemStatusFromDevice.Text = "Get Status From Device";
			this.menuItemStatusFromDevice.Visible = false;
			this.menuItemStatusFromDevice.Click += new System.EventHandler(this.menuItemStatusFromDevice_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 6;
			this.menuItem4.Text = "-";
			// 
			// menuItemCreateRegFile
			// 
			this.menuItemCreateRegFile.Enabled = false;
			this.menuItemCreateRegFile.Index = 7;
			this.menuItemCreateRegFile.Text = "Export changes to .reg";
			this.menuItemCreateRegFile.Click += new System.EventHandler(this.OnCreateDeltaRegFile);
			// 
			// menuItemCreateXmlFile
			// 
			this.menuItemCreateXmlFile.Enabled = false;
			this.menuItemCreateXmlFile.Index = 8;
			this.menuItemCreateXmlFile.Text = "Export changes to .xml";
			this.menuItemCreateXmlFile.Click += new System.EventHandler(this.OnCreateDeltaXmlFile);
			// 
			// menuItemCreateCpfFile
			// 
			this.menuItemCreateCpfFile.Enabled = false;
			this.menuItemCreateCpfFile.Index = 9;
			this.menuItemCreateCpfFile.Text = "Export changes to .cpf";
			this.menuItemCreateCpfFile.Click += new System.EventHandler(this.OnCreateDeltaCpfFile);
			// 
			// menuItemCreateAllRegFile
			// 
			this.menuItemCreateAllRegFile.Enabled = false;
			this.menuItemCreateAllRegFile.Index = 10;
			this.menuItemCreateAllRegFile.Text = "Export all to .reg";
			this.menuItemCreateAllRegFile.Click += new System.EventHandler(this.OnCreateRegFile);
			// 
			// menuItemCreateAllXmlFile
			// 
			this.menuItemCreateAllXmlFile.Enabled = false;
			this.menuItemCreateAllXmlFile.Index = 11;
			this.menuItemCreateAllXmlFile.Text = "Export all to .xml";
			this.menuItemCreateAllXmlFile.Click += new System.EventHandler(this.OnCreateXmlFile);
			// 
			// menuItemCreateAllCpfFile
			// 
			this.menuItemCreateAllCpfFile.Enabled = false;
			this.menuItemCreateAllCpfFile.Index = 12;
			this.menuItemCreateAllCpfFile.Text = "Export all to .cpf";
			this.menuItemCreateAllCpfFile.Click += new System.EventHandler(this.OnCreateCpfFile);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 13;
			this.menuItem2.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 14;
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.OnExit);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 1;
			this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemViewTemplate,
            this.menuItemViewStatus});
			this.menuItemView.Text = "View";
			// 
			// menuItemViewTemplate
			// 
			this.menuItemViewTemplate.Index = 0;
			this.menuItemViewTemplate.Text = "Configuration";
			this.menuItemViewTemplate.Click += new System.EventHandler(this.menuItemViewTemplate_Click);
			// 
			// menuItemViewStatus
			// 
			this.menuItemViewStatus.Index = 1;
			this.menuItemViewStatus.Text = "Status";
			this.menuItemViewStatus.Click += new System.EventHandler(this.menuItemViewStatus_Click);
			// 
			// menuItemDevice
			// 
			this.menuItemDevice.Index = 2;
			this.menuItemDevice.Text = "Device";
			// 
			// menuItemTools
			// 
			this.menuItemTools.Index = 3;
			this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemSigncpf,
            this.menuItem6,
            this.menuItemConvertReg2Cab});
			this.menuItemTools.Text = "Tools";
			// 
			// menuItemSigncpf
			// 
			this.menuItemSigncpf.Index = 0;
			this.menuItemSigncpf.Text = "Signing Wizard";
			this.menuItemSigncpf.Click += new System.EventHandler(this.menuItemSigncpf_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "-";
			// 
			// menuItemConvertReg2Cab
			// 
			this.menuItemConvertReg2Cab.Index = 2;
			this.menuItemConvertReg2Cab.Text = "Reg File Conversion Wizard";
			this.menuItemConvertReg2Cab.Click += new System.EventHandler(this.menuItemConvertReg2Cab_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 4;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAbout});
			this.menuItemHelp.Text = "Help";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 0;
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.OnAbout);
			// 
			// menuItemNextChgParam
			// 
			this.menuItemNextChgParam.Index = -1;
			this.menuItemNextChgParam.Text = "";
			// 
			// menuItemPrevChgParam
			// 
			this.menuItemPrevChgParam.Index = -1;
			this.menuItemPrevChgParam.Text = "";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// FENLARIAForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(671, 301);
			this.Controls.Add(this.m_mainPanel);
			this.Controls.Add(this.m_statusBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "FENLARIAForm";
			this.Text = "FENLARIA";
			((System.ComponentModel.ISupportInitialize)(this.m_statusBarPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_unsupportParams)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_changedParams)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_curDevicePanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_progressPanel)).EndInit();
			this.m_mainPanel.ResumeLayout(false);
			this.m_gridPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// This stays empty unless a /device: switch is given, in which case OnLoad selects
			// that device.
			string devName = "";
			foreach(string arg in args)
            {
                
               // The switch prefix is case-insensitive. The eight characters of "/device:" are
               // removed, and the value keeps its own case; if the switch appears more than once,
               // the last one is used.
               if ( arg.ToLower().StartsWith("/device:") ) 
				   devName = arg.Remove(0,8);

			}
			// Application.Run shows the form and returns when it closes.
			Application.Run (new FENLARIAForm (devName));
		}

	}
}
