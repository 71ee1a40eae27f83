#region Using directives
using System;
using System.Collections;
using System.Drawing;
using Infragistics.Win;

#endregion Using directives

namespace Infragistics.Win.UltraWinEditors
{
	#region EmbeddableEditorButtonUIElementBase

	/// <summary>
	/// Abstract base class for the embeddable elements of the editors derived from <see cref="EmbeddableEditorButtonBase"/>:
	/// it creates and positions the elements of the editor's buttons.
	/// </summary>
	/// <seealso cref="EmbeddableEditorButtonBase"/>
	/// <seealso cref="EditorWithTextUIElement"/>
	public abstract class EmbeddableEditorButtonUIElementBase : EmbeddableUIElementBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableEditorButtonUIElementBase"/> class.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="editor">The editor.</param>
		/// <param name="ownerContext">The owner context.</param>
		/// <param name="includeEditElements">True to create the elements of the buttons.</param>
		/// <param name="reserveSpaceForEditElements">True to reserve the space of the buttons even when their elements are not created.</param>
		/// <param name="drawOuterBorders">True to draw the outer borders of the element.</param>
		/// <param name="isToolTip">True if the element is displayed in a tool tip.</param>
		protected EmbeddableEditorButtonUIElementBase( UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			EmbeddableEditorBase editor,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip )
			: base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		#endregion Constructor

		#region Properties

		#region ButtonEditor

		/// <summary>
		/// Returns the editor of the element as an <see cref="EmbeddableEditorButtonBase"/>, or null if the editor has no buttons.
		/// </summary>
		protected EmbeddableEditorButtonBase ButtonEditor
		{
			get
			{
				return this.Editor as EmbeddableEditorButtonBase;
			}
		}

		#endregion ButtonEditor

		#region BaseElement

		/// <summary>
		/// Returns the element in which the editor's elements are placed: the parent of the outermost embeddable element this element belongs to.
		/// </summary>
		/// <remarks>
		/// <p class="body">An editor element can contain the elements of other editors. The base element is the element
		/// of the owner (for example a cell) that holds the outermost of them; it is null if there is no such element.</p>
		/// </remarks>
		protected internal UIElement BaseElement
		{
			get
			{
				UIElement outermost = this;

				// Each pass jumps to the nearest embeddable ancestor above the current element's
				// parent, so nested editor elements are climbed until none is left above.
				while ( null != outermost.Parent )
				{
					UIElement ancestor = outermost.Parent.GetAncestor( typeof( EmbeddableUIElementBase ) );

					if ( null == ancestor )
						break;

					outermost = ancestor;
				}

				// Null when the outermost embeddable element has no parent.
				return outermost.Parent;
			}
		}

		#endregion BaseElement

		#endregion Properties

		#region Methods

		#region CreateButtonElements

		/// <summary>
		/// Creates and positions the elements of the visible buttons of the editor and takes the space they use off the specified rectangle.
		/// </summary>
		/// <param name="rect">The area available to the editor. On return, the area left once the buttons have been placed at its left and right edges.</param>
		/// <param name="includeEditElements">True to create the elements of the buttons; if false only their space is taken off the rectangle.</param>
		/// <param name="displayStyle">The display style the element is drawn with. The button elements draw their borders in this style (see <see cref="Utilities.DrawButtonBorders"/>); their placement is the same in all styles.</param>
		/// <param name="buttonAreaRect">The area whose top and height the buttons take.</param>
		/// <param name="oldElements">The current child elements, from which the elements of the buttons are reused. The reused elements are taken out of the collection.</param>
		/// <returns>The elements of the buttons, to be added to the child elements, or null if there are none.</returns>
		/// <remarks>
		/// <p class="body">The buttons of <see cref="EmbeddableEditorButtonBase.ButtonsLeft"/> are placed from the left edge, those of 
		/// <see cref="EmbeddableEditorButtonBase.ButtonsRight"/> against the right edge, each in the order of its collection from left to right.
		/// A button is only placed if it fits in the space left: the buttons next to the edges have precedence.</p>
		/// </remarks>
		protected ICollection CreateButtonElements( ref Rectangle rect,
			bool includeEditElements,
			EmbeddableElementDisplayStyle displayStyle,
			Rectangle buttonAreaRect,
			UIElementsCollection oldElements )
		{
			EmbeddableEditorButtonBase editor = this.ButtonEditor;

			if ( null == editor || ( ! editor.HasButtonsLeft && ! editor.HasButtonsRight ) )
				return null;

			// Done once, before any button width is read in the loops below.
			editor.CacheButtonPreferredSizes( this.Owner, this.OwnerContext );

			ArrayList elements = includeEditElements ? new ArrayList() : null;

			int top = buttonAreaRect.Top;
			int height = buttonAreaRect.Height;

			// left buttons, from the left edge to the right
			//
			if ( editor.HasButtonsLeft )
			{
				EditorButtonsCollection buttons = editor.ButtonsLeft;

				for ( int i = 0; i < buttons.Count; i++ )
				{
					EditorButtonBase button = buttons[ i ];

					if ( null == button || ! button.Visible )
						continue;

					int width = EmbeddableEditorButtonBase.GetButtonWidth( button );

					// Stops at the first visible button that does not fit, so narrower buttons
					// after it are not placed either. The buttons nearest the edge keep
					// precedence.
					if ( width > rect.Width )
						break;

					Rectangle buttonRect = new Rectangle( rect.Left, top, width, height );

					// Space is taken off even when no elements are created, so the rectangle left
					// is the same whether or not includeEditElements is set.
					rect.X += width;
					rect.Width -= width;

					if ( null != elements )
						this.AddButtonElement( elements, button, buttonRect, oldElements );
				}
			}

			// right buttons: the last one is next to the right edge
			//
			if ( editor.HasButtonsRight )
			{
				EditorButtonsCollection buttons = editor.ButtonsRight;

				// Walks backwards so the last button lands against the right edge. For example,
				// with rect X=0, Width=100 and left buttons of widths 20 and 15, rect becomes
				// X=35, Width=65. A right button of width 20 then goes at 80 and leaves Width=45.
				for ( int i = buttons.Count - 1; i >= 0; i-- )
				{
					EditorButtonBase button = buttons[ i ];

					if ( null == button || ! button.Visible )
						continue;

					int width = EmbeddableEditorButtonBase.GetButtonWidth( button );

					if ( width > rect.Width )
						break;

					Rectangle buttonRect = new Rectangle( rect.Right - width, top, width, height );

					// Only the width shrinks, because these buttons are cut from the right side
					// and rect.X stays put.
					rect.Width -= width;

					if ( null != elements )
						this.AddButtonElement( elements, button, buttonRect, oldElements );
				}
			}

			return elements;
		}

