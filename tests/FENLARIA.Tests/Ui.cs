using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The program's forms share one X display; the tests drive them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FENLARIA.Tests
{
	/// <summary>
	/// Reaches the parts the program's forms keep private, and answers the message boxes they
	/// raise, so a test can follow a job the way a user does.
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
			MethodInfo method = owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			return method.Invoke(owner, args);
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
		/// Runs action while answering every modal box it opens with answer; returns the captions
		/// of the boxes in the order they came.
		/// </summary>
		public static List<string> Answering(DialogResult answer, Action action)
		{
			List<string> captions = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in new List<Form>(OpenForms()))
				{
					if (form.Modal && !captions.Contains(form.Text + "#" + form.GetHashCode()))
					{
						captions.Add(form.Text + "#" + form.GetHashCode());
						form.DialogResult = answer;
						form.Close();
					}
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
			return captions.ConvertAll(c => c.Substring(0, c.LastIndexOf('#')));
		}

		static IEnumerable<Form> OpenForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}
	}
}
