using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Interface implemented by the host of a <see cref="TabManager"/>: it provides the tabs
	/// and the settings that determine how they are arranged and drawn.
	/// </summary>
	public interface ITabProvider
	{
		#region Properties

		/// <summary>
		/// Returns whether the tabs may be moved by dragging them.
		/// </summary>
		bool AllowTabMoving { get; }

		/// <summary>
		/// Returns whether a tab is selected when the mouse rests over it.
		/// </summary>
		bool AutoSelect { get; }

		/// <summary>
		/// Returns the number of milliseconds the mouse must rest over a tab before it is selected when <see cref="AutoSelect"/> is true.
		/// </summary>
		int AutoSelectDelay { get; }

		/// <summary>
		/// Returns how the hotkey prefix (&amp;) in the text of the tabs is shown.
		/// </summary>
		HotkeyPrefix HotkeyPrefix { get; }

		/// <summary>
		/// Returns whether the tabs are hot tracked.
		/// </summary>
		bool HotTrack { get; }

		/// <summary>
		/// Returns the image list from which the images of the tabs are taken.
		/// </summary>
		ImageList ImageList { get; }

		/// <summary>
		/// Returns the size of the images of the tabs.
		/// </summary>
		Size ImageSize { get; }

		/// <summary>
		/// Returns the color that is drawn transparent in the images of the tabs.
		/// </summary>
		Color ImageTransparentColor { get; }

		/// <summary>
		/// Returns the spacing between rows of tabs.
		/// </summary>
		DefaultableInteger InterRowSpacing { get; }

		/// <summary>
		/// Returns the spacing between adjacent tabs.
		/// </summary>
		DefaultableInteger InterTabSpacing { get; }

		/// <summary>
		/// Returns the largest size the tab area may take.
		/// </summary>
		Size MaxAvailableTabAreaSize { get; }

		/// <summary>
		/// Returns the largest width of a tab, or 0 for no limit.
		/// </summary>
		int MaxTabWidth { get; }

		/// <summary>
		/// Returns the largest number of tab rows shown at once.
		/// </summary>
		int MaxVisibleTabRows { get; }

		/// <summary>
		/// Returns the smallest width of a tab, or 0 for no limit.
		/// </summary>
		int MinTabWidth { get; }

		/// <summary>
		/// Returns what happens when a tab on a row other than the row next to the client area is selected.
		/// </summary>
		MultiRowSelectionStyle MultiRowSelectionStyle { get; }

		/// <summary>
		/// Returns how the images of the tabs are scaled.
		/// </summary>
		ScaleImage ScaleImages { get; }

		/// <summary>
		/// Returns the style of the scroll arrows.
		/// </summary>
		ScrollArrowStyle ScrollArrowStyle { get; }

		/// <summary>
		/// Returns when the scroll buttons are shown.
		/// </summary>
		TabScrollButtons ScrollButtons { get; }

		/// <summary>
		/// Returns the button style of the scroll buttons.
		/// </summary>
		UIElementButtonStyle ScrollButtonStyle { get; }

		/// <summary>
		/// Returns which scroll buttons are shown.
		/// </summary>
		ScrollButtonTypes ScrollButtonTypes { get; }

		/// <summary>
		/// Returns the extent of the scroll track, or 0 to calculate it.
		/// </summary>
		int ScrollTrackExtent { get; }

		/// <summary>
		/// Returns whether separators are drawn between tabs drawn as buttons.
		/// </summary>
		bool ShowButtonSeparators { get; }

		/// <summary>
		/// Returns whether a close button is shown in the tab area.
		/// </summary>
		bool ShowCloseButton { get; }

		/// <summary>
		/// Returns whether a focus rectangle is drawn on the active tab.
		/// </summary>
		bool ShowFocus { get; }

		/// <summary>
		/// Returns whether tool tips are shown for the tabs.
		/// </summary>
		bool ShowToolTips { get; }

		/// <summary>
		/// Returns the style in which the tabs are drawn.
		/// </summary>
		TabStyle Style { get; }

		/// <summary>
		/// Returns the button style of tabs drawn as buttons.
		/// </summary>
		UIElementButtonStyle TabButtonStyle { get; }

		/// <summary>
		/// Returns how the tabs are sized and arranged in rows.
		/// </summary>
		TabLayoutStyle TabLayoutStyle { get; }

		/// <summary>
		/// Returns the side on which the tabs are shown and the end at which the first tab is placed.
		/// </summary>
		TabOrientation TabOrientation { get; }

		/// <summary>
		/// Returns the padding around the contents of a tab.
		/// </summary>
		Size TabPadding { get; }

		/// <summary>
		/// Returns the list of the tabs; each item is an <see cref="ITabItem"/>.
		/// </summary>
		IList Tabs { get; }

		/// <summary>
		/// Returns the fixed size of a tab, used by the fixed layout styles.
		/// </summary>
		Size TabSize { get; }

		/// <summary>
		/// Returns the number of tabs in a row, used by the tabs-per-row layout styles.
		/// </summary>
		int TabsPerRow { get; }

		/// <summary>
		/// Returns the orientation of the text of the tabs.
		/// </summary>
		TextOrientation TextOrientation { get; }

		/// <summary>
		/// Returns the number of visible tabs.
		/// </summary>
		int VisibleTabsCount { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Creates the font used to measure the tabs. The caller disposes it.
		/// </summary>
		/// <returns>A new font.</returns>
		Font CreateMetricsFont();

		/// <summary>
		/// Returns the state of a tab.
		/// </summary>
		/// <param name="tab">The tab.</param>
		/// <returns>The state of the tab.</returns>
		TabState GetTabItemState(ITabItem tab);

		/// <summary>
		/// Resolves the appearance of the client area.
		/// </summary>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		void ResolveClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		/// <summary>
		/// Resolves the default appearance of the tab area.
		/// </summary>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		/// <summary>
		/// Resolves the appearance of the scroll buttons.
		/// </summary>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		void ResolveScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		/// <summary>
		/// Resolves the appearance of the scroll track.
		/// </summary>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		#endregion // Methods
	}
}
