using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
    /// Contains information used to draw button state.
	/// </summary>
	public interface IButtonDrawStateSource
	{
		/// <summary>
        /// The element button state that should be used to draw an element. 
		/// </summary>
		UIElementButtonState ElementButtonState{ get; }

		/// <summary>
        /// The button draw state that should be used for the multistate value. 
		/// </summary>
		ButtonState ButtonDrawState{ get; }

		/// <summary>
        /// The check state that should be used for the multistate value.
		/// </summary>
		CheckState CheckState{ get; }
	}
}
