using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Interface implemented by an item shown as a tab by a <see cref="TabManager"/>.
	/// </summary>
	public interface ITabItem
	{
		#region Properties

		/// <summary>
		/// Returns whether the user may move the tab by dragging it.
		/// </summary>
		bool AllowMoving { get; }

		/// <summary>
		/// Returns whether the tab is enabled.
		/// </summary>
		bool Enabled { get; }

		/// <summary>
		/// Returns whether the tab is hot tracked when the mouse is over it.
		/// </summary>
		bool HotTrack { get; }

		/// <summary>
		/// Returns the position of the tab in the list of tabs of its provider.
		/// </summary>
		int Index { get; }

		/// <summary>
		/// Gets or sets an object that the <see cref="TabManager"/> uses to cache the metrics of the tab.
		/// </summary>
		object Tag { get; set; }

		/// <summary>
		/// Returns the text shown on the tab.
		/// </summary>
		string Text { get; }

		/// <summary>
		/// Returns the text of the tool tip of the tab.
		/// </summary>
		string ToolTipText { get; }

		/// <summary>
		/// Returns whether the tab is visible.
		/// </summary>
		bool Visible { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Resolves the appearance of the tab for the given state.
		/// </summary>
		/// <param name="state">The state of the tab.</param>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve; resolved properties are removed.</param>
		void ResolveAppearance(TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		#endregion // Methods
	}
}
