/*
 * Prints into a preview controller, which keeps one image per page instead of sending it to a
 * printer. Also checks that the diary's print preview shows a TextPrintDocument.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace MyDiary.Tests
{
	// Mono prints only where a printer is set up: .ci/run adds the cups-pdf one.
	public class PrintTests
	{
		static PreviewPageInfo[] Print(int lines)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 1; i <= lines; i++)
				text.AppendLine("line " + i);
			TextPrintDocument document = new TextPrintDocument("日记: jane", new StringReader(text.ToString()), new Font("DejaVu Sans", 12));
			PreviewPrintController preview = new PreviewPrintController();
			document.PrintController = preview;
			document.Print();
			return preview.GetPreviewPageInfo();
		}

		/// <summary>
		/// Samples every second pixel in each direction and returns true at the first one darker
		/// than half brightness.
		/// </summary>
		static bool HasInk(Image page)
		{
			Bitmap bitmap = new Bitmap(page);
			for (int y = 0; y < bitmap.Height; y += 2)
				for (int x = 0; x < bitmap.Width; x += 2)
					if (bitmap.GetPixel(x, y).GetBrightness() < 0.5)
						return true;
			return false;
		}

		[Fact]
		public void ALongTextGoesOnOverAsManyPagesAsItNeeds()
		{
			Assert.Single(Print(1));
			PreviewPageInfo[] pages = Print(200);
			Assert.True(pages.Length > 1);
			// The last page must hold ink, so the extra page asked for by HasMorePages is not
			// blank.
			Assert.True(HasInk(pages[pages.Length - 1].Image));
		}

		[Fact]
		public void PrintPreviewShowsTheDaysPage()
		{
			using (Driver diary = new Driver("Jane"))
			{
				diary.Page.Text = "Went to the sea.";
				PrintDocument shown = null;
				diary.Click(form =>
				{
					// Keeps the dialog's document and closes the dialog, so the menu click
					// returns.
					shown = ((PrintPreviewDialog)form).Document;
					form.Close();
				}, "文件", "打印预视");
				Assert.IsType<TextPrintDocument>(shown);
				Assert.Empty(diary.Messages);
			}
		}
	}
}
