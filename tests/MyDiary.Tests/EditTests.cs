/*
 * Drives the page's formatting and editing through the toolbar, a command key and the Edit menu of
 * a freshly started diary, checking both the page and the state the controls show.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyDiary.Tests
{
	public class EditTests
	{
		/// <summary>
		/// ToolBarButton has no click method, so this calls the toolbar's protected OnButtonClick
		/// by reflection, raising ButtonClick for the button at that index as a click would.
		/// </summary>
		static void ClickTool(Driver diary, int index)
		{
			ToolBar tools = (ToolBar)diary.Book.Controls["toolBar1"];
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(tools, new object[] { new ToolBarButtonClickEventArgs(tools.Buttons[index]) });
		}

		[Fact]
		public void ToolbarButtonsFormatTheSelectionAndShowItsState()
		{
			using (Driver diary = new Driver("Jane"))
			{
				ToolBar tools = (ToolBar)diary.Book.Controls["toolBar1"];
				diary.Page.Text = "Went to the sea.";
				// Selects "sea", characters 12 to 14. Button 0 must bold it and button 4 center
				// it, and both buttons then show as pushed.
				diary.Page.Select(12, 3);
				ClickTool(diary, 0);
				ClickTool(diary, 4);
				Assert.True(diary.Page.SelectionFont.Bold);
				Assert.Equal(HorizontalAlignment.Center, diary.Page.SelectionAlignment);
				Assert.True(tools.Buttons[0].Pushed);
				Assert.True(tools.Buttons[4].Pushed);
				Assert.False(tools.Buttons[3].Pushed);
			}
		}

		[Fact]
		public void ToolbarWorksOnASelectionOfSeveralFonts()
		{
			using (Driver diary = new Driver("Jane"))
			{
				ToolBar tools = (ToolBar)diary.Book.Controls["toolBar1"];
				diary.Page.Text = "Went to the sea.";
				diary.Page.Select(0, 4);
				ClickTool(diary, 0);
				// Characters 0 to 14 mix the bolded "Went" with regular text, so SelectionFont is
				// null. The toolbar must still center the selection, and clicking button 0 must
				// not throw.
				diary.Page.Select(0, 15);
				Assert.Null(diary.Page.SelectionFont);
				ClickTool(diary, 4);
				Assert.Equal(HorizontalAlignment.Center, diary.Page.SelectionAlignment);
				Assert.False(tools.Buttons[0].Pushed);
				ClickTool(diary, 0);
			}
		}

		[Fact]
		public void CopyKeyIsLeftToThePage()
		{
			using (Driver diary = new Driver("Jane"))
			{
				// ProcessCmdKey returns false when no command of the form took Control+C, which
				// leaves the copy to the page itself.
				object[] key = { Message.Create(diary.Page.Handle, 0x100, (IntPtr)Keys.C, IntPtr.Zero), Keys.Control | Keys.C };
				bool taken = true;
				diary.Run(() => taken = (bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(diary.Page, key), form => form.Close());
				Assert.False(taken);
			}
		}

		[Fact]
		public void PasteDeleteAndSelectAllWorkOnThePage()
		{
			using (Driver diary = new Driver("Jane"))
			{
				diary.Page.Text = "Went to the sea.";
				Clipboard.SetText(" by train");
				diary.Page.Select(15, 0);
				// A null answer makes any dialog that opens fail the test, because Driver calls
				// the answer and rethrows its error. The cursor at 15 puts the paste before the
				// full stop.
				diary.Click(null, "编辑", "从 Clipboard填入");
				Assert.Equal("Went to the sea by train.", diary.Page.Text.TrimEnd());
				diary.Page.Select(0, 5);
				diary.Click(null, "编辑", "删除选择");
				Assert.Equal("to the sea by train.", diary.Page.Text.TrimEnd());
				diary.Click(null, "编辑", "选择全篇");
				Assert.Equal(diary.Page.TextLength, diary.Page.SelectionLength);
				Assert.Empty(diary.Messages);
			}
		}
	}
}
