namespace Infragistics.Win
{
	/// <summary>
	/// Determines when an editor shows the ink button that pops up the ink provider's
	/// input panel.
	/// </summary>
	/// <seealso cref="IInkProvider.ShowInkButton"/>
	public enum ShowInkButton
	{
		/// <summary>
		/// The setting is not specified here: it is taken from the owner of the editor and, failing
		/// that, from the <see cref="IInkProvider"/>.
		/// </summary>
		Default,

		/// <summary>
		/// The ink button is never shown.
		/// </summary>
		Never,

		/// <summary>
		/// The ink button is always shown when an ink provider is present.
		/// </summary>
		Always,

		/// <summary>
		/// The ink button is shown only when ink recognition is available on the computer
		/// (<see cref="IInkProvider.IsInkRecognitionAvailable"/>).
		/// </summary>
		WhenInkAvailable
	}
}
