/*
 * Displays a hierarchical category table in a tree that keeps its selection in step with a
 * CurrencyManager, and provides two drop-down editors built on FENLARIAComboForm: a multiline text
 * box and a checkbox list. Init turns table rows into nodes and fills two lookups: category id to
 * node, and node to description. Selecting a node moves the currency position and raises
 * DescriptionChanged, and a position change selects the matching node. UpdateConfigCategories
 * follows "|"-separated lineages, appending rows and nodes for any missing levels. Init must run
 * before any selection, because OnAfterSelect uses the currency manager it sets up. Both editors
 * turn user edits into their displayed Text, build registry data strings, and write themselves to
 * a binary stream in the order their FromFile reads back.
 */
using System; 
using System.Drawing; 
using System.ComponentModel; 
using System.Windows.Forms; 
using System.Collections;
using System.Collections.Specialized; //For ListDictionary

namespace ZenlaNia
{

	/**************************************************
	 * EventArgs for DescriptChange event delegate
	**************************************************/
	public class DescriptChangeEventArgs : System.EventArgs
	{
		/// <summary>
		/// Description carried by the event; it is null when the selected node has no entry in the
		/// description lookup.
		/// </summary>
		private string m_strDescript;
		public DescriptChangeEventArgs(string strDescript )
		{
			m_strDescript = strDescript;
		}

		public string Description 
		{
			get{return m_strDescript;}
		}
	}

	/**************************************
	 * Registry Information
	 * value = (string) registry value;
	 * Row	 = (int)	adoConnection row of the registry value
	**************************************/
	public struct RegInfo
	{
		public string Value;
		public int Row;

		public RegInfo(string v, int nRow)
		{
			Value = v;
			Row = nRow;
		}
	}
	/**************************************************
	* Enable selection treeview
	**************************************************/

	public class FENLARIATreeView : TreeView
	{
		#region Members

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Data set and table name given to Init; UpdateTreeNode appends new category rows to this
		/// same table.
		/// </summary>
		private System.Data.DataSet m_dataSource;
		private System.Windows.Forms.CurrencyManager m_curManager;
		private string m_dataMember;

		public delegate void DescriptChangeEventHandler(object sender, DescriptChangeEventArgs evtArgs);
		public event DescriptChangeEventHandler DescriptionChanged;

		/// <summary>
		/// Maps the integer category id (the node's Tag) to its TreeNode; ListDictionary.Add throws
		/// on a duplicate id, so every id must be unique.
		/// </summary>
		private ListDictionary m_tag2Node = new ListDictionary();
		/// <summary>
		/// Maps a node to its description text; nodes without exactly one description row have no
		/// entry, so lookups for them yield null.
		/// </summary>
		private ListDictionary m_node2Description = new ListDictionary();
		/// <summary>
		/// Id of the last row Init read, or -1 for an empty table; UpdateTreeNode increments it
		/// before each new node, so after a last row with id 41 the next new node gets 42.
		/// </summary>
		private int m_lastConfigIndex = -1;
		/// <summary>
		/// OnResize raises any smaller width to this value.
		/// </summary>
		private int m_minWidth = 168;
		#endregion

		///////////////////////////////
		// Constructor & destructor  //
		///////////////////////////////
		#region con/destructor

		public FENLARIATreeView()
		{
			InitializeComponent();
		}
    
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	
		#endregion

