/*
 * Shows configuration parameters from a DataSet one category at a time, with an editor control
 * embedded in each row, keeps track of which parameters differ from their defaults, and exports
 * the values as .reg text, provisioning XML or cabinet files. Init has to run first. It subscribes
 * to category changes, fills the private parameter, structure and native-call tables, then sizes
 * the columns. Edits travel from the editor controls through ValueChanged or
 * ComboSelectedIndexChanged into UpdateRow, which keeps the Status column, the change set and the
 * RowUpdated event in step. Lineage strings in m_paramLineage2Row tie rows to saved records read
 * by SetConfigFileChanges and written by WriteChangesToFile. The exporters walk m_regKeyInfo,
 * optionally rewrite values through a native function bound at run time, and pack structure
 * members into hex bytes.
 */
namespace ZenlaNia {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Specialized;
    using System.Data;
    using System.Xml;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Collections.Generic;

    /// <summary>
    /// Subclasses DataGrid so that mouse, key and resize handling can be filtered by each row's
    /// status. Once LoadData has run, DataSource is a DataView over m_dataTable, and most handlers
    /// cast it to DataView directly. They therefore assume Init has already been called.
    /// </summary>
    public class FENLARIADataGrid : DataGrid {
        // Required designer variable.
        private System.ComponentModel.Container components;

        // For Event Handling.
        public delegate void DescriptChangeEventHandler(Object sender, DescriptChangeEventArgs evtArgs);
        /// <summary>
        /// Signature of RowUpdated, which is raised after each UpdateRow(Control, DataRow) or
        /// ResetRow call. Listeners usually re-read NumChangedParams or the change set.
        /// </summary>
        public delegate void RowUpdateEventHandler(Object sender, EventArgs evtArgs);

        /// <summary>
        /// Raised from OnControlAdded with the current row's Description text, which is null when
        /// the row has no description.
        /// </summary>
        public event DescriptChangeEventHandler DescriptionChanged;
        /// <summary>
        /// Raised at the end of every editor-driven UpdateRow and every ResetRow, even when Status
        /// did not change. A CategoryChanged refresh therefore raises it once for each row that has
        /// an editor.
        /// </summary>
        public event RowUpdateEventHandler RowUpdated;

        // The DataTable object binded to the FENLARIADataGrid for displaying.
        private DataTable m_dataTable;
        /// <summary>
        /// One row per structure: its id, name and length in bytes as a string. LoadStruct fills
        /// it, and the exporters read it to find a structure's id and to pad its hex blob to Length
        /// * 2 digits.
        /// </summary>
        private DataTable m_structTable;
        /// <summary>
        /// Members in insertion order, linked to m_structTable by Structure_Id. The exporters
        /// overwrite each member's Value with the current parameter value, so the packed structures
        /// reflect the latest edits, and those values stay in the table for later exports.
        /// </summary>
        private DataTable m_memberTable;
        /// <summary>
        /// Native conversion functions keyed by Process_Id, giving library name, entry point and
        /// return type. CallProcessDll builds the callable method from one of these rows.
        /// </summary>
        private DataTable m_processTable;
        /// <summary>
        /// Arguments of each native function. The rows for one Process_Id, in table order, become
        /// the argument order of the call, so the order must match the native signature.
        /// </summary>
        private DataTable m_processparamTable;

        // For displaying the bold Font.
        private Font m_boldFont;

        // For Context Menu 
        private int m_RowIndex;

        // Used for capturing the name of the parent and relation tables of the 
        // member passed in.
        private string m_parentName = "";
        /// <summary>
        /// Set by Init from the part after the first dot of dataMember, and used by LoadData as the
        /// name of the table that holds the parameter rows.
        /// </summary>
        private string m_relationName = "";

        // To store the regsitry information.
        private ListDictionary m_regKeyInfo = new ListDictionary();

        /// <summary>
        /// Maps each parameter's lineage ("name|category|parent|...") to its DataRow in
        /// m_dataTable. Lineage is the identity used by the change set and by saved files.
        /// ListDictionary.Add throws on a duplicate key, so two parameters with the same name in
        /// the same category stop LoadData.
        /// </summary>
        private ListDictionary m_paramLineage2Row = new ListDictionary();

        // For keeping track of changed configurable parameters.
        private ListDictionary m_changedRows = new ListDictionary();
        /// <summary>
        /// Lineages found in saved data that have no parameter in the loaded configuration, each
        /// mapped to an ItemArray snapshot of the row created for it. m_changedRows above has the
        /// same shape for parameters whose value differs from the default.
        /// </summary>
        private ListDictionary m_unsupportedRows = new ListDictionary();
        /// <summary>
        /// Created in InitializeComponent. It holds the single reset item and is attached to
        /// ContextMenu only while a right click lands on a Changed row.
        /// </summary>
        private ContextMenu contextMenu1;
        /// <summary>
        /// Lineage of the row that most recently moved into the change set. Any tracked row
        /// returning to its default empties it, and ShowNextChgParam uses it to switch categories.
        /// </summary>
        private string m_strCurChgParamLineage;

        // Minimum width of the parameter column
        private int m_minParamColWidth = 180;

        /// <summary>
        /// The steps must run in this order: InitializeComponent creates contextMenu1, and
        /// InitContextMenu dereferences it. InitTable builds the columns that InitStyle's mapping
        /// names refer to.
        /// </summary>
        public FENLARIADataGrid() : base() {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Other Initialization
            InitTable();
            // Builds the single table style that every later TableStyles[0] access depends on.
            InitStyle();
            // Depends on contextMenu1 existing, so it has to follow InitializeComponent.
            InitContextMenu();

            // Font Initialization
            this.m_boldFont = new Font(this.Font, System.Drawing.FontStyle.Bold);
            // An empty string means there is no current changed parameter, and ShowNextChgParam
            // then does nothing.
            this.m_strCurChgParamLineage = "";
        }

