namespace Infragistics.Win
{
	/// <summary>
	/// Arguments for the EmbeddableMouseDown event
	/// </summary>
	public class EmbeddableMouseDownEventArgs : EmbeddableMouseEventArgs
	{	
		/// <summary>
		/// Unlike the base values, these two flags are writable. A handler's choice can therefore
		/// be read back from this same instance after the event.
		/// </summary>
		private bool eatMessage;
		private bool notifyParentElement = false;
		
		/// <param name="embeddableElement">The embeddable element that was clicked</param>
		/// <param name="isButton">Flag to indicate if this is a button</param>
		/// <param name="mouseArgs">The mouse event</param>
		/// <param name="eatMessage">Indicates if the event was eaten</param>
		public EmbeddableMouseDownEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton, System.Windows.Forms.MouseEventArgs mouseArgs, bool eatMessage ) : base( embeddableElement, isButton, mouseArgs )
		{
			this.eatMessage = eatMessage;
			// The shorter constructor always leaves NotifyParentElement false. This matches the
			// field initializer.
			notifyParentElement = false;
		}

		/// <param name="embeddableElement">The embeddable element that was clicked</param>
		/// <param name="isButton">Flag to indicate if this is a button</param>
		/// <param name="mouseArgs">The mouse event</param>
		/// <param name="eatMessage">Indicates if the event was eaten</param>
		/// <param name="notifyParentElement">Notify the parent element</param>
		public EmbeddableMouseDownEventArgs( EmbeddableUIElementBase embeddableElement, bool isButton, System.Windows.Forms.MouseEventArgs mouseArgs, bool eatMessage, bool notifyParentElement ) : base( embeddableElement, isButton, mouseArgs )
		{
			this.eatMessage = eatMessage;
			// Only this overload lets the raiser start with NotifyParentElement true. Handlers can
			// still change it either way.
			this.notifyParentElement = notifyParentElement;
		}
		/// <summary>
		/// Indicates that the event was eaten and it will not be processed further.
		/// </summary>
		public bool EatMessage
		{
			get
			{
				return this.eatMessage;
			}

			set
			{
				this.eatMessage = value;
			}
		}

		/// <summary>
		/// Indicates if the parent element should be notified of this event
		/// </summary>
		public bool NotifyParentElement 
		{ 
			get{ return this.notifyParentElement; }
			set{ this.notifyParentElement = value; }
		}
		
	}
}