		///////////////////////////////
		// Methods
		///////////////////////////////
		#region methods
		public bool Init(System.Data.DataSet dataSet, string dataMember)
		{
			DataBindings.Clear();
			m_dataSource = dataSet;
			m_dataMember = dataMember;
			// The BindingContext pair of data set and member returns the manager whose Position is
			// kept equal to the selected node's Tag.
			m_curManager = (CurrencyManager)BindingContext[dataSet, m_dataMember];
			m_curManager.CurrentChanged += new System.EventHandler(CurrentChanged);


			// Clearing the nodes and both lookups lets Init be called again without duplicate-key
			// errors.
			this.Nodes.Clear();
			m_tag2Node.Clear();
			m_node2Description.Clear();
			System.Data.DataTable configTable = dataSet.Tables[dataMember];

			int cateId = -1;
			int parId = -1;
			string cateName;
			TreeNode curNode;
			TreeNode parNode=null;

			// Rows must come in depth-first order, with each row's parent being the previous row
			// or one of its ancestors. For rows A(0), B(1, parent 0), C(2, parent 1) and D(3,
			// parent 0), D's search starts at C and walks C→B→A before D is added under A.
			foreach( System.Data.DataRow row in configTable.Rows)
			{
				cateId = System.Convert.ToInt32(row["ConfigCategory_Id"]);
				cateName = row["type"].ToString();
				parId = -1;

				// The Convert.ToInt32() will fail on "" string, need to check first
				if (row.ItemArray.Length > 2)
					if (row["ConfigCategory_Id_0"].ToString() != "")
						parId = System.Convert.ToInt32(row[2]); //p_Id;
				
				// Create a new Tree Node
				curNode = new TreeNode(cateName);
				curNode.Tag = cateId;
				m_tag2Node.Add(cateId, curNode);	//record tag-node in order to update FENLARIA tree

				// Find the parent node
				// Trust the datatable records that the parents Node have been added.
				System.Data.DataRow[] newdatarows = row.GetChildRows("ConfigCategory_CategoryDescription");
				// A description is recorded only when exactly one child row exists; with zero or
				// several rows the node stays out of the description lookup.
				if (newdatarows.GetLength(0) == 1)
				{
					cateName = (string)newdatarows[0]["string"];
					m_node2Description.Add( curNode, cateName);
				}

				if( parId != -1)
				{
					// Walks up from the previous row's node until a node's tag equals the parent
					// id.
					while( (int)parNode.Tag != parId)
						parNode = parNode.Parent;
					parNode.Nodes.Add(curNode);
				}
				else
				{
					Nodes.Add(curNode);
				}

				// The node just added is where the next row's parent search begins.
				parNode = curNode;
			}

			if (Nodes.Count > 0)
				Nodes[0].Expand();
			m_lastConfigIndex = cateId;
			return true;
		}

		private void CurrentChanged(object sender, System.EventArgs e)
		{
			int nownum = m_curManager.Position;
			// Tags are used as CurrencyManager positions, so a node's id must equal its row index
			// in the table. Before any node is selected, the node at the position is selected.
			if (SelectedNode == null || ((int)SelectedNode.Tag) != nownum)
				SelectedNode = (TreeNode) m_tag2Node[nownum];
		}

		/// <summary>
		/// Both dictionaries map a "|"-separated lineage string to an object[] of row data; each
		/// entry goes through UpdateTreeNode, which stores the id of the deepest matched or created
		/// node in the array's first slot.
		/// </summary>
		public void UpdateConfigCategories(ListDictionary changedParams, ListDictionary unsupportedParams)
		{
			foreach(DictionaryEntry de in changedParams )
			{
				UpdateTreeNode((string) de.Key, (object[]) de.Value);
			}
			foreach(DictionaryEntry de in unsupportedParams )
			{
				UpdateTreeNode((string) de.Key, (object[]) de.Value);
			}
		}

		private void UpdateTreeNode(string paramLineage, object[] rowInfo)
		{
			// Get tree nde from the paramLineage
			// It doesn't have to be the leaf node
			char[] separator ={'|'} ;
			// Levels are walked from the last element down to index 1, so the lineage runs from
			// leaf to root. For "X|Mid|Root", Root is looked up among the top-level nodes and Mid
			// among Root's children, while "X" never becomes a node.
			string[] strArray = paramLineage.Split(separator);
			TreeNode curNode = null;
			System.Data.DataTable dataTable = m_dataSource.Tables[m_dataMember];
			object parentTag = System.DBNull.Value;
			// Once one level is missing, every deeper level is created without further lookup,
			// because a new node has no children to search.
			bool newNodeCreated=false;

			TreeNodeCollection tncoll = this.Nodes;
			for(int i=strArray.Length-1; i>0; i--)
			{
				if (!newNodeCreated)
				{
					curNode = GetNodeByName(strArray[i], tncoll);
					if(curNode != null)
					{
						tncoll = curNode.Nodes;
						parentTag = curNode.Tag;
					}
					else
						newNodeCreated = true;
				}
				if (newNodeCreated)
				{
					// The last slot of the row data is marked Unsupported as soon as any level has
					// to be created.
					rowInfo[rowInfo.Length-1] = Status.Unsupported;
					curNode = new TreeNode(strArray[i]);
					curNode.Tag = ++m_lastConfigIndex;
					m_tag2Node.Add(curNode.Tag, curNode);
					System.Data.DataRow drow = dataTable.NewRow();
					// The new row's columns 0–2 hold id, name and parent id. A new top-level node
					// gets DBNull as its parent, and DBNull converts to "", which Init reads as a
					// root.
					drow[0] = curNode.Tag;
					drow[1] = curNode.Text;

					drow[2] = parentTag;
					dataTable.Rows.Add(drow);
					parentTag = curNode.Tag;
					tncoll.Add(curNode);
					tncoll = curNode.Nodes;
				} 
				// Overwritten on each level, so it ends up holding the deepest node's tag. A
				// lineage with no "|" skips the loop and leaves the array unchanged.
				rowInfo[0] = curNode.Tag;
			}

		}

