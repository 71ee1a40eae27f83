using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win
{
    #region EmbeddableImageRendererUIElement

    /// <summary>
    /// The UI element used by an <see cref="EmbeddableImageRenderer"/> to display its image.
    /// </summary>
    public class EmbeddableImageRendererUIElement : EmbeddableUIElementBase
    {
		#region Private Vars

		// keep track of the owner's last value so we can dirty the
		// child element if it changes
		private object lastOwnerVal	= null;

		#endregion //Private Vars

		#region Constructor

        /// <summary>
        /// Constructor. Initializes a new instance of <see cref="EmbeddableImageRendererUIElement"/>.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="owner">The <see cref="EmbeddableEditorOwnerBase"/> passed in.</param>
        /// <param name="editor">The <see cref="EmbeddableEditorBase"/> passed in.</param>
		/// <param name="ownerContext">The owner context object.</param>
        /// <param name="includeEditElements">Determines whether or not to include the edit elements in the UI.</param>
        /// <param name="reserveSpaceForEditElements">Determine whether to reserve space for edit elements such as crenelated buttons and the spin up/down buttons.</param>
		/// <param name="drawOuterBorders">Whether to draw outer borders.</param>
		/// <param name="isToolTip">Whether the UIElement is a ToolTip.</param>
        public EmbeddableImageRendererUIElement(UIElement parentElement, 
            EmbeddableEditorOwnerBase owner, 
            EmbeddableEditorBase editor, 
			object ownerContext,
            bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
        {
        }
		#endregion //Constructor

		#region Private Methods

		#region InitParent
		internal void InitParent(UIElement parent)
		{
			this.parentElement = parent;
		}
		#endregion //InitParent
		
		#endregion //Private Methods

		#region Properties

		#region ImageRenderer

		internal EmbeddableImageRenderer ImageRenderer
		{
			get
			{
				// The cast throws if the element is used with an editor that is not an
				// EmbeddableImageRenderer.
				return (EmbeddableImageRenderer)this.Editor;
			}
		}
		#endregion //ImageRenderer


		#region DisplayStyle

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableEditorOwnerBase owner = this.Owner;
				object ownerContext = this.OwnerContext;

				// Without an owner the standard style is used.
				if (null != owner)
				{
					EmbeddableElementDisplayStyle val = owner.GetDisplayStyle(ownerContext);

					return val;
				}

				return EmbeddableElementDisplayStyle.Standard;
			}
		}
		#endregion //DisplayStyle

		#region DrawAsActive

		internal bool DrawAsActive
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;
				
				if (null == editor)
					return false;

				
				EmbeddableElementDisplayStyle itemDisplayStyle = this.DisplayStyle;

				// Only Office2000 and OfficeXP can look active; every other display style always
				// returns false.
				if ( EmbeddableElementDisplayStyle.Office2000 == itemDisplayStyle 
					|| EmbeddableElementDisplayStyle.OfficeXP == itemDisplayStyle )
				{
					bool drawAsActive = false;

					// An explicit True or False from the owner overrides hot tracking; only the
					// default value falls back to the mouse position.
					DefaultableBoolean drawAsActiveProp = this.Owner.DrawAsActive(this.OwnerContext);

					if (DefaultableBoolean.True == drawAsActiveProp)
						drawAsActive = true;
					else if (DefaultableBoolean.False == drawAsActiveProp)
						drawAsActive = false;
					else if ( this.Owner.IsHotTrackingEnabled( this.OwnerContext ) )
					{
						// Hover is judged on the editor's outer element when there is one, so
						// moving between its parts does not switch the active look.
						UIElement editorElement = this.GetAncestor(editor.GetEmbeddableElementType());
						if (null == editorElement)
							editorElement = this;
						if (editorElement is EmbeddableUIElementBase)
						{
							if (((EmbeddableUIElementBase)editorElement).IsMouseOverElement)
								drawAsActive = true;
						}
						else
						{
							// Elements that are not embeddable elements do not track hover, so the
							// live mouse position is tested instead.
							Point pt = Control.MousePosition;
							Control ctl = this.Owner.GetControl(this.OwnerContext);
							if ( null != ctl && !ctl.IsDisposed )
							{
								// Control.MousePosition is in screen coordinates and must be
								// converted before it is tested against the client-relative
								// ClipRect.
								pt = ctl.PointToClient(pt);
								if (editorElement.ClipRect.Contains(pt))
									drawAsActive = true;
							}
						}
					}
					return drawAsActive;
				}

				return false;
			}
		}
		#endregion //DrawAsActive
		
		#endregion //Properties

		#region Base class overrides

		#region ClipSelf
		/// <summary>
		/// If true then this element's clip region excludes other elements that may be overlapping it.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				return true;
			}
		}
		#endregion // ClipSelf
		
		#region GetContext
		/// <summary>
		/// Overridden. Retrieves an object that is an instance of or derived from a given Type from items associated with the element.
		/// </summary>
		/// <param name="type">The type of object to retrieve</param>
		/// <param name="checkParentElementContexts">If true then recursively checks the parent chain of elements to find the object</param>
		/// <returns>An object or null</returns>
		public override object GetContext( Type type, bool checkParentElementContexts )
		{
			
			// A null type, the renderer type itself, or any base class of it returns the renderer.
			// Interfaces the renderer implements fail IsSubclassOf and fall through to the base
			// lookup.
			if ( null == type ||
				typeof( EmbeddableImageRenderer ) == type ||
				typeof( EmbeddableImageRenderer ).IsSubclassOf( type ) )
			{
				if ( null != this.ImageRenderer )
					return this.ImageRenderer;
			}

			return base.GetContext( type, checkParentElementContexts );
		}
		#endregion //GetContext
		
		#region InitAppearance
		/// <summary>
		/// Initializes the passed in AppearanceData structure with the appropriate property values based on the specified request flags
		/// </summary>
		/// <param name="appData">The appearance structure instance to initialize</param>
		/// <param name="requestedProps">A reference to the flags for properties being requested</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			if (this.IsToolTip)
			{
				if (AppearancePropFlags.BackColor       == (requestedProps & AppearancePropFlags.BackColor))
					appData.BackColor		= SystemColors.Info;

				if (AppearancePropFlags.ForeColor       == (requestedProps & AppearancePropFlags.ForeColor))
					appData.ForeColor		= SystemColors.InfoText;

				// Turn off the properties resolved above and those that aren't applicable in tooltips           
				requestedProps &= ~AppearancePropFlags.ForeColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
				requestedProps &= ~AppearancePropFlags.Cursor;
			}

			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			// The tooltip colors are set and their flags cleared before this call, so the resolved
			// appearance cannot replace them.
			this.ImageRenderer.ResolveAppearance( ref appData, ref requestedProps, this.Owner, this.OwnerContext );

			// Applied after resolving so the OfficeXP highlight border always wins; clearing the
			// flag stops later resolution from replacing it.
			if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle )
			{
				appData.BorderColor = SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}
		#endregion //InitAppearance

		#region PositionChildElements
		/// <summary>
		/// Called when child elements need to be positioned within the metriccontainer embeddable element. Overridden.
		/// </summary>
		protected override void PositionChildElements()
		{
			EmbeddableImageRenderer editor = this.ImageRenderer;
			
			// get an existing ImageUIElement if there is one
			ImageUIElement imageElem = (ImageUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof(ImageUIElement), true );
			
			// clear out any existing child elements
			this.ChildElements.Clear();

			// if we didn't get an ImageUIElement from the child collection,
			// create a new one
			if ( null == imageElem )
				imageElem = new ImageUIElement( this, null );
				
			// the image fills the element, but doesn't overlap the border
			Rectangle imageRect = this.RectInsideBorders;
		
			Size customPadding = Size.Empty;

			// Padding is taken off each side. For example, a 100x40 rect with padding 3x2 becomes
			// 94x36, offset by 3 and 2.
			if (this.Owner.GetPadding(this.OwnerContext, out customPadding))
				imageRect.Inflate(-customPadding.Width, -customPadding.Height);

			
			imageElem.Rect = imageRect;
			// Default for an image whose size is unknown or zero; the switch below only runs for
			// an image with a positive width and height.
			imageElem.Scaled = true;

			// Set the Image here before we apply the appearance which may touch
			// the image on the image element. For example the DrawBorderShadow
			// may try to access Image's size which would be null.
			//
			Image image = imageElem.Image;

			// get the value of the image from the editor
			if ( null != this.Owner )
			{
				object newDataValue = this.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);

				// This is a reference comparison on object, so a boxed value type read again
				// compares unequal on every pass and the image is rebuilt each time; an unchanged
				// reference keeps the image already on the child element.
				if ( this.lastOwnerVal != newDataValue )
				{
					// try to convert to an image if necessary
					image = this.ImageRenderer.GetImage( this.Owner, this.OwnerContext );

					if ( null == image )
						image = editor.DefaultImage;

					// save the value to compare on the next pass
					this.lastOwnerVal = newDataValue;
				}
			}
            
			imageElem.Image = image;

			// set the transparent color if we have one
			Color transparentColor = editor.TransparentColor;
			
			// The renderer's own transparent color takes precedence; the owner is asked only when
			// the renderer has none.
			if ( transparentColor.IsEmpty )
				transparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );

			// A color with alpha 0 is already transparent, so no color map is built for it.
			if ( !transparentColor.IsEmpty && transparentColor.A != 0 )
			{
				ColorMap colorMap = new ColorMap();
				colorMap.OldColor = transparentColor;
				colorMap.NewColor  = System.Drawing.Color.Transparent;
			
				imageElem.ColorMaps= new ColorMap[]{colorMap};
			}
			else
				imageElem.ColorMaps = null;

			// use the image element's image since it may have changed
			Size imageSize = image != null ? image.Size : Size.Empty;

			// if the image width is greater than zero take the size from the image
			if (null != image && imageSize.Width > 0 && imageSize.Height > 0)
			{
				imageElem.MaintainAspectRatio = editor.MaintainAspectRatio;

				imageElem.DrawBorderShadow    = editor.DrawBorderShadow;
				imageElem.BorderShadowColor   = editor.BorderShadowColor;
				imageElem.BorderShadowDepth   = editor.BorderShadowDepth;

				// set the image to scale by default
				switch ( editor.ScaleImage )
				{
					case Infragistics.Win.ScaleImage.Always:
						imageElem.Scaled = true;
						break;
        
					case Infragistics.Win.ScaleImage.Never:
						imageElem.Scaled = false;
						break;
        
					case Infragistics.Win.ScaleImage.OnlyWhenNeeded:
        
						// Handle the case when there is room to display the image and we should try to determine whether
						// to shrink the image or leave it alone.
            
						float hProportion = (float)imageRect.Width / ( (float) imageSize.Width + (editor.DrawBorderShadow ? editor.BorderShadowDepth : 0) ) ;

                
						// Check the horizontal proportion. If the image will fit in the width
						// available without shrinking, use the vertical proportion to determine
						// whether we need to shrink the image in that direction
						if ( hProportion > 1 )
						{
							// A ratio of exactly 1 counts as not fitting and turns scaling on. For
							// example, a 20-pixel-high area and a 30-pixel image give 0.67, so the
							// image is scaled.
							float vProportion = (float)imageRect.Height / ( (float)imageSize.Height + (editor.DrawBorderShadow ? editor.BorderShadowDepth : 0) );
                
							// if the image will fit vertically without scaling then disable scaling
							if ( vProportion > 1 )
								imageElem.Scaled = false;
							else
								imageElem.Scaled = true;
						}
						else
						{
							imageElem.Scaled = true;
						}
						break;
				}
			}

			if(imageElem != null)
			{
				imageElem.Rect = imageRect;

                this.ChildElements.Add(imageElem);
			}
		}
		#endregion //PositionChildElements

		#region IsDataFullyVisible
		/// <summary>
		/// Returns whether the data of the element is fully visible.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				return true;
			}
		}
		#endregion //IsDataFullyVisible
		
		#region OnBeforeDraw
		/// <summary>
		/// Notification that the element is about to be drawn
		/// </summary>
		/// <remarks>
		/// <p class="body">The OnPrepareToDraw method is called by the element's <see cref="UIElement.Draw()"/> method just before the <see cref="UIElement.DrawBackColor"/>, and <see cref="UIElement.DrawBorders"/> methods are called for an element.</p>
		/// </remarks>
		protected override void OnBeforeDraw()
		{
			// compare the editor's value to the one last
			// used to create the image. If it's changed
			// out image is dirty
			if ( null != this.Owner )
			{
				object newOwnerVal = this.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);

				// Uses the same reference test as PositionChildElements, so the children are
				// dirtied only when that method would also load a different image.
				if ( this.lastOwnerVal != newOwnerVal )
				{
					this.DirtyChildElements( false );
				}
			}

			// let the base class do its thang
			base.OnBeforeDraw();
		}

		#endregion //OnBeforeDraw

		#region OnAfterDraw
		/// <summary>
		/// Called after the element is drawn
		/// </summary>
		/// <param name="defaultDrawParams">The default UIElementDrawParams instance that is passed into each element's DrawParams method before the element is drawn.</param>
		/// <remarks>
		/// <p class="body">The OnAfterDraw method is called by the element's <see cref="UIElement.Draw()"/> method after the DrawBackColor, DrawBorders and DrawImage methods are called for the element.</p>
		/// </remarks>
		protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
		{
			// paint the base element
			base.OnAfterDraw(ref defaultDrawParams);
		}
		#endregion //OnAfterDraw

		#region OnMouseEnter
		/// <summary>
		/// Called when the mouse enters the element
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			// always call the base class method first
			base.OnMouseEnter();

			// dirty the child element so the appearance is
			// updated for the new mouse state
			this.DirtyChildElements();
		}
		#endregion //OnMouseEnter
			
		#region OnMouseLeave
		/// <summary>
		/// Called when the mouse leaves the element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			// always call the base class method first
			base.OnMouseLeave();

			// dirty the child element so the appearance is
			// updated for the new mouse state
			this.DirtyChildElements();
		}
		#endregion //OnMouseLeave

		#region DrawBackColor
		// Drawing shadows and background color over other contents slows down drawing.
		// Overrode DrawBackColor and did not do anything if the highest level embeddable
		// element is not this one.
		//
		/// <summary>
		/// Draws the background color of the element. 
		/// </summary>
		/// <param name="drawParams"></param>
		/// <remarks>
		/// <p class="body">The <b>DrawBackColor</b> method is called to draw the background color of an element. It is called from the <see cref="UIElement.Draw()"/> method after the the <see cref="UIElement.OnPrepareToDraw"/> method is called. It uses the element's <see cref="UIElement.BackColor"/> property to determine the background color.</p>
		/// <p class="body">If the <b>BackColor</b> is <see cref="Color.Transparent"/>, then the background is not drawn. If the <b>Origin</b> <see cref="Rectangle.IsEmpty"/>, the background is drawn across the element's entire <see cref="UIElement.Rect"/>. Otherwise it is drawn based on the specified <b>Origin</b>.</p>
		/// </remarks>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Background is painted only when the editor's top element resolves to this element,
			// so a nested renderer does not paint over its container's background.
			if ( this.HighestLevelEmbeddableElement != this )
				return;

			base.DrawBackColor( ref drawParams );
		}
		#endregion //DrawBackColor

		#region BorderStyle

		/// <summary>
		/// Overridden. Determines the border style of the element.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				if ( !this.DrawOuterBorders )
					return UIElementBorderStyle.None;

				EmbeddableEditorBase editor = this.Editor;
				if (null == editor)
					return UIElementBorderStyle.None;

				// Only the element type the editor itself creates draws outer borders; when this
				// element is nested inside another editor element, that outer element owns the
				// border.
				if ( this.GetType() != editor.GetEmbeddableElementType() )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle itemDisplayStyle = 
					this.DisplayStyle;

				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

				if ( EmbeddableElementDisplayStyle.Standard == itemDisplayStyle )
				{
					if (!this.Owner.GetBorderStyle(this.OwnerContext, out borderStyle))
						borderStyle = UIElementBorderStyle.None;
				}
				else if (EmbeddableElementDisplayStyle.Office2000 == itemDisplayStyle
					|| EmbeddableElementDisplayStyle.OfficeXP == itemDisplayStyle
					|| EmbeddableElementDisplayStyle.Office2003 == itemDisplayStyle )
				{
					// DrawAsActive is false for Office2003, so in that style the border stays
					// None.
					if (this.DrawAsActive)
						borderStyle = EmbeddableElementDisplayStyle.Office2000 == itemDisplayStyle ?
							UIElementBorderStyle.Inset : UIElementBorderStyle.Solid;
				}
                 
				return borderStyle;
			}
		}

		#endregion //BorderStyle

		#region HighestLevelEmbeddableElement
		internal EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				EmbeddableUIElementBase editorElement = null;

				editorElement = this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase;

				return editorElement;
			}
		}
		#endregion // HighestLevelEmbeddableElement

		#endregion //Base class overrides
    }

	#endregion //EmbeddableImageRendererUIElement
}
