using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Interface implemented by an object that supplies the values and settings a
	/// <see cref="ProgressBarUIElement"/> displays.
	/// </summary>
	public interface IProgressBarInfo
	{
		#region Properties

		/// <summary>
		/// Returns the appearance of the progress bar, or null.
		/// </summary>
		AppearanceBase Appearance { get; }

		/// <summary>
		/// Returns the border style of the progress bar.
		/// </summary>
		UIElementBorderStyle BorderStyle { get; }

		/// <summary>
		/// Returns the appearance of the filled portion, or null.
		/// </summary>
		AppearanceBase FillAppearance { get; }

		/// <summary>
		/// Returns the format provider used to format the label, or null.
		/// </summary>
		IFormatProvider FormatInfo { get; }

		/// <summary>
		/// Returns the label, which may hold the percent placeholders.
		/// </summary>
		string Label { get; }

		/// <summary>
		/// Returns the value at which the progress bar is full.
		/// </summary>
		int Maximum { get; }

		/// <summary>
		/// Returns the value at which the progress bar is empty.
		/// </summary>
		int Minimum { get; }

		/// <summary>
		/// Returns whether the progress bar is horizontal or vertical.
		/// </summary>
		Orientation Orientation { get; }

		/// <summary>
		/// Returns the format used to format the percentage in the label.
		/// </summary>
		string PercentFormat { get; }

		/// <summary>
		/// Returns the width of a segment when <see cref="Style"/> is Segmented, or -1 to calculate it.
		/// </summary>
		int SegmentWidth { get; }

		/// <summary>
		/// Returns whether the label is shown.
		/// </summary>
		bool ShowLabel { get; }

		/// <summary>
		/// Returns how the filled portion is drawn.
		/// </summary>
		ProgressBarStyle Style { get; }

		/// <summary>
		/// Returns the current value.
		/// </summary>
		int Value { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Resolves the appearance of the progress bar.
		/// </summary>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		/// <summary>
		/// Resolves the appearance of the filled portion.
		/// </summary>
		/// <param name="appearance">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to resolve.</param>
		void ResolveFillAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		#endregion // Methods
	}
}
