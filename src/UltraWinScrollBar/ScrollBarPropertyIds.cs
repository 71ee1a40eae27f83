using System;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// Identifies the properties of the scroll bar classes in property change notifications.
	/// </summary>
	public enum ScrollBarPropertyIds
	{
		/// <summary>
		/// The Appearance property.
		/// </summary>
		Appearance				= 0,

		/// <summary>
		/// The Appearances collection.
		/// </summary>
		Appearances				= 1,

		/// <summary>
		/// The AutoDisable property.
		/// </summary>
		AutoDisable				= 2,

		/// <summary>
		/// The AutoRepeatDelay property.
		/// </summary>
		AutoRepeatDelay			= 3,

		/// <summary>
		/// The AutoSize property.
		/// </summary>
		AutoSize				= 4,

		/// <summary>
		/// The ButtonAppearance property.
		/// </summary>
		ButtonAppearance		= 5,

		/// <summary>
		/// The ButtonStyle property.
		/// </summary>
		ButtonStyle				= 6,

		/// <summary>
		/// A scroll operation was cancelled.
		/// </summary>
		CancelScroll			= 7,

		/// <summary>
		/// The Enabled property.
		/// </summary>
		Enabled					= 8,

		/// <summary>
		/// The LargeChange property.
		/// </summary>
		LargeChange				= 9,

		/// <summary>
		/// The Maximum property.
		/// </summary>
		Maximum					= 10,

		/// <summary>
		/// The Minimum property.
		/// </summary>
		Minimum					= 11,

		/// <summary>
		/// The MinMaxButtonsVisible property.
		/// </summary>
		MinMaxButtonsVisible	= 12,

		/// <summary>
		/// The size used when AutoSize is off.
		/// </summary>
		NonAutoSize				= 13,

		/// <summary>
		/// The Orientation property.
		/// </summary>
		Orientation				= 14,

		/// <summary>
		/// The PriorityScrolling property.
		/// </summary>
		PriorityScrolling		= 15,

		/// <summary>
		/// The RightToLeft property.
		/// </summary>
		RightToLeft				= 16,

		/// <summary>
		/// The ScrollBarArrowStyle property.
		/// </summary>
		ScrollBarArrowStyle		= 17,

		/// <summary>
		/// The ScrollBarLook property.
		/// </summary>
		ScrollBarLook			= 18,

		/// <summary>
		/// The ShowsFocus property.
		/// </summary>
		ShowsFocus				= 19,

		/// <summary>
		/// The SmallChange property.
		/// </summary>
		SmallChange				= 20,

		/// <summary>
		/// The ThumbAppearance property.
		/// </summary>
		ThumbAppearance			= 21,

		/// <summary>
		/// The rectangle of the thumb.
		/// </summary>
		ThumbRect				= 22,

		/// <summary>
		/// The thumb was moved to a new position.
		/// </summary>
		ThumbReposition			= 23,

		/// <summary>
		/// The TrackAppearance property.
		/// </summary>
		TrackAppearance			= 24,

		/// <summary>
		/// The UseDefaultContextMenu property.
		/// </summary>
		UseDefaultContextMenu	= 25,

		/// <summary>
		/// The Value property.
		/// </summary>
		Value					= 26,

		/// <summary>
		/// The Visible property.
		/// </summary>
		Visible					= 27
	}
}
