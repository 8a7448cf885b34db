/*
 * Window placement choice, Auto (0) or FixedCenterScreen (1), labelled for
 * EnumDisplayNameConverter.
 */
using System.ComponentModel;

namespace LaUnch {
    [TypeConverter(typeof(EnumDisplayNameConverter))]
    public enum WindowLocation {
        [EnumDisplayName("自動")]
        Auto,

        [EnumDisplayName("常に画面の中央")]
        FixedCenterScreen,
    }
}
