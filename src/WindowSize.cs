/*
 * Window size choice, Auto (0) or FullSize (1), labelled for EnumDisplayNameConverter.
 */
using System.ComponentModel;

namespace LaUnch {
    [TypeConverter(typeof(EnumDisplayNameConverter))]
    public enum WindowSize {        
        [EnumDisplayName("自動")]
        Auto,

        [EnumDisplayName("全画面")]
        FullSize,
    }
}
