using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Event arguments for EmbeddableMouse events
	/// </summary>
	public class EmbeddableClickEventArgs : System.EventArgs
	{
		/// <param name="embeddableElement">The embeddable element that was clicked</param>
		/// <param name="isButton">Flag to indicate if this is a button</param>
		public EmbeddableClickEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton )
		{
			// Both values are set once here and exposed read-only, so every handler sees the same
			// element and button flag.
			this.embeddableElement = embeddableElement;
			this.isButton = isButton;
		}

		private EmbeddableUIElementBase embeddableElement;
		/// <summary>
		/// the embeddableElement parameter that was clicked
		/// </summary>
		public EmbeddableUIElementBase EmbeddableElement { get { return this.embeddableElement; } }

		private bool isButton = false;
		/// <summary>
		/// Indicates that the embeddableElement parameter that was clicked is a button
		/// </summary>
		public bool IsButton { get { return this.isButton; } }
	}

	/// <summary>
	/// Event arguments for EmbeddableMouse events
	/// </summary>
	public class EmbeddableMouseEventArgs : EmbeddableClickEventArgs
	{							

		/// <param name="embeddableElement">The embeddable element that was clicked</param>
		/// <param name="isButton">Flag to indicate if this is a button</param>
		/// <param name="mouseArgs">The mouse event</param>
		public EmbeddableMouseEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton, System.Windows.Forms.MouseEventArgs mouseArgs ) : base( embeddableElement, isButton )
		{
			// Stored as passed, with no null check. MouseArgs returns whatever the raiser
			// supplied, including null.
			this.mouseArgs = mouseArgs;
		}

		/// <summary>
		/// Read-only, like the base class values. Derived mouse-down arguments add the writable
		/// flags.
		/// </summary>
		private System.Windows.Forms.MouseEventArgs mouseArgs;
		/// <summary>
		/// The mouse event args that was clicked
		/// </summary>
		public System.Windows.Forms.MouseEventArgs MouseArgs { get { return this.mouseArgs; } }
	}
}
