/*
 * Holds one launcher entry (target path, title, arguments, working folder, window style and how
 * folders are opened) together with its loaded icons, and reads those icons from files through
 * Win32 shell calls. The fields that describe the entry go to XML; the icons and the explorer
 * settings do not, so icons are rebuilt by SetIcon from IconPath or Path. Icon loading takes icons
 * embedded in the file when it has any and otherwise takes the icon the shell associates with the
 * file.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Xml.Serialization;
using System.Diagnostics;

namespace LaUnch
{
	public class Item : ICloneable
	{
		public string Title = "";
		public string Path = "";
		public string Arguments = "";
		public string WorkingDirectory = "";
		public bool OpenByExplorer = false;
		public ProcessWindowStyle WindowStyle;
		public uint IconNumber = 0;
		public string IconPath = "";

		/// <summary>
		/// Native icons cannot go to XML. ExplorerPath and ExplorerArgs are also left out, so a
		/// deserialized Item keeps the values that Clear sets in the constructor, such as
		/// explorer.exe.
		/// </summary>
		[XmlIgnore]
		public Icon Icon = null;
		[XmlIgnore]
		public Icon SmallIcon = null;
		[XmlIgnore]
		public string ExplorerPath = "";
		[XmlIgnore]
		public string ExplorerArgs = "";

		#region 文字列取得Clone構築

		public Item()
		{
			Clear();
		}

		/// <summary>
		/// Copies field by field. Icon and SmallIcon are references, so the clone and the source
		/// share the same Icon objects.
		/// </summary>
		private Item(Item src)
		{
			this.Title = src.Title;
			this.Path = src.Path;
			this.Icon = src.Icon;
			this.SmallIcon = src.SmallIcon;
			this.IconNumber = src.IconNumber;
			this.IconPath = src.IconPath;
			this.WorkingDirectory = src.WorkingDirectory;
			this.OpenByExplorer = src.OpenByExplorer;
			this.Arguments = src.Arguments;
			this.WindowStyle = src.WindowStyle;
			this.ExplorerPath = src.ExplorerPath;
			this.ExplorerArgs = src.ExplorerArgs;
		}

		public object Clone()
		{
			return new Item(this);
		}

		/// <summary>
		/// Resets every field to empty, except ExplorerPath, which goes back to explorer.exe
		/// because the folder-opening paths launch that program.
		/// </summary>
		public void Clear()
		{
			this.Title = "";
			this.Path = "";
			this.Icon = null;
			this.SmallIcon = null;
			IconNumber = 0;
			this.IconPath = "";
			this.WorkingDirectory = "";
			this.OpenByExplorer = false;
			this.Arguments = "";
			this.WindowStyle = ProcessWindowStyle.Normal;
			this.ExplorerPath = "explorer.exe";
			this.ExplorerArgs = "";
		}

		#endregion

		#region Dll Import
		[DllImport("Shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern uint ExtractIconEx(
			[MarshalAs(UnmanagedType.LPTStr)] string lpszFile,
			int nIconIndex,
			[MarshalAs(UnmanagedType.LPArray)] IntPtr[] phiconLarge,
			[MarshalAs(UnmanagedType.LPArray)] IntPtr[] phiconSmall,
			uint nIcons);

		[DllImport("User32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern bool DestroyIcon(IntPtr hIcon);

		[DllImport("shell32.dll")]
		private static extern IntPtr ExtractAssociatedIcon(
			IntPtr hInst, [MarshalAs(UnmanagedType.LPStr)]
			 StringBuilder lpIconPath, ref int lpiIcon);

		[DllImport("shell32.dll")]
		private static extern IntPtr FindExecutable(
			string lpFile, 
			string lpDirectory, 
			StringBuilder lpResult
			);

		#endregion

		#region 実行ファイル関連付け取得
		/// <summary>
		/// Asks the shell which program opens the file; FindExecutable reports success with a value
		/// above 32, and the buffer is trimmed of NUL characters. On failure a message box shows
		/// the code and an empty string is returned.
		/// </summary>
		private string getAssociatedExe(string path)
		{
			string r = "";
			StringBuilder s = new StringBuilder(511);
			long c = FindExecutable(System.IO.Path.GetFileName(path),
				System.IO.Path.GetDirectoryName(path), s).ToInt64();
			if (c > 32)
			{
				string removeString = "\0";
				r = s.ToString().Trim(removeString.ToCharArray());
			}
			else
			{
				MessageBox.Show("関連づけされたアプリケーションの取得に失敗しました。\nError : " + c.ToString());
				r = string.Empty;
			}

			return r;
		}
		#endregion

		#region アイコン取得
		public void SetIcon()
		{
			string targetPath;
			// A set IconPath means an icon was picked from it, at any index; otherwise the item's
			// own file is used.
			if (!String.IsNullOrEmpty(IconPath))
				targetPath = IconPath;
			else
				targetPath = Path;

			SetIcon(targetPath, IconNumber);
		}

		public void SetIcon(string itemPath, uint iconNumber)
		{
			if (String.IsNullOrEmpty(itemPath))
				return;

			string fileName = itemPath;
			int nIconIndex = -1;
			IntPtr[] iconTest = new IntPtr[1] { IntPtr.Zero };
			// With index -1 and no icons requested, the return value is used as the number of
			// icons the file holds. For example, a file with 3 icons and iconNumber 1 has all
			// three pairs extracted and the second pair kept.
			uint c = ExtractIconEx(fileName, nIconIndex, iconTest, new IntPtr[1] { IntPtr.Zero }, 0);

			if (c > 0)
			{
				// An index past the end, such as 5 for a file with 3 icons, gives the system error
				// icon and resets IconNumber to 0.
				if (iconNumber < c)
				{
					IntPtr[] large = new IntPtr[c];
					IntPtr[] small = new IntPtr[c];
					ExtractIconEx(itemPath, 0, large, small, c);

					// Clone copies each icon out of its native handle, so every extracted handle,
					// used or not, can be destroyed below.
					Icon = (Icon)Icon.FromHandle(large[iconNumber]).Clone();
					SmallIcon = (Icon)Icon.FromHandle(small[iconNumber]).Clone();
					this.IconNumber = iconNumber;
					foreach (IntPtr p in large)
					{
						DestroyIcon(p);
					}

					foreach (IntPtr p in small)
					{
						DestroyIcon(p);
					}
				}
				else
				{
					Icon = SystemIcons.Error;
					SmallIcon = SystemIcons.Error;
					IconNumber = 0;
				}
			}
			else
			{
				string associatedExePath = this.getAssociatedExe(itemPath);
				if (string.IsNullOrEmpty(associatedExePath))
				{
					this.IconPath = associatedExePath;
				}

				IntPtr hInst = Marshal.GetHINSTANCE(
					Assembly.GetExecutingAssembly().GetModules()[0]);
				int pnIcon = 0;
				// The buffer has room for the full path of the file that the icon comes from,
				// which the call writes back into it.
				IntPtr iconResult = ExtractAssociatedIcon(hInst,
					new StringBuilder(itemPath, 260), ref pnIcon);
				// The copy made by Clone lets the native handle be destroyed straight after; a file
				// that is gone gives no handle and so no icon.
				this.Icon = iconResult == IntPtr.Zero ? null : (Icon)Icon.FromHandle(iconResult).Clone();
				DestroyIcon(iconResult);
				this.SmallIcon = this.Icon;
			}
		}
		#endregion
	}
}
