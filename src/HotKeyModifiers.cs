/*
 * Flags enum of hot-key modifier bits, each member labelled with EnumDisplayName and converted
 * through EnumDisplayNameConverter.
 */
using System.ComponentModel;

namespace LaUnch {
    [TypeConverter(typeof(EnumDisplayNameConverter))]
    [System.Flags]
    public enum HotKeyModifiers : int {
        [EnumDisplayName("なし")]
        None		= 0,

        [EnumDisplayName("Alt")]
        Alt			= 1,

        [EnumDisplayName("Ctrl")]
        Ctrl		= 2,

        [EnumDisplayName("Shift")]
        Shift		= 4,

        /// <summary>
        /// Combinations OR the single bits, e.g. Ctrl (2) | Shift (4) = 6, so every value from 0 to
        /// 7 has a name.
        /// </summary>
        [EnumDisplayName("Ctrl + Shift")]
        CtrlShift	= Ctrl | Shift,

        [EnumDisplayName("Ctrl + Alt")]
        CtrlAlt		= Ctrl | Alt,

        [EnumDisplayName("Alt + Shift")]
        AltShift	= Alt | Shift,

        [EnumDisplayName("Ctrl + Alt + Shift")]
        CtrlAltShift= Ctrl | Shift | Alt,
    }
}
