/*
 * A settings dialog with three tabs for window behaviour, item layout and window design, whose
 * controls are all created and placed by InitializeComponent. Check boxes enable or disable the
 * controls that depend on them through CheckedChanged handlers, and the hotkey text box records a
 * pressed key combination instead of typed text. OK and Cancel close the dialog through their
 * DialogResult values, so a caller can read the result of ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LaUnch
{
	// オプションフォーム
	public class Option : Form
	{
		private TabControl tab;
		private TabPage styleTab;
		private Button cancel;
		private Button ok;
		private TabPage itemTab;
		private Button itemFontDialog;
		private Label label9;
		private GroupBox groupBox1;
		private Label label1;
		private GroupBox groupBox2;
		private Label label8;
		private Label label6;
		private TabPage tabPage1;
		private GroupBox groupBox4;
		private Label label14;
		private Label label11;
		private Label label10;
		private Label label13;
		private Label label5;
		private CheckBox disableExecByKey;
		private ComboBox mousePointPos;
		private CheckBox useHotKey;
		private TextBox hotKey;
		private CheckBox useMousePoint;
		private CheckBox useClickTrayIcon;
		private CheckBox hiddenTrayIcon;
		private NumericUpDown lineOffset;
		private NumericUpDown marginWindowToItem;
		private NumericUpDown distanceBetweenItem;
		private Button itemTextColor;
		private Button itemBackColor;
		private ComboBox iconPos;
		private CheckBox hiddenIcon;
		private NumericUpDown iconSize;
		private Button selectKeyTextFont;
		private ComboBox keyTextPos;
		private CheckBox hiddenKeyText;
		private TextBox keyTextFont;
		private NumericUpDown itemSize;
		private NumericUpDown windowTransparency;
		private CheckBox clearWindowBackground;
		private Button windowBackColor;
		private Button apply;
		private CheckBox hiddenShowAtHotKey;
		/// <summary>
		/// Dispose releases this container only when disposing is true and the field is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// コンストラクタ
		public Option()
		{
			// This call must run first, because every event handler below reads controls that
			// exist only once it has created them.
			InitializeComponent();
		}

		// Disposeのオーバーロード
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
				components.Dispose() ;
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		// デザイナサポートに必要なメソッドです。
		// このメソッドの内容をコード エディタで変更しないでください。
		private void InitializeComponent()
		{
			this.tab = new System.Windows.Forms.TabControl();
			this.styleTab = new System.Windows.Forms.TabPage();
			this.hiddenTrayIcon = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.mousePointPos = new System.Windows.Forms.ComboBox();
			this.useClickTrayIcon = new System.Windows.Forms.CheckBox();
			this.useMousePoint = new System.Windows.Forms.CheckBox();
			this.useHotKey = new System.Windows.Forms.CheckBox();
			this.hotKey = new System.Windows.Forms.TextBox();
			this.hiddenShowAtHotKey = new System.Windows.Forms.CheckBox();
			this.disableExecByKey = new System.Windows.Forms.CheckBox();
			this.itemTab = new System.Windows.Forms.TabPage();
			this.lineOffset = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.marginWindowToItem = new System.Windows.Forms.NumericUpDown();
			this.distanceBetweenItem = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.itemTextColor = new System.Windows.Forms.Button();
			this.itemBackColor = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.iconPos = new System.Windows.Forms.ComboBox();
			this.hiddenIcon = new System.Windows.Forms.CheckBox();
			this.iconSize = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.selectKeyTextFont = new System.Windows.Forms.Button();
			this.keyTextPos = new System.Windows.Forms.ComboBox();
			this.hiddenKeyText = new System.Windows.Forms.CheckBox();
			this.keyTextFont = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.itemSize = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.itemFontDialog = new System.Windows.Forms.Button();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.windowTransparency = new System.Windows.Forms.NumericUpDown();
			this.label14 = new System.Windows.Forms.Label();
			this.clearWindowBackground = new System.Windows.Forms.CheckBox();
			this.windowBackColor = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.apply = new System.Windows.Forms.Button();
			this.tab.SuspendLayout();
			this.styleTab.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.itemTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lineOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.marginWindowToItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceBetweenItem)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconSize)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.itemSize)).BeginInit();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.windowTransparency)).BeginInit();
			this.SuspendLayout();
			// 
			// tab
			// 
			this.tab.Controls.Add(this.styleTab);
			this.tab.Controls.Add(this.itemTab);
			this.tab.Controls.Add(this.tabPage1);
			this.tab.Location = new System.Drawing.Point(8, 8);
			this.tab.Name = "tab";
			this.tab.SelectedIndex = 0;
			this.tab.Size = new System.Drawing.Size(416, 304);
			this.tab.TabIndex = 0;
			// 
			// styleTab
			// 
			this.styleTab.Controls.Add(this.hiddenTrayIcon);
			this.styleTab.Controls.Add(this.groupBox4);
			this.styleTab.Controls.Add(this.disableExecByKey);
			this.styleTab.Location = new System.Drawing.Point(4, 21);
			this.styleTab.Name = "styleTab";
			this.styleTab.Size = new System.Drawing.Size(408, 279);
			this.styleTab.TabIndex = 0;
			this.styleTab.Text = "動作";
			// 
			// hiddenTrayIcon
			// 
			this.hiddenTrayIcon.Location = new System.Drawing.Point( 16, 184 );
			this.hiddenTrayIcon.Name = "hiddenTrayIcon";
			this.hiddenTrayIcon.Size = new System.Drawing.Size( 384, 16 );
			this.hiddenTrayIcon.TabIndex = 45;
			this.hiddenTrayIcon.Text = "タスクトレイアイコンを表示しない";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.mousePointPos);
			this.groupBox4.Controls.Add(this.useClickTrayIcon);
			this.groupBox4.Controls.Add(this.useMousePoint);
			this.groupBox4.Controls.Add(this.useHotKey);
			this.groupBox4.Controls.Add(this.hotKey);
			this.groupBox4.Controls.Add(this.hiddenShowAtHotKey);
			this.groupBox4.Location = new System.Drawing.Point(16, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(376, 152);
			this.groupBox4.TabIndex = 44;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "ウィンドウの表示方法";
			// 
			// mousePointPos
			// 
			this.mousePointPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mousePointPos.Items.AddRange(new object[] {"画面左上",
															"画面右上",
															"画面左下",
															"画面右下"});
			this.mousePointPos.Location = new System.Drawing.Point(32, 96);
			this.mousePointPos.Name = "mousePointPos";
			this.mousePointPos.Size = new System.Drawing.Size(80, 20);
			this.mousePointPos.TabIndex = 45;
			// 
			// useClickTrayIcon
			// 
			this.useClickTrayIcon.Location = new System.Drawing.Point(16, 128);
			this.useClickTrayIcon.Name = "useClickTrayIcon";
			this.useClickTrayIcon.Size = new System.Drawing.Size(232, 16);
			this.useClickTrayIcon.TabIndex = 49;
			this.useClickTrayIcon.Text = "タスクトレイアイコンのクリック";
			this.useClickTrayIcon.CheckedChanged += new System.EventHandler(this.useClickTrayIcon_CheckedChanged);
			// 
			// useMousePoint
			// 
			this.useMousePoint.Checked = true;
			this.useMousePoint.CheckState = System.Windows.Forms.CheckState.Checked;
			this.useMousePoint.Location = new System.Drawing.Point(16, 80);
			this.useMousePoint.Name = "useMousePoint";
			this.useMousePoint.Size = new System.Drawing.Size(232, 16);
			this.useMousePoint.TabIndex = 48;
			this.useMousePoint.Text = "特定位置でのマウスポイント";
			this.useMousePoint.CheckedChanged += new System.EventHandler(this.useMousePoint_CheckedChanged);
			// 
			// useHotKey
			// 
			this.useHotKey.Checked = true;
			this.useHotKey.CheckState = System.Windows.Forms.CheckState.Checked;
			this.useHotKey.Location = new System.Drawing.Point(16, 16);
			this.useHotKey.Name = "useHotKey";
			this.useHotKey.Size = new System.Drawing.Size(232, 16);
			this.useHotKey.TabIndex = 44;
			this.useHotKey.Text = "ホットキー";
			this.useHotKey.CheckedChanged += new System.EventHandler(this.useHotKey_CheckedChanged);
			// 
			// hotKey
			// 
			this.hotKey.Location = new System.Drawing.Point(32, 32);
			this.hotKey.Name = "hotKey";
			this.hotKey.Size = new System.Drawing.Size(168, 19);
			this.hotKey.TabIndex = 43;
			this.hotKey.Text = "";
			this.hotKey.KeyDown += new KeyEventHandler(this.hotKey_KeyDown);
			// 
			// hiddenShowAtHotKey
			// 
			this.hiddenShowAtHotKey.Location = new System.Drawing.Point(32, 56);
			this.hiddenShowAtHotKey.Name = "hiddenShowAtHotKey";
			this.hiddenShowAtHotKey.Size = new System.Drawing.Size(232, 16);
			this.hiddenShowAtHotKey.TabIndex = 47;
			this.hiddenShowAtHotKey.Text = "ホットキーではウィンドウを表示しない";
			// 
			// disableExecByKey
			// 
			this.disableExecByKey.Location = new System.Drawing.Point(16, 168);
			this.disableExecByKey.Name = "disableExecByKey";
			this.disableExecByKey.Size = new System.Drawing.Size(384, 16);
			this.disableExecByKey.TabIndex = 0;
			this.disableExecByKey.Text = "キー入力でのアイテム起動を無効にする";
			// 
			// itemTab
			// 
			this.itemTab.Controls.Add(this.lineOffset);
			this.itemTab.Controls.Add(this.label11);
			this.itemTab.Controls.Add(this.marginWindowToItem);
			this.itemTab.Controls.Add(this.distanceBetweenItem);
			this.itemTab.Controls.Add(this.label10);
			this.itemTab.Controls.Add(this.label13);
			this.itemTab.Controls.Add(this.itemTextColor);
			this.itemTab.Controls.Add(this.itemBackColor);
			this.itemTab.Controls.Add(this.groupBox2);
			this.itemTab.Controls.Add(this.groupBox1);
			this.itemTab.Controls.Add(this.itemSize);
			this.itemTab.Controls.Add(this.label9);
			this.itemTab.Controls.Add(this.itemFontDialog);
			this.itemTab.Location = new System.Drawing.Point(4, 21);
			this.itemTab.Name = "itemTab";
			this.itemTab.Size = new System.Drawing.Size(408, 279);
			this.itemTab.TabIndex = 1;
			this.itemTab.Text = "アイテム";
			// 
			// lineOffset
			// 
			this.lineOffset.Location = new System.Drawing.Point(144, 88);
			this.lineOffset.Name = "lineOffset";
			this.lineOffset.Size = new System.Drawing.Size(48, 19);
			this.lineOffset.TabIndex = 59;
			this.lineOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 88);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(128, 16);
			this.label11.TabIndex = 58;
			this.label11.Text = "ラインずらし幅[px] :";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// marginWindowToItem
			// 
			this.marginWindowToItem.Location = new System.Drawing.Point(144, 40);
			this.marginWindowToItem.Name = "marginWindowToItem";
			this.marginWindowToItem.Size = new System.Drawing.Size(48, 19);
			this.marginWindowToItem.TabIndex = 57;
			this.marginWindowToItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// distanceBetweenItem
			// 
			this.distanceBetweenItem.Location = new System.Drawing.Point(144, 64);
			this.distanceBetweenItem.Name = "distanceBetweenItem";
			this.distanceBetweenItem.Size = new System.Drawing.Size(48, 19);
			this.distanceBetweenItem.TabIndex = 55;
			this.distanceBetweenItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 64);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(120, 16);
			this.label10.TabIndex = 56;
			this.label10.Text = "アイテム間の距離[px] :";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(16, 40);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 16);
			this.label13.TabIndex = 54;
			this.label13.Text = "マージン[px] :";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itemTextColor
			// 
			this.itemTextColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.itemTextColor.Location = new System.Drawing.Point(304, 120);
			this.itemTextColor.Name = "itemTextColor";
			this.itemTextColor.Size = new System.Drawing.Size(80, 24);
			this.itemTextColor.TabIndex = 53;
			this.itemTextColor.Text = "文字色";
			// 
			// itemBackColor
			// 
			this.itemBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.itemBackColor.Location = new System.Drawing.Point(216, 120);
			this.itemBackColor.Name = "itemBackColor";
			this.itemBackColor.Size = new System.Drawing.Size(80, 24);
			this.itemBackColor.TabIndex = 52;
			this.itemBackColor.Text = "背景色";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.iconPos);
			this.groupBox2.Controls.Add(this.hiddenIcon);
			this.groupBox2.Controls.Add(this.iconSize);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Location = new System.Drawing.Point(200, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(192, 96);
			this.groupBox2.TabIndex = 35;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "アイコン";
			// 
			// iconPos
			// 
			this.iconPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.iconPos.Items.AddRange(new object[] {"左上",
													  "右上",
													  "中央",
													  "左下",
													  "右下"});
			this.iconPos.Location = new System.Drawing.Point(80, 64);
			this.iconPos.Name = "iconPos";
			this.iconPos.Size = new System.Drawing.Size(96, 20);
			this.iconPos.TabIndex = 46;
			// 
			// hiddenIcon
			// 
			this.hiddenIcon.Location = new System.Drawing.Point(16, 16);
			this.hiddenIcon.Name = "hiddenIcon";
			this.hiddenIcon.Size = new System.Drawing.Size(160, 16);
			this.hiddenIcon.TabIndex = 42;
			this.hiddenIcon.Text = "表示しない";
			this.hiddenIcon.CheckedChanged += new System.EventHandler(this.hiddenIcon_CheckedChanged);
			// 
			// iconSize
			// 
			this.iconSize.Increment = new System.Decimal(new int[] {
																	   16,
																	   0,
																	   0,
																	   0});
			this.iconSize.Location = new System.Drawing.Point(80, 40);
			this.iconSize.Maximum = new System.Decimal(new int[] {
																	 128,
																	 0,
																	 0,
																	 0});
			this.iconSize.Minimum = new System.Decimal(new int[] {
																	 16,
																	 0,
																	 0,
																	 0});
			this.iconSize.Name = "iconSize";
			this.iconSize.Size = new System.Drawing.Size(48, 19);
			this.iconSize.TabIndex = 40;
			this.iconSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.iconSize.Value = new System.Decimal(new int[] {
																   32,
																   0,
																   0,
																   0});
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 40);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 41;
			this.label8.Text = "サイズ[px] :";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 16);
			this.label6.TabIndex = 36;
			this.label6.Text = "位置 :";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.selectKeyTextFont);
			this.groupBox1.Controls.Add(this.keyTextPos);
			this.groupBox1.Controls.Add(this.hiddenKeyText);
			this.groupBox1.Controls.Add(this.keyTextFont);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new System.Drawing.Point(16, 152);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 96);
			this.groupBox1.TabIndex = 34;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "キーテキスト";
			// 
			// selectKeyTextFont
			// 
			this.selectKeyTextFont.Location = new System.Drawing.Point(344, 40);
			this.selectKeyTextFont.Name = "selectKeyTextFont";
			this.selectKeyTextFont.Size = new System.Drawing.Size(24, 19);
			this.selectKeyTextFont.TabIndex = 49;
			this.selectKeyTextFont.Text = "…";
			// 
			// keyTextPos
			// 
			this.keyTextPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.keyTextPos.Items.AddRange(new object[] {"左上",
														 "右上",
														 "中央",
														 "左下",
														 "右下"});
			this.keyTextPos.Location = new System.Drawing.Point(88, 64);
			this.keyTextPos.Name = "keyTextPos";
			this.keyTextPos.Size = new System.Drawing.Size(96, 20);
			this.keyTextPos.TabIndex = 48;
			// 
			// hiddenKeyText
			// 
			this.hiddenKeyText.Location = new System.Drawing.Point(16, 16);
			this.hiddenKeyText.Name = "hiddenKeyText";
			this.hiddenKeyText.Size = new System.Drawing.Size(160, 16);
			this.hiddenKeyText.TabIndex = 31;
			this.hiddenKeyText.Text = "表示しない";
			this.hiddenKeyText.CheckedChanged += new System.EventHandler(this.hiddenKeyText_CheckedChanged);
			// 
			// keyTextFont
			// 
			this.keyTextFont.Location = new System.Drawing.Point(88, 40);
			this.keyTextFont.Name = "keyTextFont";
			this.keyTextFont.ReadOnly = true;
			this.keyTextFont.Size = new System.Drawing.Size(256, 19);
			this.keyTextFont.TabIndex = 4;
			this.keyTextFont.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(32, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "フォント : ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(32, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 16);
			this.label5.TabIndex = 47;
			this.label5.Text = "位置 :";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itemSize
			// 
			this.itemSize.Location = new System.Drawing.Point(144, 16);
			this.itemSize.Name = "itemSize";
			this.itemSize.Size = new System.Drawing.Size(48, 19);
			this.itemSize.TabIndex = 27;
			this.itemSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(184, 16);
			this.label9.TabIndex = 29;
			this.label9.Text = "1アイテムのサイズ[px] :";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// itemFontDialog
			// 
			this.itemFontDialog.Location = new System.Drawing.Point(200, 216);
			this.itemFontDialog.Name = "itemFontDialog";
			this.itemFontDialog.Size = new System.Drawing.Size(24, 19);
			this.itemFontDialog.TabIndex = 16;
			this.itemFontDialog.Text = "…";
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.windowTransparency);
			this.tabPage1.Controls.Add(this.label14);
			this.tabPage1.Controls.Add(this.clearWindowBackground);
			this.tabPage1.Controls.Add(this.windowBackColor);
			this.tabPage1.Location = new System.Drawing.Point(4, 21);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(408, 279);
			this.tabPage1.TabIndex = 2;
			this.tabPage1.Text = "デザイン";
			// 
			// windowTransparency
			// 
			this.windowTransparency.Location = new System.Drawing.Point(96, 72);
			this.windowTransparency.Name = "windowTransparency";
			this.windowTransparency.Size = new System.Drawing.Size(48, 19);
			this.windowTransparency.TabIndex = 50;
			this.windowTransparency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(32, 72);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(72, 16);
			this.label14.TabIndex = 49;
			this.label14.Text = "透明度[%] :";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// clearWindowBackground
			// 
			this.clearWindowBackground.Location = new System.Drawing.Point(16, 16);
			this.clearWindowBackground.Name = "clearWindowBackground";
			this.clearWindowBackground.Size = new System.Drawing.Size(208, 16);
			this.clearWindowBackground.TabIndex = 48;
			this.clearWindowBackground.Text = "ウィンドウの背景を透明にする";
			this.clearWindowBackground.CheckedChanged += new System.EventHandler(this.clearWindowBackground_CheckedChanged);
			// 
			// windowBackColor
			// 
			this.windowBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.windowBackColor.Location = new System.Drawing.Point(32, 40);
			this.windowBackColor.Name = "windowBackColor";
			this.windowBackColor.Size = new System.Drawing.Size(112, 24);
			this.windowBackColor.TabIndex = 46;
			this.windowBackColor.Text = "ウィンドウの背景色";
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(344, 320);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 24);
			this.cancel.TabIndex = 18;
			this.cancel.Text = "キャンセル";
			// 
			// ok
			// 
			this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok.Location = new System.Drawing.Point(168, 320);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(80, 24);
			this.ok.TabIndex = 17;
			this.ok.Text = "OK";
			// 
			// apply
			// 
			this.apply.Location = new System.Drawing.Point(256, 320);
			this.apply.Name = "apply";
			this.apply.Size = new System.Drawing.Size(80, 24);
			this.apply.TabIndex = 19;
			this.apply.Text = "適用";
			// 
			// Option
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(432, 355);
			this.Controls.Add(this.apply);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.tab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Option";
			this.Text = "オプション";
			this.tab.ResumeLayout(false);
			this.styleTab.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.itemTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.lineOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.marginWindowToItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.distanceBetweenItem)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconSize)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.itemSize)).EndInit();
			this.tabPage1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.windowTransparency)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//ウィンドウ起動
		private void useHotKey_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both controls follow the check box. It starts checked, so they stay enabled until
			// the user clears it.
			this.hotKey.Enabled = this.useHotKey.Checked;
			this.hiddenShowAtHotKey.Enabled = this.useHotKey.Checked;
		}
		private void useMousePoint_CheckedChanged(object sender, System.EventArgs e)
		{
			this.mousePointPos.Enabled = this.useMousePoint.Checked;
		}
		private void useClickTrayIcon_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		//アイテム
		private void hiddenIcon_CheckedChanged(object sender, System.EventArgs e)
		{
			// The logic is inverted here: checking the "hide" box disables the icon position and
			// size, since they no longer apply.
			this.iconPos.Enabled = !this.hiddenIcon.Checked;
			this.iconSize.Enabled = !this.hiddenIcon.Checked;
		}
		private void hiddenKeyText_CheckedChanged(object sender, System.EventArgs e)
		{
			this.keyTextFont.Enabled = !this.hiddenKeyText.Checked;
			this.keyTextPos.Enabled = !this.hiddenKeyText.Checked;
			this.selectKeyTextFont.Enabled = !this.hiddenKeyText.Checked;
		}

		//その他
		private void clearWindowBackground_CheckedChanged(object sender, System.EventArgs e)
		{
			// A transparent background makes the background colour and the transparency percentage
			// meaningless, so both are disabled while it is checked.
			this.windowBackColor.Enabled = !this.clearWindowBackground.Checked;
			this.windowTransparency.Enabled = !this.clearWindowBackground.Checked;
		}

		//ホットキー入力フィールド用
		private void hotKey_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData carries the key together with its modifier flags, so Ctrl+F is stored as the
			// enum text "F, Control", not as typed characters; the typed character is suppressed.
			this.hotKey.Text = e.KeyData.ToString();
			e.SuppressKeyPress = true;
		}
	}
}
