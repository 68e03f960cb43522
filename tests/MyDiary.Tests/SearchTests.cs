/*
 * Find and replace tests on one line of text, with "Rain" at 0 and "rain" at 14 and 29. Each
 * starts from a given cursor and is answered through the search dialog.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MyDiary.Tests
{
	public class SearchTests
	{
		const string Text = "Rain at noon, rain at night, rain again.";

		/// <summary>
		/// Builds the dialog answer. Whole word is always on, the two radios are set as a pair, and
		/// the search text goes in last, just before OK.
		/// </summary>
		static Action<Form> Search(string text, string replacement, bool all, bool matchCase, bool up)
		{
			return form =>
			{
				form.Controls["txtReplace"].Text = replacement;
				((CheckBox)form.Controls["chkReplaceAll"]).Checked = all;
				((CheckBox)form.Controls["chkMatchCase"]).Checked = matchCase;
				((CheckBox)form.Controls["chkWholeWord"]).Checked = true;
				((RadioButton)form.Controls["rbUp"]).Checked = up;
				((RadioButton)form.Controls["rbDown"]).Checked = !up;
				Driver.Fill(form, "txtSearch", text, "btnOK");
			};
		}

		static Driver Open(int cursor)
		{
			Driver diary = new Driver("Jane");
			diary.Page.Text = Text;
			diary.Page.Select(cursor, 0);
			return diary;
		}

		[Fact]
		public void FindSelectsTheNextMatch()
		{
			using (Driver diary = Open(0))
			{
				// Matching case from the cursor at 0 passes over "Rain" and finds "rain" at 14.
				// The next search starts after that selection and finds 29. Searching up without
				// case from 29 comes back to 14.
				diary.Click(Search("rain", "", false, true, false), "编辑", "寻找和代替", "寻找");
				Assert.Equal(14, diary.Page.SelectionStart);
				Assert.Equal("rain", diary.Page.SelectedText);
				diary.Click(Search("rain", "", false, true, false), "编辑", "寻找和代替", "寻找");
				Assert.Equal(29, diary.Page.SelectionStart);
				diary.Click(Search("rain", "", false, false, true), "编辑", "寻找和代替", "寻找");
				Assert.Equal(14, diary.Page.SelectionStart);
				Assert.Empty(diary.Messages);
			}
		}

		[Fact]
		public void FindUpwardsIgnoringCaseSearchesBeforeTheCursor()
		{
			using (Driver diary = Open(14))
			{
				// Searching up from 14 without case finds "Rain" at 0, and OK must have set
				// bReverse as the opposite of bSearchDown.
				diary.Click(Search("rain", "", false, false, true), "编辑", "寻找和代替", "寻找");
				Assert.False(diary.Book.bSearchDown);
				Assert.True(diary.Book.bReverse);
				Assert.False(diary.Book.bMatchCase);
				Assert.Equal(0, diary.Page.SelectionStart);
				Assert.Equal(4, diary.Page.SelectionLength);
			}
		}

		[Fact]
		public void FindReportsTextThatIsNotThere()
		{
			using (Driver diary = Open(0))
			{
				diary.Click(Search("snow", "", false, true, false), "编辑", "寻找和代替", "寻找");
				Assert.Equal(new[] { "未找到： [snow]" }, diary.Messages);
			}
		}

		[Fact]
		public void CancelledSearchDoesNothing()
		{
			using (Driver diary = Open(0))
			{
				diary.Page.Select(14, 4);
				diary.Click(form => ((Button)form.Controls["btnCancel"]).PerformClick(), "编辑", "寻找和代替", "代替");
				// Cancel leaves the search text that the constructor cleared, and the selected
				// "rain" is not replaced.
				Assert.Equal("", diary.Book.sSearchStr);
				Assert.Equal(Text, diary.Page.Text);
				Assert.Empty(diary.Messages);
			}
		}

		[Fact]
		public void ReplaceChangesTheNextMatchOnly()
		{
			using (Driver diary = Open(0))
			{
				diary.Click(Search("rain", "snow", false, true, false), "编辑", "寻找和代替", "代替");
				Assert.Equal("Rain at noon, snow at night, rain again.", diary.Page.Text);
				Assert.Equal(new[] { "替换总数： 1" }, diary.Messages);
			}
		}

		[Fact]
		public void ReplaceAllCountsTheReplacements()
		{
			using (Driver diary = Open(0))
			{
				// With case matched, replace all changes the two lowercase matches and keeps
				// "Rain" at 0, so the count is 2.
				diary.Click(Search("rain", "snow", true, true, false), "编辑", "寻找和代替", "代替");
				Assert.Equal("Rain at noon, snow at night, snow again.", diary.Page.Text);
				Assert.Equal(new[] { "替换总数： 2" }, diary.Messages);
			}
		}
	}
}
