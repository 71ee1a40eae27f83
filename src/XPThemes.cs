/*
 * Detects once, when the type is first used, whether the operating system can draw themed
 * controls, and caches whether the application is themed and whether a theme is active. It exposes
 * that state through static properties that all answer false when support is missing. A hidden
 * ThemeManagerForm receives WM_THEMECHANGED, and its event refreshes both flags and clears the
 * cached color scheme name. It then asks every themed drawing element created so far to reset its
 * theme handle, and only after that raises the public ThemeChanged event. The drawing elements are
 * created lazily by their properties and kept in static fields. At application exit the handlers
 * are removed, the handles are reset and the hidden form is closed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using Infragistics.Shared;
using System.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// Used to determine if XPThemes are supported as well as allows access to the ThemedElements that
	/// can be used for painting.
	/// </summary>
	public class XPThemes
	{
		#region Constants

		// Win32 theme constants
		internal const string SilverColorScheme = "Metallic";
		/// <summary>
		/// Like SilverColorScheme, these are color scheme names of the same kind of string that
		/// CurrentThemeName returns, so callers can compare against them.
		/// </summary>
		internal const string GreenColorScheme = "HomeStead";
		internal const string BlueColorScheme = "NormalColor";

		#endregion // Constants

		#region Private Classes

		/// <summary>
		/// Borderless, zero-size form kept out of the taskbar and the focus chain; it exists so
		/// that a window handle is there to receive WM_THEMECHANGED and turn it into the
		/// ThemeChanged event.
		/// </summary>
		private class ThemeManagerForm : Form
		{
			public event EventHandler ThemeChanged;

			public ThemeManagerForm( )
			{
				this.ControlBox = false;
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				// MinimumSize is cleared first so that the zero Size set at the end of the
				// constructor is not raised back up to a minimum.
				this.MinimumSize = new Size( 0, 0 );
				// EnableNotifyMessage makes WinForms call OnNotifyMessage for the messages this
				// window receives, which is how the theme change message is seen without
				// overriding WndProc.
				this.SetStyle(ControlStyles.EnableNotifyMessage, true);
				this.SetStyle(ControlStyles.Selectable, false);
				this.SetStyle(ControlStyles.ContainerControl, false);
				this.SetStyle(ControlStyles.CacheText, true);
				this.SetStyle(ControlStyles.StandardClick, false);
				this.ShowInTaskbar = false;
				this.FormBorderStyle = FormBorderStyle.None;
				this.Visible = false;
				this.Text = "ThemeManagerNotification";
				this.Size = new Size( 0, 0 );
			}

			protected override void OnNotifyMessage(Message m)
			{
				// The base call runs first; the theme message is only observed here, since
				// OnNotifyMessage cannot alter how the message is handled.
				base.OnNotifyMessage(m);

				if ( m.Msg == NativeWindowMethods.WM_THEMECHANGED )
				{
					// Any other message number passes through without raising the event.
					this.OnThemeChanged( EventArgs.Empty );
				}
			}

			protected virtual void OnThemeChanged( EventArgs e )
			{
				// With no subscriber the event field is null, and invoking it would throw a
				// NullReferenceException.
				if ( this.ThemeChanged == null )
					return;

				this.ThemeChanged( this, e );
			}
		}

		#endregion // Private Classes

		#region NativeWindowMethods

		/// <summary>
		/// Suppresses the runtime's unmanaged code permission stack walk on each call to the
		/// imports below, so code in this assembly can call them without each caller holding that
		/// permission.
		/// </summary>
		[SuppressUnmanagedCodeSecurityAttribute()]
		internal class NativeWindowMethods
		{
			#region Constants/Enums

			#region Constants
			/// <summary>
			/// Message number compared in ThemeManagerForm.OnNotifyMessage to detect a theme
			/// change.
			/// </summary>
			internal const int WM_THEMECHANGED = 0x031A;
			internal const int MAX_INTLIST_COUNT = 10;
			internal const int DTT_GRAYED = 0x1;
			/// <summary>
			/// Class names of the kind passed to OpenThemeData as the class list to select which
			/// control's theme data a handle refers to.
			/// </summary>
			internal const string WINDOW_CLASS = "WINDOW";
			internal const string BUTTON_CLASS = "BUTTON";
			internal const string REBAR_CLASS = "REBAR";
			internal const string STATUS_CLASS = "STATUS";
			internal const string LISTVIEW_CLASS = "LISTVIEW";
			internal const string HEADER_CLASS = "HEADER";
			internal const string PROGRESS_CLASS = "PROGRESS";
			internal const string TAB_CLASS = "TAB";
			internal const string TRACKBAR_CLASS = "TRACKBAR";
			internal const string TOOLTIP_CLASS = "TOOLTIP";
			internal const string TREEVIEW_CLASS = "TREEVIEW";
			internal const string SPIN_CLASS = "SPIN";
			internal const string SCROLLBAR_CLASS = "SCROLLBAR";
			internal const string EDIT_CLASS = "EDIT";
			internal const string COMBOBOX_CLASS = "COMBOBOX";
			internal const string TASKBAR_CLASS = "TASKBAR";
			internal const string TASKBAND_CLASS = "TASKBAND";
			internal const string STARTPANEL_CLASS = "STARTPANEL";
			internal const string EXPLORERBAR_CLASS = "EXPLORERBAR";
			internal const string PAGE_CLASS = "PAGE";
			internal const string TOOLBAR_CLASS = "TOOLBAR";
			/// <summary>
			/// Same value that InitializeThemeSupport passes as a literal to ShowWindow.
			/// </summary>
			internal const int SW_SHOWNA = 8;
			#endregion // Constants
			
			#region Enums

			#region TextFlags
			/// <summary>
			/// Flags for the dwTextFlags argument of DrawThemeText. DT_TOP and DT_LEFT are zero, so
			/// they are the default and can never be detected with a bitwise test.
			/// </summary>
			[FlagsAttribute]
			internal enum TextFlags
			{
				DT_TOP = 0x00000000,
				DT_LEFT = 0x00000000,
				DT_CENTER = 0x00000001,
				DT_RIGHT = 0x00000002,
				DT_VCENTER = 0x00000004,
				DT_BOTTOM = 0x00000008,
				DT_WORDBREAK = 0x00000010,
				DT_SINGLELINE = 0x00000020,
				DT_EXPANDTABS = 0x00000040,
				DT_TABSTOP = 0x00000080,
				DT_NOCLIP = 0x00000100,
				DT_EXTERNALLEADING = 0x00000200,
				DT_CALCRECT = 0x00000400,
				DT_NOPREFIX = 0x00000800,
				DT_INTERNAL = 0x00001000,
				DT_EDITCONTROL = 0x00002000,
				DT_PATH_ELLIPSIS = 0x00004000,
				DT_END_ELLIPSIS = 0x00008000,
				DT_MODIFYSTRING = 0x00010000,
				DT_RTLREADING = 0x00020000,
				DT_WORD_ELLIPSIS = 0x00040000,
				DT_NOFULLWIDTHCHARBREAK = 0x00080000,
				DT_HIDEPREFIX = 0x00100000,
				DT_PREFIXONLY = 0x00200000,
			}
			#endregion // TextFlags

			#region ThemeSize
			/// <summary>
			/// Selects which of the part's sizes GetThemePartSize reports.
			/// </summary>
			internal enum ThemeSize
			{
				TS_MIN,				// minimum size
				TS_TRUE,			// size without stretching
				TS_DRAW,			// size that theme mgr will use to draw part
			}
			#endregion // ThemeSize

			#region SIZEBOX_STATEPARTS
			internal enum SIZEBOX_STATEPARTS
			{
				SZB_RIGHTALIGN = 1,
				SZB_LEFTALIGN = 2,
			}
			#endregion // SIZEBOX_STATEPARTS

			#region SCROLLBAR_STATEPARTS
			/// <summary>
			/// State numbers start at 1 and are passed as stateId, together with a part number as
			/// partId, to the drawing and measuring calls.
			/// </summary>
			internal enum SCROLLBAR_STATEPARTS
			{
				SCRBS_NORMAL = 1,
				SCRBS_HOT = 2,
				SCRBS_PRESSED = 3,
				SCRBS_DISABLED = 4,
			}
			#endregion // SCROLLBAR_STATEPARTS

			#region SCROLLBAR_CLASSPARTS
			/// <summary>
			/// Part numbers for the scrollbar class, passed as partId with a theme handle opened
			/// for SCROLLBAR_CLASS.
			/// </summary>
			internal enum SCROLLBAR_CLASSPARTS
			{
				SBP_ARROWBTN = 1,
				SBP_THUMBBTNHORZ = 2,
				SBP_THUMBBTNVERT = 3,
				SBP_LOWERTRACKHORZ = 4,
				SBP_UPPERTRACKHORZ = 5,
				SBP_LOWERTRACKVERT = 6,
				SBP_UPPERTRACKVERT = 7,
				SBP_GRIPPERHORZ = 8,
				SBP_GRIPPERVERT = 9,
				SBP_SIZEBOX = 10,
			}
			#endregion // SCROLLBAR_CLASSPARTS

			#region SPIN_CLASSPARTS
			internal enum SPIN_CLASSPARTS
			{
				SPNP_UP = 1,
				SPNP_DOWN = 2,
				SPNP_UPHORZ = 3,
				SPNP_DOWNHORZ = 4,
			}
			#endregion // SPIN_CLASSPARTS

			#region BUTTON_CLASSPARTS
			internal enum BUTTON_CLASSPARTS 
			{
				BP_PUSHBUTTON = 1,
				BP_RADIOBUTTON = 2,
				BP_CHECKBOX = 3,
				BP_GROUPBOX = 4,
				BP_USERBUTTON = 5,
			}
			#endregion // BUTTON_CLASSPARTS

			#region RADIOBUTTON_STATEPARTS
			internal enum RADIOBUTTON_STATEPARTS
			{
				RBS_UNCHECKEDNORMAL = 1,
				RBS_UNCHECKEDHOT = 2,
				RBS_UNCHECKEDPRESSED = 3,
				RBS_UNCHECKEDDISABLED = 4,
				RBS_CHECKEDNORMAL = 5,
				RBS_CHECKEDHOT = 6,
				RBS_CHECKEDPRESSED = 7,
				RBS_CHECKEDDISABLED = 8,
			}
			#endregion // RADIOBUTTON_STATEPARTS

			#region PUSHBUTTON_STATEPARTS
			internal enum PUSHBUTTON_STATEPARTS
			{
				PBS_NORMAL = 1,
				PBS_HOT = 2,
				PBS_PRESSED = 3,
				PBS_DISABLED = 4,
				PBS_DEFAULTED = 5,
			}
			#endregion // PUSHBUTTON_STATEPARTS

			#region CHECKBOX_STATEPARTS
			internal enum CHECKBOX_STATEPARTS
			{
				CBS_UNCHECKEDNORMAL = 1,
				CBS_UNCHECKEDHOT = 2,
				CBS_UNCHECKEDPRESSED = 3,
				CBS_UNCHECKEDDISABLED = 4,
				CBS_CHECKEDNORMAL = 5,
				CBS_CHECKEDHOT = 6,
				CBS_CHECKEDPRESSED = 7,
				CBS_CHECKEDDISABLED = 8,
				CBS_MIXEDNORMAL = 9,
				CBS_MIXEDHOT = 10,
				CBS_MIXEDPRESSED = 11,
				CBS_MIXEDDISABLED = 12,
			}
			#endregion // CHECKBOX_STATEPARTS

			#region GROUPBOX_STATEPARTS
			internal enum GROUPBOX_STATEPARTS
			{
				GBS_NORMAL = 1,
				GBS_DISABLED = 2,
			}
			#endregion // GROUPBOX_STATEPARTS

			#region AppPropertyParts
			/// <summary>
			/// Bits of the value returned by GetThemeAppProperties. Each member is a single bit, so
			/// GetAppThemeProperty and SetAppThemeProperty can test and change one without touching
			/// the others.
			/// </summary>
			[FlagsAttribute]
			internal enum AppPropertyParts
			{
				STAP_ALLOW_NONCLIENT = (1 << 0),
				STAP_ALLOW_CONTROLS = (1 << 1),
				STAP_ALLOW_WEBCONTENT = (1 << 2),
			}
			#endregion // AppPropertyParts

			#region EDIT_CLASSPARTS
			internal enum EDIT_CLASSPARTS
			{
				EP_EDITTEXT = 1,
				EP_CARET = 2,
			}
			#endregion // EDIT_CLASSPARTS

			#region EDITTEXT_STATEPARTS
			internal enum EDITTEXT_STATEPARTS
			{
				ETS_NORMAL = 1,
				ETS_HOT = 2,
				ETS_SELECTED = 3,
				ETS_DISABLED = 4,
				ETS_FOCUSED = 5,
				ETS_READONLY = 6,
				ETS_ASSIST = 7,
			}
			#endregion // EDITTEXT_STATEPARTS

			#region WINDOW_CLASSPARTS
			internal enum WINDOW_CLASSPARTS
			{
				WP_CAPTION = 1,
				WP_SMALLCAPTION = 2,
				WP_MINCAPTION = 3,
				WP_SMALLMINCAPTION = 4,
				WP_MAXCAPTION = 5,
				WP_SMALLMAXCAPTION = 6,
				WP_FRAMELEFT = 7,
				WP_FRAMERIGHT = 8,
				WP_FRAMEBOTTOM = 9,
				WP_SMALLFRAMELEFT = 10,
				WP_SMALLFRAMERIGHT = 11,
				WP_SMALLFRAMEBOTTOM = 12,
				WP_SYSBUTTON = 13,
				WP_MDISYSBUTTON = 14,
				WP_MINBUTTON = 15,
				WP_MDIMINBUTTON = 16,
				WP_MAXBUTTON = 17,
				WP_CLOSEBUTTON = 18,
				WP_SMALLCLOSEBUTTON = 19,
				WP_MDICLOSEBUTTON = 20,
				WP_RESTOREBUTTON = 21,
				WP_MDIRESTOREBUTTON = 22,
				WP_HELPBUTTON = 23,
				WP_MDIHELPBUTTON = 24,
				WP_HORZSCROLL = 25,
				WP_HORZTHUMB = 26,
				WP_VERTSCROLL = 27,
				WP_VERTTHUMB = 28,
				WP_DIALOG = 29,
				WP_CAPTIONSIZINGTEMPLATE = 30,
				WP_SMALLCAPTIONSIZINGTEMPLATE = 31,
				WP_FRAMELEFTSIZINGTEMPLATE = 32,
				WP_SMALLFRAMELEFTSIZINGTEMPLATE = 33,
				WP_FRAMERIGHTSIZINGTEMPLATE = 34,
				WP_SMALLFRAMERIGHTSIZINGTEMPLATE = 35,
				WP_FRAMEBOTTOMSIZINGTEMPLATE = 36,
				WP_SMALLFRAMEBOTTOMSIZINGTEMPLATE = 37,
			}
			#endregion // WINDOW_CLASSPARTS

			#region CAPTION_STATEPARTS
			internal enum CAPTION_STATEPARTS
			{
				CS_ACTIVE = 1,
				CS_INACTIVE = 2,
				CS_DISABLED = 3,
			}
			#endregion // CAPTION_STATEPARTS

			#region FRAME_STATEPARTS
			internal enum FRAME_STATEPARTS
			{
				FS_ACTIVE = 1,
				FS_INACTIVE = 2,
			}
			#endregion // FRAME_STATEPARTS

			#region CLOSEBUTTON_STATEPARTS
			internal enum CLOSEBUTTON_STATEPARTS
			{
				CBS_NORMAL = 1,
				CBS_HOT = 2,
				CBS_PUSHED = 3,
				CBS_DISABLED = 4,
			}
			#endregion // CLOSEBUTTON_STATEPARTS

			#region REBAR_CLASSPARTS
			internal enum REBAR_CLASSPARTS
			{
				RP_GRIPPER = 1,
				RP_GRIPPERVERT = 2,
				RP_BAND = 3,
				RP_CHEVRON = 4,
				RP_CHEVRONVERT = 5,
			}
			#endregion // REBAR_CLASSPARTS

			#region CHEVRON_STATEPARTS
			internal enum CHEVRON_STATEPARTS
			{
				CHEVS_NORMAL = 1,
				CHEVS_HOT = 2,
				CHEVS_PRESSED = 3,
			}
			#endregion // CHEVRON_STATEPARTS

			#region STATUS_CLASSPARTS
			internal enum STATUS_CLASSPARTS
			{
				/// <summary>
				/// Unlike the other part enums, this one has a member at zero, for the status bar
				/// background.
				/// </summary>
				SP_BACKGROUND = 0,
				SP_PANE = 1,
				SP_GRIPPERPANE = 2,
				SP_GRIPPER = 3,
			}
			#endregion // STATUS_CLASSPARTS

			#region PAGE_CLASSPARTS
			internal enum PAGE_CLASSPARTS
			{
				PGRP_UP = 1,
				PGRP_DOWN = 2,
				PGRP_UPHORZ = 3,
				PGRP_DOWNHORZ = 4,
			}
			#endregion // PAGE_CLASSPARTS

			#region UP_STATEPARTS
			internal enum UP_STATEPARTS
			{
				UPS_NORMAL = 1,
				UPS_HOT = 2,
				UPS_PRESSED = 3,
				UPS_DISABLED = 4,
			}		
			#endregion // UP_STATEPARTS

			#region ARROWBTN_STATEPARTS
			internal enum ARROWBTN_STATEPARTS
			{
				ABS_UPNORMAL = 1,
				ABS_UPHOT = 2,
				ABS_UPPRESSED = 3,
				ABS_UPDISABLED = 4,
				ABS_DOWNNORMAL = 5,
				ABS_DOWNHOT = 6,
				ABS_DOWNPRESSED = 7,
				ABS_DOWNDISABLED = 8,
				ABS_LEFTNORMAL = 9,
				ABS_LEFTHOT = 10,
				ABS_LEFTPRESSED = 11,
				ABS_LEFTDISABLED = 12,
				ABS_RIGHTNORMAL = 13,
				ABS_RIGHTHOT = 14,
				ABS_RIGHTPRESSED = 15,
				ABS_RIGHTDISABLED = 16,
			}
			#endregion // ARROWBTN_STATEPARTS

			#region COMBOBOX_CLASSPARTS
			internal enum COMBOBOX_CLASSPARTS
			{
				CP_DROPDOWNBUTTON = 1,
			}
			#endregion // COMBOBOX_CLASSPARTS

			#region COMBOBOX_STATEPARTS
			internal enum COMBOBOX_STATEPARTS
			{
				CBXS_NORMAL = 1,
				CBXS_HOT = 2,
				CBXS_PRESSED = 3,
				CBXS_DISABLED = 4,
			}
			#endregion // COMBOBOX_STATEPARTS

			#region EXPLORERBAR_CLASSPARTS
			internal enum EXPLORERBAR_CLASSPARTS
			{
				EBP_HEADERBACKGROUND = 1,
				EBP_HEADERCLOSE = 2,
				EBP_HEADERPIN = 3,
				EBP_IEBARMENU = 4,
				EBP_NORMALGROUPBACKGROUND = 5,
				EBP_NORMALGROUPCOLLAPSE = 6,
				EBP_NORMALGROUPEXPAND = 7,
				EBP_NORMALGROUPHEAD = 8,
				EBP_SPECIALGROUPBACKGROUND = 9,
				EBP_SPECIALGROUPCOLLAPSE = 10,
				EBP_SPECIALGROUPEXPAND = 11,
				EBP_SPECIALGROUPHEAD = 12,
			}
			#endregion // EXPLORERBAR_CLASSPARTS

			#region HEADERCLOSE_STATEPARTS
			internal enum HEADERCLOSE_STATEPARTS
			{
				EBHC_NORMAL = 1,
				EBHC_HOT = 2,
				EBHC_PRESSED = 3,
			}
			#endregion // HEADERCLOSE_STATEPARTS

			#region HEADERPIN_STATEPARTS
			internal enum HEADERPIN_STATEPARTS
			{
				EBHP_NORMAL = 1,
				EBHP_HOT = 2,
				EBHP_PRESSED = 3,
				EBHP_SELECTEDNORMAL = 4,
				EBHP_SELECTEDHOT = 5,
				EBHP_SELECTEDPRESSED = 6,
			}
			#endregion // HEADERPIN_STATEPARTS

			#region IEBARMENU_STATEPARTS
			internal enum IEBARMENU_STATEPARTS
			{
				EBM_NORMAL = 1,
				EBM_HOT = 2,
				EBM_PRESSED = 3,
			}
			#endregion // IEBARMENU_STATEPARTS

			#region MENU_CLASSPARTS
			internal enum MENU_CLASSPARTS
			{
				MP_MENUITEM = 1,
				MP_MENUDROPDOWN = 2,
				MP_MENUBARITEM = 3,
				MP_MENUBARDROPDOWN = 4,
				MP_CHEVRON = 5,
				MP_SEPARATOR = 6,
			}
			#endregion // MENU_CLASSPARTS

			#region MENU_STATEPARTS
			internal enum MENU_STATEPARTS
			{
				MS_NORMAL = 1,
				MS_SELECTED = 2,
				MS_DEMOTED = 3,
			}
			#endregion // MENU_STATEPARTS

			#region NORMALGROUPCOLLAPSE_STATEPARTS
			internal enum NORMALGROUPCOLLAPSE_STATEPARTS
			{
				EBNGC_NORMAL = 1,
				EBNGC_HOT = 2,
				EBNGC_PRESSED = 3,
			}
			#endregion // NORMALGROUPCOLLAPSE_STATEPARTS

			#region NORMALGROUPEXPAND_STATEPARTS
			internal enum NORMALGROUPEXPAND_STATEPARTS
			{
				EBNGE_NORMAL = 1,
				EBNGE_HOT = 2,
				EBNGE_PRESSED = 3,
			}
			#endregion // NORMALGROUPEXPAND_STATEPARTS

			#region SPECIALGROUPCOLLAPSE_STATEPARTS
			internal enum SPECIALGROUPCOLLAPSE_STATEPARTS
			{
				EBSGC_NORMAL = 1,
				EBSGC_HOT = 2,
				EBSGC_PRESSED = 3,
			}
			#endregion // SPECIALGROUPCOLLAPSE_STATEPARTS

			#region SPECIALGROUPEXPAND_STATEPARTS
			internal enum SPECIALGROUPEXPAND_STATEPARTS
			{
				EBSGE_NORMAL = 1,
				EBSGE_HOT = 2,
				EBSGE_PRESSED = 3,
			}
			#endregion // SPECIALGROUPEXPAND_STATEPARTS

			#region HEADER_CLASSPARTS
			internal enum HEADER_CLASSPARTS
			{
				HP_HEADERITEM = 1,
				HP_HEADERITEMLEFT = 2,
				HP_HEADERITEMRIGHT = 3,
				HP_HEADERSORTARROW = 4,
			}
			#endregion // HEADER_CLASSPARTS
			
			#region HEADERITEM_STATEPARTS
			internal enum HEADERITEM_STATEPARTS
			{
				HIS_NORMAL = 1,
				HIS_HOT = 2,
				HIS_PRESSED = 3,
			}
			#endregion // HEADERITEM_STATEPARTS

			#region HEADERSORTARROW_STATEPARTS
			internal enum HEADERSORTARROW_STATEPARTS
			{
				HSAS_SORTEDUP = 1,
				HSAS_SORTEDDOWN = 2,
			}
			#endregion  // HEADERSORTARROW_STATEPARTS

			#region PROGRESS_CLASSPARTS
			internal enum PROGRESS_CLASSPARTS
			{
				PP_BAR = 1,
				PP_BARVERT = 2,
				PP_CHUNK = 3,
				PP_CHUNKVERT = 4,
			}
			#endregion // PROGRESS_CLASSPARTS

			#region TAB_CLASSPARTS
			internal enum TAB_CLASSPARTS
			{
				TABP_TABITEM = 1,
				TABP_TABITEMLEFTEDGE = 2,
				TABP_TABITEMRIGHTEDGE = 3,
				TABP_TABITEMBOTHEDGE = 4,
				TABP_TOPTABITEM = 5,
				TABP_TOPTABITEMLEFTEDGE = 6,
				TABP_TOPTABITEMRIGHTEDGE = 7,
				TABP_TOPTABITEMBOTHEDGE = 8,
				TABP_PANE = 9,
				TABP_BODY = 10,
			}
			#endregion // TAB_CLASSPARTS

			#region TABITEM_STATEPARTS
			internal enum TABITEM_STATEPARTS
			{
				TIS_NORMAL = 1,
				TIS_HOT = 2,
				TIS_SELECTED = 3,
				TIS_DISABLED = 4,
				TIS_FOCUSED = 5,
			}
			#endregion // TABITEM_STATEPARTS

			#region TREEVIEW_CLASSPARTS
			internal enum TREEVIEW_CLASSPARTS
			{
				TVP_TREEITEM = 1,
				TVP_GLYPH = 2,
				TVP_BRANCH = 3,
			}
			#endregion // TREEVIEW_CLASSPARTS

			#region GLYPH_STATEPARTS
			internal enum GLYPH_STATEPARTS
			{
				GLPS_CLOSED = 1,
				GLPS_OPENED = 2,
			}
			#endregion // GLYPH_STATEPARTS

			#region TOOLBAR_CLASSPARTS
			internal enum TOOLBAR_CLASSPARTS
			{
				TP_BUTTON = 1,
				TP_DROPDOWNBUTTON = 2,
				TP_SPLITBUTTON = 3,
				TP_SPLITBUTTONDROPDOWN = 4,
				TP_SEPARATOR = 5,
				TP_SEPARATORVERT = 6,
			}
			#endregion // TOOLBAR_CLASSPARTS

			#region TOOLBAR_STATEPARTS
			internal enum TOOLBAR_STATEPARTS
			{
				TS_NORMAL = 1,
				TS_HOT = 2,
				TS_PRESSED = 3,
				TS_DISABLED = 4,
				TS_CHECKED = 5,
				TS_HOTCHECKED = 6,

			}
			#endregion // TOOLBAR_STATEPARTS

			#region TOOLTIP_CLASSPARTS
			internal enum TOOLTIP_CLASSPARTS
			{
				TTP_STANDARD = 1,
				TTP_STANDARDTITLE = 2,
				TTP_BALLOON = 3,
				TTP_BALLOONTITLE = 4,
				TTP_CLOSE = 5,
			}
			#endregion // TOOLTIP_CLASSPARTS

			#region CLOSE_STATEPARTS
			internal enum CLOSE_STATEPARTS
			{
				TTCS_NORMAL = 1,
				TTCS_HOT = 2,
				TTCS_PRESSED = 3,
			}
			#endregion // CLOSE_STATEPARTS

			#region BorderFlags
			/// <summary>
			/// The uint base lets values up to BF_MONO pass unchanged as DrawThemeEdge's uFlags.
			/// The combined members are ORs of the side bits; for example, BF_RECT is
			/// 0x1|0x2|0x4|0x8 = 0x000F.
			/// </summary>
			internal enum BorderFlags : uint
			{
				BF_LEFT = 0x0001,
				BF_TOP = 0x0002,
				BF_RIGHT = 0x0004,
				BF_BOTTOM = 0x0008,
				BF_TOPLEFT = (BF_TOP | BF_LEFT),
				BF_TOPRIGHT = (BF_TOP | BF_RIGHT),
				BF_BOTTOMLEFT = (BF_BOTTOM | BF_LEFT),
				BF_BOTTOMRIGHT = (BF_BOTTOM | BF_RIGHT),
				BF_RECT = (BF_LEFT | BF_TOP | BF_RIGHT | BF_BOTTOM),
				BF_DIAGONAL = 0x0010,
				BF_DIAGONAL_ENDTOPRIGHT = (BF_DIAGONAL | BF_TOP | BF_RIGHT),
				BF_DIAGONAL_ENDTOPLEFT = (BF_DIAGONAL | BF_TOP | BF_LEFT),
				BF_DIAGONAL_ENDBOTTOMLEFT = (BF_DIAGONAL | BF_BOTTOM | BF_LEFT),
				BF_DIAGONAL_ENDBOTTOMRIGHT = (BF_DIAGONAL | BF_BOTTOM | BF_RIGHT),
				BF_MIDDLE = 0x0800,  /* Fill in the middle */
				BF_SOFT = 0x1000,  /* For softer buttons */
				BF_ADJUST = 0x2000,  /* Calculate the space left over */
				BF_FLAT = 0x4000,  /* For flat rather than 3D borders */
				BF_MONO = 0x8000,  /* For monochrome borders */
			}
			#endregion // BorderFlags

			#region BorderEdge
			/// <summary>
			/// Values for DrawThemeEdge's uEdge. Each EDGE_ member combines one outer and one inner
			/// bit; for example, EDGE_ETCHED is 0x0002|0x0004 = 0x0006.
			/// </summary>
			internal enum BorderEdge : uint
			{
				BDR_RAISEDOUTER = 0x0001,
				BDR_SUNKENOUTER = 0x0002,
				BDR_RAISEDINNER = 0x0004,
				BDR_SUNKENINNER = 0x0008,

				BDR_OUTER = (BDR_RAISEDOUTER | BDR_SUNKENOUTER),
				BDR_INNER = (BDR_RAISEDINNER | BDR_SUNKENINNER),
				BDR_RAISED = (BDR_RAISEDOUTER | BDR_RAISEDINNER),
				BDR_SUNKEN = (BDR_SUNKENOUTER | BDR_SUNKENINNER),

				EDGE_RAISED = (BDR_RAISEDOUTER | BDR_RAISEDINNER),
				EDGE_SUNKEN = (BDR_SUNKENOUTER | BDR_SUNKENINNER),
				EDGE_ETCHED = (BDR_SUNKENOUTER | BDR_RAISEDINNER),
				EDGE_BUMP = (BDR_RAISEDOUTER | BDR_SUNKENINNER),
			}
			#endregion // BorderEdge

			#endregion // Enums

			#endregion // Constants/Enums
			
			#region Structures

			#region RECT
			/// <summary>
			/// Fields are in left, top, right, bottom order to match the native layout passed by
			/// ref; right and bottom are edge coordinates, not a width and a height.
			/// </summary>
			internal struct RECT
			{
				#region Private Variables
				public int left;
				public int top;
				public int right;
				public int bottom;
				#endregion // Private Variables

				#region Constructors
				internal RECT( int left, int top, int right, int bottom )
				{
					this.left = left;
					this.top = top;
					this.right = right;
					this.bottom = bottom;
				}

				/// <summary>
				/// Takes Right and Bottom from the Rectangle, so a Rectangle at (10,20) of size
				/// 30x40 becomes left 10, top 20, right 40, bottom 60.
				/// </summary>
				internal RECT( Rectangle rectangle )
				{
					this.left = rectangle.Left;
					this.top = rectangle.Top;
					this.right = rectangle.Right;
					this.bottom = rectangle.Bottom;
				}
				#endregion // Constructors
			}
			#endregion // RECT

			#region SIZE
			/// <summary>
			/// Filled in by GetThemePartSize through its ref parameter.
			/// </summary>
			internal struct SIZE
			{
				public int Width;
				public int Height;
			}
			#endregion // SIZE

			#endregion // Structures

			#region Methods

			#region Static Methods

			#region IsAppThemed
			/// <summary>
			/// Returns nonzero when the application is themed; callers compare the int against zero
			/// rather than marshaling it to bool.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = true )]
			internal static extern int IsAppThemed();
			#endregion // IsAppThemed

			#region EnableTheming
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void EnableTheming( short enable );
			#endregion // EnableTheming

			#region IsThemeActive
			[DllImport( "uxtheme.dll", SetLastError = true )]
			internal static extern int IsThemeActive();
			#endregion // IsThemeActive

			#region OpenThemeData
			/// <summary>
			/// The class list is marshaled as a wide string. The returned handle is released with
			/// CloseThemeData, and it is IntPtr.Zero when no theme data matches.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = true )]
			internal static extern IntPtr OpenThemeData( IntPtr handle, [In, MarshalAs( UnmanagedType.LPWStr )] String psxClassList );
			#endregion // OpenThemeData

			#region CloseThemeData
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void CloseThemeData( IntPtr hTheme );
			#endregion // CloseThemeData

			#region DrawThemeBackground
			/// <summary>
			/// There are two overloads: this one takes a clip rectangle by reference, and the next
			/// takes an IntPtr so that IntPtr.Zero can be passed for no clipping.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void DrawThemeBackground( IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, ref RECT clipRect );
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern int DrawThemeBackground( IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, IntPtr pClipRef );
			#endregion // DrawThemeBackground

			#region IsThemePartDefined
			[DllImport( "uxtheme.dll", SetLastError = true )]
			internal static extern int IsThemePartDefined( IntPtr hTheme,int partId, int stateId );
			#endregion // IsThemePartDefined

			#region GetThemeAppProperties
			[DllImport( "uxtheme.dll", SetLastError = true )]
			internal static extern int GetThemeAppProperties();
			#endregion // GetThemeAppProperties

			#region SetThemeAppProperties
			[DllImport( "uxtheme.dll", SetLastError = true )]
			internal static extern void SetThemeAppProperties( int dwFlags );
			#endregion // SetThemeAppProperties

			#region GetThemeBackgroundContentRect
			/// <summary>
			/// Given the outer bounds of a part, writes into pContentRect the inner area left for
			/// content once the part's borders are excluded.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void GetThemeBackgroundContentRect( IntPtr hTheme, IntPtr hdc,int partId, int stateId, ref RECT pBoundingRect, ref RECT pContentRect );
			#endregion // GetThemeBackgroundContentRect

			#region GetThemeBackgroundExtent
			/// <summary>
			/// The reverse of GetThemeBackgroundContentRect: from a content rectangle, it computes
			/// the full background size the part needs around it.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void GetThemeBackgroundExtent( IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT pBoundingRect, ref RECT pContentRect );
			#endregion // GetThemeBackgroundExtent

			#region DrawThemeText
			/// <summary>
			/// characterCount is the number of characters of pszText to draw, and dwTextFlags takes
			/// TextFlags values such as DT_SINGLELINE.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void DrawThemeText( IntPtr hTheme, IntPtr hdc, int partId, int stateId, [MarshalAs( UnmanagedType.LPWStr )] String pszText, int characterCount, int dwTextFlags, int dwTextFlags2, ref RECT pRect );
			#endregion // DrawThemeText

			#region DrawThemeEdge
			/// <summary>
			/// uEdge takes BorderEdge values and uFlags takes BorderFlags values. When BF_ADJUST is
			/// set, pContentRect receives the area left inside the edge.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void DrawThemeEdge( IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT pDestRect, uint uEdge, uint uFlags, ref RECT pContentRect );
			#endregion // DrawThemeEdge

			#region GetThemePartSize
			/// <summary>
			/// pRect is an IntPtr so IntPtr.Zero can be passed when no bounding rectangle applies;
			/// the result arrives in pSize.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void GetThemePartSize( IntPtr hTheme, IntPtr hdc, int partId, int stateId, IntPtr pRect, ThemeSize eSize, ref SIZE pSize );
			#endregion // GetThemePartSize

			#region GetThemeColor
			/// <summary>
			/// The color comes back through colorRef as a Win32 COLORREF packed into an int.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern void GetThemeColor( IntPtr hTheme, int partId, int stateId, int propertyType, ref int colorRef );
			#endregion // GetThemeColor

			#region ShowWindow
			[DllImport( "user32.dll", SetLastError = true )]
			internal static extern bool ShowWindow( IntPtr hWnd, int nCmdShow );
			#endregion // ShowWindow

			#region GetThemeSysColor
			[DllImport( "uxtheme.dll", SetLastError = false )]
			internal static extern int GetThemeSysColor( IntPtr hTheme, int iColorID );
			#endregion // GetThemeSysColor

			#region GetCurrentThemeName
			/// <summary>
			/// CharSet.Unicode makes the StringBuilder buffers be filled as wide strings. A null
			/// buffer with a zero length skips that output, as CurrentThemeNameInternal does for
			/// the size name.
			/// </summary>
			[DllImport( "uxtheme.dll", SetLastError=false, CharSet=CharSet.Unicode)]
			internal static extern void GetCurrentThemeName( StringBuilder sbThemeFileName, int maxNameChars, StringBuilder sbColorScheme, int maxColorChars, StringBuilder sbSizeName, int maxSizeChars );
			#endregion // GetCurrentThemeName

			#region SaveDC
			/// <summary>
			/// SaveDC returns a saved-state number that is later handed to RestoreDC. Pairing the
			/// two undoes changes made in between, such as clip changes from ExcludeClipRect.
			/// </summary>
			[DllImport("gdi32.dll", SetLastError=false, CharSet=CharSet.Unicode)]
			internal static extern int SaveDC(IntPtr hdc);
			#endregion // SaveDC

			#region RestoreDC
			[DllImport("gdi32.dll", SetLastError=false, CharSet=CharSet.Unicode)]
			internal static extern int RestoreDC(IntPtr hdc, int savedState);
			#endregion // RestoreDC

			#region ExcludeClipRect
			[DllImport("gdi32.dll", SetLastError=false, CharSet=CharSet.Unicode)]
			internal static extern int ExcludeClipRect(IntPtr hdc, int left, int top, int right, int bottom);
			#endregion // ExcludeClipRect

			#region DrawThemeParentBackground
			/// <summary>
			/// Two overloads: the IntPtr form allows IntPtr.Zero for the whole area, and the ref
			/// RECT form limits the area to one rectangle.
			/// </summary>
			[DllImport("uxTheme")]
			internal static extern void DrawThemeParentBackground(IntPtr hwnd, IntPtr hdc, IntPtr rect);

			[DllImport("uxTheme")]
			internal static extern void DrawThemeParentBackground(IntPtr hwnd, IntPtr hdc, ref RECT rect);
			#endregion DrawThemeParentBackground

			#endregion // Static Methods

			#endregion // Methods
		}

		#endregion NativeWindowMethods

		#region Private/Internal Variables

		/// <summary>
		/// Set by the static constructor and cleared if initialization throws; every public state
		/// property checks it first.
		/// </summary>
		private static bool themesSupported = false;
		/// <summary>
		/// Cached results of the native IsAppThemed and IsThemeActive calls, read in
		/// InitializeThemeSupport and refreshed only in OnThemeChangeMessage.
		/// </summary>
		private static bool appThemed = false;
		private static bool activeTheme = false;
		/// <summary>
		/// Kept so that the same delegate instance can be removed in OnApplicationExit.
		/// </summary>
		private static EventHandler applicationExitHandler = null;
		/// <summary>
		/// Typed as Form, so it is cast back to ThemeManagerForm wherever its ThemeChanged event is
		/// attached or detached.
		/// </summary>
		private static Form themeManagerForm = null;
		private static EventHandler themeChangedHandler = null;
		/// <summary>
		/// Each lazily created drawing element stays null until its property is first read, and
		/// ResetThemeHandles skips the null ones.
		/// </summary>
		private static ThemedComboBox combobox = null;
		private static ThemedScrollBar scrollbar = null;
		private static ThemedButton button = null;
		private static ThemedSpinButton spinButton = null;
		private static ThemedTreeView treeview = null;
		private static ThemedHeader header = null;
		private static ThemedProgress progress = null;
		private static ThemedWindow window = null;
		private static ThemedRebar rebar = null;
		private static ThemedStatusBar statusBar = null;
		private static ThemedTab tab = null;
		private static ThemedPage page = null;
		private static ThemedExplorer explorer = null;
		private static ThemedEdit edit = null;
		private static ThemedToolbar toolbar = null;
		/// <summary>
		/// Cached color scheme name. Null means it has not been fetched yet, and it is set back to
		/// null on every theme change.
		/// </summary>
		private static string currentThemeName = null;

		#endregion // Private/Internal Variabls

		#region Events

		/// <summary>
		/// Occurs when the windows theme changes while the App is running
		/// </summary>
		public static event EventHandler ThemeChanged;

		#endregion // Events

		#region Private Static Methods

		/// <summary>
		/// Runs from the static constructor while unmanaged code permission is asserted. It reads
		/// both theme flags, registers the exit handler, and creates the notification form. An
		/// exception while creating or showing the form sets themesSupported to false, after which
		/// every state property returns false.
		/// </summary>
		private static void InitializeThemeSupport()
		{
				
			if ( !themesSupported )
				return;

			// The flags are read before the form is created, so they hold values even if creating
			// the form fails.
			appThemed = NativeWindowMethods.IsAppThemed() != 0;
			activeTheme = NativeWindowMethods.IsThemeActive() != 0;

			// hook the Application exit method in order to unhook our WM_THEMECHANGE message handler
			applicationExitHandler = new EventHandler( OnApplicationExit );
			// The exit handler is registered before the try block, so it is hooked whether or not
			// the form is created; OnApplicationExit handles a null form.
			Application.ApplicationExit += applicationExitHandler;

			// Make sure we can create the invisible form that we use to receive
			// the WM_THEMECHANGE message and XPThemes.IsAppThemed( ) and .IsAppThemeActive( ) 
			// report true.
			try
			{
				// Create an instance of our internal themed form 
				// that will serve as win32 notification 
				themeManagerForm = new ThemeManagerForm();
				themeChangedHandler = new EventHandler( OnThemeChangeMessage );
				((ThemeManagerForm)themeManagerForm).ThemeChanged += themeChangedHandler;

				// Reading Handle forces the native window to be created. ShowWindow with SW_SHOWNA
				// shows it without activating it, and Visible is then set back to false.
				NativeWindowMethods.ShowWindow( themeManagerForm.Handle, 8/*SW_SHOWNA*/ );
				themeManagerForm.Visible = false;
			}
			catch ( Exception )
			{
				// Set the value back to false since we require a themed window for proper notifications
				themesSupported = false;
			}
		}
		/// <summary>
		/// Runs once, before the first use of any static member. When CanOSSupportThemes is false,
		/// nothing else is initialized and all state properties report false, though the drawing
		/// element properties still create their objects.
		/// </summary>
		static XPThemes( )
		{
			// check to see that we are on a version of the OS that supports window themes
			themesSupported = CanOSSupportThemes();

			if ( themesSupported )
			{
				// Assert unmanaged code permission so the theme support can be initialized
				// when running in a partial trust environment; if that fails, themes are
				// treated as unsupported
				try
				{
					SecurityPermission perm = new SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode);
					// The assert lets the native calls in InitializeThemeSupport run even when
					// callers further up the stack lack unmanaged code permission. If the assert
					// itself or a native call throws, the catch turns support off.
					perm.Assert();

					InitializeThemeSupport();

					// Removes the assert so it does not remain in effect for the rest of this
					// frame.
					System.Security.CodeAccessPermission.RevertAssert();
				}
				catch
				{
					themesSupported = false;
				}

			}
		}

		#endregion // Private Static Methods

		#region Public Static Methods/Properties

		#region ThemesSupported

		/// <summary>
		/// Returns true if the Operating System Supports Window Themes ( it does NOT mean that they are on or active )
		/// </summary>
		public static bool ThemesSupported
		{
			get
			{
				// Reflects the static constructor's result, including the case where it was turned
				// off because initialization threw.
				return themesSupported;
			}
		}

		#endregion // ThemesSupported

		#region IsAppThemed

		/// <summary>
		/// Returns true if Window Themes are Supported and the Application has Themes Enabled.
		/// </summary>
		public static bool IsAppThemed 
		{
			get
			{
				// Early bail out if we dont have permission to make the win32 call, or
				// we simply dont support the themes
				if( !ThemesSupported )
					return false;

				return appThemed;
			}
		}

		#endregion // IsThemeEnabled

		#region IsThemeActive

		/// <summary>
		/// Returns true if the Window Themes are supported and on.
		/// </summary>
		public static bool IsThemeActive
		{
			get
			{
				// Early bail out if we dont have permission to make the win32 call, or
				// we simply dont support the themes
				if( !ThemesSupported )
					return false;
				
				return activeTheme;
			}
		}
		
		#endregion IsThemeActive

		#region IsAppThemeActive

		/// <summary>
		/// Returns true if Window Themes are Supported and Active && the Application has Themes Enabled.
		/// </summary>
		public static bool IsAppThemeActive
		{
			get
			{
				// True only when both the cached application flag and the active flag hold; each
				// of those already returns false when themes are unsupported.
				return IsAppThemed && IsThemeActive;
			}
		}

		#endregion // IsAppThemeActive

		#region NonClientAreaThemed

		/// <summary>
		/// Determines whether non-client areas (forms) will be painted with a Themed look
		/// </summary>
		public static bool NonClientAreaThemed
		{
			get 
			{
				if( !ThemesSupported )
					return false;

				// Reads the STAP_ALLOW_NONCLIENT bit from GetThemeAppProperties on every call
				// rather than from a cached value.
				return GetAppThemeProperty( NativeWindowMethods.AppPropertyParts.STAP_ALLOW_NONCLIENT );
			}
		}


		#endregion // NonClientAreaThemed

		#region AppControlsThemeThemed 

		/// <summary>
		/// Returns whether themed controls are enabled.
		/// </summary>
		public static bool AppControlsThemeThemed 
		{
			get
			{
				// There is no ThemesSupported check here because GetAppThemeProperty makes the
				// same check itself and returns false.
				return GetAppThemeProperty( NativeWindowMethods.AppPropertyParts.STAP_ALLOW_CONTROLS );
			}
		}
		#endregion // AppControlsThemeThemed

		#region AppWebContentThemed

		/// <summary>
		/// Returns whether themed web content is enabled.
		/// </summary>
		public static bool AppWebContentThemed 
		{
			get
			{
				return GetAppThemeProperty( NativeWindowMethods.AppPropertyParts.STAP_ALLOW_WEBCONTENT );
			}
		}
		#endregion // AppWebContentThemed

		#region ComboBox (ThemedComboBox)

		/// <summary>
		/// Returns the Themed Drawing Element for ComboBox Buttons
		/// </summary>
		public static ThemedComboBox ComboBox
		{
			get 
			{
				// Created on first read and then reused, so ResetThemeHandles can reach it after a
				// theme change; every element property below follows this pattern.
				if ( combobox == null )
				{
					combobox = new ThemedComboBox();
				}
				return combobox;
			}
		}

		#endregion // ComboBox

		#region ScrollBar (ThemedScrollBar)

		/// <summary>
		/// Returns the Themed Drawing Element for ScrollBars
		/// </summary>
		public static ThemedScrollBar ScrollBar
		{
			get
			{
				if ( scrollbar == null )
				{
					scrollbar = new ThemedScrollBar();
				}
				return scrollbar;
			}
		}

		#endregion ScrollBar

		#region Button (ThemedButton)

		/// <summary>
		/// Returns the Themed Drawing Element for Buttons
		/// </summary>
		public static ThemedButton Button
		{
			get
			{
				if ( button == null )
				{
					button = new ThemedButton();
				}
				return button;
			}
		}

		#endregion Button

		#region SpinButton (ThemedSpinButton)

		/// <summary>
		/// Returns the Themed Drawing Element for Spin Buttons
		/// </summary>
		public static ThemedSpinButton SpinButton
		{
			get 
			{
				if ( spinButton == null )
				{
					spinButton = new ThemedSpinButton();
				}
				return spinButton;
			}
		}

		#endregion SpinButton

		#region TreeView (ThemedTreeView)

		/// <summary>
		/// Returns the Themed Drawing Element for TreeViews
		/// </summary>
		public static ThemedTreeView TreeView
		{
			get 
			{
				if ( treeview == null )
				{
					treeview = new ThemedTreeView();
				}
				return treeview;
			}
		}

		#endregion TreeView

		#region Header (ThemedHeader)

		/// <summary>
		/// Returns the Themed Drawing Element for Headers
		/// </summary>
		public static ThemedHeader Header
		{
			get 
			{
				if ( header == null )
				{
					header = new ThemedHeader();
				}
				return header;
			}
		}

		#endregion Header

		#region ProgressBar (ThemedProgress)

		/// <summary>
		/// Returns the Themed Drawing Element for ProgressBars
		/// </summary>
		public static ThemedProgress ProgressBar
		{
			get 
			{
				if ( progress == null )
				{
					progress = new ThemedProgress();
				}
				return progress;
			}
		}

		#endregion ProgressBar

		#region Window (ThemedWindow)

		/// <summary>
		/// Returns the Themed Drawing Element for Window Items
		/// </summary>
		public static ThemedWindow Window
		{
			get 
			{
				if ( window == null )
				{
					window = new ThemedWindow();
				}
				return window;
			}
		}

		#endregion Window

		#region Rebar (ThemedRebar)

		/// <summary>
		/// Returns the Themed Drawing Element for Rebar Items
		/// </summary>
		public static ThemedRebar Rebar
		{
			get 
			{
				if ( rebar == null )
				{
					rebar = new ThemedRebar();
				}
				return rebar;
			}
		}

		#endregion Rebar

		#region StatusBar (ThemedStatusBar)

		/// <summary>
		/// Returns the Themed Drawing Element for StatusBars Items
		/// </summary>
		public static ThemedStatusBar StatusBar
		{
			get 
			{
				if ( statusBar == null )
				{
					statusBar = new ThemedStatusBar();
				}
				return statusBar;
			}
		}

		#endregion StatusBar

		#region Tab (ThemedTab)

		/// <summary>
		/// Returns the Themed Drawing Element for Tab Pane Items
		/// </summary>
		public static ThemedTab Tab
		{
			get 
			{
				if ( tab == null )
				{
					tab = new ThemedTab();
				}
				return tab;
			}
		}

		#endregion Tab

		#region Page (ThemedPage)

		/// <summary>
		/// Returns the Themed Drawing Element for Page Items
		/// </summary>
		public static ThemedPage Page
		{
			get 
			{
				if ( page == null )
				{
					page = new ThemedPage();
				}
				return page;
			}
		}

		#endregion Page

		#region Explorer (ThemedExplorer)

		/// <summary>
		/// Returns the Themed Drawing Element for Explorer Items
		/// </summary>
		public static ThemedExplorer Explorer
		{
			get 
			{
				if ( explorer == null )
				{
					explorer = new ThemedExplorer();
				}
				return explorer;
			}
		}

		#endregion Explorer

		#region Edit (ThemedEdit)

		/// <summary>
		/// Returns the Themed Drawing Element for EditText Items
		/// </summary>
		public static ThemedEdit Edit
		{
			get 
			{
				if ( edit == null )
				{
					edit = new ThemedEdit();
				}
				return edit;
			}
		}

		#endregion Edit

		#region ToolBar (ThemedToolBar)

		/// <summary>
		/// Returns the Themed Drawing Element for ToolBar Items
		/// </summary>
		public static ThemedToolbar ToolBar
		{
			get 
			{
				if ( toolbar == null )
				{
					toolbar = new ThemedToolbar();
				}
				return toolbar;
			}
		}

		#endregion ToolBar

		#region CurrentThemeName
		/// <summary>
		/// This method returns the name of the current theme's color scheme or null if themes are not active,
		/// requesting the name is expensive
		/// </summary>
		public static string CurrentThemeName
		{
			get
			{
				// IsThemeActive is also false when themes are unsupported, so both cases return
				// null.
				if (!IsThemeActive)
				{
					return null;
				}

				if ( currentThemeName == null )
				{
					// If the assert or the demand throws, null is returned and nothing is cached,
					// so the next read tries again.
					SecurityPermission st = new SecurityPermission( System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode );
					// Assert the permission at this level since this is a UI related
					// item and we need to access the current theme regardless of UnmanagedCode
					try
					{
						st.Assert();
						st.Demand();
					}
					catch
					{
						// We dont have permissions to make the call
						return null;
					}

					// Cache the value since it is expensive to retrieve every time
					currentThemeName = CurrentThemeNameInternal;
				}

				// After the first successful fetch, the cached name is returned until
				// OnThemeChangeMessage clears it.
				return currentThemeName;
			}
		}
		#endregion // CurrentThemeName

		#region CurrentThemeNameInternal
		/// <summary>
		/// Passes each StringBuilder's Capacity as that buffer's length in characters and returns
		/// only the color scheme, not the theme file name.
		/// </summary>
		private static string CurrentThemeNameInternal
		{
			get
			{
				// Retrieve the name of the current Theme
				StringBuilder sbColorScheme = new StringBuilder(255);
				StringBuilder sbThemeFileName = new StringBuilder(255);
				NativeWindowMethods.GetCurrentThemeName(sbThemeFileName, sbThemeFileName.Capacity, 
					sbColorScheme, sbColorScheme.Capacity,null, 0 );

				// We are interested in the color scheme as opposed to the theme file name
				return sbColorScheme.ToString();
			}
		}
		#endregion // CurrentThemeNameInternal

		#endregion Public Static Methods

		#region Internal Static Methods

		/// <summary>
		/// Maps UIElementButtonState flags to ButtonState flags by testing each flag for all of its
		/// bits. Inactive becomes Inactive, MouseDownAndOver becomes Pushed, StateButtonDown or
		/// Indeterminate becomes Checked, and isFlat adds Flat. For example, MouseDownAndOver plus
		/// Indeterminate with isFlat true yields Flat | Pushed | Checked.
		/// </summary>
		internal static ButtonState ButtonStateFromElementButtonState( UIElementButtonState buttonState, bool isFlat )
		{
			// Starting at zero, which is ButtonState.Normal, means an input with none of the
			// tested bits yields Normal.
			ButtonState state = 0;
			if ( ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
			{
				state |= ButtonState.Inactive;
			}
			
			if ( isFlat )
			{
				state |=  ButtonState.Flat;
			}

			if ( ( buttonState & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
			{
				state |= ButtonState.Pushed;
			}

			if ( ( buttonState & UIElementButtonState.StateButtonDown ) == UIElementButtonState.StateButtonDown )
			{
				state |= ButtonState.Checked;
			}
				// Indeterminate is treated the same as the checked state for buttons.
			else if ( ( buttonState & UIElementButtonState.Indeterminate ) == UIElementButtonState.Indeterminate )
			{
				state |= ButtonState.Checked;
			}

			return state;
		}

		/// <summary>
		/// This is the reverse mapping. Flat has no counterpart and is not carried over, and
		/// Checked always becomes StateButtonDown, so Indeterminate does not survive a round trip
		/// through both methods.
		/// </summary>
		internal static UIElementButtonState ElementButtonStateFromButtonState( ButtonState buttonState )
		{
			UIElementButtonState state = 0;
			if ( ( buttonState & ButtonState.Inactive ) == ButtonState.Inactive )
			{
				state |= UIElementButtonState.Inactive;
			}
			
			if ( ( buttonState & ButtonState.Pushed ) == ButtonState.Pushed )
			{
				state |=  UIElementButtonState.MouseDownAndOver;
			}

			if ( ( buttonState & ButtonState.Checked ) == ButtonState.Checked )
			{
				state |= UIElementButtonState.StateButtonDown;
			}

			return state;
		}

		#endregion // Internal Static Methods

		#region Private Event Handling Methods

		private static void OnThemeChangeMessage(object sender, System.EventArgs e)
		{
			// Cleared so the next CurrentThemeName read queries the operating system again.
			currentThemeName=null;
			// Retrieve the state of our current theme/OS support
			appThemed = NativeWindowMethods.IsAppThemed() != 0;
			activeTheme = NativeWindowMethods.IsThemeActive() != 0;

			// Handles are reset before subscribers are notified, so handlers that repaint in
			// response draw with theme data for the new theme.
			ResetThemeHandles();

			if ( ThemeChanged == null )
				return;

			// Raised with a null sender because the event is static and has no owning instance.
			ThemeChanged( null, e );
		}

		/// <summary>
		/// Calls ResetThemeHandle on each element that has been created; elements that were never
		/// requested are still null and are skipped.
		/// </summary>
		private static void ResetThemeHandles( )
		{
			if ( combobox != null )
				combobox.ResetThemeHandle();
			if ( scrollbar != null )
				scrollbar.ResetThemeHandle();
			if ( button != null )
				button.ResetThemeHandle();
			if ( spinButton != null )
				spinButton.ResetThemeHandle();
			if ( treeview != null )
				treeview.ResetThemeHandle();
			if ( header != null )
				header.ResetThemeHandle();
			if ( progress != null )
				progress.ResetThemeHandle();
			if ( window != null )
				window.ResetThemeHandle();
			if ( rebar != null )
				rebar.ResetThemeHandle();
			if ( statusBar != null )
				statusBar.ResetThemeHandle();
			if ( tab != null )
				tab.ResetThemeHandle();
			if ( page != null )
				page.ResetThemeHandle();
			if ( explorer != null )
				explorer.ResetThemeHandle( );
			if ( edit != null )
				edit.ResetThemeHandle();
			if ( toolbar != null )
				toolbar.ResetThemeHandle();
		}

		/// <summary>
		/// Removes its own registration first, then resets the handles. It detaches from the form's
		/// event before closing the form, so no theme change notification arrives during shutdown.
		/// </summary>
		private static void OnApplicationExit( object sender, EventArgs e )
		{
			// unhook ourselves
			Application.ApplicationExit -= applicationExitHandler;

			ResetThemeHandles();
			
			// Dispose of our internal form
			if ( themeManagerForm != null )
			{
				((ThemeManagerForm)themeManagerForm).ThemeChanged -= themeChangedHandler;
				themeManagerForm.Close();
			}
		}

		#endregion // Private Event Handling Methods

		#region Private Static Property Related Methods

		/// <summary>
		/// Returns true when every bit of part is set in GetThemeAppProperties. For example, flags
		/// 0x3 tested with STAP_ALLOW_CONTROLS (0x2) gives 0x3 &amp; 0x2 = 0x2, which is true. Any
		/// exception, including a failed assert, yields false.
		/// </summary>
		private static bool GetAppThemeProperty( NativeWindowMethods.AppPropertyParts part )
		{
			// Early bail out if we dont have permission to make the win32 call, or
			// we simply dont support the themes
			if( !ThemesSupported )
				return false;

			// Setting these properties requires we are fully fusion trusted, in partial trust this will throw a security
			// exception.
			// Since we are not really changing anything but rather we are attempting to read some FYI
			// information we can Safely Assert Unmanaged Permissions to be sure that we can gather this information.
			try
			{
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();

				return (NativeWindowMethods.GetThemeAppProperties() & (int)part) == (int)part;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// A read-modify-write of the application theme flags: other bits are kept, only part is
		/// set or cleared, and nothing is written when the bit already has the requested value. For
		/// example, flags 0x7 with part 0x2 and newValue false writes 0x7 &amp; ~0x2 = 0x5.
		/// Exceptions are caught, so a failed call is silent.
		/// </summary>
		private static void SetAppThemeProperty( NativeWindowMethods.AppPropertyParts part, bool newValue)
		{
			// Early bail out if we dont have permission to make the win32 call, or
			// we simply dont support the themes
			if( !ThemesSupported )
				return;

			// Setting these properties requires we are fully fusion trusted, in partial trust this will throw a security
			// exception.
			// Catch and gracefully continue
			try
			{
				SecurityPermission sp = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				sp.Assert();

				NativeWindowMethods.AppPropertyParts parts = (NativeWindowMethods.AppPropertyParts)NativeWindowMethods.GetThemeAppProperties();
				bool result = (parts & part) == part;

				// no change
				if ( result == newValue )
					return;

				int value = ( newValue == true ) ? ((int)parts | (int)part) : ((int)parts & ~(int)part);
				NativeWindowMethods.SetThemeAppProperties( value );
			}
			catch
			{
			}
		}

		#endregion // Private Static Property Related Methods

		#region Private Miscellaneous Methods

		/// <summary>
		/// True only on the NT platform at version 5.1 or later. Version 5.0 fails because its
		/// minor number is 0, 5.1 passes, and any major version of 6 or more passes whatever its
		/// minor number.
		/// </summary>
		private static bool CanOSSupportThemes()
		{
			// Get the version of the OS and return if it supports it
			OperatingSystem os = Environment.OSVersion;
			return os.Platform == PlatformID.Win32NT && ( os.Version.Major > 5 ||
				( os.Version.Major == 5 && os.Version.Minor >= 1 ));
		}

		#endregion // Private Miscellaneous Methods
	}
}
