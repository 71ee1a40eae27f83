using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Provides a set of event methods that align with those provided by the System.Windows.Forms.TextBox 
    /// control object class. These methods are invoked by the hosting EmbeddableEditorTextBox.
    /// </summary>
	public interface IEmbeddableTextBoxListener
	{
		/// <summary>
        /// Processes a keydown event and can be used to cancel the keystroke.
		/// </summary>
        /// <param name="e">A KeyEventArgs instance containing the event data.</param>
		void OnKeyDown (KeyEventArgs e); // KeyDown
		/// <summary>
        /// Processes a keypress event and can be used to cancel the keystroke.
		/// </summary>
        /// <param name="e">A KeyPressEventArgs instance containing the event data.</param>
		void OnKeyPress(KeyPressEventArgs e);// KeyPress
		/// <summary>
        /// Processes a keyup event and can be used to cancel the keystroke.
		/// </summary>
        /// <param name="e">A KeyEventArgs instance containing the event data.</param>
		void OnKeyUp (KeyEventArgs e); // KeyUp
		/// <summary>
        /// Notification a text change occured in the TextBox.
		/// </summary>
		void OnTextChanged		( ); // TextChanged
		/// <summary>
        /// Notification that focus is leaving the TextBox.
		/// </summary>
		void OnLeave			( ); // Leave
		/// <summary>
        /// Notification of mouse wheel activity.
		/// </summary>
        /// <param name="e">A MouseEventArgs instance containing the event data.</param>
		void OnMouseWheel (MouseEventArgs e); // MouseWheel
		/// <summary>
        /// Notification of a click on the TextBox.
		/// </summary>
		void OnClick(); // Click
		/// <summary>
        /// Notification of a doubleclick on the TextBox.
		/// </summary>
		void OnDoubleClick(); // DoubleClick
		/// <summary>
        /// Notification of a mousemove on the TextBox.
		/// </summary>
        /// <param name="e">A MouseEventArgs instance containing the event data.</param>
		void OnMouseMove (MouseEventArgs e); // MouseMove
		/// <summary>
        /// Notification of a mousehover on the TextBox.
		/// </summary>
		void OnMouseHover(); // MouseHover
		/// <summary>
        /// Notification of a mousedown on the TextBox.
		/// </summary>
        /// <param name="e">A MouseEventArgs instance containing the event data.</param>
		void OnMouseDown (MouseEventArgs e); // MouseDown
		/// <summary>
        /// Notification of a mouseup on the TextBox.
		/// </summary>
        /// <param name="e">A MouseEventArgs instance containing the event data.</param>
		void OnMouseUp (MouseEventArgs e); // MouseUp
	}
}
