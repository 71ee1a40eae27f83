namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Identifies the properties of the editor buttons and of their collection in the
	/// property change notifications they send.
	/// </summary>
	public enum EditorButtonPropertyId
	{
		/// <summary>
		/// The Appearance property of a button.
		/// </summary>
		Appearance,

		/// <summary>
		/// The PressedAppearance property of a button.
		/// </summary>
		PressedAppearance,

		/// <summary>
		/// The Appearances collection of a button.
		/// </summary>
		Appearances,

		/// <summary>
		/// The ButtonStyle property of a button.
		/// </summary>
		ButtonStyle,

		/// <summary>
		/// The Text property of a button.
		/// </summary>
		Text,

		/// <summary>
		/// The Enabled property of a button.
		/// </summary>
		Enabled,

		/// <summary>
		/// The Visible property of a button.
		/// </summary>
		Visible,

		/// <summary>
		/// The Width property of a button.
		/// </summary>
		Width,

		/// <summary>
		/// The AccessibleName property of a button.
		/// </summary>
		AccessibleName,

		/// <summary>
		/// The AccessibleDescription property of a button.
		/// </summary>
		AccessibleDescription,

		/// <summary>
		/// The InitialDelay property of an auto-repeating button.
		/// </summary>
		InitialDelay,

		/// <summary>
		/// The Interval property of an auto-repeating button.
		/// </summary>
		Interval,

		/// <summary>
		/// A button of an editor buttons collection: one was added, removed or changed.
		/// </summary>
		EditorButton,

		/// <summary>
		/// The CanSpinNextItem property of a spin button.
		/// </summary>
		CanSpinNextItem,

		/// <summary>
		/// The CanSpinPreviousItem property of a spin button.
		/// </summary>
		CanSpinPreviousItem,

		/// <summary>
		/// The CanSpinNextPage property of a spin button.
		/// </summary>
		CanSpinNextPage,

		/// <summary>
		/// The CanSpinPreviousPage property of a spin button.
		/// </summary>
		CanSpinPreviousPage,

		/// <summary>
		/// The CanSpinFirst property of a spin button.
		/// </summary>
		CanSpinFirst,

		/// <summary>
		/// The CanSpinLast property of a spin button.
		/// </summary>
		CanSpinLast,

		/// <summary>
		/// The Orientation property of a spin button.
		/// </summary>
		Orientation,

		/// <summary>
		/// The SpinButtonType property of a spin button.
		/// </summary>
		SpinButtonType,

		/// <summary>
		/// The CheckState property of a state button.
		/// </summary>
		CheckState,

		/// <summary>
		/// The DisplayStyle property of a state button.
		/// </summary>
		DisplayStyle,

		/// <summary>
		/// The RightAlignDropDown property of a drop down button.
		/// </summary>
		RightAlignDropDown,

		/// <summary>
		/// The Control property of a drop down button.
		/// </summary>
		Control
	}
}
