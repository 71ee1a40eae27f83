using System;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Identifies the properties of the progress bar objects in property change notifications.
	/// </summary>
	public enum ProgressBarPropertyIds
	{
		/// <summary>
		/// The Appearance property.
		/// </summary>
		Appearance		= 0,

		/// <summary>
		/// The Appearances collection.
		/// </summary>
		Appearances		= 1,

		/// <summary>
		/// The BorderStyle property.
		/// </summary>
		BorderStyle		= 2,

		/// <summary>
		/// The FillAppearance property.
		/// </summary>
		FillAppearance	= 3,

		/// <summary>
		/// The FormatInfo property.
		/// </summary>
		FormatInfo		= 4,

		/// <summary>
		/// The Maximum property.
		/// </summary>
		Maximum			= 5,

		/// <summary>
		/// The Minimum property.
		/// </summary>
		Minimum			= 6,

		/// <summary>
		/// The Orientation property.
		/// </summary>
		Orientation		= 7,

		/// <summary>
		/// The Percent property of a percent setting.
		/// </summary>
		Percent			= 8,

		/// <summary>
		/// The PercentFormat property.
		/// </summary>
		PercentFormat	= 9,

		/// <summary>
		/// A percent setting.
		/// </summary>
		PercentSetting	= 10,

		/// <summary>
		/// The PercentSettings collection.
		/// </summary>
		PercentSettings	= 11,

		/// <summary>
		/// The SegmentWidth property.
		/// </summary>
		SegmentWidth	= 12,

		/// <summary>
		/// The Style property.
		/// </summary>
		Style			= 13,

		/// <summary>
		/// The Text property.
		/// </summary>
		Text			= 14,

		/// <summary>
		/// The TextVisible property.
		/// </summary>
		TextVisible		= 15,

		/// <summary>
		/// The Value property.
		/// </summary>
		Value			= 16
	}
}
