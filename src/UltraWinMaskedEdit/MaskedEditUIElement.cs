using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The UI element that shows the mask of an <see cref="EditorWithMask"/> inside its
	/// <see cref="EditorWithMaskEmbeddableUIElement"/>. It aligns the <see cref="EditAreaUIElement"/>
	/// and maps a click or a drag to the caret and the selection.
	/// </summary>
	public class MaskedEditUIElement : UIElement
	{
		#region Private Vars

		private EditAreaUIElement editArea = null;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="MaskedEditUIElement"/>.
		/// </summary>
		/// <param name="parent">The editor's element.</param>
		public MaskedEditUIElement( EditorWithMaskEmbeddableUIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Properties

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get { return (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof( EditorWithMaskEmbeddableUIElement ) ); }
		}

		internal EditorWithMask MaskedEdit
		{
			get
			{
				EditorWithMaskEmbeddableUIElement element = this.MaskedEditEmbeddableElement;
				return null != element ? element.Editor as EditorWithMask : null;
			}
		}

		/// <summary>
		/// The embeddable element that the editor enters edit mode on.
		/// </summary>
		private EmbeddableUIElementBase EditElement
		{
			get
			{
				EditorWithMask maskedEdit = this.MaskedEdit;

				if ( null == maskedEdit )
					return null;

				return this.GetAncestor( maskedEdit.GetEmbeddableElementType() ) as EmbeddableUIElementBase;
			}
		}

		/// <summary>
		/// True if the editor is in edit mode on the element this element belongs to.
		/// </summary>
		private bool IsBeingEdited
		{
			get
			{
				EditorWithMask maskedEdit = this.MaskedEdit;
				EmbeddableUIElementBase editElement = this.EditElement;

				// Editing counts only when the element being edited is this element's own
				// ancestor. Another element using the same editor does not count.
				return null != maskedEdit && null != editElement && maskedEdit.IsInEditMode
					&& maskedEdit.ElementBeingEdited == editElement;
			}
		}

		/// <summary>
		/// Returns <see cref="UIElementBorderStyle.None"/>.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		/// <summary>
		/// The I-beam while the mask is being edited.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				if ( this.IsBeingEdited )
					return Cursors.IBeam;

				return base.Cursor;
			}
		}

		#endregion // Properties

		#region PositionChildElements

		/// <summary>
		/// Positions the edit area at the size of the mask, aligned as the appearance says
		/// (left and vertically centered by default).
		/// </summary>
		protected override void PositionChildElements()
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditEmbeddableElement;

			// Children are cleared before the checks, so no edit area stays when there is no mask
			// information.
			this.ChildElements.Clear();

			if ( null == element || null == element.MaskInfo || null == this.MaskedEdit )
				return;

			// The edit area is created once and reused on each layout.
			if ( null == this.editArea )
				this.editArea = new EditAreaUIElement( this );

			Size size = this.editArea.CalcSize();
			Rectangle rect = this.RectInsideBorders;

			Size padding;
			// Padding shrinks the space only when the owner reports that it has some.
			if ( null != element.Owner && element.Owner.GetPadding( element.OwnerContext, out padding ) )
				rect.Inflate( -padding.Width, -padding.Height );

			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
			this.MaskedEdit.ResolveAppearance( ref appData, ref requestedProps, element );

			int x = rect.X;

			if ( HAlign.Right == appData.TextHAlign )
				x = rect.Right - size.Width;
			else if ( HAlign.Center == appData.TextHAlign )
				x = rect.X + ( rect.Width - size.Width ) / 2;

			// Vertical centring is the default and horizontal left is the default. Only explicit
			// Top, Bottom, Right or Center values change them.
			int y = rect.Y + ( rect.Height - size.Height ) / 2;

			if ( VAlign.Top == appData.TextVAlign )
				y = rect.Y;
			else if ( VAlign.Bottom == appData.TextVAlign )
				y = rect.Bottom - size.Height;

			// This clamping keeps the left and top edges visible when the mask is larger than the
			// space. For example, right alignment with rect.X 2, width 50 and mask width 80 gives
			// -28, which becomes 2.
			x = Math.Max( rect.X, x );
			y = Math.Max( rect.Y, y );

			// The height is clipped to the bottom of the space; the width is not clipped.
			this.editArea.Rect = new Rectangle( x, y, Math.Max( 0, size.Width ), Math.Max( 0, Math.Min( size.Height, rect.Bottom - y ) ) );
			this.ChildElements.Add( this.editArea );
		}

		#endregion // PositionChildElements

		#region Appearance and drawing

		/// <summary>
		/// Empty: the element has no appearance of its own.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
		}

		/// <summary>
		/// Empty: the background is drawn by the editor's element.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Empty: the background is drawn by the editor's element.
		/// </summary>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // Appearance and drawing

		#region Character positions

		/// <summary>
		/// Returns the element of each display character by its overall index; null where a
		/// character is not drawn.
		/// </summary>
		private DisplayCharUIElement[] GetCharElements( MaskInfo maskInfo )
		{
			// There is one slot per display character, so the array index is the caret index.
			// Characters not drawn leave null slots.
			DisplayCharUIElement[] elements = new DisplayCharUIElement[ maskInfo.TotalDisplayChars ];

			if ( null == this.editArea || ! this.editArea.HasChildElements )
				return elements;

			foreach ( UIElement child in this.editArea.ChildElements )
			{
				SectionUIElement sectionElement = child as SectionUIElement;

				if ( null == sectionElement || ! sectionElement.HasChildElements )
					continue;

				foreach ( UIElement charChild in sectionElement.ChildElements )
				{
					DisplayCharUIElement charElement = charChild as DisplayCharUIElement;

					if ( null == charElement )
						continue;

					int index = maskInfo.IndexOf( charElement.DisplayChar );

					// An index outside the array is skipped instead of stored.
					if ( index >= 0 && index < elements.Length )
						elements[ index ] = charElement;
				}
			}

			return elements;
		}

		/// <summary>
		/// Returns the caret position nearest to the point: before the character whose left half
		/// holds the point's x, or after the last character.
		/// </summary>
		internal int CharIndexFromPoint( Point point )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditEmbeddableElement;
			MaskInfo maskInfo = null != element ? element.MaskInfo : null;

			if ( null == maskInfo )
				return 0;

			DisplayCharUIElement[] elements = this.GetCharElements( maskInfo );
			int result = -1;

			for ( int i = 0; i < elements.Length; i++ )
			{
				if ( null == elements[ i ] )
					continue;

				Rectangle rect = elements[ i ].Rect;

				// The point belongs before a character if it is left of that character's midpoint.
				// For example, with Left 40 and Width 10, any x below 45 returns that index.
				if ( point.X < rect.Left + rect.Width / 2 )
					return i;

				result = i + 1;
			}

			// The result stays -1 only when no character is drawn. Otherwise a point right of
			// every midpoint gives the index after the last drawn character.
			return result >= 0 ? result : maskInfo.TotalDisplayChars;
		}

		/// <summary>
		/// Returns the rectangle of the caret at the position.
		/// </summary>
		internal Rectangle GetCaretRect( int position )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditEmbeddableElement;
			MaskInfo maskInfo = null != element ? element.MaskInfo : null;

			if ( null == maskInfo || null == this.editArea )
				return Rectangle.Empty;

			Rectangle area = this.editArea.Rect;
			// The caret is the font height, but never taller than the area nor shorter than 1, and
			// is aligned to the area bottom.
			int height = Math.Min( maskInfo.FontHeight, Math.Max( 1, area.Height ) );
			int y = area.Bottom - height;

			DisplayCharUIElement[] elements = this.GetCharElements( maskInfo );

			// The caret goes at the left edge of the first drawn character at or after the
			// position. A negative position counts as 0.
			for ( int i = Math.Max( 0, position ); i < elements.Length; i++ )
			{
				if ( null != elements[ i ] )
					return new Rectangle( elements[ i ].Rect.Left, y, 1, height );
			}

			// Otherwise the caret goes at the right edge of the last drawn character before the
			// position. A position past the end is clamped to the array length.
			for ( int i = Math.Min( position, elements.Length ) - 1; i >= 0; i-- )
			{
				if ( null != elements[ i ] )
					return new Rectangle( elements[ i ].Rect.Right, y, 1, height );
			}

			// With no drawn character the caret sits a seventh of the area height, rounded up,
			// from the left. For example, a height of 20 gives (20 + 6) / 7 = 3 pixels.
			return new Rectangle( area.X + ( area.Height + 6 ) / 7, y, 1, height );
		}

		#endregion // Character positions

		#region Mouse

		/// <summary>
		/// Enters edit mode when the owner says so and puts the caret at the click; with Shift
		/// the selection extends to the click. The mouse is captured for dragging a selection.
		/// </summary>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			EditorWithMaskEmbeddableUIElement element = this.MaskedEditEmbeddableElement;
			EditorWithMask maskedEdit = this.MaskedEdit;
			EmbeddableUIElementBase editElement = this.EditElement;

			// In design mode, or without an owner or editor, only the default handling runs.
			if ( null == element || null == maskedEdit || null == editElement || null == element.Owner || element.Owner.DesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// The parent raises the embeddable element's MouseDown to the owner first.
			//
			if ( base.OnMouseDown( e, adjustableArea, ref captureMouseForElement ) )
				return true;

			if ( MouseButtons.Left != e.Button || ! element.Owner.IsEnabled( element.OwnerContext ) )
				return false;

			if ( ! this.IsBeingEdited && element.Owner.EnterEditModeOnClick( element.OwnerContext ) )
			{
				maskedEdit.EnterEditMode( editElement );

				// Edit mode is checked again after the request, and focus is taken only if edit
				// mode began.
				if ( this.IsBeingEdited )
				{
					Control control = element.Owner.GetControl( element.OwnerContext );

					if ( null != control && control.CanFocus && ! control.ContainsFocus )
						control.Focus();
				}
			}

			if ( ! this.IsBeingEdited )
				return false;

			// Entering edit mode may lay the element out again.
			//
			editElement.VerifyChildElements( true );

			// The index is taken after the layout is verified, so it uses current character
			// positions.
			int index = this.CharIndexFromPoint( new Point( e.X, e.Y ) );
			bool shift = 0 != ( Control.ModifierKeys & Keys.Shift );

			// With Shift the selection extends to the index instead of collapsing there.
			maskedEdit.EditInfo.SetCaretPosition( index, shift );

			// Capturing the mouse lets OnMouseMove extend the selection while dragging.
			captureMouseForElement = this;

			return true;
		}

		/// <summary>
		/// Extends the selection while the mouse drags.
		/// </summary>
		protected internal override void OnMouseMove( MouseEventArgs e )
		{
			if ( this.HasCapture && MouseButtons.Left == ( e.Button & MouseButtons.Left ) && this.IsBeingEdited )
			{
				int index = this.CharIndexFromPoint( new Point( e.X, e.Y ) );

				// The caret is moved only when the index changes, so small moves within one
				// character do nothing.
				if ( index != this.MaskedEdit.EditInfo.CaretPosition )
					this.MaskedEdit.EditInfo.SetCaretPosition( index, true );

				return;
			}

			base.OnMouseMove( e );
		}

		/// <summary>
		/// Shows the context menu on a right click while the mask is being edited.
		/// </summary>
		protected internal override bool OnMouseUp( MouseEventArgs e )
		{
			bool result = base.OnMouseUp( e );

			if ( MouseButtons.Right == e.Button && this.IsBeingEdited )
			{
				EditorWithMaskEmbeddableUIElement element = this.MaskedEditEmbeddableElement;
				Control control = element.Owner.GetControl( element.OwnerContext );
				ContextMenu menu = element.Owner.GetContextMenu( element.OwnerContext );

				// The owner's menu takes precedence; the editor's menu is used only when the owner
				// gives none.
				if ( null == menu )
					menu = this.MaskedEdit.EditContextMenu;

				if ( null != control && null != menu )
				{
					menu.Show( control, new Point( e.X, e.Y ) );
					return true;
				}
			}

			return result;
		}

		/// <summary>
		/// Selects the section under the mouse on a double click while the mask is being edited.
		/// </summary>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			// This acts on the section holding the caret; the double click point is not used.
			if ( this.IsBeingEdited )
				this.MaskedEdit.EditInfo.PerformAction( MaskedEditAction.SelectSection );

			base.OnDoubleClick( adjustableArea );
		}

		#endregion // Mouse
	}
}
