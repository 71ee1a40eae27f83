using System;
using System.ComponentModel;

using System.Collections;
using System.Diagnostics;
using System.Globalization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace Infragistics.Win
{

	#region EditorWithMaskEmbeddableUIElement

	/// <summary>
	/// The <see cref="UIElement"/> used to display an editor element that uses an internal <see cref="MaskedEditUIElement"/> for display purposes.
	/// </summary>
	/// <remarks>
	/// <para class="body">Use this UIElement as the base class in order to create a UIElement that will work with an EditorWithMask editor.</para>
	/// </remarks>
	public class EditorWithMaskEmbeddableUIElement : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonUIElementBase
	{
		#region Private Vars

		private MaskInfo														maskInfo = null;

		private MaskedEditUIElement												maskEditElement = null;

		private EditorWithMaskSpinButtonUIElement								maskSpinElement			= null;

		private bool															inPositionChildElements = false;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <b>EditorWithMaskEmbeddableUIElement</b>.
		/// </summary>
		/// <param name="parentElement">The parent UIElement</param>
		/// <param name="owner">The associated Owner</param>
		/// <param name="editor">The associated editor.</param>
		/// <param name="ownerContext">The associated <see cref="OwnerContext"/>.</param>
		/// <param name="includeEditElements">Specifies whether the element should include edit elements.</param>
		/// <param name="reserveSpaceForEditElements">Specifies whether space should be reserved for edit elements.</param>
		/// <param name="drawOuterBorders">Specifies whether the actually border should be drawn and whether edit elements should be drawn.</param>
		/// <param name="isToolTip">Specifies whether the element is being used for a tooltip..</param>
		public EditorWithMaskEmbeddableUIElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip ) : base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}

		#endregion Constructor

		#region InitParent

		internal void InitParent( UIElement parent )
		{
			this.parentElement = parent;
		}

		#endregion InitParent

		#region MaskedEdit

		internal EditorWithMask MaskedEdit
		{
			get
			{
				// The direct cast throws if the editor is not an EditorWithMask.
				return (EditorWithMask)this.Editor;
			}
		}

		#endregion MaskedEdit

		#region EditInfo

		internal Infragistics.Win.UltraWinMaskedEdit.EditInfo EditInfo
		{
			get
			{
				// Edit state exists only for the single element the editor is currently editing.
				// Every other element sharing the editor gets null.
				if ( this == this.MaskedEdit.MaskedEditElementBeingEdited )
					return this.MaskedEdit.EditInfo;
				return null;
			}
		}

		#endregion EditInfo

		#region MaskInfo

		internal Infragistics.Win.UltraWinMaskedEdit.MaskInfo MaskInfo
		{
			get
			{
				// Reading this property before the first draw forces a sync. When maskInfo is
				// null, IsSameMaskData returns false, so SyncOwnerInfo creates the instance.
				if ( this.maskInfo == null )
					this.OnBeforeDraw();
				return this.maskInfo;
			}
		}

		#endregion MaskInfo

		#region DisplayStyle

		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				EmbeddableEditorOwnerBase owner = this.Owner;
				object ownerContext = this.OwnerContext;
				
				// Without an owner the element behaves as Standard.
				if ( null != owner )
					return owner.GetDisplayStyle( ownerContext );
				else
					return EmbeddableElementDisplayStyle.Standard;

			}
		}

		#endregion DisplayStyle

		#region DrawAsActive

		internal bool DrawAsActive
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;
				if ( null == editor )
					return false;

				EmbeddableElementDisplayStyle style = this.DisplayStyle;

				// In Standard style the element is never drawn as active. Otherwise, an explicit
				// True or False from the owner wins, and Default falls back to hot tracking.
				if ( style != EmbeddableElementDisplayStyle.Standard )
				{
					bool drawAsActive = false;
					DefaultableBoolean ownerSetting = this.Owner.DrawAsActive( this.OwnerContext );

					if ( DefaultableBoolean.True == ownerSetting )
						drawAsActive = true;
					else if ( DefaultableBoolean.False == ownerSetting )
						drawAsActive = false;
					else if ( this.Owner.IsHotTrackingEnabled( this.OwnerContext ) )
					{
						// If no ancestor of the editor's element type exists, this element is
						// tested instead.
						UIElement embeddableElement = this.GetAncestor( editor.GetEmbeddableElementType( ) );
						if ( null == embeddableElement )
							embeddableElement = this;

						if ( embeddableElement is EmbeddableUIElementBase )
						{
							if ( ( (EmbeddableUIElementBase)embeddableElement ).IsMouseOverElement )
								drawAsActive = true;
						}
						else
						{
							Point mousePosition = Control.MousePosition;
							Control control = this.Owner.GetControl( this.OwnerContext );

							if ( null != control && ! control.IsDisposed )
							{
								// Control.MousePosition is in screen coordinates. It is converted
								// to client coordinates before being compared with ClipRect.
								mousePosition = control.PointToClient( mousePosition );
								if ( embeddableElement.ClipRect.Contains( mousePosition ) )
									drawAsActive = true;
							}
						}
					}

					return drawAsActive;
				}
				else
					return false;
			}
		}

		#endregion DrawAsActive

		#region GetImageAlignment

		internal void GetImageAlignment( out HAlign horz, out VAlign vert )
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
			this.InitAppearance( ref appData, ref requestedProps );

			// An unset alignment defaults to Left horizontally and Middle vertically.
			if ( appData.ImageHAlign == HAlign.Default )
				horz = HAlign.Left;
			else
				horz = appData.ImageHAlign;

			if ( appData.ImageVAlign == VAlign.Default )
				vert = VAlign.Middle;
			else
				vert = appData.ImageVAlign;
		}

		#endregion GetImageAlignment

		#region GetImage

		internal System.Drawing.Image GetImage()
		{
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.InitAppearance( ref appData, ref flags );

			// Only if the image has been set in the appdata draw it.
			//
			if ( appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				// An Image object is used directly. Any other image value is resolved through the
				// owner's image list, and a missing owner yields null.
				if ( appData.Image is System.Drawing.Image )
					return appData.Image as System.Drawing.Image;

				if ( null == this.Owner )
					return null;

				System.Windows.Forms.ImageList imageList = this.Owner.GetImageList( this.OwnerContext );
				return appData.GetImage( imageList );
			}

			return null;
		}

		#endregion GetImage

		#region GetContext

		/// <summary>
		/// Returns the specified context. By for instance passing in the object returned from 
		/// the <b>GetType</b> method of an object as type, the method will retrieve the object
		/// from the specified element's ancestry or nothing if no such object is found. A special
		/// value of Object as the type parameter will return the first object found with a non-<b>null</b>
		/// value. The context param in the EmbeddableEditorBase specifies the context that this
		/// element represents.
		/// </summary>
		/// <param name="type">The type of context to retrieve.</param>
		/// <param name="checkParentElementContexts">Flag indicating if the context of the parent element(s) should be checked.</param>
		/// <returns>The object stored in the context collection whose type matches the specified type.</returns>
		public override object GetContext( System.Type type, bool checkParentElementContexts )
		{
			// A null type, EditorWithMask itself, or a base class of EditorWithMask returns the
			// editor. IsSubclassOf does not match interfaces, so an interface type falls through
			// to the base lookup.
			if ( null == type || typeof( EditorWithMask ) == type || typeof( EditorWithMask ).IsSubclassOf( type ) )
			{
				if ( null != this.MaskedEdit )
					return this.MaskedEdit;
			}

			return base.GetContext( type, checkParentElementContexts );
		}

		#endregion GetContext

		#region InitAppearance

		/// <summary>
		/// Sets the initial values for an appearance data object.
		/// </summary>
		/// <param name="appData">Appearance data to be initialized.</param>
		/// <param name="requestedProps">Bitwise AppearancePropFlags flag that specifies
		/// properties to resolve</param>
		protected override void InitAppearance( ref AppearanceData appData,
													ref AppearancePropFlags requestedProps )
		{
			if ( this.IsToolTip )
			{
				// Tooltips use the system info colors. The fore color, back color and image are
				// then removed from the request, so the resolve below cannot override them.
				if ( 1 == ( unchecked( 1 & (long)requestedProps ) ) )
					appData.BackColor = System.Drawing.SystemColors.Info;
				
				if ( 2 == ( unchecked( 2 & (long)requestedProps ) ) )
					appData.ForeColor = System.Drawing.SystemColors.InfoText;

				requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
				requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				requestedProps = requestedProps & ~AppearancePropFlags.Image;
			}

			EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

			this.MaskedEdit.ResolveAppearance( ref appData, ref requestedProps, this );

			UltraControlBase control = this.Owner.GetControl( this.OwnerContext ) as UltraControlBase;

			if ( this.HighestLevelEmbeddableElement.DrawOuterBorders
				&& XPThemes.IsThemeActive
				&& null != control
				&& control.SupportThemes
				)
			{
				bool isReadOnly = this.Owner.IsReadOnly( this.OwnerContext );
				// Theme colors fill in a back or fore color only if it is still requested and was
				// not set by ResolveAppearance. Clearing the flag marks it as resolved for later
				// resolvers. A read-only owner gets the read-only theme variants.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor
					&& !appData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appData.BackColor = isReadOnly ? XPThemes.Edit.EditFillColorReadOnly : XPThemes.Edit.EditFillColor;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.ForeColor ) == AppearancePropFlags.ForeColor
					&& !appData.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appData.ForeColor = isReadOnly ? XPThemes.Edit.EditTextColorReadOnly : XPThemes.Edit.EditTextColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}
			

			// The Office styles always force the border color, whatever the appearance says, and
			// then mark it as resolved.
			if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle || EmbeddableElementDisplayStyle.Office2003 == displayStyle )
			{
				if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
					appData.BorderColor = Office2003Colors.ToolBorder;
				else
					appData.BorderColor = XPItemColor.HighlightBorder;
                
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		#endregion InitAppearance

        #region PositionChildElements
      
		/// <summary>
		/// Initializes position and size of child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The flag stops SyncOwnerInfo, which is reached through OnBeforeDraw below, from
			// dirtying the child elements while they are being rebuilt. It is cleared in the
			// finally block, so the early return for a centered image in edit mode and any
			// exception both leave it false.
			this.inPositionChildElements = true;
			try
			{
				// The sync runs first, so the mask info matches the owner before any child is
				// sized.
				this.OnBeforeDraw();

				if ( null == this.maskEditElement )
					this.maskEditElement = new MaskedEditUIElement( this );

				Rectangle contentRect = this.Rect;

				EditorWithMask maskedEdit = this.MaskedEdit;
				EmbeddableEditorOwnerBase owner = this.Owner;
				object ownerContext = this.OwnerContext;

				EmbeddableElementDisplayStyle displayStyle = this.DisplayStyle;

				// Standard style and nested elements use the area inside the borders. Office2000
				// insets by 2px, and OfficeXP and Office2003 by 1px. For example, a 100x20 rect
				// becomes 96x16 under Office2000.
				if ( EmbeddableElementDisplayStyle.Standard == displayStyle 
					|| this != this.HighestLevelEmbeddableElement )
				{
					// Since we will be drawing the button within this UIElement rect,
					// this should occupy the entire rect without insetting.
					//
					contentRect = this.RectInsideBorders;
				}
				else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
				{
					// leave border thickness of 2 pixels
					contentRect.Inflate( -2, -2 );
				}
				else if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle 
					|| EmbeddableElementDisplayStyle.Office2003 == displayStyle )
				{
					contentRect.Inflate( -1, -1 );
				}

				ICollection buttonElements = null;
				if ( this.IncludeEditElements || this.ReserveSpaceForEditElements )
				{
					// The current child list is passed in before it is cleared below. contentRect
					// is narrowed by reference to leave room for the buttons.
					buttonElements = CreateButtonElements( ref contentRect, this.IncludeEditElements, this.DisplayStyle, contentRect, this.ChildElements );
				}

				// Remove the current stuff.
				//
				this.ChildElements.Clear();

				// Ink support.
				//
				IInkProvider inkProvider = this.InkProvider;
				

				EditorWithMask mkedEditor = this.Editor as EditorWithMask;
				if ( mkedEditor.ResolveShowInkButton( inkProvider, owner, ownerContext, true ) )
				{
					if ( this.HighestLevelEmbeddableElement.IncludeEditElements || this.HighestLevelEmbeddableElement.ReserveSpaceForEditElements )
					{
						UIElement popupElement = inkProvider.GetInkEditorPopupButtonUIElement( this, null );
						if ( null != popupElement )
						{
							Rectangle popupButtonRect = contentRect;
							// The ink provider is offered a square size based on the content
							// height. When the popup is excluded from the mask area, the button
							// sits at the right edge and is centered vertically. For example, a
							// content rect of 0,0,120,20 with a 16x16 button gives a button at
							// 104,2 and a content width of 104.
							Size inkPopupButtonSize = inkProvider.GetInkEditorPopupButtonSize( new Size( contentRect.Height, contentRect.Height ), this.Owner, this.OwnerContext );
							// We need to coordinate with the inkprovider whether to exclude popup
							// button from shrinking the mask's rect or not.
							// 
							if ( inkProvider.ShouldMaskedEditElementExcludePopupButtonRect( this.DisplayStyle, this.OwnerContext ) )
							{
								popupButtonRect.X = popupButtonRect.Right - inkPopupButtonSize.Width;
								popupButtonRect.Width = inkPopupButtonSize.Width;
								popupButtonRect.Y = popupButtonRect.Y + ( popupButtonRect.Height - inkPopupButtonSize.Height ) / 2;
								popupButtonRect.Height = inkPopupButtonSize.Height;

								contentRect = new Rectangle( contentRect.Location,
									new Size( contentRect.Width - popupButtonRect.Width, contentRect.Height ) );
							}

							// When the popup is not excluded, its rect is the whole content rect
							// and it overlaps the masked text.
							popupElement.Rect = popupButtonRect;

							this.ChildElements.Add( popupElement );
						}
					}
				}

				// Add the button elements into the childelements list
				if ( null != buttonElements )
				{
					foreach ( UIElement element in buttonElements )
						this.ChildElements.Add( element );
				}

				this.maskEditElement.Rect = contentRect;
				this.ChildElements.Add( this.maskEditElement );

				// Adjust the content within the spin buttons and add the spin buttons as child
				// elements.
				//
				if ( ( this.HighestLevelEmbeddableElement.IncludeEditElements || this.HighestLevelEmbeddableElement.ReserveSpaceForEditElements )
					&& ( SpinButtonDisplayStyle.OnLeft == this.MaskedEdit.SpinButtonDisplayStyle
						|| SpinButtonDisplayStyle.OnRight == this.MaskedEdit.SpinButtonDisplayStyle ) )
				{
					// When space is only reserved and edit elements are not included, the content
					// still shrinks, but no spin element is created or added.
					if ( null == this.maskSpinElement && this.HighestLevelEmbeddableElement.IncludeEditElements )
						this.maskSpinElement = new EditorWithMaskSpinButtonUIElement( this );

					Rectangle spinRect = contentRect;

					// The spin button width equals the system vertical scroll bar width. For
					// example, with a width of 17 and content at X=0 with W=100, OnRight puts the
					// spin at X=83 and shrinks the content to W=83. OnLeft moves the content to
					// X=17 with W=83 and leaves the spin at X=0.
					spinRect.Width = SystemInformation.VerticalScrollBarWidth;
					if ( SpinButtonDisplayStyle.OnRight == this.MaskedEdit.SpinButtonDisplayStyle )
					{
						spinRect.X = contentRect.Right - spinRect.Width;
						contentRect.Width -= spinRect.Width;
					}
					else
					{
						contentRect.Width -= spinRect.Width;
						contentRect.X += spinRect.Width;
					}

					this.maskEditElement.Rect = contentRect;

					if ( null != this.maskSpinElement && this.HighestLevelEmbeddableElement.IncludeEditElements )
					{
						this.maskSpinElement.Rect = spinRect;
						this.ChildElements.Add( this.maskSpinElement );
					}
				}
				else
				{
					// Without spin buttons, any existing spin element gets an empty rect, so its
					// old bounds no longer take part in layout.
					if ( null != this.maskSpinElement )
						this.maskSpinElement.Rect = Rectangle.Empty;
				}

				// Display the imgae
				//
				System.Drawing.Image image = this.GetImage();

				if ( null != image )
				{
					HAlign horiz = HAlign.Default;
					VAlign vert = VAlign.Default;
					this.GetImageAlignment( out horiz, out vert );

					// Since we are just using a regular image element to draw the
					// image we only want to do so if the editor is not in
					// edit mode or is in edit mode and the horizontal alignment
					// is Left or Right
					//
					EmbeddableUIElementBase thisEmbeddableEleBase = null;
					thisEmbeddableEleBase = this.GetAncestor( this.Editor.GetEmbeddableElementType( ) ) as EmbeddableUIElementBase;

					if ( horiz == HAlign.Center && this.Editor.IsInEditMode && this.Editor.ElementBeingEdited == thisEmbeddableEleBase )
						return;
								
					// get image size
					//
                    ImageUIElement imageElement = new ImageUIElement( this, image );
                    
					Size size = Size.Empty;
					this.GetImageSize( image, out size );

					// position image element
					//
					Rectangle imgRect = new Rectangle( this.maskEditElement.RectInsideBorders.Left, this.maskEditElement.RectInsideBorders.Top, size.Width, size.Height );

					// Adjust height and width of image element based upon
					// the image alignment
					//
					DrawUtility.AdjustHAlign( horiz, ref imgRect, this.maskEditElement.RectInsideBorders );
					DrawUtility.AdjustVAlign( vert, ref imgRect, this.maskEditElement.RectInsideBorders );

					// For a left-aligned image, the image moves 1px right, and the mask element
					// starts 1px after the image and loses the image width plus 3. For example,
					// with a 16px image at inner left 0 and a mask of X=0, W=100, the image covers
					// 1..17 and the mask becomes X=18, W=81. For a right-aligned image, the width
					// shrinks the same way but the left edge stays. A centered image does not
					// shrink the mask.
					if ( horiz == HAlign.Left )
					{
						imgRect.Offset( 1, 0 );

						this.maskEditElement.Rect = new Rectangle( imgRect.Right + 1,
							this.maskEditElement.Rect.Top, this.maskEditElement.Rect.Width  - ( imgRect.Width + 3 ),
							this.maskEditElement.Rect.Height );
					}
					else if ( horiz == HAlign.Right )
					{
						imgRect.Offset( -1, 0 );

						this.maskEditElement.Rect = new Rectangle( this.maskEditElement.Rect.Left,
							this.maskEditElement.Rect.Top, this.maskEditElement.Rect.Width  - ( imgRect.Width + 3 ),
							this.maskEditElement.Rect.Height );
					}
					
					// support resetting the image background color to transparent
					//
					System.Drawing.Color transparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );

					// Color.Transparent from the owner means no remapping. Any other color is
					// mapped to transparent when the image is drawn.
					if ( transparentColor != System.Drawing.Color.Transparent )
					{
						System.Drawing.Imaging.ColorMap[] ColorMaps = new ColorMap[1];
						ColorMaps[0] = new ColorMap();
						ColorMaps[0].NewColor = Color.Transparent;
						ColorMaps[0].OldColor = transparentColor;

						imageElement.ColorMaps = ColorMaps;
					}							

					imageElement.Rect = imgRect;

					this.ChildElements.Add( imageElement );
				}
			}
			finally
			{
				this.inPositionChildElements = false;
			}
		}

		#endregion PositionChildElements

		#region IsDataFullyVisible

		/// <summary>
		/// Indicates if the content is visible without truncation or overlapping other elements.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				MaskedEditUIElement maskedEditElement = this.GetDescendant( typeof( MaskedEditUIElement ) ) as MaskedEditUIElement;
				
				if ( null == maskedEditElement )
					return false;

				Control parent = this.Owner.GetControl( this.OwnerContext );

				if ( null == parent )
					return false;

				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
				this.InitAppearance( ref appData, ref requestedProps );

				string displayText = String.Empty;

				EmbeddableUIElementBase embeddableElement = (EmbeddableUIElementBase)this.GetAncestor( this.Editor.GetEmbeddableElementType() );
				
				if ( null != embeddableElement )
				{
					// The element being edited measures the editor's live value. Any other element
					// measures the owner's value after the data filter. With no matching ancestor,
					// the empty string is measured.
					if ( this.Editor.ElementBeingEdited == embeddableElement )
						displayText = this.Editor.DataValueToText( this.Editor.Value, this.Owner, this.OwnerContext );
					else
					{
						object tempValue = this.MaskedEdit.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.maskInfo.Owner, this.maskInfo.OwnerContext );
						displayText = this.Editor.DataValueToText( tempValue, this.Owner, this.OwnerContext );
					}
				}

				Graphics g = DrawUtility.GetCachedGraphics( parent );

				Font font = appData.CreateFont( parent.Font );

				Size displayTextSize = Size.Empty;

				if ( null != font )
					displayTextSize = g.MeasureString( displayText, font ).ToSize();
				else
					displayTextSize = g.MeasureString( displayText, parent.Font ).ToSize();

				Size paddingsize = Size.Empty;

				if ( this.Owner.GetPadding( this.OwnerContext, out paddingsize ) )
				{
					displayTextSize.Width -= paddingsize.Width;
					displayTextSize.Height -= paddingsize.Height;
				}

				// Only the font created here is disposed. The parent's font is not. The cached
				// Graphics is released before returning.
				if ( null != font )
					font.Dispose();

				DrawUtility.ReleaseCachedGraphics( g );
				
				// Data counts as fully visible only if both dimensions fit inside the masked edit
				// element's inner rect.
				if ( displayTextSize.Width > maskedEditElement.RectInsideBorders.Width )
					return false;

				if ( displayTextSize.Height > maskedEditElement.RectInsideBorders.Height )
					return false;

				return true;
			}
		}

		#endregion IsDataFullyVisible

		#region IsSameMaskData

		/// <summary>
		/// This returns false when no MaskInfo exists yet, which forces SyncOwnerInfo to create
		/// one. It compares only the data type, the format provider and the input mask. Changes to
		/// the display, prompt or literal mode or to the format string are picked up by the
		/// Initialize call in SyncOwnerInfo instead.
		/// </summary>
		internal bool IsSameMaskData()
		{
			if ( null == this.maskInfo )
				return false;

			// Get the expected type first. The expected type has
			// a higher orderof precedence than the DataType property.
			//
			UltraWinMaskedEdit.MaskMode displayMode = MaskMode.NoMode,
				promptMode = MaskMode.NoMode,
				literalMode = MaskMode.NoMode;

			string inputMask = null;
			Type expectedType = null;
			// The editor's ExpectedType takes precedence. The owner's data type is used only when
			// ExpectedType is null.
			expectedType = this.MaskedEdit.ExpectedType;

			if ( null == expectedType )
				expectedType = this.Owner.GetDataType(this.OwnerContext);



			// check the expected type
			//
			if ( expectedType != this.MaskInfo.DataType )
				return false;

			this.Owner.GetMaskInfo( this.OwnerContext, out inputMask, out promptMode, out displayMode, out literalMode );

			// check the format info
			string formatString = null;
			System.IFormatProvider cultureInfo = null;
			this.Owner.GetFormatInfo( this.OwnerContext, out formatString, out cultureInfo );

			// Both sides are typed as IFormatProvider, so != compares references. An equal but
			// separately created culture counts as different and causes a rebuild.
			if ( cultureInfo != this.MaskInfo.FormatProvider )
				return false;

			// Check the inputMask next.
			//
			if ( 0 != string.Compare( ( null != inputMask ? inputMask : "" ), ( null != this.MaskInfo.InputMask ? this.MaskInfo.InputMask : "" ), false, CultureInfo.CurrentCulture ) )
				return false;
			
			return true;
		}

		#endregion IsSameMaskData

		#region SyncOwnerInfo

		internal void SyncOwnerInfo( )
		{
			this.SyncOwnerInfo( false );
		}

		internal void SyncOwnerInfo( bool forceRegetValueFromOwner )
		{
			// The owner's mask data has changed, so the MaskInfo is rebuilt. A value that is being
			// edited is captured first and written back into the new instance afterwards, so the
			// user's input survives the rebuild.
			if ( ! this.IsSameMaskData( ) )
			{
				if ( ! this.inPositionChildElements )
					this.DirtyChildElements( false );

				// get the value if the control is in edit mode
				object textValue = null;
				try
				{
					MaskInfo currentMaskInfo = this.maskInfo;
					if ( null != currentMaskInfo && currentMaskInfo.IsBeingEdited )
					{
						try
						{
							// Value can throw while the entry is out of range. In that case the
							// raw text, including prompts and literals, is kept instead. An empty
							// string becomes null, so nothing is restored.
							textValue = this.MaskedEdit.Value;
						}
						catch ( Exception )
						{
							// The value may be out of range during editing.
							//
							textValue = this.MaskedEdit.GetText( MaskMode.IncludeBoth );

							if ( null != textValue && textValue is string && ((string)textValue).Length <= 0 )
								textValue = null;
						}
					}
				}
				catch ( Exception ) {}

				// recreate the mask info with the latest from the
				// control.
				//
				// Do not call initialize in this instance.
				//
				// When constructed, MaskInfo class will constructed an EditInfo if the EditInfoTypeName
				// is set.
				this.maskInfo = new MaskInfo( this.MaskedEdit, this.Owner, this.OwnerContext  );

				// Set the value in the edit info -- setting the Value property 
				// will update the state of the masked edit
				//
				try
				{
					// EditInfo is null unless this element is the editor's
					// MaskedEditElementBeingEdited. Any exception from this assignment is
					// swallowed, and then the captured value is simply not restored.
					if ( null != textValue )
						this.EditInfo.Value = textValue;
				}
				catch ( Exception ) {}
			}
			else
			{
				// set the expected type first             
				//
				Type expectedType = this.MaskedEdit.ExpectedType;
                if (expectedType == null)
                    expectedType = this.Owner.GetDataType(this.OwnerContext);

				// Only the branch where the mask data is unchanged validates the type and modes,
				// and it throws if they are invalid.
				if ( null == expectedType )
					throw new Exception( SR.GetString("LE_Exception_56") );

				if ( ! EditorWithMask.SupportsDataType( expectedType ) )
					throw new Exception( SR.GetString("LE_Exception_57") );

				// set the mask info
				//
				string inputMask = null;
				MaskMode displayMode = MaskMode.NoMode, promptMode = MaskMode.NoMode, literalMode = MaskMode.NoMode;
				this.Owner.GetMaskInfo( this.OwnerContext, out inputMask, out promptMode, out displayMode, out literalMode );

				// Throw an exception if the display, prompt or literal modes are invalid.
				//
				if ( ! Enum.IsDefined( typeof( MaskMode ), promptMode ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString( "LE_ArgumentException_58" ), (int)promptMode, typeof( MaskMode ) );

				if ( ! Enum.IsDefined( typeof( MaskMode ), literalMode ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString( "LE_ArgumentException_59" ), (int)literalMode, typeof( MaskMode ) );

				if ( ! Enum.IsDefined( typeof( MaskMode ), displayMode ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( SR.GetString( "LE_ArgumentException_60" ), (int)displayMode, typeof( MaskMode ) );

				// set the format info
				//
				string formatString = null;
				System.IFormatProvider cultureInfo = null;
				this.Owner.GetFormatInfo( this.OwnerContext, out formatString, out cultureInfo );

				// Otherwise attempt sync. with maskedEdit.
				if ( null == this.maskInfo )
				{
					this.maskInfo = new MaskInfo( this.MaskedEdit, this.Owner, this.OwnerContext );
					this.maskInfo.Initialize( this.Owner, this.OwnerContext,
						displayMode, literalMode, promptMode,
						expectedType, formatString );
				}
				else
				{
					// Reset the child elements if display mode changed.
					//
					if ( displayMode != this.maskInfo.DisplayMode && ! this.inPositionChildElements )
						this.DirtyChildElements( false );

					this.maskInfo.Initialize( this.Owner, this.OwnerContext,
							displayMode, literalMode, promptMode,
							expectedType, formatString );

				}
				
				
			}

			
			if ( null != this.maskInfo )
			{
				// The value is pulled from the owner only when forced, when no edit is in
				// progress, or while entering edit mode. This keeps an in-progress edit from being
				// overwritten by the owner's stored value on every draw. In design mode the value
				// is never refreshed.
				if ( forceRegetValueFromOwner
					|| ! this.maskInfo.IsBeingEdited
					|| this.MaskedEdit.IsEnteringEditMode )
				{
					if ( ! this.maskInfo.DesignMode )
					{
						// Refresh the mask info.
						//
						// Attempt to get the value from the owner - if the value is valid
						// then reset the Value property
						//
						object tempValue = this.MaskedEdit.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.maskInfo.Owner, this.maskInfo.OwnerContext);

						// Dirty the child elements if the value changes.
						//
						if ( this.maskInfo.InternalRefreshValue( tempValue ) && ! this.inPositionChildElements )
							this.DirtyChildElements( false );
					}
				}
			}
		}

		#endregion SyncOwnerInfo
		
		#region OnBeforeDraw

		/// <summary>
		/// Called before drawing the element.
		/// </summary>
		protected override void OnBeforeDraw()
		{
			// Every draw resynchronizes with the owner, so owner changes made since the last paint
			// are reflected.
			this.SyncOwnerInfo();
		}

		#endregion OnBeforeDraw

		#region OnAfterDraw
		
		/// <summary>
		/// Called when the element has completed drawing.
		/// </summary>
		/// <param name="defaultDrawParams">The reference version of the <see cref="UIElementDrawParams"/> that was
		/// use to draw the element; changes made to this parameter will affect subsequent UI
		/// elements to be drawn in the UI element tree.</param>
		protected override void OnAfterDraw( ref UIElementDrawParams defaultDrawParams )
		{
			// Post-draw work is forwarded only for the element currently being edited.
			if ( null != this.EditInfo )
				this.EditInfo.OnAfterDraw( ref defaultDrawParams );
		}

		#endregion OnAfterDraw

		#region OnDoubleClick
		/// <summary>
		/// Called when the mouse is double-clcked on the UI element
		/// </summary>
		/// <param name="adjustableArea">specifies whether the mouse is in the area
		/// that the element may adjust for like the divider of a slider element</param>
		protected internal override void OnDoubleClick( bool adjustableArea )
		{
			bool mouseInButton = false;

			// See if the mouse is over a spin button or a regular button and set
			// the mouseInButton flag. This will help us determine wheter the double-click happened over the
			// element or in the embeddable UI element.
			// 
			if ( null != this.MaskInfo && null != this.MaskInfo.Owner )
			{
				Control control = this.MaskInfo.Owner.GetControl( this.MaskInfo.OwnerContext );

				if ( null != control && !control.IsDisposed )
				{
					Point	pt	= control.PointToClient( Control.MousePosition );
                
					UIElement element = this.ElementFromPoint( pt );

					// The hit test uses client coordinates, and a hit inside a spin button or an
					// editor button is reported as a button double-click.
					SpinButtonUIElement spinButton = null != element ? (SpinButtonUIElement)element.GetAncestor( typeof( SpinButtonUIElement ) ) : null;
					ButtonUIElementBase embeddableButton  = null != element ? (ButtonUIElementBase)element.GetAncestor( typeof( ButtonUIElementBase ) ) : null;

					if ( null != spinButton || null != embeddableButton )
						mouseInButton = true;
				}
			}
			
			// Check for null. If this UI element is not an ancestor of an embeddable ui element,
			// which like a button ui element normally is, then we don't want to fire an event.
			//
			
			if ( null != this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase )
			{
				this.RaiseDoubleClickEvent( this, mouseInButton );
			}
		}
		#endregion

		
		#region OnMouseDown

		/// <summary>
		/// Called when the mouse is down on the UI element
		/// </summary>
		/// <param name="e">The mouse event</param>
		/// <param name="adjustableArea">specifies whether the mouse is in the area
		/// that the element may adjust for like the divider of a slider element</param>
		/// <param name="captureMouseForElement">ref var to assign element capture to</param>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// If the editor is only on the design area of the property window the editor
			// should only handle design mode events.
			//
			if ( null != this.Owner && this.Owner.DesignMode )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			bool mouseInButton = false;

			Point point = new Point(e.X, e.Y);

			UIElement element = this.ElementFromPoint( point );

			SpinButtonUIElement spinButton = null != element ? (SpinButtonUIElement)element.GetAncestor( typeof( SpinButtonUIElement ) ) : null;
			ButtonUIElementBase embeddableButton  = null != element ? (ButtonUIElementBase)element.GetAncestor( typeof( ButtonUIElementBase ) ) : null;

			if ( null != spinButton || null != embeddableButton )
				mouseInButton = true;
			
			// Raise the mouse down event on the embeddable editor element. Return true if
			// the event was handled, false otherwise. If 'handled' is set to true, then
			// bail out of our OnMouseDown and don't bother raising events.
			EmbeddableUIElementBase embeddableElement = this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase;

			if ( null != embeddableElement )
			{
				// The method returns true only when that ancestor handles the event. Otherwise it
				// returns false, and the base handler is not called.
				if ( embeddableElement.RaiseMouseDownEvent( embeddableElement, e, mouseInButton ) )
					return true;
			}
 
			return false;
		}
		#endregion

		#region OnMouseEnter
		/// <summary>
		/// Called when the mouse enters the UI element
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// We show the spin buttons for the elemengt based on the metrics
			// of GridElement against the MouseOverr state of the element.  As a result
			// the child elements must be dirtied when the mouse goes over the element and
			// we need to redraw the spin buttons.
			//
			this.DirtyChildElements();
		}
		#endregion

		#region OnMouseLeave
		/// <summary>
		/// Called when the mouse leaves the UI element
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			// We show the spin buttons for the elemengt based on the metrics
			// of GridElement against the MouseOverr state of the element.  As a result
			// the child elements must be dirtied when the mouse goes over the element and
			// we need to redraw the spin buttons.
			//
			this.DirtyChildElements();
		}
		#endregion

		#region DrawBackColor
		/// <summary>
		/// Called when the background color needs to be drawn for the UIElement.
		/// The default implementation draws the backcolor in the UIElement's RectInsideBorders.
		/// If the element has the backcolor set to transparaent then it sets up the clipping
		/// region to DrawParams.InvalidRect - the area which needs to be drawn.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Only draw the background color if the element is the top most embeddable element.
			// This is because the clipping that happens for the top most embeddable element
			// and all child embeddable elements is the rect minus the borders aroudn the rect.
			// 
			if ( this.HighestLevelEmbeddableElement != this )
				return;

			base.DrawBackColor( ref drawParams );
		}
		#endregion // DrawBackColor

		/// <summary>
		/// Draws the theme.
		/// </summary>
		/// <param name="drawParams">Drawing context that is to be theme.</param>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Now draw the theme. But first make sure we can (the owner parent part 
			// passed in needs to support themes).
			//
			UltraControlBase ctl = drawParams.ControlElement.Control as UltraControlBase;
			if ( null == ctl || false == ctl.SupportThemes )
				return false;

			// Only draw the background color if the element is the top most embeddable element.
			// This is because the clipping that happens for the top most embeddable element
			// and all child embeddable elements is the rect minus the borders aroudn the rect.
			// 
			if ( this.HighestLevelEmbeddableElement != this )
				return false;

			// Only apply this when this element's DisplayStyle is set to 
			// Standard. Otherwise it should be transparent.
			//
			if ( !this.DrawOuterBorders || !Utilities.EnumValuesAreEqual( EmbeddableElementDisplayStyle.Standard, this.DisplayStyle ) )
				return false;

			// Disabled is checked last, so it overrides ReadOnly when both apply.
			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;
			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				state = ThemedEdit.EditState.ReadOnly;
			if ( !this.Owner.IsEnabled( this.OwnerContext ) )
				state = ThemedEdit.EditState.Disabled;

			return XPThemes.Edit.DrawEditArea( state, ref drawParams, this.Rect, drawParams.InvalidRect );
		}

		#region DrawsFocusRect
		/// <summary>
		/// True if the UIElement draws the focus rectangle around the EmbeddableEditorOwnerBase
		/// when it has the input focus. False if the UIElement does not draw the focus rectangle,
		/// leaving that task instead to the control to draw the focus rectangle itself to encompass
		/// the element as well.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get 
			{ 
				// When in edit mode, we're going to draw our own focus rect.
				//
				if ( this.HighestLevelEmbeddableElement.IsInEditMode )
					return false;

				return this.Owner.ShouldDrawFocus( this.OwnerContext );
			}
		}
		#endregion DrawsFocusRect

		#region BorderStyle

		/// <summary>
		/// Returns the <see cref="UIElementBorderStyle"/> from the owner based on the OwnerContext.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				EmbeddableEditorBase editor = this.Editor;

				if ( null == editor )
					return UIElementBorderStyle.None;

				// If the type of this element is not the same as the element to
				// be used from embeddable editor, then don't draw the border for
				// this element.
				//
				if ( this.GetType( ) != editor.GetEmbeddableElementType( ) )
					return UIElementBorderStyle.None;

				EmbeddableElementDisplayStyle style = this.DisplayStyle;

				UIElementBorderStyle borderStyle = UIElementBorderStyle.None;
				if ( EmbeddableElementDisplayStyle.Standard == style )
				{
					// If the return value from Owner.GetBorderStyle() method is false
					// then default to None.
					//
					if ( ! this.Owner.GetBorderStyle( this.OwnerContext, out borderStyle ) )
						borderStyle = UIElementBorderStyle.None;
				}
				else if ( ( EmbeddableElementDisplayStyle.Office2000 == style 
					|| EmbeddableElementDisplayStyle.OfficeXP == style 
					|| EmbeddableElementDisplayStyle.Office2003 == style ) )
				{
					if ( this.DrawAsActive )
					{
						// The Office styles show a border only while the element is active: Inset
						// for Office2000, Solid for OfficeXP and Office2003.
						borderStyle = EmbeddableElementDisplayStyle.Office2000 == style ? UIElementBorderStyle.Inset : UIElementBorderStyle.Solid;
					}
				}

				return borderStyle; 
			}
		}

		#endregion BorderStyle

		#region HighestLevelEmbeddableElement

		internal EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				EmbeddableUIElementBase ultimateParent = null;

				// get the element that uses the proper editor type
				//
				ultimateParent = this.GetAncestor( this.Editor.GetEmbeddableElementType( ) ) as EmbeddableUIElementBase;

				return ultimateParent;


			}
		}

		#endregion HighestLevelEmbeddableElement

		#region OnMouseWheel
		// Override OnMouseWheel so in spin direction of this element is horizontal, we pass the
		// wheel delta to the base element's OnMouseWheel so it can scroll the grid horizontally
		// in response to the mouse wheel. If we don't do this, mouse wheel won't work.
		// 
		/// <summary>
		/// Called when the mouse wheel spins
		/// </summary>
		/// <param name="e">Mouse event args</param>
		/// <param name="scrollLines">Number of lines to scroll based on the 
		/// system's mouse scroll setting.</param>
		/// <param name="scrollChars">Number of chars to scroll based on the 
		/// system's horizontal mouse scroll setting.</param>
		/// <returns>True if the mouse should continue spinning or if the
		/// pane should not spin the mouse wheel otherwise.</returns>
		protected internal override bool OnMouseWheel( System.Windows.Forms.MouseEventArgs e, int scrollLines, int scrollChars )
		{
			// Wheel input goes to the base element, so the containing control can scroll. There is
			// no spin handling here.
			UIElement baseElement = this.BaseElement;

			if ( null != baseElement )
				return baseElement.OnMouseWheel( e, scrollLines, scrollChars );

			// Should never reach here.
			// 
			Debug.Assert( false, "Should never reach here." );

			return base.OnMouseWheel( e, scrollLines, scrollChars );
		}
		#endregion // OnMouseWheel
	}
	#endregion EditorWithMaskEmbeddableUIElement

}
