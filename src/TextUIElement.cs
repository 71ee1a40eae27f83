using System;
using System.Drawing;
using System.Drawing.Text;

namespace Infragistics.Win
{
	/// <summary>
	/// A UIElement that displays text which it holds itself.
	/// </summary>
	/// <remarks>
	/// <p class="body">The text, its wrapping, padding, orientation, hotkey prefix handling and 
	/// alignment are stored on the element. The element invalidates itself when one of them 
	/// changes while it is not being drawn. The font and colours come from the appearance 
	/// that the element inherits from its parent elements.</p>
	/// </remarks>
	/// <seealso cref="TextUIElementBase"/>
	/// <seealso cref="ImageAndTextUIElement"/>
	public class TextUIElement : TextUIElementBase
	{
		#region Private Variables

		private string text = null;
		private bool multiLine = false;
		private bool wrapText = false;
		private Size padding = Size.Empty;
		private bool vertical = false;
		private HotkeyPrefix hotkeyPrefix = HotkeyPrefix.None;
		private HAlign textHAlign = HAlign.Default;
		private VAlign textVAlign = VAlign.Default;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TextUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="text">The text to display.</param>
		/// <exception cref="System.ArgumentNullException">'parent' is null.</exception>
		public TextUIElement( UIElement parent, string text ) : base( parent )
		{
			// Null is stored as given. Because the constructor does not invalidate, only later
			// changes through Text repaint the element.
			this.text = text;
		}

		#endregion Constructor

		#region Base Class Overrides

		#region Text

		/// <summary>
		/// Returns or sets the text to be displayed for the element.
		/// </summary>
		public override string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				// The check skips invalidation when the value is unchanged. String == compares
				// contents, so setting equal text, or null over null, does not repaint.
				if ( this.text == value )
					return;

				this.text = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // Text

		#region MultiLine

		/// <summary>
		/// Returns or sets whether line breaks in the text start new lines.
		/// </summary>
		public override bool MultiLine
		{
			get
			{
				return this.multiLine;
			}
			set
			{
				if ( this.multiLine == value )
					return;

				this.multiLine = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // MultiLine

		#region WrapText

		/// <summary>
		/// Returns or sets whether text that reaches the edge of the element wraps onto a new line.
		/// </summary>
		public override bool WrapText
		{
			get
			{
				return this.wrapText;
			}
			set
			{
				if ( this.wrapText == value )
					return;

				this.wrapText = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // WrapText

		#region Padding

		/// <summary>
		/// Returns or sets the space kept free between the borders of the element and the text.
		/// </summary>
		public override Size Padding
		{
			get
			{
				return this.padding;
			}
			set
			{
				// Size equality compares both Width and Height, so changing either one
				// invalidates.
				if ( this.padding == value )
					return;

				this.padding = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // Padding

		#region Vertical

		/// <summary>
		/// Returns or sets whether the text is drawn vertically.
		/// </summary>
		public override bool Vertical
		{
			get
			{
				return this.vertical;
			}
			set
			{
				if ( this.vertical == value )
					return;

				this.vertical = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // Vertical

		#region HotkeyPrefix

		/// <summary>
		/// Returns or sets whether an ampersand in the text is shown as is, hidden, or shown as an underline of the next character.
		/// </summary>
		public override HotkeyPrefix HotkeyPrefix
		{
			get
			{
				return this.hotkeyPrefix;
			}
			set
			{
				if ( this.hotkeyPrefix == value )
					return;

				this.hotkeyPrefix = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // HotkeyPrefix

		#region InitAppearance

		/// <summary>
		/// Applies the alignment set on the element, where one is set, to the appearance.
		/// </summary>
		/// <param name="appearance">The appearance being resolved.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Default means the element has no alignment of its own. The flag is then left set, so
			// the inherited appearance supplies the value.
			if ( HAlign.Default != this.textHAlign &&
				0 != ( requestedProps & AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = this.textHAlign;
				// Clearing the flag marks TextHAlign as resolved, so the base call and the parent
				// appearances leave the element's own value alone.
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			if ( VAlign.Default != this.textVAlign &&
				0 != ( requestedProps & AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = this.textVAlign;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// This runs last so the base resolves only the properties that are still requested.
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#endregion Base Class Overrides

		#region Public Properties

		#region TextHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of the text. <b>Default</b> takes the alignment of the inherited appearance.
		/// </summary>
		public HAlign TextHAlign
		{
			get
			{
				return this.textHAlign;
			}
			set
			{
				if ( this.textHAlign == value )
					return;

				this.textHAlign = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // TextHAlign

		#region TextVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of the text. <b>Default</b> takes the alignment of the inherited appearance.
		/// </summary>
		public VAlign TextVAlign
		{
			get
			{
				return this.textVAlign;
			}
			set
			{
				if ( this.textVAlign == value )
					return;

				this.textVAlign = value;

				this.InvalidateIfNotDrawing();
			}
		}

		#endregion // TextVAlign

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Changes made while the element is drawing do not call Invalidate, so a property set from
		/// inside the draw does not schedule another paint of this element.
		/// </summary>
		private void InvalidateIfNotDrawing()
		{
			if ( !this.IsDrawing )
				this.Invalidate();
		}

		#endregion Private Methods
	}
}
