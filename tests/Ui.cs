using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObveZo.Tests
{
	// Drives the real ObveZo form as its user does: it calls the form's own handlers and answers
	// the modal dialogs and message boxes that they open from a timer on the same thread.
	internal static class Ui
	{
		// The folder of ObveZo.exe; tests/run gives it a lowercase path, as SetPathStrings needs.
		internal static readonly string Folder = Path.GetDirectoryName(typeof(ObveZo).Assembly.Location) + "/";

		internal static string Data(string name)
		{
			return Folder + "data/" + name;
		}

		// Creates and shows the main form as Main does, with Application.ExecutablePath (the test
		// runner here) replaced by ObveZo.exe. Unless asked, the Open dialog's timer is stopped.
		internal static ObveZo Start(bool openDialog = false)
		{
			ObveZo form = new ObveZo();
			Set(form, "APPLICATION_FOLDER", Folder + "ObveZo.exe");
			form.Show();
			if (!openDialog)
			{
				((System.Windows.Forms.Timer)Get(form, "OFDlgTimer")).Stop();
			}
			return form;
		}

		// Starts the form and opens a file as File > Open does after its dialog.
		internal static ObveZo Open(string name)
		{
			ObveZo form = Start();
			Assert.True((bool)Call(form, "LoadAndDisplayCrystalViewer", Data(name)));
			return form;
		}

		internal static object Get(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		internal static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		internal static object Call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
		}

		// Clicks a menu item through its handler, e.g. Menu(form, "menuEditNextPage_Click").
		internal static void Menu(ObveZo form, string handler)
		{
			Call(form, handler, form, EventArgs.Empty);
		}

		internal static bool Enabled(ObveZo form, string menuItem)
		{
			return ((MenuItem)Get(form, menuItem)).Enabled;
		}

		internal static int Page(ObveZo form)
		{
			return (int)Get(Get(form, "crystalViewer"), "nPage");
		}

		// Runs action while a timer answers what it opens: each message box is closed and its
		// text kept; any other open dialog gets the next of steps. Returns the message texts.
		internal static List<string> Answer(Action action, params Action<Form>[] steps)
		{
			List<string> messages = new List<string>();
			int next = 0;
			bool busy = false;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
				{
					if (f.Visible && !(f is ObveZo)) top = f;
				}
				if (top == null) return;
				FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
				if (text != null)
				{
					messages.Add((string)text.GetValue(top));
					top.DialogResult = DialogResult.OK;
				}
				else if (!busy && next < steps.Length)
				{
					// Posted, so that a message box the step opens is answered by a later tick
					// (Mono does not tick a timer again while its Tick handler runs).
					Action<Form> step = steps[next++];
					busy = true;
					top.BeginInvoke((MethodInvoker)delegate { step(top); busy = false; });
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return messages;
		}

		// Pumps messages until done says so or five seconds pass.
		internal static void Wait(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(5);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		// The first control of type T under parent that matches.
		internal static T Find<T>(Control parent, Predicate<T> match) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c is T && match((T)c)) return (T)c;
				T inner = Find<T>(c, match);
				if (inner != null) return inner;
			}
			return null;
		}

		internal static Button Button(Form f, string text)
		{
			return Find<Button>(f, b => b.Text == text);
		}

		// A dialog step: types value into the dialog's text box and presses its OK or Save button.
		internal static Action<Form> Type(string value, string button = "OK")
		{
			return delegate(Form f)
			{
				// A file dialog's name box is its editable combo box.
				Control box = (Control)Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown) ?? Find<TextBox>(f, t => true);
				box.Text = value;
				Button(f, button).PerformClick();
			};
		}

		internal static void Cancel(Form f)
		{
			Button(f, "Cancel").PerformClick();
		}
	}
}