		/// <summary>
		/// Searches only the direct children of the given collection and returns the first exact
		/// text match, or null if there is none.
		/// </summary>
		private TreeNode GetNodeByName(string nodeName, TreeNodeCollection treeNodes)
		{
			TreeNode matchNode = null;
			foreach(TreeNode node in treeNodes)
			{
				if (nodeName == node.Text)
				{
					matchNode = node;
					break;
				}
			}
			return matchNode;
		}
		#endregion

		///////////////////////////////
		// Overrides
		///////////////////////////////
		#region overrides
		protected override void OnResize( EventArgs e )
		{
			int w = this.Width;
			// With the 168 minimum, a width of 120 becomes 168, while 300 stays 300.
			this.Width = (w < m_minWidth)?m_minWidth:w;

			base.OnResize(e);
		}

		protected override void OnAfterSelect( System.Windows.Forms.TreeViewEventArgs e )
		{
			// Moving the position raises CurrentChanged, which finds the selected tag already
			// equal to the position and does not reselect.
			m_curManager.Position = (int) e.Node.Tag;
			DescriptChangeEventArgs eArgs = new DescriptChangeEventArgs((string)m_node2Description[e.Node]);
			DescriptionChanged(this, eArgs);

			base.OnAfterSelect( e );
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// A click before any selection raises an empty description.
			DescriptChangeEventArgs eArgs = new DescriptChangeEventArgs((SelectedNode == null) ? null : (string)m_node2Description[SelectedNode]);
			DescriptionChanged(this, eArgs);
		}
		#endregion
	}

	/**************************************************
	* Special list box, 
	* Features: Multiline, verticalscroll bar 
	**************************************************/

	public class FENLARIAComboListBox : FENLARIAComboForm, ISCMControl
	{
		#region Members
		/// <summary>
		/// Editor inside the drop-down; its line breaks appear as ";" in the control's Text.
		/// </summary>
		private System.Windows.Forms.TextBox m_textBox;
		/// <summary>
		/// Chooses the GetDataString format: "string" or "hexstring". Any other value yields "".
		/// </summary>
		private string m_dataType;
		#endregion
		///////////////////////////////
		// Constructor & destructor  //
		///////////////////////////////
		#region con/destructor

