/*
 * Eight edge and corner positions in a rectangle, each labelled with EnumDisplayName for
 * EnumDisplayNameConverter.
 */
using System.ComponentModel;

namespace LaUnch {
    [TypeConverter(typeof(EnumDisplayNameConverter))]
    public enum PosInRect {
        [EnumDisplayName("上")]
        Top,

        [EnumDisplayName("下")]
        Bottom,

        [EnumDisplayName("左上")]
        LeftTop,

        [EnumDisplayName("左")]
        Left,

        [EnumDisplayName("左下")]
        LeftBottom,

        [EnumDisplayName("右上")]
        RightTop,

        [EnumDisplayName("右")]
        Right,

        [EnumDisplayName("右下")]
        RightBottom,
    }
}
