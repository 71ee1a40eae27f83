using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The system colors that <see cref="ThemeItemBase.GetThemeSystemColor"/> can return.
	/// </summary>
	/// <remarks>
	/// <p class="body">The values are the Win32 system color indexes (COLOR_*), which are passed 
	/// unchanged to the theme API.</p>
	/// </remarks>
	public enum SystemColor
	{
		/// <summary>
		/// The color of the scroll bar track (COLOR_SCROLLBAR).
		/// </summary>
		ScrollBar				= 0,

		/// <summary>
		/// The color of the desktop (COLOR_DESKTOP).
		/// </summary>
		Desktop					= 1,

		/// <summary>
		/// The color of the title bar of the active window (COLOR_ACTIVECAPTION).
		/// </summary>
		ActiveCaption			= 2,

		/// <summary>
		/// The color of the title bar of an inactive window (COLOR_INACTIVECAPTION).
		/// </summary>
		InactiveCaption			= 3,

		/// <summary>
		/// The background color of menus (COLOR_MENU).
		/// </summary>
		Menu					= 4,

		/// <summary>
		/// The background color of the client area of windows (COLOR_WINDOW).
		/// </summary>
		Window					= 5,

		/// <summary>
		/// The color of window frames (COLOR_WINDOWFRAME).
		/// </summary>
		WindowFrame				= 6,

		/// <summary>
		/// The color of menu text (COLOR_MENUTEXT).
		/// </summary>
		MenuText				= 7,

		/// <summary>
		/// The color of text in the client area of windows (COLOR_WINDOWTEXT).
		/// </summary>
		WindowText				= 8,

		/// <summary>
		/// The color of the text of the active title bar (COLOR_CAPTIONTEXT).
		/// </summary>
		ActiveCaptionText		= 9,

		/// <summary>
		/// The color of the border of the active window (COLOR_ACTIVEBORDER).
		/// </summary>
		ActiveBorder			= 10,

		/// <summary>
		/// The color of the border of an inactive window (COLOR_INACTIVEBORDER).
		/// </summary>
		InactiveBorder			= 11,

		/// <summary>
		/// The background color of multiple document interface applications (COLOR_APPWORKSPACE).
		/// </summary>
		AppWorkspace			= 12,

		/// <summary>
		/// The background color of selected items (COLOR_HIGHLIGHT).
		/// </summary>
		Highlight				= 13,

		/// <summary>
		/// The color of the text of selected items (COLOR_HIGHLIGHTTEXT).
		/// </summary>
		HighlightText			= 14,

		/// <summary>
		/// The face color of 3D elements (COLOR_BTNFACE).
		/// </summary>
		Control					= 15,

		/// <summary>
		/// The shadow color of 3D elements (COLOR_BTNSHADOW).
		/// </summary>
		ControlDark				= 16,

		/// <summary>
		/// The color of disabled text (COLOR_GRAYTEXT).
		/// </summary>
		GrayText				= 17,

		/// <summary>
		/// The color of text on 3D elements (COLOR_BTNTEXT).
		/// </summary>
		ControlText				= 18,

		/// <summary>
		/// The color of the text of an inactive title bar (COLOR_INACTIVECAPTIONTEXT).
		/// </summary>
		InactiveCaptionText		= 19,

		/// <summary>
		/// The highlight color of 3D elements (COLOR_BTNHIGHLIGHT).
		/// </summary>
		ControlLightLight		= 20,

		/// <summary>
		/// The dark shadow color of 3D elements (COLOR_3DDKSHADOW).
		/// </summary>
		ControlDarkDark			= 21,

		/// <summary>
		/// The light color of 3D elements (COLOR_3DLIGHT).
		/// </summary>
		ControlLight			= 22,

		/// <summary>
		/// The color of tooltip text (COLOR_INFOTEXT).
		/// </summary>
		InfoText				= 23,

		/// <summary>
		/// The background color of tooltips (COLOR_INFOBK).
		/// </summary>
		Info					= 24,

		/// <summary>
		/// The color of hot-tracked items (COLOR_HOTLIGHT).
		/// </summary>
		HotTrack				= 26
	}
}
