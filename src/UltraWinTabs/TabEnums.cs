using System;

namespace Infragistics.Win.UltraWinTabs
{
	#region TabOrientation

	/// <summary>
	/// Determines the side of the tab area on which the tabs are shown and the end of that side
	/// at which the first tab is placed.
	/// </summary>
	public enum TabOrientation
	{
		/// <summary>
		/// Use the default orientation (<see cref="TopLeft"/>).
		/// </summary>
		Default		= 0,

		/// <summary>
		/// Tabs along the top, the first tab on the left.
		/// </summary>
		TopLeft		= 1,

		/// <summary>
		/// Tabs along the top, the first tab on the right.
		/// </summary>
		TopRight	= 2,

		/// <summary>
		/// Tabs along the bottom, the first tab on the left.
		/// </summary>
		BottomLeft	= 3,

		/// <summary>
		/// Tabs along the bottom, the first tab on the right.
		/// </summary>
		BottomRight	= 4,

		/// <summary>
		/// Tabs along the left side, the first tab at the top.
		/// </summary>
		LeftTop		= 5,

		/// <summary>
		/// Tabs along the left side, the first tab at the bottom.
		/// </summary>
		LeftBottom	= 6,

		/// <summary>
		/// Tabs along the right side, the first tab at the top.
		/// </summary>
		RightTop	= 7,

		/// <summary>
		/// Tabs along the right side, the first tab at the bottom.
		/// </summary>
		RightBottom	= 8
	}

	#endregion // TabOrientation

	#region TabStyle

	/// <summary>
	/// Determines how the tabs are drawn.
	/// </summary>
	public enum TabStyle
	{
		/// <summary>
		/// Use the default style.
		/// </summary>
		Default					= 0,

		/// <summary>
		/// Flat tabs.
		/// </summary>
		Flat					= 1,

		/// <summary>
		/// Tabs in the style of a property page.
		/// </summary>
		PropertyPage			= 2,

		/// <summary>
		/// Tabs in the style of a property page where only the selected tab has borders.
		/// </summary>
		PropertyPageSelected	= 3,

		/// <summary>
		/// Tabs drawn as state buttons.
		/// </summary>
		StateButtons			= 4,

		/// <summary>
		/// Tabs in the style of the tabs of a wizard.
		/// </summary>
		Wizard					= 5,

		/// <summary>
		/// Tabs in the style of the sheet tabs of Excel.
		/// </summary>
		Excel					= 6,

		/// <summary>
		/// Tabs in the style of the tabs of Visual Studio.
		/// </summary>
		VisualStudio			= 7,

		/// <summary>
		/// Flat tabs in the style of a property page.
		/// </summary>
		PropertyPageFlat		= 8,

		/// <summary>
		/// Tabs in the style of the property pages of Office 2003.
		/// </summary>
		PropertyPage2003		= 9
	}

	#endregion // TabStyle

	#region TabLayoutStyle

	/// <summary>
	/// Determines how the tabs are sized and arranged in one or more rows.
	/// </summary>
	public enum TabLayoutStyle
	{
		/// <summary>
		/// One row; each tab is sized to its contents.
		/// </summary>
		SingleRowAutoSize	= 0,

		/// <summary>
		/// One row; all tabs have the same fixed size.
		/// </summary>
		SingleRowFixed		= 1,

		/// <summary>
		/// One row; the tabs are made smaller as needed so that all of them fit.
		/// </summary>
		SingleRowSizeToFit	= 2,

		/// <summary>
		/// One row; the tabs are sized to their contents and stretched to fill the row.
		/// </summary>
		SingleRowJustified	= 3,

		/// <summary>
		/// One row holding a given number of tabs.
		/// </summary>
		SingleRowTabsPerRow	= 4,

		/// <summary>
		/// One row; unselected tabs are compressed and the selected tab is shown at full size.
		/// </summary>
		SingleRowCompressed	= 5,

		/// <summary>
		/// Several rows; each tab is sized to its contents.
		/// </summary>
		MultiRowAutoSize	= 6,

		/// <summary>
		/// Several rows; all tabs have the same fixed size.
		/// </summary>
		MultiRowFixed		= 7,

		/// <summary>
		/// Several rows; the tabs of each row are stretched to fill the row.
		/// </summary>
		MultiRowSizeToFit	= 8,

		/// <summary>
		/// Several rows, each holding a given number of tabs.
		/// </summary>
		MultiRowTabsPerRow	= 9
	}

