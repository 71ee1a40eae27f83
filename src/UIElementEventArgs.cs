using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Event arguments used with the <see cref="ALEvent.UIElementMouseEnter"/> and <see cref="ALEvent.UIElementMouseLeave"/> events.
	/// </summary>
	public class UIElementEventArgs : System.EventArgs
	{
		private UIElement element;

		/// <summary>
		/// Initializes an instance of the UIElementEventArgs object.
		/// </summary>
		/// <param name="element">The element whose status has changed.</param>
		public UIElementEventArgs( UIElement element )
		{
			// Null is rejected here, so Element never returns null, including for derived argument
			// types.
			if ( element == null )
				throw new ArgumentNullException();

			this.element = element;
		}
		/// <summary>
		/// Returns the UIElement that was just entered or exited.
		/// </summary>
		public UIElement Element
		{
			get { return this.element; }
		}
	}
}
