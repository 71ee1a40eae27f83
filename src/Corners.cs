using System;

namespace Infragistics.Win
{
    /// <summary>
    /// Identifies one or more corners of a rectangle.
    /// </summary>
    [Flags()]
    public enum Corners
    {
        /// <summary>
        /// No corners.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// The top left corner.
        /// </summary>
        TopLeft = 0x1,

        /// <summary>
        /// The top right corner.
        /// </summary>
        TopRight = 0x2,

        /// <summary>
        /// The bottom left corner.
        /// </summary>
        BottomLeft = 0x4,

        /// <summary>
        /// The bottom right corner.
        /// </summary>
        BottomRight = 0x8,

        /// <summary>
        /// Both left corners.
        /// </summary>
        Left = TopLeft | BottomLeft,

        /// <summary>
        /// Both right corners.
        /// </summary>
        Right = TopRight | BottomRight,

        /// <summary>
        /// Both top corners.
        /// </summary>
        Top = TopLeft | TopRight,

        /// <summary>
        /// Both bottom corners.
        /// </summary>
        Bottom = BottomLeft | BottomRight,

        /// <summary>
        /// All corners.
        /// </summary>
        All = 0xF
    }
}
