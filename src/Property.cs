/*
 * A dialog for viewing and editing one launcher Item. The constructor fills the text boxes, check
 * box and window-style list from the Item, and GetData writes them back into that same Item
 * object. Icon changes made through the browse and change-icon buttons go into the Item straight
 * away and are redrawn in the icon box, and another button opens the item's folder with the item's
 * explorer program.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace LaUnch
{
	public class Property : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button changeIcon;
		private System.Windows.Forms.Button openItemDir;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.PictureBox icon;
		private System.Windows.Forms.TextBox title;
		private System.Windows.Forms.TextBox path;
		private System.Windows.Forms.TextBox workingDirectory;
		private System.Windows.Forms.TextBox arguments;
		private System.Windows.Forms.Button dirRef;
		private System.Windows.Forms.CheckBox openByExplorer;
		private System.Windows.Forms.ComboBox windowStyle;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.PictureBox systemIcon;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox1;

		/// <summary>
		/// Replaced by the Item passed to the constructor, so edits are written into that object
		/// and not into a copy.
		/// </summary>
		private Item item = new Item();
		private Icon sysIco = SystemIcons.Information;

		/// <summary>
		/// InitializeComponent must run first because SetData writes into the controls it creates;
		/// the caption puts the key character in quotes.
		/// </summary>
		public Property(Item src, char key)
		{
			InitializeComponent();

			SetData(src);
			this.Text = "\"" + key + "\" キーのアイテムプロパティ";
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
			this.icon = new System.Windows.Forms.PictureBox();
			this.title = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.path = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.workingDirectory = new System.Windows.Forms.TextBox();
			this.arguments = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.windowStyle = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.changeIcon = new System.Windows.Forms.Button();
			this.openItemDir = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.dirRef = new System.Windows.Forms.Button();
			this.openByExplorer = new System.Windows.Forms.CheckBox();
			this.systemIcon = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.systemIcon)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// icon
			// 
			this.icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.icon.Location = new System.Drawing.Point(8, 8);
			this.icon.Name = "icon";
			this.icon.Size = new System.Drawing.Size(64, 64);
			this.icon.TabIndex = 0;
			this.icon.TabStop = false;
			this.icon.Paint += new System.Windows.Forms.PaintEventHandler(this.icon_Paint);
			// 
			// title
			// 
			this.title.Location = new System.Drawing.Point(192, 8);
			this.title.Name = "title";
			this.title.Size = new System.Drawing.Size(256, 19);
			this.title.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(88, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 24);
			this.label1.TabIndex = 1;
			this.label1.Text = "タイトル(&T) :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// path
			// 
			this.path.Location = new System.Drawing.Point(192, 32);
			this.path.Name = "path";
			this.path.Size = new System.Drawing.Size(232, 19);
			this.path.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(88, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 24);
			this.label2.TabIndex = 3;
			this.label2.Text = "ファイルのパス(&F) :";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// workingDirectory
			// 
			this.workingDirectory.Location = new System.Drawing.Point(192, 104);
			this.workingDirectory.Name = "workingDirectory";
			this.workingDirectory.Size = new System.Drawing.Size(256, 19);
			this.workingDirectory.TabIndex = 9;
			// 
			// arguments
			// 
			this.arguments.Location = new System.Drawing.Point(192, 80);
			this.arguments.Name = "arguments";
			this.arguments.Size = new System.Drawing.Size(256, 19);
			this.arguments.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(88, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 24);
			this.label3.TabIndex = 8;
			this.label3.Text = "作業フォルダ(&D) :";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(88, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 24);
			this.label4.TabIndex = 6;
			this.label4.Text = "パラメータ(&P) :";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// windowStyle
			// 
			this.windowStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.windowStyle.Items.AddRange(new object[] {
															 "通常のウィンドウ",
															 "最大化",
															 "最小化"});
			this.windowStyle.Location = new System.Drawing.Point(192, 128);
			this.windowStyle.Name = "windowStyle";
			this.windowStyle.Size = new System.Drawing.Size(256, 20);
			this.windowStyle.TabIndex = 11;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(88, 128);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 24);
			this.label5.TabIndex = 10;
			this.label5.Text = "実行時サイズ(&S) :";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// changeIcon
			// 
			this.changeIcon.Location = new System.Drawing.Point(8, 80);
			this.changeIcon.Name = "changeIcon";
			this.changeIcon.Size = new System.Drawing.Size(64, 32);
			this.changeIcon.TabIndex = 13;
			this.changeIcon.Text = "アイコンの変更(&C)";
			this.changeIcon.Click += new System.EventHandler(this.changeIcon_Click);
			// 
			// openItemDir
			// 
			this.openItemDir.Location = new System.Drawing.Point(8, 160);
			this.openItemDir.Name = "openItemDir";
			this.openItemDir.Size = new System.Drawing.Size(144, 24);
			this.openItemDir.TabIndex = 14;
			this.openItemDir.Text = "アイテムのフォルダを開く(&I)";
			this.openItemDir.Click += new System.EventHandler(this.openItemDir_Click);
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(248, 160);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(96, 24);
			this.ok.TabIndex = 12;
			this.ok.Text = "OK";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(352, 160);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(96, 24);
			this.cancel.TabIndex = 16;
			this.cancel.Text = "キャンセル";
			// 
			// dirRef
			// 
			this.dirRef.Location = new System.Drawing.Point(424, 32);
			this.dirRef.Name = "dirRef";
			this.dirRef.Size = new System.Drawing.Size(24, 19);
			this.dirRef.TabIndex = 15;
			this.dirRef.Text = "…";
			this.dirRef.Click += new System.EventHandler(this.dirRef_Click);
			// 
			// openByExplorer
			// 
			this.openByExplorer.Location = new System.Drawing.Point(192, 56);
			this.openByExplorer.Name = "openByExplorer";
			this.openByExplorer.Size = new System.Drawing.Size(232, 16);
			this.openByExplorer.TabIndex = 5;
			this.openByExplorer.Text = "常にエクスプローラで開く";
			// 
			// systemIcon
			// 
			this.systemIcon.Location = new System.Drawing.Point(16, 16);
			this.systemIcon.Name = "systemIcon";
			this.systemIcon.Size = new System.Drawing.Size(32, 32);
			this.systemIcon.TabIndex = 17;
			this.systemIcon.TabStop = false;
			this.systemIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.systemIcon_Paint);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.systemIcon);
			this.panel1.Location = new System.Drawing.Point(8, 200);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(440, 72);
			this.panel1.TabIndex = 18;
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.Control;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.HideSelection = false;
			this.textBox1.Location = new System.Drawing.Point(72, 8);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(344, 56);
			this.textBox1.TabIndex = 18;
			this.textBox1.Text = "このウィンドウでは\"フォルダ\"をアイテムとして登録することはできません。このウィンドウを閉じた後、アイテムにエクスプローラなどから直接フォルダをドラッグ＆ド" +
				"ロップしてください。";
			// 
			// Property
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(458, 280);
			this.Controls.Add(this.icon);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.openByExplorer);
			this.Controls.Add(this.dirRef);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.openItemDir);
			this.Controls.Add(this.changeIcon);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.windowStyle);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.workingDirectory);
			this.Controls.Add(this.arguments);
			this.Controls.Add(this.path);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.title);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Property";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Property";
			this.Load += new System.EventHandler(this.Property_Load);
			((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.systemIcon)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void Property_Load(object sender, EventArgs e)
		{

		}

		public Item GetData()
		{
			item.Title = title.Text;
			item.Path = path.Text;
			item.OpenByExplorer = openByExplorer.Checked;
			item.Arguments = arguments.Text;
			item.WorkingDirectory = workingDirectory.Text;
			// Index -1, meaning nothing is selected, leaves WindowStyle as it was.
			switch(windowStyle.SelectedIndex)
			{
				case 0:
					item.WindowStyle = ProcessWindowStyle.Normal;
					break;
				case 1:
					item.WindowStyle = ProcessWindowStyle.Maximized;
					break;
				case 2:
					item.WindowStyle = ProcessWindowStyle.Minimized;
					break;
			}
			return item;
		}

		private void SetData(Item src)
		{
			item = src;
			title.Text = item.Title;
			path.Text = item.Path;
			openByExplorer.Checked = item.OpenByExplorer;
			arguments.Text = item.Arguments;
			workingDirectory.Text = item.WorkingDirectory;
			// A style other than the three listed, such as Hidden, matches no case and leaves the
			// list with no selection, which GetData then keeps unchanged.
			switch(item.WindowStyle)
			{
				case ProcessWindowStyle.Normal:
					windowStyle.SelectedIndex = 0;
					break;
				case ProcessWindowStyle.Maximized:
					windowStyle.SelectedIndex = 1;
					break;
				case ProcessWindowStyle.Minimized:
					windowStyle.SelectedIndex = 2;
					break;
			}
		}


		private void icon_Paint(object sender, PaintEventArgs e)
		{
			if (item.Icon == null)
				return;

			// Centres the icon while allowing for the one-pixel border; a 32-pixel icon in the
			// 64-pixel box gives (64-32)/2-1 = 15.
			int d = (icon.Width-item.Icon.Width)/2-1;
			e.Graphics.DrawIcon(item.Icon, d, d);
		}

		private void openItemDir_Click(object sender, EventArgs e)
		{
			ProcessStartInfo info = new ProcessStartInfo();
			info.FileName = item.ExplorerPath;
			// The folder follows ExplorerArgs and a comma, as in ExecItem; for a file path its
			// containing folder is used. An exception from building the path or starting the
			// process shows a failure message.
			info.Arguments = item.ExplorerArgs + ", ";
			info.WorkingDirectory = item.WorkingDirectory;
			info.WindowStyle = item.WindowStyle;

			try
			{
				if(Directory.Exists(item.Path))
					info.Arguments += item.Path;
				else
					info.Arguments += Path.GetDirectoryName(item.Path);
				Process.Start(info);
			}
			catch
			{
				MessageBox.Show("起動に失敗しました。", "Execution");
			}
		}

		private void ok_Click(object sender, EventArgs e)
		{
			
		}

		private void dirRef_Click(object sender, EventArgs e)
		{
			OpenFileDialog op = new OpenFileDialog();
			op.Filter = "すべてのファイル(*.*)|*.*"; 
			op.FilterIndex = 1;
			op.Title = "アイテムファイルの選択";
			op.RestoreDirectory = true;
			if (op.ShowDialog() == DialogResult.OK)
			{
				path.Text = op.FileName;
			}
			op.Dispose();

			// The icon is read again even when the dialog is cancelled, from whatever text the
			// path box holds, and an icon picked earlier is dropped.
			item.IconPath = "";
			item.SetIcon(path.Text, 0);
			icon.Refresh();
		}

		private void systemIcon_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawIcon(sysIco, 0, 0);
		}

		private void changeIcon_Click(object sender, EventArgs e)
		{
			IconSelect select;
			// Seeds the picker with the file that icons were last picked from, or else the item's
			// own path, together with the current index.
			if (item.IconPath != string.Empty)
			{
				select = new IconSelect(item.IconPath, item.IconNumber);
			}
			else
			{
				select = new IconSelect(item.Path, item.IconNumber);
			}

			if (select.ShowDialog(this) == DialogResult.OK)
			{
				string path = "";
				uint number = 0;
				// The chosen file and index go straight into the item and the icon is reloaded
				// from them, so the Item passed in has changed whatever button later closes this
				// dialog.
				select.GetIconInfo(ref path, ref number);
				item.IconPath = path;
				item.IconNumber = number;
				item.SetIcon(item.IconPath, item.IconNumber);
				icon.Refresh();
			}

			select.Dispose();
		}
	}
}
