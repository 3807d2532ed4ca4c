using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZenlaNia;

// The program's forms share one X display; the tests drive them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENLARIA.Tests
{
	/// <summary>
	/// Drives FENLARIA as a user does: its menus, its grid's editors and the boxes and file
	/// dialogs it raises; and reaches the parts its forms keep private.
	/// </summary>
	static class Ui
	{
		public static T Field<T>(object owner, string name)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		public static object Call(object owner, string name, params object[] args)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (method != null)
					return method.Invoke(owner, args);
			}
			throw new MissingMethodException(owner.GetType().Name, name);
		}

		public static T Find<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				T found = child as T ?? Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}

		public static Button Button(Control parent, string text)
		{
			foreach (Control child in parent.Controls)
			{
				if (child is Button && child.Text == text && child.Visible)
					return (Button)child;
				Button found = Button(child, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Runs action while answering the modal boxes it opens: a file dialog gets the next of
		/// files typed into its file name box, any other box is closed with answer. Returns the
		/// captions of the boxes in the order they came.
		/// </summary>
		public static List<string> Answering(DialogResult answer, Action action, params string[] files)
		{
			return Dialogs(answer, action, files).ConvertAll(form => form.Text);
		}

		/// <summary>
		/// As Answering, but returns the boxes themselves, closed.
		/// </summary>
		public static List<Form> Dialogs(DialogResult answer, Action action, params string[] files)
		{
			List<Form> handled = new List<Form>();
			Queue<string> paths = new Queue<string>(files);
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				List<Form> open = new List<Form>();
				foreach (Form form in Application.OpenForms)
					open.Add(form);
				foreach (Form form in open)
				{
					if (!form.Modal || handled.Contains(form))
						continue;
					handled.Add(form);
					ComboBox fileName = FileNameBox(form);
					if (fileName != null && paths.Count > 0)
					{
						fileName.Text = paths.Dequeue();
						(Button(form, "Save") ?? Button(form, "Open")).PerformClick();
					}
					else
						form.DialogResult = answer;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return handled;
		}

		static ComboBox FileNameBox(Control parent)
		{
			foreach (Control child in parent.Controls)
				if (child.GetType() == typeof(ComboBox) && ((ComboBox)child).DropDownStyle == ComboBoxStyle.DropDown)
					return (ComboBox)child;
			return null;
		}

		/// <summary>
		/// A path in a folder of the test's own, for a file the program is to create.
		/// </summary>
		public static string NewFile(string name)
		{
			string folder = Path.Combine(Path.GetTempPath(), "fenlaria-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, name);
		}

		/// <summary>
		/// Unpacks a cabinet with Debian's gcab; returns its files' names and texts.
		/// </summary>
		public static Dictionary<string, string> Unpack(string cab)
		{
			string folder = Path.GetDirectoryName(NewFile("unpacked"));
			Process gcab = Process.Start(new ProcessStartInfo("gcab", "-x -C \"" + folder + "\" \"" + cab + "\"") { UseShellExecute = false });
			gcab.WaitForExit();
			Assert.Equal(0, gcab.ExitCode);
			Dictionary<string, string> files = new Dictionary<string, string>();
			foreach (string file in Directory.GetFiles(folder))
				files.Add(Path.GetFileName(file), File.ReadAllText(file));
			return files;
		}

		#region FENLARIA

		/// <summary>
		/// Starts FENLARIA on the device, as "FENLARIA.exe /device:SC100" does. A template of the
		/// test's own is written beside the exe as Other.sct until Close.
		/// </summary>
		public static FENLARIAForm Start(string device = "SC100", string template = null)
		{
			if (template != null)
				File.WriteAllText(OtherTemplate, template);
			FENLARIAForm form = new FENLARIAForm(device);
			Assert.Empty(Answering(DialogResult.OK, () => form.Show()));
			return form;
		}

		/// <summary>
		/// A template whose Note has no description, whose Model has no editor, and whose Label
		/// structure starts with a string member.
		/// </summary>
		public const string SC101 = @"<scmconfigfile><device name='SC101'/><scmfile version='1.0'/>
			<ConfigCategory type='Device'><CategoryDescription string='Printer.'/><RegKey name='[HKEY_LOCAL_MACHINE\Software\Corvane\SC101]'/>
			<ConfigParam name='Note' default='' datatype='string'><Control type='TextBox'/>
				<Registry key='[HKEY_LOCAL_MACHINE\Software\Corvane\SC101]' value='Note'/></ConfigParam>
			<ConfigParam name='Model' default='SC101' datatype='string'><Description string='Model.'/>
				<Registry key='[HKEY_LOCAL_MACHINE\Software\Corvane\SC101]' value='Model'/></ConfigParam>
			<ConfigCategory type='Label'><CategoryDescription string='Labels.'/><RegKey name='[HKEY_LOCAL_MACHINE\Software\Corvane\SC101\Label]'/>
			<ConfigParam name='Owner' default='' datatype='string' structure='Label' member='Owner'><Description string='Owner.'/><Control type='TextBox'/>
				<Registry key='[HKEY_LOCAL_MACHINE\Software\Corvane\SC101\Label]' value='Label'/></ConfigParam>
			<ConfigParam name='Copies' default='1' datatype='integer' structure='Label' member='Copies'><Description string='Copies.'/><Control type='TextBox'/>
				<Registry key='[HKEY_LOCAL_MACHINE\Software\Corvane\SC101\Label]' value='Label'/></ConfigParam>
			</ConfigCategory></ConfigCategory>
			<Structure name='Label' length='12'><Member name='Owner' type='string' length='4'/><Member name='Copies' type='integer' length='4'/></Structure>
			</scmconfigfile>";

		static string OtherTemplate
		{
			get { return Path.Combine(Application.StartupPath, "Other.sct"); }
		}

		/// <summary>
		/// Closes FENLARIA, answering No should it ask to save.
		/// </summary>
		public static void Close(FENLARIAForm form)
		{
			Answering(DialogResult.No, () => form.Dispose());
			File.Delete(OtherTemplate);
		}

		public static List<string> Menu(FENLARIAForm form, string menuItem, params string[] files)
		{
			return Answering(DialogResult.OK, () => Field<MenuItem>(form, menuItem).PerformClick(), files);
		}

		public static FENLARIADataGrid Grid(FENLARIAForm form)
		{
			return Field<FENLARIADataGrid>(form, "m_dataGrid");
		}

		public static DataRow Row(FENLARIAForm form, string param)
		{
			foreach (DataRow row in Field<DataTable>(Grid(form), "m_dataTable").Rows)
				if (row["Param"].Equals(param))
					return row;
			return null;
		}

		public static string Status(FENLARIAForm form, string param)
		{
			return Row(form, param)["Status"].ToString();
		}

		public static string ChangedCount(FENLARIAForm form)
		{
			return Field<StatusBarPanel>(form, "m_changedParams").Text;
		}

		/// <summary>
		/// Shows the parameter's category, clicks its value cell so the grid opens its editor, and
		/// hands the editor to edit.
		/// </summary>
		public static void Edit(FENLARIAForm form, string param, Action<Control> edit)
		{
			DataRow row = Row(form, param);
			FENLARIATreeView tree = Field<FENLARIATreeView>(form, "m_treeView");
			tree.SelectedNode = Node(tree.Nodes, (int)row["Category"]);
			FENLARIADataGrid grid = Grid(form);
			DataView view = (DataView)grid.DataSource;
			for (int i = 0; i < view.Count; i++)
				if (view[i].Row == row)
					grid.CurrentCell = new DataGridCell(i, 2);
			edit((Control)row["Control"]);
		}

		public static void Edit(FENLARIAForm form, string param, string text)
		{
			Edit(form, param, editor => editor.Text = text);
		}

		static TreeNode Node(TreeNodeCollection nodes, int category)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = ((int)node.Tag == category) ? node : Node(node.Nodes, category);
				if (found != null)
					return found;
			}
			return null;
		}

		#endregion
	}
}
