namespace Infragistics.Win.UltraWinScrollBar
{
	using System;
	using System.Windows.Forms;
	using Microsoft.Win32;

	// The part of ScrollBarInfo that creates it and answers the system's preference changes.
	public partial class ScrollBarInfo
	{
		#region Constructor

		/// <summary>
		/// Creates the scroll bar information of a control.
		/// </summary>
		/// <param name="owningControl">The control the scroll bar belongs to.</param>
		/// <param name="orientation">The orientation of the scroll bar.</param>
		/// <param name="appearances">The collection the scroll bar's appearances come from.</param>
		public ScrollBarInfo( Control owningControl, Orientation orientation, AppearancesCollection appearances )
		{
			// Fields are assigned directly, so none of the property setters' validation or change
			// notifications run during construction.
			this.orientation		= orientation;
			this.appearances		= appearances;

			this.minimum			= ScrollBarInfo.minimumDefault;
			this.maximum			= ScrollBarInfo.maximumDefault;
			this.scrollValue		= ScrollBarInfo.scrollValueDefault;
			this.smallChange		= ScrollBarInfo.smallChangeDefault;
			this.largeChange		= ScrollBarInfo.largeChangeDefault;
			this.showsFocus			= ScrollBarInfo.showFocusDefault;
			this.autoDisable		= ScrollBarInfo.autoDisableDefault;
			this.autoRepeatDelay	= ScrollBarInfo.AutoRepeatDelayDefault;
			this.priorityScrolling	= ScrollBarInfo.PriorityScrollingDefault;
			this.buttonStyle		= UIElementButtonStyle.Default;
			this.visible			= true;
			this.enabled			= true;
			this.rightToLeft		= ScrollBarInfo.rightToLeftDefault;

			// A null owningControl leaves the info unactivated. Activate can still be called once
			// later.
			this.Activate( owningControl );
			this.InitUserPreferenceChanged();
		}

		#endregion // Constructor

		#region ShouldSerializeAutoDisable

		/// <summary>
		/// Returns true if AutoDisable differs from its default.
		/// </summary>
		public bool ShouldSerializeAutoDisable()
		{
			return this.autoDisable != ScrollBarInfo.autoDisableDefault;
		}

		#endregion // ShouldSerializeAutoDisable

		#region OnUserPreferenceChanged

		// The system's scroll bar sizes may have changed: the thumb must be measured again.
		//
		private void OnUserPreferenceChanged( object sender, UserPreferenceChangedEventArgs e )
		{
			// Notifications that arrive after disposal are ignored.
			if ( this.Disposed )
				return;

			// Bumping the version makes the next GetScrollThumbRect measure the thumb again.
			this.ScrollThumbVersionChanged();
			this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarLook );
		}

		#endregion // OnUserPreferenceChanged
	}
}
