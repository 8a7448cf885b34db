/*
 * Shows a borderless, topmost launcher window with a grid of 40 icon slots in four rows of ten,
 * each slot holding a normal and a Shift item launched by click or by the matching keyboard key.
 * The window is brought up by a global hotkey, by the mouse reaching a chosen screen edge or
 * corner, or by the tray icon, and it hides again on deactivation, Escape or the mouse leaving.
 * Item data is read from item.xml before the slots are built and written back on close or on
 * demand. Options are read from option.xml, applied to layout and behaviour, and saved again each
 * time they are applied. ShowLocked keeps the window visible across dialogs that would otherwise
 * steal focus and hide it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace LaUnch {
	/// summary
	///		メインのウィンドウクラス
	///	/summary
	public class MainForm : Form {
		const string itemDataPath = "item.xml";
		const string itemDataPath2 = "item2.xml";
		const string optionDataPath = "option.xml";

		/// <summary>
		/// Win32 system parameter actions for reading and writing the foreground lock timeout, used
		/// in BlingToForeground.
		/// </summary>
		const int SPI_GETFOREGROUNDLOCKTIMEOUT = 0x2000;
		const int SPI_SETFOREGROUNDLOCKTIMEOUT = 0x2001;

		[DllImport("user32.dll") ]
		private static extern int RegisterHotKey(IntPtr hWnd, int id, int fsModfier, int vk); 
		[DllImport("user32.dll")]
		private static extern int UnregisterHotKey(IntPtr hWnd, int id);
		[DllImport("user32.dll")]
		private static extern IntPtr SetActiveWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern IntPtr SetForegroundWindow(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern IntPtr GetActiveWindow();
		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();
		[DllImport("user32.dll")]
		private static extern bool SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, int nParam, UInt32 fWinIni);
		[DllImport("user32.dll")]
		private static extern bool SystemParametersInfo(UInt32 uiAction, UInt32 uiParam, ref int pvParam, UInt32 fWinIni);
		[DllImport("user32.dll")]
		private static extern UInt32 GetWindowThreadProcessId(IntPtr hWnd, UInt32 lpdwProcessId);
		[DllImport("user32.dll")]
		private static extern int AttachThreadInput(UInt32 idAttach, UInt32 idAttachTo, bool fAttach);

		/// <summary>
		/// Values match the Win32 hotkey modifier bits, so they are passed unchanged to
		/// RegisterHotKey and combined with the key into the hotkey id and lParam.
		/// </summary>
		[Flags]
		private enum KeyModifiers {
			None=0,
			Alt=1,
			Control=2,
			Shift=4
		}

		// アプリケーションのアイコンボックスの追加用
		private IconBox[] appIcons = new IconBox[40];

		/// <summary>
		/// Two tooltip sets, one per layer; switchToolTip activates exactly one of them so the tips
		/// match the layer being shown.
		/// </summary>
		private ToolTip appTips = new ToolTip();
		private ToolTip appTipsShift = new ToolTip();

		private IContainer components;
		private ContextMenu appMenu;
		private MenuItem menuOpen;
		private MenuItem menuProperty;
		private MenuItem menuRemove;
		private MenuItem menuSet;

		private ContextMenu mainMenu;
		private MenuItem menuOption;
		private MenuItem menuSaveData;
		private MenuItem menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuOpenItemDir;
		private NotifyIcon notifyIcon;
		private MenuItem menuExit;
		private MenuItem menuItem1;
		private MenuItem menuItem6;
		private MenuItem menuShiftLock;
		private MenuItem menuWindowLock;

		private ItemDatas itemDatas = new ItemDatas();

		private bool _shiftLock = false;
		/// <summary>
		/// The setter pushes the new state to every slot, so it may only be used after the
		/// constructor has filled appIcons.
		/// </summary>
		public bool ShiftLock {
			get { return _shiftLock; }
			private set {
				_shiftLock = value;
				foreach(IconBox i in appIcons) {
					i.ShiftLocked = this.ShiftLock;
				}
				switchToolTip(ShiftLock);
			}
		}

		/// <summary>
		/// Hotkey id and expected WM_HOTKEY lParam from the last registration; -1 means nothing has
		/// been registered yet.
		/// </summary>
		private int id = -1;
		private IntPtr lParam;
		/// <summary>
		/// Row 0 holds the normal key character and row 1 the Shift character for each slot, by
		/// index: 0-9 top row, 10-19, 20-29, 30-39 bottom row.
		/// </summary>
		private string[] keyTexts = {"1234567890qwertyuiopasdfghjkl;zxcvbnm,./",
						   "!\"#$%&'() QWERTYUIOPASDFGHJKL+ZXCVBNM<>?"};
		private MenuItem menuItem4;
		private MenuItem menuAllClearData;
		private MenuItem menuItem5;

		/// summary
		///		コンストラクタ
		///	/summary
		public MainForm() {
			InitializeComponent();
			SuspendLayout();

			// Both arrays are allocated before LoadItemData because its fallback loop sizes itself
			// from Normal; a loaded file replaces the whole object.
			itemDatas.Normal = new Item[40];
			itemDatas.Shift = new Item[40];

			notifyIcon.Icon = (Icon)Icon.Clone();
			notifyIcon.Text = this.Text;
			notifyIcon.ContextMenu = mainMenu;

			appMenu.MenuItems.Add(menuOption.CloneMenu());

			LoadItemData();

			// Slots are built after loading so each wraps the loaded normal and Shift items;
			// options are applied only after this, since ApplyOptions positions and styles every
			// slot.
			for(int i = 0; i < appIcons.GetLength(0); ++i) {
				appIcons[i] = new IconBox(itemDatas.Normal[i], itemDatas.Shift[i]);
				appIcons[i].AllowDrop = true;
				appIcons[i].Name = "appIcons[" + i.ToString() + "]";
				appIcons[i].NormalChar = keyTexts[0][i];
				appIcons[i].ShiftChar = keyTexts[1][i];
				appIcons[i].DragEnter += new DragEventHandler(IconBox_DragEnter);
				appIcons[i].DragDrop += new DragEventHandler(IconBox_DragDrop);
				appIcons[i].MouseDown += new MouseEventHandler(IconBox_MouseDown);
				appIcons[i].MouseLeave += new EventHandler(MainForm_MouseLeave);
				appIcons[i].QueryContinueDrag += new QueryContinueDragEventHandler(IconBox_QueryContinueDrag);
				appIcons[i].Click += new EventHandler(IconBox_Click);
				appIcons[i].ContextMenu = appMenu;
				SetToolTip(true, appIcons[i]);
				SetToolTip(false, appIcons[i]);
			}

			LoadOption();
			ApplyOptions(this.Option);
			MouseCapture.MouseMove += new EventHandler<MouseCapture.MouseCaptureEventArgs>(MouseCapture_MouseMove);
			switchToolTip(false);

			this.Controls.AddRange(appIcons);

			// タスクトレイアイコン
			Assembly asm = Assembly.GetExecutingAssembly();
			notifyIcon.Icon = new Icon(asm.GetManifestResourceStream("LaUnch.launch.ico"), new Size(16, 16));
			notifyIcon.Visible = true;

			ResumeLayout();
		}

		/// summary
		///		IDE生成メソッド
		///	/summary
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// summary
		///		IDE生成メソッド
		///	/summary
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.appMenu = new System.Windows.Forms.ContextMenu();
			this.menuOpen = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuOpenItemDir = new System.Windows.Forms.MenuItem();
			this.menuSet = new System.Windows.Forms.MenuItem();
			this.menuRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuProperty = new System.Windows.Forms.MenuItem();
			this.mainMenu = new System.Windows.Forms.ContextMenu();
			this.menuShiftLock = new System.Windows.Forms.MenuItem();
			this.menuWindowLock = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuSaveData = new System.Windows.Forms.MenuItem();
			this.menuAllClearData = new System.Windows.Forms.MenuItem();
			this.menuOption = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// appMenu
			// 
			this.appMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuOpen,
            this.menuItem2,
            this.menuOpenItemDir,
            this.menuSet,
            this.menuRemove,
            this.menuItem3,
            this.menuProperty,
            this.menuItem5});
			// 
			// menuOpen
			// 
			this.menuOpen.DefaultItem = true;
			this.menuOpen.Index = 0;
			this.menuOpen.Text = "開く(&O)";
			this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// menuOpenItemDir
			// 
			this.menuOpenItemDir.Index = 2;
			this.menuOpenItemDir.Text = "アイテムのフォルダを開く(&I)";
			this.menuOpenItemDir.Click += new System.EventHandler(this.menuOpenItemDir_Click);
			// 
			// menuSet
			// 
			this.menuSet.Index = 3;
			this.menuSet.Text = "アイテムの追加(&A)";
			this.menuSet.Click += new System.EventHandler(this.menuSet_Click);
			// 
			// menuRemove
			// 
			this.menuRemove.Index = 4;
			this.menuRemove.Text = "削除(&D)";
			this.menuRemove.Click += new System.EventHandler(this.menuRemove_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 5;
			this.menuItem3.Text = "-";
			// 
			// menuProperty
			// 
			this.menuProperty.Index = 6;
			this.menuProperty.Text = "プロパティ(&P)...";
			this.menuProperty.Click += new System.EventHandler(this.menuProperty_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuShiftLock,
            this.menuWindowLock,
            this.menuItem6,
            this.menuItem4,
            this.menuOption,
            this.menuItem1,
            this.menuExit});
			this.mainMenu.Popup += new System.EventHandler(this.mainMenu_Popup);
			// 
			// menuShiftLock
			// 
			this.menuShiftLock.Index = 0;
			this.menuShiftLock.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.menuShiftLock.Text = "シフトロック(&F)";
			this.menuShiftLock.Click += new System.EventHandler(this.menuShiftLock_Click);
			// 
			// menuWindowLock
			// 
			this.menuWindowLock.Index = 1;
			this.menuWindowLock.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuWindowLock.Text = "ウィンドウロック(&L)";
			this.menuWindowLock.Click += new System.EventHandler(this.menuWindowLock_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSaveData,
            this.menuAllClearData});
			this.menuItem4.Text = "アイテムデータ(&I)";
			// 
			// menuSaveData
			// 
			this.menuSaveData.Index = 0;
			this.menuSaveData.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuSaveData.Text = "アイテムデータの保存(&S)";
			this.menuSaveData.Click += new System.EventHandler(this.menuSaveData_Click);
			// 
			// menuAllClearData
			// 
			this.menuAllClearData.Index = 1;
			this.menuAllClearData.Text = "全て消去(&C)";
			this.menuAllClearData.Click += new System.EventHandler(this.menuAllClearData_Click);
			// 
			// menuOption
			// 
			this.menuOption.Index = 4;
			this.menuOption.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuOption.Text = "オプション(&O)...";
			this.menuOption.Click += new System.EventHandler(this.menuOption_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 5;
			this.menuItem1.Text = "-";
			// 
			// menuExit
			// 
			this.menuExit.Index = 6;
			this.menuExit.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.menuExit.Text = "終了(&E)";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// notifyIcon
			// 
			this.notifyIcon.Text = "notifyIcon";
			this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 7;
			this.menuItem5.Text = "-";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.Gray;
			this.ClientSize = new System.Drawing.Size(352, 152);
			this.ContextMenu = this.mainMenu;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.KeyPreview = true;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.Text = "LaUnch";
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.DoubleClick += new System.EventHandler(this.MainForm_DoubleClick);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
			this.MouseEnter += new System.EventHandler(this.MainForm_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.MainForm_MouseLeave);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
			this.ResumeLayout(false);

		}

		/// summary
		///		ホットキーの登録
		///	/summary
		private bool RegisterHotKey(IntPtr hWnd, Keys key, KeyModifiers modifier, out int id, out IntPtr lParam) {
			// Builds an id of key | modifier << 8 and the lParam WM_HOTKEY will carry, modifiers
			// in the low word and key in the high word; Ctrl+Alt+Space (0x20, modifiers 3) gives
			// id 0x320 and lParam 0x200003.
			id =  (int)key | ((int)modifier << 8);
			lParam = (IntPtr)((int)modifier | ((int)key << 16));
			int result = RegisterHotKey(hWnd, id, (int)modifier, (int)key);
			return (result != 0); 
		}

		/// summary
		///		ウィンドウを前面に表示する
		///	/summary
		private void BlingToForeground() {
			uint foreThread;
			uint appThread; 
			int timeout = 0; 
			// Attaching this thread's input to the foreground window's thread and zeroing the
			// foreground lock timeout lets SetForegroundWindow succeed when the call comes from a
			// hotkey or mouse hook rather than user input.
			foreThread = GetWindowThreadProcessId(GetForegroundWindow(), 0); 
			appThread = GetWindowThreadProcessId(this.Handle, 0); 
			AttachThreadInput(appThread, foreThread, true); 
			// The current lock timeout is read into timeout, so that the restore below puts it back.
			SystemParametersInfo(SPI_GETFOREGROUNDLOCKTIMEOUT, 0, ref timeout, 0); 
			SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0, 0, 0); 
			SetForegroundWindow(this.Handle); 
			Activate();
			SystemParametersInfo(SPI_SETFOREGROUNDLOCKTIMEOUT, 0, timeout, 0); 
			AttachThreadInput(appThread, foreThread, false);
		}

		/// summary
		///		ウィンドウプロシージャオーバーライド
		///	/summary
		protected override void WndProc(ref Message m) {
			// 0x0312 is WM_HOTKEY; only a message whose lParam matches the registered key is
			// handled, and it is consumed without reaching the base procedure.
			if(m.Msg == 0x0312) {
				if(m.LParam.Equals(lParam)) {
					// Toggles: shows the window when hidden or locked, otherwise hides it.
					if (!this.Visible || ShowLocked) {
						// ウィンドウを表示しない設定なら、透明にしてから前面に出してキー入力だけ受け付ける。
						// Display が透過率を戻さないよう、フラグは表示の後で立てる
						if (Option.NoShowAtHotKey && !this.Visible) {
							this.Opacity = 0;
							hiddenByHotKey = false;
							Display();
							hiddenByHotKey = true;
						} else {
							Display();
						}
					} else {
						Hide();
					}
					
					// A hotkey press while locked releases the lock, so the next press can hide
					// the window.
					if (this.Visible && ShowLocked) {
						ShowLocked = false;
					}

					return;
				}
			}
			base.WndProc (ref m);
		}

		private void MainForm_Load(object sender, EventArgs e) {
		}

		private void MouseCapture_MouseMove(object sender,
				MouseCapture.MouseCaptureEventArgs e) {
			// Fires for every captured mouse move, so it returns at once unless edge activation is
			// enabled.
			if (!Option.UseMousePoint) {
				return;
			}
			// The hot area is 2 pixels deep along the chosen edge or corner of the primary
			// monitor; on a 1080-pixel-high screen Bottom triggers only at Y 1079 and above.
			Size windowSize = SystemInformation.PrimaryMonitorSize;
			int areaSize = 2;
			bool mousePointIn = false;

			switch (Option.MousePointPosition) {
			case PosInRect.Top:
				if (e.Y < areaSize) {
					mousePointIn = true;
				}
				break;
			case PosInRect.Bottom:
				if (e.Y > windowSize.Height - areaSize) {
					mousePointIn = true;
				}
				break;
			case PosInRect.Left:
				if (e.X < areaSize) {
					mousePointIn = true;
				}
				break;
			case PosInRect.Right:
				if (e.X > windowSize.Width - areaSize) {
					mousePointIn = true;
				}
				break;
			case PosInRect.LeftTop:
				if (e.X < areaSize && e.Y < areaSize) {
					mousePointIn = true;
				}
			break;
			case PosInRect.LeftBottom:
				if (e.X < areaSize &&
				    e.Y > windowSize.Height - areaSize) {
					mousePointIn = true;
				}
			break;
			case PosInRect.RightTop:
				if (e.X > windowSize.Width - areaSize &&
				    e.Y < areaSize) {
					mousePointIn = true;
				}
			break;
			case PosInRect.RightBottom:
				if (e.X > windowSize.Width - areaSize &&
				    e.Y > windowSize.Height - areaSize) {
					mousePointIn = true;
				}
			break;
			}
			if (mousePointIn) {
				Display();
			}
		}

		private void MainForm_MouseMove(object sender, MouseEventArgs e) {
		}

		private void MainForm_DoubleClick(object sender, EventArgs e) {
			ShiftLock = !ShiftLock;
		}

		private void MainForm_MouseDown(object sender, MouseEventArgs e) {
		}

		private void MainForm_KeyUp(object sender, KeyEventArgs e) {
			int index = -1;

			// The layer follows Shift on every key release, before any filtering.
			switchIconBoxs(e.Shift);

			// Ctrl, alt, Disableキーが押されているならキーインデックス処理しない
			if(e.Control || e.Alt || Option.DisableExecByKey) {
				return;
			}

			// Ctrl,altが押されていない
			if(e.KeyCode == Keys.Escape) {
				// Escape leaves index at -1, so nothing runs after hiding.
				Hide();
			}

			// Letters map through their lowercase character, so A finds index 20; digit keys
			// subtract 48, the code of D0, so D0 finds "0" at index 9.
			if((int)e.KeyCode >= (int)Keys.A && (int)e.KeyCode <= (int)Keys.Z) {
				index = keyTexts[0].IndexOf(((e.KeyCode).ToString()).ToLower());
			} else if((int)e.KeyCode >= (int)Keys.D0 && (int)e.KeyCode <= (int)Keys.D9) {
				index = keyTexts[0].IndexOf(((int)e.KeyCode - 48).ToString());
			}

			// These keys map directly to the last slot of the third row and the last three slots
			// of the bottom row.
			switch(e.KeyCode) {
			case Keys.Oemplus:
				index = 29;
				break;
			case Keys.Oemcomma:
				index = 37;
				break;
			case Keys.OemPeriod:
				index = 38;
				break;
			case Keys.OemQuestion:
				index = 39;
				break;
			}

			if(index >= 0) {
				// IndexOutOfRangeException発生時に握りつぶす可能性がある
				try {
					appIcons[index].PerformClick();
				}catch{
MessageBox.Show("実行できませんでした");
				}
			}
		}

		private void MainForm_KeyDown(object sender, KeyEventArgs e) {
			switchIconBoxs(e.Shift);
		}

		private void MainForm_Activated(object sender, EventArgs e) {
			if(appIcons[0] == null) {
				return;
			}

			// Syncs the layer to the live Shift state; the null check skips this until the first
			// slot exists.
			switchIconBoxs((ModifierKeys & Keys.Shift) == Keys.Shift);
		}

		// dropされるときのドラッグファイルの表示
		private void MainForm_DragEnter(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void MainForm_Deactivate(object sender, EventArgs e) {
				// Any loss of focus hides the window unless ShowLocked is set.
				Hide();
		}

		private void MainForm_Closing(object sender, CancelEventArgs e) {
			// Options were already saved when applied, so only the hotkey, tray icon and item data
			// are handled here.
			UnregisterHotKey(this.Handle, id);
			notifyIcon.Visible = false;
			SaveItemData();
		}

		private void MainForm_MouseEnter(object sender, EventArgs e) {
			if (Option.UseMousePoint) {
				Display();
			}
		}

		private void MainForm_MouseLeave(object sender, EventArgs e) {
			// Slots also route their MouseLeave here, so moving from a slot onto the form
			// background would otherwise hide the window; it hides only when the cursor is outside
			// the whole window rectangle.
			Rectangle windowRect = new Rectangle(Location, Size);
			if(windowRect.Contains(new Rectangle(Cursor.Position, new Size(0, 0))) == false) {
				Hide();
			}
		}

		private void MainForm_Resize(object sender, EventArgs e) {
		}

		// ボタンがクリックされたらアイテムを実行する
		private void IconBox_Click(object sender, EventArgs e) {
			if(sender is IconBox) {
				// The window is hidden before the item runs so the launched program can take the
				// foreground.
				this.Hide();

				IconBox senderIcon = sender as IconBox;
				// IconBoxクラスにイベントを持たせない
				senderIcon.ExecItem();
			}
		}

		// ファイルやアイテムがアイコンボックスに入って来た時のエフェクトを設定する
		private void IconBox_DragEnter(object sender, DragEventArgs e) {
			if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else if(e.Data.GetDataPresent(typeof(Item))) {
				// The slot that the item came from, in the layer that Shift chooses, takes no move,
				// so that a Ctrl+click does not clear it.
				IconBox enter = (IconBox)sender;
				if((((ModifierKeys & Keys.Shift) == Keys.Shift) ? enter.Shift : enter.Normal) == dragItem) {
					e.Effect = DragDropEffects.None;
				} else {
					e.Effect = DragDropEffects.Move;
				}
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void IconBox_QueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
			// Bit 2 of KeyState is the right mouse button; pressing it or Escape cancels an item
			// drag.
			if(e.EscapePressed || (e.KeyState & 2) == 2) {
				e.Action = DragAction.Cancel;
			}
		}

		// ドロップ時にアイコンインスタンスにファイルパスをセットする
		private void IconBox_DragDrop(object sender, DragEventArgs e) {
			if(sender is IconBox) {
				IconBox drop = sender as IconBox;
				if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
					// Only the first dropped file is stored; the tooltip is refreshed only when
					// the slot accepts it.
					string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
					if(drop.SetData(files[0])) {
						SetToolTip(drop.ShiftState, drop);
					}
				} else if(e.Data.GetDataPresent(typeof(Item))) {
					// An item lands in the layer selected by Shift at drop time; a refused drop
					// reports no effect, so the dragging slot does not clear its item.
					if(drop.SetData((Item)e.Data.GetData(typeof(Item)), ((ModifierKeys & Keys.Shift) == Keys.Shift))) {
						SetToolTip(((ModifierKeys & Keys.Shift) == Keys.Shift), drop);
					} else {
						e.Effect = DragDropEffects.None;
					}
				}
			}
		}

		// Ctrl+ドラッグ中の元のアイテム
		private Item dragItem = null;

		/// summary
		///		ドラッグを開始する
		///	/summary
		private void IconBox_MouseDown(object sender, MouseEventArgs e) {
			if(sender is IconBox) {
				IconBox drag = sender as IconBox;

				if(e.Button == MouseButtons.Left) {
					// A Ctrl+left press drags a clone of the item in the current layer; when the
					// drop reports Move the source item is cleared, so the item moves rather than
					// copies.
					if((ModifierKeys & Keys.Control) == Keys.Control) {
						dragItem = drag.CurrentItem;
						if(drag.ShiftState) {
							DragDropEffects dde = drag.DoDragDrop(drag.Shift.Clone(), DragDropEffects.Move);
							if(dde == DragDropEffects.Move) {
								drag.Shift.Clear();
							}
							drag.Invalidate();
						} else {
							DragDropEffects dde = drag.DoDragDrop(drag.Normal.Clone(), DragDropEffects.Move);
							if(dde == DragDropEffects.Move) {
								drag.Normal.Clear();
							}
							drag.Invalidate();
						}

						SetToolTip(drag.ShiftState, drag);
					}
				}
			}
		}

		/// summary
		///		アイテムのオープンイベント
		///	/summary
		private void menuOpen_Click(object sender, EventArgs e) {
			// アイテム表示
			((IconBox)appMenu.SourceControl).PerformClick();
		}

		/// summary
		///		ファイル選択メニュー
		///	/summary
		private void menuSet_Click(object sender, EventArgs e) {
			using(OpenFileDialog ofd = new OpenFileDialog()) {
				// SourceControl is the slot the context menu was opened on, since every slot
				// shares appMenu.
				IconBox targetIcon = (IconBox)appMenu.SourceControl;

				// The window is locked while the file dialog is open, because losing focus to the
				// dialog raises Deactivate, which would otherwise hide the grid; a lock the user had
				// set is kept afterwards.
				bool isSave = ShowLocked;
				ShowLocked = true;

				ofd.InitialDirectory = "c:\\";
				ofd.Filter =
					"全てのファイル (*.*)|*.*";
				ofd.FilterIndex = 1;
				ofd.RestoreDirectory = true;

				if(ofd.ShowDialog() == DialogResult.OK) {
					if(targetIcon.SetData(ofd.FileName)) {
						SetToolTip(targetIcon.ShiftState, targetIcon);
					}
				}

				// The lock is restored whether or not a file was chosen.
				ShowLocked = isSave;
			}
		}

		/// summary
		///		ファイルエントリを削除するメニュー
		///	/summary
		private void menuRemove_Click(object sender, EventArgs e) {
			IconBox targetIcon = (IconBox)appMenu.SourceControl;

			if(targetIcon.Remove()) {
				SetToolTip(targetIcon.ShiftState, targetIcon);
			}
		}

		/// summary
		///		アイテムのフォルダにプロセスを生成するメニュー
		///	/summary
		private void menuOpenItemDir_Click(object sender, EventArgs e) {
			IconBox targetIcon = (IconBox)appMenu.SourceControl;
			ProcessStartInfo psi = new ProcessStartInfo();
			// The item folder is opened with the configured program; with arguments "/e" and
			// folder C:\Tools the command line gets "/e, C:\Tools".
			psi.FileName = Option.ExplorerPath;

			try {
				string fileDir = System.IO.Path.GetDirectoryName(targetIcon.CurrentItem.Path);
				psi.Arguments = Option.ExplorerArgs + ", " + fileDir;
				Process.Start(psi);
			} catch {
				// Any failure, including an item path GetDirectoryName rejects, ends in this
				// message.
				MessageBox.Show("起動に失敗しました。", "Execution");
			}
		}

		/// summary
		///		プロパティメニュー
		///	/summary
		private void menuProperty_Click(object sender, EventArgs e) {
			IconBox targetIcon = (IconBox)appMenu.SourceControl;
			Property p = new Property(targetIcon.CurrentItem, targetIcon.CurrentChar);

			bool isSave = ShowLocked;
			// Locks the window so the modal dialog's focus change does not hide it; the earlier
			// lock state comes back afterwards.
			ShowLocked = true;

			if(p.ShowDialog(this) == DialogResult.OK) {
				targetIcon.CurrentItem = p.GetData();
				SetToolTip(targetIcon.ShiftState, targetIcon);
				targetIcon.Refresh();
			}

			ShowLocked = isSave;
			p.Dispose();

		}

		private void mainMenu_Popup(object sender, EventArgs e) {
			// Checkmarks are refreshed from the live state each time the menu opens, since
			// shortcuts, double-clicks and hotkeys change it elsewhere.
			menuShiftLock.Checked = ShiftLock;
			menuWindowLock.Checked = ShowLocked;
		}

		private void menuWindowLock_Click(object sender, EventArgs e) {
			menuWindowLock.Checked = !menuWindowLock.Checked;
			ShowLocked = menuWindowLock.Checked;
		}

		private void menuSaveData_Click(object sender, EventArgs e) {
			SaveItemData();
		}

		private void menuAllClearData_Click(object sender, EventArgs e) {
			DialogResult dr = MessageBox.Show("元には戻せません。全て削除しますか？", "全削除しちゃう？", MessageBoxButtons.YesNo);

			if(dr == DialogResult.Yes) {
				// Each slot's Shift item is cleared, then its normal item, leaving every slot on
				// the normal layer.
				foreach(IconBox ib in appIcons) {
					ib.ShiftState = true;
					ib.Remove();
					SetToolTip(true, ib);
					ib.ShiftState = false;
					ib.Remove();
					SetToolTip(false, ib);
				}
			}
		}

		private void menuExit_Click(object sender, EventArgs e) {
			Close();
		}

		private void menuOption_Click(object sender, EventArgs e) {
			OptionWindow o = new OptionWindow(this);

			bool isHide = ShowLocked;
			// The dialog is given this form, and only an OK result applies, displays and saves the
			// new options.
			ShowLocked = true;

			if(o.ShowDialog(this) == DialogResult.OK) {
				ApplyOptions(o.GetOptionData());
			}
			
			ShowLocked = isHide;
			o.Dispose();
		}

		private void menuShiftLock_Click(object sender, EventArgs e) {
			menuShiftLock.Checked = !(menuShiftLock.Checked);
			ShiftLock = menuShiftLock.Checked;
		}

		private void switchIconBoxs(bool shiftState) {
			foreach(IconBox ib in appIcons) {
				ib.ShiftState = shiftState;
			}
			// The first slot's state stands for all, since the loop set them alike.
			switchToolTip(appIcons[0].ShiftState);
		}

		private void switchToolTip(bool shiftState) {
			appTipsShift.Active = shiftState;
			appTips.Active = !(shiftState);
		}

		// ホットキーで透明にして表示中
		private bool hiddenByHotKey = false;

		private bool showLocked;
		public bool ShowLocked {
			get {
				return showLocked;
			}
			set {
				// Turning the lock on also shows the window; turning it off does not hide it.
				showLocked = value;
				if (value) {
					Display();
				}
			}
		}

		public new void Hide() {
			// Hiding is suppressed entirely while locked.
			if (!ShowLocked) {
				this.Visible = false;
			}
		}

		public void Display() {
			Point windowPoint = Point.Empty;
			Size screenSize = SystemInformation.PrimaryMonitorSize; 

			// A fixed centre or full-size window ignores the edge setting; otherwise the window is
			// placed against the edge or corner that triggers it, centred along that edge.
			if (Option.WindowLocation == WindowLocation.FixedCenterScreen) {
				windowPoint  = new Point((screenSize.Width- this.Width)/2,
						 (screenSize.Height - this.Height)/2);
			} else if (Option.WindowSize == WindowSize.FullSize) {
				windowPoint  = new Point(0, 0);
			} else {
				switch (Option.MousePointPosition) {
				case PosInRect.Top:
						windowPoint  = new Point((screenSize.Width- this.Width)/2, 0);
						break;
				case PosInRect.Bottom:
						windowPoint  = new Point((screenSize.Width- this.Width)/2,
									 screenSize.Height - this.Height);
						break;
				case PosInRect.Left:
						windowPoint  = new Point(0, (screenSize.Height - Height)/2);
						break;
				case PosInRect.Right:
						windowPoint  = new Point(screenSize.Width- this.Width,
									 (screenSize.Height - this.Height)/2);
						break;
				case PosInRect.LeftTop:
						windowPoint  = new Point(0, 0);
						break;
				case PosInRect.LeftBottom:
						windowPoint  = new Point(0, screenSize.Height -
									this.Height);
						break;
				case PosInRect.RightTop:
						windowPoint  = new Point(screenSize.Width- this.Width,
									 0);
						break;
				case PosInRect.RightBottom:
						windowPoint  = new Point(screenSize.Width- this.Width,
									 screenSize.Height -
									   this.Height);
						break;
				}
			}
			Location = windowPoint;
			// ホットキーで透明にしたウィンドウはオプションの透過率に戻す
			if (hiddenByHotKey) {
				hiddenByHotKey = false;
				this.Opacity = 1 - ((double)Option.WindowTransparency / 100);
			}
			Visible = true;
			// Called on every display, so each showing takes the foreground.
			BlingToForeground();
		}

		private void SetToolTip(bool shiftState, IconBox iconBox) {
			if(shiftState) {
				appTipsShift.SetToolTip(iconBox, iconBox.Shift.Title);
			} else {
				appTips.SetToolTip(iconBox, iconBox.Normal.Title);
			}
		}

		/// summary
		///		オプション
		///	/summary
		public OptionData Option {
			get; private set;
		}

		public void ApplyOptions(OptionData opt) {
			SuspendLayout();
			Point windowPoint = new Point(0,0);
			Size screenSize = SystemInformation.PrimaryMonitorSize; 

			// Any earlier registration is removed first so a changed hotkey does not leave the old
			// one active.
			if (id>0) {
				UnregisterHotKey(Handle, id);
			}
			// ホットキーの登録
			if(opt.UseHotKey) {
				RegisterHotKey(this.Handle, opt.HotKey, (KeyModifiers)opt.HotKeyModifiers, out id, out lParam);
			}

			// 背景
			if(opt.ClearWindowBackground) {
				// Purple is both background and transparency key, so the background becomes
				// see-through and only the slots show.
				this.TransparencyKey = Color.Purple;
				this.BackColor = Color.Purple;
			} else {
				this.TransparencyKey = Color.Empty;
				this.BackColor = opt.WindowBackColor;
			}

			// 透過
			this.Opacity = 1 - ((double)opt.WindowTransparency / 100);

			// ウィンドウサイズ
			int itemWidth = opt.ItemSize + opt.ItemDistance;
			// Four rows of ten slots, each row shifted right by LineOffset; with ItemSize 32,
			// ItemDistance 3, padding 5 and LineOffset 10, a slot pitch of 35 gives a 390 x 150
			// window.
			this.Width = opt.WindowPadding * 2 + itemWidth * 10 + opt.LineOffset * 3;
			this.Height = opt.WindowPadding * 2 + itemWidth * 4;
			
			// オフセット座標計算
			if (opt.WindowSize == WindowSize.FullSize) {
				// The offset is taken from the compact size before the window grows to the screen,
				// so the grid sits centred inside the full-screen window.
				windowPoint.X = (screenSize.Width - this.Width)/2;
				windowPoint.Y = (screenSize.Height - this.Height)/2;
				Size = screenSize; 
			}

			// アイテム
			for(int i = 0; i < appIcons.GetLength(0); ++i) {
				int x = 0;
				int y = 0;
				// Slot 23 in the example above falls in the third row: x = 5 + 20 + 35 * 3 = 130,
				// y = 5 + 70 = 75.
				if(i < 10) {
					x = windowPoint.X + opt.WindowPadding + itemWidth * i;
					y = windowPoint.Y + opt.WindowPadding;
				} else if(i < 20) {
					x = windowPoint.X + opt.WindowPadding + opt.LineOffset + itemWidth * (i - 10);
					y = windowPoint.Y + opt.WindowPadding + itemWidth;
				} else if(i < 30) {
					x = windowPoint.X + opt.WindowPadding + opt.LineOffset * 2 + itemWidth * (i - 20);
					y = windowPoint.Y + opt.WindowPadding + itemWidth * 2; 
				} else {
					x = windowPoint.X + opt.WindowPadding + opt.LineOffset * 3 + itemWidth * (i - 30);
					y = windowPoint.Y + opt.WindowPadding + itemWidth * 3;
				}

				appIcons[i].Location = new Point(x, y);
				appIcons[i].IconSize = opt.IconSize;

				appIcons[i].FlatStyle = FlatStyle.Flat;
				appIcons[i].Width = opt.ItemSize;
				appIcons[i].Height = opt.ItemSize;

				// アイテム情報
				appIcons[i].IconOffset = opt.IconPosition;
				appIcons[i].TextOffset = opt.KeyTextPosition;
				appIcons[i].TextBrush = new SolidBrush(opt.KeyTextColor);
				appIcons[i].Font = opt.KeyTextFont;
				appIcons[i].BackColor = opt.ItemBackColor;
				appIcons[i].HiddenIcon = opt.HiddenIcon;
				appIcons[i].HiddenKeyText = opt.HiddenKeyText;
				appIcons[i].Normal.ExplorerPath = opt.ExplorerPath;
				appIcons[i].Normal.ExplorerArgs = opt.ExplorerArgs;
				appIcons[i].Shift.ExplorerPath = opt.ExplorerPath;
				appIcons[i].Shift.ExplorerArgs = opt.ExplorerArgs;
			}

			notifyIcon.Visible = !opt.HiddenTrayIcon;

			ResumeLayout();
			// Option is assigned before Display, which reads the new location settings, and before
			// SaveOption writes it out.
			this.Option = opt;
			// オプションを設定したら表示させる
			Display();

			SaveOption();
		}

		/// summary
		///		オプションデータをファイルに保存
		///	/summary
		public void SaveOption() {
			XmlSerializer sr = new XmlSerializer(typeof(OptionData));
			// option.xml is a relative path, so it is resolved against the current working
			// directory.
			StreamWriter sw = new StreamWriter(optionDataPath);
			sr.Serialize(sw, this.Option);
			sw.Close();
		}

		/// summary
		///		オプションデータをファイルから読み込む
		///	/summary
		public void LoadOption() {
			if(File.Exists(optionDataPath)) {
				XmlSerializer sr = new XmlSerializer(typeof(OptionData));
				FileStream fs = new FileStream(optionDataPath, FileMode.Open);
				this.Option = (OptionData)sr.Deserialize(fs);
				fs.Close();
			} else {
				// With no options file, defaults are used and the welcome message is shown, once
				// per missing file.
				this.Option = new OptionData();
				firstImpression();
			}
		}

		private void notifyIcon_Click(object sender, EventArgs e) {
			if(Option.UseClickTrayIcon) {
				Display();
			}
		}

		/// summary
		///		アイテムデータをファイルに保存
		///	/summary
		public void SaveItemData() {
			XmlSerializer sr = new XmlSerializer(typeof(ItemDatas));
			// FileMode.Create overwrites any earlier item.xml.
			using(FileStream fs = new FileStream(itemDataPath, FileMode.Create)) {
				sr.Serialize(fs, itemDatas);
				fs.Close();
			}
		}

		/// summary
		///		アイテムデータをファイルから読み込む
		///	/summary
		public void LoadItemData() {
			if(File.Exists(itemDataPath)) {
				XmlSerializer sr = new XmlSerializer(typeof(ItemDatas));
				using(FileStream fs = new FileStream(itemDataPath, FileMode.Open)) {
					itemDatas = (ItemDatas)sr.Deserialize(fs);
					fs.Close();
				}
			} else {
				// Without a file, every slot gets empty normal and Shift items so the slots always
				// have items to wrap.
				for(int i = 0; i < itemDatas.Normal.GetLength(0); ++i) {
					itemDatas.Normal[i] = new Item();
					itemDatas.Shift[i] = new Item();
				}
			}
		}

		private void firstImpression() {
			MessageBox.Show("Thank you for selected me!!\n\n● 次の方法でウィンドウを表示することができます。\n　・ 画面右下隅にマウスポインタを移動させる。\n　・ 'Ctrl+Alt+スペース'キーを押す。\n　・ タスクトレイアイコンをクリックする。\n\n● アイテムを登録するにはボタンの上にアイテムを\n　直接ドラッグ＆ドロップするのが一番ラクでしょう。\n\n● 表示方法やウィンドウの表示方法は右クリック\n　メニューからオプションを選択表示してね。\n", "初対面");
		}
	}
}