	#endregion // TabLayoutStyle

	#region TabState

	/// <summary>
	/// The state of a tab. The values may be combined.
	/// </summary>
	[Flags]
	public enum TabState
	{
		/// <summary>
		/// The tab is neither hot tracked, selected nor active.
		/// </summary>
		Normal		= 0x0,

		/// <summary>
		/// The mouse is over the tab.
		/// </summary>
		Hot			= 0x1,

		/// <summary>
		/// The tab is selected.
		/// </summary>
		Selected	= 0x2,

		/// <summary>
		/// The tab is active (has the focus).
		/// </summary>
		Active		= 0x4
	}

	#endregion // TabState

	#region ScrollButtonTypes

	/// <summary>
	/// The scroll buttons shown in the scroll area of a tab strip. The values may be combined.
	/// </summary>
	[Flags]
	public enum ScrollButtonTypes
	{
		/// <summary>
		/// No scroll buttons.
		/// </summary>
		None					= 0x00,

		/// <summary>
		/// Buttons that scroll to the next and the previous tab.
		/// </summary>
		NextPrevious			= 0x01,

		/// <summary>
		/// Buttons that scroll to the next and the previous page of tabs.
		/// </summary>
		NextPagePreviousPage	= 0x02,

		/// <summary>
		/// Buttons that scroll to the first and the last tab.
		/// </summary>
		FirstLast				= 0x04,

		/// <summary>
		/// A scroll thumb between the scroll buttons.
		/// </summary>
		Thumb					= 0x08,

		/// <summary>
		/// Use the default scroll buttons (<see cref="NextPrevious"/>).
		/// </summary>
		Default					= 0x10
	}

	#endregion // ScrollButtonTypes

	#region TabScrollButtons

	/// <summary>
	/// Determines when the scroll buttons of a tab strip are shown.
	/// </summary>
	public enum TabScrollButtons
	{
		/// <summary>
		/// The scroll buttons are shown when not all the tabs fit.
		/// </summary>
		Automatic	= 0,

		/// <summary>
		/// The scroll buttons are always shown.
		/// </summary>
		Always		= 1,

		/// <summary>
		/// The scroll buttons are never shown.
		/// </summary>
		None		= 2
	}

	#endregion // TabScrollButtons

	#region TabLocation

	/// <summary>
	/// The side of the control on which the tabs are shown.
	/// </summary>
	public enum TabLocation
	{
		/// <summary>
		/// The tabs are shown along the top.
		/// </summary>
		Top		= 0,

		/// <summary>
		/// The tabs are shown along the bottom.
		/// </summary>
		Bottom	= 1,

		/// <summary>
		/// The tabs are shown along the left side.
		/// </summary>
		Left	= 2,

		/// <summary>
		/// The tabs are shown along the right side.
		/// </summary>
		Right	= 3
	}

	#endregion // TabLocation

	#region TabSizing

	/// <summary>
	/// Determines how the tabs size themselves within the tab area.
	/// </summary>
	public enum TabSizing
	{
		/// <summary>
		/// Use the default sizing (<see cref="AutoSize"/>).
		/// </summary>
		Default		= 0,

		/// <summary>
		/// Each tab is sized to its contents.
		/// </summary>
		AutoSize	= 1,

		/// <summary>
		/// All tabs have the same fixed size.
		/// </summary>
		Fixed		= 2,

		/// <summary>
		/// The tabs are sized to their contents and stretched to fill the tab area.
		/// </summary>
		Justified	= 3,

		/// <summary>
		/// The tabs are made smaller as needed so that all of them fit.
		/// </summary>
		SizeToFit	= 4,

		/// <summary>
		/// The tab area holds a given number of tabs.
		/// </summary>
		TabsPerRow	= 5,

		/// <summary>
		/// Unselected tabs are compressed and the selected tab is shown at full size.
		/// </summary>
		Compressed	= 6
	}

	#endregion // TabSizing

	#region MultiRowSelectionStyle

	/// <summary>
	/// Determines what happens when a tab on a row other than the row next to the client area is selected.
	/// </summary>
	public enum MultiRowSelectionStyle
	{
		/// <summary>
		/// Use the default style (resolved by the tab style).
		/// </summary>
		Default			= 0,

		/// <summary>
		/// The selected tab is highlighted and the rows stay in place.
		/// </summary>
		HighlightTab	= 1,

