/*
 * xUnit tests that check the input rules of the launcher: key-to-button mapping, hotkey id
 * packing, enum display names, option grid metadata, XML round-tripping of options, icon fallback,
 * the older option dialog and the single-instance check. Each test builds its own MainForm,
 * OptionData, Item or Option, or calls Program directly. Private members are reached through the
 * FormTest helpers Key, KeyUp, Call and Get. Modal dialogs are handled by an Answer callback that
 * clicks a button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace LaUnch.Tests
{
	/// <summary>
	/// The rules that the jobs rest on.
	/// </summary>
	public class RuleTests : FormTest
	{
		[Fact]
		public void KeysMapToTheirButtons()
		{
			MainForm f = NewForm();
			List<int> clicked = new List<int>();
			for (int i = 0; i < 40; ++i)
			{
				// Each handler gets its own copy of the index, because a capture of the shared
				// loop variable would make every handler add 40.
				int index = i;
				Key(f, i).Click += delegate { clicked.Add(index); };
			}
			// The expected list traces D1→0, D0→9, Q→10, P→19, A→20, Oemplus→29, Z→30, comma→37,
			// period→38 and question→39, so these thirteen keys give ten clicks. Ctrl+A, Alt+A and
			// F1 add nothing.
			Keys[] keys = { Keys.D1, Keys.D0, Keys.Q, Keys.P, Keys.A, Keys.Oemplus, Keys.Z, Keys.Oemcomma, Keys.OemPeriod, Keys.OemQuestion,
				Keys.Control | Keys.A, Keys.Alt | Keys.A, Keys.F1 };
			foreach (Keys k in keys)
			{
				f.Display();
				KeyUp(f, k);
			}
			Assert.Equal(new[] { 0, 9, 10, 19, 20, 29, 30, 37, 38, 39 }, clicked);

			// Once DisableExecByKey is set, A no longer clicks button 20, so the count stays at
			// ten.
			f.Option.DisableExecByKey = true;
			f.Display();
			KeyUp(f, Keys.A);
			Assert.Equal(10, clicked.Count);
		}

		[Fact]
		public void HotKeyIdAndLParamPackKeyAndModifiers()
		{
			MainForm f = NewForm();
			// The arguments sit in an array so that reflection can write the out values back into
			// args[3] and args[4].
			object[] args = { f.Handle, Keys.K, Enum.ToObject(typeof(MainForm).GetNestedType("KeyModifiers", System.Reflection.BindingFlags.NonPublic), 6), 0, IntPtr.Zero };
			typeof(MainForm).GetMethod("RegisterHotKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, args);
			// The id is modifiers << 8 | key: with modifiers 6 and K = 0x4B, that is 0x064B.
			Assert.Equal(0x064B, (int)args[3]);
			// lParam follows the WM_HOTKEY layout, with the key 0x4B in the high word and the
			// modifiers 6 in the low word.
			Assert.Equal((IntPtr)0x004B0006, (IntPtr)args[4]);

			// Only the registered hotkey's lParam toggles the window.
			Call(f, "WndProc", Message.Create(f.Handle, 0x0312, (IntPtr)0x064B, (IntPtr)0x004B0006));
			Assert.True(f.Visible);
			Call(f, "WndProc", Message.Create(f.Handle, 0x0312, (IntPtr)0x0320, (IntPtr)0x00200003));
			Assert.False(f.Visible);
		}

		[Fact]
		public void EnumDisplayNamesConvertBothWays()
		{
			// The converter maps each enum value to its Japanese display name and back, and still
			// accepts the plain member name, as "Top" shows.
			TypeConverter c = TypeDescriptor.GetConverter(typeof(PosInRect));
			Assert.Equal("右下", c.ConvertToString(PosInRect.RightBottom));
			Assert.Equal(PosInRect.LeftTop, c.ConvertFromString("左上"));
			Assert.Equal(PosInRect.Top, c.ConvertFromString("Top"));
			TypeConverter m = TypeDescriptor.GetConverter(typeof(HotKeyModifiers));
			Assert.Equal("Ctrl + Alt", m.ConvertToString(HotKeyModifiers.CtrlAlt));
			Assert.Equal(HotKeyModifiers.AltShift, m.ConvertFromString("Alt + Shift"));
		}

		[Fact]
		public void OptionsListUnderDisplayNamesWithCategoriesAndConverters()
		{
			OptionData o = new OptionData();
			// Properties come through the object's converter, filtered to browsable ones, as a
			// property grid would list them.
			PropertyDescriptorCollection props = TypeDescriptor.GetConverter(o).GetProperties(null, o, new Attribute[] { BrowsableAttribute.Yes });

			// Categories are compared in order of first appearance.
			Assert.Equal(new[] { "動作", "ホットキー", "アイテム", "アイコン", "キーテキスト", "ウィンドウ", "エクスプローラで開く" },
				props.Cast<PropertyDescriptor>().Select(p => p.Category).Distinct());
			Assert.DoesNotContain(props.Cast<PropertyDescriptor>(), p => p.Name.EndsWith("2") || p.Name == "KeyTextFontString");
			PropertyDescriptor pos = props["MousePointPosition"];
			Assert.Equal("マウスポイント位置", pos.DisplayName);
			Assert.Equal("動作", pos.Category);
			Assert.Equal("右下", pos.Converter.ConvertToString(pos.GetValue(o)));
			// The category filter picks out the item size.
			PropertyDescriptor size = props.Cast<PropertyDescriptor>().Single(p => p.Category == "アイテム" && p.DisplayName == "サイズ");
			size.SetValue(o, 48);
			Assert.Equal(48, o.ItemSize);
			Assert.NotNull(props["KeyTextFont"].GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
		}

		[Fact]
		public void ColoursAndFontGoThroughXmlAsStrings()
		{
			OptionData o = new OptionData();
			o.KeyTextColor = Color.Red;
			o.WindowBackColor = Color.FromArgb(1, 2, 3);
			o.KeyTextFont = new Font(FontFamily.GenericSerif, 12);
			XmlSerializer sr = new XmlSerializer(typeof(OptionData));
			StringWriter w = new StringWriter();
			sr.Serialize(w, o);

			OptionData r = (OptionData)sr.Deserialize(new StringReader(w.ToString()));

			Assert.Equal(Color.Red, r.KeyTextColor);
			// Compared as ARGB because Color equality also looks at how the colour was made, not
			// only its value.
			Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), r.WindowBackColor.ToArgb());
			// ItemBackColor is never set, so its default of white must survive the round trip.
			Assert.Equal(Color.White, r.ItemBackColor);
			Assert.Equal(o.KeyTextFont.Name, r.KeyTextFont.Name);
			Assert.Equal(12, r.KeyTextFont.Size);
		}

		[Fact]
		public void IconNumberBeyondTheFileShowsErrorIcon()
		{
			NewForm();
			Item item = new Item();
			item.Path = Ico("picture.ico");
			item.IconPath = item.Path;
			// Number 3 lies beyond the icons in the file, so the error icon is shown and the
			// number is reset to 0.
			item.IconNumber = 3;

			item.SetIcon();

			Assert.Same(SystemIcons.Error, item.Icon);
			Assert.Equal(0u, item.IconNumber);
		}

		[Fact]
		public void OlderOptionFormNamesHotKeyAndClosesWithOk()
		{
			Option o = new Option();
			TextBox hotKey = (TextBox)Get(o, "hotKey");

			using (new Answer(d =>
			{
				// A typed key is named by its KeyDown, and its character is not added.
				Call(hotKey, "WndProc", Message.Create(hotKey.Handle, 0x0100, (IntPtr)Keys.A, IntPtr.Zero));
				Call(hotKey, "WndProc", Message.Create(hotKey.Handle, 0x0102, (IntPtr)'a', IntPtr.Zero));
				return Answer.Click(d, "OK");
			}))
				Assert.Equal(DialogResult.OK, o.ShowDialog());
			Assert.Equal("A", hotKey.Text);
			o.Dispose();
		}

		[Fact]
		public void SecondCopyIsRefusedAndErrorsAreShown()
		{
			Type program = typeof(MainForm).Assembly.GetType("LaUnch.Program");
			ManualResetEvent held = new ManualResetEvent(false), done = new ManualResetEvent(false);
			// The mutex is created and released on its own thread, since only the owning thread
			// may release it. The held event makes Main run only once the name is taken.
			Thread first = new Thread(() => { Mutex m = new Mutex(true, "LaUnch"); held.Set(); done.WaitOne(); m.ReleaseMutex(); });
			first.Start();
			held.WaitOne();
			try
			{
				using (new Answer(Answer.Click("OK")))
					Call(program, "Main");
				Assert.Empty(Application.OpenForms.OfType<MainForm>());
			}
			finally
			{
				// Releasing the first thread in finally lets it free the mutex even when an
				// assertion fails.
				done.Set();
			}

			// The callback clicks only on a box titled LaUnch.
			using (new Answer(b => b.Text == "LaUnch" && Answer.Click(b, "OK")))
				Call(program, "Application_ThreadException", null, new ThreadExceptionEventArgs(new Exception("boom")));
		}
	}
}
