/*
 * Holds the launcher's settings as one object that serves two readers: a PropertyGrid, which shows
 * each public setting under its Category with its Description text, and XML serialization. Colors
 * and the key text font are marked XmlIgnore and each is paired with a hidden string property that
 * carries its converter text. Every setter on either side of a pair refreshes the other. The
 * constructor calls Initialize to set the defaults, and Initialize can be called again later to
 * reset them.
 */
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace LaUnch
{
	[TypeConverter(typeof(PropertyDisplayConverter))]
	public class OptionData
	{
        #region カテゴリ／動作
        /// <summary>
        /// Category groups the property under a heading in the PropertyGrid, and Description fills
        /// the grid's help pane when the row is selected; the settings below follow the same
        /// pattern.
        /// </summary>
        [PropertyDisplayName("キー入力でアイテムを起動しない")]
        [Category("動作")]
        [Description("True にするとキー入力でアイテムの起動をしなくなります。ウィンドウ上でアルファベットや数字キーを打鍵しても反応しなくなります。")]
        public bool DisableExecByKey { get; set; }

        [PropertyDisplayName("マウスポイントでウィンドウを表示する")]
        [Category("動作")]
        [Description("True にすると画面コーナーをマウスでポイントしたときに、ウィンドウが表示されるようになります。")]
        public bool UseMousePoint { get; set; }

        [PropertyDisplayName("タスクトレイアイコンをクリックしてウィンドウを表示する")]
        [Category("動作")]
        [Description("True にするとタスクトレイのアイコンをクリックしたときに、ウィンドウが表示されるようになります。")]
        public bool UseClickTrayIcon { get; set; }

        [PropertyDisplayName("タスクトレイにアイコンを表示しない")]
        [Category("動作")]
        [Description("True にするとタスクトレイにアイコンを表示しません。終了手段が限定されるため推奨されません。")]
        public bool HiddenTrayIcon { get; set; }

        [PropertyDisplayName("マウスポイント位置")]
        [Category("動作")]
        [Description("マウスポイントでウィンドウを表示するときのポイント位置を指定します。")]
        public PosInRect MousePointPosition { get; set; }
        #endregion           

		#region カテゴリ／ホットキー
		[PropertyDisplayName("使用する")]
		[Category("ホットキー")]
		[Description("True にするとホットキーでウィンドウが表示されるようになります。")]
		public bool UseHotKey { get; set; }

		[PropertyDisplayName("修飾キー")]
		[Category("ホットキー")]
		[Description("ウィンドウの表示に使用するホットキーの修飾キーです。")]
		public HotKeyModifiers HotKeyModifiers { get; set; }

		[PropertyDisplayName("文字キー")]
		[Category("ホットキー")]
		[Description("ウィンドウの表示に使用するホットキーです。HotKeyModifiers と組合わせて使用しますが、一部の他のプロセスと重なる組合わせは動作しません。")]
		public Keys HotKey { get; set; }

		[PropertyDisplayName("ウィンドウを表示しない")]
		[Category("ホットキー")]
		[Description("True にするとホットキーでのウィンドウ表示をしなくなります。表示はされませんが、続くキー入力でアイテムの起動が可能です。") ]
		public bool NoShowAtHotKey { get; set; }
		#endregion

		#region カテゴリ／アイテム
		[PropertyDisplayName("行ごとのずらし量")]
		[Category("アイテム")]
		[Description("アイテム行ごとの右方向へのずらし量です。適度な値を設定することで、キーボードライクな表示にすることができます。")]
		public int LineOffset { get; set; }

		/// <summary>
		/// XmlIgnore keeps this Color out of the XML; its value is saved and loaded through
		/// ItemBackColor2, which this setter keeps in step.
		/// </summary>
		[PropertyDisplayName("背景色")]
		[Category("アイテム")]
        [Description("アイテムの背景色です。")]
        [XmlIgnore]
		public Color ItemBackColor 
		{
			get{
				return itemBackColor;
			}
			// Each assignment rebuilds the string twin with ColorConverter, e.g. Color.White
			// becomes "White", so a later save writes the current color rather than a stale one.
			set{
                itemBackColor = value;
				ColorConverter cc = new ColorConverter();
				itemBackColor2 = cc.ConvertToString( itemBackColor );
			}
		}
		
		[PropertyDisplayName("間隔")]
		[Category("アイテム")]
		[Description("アイテム同士の間隔です。")]
		public int ItemDistance { get; set; }

		[PropertyDisplayName("サイズ")]
		[Category("アイテム")]
		[Description("1つのアイテムのサイズです。")]
		public int ItemSize { get; set; }
		#endregion

		#region カテゴリ／アイコン
		[PropertyDisplayName("表示しない")]
		[Category("アイコン")]
		[Description("True にするとアイテムにアイコンを表示しません。若干速度は向上しますが、視認性に欠けるでしょう。")]
		public bool HiddenIcon { get; set; }
		
		[PropertyDisplayName("サイズ")]
		[Category("アイコン")]
		[Description("アイテムに表示されるアイコンのサイズです。16 の倍数がオススメです。あまり大きくしてもイイことないでしょう。")]
		public int IconSize { get; set;}

		[PropertyDisplayName("表示位置")]
		[Category("アイコン")]
		[Description("アイテム内のアイコンの表示位置です。")]
		public Point IconPosition { get; set; }
		#endregion

		#region カテゴリ／キーテキスト
		[PropertyDisplayName("表示しない")]
		[Category("キーテキスト")]
		[Description("True にするとアイテムにキーテキストを表示しません。キーマップが頭に入っている場合や、表示が不要な場合は有効でしょう。")]
		public bool HiddenKeyText { get; set; }

		[PropertyDisplayName("文字色")]
		[Category("キーテキスト")]
        [Description("アイテムに表示するキーテキストの文字色です。")]
        [XmlIgnore]
		public Color KeyTextColor 
		{
			get{
				return itemTextColor;
			}
			// Same pairing as ItemBackColor: the converter text lands in KeyTextColor2 for saving.
			set{
				itemTextColor = value;
				ColorConverter cc = new ColorConverter();
				this.itemTextColor2 = cc.ConvertToString( itemTextColor );
			}
		}

		[PropertyDisplayName("フォント")]
		[Category("キーテキスト")]
        [Description("アイテムに表示するキーテキストのフォントです。")]
        [XmlIgnore]
		public Font KeyTextFont 
		{
			get{
				return keyTextFont;
			}
			// FontConverter turns the font into one string holding its name and size, which
			// KeyTextFontString exposes for saving.
			set{
				keyTextFont = value;
				FontConverter cc = new FontConverter();
				this.keyTextFontString = cc.ConvertToString( keyTextFont );
			}
		}

		[PropertyDisplayName("表示位置")]
		[Category("キーテキスト")]
		[Description("アイテム内のキーテキストの表示位置です。")]
		public Point KeyTextPosition { get; set;}
		#endregion

		#region カテゴリ／ウィンドウ
		[PropertyDisplayName("アイテムのと間隔")]
		[Category("ウィンドウ")]
		[Description("ウィンドウとアイテムとの間隔です。")]
		public int WindowPadding { get; set;}
		
		[PropertyDisplayName("背景色")]
		[Category("ウィンドウ")]
		[Description("ウィンドウの背景色です。")]
        [XmlIgnore]
		public Color WindowBackColor 
		{
			get{
				return windowBackColor;
			}
			// Same pairing as the other colors, through WindowBackColor2.
			set{
                windowBackColor = value;
				ColorConverter cc = new ColorConverter();
				windowBackColor2 = cc.ConvertToString( windowBackColor );
			}
		}
	
		[PropertyDisplayName("透過率")]
		[Category("ウィンドウ")]
		[Description("ウィンドウの透過率です。高いほど薄く表示されます。動作が遅くなることがあります。")]
		public int WindowTransparency { get; set; }

		[PropertyDisplayName("背景を透明にする")]
		[Category("ウィンドウ")]
		[Description("True にするとウィンドウの背景を透明にします。環境によってはうまく動作しない可能性があります。")]
		public bool ClearWindowBackground { get; set;}

		[PropertyDisplayName("サイズ")]
		[Category("ウィンドウ")]
		[Description("ウィンドウの表示サイズを指定します。")]
		public WindowSize WindowSize { get; set;}

		[PropertyDisplayName("表示位置")]
		[Category("ウィンドウ")]
		[Description("ウィンドウの表示位置を指定します。")]
		public WindowLocation WindowLocation { get; set;}
        #endregion

        #region カテゴリ／エクスプローラで開く
        [PropertyDisplayName("エクスプローラのパス")]
        [Category("エクスプローラで開く")]
        [Description("アイテムを開くエクスプローラのパスを指定します。デフォルトでWindows標準のエクスプローラが使用されます。")]
        public string ExplorerPath { get; set; }

        [PropertyDisplayName("コマンドライン引数")]
        [Category("エクスプローラで開く")]
        [Description("アイテムをエクスプローラで開くときに、パラメータとして渡される文字列を指定します。/e, /root など。")]
        public string ExplorerArgs { get; set; }
        #endregion
		/// <summary>
		/// Field initializers run before this body, so the SystemColors values on the color fields
		/// are replaced at once by Initialize. XmlSerializer calls this constructor too, so a
		/// setting missing from a saved file keeps its Initialize default.
		/// </summary>
		public OptionData()
		{
            this.Initialize();
        }

        /// <summary>
        /// Restores the default settings. WindowLocation is not assigned here and keeps whatever
        /// value it already holds.
        /// </summary>
        public void Initialize()
        {
            DisableExecByKey = false;

            UseHotKey = true;
            UseMousePoint = true;
            UseClickTrayIcon = true;
            HiddenTrayIcon = false;

            LineOffset = 15;
            WindowPadding = 10;
            ItemDistance = 2;
            
            HiddenIcon = false;
            IconSize = 32;

            HiddenKeyText = false;
            ItemSize = 40;
            WindowTransparency = 10;

            ClearWindowBackground = true;
            NoShowAtHotKey = false;

            WindowSize = WindowSize.Auto;
            IconPosition = new Point(6, 6);
            KeyTextPosition = new Point(1, 1);

            MousePointPosition = PosInRect.RightBottom;

            HotKeyModifiers = HotKeyModifiers.CtrlAlt;
            HotKey = Keys.Space;
            ExplorerPath = "explorer.exe";
            ExplorerArgs = string.Empty;

            // The colors are written to the fields directly, bypassing the property setters, so
            // the string twins have to be filled by hand right after. Without these lines the
            // twins would stay null until some setter ran.
            ColorConverter cc = new ColorConverter();

            itemTextColor = Color.Black;
            itemBackColor = Color.White;
            windowBackColor = Color.White;

            itemTextColor2 = cc.ConvertToString(itemTextColor);
            itemBackColor2 = cc.ConvertToString(itemBackColor);
            windowBackColor2 = cc.ConvertToString(windowBackColor);

            FontConverter fc = new FontConverter();
            // A 9-point generic sans-serif face is the default key text font; its converter string
            // is stored alongside for the same reason as the colors.
            keyTextFont = new Font(FontFamily.GenericSansSerif, 9);
            keyTextFontString = fc.ConvertToString(keyTextFont);
        }

        #region デシリアライズ時に使用する必要なプロパティ
        /// <summary>
        /// Backing field for KeyTextColor; the initializer value is overwritten by Initialize
        /// during construction.
        /// </summary>
        Color itemTextColor = SystemColors.ControlText;
        string itemTextColor2;
        /// <summary>
        /// Browsable(false) hides these string twins from the PropertyGrid. They give
        /// XmlSerializer, which skips the XmlIgnore Color properties, a text form to read and
        /// write. On load the setter parses the text back into the Color. Text the converter cannot
        /// parse makes it throw after the string field has already been set.
        /// </summary>
        [Browsable(false)]
        public string KeyTextColor2
        {
            get
            {
                return itemTextColor2;
            }
            set
            {
                itemTextColor2 = value;

                ColorConverter cc = new ColorConverter();
                itemTextColor = (Color)cc.ConvertFrom(itemTextColor2);
            }
        }
        Color itemBackColor = SystemColors.Control;
        string itemBackColor2;
        [Browsable(false)]
        public string ItemBackColor2
        {
            get
            {
                return itemBackColor2;
            }
            // Same parse-on-set as KeyTextColor2, feeding ItemBackColor.
            set
            {
                itemBackColor2 = value;

                ColorConverter cc = new ColorConverter();
                itemBackColor = (Color)cc.ConvertFrom(itemBackColor2);
            }
        }

        Color windowBackColor = SystemColors.Control;
        string windowBackColor2;
        [Browsable(false)]
        public string WindowBackColor2
        {
            get
            {
                return windowBackColor2;
            }
            // Same parse-on-set, feeding WindowBackColor.
            set
            {
                windowBackColor2 = value;

                ColorConverter cc = new ColorConverter();
                windowBackColor = (Color)cc.ConvertFrom(windowBackColor2);
            }
        }
        Font keyTextFont;
        string keyTextFontString;

        [Browsable(false)]
        public string KeyTextFontString
        {
            get
            {
                return keyTextFontString;
            }
            // Loading replaces keyTextFont with a Font built from the saved text, so KeyTextFont
            // returns that font afterwards.
            set
            {
                keyTextFontString = value;

                FontConverter cc = new FontConverter();
                keyTextFont = (Font)cc.ConvertFrom(keyTextFontString);
            }
        }
        #endregion
    }
}
