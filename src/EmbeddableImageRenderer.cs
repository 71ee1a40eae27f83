using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win
{
    #region EmbeddableImageRenderer

    /// <summary>
    /// An <see cref="EmbeddableEditorBase"/> derived class that is responsible for rendering an image.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// Like all embeddable editors, <see cref="EmbeddableImageRenderer"/> has a <b>GetEmbeddableElement</b>
    /// method that returns an <b>UIElement</b>. The UIElement in turn has a
    /// <b>PositionChildElements</b> method that adds and positions all the UI elements that it needs
    /// to display itself. In this case, it adds an <see cref="ImageUIElement"/> to the
    /// collection of child elements. Those child elements in turn paint themselves within the
    /// element's DrawChildElements method.
    /// </p>
    /// <p class="body">
    /// <b>Note</b> that deriving from <see cref="EmbeddableImageRenderer"/> to extend its capabilities
    /// would typically involve either deriving from the <see cref="EmbeddableImageRendererUIElement"/>
    /// and hooking that up through an override of the <b>GetEmbeddableElement</b>, or customizing
    /// the behavior of its child elements. This would mainly involve customizing the UI element's
    /// PositionChildElements method and possibly the image element's DrawElement method, depending of
    /// course on what behaviors or features are being changed.
    /// </p>
    /// </remarks>
	public class EmbeddableImageRenderer : EmbeddableEditorBase
	{
		#region Private Vars (as constructed)

		private System.Drawing.Image     defaultImage            = null;
		private System.Drawing.Color     transparentColor        = System.Drawing.Color.Empty;
		private Infragistics.Win.ScaleImage          scaleImage              = Infragistics.Win.ScaleImage.OnlyWhenNeeded;
		private bool            maintainAspectRatio     = true;
		private bool            drawBorderShadow        = true;
		private System.Drawing.Color     borderShadowColor       = XPThemes.Button.GetThemeSystemColor( SystemColor.Highlight );
		/// <summary>
		/// Default depth 6. While DrawBorderShadow is true, GetSize adds 6 to both width and
		/// height.
		/// </summary>
		private Byte            borderShadowDepth       = 6;

		#endregion //Private Vars

        #region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableImageRenderer"/> class.
		/// </summary>
		public EmbeddableImageRenderer( ) 
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableImageRenderer"/> class.
		/// </summary>
		/// <param name="defaultOwner">An <see cref="EmbeddableEditorOwnerBase"/> that is referenced as the default
		/// owner from which certain default properties may come for display purposes.</param>
        public EmbeddableImageRenderer( EmbeddableEditorOwnerBase defaultOwner ) : base(defaultOwner)
        {
        }

        #endregion //Constructors 

		#region Private/Internal Methods

		#region ResolveAppearance
		
		internal void ResolveAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedFlags,
			EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			// With a null owner, appData and requestedFlags stay unchanged.
			if ( null != owner )
				owner.ResolveAppearance( ownerContext, ref appData, ref requestedFlags, EmbeddableEditorArea.Default, false, null );
		}
		
		#endregion //ResolveAppearance
        
        #region ThrowEditingNotSupported
        internal void ThrowEditingNotSupported()
        {
            // Every editing member throws this, so a caller fails at once instead of getting a
            // value.
            throw new NotSupportedException( "EmbeddableImageRenderer does not support editing." );
        }
        #endregion //ThrowEditingNotSupported

        #region GetImage
        internal System.Drawing.Image GetImage( EmbeddableEditorOwnerBase owner, object ownerContext)
		{
            // The owner's value goes through the DataFilter first, so a filter can turn any value
            // into an Image or a byte array.
            object val = this.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, owner, ownerContext);

            return this.GetImage(val);
		}

        internal System.Drawing.Image GetImage(object val)
        {
			// An Image is returned as is, the same instance the owner holds. GetSize never
			// disposes it.
			if ( val is System.Drawing.Image )
				return (System.Drawing.Image)val;
			else if ( val is Byte[] )
			{
				Byte[] buffer = (Byte[])val;
				System.Drawing.Image image = null;
				MemoryStream memStream = null;

				// Every failure in here is swallowed and null is returned. An empty array throws
				// on buffer[0] and a one-byte array on buffer[1], so both end as null without the
				// whole buffer being tried.
				try
				{
					// Check for the existance of a 0x15 0x1c header at the beginning
					// of the buffer. If we find it then strip it off before attempting
					// to deserialize it as an image.
					//
					// skip past the header. It may either be 78 bytes or 71 bytes
					// depending on whether it was serialized with a byte counting
					// prefix
					//
					if ( buffer[0] == 0x15 && buffer[1] == 0x1c)
					{
						try
						{
							// The 78-byte header is tried first. For a buffer shorter than 78
							// bytes the count is negative, the MemoryStream constructor throws,
							// and the 71-byte attempt follows.
							memStream = new MemoryStream(buffer, 78, buffer.Length - 78);

							image = System.Drawing.Image.FromStream(memStream);
						}
							// Added an additional Catch because for some Cultures--like Arabic--the
							// header is a little different and the image loads but contains nothing
						catch(Exception)
						{
							try
							{
								// clean up the previous stream
								if ( null != memStream )
									memStream.Close();

								// Second attempt, after a 71-byte header. If it also fails, image
								// stays null and the whole buffer is tried below.
								memStream = new MemoryStream(buffer, 71, buffer.Length - 71);
								image = System.Drawing.Image.FromStream(memStream);
							}
							catch (Exception )
							{
							}
						}
					}

					// Also reached when the header check did not match, so a buffer without the
					// header is read whole.
					if ( null == image )
					{
						// clean up the previous stream
						if ( null != memStream )
							memStream.Close();

						// Whole-buffer attempt. An exception here goes to the outer catch, and
						// null is returned.
						memStream = new MemoryStream(buffer);
						image = System.Drawing.Image.FromStream(memStream);
					}

				}
				catch (Exception )
				{
				}
				finally
				{
					// clean up unless the loaded image still depends on the stream
					if ( null != memStream && null == image )
						memStream.Close();

					// Only the local reference is dropped. A loaded image keeps using its stream,
					// as Image.FromStream requires the stream to stay open for the image's
					// lifetime.
					memStream = null;
				}

				return image;
			}

			// Any value that is neither an Image nor a byte array, null included, renders as no
			// image.
			return null;
        }

		#endregion //GetImage
		
		#endregion //Private/Internal Methods

		#region Base Class Overrides

        #region CanFocus
        /// <summary>
        /// override - Not supported
        /// </summary>
		public override bool CanFocus
		{
			get
			{
                // Never focusable. Focus below also always refuses.
                return false;
            }
		}
        #endregion //CanFocus

        #region Focused
		/// <summary>
        /// override - Not supported
        /// </summary>
        public override bool Focused
		{
			get
			{
				return false;
            }
		}
		#endregion //Focused

        #region Value
        /// <summary>
        /// override - Not supported
        /// </summary>
        public override object Value
		{
			get
			{
                // The return after the throw is never reached; it only satisfies the compiler.
                this.ThrowEditingNotSupported();
                return null;
            }
			set
			{
                this.ThrowEditingNotSupported();
            }
        }
        #endregion //Value

        #region CurrentEditText
        /// <summary>
        /// override - Not supported
        /// </summary>
        [Browsable(false)]
		public override string CurrentEditText
		{
			get
			{
                this.ThrowEditingNotSupported();
                return null;
            }
		}
        #endregion //CurrentEditText

        #region IsValid
        /// <summary>
        /// override - Not supported
        /// </summary>
        public override bool IsValid
		{
			get
			{
                this.ThrowEditingNotSupported();
                return false;
            }
		}
		
		#endregion //IsValid

        #region Focus

        /// <summary>
		/// override - Not supported
		/// </summary>
        /// <returns></returns>
		public override bool Focus()
		{
            return false;
        }
        #endregion //Focus	
	
        #region CanEditType
		/// <summary>
		/// Determines whether the <see cref="EmbeddableImageRenderer"/> can be used to edit the specified type
		/// </summary>
        public override bool CanEditType(System.Type type)
		{
            // False for every type, so this editor is never chosen to edit a value.
            return false;
        }
		#endregion //CanEditType	
		
        #region CanRenderType
		/// <summary>
		/// Determines whether the <see cref="EmbeddableImageRenderer"/> can be used to display the specified type
		/// </summary>
        public override bool CanRenderType( Type type )
		{
            // With a DataFilter every type is accepted, since GetImage reads the filtered value.
            // Without one, type must not be null, because IsSubclassOf is called on it.
            if (null != this.DataFilter)
                return true;

			// Image, any subclass of it such as Bitmap, and byte arrays: the types GetImage can
			// turn into an image.
			return typeof( System.Drawing.Image ) == type 
				|| type.IsSubclassOf( typeof( System.Drawing.Image ) )
				|| typeof( byte[] ) == type;
        }
		#endregion //CanRenderType

        #region GetSize

        /// <summary>
        /// Calculates the size of the control for the sepcified owner's value.
        /// </summary>
		/// <param name="owner">The owner instance</param>
		/// <param name="ownerContext">An optional context instance that relates to the request.</param>
		/// <param name="valueOnly">If true then just display the value and not any textual representation of it.</param>
		/// <param name="full">If true then return the size the display would have if text wasn't clipped.</param>
		/// <param name="includeBorders">If true then the size includes any borders that would be drawn.</param>
		/// <param name="maxTextWidth">If the <paramref name="valueOnly"/> and <paramref name="full"/> arguments are false, then the caller can supply a suggested maximum width.</param>
		/// <returns>The size of the control.</returns>
        public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxTextWidth )
        {
            // Example: no DefaultImage, full false, shadow on with depth 6, no borders and padding
            // 2 by 3 give 16+6+4 = 26 by 16+6+6 = 28.
            Size size = Size.Empty;
            
            if (null != this.DefaultImage)
                size = this.DefaultImage.Size;
            else
				size = new Size(16, 16);

            // Only a full measurement reads the value, which may mean decoding a byte array.
            // Otherwise the default size stands.
            if (full)
            {
                object val = this.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, owner, ownerContext);

                if (null != val)
                {
                    // The owner's Image is measured but not disposed, since it is the owner's own
                    // instance.
                    if (val is System.Drawing.Image)
                        size = ((Image)val).Size;
                    else
                    {
                        System.Drawing.Image image = this.GetImage(val);

                        if (null != image)
                        {
                            size = image.Size;
                            // The decoded image was created only for measuring, so it is disposed
                            // at once. If decoding failed, the default size is kept.
                            image.Dispose();
                        }
                    }
                }
            }

            if (this.DrawBorderShadow)
            {
                // The shadow adds its depth once to each dimension, not once per side.
                size.Width += this.BorderShadowDepth;
                size.Height += this.BorderShadowDepth;
            }

            #region Borders

			if (includeBorders)
			{
                UIElementBorderStyle borderStyle;

                // owner is used here and for padding below without a null check, so GetSize needs
                // a non-null owner.
                EmbeddableElementDisplayStyle itemDisplayStyle = owner.GetDisplayStyle(ownerContext);

                borderStyle = UIElementBorderStyle.None;

                // Standard asks the owner. Office2000 always means Inset, and any other display
                // style means Solid.
                if ( EmbeddableElementDisplayStyle.Standard == itemDisplayStyle )
                {
                    // A false return means the owner sets no border style, so no border is
                    // counted.
                    if (!owner.GetBorderStyle(ownerContext, out borderStyle))
						borderStyle = UIElementBorderStyle.None;
                }
                else if (EmbeddableElementDisplayStyle.Office2000 == itemDisplayStyle)
                    borderStyle = UIElementBorderStyle.Inset;
                else
                    borderStyle = UIElementBorderStyle.Solid;

				if (borderStyle != UIElementBorderStyle.None )
				{
					Control ctrl = owner.GetControl(ownerContext);
					bool	isFlatMode = false;

					// Flat mode comes from the control itself, or from the control of its main
					// element. Any other control leaves the style unchanged.
					if (ctrl is IUltraControl)
						isFlatMode = ((IUltraControl)ctrl).IsFlatMode;

					else if (ctrl is IUltraControlElement)
					{
						ControlUIElementBase element = ((IUltraControlElement)ctrl).MainUIElement;

						if (element != null && element.UltraControl != null)
							isFlatMode = element.UltraControl.IsFlatMode;
					}

					if (isFlatMode)
						borderStyle = DrawUtility.AdjustBorderStyle( borderStyle, isFlatMode );
				}

                // Widths of all four sides are added; for example, a one-pixel border adds 2 to
                // both width and height.
                UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(borderStyle, Border3DSide.All);

                size.Width  += widths.Left + widths.Right;
                size.Height += widths.Top + widths.Bottom;
            }
            #endregion //Borders	

            #region Add Padding

            Size customPadding = Size.Empty;

			if (owner.GetPadding(ownerContext, out customPadding))
			{
				// Padding applies to both sides, so it counts twice in each dimension.
				size.Width  += customPadding.Width * 2;
                size.Height += customPadding.Height * 2;
            }
            #endregion //Add Padding 
  
            // The custom size the editor
            //
            return size;
        }
		#endregion //GetSize	

        #region GetEmbeddableElementType

		/// <summary>
		/// Returns the type of the UI element that is used to display this instance.
		/// </summary>
		/// <remarks>This method should be overridden by derived classes that change the UI element that is used.
		/// Typically this will also include overriding the <see cref="EmbeddableEditorBase.GetEmbeddableElement">GetEmbeddableElement</see> method
		/// as well.
		/// </remarks>
        public override System.Type GetEmbeddableElementType()
        {
            return typeof(EmbeddableImageRendererUIElement);
        }
		#endregion //GetEmbeddableElementType

        #region GetEmbeddableElement

        /// <summary>
        /// Creates and initializes an <see cref="EmbeddableUIElementBase"/> used for displaying the editor's visual representation.
        /// </summary>
		/// <param name="parentElement">The parent element instance to which the newly created element will be added.</param>
		/// <param name="owner">An <see cref="EmbeddableEditorOwnerBase"/> object instance.</param>
        /// <param name="ownerContext">The owner context information.</param>
		/// <param name="includeEditElements">If true then the returned <see cref="EmbeddableUIElementBase"/> will include edit elements if the editor has any.</param>
		/// <param name="reserveSpaceForEditElements">if true, space will be reserved in the UI for the edit elements. Typically this is set to true when the edit elements are not visible because the cell/row is ActivationNoEdit mode but is within the accepted ranges.</param>
		/// <param name="drawOuterBorders">Specifies whether the borders associated with the editor's appearance are drawn  or not.</param>
		/// <param name="isToolTip">Whether the element is used to display a tooltip.</param>
        /// <param name="previousElement">The previously used element. The derived editors may optionally reuse existing elements and set the EmbeddableUIElementBase.Editor and EmbeddableUIElementBase.Owner properties and return them instead of creating a new element instance. Default implementation just returns null.</param>
		/// <returns></returns>
        public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, 
			object ownerContext, 
			bool includeEditElements, 
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip,
            EmbeddableUIElementBase previousElement)
        {
            EmbeddableImageRendererUIElement imageRendererElement = null;

            // Reuse requires the exact type. An element of a derived type is replaced by a new one
            // here.
            if (   previousElement != null &&
                   typeof(EmbeddableImageRendererUIElement) == previousElement.GetType()  )
            {
                imageRendererElement = (EmbeddableImageRendererUIElement)previousElement;
            }

            // A reusable element with another parent is not moved; a new element is created for
            // the given parent.
            if (imageRendererElement != null &&
                parentElement == imageRendererElement.Parent)
            {
                // Reinitializing with this editor and the new owner and context makes the old
                // element show the current value.
                imageRendererElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return imageRendererElement;
            }
            else
            {
                imageRendererElement = new EmbeddableImageRendererUIElement(parentElement, owner, this, ownerContext, 
                    includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
                return imageRendererElement;
            }
        }
        #endregion //GetEmbeddableElement

        #region IsInputKey
		/// <summary>
        /// Overridden. Returns a boolean indicating whether the specified value is an input key to the editor.
		/// </summary>
        /// <param name="keyDataArg">The key to test</param>
        /// <returns>True if the key is an input key to this editor</returns>
        public override bool IsInputKey(System.Windows.Forms.Keys keyDataArg)
        {
            // No key is an input key, since the renderer never edits.
            return false;
        }

		#endregion //IsInputKey

        #region SupportsSelectableText
        /// <summary>
        /// Returns a boolean indicating whether the editor is capable of displaying the
        /// <see cref="EmbeddableEditorBase.SelectionStart"/>, <see cref="EmbeddableEditorBase.SelectionLength"/> and <see cref="EmbeddableEditorBase.SelectedText"/> properties. Overridden.
        /// </summary>
        public override bool SupportsSelectableText
        {
            get
            {
                return false;
            }
        }
        #endregion //SupportsSelectableText

        #region OnDispose

        /// <summary>
        /// Disposes of the object.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        #endregion //OnDispose

        #region OnBeforeEnterEditMode
        /// <summary>
        /// Raised just before edit mode is entered. Editors may raise corresponding events here.
		/// To cancel entering edit mode set the cancel parameter to true. Overridden.
        /// </summary>
		/// <param name="cancel">True to cancel the operation</param>
        protected override void OnBeforeEnterEditMode( ref bool cancel )
        {
			// Throws instead of setting cancel, so any attempt to enter edit mode fails with
			// NotSupportedException.
			this.ThrowEditingNotSupported();
        }
        #endregion //OnBeforeEnterEditMode

		#endregion //Base Class Overrides

		#region Public Properties (EmbeddableImageRenderer)

			#region Behavioral

		/// <summary>
		/// Returns or sets a value indicating the color used to draw a shadow around the image.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used in conjuntion with the <see cref="BorderShadowDepth"/> property and the <see cref="DrawBorderShadow"/> to determine the appearance
		/// of a shadow of the border. At design/runtime you can set the <see cref="BorderShadowDepth"/> property for the thickness of the shadow and set the color of the 
		/// shadow with this property.
		/// </p>
		/// <p class="body">
		/// To turn the display (in)visibility of the border the <see cref="DrawBorderShadow"/> can be set to true to display the shadow and false to not display.
		/// </p>
		/// </remarks>
		public System.Drawing.Color BorderShadowColor
		{
			get
			{
				return this.borderShadowColor;
			}
			set
			{
				this.borderShadowColor = value;
			}
		}

		/// <summary>
		/// Determines the thickness of the shadow. The shadow is only shown when the <see cref="DrawBorderShadow"/> property is true.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used in conjuntion with the <see cref="BorderShadowDepth"/> property and the <see cref="DrawBorderShadow"/> to determine the appearance
		/// of a shadow of the border. At design/runtime you can set the <see cref="BorderShadowDepth"/> property for the thickness of the shadow and set the color of the 
		/// shadow with this property.
		/// </p>
		/// <p class="body">
		/// To turn the display (in)visibility of the border the <see cref="DrawBorderShadow"/> can be set to true to display the shadow and false to not display.
		/// </p>
		/// </remarks>
		public Byte BorderShadowDepth
		{
			get
			{
				return this.borderShadowDepth;
			}
			set
			{
				// As a Byte, the depth is limited to 0 through 255. A depth of 0 adds nothing in
				// GetSize.
				this.borderShadowDepth = value;
			}
		}

		/// <summary>
		/// Determines whether the shadow of the image should be drawn.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is used to indicate whether the UI element should draw a shadow.
		/// </p>
		/// <p class="body">
		/// Note: The appearance of the shadow is determined by the <see cref="BorderShadowDepth"/> property to determine the size of the shadow and the <see cref="BorderShadowColor"/> to 
		/// determine the color of the shadow.
		/// </p>
		/// </remarks>
		public bool DrawBorderShadow
		{
			get
			{
				return this.drawBorderShadow;
			}
			set
			{
				this.drawBorderShadow = value;
			}
		}

		/// <summary>
		/// Determines whether the aspect ratio of the image should be maintained.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property determines whether the aspect ratio of the image should be maintained.
		/// </p>
		/// <p class="body">
		/// Aspect ratio is the relationship between the image's height versus its width. This property determines whether the width and the
		/// height dimensions of the image should be the exact same proportion.
		/// </p>
		/// <p class="body"><b>For Example</b></p>
		/// <p class="body">
		/// if the image is originally a width of 16 by 16 pixels and the size of the UI element is stretch to 64 x 64 by the owner (a column width, 
		/// for example) then if this property is false then the element will also be stretched to a width of 64 x 64 which may cause the image to be blurry since it is not
		/// maintaining its original aspect ratio. However, if this property is true then the image will be drawn with a width of 64 x 64 with black spaces left around it
		/// which may look a little cleaner than a blurrier image.
		/// </p>
		/// <p class="body">
		/// Basically if this property is false, the image will stretch to fit the available space and if this property it true, the image will stay the same but black space
		/// will be added in to make sure the image still fits the available space correctly. 
		/// </p>
		/// </remarks>
		public bool MaintainAspectRatio
		{
			get
			{
				return this.maintainAspectRatio;
			}
			set
			{
				this.maintainAspectRatio = value;
			}
		}

		/// <summary>
		/// Determines when an image should be scaled and by how much it should scale.
		/// </summary>
		/// <seealso cref="Infragistics.Win.ScaleImage"/>
		/// <remarks>
		/// <para class="body">
		///	This property determines how the scaling should occur for an image. The three options are: <b><i>Always</i></b>, which will always 
		/// attempt to scale the image regardless of its size; <b><i>Never</i></b>, which will never attempt to scale the image, so if the image is bigger than the element
		/// it will be clipped; <b><i>OnlyWhenNeeded</i></b>, which will only attempt to scale and only bad enough so that the image fits in
		/// the entire image element.
		/// </para>
		/// </remarks>
		public Infragistics.Win.ScaleImage ScaleImage
		{
			get
			{
				return this.scaleImage;
			}
        
			set
			{
				if (this.scaleImage != value)
				{
					// Checked only when the value changes. An integer cast to the enum that names
					// no member throws InvalidEnumArgumentException, and the old value stays.
					if (!Enum.IsDefined(typeof(ScaleImage), value))
						throw new InvalidEnumArgumentException("ScaleImage", (int)value, typeof(ScaleImage));

					this.scaleImage = value;
				}
			}
		}

		/// <summary>
		/// The color that will be displayed as transparent.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		///	If a valid color is set, when the image is displayed all of the pixels that have that color
		/// will be displayed as transparent, meaning that whatever is behind that pixel will be drawn instead.
		/// </p>
		/// </remarks>
		public System.Drawing.Color TransparentColor
		{
			get
			{
				return this.transparentColor;
			}
			set
			{
				this.transparentColor = value;
			}
		}

		/// <summary>
		/// Image that will be displayed when the renderer can not find an associated image based on the data.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property allows you to set a default image for the renderer so that if it cannot find an image either
		/// because the data is null or the image is corrupt, it will instead display this default image.
		/// </p>
		/// </remarks>
		public System.Drawing.Image DefaultImage
		{
			get
			{
				return this.defaultImage;
			}
			set
			{
				this.defaultImage = value;
			}
		}

			#endregion //Behavioral

		#endregion //Public Properties

        #region Clone
        /// <summary>
        /// Creates a new instance of this EmbeddableEditor.
        /// </summary>
        /// <param name="defaultOwner">The EmbeddableEditorOwner that the newly created editor will use as its default owner.</param>
        public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
        {
            EmbeddableImageRenderer newEditor = new EmbeddableImageRenderer( defaultOwner );
			// The new editor takes this editor's settings through InitializeFrom.
			newEditor.InitializeFrom( this );

            return newEditor;
        }
        #endregion // Clone

        #region InitializeFrom

        /// <summary>
        /// Initializes the specified destination editor based on this editor. This gets called when the <i>Clone</i> method is called.
        /// </summary>
        /// <param name="source">Source who's property values are to be used when initilizing the destination editor.</param>
        protected override void InitializeFrom( EmbeddableEditorBase source )
        {
            base.InitializeFrom( source );
            
            // A source of another editor type contributes only the base settings.
            EmbeddableImageRenderer srcEditor = source as EmbeddableImageRenderer;
            
            if ( null == srcEditor )
                return;

            this.borderShadowColor = srcEditor.borderShadowColor;
            this.borderShadowDepth = srcEditor.borderShadowDepth;
            this.drawBorderShadow = srcEditor.drawBorderShadow;
            this.maintainAspectRatio = srcEditor.maintainAspectRatio;
            this.scaleImage = srcEditor.scaleImage;
            this.transparentColor = srcEditor.transparentColor;
        }

        #endregion // InitializeFrom 

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates and returns an <see cref="System.Windows.Forms.AccessibleObject"/>
		/// for the specified ui element.
		/// </summary>
		/// <param name="parent">The parent accessibility object instance.</param>
		/// <param name="owner">The owner for this instance so that the current property values
		/// may be obtained.</param>
		/// <param name="ownerContext">An optional context for when obtaining the current <i>owner</i> value.</param>
		/// <returns>A new <see cref="System.Windows.Forms.AccessibleObject"/> instance.</returns>
		/// <seealso cref="EmbeddableEditorBase.EmbeddableEditorAccessibleObject"/>
		public override AccessibleObject CreateAccessibilityInstance( 
			System.Windows.Forms.AccessibleObject parent, 
			EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return ( new EmbeddableImageRendererAccessibleObject( 
				parent, this, owner, ownerContext ) ).AccessibleObject;
		}

		/// <summary>
		/// Used by the CreateAccessibilityInstance method of an UltraEditor.
		/// This class helps access the specified UltraEditor.
		/// </summary>
		protected class EmbeddableImageRendererAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject
		{
			#region Constructor

			/// <summary>
			/// Initializes a new instance of <see cref="EmbeddableImageRendererAccessibleObject"/>.
			/// </summary>
			/// <param name="parent">The parent accessible object.</param>
			/// <param name="editor">The editor based on which the accessibility object is being created.</param>
			/// <param name="owner">The owner which uses the editor.</param>
			/// <param name="ownerContext">Owner context based on which the current property values
			/// may be obtained for the specified owner.</param>
			public EmbeddableImageRendererAccessibleObject( 
				System.Windows.Forms.AccessibleObject parent, 
				EmbeddableImageRenderer editor, EmbeddableEditorOwnerBase owner, 
				object ownerContext )
				: base( parent, editor, owner, ownerContext )
			{
			}

			#endregion // Constructor

			#region Base Class Overrides

			#region Role

			/// <summary>
			/// Overridden. Returns the <b>Graphic</b> associated with this object.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get
				{
					// Reported to accessibility clients as a graphic, since it only shows an
					// image.
					return AccessibleRole.Graphic;
				}
			}

			#endregion // Role

			#region Value

			/// <summary>
			/// Returns null since the editor doesn't help determine the value.
			/// </summary>
			public override string Value
			{
				get
				{
					// No text value is exposed, and setting one has no effect.
					return null;
				}
				set
				{
				}
			}

			#endregion // Value

			#endregion // Base Class Overrides
		}

		#endregion // CreateAccessibilityInstance
    }

    #endregion //EmbeddableImageRenderer
}
