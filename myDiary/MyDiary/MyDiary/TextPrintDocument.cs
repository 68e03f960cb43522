/*
 * Splits the text into lines once, then lays them out page by page. OnBeginPrint resets the
 * position. Each OnPrintPage call draws the bold title on the first page only, then as many lines
 * as fit within the margins, and asks for another page while lines remain. Lines wrap at the
 * margin width, so one long line can take several rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace MyDiary
{
	/// <summary>
	/// Prints a title, then the lines of a text, over as many pages as they need.
	/// </summary>
	public class TextPrintDocument : System.Drawing.Printing.PrintDocument
	{
		private string title;
		private ArrayList lines = new ArrayList();
		private Font font;
		private int nextLine;
		private bool titlePrinted;
		private StringFormat format = new StringFormat(StringFormatFlags.NoClip);	// Mono's printer graphics clip a line away

		public TextPrintDocument(string title, StringReader text, Font font)
		{
			this.title = title;
			this.font = font;
			string line;
			while ((line = text.ReadLine()) != null)
				lines.Add(line);
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			// Reset so that printing the same document a second time starts again from the title.
			nextLine = 0;
			titlePrinted = false;
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			Graphics g = e.Graphics;
			Rectangle area = e.MarginBounds;
			float y = area.Top;
			if (!titlePrinted)
			{
				Font titleFont = new Font(font, FontStyle.Bold);
				float height = lineHeight(g, title, titleFont, area.Width);
				g.DrawString(title, titleFont, Brushes.Black, new RectangleF(area.Left, y, area.Width, height), format);
				y += height + font.GetHeight(g);
				titleFont.Dispose();
				titlePrinted = true;
			}
			while (nextLine < lines.Count)
			{
				string line = (string)lines[nextLine];
				float height = lineHeight(g, line, font, area.Width);
				// The y > area.Top test lets a line taller than the whole page print alone at the
				// top of a fresh page, instead of breaking before it on every page without end.
				if (y + height > area.Bottom && y > area.Top)
					break;
				g.DrawString(line, font, Brushes.Black, new RectangleF(area.Left, y, area.Width, height), format);
				y += height;
				nextLine++;
			}
			e.HasMorePages = nextLine < lines.Count;
		}

		private float lineHeight(Graphics g, string text, Font textFont, int width)
		{
			// Never less than one line of the font, so an empty line still moves y down.
			return Math.Max(g.MeasureString(text, textFont, width, format).Height, textFont.GetHeight(g));
		}
	}
}
