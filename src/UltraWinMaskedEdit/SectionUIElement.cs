using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The UI element of a section of the mask; it lays out a <see cref="DisplayCharUIElement"/>
	/// for each display character of the section that is drawn.
	/// </summary>
	public class SectionUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SectionUIElement"/>.
		/// </summary>
		/// <param name="parent">The edit area element.</param>
		/// <param name="section">The section the element shows.</param>
		public SectionUIElement( EditAreaUIElement parent, SectionBase section ) : base( parent )
		{
			this.Initialize( section );
		}

		#endregion // Constructor

		#region Initialize

		internal void Initialize( SectionBase section )
		{
			// Child elements are dirtied only when the section changes, so calling this again with
			// the same section keeps the layout.
			if ( this.PrimaryContext != section )
			{
				this.PrimaryContext = section;
				this.DirtyChildElements( false );
			}
		}

		#endregion // Initialize

		#region Section

		/// <summary>
		/// The section the element shows.
		/// </summary>
		public SectionBase Section
		{
			get { return (SectionBase)this.PrimaryContext; }
		}

		#endregion // Section

		#region PositionChildElements

		/// <summary>
		/// Lays out the display characters of the section from left to right.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are detached here. Matching DisplayCharUIElements are reused from
			// them below, and whatever is left is cleared at the end.
			UIElementsCollection oldChildElements = this.childElementsCollection;
			this.childElementsCollection = null;

			SectionBase section = this.Section;
			MaskInfo maskInfo = null != section ? section.MaskInfo : null;

			// With no mask info, the element is left with no children.
			if ( null == maskInfo )
				return;

			Rectangle rect = this.RectInsideBorders;
			int charHeight = maskInfo.FontHeight;
			int x = rect.X;

			DisplayCharsCollection chars = section.DisplayChars;

			for ( int i = 0; i < chars.Count; i++ )
			{
				DisplayCharBase displayChar = chars[ i ];
				int width = section.GetCharWidth( displayChar );

				// Characters that draw nothing get no element, and x does not advance for them.
				if ( width <= 0 )
					continue;

				DisplayCharUIElement element = (DisplayCharUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( DisplayCharUIElement ), true );

				if ( null == element )
					element = new DisplayCharUIElement( this, displayChar );
				else
					element.Initialize( displayChar );

				// Characters are laid left to right at their measured widths, each as tall as the
				// element. For example, widths 7 and 7 from x = 10 give 10 and 17.
				element.Rect = new Rectangle( x, rect.Y, width, rect.Height );
				// The font height is passed separately because it can differ from the height of
				// the rectangle.
				element.CharHeight = charHeight;

				this.ChildElements.Add( element );

				x += width;
			}

			if ( null != oldChildElements )
				oldChildElements.Clear();
		}

		#endregion // PositionChildElements

		#region Appearance and drawing

		/// <summary>
		/// Empty: the section has no appearance of its own.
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

		/// <summary>
		/// Returns <see cref="UIElementBorderStyle.None"/>.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		#endregion // Appearance and drawing
	}
}
