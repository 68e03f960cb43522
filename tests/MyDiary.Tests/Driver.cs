using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MyDiary.Tests
{
	// Starts MyDiary in a folder of its own, as the README does, and works it as a user:
	// through its menus, calendar and text box, answering the dialogs that they open.
	public class Driver : IDisposable
	{
		public DiaryBook Book;
		public List<string> Messages = new List<string>();	// message boxes, answered with OK

		public Driver(string user)
		{
			string folder = Path.Combine(Path.GetTempPath(), "MyDiary-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			foreach (string file in new string[] { "MyDiary.dat", "MyDiary.chm" })
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file));
			// The working directory belongs to the whole process, which is why the assembly turns
			// off parallel tests.
			Environment.CurrentDirectory = folder;
			Start(user);
		}

		public void Start(string user)
		{
			Book = new DiaryBook();
			// Showing the book opens the user dialog, which is answered with this name.
			Run(() => Book.Show(), form => Fill(form, "txtName", user, "btnOK"));
		}

		public RichTextBox Page
		{
			get { return (RichTextBox)Book.Controls["DiaryTextBox"]; }
		}

		public void PickDay(DateTime day)
		{
			((MonthCalendar)Book.Controls["Calendar"]).SetDate(day);
		}

		// Clicks a menu item by its path of texts, e.g. "编辑", "寻找和代替", "寻找".
		public void Click(Action<Form> answer, params string[] path)
		{
			// If a text on the path is not found, item becomes null, and the next step or
			// PerformClick throws.
			Menu menu = Book.Menu;
			MenuItem item = null;
			foreach (string text in path)
			{
				item = null;
				foreach (MenuItem each in menu.MenuItems)
					if (each.Text == text)
						item = each;
				menu = item;
			}
			Run(() => item.PerformClick(), answer);
		}

		// Runs action; each dialog it opens goes to answer, message boxes are read and closed.
		public void Run(Action action, Action<Form> answer)
		{
			Exception failure = null;
			HashSet<Form> seen = new HashSet<Form>();
			// A Windows Forms timer ticks on the UI thread. So it also runs inside the message
			// loop of a modal dialog that action opens, and answers that dialog from there.
			Timer timer = new Timer();
			timer.Interval = 20;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form != Book && form.Visible && seen.Add(form))
					{
						// A later success does not clear an earlier failure.
						failure = Answer(form, answer) ?? failure;
						break;
					}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// Stops the timer so it cannot answer the dialogs of a later Run.
				timer.Dispose();
			}
			// A failure met inside a tick is thrown here, after action has returned.
			if (failure != null)
				throw failure;
		}

		// Answers one dialog; gives back what went wrong in answering it, if anything.
		private Exception Answer(Form form, Action<Form> answer)
		{
			try
			{
				// A form with a private msgbox_text field is taken as a message box.
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if (text != null)
				{
					Messages.Add((string)text.GetValue(form));
					form.DialogResult = DialogResult.OK;
				}
				else
					answer(form);
				return null;
			}
			catch (Exception e)
			{
				// Closed so that action can return instead of waiting on the dialog.
				form.Close();
				return e;
			}
		}

		/// <summary>
		/// Controls are found by Name. A wrong name gives null and throws.
		/// </summary>
		public static void Fill(Form form, string box, string text, string button)
		{
			form.Controls[box].Text = text;
			((Button)form.Controls[button]).PerformClick();
		}

		public void Dispose()
		{
			// Some tests close the book themselves.
			if (!Book.IsDisposed)
				Book.Close();
			string folder = Environment.CurrentDirectory;
			// The folder is left before it is deleted.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			Directory.Delete(folder, true);
		}
	}
}
