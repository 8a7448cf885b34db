/*
 * Draws one launcher key as a button showing an Item's icon and its key character. It holds two
 * Items and two characters, one set for the normal state and one for shift, and ShiftState chooses
 * which set the Current properties, painting, editing and launching act on. ShiftLocked pins
 * ShiftState to true until the lock is cleared. SetData fills a slot from a dropped path or from
 * another Item and asks before overwriting; Remove clears the current slot; ExecItem starts the
 * target or opens its folder in the item's explorer program.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;

namespace LaUnch
{
	public class IconBox : Button
	{
		public bool HiddenIcon;
		public bool HiddenKeyText;
		public Brush TextBrush = Brushes.Black;
		public Point TextOffset = new Point(0, 0);
		public Point IconOffset = new Point(3, 3);
		/// <summary>
		/// IconSize is the side of the square at IconOffset that the icon is scaled into; a value
		/// below 32 switches painting to the small icon.
		/// </summary>
		public int IconSize = 32;


		public char NormalChar { get { return normalChar; } set { normalChar = value; } }
		public char ShiftChar { get { return shiftChar; } set { shiftChar = value; } }
		public char CurrentChar
		{
			get
			{
				if (ShiftState == false)
					return normalChar;
				else
					return shiftChar;
			}
			set
			{
				if (ShiftState == false)
					normalChar = value;
				else
					shiftChar = value;
			}
		}

		public Item Normal { get { return normal; } set { normal = value; } }
		public Item Shift { get { return shift; } set { shift = value; } }
		public Item CurrentItem
		{
			get
			{
				if (ShiftState == false)
					return normal;
				else
					return shift;
			}
			set
			{
				if (ShiftState == false)
					normal = value;
				else
					shift = value;
			}
		}

		public bool ShiftLocked
		{
			get { return shiftLocked; }
			set
			{
				// The lock is stored before ShiftState is assigned so the ShiftState setter sees
				// the new lock. Locking forces the state to true; unlocking with false goes
				// through the unlocked branch and drops the state to false.
				shiftLocked = value;
				ShiftState = value;
			}
		}
		public bool ShiftState
		{
			get { return shiftState; }
			set
			{
				// While locked, every assignment, even false, keeps the state true and repaints.
				// When unlocked, a repaint happens only if the value changes.
				if (ShiftLocked)
				{
					shiftState = true;
					this.Refresh();
				}
				else
				{
					if (value != shiftState)
					{
						shiftState = value;
						this.Refresh();
					}
				}
			}
		}

		private char normalChar, shiftChar;
		private Item normal, shift;
		private bool shiftLocked;
		private bool shiftState;

		#region 構築

		public IconBox()
		{
			normal = new Item();
			shift = new Item();
		}

		/// <summary>
		/// Keeps the given Items themselves, not copies, and loads their icons from IconPath or
		/// Path straight away.
		/// </summary>
		public IconBox(Item normalItem, Item shiftItem)
		{
			normal = normalItem;
			shift = shiftItem;

			normal.SetIcon();
			shift.SetIcon();
		}
		#endregion

		#region OnPaint
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (HiddenIcon == false)
			{
				Icon icon;
				// With IconSize 16 the small icon is drawn; at 32 or more the large one is drawn.
				if (IconSize < 32)
					icon = CurrentItem.SmallIcon;
				else
					icon = CurrentItem.Icon;

				if (icon != null)
				{
					e.Graphics.DrawIcon(icon,
						new Rectangle(IconOffset.X, IconOffset.Y, IconSize, IconSize));
				}
			}
			if (HiddenKeyText == false)
			{
				e.Graphics.DrawString(
					CurrentChar.ToString(),
					Font,
					TextBrush,
					TextOffset.X,
					TextOffset.Y);
			}
		}
		#endregion

		#region SetData
		public bool SetData(Item item)
		{
			return this.SetData(item, ShiftState);
		}

		public bool SetData(String path)
		{
			DialogResult r = DialogResult.Yes;
			// Only the slot for the current shift state is filled. A non-empty Path brings up a
			// prompt, and No returns false with nothing changed.
			if (String.Empty.Equals(CurrentItem.Path) == false)
				r = MessageBox.Show(this.Parent, "既にアイテムが登録されています。上書きしますか？",
					"上書きしちゃう？", MessageBoxButtons.YesNo);

			if (r == DialogResult.Yes)
			{
				// A .lnk path can be replaced by the shortcut's target, and the shortcut's
				// arguments are taken along with it.
				if (Path.GetExtension(path).Equals(".lnk"))
				{
					r = MessageBox.Show(this.Parent, "ファイルはショートカットファイルです。リンク元ファイルを登録しますか？",
						"ショートカットたどる？", MessageBoxButtons.YesNo);
					if (r == DialogResult.Yes)
					{
						ShellLink link = new ShellLink(path);
						path = link.TargetPath;
						CurrentItem.Arguments = link.Arguments;
						link.Dispose();
					}
				}
				this.CurrentItem.Path = path;
				// The icon is read from the resolved path, so an icon picked earlier is dropped, and
				// the title defaults to its file name without extension.
				this.CurrentItem.IconPath = "";
				this.CurrentItem.SetIcon(CurrentItem.Path, 0);
				this.CurrentItem.Title = Path.GetFileNameWithoutExtension(CurrentItem.Path);
				this.Invalidate();

				return true;
			}
			else
				return false;
		}

		public bool SetData(Item item, bool shifted)
		{
			DialogResult r = DialogResult.Yes;
			// The chosen Item object is kept and its fields are overwritten, so anything else
			// holding that reference sees the new values. Icon and SmallIcon end up shared with
			// the source.
			Item t = shifted ? shift : normal;

			if (t.Path != String.Empty)
				r = MessageBox.Show(this.Parent, "既にアイテムが登録されています。上書きしますか？",
					"上書きしちゃう？", MessageBoxButtons.YesNo);

			if (r == DialogResult.Yes)
			{
				t.Path = item.Path;
				t.Title = item.Title;
				t.Icon = item.Icon;
				t.SmallIcon = item.SmallIcon;
				t.IconPath = item.IconPath;
				t.IconNumber = item.IconNumber;
				// An icon is extracted again only when the source carried none, as happens with
				// Items loaded through XML where Icon is ignored; a picked IconPath is read then.
				if (t.Icon == null)
					t.SetIcon();
				t.Arguments = item.Arguments;
				t.WorkingDirectory = item.WorkingDirectory;
				t.OpenByExplorer = item.OpenByExplorer;
				t.WindowStyle = item.WindowStyle;
				t.ExplorerPath = item.ExplorerPath;
				t.ExplorerArgs = item.ExplorerArgs;
				Refresh();

				return true;
			}
			else
				return false;
		}
		#endregion

		#region Remove
		public bool Remove()
		{
			return Remove(false);
		}

		public bool Remove(bool showAttention)
		{
			// An empty slot counts as removed and no prompt is shown; false comes only from
			// declining the prompt.
			if (string.IsNullOrEmpty(CurrentItem.Path))
				return true;

			DialogResult r = DialogResult.Yes;
			if (showAttention)
			{
				r = MessageBox.Show(this.Parent, "削除しますか？",
					"削除しちゃう？", MessageBoxButtons.YesNo);
				if (r != DialogResult.Yes)
					return false;
			}

			CurrentItem.Clear();
			Invalidate();

			return true;
		}
		#endregion

		#region Exec
		public void ExecItem()
		{
			ProcessStartInfo info = new ProcessStartInfo();
			if (string.IsNullOrEmpty(CurrentItem.Path))
				return;

			// A folder, or any item marked OpenByExplorer, is shown through ExplorerPath with
			// ExplorerArgs, a comma, then the folder; for a file, its containing folder is used.
			// For example, Path C:\tools\a.exe with ExplorerArgs /e gives the arguments "/e,
			// C:\tools".
			if (Directory.Exists(CurrentItem.Path) || CurrentItem.OpenByExplorer)
			{
				info.FileName = CurrentItem.ExplorerPath;
				info.Arguments = CurrentItem.ExplorerArgs + ", ";
				if (File.Exists(CurrentItem.Path))
					info.Arguments += Path.GetDirectoryName(CurrentItem.Path);
				else
					info.Arguments += CurrentItem.Path;
				info.WorkingDirectory = CurrentItem.WorkingDirectory;
				info.WindowStyle = CurrentItem.WindowStyle;
			}
			else if (File.Exists(CurrentItem.Path))
			{
				info.FileName = CurrentItem.Path;
				info.Arguments = CurrentItem.Arguments;
				info.WorkingDirectory = CurrentItem.WorkingDirectory;
				info.WindowStyle = CurrentItem.WindowStyle;
			}

			// A start failure is caught and shown as a message box instead of reaching the caller.
			try
			{
				Process.Start(info);
			}
			catch
			{
				MessageBox.Show(this.Parent, "起動に失敗しました。", "Execution");
			}
		}
		#endregion
	}
}
