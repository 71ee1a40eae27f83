namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	/// <summary>
	///  Classes that need to draw a check box / well buttons in an editor supported by the
	///  use of indivual elements, (they do not draw themselves) should use this element.
	/// </summary>
	/// <seealso cref="EmbeddableUIElementBase"/>
	public class EmbeddableCheckUIElement : EmbeddableUIElementBase
    {
		#region Member Variables

		//These are the child elements
		// 
		// These will be the element of the type we diplay - only some will exist
		// at any give time.
		CheckEditorCheckBoxUIElement checkElement = null;
		/// <summary>
		/// Each positioning adds only the child for the current style. The others are kept once
		/// created for reuse, and all are disposed in OnDispose.
		/// </summary>
		CheckEditorImageAndTextButtonUIElement stateButtonElement = null;
		CustomToggleButton			customButtonElement = null;
		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public EmbeddableCheckUIElement( UIElement parentElement, 
										   EmbeddableEditorOwnerBase owner,
										   EmbeddableEditorBase editor,
										   object ownerContext,
										   bool includeEditElements,
		                                   bool reserveSpaceForEditElements,
		                                   bool drawOuterBorders,
										   bool isToolTip ) : 
			base( parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip )
		{
		}
		#endregion Constructor

		#region Base Class Overrides

			#region DrawFocus

		/// <summary>
		/// Draws the focus
		/// </summary>
		/// <param name="drawParams">Parameters to be used while drawing this element</param>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
			Rectangle focusRect = new Rectangle();
			// The Check style reads checkElement, which only PositionCheckElements creates, so
			// positioning has to run before focus is drawn.
			if ( Infragistics.Win.EditCheckStyle.Check == this.CheckEditor.Style )

				//The focus will be around the checkelement's text
				focusRect = checkElement.TextArea;

			else if( this.CheckEditor.Style == EditCheckStyle.Button )
			{
				// With a decent amount of padding on every side the padding
				// isn't drawn black...due to this we need 1 extra pixel for the focus rect
				// and the padding...
				//
				focusRect = this.RectInsideBorders;
				// This shrinks the rectangle by 3 on every side. For example, 40x20 at (0,0)
				// becomes 34x14 at (3,3).
				focusRect.Inflate(-3, -3);

				//and now the focusRect is INSIDE this area
			}
			else
				focusRect = this.RectInsideBorders;
			
			drawParams.DrawFocusRectangle( focusRect );
		}

		/// <summary>
		/// Indicates if the element (it's parent in our case) should draw a focus rectangle around itself.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				// The focus rectangle follows the editor's focus, whichever element that editor is
				// editing.
				return this.Editor.Focused ;
			}
		}

			#endregion DrawFocus

			#region InitAppearance

		/// <summary>
		/// Determines the appearance to use before this element is being
		/// drawn.
		/// </summary>
		/// <param name="appearance">Array of appearance data elements. Element 0 is used by the element to which 
		/// this 'special' element belongs. The array can be larger but all those elements are used by the 
		/// 'special' element only. The ability to supply larger array than 1 is provided for convenience 
		/// in case a given 'special' element needs multiple appearance elements.</param>
		/// <param name="requestedProps">An enum value specifying which properties
		/// are being requested. Use this value to request only those properties
		/// that are required to increase performance within the drawing code.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// resolve taking hot tracking into account
			this.CheckEditor.ResolveAppearance( ref appearance, ref requestedProps, this.IsHotTracking );

			// The editor resolves first, with hot tracking. The owner is then asked only for the
			// properties the editor left requested.
			if ( null != this.Owner )
				this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedProps );
		}

			#endregion InitAppearance

			#region PositionChildElements

		/// <summary>
		/// Child elements that need to be created based on the specified rectangle and layout
		/// semantics must be positioned without causing recursion back into the position and
		/// synchronize methods. Calling the VerifyChildElements method will help insure below
		/// implementation does not fall into an infinite loop.
		/// </summary>
		protected override void PositionChildElements()
		{
			//Clear the children each time.
			ChildElements.Clear();

			// Without an owner the layout is horizontal.
			bool vertical = false;
			if ( null != this.Owner )
				vertical = this.Owner.IsVertical( OwnerContext );

			// A style outside these three adds no child.
			switch( this.CheckEditor.Style )
			{
				case Infragistics.Win.EditCheckStyle.Check:
					this.PositionCheckElements( vertical );
					break;
				case Infragistics.Win.EditCheckStyle.Button:
					this.PositionStateButtonElements( vertical );
					break;
				case Infragistics.Win.EditCheckStyle.Custom:
					this.PositionCustomElements( vertical );
					break;
			}

			// call VerifyChildElements to ensure no recursion into position method.
			//
			VerifyChildElements( true );

			// The hotkey prefix goes to the first text descendant found. Show hides the '&' and
			// underlines the next character.
			TextUIElementBase textElem = this.GetDescendant( typeof( TextUIElementBase ) ) as TextUIElementBase;
			// Ignore image&text element's text.
			// 
			if ( textElem.GetType( ) != typeof( ImageAndTextUIElement.ImageAndTextDependentTextUIElement ) )
			{
				bool showHotkeyPrefix = this.Owner.ShowHotkeyPrefix( this.OwnerContext );
				textElem.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
			}

			// Get the image transparent color and apply it to the image so transparent parts 
			// of the image will be transparent.
			// 
			ImageUIElementBase imageElem = this.GetDescendant( typeof( ImageUIElementBase ) ) as ImageUIElementBase;
			// The owner's transparent colour is mapped to Color.Transparent on the first image
			// descendant.
			Color imgTransparentColor = this.Owner.GetImageTransparentColor( this.OwnerContext );
			EmbeddableCheckUIElement.ApplyTransparentColor( imgTransparentColor, ref imageElem );
		}

		private void PositionCheckElements( bool vertical )
		{
			if ( null == this.checkElement )
				this.checkElement = new CheckEditorCheckBoxUIElement( this );
            
			//given rect should have already been altered 
			//at this point. So just set the check rect to it. Chiled elems
            //then get their rects from checkUi elem.
            checkElement.Rect = this.RectInsideBorders;

			// Read-only, check state and text are read again at every positioning, so they follow
			// the owner's current values.
			checkElement.ReadOnly = this.Owner.IsReadOnly( this.OwnerContext );
			checkElement.DrawsBackColor = false;
			checkElement.ThreeState = this.CheckEditor.ThreeState;

            //set the checkelems property from the property of this ui element
            //which was set from the owner of this ui elem ie the editor.

            //We must set the state. our value, if we're being edited, is ignored
            checkElement.CheckState = this.GetOwnerCheckState();
			checkElement.CheckAlign = this.CheckEditor.CheckAlign;
			checkElement.Text = this.CheckEditor.Text;
            
			// set image from the owner's appearance
			AppearanceData appData = new AppearanceData();
			// The image and its alignment come from the owner's appearance alone. The button
			// styles instead go through InitAppearance, where the editor contributes too.
			AppearancePropFlags requestedProp = AppearancePropFlags.AllRender;
			Owner.ResolveAppearance( this.OwnerContext, ref appData, ref requestedProp );

			checkElement.Image = appData.GetImage( Owner.GetImageList( this.OwnerContext ) );
			checkElement.ImageAlign = ResolveImageAlignment( appData );

			this.ChildElements.Add( this.checkElement );
		}

		/// <summary>
		/// The horizontal alignment picks the column and the vertical alignment the row. Anything
		/// but Center or Right counts as Left, and anything but Top or Bottom counts as Middle. For
		/// example, HAlign.Right with VAlign.Default gives MiddleRight.
		/// </summary>
		private ContentAlignment ResolveImageAlignment( AppearanceData appearance )
		{
			switch ( appearance.ImageHAlign )
			{
				case Infragistics.Win.HAlign.Center:
					switch ( appearance.ImageVAlign )
					{
						case Infragistics.Win.VAlign.Top:
							return ContentAlignment.TopCenter;
						case Infragistics.Win.VAlign.Bottom:
							return ContentAlignment.BottomCenter;
						default:
							return ContentAlignment.MiddleCenter;
					}

				case Infragistics.Win.HAlign.Right:
					switch ( appearance.ImageVAlign )
					{
						case Infragistics.Win.VAlign.Top:
							return ContentAlignment.TopRight;
						case Infragistics.Win.VAlign.Bottom:
							return ContentAlignment.BottomRight;
						default:
							return ContentAlignment.MiddleRight;
					}
				default:
					switch ( appearance.ImageVAlign )
					{
						case Infragistics.Win.VAlign.Top:
							return ContentAlignment.TopLeft;
						case Infragistics.Win.VAlign.Bottom:
							return ContentAlignment.BottomLeft;
						default:
							return ContentAlignment.MiddleLeft;
					}
			}
		}

        internal CheckState GetOwnerCheckState()
        {
            return GetOwnerCheckState( false );
        }

        /// <summary>
        /// With forceGetFromOwner false, the element being edited returns the editor's live
        /// CheckState instead of the owner's stored value.
        /// </summary>
        internal CheckState GetOwnerCheckState( bool forceGetFromOwner )
        {
			// No need to convert if this element is being edited. Rather 
			// the value is stored in the CheckState property. Just return it.
			//
			if ( this.CheckEditor.ElementBeingEdited != this
				|| forceGetFromOwner
				)
			{	
				object val = this.CheckEditor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, 
					this.Owner, this.OwnerContext );
                
				// If val is already a CheckState then simply return it
				if ( val is CheckState )
					return (CheckState)val;

				// DefaultableBoolean values are converted by the CheckEditor before the null test.
				// Null and DBNull give Indeterminate.
				if ( val is DefaultableBoolean )
					return CheckEditor.CalculateCheckState( val, this.CheckEditor, this.Owner, this.OwnerContext );

				// Otherwise figure out a check state from it.

				if ( val == null || val == (object)System.DBNull.Value )
					return CheckState.Indeterminate;
				if ( val is bool )
					return (bool)val ? CheckState.Checked : CheckState.Unchecked ;
				else if ( val is System.String )
				{
					try
					{
						IFormatProvider p = null;
						string format = null;
						this.Owner.GetFormatInfo( this.OwnerContext, out format, out p );
						// A string passes only if it is "True" or "False", ignoring case and
						// surrounding white space. Anything else, the empty string included,
						// throws and gives Indeterminate.
						return System.Convert.ToBoolean(val as String, p) ? CheckState.Checked : CheckState.Unchecked; 
					}
					catch
					{
						return CheckState.Indeterminate ;
					}
				}
                else
                {
					// Any other type goes through its TypeConverter. A type that cannot convert to
					// bool, or a conversion that throws, gives Indeterminate.
					System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter( val.GetType() );

					if ( null != converter && converter.CanConvertTo( typeof( bool ) ) )
					{

						try
						{
							bool b = (bool)converter.ConvertTo( val, typeof( bool ) );
                            return b ? CheckState.Checked : CheckState.Unchecked;
						}							
						catch
						{
							return CheckState.Indeterminate ;
						}
					}
					else
					{
						return CheckState.Indeterminate;
					}
				}
			}					
			
			return  this.CheckEditor.CheckState;
        }

			
		private void PositionStateButtonElements( bool vertical )
		{
			if ( null == this.stateButtonElement )
				this.stateButtonElement = new CheckEditorImageAndTextButtonUIElement( this, UIElementButtonType.Toggle );

			// get appearance for the image
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProp = AppearancePropFlags.AllRender;
			InitAppearance(ref appData, ref requestedProp );
	
			//Set the properties of the state button
			this.stateButtonElement.ThreeState = this.CheckEditor.ThreeState;
			// The button's state is reread from the owner; OnBeforeDraw compares against it to
			// decide whether to reposition.
			this.stateButtonElement.CheckState = this.GetOwnerCheckState();
			this.stateButtonElement.Image = appData.GetImage( Owner.GetImageList( this.OwnerContext ) );
			this.stateButtonElement.Rect = this.RectInsideBorders;
			this.stateButtonElement.Text = this.CheckEditor.Text;
			this.stateButtonElement.Vertical = vertical;

			this.ChildElements.Add( this.stateButtonElement );
		}

		private void PositionCustomElements( bool vertical )
		{
			if ( null == this.customButtonElement )
				this.customButtonElement = new CustomToggleButton( this, UIElementButtonType.Toggle );

			// get appearance for the image
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags requestedProp = AppearancePropFlags.AllRender;
			InitAppearance(ref appData, ref requestedProp );

			//Set the properties of the state button
			this.customButtonElement.ThreeState = this.CheckEditor.ThreeState;
			this.customButtonElement.UseDefaultAppearance = false;
			// The image is taken as resolved, without the image-list lookup the other styles use.
			this.customButtonElement.Image = appData.Image;
			this.customButtonElement.Rect = this.RectInsideBorders;
			this.customButtonElement.Text = this.CheckEditor.Text;
			this.customButtonElement.Vertical = vertical;
			this.customButtonElement.UseTextPlacement = false;

			this.ChildElements.Add( this.customButtonElement );
		}

			#endregion PositionChildElements
        #endregion Base Class Overrides

		#region Properties

		internal CheckEditor CheckEditor
		{
			get
			{
				return this.Editor as CheckEditor;
			}
		}


		#endregion Properties

		#region Methods

		internal static void ApplyTransparentColor( Color transparentColor, ref ImageUIElementBase imageElement )
		{
			// Color.Transparent means no mapping. Otherwise a single map replaces whatever colour
			// maps the image element had.
			if ( Color.Transparent == transparentColor )
				return;
			if ( null == imageElement )
				return;
			
			System.Drawing.Imaging.ColorMap[] colormaps = new System.Drawing.Imaging.ColorMap[] { new System.Drawing.Imaging.ColorMap() };
			colormaps[0].NewColor = Color.Transparent;
			colormaps[0].OldColor = transparentColor;
			imageElement.ColorMaps = colormaps;
		}
		
		#endregion Methods

		#region Base Class Overrides

		/// <summary>
		/// Invoked when the object is being disposed of.
		/// </summary>
		protected override void OnDispose()
		{
			// Children not currently in ChildElements are disposed too. The fields are nulled so
			// they are not disposed twice.
			if ( null != this.checkElement )
			{
				this.checkElement.Dispose();
				this.checkElement = null;
			}

			if ( null != this.stateButtonElement )
			{
				this.stateButtonElement.Dispose();
				this.stateButtonElement = null;
			}

			if ( null != this.customButtonElement )
			{
				this.customButtonElement.Dispose();
				this.customButtonElement = null;
			}

			base.OnDispose();
		}

		// Overrode OnBeforeDraw method to dirty the child elements when the button's
		// check state no longer matches the owner's value.
		//
		/// <summary>
		/// Invoked before actual drawing happens.
		/// </summary>
		protected override void OnBeforeDraw( )
		{
			// Without a button descendant (Check style, or before the first positioning) the
			// children are dirtied on every draw. Otherwise they are dirtied only when the owner's
			// state differs from the button's. This happens before the base draw.
			ButtonUIElementBase button = this.GetDescendant( typeof( ButtonUIElementBase ) ) as ButtonUIElementBase;

			if ( null == button || ( null != button && this.GetOwnerCheckState( ) != button.CheckState ) )
				this.DirtyChildElements( false );

			base.OnBeforeDraw( );
		}

		#endregion Base Class Overrides
	}
}
