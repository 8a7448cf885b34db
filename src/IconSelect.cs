/*
 * Dialog that lists every icon in one file as a 32-pixel, 32-bit image and lets the user pick one.
 * The constructor shows the given file and preselects the given index; the "…" button swaps in
 * another file, reloads the list and selects its first icon. OK and Cancel only set the dialog
 * result, so the caller reads the choice afterwards through GetIconInfo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LaUnch
{
	/// <summary>
	/// Picks one of the icons that a file holds.
	/// </summary>
	public class IconSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox path;
		private System.Windows.Forms.Button fileRef;
		private System.Windows.Forms.ListView icons;
		private System.Windows.Forms.ImageList iconImages;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.ComponentModel.IContainer components;

		public IconSelect(string iconPath, uint number)
		{
			InitializeComponent();

			path.Text = iconPath;
			LoadIcons();
			// An index past the last icon, which includes any index for a file with no icons,
			// leaves nothing selected, and GetIconInfo then reports 0.
			if (number < icons.Items.Count)
				icons.Items[(int)number].Selected = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.path = new System.Windows.Forms.TextBox();
			this.fileRef = new System.Windows.Forms.Button();
			this.icons = new System.Windows.Forms.ListView();
			this.iconImages = new System.Windows.Forms.ImageList(this.components);
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "ファイル(&F) :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// path
			// 
			this.path.Location = new System.Drawing.Point(80, 8);
			this.path.Name = "path";
			this.path.ReadOnly = true;
			this.path.Size = new System.Drawing.Size(232, 19);
			this.path.TabIndex = 1;
			// 
			// fileRef
			// 
			this.fileRef.Location = new System.Drawing.Point(312, 8);
			this.fileRef.Name = "fileRef";
			this.fileRef.Size = new System.Drawing.Size(24, 19);
			this.fileRef.TabIndex = 2;
			this.fileRef.Text = "…";
			this.fileRef.Click += new System.EventHandler(this.fileRef_Click);
			// 
			// icons
			// 
			this.icons.HideSelection = false;
			this.icons.LargeImageList = this.iconImages;
			this.icons.Location = new System.Drawing.Point(8, 40);
			this.icons.MultiSelect = false;
			this.icons.Name = "icons";
			this.icons.Size = new System.Drawing.Size(328, 144);
			this.icons.TabIndex = 3;
			// 
			// iconImages
			// 
			this.iconImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iconImages.ImageSize = new System.Drawing.Size(32, 32);
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(136, 192);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(96, 24);
			this.ok.TabIndex = 4;
			this.ok.Text = "OK";
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(240, 192);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(96, 24);
			this.cancel.TabIndex = 5;
			this.cancel.Text = "キャンセル";
			// 
			// IconSelect
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(344, 224);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.path);
			this.Controls.Add(this.fileRef);
			this.Controls.Add(this.icons);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IconSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "アイコンの変更";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Lists the icons of the file in path, counted and extracted as Item.SetIcon does.
		/// </summary>
		private void LoadIcons()
		{
			icons.Items.Clear();
			iconImages.Images.Clear();
			if (String.IsNullOrEmpty(path.Text))
				return;

			// The call with index -1 gives the count that sizes both handle arrays; a count of 0
			// leaves the list empty.
			uint c = Item.ExtractIconEx(path.Text, -1, new IntPtr[1] { IntPtr.Zero }, new IntPtr[1] { IntPtr.Zero }, 0);
			if (c == 0)
				return;

			IntPtr[] large = new IntPtr[c];
			IntPtr[] small = new IntPtr[c];
			Item.ExtractIconEx(path.Text, 0, large, small, c);
			for (int i = 0; i < c; ++i)
			{
				// The image list gets a clone, so its image does not rely on the handle destroyed
				// two lines below.
				iconImages.Images.Add((Icon)Icon.FromHandle(large[i]).Clone());
				icons.Items.Add(i.ToString(), i);
				Item.DestroyIcon(large[i]);
				Item.DestroyIcon(small[i]);
			}
		}

		private void fileRef_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog op = new OpenFileDialog())
			{
				op.Filter = "アイコンファイル(*.ico;*.exe;*.dll)|*.ico;*.exe;*.dll|すべてのファイル(*.*)|*.*";
				op.FilterIndex = 1;
				op.Title = "アイコンファイルの選択";
				op.RestoreDirectory = true;
				if (op.ShowDialog() == DialogResult.OK)
				{
					path.Text = op.FileName;
					LoadIcons();
					if (icons.Items.Count > 0)
						icons.Items[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Returns the file and the index of the selected icon, 0 when none is selected.
		/// </summary>
		public void GetIconInfo(ref string iconPath, ref uint number)
		{
			iconPath = path.Text;
			number = 0;
			if (icons.SelectedIndices.Count > 0)
				number = (uint)icons.SelectedIndices[0];
		}
	}
}
