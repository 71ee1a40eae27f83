using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The UI element associated with the mask char body 
	/// </summary>
	public class EditAreaUIElement : UIElement
	{
		/// <summary>
		/// offset for the sections... 
		/// so that sections get moved right
		/// </summary>
		private int sectionsOffset = 0;

		/// <summary>
		/// Creates a new EditAreaUIElement instance.
		/// </summary>
		/// <param name="parent">The parent element</param>
		public EditAreaUIElement( UIElement parent ) : base( parent )
		{
		}

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.GetContext( typeof(EditorWithMask), true );
			}
		}

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement) this.GetAncestor( typeof(EditorWithMaskEmbeddableUIElement) );
			}
		}

        internal MaskInfo MaskInfo
        {
            get
            {
                if (null != this.MaskedEditEmbeddableElement)
                    return this.MaskedEditEmbeddableElement.MaskInfo; 
            
                return null;    //this should never happen if an element is being drawn
            }
        }

		/// <summary>
		/// Returns a calculated size of the element - ensure cache
		/// </summary>
		internal Size CalcSize()
		{
			SectionsCollection sections = this.MaskInfo.Sections;
			if ( sections == null )
				return Size.Empty;

			// make sure display char locations are dirty so they recalc
			this.MaskInfo.DirtyDisplayCharLocations();

			// Sum up the widths of the sections and take the largest height.
			//
			int w = 0;
			int h = 0;

			for ( int i = 0; i < sections.Count; i++ )
			{
				SectionBase section = sections[ i ];
				
				Size sectionSize = section.CalcSize();

				w += sectionSize.Width;
				if ( h < sectionSize.Height )
					h = sectionSize.Height;
			}

			// provide some offset so that the first and last characters fit
			// into the mask body 
			//
			sectionsOffset = (int)Math.Round( h / 7.0 );
			return new Size( sectionsOffset + w, h );
		}

		/// <summary>
		/// Lays out the sections in the element.
		/// </summary>
		protected override void PositionChildElements()
		{
			if ( this.MaskedEdit == null )
				return;

			// NOTE: keep the "is null" so we can early out if the MaskInfo was
			// invalidated due to a mask settings change
			SectionsCollection sections = this.MaskedEditEmbeddableElement.MaskInfo != null ?
				this.MaskedEditEmbeddableElement.MaskInfo.Sections : null;

			if ( sections == null )
				return;

			UIElementsCollection oldChildElements = this.ChildElements;
			// Nulling the collection makes ChildElements start empty; old section elements are
			// reused through ExtractExistingElement.
			this.childElementsCollection = null;

			// Compare the collections and add any elements to added, and remove any left from removed.
			Rectangle rect = RectInsideBorders;

			// Provide an offset for the sections uielement
			//
			rect.X += sectionsOffset;
			rect.Width -= sectionsOffset;

			// Capacity is one more than the section count.
			UIElementsCollection comparedElements = new UIElementsCollection( 1 + sections.Count );

			for ( int i = 0; i < sections.Count; i++ )
			{
				SectionBase section = sections[ i ];
				// An element is taken from the old list even when this section gets none; it is
				// then dropped with the leftovers.
				SectionUIElement sectionUIElement = (SectionUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( SectionUIElement ), true );

				Size sectionSize = section.CalcSize();
				int sectionWidth = sectionSize.Width;
				// Don't create a ui element for a section without width unless
				// the mask is being edited and has focus.
				//
				if ( sectionWidth != 0 || this.MaskInfo.IsBeingEditedAndFocused )
				{
					if ( sectionUIElement == null )
						sectionUIElement = new SectionUIElement( this, section );
					else
						sectionUIElement.Initialize( section );
					sectionUIElement.Rect = new Rectangle( rect.X, rect.Y, sectionWidth, rect.Height );

					// advance the horiz posn by section's width
					rect.Offset( sectionWidth, 0 );
					
					comparedElements.Add( sectionUIElement );
				}
			}

			// Determine which elements to add. We are going to add them
			// in reverse order so we can use a forward for loop to compare the 
			// elements and then remove them from the child element collection.
			//
			for ( int i = comparedElements.Count - 1; i >= 0; i-- )
			{
				if ( comparedElements[ i ] != null )
					this.ChildElements.Add( comparedElements[ i ] );
			}

			// Clear whatever is left over in that we are removying whatever
			// is left over.
			//
			oldChildElements.Clear();
		}

		/// <summary>
		/// Empty override so the UIElement base won't resolve any appearance for this element.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
		}

		/// <summary>
		/// Empty override so the UIElement base won't do anything about the backcolor.
		/// We don't need a backcolor for a text sections uielement area -- got to be an image background or nothing.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}
		/// <summary>
		/// Empty override so the UIElement base won't do anything about the image background.
		/// We don't need an image background for a text sections uielement area 
		/// -- got to be backcolor or nothing.
		/// </summary>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}


		/// <summary>
		/// The border style of the element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

	}
}
