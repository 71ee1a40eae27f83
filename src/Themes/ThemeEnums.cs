namespace Infragistics.Win
{
	// Part and state identifiers of the visual styles (uxtheme) classes that the Themed* classes draw,
	// with the values of the Windows SDK (tmschema.h / vsstyle.h and vssym32.h for the color properties).

	#region ButtonParts

	/// <summary>
	/// Parts of the BUTTON theme class (BUTTONPARTS).
	/// </summary>
	internal enum ButtonParts
	{
		BP_PUSHBUTTON	= 1,
		BP_RADIOBUTTON	= 2,
		BP_CHECKBOX		= 3,
		BP_GROUPBOX		= 4,
		BP_USERBUTTON	= 5,
	}

	#endregion // ButtonParts

	#region PushButtonStates

	/// <summary>
	/// States of the BP_PUSHBUTTON part (PUSHBUTTONSTATES).
	/// </summary>
	internal enum PushButtonStates
	{
		PBS_NORMAL		= 1,
		PBS_HOT			= 2,
		PBS_PRESSED		= 3,
		PBS_DISABLED	= 4,
		PBS_DEFAULTED	= 5,
	}

	#endregion // PushButtonStates

	#region RadioButtonStates

	/// <summary>
	/// States of the BP_RADIOBUTTON part (RADIOBUTTONSTATES).
	/// </summary>
	internal enum RadioButtonStates
	{
		RBS_UNCHECKEDNORMAL		= 1,
		RBS_UNCHECKEDHOT		= 2,
		RBS_UNCHECKEDPRESSED	= 3,
		RBS_UNCHECKEDDISABLED	= 4,
		RBS_CHECKEDNORMAL		= 5,
		RBS_CHECKEDHOT			= 6,
		RBS_CHECKEDPRESSED		= 7,
		RBS_CHECKEDDISABLED		= 8,
	}

	#endregion // RadioButtonStates

	#region CheckBoxStates

	/// <summary>
	/// States of the BP_CHECKBOX part (CHECKBOXSTATES).
	/// </summary>
	internal enum CheckBoxStates
	{
		CBS_UNCHECKEDNORMAL		= 1,
		CBS_UNCHECKEDHOT		= 2,
		CBS_UNCHECKEDPRESSED	= 3,
		CBS_UNCHECKEDDISABLED	= 4,
		CBS_CHECKEDNORMAL		= 5,
		CBS_CHECKEDHOT			= 6,
		CBS_CHECKEDPRESSED		= 7,
		CBS_CHECKEDDISABLED		= 8,
		CBS_MIXEDNORMAL			= 9,
		CBS_MIXEDHOT			= 10,
		CBS_MIXEDPRESSED		= 11,
		CBS_MIXEDDISABLED		= 12,
	}

	#endregion // CheckBoxStates

	#region GroupBoxStates

	/// <summary>
	/// States of the BP_GROUPBOX part (GROUPBOXSTATES).
	/// </summary>
	internal enum GroupBoxStates
	{
		GBS_NORMAL		= 1,
		GBS_DISABLED	= 2,
	}

	#endregion // GroupBoxStates

	#region ComboBoxParts

	/// <summary>
	/// Parts of the COMBOBOX theme class (COMBOBOXPARTS).
	/// </summary>
	internal enum ComboBoxParts
	{
		CP_DROPDOWNBUTTON	= 1,
	}

	#endregion // ComboBoxParts

	#region ComboBoxStates

	/// <summary>
	/// States of the CP_DROPDOWNBUTTON part (COMBOBOXSTATES).
	/// </summary>
	internal enum ComboBoxStates
	{
		CBXS_NORMAL		= 1,
		CBXS_HOT		= 2,
		CBXS_PRESSED	= 3,
		CBXS_DISABLED	= 4,
	}

	#endregion // ComboBoxStates

	#region TreeViewParts

	/// <summary>
	/// Parts of the TREEVIEW theme class (TREEVIEWPARTS); TVP_TREEVIEW is part 0, the control as a whole.
	/// </summary>
	internal enum TreeViewParts
	{
		TVP_TREEVIEW	= 0,
		TVP_TREEITEM	= 1,
		TVP_GLYPH		= 2,
		TVP_BRANCH		= 3,
	}

	#endregion // TreeViewParts

	#region GlyphStates

	/// <summary>
	/// States of the TVP_GLYPH part (GLYPHSTATES).
	/// </summary>
	internal enum GlyphStates
	{
		GLPS_CLOSED	= 1,
		GLPS_OPENED	= 2,
	}

	#endregion // GlyphStates

	#region SpinParts

	/// <summary>
	/// Parts of the SPIN theme class (SPINPARTS).
	/// </summary>
	internal enum SpinParts
	{
		SPNP_UP			= 1,
		SPNP_DOWN		= 2,
		SPNP_UPHORZ		= 3,
		SPNP_DOWNHORZ	= 4,
	}

	#endregion // SpinParts

	#region UpDownStates

	/// <summary>
	/// States of the SPIN parts (UPSTATES, DOWNSTATES, UPHORZSTATES and DOWNHORZSTATES share these values).
	/// </summary>
	internal enum UpDownStates
	{
		UPS_NORMAL		= 1,
		UPS_HOT			= 2,
		UPS_PRESSED		= 3,
		UPS_DISABLED	= 4,
	}

	#endregion // UpDownStates

	#region HeaderParts

	/// <summary>
	/// Parts of the HEADER theme class (HEADERPARTS).
	/// </summary>
	internal enum HeaderParts
	{
		HP_HEADERITEM		= 1,
		HP_HEADERITEMLEFT	= 2,
		HP_HEADERITEMRIGHT	= 3,
		HP_HEADERSORTARROW	= 4,
	}

	#endregion // HeaderParts

	#region HeaderStates

	/// <summary>
	/// States of the HP_HEADERITEM, HP_HEADERITEMLEFT and HP_HEADERITEMRIGHT parts (HEADERITEMSTATES).
	/// </summary>
	internal enum HeaderStates
	{
		HIS_NORMAL	= 1,
		HIS_HOT		= 2,
		HIS_PRESSED	= 3,
	}

	#endregion // HeaderStates

	#region HeaderSortStates

	/// <summary>
	/// States of the HP_HEADERSORTARROW part (HEADERSORTARROWSTATES: HSAS_SORTEDUP, HSAS_SORTEDDOWN).
	/// </summary>
	internal enum HeaderSortStates
	{
		HSAS_UP		= 1,
		HSAS_DOWN	= 2,
	}

	#endregion // HeaderSortStates

	#region ProgressParts

	/// <summary>
	/// Parts of the PROGRESS theme class (PROGRESSPARTS).
	/// </summary>
	internal enum ProgressParts
	{
		PP_BAR			= 1,
		PP_BARVERT		= 2,
		PP_CHUNK		= 3,
		PP_CHUNKVERT	= 4,
	}

	#endregion // ProgressParts

	#region WindowParts

	/// <summary>
	/// Parts of the WINDOW theme class (WINDOWPARTS).
	/// </summary>
	internal enum WindowParts
	{
		WP_CAPTION							= 1,
		WP_SMALLCAPTION						= 2,
		WP_MINCAPTION						= 3,
		WP_SMALLMINCAPTION					= 4,
		WP_MAXCAPTION						= 5,
		WP_SMALLMAXCAPTION					= 6,
		WP_FRAMELEFT						= 7,
		WP_FRAMERIGHT						= 8,
		WP_FRAMEBOTTOM						= 9,
		WP_SMALLFRAMELEFT					= 10,
		WP_SMALLFRAMERIGHT					= 11,
		WP_SMALLFRAMEBOTTOM					= 12,
		WP_SYSBUTTON						= 13,
		WP_MDISYSBUTTON						= 14,
		WP_MINBUTTON						= 15,
		WP_MDIMINBUTTON						= 16,
		WP_MAXBUTTON						= 17,
		WP_CLOSEBUTTON						= 18,
		WP_SMALLCLOSEBUTTON					= 19,
		WP_MDICLOSEBUTTON					= 20,
		WP_RESTOREBUTTON					= 21,
		WP_MDIRESTOREBUTTON					= 22,
		WP_HELPBUTTON						= 23,
		WP_MDIHELPBUTTON					= 24,
		WP_HORZSCROLL						= 25,
		WP_HORZTHUMB						= 26,
		WP_VERTSCROLL						= 27,
		WP_VERTTHUMB						= 28,
		WP_DIALOG							= 29,
		WP_CAPTIONSIZINGTEMPLATE			= 30,
		WP_SMALLCAPTIONSIZINGTEMPLATE		= 31,
		WP_FRAMELEFTSIZINGTEMPLATE			= 32,
		WP_SMALLFRAMELEFTSIZINGTEMPLATE		= 33,
		WP_FRAMERIGHTSIZINGTEMPLATE			= 34,
		WP_SMALLFRAMERIGHTSIZINGTEMPLATE	= 35,
		WP_FRAMEBOTTOMSIZINGTEMPLATE		= 36,
		WP_SMALLFRAMEBOTTOMSIZINGTEMPLATE	= 37,
	}

	#endregion // WindowParts

	#region CaptionStates

	/// <summary>
	/// States of the WINDOW caption and frame parts (CAPTIONSTATES and FRAMESTATES share these values).
	/// </summary>
	internal enum CaptionStates
	{
		FS_ACTIVE	= 1,
		FS_INACTIVE	= 2,
		FS_DISABLED	= 3,
	}

	#endregion // CaptionStates

	#region CaptionButtonStates

	/// <summary>
	/// States of the WINDOW caption buttons (CLOSEBUTTONSTATES, MINBUTTONSTATES, MAXBUTTONSTATES, RESTOREBUTTONSTATES, HELPBUTTONSTATES and SYSBUTTONSTATES share these values).
	/// </summary>
	internal enum CaptionButtonStates
	{
		CBS_NORMAL		= 1,
		CBS_HOT			= 2,
		CBS_PUSHED		= 3,
		CBS_DISABLED	= 4,
	}

	#endregion // CaptionButtonStates

	#region ReBarParts

	/// <summary>
	/// Parts of the REBAR theme class (REBARPARTS).
	/// </summary>
	internal enum ReBarParts
	{
		RP_GRIPPER		= 1,
		RP_GRIPPERVERT	= 2,
		RP_BAND			= 3,
		RP_CHEVRON		= 4,
		RP_CHEVRONVERT	= 5,
	}

	#endregion // ReBarParts

	#region ChevronStates

	/// <summary>
	/// States of the RP_CHEVRON and RP_CHEVRONVERT parts (CHEVRONSTATES).
	/// </summary>
	internal enum ChevronStates
	{
		CHEVS_NORMAL	= 1,
		CHEVS_HOT		= 2,
		CHEVS_PRESSED	= 3,
	}

	#endregion // ChevronStates

	#region StatusParts

	/// <summary>
	/// Parts of the STATUS theme class (STATUSPARTS).
	/// </summary>
	internal enum StatusParts
	{
		SP_PANE			= 1,
		SP_GRIPPERPANE	= 2,
		SP_GRIPPER		= 3,
	}

	#endregion // StatusParts

	#region TabParts

	/// <summary>
	/// Parts of the TAB theme class (TABPARTS).
	/// </summary>
	internal enum TabParts
	{
		TABP_TABITEM				= 1,
		TABP_TABITEMLEFTEDGE		= 2,
		TABP_TABITEMRIGHTEDGE		= 3,
		TABP_TABITEMBOTHEDGE		= 4,
		TABP_TOPTABITEM				= 5,
		TABP_TOPTABITEMLEFTEDGE		= 6,
		TABP_TOPTABITEMRIGHTEDGE	= 7,
		TABP_TOPTABITEMBOTHEDGE		= 8,
		TABP_PANE					= 9,
		TABP_BODY					= 10,
	}

	#endregion // TabParts

	#region TabItemStates

	/// <summary>
	/// States of the TAB item parts (TABITEMSTATES and the edge variants share these values).
	/// </summary>
	internal enum TabItemStates
	{
		TIS_NORMAL		= 1,
		TIS_HOT			= 2,
		TIS_SELECTED	= 3,
		TIS_DISABLED	= 4,
		TIS_FOCUSED		= 5,
	}

	#endregion // TabItemStates

	#region PageParts

	/// <summary>
	/// Parts of the PAGE (pager) theme class (PAGEPARTS: PGRP_UP, PGRP_DOWN, PGRP_UPHORZ, PGRP_DOWNHORZ).
	/// </summary>
	internal enum PageParts
	{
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
		BORDERCOLOR				= 3801,
		FILLCOLOR				= 3802,
		TEXTCOLOR				= 3803,
		EDGELIGHTCOLOR			= 3804,
		EDGEHIGHLIGHTCOLOR		= 3805,
		EDGESHADOWCOLOR			= 3806,
		EDGEDKSHADOWCOLOR		= 3807,
		EDGEFILLCOLOR			= 3808,
		TRANSPARENTCOLOR		= 3809,
		GRADIENTCOLOR1			= 3810,
		GRADIENTCOLOR2			= 3811,
		GRADIENTCOLOR3			= 3812,
		GRADIENTCOLOR4			= 3813,
		GRADIENTCOLOR5			= 3814,
		SHADOWCOLOR				= 3815,
		GLOWCOLOR				= 3816,
		TEXTBORDERCOLOR			= 3817,
		TEXTSHADOWCOLOR			= 3818,
		GLYPHTEXTCOLOR			= 3819,
		GLYPHTRANSPARENTCOLOR	= 3820,
		FILLCOLORHINT			= 3821,
		BORDERCOLORHINT			= 3822,
		ACCENTCOLORHINT			= 3823,
	}

	#endregion // ThemeColorProperty
}