        /// <summary>
        /// Rebuilds the schemas of all five private tables. Afterwards the tables exist but are
        /// empty; the Load methods fill them.
        /// </summary>
        private void InitTable() {
            // The old table is cleared before the field is replaced by a new empty table.
            if ( m_dataTable != null ){
                m_dataTable.Clear();
            }
            m_dataTable = new DataTable();

            DataColumn column;

            // Holds the ConfigCategory id. The view's filter string "Category = 'n'" compares
            // against this column, and unsupported rows keep it DBNull, so they never match a
            // category filter.
            column = new DataColumn("Category", Type.GetType("System.Int32"));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("Param_Id", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("Param", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            // Holds the row's editor Control, or DBNull when the parameter has no single control
            // row. CategoryChanged skips DBNull entries.
            column = new DataColumn("Control", typeof(Object));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            // Value holds the control's data string, which is what gets exported. Default holds
            // the configured default and is compared with the control's display text to decide
            // Status.
            column = new DataColumn("Value", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("Default", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("Description", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("DataType", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("Structure", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            column = new DataColumn("Member", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            // Links to m_processTable. DBNull means the value is exported as it stands, without a
            // native conversion call.
            column = new DataColumn("Process_Id", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            // Additional column to store the status of the parameter, 
            // i.e. Default or Changed
            column = new DataColumn("Status", typeof(string));
            // A new row has "" until a status is assigned, and "" matches neither Default nor
            // Changed in the comparisons elsewhere.
            column.DefaultValue = "";
            column.ColumnMapping = MappingType.Hidden;
            m_dataTable.Columns.Add(column);

            if (m_structTable != null) {
                m_structTable.Clear();
            }
            m_structTable = new DataTable();

            column = new DataColumn("Structure_Id", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_structTable.Columns.Add(column);

            column = new DataColumn("Structure", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_structTable.Columns.Add(column);

            // Length in bytes, kept as a string. The exporters convert it with ToInt16 and double
            // it to get a count of hex digits.
            column = new DataColumn("Length", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_structTable.Columns.Add(column);

            if (m_memberTable != null) {
                m_memberTable.Clear();
            }
            m_memberTable = new DataTable();

            // Ties members to their structure. The exporters select members by this id and pack
            // them in insertion order.
            column = new DataColumn("Structure_Id", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_memberTable.Columns.Add(column);

            column = new DataColumn("Member", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_memberTable.Columns.Add(column);

            column = new DataColumn("Type", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_memberTable.Columns.Add(column);

            column = new DataColumn("Length", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_memberTable.Columns.Add(column);

            column = new DataColumn("Value", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_memberTable.Columns.Add(column);

            if (m_processTable != null) {
                m_processTable.Clear();
            }
            m_processTable = new DataTable();

            column = new DataColumn("Process_Id", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_processTable.Columns.Add(column);

            column = new DataColumn("Name", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_processTable.Columns.Add(column);

            column = new DataColumn("Method", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_processTable.Columns.Add(column);

            column = new DataColumn("ReturnType", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_processTable.Columns.Add(column);

            if (m_processparamTable != null) {
                m_processparamTable.Clear();
            }
            m_processparamTable = new DataTable();

            column = new DataColumn("Process_Id", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_processparamTable.Columns.Add(column);

            column = new DataColumn("Type", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_processparamTable.Columns.Add(column);

            column = new DataColumn("Role", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_processparamTable.Columns.Add(column);

            // Capacity used for output StringBuilder buffers in CallProcessDll. When it is DBNull,
            // the previous parameter's length carries over.
            column = new DataColumn("Length", typeof(int));
            column.ColumnMapping = MappingType.Hidden;
            m_processparamTable.Columns.Add(column);

            column = new DataColumn("Value", typeof(string));
            column.ColumnMapping = MappingType.Hidden;
            m_processparamTable.Columns.Add(column);
        }

        /// <summary>
        /// Replaces all table styles with one style of three columns. Other methods look the
        /// columns up by the mapping names "Status", "Param" and "Control", so renaming a mapping
        /// breaks them.
        /// </summary>
        public void InitStyle() {
            this.TableStyles.Clear();

            DataGridTableStyle tabStyle = new DataGridTableStyle();
            tabStyle.RowHeadersVisible = false;
            tabStyle.AllowSorting = false;
            tabStyle.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            tabStyle.GridLineColor = System.Drawing.SystemColors.ControlDark;
            tabStyle.SelectionBackColor = Color.WhiteSmoke;
            tabStyle.SelectionForeColor = System.Drawing.SystemColors.WindowText;

            DataGridColumnStyle column;

            // The status column is fixed at 20 pixels, and UpdateColumnWidths forces it back to 20
            // on every resize.
            column = new DataGridStatusColumn();
            column.HeaderText = "";
            column.MappingName = "Status";
            column.Width = 20;
            tabStyle.GridColumnStyles.Add(column);

            column = new DataGridPrivateColumn();
            column.HeaderText = "Parameter";
            column.MappingName = "Param";
            // Starts at m_minParamColWidth (180 at construction). OnPrivateColWidthChanged stops
            // the user from shrinking it below that minimum.
            column.Width = m_minParamColWidth;
            column.WidthChanged += new EventHandler(OnPrivateColWidthChanged);
            tabStyle.GridColumnStyles.Add(column);

            DataGridControlColumn controlColumn;
            // The Value column is bound to the Control column, so each row's stored editor is what
            // gets shown. Its ValueChanged event feeds UpdateRow through this class's
            // ValueChanged.
            controlColumn = new DataGridControlColumn();
            controlColumn.HeaderText = "Value";
            controlColumn.MappingName = "Control";
            controlColumn.ValueChanged += new DataGridControlColumn.ChangeEventHandler(ValueChanged);
            tabStyle.GridColumnStyles.Add(controlColumn);

            // The style is added only after all three column styles are configured.
            this.TableStyles.Add(tabStyle);
        }

        /// <summary>
        /// Leaves the menu detached from the grid, so right clicks show nothing until OnMouseDown
        /// attaches it for a Changed row.
        /// </summary>
        private void InitContextMenu() {
            contextMenu1.MenuItems.Clear();
            this.contextMenu1.MenuItems.Add("Reset to default", new System.EventHandler(OnPopupReset));
            this.ContextMenu = null;
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base grid release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.ContextMenu = this.contextMenu1;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// dataMember must have the form "Parent.Relation". For example, "Cats.Params" sets
        /// m_parentName to "Cats" and m_relationName to "Params". Without a dot, splitName[1]
        /// throws IndexOutOfRangeException, and anything after a second dot is ignored. The method
        /// returns true or throws.
        /// </summary>
        public bool Init(DataSet dataSet, string dataMember) {
            this.DataBindings.Clear();

            string[] splitName =
              dataMember.Split(new char[] { '.' });
            this.m_parentName = splitName[0];
            this.m_relationName = splitName[1];

            // The currency manager for the parent table. Its Position is used directly as the
            // category id, so category rows must be ordered so that position equals id. Each Init
            // call adds another CurrentChanged subscription.
            CurrencyManager currentDisplay =
              (CurrencyManager)BindingContext[dataSet, this.m_parentName];

            currentDisplay.CurrentChanged += new EventHandler(CategoryChanged);

            // LoadData has to come first, because LoadStruct looks up member defaults in the
            // freshly filled m_dataTable.
            LoadData(dataSet);
            LoadStruct(dataSet);
            LoadProcessDlls(dataSet);

            // Runs after LoadData may have widened the Param column, so the Value column takes up
            // the remaining width.
            UpdateColumnWidths();

            // The tables now hold defaults only. Saved changes are applied afterwards through
            // SetConfigFileChanges or UpdateChangedParams.
            this.m_changedRows.Clear();
            this.m_unsupportedRows.Clear();

            return true;
        }

        /// <summary>
        /// Rebuilds m_dataTable from the relation table's rows. For each row it creates the editor,
        /// measures the name, records registry and lineage entries, and finally rebinds a view
        /// filtered to category 0.
        /// </summary>
        private void LoadData(DataSet dataSet) {
            DataRow row;
            int nMinParamColWidth;
            // The tallest editor decides the preferred row height of every row.
            int nMaxControlHeight = 0;
            Control newControl = null;
            String strParamLineage;

            DataRowCollection rows =
              dataSet.Tables[m_relationName].Rows;

            // The open cell edit is ended first, as Windows' grid does when its data changes: the
            // editor commits to its own row and leaves the grid. The grid takes the editor's focus
            // first, or Mono hands it back to the grid, which opens the editor again. Unbound
            // while the rows are replaced: Mono's grid otherwise stops taking edits at all.
            if (this.ContainsFocus)
                this.Focus();
            this.EndEdit(this.TableStyles[0].GridColumnStyles["Control"], this.CurrentRowIndex, false);
            this.DataSource = null;
            // Both maps below are rebuilt row by row. Clearing them here keeps ListDictionary.Add
            // from throwing on lineages and keys left over from the previous load.
            this.m_dataTable.Rows.Clear();

            this.m_regKeyInfo.Clear();

            this.m_paramLineage2Row.Clear();

            // The Graphics object is only used to measure parameter names for the Parameter column
            // width, and is disposed once every row is measured.
            Graphics g = this.CreateGraphics();

            DataRow[] array_datarow;
            DataRow[] array_processdll;

            // One grid row per source parameter row, in source order.
            foreach (DataRow row0 in rows) {
                row = this.m_dataTable.NewRow();

                row["Category"] = row0["ConfigCategory_Id"];
                row["Param_Id"] = row0["ConfigParam_Id"];
                row["Param"] = row0["name"];
                // Both columns start from the configured default. Value is replaced below by the
                // control's data string when the parameter has an editor.
                row["Default"] = row["Value"] = row0["default"];
                row["DataType"] = row0["datatype"];

                // The source table may have no structure or member columns. The row indexer throws
                // for an unknown column name, and the catch then marks the parameter as not
                // belonging to a structure.
                try {
                    row["Structure"] = row0["structure"];
                    row["Member"] = row0["member"];
                }
                catch (Exception) {
                    row["Structure"] = DBNull.Value;
                    row["Member"] = DBNull.Value;
                }

                // Two lookups: the Control row by ConfigParam_Id, then the ProcessDll row by
                // Control_Id. A missing row makes [0] throw IndexOutOfRangeException, and the
                // catch leaves the parameter without a native conversion.
                try {
                    String selectCriteria = String.Format("ConfigParam_Id='{0}'", row0["ConfigParam_Id"]);
                    DataRow[] array_control_row = dataSet.Tables["Control"].Select(selectCriteria);
                    selectCriteria = String.Format("Control_Id='{0}'", array_control_row[0]["Control_Id"]);
                    array_processdll = dataSet.Tables["ProcessDll"].Select(selectCriteria);
                    row["Process_Id"] = array_processdll[0]["ProcessDll_Id"];
                }
                catch (Exception) {
                    row["Process_Id"] = DBNull.Value;
                }

                // Every row starts as Default. The comparisons elsewhere read the column back as
                // the enum's name, as in Status.Changed.ToString().
                row["Status"] = Status.Default;     // Initial status of every parameter
                // The pixel width of the name plus 5. For example, a name measuring 200.4 px gives
                // 205, which raises the minimum from 180 to 205. The minimum only grows, even
                // across reloads.
                nMinParamColWidth = (int) g.MeasureString((string) row["Param"], this.Font).Width + 5;
                m_minParamColWidth = (nMinParamColWidth > m_minParamColWidth) ? nMinParamColWidth : m_minParamColWidth;

                // Exactly one child control row is required. With zero or several, the row gets
                // DBNull, has no editor and no value from a control.
                array_datarow = row0.GetChildRows("ConfigParam_Control");
                if (array_datarow.GetLength(0) == 1) {
                    // The type must be one that CreateParameterControl recognises, because its
                    // result is used directly below and cast to ISCMControl.
                    newControl = CreateParameterControl(row0, array_datarow[0]);

                    // Kept hidden until the grid hosts it as the cell editor.
                    newControl.Visible = false;
                    row["Control"] = newControl;

                    nMaxControlHeight = (newControl.Height > nMaxControlHeight) ? newControl.Height : nMaxControlHeight;
                    ISCMControl sysControl = (ISCMControl)newControl;
                    // Value takes the control's data string, which can differ from its display
                    // text. Status is decided by the display text.
                    row["Value"] = sysControl.GetDataString;
                }
                else
                    row["Control"] = DBNull.Value;

                // A description needs exactly one child row. Otherwise it is DBNull and is raised
                // as null by OnControlAdded.
                array_datarow = row0.GetChildRows("ConfigParam_Description");
                if (array_datarow.GetLength(0) == 1) {
                    row["Description"] = array_datarow[0]["string"];
                }
                else
                    row["Description"] = DBNull.Value;

                // Runs before the row is added to the table, so the registry entry only records
                // Param_Id and finds the row again later by that id.
                GetParamRegisrtyData(row0, row);

                this.m_dataTable.Rows.Add(row);

                // The lineage is the parameter name followed by category names from leaf to root.
                // For example, "Port" in category 3, named "Serial", whose parent is "Root", gives
                // "Port|Serial|Root".
                strParamLineage = (string) row["Param"] + "|" + GetCategoryLineage((int) row["Category"], dataSet);
                this.m_paramLineage2Row.Add(strParamLineage, row);
            }
            // The Graphics object is needed only for measuring, so it is disposed after the last
            // row.
            g.Dispose();
            // Marks all loaded rows Unchanged, so later DataRow edits start from a clean state.
            this.m_dataTable.AcceptChanges();

            // The view lets cells be edited but stops the grid from adding or deleting rows.
            DataView dataView = new DataView(this.m_dataTable);
            dataView.AllowNew = false;
            dataView.AllowEdit = true;
            dataView.AllowDelete = false;
            // For example, a tallest control of 21 pixels gives rows 23 pixels high.
            this.TableStyles[0].PreferredRowHeight = nMaxControlHeight + 2;
            this.TableStyles[0].GridColumnStyles["Param"].Width = m_minParamColWidth;
            this.DataSource = dataView;
            // Category 0 is shown first, and CategoryChanged replaces this filter when the parent
            // position moves.
            dataView.RowFilter = "Category = '0'";

        }

        /// <summary>
        /// Copies structures and their members into the private tables. A member's value comes from
        /// its own default, or else from the default of the single parameter whose Member column
        /// names it.
        /// </summary>
        private void LoadStruct(DataSet dataSet) {
            DataRow structureRow;
            DataRow memberRow;
            // Used only to find the parameter that maps to a member, by filtering on the Member
            // column.
            DataView dataView = new DataView(this.m_dataTable);

            this.m_structTable.Rows.Clear();
            this.m_memberTable.Rows.Clear();

            // Everything runs inside one try. A missing Structure table (a null Tables entry) or
            // any later failure returns early, leaves whatever rows were added so far, and skips
            // AcceptChanges.
            try {
                foreach (DataRow structureRow0 in dataSet.Tables["Structure"].Rows) {
                    structureRow = this.m_structTable.NewRow();

                    structureRow["Structure_Id"] = structureRow0["Structure_Id"];
                    structureRow["Structure"] = structureRow0["name"];
                    structureRow["Length"] = structureRow0["length"];

                    m_structTable.Rows.Add(structureRow);

                    foreach (DataRow memberRow0 in structureRow0.GetChildRows("Structure_Member")) {
                        memberRow = this.m_memberTable.NewRow();

                        // The row indexer falls back to a case-insensitive column match, so
                        // "Structure_id" reaches the Structure_Id column.
                        memberRow["Structure_id"] = structureRow0["Structure_Id"];
                        memberRow["Member"] = memberRow0["name"];
                        memberRow["Type"] = memberRow0["type"];
                        memberRow["Length"] = memberRow0["length"];

                        // The member row may have no default column. The indexer then throws, and
                        // the catch uses the same parameter-default lookup as the DBNull case.
                        try {
                            if (memberRow0["default"] == DBNull.Value) {
                                // Exactly one matching parameter is needed. For example, two
                                // parameters naming the same member give Count 2, and the member's
                                // value stays DBNull.
                                dataView.RowFilter = String.Format("Member = '{0}'", memberRow0["name"]);
                                if (dataView.Count == 1) {
                                    DataRowView drv = dataView[0];
                                    memberRow["Value"] = drv.Row["Default"].ToString();
                                }
                                else {
                                    memberRow["Value"] = DBNull.Value;
                                }
                            }
                            else {
                                memberRow["Value"] = memberRow0["default"];
                            }
                        }
                        catch (Exception) {
                            dataView.RowFilter = String.Format("Member = '{0}'", memberRow0["name"]);
                            if (dataView.Count == 1) {
                                DataRowView drv = dataView[0];
                                memberRow["Value"] = drv.Row["Default"].ToString();
                            }
                            else {
                                memberRow["Value"] = DBNull.Value;
                            }
                        }
                        m_memberTable.Rows.Add(memberRow);
                    }
                }
            }
            catch (Exception) {
                return;
            }
            this.m_structTable.AcceptChanges();
            this.m_memberTable.AcceptChanges();
        }

        /// <summary>
        /// Copies native function descriptions and their argument rows. A missing ProcessDll or
        /// Param table makes the loop throw and return early, without AcceptChanges.
        /// </summary>
        private void LoadProcessDlls(DataSet dataSet) {
            this.m_processTable.Rows.Clear();
            this.m_processparamTable.Rows.Clear();

            try {
                DataRow processRow;
                foreach (DataRow processRow0 in dataSet.Tables["ProcessDll"].Rows) {
                    processRow = this.m_processTable.NewRow();

                    processRow["Process_Id"] = processRow0["ProcessDll_Id"];
                    processRow["Name"] = processRow0["name"];
                    processRow["Method"] = processRow0["method"];
                    processRow["ReturnType"] = processRow0["returnType"];

                    m_processTable.Rows.Add(processRow);
                }

                DataRow paramRow;
                foreach (DataRow paramRow0 in dataSet.Tables["Param"].Rows) {
                    paramRow = this.m_processparamTable.NewRow();

                    // The argument's owner. CallProcessDll filters by this id and keeps the table
                    // order as the argument order.
                    paramRow["Process_Id"] = paramRow0["ProcessDll_Id"];
                    paramRow["Type"] = paramRow0["type"];
                    paramRow["Role"] = paramRow0["role"];

                    // Optional source columns. An unknown column name throws, and the value
                    // becomes DBNull.
                    try {
                        paramRow["Length"] = paramRow0["length"];
                    }
                    catch (Exception) {
                        paramRow["Length"] = DBNull.Value;
                    }

                    try {
                        paramRow["Value"] = paramRow0["value"];
                    }
                    catch (Exception) {
                        paramRow["Value"] = DBNull.Value;
                    }

                    m_processparamTable.Rows.Add(paramRow);
                }
            }
            catch (Exception) {
                return;
            }
            this.m_processTable.AcceptChanges();
            this.m_processparamTable.AcceptChanges();
        }

        /// <summary>
        /// The column raises this with the currency manager that tracks the edited row, so Current
        /// is the row whose editor changed. The column's hosted control is passed to UpdateRow with
        /// that row.
        /// </summary>
        private void ValueChanged(object sender, ValueChangeEventArgs e) {
            // Sender is DataGridControlColumn
            DataGridControlColumn ctrlColumn = (DataGridControlColumn)sender;
            CurrencyManager calledSource = e.CurManager;
            Control ctrl = ctrlColumn.Control;
            DataRow rowValue = ((DataRowView)calledSource.Current).Row;
            UpdateRow(ctrl, rowValue);
        }

        /// <summary>
        /// Walks from a category up to the root through ConfigCategory rows. Row position is used
        /// as the id, column 1 as the name and column 2 as the parent id, where empty means root.
        /// For example, 3 → "Serial" with parent "1", then 1 → "Root" with empty parent, gives
        /// "Serial|Root|".
        /// </summary>
        private string GetCategoryLineage(int nParentId, DataSet dataSet) {
            string lineage = "";
            DataRowCollection rows = dataSet.Tables["ConfigCategory"].Rows;

            while (nParentId != -1) {
                lineage += (string) rows[nParentId][1] + "|";
                if (rows[nParentId][2].ToString() != "")
                    nParentId = System.Convert.ToInt32(rows[nParentId][2]);
                else {
                    nParentId = -1;
                }
            }

            // Drops the trailing separator added after the last name, so "Serial|Root|" becomes
            // "Serial|Root".
            return lineage.Remove(lineage.Length - 1, 1);
        }

        /// <summary>
        /// Reverse lookup by row reference through the lineage map, in linear time. Returns "" when
        /// the row is not in the map.
        /// </summary>
        private string GetParamLineage(DataRow row) {
            string strParamLineage = "";
            foreach (DictionaryEntry d in this.m_paramLineage2Row) {
                if (d.Value.Equals(row)) {
                    strParamLineage = (string)d.Key;
                    break;
                }
            }
            return strParamLineage;
        }

        /// <summary>
        /// True as soon as any parameter is in the change set.
        /// </summary>
        public bool TableHasChanges {
            get {
                return (NumChangedParams > 0);
            }
        }

        /// <summary>
        /// True when there are changed parameters or unsupported ones from saved data.
        /// </summary>
        public bool TableHasNonDefaults {
            get {
                return ((NumUnsupportParams > 0) || (NumChangedParams > 0));
            }
        }

        /// <summary>
        /// True only when saved data held lineages not found in the loaded configuration.
        /// </summary>
        public bool TableHasUnsupported {
            get {
                return (NumUnsupportParams > 0);
            }
        }

        private void GetParamProcessDll(DataRow paramRow, DataRow tableRow) {
            DataRow[] regRows = paramRow.GetChildRows("ConfigParam_Control");
            DataRow[] processRows = paramRow.GetChildRows("Control_ProcessDll");

            if (processRows.GetLength(0) == 1) {
                string szName = (string)processRows[0]["name"];
                string szMethod = (string)processRows[0]["method"];
            }
        }

        /// <summary>
        /// Records a parameter under its registry key when it has exactly one registry child row.
        /// Keys keep insertion order, so the exporters write keys, and parameters within a key, in
        /// load order.
        /// </summary>
        private void GetParamRegisrtyData(DataRow paramRow, DataRow tableRow) {
            DataRow[] regRows = paramRow.GetChildRows("ConfigParam_Registry");

            if (regRows.GetLength(0) == 1) {
                object regKey = regRows[0]["key"];
                // A DBNull key falls back to the key of the parameter's category. If the category
                // does not have exactly one key row, the parameter is left out of every export.
                if (regKey.Equals(DBNull.Value)) {
                    DataRow catRow = paramRow.GetParentRow("ConfigCategory_ConfigParam");
                    DataRow[] catRegRows = catRow.GetChildRows("ConfigCategory_RegKey");
                    if (catRegRows.GetLength(0) == 1) {
                        regKey = (string)catRegRows[0]["name"];
                    }
                    else {
                        return;
                    }
                }

                if (!regKey.Equals(DBNull.Value)) {
                    String strRegKey = (string)regKey;
                    String value = (String)regRows[0]["value"];
                    // The first parameter met for a key creates that key's list.
                    if (!this.m_regKeyInfo.Contains(strRegKey)) {
                        this.m_regKeyInfo.Add(strRegKey, new ArrayList());
                    }
                    ((ArrayList)this.m_regKeyInfo[strRegKey]).Add(new RegInfo(value, (int)tableRow["Param_Id"]));
                }

            }
        }

        /// <summary>
        /// Picks the editor class from the control row's type string. An unknown type returns null.
        /// For text, read-only, numeric and address boxes, the initial text comes from the
        /// parameter's default; the "Default" lookup reaches "default" through the row indexer's
        /// case-insensitive fallback.
        /// </summary>
        private Control CreateParameterControl(DataRow drParam, DataRow drControl) {
            Control newControl = null;

            String strControlType = drControl["type"].ToString();
            switch (strControlType) {
                case "ComboBox":
                    newControl = CreateComboBox(drParam, drControl);
                    break;

                case "ComboListBox":
                    newControl = CreateComboListBox(drParam, drControl);
                    break;

                case "ComboCheckBox":
                    newControl = CreateComboCheckBox(drParam, drControl);
                    break;

                case "TextBox":
                    newControl = new FENLARIATextBox((String)drParam["datatype"]);
                    newControl.Text = (string)drParam["Default"];
                    newControl.Select();
                    break;

                case "ReadOnlyBox":
                    newControl = new FENLARIAReadOnlyBox((String)drParam["datatype"]);
                    newControl.Text = (string)drParam["Default"];
                    newControl.Select();
                    break;

                case "PasswordBox":
                    newControl = CreatePasswordBox(drParam, drControl);
                    break;

                // CreateNumericBox sets limits only, so the default text is assigned here after
                // construction.
                case "NumericBox":
                    newControl = CreateNumericBox(drParam, drControl);
                    newControl.Text = (string)drParam["Default"];
                    newControl.Select();
                    break;

                case "IPAddressBox":
                    newControl = new SCMIPAddressBox();
                    newControl.Text = (string)drParam["Default"];
                    newControl.Select();
                    break;

                case "NumericUpDown":
                    newControl = CreateNumericUpDwn(drParam, drControl);
                    break;

                default:
                    break;
            }

            return newControl;
        }

        /// <summary>
        /// Builds a selection-only combo from the control's item rows and selects the default by
        /// prefix. FindString returns the first item starting with the given text, ignoring case.
        /// For example, default "10" with items "100" and "10" selects "100".
        /// </summary>
        private ComboBox CreateComboBox(DataRow drParam, DataRow drCombo) {
            String strParamType = (String)drParam["datatype"];
            String strDefault = (String)drParam["default"];

            DataRow[] itemRows = drCombo.GetChildRows("Control_Item");
            FENLARIAComboBox cbo = new FENLARIAComboBox(strParamType);
            // Limit combo boxes to selection-only
            cbo.DropDownStyle = ComboBoxStyle.DropDownList;
            // The handler is attached before the selection below. The resulting event finds no
            // row, because the combo is not yet stored in any Control column.
            cbo.SelectedIndexChanged += new EventHandler(ComboSelectedIndexChanged);

            foreach (DataRow itemRow in itemRows) {
                Object data;
                try {
                    data = itemRow["data"];
                    // An item without data falls back to its display value. So does an item whose
                    // row has no data column at all, through the catch.
                    if (data.GetType() == typeof(System.DBNull)) {
                        data = itemRow["value"];
                    }
                }
                catch {
                    data = itemRow["value"];
                }
                cbo.AddItem((string)itemRow["value"], (string)data);
            }

            int nIndex = cbo.FindString(strDefault);
            // With no items or no prefix match, no selection is set, and the combo shows empty
            // text until the user picks one.
            if (cbo.Items.Count > 0 && nIndex >= 0) {
                try {
                    cbo.SelectedIndex = nIndex;
                }
                catch (IndexOutOfRangeException) {
                }
            }

            return cbo;
        }

        /// <summary>
        /// The parameter row must have a text column, which becomes the caption. The default string
        /// is passed to CheckItems to set the initial checks.
        /// </summary>
        private FENLARIAComboCheckBox CreateComboCheckBox(DataRow drParam, DataRow drCombo) {
            String strParamType = (String)drParam["datatype"];
            String strDefault = (String)drParam["default"];
            String strText = (String)drParam["text"];
            DataRow[] itemRows = drCombo.GetChildRows("Control_Item");
            FENLARIAComboCheckBox cbo = new FENLARIAComboCheckBox(strParamType);
            cbo.Text = strText;

            foreach (DataRow itemRow in itemRows) {
                Object data;
                try {
                    data = itemRow["data"];
                    if (data.GetType() == typeof(System.DBNull)) {
                        data = itemRow["value"];
                    }
                }
                catch {
                    data = itemRow["value"];
                }
                cbo.AddItem((string)itemRow["value"], (string)data);
            }

            cbo.CheckItems(strDefault);
            return cbo;
        }

        /// <summary>
        /// Sets only the caption from the parameter's text column. No items are added here.
        /// </summary>
        private FENLARIAComboListBox CreateComboListBox(DataRow drParam, DataRow drCombo) {
            String strParamType = (String)drParam["datatype"];
            String strDefault = (String)drParam["default"];
            String strText = (String)drParam["text"];

            FENLARIAComboListBox cbo = new FENLARIAComboListBox(strParamType);
            cbo.Text = strText;

            return cbo;
        }

        /// <summary>
        /// Builds a password box. Its length limit comes from Control_Variable rows, and its
        /// encryption function is bound from a single Control_EncryptDll row through
        /// CreateDynamicMethod.
        /// </summary>
        private FENLARIAPasswordBox CreatePasswordBox(DataRow drParam, DataRow drControl) {
            String strParamType = (String)drParam["datatype"];
            String strDefault = (String)drParam["default"];

            FENLARIAPasswordBox pbox = new FENLARIAPasswordBox(strParamType);
            pbox.Text = strDefault;

            DataRow[] varRows = drControl.GetChildRows("Control_Variable");
            String varName, varType, varValue;
            foreach (DataRow varRow in varRows) {
                varName = (String)varRow["name"];
                varType = (String)varRow["type"];
                varValue = (String)varRow["value"];

                // Only a MaxLength variable whose type maps to System.Int32 is applied. For
                // example, type "int" with value "16" sets MaxLength to 16.
                if (varName == "MaxLength" && IsIntrinsicType(varType) == "System.Int32") {
                    pbox.MaxLength = System.Convert.ToInt32(varValue);
                }
            }

            DataRow[] encryptRows = drControl.GetChildRows("Control_EncryptDll");
            // An encryption function is bound only when there is exactly one EncryptDll row;
            // otherwise EncryptDllMethod is left unset.
            if (encryptRows.Length == 1) {
                string dllName = (string)encryptRows[0]["name"];
                string methodName = (string)encryptRows[0]["method"];
                string returnType = (string)encryptRows[0]["returnType"];
                string returnTypeString = IsIntrinsicType(returnType);
                // Aliases such as "integer" map to framework names. Anything else is passed to
                // Type.GetType as written, ignoring case. A failed lookup is swallowed, and
                // retType stays null.
                string fullReturnType = (returnTypeString == "") ? returnType : returnTypeString;
                Type retType = null;
                try {
                    retType = System.Type.GetType(fullReturnType, true, true);
                }
                catch { }

                DataRow[] paramRows = encryptRows[0].GetChildRows("EncryptDll_Param");
                ListDictionary paramList = new ListDictionary();
                string paramName, paramType, paramTypeString, paramFullType, paramDirection;
                foreach (DataRow paramRow in paramRows) {
                    paramName = (string)paramRow["name"];
                    paramType = (string)paramRow["type"];
                    paramTypeString = IsIntrinsicType(paramType);
                    paramFullType = (paramTypeString == "") ? paramType : paramTypeString;
                    paramDirection = (string)paramRow["direction"];
                    // Output strings become StringBuilder buffers, which native code can fill.
                    // Other outputs become by-ref types, for example "System.Int32" →
                    // "System.Int32&".
                    if (paramDirection == "output") {
                        if (paramFullType == "System.String") {
                            // Special case for output strings
                            paramFullType = "System.Text.StringBuilder";
                        }
                        else {
                            // All other output params are passed ByRef
                            paramFullType += "&";
                        }
                    }
                    // Parameter names must be unique, because ListDictionary.Add throws on a
                    // duplicate. Insertion order becomes the native argument order.
                    paramList.Add(paramName, System.Type.GetType(paramFullType));
                }

                pbox.EncryptDllMethod = CreateDynamicMethod(dllName, methodName, paramList, retType);
            }
            return pbox;
        }

        /// <summary>
        /// Defines a run-only dynamic assembly on each call and a global static P/Invoke method in
        /// it with the cdecl convention and ANSI strings. CreateGlobalFunctions has to run before
        /// GetMethod can return the finished method.
        /// </summary>
        private System.Reflection.MethodInfo CreateDynamicMethod(string dllName, string methodName, ListDictionary paramList, Type retType) {
            AppDomain domain = System.AppDomain.CurrentDomain;
            // Create the dynamic assembly.
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName();
            assemblyName.Name = "TempAssembly";
            System.Reflection.Emit.AssemblyBuilder assemblyBuilder =
              domain.DefineDynamicAssembly(assemblyName,
                System.Reflection.Emit.AssemblyBuilderAccess.Run);
            // Create the dynamic module.
            System.Reflection.Emit.ModuleBuilder moduleBuilder =
              assemblyBuilder.DefineDynamicModule("TempModule");
            // Create the dynamic method.
            System.Reflection.Emit.MethodBuilder methodBuilder = null;
            // Copies the argument types out in dictionary order, which is the order the entries
            // were added.
            Type[] paramTypes = new Type[paramList.Count];
            int i = 0;
            foreach (DictionaryEntry d in paramList) {
                paramTypes[i++] = (Type)d.Value;
            }
            // FamANDAssem (2) ORed with Family (4) gives access bits 6, the same as Public. That
            // is what lets the parameterless GetMethod overload, which searches public members,
            // find the method.
            methodBuilder = moduleBuilder.DefinePInvokeMethod(methodName, dllName,
              System.Reflection.MethodAttributes.FamANDAssem | System.Reflection.MethodAttributes.Family |
              System.Reflection.MethodAttributes.Static | System.Reflection.MethodAttributes.PinvokeImpl,
              System.Reflection.CallingConventions.Standard, retType, paramTypes,
              System.Runtime.InteropServices.CallingConvention.Cdecl,
              System.Runtime.InteropServices.CharSet.Ansi);
            // PreserveSig passes the native return value back unchanged instead of treating it as
            // an HRESULT.
            methodBuilder.SetImplementationFlags(System.Reflection.MethodImplAttributes.PreserveSig |
              methodBuilder.GetMethodImplementationFlags());

            // Global methods only become callable after this step. Calling GetMethod before it
            // would find nothing.
            moduleBuilder.CreateGlobalFunctions();

            return moduleBuilder.GetMethod(methodName);
        }

        /// <summary>
        /// Same construction as CreateDynamicMethod, but with Public access and the platform's
        /// default (Winapi) calling convention. A new dynamic assembly is created on every call, so
        /// each processed value during an export adds one.
        /// </summary>
        private MethodInfo CreateProcessDllMethod(string dllName, string methodName, Type[] paramTypes, Type retType) {
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName();
            assemblyName.Name = "ProcessDllAssembly";
            System.Reflection.Emit.AssemblyBuilder assemblyBuilder =
              System.AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName,
                System.Reflection.Emit.AssemblyBuilderAccess.Run);
            System.Reflection.Emit.ModuleBuilder moduleBuilder =
              assemblyBuilder.DefineDynamicModule("ProcessDllModule");
            System.Reflection.Emit.MethodBuilder methodBuilder = moduleBuilder.DefinePInvokeMethod(methodName, dllName,
              MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.PinvokeImpl,
              CallingConventions.Standard, retType, paramTypes,
              System.Runtime.InteropServices.CallingConvention.Winapi,
              System.Runtime.InteropServices.CharSet.Ansi);
            methodBuilder.SetImplementationFlags(MethodImplAttributes.PreserveSig |
              methodBuilder.GetMethodImplementationFlags());
            moduleBuilder.CreateGlobalFunctions();
            return moduleBuilder.GetMethod(methodName);
        }

        /// <summary>
        /// Maximum, minimum and step come from the first child row of each kind, then the default
        /// is applied as Value. For example, default "99" with a maximum of 50 makes the Value
        /// assignment throw, and the catch sets the range to 0–10 with step 1.
        /// </summary>
        private NumericUpDown CreateNumericUpDwn(DataRow drParam, DataRow drUpDwn) {
            String strParamType = (String)drParam["datatype"];
            FENLARIANumericUpDwn numUpDwn = new FENLARIANumericUpDwn(strParamType);

            try {
                numUpDwn.Maximum = System.Convert.ToInt32(drUpDwn.GetChildRows("Control_Maximum")[0]["value"]);
                numUpDwn.Minimum = System.Convert.ToInt32(drUpDwn.GetChildRows("Control_Minimum")[0]["value"]);
                numUpDwn.Increment = System.Convert.ToInt32(drUpDwn.GetChildRows("Control_Step")[0]["value"]);
                // Value is assigned after the limits, so it is checked against the new range.
                numUpDwn.Value = System.Convert.ToInt32((string)drParam["Default"]);
            }
            catch {
                numUpDwn.Maximum = 10;
                numUpDwn.Minimum = 0;
                numUpDwn.Increment = 1;
            }

            return numUpDwn;
        }

        /// <summary>
        /// The bounds are parsed in the box's own number base, which comes from the data type
        /// assigned just above. A missing row or a bad digit falls back to the full Int32 range.
        /// </summary>
        private FENLARIANumericBox CreateNumericBox(DataRow drParam, DataRow drUpDwn) {
            String strParamType = (String)drParam["datatype"];
            String strDefault = (String)drParam["default"];
            FENLARIANumericBox numBox = new FENLARIANumericBox(strParamType);
            numBox.BaseType = strParamType;
            try {
                numBox.MaxValue = System.Convert.ToInt32((string)drUpDwn.GetChildRows("Control_Maximum")[0]["value"], numBox.Base);
                numBox.MinValue = System.Convert.ToInt32((string)drUpDwn.GetChildRows("Control_Minimum")[0]["value"], numBox.Base);
            }
            catch {
                numBox.MaxValue = int.MaxValue;
                numBox.MinValue = int.MinValue;
            }

            return numBox;
        }

        /// <summary>
        /// The parent list's position is the category id, which matches GetCategoryLineage's use of
        /// row index as id.
        /// </summary>
        private void CategoryChanged(object sender, EventArgs e) {
            CategoryChanged(((CurrencyManager)sender).Position);
        }

        /// <summary>
        /// Shows one category and brings each visible row's Status and Value into line with its
        /// editor. RowUpdated is raised once for every row that has a control.
        /// </summary>
        private void CategoryChanged(int nCat) {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            DataView dataView = (DataView)this.DataSource;
            // The id is quoted, and DataView converts it for the integer column. For example,
            // position 2 gives "Category = '2'".
            dataView.RowFilter = String.Format("Category = '{0}'", nCat);
            this.SuspendLayout();   // Suspends layout until after changes are made

            // Update all rows of the category
            foreach (DataRowView drv in dataView) {
                // Rows with a DBNull control have no editor to refresh from.
                if (drv.Row["Control"] != DBNull.Value)
                    UpdateRow((Control)drv.Row["Control"], drv.Row);
            }

            // A different row count can show or hide the vertical scroll bar, which changes the
            // width left for the Value column.
            UpdateColumnWidths();

            this.ResumeLayout();    // Allows layout again
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        // Menu event handler.
        protected void OnPopupReset(object sender, System.EventArgs e) {
            // m_RowIndex was saved by the right click that attached this menu. It indexes the
            // currently filtered view, so the filter must not have changed since then.
            DataView dataView = (DataView)this.DataSource;
            DataRowView drv = dataView[this.m_RowIndex];

            // Don't all this to be reset for Unsupported status. Leave it as is.
            if ((string)drv["Status"] != "Unsupported" && drv["Status"].ToString() == Status.Changed.ToString()) {
                // Only Changed rows reach ResetRow. Default rows need nothing, and Unsupported
                // rows are kept as they are.
                ResetRow((Control)drv.Row["Control"], drv.Row);
            }

            // Detaching the menu means the next right click has to arm it again through
            // OnMouseDown.
            this.ContextMenu = null;    // Menu only popup-once, so disable the menu
        }

        /// <summary>
        /// Left clicks on cells reach the base grid only for rows that are not Unsupported. Resize
        /// drags are allowed only on the Param header divider. A right click attaches the reset
        /// menu when it lands on a Changed row outside the Value column.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            HitTestInfo hti = this.HitTest(e.X, e.Y);

            if (e.Button == MouseButtons.Left) {
                if (hti.Type == HitTestType.Cell) {
                    DataView dataView = (DataView)this.DataSource;
                    // The clicked row decides, not the current one, which base.OnMouseDown has not
                    // moved yet.
                    DataRowView drv = dataView[hti.Row];
                    if ((string)drv["Status"] != "Unsupported") {
                        // DataGrid operates normally
                        base.OnMouseDown(e);
                    }
                    else {
                        // Param is Unsupported (meaning the description is not in the config file). 
                        // Controls are not editable.
                        Control ctrl = drv["Control"] as Control;
                        if (ctrl != null)
                            ctrl.Visible = false;
                    }
                }
                else if (hti.Type == HitTestType.ColumnResize) {
                    // Only column 1's header divider may be dragged, so the Status and Value
                    // widths stay under code control.
                    if (hti.Column == 1 && hti.Row == -1) {
                        base.OnMouseDown(e);
                    }
                }
                else {
                    base.OnMouseDown(e);
                }
            }

            if (e.Button == MouseButtons.Right) {
                if (hti.Type == HitTestType.Cell) {
                    // Column 2 is the Value column, where the editor takes right clicks and the
                    // reset menu is not offered.
                    if (hti.Column != 2) {
                        DataView dataView = (DataView)this.DataSource;
                        DataRowView drv = dataView[hti.Row];
                        if (drv["Status"].ToString() == Status.Changed.ToString()) {
                            this.ContextMenu = contextMenu1;
                            // The row is remembered only when the menu is attached, for
                            // OnPopupReset to read.
                            this.m_RowIndex = hti.Row;
                        }
                    }
                    else {
                        this.ContextMenu = null;
                    }
                }
                // Right clicks always reach the base grid, whether or not the menu was attached.
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// After a left click in a cell on an editable row, opens the Control column's editor on
        /// the current row. Left releases on Unsupported rows and all non-left releases never reach
        /// the base grid.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            HitTestInfo hti = this.HitTest(e.X, e.Y);

            if (e.Button == MouseButtons.Left) {
                if (hti.Type == HitTestType.Cell) {
                    // Don't call MouseOver event because controls will pop up as we
                    // drag across the grid cells. Only want controls popping up at 
                    // MouseClick. Unsupported rows will be taken care of.
                    DataView dataView = (DataView)this.DataSource;
                    // CurrentRowIndex has already been moved to the clicked row by
                    // base.OnMouseDown.
                    DataRowView drv = dataView[this.CurrentRowIndex];
                    if ((string)drv["Status"] != "Unsupported") {
                        // A click outside the Value column still opens that row's editor, so
                        // clicking a parameter name starts editing its value.
                        if (this.CurrentCell.ColumnNumber != 2) {
                            this.BeginEdit(this.TableStyles[0].GridColumnStyles["Control"], this.CurrentRowIndex);
                        }
                        base.OnMouseUp(e);
                        return;
                    }
                }
                else {
                    base.OnMouseUp(e);
                }
            }
        }

        /// <summary>
        /// Hides move events over every column divider except the Param header's, so the resize
        /// cursor and drag appear only there.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            HitTestInfo hti = this.HitTest(e.X, e.Y);

            if (hti.Type == HitTestType.ColumnResize) {
                if (hti.Column == 1 && hti.Row == -1) {
                    base.OnMouseMove(e);
                }
            }
            else {
                base.OnMouseMove(e);
            }
        }

        protected override void OnSizeChanged(EventArgs e) {
            // UpdateColumnWidths reads TableStyles[0], so nothing is done until a style exists.
            if (this.TableStyles.Count > 0) {
                UpdateColumnWidths();
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Record format for each changed parameter: lineage, value, default and description as
        /// length-prefixed strings, then the control's own data. SetConfigFileChanges reads five
        /// strings, so the control's ToFile must start with its type name. A DBNull description
        /// is written as an empty string.
        /// </summary>
        public void WriteChangesToFile(System.IO.BinaryWriter binWriter) {
            string lineage;
            ISCMControl sysControl;
            DataRow row;
            // Records are written in change-set order. Each value and default is read from the
            // live row, not from the stored snapshot.
            foreach (DictionaryEntry change in this.m_changedRows) {
                lineage = (string)change.Key;
                row = (DataRow)this.m_paramLineage2Row[lineage];
                binWriter.Write(lineage);
                binWriter.Write((string)row["Value"]);
                binWriter.Write((string)row["Default"]);
                binWriter.Write(row["Description"].ToString());

                // Each row in the change set got there through its editor, so it has a control
                // that writes its own trailing data.
                sysControl = (ISCMControl)row["Control"];
                sysControl.ToFile(binWriter);
            }
        }

        /// <summary>
        /// Replaces both change sets with the contents of a stream of records. A known lineage
        /// updates the loaded row and its editor. An unknown one adds an Unsupported row built from
        /// the record. Reading stops at end of stream.
        /// </summary>
        public void SetConfigFileChanges(System.IO.BinaryReader binReader) {
            string lineage, value, def, descript, type;
            bool read = true;
            this.m_changedRows.Clear();
            this.m_unsupportedRows.Clear();

            while (read) {
                // Five strings per record. The fifth is the type name the control wrote first in
                // its own data, and it picks the control class for unsupported rows.
                try {
                    lineage = binReader.ReadString();
                    value = binReader.ReadString();
                    def = binReader.ReadString();
                    descript = binReader.ReadString();
                    type = binReader.ReadString();

                    // The ListDictionary indexer returns null for a missing key, which selects the
                    // unsupported branch.
                    DataRow row = (DataRow)this.m_paramLineage2Row[lineage];
                    if (row != null) {
                        // This param is not Unsupported. Shouldn't have to worry about reading extrenuous
                        // bits from binReader
                        this.m_changedRows.Add(lineage, row.ItemArray);
                        Control ctrl = (Control)row["Control"];
                        ISCMControl sysControl = (ISCMControl)ctrl;
                        // The control must read exactly what its ToFile wrote, or the next record
                        // starts at the wrong position.
                        sysControl.FromFile(binReader);

                        row["Status"] = Status.Changed;
                        row["Value"] = value;
                        // The change set carries the row as loaded, not as it was before.
                        this.m_changedRows[lineage] = row.ItemArray;
                    }
                    else {
                        // This param is Unsupported. Update entire DataRow.
                        row = this.m_dataTable.NewRow();
                        // call private method to create new control for this param
                        row["Control"] = GetSavedControl(type, binReader);
                        // The row has no Category or Param_Id, so no category filter shows it and
                        // no export finds it by id.
                        row["Status"] = Status.Unsupported;
                        row["Value"] = value;
                        row["Default"] = def;
                        row["Description"] = descript;
                        this.m_dataTable.Rows.Add(row);
                        // Accepts the changes of the whole table, not only of the new row.
                        this.m_dataTable.AcceptChanges();
                        // Registering the lineage lets UpdateChangedParams and later lookups find
                        // this row.
                        this.m_paramLineage2Row.Add(lineage, row);
                        this.m_unsupportedRows.Add(lineage, row.ItemArray);
                    }
                }
                catch (IndexOutOfRangeException) {
                }
                catch (EndOfStreamException) {
                    // signal end of stream
                    read = false;
                }
            }
        }

        /// <summary>
        /// Type names must match what each control writes. The combo check box is spelled
        /// "FENLARIACheckComboBox" here. An unknown name returns null without reading the control's
        /// data, which leaves the stream out of step for the next record.
        /// </summary>
        private Control GetSavedControl(string ctrlType, System.IO.BinaryReader binReader) {
            // get type of class from string and create typed objects to hold the saved contents
            Control ctrl = null;
            // Controls for unsupported rows are created with an empty data type, and all of their
            // state comes from the stream.
            switch (ctrlType) {
                case "FENLARIAComboBox":
                    ctrl = new FENLARIAComboBox("");
                    break;

                case "FENLARIACheckComboBox":
                    ctrl = new FENLARIAComboCheckBox("");
                    break;

                case "FENLARIAComboListBox":
                    ctrl = new FENLARIAComboListBox("");
                    break;

                case "SCMIPAddressBox":
                    ctrl = new SCMIPAddressBox();
                    break;

                case "FENLARIANumericBox":
                    ctrl = new FENLARIANumericBox("");
                    break;

                case "FENLARIATextBox":
                    ctrl = new FENLARIATextBox("");
                    break;

                case "FENLARIANumericUpDwn":
                    ctrl = new FENLARIANumericUpDwn("");
                    break;
            }

            // populate typed objects with saved values and return
            if (ctrl != null) {
                // Reads the control's own data that followed the five header strings.
                ISCMControl sysControl = (ISCMControl)ctrl;
                sysControl.FromFile(binReader);
            }
            return ctrl;
        }

        /// <summary>
        /// A .reg string value with its backslashes and quotes escaped, for both .reg exports.
        /// </summary>
        private static string EscapeRegString(string value) {
            // Backslashes are doubled before quotes are escaped, so the escapes added for quotes
            // are not doubled again. For example, a"b becomes a\"b and C:\x becomes C:\\x.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Writes every exported parameter. For each registry key, it writes the key line, one
        /// value line per plain parameter, and then one hex blob per structure that any of its
        /// members belongs to. The stream is closed in finally, even when a conversion throws.
        /// </summary>
        public void CreateRegFile(string fileName) {
            System.IO.StreamWriter stream = new System.IO.StreamWriter(fileName);
            try {

            DataView dataView = new DataView(this.m_dataTable);
            DataView memberView = new DataView(this.m_memberTable);

            String line = "";
            String keyVal = "";
            String tmpKeyVal;
            String strParam;
            String strStruct;
            String strMember;
            ListDictionary dictTempStruct = new ListDictionary();
            ListDictionary dictProcessed = new ListDictionary();
            int i, j, k, n;

            dictProcessed.Clear();
            // Output format will be in the following form:        

            // [reg path]

            // "value name"="value"
            // "value name"=dword:"8 byte hex number"

            // Example:
            // [HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run]
            // "Shell"="c:\\test\\shell.exe"
            // "HideSystemOnStartUp"=dword:00000000
            bool bChecksumKey = false;
            foreach (DictionaryEntry regInfo in this.m_regKeyInfo) {
                // A key starting with "?" is a checksum key. Its path line is not written, and its
                // values are only collected. Keys are written as stored, so they already carry the
                // .reg bracket form, which the XML exporters strip.
                bChecksumKey = regInfo.Key.ToString().Substring(0, 1).Equals("?");

                //  Write the reg-key path first
                if (!bChecksumKey) {
                    stream.WriteLine(regInfo.Key);
                }

                ArrayList regRows = (ArrayList)regInfo.Value;
                // Structures and checksum values are collected per key.
                dictTempStruct.Clear();
                dictProcessed.Clear();

                // Write the reg key parameters and their value.
                foreach (RegInfo rowIndex in regRows) {
                    line = "";
                    // Finds the row again by Param_Id and needs exactly one match.
                    dataView.RowFilter = String.Format("Param_Id = '{0}'", rowIndex.Row);
                    if (dataView.Count == 1) {
                        DataRowView drv = dataView[0];

                        strParam = (string)drv.Row["Value"];
                        strStruct = drv.Row["Structure"].ToString();
                        strMember = drv.Row["Member"].ToString();
                        // When the native call fails, it leaves szNewParam as "", and an empty
                        // value is exported.
                        if (!drv.Row.IsNull("Process_Id")) {
                            string szNewParam = "";
                            CallProcessDll((int)drv.Row["Process_Id"], strParam, ref szNewParam);
                            strParam = szNewParam;
                        }

                        // A parameter outside any structure under a normal key becomes its own
                        // .reg line.
                        if (drv.Row.IsNull("Structure") && !bChecksumKey) {
                            // Handle Non-Structure params first
                            switch ((String)drv.Row["DataType"]) {
                                case "integer":
                                case "index":
                                    // The value is parsed as a double and rounded to an Int32. For
                                    // example, "300" gives dword:0000012c, and a negative value
                                    // prints its two's-complement form, so -1 gives ffffffff.
                                    line = String.Format("\"{0}\"=dword:{1:x8}", rowIndex.Value, System.Convert.ToInt32(System.Convert.ToDouble(strParam)));
                                    break;

                                case "hex":
                                case "hexmask":
                                    // Parsed as base-16 text. For example, "FF" gives
                                    // dword:000000ff.
                                    line = String.Format("\"{0}\"=dword:{1:x8}", rowIndex.Value, System.Convert.ToInt32(strParam, 16));
                                    break;

                                case "string":
                                    line = String.Format("\"{0}\"=\"{1}\"", rowIndex.Value, EscapeRegString(strParam));
                                    break;

                                // Writes the low byte of each character as two hex digits and a
                                // comma, then the terminator. For example, "AB" gives
                                // hex(7):41,42,00,00.
                                case "hexstring":
                                    string strHex = "";
                                    for (k = 0; k < strParam.Length; k++) {
                                        char[] ch = strParam.ToCharArray(k, 1);
                                        strHex += String.Format("{0:x2},", (byte)ch[0]);
                                    }
                                    // The added 00,00 is important to signal the end of the string.
                                    strHex += "00,00";
                                    line = String.Format("\"{0}\"=hex(7):{1}", rowIndex.Value, strHex);
                                    break;

                                default:
                                    line = String.Format("\"{0}\"=\"{1}\"", rowIndex.Value, EscapeRegString(strParam));
                                    break;
                            }
                        }
                        else if (bChecksumKey) {
                            // Under a checksum key, the first value seen for each value name is
                            // kept.
                            if (!dictProcessed.Contains(rowIndex.Value)) {
                                dictProcessed.Add(rowIndex.Value, strParam);
                            }
                        }
                        else {
                            // Always update m_dictTempStruct[structname]
                            if (!dictTempStruct.Contains(strStruct)) {
                                dictTempStruct.Add(strStruct, rowIndex.Value);
                            }
                            // Member names must be unique across all structures. With more than
                            // one match, the stored member value is left as it was.
                            memberView.RowFilter = String.Format("Member='{0}'", strMember);
                            if (memberView.Count == 1) {
                                DataRowView drow = memberView[0];
                                drow.BeginEdit();
                                drow.Row["Value"] = strParam;
                                drow.EndEdit();
                            }
                        }
                    }
                    // Structure members and checksum values leave the line empty, so nothing is
                    // written for them here.
                    if (line.Length > 0) {
                        stream.WriteLine(line);
                    }
                }

                // To add code to check structure table fieldname and params if they are
                // defined in config files. If not then add the default structure to the reg file.
                IDictionaryEnumerator structEnum = dictTempStruct.GetEnumerator();
                // Within one key only one of the two dictionaries gets entries, so this scan finds
                // no match, and i stays 0 for every collected structure.
                IDictionaryEnumerator fieldEnum = dictProcessed.GetEnumerator();

                while (structEnum.MoveNext()) {
                    fieldEnum.Reset();
                    i = 0;
                    DataRow[] arrRows;
                    while (fieldEnum.MoveNext()) {
                        // If the KeyName is defined in the struct table.                   
                        if (structEnum.Value.ToString() == fieldEnum.Key.ToString()) {
                            i = -1;
                            // If the value of the KeyName is not the same as the structure.
                            // Write out the structure and its value to the reg file.
                            if (structEnum.Key.ToString() == fieldEnum.Value.ToString()) {
                                i = 0;
                                break;
                            }
                        }
                    }

                    if (i == 0) {
                        // The blob starts with the value name and a continuation backslash. The
                        // byte lines follow below.
                        stream.WriteLine("\"{0}\"=hex:\\", structEnum.Value);
                        arrRows = this.m_structTable.Select(String.Format("Structure = '{0}'", structEnum.Key));
                        // Length in bytes doubled gives hex digits. For example, "8" gives 16
                        // digits.
                        int structLength = System.Convert.ToInt16(arrRows[0]["Length"].ToString()) * 2;

                        foreach (DataRow memRow in this.m_memberTable.Select(String.Format("Structure_Id = '{0}'", arrRows[0]["Structure_Id"]))) {
                            // For string members, this is the length in characters used for
                            // padding.
                            n = System.Convert.ToInt16(memRow["Length"]);
                            switch ((string)memRow["Type"]) {
                                case "integer":
                                case "index":
                                case "DWORD":
                                case "BOOL":
                                    tmpKeyVal = String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString()));
                                    // Reverses the four bytes into little-endian order. For
                                    // example, 258 gives "00000102", which becomes "02010000".
                                    tmpKeyVal = tmpKeyVal.Substring(6, 2) + tmpKeyVal.Substring(4, 2) + tmpKeyVal.Substring(2, 2) + tmpKeyVal.Substring(0, 2);
                                    keyVal += tmpKeyVal;
                                    break;

                                case "hex":
                                case "hexmask":
                                    // Hex members keep the formatted order. For example, "1A"
                                    // gives "0000001a".
                                    keyVal += String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString(), 16));
                                    break;

                                case "string":
                                case "TCHAR":

                                    tmpKeyVal = "";
                                    for (j = 0; j < memRow["Value"].ToString().Length; j++) {
                                        char[] ch = memRow["Value"].ToString().ToCharArray(j, 1);
                                        // Two bytes per character, the low byte followed by 00.
                                        // For example, "Hi" with length 4 gives "48006900"
                                        // followed by two "0000" pads.
                                        tmpKeyVal += String.Format("{0:x2}00", (byte)ch[0]);
                                    }

                                    keyVal += tmpKeyVal;
                                    tmpKeyVal = "";
                                    for (j = memRow["Value"].ToString().Length; j < n; j++) {
                                        tmpKeyVal += "0000";
                                    }
                                    keyVal += tmpKeyVal;
                                    break;

                                case "hexstring":
                                    // Appended as stored, so the value has to be hex digit pairs
                                    // already.
                                    keyVal += String.Format("{0}", memRow["Value"]);
                                    break;

                                default:
                                    keyVal += String.Format("{0}", memRow["Value"]);
                                    break;
                            }
                        }
                        // Pads with "0" up to the declared size. A longer value is not cut.
                        if (keyVal.Length < structLength) {
                            for (i = keyVal.Length; i < structLength; i++) {
                                keyVal += "0";
                            }
                        }
                        tmpKeyVal = "";
                        // Splits the digits into lines of 25 bytes (50 digits), each indented by
                        // six spaces, with bytes separated by commas. Every line but the last ends
                        // with ",\" and CRLF. For example, 30 bytes give one line of 25 and one of
                        // 5.
                        for (i = 0; i < keyVal.Length; i += 50) {
                            tmpKeyVal += "      ";
                            for (j = i; j < i + 50; j += 2) {
                                if (j >= keyVal.Length)
                                    break;
                                tmpKeyVal = tmpKeyVal + keyVal.Substring(j, 2) + ",";
                            }
                            if (j < keyVal.Length) {
                                tmpKeyVal += "\\\r\n";
                            }
                            else {
                                // Removes the comma after the final byte.
                                tmpKeyVal = tmpKeyVal.Substring(0, tmpKeyVal.Length - 1);
                            }
                        }
                        stream.WriteLine(tmpKeyVal);
                        // keyVal is reused for the next structure, so it must start empty again.
                        keyVal = "";
                    }
                }
                // A blank line follows every key, checksum keys included.
                stream.WriteLine();
            }
            }
            finally {
                stream.Close();
            }
        }

        /// <summary>
        /// Like CreateRegFile, but writes only parameters whose Status is Changed, plus structures
        /// that contain a change. A key's path line is written only when its first change is found,
        /// so keys without changes leave no trace.
        /// </summary>
        public void CreateDeltaRegFile(string fileName) {
            System.IO.StreamWriter stream = new System.IO.StreamWriter(fileName);
            try {

            DataView dataView = new DataView(this.m_dataTable);
            DataView memberView = new DataView(this.m_memberTable);

            String line = "";
            String keyVal = "";
            String tmpKeyVal;
            String strParam;
            String strStruct;
            String strMember;
            ListDictionary dictTempStruct = new ListDictionary();
            ListDictionary dictProcessed = new ListDictionary();
            ListDictionary dictTempStructFilter = new ListDictionary();
            int i, j, k, n;

            String regKeyPath = "";
            Boolean isChecksumKey = false;
            bool bHasKeyPrinted = false;
            bool bHasChanges = false;

            dictTempStruct.Clear();
            dictProcessed.Clear();

            // Output format will be in the following form:        

            // [reg path]

            // "value name"="value"
            // "value name"=dword:"8 byte hex number"

            // Example:
            // [HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run]
            // "Shell"="c:\\test\\shell.exe"
            // "HideSystemOnStartUp"=dword:00000000

            foreach (DictionaryEntry regInfo in this.m_regKeyInfo) {
                // If "?" exists, then enable support for dynamic reg key name - i.e. "Checksum".
                isChecksumKey = regInfo.Key.ToString().Substring(0, 1).Equals("?");
                if (isChecksumKey) {
                    // Checksum keys drop the leading "?" but are never written here, because they
                    // only feed the filter.
                    regKeyPath = regInfo.Key.ToString().Substring(1, regInfo.Key.ToString().Length - 1);
                }
                else {
                    regKeyPath = regInfo.Key.ToString();
                }

                // Reset for each key, so every key prints its path at most once.
                bHasKeyPrinted = false;
                bool bDeltaHasChanges = false;

                ArrayList regRows = (ArrayList)regInfo.Value;
                dictTempStruct.Clear();
                dictProcessed.Clear();

                // Write the reg key parameters and their value.
                foreach (RegInfo rowIndex in regRows) {
                    line = "";
                    dataView.RowFilter = String.Format("Param_Id = '{0}'", rowIndex.Row);
                    if (dataView.Count == 1) {
                        DataRowView drv = dataView[0];

                        strParam = (string)drv.Row["Value"];
                        strStruct = drv.Row["Structure"].ToString();
                        strMember = drv.Row["Member"].ToString();
                        // This flag starts from the row's Status, and the structure rules below
                        // can change it.
                        if (drv.Row["Status"].ToString() == Status.Changed.ToString()) {
                            bDeltaHasChanges = true;
                        }
                        else
                            bDeltaHasChanges = false;

                        // dictTempStructFilter is never cleared, so values gathered under an
                        // earlier checksum key in m_regKeyInfo order stay visible to later keys.
                        // Checksum rows go no further than this block.
                        if (isChecksumKey) {
                            // For ChecksumKey only, we need to build a list of key/value pairs from current config file.
                            // Then IestopGen will use this list to validate existence. 
                            if (!dictTempStructFilter.Contains(strParam)) {
                                dictTempStructFilter.Add(strParam, rowIndex.Value);
                            }

                            if (!bDeltaHasChanges || dictTempStruct.Contains(strParam)) {
                                continue;
                            }
                            dictTempStruct.Add(strParam, rowIndex.Value);
                            continue;
                        }

                        // A changed structure member counts only when its value name equals its
                        // structure name, or its structure name appears as a value under an
                        // earlier checksum key. An unchanged member of a structure already
                        // collected counts as changed, so the key is printed and the native
                        // conversion runs for it.
                        if (!drv.Row.IsNull("Structure")) {
                            if (bDeltaHasChanges) {
                                if (rowIndex.Value.ToString().Equals(strStruct)) {
                                    // So that the structure name is included
                                    if (!dictTempStruct.Contains(strStruct)) {
                                        dictTempStruct.Add(strStruct, rowIndex.Value);
                                    }
                                }
                                else if (dictTempStructFilter.Contains(strStruct)) {
                                    // So the struct name of a parameter is written since it has been changed.
                                    if (!dictTempStruct.Contains(strStruct)) {
                                        dictTempStruct.Add(strStruct, rowIndex.Value);
                                    }
                                }
                                else {
                                    bDeltaHasChanges = false;
                                }

                            }
                            else if (dictTempStruct.Contains(strStruct)) {
                                bDeltaHasChanges = true;
                            }
                        }

                        // to set only changed params to be written to the delta file
                        // whether the param is under a structure or not
                        if (bDeltaHasChanges && !bHasChanges) {
                            bHasChanges = true;
                        }

                        // The key's path goes out just before its first changed entry.
                        if (bDeltaHasChanges && !bHasKeyPrinted) {
                            // Write the reg-key path first
                            stream.WriteLine(regKeyPath);
                            bHasKeyPrinted = true;
                        }

                        // Unchanged rows skip the native conversion, so their members are packed
                        // from the raw Value.
                        if (bDeltaHasChanges && !drv.Row.IsNull("Process_Id")) {
                            string szNewParam = "";
                            CallProcessDll((int)drv.Row["Process_Id"], strParam, ref szNewParam);
                            strParam = szNewParam;
                        }

                        // Every structure member, changed or not, updates m_memberTable, so a
                        // written blob holds all current values.
                        if (!drv.Row.IsNull("Structure")) {
                            memberView.RowFilter = String.Format("Member='{0}'", strMember);
                            if (memberView.Count == 1) {
                                DataRowView drow = memberView[0];
                                drow.BeginEdit();
                                drow.Row["Value"] = strParam;
                                drow.EndEdit();
                            }
                        }


                        // Only changed plain parameters produce a line. The formats match
                        // CreateRegFile.
                        if (bDeltaHasChanges && drv.Row.IsNull("Structure") && !isChecksumKey) {
                            if (bHasChanges) {
                                if (bHasKeyPrinted) {
                                    // Handle Non-Structure params first
                                    switch ((String)drv.Row["DataType"]) {
                                        case "integer":
                                        case "index":
                                            line = String.Format("\"{0}\"=dword:{1:x8}", rowIndex.Value, System.Convert.ToInt32(System.Convert.ToDouble(strParam)));
                                            break;

                                        case "hex":
                                        case "hexmask":
                                            line = String.Format("\"{0}\"=dword:{1:x8}", rowIndex.Value, System.Convert.ToInt32(strParam, 16));
                                            break;

                                        case "string":
                                            line = String.Format("\"{0}\"=\"{1}\"", rowIndex.Value, EscapeRegString(strParam));
                                            break;

                                        case "hexstring":
                                            string strHex = "";
                                            for (k = 0; k < strParam.Length; k++) {
                                                char[] ch = strParam.ToCharArray(k, 1);
                                                strHex += String.Format("{0:x2},", (byte)ch[0]);
                                            }
                                            // The added 00,00 is important to signal the end of the string.
                                            strHex += "00,00";
                                            line = String.Format("\"{0}\"=hex(7):{1}", rowIndex.Value, strHex);
                                            break;

                                        default:
                                            line = String.Format("\"{0}\"=\"{1}\"", rowIndex.Value, EscapeRegString(strParam));
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    if (line.Length > 0) {
                        stream.WriteLine(line);
                    }
                }

                // Structure blobs are written only for normal keys. dictProcessed stays empty in
                // this method, so every collected structure is written.
                if (!isChecksumKey) {
                    // To add code to check structure table field name and params if they are
                    // defined in config files. If not then add the default structure to the reg file.
                    IDictionaryEnumerator structEnum = dictTempStruct.GetEnumerator();
                    IDictionaryEnumerator fieldEnum = dictProcessed.GetEnumerator();

                    while (structEnum.MoveNext()) {
                        fieldEnum.Reset();
                        i = 0;
                        DataRow[] arrRows;
                        while (fieldEnum.MoveNext()) {
                            // If the KeyName is defined in the structure table.                   
                            if (structEnum.Value.ToString() == fieldEnum.Key.ToString()) {
                                i = -1;
                                // If the value of the KeyName is not the same as the structure.
                                // Write out the structure and its value to the reg file.
                                if (structEnum.Key.ToString() == fieldEnum.Value.ToString()) {
                                    i = 0;
                                    break;
                                }
                            }
                        }

                        if (i == 0) {
                            stream.WriteLine("\"{0}\"=hex:\\", structEnum.Value);
                            arrRows = this.m_structTable.Select(String.Format("Structure = '{0}'", structEnum.Key));
                            int structLength = System.Convert.ToInt16(arrRows[0]["Length"].ToString()) * 2;

                            foreach (DataRow memRow in this.m_memberTable.Select(String.Format("Structure_Id = '{0}'", arrRows[0]["Structure_Id"]))) {
                                n = System.Convert.ToInt16(memRow["Length"]);
                                switch ((string)memRow["Type"]) {
                                    case "integer":
                                    case "index":
                                    case "DWORD":
                                    case "BOOL":
                                        tmpKeyVal = String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString()));
                                        tmpKeyVal = tmpKeyVal.Substring(6, 2) + tmpKeyVal.Substring(4, 2) + tmpKeyVal.Substring(2, 2) + tmpKeyVal.Substring(0, 2);
                                        keyVal += tmpKeyVal;
                                        break;

                                    case "hex":
                                    case "hexmask":
                                        keyVal += String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString(), 16));
                                        break;

                                    case "string":
                                    case "TCHAR":

                                        tmpKeyVal = "";
                                        for (j = 0; j < memRow["Value"].ToString().Length; j++) {
                                            char[] ch = memRow["Value"].ToString().ToCharArray(j, 1);
                                            tmpKeyVal += String.Format("{0:x2}00", (byte)ch[0]);
                                        }

                                        keyVal += tmpKeyVal;
                                        tmpKeyVal = "";
                                        for (j = memRow["Value"].ToString().Length; j < n; j++) {
                                            tmpKeyVal += "0000";
                                        }
                                        keyVal += tmpKeyVal;
                                        break;

                                    case "hexstring":
                                        keyVal += String.Format("{0}", memRow["Value"]);
                                        break;

                                    default:
                                        keyVal += String.Format("{0}", memRow["Value"]);
                                        break;
                                }
                            }
                            if (keyVal.Length < structLength) {
                                for (i = keyVal.Length; i < structLength; i++) {
                                    keyVal += "0";
                                }
                            }
                            tmpKeyVal = "";
                            for (i = 0; i < keyVal.Length; i += 50) {
                                tmpKeyVal += "      ";
                                for (j = i; j < i + 50; j += 2) {
                                    if (j >= keyVal.Length)
                                        break;
                                    tmpKeyVal = tmpKeyVal + keyVal.Substring(j, 2) + ",";
                                }
                                if (j < keyVal.Length) {
                                    tmpKeyVal += "\\\r\n";
                                }
                                else {
                                    tmpKeyVal = tmpKeyVal.Substring(0, tmpKeyVal.Length - 1);
                                }
                            }
                            stream.WriteLine(tmpKeyVal);
                            keyVal = "";
                        }
                    }
                    // The separating blank line follows only keys that printed something.
                    if (bHasKeyPrinted) {
                        stream.WriteLine();
                    }
                }
            }
            // Pushes buffered text to the file before the finally block closes it.
            stream.Flush();
            }
            finally {
                stream.Close();
            }
        }

        // Write validation registry into XML file
        public void CreateXmlFile(string fileName) {
            // Writes a provisioning document: a root element, a registry characteristic, then one
            // nested characteristic per normal key containing parm elements. With a null encoding
            // the writer uses UTF-8.
            XmlTextWriter stream = new XmlTextWriter(fileName, null);
            try {

            DataView dataView = new DataView(this.m_dataTable);
            DataView memberView = new DataView(this.m_memberTable);

            String keyVal = "";
            String strParam;
            String strStruct;
            String strMember;
            String tmpKeyVal;
            ListDictionary dictTempStruct = new ListDictionary();
            ListDictionary dictProcessed = new ListDictionary();
            int i, j, k, n;
            String strSlash = "\\";
            char[] delimiter = strSlash.ToCharArray();
            String[] items = null;
            String regKeyPath;
            Boolean isChecksumKey = false;

            stream.Formatting = Formatting.Indented;
            # region write xml file

            stream.WriteStartElement("wap-provisioningdoc");

            stream.WriteStartElement("characteristic");
            stream.WriteAttributeString("type", "registry");

            dictProcessed.Clear();

            // Output format will be in the following form:        
            // <characteristic type="HKLM\Software\Microsoft\Windows CE Services\RAS Phonebook">
            //	<characteristic type="MyISP">
            //	<parm name="PhoneNumber1" datatype="string" value="xxx-xxxx" />
            //  <parm name="Phonenumber1" datatype="binary" value="abc" encode="base64 or hex" />
            //    </characteristic>
            // </characteristic>

            foreach (DictionaryEntry regInfo in this.m_regKeyInfo) {
                // If "?" exists, then enable support for dynamic reg key name - i.e. "Checksum".
                isChecksumKey = regInfo.Key.ToString().Substring(0, 1).Equals("?");

                //  Write the reg-key path first
                if (!isChecksumKey) {
                    // Strips the brackets and splits the path at the first backslash. For example,
                    // "[HKEY_LOCAL_MACHINE\Software\X]" becomes "HKLM\Software\X".
                    regKeyPath = regInfo.Key.ToString().Substring(1, regInfo.Key.ToString().Length - 2);
                    items = regKeyPath.Split(delimiter, 2);
                    switch (items[0]) {
                        case "HKEY_CURRENT_USER":
                            regKeyPath = "HKCU\\";
                            break;

                        case "HKEY_LOCAL_MACHINE":
                            regKeyPath = "HKLM\\";
                            break;

                        case "HKEY_CLASSES_ROOT":
                            regKeyPath = "HKCR\\";
                            break;

                        case "HKEY_USERS":
                            regKeyPath = "HKU\\";
                            break;

                        case "HKEY_CURRENT_CONFIG":
                            regKeyPath = "HKCC\\";
                            break;

                        default:
                            // An unrecognised root name is kept unchanged.
                            regKeyPath = items[0] + "\\";
                            break;
                    }
                    regKeyPath += items[1];

                    stream.WriteStartElement("characteristic");
                    stream.WriteAttributeString("type", regKeyPath);
                }

                ArrayList regRows = (ArrayList)regInfo.Value;
                dictTempStruct.Clear();
                dictProcessed.Clear();

                // Write the reg key parameters and their value.
                foreach (RegInfo rowIndex in regRows) {
                    dataView.RowFilter = String.Format("Param_Id = '{0}'", rowIndex.Row);
                    if (dataView.Count == 1) {


                        DataRowView drv = dataView[0];

                        strParam = (string)drv.Row["Value"];
                        strStruct = drv.Row["Structure"].ToString();
                        strMember = drv.Row["Member"].ToString();
                        if (!drv.Row.IsNull("Process_Id")) {
                            string szNewParam = "";
                            CallProcessDll((int)drv.Row["Process_Id"], strParam, ref szNewParam);
                            strParam = szNewParam;
                        }

                        // One parm element per plain parameter. Its name is the registry value
                        // name, followed by value and datatype attributes.
                        if (drv.Row.IsNull("Structure") && !isChecksumKey) {
                            stream.WriteStartElement("parm");
                            stream.WriteAttributeString("name", rowIndex.Value);

                            // Handle Non-Structure params first
                            switch ((String)drv.Row["DataType"]) {
                                case "integer":
                                case "index":
                                    // The stored text is written unchanged, while the .reg export
                                    // parses it as a number.
                                    stream.WriteAttributeString("value", strParam);
                                    stream.WriteAttributeString("datatype", "integer");
                                    break;

                                case "hex":
                                case "hexmask":
                                    // Hex text becomes decimal text. For example, "FF" gives
                                    // "255".
                                    stream.WriteAttributeString("value", System.Convert.ToInt32(strParam, 16).ToString());
                                    stream.WriteAttributeString("datatype", "integer");
                                    break;

                                case "string":
                                    stream.WriteAttributeString("value", strParam);
                                    stream.WriteAttributeString("datatype", "string");
                                    break;

                                case "hexstring":
                                    // Unlike the .reg export, the value is read as hex digit
                                    // pairs. For example, "0a1b" gives two bytes, written in
                                    // base64 as "Chs=". The array is sized by characters, and n1
                                    // counts the bytes actually filled.
                                    byte[] binValue = new byte[strParam.Length];
                                    int n1 = 0;
                                    for (k = 0; k < strParam.Length; k += 2) {
                                        binValue[n1] = System.Convert.ToByte(strParam.Substring(k, 2), 16);
                                        n1 += 1;
                                    }
                                    stream.WriteStartAttribute("value", null);
                                    stream.WriteBase64(binValue, 0, n1);
                                    stream.WriteEndAttribute();
                                    stream.WriteAttributeString("datatype", "binary");
                                    break;

                                default:
                                    stream.WriteAttributeString("value", strParam);
                                    stream.WriteAttributeString("datatype", "string");
                                    break;
                            }
                            stream.WriteEndElement();
                        }
                        else if (isChecksumKey) {
                            // Checksum values are collected exactly as in CreateRegFile.
                            if (!dictProcessed.Contains(rowIndex.Value)) {
                                dictProcessed.Add(rowIndex.Value, strParam);
                            }
                        }
                        else {
                            // Always update m_dictTempStruct[structname]
                            if (!dictTempStruct.Contains(strStruct)) {
                                dictTempStruct.Add(strStruct, rowIndex.Value);
                            }
                            memberView.RowFilter = String.Format("Member='{0}'", strMember);
                            if (memberView.Count == 1) {
                                DataRowView drow = memberView[0];
                                drow.BeginEdit();
                                drow.Row["Value"] = strParam;
                                drow.EndEdit();
                            }
                        }
                    }
                }

                // To add code to check structure table field name and params if they are
                // defined in config files. If not then add the default structure to the reg file.
                IDictionaryEnumerator structEnum = dictTempStruct.GetEnumerator();
                // As in CreateRegFile, only one dictionary is filled per key, so every collected
                // structure is written.
                IDictionaryEnumerator fieldEnum = dictProcessed.GetEnumerator();

                while (structEnum.MoveNext()) {
                    fieldEnum.Reset();
                    i = 0;
                    DataRow[] arrRows;
                    while (fieldEnum.MoveNext()) {
                        // If the KeyName is defined in the struct table.                   
                        if (structEnum.Value.ToString() == fieldEnum.Key.ToString()) {
                            i = -1;
                            // If the value of the KeyName is not the same as the structure.
                            // Write out the structure and its value to the reg file.
                            if (structEnum.Key.ToString() == fieldEnum.Value.ToString()) {
                                i = 0;
                                break;
                            }
                        }
                    }

                    if (i == 0) {
                        arrRows = this.m_structTable.Select(String.Format("Structure = '{0}'", structEnum.Key));
                        int structLength = System.Convert.ToInt16(arrRows[0]["Length"].ToString()) * 2;

                        foreach (DataRow memRow in this.m_memberTable.Select(String.Format("Structure_Id = '{0}'", arrRows[0]["Structure_Id"]))) {
                            n = System.Convert.ToInt16(memRow["Length"]);
                            switch ((string)memRow["Type"]) {
                                case "integer":
                                case "index":
                                case "DWORD":
                                case "BOOL":
                                    tmpKeyVal = String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString()));
                                    tmpKeyVal = tmpKeyVal.Substring(6, 2) + tmpKeyVal.Substring(4, 2) + tmpKeyVal.Substring(2, 2) + tmpKeyVal.Substring(0, 2);
                                    keyVal += tmpKeyVal;
                                    break;

                                case "hex":
                                case "hexmask":
                                    keyVal += String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString(), 16));
                                    break;

                                case "string":
                                case "TCHAR":

                                    tmpKeyVal = "";
                                    for (j = 0; j < memRow["Value"].ToString().Length; j++) {
                                        char[] ch = memRow["Value"].ToString().ToCharArray(j, 1);
                                        tmpKeyVal += String.Format("{0:x2}00", (byte)ch[0]);
                                    }

                                    keyVal += tmpKeyVal;
                                    tmpKeyVal = "";
                                    for (j = memRow["Value"].ToString().Length; j < n; j++) {
                                        tmpKeyVal += "0000";
                                    }
                                    keyVal += tmpKeyVal;
                                    break;

                                case "hexstring":
                                    keyVal += String.Format("{0}", memRow["Value"]);
                                    break;

                                default:
                                    keyVal += String.Format("{0}", memRow["Value"]);
                                    break;
                            }
                        }
                        if (keyVal.Length < structLength) {
                            for (i = keyVal.Length; i < structLength; i++) {
                                keyVal += "0";
                            }
                        }

                        // Turns each pair of hex digits into a byte. For example, "02010000" gives
                        // four bytes, written in base64.
                        byte[] binRegKeyValue = new byte[keyVal.Length];
                        n = 0;
                        for (k = 0; k < keyVal.Length; k += 2) {
                            // Convert to byte from its string representation. 
                            // The string representation contains hex number. The trick is to supply the number base 16 argument.
                            binRegKeyValue[n] = System.Convert.ToByte(keyVal.Substring(k, 2), 16);
                            n += 1;
                        }

                        // Each packed structure becomes one binary parm, named after the value
                        // name recorded for it.
                        stream.WriteStartElement("parm");
                        stream.WriteAttributeString("name", structEnum.Value.ToString());
                        stream.WriteAttributeString("datatype", "binary");
                        stream.WriteStartAttribute("value", null);
                        stream.WriteBase64(binRegKeyValue, 0, n);
                        stream.WriteEndAttribute();
                        stream.WriteEndElement();
                        keyVal = "";
                    }
                }
                {
                    if (!isChecksumKey) {
                        // The per-key characteristic was opened only for normal keys, so only
                        // those are closed.
                        stream.WriteEndElement();
                    }
                }
            }
            // Closes the registry characteristic and then the root, in the reverse of their
            // opening order.
            stream.WriteEndElement(); // end wap characteristic
            stream.WriteEndElement(); // end wap-provisioningdoc 

            #endregion
            stream.Flush();
            }
            finally {
                stream.Close();
            }
        }

        /// <summary>
        /// Writes the XML export to _setup.xml next to the executable, then runs the external
        /// cabinet tool to pack it uncompressed into fileName. An existing _setup.xml is moved
        /// aside for the duration and put back afterwards.
        /// </summary>
        public void CreateCpfFile(string fileName) {

            #region output new xml file as CAB files
            string strSetupPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            Boolean bRenamed = false;
            string strSetupFile = strSetupPath + @"\_setup.xml";
            System.IO.FileInfo file = new System.IO.FileInfo(strSetupFile);

            if (file.Exists) {
                // The file-time suffix gives the set-aside copy a name distinct from the temporary
                // file.
                file.MoveTo(strSetupFile + "." + DateTime.Now.ToFileTime());
                bRenamed = true;
            }

            // If this throws, the method exits before the set-aside file is moved back.
            CreateXmlFile(strSetupFile);

            System.Diagnostics.Process madcap = new System.Diagnostics.Process();
            madcap.StartInfo.WorkingDirectory = strSetupPath;
            madcap.StartInfo.FileName = "makecab.exe";
            // Both paths are quoted so that paths containing spaces reach the tool intact.
            madcap.StartInfo.Arguments = "/d compress=off \"" + strSetupFile + "\" " + "\"" + fileName + "\"";
            try {
                madcap.Start();
                // Blocks the calling thread until the tool exits.
                madcap.WaitForExit();
            }
            catch (Exception ex) {
                // A start failure is shown to the user, not thrown, and cleanup continues.
                MessageBox.Show(ex.Message);
            }
            System.IO.FileInfo setupFile = new System.IO.FileInfo(strSetupFile);
            if (setupFile.Exists) {
                // The temporary XML is removed whether or not packing succeeded.
                setupFile.Delete();
            }
            if (bRenamed) {
                // Puts the earlier _setup.xml back under its own name.
                file.MoveTo(strSetupFile);
            }
            #endregion
            
        }

        /// <summary>
        /// Delta version of CreateXmlFile. The root, registry and per-key elements are opened only
        /// when the first change that belongs to them is found, so a configuration with no changes
        /// produces a file with no elements.
        /// </summary>
        public void CreateDeltaXmlFile(string fileName) {
            XmlTextWriter stream = new XmlTextWriter(fileName, null);
            try {

            DataView dataView = new DataView(this.m_dataTable);
            DataView memberView = new DataView(this.m_memberTable);

            String keyVal = "";
            String strParam;
            String strStruct;
            String strMember;
            String tmpKeyVal;
            ListDictionary dictTempStruct = new ListDictionary();
            ListDictionary dictProcessed = new ListDictionary();
            ListDictionary dictTempStructFilter = new ListDictionary();

            int i, j, k, n;
            String strSlash = "\\";
            char[] delimiter = strSlash.ToCharArray();
            String[] items = null;
            String regKeyPath = "";
            Boolean isChecksumKey = false;
            bool bHasKeyPrinted = false;
            bool bHasChanges = false;

            // for stream write 
            stream.Formatting = Formatting.Indented;

            dictTempStruct.Clear();
            dictProcessed.Clear();

            // Output format will be in the following form:        
            // <characteristic type="HKLM\Software\Microsoft\Windows CE Services\RAS Phonebook">
            //	<characteristic type="MyISP">
            //	<parm name="PhoneNumber1" datatype="string" value="xxx-xxxx" />
            //  <parm name="Phonenumber1" datatype="binary" value="abc" encode="base64 or hex" />
            //    </characteristic>
            // </characteristic>

            foreach (DictionaryEntry regInfo in this.m_regKeyInfo) {
                // If "?" exists, then enable support for dynamic reg key name - i.e. "Checksum".
                isChecksumKey = regInfo.Key.ToString().Substring(0, 1).Equals("?");

                if (isChecksumKey) {
                    // Strips "?[" and the closing "]". For example, "?[HKEY_X\Y]" gives
                    // "HKEY_X\Y".
                    regKeyPath = regInfo.Key.ToString().Substring(2, regInfo.Key.ToString().Length - 3);
                }
                else {
                    regKeyPath = regInfo.Key.ToString().Substring(1, regInfo.Key.ToString().Length - 2);
                }

                // Root names are shortened for both kinds of key, although only normal keys ever
                // open an element.
                items = regKeyPath.Split(delimiter, 2);
                switch (items[0]) {
                    case "HKEY_CURRENT_USER":
                        regKeyPath = "HKCU\\";
                        break;

                    case "HKEY_LOCAL_MACHINE":
                        regKeyPath = "HKLM\\";
                        break;

                    case "HKEY_CLASSES_ROOT":
                        regKeyPath = "HKCR\\";
                        break;

                    case "HKEY_USERS":
                        regKeyPath = "HKU\\";
                        break;

                    case "HKEY_CURRENT_CONFIG":
                        regKeyPath = "HKCC\\";
                        break;

                    default:
                        regKeyPath = items[0] + "\\";
                        break;
                }
                regKeyPath += items[1];

                bHasKeyPrinted = false;
                bool bDeltaHasChanges = false;

                ArrayList regRows = (ArrayList)regInfo.Value;
                dictTempStruct.Clear();
                dictProcessed.Clear();

                // Write the reg key parameters and their value.
                foreach (RegInfo rowIndex in regRows) {
                    dataView.RowFilter = String.Format("Param_Id = '{0}'", rowIndex.Row);
                    if (dataView.Count == 1) {

                        DataRowView drv = dataView[0];

                        strParam = (string)drv.Row["Value"];
                        strStruct = drv.Row["Structure"].ToString();
                        strMember = drv.Row["Member"].ToString();
                        if (drv.Row["Status"].ToString() == Status.Changed.ToString()) {
                            bDeltaHasChanges = true;
                        }
                        else
                            bDeltaHasChanges = false;

                        if (isChecksumKey) {
                            // For ChecksumKey only, we need to build a list of key/value pairs from current config file.
                            // Then IestopGen will use this list to validate existence. 
                            if (!dictTempStructFilter.Contains(strParam)) {
                                dictTempStructFilter.Add(strParam, rowIndex.Value);
                            }

                            if (!bDeltaHasChanges || dictTempStruct.Contains(strParam)) {
                                continue;
                            }
                            dictTempStruct.Add(strParam, rowIndex.Value);
                            continue;
                        }

                        if (!drv.Row.IsNull("Structure")) {
                            if (bDeltaHasChanges) {
                                if (rowIndex.Value.ToString().Equals(strStruct)) {
                                    // So that the structure name is included
                                    if (!dictTempStruct.Contains(strStruct)) {
                                        dictTempStruct.Add(strStruct, rowIndex.Value);
                                    }
                                }
                                else if (dictTempStructFilter.Contains(strStruct)) {
                                    // So the struct name of a parameter is written since it has been changed.
                                    if (!dictTempStruct.Contains(strStruct)) {
                                        dictTempStruct.Add(strStruct, rowIndex.Value);
                                    }
                                }
                                else {
                                    bDeltaHasChanges = false;
                                }

                            }
                            else if (dictTempStruct.Contains(strStruct)) {
                                bDeltaHasChanges = true;
                            }
                        }

                        // to set only changed params to be written to the delta file
                        // whether the param is under a structure or not
                        if (bDeltaHasChanges && !bHasChanges) {
                            // The document's outer elements are opened lazily, once for the whole
                            // file.
                            stream.WriteStartElement("wap-provisioningdoc");
                            stream.WriteStartElement("characteristic");
                            stream.WriteAttributeString("type", "registry");
                            bHasChanges = true;
                        }

                        if (bDeltaHasChanges && !bHasKeyPrinted) {
                            // Write the reg-key path first
                            stream.WriteStartElement("characteristic");
                            stream.WriteAttributeString("type", regKeyPath);
                            bHasKeyPrinted = true; 
                        }

                        // Native conversion runs only for rows counted as changed, as in
                        // CreateDeltaRegFile.
                        if (bDeltaHasChanges && !drv.Row.IsNull("Process_Id")) {
                            string szNewParam = "";
                            CallProcessDll((int)drv.Row["Process_Id"], strParam, ref szNewParam);
                            strParam = szNewParam;
                        }

                        if (!drv.Row.IsNull("Structure")) {
                            memberView.RowFilter = String.Format("Member='{0}'", strMember);
                            if (memberView.Count == 1) {
                                DataRowView drow = memberView[0];
                                drow.BeginEdit();
                                drow.Row["Value"] = strParam;
                                drow.EndEdit();
                            }
                        }


                        if (bDeltaHasChanges && drv.Row.IsNull("Structure") && !isChecksumKey) {
                            if (bHasChanges) {
                                if (bHasKeyPrinted) {
                                    // Changed plain parameters use the same attribute formats as
                                    // CreateXmlFile.
                                    stream.WriteStartElement("parm");
                                    stream.WriteAttributeString("name", rowIndex.Value);

                                    // Handle Non-Structure params first
                                    switch ((String)drv.Row["DataType"]) {
                                        case "integer":
                                        case "index":
                                            stream.WriteAttributeString("value", strParam);
                                            stream.WriteAttributeString("datatype", "integer");
                                            break;

                                        case "hex":
                                        case "hexmask":
                                            stream.WriteAttributeString("value", System.Convert.ToInt32(strParam, 16).ToString());
                                            stream.WriteAttributeString("datatype", "integer");
                                            break;

                                        case "string":
                                            stream.WriteAttributeString("value", strParam);
                                            stream.WriteAttributeString("datatype", "string");
                                            break;

                                        case "hexstring":
                                            byte[] binValue = new byte[strParam.Length];
                                            int n1 = 0;
                                            for (k = 0; k < strParam.Length; k += 2) {
                                                binValue[n1] = System.Convert.ToByte(strParam.Substring(k, 2), 16);
                                                n1 += 1;
                                            }
                                            stream.WriteStartAttribute("value", null);
                                            stream.WriteBase64(binValue, 0, n1);
                                            stream.WriteEndAttribute();
                                            stream.WriteAttributeString("datatype", "binary");
                                            break;

                                        default:
                                            stream.WriteAttributeString("value", strParam);
                                            stream.WriteAttributeString("datatype", "string");
                                            break;
                                    }
                                    stream.WriteEndElement();
                                }
                            }
                        }
                    }
                }

                if (!isChecksumKey) {
                    // To add code to check structure table field name and params if they are
                    // defined in config files. If not then add the default structure to the reg file.
                    IDictionaryEnumerator structEnum = dictTempStruct.GetEnumerator();
                    IDictionaryEnumerator fieldEnum = dictProcessed.GetEnumerator();

                    // dictProcessed stays empty here, so every structure collected for this key is
                    // written as a binary parm.
                    while (structEnum.MoveNext()) {
                        fieldEnum.Reset();
                        i = 0;
                        DataRow[] arrRows;
                        while (fieldEnum.MoveNext()) {
                            // If the KeyName is defined in the structure table.                   
                            if (structEnum.Value.ToString() == fieldEnum.Key.ToString()) {
                                i = -1;
                                // If the value of the KeyName is not the same as the structure.
                                // Write out the structure and its value to the reg file.
                                if (structEnum.Key.ToString() == fieldEnum.Value.ToString()) {
                                    i = 0;
                                    break;
                                }
                            }
                        }

                        if (i == 0) {
                            arrRows = this.m_structTable.Select(String.Format("Structure = '{0}'", structEnum.Key));
                            int structLength = System.Convert.ToInt16(arrRows[0]["Length"].ToString()) * 2;

                            foreach (DataRow memRow in this.m_memberTable.Select(String.Format("Structure_Id = '{0}'", arrRows[0]["Structure_Id"]))) {
                                n = System.Convert.ToInt16(memRow["Length"]);
                                switch ((string)memRow["Type"]) {
                                    case "integer":
                                    case "index":
                                    case "DWORD":
                                    case "BOOL":
                                        tmpKeyVal = String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString()));
                                        tmpKeyVal = tmpKeyVal.Substring(6, 2) + tmpKeyVal.Substring(4, 2) + tmpKeyVal.Substring(2, 2) + tmpKeyVal.Substring(0, 2);
                                        keyVal += tmpKeyVal;
                                        break;

                                    case "hex":
                                    case "hexmask":
                                        keyVal += String.Format("{0:x8}", System.Convert.ToInt32(memRow["Value"].ToString(), 16));
                                        break;

                                    case "string":
                                    case "TCHAR":

                                        tmpKeyVal = "";
                                        for (j = 0; j < memRow["Value"].ToString().Length; j++) {
                                            char[] ch = memRow["Value"].ToString().ToCharArray(j, 1);
                                            tmpKeyVal += String.Format("{0:x2}00", (byte)ch[0]);
                                        }

                                        keyVal += tmpKeyVal;
                                        tmpKeyVal = "";
                                        for (j = memRow["Value"].ToString().Length; j < n; j++) {
                                            tmpKeyVal += "0000";
                                        }
                                        keyVal += tmpKeyVal;
                                        break;

                                    case "hexstring":
                                        keyVal += String.Format("{0}", memRow["Value"]);
                                        break;

                                    default:
                                        keyVal += String.Format("{0}", memRow["Value"]);
                                        break;

                                }
                            }
                            if (keyVal.Length < structLength) {
                                for (i = keyVal.Length; i < structLength; i++) {
                                    keyVal += "0";
                                }
                            }

                            byte[] binRegKeyValue = new byte[keyVal.Length];
                            n = 0;
                            for (k = 0; k < keyVal.Length; k += 2) {
                                // Convert to byte from its string representation. 
                                // The string representation contains hex number. The trick is to supply the number base 16 argument.
                                binRegKeyValue[n] = System.Convert.ToByte(keyVal.Substring(k, 2), 16);
                                n += 1;
                            }


                            stream.WriteStartElement("parm");
                            stream.WriteAttributeString("name", structEnum.Value.ToString());
                            stream.WriteAttributeString("datatype", "binary");
                            stream.WriteStartAttribute("value", null);
                            stream.WriteBase64(binRegKeyValue, 0, n);
                            stream.WriteEndAttribute();
                            stream.WriteEndElement();
                            keyVal = "";
                        }
                    }
                    // Closes the key element only if one was opened for this key.
                    if (bHasKeyPrinted) {
                        stream.WriteEndElement();
                    }
                }
            }
            // The outer elements are closed only if a change opened them.
            if (bHasChanges) {
                stream.WriteEndElement(); // end wap characteristic
                stream.WriteEndElement(); // end wap-provisioningdoc 
            }
            stream.Flush();
            }
            finally {
                stream.Close();
            }
        }

        /// <summary>
        /// Same flow as CreateCpfFile, but packs the delta XML.
        /// </summary>
        public void CreateDeltaCpfFile(string fileName) {
            #region output new xml file as CAB files
            string strSetupPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            Boolean bRenamed = false;
            string strSetupFile = strSetupPath + @"\_setup.xml";
            System.IO.FileInfo file = new System.IO.FileInfo(strSetupFile);

            if (file.Exists) {
                file.MoveTo(strSetupFile + "." + DateTime.Now.ToFileTime());
                bRenamed = true;
            }

            CreateDeltaXmlFile(strSetupFile);

            System.Diagnostics.Process madcap = new System.Diagnostics.Process();
            madcap.StartInfo.WorkingDirectory = strSetupPath;
            madcap.StartInfo.FileName = "makecab.exe";
            madcap.StartInfo.Arguments = "/d compress=off \"" + strSetupFile + "\" " + "\"" + fileName + "\"";
            try {
                madcap.Start();
                madcap.WaitForExit();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

            System.IO.FileInfo setupFile = new System.IO.FileInfo(strSetupFile);
            if (setupFile.Exists) {
                setupFile.Delete();
            }
            if (bRenamed) {
                file.MoveTo(strSetupFile);
            }

            #endregion
        }

        /// <summary>
        /// A control being added to the grid means an editor was shown, so the current row's
        /// description is raised to listeners. A DBNull description is raised as null, and having no
        /// DescriptionChanged subscriber throws.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e) {
            DataView dataView = (DataView)this.DataSource;
            if (dataView != null) {
                // CurrentRowIndex indexes the filtered view. The "as" cast turns a DBNull
                // description into null.
                String strDescript = dataView[this.CurrentRowIndex]["Description"] as String;
                DescriptChangeEventArgs evtArgs = new DescriptChangeEventArgs(strDescript);
                DescriptionChanged(this, evtArgs);
            }
            base.OnControlAdded(e);
        }

        /// <summary>
        /// This is a hack to prevent datagrid from changing the editor
        /// when the user clicks on the left and right arrow keys while in the combobox.
        /// </summary>
        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m) {
            // For key messages, WParam carries the virtual key code.
            int nKeyCode = (int)m.WParam;

            bool bNotEditingChar = ((nKeyCode == 0x25) ||   // Left arrow
                                    (nKeyCode == 0x27) ||   // Right arrow
                                    (nKeyCode == 0x24) ||   // Home
                                    (nKeyCode == 0x23));    // End

            // Returning false leaves these keys to the focused editor, so the grid does not move
            // to another cell.
            if (bNotEditingChar) {
                return false;
            }

            if (nKeyCode == 0x09) {
                // Convert the tab key to the down key. This prevents you from ending up after the grid
                // You can get back to the combobox by pressing the up key.
                m.WParam = (IntPtr)0x28;
            }
            // Other keys, including the rewritten tab, go through the base grid's normal preview.
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Finds the combo's row by comparing Control references across the whole table, not only
        /// the filtered view, and updates each match. A combo that is not stored in any row changes
        /// nothing.
        /// </summary>
        private void ComboSelectedIndexChanged(System.Object sender, System.EventArgs e) {
            DataView dataView = (DataView)this.DataSource;
            if (dataView != null) {
                // The combo's own row, not the current one; a combo not in a row yet has none.
                foreach (DataRow row in this.m_dataTable.Rows)
                    if (row["Control"] == sender)
                        UpdateRow((Control)sender, row);
            }
        }

        /// <summary>
        /// Maps short type aliases to framework type names, ignoring case. For example, "Int" gives
        /// "System.Int32". Unknown names such as "float" return "", and callers then fall back to
        /// the name as written.
        /// </summary>
        public static String IsIntrinsicType(String strType) {
            String strTypeName = "";
            switch (strType.ToLower()) {
                case "bool":
                case "boolean":
                    strTypeName = "System.Boolean";
                    break;
                case "byte":
                    strTypeName = "System.Byte";
                    break;
                case "char":
                    strTypeName = "System.Char";
                    break;
                case "date":
                    strTypeName = "System.DateTime";
                    break;
                case "decimal":
                    strTypeName = "System.Decimal";
                    break;
                case "double":
                    strTypeName = "System.Double";
                    break;
                case "integer":
                case "int":
                    strTypeName = "System.Int32";
                    break;
                case "long":
                    strTypeName = "System.Int64";
                    break;
                case "short":
                    strTypeName = "System.Int16";
                    break;
                case "string":
                    strTypeName = "System.String";
                    break;
            }

            return strTypeName;
        }

        /// <summary>
        /// A new dictionary, but the object arrays inside are the same instances as in the grid's
        /// set.
        /// </summary>
        public ListDictionary CopyUnSupportedParameters {
            get {
                ListDictionary unsupported = new ListDictionary();

                foreach (DictionaryEntry change in this.m_unsupportedRows) {
                    unsupported.Add(change.Key, change.Value);
                }

                return unsupported;
            }
        }

        /// <summary>
        /// The live set, so changes made by a caller change what the grid reports and saves.
        /// </summary>
        public ListDictionary UnSupportedParameters {
            get {
                return this.m_unsupportedRows;
            }
        }

        /// <summary>
        /// A new dictionary holding the same snapshot arrays as the change set.
        /// </summary>
        public ListDictionary CopyChangedParameters {
            get {
                ListDictionary changedCopy = new ListDictionary();

                foreach (DictionaryEntry change in this.m_changedRows) {
                    changedCopy.Add(change.Key, change.Value);
                }

                return changedCopy;
            }
        }

        /// <summary>
        /// The live change set that UpdateRow and SetConfigFileChanges maintain.
        /// </summary>
        public ListDictionary ChangedParameters {
            get {
                return this.m_changedRows;
            }
        }

        public int NumChangedParams {
            get {
                return this.m_changedRows.Count;
            }
        }

        public int NumUnsupportParams {
            get {
                return this.m_unsupportedRows.Count;
            }
        }

        /// <summary>
        /// Re-applies snapshots keyed by lineage. Known lineages overwrite their rows and are
        /// marked Changed; unknown ones become Unsupported rows. A lineage already in the change
        /// set makes the Add inside UpdateRow throw, so the sets are normally empty first, as after
        /// Init.
        /// </summary>
        public void UpdateChangedParams(ListDictionary changedParams, ListDictionary unsupportedParams) {
            string lineage;
            object[] rowInfo;

            foreach (DictionaryEntry change in changedParams) {
                lineage = (string)change.Key;
                rowInfo = (object[])change.Value;

                UpdateRow(lineage, rowInfo);
            }

            foreach (DictionaryEntry change in unsupportedParams) {
                lineage = (string)change.Key;
                rowInfo = (object[])change.Value;

                UpdateRow(lineage, rowInfo);
            }
        }

        /// <summary>
        /// Puts the default back into the control and then re-derives Status. Value is read from
        /// the control after the reset, so it holds the default's data.
        /// </summary>
        private void ResetRow(Control ctrl, DataRow row) {
            // Accept the changes
            String strLineage = GetParamLineage(row);
            // After the default text is assigned, the control is read back. If it shows a text
            // other than the default, for example because it accepts only its own items, the row
            // stays Changed.
            ISCMControl sysControl = (ISCMControl)ctrl;

            // Restore the default string (and therefore the control string) in the DataRow
            ctrl.Text = row["Default"].ToString();
            // Value is reread from the control, so it holds the control's data for the default and
            // not necessarily the raw default string.
            row["Value"] = sysControl.GetDataString;

            string strCurCtrl = ctrl.Text;  // The one displayed
            string strBoundData = (string)row["Default"];   // The one for checking

            if (strCurCtrl != strBoundData) {
                if ((string)row["Status"] == Status.Default.ToString()) {
                    row["Status"] = Status.Changed;

                    if (!this.m_changedRows.Contains(strLineage)) {
                        this.m_changedRows.Add(strLineage, row.ItemArray);
                        this.m_strCurChgParamLineage = strLineage;
                    }
                }
            }
            else {
                row["Status"] = Status.Default;

                if (this.m_changedRows.Contains(strLineage)) {
                    this.m_strCurChgParamLineage = "";
                    this.m_changedRows.Remove(strLineage);
                }
            }

            // Raised whether or not Status changed.
            RowUpdated(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares the control's display text with the default to set the Status. Only a Default
        /// to Changed move adds to the change set. A row that is already Changed has its snapshot
        /// replaced, so the change set carries the latest edit.
        /// </summary>
        private void UpdateRow(Control ctrl, DataRow row) {
            // Accept the changes
            String strLineage = GetParamLineage(row);
            // Value always tracks the control's data, even when Status does not change.
            ISCMControl sysControl = (ISCMControl)ctrl;
            row["Value"] = sysControl.GetDataString;

            string strCurCtrl = ctrl.Text;  // The one displayed
            string strBoundData = (string)row["Default"];   // The one for checking

            // Display text is compared with the default. For example, with default "5", typing "7"
            // adds the lineage to the change set, and going back to "5" removes it.
            if (strCurCtrl != strBoundData) {
                if ((string)row["Status"] == Status.Default.ToString()) {
                    row["Status"] = Status.Changed;

                    if (!this.m_changedRows.Contains(strLineage)) {
                        this.m_changedRows.Add(strLineage, row.ItemArray);
                        this.m_strCurChgParamLineage = strLineage;
                    }
                }
                else if (this.m_changedRows.Contains(strLineage)) {
                    // A row that is already Changed has its snapshot replaced, so saved and copied
                    // changes carry the latest edit.
                    this.m_changedRows[strLineage] = row.ItemArray;
                }
            }
            else {
                // Stored as a string here and as the enum elsewhere; both read back as the same
                // name.
                row["Status"] = Status.Default.ToString();

                if (this.m_changedRows.Contains(strLineage)) {
                    // The current lineage is cleared even when it pointed at a different row.
                    this.m_strCurChgParamLineage = "";
                    this.m_changedRows.Remove(strLineage);
                }
            }

            RowUpdated(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Applies a snapshot by lineage. For a known row, every column is overwritten, including
        /// the Control reference, and the row is marked Changed.
        /// </summary>
        private void UpdateRow(string paramLineage, object[] rowInfo) {
            DataRow row;

            if (this.m_paramLineage2Row.Contains(paramLineage)) {
                row = (DataRow)this.m_paramLineage2Row[paramLineage];
                // The whole snapshot is copied in, so Value, Default and Control all come from the
                // stored array.
                row.ItemArray = rowInfo;
                row["Status"] = Status.Changed;
                // Throws if this lineage is already in the change set.
                this.m_changedRows.Add(paramLineage, row.ItemArray);
            }
            else {
                // Unsupported case
                row = this.m_dataTable.NewRow();
                // An unsupported row takes all its data from the snapshot, then its Status is
                // overridden.
                row.ItemArray = rowInfo;
                row["Status"] = Status.Unsupported;

                this.m_dataTable.Rows.Add(row);
                this.m_dataTable.AcceptChanges();
                this.m_paramLineage2Row.Add(paramLineage, row);
                this.m_unsupportedRows.Add(paramLineage, row.ItemArray);
            }
        }

        /// <summary>
        /// The Value column gets whatever width remains. For example, a width of 600 with a visible
        /// 17-pixel scroll bar and Param at 205 gives 600 − 21 − 20 − 205 = 354.
        /// </summary>
        protected void UpdateColumnWidths() {
            DataGridTableStyle tabStyle = this.TableStyles[0];

            int vtbWidth = 4;
            int statusWidth = tabStyle.GridColumnStyles["Status"].Width = 20;

            if (this.VertScrollBar.Visible) {
                vtbWidth += this.VertScrollBar.Width;
            }

            int paramWidth = this.TableStyles[0].GridColumnStyles["Param"].Width;
            this.TableStyles[0].GridColumnStyles["Control"].Width = this.Width - vtbWidth - statusWidth - paramWidth;
        }

        /// <summary>
        /// Stops the Param column shrinking below the measured minimum. Setting the width back
        /// raises WidthChanged again, and that second call takes the else branch and resizes the
        /// Value column.
        /// </summary>
        private void OnPrivateColWidthChanged(System.Object sender, System.EventArgs e) {
            DataGridTableStyle tabStyle = this.TableStyles[0];

            int vtbWidth = 4;
            int statusWidth = tabStyle.GridColumnStyles["Status"].Width = 20;

            if (this.VertScrollBar.Visible) {
                vtbWidth += this.VertScrollBar.Width;
            }

            int paramWidth = this.TableStyles[0].GridColumnStyles["Param"].Width;
            // For example, dragging to 150 while the minimum is 205 snaps the column back to 205.
            if (paramWidth < m_minParamColWidth) {
                this.TableStyles[0].GridColumnStyles["Param"].Width = m_minParamColWidth;
            }
            else {
                this.TableStyles[0].GridColumnStyles["Control"].Width = this.Width - vtbWidth - statusWidth - paramWidth;
            }
        }

        /// <summary>
        /// Switches the display to the category of the most recently changed parameter. The current
        /// category is read from the first visible row, so the view needs at least one row.
        /// </summary>
        public void ShowNextChgParam() {
            DataView dataView = (DataView)this.DataSource;
            int nCurrCategory = (int)dataView[0]["Category"];
            if (this.m_strCurChgParamLineage != "") {
                // If there exist current changed params
                DataRow row = (DataRow)this.m_paramLineage2Row[this.m_strCurChgParamLineage];
                // Get the CatID
                int nCat = (int)row["Category"];
                // Dispaly the category containing the row
                if (nCat != nCurrCategory) {
                    // Only the filter changes here. The parent list's position stays where it was.
                    CategoryChanged(nCat);
                }
            }
        }

        /// <summary>
        /// Calls the native conversion function for one value and returns its Int32 result, copying
        /// the text of the last output argument into newString. It returns -1 when the method
        /// cannot be built, leaving newString untouched, and 0 when the call fails.
        /// </summary>
        private Int32 CallProcessDll(int idx, string oldString, ref string newString) {
            DataView tableView = new DataView(m_processTable);
            DataView paramView = new DataView(m_processparamTable);
            tableView.RowFilter = String.Format("Process_Id = '{0}'", idx);
            paramView.RowFilter = String.Format("Process_Id = '{0}'", idx);

            // The library is looked for in the application's startup folder.
            String szName = Application.StartupPath.ToString() + "\\" + tableView[0].Row["Name"].ToString();
            String szMethod = tableView[0].Row["Method"].ToString();
            String szReturnType = tableView[0].Row["ReturnType"].ToString();
            String szParamType, nativeType, szTypeInC;
            String szRole;

            Int32 nBufLen = 0;
            Int32 nOutputParam = 0;

            // One argument slot for each parameter row of this Process_Id, in view order.
            object[] parms = new object[paramView.Count];
            String[] paramTypeNames = new String[paramView.Count];
            for (Int32 nIndex = 0; nIndex < paramView.Count; nIndex++) {
                szParamType = paramView[nIndex].Row["Type"].ToString();

                nativeType = IsIntrinsicType(szParamType);
                szTypeInC = nativeType == "" ? szParamType : nativeType;

                // Represent the class "String" as a pass-by-ref mutable type "StringBuilder".
                if (szTypeInC == "System.String") {
                    // Every string parameter, not only outputs, is passed as StringBuilder.
                    szTypeInC = "System.Text.StringBuilder";
                }

                // Every string argument, whatever its role, is declared as StringBuilder in the
                // native signature.
                paramTypeNames[nIndex] = szTypeInC;

                szRole = paramView[nIndex].Row["Role"].ToString();
                // A DBNull length leaves the previous parameter's length in effect, or 0 for the
                // first parameter.
                if (paramView[nIndex].Row["Length"] != DBNull.Value) {
                    nBufLen = (Int32)paramView[nIndex].Row["Length"];
                }

                if (szRole == "output") {
                    // Output params get an empty buffer or zero
                    if (szTypeInC == "System.Text.StringBuilder") {
                        parms[nIndex] = new StringBuilder(nBufLen);
                    }
                    else {
                        // A non-string output starts as a boxed 0.
                        parms[nIndex] = 0;
                    }

                    // When there are several output parameters, the last one supplies newString.
                    // With none, index 0 is used.
                    nOutputParam = nIndex;
                }
                else {
                    // A "value" argument is a constant taken from the parameter table.
                    if (szRole == "value") {
                        if (szTypeInC == "System.Text.StringBuilder") {
                            parms[nIndex] = new StringBuilder(paramView[nIndex].Row["Value"].ToString());
                        }
                        else {
                            parms[nIndex] = System.Convert.ToInt32(paramView[nIndex].Row["Value"]);
                        }
                    }
                    else {
                        // The only other case is szRole = "variable"
                        parms[nIndex] = new StringBuilder(oldString);
                    }
                }

            }

            MethodInfo method;
            try {
                Type[] paramTypes = new Type[paramTypeNames.Length];
                for (Int32 nIndex = 0; nIndex < paramTypeNames.Length; nIndex++) {
                    // Each name must resolve to a type, or the catch below reports the failure and
                    // returns -1.
                    paramTypes[nIndex] = System.Type.GetType(paramTypeNames[nIndex], true);
                }
                String szReturnTypeName = IsIntrinsicType(szReturnType);
                Type retType = System.Type.GetType(szReturnTypeName == "" ? szReturnType : szReturnTypeName, true, true);
                // A fresh dynamic assembly is built for every call.
                method = CreateProcessDllMethod(szName, szMethod, paramTypes, retType);
            }
            catch (Exception excep) {
                MessageBox.Show(excep.Message,
                      "Debug", MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                return -1;
            }

            if (method == null) {
                MessageBox.Show("Couldn't load method",
                      "Debug", MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                return -1;
            }

            try {
                object objSum;
                // StringBuilder arguments are filled in place by the native code, which is how
                // output text comes back.
                objSum = method.Invoke(null, parms);

                // Return Value
                Int32 nResult = (Int32)objSum;
                // Copy from the output param
                newString = parms[nOutputParam].ToString();
                return nResult;
            }
            catch (Exception excep) {
                MessageBox.Show(excep.Message,
                      "Debug", MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
            }

            // Reached only after a failed call that has already been reported.
            return 0;
        }
    }
}
