using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LaUnch.Tests
{
	/// <summary>
	/// One test for each job of the launcher, through MainForm's own handlers.
	/// </summary>
	public class JobTests : FormTest
	{
		[Fact]
		public void StartWelcomesFirstRunAndShowsFortyKeys()
		{
			MainForm f;
			using (new Answer(Answer.Click("OK")))
				f = Track(new MainForm());

			Assert.Equal(40, f.Controls.OfType<IconBox>().Count());
			Assert.Equal("a", Key(f, 20).NormalChar.ToString());
			Assert.Equal("A", Key(f, 20).ShiftChar.ToString());
			Assert.True(Key(f, 10).Left > Key(f, 0).Left && Key(f, 10).Top > Key(f, 0).Top);
			Assert.True(((NotifyIcon)Get(f, "notifyIcon")).Visible);
			Assert.True(f.Visible);
			Assert.Equal(0x0320, (int)Get(f, "id"));
			Assert.True(File.Exists("option.xml"));
		}

		[Fact]
		public void DropRegistersFileOnEitherLayerAndFollowsShortcut()
		{
			MainForm f = NewForm();
			string ico = Ico("picture.ico");
			string tool = Script("tool.sh");
			IconBox key = Key(f, 0);

			Drop(f, key, Files(ico));
			key.ShiftState = true;
			Drop(f, key, Files(tool));
			key.ShiftState = false;

			Assert.Equal(ico, key.Normal.Path);
			Assert.Equal("picture", key.Normal.Title);
			Assert.NotNull(key.Normal.Icon);
			Assert.Equal(tool, key.Shift.Path);
			Assert.NotNull(key.Shift.Icon);

			// An occupied key asks before overwriting.
			using (new Answer(Answer.Click("No")))
				Drop(f, key, Files(tool));
			Assert.Equal(ico, key.Normal.Path);

			string lnk = Lnk("tool.lnk", tool, "--flag value");
			using (new Answer(Answer.Click("Yes")))
				Drop(f, Key(f, 1), Files(lnk));
			Assert.Equal(tool, Key(f, 1).Normal.Path);
			Assert.Equal("tool", Key(f, 1).Normal.Title);
			Assert.Equal("--flag value", Key(f, 1).Normal.Arguments);
			Assert.NotNull(Key(f, 1).Normal.Icon);
		}

		[Fact]
		public void AddItemFromKeyMenu()
		{
			MainForm f = NewForm();
			string tool = Script("tool.sh");

			using (new Answer(Answer.OpenFile(tool)))
				Menu(f, "menuSet_Click", Key(f, 5));

			Assert.Equal(tool, Key(f, 5).Normal.Path);
			Assert.Equal("tool", Key(f, 5).Normal.Title);
		}
	}
}
