using System;

namespace Infragistics.Win
{
	/// <summary>
    /// Identifies the current phase of the rendering.
	/// </summary>
    /// <remarks>
    /// <p class="body">This enumeration is passed to the Draw method of the UIElement object to identify the currently 
    /// occurring phase of rendering. This can be used to customize the rendering.</p>
    /// </remarks>
	[Flags()]
	public enum DrawPhase
	{
		/// <summary>
		/// None.
		/// </summary>
		None				= 0x0000,

		/// <summary>
		/// Before the element is rendered.
		/// </summary>
        BeforeDrawElement   = 0x0001,

		/// <summary>
		/// Before the themed portion is rendered.
		/// </summary>
        BeforeDrawTheme     = 0x0002,

		/// <summary>
		/// After the themed portion is rendered.
		/// </summary>
        AfterDrawTheme      = 0x0004,

		/// <summary>
		/// Before the background color is rendered.
		/// </summary>
        BeforeDrawBackColor = 0x0008,

		/// <summary>
		/// After the background color is rendered.
		/// </summary>
        AfterDrawBackColor  = 0x0010,

		/// <summary>
		/// Before the image background is rendered.
		/// </summary>
        BeforeDrawImageBackground = 0x0020,

		/// <summary>
		/// After the image background is rendered.
		/// </summary>
        AfterDrawImageBackground  = 0x0040,

		/// <summary>
		/// Before the border is rendered.
		/// </summary>
        BeforeDrawBorders    = 0x0080,

		/// <summary>
		/// After the border is rendered.
		/// </summary>
        AfterDrawBorders     = 0x0100,

		/// <summary>
		/// Before the image is rendered.
		/// </summary>
        BeforeDrawImage      = 0x0200,

		/// <summary>
		/// After the image is rendered.
		/// </summary>
        AfterDrawImage       = 0x0400,

		/// <summary>
		/// Before the foreground is rendered.
		/// </summary>
        BeforeDrawForeground = 0x0800,

		/// <summary>
		/// After the foreground is rendered.
		/// </summary>
        AfterDrawForeground  = 0x1000,

		/// <summary>
		/// Before the child elements are rendered.
		/// </summary>
        BeforeDrawChildElements = 0x2000,
        
		/// <summary>
		/// After the child elements are rendered.
		/// </summary>
        AfterDrawChildElements  = 0x4000,

		/// <summary>
		/// Before the focus rect is drawn.
		/// </summary>
        BeforeDrawFocus      = 0x8000,
        
		/// <summary>
		/// After the rendering is finished.
		/// </summary>
        AfterDrawElement     = 0x10000
	}
}
