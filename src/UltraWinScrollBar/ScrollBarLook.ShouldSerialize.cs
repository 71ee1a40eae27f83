namespace Infragistics.Win.UltraWinScrollBar
{
	// The part of ScrollBarLook that tells whether MinMaxButtonsVisible is serialized.
	public partial class ScrollBarLook
	{
		/// <summary>
		/// Returns true if MinMaxButtonsVisible differs from its default.
		/// </summary>
		public bool ShouldSerializeMinMaxButtonsVisible()
		{
			// Lets the designer skip writing MinMaxButtonsVisible while it still equals its
			// default.
			return this.minMaxButtonsVisible != ScrollBarLook.minMaxButtonsVisibleDefault;
		}
	}
}
