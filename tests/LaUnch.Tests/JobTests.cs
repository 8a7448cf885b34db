/*
 * Drives a real MainForm through its private handlers by reflection, with each test in a fresh
 * scratch folder from FormTest. Answer steps reply to the dialogs raised along the way, and
 * disposing an Answer asserts that every expected dialog actually appeared. Launches are checked
 * through recorder scripts whose .out files WaitFor reads back. Pointer behaviour is checked
 * through Pump, which lets MouseCapture's timer run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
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
			// No option.xml exists yet, so the form is built directly rather than through NewForm,
			// and the first-run welcome message is answered with OK.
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
		public void StartSurvivesPointerMovedWhileItemMessageIsUp()
		{
			string note = Script("note.txt");
			MainForm f = NewForm();
			Drop(f, Key(f, 0), Files(note));
			f.SaveItemData();
			// Recreating the file drops the executable bit that Script set, so the key now holds a
			// plain document.
			File.Delete(note);
			File.WriteAllText(note, "a document");

			// With no program for the document on PATH, its message comes from the constructor,
			// before the options are read.
			string path = Environment.GetEnvironmentVariable("PATH");
			// Only the first PATH entry, the stubs folder that FormTest prepended, is kept.
			Environment.SetEnvironmentVariable("PATH", path.Split(':')[0]);
			try
			{
				// The first step moves the pointer to a point sure to differ from the current one,
				// so MouseCapture's timer raises MouseMove while the message is still open; the
				// second step closes the message.
				using (new Answer(m => { Point p = Cursor.Position; Cursor.Position = new Point(p.X == 100 ? 101 : 100, 100); return true; },
						Answer.Click("OK")))
					f = NewForm();
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}
			Assert.True(f.Visible);
		}

		[Fact]
		public void DropRegistersFileOnEitherLayerAndFollowsShortcut()
		{
			MainForm f = NewForm();
			string ico = Ico("picture.ico");
			string tool = Script("tool.sh");
			IconBox key = Key(f, 0);

			Drop(f, key, Files(ico));
			// With ShiftState set, the drop fills the key's Shift item and leaves Normal
			// untouched.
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
			// Key 1 is empty, yet disposing the Answer demands that this Yes be used, so dropping
			// a shortcut opens a question of its own.
			using (new Answer(Answer.Click("Yes")))
				Drop(f, Key(f, 1), Files(lnk));
			// The key stores the shortcut's target, not the .lnk file, and takes its title from
			// the target's file name and its arguments from the link.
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

			// menuSet_Click opens the file dialog, and the step fills it with the script's path.
			using (new Answer(Answer.OpenFile(tool)))
				Menu(f, "menuSet_Click", Key(f, 5));

			Assert.Equal(tool, Key(f, 5).Normal.Path);
			Assert.Equal("tool", Key(f, 5).Normal.Title);
		}

		[Fact]
		public void LaunchByKeyAndShiftKeyAndFolderInExplorer()
		{
			string explorer = Recorder("explorer.sh");
			MainForm f = NewForm(o => o.ExplorerPath = explorer);
			string normal = Recorder("normal.sh");
			string shifted = Recorder("shifted.sh");
			// Key 10 answers Keys.Q and key 39 answers Keys.OemQuestion in the KeyUp calls below;
			// dropping Dir gives key 39 a folder.
			Drop(f, Key(f, 10), Files(normal));
			Key(f, 10).Normal.Arguments = "one";
			Key(f, 10).ShiftState = true;
			Drop(f, Key(f, 10), Files(shifted));
			Key(f, 10).Shift.Arguments = "two";
			Drop(f, Key(f, 39), Files(Dir));

			f.Display();
			KeyUp(f, Keys.Q);
			Assert.Equal("one", WaitFor(normal + ".out"));
			Assert.False(f.Visible);

			f.Display();
			KeyUp(f, Keys.Q | Keys.Shift);
			Assert.Equal("two", WaitFor(shifted + ".out"));

			f.Display();
			KeyUp(f, Keys.OemQuestion);
			// With the default ExplorerArgs the recorder's line is a comma, a space and the
			// folder; with ExplorerArgs /e the same line starts with /e.
			Assert.Equal(", " + Dir, WaitFor(explorer + ".out"));
		}

		[Fact]
		public void CtrlDragMovesItemToAnotherKey()
		{
			MainForm f = NewForm(o => o.IconSize = 16);
			string tool = Script("tool.sh");
			Drop(f, Key(f, 0), Files(tool));
			Key(f, 0).Normal.OpenByExplorer = true;
			Item dragged = (Item)Key(f, 0).Normal.Clone();

			DragEventArgs enter = new DragEventArgs(new DataObject(dragged), 0, 0, 0, DragDropEffects.Move, DragDropEffects.None);
			Call(f, "IconBox_DragEnter", Key(f, 5), enter);
			Assert.Equal(DragDropEffects.Move, enter.Effect);
			Drop(f, Key(f, 5), new DataObject(dragged));

			Assert.Equal(tool, Key(f, 5).Normal.Path);
			Assert.Equal("tool", Key(f, 5).Normal.Title);
			Assert.NotNull(Key(f, 5).Normal.Icon);
			// Below 32 pixels the key draws the small icon.
			Assert.NotNull(Key(f, 5).Normal.SmallIcon);
			Assert.True(Key(f, 5).Normal.OpenByExplorer);

			// A Ctrl+click drags the item over the slot it came from, which takes no move, so the
			// source is not cleared.
			typeof(MainForm).GetField("dragItem", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, Key(f, 5).Normal);
			DragEventArgs self = new DragEventArgs(new DataObject(Key(f, 5).Normal.Clone()), 0, 0, 0, DragDropEffects.Move, DragDropEffects.None);
			Call(f, "IconBox_DragEnter", Key(f, 5), self);
			Assert.Equal(DragDropEffects.None, self.Effect);

			// An item as item.xml holds it, with no icon but a picked one in IconPath.
			Item loaded = new Item();
			loaded.Path = tool;
			loaded.IconPath = Ico("picked.ico");
			// Key 0 still holds the tool, so the overwrite question is answered Yes.
			using (new Answer(Answer.Click("Yes")))
				Drop(f, Key(f, 0), new DataObject(loaded));
			Assert.Equal(16, Key(f, 0).Normal.Icon.Width);
		}

		[Fact]
		public void RemoveOneItemAndClearAll()
		{
			MainForm f = NewForm();
			string tool = Script("tool.sh");
			Drop(f, Key(f, 0), Files(tool));
			Drop(f, Key(f, 1), Files(tool));
			Key(f, 1).ShiftState = true;
			Drop(f, Key(f, 1), Files(tool));
			Key(f, 1).ShiftState = false;

			Menu(f, "menuRemove_Click", Key(f, 0));
			Assert.Equal("", Key(f, 0).Normal.Path);
			Assert.Equal(tool, Key(f, 1).Normal.Path);

			using (new Answer(Answer.Click("No")))
				Call(f, "menuAllClearData_Click", f, EventArgs.Empty);
			Assert.Equal(tool, Key(f, 1).Shift.Path);

			using (new Answer(Answer.Click("Yes")))
				Call(f, "menuAllClearData_Click", f, EventArgs.Empty);
			Assert.Equal("", Key(f, 1).Normal.Path);
			Assert.Equal("", Key(f, 1).Shift.Path);
		}

		[Fact]
		public void PropertiesEditItemAndChangeIcon()
		{
			string explorer = Recorder("explorer.sh");
			MainForm f = NewForm(o => { o.ExplorerPath = explorer; o.ExplorerArgs = "/e"; });
			string tool = Script("tool.sh");
			string ico = Ico("other.ico");
			IconBox key = Key(f, 3);
			Drop(f, key, Files(tool));
			Icon before = key.Normal.Icon;

			// Each step checks the newest dialog's type and returns false otherwise, so it waits
			// until its own dialog is on top. The order is Property, then IconSelect, then its
			// file dialog, back to IconSelect, and finally Property for the folder button and the
			// edits.
			using (new Answer(
				p => p is Property && Answer.Click(p, "changeIcon"),
				s => s is IconSelect && Answer.Click(s, "fileRef"),
				Answer.OpenFile(ico),
				s => s is IconSelect && Answer.Click(s, "OK"),
				p => p is Property && Answer.Click(p, "openItemDir"),
				p =>
				{
					if (!(p is Property))
						return false;
					Answer.Find(p, c => c.Name == "title").Text = "Renamed";
					Answer.Find(p, c => c.Name == "arguments").Text = "-x";
					Answer.Find(p, c => c.Name == "workingDirectory").Text = Dir;
					((ComboBox)Answer.Find(p, c => c.Name == "windowStyle")).SelectedIndex = 2;
					((CheckBox)Answer.Find(p, c => c.Name == "openByExplorer")).Checked = true;
					return Answer.Click(p, "ok");
				}))
				Menu(f, "menuProperty_Click", key);

			Assert.Equal("Renamed", key.Normal.Title);
			Assert.Equal(tool, key.Normal.Path);
			Assert.Equal("-x", key.Normal.Arguments);
			Assert.Equal(Dir, key.Normal.WorkingDirectory);
			// Index 2 of the windowStyle list maps to ProcessWindowStyle.Minimized.
			Assert.Equal(System.Diagnostics.ProcessWindowStyle.Minimized, key.Normal.WindowStyle);
			Assert.True(key.Normal.OpenByExplorer);
			Assert.Equal(ico, key.Normal.IconPath);
			Assert.NotSame(before, key.Normal.Icon);
			Assert.Equal("Renamed", ((ToolTip)Get(f, "appTips")).GetToolTip(key));
			// This output comes from the openItemDir button pressed inside the dialog, with
			// ExplorerArgs /e and the script's folder.
			Assert.Equal("/e, " + Dir, WaitFor(explorer + ".out"));

			// The picked icon, index 0 of the 16-pixel .ico, and not the script's own 32-pixel
			// one, is what the next start loads.
			f.SaveItemData();
			// option.xml already exists, so NewForm leaves it as it is, and the second form loads
			// the saved items.
			Assert.Equal(16, Key(NewForm(), 3).Normal.Icon.Width);
		}

		[Fact]
		public void OpenItemFolderFromKeyMenu()
		{
			string explorer = Recorder("explorer.sh");
			MainForm f = NewForm(o => { o.ExplorerPath = explorer; o.ExplorerArgs = "/e"; });
			Drop(f, Key(f, 2), Files(Script("tool.sh")));

			Menu(f, "menuOpenItemDir_Click", Key(f, 2));

			Assert.Equal("/e, " + Dir, WaitFor(explorer + ".out"));
		}

		[Fact]
		public void ShiftLockAndWindowLock()
		{
			MainForm f = NewForm();

			Call(f, "menuShiftLock_Click", f, EventArgs.Empty);
			Assert.True(f.ShiftLock);
			Assert.True(Key(f, 7).ShiftState);
			// Releasing Shift does not clear the shift state while ShiftLock is on; a double-click
			// on the form turns the lock off.
			KeyUp(f, Keys.ShiftKey);
			Assert.True(Key(f, 7).ShiftState);
			Call(f, "MainForm_DoubleClick", f, EventArgs.Empty);
			Assert.False(f.ShiftLock);
			Assert.False(Key(f, 7).ShiftState);

			Call(f, "menuWindowLock_Click", f, EventArgs.Empty);
			Assert.True(f.ShowLocked);
			// While ShowLocked is on, Escape leaves the window shown; the second menu click turns
			// the lock off again.
			KeyUp(f, Keys.Escape);
			Assert.True(f.Visible);
			Call(f, "menuWindowLock_Click", f, EventArgs.Empty);
			KeyUp(f, Keys.Escape);
			Assert.False(f.Visible);
		}

		[Fact]
		public void ItemsSavedAndLoadedWithIcons()
		{
			MainForm f = NewForm();
			// A fresh form has an empty Shift path on all 40 keys.
			Assert.All(Enumerable.Range(0, 40), i => Assert.Equal("", Key(f, i).Shift.Path));
			string ico = Ico("picture.ico");
			string tool = Script("tool.sh");
			Drop(f, Key(f, 12), Files(ico));
			Key(f, 12).ShiftState = true;
			Drop(f, Key(f, 12), Files(tool));
			string gone = Script("gone.sh");
			Drop(f, Key(f, 14), Files(gone));
			f.SaveItemData();
			File.Delete(gone);

			// A file that is gone by the next start is named in a message and leaves its key
			// without an icon.
			MainForm g;
			// The message that names the missing file is answered OK.
			using (new Answer(Answer.Click("OK")))
				g = NewForm();
			Assert.Equal(ico, Key(g, 12).Normal.Path);
			Assert.Equal("picture", Key(g, 12).Normal.Title);
			Assert.NotNull(Key(g, 12).Normal.Icon);
			Assert.Equal(tool, Key(g, 12).Shift.Path);
			Assert.Equal("tool", Key(g, 12).Shift.Title);
			Assert.NotNull(Key(g, 12).Shift.Icon);
			Assert.Equal("", Key(g, 13).Normal.Path);
			Assert.Equal(gone, Key(g, 14).Normal.Path);
			Assert.Null(Key(g, 14).Normal.Icon);
		}

		[Fact]
		public void OptionsDialogAppliesAndSaves()
		{
			MainForm f = NewForm();

			using (new Answer(o =>
			{
				if (!(o is OptionWindow))
					return false;
				// The step sets values on the data the window hands out and then clicks OK; the
				// asserts below show the values applied.
				OptionData d = ((OptionWindow)o).GetOptionData();
				d.ItemSize = 48;
				d.WindowBackColor = Color.Navy;
				d.ClearWindowBackground = false;
				d.HiddenTrayIcon = true;
				d.ExplorerArgs = "/root";
				return Answer.Click(o, "OK");
			}))
				Call(f, "menuOption_Click", f, EventArgs.Empty);

			Assert.Equal(48, Key(f, 0).Width);
			// With ItemSize 48 the expected width works out to 20 + 500 + 45 = 565 pixels.
			Assert.Equal(10 * 2 + 50 * 10 + 15 * 3, f.Width);
			Assert.Equal(Color.Navy, f.BackColor);
			Assert.False(((NotifyIcon)Get(f, "notifyIcon")).Visible);
			Assert.Equal("/root", Key(f, 39).Shift.ExplorerArgs);

			// The second form reads option.xml as the dialog saved it, since NewForm does not
			// rewrite an existing file.
			MainForm g = NewForm();
			Assert.Equal(48, g.Option.ItemSize);
			Assert.Equal(Color.Navy, g.Option.WindowBackColor);
			Assert.Equal(48, Key(g, 0).Width);
		}

		/// <summary>
		/// One overload passes the value itself, for a set; the other passes a reference that the
		/// call fills, for a get.
		/// </summary>
		[DllImport("winapi")]
		static extern bool SystemParametersInfo(uint action, uint param, IntPtr value, uint winIni);
		[DllImport("winapi")]
		static extern bool SystemParametersInfo(uint action, uint param, ref int value, uint winIni);

		[Fact]
		public void ShowByHotKeyTrayAndScreenCorner()
		{
			MainForm f = NewForm();
			// The system's foreground lock timeout, lifted while the window comes forward.
			SystemParametersInfo(0x2001, 0, (IntPtr)12345, 0);
			Size screen = SystemInformation.PrimaryMonitorSize;
			Message hotkey = Message.Create(f.Handle, 0x0312, (IntPtr)0x0320, (IntPtr)0x00200003);

			// The form starts shown, so the first hotkey hides it and the second shows it again,
			// at the bottom-right corner of the primary screen.
			Call(f, "WndProc", hotkey);
			Assert.False(f.Visible);
			Call(f, "WndProc", hotkey);
			Assert.True(f.Visible);
			Assert.Equal(new Point(screen.Width - f.Width, screen.Height - f.Height), f.Location);
			int timeout = 0;
			SystemParametersInfo(0x2000, 0, ref timeout, 0);
			// Reading back 12345 after the show means the lifted timeout was put back.
			Assert.Equal(12345, timeout);

			f.Hide();
			Call(f, "notifyIcon_Click", f, EventArgs.Empty);
			Assert.True(f.Visible);

			f.Hide();
			// With the pointer in the middle of the screen the window stays hidden; in the
			// bottom-right corner it shows.
			Cursor.Position = new Point(screen.Width / 2, screen.Height / 2);
			Pump();
			Assert.False(f.Visible);
			Cursor.Position = new Point(screen.Width - 1, screen.Height - 1);
			Pump();
			Assert.True(f.Visible);

			f.Option.MousePointPosition = PosInRect.LeftTop;
			f.Hide();
			Cursor.Position = new Point(0, 0);
			Pump();
			Assert.Equal(new Point(0, 0), f.Location);

			f.Option.UseMousePoint = false;
			f.Hide();
			// The pointer is already at (0, 0) from the step above, and MouseCapture raises
			// MouseMove only on a change, so the pointer is moved away first; with UseMousePoint
			// off, the corner then shows nothing.
			Cursor.Position = new Point(screen.Width / 2, 1);
			Cursor.Position = new Point(0, 0);
			Pump();
			Assert.False(f.Visible);

			f.Option.WindowLocation = WindowLocation.FixedCenterScreen;
			f.Display();
			Assert.Equal(new Point((screen.Width - f.Width) / 2, (screen.Height - f.Height) / 2), f.Location);
		}

		[Fact]
		public void HotKeyWithNoShowAtHotKeyTakesKeysUnseen()
		{
			MainForm f = NewForm(o => o.NoShowAtHotKey = true);
			string tool = Recorder("tool.sh");
			Drop(f, Key(f, 10), Files(tool));
			f.Hide();

			Call(f, "WndProc", Message.Create(f.Handle, 0x0312, (IntPtr)0x0320, (IntPtr)0x00200003));
			// With NoShowAtHotKey the hotkey makes the window visible but at opacity 0, and the
			// window still takes keys.
			Assert.True(f.Visible);
			Assert.Equal(0, f.Opacity);
			KeyUp(f, Keys.Q);
			Assert.NotNull(WaitFor(tool + ".out"));

			f.Display();
			Assert.Equal(0.9, f.Opacity, 3);
		}

		static void Pump()
		{
			// Ten rounds of 30 ms give about 300 ms of message processing, which spans several
			// ticks of MouseCapture's 50 ms timer.
			for (int i = 0; i < 10; ++i)
			{
				System.Threading.Thread.Sleep(30);
				Application.DoEvents();
			}
		}

		[Fact]
		public void HideByEscapeFocusLossAndPointerLeaving()
		{
			MainForm f = NewForm();

			KeyUp(f, Keys.Escape);
			Assert.False(f.Visible);

			f.Display();
			Call(f, "MainForm_Deactivate", f, EventArgs.Empty);
			Assert.False(f.Visible);

			f.Display();
			Cursor.Position = new Point(0, 0);
			Pump();
			// The pointer is parked at (0, 0) and pumped before the leave handler runs; the window
			// then hides.
			Call(f, "MainForm_MouseLeave", f, EventArgs.Empty);
			Assert.False(f.Visible);

			f.ShowLocked = true;
			Call(f, "MainForm_Deactivate", f, EventArgs.Empty);
			Assert.True(f.Visible);
		}

		[Fact]
		public void ExitReleasesHotKeyHidesTrayAndSavesItems()
		{
			MainForm f = NewForm();
			string tool = Script("tool.sh");
			Drop(f, Key(f, 4), Files(tool));

			Call(f, "menuExit_Click", f, EventArgs.Empty);

			Assert.False(((NotifyIcon)Get(f, "notifyIcon")).Visible);
			Assert.Contains(tool, File.ReadAllText("item.xml"));
		}
	}
}
