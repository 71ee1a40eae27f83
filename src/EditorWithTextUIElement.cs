#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Text;

#endregion // Using directives

namespace Infragistics.Win
{
	#region EditorWithTextUIElement

	/// <summary>
	/// The UIElement that defines an ‘EditorWithText’.
	/// </summary>
	/// <remarks>
	/// <para class="body">This read-only class contains the child elements for the editor including the dropdown button, spin buttons, etc. and the logic to position the elements when the size is changed by an external source.</para>
	/// </remarks>
	public class EditorWithTextUIElement : Infragistics.Win.UltraWinEditors.EmbeddableEditorButtonUIElementBase
	{
		#region Private/internal Members

		/// <summary>
		/// One-pixel gap that keeps an image off the left or right edge.
		/// </summary>
		internal const int interElementPadding	= 1;

		/// <summary>
		/// Set on mouse enter and cleared on leave. Cursor reads it to decide on the I-beam.
		/// </summary>
		private bool						mouseOver = false;
		private	EditorWithText				editorWithText				= null;
		private bool						inPositionChildElements		= false;
		/// <summary>
		/// Value and format of the last layout, compared in OnBeforeDraw to skip unneeded rebuilds.
		/// </summary>
		private object						lastValue					= null;
        private string						lastFormat					= null;
        private IFormatProvider				lastFormatProvider			= null;

		#endregion // Private/internal Members

		#region Constructor
        /// <summary>
        /// Initializes a new instance of the EditorWithTextUIElement class.
        /// </summary>
        public EditorWithTextUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
            : base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
			this.editorWithText = editor as EditorWithText;
		}
		#endregion//Constructor

		#region InitAppearance
		/// <summary>
		/// Called to initialize the appearance structure used to draw the element
		/// </summary>
		/// <param name="appearance">Reference to an appearance structure to be filled in</param>
		/// <param name="requestedPropFlags">Flags specifiying which properties are are being requested in call to ResolveAppearance.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags )
		{
			// Tooltips get the system info colors without a gradient. Clearing the flags keeps the
			// owner from replacing them.
			if(this.HighestLevelEmbeddableElement.IsToolTip)
			{
				appearance.BackColor		= System.Drawing.SystemColors.Info;
				appearance.ForeColor		= System.Drawing.SystemColors.InfoText;
				appearance.BackGradientStyle = GradientStyle.None;

				requestedPropFlags &= ~AppearancePropFlags.BackColor;
				requestedPropFlags &= ~AppearancePropFlags.ForeColor;
				requestedPropFlags &= ~AppearancePropFlags.BackGradientStyle;
			}

			// The result decides below whether the editor's defaults are applied.
			bool resolveAppearanceCalled = this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedPropFlags, EmbeddableEditorArea.Text, this.IsHotTracking);

			UltraControlBase ultraControl = this.Owner.GetControl( this.OwnerContext ) as UltraControlBase;

			if (this.HighestLevelEmbeddableElement.DrawOuterBorders &&
				XPThemes.IsThemeActive == true &&
				ultraControl != null &&
				ultraControl.SupportThemes == true)
			{
				bool readOnly = this.Owner.IsReadOnly( this.OwnerContext );

				// try to obtain the Theme fill color
				//
				if ( (requestedPropFlags & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor &&
					! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor) )
				{
					appearance.BackColor = readOnly ? XPThemes.Edit.EditFillColorReadOnly : XPThemes.Edit.EditFillColor;
					requestedPropFlags &= ~AppearancePropFlags.BackColor;
				}
				if ( (requestedPropFlags & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor &&
					! appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) )
				{
					appearance.ForeColor = readOnly ? XPThemes.Edit.EditTextColorReadOnly : XPThemes.Edit.EditTextColor;
					requestedPropFlags &= ~AppearancePropFlags.ForeColor;
				}
			}

			// Set the border color explicitly for the Office display styles
			EmbeddableElementDisplayStyle displayStyle = this.Owner.GetDisplayStyle( OwnerContext );
			// The Office styles always take this border color, even when the owner resolved one.
			// The flag is cleared so nothing later replaces it.
			if ( displayStyle == EmbeddableElementDisplayStyle.OfficeXP )
			{
				appearance.BorderColor = Infragistics.Shared.XPItemColor.HighlightBorder;
				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}
			else if ( displayStyle == EmbeddableElementDisplayStyle.Office2003 )
			{
				appearance.BorderColor = Office2003Colors.ToolBorder;

				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}

			// If the owner did not resolve the appearance apply
			// the editor's default appearance
			//
			if ( ! resolveAppearanceCalled )
			{
				this.editorWithText.ApplyDefaultAppearance( ref appearance, ref requestedPropFlags );
			}
            
