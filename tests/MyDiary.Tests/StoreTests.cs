/*
 * Checks that a page is kept per user and day in MyDiary.dat, read as SQLite in the folder the
 * Driver moved into. A page is saved when another day or user is picked or the window closes, is
 * updated in place, and is not inserted when empty.
 */
using System;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace MyDiary.Tests
{
	public class StoreTests
	{
		static DateTime yesterday = DateTime.Today.AddDays(-1);

		static long Rows()
		{
			return (long)Query("select count(*) from diary");
		}

		/// <summary>
		/// Opens its own connection for each query and returns the first column of the first row;
		/// count(*) comes back as a long.
		/// </summary>
		static object Query(string sql)
		{
			using (SqliteConnection store = new SqliteConnection("Data Source=MyDiary.dat"))
			{
				store.Open();
				return new SqliteCommand(sql, store).ExecuteScalar();
			}
		}

		[Fact]
		public void APageComesBackAfterAnotherDayWasPicked()
		{
			using (Driver diary = new Driver("Jane"))
			{
				Assert.StartsWith("欢迎 Jane 今天是", diary.Book.Text);
				diary.Page.Text = "Went to the sea.";
				Assert.Equal("篇幅长度: 16", diary.Book.Controls["lblCharCount"].Text);
				diary.Page.Select(0, 4);
				diary.PickDay(yesterday);
				Assert.Equal("", diary.Page.Text);
				diary.PickDay(DateTime.Today);
				Assert.Equal("Went to the sea.", diary.Page.Text.TrimEnd());
				Assert.Empty(diary.Messages);
			}
		}

		[Fact]
		public void AnUnreadablePageIsReportedAndWritingOverItKeepsOneRow()
		{
			using (Driver diary = new Driver("Jane"))
			{
				diary.Book.Close();
				// While the program is closed, writes a row keyed as jane and today's short date.
				// Its content is plain text that the program cannot read, so the next start
				// reports a read error.
				Query("insert into diary values ('jane', '" + DateTime.Today.ToShortDateString() + "', 'Went to the sea.')");
				diary.Start("Jane");
				Assert.Equal(new[] { "读取错误！" }, diary.Messages);
				diary.Page.Text = "Went to the mountains.";
				diary.PickDay(yesterday);
				// Writing over the unreadable page updates that row, so one row remains, not two.
				Assert.Equal(1, Rows());
				diary.PickDay(DateTime.Today);
				Assert.Equal("Went to the mountains.", diary.Page.Text.TrimEnd());
			}
		}

		[Fact]
		public void ClosingTheWindowSavesThePage()
		{
			using (Driver diary = new Driver("Jane"))
			{
				diary.Page.Text = "Went to the sea.";
				diary.Book.Close();
				// Restarting as lowercase "jane" still brings back Jane's page.
				diary.Start("jane");
				Assert.Equal("Went to the sea.", diary.Page.Text.TrimEnd());
			}
		}

		[Fact]
		public void AnotherUserDoesNotSeeThePage()
		{
			Action<Form> bob = form => Driver.Fill(form, "txtName", "Bob", "btnOK");
			Action<Form> jane = form => Driver.Fill(form, "txtName", "Jane", "btnOK");
			using (Driver diary = new Driver("Jane"))
			{
				diary.Page.Text = "Went to the sea.";
				diary.Page.Select(0, 4);
				diary.Click(bob, "文件", "改换用户");
				Assert.StartsWith("欢迎 Bob", diary.Book.Text);
				Assert.Equal("", diary.Page.Text);
				diary.Click(jane, "文件", "改换用户");
				Assert.Equal("Went to the sea.", diary.Page.Text.TrimEnd());
			}
		}

		[Fact]
		public void AnEmptyDayInsertsNothingAndAChangedPageUpdatesItsRow()
		{
			using (Driver diary = new Driver("Jane"))
			{
				diary.Page.Text = "draft";
				// Text typed and then cleared leaves an empty page, which picking another day must
				// not store.
				diary.Page.Text = "";
				diary.PickDay(yesterday);
				Assert.Equal(0, Rows());

				diary.Page.Text = "Went to the sea.";
				diary.PickDay(DateTime.Today);
				diary.PickDay(yesterday);
				diary.Page.Text = "Went to the mountains.";
				// Edited on its second visit, yesterday's page updates its one row instead of
				// adding another.
				diary.PickDay(DateTime.Today);
				diary.PickDay(yesterday);
				Assert.Equal("Went to the mountains.", diary.Page.Text.TrimEnd());
				Assert.Equal(1, Rows());
			}
		}
	}
}