		private void AddButtonElement( ArrayList elements, EditorButtonBase button, Rectangle buttonRect, UIElementsCollection oldElements )
		{
			Type elementType = button.UIElementType;

			// reuse the element that displayed this button, else one of the same type
			//
			UIElement previousElement = UIElement.ExtractExistingElement( oldElements, elementType, true, button ) as UIElement;

			if ( null == previousElement )
				previousElement = UIElement.ExtractExistingElement( oldElements, elementType, true ) as UIElement;

			UIElement element = button.CreateUIElement( previousElement, this );

			// Without an element the button still keeps the space already taken off rect.
			if ( null == element )
				return;

			element.Rect = buttonRect;

			elements.Add( element );
		}

		#endregion CreateButtonElements

		#region ConstrainRectToClipRect

		/// <summary>
		/// Reduces the specified rectangle to the part of it that lies within the clip rectangle of the element.
		/// </summary>
		/// <param name="rect">The rectangle to constrain.</param>
		protected void ConstrainRectToClipRect( ref Rectangle rect )
		{
			Rectangle clipRect = this.ClipRect;

			// An empty clip rectangle means no clipping is applied.
			if ( clipRect.IsEmpty )
				return;

			// Yields an empty rectangle when rect lies wholly outside the clip rectangle.
			rect.Intersect( clipRect );
		}

		#endregion ConstrainRectToClipRect

		#region GetImageSize

		/// <summary>
		/// Returns the size at which an image is displayed in the element: the owner's size of images if it specifies one, else the size of the image, 
		/// scaled down proportionally to the height inside the element's borders if it is taller.
		/// </summary>
		/// <param name="image">The image.</param>
		/// <param name="imageSize">[out] The size at which the image is displayed; empty if there is no image.</param>
		protected void GetImageSize( Image image, out Size imageSize )
		{
			imageSize = Size.Empty;

			if ( null == image )
				return;

			Size size = image.Size;

			Size ownerSize;
			// The owner's size is used only when both of its dimensions are positive. It is then
			// scaled like the image's own size.
			if ( null != this.Owner &&
				this.Owner.GetSizeOfImages( this.OwnerContext, out ownerSize ) &&
				ownerSize.Width > 0 && ownerSize.Height > 0 )
				size = ownerSize;

			int maxHeight = this.RectInsideBorders.Height;

			// Without a positive height inside the borders, the size is left unscaled.
			if ( maxHeight > 0 && size.Height > maxHeight )
			{
				// The long product keeps Width * maxHeight from overflowing int, and Math.Max
				// keeps a very wide-short result from rounding to zero width. For example, 64x32
				// with maxHeight 16 gives 32x16.
				size.Width = Math.Max( 1, (int)( (long)size.Width * maxHeight / size.Height ) );
				size.Height = maxHeight;
			}

			imageSize = size;
		}

		#endregion GetImageSize

		#endregion Methods
	}

	#endregion EmbeddableEditorButtonUIElementBase
}
