/*
 * Checks that the help menu's contents item hands the help file copied beside the program to the
 * help viewer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace MyDiary.Tests
{
	public class HelpTests
	{
		[Fact]
		public void HelpContentsOpensTheHelpFileBesideTheProgram()
		{
			using (Driver diary = new Driver("Jane"))
			{
				// Mono's Help.ShowHelp starts MONO_HELP_VIEWER with the file: here one that notes it
				string viewer = Path.GetFullPath("viewer.sh");
				File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > viewed.txt\n");
				Process.Start("chmod", "+x " + viewer).WaitForExit();
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
				diary.Click(null, "帮助", "内容");
				// The viewer runs as its own process, so this waits up to 100 × 50 ms = 5 s for
				// its output file.
				for (int i = 0; i < 100 && !File.Exists("viewed.txt"); i++)
					Thread.Sleep(50);
				Assert.Empty(diary.Messages);
				Assert.Equal("MyDiary.chm", File.ReadAllText("viewed.txt").Trim());
				// The copied file starts with ITSF, the header of a compiled HTML Help file.
				Assert.Equal("ITSF", Encoding.ASCII.GetString(File.ReadAllBytes("MyDiary.chm"), 0, 4));
			}
		}
	}
}