		/// <summary>
		/// The row of the selected tab is swapped with the row next to the client area.
		/// </summary>
		SwapRow			= 2,

		/// <summary>
		/// The rows are scrolled so that the row of the selected tab is next to the client area.
		/// </summary>
		ScrollRow		= 3,

		/// <summary>
		/// The rows are scrolled, wrapping around, so that the row of the selected tab is next to the client area.
		/// </summary>
		ScrollRowWrap	= 4
	}

	#endregion // MultiRowSelectionStyle

	#region TextOrientation

	/// <summary>
	/// The orientation of the text of the tabs. The values match those of
	/// <see cref="CaptionOrientation"/>.
	/// </summary>
	public enum TextOrientation
	{
		/// <summary>
		/// The default orientation for the side on which the tabs are shown.
		/// </summary>
		Default				= 0,

		/// <summary>
		/// The default orientation rotated by 90 degrees.
		/// </summary>
		DefaultPlus90		= 1,

		/// <summary>
		/// The default orientation rotated by 180 degrees.
		/// </summary>
		DefaultPlus180		= 2,

		/// <summary>
		/// The default orientation rotated by 270 degrees.
		/// </summary>
		DefaultPlus270		= 3,

		/// <summary>
		/// Horizontal text.
		/// </summary>
		Horizontal			= 4,

		/// <summary>
		/// Horizontal text rotated by 90 degrees.
		/// </summary>
		HorizontalPlus90	= 5,

		/// <summary>
		/// Horizontal text rotated by 180 degrees.
		/// </summary>
		HorizontalPlus180	= 6,

		/// <summary>
		/// Horizontal text rotated by 270 degrees.
		/// </summary>
		HorizontalPlus270	= 7
	}

	#endregion // TextOrientation

	#region CaptionOrientation

	/// <summary>
	/// The orientation of the captions of the tabs. The values match those of
	/// <see cref="TextOrientation"/>, to which a value is cast.
	/// </summary>
	public enum CaptionOrientation
	{
		/// <summary>
		/// The default orientation for the location of the tabs.
		/// </summary>
		Default				= TextOrientation.Default,

		/// <summary>
		/// The default orientation rotated by 90 degrees.
		/// </summary>
		DefaultPlus90		= TextOrientation.DefaultPlus90,

		/// <summary>
		/// The default orientation rotated by 180 degrees.
		/// </summary>
		DefaultPlus180		= TextOrientation.DefaultPlus180,

		/// <summary>
		/// The default orientation rotated by 270 degrees.
		/// </summary>
		DefaultPlus270		= TextOrientation.DefaultPlus270,

		/// <summary>
		/// Horizontal captions.
		/// </summary>
		Horizontal			= TextOrientation.Horizontal,

		/// <summary>
		/// Horizontal captions rotated by 90 degrees.
		/// </summary>
		HorizontalPlus90	= TextOrientation.HorizontalPlus90,

		/// <summary>
		/// Horizontal captions rotated by 180 degrees.
		/// </summary>
		HorizontalPlus180	= TextOrientation.HorizontalPlus180,

		/// <summary>
		/// Horizontal captions rotated by 270 degrees.
		/// </summary>
		HorizontalPlus270	= TextOrientation.HorizontalPlus270
	}

	#endregion // CaptionOrientation

	#region SelectTabDirection

	/// <summary>
	/// Identifies the visible tab to select relative to the selected tab.
	/// </summary>
	public enum SelectTabDirection
	{
		/// <summary>
		/// The first visible tab.
		/// </summary>
		FirstVisibleTab		= 0,

		/// <summary>
		/// The last visible tab.
		/// </summary>
		LastVisibleTab		= 1,

		/// <summary>
		/// The visible tab after the selected tab.
		/// </summary>
		NextVisibleTab		= 2,

		/// <summary>
		/// The visible tab before the selected tab.
		/// </summary>
		PreviousVisibleTab	= 3
	}

	#endregion // SelectTabDirection

	#region RelativePosition

	/// <summary>
	/// The position of a moved tab relative to another tab.
	/// </summary>
	public enum RelativePosition
	{
		/// <summary>
		/// Before the other tab.
		/// </summary>
		Before		= 0,

		/// <summary>
		/// After the other tab.
		/// </summary>
		After		= 1,

		/// <summary>
		/// Before the other tab. Same as <see cref="Before"/>.
		/// </summary>
		BeforeItem	= Before,

