/*
 * Serves a static palette of colors named after toolbar, menu and navigation-pane parts, with one
 * variant per visual style. Every private array holds four entries, indexed by the blue, green,
 * silver and non-theme constants. The static constructor fills the themed slots with fixed RGB
 * literals and subscribes to the system preference-change event. Each public getter indexes its
 * array through CurrentThemeIndex, which maps the current theme name to a slot. When the
 * application is not themed, CurrentThemeIndex first rebuilds most non-theme slots from the
 * current SystemColors by blending them with CombineRgbColors, but only if a color preference
 * change has marked them stale.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Microsoft.Win32;
using Infragistics.Shared;


namespace Infragistics.Win
{
    /// <summary>
    /// Colors for use with the Office2003 look and feel.
    /// </summary>
	public class Office2003Colors
	{
		// These colors are only allocated once, across all instances of controls using these
		// Office2003 colors. There is no need to allocate these colors more than once,
		// as they are the same for every usage of this class. In fact, allocating them
		// once it critical to prevent the situation where a form is closed and re-opened,
		// thus reallocating these colors and giving to us with a handle leak.
		//
		// Each style color now has a separate color for each visual style (Blue, Green, Silver or NonTheme),
		// allowing us to prepopulate the color array with all necessary colors, and simplifying the code,
		// increasing parformance, etc.
		//
        private static Color [] toolbarGradientLight;
        /// <summary>
        /// Every array in this block is read only through CurrentThemeIndex, so each one must keep
        /// exactly four entries in blue, green, silver, non-theme order; a shorter array would
        /// throw IndexOutOfRangeException from its getter. Slot 3 is first set in the static
        /// constructor and, for every array not named for the Outlook navigation pane, is
        /// overwritten on each non-theme refresh.
        /// </summary>
        private static Color [] toolbarGradientDark;
        private static Color [] mainMenuBarGradientLight;
        private static Color [] mainMenuBarGradientDark;
        private static Color [] dockAreaGradientLight;
        private static Color [] dockAreaGradientDark;
        private static Color [] quickCustomizeGradientLight;
        private static Color [] quickCustomizeGradientDark;
        private static Color [] popupMenuToolOpenGradientLight;
        private static Color [] popupMenuToolOpenGradientDark;
        private static Color [] menuIconAreaExpandedGradientLight;
        private static Color [] menuIconAreaExpandedGradientDark;
        private static Color [] menuIconAreaGradientLight;
        private static Color [] menuIconAreaGradientDark;
        private static Color [] menuExpandButtonGradientLight;
        private static Color [] menuExpandButtonGradientDark;
        /// <summary>
        /// Unlike the Light/Dark pairs around it, this is a single background color rather than one
        /// end of a gradient.
        /// </summary>
        private static Color [] menuDroppedBackColor;
        private static Color [] highlightPressedGradientLight;
        private static Color [] highlightPressedGradientDark;
        private static Color [] highlightMouseDownGradientLight;
        private static Color [] highlightMouseDownGradientDark;
        private static Color [] highlightNotPressedGradientLight;
        private static Color [] highlightNotPressedGradientDark;
        private static Color [] highlightQuickCustomizeGradientLight;
        private static Color [] highlightQuickCustomizeGradientDark;
        private static Color [] highlightQuickCustomizeFloating;
        private static Color [] highlightPopupMenuItem;
        private static Color [] pressedGradientLight;
        private static Color [] pressedGradientDark;
        private static Color [] addRemoveHighlight;
        private static Color [] addRemoveOpenHighlight;
        private static Color [] toolbarUnderline;
        private static Color [] floatingToolbarCaption;
        private static Color [] floatingToolbarCaptionText;
        private static Color [] toolBorder;
        private static Color [] popupMenuBorder;
        private static Color [] grabHandleDarkSquare;
        private static Color [] separatorLight;
        private static Color [] separatorDark;
        private static Color [] toolbarCornerShadowLight;
        private static Color [] toolbarCornerShadowMedium;
        private static Color [] toolbarCornerShadowDark;
        private static Color [] quickCustomizeOpenGradientLight;
        private static Color [] quickCustomizeOpenGradientDark;
        private static Color [] quickCustomizeOpenFloating;
        private static Color [] menuItemCheckmark;
        private static Color [] menuItemCheckmarkHighlight;
        private static Color [] tearawayStrip;
        private static Color [] floatingControlContainerToolbar;
        /// <summary>
        /// Of the Outlook navigation pane arrays, only the selected, hot and pressed header
        /// gradients, the three overflow-button gradients and the label item light end are
        /// rewritten by RefreshNonThemeColors. The rest keep the fourth entry given in the static
        /// constructor: the border, current and plain header colors, all header forecolors,
        /// splitter colors, item area, overflow backcolor, label item dark end and no-image
        /// forecolor.
        /// </summary>
        private static Color [] outlookNavPaneBorder;
        private static Color [] outlookNavPaneCurrentGroupHeaderGradientLight;
        private static Color [] outlookNavPaneCurrentGroupHeaderGradientDark;
        private static Color [] outlookNavPaneCurrentGroupHeaderForecolor;
        private static Color [] outlookNavPaneSelectedGroupHeaderGradientLight;
        private static Color [] outlookNavPaneSelectedGroupHeaderGradientDark;
        private static Color [] outlookNavPaneSelectedGroupHeaderForecolor;
        private static Color [] outlookNavPaneHotGroupHeaderGradientLight;
        private static Color [] outlookNavPaneHotGroupHeaderGradientDark;
        private static Color [] outlookNavPaneHotGroupHeaderForecolor;
        private static Color [] outlookNavPanePressedGroupHeaderGradientLight;
        private static Color [] outlookNavPanePressedGroupHeaderGradientDark;
        private static Color [] outlookNavPanePressedGroupHeaderForecolor;
        private static Color [] outlookNavPaneGroupHeaderGradientLight;
        private static Color [] outlookNavPaneGroupHeaderGradientDark;
        private static Color [] outlookNavPaneGroupHeaderForecolor;
        private static Color [] outlookNavPaneSplitterGradientLight;
        private static Color [] outlookNavPaneSplitterGradientDark;
        private static Color [] outlookNavPaneSplitterDarkSquare;
        private static Color [] outlookNavPaneSplitterLightSquare;
        private static Color [] outlookNavPaneSplitterMiddleSquare;
        private static Color [] outlookNavPaneItemAreaBackcolor;
        private static Color [] outlookNavPaneSelectedOverflowButtonGradientLight;
        private static Color [] outlookNavPaneSelectedOverflowButtonGradientDark;
        private static Color [] outlookNavPaneHotOverflowButtonGradientLight;
        private static Color [] outlookNavPaneHotOverflowButtonGradientDark;
        private static Color [] outlookNavPanePressedOverflowButtonGradientLight;
        private static Color [] outlookNavPanePressedOverflowButtonGradientDark;
        private static Color [] outlookNavPaneOverflowButtonBackcolor;
        private static Color[] outlookNavPaneLabelItemGradientLight;
        private static Color [] outlookNavPaneLabelItemGradientDark;
		private static Color[] outlookNavPaneItemWithNoImageForeColor;

        /// <summary>
        /// These four values are the array positions used by every color array, so their numbers
        /// must match the order of the entries in the constructor's initializers.
        /// </summary>
        private static readonly int BLUE_THEME   = 0;
        private static readonly int GREEN_THEME  = 1;
        private static readonly int SILVER_THEME = 2;
        private static readonly int NO_THEME     = 3;

        /// <summary>
        /// Starts true so that the first read in an unthemed application fills the non-theme slots.
        /// It is set true again only by OnUserPreferenceChanged and cleared only by
        /// RefreshNonThemeColors.
        /// </summary>
        private static bool isNonThemeRefreshNeeded = true;


		/// <summary>
		/// Runs once, before the first use of any member, so the arrays exist before any getter can
		/// index them. Placing the event subscription here means it happens once per application
		/// domain, regardless of how many controls read these colors.
		/// </summary>
		static Office2003Colors()
		{
			// Color.Empty in the fourth position is only a placeholder; RefreshNonThemeColors
			// replaces it before a non-theme read can return it, because CurrentThemeIndex
			// refreshes before returning NO_THEME.
			toolbarGradientLight = new Color[] { Color.FromArgb(220, 235, 254),   Color.FromArgb(244, 247, 222),   Color.FromArgb(243, 244, 250), Color.Empty };
			toolbarGradientDark = new Color[] { Color.FromArgb(129, 169, 226),   Color.FromArgb(183, 198, 145),   Color.FromArgb(153, 151, 181), Color.Empty };
			mainMenuBarGradientLight = new Color[] { Color.FromArgb(195, 218, 249),   Color.FromArgb(242, 240, 228),   Color.FromArgb(243, 243, 247), Color.Empty };
			mainMenuBarGradientDark = new Color[] { Color.FromArgb(158, 190, 245),   Color.FromArgb(217, 217, 167),   Color.FromArgb(215, 215, 229), Color.Empty };
			dockAreaGradientLight = new Color[] { Color.FromArgb(195, 218, 249),   Color.FromArgb(242, 240, 228),   Color.FromArgb(243, 243, 247), Color.Empty };
			dockAreaGradientDark = new Color[] { Color.FromArgb(158, 190, 245),   Color.FromArgb(217, 217, 167),   Color.FromArgb(215, 215, 229), Color.Empty };
			quickCustomizeGradientLight = new Color[] { Color.FromArgb(117, 166, 241),   Color.FromArgb(176, 194, 140),   Color.FromArgb(179, 178, 200), Color.Empty };
			quickCustomizeGradientDark = new Color[] { Color.FromArgb(6, 59, 150),   Color.FromArgb(96, 119, 107),   Color.FromArgb(118, 116, 146), Color.Empty };
			popupMenuToolOpenGradientLight = new Color[] { Color.FromArgb(227, 239, 255),   Color.FromArgb(236, 240, 213),   Color.FromArgb(232, 233, 241), Color.Empty };
			popupMenuToolOpenGradientDark = new Color[] { Color.FromArgb(147, 181, 231),   Color.FromArgb(194, 206, 159),   Color.FromArgb(186, 185, 205), Color.Empty };
			menuIconAreaExpandedGradientLight = new Color[] { Color.FromArgb(203, 221, 246),   Color.FromArgb(230, 230, 209),   Color.FromArgb(215, 215, 226), Color.Empty };
			menuIconAreaExpandedGradientDark = new Color[] { Color.FromArgb(121, 161, 220),   Color.FromArgb(164, 180, 120),   Color.FromArgb(128, 126, 158), Color.Empty };
			menuIconAreaGradientLight = new Color[] { Color.FromArgb(227, 239, 255),   Color.FromArgb(255, 255, 237),   Color.FromArgb(249, 249, 255), Color.Empty };
			menuIconAreaGradientDark = new Color[] { Color.FromArgb(135, 173, 228),   Color.FromArgb(184, 199, 146),   Color.FromArgb(159, 157, 185), Color.Empty };
			menuExpandButtonGradientLight = new Color[] { Color.FromArgb(227, 239, 254), Color.FromArgb(233, 237, 209),   Color.FromArgb(232, 232, 241), Color.Empty };
			menuExpandButtonGradientDark = new Color[] { Color.FromArgb(129, 169, 226),   Color.FromArgb(184, 198, 147),   Color.FromArgb(176, 174, 197), Color.Empty };
			menuDroppedBackColor = new Color[] { Color.FromArgb(246, 246, 246),   Color.FromArgb(244, 244, 238),   Color.FromArgb(253, 250, 255), Color.Empty };
			highlightPressedGradientLight = new Color[] { Color.FromArgb(255, 211, 142),   Color.FromArgb(255, 211, 142),   Color.FromArgb(255, 211, 142), Color.Empty };
			highlightPressedGradientDark = new Color[] { Color.FromArgb(254, 145, 78), Color.FromArgb(254, 145, 78), Color.FromArgb(254, 145, 78), Color.Empty };
			highlightMouseDownGradientLight = new Color[] { Color.FromArgb(255, 211, 142),   Color.FromArgb(255, 211, 142),   Color.FromArgb(255, 211, 142), Color.Empty };
			highlightMouseDownGradientDark = new Color[] { Color.FromArgb(254, 145, 78), Color.FromArgb(254, 145, 78), Color.FromArgb(254, 145, 78), Color.Empty };
			highlightNotPressedGradientLight = new Color[] { Color.FromArgb(255, 244, 204), Color.FromArgb(255, 244, 204),  Color.FromArgb(255, 244, 204), Color.Empty };
			highlightNotPressedGradientDark = new Color[] { Color.FromArgb(255, 208, 145),  Color.FromArgb(255, 208, 145),  Color.FromArgb(255, 208, 145), Color.Empty };
			highlightQuickCustomizeGradientLight = new Color[] { Color.FromArgb(255, 248, 211),  Color.FromArgb(255, 248, 211),  Color.FromArgb(255, 248, 211), Color.Empty };
			highlightQuickCustomizeGradientDark = new Color[] { Color.FromArgb(255, 193, 118),  Color.FromArgb(255, 193, 118),  Color.FromArgb(255, 193, 118), Color.Empty };
			highlightQuickCustomizeFloating = new Color[] { Color.FromArgb(255, 238, 194),   Color.FromArgb(255, 238, 194),   Color.FromArgb(255, 238, 194), Color.Empty };
			highlightPopupMenuItem = new Color[] { Color.FromArgb(255, 238, 194),   Color.FromArgb(255, 238, 194),   Color.FromArgb(255, 238, 194), Color.Empty };
			pressedGradientLight = new Color[] { Color.FromArgb(255, 213, 140), Color.FromArgb(255, 213, 140), Color.FromArgb(255, 213, 140), Color.Empty };
			pressedGradientDark = new Color[] { Color.FromArgb(255, 173, 85), Color.FromArgb(255, 173, 85), Color.FromArgb(255, 173, 85), Color.Empty };
			addRemoveHighlight = new Color[] { Color.FromArgb(254, 128, 62),   Color.FromArgb(254, 128, 62),   Color.FromArgb(254, 128, 62), Color.Empty };
			// In the themed slots this color matches quickCustomizeOpenFloating. In the non-theme
			// slot both arrays also get identical results from the same blend of 86 percent
			// Control and 14 percent Window, computed in reversed order.
			addRemoveOpenHighlight = new Color[] { Color.FromArgb(203, 225, 252), Color.FromArgb(216, 227, 182), Color.FromArgb(214, 211, 231), Color.Empty };
			toolbarUnderline = new Color[] { Color.FromArgb(59, 97, 156),   Color.FromArgb(96, 128, 88),   Color.FromArgb(124, 124, 148), Color.Empty };
			floatingToolbarCaption = new Color[] { Color.FromArgb(42, 102, 201),   Color.FromArgb(116, 134, 94),   Color.FromArgb(122, 121, 153), Color.Empty };
			floatingToolbarCaptionText = new Color[] { Color.FromArgb(255, 255, 255),   Color.FromArgb(255, 255, 255),   Color.FromArgb(255, 255, 255), Color.Empty };
			toolBorder = new Color[] { Color.FromArgb(0, 0, 128),   Color.FromArgb(63, 93, 56),   Color.FromArgb(75, 75, 111), Color.Empty };
			popupMenuBorder = new Color[] { Color.FromArgb(0, 45, 150),   Color.FromArgb(117, 141, 94),   Color.FromArgb(124, 124, 148), Color.Empty };
			grabHandleDarkSquare = new Color[] { Color.FromArgb(39, 65, 118),   Color.FromArgb(81, 94, 51),   Color.FromArgb(84, 84, 117), Color.Empty };
			separatorLight = new Color[] { Color.FromArgb(241, 249, 255),   Color.FromArgb(244, 247, 222),   Color.FromArgb(255, 255, 255), Color.Empty };
			separatorDark = new Color[] { Color.FromArgb(106, 140, 203),   Color.FromArgb(96, 128, 88),   Color.FromArgb(110, 109, 143), Color.Empty };
			toolbarCornerShadowLight = new Color[] { Color.FromArgb(189, 213, 250),   Color.FromArgb(229, 231, 192),   Color.FromArgb(229, 229, 239), Color.Empty };
			toolbarCornerShadowMedium = new Color[] { Color.FromArgb(155, 190, 244),   Color.FromArgb(214, 225, 184),   Color.FromArgb(215, 214, 227), Color.Empty };
			toolbarCornerShadowDark = new Color[] { Color.FromArgb(62, 109, 185),   Color.FromArgb(169, 180, 168),   Color.FromArgb(181, 180, 197), Color.Empty };
			quickCustomizeOpenGradientLight = new Color[] { Color.FromArgb(255, 217, 149), Color.FromArgb(255, 217, 149), Color.FromArgb(255, 217, 149), Color.Empty };
			quickCustomizeOpenGradientDark = new Color[] { Color.FromArgb(254, 149, 82), Color.FromArgb(254, 149, 82), Color.FromArgb(254, 149, 82), Color.Empty };
			quickCustomizeOpenFloating = new Color[] { Color.FromArgb(203, 225, 252), Color.FromArgb(216, 227, 182), Color.FromArgb(214, 211, 231), Color.Empty };
			menuItemCheckmark = new Color[] { Color.FromArgb(255, 192, 111), Color.FromArgb(255, 192, 111), Color.FromArgb(255, 192, 111), Color.Empty };
			menuItemCheckmarkHighlight = new Color[] { Color.FromArgb(254, 128, 62), Color.FromArgb(254, 128, 62), Color.FromArgb(254, 128, 62), Color.Empty };
			tearawayStrip = new Color[] { Color.FromArgb(169, 199, 240), Color.FromArgb(197, 212, 159), Color.FromArgb(192, 192, 211), Color.Empty };
			floatingControlContainerToolbar = new Color[] { Color.FromArgb(196, 219, 249), Color.FromArgb(209, 222, 173), Color.FromArgb(219, 218, 228), Color.Empty };
			// From here on, several arrays store a SystemColors value or a fixed color in the
			// fourth position. For the arrays that RefreshNonThemeColors never writes, that
			// constructor value is what the non-theme getters return.
			outlookNavPaneBorder = new Color[] { Color.FromArgb(0, 45, 150), Color.FromArgb(96, 128, 88), Color.FromArgb(124, 124, 148), SystemColors.ControlDark };
			outlookNavPaneCurrentGroupHeaderGradientLight = new Color[] { Color.FromArgb(89, 135, 214), Color.FromArgb(175, 192, 130), Color.FromArgb(168, 167, 191), SystemColors.ControlDark };
			outlookNavPaneCurrentGroupHeaderGradientDark = new Color[] { Color.FromArgb(7, 59, 150), Color.FromArgb(99, 122, 68), Color.FromArgb(112, 111, 145), SystemColors.ControlDark };
			outlookNavPaneCurrentGroupHeaderForecolor = new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.White };
			outlookNavPaneSelectedGroupHeaderGradientLight = new Color[] { Color.FromArgb(251, 230, 148), Color.FromArgb(251, 230, 148), Color.FromArgb(251, 230, 148), Color.Empty };
			outlookNavPaneSelectedGroupHeaderGradientDark = new Color[] { Color.FromArgb(238, 149, 21), Color.FromArgb(238, 149, 21), Color.FromArgb(238, 149, 21), Color.Empty };
			// The non-theme entry is a named black rather than an RGB literal, but it is equal in
			// channel values to the three themed entries.
			outlookNavPaneSelectedGroupHeaderForecolor = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.Black };			
			outlookNavPaneHotGroupHeaderGradientLight = new Color[] { Color.FromArgb(255, 255, 220), Color.FromArgb(255, 255, 220), Color.FromArgb(255, 255, 220), Color.Empty };
			outlookNavPaneHotGroupHeaderGradientDark = new Color[] { Color.FromArgb(247, 192, 91), Color.FromArgb(247, 192, 91), Color.FromArgb(247, 192, 91), Color.Empty };
			outlookNavPaneHotGroupHeaderForecolor = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.Black };
			outlookNavPanePressedGroupHeaderGradientLight = new Color[] { Color.FromArgb(247, 218, 124), Color.FromArgb(247, 218, 124), Color.FromArgb(247, 218, 124), Color.Empty };
			outlookNavPanePressedGroupHeaderGradientDark = new Color[] { Color.FromArgb(232, 127, 8), Color.FromArgb(232, 127, 8), Color.FromArgb(232, 127, 8), Color.Empty };
			// The non-theme forecolor for a pressed header is the system highlight text color,
			// while the three themed slots use black.
			outlookNavPanePressedGroupHeaderForecolor = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), SystemColors.HighlightText };
			outlookNavPaneGroupHeaderGradientLight = new Color[] { Color.FromArgb(203, 225, 252), Color.FromArgb(234, 240, 207), Color.FromArgb(225, 226, 236), SystemColors.ControlLightLight };
			outlookNavPaneGroupHeaderGradientDark = new Color[] { Color.FromArgb(125, 165, 224), Color.FromArgb(177, 192, 140), Color.FromArgb(149, 147, 177), SystemColors.Control };
			outlookNavPaneGroupHeaderForecolor = new Color[] { Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), Color.FromArgb(0, 0, 0), SystemColors.ControlText };
			outlookNavPaneSplitterGradientLight = new Color[] { Color.FromArgb(89, 135, 214), Color.FromArgb(120, 142, 111), Color.FromArgb(168, 167, 191), SystemColors.Control };
			outlookNavPaneSplitterGradientDark = new Color[] { Color.FromArgb(14, 66, 156), Color.FromArgb(73, 91, 67), Color.FromArgb(119, 118, 151), SystemColors.ControlDark };			
			// This and the next three arrays hold the same color in all four slots, so their
			// getters return one value whatever the theme index.
			outlookNavPaneSplitterDarkSquare = new Color[] { Color.FromArgb(40, 50, 71), Color.FromArgb(40, 50, 71), Color.FromArgb(40, 50, 71), Color.FromArgb(40, 50, 71) };
			outlookNavPaneSplitterLightSquare = new Color[] { Color.FromArgb(249, 249, 251), Color.FromArgb(249, 249, 251), Color.FromArgb(249, 249, 251), Color.FromArgb(249, 249, 251) };
			outlookNavPaneSplitterMiddleSquare = new Color[] { Color.FromArgb(97, 116, 152), Color.FromArgb(97, 116, 152), Color.FromArgb(97, 116, 152), Color.FromArgb(97, 116, 152) };
			outlookNavPaneItemAreaBackcolor = new Color[] { Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255) };
			outlookNavPaneSelectedOverflowButtonGradientLight = new Color[] { Color.FromArgb(251, 230, 148), Color.FromArgb(251, 230, 148), Color.FromArgb(251, 230, 148), Color.Empty };
			outlookNavPaneSelectedOverflowButtonGradientDark = new Color[] { Color.FromArgb(238, 149, 21), Color.FromArgb(238, 149, 21), Color.FromArgb(238, 149, 21), Color.Empty };
			outlookNavPaneHotOverflowButtonGradientLight = new Color[] { Color.FromArgb(255, 255, 220), Color.FromArgb(255, 255, 220), Color.FromArgb(255, 255, 220), Color.Empty };
			outlookNavPaneHotOverflowButtonGradientDark = new Color[] { Color.FromArgb(247, 192, 91), Color.FromArgb(247, 192, 91), Color.FromArgb(247, 192, 91), Color.Empty };
			outlookNavPanePressedOverflowButtonGradientLight = new Color[] { Color.FromArgb(247, 218, 124), Color.FromArgb(247, 218, 124), Color.FromArgb(247, 218, 124), Color.Empty };
			outlookNavPanePressedOverflowButtonGradientDark = new Color[] { Color.FromArgb(232, 127, 8), Color.FromArgb(232, 127, 8), Color.FromArgb(232, 127, 8), Color.Empty };
			// Transparent in every slot, so the overflow button background is not painted with a
			// solid color under any style.
			outlookNavPaneOverflowButtonBackcolor = new Color[] { Color.Transparent, Color.Transparent, Color.Transparent, Color.Transparent };
			outlookNavPaneLabelItemGradientLight = new Color[] { Color.FromArgb(196, 218, 250), Color.FromArgb(242, 241, 228), Color.FromArgb(243, 243, 247), Color.Empty };
			// The non-theme dark end stays SystemColors.Control, while the light end is replaced
			// on refresh by the non-theme toolbar light color.
			outlookNavPaneLabelItemGradientDark = new Color[] { Color.FromArgb(160, 191, 245), Color.FromArgb(218, 218, 170), Color.FromArgb(216, 216, 230), SystemColors.Control };
			// The three themed slots share one blue. The non-theme slot uses pure blue (0, 0, 255)
			// and is never recomputed.
			outlookNavPaneItemWithNoImageForeColor = new Color[] { Color.FromArgb(0, 61, 178), Color.FromArgb(0, 61, 178), Color.FromArgb(0, 61, 178), Color.FromArgb(0, 0, 255) };

			// The assert grants the UI permission needed when subscribing to system events, under
			// callers that may lack it. Any exception from the assert or the subscription is
			// discarded, so type initialization still succeeds. In that case the non-theme slots
			// are built once on first use and not rebuilt after later color changes.
			try
			{
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
				permission.Assert();
				InitUserPreferenceChanged();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Private constructor so this class can only be created internally.
		/// </summary>
		private Office2003Colors()
		{
		}


        /// <summary>
        /// Registers a static handler, so the event source keeps no instance of this class alive.
        /// It is called once, from the static constructor, so the handler is attached at most once.
        /// </summary>
        private static void InitUserPreferenceChanged()
        {
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler(OnUserPreferenceChanged);
        }

        /// <summary>
        /// Only marks the non-theme colors as stale instead of recomputing them here. The actual
        /// rebuild happens later, on the next getter call that finds the application unthemed.
        /// </summary>
        private static void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            // Other preference categories, such as desktop or window settings, leave the cached
            // non-theme colors unchanged.
            if (e.Category == UserPreferenceCategory.Color)
            {
                isNonThemeRefreshNeeded = true;
            }
        }

		/// <summary>
		/// Rebuilds the fourth entry of most arrays from the system colors current at the time of
		/// the call. Its only caller is CurrentThemeIndex, on its unthemed path. Themed slots are
		/// never touched, so switching between themed and unthemed modes needs no further work.
		/// </summary>
		private static void RefreshNonThemeColors()
		{
			// Repeated reads in unthemed mode cost only this flag test once the slots have been
			// filled.
			if (!isNonThemeRefreshNeeded)
				return;

			// The flag is cleared before the assignments rather than after. A color change event
			// raised while this method is running sets it true again, so the next unthemed read
			// refreshes once more instead of keeping colors from the old settings.
			isNonThemeRefreshNeeded = false;

			// BySystemColors
			//
			toolbarGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .8m, SystemColors.Control, .2m);                       // 244, 247, 222
			// Most two-color blends here use weights that sum to 1. For example, Window at 16
			// percent and Control at 84 percent keeps each channel between the two inputs.
			toolbarGradientDark[NO_THEME] = CombineRgbColors(SystemColors.Window, .16m, SystemColors.Control, .84m);                    // 183, 198, 145
			mainMenuBarGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .8m, SystemColors.Control, .2m);                 // 242, 240, 227
			// The system color itself is stored here, not a blended RGB copy, so this slot holds a
			// SystemColors value rather than a fixed color.
			mainMenuBarGradientDark[NO_THEME] = SystemColors.Control;                                                                    // 217, 217, 167
			dockAreaGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .8m, SystemColors.Control, .2m);                     // 242, 240, 227
			dockAreaGradientDark[NO_THEME] = SystemColors.Control;                                                                       // 217, 217, 167
			// Blends toward ControlDark instead of Control, giving a darker quick-customize button
			// that ends at plain ControlDark on the next line.
			quickCustomizeGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .27m, SystemColors.ControlDark, .73m);         // 176, 194, 140
			quickCustomizeGradientDark[NO_THEME] = SystemColors.ControlDark;                                                             // 96, 119, 107
			popupMenuToolOpenGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .855m, SystemColors.Control, .145m);         // 236, 240, 213
			popupMenuToolOpenGradientDark[NO_THEME] = CombineRgbColors(SystemColors.Window, .58m, SystemColors.Control, .42m);            // 194, 206, 159
			menuIconAreaExpandedGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .4m, SystemColors.Control, .6m);          // 230, 230, 209
			menuIconAreaExpandedGradientDark[NO_THEME] = CombineRgbColors(SystemColors.Window, .09m, SystemColors.Control, .91m);         // 164, 180, 120
			menuIconAreaGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .855m, SystemColors.Control, .145m);              // 255, 255, 237
			menuIconAreaGradientDark[NO_THEME] = CombineRgbColors(SystemColors.Window, .075m, SystemColors.Control, .925m);               // 184, 199, 146
			menuExpandButtonGradientLight[NO_THEME] = CombineRgbColors(SystemColors.Window, .86m, SystemColors.Control, .14m);            // 233, 237, 209
			menuExpandButtonGradientDark[NO_THEME] = CombineRgbColors(SystemColors.Window, .525m, SystemColors.Control, .475m);           // 184, 198, 147
			// The color order is reversed, but the weights mirror the popup menu tool light blend
			// (85.5 percent Window, 14.5 percent Control). Because addition does not depend on
			// order, both slots get the same result.
			menuDroppedBackColor[NO_THEME] = CombineRgbColors(SystemColors.Control, .145m, SystemColors.Window, .855m);                   // 244, 244, 238

			// In non-theme mode the light and dark ends of each highlight pair are given the same
			// color, so a gradient drawn between them shows a single color.
			highlightPressedGradientLight[NO_THEME] = XPItemColor.HighlightMouseDown;									                   // 255, 211, 142
			highlightPressedGradientDark[NO_THEME] = XPItemColor.HighlightMouseDown;                                                       // 254, 145, 78
			highlightMouseDownGradientLight[NO_THEME] = XPItemColor.HighlightMouseDown;					                                // 255, 211, 142
			highlightMouseDownGradientDark[NO_THEME] = XPItemColor.HighlightMouseDown;						                            // 254, 145, 78
			highlightNotPressedGradientLight[NO_THEME] = XPItemColor.HighlightMouseOver;		                                            // 255, 244, 204
			highlightNotPressedGradientDark[NO_THEME] = XPItemColor.HighlightMouseOver;		                                            // 255, 208, 145
			// The blend is computed once and stored in both ends of the quick-customize highlight.
			// For example, a white Window and a Highlight of (49, 106, 197) give red 255 × .7 + 49
			// × .3 = 193.2, stored as 193.
			Color color = CombineRgbColors(SystemColors.Window, .7m, SystemColors.Highlight, .3m);				                        // 255, 248, 211
			highlightQuickCustomizeGradientLight[NO_THEME] = color;
			highlightQuickCustomizeGradientDark[NO_THEME] = color;
			highlightQuickCustomizeFloating[NO_THEME] = XPItemColor.HighlightMouseOver;                                                    // 255, 238, 194
			highlightPopupMenuItem[NO_THEME] = XPItemColor.HighlightMouseOver;                                                             // 255, 238, 194
			pressedGradientLight[NO_THEME] = XPItemColor.HighlightStateToolPressed;						                                // 255, 213, 140
			pressedGradientDark[NO_THEME] = XPItemColor.HighlightStateToolPressed;						                                    // 255, 173, 85
			// In non-theme mode the add/remove highlight uses the same mouse-over color as popup
			// menu items, not a separate value.
			addRemoveHighlight[NO_THEME] = XPItemColor.HighlightMouseOver;					                                                // 254, 128, 62
			addRemoveOpenHighlight[NO_THEME] = CombineRgbColors(SystemColors.Control, .86m, SystemColors.Window, .14m);                    // 227, 227, 225

			// The same blend is also used for separatorDark below. For example, a ControlDark of
			// (172, 168, 153) with a white Window gives red 172 × .7 + 255 × .3 = 196.9, truncated
			// to 196.
			toolbarUnderline[NO_THEME] = CombineRgbColors(SystemColors.ControlDark, .7m, SystemColors.Window, .3m);
			floatingToolbarCaption[NO_THEME] = SystemColors.ControlDark;
			floatingToolbarCaptionText[NO_THEME] = SystemColors.ControlLightLight;
            // The non-theme tool border comes from XPItemColor rather than from a SystemColors
            // blend.
            toolBorder[NO_THEME] = XPItemColor.HighlightBorder;	                                                                        // Color.FromArgb(0, 0, 128) see above
			popupMenuBorder[NO_THEME] = CombineRgbColors(SystemColors.ControlDark, .8m, SystemColors.ControlText, .2m);
			grabHandleDarkSquare[NO_THEME] = CombineRgbColors(SystemColors.ControlDark, .75m, SystemColors.Window, .25m);
			// A fixed white rather than a system color, so this separator does not change with the
			// user's color scheme.
			separatorLight[NO_THEME] = Color.White;
			separatorDark[NO_THEME] = CombineRgbColors(SystemColors.ControlDark, .7m, SystemColors.Window, .3m);
			toolbarCornerShadowLight[NO_THEME] = CombineRgbColors(SystemColors.Control, .6m, SystemColors.Window, .4m);
			// Uses the three-color overload. The weights .1, .4 and .5 sum to 1, so each channel
			// remains a weighted average of Control, Window and ControlDark.
			toolbarCornerShadowMedium[NO_THEME] = CombineRgbColors(SystemColors.Control, .1m, SystemColors.Window, .4m, SystemColors.ControlDark, .5m);
			toolbarCornerShadowDark[NO_THEME] = CombineRgbColors(SystemColors.Control, .1m, SystemColors.Window, .55m, SystemColors.ControlDark, .35m);

			// The weights .42, .48 and .1 sum to 1. A tenth of Highlight tints the open
			// quick-customize background toward the selection color, and both gradient ends share
			// this single value.
			Color backgroundFrontColor = CombineRgbColors(SystemColors.Control, .42m, SystemColors.Window, .48m, SystemColors.Highlight, .1m);         // 246, 247, 227
			quickCustomizeOpenGradientLight[NO_THEME] = backgroundFrontColor;
			quickCustomizeOpenGradientDark[NO_THEME] = backgroundFrontColor;
			// Same Control/Window mix as tearawayStrip, so both slots get identical colors.
			quickCustomizeOpenFloating[NO_THEME] = CombineRgbColors(SystemColors.Control, .84m, SystemColors.Window, .16m);					// 233, 237, 210
			menuItemCheckmark[NO_THEME] = XPItemColor.HighlightStateToolPressed;
			menuItemCheckmarkHighlight[NO_THEME] = XPItemColor.HighlightMouseOver;
			tearawayStrip[NO_THEME] = CombineRgbColors(SystemColors.Control, .84m, SystemColors.Window, .16m);								// 233, 237, 210
			floatingControlContainerToolbar[NO_THEME] = CombineRgbColors(SystemColors.Control, .86m, SystemColors.Window, .14m);              // 227, 227, 224
			// In non-theme mode the Outlook navigation pane states reuse the XPItemColor states:
			// selected uses tool-pressed, hot uses mouse-over and pressed uses mouse-down, with
			// both gradient ends equal.
			outlookNavPaneSelectedGroupHeaderGradientLight[NO_THEME] = XPItemColor.HighlightStateToolPressed;                                                                                   // 238, 149, 21
			outlookNavPaneSelectedGroupHeaderGradientDark[NO_THEME] = XPItemColor.HighlightStateToolPressed;
			outlookNavPaneHotGroupHeaderGradientLight[NO_THEME] = XPItemColor.HighlightMouseOver;
			outlookNavPaneHotGroupHeaderGradientDark[NO_THEME] = XPItemColor.HighlightMouseOver;
			outlookNavPanePressedGroupHeaderGradientLight[NO_THEME] = XPItemColor.HighlightMouseDown;
			outlookNavPanePressedGroupHeaderGradientDark[NO_THEME] = XPItemColor.HighlightMouseDown;
			outlookNavPanePressedOverflowButtonGradientLight[NO_THEME] = XPItemColor.HighlightMouseDown;
			outlookNavPanePressedOverflowButtonGradientDark[NO_THEME] = XPItemColor.HighlightMouseDown;
			outlookNavPaneHotOverflowButtonGradientLight[NO_THEME] = XPItemColor.HighlightMouseOver;
			outlookNavPaneHotOverflowButtonGradientDark[NO_THEME] = XPItemColor.HighlightMouseOver;
			outlookNavPaneSelectedOverflowButtonGradientLight[NO_THEME] = XPItemColor.HighlightStateToolPressed;                                                                                // 238, 149, 21
			outlookNavPaneSelectedOverflowButtonGradientDark[NO_THEME] = XPItemColor.HighlightStateToolPressed;
			// This copies the value just computed for the toolbar light end earlier in this
			// method. It must stay after that assignment, otherwise it would copy the value from
			// the previous refresh or the constructor's Color.Empty.
			outlookNavPaneLabelItemGradientLight[NO_THEME] = toolbarGradientLight[NO_THEME];
		}

		/// <summary>
		/// Delegates to the three-color overload with a weight of 0 for the third color. That term
		/// then adds nothing to any channel, whatever color is passed.
		/// </summary>
		private static Color CombineRgbColors(Color color1, decimal percent1, Color color2, decimal percent2)
		{
			return CombineRgbColors(color1, percent1, color2, percent2, Color.Empty, 0);
		}

		/// <summary>
		/// Each channel is the weighted sum of the inputs' channels. Each weight is first limited
		/// to the range 0 to 1, but the weights are not normalized against each other. Decimal
		/// arithmetic keeps weights such as .855 exact, and the cast to int truncates toward zero.
		/// For example, Window (255, 255, 255) at .8 and Control (236, 233, 216) at .2 give red 204
		/// + 47.2 = 251.2, stored as 251.
		/// </summary>
		private static Color CombineRgbColors(Color color1, decimal percent1, Color color2, decimal percent2, Color color3, decimal percent3)
		{
			// A weight such as 1.5 is cut to 1 and -0.2 to 0. Each weight is clamped on its own,
			// so two weights of 1 remain possible.
			if (percent1 < 0)
				percent1 = 0;
			else if (percent1 > 1)
				percent1 = 1;

			if (percent2 < 0)
				percent2 = 0;
			else if (percent2 > 1)
				percent2 = 1;

			if (percent3 < 0)
				percent3 = 0;
			else if (percent3 > 1)
				percent3 = 1;


				// NOTE: DON'T MODIFY THIS CODE BECAUSE THE PERCENTAGES ARE BASED ON ACTUAL OFFICIAL
				// OFFICE 2003 COLOR USAGE, AS DETERMINED BY MICROSOFT ITSELF.
				//
			int r = (int)(color1.R * percent1 + color2.R * percent2 + color3.R * percent3);
			int g = (int)(color1.G * percent1 + color2.G * percent2 + color3.G * percent3);
			int b = (int)(color1.B * percent1 + color2.B * percent2 + color3.B * percent3);

			// A channel can exceed 255 when the weights sum above 1. For example, white at weight
			// 1 plus white at weight 1 gives 510, clamped here to 255, so Color.FromArgb does not
			// receive an out-of-range value.
			if (r < 0)
				r = 0;
			else if (r > 255)
				r = 255;
			if (g < 0)
				g = 0;
			else if (g > 255)
				g = 255;
			if (b < 0)
				b = 0;
			else if (b > 255)
				b = 255;

			// The three-argument FromArgb sets alpha to 255 and stores fixed channel values. The
			// result does not track later system color changes, which is why the non-theme slots
			// are recomputed on refresh.
			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Evaluated on every public getter call, so the theme state is re-read each time and a
		/// theme switch takes effect on the next read. Themed use is allowed only when all four
		/// XPThemes conditions hold; otherwise the non-theme slot is used.
		/// </summary>
		private static int CurrentThemeIndex
		{
			get
			{
				// Only if the current user preferences is to use visual styles can we use them.
				//
				if (XPThemes.IsAppThemed &&
					XPThemes.AppControlsThemeThemed && 
					XPThemes.CurrentThemeName != null &&
					XPThemes.CurrentThemeName.Length > 0)
				{
					// The match on the theme name is exact and case-sensitive. "HomeStead" selects
					// green, "Metallic" selects silver, and any other non-empty name, including
					// unknown ones, falls back to blue.
					switch (XPThemes.CurrentThemeName)
					{
						case "HomeStead":
							return GREEN_THEME;
						case "Metallic":
							return SILVER_THEME;
						default:
							return BLUE_THEME;
					}
				}
				else
				{
					// If this is the first call, or a change in user preferences, 
					// refresh all of the colors.
					RefreshNonThemeColors();
					// The refresh runs only on this path, so an application that stays themed
					// never computes the non-theme colors, and the slot is filled before any
					// getter reads it.
					return NO_THEME;
				}
			}
		}

		/// <summary>
		/// Every public color follows this pattern: it reads the theme index and returns that entry
		/// of its array. Two reads of different colors may therefore come from different palettes
		/// if the theme changes between them.
		/// </summary>
		public static Color AddRemoveHighlight								        { get { return addRemoveHighlight[CurrentThemeIndex];								} }
		public static Color AddRemoveOpenHighlight							        { get { return addRemoveOpenHighlight[CurrentThemeIndex];							} }
		public static Color DockAreaGradientLight							        { get { return dockAreaGradientLight[CurrentThemeIndex];							} }
		public static Color DockAreaGradientDark							        { get { return dockAreaGradientDark[CurrentThemeIndex];								} }
		public static Color FloatingControlContainerToolbar					        { get { return floatingControlContainerToolbar[CurrentThemeIndex];					} }
		public static Color FloatingToolbarCaption							        { get { return floatingToolbarCaption[CurrentThemeIndex];							} }
		public static Color FloatingToolbarCaptionText						        { get { return floatingToolbarCaptionText[CurrentThemeIndex];						} }
		public static Color GrabHandleDarkSquare							        { get { return grabHandleDarkSquare[CurrentThemeIndex];								} }
		public static Color HighlightMouseDownGradientLight					        { get { return highlightMouseDownGradientLight[CurrentThemeIndex];					} }
		public static Color HighlightMouseDownGradientDark					        { get { return highlightMouseDownGradientDark[CurrentThemeIndex];					} }
		public static Color HighlightNotPressedGradientLight				        { get { return highlightNotPressedGradientLight[CurrentThemeIndex];					} }
		public static Color HighlightNotPressedGradientDark					        { get { return highlightNotPressedGradientDark[CurrentThemeIndex];					} }
		public static Color HighlightPopupMenuItem							        { get { return highlightPopupMenuItem[CurrentThemeIndex];							} }
		public static Color HighlightPressedGradientLight					        { get { return highlightPressedGradientLight[CurrentThemeIndex];					} }
		public static Color HighlightPressedGradientDark					        { get { return highlightPressedGradientDark[CurrentThemeIndex];						} }
		public static Color HighlightQuickCustomizeFloating					        { get { return highlightQuickCustomizeFloating[CurrentThemeIndex];					} }
		public static Color HighlightQuickCustomizeGradientLight			        { get { return highlightQuickCustomizeGradientLight[CurrentThemeIndex];				} }
		public static Color HighlightQuickCustomizeGradientDark				        { get { return highlightQuickCustomizeGradientDark[CurrentThemeIndex];				} }
		public static Color MainMenuBarGradientLight						        { get { return mainMenuBarGradientLight[CurrentThemeIndex];							} }
		public static Color MainMenuBarGradientDark							        { get { return mainMenuBarGradientDark[CurrentThemeIndex];							} }
		public static Color MenuExpandButtonGradientLight					        { get { return menuExpandButtonGradientLight[CurrentThemeIndex];					} }
		public static Color MenuExpandButtonGradientDark					        { get { return menuExpandButtonGradientDark[CurrentThemeIndex];						} }
		public static Color MenuIconAreaGradientLight						        { get { return menuIconAreaGradientLight[CurrentThemeIndex];						} }
		public static Color MenuIconAreaGradientDark						        { get { return menuIconAreaGradientDark[CurrentThemeIndex];							} }
		public static Color MenuIconAreaExpandedGradientLight				        { get { return menuIconAreaExpandedGradientLight[CurrentThemeIndex];				} }
		public static Color MenuIconAreaExpandedGradientDark				        { get { return menuIconAreaExpandedGradientDark[CurrentThemeIndex];					} }
		public static Color MenuItemCheckmark								        { get { return menuItemCheckmark[CurrentThemeIndex];								} }
		public static Color MenuItemCheckmarkHighlight						        { get { return menuItemCheckmarkHighlight[CurrentThemeIndex];						} }
		public static Color MenuDroppedBackColor							        { get { return menuDroppedBackColor[CurrentThemeIndex];								} }
		/// <summary>
		/// For Outlook navigation pane colors not rebuilt on refresh, the non-theme result is the
		/// constructor's fourth entry. This is either a SystemColors value, a named color or a
		/// fixed RGB value.
		/// </summary>
		public static Color OutlookNavPaneBorder							        { get { return outlookNavPaneBorder[CurrentThemeIndex];								} }
		public static Color OutlookNavPaneCurrentGroupHeaderForecolor		        { get { return outlookNavPaneCurrentGroupHeaderForecolor[CurrentThemeIndex];		} }
		public static Color OutlookNavPaneCurrentGroupHeaderGradientLight	        { get { return outlookNavPaneCurrentGroupHeaderGradientLight[CurrentThemeIndex];    } }
		public static Color OutlookNavPaneCurrentGroupHeaderGradientDark	        { get { return outlookNavPaneCurrentGroupHeaderGradientDark[CurrentThemeIndex];     } }
		public static Color OutlookNavPaneGroupHeaderGradientLight
																				    { get { return outlookNavPaneGroupHeaderGradientLight[CurrentThemeIndex];			} }
		public static Color OutlookNavPaneGroupHeaderGradientDark				    { get { return outlookNavPaneGroupHeaderGradientDark[CurrentThemeIndex];		    } }
		public static Color OutlookNavPaneGroupHeaderForecolor
																				    { get { return outlookNavPaneGroupHeaderForecolor[CurrentThemeIndex];				} }
		public static Color OutlookNavPaneHotGroupHeaderGradientLight
																				    { get { return outlookNavPaneHotGroupHeaderGradientLight[CurrentThemeIndex];		} }
		public static Color OutlookNavPaneHotGroupHeaderGradientDark
																				    { get { return outlookNavPaneHotGroupHeaderGradientDark[CurrentThemeIndex];			} }
		public static Color OutlookNavPaneHotGroupHeaderForecolor				    { get { return outlookNavPaneHotGroupHeaderForecolor[CurrentThemeIndex];			} }
		public static Color OutlookNavPaneHotOverflowButtonGradientLight	        { get { return outlookNavPaneHotOverflowButtonGradientLight[CurrentThemeIndex];    } }
		public static Color OutlookNavPaneHotOverflowButtonGradientDark		        { get { return outlookNavPaneHotOverflowButtonGradientDark[CurrentThemeIndex];		} }
		public static Color OutlookNavPaneItemAreaBackcolor					        { get { return outlookNavPaneItemAreaBackcolor[CurrentThemeIndex];					} }
		/// <summary>
		/// Transparent for every theme index, because its array holds Color.Transparent in all four
		/// slots.
		/// </summary>
		public static Color OutlookNavPaneOverflowButtonBackcolor			        { get { return outlookNavPaneOverflowButtonBackcolor[CurrentThemeIndex];			} }
		public static Color OutlookNavPanePressedGroupHeaderGradientLight	        { get { return outlookNavPanePressedGroupHeaderGradientLight[CurrentThemeIndex];	} }
		public static Color OutlookNavPanePressedGroupHeaderGradientDark	        { get { return outlookNavPanePressedGroupHeaderGradientDark[CurrentThemeIndex];	    } }
		public static Color OutlookNavPanePressedGroupHeaderForecolor		        { get { return outlookNavPanePressedGroupHeaderForecolor[CurrentThemeIndex];		} }
		public static Color OutlookNavPanePressedOverflowButtonGradientLight
																				    { get { return outlookNavPanePressedOverflowButtonGradientLight[CurrentThemeIndex]; } }
		public static Color OutlookNavPanePressedOverflowButtonGradientDark		    { get { return outlookNavPanePressedOverflowButtonGradientDark[CurrentThemeIndex]; } }
		public static Color OutlookNavPaneSelectedGroupHeaderGradientLight	        { get { return outlookNavPaneSelectedGroupHeaderGradientLight[CurrentThemeIndex];  } }
		public static Color OutlookNavPaneSelectedGroupHeaderGradientDark	        { get { return outlookNavPaneSelectedGroupHeaderGradientDark[CurrentThemeIndex];   } }
		public static Color OutlookNavPaneSelectedGroupHeaderForecolor		        { get { return outlookNavPaneSelectedGroupHeaderForecolor[CurrentThemeIndex];		} }
		public static Color OutlookNavPaneSelectedOverflowButtonGradientLight	    { get { return outlookNavPaneSelectedOverflowButtonGradientLight[CurrentThemeIndex]; } }
		public static Color OutlookNavPaneSelectedOverflowButtonGradientDark	    { get { return outlookNavPaneSelectedOverflowButtonGradientDark[CurrentThemeIndex]; } }
		public static Color OutlookNavPaneSplitterGradientLight				        { get { return outlookNavPaneSplitterGradientLight[CurrentThemeIndex];			    } }
		public static Color OutlookNavPaneSplitterGradientDark				        { get { return outlookNavPaneSplitterGradientDark[CurrentThemeIndex];				} }
		/// <summary>
		/// This and the next two splitter squares return the same color for every theme, because
		/// each slot of their arrays is identical.
		/// </summary>
		public static Color OutlookNavPaneSplitterDarkSquare				        { get { return outlookNavPaneSplitterDarkSquare[CurrentThemeIndex];				} }
		public static Color OutlookNavPaneSplitterLightSquare				        { get { return outlookNavPaneSplitterLightSquare[CurrentThemeIndex];				} }
		public static Color OutlookNavPaneSplitterMiddleSquare				        { get { return outlookNavPaneSplitterMiddleSquare[CurrentThemeIndex];				} }
		/// <summary>
		/// Under the non-theme index this returns the toolbar light color copied at the end of the
		/// last refresh, not a value of its own.
		/// </summary>
		public static Color OutlookNavPaneLabelItemGradientLight			        { get { return outlookNavPaneLabelItemGradientLight[CurrentThemeIndex];			} }
		public static Color OutlookNavPaneLabelItemGradientDark				        { get { return outlookNavPaneLabelItemGradientDark[CurrentThemeIndex];				} }
		public static Color OutlookNavPaneItemWithNoImageForeColor			        { get { return outlookNavPaneItemWithNoImageForeColor[CurrentThemeIndex];			} }
		public static Color PopupMenuBorder									        { get { return popupMenuBorder[CurrentThemeIndex];									} }
		public static Color PopupMenuToolOpenGradientLight					        { get { return popupMenuToolOpenGradientLight[CurrentThemeIndex];					} }
		public static Color PopupMenuToolOpenGradientDark					        { get { return popupMenuToolOpenGradientDark[CurrentThemeIndex];					} }
		public static Color PressedGradientLight							        { get { return pressedGradientLight[CurrentThemeIndex];								} }
		public static Color PressedGradientDark								        { get { return pressedGradientDark[CurrentThemeIndex];								} }
		public static Color QuickCustomizeGradientLight						        { get { return quickCustomizeGradientLight[CurrentThemeIndex];						} }
		public static Color QuickCustomizeGradientDark						        { get { return quickCustomizeGradientDark[CurrentThemeIndex];						} }
		public static Color QuickCustomizeOpenGradientLight					        { get { return quickCustomizeOpenGradientLight[CurrentThemeIndex];					} }
		public static Color QuickCustomizeOpenGradientDark					        { get { return quickCustomizeOpenGradientDark[CurrentThemeIndex];					} }
		public static Color QuickCustomizeOpenFloating						        { get { return quickCustomizeOpenFloating[CurrentThemeIndex];						} }
		public static Color SeparatorLight									        { get { return separatorLight[CurrentThemeIndex];									} }
		public static Color SeparatorDark									        { get { return separatorDark[CurrentThemeIndex];									} }
		public static Color TearawayStrip									        { get { return tearawayStrip[CurrentThemeIndex];									} }
		public static Color ToolbarCornerShadowDark							        { get { return toolbarCornerShadowDark[CurrentThemeIndex];							} }
		public static Color ToolbarCornerShadowLight						        { get { return toolbarCornerShadowLight[CurrentThemeIndex];							} }
		public static Color ToolbarCornerShadowMedium						        { get { return toolbarCornerShadowMedium[CurrentThemeIndex];						} }
		public static Color ToolbarGradientLight							        { get { return toolbarGradientLight[CurrentThemeIndex];								} }
		public static Color ToolbarGradientDark								        { get { return toolbarGradientDark[CurrentThemeIndex];								} }
		public static Color ToolbarUnderline								        { get { return toolbarUnderline[CurrentThemeIndex];									} }
		/// <summary>
		/// Under the non-theme index this returns the border color taken from XPItemColor during
		/// the last refresh.
		/// </summary>
		public static Color ToolBorder										        { get { return toolBorder[CurrentThemeIndex];										} }
	}
}