            // If we are in edit mode and the TextBox is displayed make the background
            // of the element opaque as well.
            //
            if (this.HighestLevelEmbeddableElement.IsInEditMode && null != this.editorWithText &&
                this.editorWithText.DisplaysTextBoxWhenInEditMode(this))
            {
                EditorWithText.MakeAppearanceOpaque( ref appearance );
                appearance.BackGradientStyle = GradientStyle.None;
            }
		}
		#endregion //InitAppearance

		#region Cursor
		/// <summary>
		/// Gets or sets the cursor for the current element.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// If the default editor cursor is not to be used
				// return the base cursor
				//
				if ( ! this.Owner.UseDefaultEditorCursor(this.OwnerContext) )
					return base.Cursor;

				// Disabled, or drawn as inactive by the owner, keeps the base cursor.
				if ( ! this.Owner.IsEnabled(this.OwnerContext) ||
					this.Owner.DrawAsActive( this.OwnerContext ) == DefaultableBoolean.False )
					return base.Cursor;

				// The I-beam is used only when text can be typed, the appearance gives no cursor,
				// and the mouse is over this element. Over any child other than the text element,
				// which counts as a button, the base cursor is kept.
				if (! this.Owner.MustSelectFromList(this.OwnerContext) )
				{
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.Cursor;

					InitAppearance( ref appData, ref flags );

					if ( null == appData.Cursor && this.mouseOver)
					{
						// Editors with a drop down button and/or spinner buttons should
						// always expose the default windows cursor.
						// Don't use the default editor cursor if we
						// are over any child element except the text portion
						//
						bool overButton = false;

						if ( this.HasChildElements )
						{
							ControlUIElementBase controlUIElement = this.ControlElement;

							UIElement lastElementEntered = controlUIElement.LastElementEntered;

							if ( null != lastElementEntered && lastElementEntered != this )
							{
								EditorWithTextDisplayTextUIElement textUIElement = lastElementEntered as EditorWithTextDisplayTextUIElement;

								if ( null == textUIElement )
									overButton = true;
							}
						}

						if ( ! overButton )
							return Cursors.IBeam;
					}
				}
				

				return base.Cursor;
			}
		}
		#endregion //Cursor

		#region DrawBackColor
		/// <summary>
		/// Called to draw the element's back color.
		/// </summary>
		/// <param name="drawParams">The draw parameters for the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
            // When editing text that is not restricted to the list
            // draw the back color ourselves.
            //
			if (this.IsInEditMode && ! this.Owner.MustSelectFromList( this.OwnerContext ) )
			{
				// In editable edit mode the back color is drawn over the client rect, not through
				// the base implementation.
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.BackColor;

				InitAppearance( ref appData, ref flags );

				DrawUtility.DrawBackColor( 
					drawParams.ControlElement != null ? drawParams.ControlElement.Control : null,
					drawParams.Graphics, 
					ref appData,
					this.ClientRect, 
					this.ClientRect, 
					true, 
					drawParams.AlphaBlendMode );

				return;
			}
			base.DrawBackColor(ref drawParams);
		}
		#endregion //DrawBackColor

		// Caches the last value and its format information
		internal void InternalSetLastValue(object lastValue, string format, IFormatProvider formatProvider)
		{
			// Primes the cache checked in OnBeforeDraw, so a later draw with this value and format
			// does not rebuild the layout.
			this.lastValue = lastValue;
			this.lastFormatProvider = formatProvider;
			this.lastFormat = format;
		}

		#region OnBeforeDraw
		/// <summary>
		/// Called just before the element is drawn or child element rects are accessed..
		/// </summary>
		protected override void OnBeforeDraw()
		{

            // no need to update the display text if it's the same
			if (this.Owner != null && !this.IsInEditMode )
			{
				String format = null;
				IFormatProvider formatProvider = null;
				object currentValue = this.Editor.GetDataFilteredDestinationValue (ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);
				this.Owner.GetFormatInfo(this.OwnerContext, out format, out formatProvider );

				// When not in edit mode, an unchanged format, the same provider instance and an
				// equal value return before the collection is marked dirty and before
				// base.OnBeforeDraw, so the layout is not rebuilt. Values match by reference
				// first, so two nulls count as equal. In edit mode this check never runs and the
				// layout is always rebuilt.
				if ( format == this.lastFormat && ReferenceEquals( formatProvider, this.lastFormatProvider ))
				{
					if ( currentValue == this.lastValue || (this.lastValue != null && this.lastValue.Equals( currentValue )) )
						return;
				}
					
				// Records what this layout was built from, for the comparison on the next draw.
				this.lastValue = currentValue;
		        this.lastFormat = format;
		        this.lastFormatProvider = formatProvider;
			}

			// Not set while PositionChildElements is running, so the layout being built is not
			// flagged stale again.
			if ( ! this.inPositionChildElements )
				this.childElementsCollectionDirty = true;

			base.OnBeforeDraw ();
		}
		#endregion //OnBeforeDraw
	
		#region PositionChildElements
		/// <summary>
		/// Called when the child elements collection needs to be (re)generated.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Reentrancy guard. The finally block clears it on every exit, including the early
			// returns below.
			if ( this.inPositionChildElements )
				return;
		
			try
			{
				// Set flag to prevent recursion while positioning child elements
				this.inPositionChildElements = true;

				EditorWithText editorWithText = this.Editor as EditorWithText;

				if ( null == editorWithText )
					return;

				string text = editorWithText.GetElementText( this.HighestLevelEmbeddableElement, false );

				// rip out the TextUIElement
				EditorWithTextDisplayTextUIElement textRenderElem = (EditorWithTextDisplayTextUIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( EditorWithTextDisplayTextUIElement ), true );

				// create the TextUIElement if we dont have one
				if ( null == textRenderElem)
					textRenderElem = new EditorWithTextDisplayTextUIElement( this, text );
				else
				{
					// A reused text element keeps its earlier settings. Padding is only assigned
					// again when the owner supplies one, so it is reset here along with the other
					// flags.
					textRenderElem.Text = text;
					textRenderElem.MultiLine = false;
					textRenderElem.WrapText = false;
					textRenderElem.Padding = new Size(0, 0);
					// default hotkey processing to 'none'
					textRenderElem.HotkeyPrefix = HotkeyPrefix.None;
				}

				textRenderElem.TrackTextArea = false;

				// start rect calc using client rect
				Rectangle rect = this.ClientRect;
				
				// place buttons at begining of child elements array
				ICollection buttonElements = null;

				// The current child elements are passed in before the Clear below. rect is passed
				// by ref so the area left over after the buttons is used for the image and text.
				if ( this.IncludeEditElements || this.ReserveSpaceForEditElements)
					buttonElements = this.CreateButtonElements ( ref rect, 
                                                                 this.IncludeEditElements,
                                                                 this.DisplayStyle,
                                                                 rect,
                                                                 this.ChildElements );
                
				// Children are added in a fixed order: buttons, then image, then text, then the
				// ink button.
				this.ChildElements.Clear();

				if ( buttonElements != null )
				{
					// transfer elements to child elements
					foreach( UIElement element in buttonElements )
						this.ChildElements.Add( element );
				}

				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = (AppearancePropFlags)0;
      
				// Resolves every render property at once. The image alignment, text alignment and
				// image found below all come from this one appearance.
				flags = AppearancePropFlags.AllRender;
                this.InitAppearance( ref appData, ref flags );

				Image image			= this.GetImage(text, ref appData); 

				// if we have an image get rect to draw it in
				ImageUIElement imageRenderElem = null;

				int leftImageOffset = 0;

				if ( null != image )
				{
					// draw image in new image prim
					imageRenderElem	= new ImageUIElement( this, image );
				
					// Allow the image to be transparent
					//
					Color transparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );

					// Color.Transparent from the owner means no remapping. Any other color is
					// drawn as transparent in the image.
					if ( Color.Transparent != transparentColor  )
					{
						ColorMap [] colorMaps = { new ColorMap() };
						colorMaps [0].NewColor = Color.Transparent;
						colorMaps [0].OldColor = transparentColor;
						imageRenderElem.ColorMaps = colorMaps;
					}


					Size imageSize;
					this.GetImageSize( image, out imageSize );
					imageRenderElem.Scaled = true;
					Rectangle imageRect = new Rectangle( rect.Left, rect.Top, imageSize.Width, imageSize.Height  );
					this.ChildElements.Add( imageRenderElem );

					DrawUtility.AdjustHAlign( appData.ImageHAlign, ref imageRect, rect );
					DrawUtility.AdjustVAlign( appData.ImageVAlign, ref imageRect, rect );

					// inside margins
					if (appData.ImageHAlign == HAlign.Left)
						imageRect.Offset (interElementPadding, 0);
					else if (appData.ImageHAlign == HAlign.Right)
						imageRect.Offset (-interElementPadding, 0);
                    // To make image resolution independent set the element's
                    // rect instead of setting the original and clipped rects
					imageRenderElem.Rect = imageRect;

					// The text box in edit mode is shifted right by this offset, but only when an
					// image is shown.
					leftImageOffset = interElementPadding;
				}

				// make sure the image does not hog all the space if it's width is larger than the text
				int largestImageWidth = this.GetLargestImageWidth();

				// A centered image shares the whole rect with the text. GetImage returns no image
				// when centered in edit mode, so only the text box remains there.
				if ( appData.ImageHAlign == HAlign.Center )
				{
					textRenderElem.Rect = rect;
				}
				else if ( null != imageRenderElem )
				{   
					// recalculate rect to exclude image and button rect
					// buttons are drawn in rect
					// image is drawn in rect, textui is drawn in text rect
					Rectangle newRect;

					//created another variable to avoid the use of a magic number
					//
					int interImageElementPadding = 1;

					// Reserves the widest image in the value list so text lines up across items.
					// Example: image 16, widest 20, padding 1 gives text width rect.Width − 22.
					// When left aligned, the text starts at max(image right, image left + 20) + 1.
					int imageWidthToUseInCalc = 
						Math.Max(imageRenderElem.Rect.Width, largestImageWidth);

					if ( appData.ImageHAlign == HAlign.Right )
					{
						// Right-aligned images keep the text starting at the client rect's left
						// edge. The image width is taken off the right side.
						newRect = new Rectangle( this.ClientRect.Left, rect.Top	, rect.Width - (imageWidthToUseInCalc + interImageElementPadding*2), rect.Height );
					}
					else
					{
						newRect = new Rectangle( Math.Max( imageRenderElem.Rect.Right, imageRenderElem.Rect.Left + largestImageWidth ) + interImageElementPadding, rect.Top, rect.Width - (imageWidthToUseInCalc + interImageElementPadding*2), rect.Height );
					}
				
					textRenderElem.Rect = newRect;
				}
				else if ( null == imageRenderElem )
				{
					// Add some text padding.
					//
					int textPadding = 2;

					// Need the width available for the text, including left and right side
					// of alignment
					int largestImageWidthPlusTextPadding = largestImageWidth + textPadding;
						
					// With no image for this value, the space of the widest list image plus 2 px
					// is still reserved, so text stays aligned with rows that have images.
					// Example: widest 16 reserves 18 px. With no list images only the 2 px padding
					// is taken.
					if ( appData.ImageHAlign == HAlign.Right )
						textRenderElem.Rect = new Rectangle( rect.Left          , rect.Top, rect.Width - largestImageWidthPlusTextPadding, rect.Height );
					else
						textRenderElem.Rect = new Rectangle( rect.Left + largestImageWidth + textPadding, rect.Top, rect.Width - largestImageWidthPlusTextPadding, rect.Height );
				}

				bool showHotkeyPrefix = this.Owner.ShowHotkeyPrefix( this.OwnerContext );
				textRenderElem.HotkeyPrefix = showHotkeyPrefix ? HotkeyPrefix.Show : HotkeyPrefix.None;

				// Make the text multiline for tooltips or when the owner is multiline.
				//
				bool multiline = this.IsToolTip || this.Owner.IsMultiLine( this.OwnerContext );
				textRenderElem.MultiLine = multiline;

				Size padding;
				if ( this.Owner.GetPadding( this.OwnerContext, out padding ) )
				{
					textRenderElem.Padding = padding;
				}
                
				// Word wrap is only on when the control is in multiline mode.
				//
				bool wordWrap = this.Owner.WrapText( this.OwnerContext ) && multiline;
				textRenderElem.WrapText = wordWrap;
				// Multiline text is always top aligned, whatever the appearance asks for.
				if (multiline && appData.TextVAlign != VAlign.Top)
					textRenderElem.TextVAlign = VAlign.Top;

				// When the value must be selected from the list we don't
				// use the text box in edit mode
				//
				bool dropDownStyleIsDropDownList	=  null != this.EditorWithCombo && this.Owner.MustSelectFromList( this.OwnerContext );

				// In edit mode the text box shows the text, so the text element is not added. In
				// drop-down-list mode there is no text box and the text element is shown instead.
				if ( this.IsInEditMode && ! dropDownStyleIsDropDownList )
				{
					if ( null == editorWithText )
						return;

					// x is the offset from the left edge of the text element.
					int x = leftImageOffset;
					int textpadding = 2;
					// Example: text rect left 10, width 100, height 20; image offset 1, text
					// padding 2, owner padding (3,2). The box is left 16, width 91, top +2, height
					// 16.
					editorWithText.TextBoxRect = new Rectangle(textRenderElem.Rect.Left + x + textpadding + padding.Width,
						textRenderElem.Rect.Top + padding.Height,
						textRenderElem.Rect.Width - (x + textpadding) - padding.Width * 2,
						textRenderElem.Rect.Height - padding.Height * 2);


					// If the text box is to be clipped then clip it.
					//
					Rectangle clippedEditBoxRect = editorWithText.TextBoxRect;
					// Keeps the text box inside the element's clip area.
					this.ConstrainRectToClipRect( ref clippedEditBoxRect );
					editorWithText.TextBoxRect = clippedEditBoxRect;
				}
				else if ( this.ShouldDisplayText )
				{
					// set text and add to the childlist
					this.ChildElements.Add( textRenderElem );
				}
                
				// create the ink button element if it should be shown
				// and throw it into the child elements collection

				IInkProvider	inkProvider = this.InkProvider;

				// editorWithText is non-null here because of the early return above.
				if ((editorWithText.ResolveShowInkButton (inkProvider, this.Owner, this.OwnerContext)) &&
					this.ShouldDisplayText                                                      &&
					! dropDownStyleIsDropDownList                                               &&
					this.IncludeEditElements )
				{
					InkEditorPopupButtonUIElement	inkButton = inkProvider.GetInkEditorPopupButtonUIElement (this, null);
                
					if (null != inkButton)
					{
						Rectangle	rectBtn			= textRenderElem.Rect;
						Size		dropButtonSize	= inkProvider.GetInkEditorPopupButtonSize (new Size (textRenderElem.Rect.Height, textRenderElem.Rect.Height));

						// The ink button sits at the right edge of the text rect, sized from the
						// text height and centered vertically. Example: text height 20 and button
						// height 16 move it down 2 px.
						rectBtn.X = rectBtn.Right - dropButtonSize.Width;
						rectBtn.Width = dropButtonSize.Width;

						rectBtn.Y += (rectBtn.Height - dropButtonSize.Height) / 2;
						rectBtn.Height = dropButtonSize.Height;

						inkButton.Rect = rectBtn;
	
						// The text and, in edit mode, the text box lose the button's width so they
						// do not overlap it.
						textRenderElem.Rect = new Rectangle(textRenderElem.Rect.Location, new Size(textRenderElem.Rect.Width - rectBtn.Width, textRenderElem.Rect.Height));

						// if we are editing resize the edit box to avoid the image of the 
						// ink button showing up
						if (null != editorWithText && this.IsInEditMode)
							editorWithText.TextBoxRect = new Rectangle(editorWithText.TextBoxRect.Location, new Size(editorWithText.TextBoxRect.Width - rectBtn.Width, editorWithText.TextBoxRect.Height));

						this.ChildElements.Add( inkButton );
					}
				}

				// Apply the appearance to the text box and reposition it
				// if its rect has changed.
				// ------------------------------------------------------------------------------
				if ( null != editorWithText && ! dropDownStyleIsDropDownList && this.IsInEditMode )
				{
					editorWithText.TextBox.ApplyAppearance();

					// The text box is moved only when its bounds differ and no auto-size edit is
					// in progress.
					if ( editorWithText.TextBoxRect != editorWithText.TextBox.Bounds )
					{
						if ( !editorWithText.TextBox.AutoSizeEditInfo.ProcessingAutoEdit )
							editorWithText.TextBox.PositionControl( editorWithText.TextBoxRect );
					}
				}
				// ------------------------------------------------------------------------------
			}
			finally
			{
				// Reset flag to prevent recursion while positioning child elements
				this.inPositionChildElements = false;
			}

		}
		#endregion //PositionChildElements

		#region Enabled
		/// <summary>
		/// Gets or sets a value indicating whether the element is enabled
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return this.Owner.IsEnabled( this.OwnerContext );
			}
			set
			{
				base.Enabled = value;
			}
		}
		#endregion //Enabled

		#region OnMouseDown
		/// <summary>
		/// Called when a mouse down event occurs within the element's rect.
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		/// <param name="adjustableArea">true if mouse went down on a splitter, false if not.</param>
		/// <param name="captureMouseForElement">[out] The ref to a UIElement object. if set to a UIElement derived object then the element becomes the exclusive recipient of mouse moves and mouse up events until the mouse goes up.</param>
		/// <returns>True if message should be eaten</returns>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// send the mouse down message to the element that started it all.
			EmbeddableUIElementBase embeddableElement = (EmbeddableUIElementBase)this.GetAncestor( this.Editor.GetEmbeddableElementType() ); 

			EmbeddableMouseDownEventArgs mouseDownArgs = new EmbeddableMouseDownEventArgs( embeddableElement, false, e, false, false );

			// remember whether the text box is displayed when edit mode is entered by a mouse click
			if (this.editorWithText.DisplaysTextBoxWhenInEditMode(this))
			{
				editorWithText.EnteringEditFromMouseClick = true;
			}
			else
				editorWithText.EnteringEditFromMouseClick = false;

			bool eatMessage = this.OnMouseDown( mouseDownArgs, adjustableArea, ref captureMouseForElement );

			// on a left click enter edit mode if the owner wants it
			if ( e.Button == MouseButtons.Left )
			{
				EditorWithText embeddedLabelBase = this.Editor as EditorWithText;
			
				if ( ! this.IsInEditMode &&
					this.Owner.EnterEditModeOnClick( this.OwnerContext ) )
				{
					// enter editmode
					embeddedLabelBase.EnterEditMode(this.HighestLevelEmbeddableElement);

					// After entering edit mode, if the text box lacks focus, focus goes to the
					// control. If that fails, edit mode is left again.
					if ( embeddedLabelBase.IsInEditMode && embeddedLabelBase.ElementBeingEdited == this.HighestLevelEmbeddableElement &&
                        !this.editorWithText.TextBox.Focused )
					{
						Control control = this.HighestLevelEmbeddableElement.Owner.GetControl( this.HighestLevelEmbeddableElement.OwnerContext );

						if ( null != control )
						{
							// try to set the focus to the parent control
							bool retVal = control.Focus();

							// if we are unable to set the focus then exit editmode
							if ( ! retVal )
								embeddedLabelBase.ExitEditMode( true, true );
						}
					}
				}
				// When the click did not put the element into edit mode, the mouse-down args
				// decide whether the message is eaten.
				if ( ! mouseDownArgs.EmbeddableElement.IsInEditMode )
					return mouseDownArgs.EatMessage;

				// If the value must be selected from the list drop down the list
				bool dropDownSuccess = false;
				// In drop-down-list mode, a left click in edit mode opens the list. A successful
				// drop-down always eats the message.
				if ( this.IsInEditMode && null != this.EditorWithCombo && this.Owner.MustSelectFromList ( this.OwnerContext ) )
					dropDownSuccess = this.Editor.DropDown();

				if (dropDownSuccess)
					mouseDownArgs.EatMessage = true;
			
				return mouseDownArgs.EatMessage;
			}

			// Non-left buttons return the embeddable mouse-down result unchanged.
			return eatMessage;
		}
		#endregion //OnMouseDown		

		#region BorderStyle
		/// <summary>
		/// Gets or sets the border style for the UIElement.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property is ignored and the element's borders are calculated by the editor.</p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{
				return EditorWithText.CalculateBorderStyle( this );
			}
			// Assignments are ignored. The getter always recalculates the border style from the
			// editor.
			set
			{
			}
		}
		#endregion BorderStyle

		#region HighestLevelEmbeddableElement
		/// <summary>
		/// The highest level ancestor embeddable element.
		/// </summary>
		internal EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				EmbeddableUIElementBase embeddableElement = null;							
			
				// Get the highest level parent embeddable element
				//
				embeddableElement = this.GetAncestor( this.Editor.GetEmbeddableElementType() ) as EmbeddableUIElementBase;

				return embeddableElement;
		
			}
		}
		#endregion HighestLevelEmbeddableElement

		#region GetImage
		internal Image GetImage( string text, ref AppearanceData appData )
		{
            // don't show the image when we are editing and it is centered
            if (this.IsInEditMode && appData.ImageHAlign == HAlign.Center)
                return null;

			IValueList valueList = this.editorWithText.GetValueList( this );

			// without a value list use the image of the appearance
			if ( null == valueList )
			{
				return this.GetImageFromAppearanceData( ref appData );
			}

			if ( ! valueList.ShouldDisplayImage )
				return null;

			int itemIndex = -1;
            Image openImage = null;

			// determine current display index
			// When in editmode the text entered should not be used to check the 
			// valuelist. If done then the image of the item in the valuelist
			// that matches that text will be displayed - which is not what we
			// want since a new value has not been commited yet.
			//
			if ( this.IsInEditMode && ! this.Editor.IsEnteringEditMode )
				itemIndex = valueList.SelectedItemIndex;
			else
			{
				// get selected item from Context
				object editorContext = this.Owner.GetEditorContext ( this.OwnerContext );

				if ( editorContext is int )
					itemIndex = (int)editorContext;
			}

			// Let the valuelist resolve the item appearance if we have the index
			//
			AppearancePropFlags requestedFlags = AppearancePropFlags.Image;

			// A known index returns that item's image or nothing. openImage is still null at this
			// point.
			if (itemIndex > -1)
			{
                valueList.ResolveItemAppearance( itemIndex, ref appData, ref requestedFlags );
                
                // if the image flag hasn't been set make sure to 
                // return the openImage
                if (appData.HasPropertyBeenSet( AppearancePropFlags.Image ))
                    return GetImageFromAppearanceData( ref appData );
                else
                    return openImage;
			}

            // The appearance image is kept as a fallback. appData.Image is cleared so an item's
            // own image can be told apart from it.
            openImage = GetImageFromAppearanceData (ref appData);

            appData.Image = null;
            Image image = null;

            // The item is looked up by displayed text, by selected index in edit mode, or by the
            // current value.
            if (valueList.ShouldDisplayText)
            {
                itemIndex = -1;
				valueList.GetValue(text, ref itemIndex);

                if ( itemIndex > -1 && itemIndex < valueList.ItemCount )
				{
                    valueList.ResolveItemAppearance( itemIndex, ref appData, ref requestedFlags );
                    
                    // only take the image if the image flag has been set
                    if (appData.HasPropertyBeenSet( AppearancePropFlags.Image ))
                        image = this.GetImageFromAppearanceData( ref appData );
                }
            }
            else if ( this.IsInEditMode )
            {
                // use the currently selected item
                valueList.ResolveItemAppearance( valueList.SelectedItemIndex, ref appData, ref requestedFlags );
                
                // only take the image if the image flag has been set
                if (appData.HasPropertyBeenSet( AppearancePropFlags.Image ))
                    image = this.GetImageFromAppearanceData ( ref appData );
            }
			else
			{
				// Look up the item from the current value
                //
				itemIndex = -1;
                object value = this.Editor.GetDataFilteredDestinationValue (
                                ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);
				valueList.GetText( value, ref itemIndex );

				if ( itemIndex > -1 )
				{
					valueList.ResolveItemAppearance( itemIndex, ref appData, ref requestedFlags );
                
                    // only take the image if the image flag has been set
                    if (appData.HasPropertyBeenSet( AppearancePropFlags.Image ))
                        image = this.GetImageFromAppearanceData ( ref appData );
				}
			}

			// Stores the found index in the editor context so a later call outside edit mode reads
			// it directly.
			if ( itemIndex > -1 )
				this.Owner.SetEditorContext ( this.OwnerContext, itemIndex );

			// if we did not get an image then return the image
			// of the cell element
			if ( image == null )
				image = openImage;

			return image;
		}
		#endregion //GetImage

		#region GetImageFromAppearanceData
		internal Image GetImageFromAppearanceData( ref AppearanceData appData )
		{
			// check to see if the appdata has an image       
			if ( ! appData.HasPropertyBeenSet( AppearancePropFlags.Image ) )
				return null;
          
			// A value that is not an Image is resolved through the owner's image list.
			if ( appData.Image != null && appData.Image is Image )
				return (Image)appData.Image;
            // a null element or Owner would cause a null reference, prevent this
			else if ( this.HighestLevelEmbeddableElement == null ||
				this.HighestLevelEmbeddableElement.Owner == null )
				return null;
			else
			{
				ImageList imageList = 
					this.HighestLevelEmbeddableElement.Owner.GetImageList( this.OwnerContext );

				return appData.GetImage( imageList );
			}
		}
		#endregion GetImageFromAppearanceData

		#region InEditMode
		/// <summary>
		/// Property for reading the editing state of the UIElement.
		/// </summary>
		public override bool IsInEditMode
		{
			// Only the element currently being edited reports edit mode. Other elements sharing
			// this editor do not.
			get{ return this.Editor.IsInEditMode && this.HighestLevelEmbeddableElement == this.Editor.ElementBeingEdited; }
		}
		#endregion InEditMode

		#region ShouldDisplayText
		internal bool ShouldDisplayText
		{
			get
			{
				// custom drop down always draws text
				if ( this.EditorWithCombo == null )
					return true;

                // If we are displaying via a valuelist check the
                // ShouldDisplayText property
                //
                IValueList valueList = null;

                // In edit mode the editor's own list is used, otherwise the owner's.
                if ( this.IsInEditMode )
                    valueList = this.EditorWithCombo.ValueList;
                else
                    valueList = this.Owner.GetValueList( this.OwnerContext );

                if (valueList == null )
                    return true;

				return valueList.ShouldDisplayText;
			}
		}
		#endregion ShouldDisplayText

		#region GetLargestImageWidth
		internal int GetLargestImageWidth()
		{
			// don't calc the size of the image if it isn't going to be displayed
			Size largestSize = Size.Empty;
			
			IValueList valueList = this.Owner.GetValueList( this.OwnerContext );

			if ( null == valueList || ! valueList.ShouldDisplayImage )
				return 0;

            ValueList vl;
            
            // If ItemHasImages is false, we shouldn't bother checking.
            if ( valueList is ValueList)
            {
                vl = (ValueList)valueList;

                if (vl.ItemHasImages == false)
                    return 0;
            }

			// The loop stops before the last MRU-count indexes, so those items are never checked
			// for images.
			int itemCount = valueList.ItemCount;
            
            // Don't check the MRUList items, since MRU items don't have images.
			if ( valueList is ValueList)
			{
				vl = (ValueList)valueList;

				if (vl != null && vl.MRUListProvider != null && vl.MRUListProvider.MRUList != null)
					itemCount -= vl.MRUListProvider.MRUList.Count;
			}

			Image	image			= null;
			int		widest			= 0;

			// loop individually over images to find the largest.
			for ( int i = 0; i < itemCount; i++ )
			{
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.Image;
                valueList.ResolveItemAppearance (i, ref appData, ref requestedProps);
                   
                image = GetImageFromAppearanceData (ref appData);

				if ( image != null )
				{
					GetImageSize( image, out largestSize );
					widest = Math.Max( widest, largestSize.Width );					
				}
			}
            
			//do nothing if no images 
			if (widest == 0) 
				return widest;

            // take into account the size of images
            if (this.Owner.GetSizeOfImages (this.OwnerContext, out largestSize) )
            {
                // An image size from the owner wins and is capped at the client height. Example:
                // size 32 in a 20 px high rect gives 20.
                largestSize.Width = Math.Min(this.ClientRect.Height, largestSize.Width);
                return largestSize.Width;
            }

			return Math.Max( widest, largestSize.Width );
		}
		#endregion GetLargestImageWidth
		
		#region EditorWithCombo
		internal EditorWithCombo EditorWithCombo
		{
			get
			{
				return this.Editor as EditorWithCombo;
			}
		}
		#endregion //EditorWithCombo

		#region ShouldDrawTextSelected
		internal bool ShouldDrawTextSelected
		{
			get
			{
				// Text is drawn selected only for combos that are closed and not in DropDown
				// style.
				EditorWithCombo thisEmbeddableEditor = this.EditorWithCombo;

				if ( null == thisEmbeddableEditor )
					return false;

				if ( thisEmbeddableEditor.IsDroppedDown == true  )
					return false;

				if ( thisEmbeddableEditor.DropDownStyle == DropDownStyle.DropDown )
					return false;

				return true;
			}
		}
		#endregion ShouldDrawTextSelected

		#region DisplayStyle
		internal EmbeddableElementDisplayStyle DisplayStyle
		{
			get
			{
				return this.Owner.GetDisplayStyle( this.OwnerContext );
			}
		}
		#endregion DisplayStyle

		#region ClientRect
		internal Rectangle ClientRect
		{
			get
			{
				// Don't re-inset the element if it is nested
				// inside another embeddable element.
				if ( this.Parent != null && 
					this.Parent.GetAncestor( typeof( EmbeddableUIElementBase ) ) != null)
					return this.Rect;

				// Take inner and outer borders into account when calculating.
				if ( EmbeddableElementDisplayStyle.Standard == this.DisplayStyle )
				{
					return this.RectInsideBorders;
				}
				else
				{
					Rectangle drawRect = this.Rect;
					// Example: a 100×20 rect gives 98×18 for OfficeXP and Office2003, and 96×16
					// for Office2000. Other styles keep the full rect.
					if ( EmbeddableElementDisplayStyle.OfficeXP == this.DisplayStyle ||
						 EmbeddableElementDisplayStyle.Office2003 == this.DisplayStyle)
						drawRect.Inflate( -1, -1 );
					else if ( EmbeddableElementDisplayStyle.Office2000 == this.DisplayStyle )
						drawRect.Inflate( -2, -2 );
					return drawRect;
				}
			}
		}
		#endregion Clientrect

		#region Optimizations
		#region OnMouseEnter
		/// <summary>
		/// Called when the mouse enters the UIElement.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.mouseOver = true;

			base.OnMouseEnter();

			// Repainted because the cursor and hot tracking depend on mouseOver.
			this.Invalidate(); 
		} 
		#endregion // OnMouseEnter

		#region OnMouseLeave
		/// <summary>
		/// Called when the mouse leaves the UIElement.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.mouseOver = false;

			base.OnMouseLeave( );

			this.Invalidate(); 
		} 
		#endregion // OnMouseLeave

		#region IsDataFullyVisible

		/// <summary>
		/// Gets a value indicating whether the data represented by this editor is 
        /// completely visible in the allocated area or whether it is cut off in 
        /// some way.
		/// </summary>
		public override bool IsDataFullyVisible
		{
			get
			{
				EditorWithTextDisplayTextUIElement textRenderElem = 
					this.GetDescendant( typeof( EditorWithTextDisplayTextUIElement )) as 
					EditorWithTextDisplayTextUIElement;

				if ( null == textRenderElem )
					return false;

				Control control = this.Owner.GetControl( this.OwnerContext );

				if ( null == control )
					return false;
				
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = AppearancePropFlags.FontData;

				this.InitAppearance( ref appData, ref flags );

                // Cached graphics must be released. This happens before the result is returned.
                System.Drawing.Graphics graph = DrawUtility.GetCachedGraphics( control );  

				Font font = appData.CreateFont( control.Font );

				Size extend = Size.Empty;
                Rectangle textRect = textRenderElem.RectInsidePadding;

				if (font != null)
				{
					// Multiline text is measured wrapped at the text width, single-line text
					// unwrapped. The data is fully visible only when both width and height fit
					// inside the padding.
					if ( textRenderElem.MultiLine )
                    {
                        extend = graph.MeasureString(textRenderElem.Text, font, textRect.Width).ToSize();
                    }
					else
                    {
                        extend = graph.MeasureString(textRenderElem.Text, font).ToSize();
                    }
				}
				else
				{
                    if (textRenderElem.MultiLine)
                    {
                        extend = graph.MeasureString(textRenderElem.Text, control.Font, textRect.Width).ToSize();
                    }
                    else
                    {
                        extend = graph.MeasureString(textRenderElem.Text, control.Font).ToSize();	
                    }
				}

				// Dispose the font and release the graphics before the return below.
				//
				if ( null != font )
					font.Dispose();

				DrawUtility.ReleaseCachedGraphics( graph );

				if (extend.Width > textRect.Width || extend.Height > textRect.Height)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		#endregion //IsDataFullyVisible

		#region DrawTheme
		/// <summary>
		/// Provides the element with an opportunity to draw the active theme for the control.
		/// </summary>
		/// <param name="drawParams">The parameters to use when drawing a theme section.</param>
		/// <returns>True if the element drew its themed portion, false otherwise.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			UltraControlBase ultraControl = drawParams.ControlElement.Control as UltraControlBase;

			// Verify the control and it's theme
			if ( null == ultraControl || false == ultraControl.SupportThemes )
				return false;

			// Only the outermost embeddable element draws the theme, and only with outer borders
			// in Standard style.
			if ( this.HighestLevelEmbeddableElement != this )
				return false;


			if ( !this.DrawOuterBorders )
				return false;

			// Check the style, we currently don't handle theming these styles
			if ( EmbeddableElementDisplayStyle.Standard != this.DisplayStyle )
				return false;

			ThemedEdit.EditState editState = ThemedEdit.EditState.Normal;

			if ( this.Owner.IsReadOnly( this.OwnerContext ) )
				editState = ThemedEdit.EditState.ReadOnly;

			// If the control is disabled draw the elements in disabled state
			//
			if ( ! this.Owner.IsEnabled( this.OwnerContext ) )
				editState = ThemedEdit.EditState.Disabled;
			
			return XPThemes.Edit.DrawEditArea( editState, ref drawParams, this.Rect, drawParams.InvalidRect );
		} 
		#endregion // DrawTheme
		#endregion // Optimizations
	}
	#endregion //EditorWithTextUIElement
}