		public FENLARIAComboListBox(string dataType)
		{
			InitializeComponent();

			m_dataType = dataType;
			// Init the size
			Size = new Size(200, 20);
			ResumeLayout(false);

			m_textBox = new TextBox();
			m_textBox.Multiline = true;
			m_textBox.ScrollBars = ScrollBars.Both;
			m_textBox.Dock = DockStyle.Fill;
			m_textBox.KeyPress += new KeyPressEventHandler(OnKeyPress);
			m_textBox.TextChanged += new EventHandler(OnTextChanged);

			// The text box fills the whole drop-down.
			m_dropDown.Controls.Add(m_textBox);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
		///////////////////////////////
		// Methods  //
		///////////////////////////////
		#region methods
		protected override void OnClick(object sender, System.EventArgs e)
		{
			((Control)sender).Focus(); //To firs lost focus event

			// Override the original dimension
			int boundWidth = Bounds.Width;
			// The height is seven label heights minus 3 px each; a 20 px label gives 7 × 17 = 119
			// px.
			int boundHeight = 7 * (m_label.Height - 3) ;

			m_dropDown.Size = new Size(boundWidth, boundHeight);
			// The drop-down is placed just under the label, 2 px to its left, after conversion to
			// screen coordinates.
			m_dropDown.Location = PointToScreen(new Point(m_label.Left - 2, m_label.Bottom+1));
			m_dropDown.Visible = true;
			m_dropDown.Focus();
		}

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			string strText = m_textBox.Text;
			// Removing a leading line break sets Text again and re-raises TextChanged; the second
			// pass finds no leading break.
			if (strText.StartsWith("\r\n"))
				m_textBox.Text = strText.Remove(0,2);

			// Mono's text box ends a line with "\n" alone.
			strText = m_textBox.Text.Replace("\r\n", ";").Replace("\n", ";");
			// Empty input falls back to the original text, so the control never shows blank.
			if (strText == "")
				strText = m_origText;

			// For example, "a\r\nb" becomes "a;b".
			Text = strText;
		}

		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter is swallowed while the box is empty or the text already ends with a line
			// break, which prevents blank lines.
			if (e.KeyChar == '\r')
				if (m_textBox.Text.EndsWith("\r\n") || m_textBox.TextLength == 0)
					e.Handled = true;
		}

		public string GetDataAsHexString()
		{
			string strHexString = "";
			// Returns "" when the text equals the original. Otherwise each character becomes
			// lowercase hex, ';' becomes 00, and "00,00" is appended: "ab;c" gives
			// "61,62,00,63,00,00".
			if (m_unClipText != m_origText)
			{
				char[] chars = m_unClipText.ToCharArray();
				foreach (char c in chars)
				{
					int code;
					if (c != ';')
						code = c;
					else
						code = 0;
					strHexString += string.Format("{0:x2},", code);
				}
				strHexString += "00,00";
			}
			return strHexString;
		}

		/// <summary>
		/// This editor keeps no item list, so both AddItem overloads do nothing.
		/// </summary>
		public override void AddItem(string text)
		{ 
		}
	
		public override void AddItem(string text, string strVal)
		{
		}
	
		#endregion

		///////////////////////////////
		// Properties  //
		///////////////////////////////
		#region properties
		public override string GetDataString
		{
			get 
			{
				string strDataString = "";
				switch (m_dataType)
				{
					case "string":
						strDataString = RegistryText;
						break;
					case "hexstring":
						strDataString = GetDataAsHexString();
						break;
				}
				return strDataString;
			}
		}

		#endregion

