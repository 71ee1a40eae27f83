namespace Infragistics.Win
{
	// Part and state identifiers of the visual styles (uxtheme) classes that the Themed* classes draw,
	// with the values of the Windows SDK (tmschema.h / vsstyle.h and vssym32.h for the color properties).

	#region TreeViewParts

	/// <summary>
	/// Parts of the TREEVIEW theme class (TREEVIEWPARTS); TVP_TREEVIEW is part 0, the control as a whole.
	/// </summary>
	internal enum TreeViewParts
	{
		/// <summary>
		/// Part 0 addresses the class as a whole. ThemedTreeView draws its background from this
		/// part and reads its border and fill colors from it, always with state 0.
		/// </summary>
		TVP_TREEVIEW	= 0,
		TVP_GLYPH		= 2,
	}

	#endregion // TreeViewParts

	#region HeaderSortStates

	/// <summary>
	/// States of the HP_HEADERSORTARROW part (HEADERSORTARROWSTATES: HSAS_SORTEDUP, HSAS_SORTEDDOWN).
	/// </summary>
	internal enum HeaderSortStates
	{
		/// <summary>
		/// These are cast to int and passed unchanged to the theme API as state ids, so they must
		/// keep the SDK numbers.
		/// </summary>
		HSAS_UP		= 1,
		HSAS_DOWN	= 2,
	}

	#endregion // HeaderSortStates

	#region CaptionStates

	/// <summary>
	/// States of the WINDOW caption and frame parts (CAPTIONSTATES and FRAMESTATES share these values).
	/// </summary>
	internal enum CaptionStates
	{
		/// <summary>
		/// DrawWindowCaption and DrawWindowFrame both use these values, because the caption and
		/// frame state sets are numbered alike.
		/// </summary>
		FS_ACTIVE	= 1,
		FS_INACTIVE	= 2,
		FS_DISABLED	= 3,
	}

	#endregion // CaptionStates

	#region PageParts

	/// <summary>
	/// Parts of the PAGE (pager) theme class (PAGEPARTS: PGRP_UP, PGRP_DOWN, PGRP_UPHORZ, PGRP_DOWNHORZ).
	/// </summary>
	internal enum PageParts
	{
		/// <summary>
		/// Orientation and upLeft select one of these four parts.
		/// </summary>
		PGRP_UPARROW		= 1,
		PGRP_DOWNARROW		= 2,
		PGRP_UPHORZARROW	= 3,
		PGRP_DOWNHORZARROW	= 4,
	}

	#endregion // PageParts

	#region PageArrowStates

	/// <summary>
	/// States of the PAGE arrow parts (UPSTATES, DOWNSTATES, UPHORZSTATES and DOWNHORZSTATES share these values).
	/// </summary>
	internal enum PageArrowStates
	{
		DNHZA_NORMAL	= 1,
		DNHZA_HOT		= 2,
		DNHZA_PRESSED	= 3,
		DNHZA_DISABLED	= 4,
	}

	#endregion // PageArrowStates

	#region ThemeColorProperty

	/// <summary>
	/// Color property identifiers (TMT_* color properties) read with GetThemeColor.
	/// </summary>
	internal enum ThemeColorProperty
	{
		/// <summary>
		/// Passed unchanged as the property id to GetThemeColor, so each value must equal its SDK
		/// number.
		/// </summary>
		BORDERCOLOR				= 3801,
		FILLCOLOR				= 3802,
		TEXTCOLOR				= 3803,
		GRADIENTCOLOR1			= 3810,
		GRADIENTCOLOR2			= 3811,
		ACCENTCOLORHINT			= 3823,
	}

	#endregion // ThemeColorProperty
}