		/// <summary>
		/// After the other tab. Same as <see cref="After"/>.
		/// </summary>
		AfterItem	= After
	}

	#endregion // RelativePosition

	#region DragScrollDirection

	/// <summary>
	/// The direction in which the tabs scroll while a tab is dragged near an end of the tab area.
	/// </summary>
	public enum DragScrollDirection
	{
		/// <summary>
		/// No scrolling.
		/// </summary>
		None		= 0,

		/// <summary>
		/// Scroll to the next tabs.
		/// </summary>
		Next		= 1,

		/// <summary>
		/// Scroll to the previous tabs.
		/// </summary>
		Previous	= 2
	}

	#endregion // DragScrollDirection

	#region TabPropertyIds

	/// <summary>
	/// Identifies the properties of the tab objects in property change notifications.
	/// </summary>
	public enum TabPropertyIds
	{
		/// <summary>
		/// The Appearances collection.
		/// </summary>
		Appearances				= 0,

		/// <summary>
		/// The AutoSelect property.
		/// </summary>
		AutoSelect				= 1,

		/// <summary>
		/// The AutoSelectDelay property.
		/// </summary>
		AutoSelectDelay			= 2,

		/// <summary>
		/// The ButtonStyle property.
		/// </summary>
		ButtonStyle				= 3,

		/// <summary>
		/// The CaptionOrientation property.
		/// </summary>
		CaptionOrientation		= 4,

		/// <summary>
		/// The HotkeyPrefix property.
		/// </summary>
		HotkeyPrefix			= 5,

		/// <summary>
		/// The HotTracking property.
		/// </summary>
		HotTracking				= 6,

		/// <summary>
		/// The HotTrackTabAppearance property.
		/// </summary>
		HotTrackTabAppearance	= 7,

		/// <summary>
		/// The ImageList property.
		/// </summary>
		ImageList				= 8,

		/// <summary>
		/// The ImageSize property.
		/// </summary>
		ImageSize				= 9,

		/// <summary>
		/// The InterTabSpacing property.
		/// </summary>
		InterTabSpacing			= 10,

		/// <summary>
		/// The MaxTabWidth property.
		/// </summary>
		MaxTabWidth				= 11,

		/// <summary>
		/// The Padding property.
		/// </summary>
		Padding					= 12,

		/// <summary>
		/// The ScaleImages property.
		/// </summary>
		ScaleImages				= 13,

		/// <summary>
		/// The ScrollArrowStyle property.
		/// </summary>
		ScrollArrowStyle		= 14,

		/// <summary>
		/// The ScrollButtons property.
		/// </summary>
		ScrollButtons			= 15,

		/// <summary>
		/// The SelectedTabAppearance property.
		/// </summary>
		SelectedTabAppearance	= 16,

		/// <summary>
		/// The Settings property.
		/// </summary>
		Settings				= 17,

		/// <summary>
		/// The ShowButtonSeparators property.
		/// </summary>
		ShowButtonSeparators	= 18,

		/// <summary>
		/// The ShowCloseButton property.
		/// </summary>
		ShowCloseButton			= 19,

		/// <summary>
		/// The ShowToolTips property.
		/// </summary>
		ShowToolTips			= 20,

		/// <summary>
		/// The TabAppearance property.
		/// </summary>
		TabAppearance			= 21,

		/// <summary>
		/// The TabAreaAppearance property.
		/// </summary>
		TabAreaAppearance		= 22,

		/// <summary>
		/// The TabButtonStyle property.
		/// </summary>
		TabButtonStyle			= 23,

		/// <summary>
		/// The TabHeight property.
		/// </summary>
		TabHeight				= 24,

		/// <summary>
		/// A tab item, or the list of tab items.
		/// </summary>
		TabItem					= 25,

		/// <summary>
		/// The TabLocation property.
		/// </summary>
		TabLocation				= 26,

		/// <summary>
		/// The Tabs collection.
		/// </summary>
		Tabs					= 27,

		/// <summary>
		/// The TabSizing property.
		/// </summary>
		TabSizing				= 28,

		/// <summary>
		/// The TabsPerRow property.
		/// </summary>
		TabsPerRow				= 29,

		/// <summary>
		/// The TabStyle property.
		/// </summary>
		TabStyle				= 30,

		/// <summary>
		/// The TabWidth property.
		/// </summary>
		TabWidth				= 31
	}

	#endregion // TabPropertyIds
}
