using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LaUnch.Tests
{
	/// <summary>
	/// Each test runs in a scratch folder of its own, which is the current folder, where MainForm
	/// keeps item.xml and option.xml.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		protected readonly string Dir;
		readonly List<Form> forms = new List<Form>();

		protected FormTest()
		{
			Dir = Path.Combine(Path.GetTempPath(), "launch-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			Directory.SetCurrentDirectory(Dir);
			// The explorer stand-in and the scripts made here are found on PATH.
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
			string path = Environment.GetEnvironmentVariable("PATH");
			if (!path.StartsWith(stubs))
				Environment.SetEnvironmentVariable("PATH", stubs + ":" + path);
		}

		public void Dispose()
		{
			foreach (Form f in forms)
			{
				// The pointer events are static, and a test makes more forms than the program does.
				MouseCapture.MouseMove -= (EventHandler<MouseCapture.MouseCaptureEventArgs>)Delegate.CreateDelegate(
					typeof(EventHandler<MouseCapture.MouseCaptureEventArgs>), f, "MouseCapture_MouseMove");
				f.Dispose();
			}
			Directory.SetCurrentDirectory(Path.GetTempPath());
		}

		/// <summary>
		/// A MainForm started as on a later run: option.xml is written first, so no welcome message.
		/// </summary>
		protected MainForm NewForm(Action<OptionData> options = null)
		{
			if (!File.Exists("option.xml"))
			{
				OptionData o = new OptionData();
				if (options != null)
					options(o);
				using (StreamWriter w = new StreamWriter("option.xml"))
					new XmlSerializer(typeof(OptionData)).Serialize(w, o);
			}
			return Track(new MainForm());
		}

		protected MainForm Track(MainForm f)
		{
			forms.Add(f);
			return f;
		}

		protected static IconBox Key(MainForm f, int index)
		{
			return ((IconBox[])Get(f, "appIcons"))[index];
		}

		protected static object Get(object o, string field)
		{
			return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		protected static object Call(object o, string method, params object[] args)
		{
			Type t = o as Type ?? o.GetType();
			MethodInfo m = null;
			foreach (MethodInfo mi in t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				if (mi.Name == method && mi.GetParameters().Length == args.Length)
					m = mi;
			try
			{
				return m.Invoke(o is Type ? null : o, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Opens the key's menu entry as if the menu had been shown on that key.
		/// </summary>
		protected static void Menu(MainForm f, string handler, IconBox key)
		{
			ContextMenu menu = (ContextMenu)Get(f, "appMenu");
			foreach (FieldInfo fi in typeof(ContextMenu).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
				if (fi.FieldType == typeof(Control))
					fi.SetValue(menu, key);
			Call(f, handler, menu, EventArgs.Empty);
		}

		protected static void KeyUp(MainForm f, Keys keys)
		{
			Call(f, "MainForm_KeyUp", f, new KeyEventArgs(keys));
		}

		protected static void Drop(MainForm f, IconBox key, IDataObject data)
		{
			Call(f, "IconBox_DragDrop", key, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
		}

		protected static DataObject Files(params string[] paths)
		{
			return new DataObject(DataFormats.FileDrop, paths);
		}

		protected string Script(string name, string body = "")
		{
			string path = Path.Combine(Dir, name);
			File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
			Process.Start("chmod", "+x " + path).WaitForExit();
			return path;
		}

		/// <summary>
		/// A script that writes its arguments to NAME.out in the scratch folder.
		/// </summary>
		protected string Recorder(string name)
		{
			return Script(name, "echo \"$@\" > \"" + Path.Combine(Dir, name) + ".out\"");
		}

		protected static string WaitFor(string path)
		{
			for (int i = 0; i < 100 && !(File.Exists(path) && new FileInfo(path).Length > 0); ++i)
			{
				Thread.Sleep(50);
				Application.DoEvents();
			}
			return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
		}

		protected string Ico(string name)
		{
			string path = Path.Combine(Dir, name);
			using (FileStream s = File.Create(path))
				(new System.Drawing.Icon(typeof(MainForm).Assembly.GetManifestResourceStream("LaUnch.launch.ico"))).Save(s);
			return path;
		}

		/// <summary>
		/// A shortcut in the Shell Link format: header, an ID list, LinkInfo with the local base
		/// path (ANSI), and the arguments as Unicode string data.
		/// </summary>
		protected string Lnk(string name, string target, string arguments)
		{
			string path = Path.Combine(Dir, name);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				w.Write(0x4C);
				w.Write(new byte[16]);
				w.Write(0x01 | 0x02 | 0x20 | 0x80);
				w.Write(new byte[76 - 24]);
				w.Write((ushort)4);
				w.Write(new byte[4]);
				byte[] basePath = Encoding.UTF8.GetBytes(target + "\0");
				w.Write(0x1C + basePath.Length + 1);
				w.Write(0x1C);
				w.Write(1);
				w.Write(0);
				w.Write(0x1C);
				w.Write(0);
				w.Write(0x1C + basePath.Length);
				w.Write(basePath);
				w.Write((byte)0);
				w.Write((ushort)arguments.Length);
				w.Write(Encoding.Unicode.GetBytes(arguments));
			}
			return path;
		}
	}

	/// <summary>
	/// Answers the dialogs that a call opens, one step at a time: each step is tried on the
	/// newest open form until it says it has handled it.
	/// </summary>
	public sealed class Answer : IDisposable
	{
		readonly Queue<Func<Form, bool>> steps;
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		readonly DateTime started = DateTime.Now;

		public Answer(params Func<Form, bool>[] steps)
		{
			this.steps = new Queue<Func<Form, bool>>(steps);
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form top = null;
				foreach (Form f in Application.OpenForms)
					if (f.Visible && f.Modal)
						top = f;
				// A dialog that no step answers is closed after a while, so the test fails instead of
				// hanging.
				if (top != null && DateTime.Now - started > TimeSpan.FromSeconds(20))
					top.Close();
				else if (top != null && this.steps.Count > 0 && this.steps.Peek()(top))
					this.steps.Dequeue();
				if (this.steps.Count == 0 && top == null)
					timer.Stop();
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Stop();
			Assert.Empty(steps);
		}

		/// <summary>
		/// A step that clicks the button with this text or name, if the form has one.
		/// </summary>
		public static Func<Form, bool> Click(string button)
		{
			return f => Click(f, button);
		}

		public static bool Click(Control c, string button)
		{
			Control b = Find(c, x => x is Button && (x.Text == button || x.Name == button));
			if (b == null)
				return false;
			// Later, from the message loop, so that a dialog that the click opens does not stop the
			// timer that answers it.
			b.BeginInvoke((Action)((Button)b).PerformClick);
			return true;
		}

		/// <summary>
		/// A step for the Mono file dialog: types the file name and opens it.
		/// </summary>
		public static Func<Form, bool> OpenFile(string path)
		{
			return f =>
			{
				Control name = Find(f, x => x is ComboBox && ((ComboBox)x).DropDownStyle == ComboBoxStyle.DropDown && !(x.GetType().Name == "DirComboBox"));
				if (name == null)
					return false;
				name.Text = path;
				return Click(f, "Open");
			};
		}

		public static Control Find(Control c, Func<Control, bool> match)
		{
			foreach (Control k in c.Controls)
			{
				if (match(k))
					return k;
				Control r = Find(k, match);
				if (r != null)
					return r;
			}
			return null;
		}
	}
}