		#region Serialize
		public override void ToFile(System.IO.BinaryWriter binWriter)
		{
			// FromFile begins at the data type, so the leading type name must already have been
			// read from the stream. The raw text box contents are stored, including line breaks.
			binWriter.Write("FENLARIAComboListBox");
			binWriter.Write(m_dataType);
			binWriter.Write(m_textBox.Text);
		}
		public override void FromFile(System.IO.BinaryReader binReader)
		{
			try
			{
				this.m_dataType = binReader.ReadString();
				this.m_textBox.Text = binReader.ReadString();
			}
			catch(System.IndexOutOfRangeException)
			{
			}
		}
		#endregion

	}

	/**************************************************
	 *  Special combo box, 
	 *  Features: 
	 *  multi select, when selecte a root tree node, 
	 *  select all its subitems;
	 *  Maximum 7 items shown, vertical scroll bar if 
	 *  more is needed.
	 **************************************************/

	public class FENLARIAComboCheckBox : FENLARIAComboForm, ISCMControl
	{
		#region Members
		/// <summary>
		/// Flat list of checkable nodes; every method here uses only the top-level nodes.
		/// </summary>
		private TreeView m_tree;
		private ContextMenu m_treePopUp;
		private MenuItem m_checkAll;
		private MenuItem m_unCheckAll;
		/// <summary>
		/// Chooses the GetDataString format ("string" or "hexmask"); AddItem parses hex values for
		/// "hex" and "hexmask".
		/// </summary>
		private string m_dataType;
		#endregion
		///////////////////////////////
		// Constructor & destructor  //
		///////////////////////////////
		#region con/destructor

		public FENLARIAComboCheckBox(string dataType)
		{
			InitializeComponent();

			m_dataType = dataType;
			// Init the size
			Size = new Size(200, 20);
			ResumeLayout(false);

			m_tree = new TreeView();
			// Hiding lines and plus/minus signs makes the tree look like a plain checklist.
			m_tree.CheckBoxes = true;
			m_tree.ShowLines = false;
			m_tree.ShowPlusMinus = false;
			m_tree.ShowRootLines = false;
			m_tree.AfterCheck += new TreeViewEventHandler(OnAfterCheck);
			m_tree.Dock = DockStyle.Fill;
			m_tree.MouseDown += new MouseEventHandler(OnTreeMouseDown);
			m_dropDown.Controls.Add(m_tree);


			// Create popup context menu
			m_treePopUp = new ContextMenu();
			m_unCheckAll = new MenuItem("UnCheck All");
			m_checkAll = new MenuItem("Check All");				
			m_treePopUp.MenuItems.Add(m_checkAll);
			m_treePopUp.MenuItems.Add( m_unCheckAll) ;
			m_unCheckAll.Click += new System.EventHandler(OnUnCheckAllTreeItem);
			m_checkAll.Click +=new System.EventHandler(OnCheckAllTreeItem);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
		///////////////////////////////
		// Methods  //
		///////////////////////////////
		#region methods
		protected override void OnClick(object sender, System.EventArgs e)
		{
			((Control)sender).Focus(); //To firs lost focus event

			// Override the original dimension
			int boundWidth = Bounds.Width;
			int boundHeight = Height;

			int itemNum = m_tree.Nodes.Count;

			// Height allows at most seven rows of label height plus 1; a 20 px label gives 63 px
			// for 3 items, 147 px for 10, and 0 for none.
			boundHeight = (itemNum > 7)?7*(m_label.Height+1):itemNum*(m_label.Height+1) ;

			m_dropDown.Size = new Size(boundWidth, boundHeight);
			m_dropDown.Location = PointToScreen(new Point(m_label.Left - 2, m_label.Bottom+1));
			m_dropDown.Visible = true;
			m_dropDown.Focus();
		}

		/// <summary>
		/// Rebuilds Text from every checked node after any check change, so checking "A" and "C"
		/// gives "A;C;". With nothing checked, the original text is shown.
		/// </summary>
		private void OnAfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string strText = "";
			foreach( TreeNode node in m_tree.Nodes )
			{
				if( node.Checked==true )
				{
					strText += node.Text;
					strText+= ";"; 
				}
			}
			if (strText == "")
				strText = m_origText;
			Text = strText;

		}

		private void OnTreeMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Right)
				m_treePopUp.Show(this, new System.Drawing.Point(e.X, e.Y));
		}

		private void OnCheckAllTreeItem(object sender, System.EventArgs e)
		{
			CheckAllTreeItems(true);
		}

		private void OnUnCheckAllTreeItem(object sender, System.EventArgs e)
		{
			CheckAllTreeItems(false);
		}

		/// <summary>
		/// Each Checked assignment raises AfterCheck, which rebuilds Text; the final assignment
		/// then sets all names or the original text.
		/// </summary>
		private void CheckAllTreeItems(bool bCheck)
		{
			string newText = "";
			foreach( TreeNode node in m_tree.Nodes)
			{
				node.Checked = bCheck;
				newText += node.Text;
				newText+=";";
			}
			if (bCheck)
				Text = newText;
			else
				Text = m_origText;
		}

		// Set the comboForm's status
		public void CheckItems(string items)
		{
			// Checks only the named nodes and never unchecks others. The trailing empty piece from
			// "A;C;" matches no node that has text.
			string targetStr = items;
			char[] delimiters ={';'} ;
			string [] targetArray = targetStr.Split(delimiters);

			foreach (TreeNode node in m_tree.Nodes)
			{
				foreach (string strTarget in targetArray)
				{
					if ( node.Text == strTarget)
					{
						node.Checked = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// ORs the stored values of the names in the unclipped text, skipping "" and " ". With
		/// A=0x1 and C=0x4, "A;C;" gives 0x5. A name missing from the list makes the cast throw,
		/// and the method returns 0.
		/// </summary>
		public int GetHexMask()
		{
			int ack = 0;
			char[] seperators = {';'};
			string[] dataArray = m_unClipText.Split(seperators);
			foreach (string str in dataArray)
			{
				if (str == " " | str == "")
					continue;
				try
				{
					ack |= (int) m_itemDataList[str]; 
				}
				catch
				{
					return 0;
				}
			}
			return ack;
		}

		/// <summary>
		/// Registers the name with value 0 but adds no tree node; FromFile later creates a node for
		/// every entry.
		/// </summary>
		public override void AddItem(string text)
		{ 
			m_itemDataList.Add( text, 0);
		}
	
		/// <summary>
		/// Convert.ToInt32 with base 16 accepts an optional "0x" prefix, so "0x10" and "10" both
		/// give 16. Other data types store 0.
		/// </summary>
		public override void AddItem(string text, string strVal)
		{
			int val = 0;
			m_tree.Nodes.Add(text);

			switch(m_dataType)
			{
				case "hex":
				case "hexmask":
					val= System.Convert.ToInt32(strVal, 16);
					break;
			}
			m_itemDataList.Add( text, val); //Hash the dialog to hex value
		}
	
		#endregion

		///////////////////////////////
		// Properties  //
		///////////////////////////////
		#region properties

		public bool CheckBoxes
		{
			get{ return m_tree.CheckBoxes; }
			set{ m_tree.CheckBoxes = value; }
		}
	
		/// <summary>
		/// Returns the index of the first top-level node with exactly this text, or -1.
		/// </summary>
		public int FindItemString(string s)
		{
			foreach(TreeNode node in m_tree.Nodes)
			{
				if (s == node.Text)
					return node.Index;
			}
			return -1;
		}

		public override string GetDataString
		{
			get 
			{
				string strDataString = "";
				switch (m_dataType)
				{
					case "string":
						strDataString = RegistryText;
						break;
					case "hexmask":
						// The hex is lowercase and unpadded: a mask of 0 gives "0x0" and 255 gives
						// "0xff".
						strDataString = "0x"+System.Convert.ToString(this.GetHexMask(), 16);
						break;
				}
				return strDataString;
			}
		}

		#endregion

		#region Serialize
		public override void ToFile(System.IO.BinaryWriter binWriter)
		{
			binWriter.Write("FENLARIACheckComboBox");
			binWriter.Write(m_dataType);
			// The stream holds the tag, the data type, the unclipped text, the entry count, one
			// key/value pair per entry, and then one name/checked pair per entry.
			binWriter.Write(m_unClipText);

			binWriter.Write(m_itemDataList.Count);
			
			foreach(System.Collections.DictionaryEntry deItem in m_itemDataList)
			{
				binWriter.Write((string) deItem.Key);
				binWriter.Write((int) deItem.Value);
			}

			// One name/checked pair per dictionary entry, as FromFile reads them; an entry with
			// no tree node is written unchecked.
			foreach(System.Collections.DictionaryEntry deItem in m_itemDataList)
			{
				int index = FindItemString((string) deItem.Key);
				binWriter.Write((string) deItem.Key);
				binWriter.Write(index != -1 && m_tree.Nodes[index].Checked);
			}
		}

		public override void FromFile(System.IO.BinaryReader binReader)
		{
			try
			{
				// Both lists are cleared first so that the rebuilt items match the stream exactly;
				// nodes are recreated in the stream's order.
				this.m_itemDataList.Clear();
				this.m_tree.Nodes.Clear();

				this.m_dataType = binReader.ReadString();
				this.m_unClipText= binReader.ReadString();

				int listCount = binReader.ReadInt32();
				for (int i=0; i<listCount; i++)
				{
					string key = binReader.ReadString();
					int val = binReader.ReadInt32();
					this.m_itemDataList.Add(key, val);
				}

				// Reads one name/checked pair per dictionary entry, as ToFile writes them.
				for ( int i=0;i<listCount; i++)
				{
					string key = binReader.ReadString();
					bool oldcheck = binReader.ReadBoolean();
					TreeNode node = m_tree.Nodes.Add(key);
					node.Checked = oldcheck;
				}
			}
			catch(System.IndexOutOfRangeException)
			{
			}
		}
		#endregion

		
	}
}
