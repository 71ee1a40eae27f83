#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win
{
	#region EditorWithTextDisplayTextUIElement

	/// <summary>
	/// The element that displays the text of an <see cref="EditorWithTextUIElement"/> while the element is not edited through the editor's text box.
	/// </summary>
	/// <remarks>
	/// <p class="body">The text, its alignment, padding and wrapping are set by the <see cref="EditorWithTextUIElement"/> when it 
	/// positions its child elements; the font and colours come from the appearance the element inherits from it. 
	/// When the editor element is edited by selecting from its list (a combo whose value must be selected from the list) 
	/// and its control has the focus, the text is drawn selected, in the system highlight colours.</p>
	/// </remarks>
	/// <seealso cref="EditorWithTextUIElement"/>
	/// <seealso cref="EditorWithText"/>
	public class EditorWithTextDisplayTextUIElement : TextUIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorWithTextDisplayTextUIElement"/> class.
		/// </summary>
		/// <param name="parent">The editor element that displays the text.</param>
		/// <param name="text">The text to display.</param>
		public EditorWithTextDisplayTextUIElement( EditorWithTextUIElement parent, string text ) : base( parent, text )
		{
		}

		#endregion // Constructor

		#region Properties

		#region EditorElement

		/// <summary>
		/// Returns the editor element that displays the text.
		/// </summary>
		public EditorWithTextUIElement EditorElement
		{
			get
			{
				// This is null when the parent is not an EditorWithTextUIElement, and
				// DrawsSelected then treats the text as not selected.
				return this.Parent as EditorWithTextUIElement;
			}
		}

		#endregion // EditorElement

		#region DrawsSelected

		// True if the text is drawn as selected: the value is being selected from the
		// list of the editor element being edited, and its control has the focus.
		//
		private bool DrawsSelected
		{
			get
			{
				EditorWithTextUIElement editorElement = this.EditorElement;

				if ( null == editorElement || ! editorElement.IsInEditMode || ! editorElement.ShouldDrawTextSelected )
					return false;

				Control control = this.Control;

				// ContainsFocus is also true when a child control of this control has the focus.
				return null != control && control.ContainsFocus;
			}
		}

		#endregion // DrawsSelected

		#endregion // Properties

		#region Base Class Overrides

		#region DrawsBackColor

		/// <summary>
		/// Returns true while the text is drawn selected, so that the highlight back color is drawn.
		/// </summary>
		protected override bool DrawsBackColor
		{
			get
			{
				// The back colour is filled only while the text is selected; otherwise the
				// parent's background shows through.
				return this.DrawsSelected;
			}
		}

		#endregion // DrawsBackColor

		#region InitAppearance

		/// <summary>
		/// Resolves the appearance of the text: the system highlight colours while the text is drawn selected, then the alignment set on the element and the inherited appearance.
		/// </summary>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Each highlight value is set only if still requested, and its flag is cleared so the
			// base class cannot overwrite it. Both back colours are Highlight with no gradient
			// style, so the fill is a flat highlight even when the inherited appearance has a
			// gradient.
			if ( this.DrawsSelected )
			{
				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.Highlight;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = SystemColors.Highlight;
					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.None;
					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.HighlightText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			// The base class runs in both cases and resolves whatever is still requested,
			// including the alignment set on the element.
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#endregion // Base Class Overrides
	}

	#endregion // EditorWithTextDisplayTextUIElement
}
