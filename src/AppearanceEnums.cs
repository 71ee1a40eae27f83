namespace Infragistics.Win
{
	#region VAlign

	/// <summary>
	/// Used to specify vertical alignment.
	/// </summary>
	public enum VAlign
	{
		/// <summary>
		/// Default alignment (drawn as Top).
		/// </summary>
		Default		= 0,

		/// <summary>
		/// Align Top.
		/// </summary>
		Top			= 1,

		/// <summary>
		/// Align Middle.
		/// </summary>
		Middle		= 2,

		/// <summary>
		/// Align Bottom.
		/// </summary>
		Bottom		= 3
	}

	#endregion // VAlign

	#region ImageBackgroundOrigin

	/// <summary>
	/// Used to specify the area to which a background image is positioned.
	/// </summary>
	public enum ImageBackgroundOrigin
	{
		/// <summary>
		/// The background image is positioned relative to the element itself. This is the default.
		/// </summary>
		Relative	= 0,

		/// <summary>
		/// The background image is positioned relative to the form that contains the control.
		/// </summary>
		Form		= 1,

		/// <summary>
		/// The background image is positioned relative to the container of the control.
		/// </summary>
		Container	= 2,

		/// <summary>
		/// The background image is positioned relative to the client area of the control.
		/// </summary>
		Client		= 3
	}

	#endregion // ImageBackgroundOrigin

	#region ImageBackgroundStyle

	/// <summary>
	/// Used to specify how a background image is drawn.
	/// </summary>
	public enum ImageBackgroundStyle
	{
		/// <summary>
		/// Default style (the image is stretched).
		/// </summary>
		Default		= 0,

		/// <summary>
		/// The image is drawn once, centered in the area.
		/// </summary>
		Centered	= 1,

		/// <summary>
		/// The image is stretched to fill the area.
		/// </summary>
		Stretched	= 2,

		/// <summary>
		/// The image is repeated to fill the area.
		/// </summary>
		Tiled		= 3
	}

	#endregion // ImageBackgroundStyle

	#region TextTrimming

	/// <summary>
	/// Used to specify how text that does not fit in its area is trimmed. Apart from
	/// <b>Default</b>, the values match those of <see cref="System.Drawing.StringTrimming"/>.
	/// </summary>
	public enum TextTrimming
	{
		/// <summary>
		/// Default trimming, as determined by the element.
		/// </summary>
		Default				= 0,

		/// <summary>
		/// No trimming.
		/// </summary>
		None				= 1,

		/// <summary>
		/// The text is trimmed to the nearest character.
		/// </summary>
		Character			= 2,

		/// <summary>
		/// The text is trimmed to the nearest word.
		/// </summary>
		Word				= 3,

		/// <summary>
		/// The text is trimmed to the nearest character and an ellipsis is shown at its end.
		/// </summary>
		EllipsisCharacter	= 4,

		/// <summary>
		/// The text is trimmed to the nearest word and an ellipsis is shown at its end.
		/// </summary>
		EllipsisWord		= 5,

		/// <summary>
		/// The middle of the text is removed and replaced by an ellipsis, keeping its first
		/// and last parts (for paths).
		/// </summary>
		EllipsisPath		= 6
	}

	#endregion // TextTrimming

	#region TextPlacement

	/// <summary>
	/// Used to specify where text is placed in relation to an image.
	/// </summary>
	public enum TextPlacement
	{
		/// <summary>
		/// Default placement (the text is drawn to the right of the image).
		/// </summary>
		Default			= 0,

		/// <summary>
		/// The text is drawn to the left of the image.
		/// </summary>
		LeftOfImage		= 1,

		/// <summary>
		/// The text is drawn to the right of the image.
		/// </summary>
		RightOfImage	= 2,

		/// <summary>
		/// The text is drawn above the image.
		/// </summary>
		AboveImage		= 3,

		/// <summary>
		/// The text is drawn below the image.
		/// </summary>
		BelowImage		= 4
	}

	#endregion // TextPlacement

	#region ScaleImage

	/// <summary>
	/// Used to specify when an image is scaled to fit the area available for it.
	/// </summary>
	public enum ScaleImage
	{
		/// <summary>
		/// The image is scaled down only when it does not fit in the available area.
		/// </summary>
		OnlyWhenNeeded	= 0,

		/// <summary>
		/// The image is never scaled.
		/// </summary>
		Never			= 1,

		/// <summary>
		/// The image is always scaled to the available area.
		/// </summary>
		Always			= 2
	}

	#endregion // ScaleImage

	#region MarginsPropertyIds

	/// <summary>
	/// Identifies the properties of a <see cref="Margins"/> object in its change notifications.
	/// </summary>
	public enum MarginsPropertyIds
	{
		/// <summary>
		/// The Left property.
		/// </summary>
		Left	= 1,

		/// <summary>
		/// The Top property.
		/// </summary>
		Top		= 2,

		/// <summary>
		/// The Right property.
		/// </summary>
		Right	= 3,

		/// <summary>
		/// The Bottom property.
		/// </summary>
		Bottom	= 4
	}

	#endregion // MarginsPropertyIds
}
