using System;

namespace Infragistics.Win
{
    #region ButtonWithTextUIElementBase Class

    /// <summary>
    /// Base class for button UI elements that have text.
    /// </summary>
    public abstract class ButtonWithTextUIElementBase : ButtonUIElementBase
    {
        #region Member Variables

        /// <summary>
        /// The element that contains the text.
        /// </summary>
        protected TextUIElement	textElement						= null;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonWithTextUIElementBase"/> class.
        /// </summary>
        /// <param name="parent">The parent element for this element.</param>
        protected ButtonWithTextUIElementBase( UIElement parent ) : base( parent ) 
		{
		}

        #endregion Constructor

        #region TextRect

        /// <summary>
        /// Rectangle where the text fits.
        /// </summary>
        public abstract System.Drawing.Rectangle TextRect { get; }

        #endregion TextRect

        #region InitAppearance

        /// <summary>
        /// Initializes the data of the appearance.
        /// </summary>
        /// <param name="appearance">The appearance to be initialized.</param>
        /// <param name="requestedProps">Flags identifying the properties to get.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// If text alignment is not set then default to center. This is so that
			// the text aligns the same way Windows button control aligns it..
			//
			if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign )
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				// Applied before the base call so the centered default wins. Clearing the flag
				// marks TextHAlign as resolved, so base.InitAppearance is not asked for it again.
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			// Same rule as the horizontal case: default to Middle only when the appearance has no
			// value of its own.
			if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign )
				&& !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}

			// Must run last; any property still flagged in requestedProps is resolved by the base
			// chain.
			base.InitAppearance( ref appearance, ref requestedProps );
		}

        #endregion InitAppearance

        #region PositionChildElements
        /// <summary>
        /// Position and size all child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            // Rebuilt from scratch on every layout pass. With no text element the button ends up
            // with no child elements at all.
            if ( this.childElementsCollection != null )
                this.childElementsCollection.Clear( );
            // --------------------------------------------------------------------------
            if ( null == this.textElement )
                return;

            this.ChildElements.Add( this.textElement );
            // TextRect is computed per derived class, so the text element is sized only after it
            // has been added.
            this.textElement.Rect = this.TextRect;
            // --------------------------------------------------------------------------
        }
        #endregion PositionChildElements

        #region OnClick
        /// <summary>
        /// Processes a click.
        /// </summary>
        protected internal override void OnClick( )
        {
            // The click event fires only while the left button is down; other buttons are ignored.
            if ( this.leftButtonDown )
                this.FireClickEvent( );
        }
        #endregion OnClick

        #region Text
        
        /// <summary>
        /// The text that appears on the button.
        /// </summary>
        public string Text
		{
			get
			{
				// With no text element the getter returns null, not an empty string.
				if ( this.textElement != null )
					return this.textElement.Text;
				else
					return null;
			}

			set
			{
				// Setting null discards the text element. Vertical and the alignments then read as
				// their defaults, and later sets to them are ignored until text is assigned again.
				if ( value == null )
					this.textElement = null;
				else
				{
					// The element is created on the first non-null assignment and reused after
					// that.
					if ( this.textElement == null )
						this.textElement = new TextUIElement( this, value );
					else
						this.textElement.Text = value;
				}

				// There is no need to reposition child elements here since child elements will get
				// repositioned at the next repositioning of child elements. We are setting this just 
				// to be safe.
				//
				this.childElementsCollectionDirty = true;

				// The repaint is skipped while the parent is drawing.
				if ( !this.Parent.IsDrawing )
					this.Invalidate( false );
			}
		}

        #endregion Text

        #region Vertical

        /// <summary>
        /// Determines if the text should be drawn vertically.
        /// </summary>
        public bool Vertical
		{
			get
			{
				if ( this.textElement != null )
					return this.textElement.Vertical;
				else
					return false;
			}

			set
			{
				// Only stored on the text element, so setting this before Text has no effect;
				// assign Text first.
				if ( this.textElement != null )
				{
					this.textElement.Vertical = value;

					// There is no need to reposition child elements here since child elements will get
					// repositioned at the next repositioning of child elements. We are setting this just 
					// to be safe.
					//
					this.childElementsCollectionDirty = true;

					if ( !this.Parent.IsDrawing )
						this.Invalidate( false );
				}
			}
		}

        #endregion Vertical

        #region TextHAlign

        /// <summary>
        /// The horizontal alignment the text should have.
        /// </summary>
        public HAlign TextHAlign
		{
			get
			{
				if (null != this.textElement)
					return this.textElement.TextHAlign;

				return HAlign.Default;
			}
			set
			{
				// No-op when there is no text element or the value is unchanged. An undefined
				// value is therefore rejected only when it would actually be applied.
				if (	null != this.textElement
					&&	this.textElement.TextHAlign != value )
				{
					if (!Enum.IsDefined(typeof(HAlign), value))
						throw new ArgumentException();

					this.textElement.TextHAlign = value;

					// There is no need to reposition child elements here since child elements will get
					// repositioned at the next repositioning of child elements. We are setting this just 
					// to be safe.
					//
					this.childElementsCollectionDirty = true;

					if (!this.Parent.IsDrawing)
						this.Invalidate();
				}
			}
		}

        #endregion TextHAlign

        #region TextVAlign

        /// <summary>
        /// The vertical alignment the text should have.
        /// </summary>
        public VAlign TextVAlign
		{
			get
			{
				if (null != this.textElement)
					return this.textElement.TextVAlign;

				return VAlign.Default;
			}
			set
			{
				// Same rule as TextHAlign: validated and applied only when a text element exists
				// and the value differs.
				if (	null != this.textElement
					&&	this.textElement.TextVAlign != value )
				{
					if (!Enum.IsDefined(typeof(VAlign), value))
						throw new ArgumentException();

					this.textElement.TextVAlign = value;

					// There is no need to reposition child elements here since child elements will get
					// repositioned at the next repositioning of child elements. We are setting this just 
					// to be safe.
					//
					this.childElementsCollectionDirty = true;

					if (!this.Parent.IsDrawing)
						this.Invalidate();
				}
			}
		}

        #endregion TextVAlign
    }

    #endregion ButtonWithTextUIElementBase Class
}
