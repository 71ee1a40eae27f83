using System;

namespace Infragistics.Win
{
    /// <summary>
    /// Flags for identifying the Appearance properties.
    /// </summary>
    /// <seealso cref="AppearanceBase.IsPropertyDefault"/>
    /// <seealso cref="AppearanceBase.ResetProperty"/>
    [ Flags]
    [ System.Runtime.InteropServices.ComVisible (false)]
    public enum AppearancePropFlags : long
    {
        /// <summary>
        /// No Appearance property flag.
        /// </summary>
        None                    = 0x00000000,
        /// <summary>
        /// No Appearance property has been set (the same value as None).
        /// </summary>
        NoPropertiesSet         = None,
        /// <summary>
        /// BackColor Appearance property flag.
        /// </summary>
        BackColor               = 0x00000001,
        /// <summary>
        /// ForeColor Appearance property flag.
        /// </summary>
        ForeColor               = 0x00000002,
        /// <summary>
        /// BorderColor Appearance property flag.
        /// </summary>
        BorderColor             = 0x00000004,
        /// <summary>
        /// FontName Appearance property flag.
        /// </summary>
        FontName                = 0x00000008,
        /// <summary>
        /// TextHAlign Appearance property flag.
        /// </summary>
        TextHAlign              = 0x00000010,
        /// <summary>
        /// TextVAlign Appearance property flag.
        /// </summary>
        TextVAlign              = 0x00000020,
        /// <summary>
        /// ImageHAlign Appearance property flag.
        /// </summary>
        ImageHAlign             = 0x00000040,
        /// <summary>
        /// ImageVAlign Appearance property flag.
        /// </summary>
        ImageVAlign             = 0x00000080,
        /// <summary>
        /// Image Appearance property flag.
        /// </summary>
        Image                   = 0x00000100,
        /// <summary>
        /// ImageBackgroundOrigin Appearance property flag.
        /// </summary>
        ImageBackgroundOrigin   = 0x00000400,
        /// <summary>
        /// ImageBackgroundStyle Appearance property flag.
        /// </summary>
        ImageBackgroundStyle    = 0x00000800,
        /// <summary>
        /// ImageBackground Appearance property flag.
        /// </summary>
        ImageBackground         = 0x00001000,
        /// <summary>
        /// ImageBackgroundAlpha Appearance property flag.
        /// </summary>
        ImageBackgroundAlpha    = 0x00002000,
        /// <summary>
        /// ImageAlpha Appearance property flag.
        /// </summary>
        ImageAlpha              = 0x00004000,
        /// <summary>
        /// AlphaLevel Appearance property flag.
        /// </summary>
        AlphaLevel              = 0x00008000,
        /// <summary>
        /// BackColorAlpha Appearance property flag.
        /// </summary>
        BackColorAlpha          = 0x00010000,
        /// <summary>
        /// ForegroundAlpha Appearance property flag.
        /// </summary>
        ForegroundAlpha         = 0x00020000,
        /// <summary>
        /// BorderAlpha Appearance property flag.
        /// </summary>
        BorderAlpha             = 0x00040000,
        /// <summary>
        /// ForeColorDisabled Appearance property flag.
        /// </summary>
        ForeColorDisabled       = 0x00080000,
        /// <summary>
        /// BackColorDisabled Appearance property flag.
        /// </summary>
        BackColorDisabled       = 0x00100000,
        /// <summary>
        /// FontBold Appearance property flag.
        /// </summary>
        FontBold                = 0x00200000,
        /// <summary>
        /// FontItalic Appearance property flag.
        /// </summary>
        FontItalic              = 0x00400000,
        /// <summary>
        /// FontUnderline Appearance property flag.
        /// </summary>
        FontUnderline           = 0x00800000,
        /// <summary>
        /// FontStrikeout Appearance property flag.
        /// </summary>
        FontStrikeout           = 0x01000000,
        /// <summary>
        /// FontSize Appearance property flag.
        /// </summary>
        FontSize                = 0x02000000,
        /// <summary>
        /// FontData Appearance property flag.
        /// </summary>
        FontData                = 0x03E00000 | FontName | FontSize,
        /// <summary>
        /// BackColor2 Appearance property flag.
        /// </summary>
        BackColor2              = 0x04000000,
        /// <summary>
        /// BackColorDisabled2 Appearance property flag.
        /// </summary>
        BackColorDisabled2      = 0x08000000,
        /// <summary>
        /// BackGradientStyle Appearance property flag.
        /// </summary>
        BackGradientStyle       = 0x10000000,
        /// <summary>
        /// TextTrimming Appearance property flag.
        /// </summary>
        TextTrimming			= 0x20000000,
        /// <summary>
        /// BorderColor3DBase Appearance property flag.
        /// </summary>
        BorderColor3DBase		= 0x40000000,
        /// <summary>
        /// ThemedElementAlpha Appearance property flag.
        /// </summary>
        ThemedElementAlpha		= 0x80000000,
        /// <summary>
        /// BackHatchStyle Appearance property flag.
        /// </summary>
        BackHatchStyle			= 0x100000000,
        /// <summary>
        /// BackGradientAlignment Appearance property flag.
        /// </summary>
        BackGradientAlignment	= 0x200000000,
        /// <summary>
        /// All flags that affect rendering.
        /// </summary>
        AllRender               = 0x3FFFFFFFF,

        /// <summary>
        /// CursorProperty Appearance property flag.
        /// </summary>
        Cursor                  =  0x1000000000,

        /// <summary>
        /// All flags that affect rendering, plus the Cursor flag.
        /// </summary>
        AllRenderAndCursor      = 0x13FFFFFFFF,

        /// <summary>
        /// Flag requesting the font to use when the element is disabled. It is not part of AllRender.
        /// </summary>
        FontDataDisabled        = 0x400000000,
    }
}
