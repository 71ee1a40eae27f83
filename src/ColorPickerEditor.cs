namespace Infragistics.Win
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Security.Permissions;

    using Microsoft.VisualBasic;

    using Infragistics.Win;
    using Infragistics.Shared;

    #endregion Using Directives

    /// <summary>
    /// Embeddable editor for colors.
    /// </summary>
    public class ColorPickerEditor : EditorWithTextAndDropDownBase,
									IEmbeddableTextBoxListener
    {
		#region CLASS VARIABLES

        private Color    defaultColor;
        /// <summary>
        /// SystemColors.Control is the baseline for the initial DefaultColor, ShouldSerialize, the
        /// Reset methods and the starting last-good color.
        /// </summary>
        private Color    defaultDisplayColor = SystemColors.Control;
        private Color    lastKnownGoodDisplayColor = SystemColors.Control;
        private TabbedColorPicker tabbedColorPicker = null;
        private bool     allowEmpty = true;

        #endregion // CLASS VARIABLES
	
		#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ColorPickerEditor(EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
        {
			// We will need to save off the default color to support 
			// null column values (when non-nullable).
			// The saved value here should be used when the color
			// does not have a valid value. Once a valid value is
			// applied, we will then store that in the LastKnownGoodDisplayColor
			this.defaultColor = this.defaultDisplayColor;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ColorPickerEditor() 
        {
			// See comment above
			this.defaultColor = this.defaultDisplayColor;
        }
		#endregion Constructors

		#region Properties

		// The last valid color that was displayed; only stored while in edit mode.
		private Color LastKnownGoodDisplayColor
		{
			get
			{
				return this.lastKnownGoodDisplayColor;
			}
			set
			{
				// Outside edit mode the setter does nothing. GetElementDisplayColor on a
				// non-edited element therefore never records its color, and unparsable strings
				// there keep getting the initial SystemColors.Control.
				if ( this.IsInEditMode )
					this.lastKnownGoodDisplayColor = value;
			}
		}
		
		/// <summary>
		/// Returns the tabbed color picker that is shown in the dropdown.
		/// </summary>
		protected TabbedColorPicker TabbedColorPicker
		{
			get
			{
				// The picker is created on first access, so the handler is wired once per picker.
				// After OnDispose the field is null, and a later access builds a new picker.
				if( this.tabbedColorPicker == null )
				{
					this.tabbedColorPicker = new TabbedColorPicker();
					
					//	Close the dropdown when a color is selected.
					this.tabbedColorPicker.MouseUpOnColor += new MouseEventHandler( tabbedColorPicker_MouseUpOnColor );
					// The custom color box gets a back reference to this editor.
					this.tabbedColorPicker.CustomColorBox.ColorPickerEditor = this;					
				}

				return this.tabbedColorPicker;				
			}
		}

		//	Close the dropdown when a color is selected.
		private void tabbedColorPicker_MouseUpOnColor(object sender, MouseEventArgs e)
		{
			// This fires on mouse-up over a color, so a single click both picks and closes.
			DropDownManager.CloseDropDown( this.ElementBeingEdited.Control );
		}
		
		/// <summary>
		/// Disposes of the editor
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.tabbedColorPicker != null )
			{
				this.tabbedColorPicker.Dispose();
				this.tabbedColorPicker = null;
			}

			base.OnDispose();
		}

        /// <summary>
        /// Gets the color used for displaying the value.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        internal Color GetElementDisplayColor( EmbeddableUIElementBase element )
        {
            object val = null;
            
            if ( element != null && element == this.ElementBeingEdited )
                val = this.EditorValue;
            else
                val = element.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext );

            string nullText = string.Empty;
            EmbeddableEditorOwnerBase owner = element.Owner;
            object ownerContext = element.OwnerContext;
            owner.GetNullText( ownerContext, out nullText );

            Color color = this.DefaultColor;

            if ( val == null || val is DBNull )
            {
                if ( this.AllowEmpty )
                    return Color.Empty;
                else
                    return this.DefaultColor;
            }

            // Types other than Color and string, such as numbers, fall through and return
            // DefaultColor. An empty Color obeys AllowEmpty just as null does.
            if ( val.GetType() == typeof( Color ) )
            {
                color = (Color) val;

                if ( color == Color.Empty )
                {
                    if ( this.AllowEmpty )
                        return Color.Empty;
                    else
                        return this.DefaultColor;
                }

            }
            else if ( val.GetType() == typeof( string ) )
            {
                try
                {
                    //	Try to parse the string in the standard way. If the parsing
                    //	fails we will handle it via the try block
                    Color colorCheck = Color.Empty;

                    // The Color.ToString form is tried first. Plain names and hex digits go to
                    // ColorFromString, which honours AllowEmpty for empty text.
                    if ( GetColorFromString( val as string, out colorCheck ) )
                        color = colorCheck;
                    else if ( ColorPickerEditor.CanConvertColorFromString( (string)val ) )
                        color = ColorPickerEditor.ColorFromString( (string)val, this.DefaultColor, this.AllowEmpty );
                    else
                        color = this.LastKnownGoodDisplayColor;
                }
                catch
                {
                    // Any exception here, such as a bad number inside "Color [A=...]", returns
                    // DefaultColor without updating LastKnownGoodDisplayColor.
                    return this.DefaultColor;
                }
            }

            this.LastKnownGoodDisplayColor = color;

            return color;
        }

		/// <summary>
		/// Returns the text displayed by the specified element.
		/// </summary>
		protected internal override string GetElementText( EmbeddableUIElementBase element, bool ignorePasswordChar )
		{
			// If the element's editor is not an EditorWithText, there is no text to show.
			EditorWithText editorWithText = element.Editor as EditorWithText;
			if ( editorWithText == null )
				return string.Empty;
            
			object val = null;
			if ( element != null && element == this.ElementBeingEdited )
				val = this.EditorValue;
			else
				val = element.Editor.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, element.Owner, element.OwnerContext );

			string nullText = string.Empty;
			element.Owner.GetNullText( element.OwnerContext, out nullText );

			if ( val == null || val is DBNull )
			{
				//	Just return whatever the nullText is.					
				return nullText;
			}

			string text = string.Empty;
			if ( val.GetType() == typeof( Color ) )
			{
				// Color values go through the data filter to become names, and strings are shown
				// as stored. Any other type leaves the text empty.
				text = this.GetDataFilteredColorName( (Color)val, element.Owner, element.OwnerContext );
			}
			else if ( val.GetType() == typeof( string ) )
			{
				text = (string)val;
			}

			// We don't want to return null since that causes the text area to grow if it has
			// not initialized, so return the nullText value instead.
			if (text == null)
				return nullText;

			if ( ignorePasswordChar == false )
			{
				// Password masking takes precedence. Casing is applied only to unmasked text, or
				// always when the password char is ignored.
				if ( EditorWithText.ApplyPasswordChar( element, ref text ) == false )
				{
					// Apply the character casing when no password char was applied
					EditorWithText.ApplyCharacterCasing( element, ref text );
				}
			}
			else
				EditorWithText.ApplyCharacterCasing( element, ref text );

			return text;
		}

        /// <summary>
        /// Returns true.
        /// </summary>
        protected override bool ShouldCommitControlToDropValue
        {
            get
            {
                return true;
            }
        }

        protected override EditorWithTextAndDropDownUIElementBase CreateEmbeddableUIElement(
            UIElement parentElement,
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            bool includeEditElements,
            bool reserveSpaceForEditElements,
            bool drawOuterBorders,
            bool isToolTip )
        {
            return new EmbeddableColorPickerUIElement(
                parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
        }

        /// <summary>
        /// Pushes the value of the <see cref="ColorPickerEditor"/> into the tabbed color picker.
        /// </summary>
        protected override void InitControlToDropValue()
        {
            // When dropping, initialize the color based on the display value.
            TabbedColorPicker.Color = Color;

            // The custom color box's selection is set as well, so it shows the same color as the
            // picker.
            if(this.TabbedColorPicker != null && this.TabbedColorPicker.CustomColorBox != null)
            {
                if(this.TabbedColorPicker.CustomColorBox.CustomColorBoxUIElement != null)
                    this.TabbedColorPicker.CustomColorBox.CustomColorBoxUIElement.SelectedColor = Color;
            }
        }

        /// <summary>
        /// Returns the <see cref="Type"/> of the embeddable element
        /// for this editor.
        /// </summary>
        /// <returns></returns>
		public override Type GetEmbeddableElementType()
		{
			return typeof(EmbeddableColorPickerUIElement);
		}

		/// <summary>
		/// Returns or sets the CustomBoxColors
		/// </summary>
		public CustomColor [] CustomColors
		{
			get { return this.TabbedColorPicker.CustomColors;	}
			set { this.TabbedColorPicker.CustomColors = value; }
		}

        /// <summary>
        /// Returns or sets the <see cref="Color"/> which will be shown if a null value, or other invalid value
        /// is bound to this editor.
        /// </summary>
        public Color DefaultColor
        {
            get { return this.defaultColor; }
            set { this.defaultColor = value; }
        }

        /// <summary>
        /// Returns or sets the color.
        /// </summary>
		public Color Color
		{
			get
			{
                Color color = this.DefaultColor;

				if ( EditorValue != null )
				{
					Type type = EditorValue.GetType();
					if ( type == typeof(Color) )
						color = (Color)EditorValue;
					else 
					{
						try 
						{
							ColorConverter converter = new ColorConverter();
							if ( converter.CanConvertFrom( type ) )
								color = (Color)converter.ConvertFrom( EditorValue );		
						}
						catch
						{
							Color c;

							if ( type == typeof( string )	&&
								ColorPickerEditor.GetColorFromString( EditorValue as string, out c ) )
							{
								return c;
							}
						}
					}
				}
				
                return color;
			}

			set
			{
				this.SetEditorValueInternal( value );
			}
		}

		/// <summary> 
		/// Returns or sets whether an empty color is displayed for empty or null values.
		/// If false, the DefaultColor is displayed instead. Default is true.
		/// </summary>
		public bool AllowEmpty
		{
			get
			{
				return this.allowEmpty;
			}
			set
			{
				this.allowEmpty = value;
			}
		}

		/// <summary>
		/// Returns the control that is dropped down.
		/// </summary>
		protected override System.Windows.Forms.Control ControlToDrop
		{
			get
			{
				return this.TabbedColorPicker;
			}
		}

		/// <summary>
		/// Returns the color selected in the dropdown.
		/// </summary>
		protected override object ControlToDropValue
		{
			get
			{
				return this.TabbedColorPicker.Color;
			}
		}

		#endregion // Properties

		#region Methods
	
		/// <summary>
		/// Determines whether the specified key is an input key.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		public override bool IsInputKey( System.Windows.Forms.Keys keyData )
		{
            // While closed, every key is an input key for the editor; while open, the picker
            // decides.
            return ( !this.IsDroppedDown || this.TabbedColorPicker.InternalIsInputKey( keyData ) );
		}

		/// <summary>
		/// Returns or sets the current value of the editor. Setting this property while the editor is not in edit mode will cause an error.
		/// </summary>
		public override object Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				// Edit mode is required because the conversion and the text update both use
				// ElementBeingEdited and the edit TextBox.
				if ( !this.IsInEditMode )
					throw new ArgumentException( SR.GetString("LE_ArgumentException_15") );

				// The incoming value is converted as if it came from the owner, so it takes the
				// same form as bound data.
				value = this.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
				
				this.SetEditorValueInternal( value );
			}
		}
              	
		/// <summary>
		/// This method is used internally, and does not have to be called by user contorls.
		/// </summary>
		/// <param name="newVal">Value pushed in by calling SetEditorValueInternal</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetEditorValueInternal(  object newVal  )
		{
			if ( !this.IsInEditMode )
				throw new ArgumentException( SR.GetString("LE_ArgumentException_15") );

			// EditorValue is assigned before the text is built because the non-Color branch reads
			// this.Color, which parses EditorValue.
			this.EditorValue = newVal;

			string val = string.Empty;
			if ( newVal != null )
			{
				if( newVal.GetType() == typeof( Color ) )
					val = this.GetDataFilteredColorName( (Color)newVal, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
				else
					val = this.GetDataFilteredColorName( this.Color, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
			}
			
			
			// Null leaves the text empty. The text is set without firing ValueChanged, so pushing
			// a value in is not reported as a text change.
			this.TextBox.SetTextWithoutFiringValueChangedEvent( val );
		}

		private string GetDataFilteredColorName( Color color, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			bool sendChangedEvent = true;
			object filteredColor = this.GetDataFilteredDestinationValue( color, ConversionDirection.EditorToDisplay, out sendChangedEvent, owner, ownerContext );
			// When the data filter suppresses the change, the name is blank rather than the
			// filtered value.
			if ( !sendChangedEvent )
				return "";

			return (string)filteredColor;
		}
		
		/// <summary>
		/// Determines whether the editor can render the specified type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanRenderType( Type type )
		{
			// With a data filter set, every type is accepted.
			if ( this.DataFilter != null )
				return true;

			if ( type != null )
			{
				// Besides Color and string, numeric types are accepted, as is any type whose
				// converter can convert to Decimal. This list matches CanEditType.
				if ( typeof( Decimal ) == type ||
					 typeof( Int32 ) == type ||
					 typeof( Int64 ) == type ||
					 typeof( Single ) == type ||
					 typeof( Double ) == type ||
					 typeof( Color ) == type ||
					 typeof( string ) == type )
					return true;
				else
				{
					System.ComponentModel.TypeConverter conv = System.ComponentModel.TypeDescriptor.GetConverter( type );
					
					if ( conv != null && conv.CanConvertTo( typeof( Decimal ) ) )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether the editor can edit the specified type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanEditType( Type type )
		{
			if ( this.DataFilter != null )
				return true;

			if ( type != null )
			{
				if ( typeof( Decimal ) == type ||
					typeof( Int32 ) == type ||
					typeof( Int64 ) == type ||
					typeof( Single ) == type ||
					typeof( Double ) == type ||
					typeof( Color ) == type ||
					typeof( string ) == type )
					return true;
				else
				{
					System.ComponentModel.TypeConverter conv = System.ComponentModel.TypeDescriptor.GetConverter( type );
					
					if ( conv != null && conv.CanConvertTo( typeof( Decimal ) ) )
						return true;
				}
			}
			
			return false;
		}

        /// <summary>
        /// Returns the text used for displaying the value.
        /// </summary>
        protected override string GetDisplayValue()
		{
			return this.TextBox.Text;
		}

		/// <summary>
		/// Retrieves the value associated with the cell.
		/// </summary>
		protected override object GetEditorValue()
		{
			//	Pass back DefaultColor as the backup value
			bool sendChangedEvent;			
			object destinationValue = this.GetDataFilteredDestinationValue( ConversionDirection.DisplayToEditor, out sendChangedEvent, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );
			
			// When the data filter suppresses the change, DefaultColor is returned in place of the
			// filtered value.
			if ( sendChangedEvent )
				return destinationValue;
			else
				return this.DefaultColor;
		}

		/// <summary>
		/// Determines whether the destination value is valid.
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="destinationVal"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="message"></param>
		/// <returns></returns>
		protected override bool IsDestinationValueValid( ConversionDirection direction, object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message )
		{
			message = string.Empty;
			
			if ( direction == ConversionDirection.EditorToOwner )
			{
				// Null is valid only when the owner is nullable. Every non-null value passes here
				// without further checks, and other directions use the base rules.
				if ( destinationVal == null &&
					owner.IsNullable( ownerContext ) )
				{
					return true;
				}
				if ( destinationVal == null &&
					!owner.IsNullable( ownerContext ) )
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return base.IsDestinationValueValid( direction, destinationVal, owner, ownerContext, out message );
		}

		/// <summary>
		/// Converts the source value for the specified direction.
		/// </summary>
		/// <param name="direction"></param>
		/// <param name="sourceVal"></param>
		/// <param name="destinationType"></param>
		/// <param name="isValidConversion"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		protected override object GetAutoConvertedDestinationValue( ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext )
        {
			isValidConversion = true;

            if ( direction == ConversionDirection.OwnerToEditor )
            {
                // Null and DBNull both become Color.Empty, so the editor side receives a Color
                // rather than DBNull.
                if ( sourceVal == null || sourceVal == System.DBNull.Value )
                {	//	ColorPickers are not nullable in the same way that other controls are
					//	so return Color.Empty
					return Color.Empty;
                }
                else
                {
					return sourceVal;
                }
            }
			else if ( direction == ConversionDirection.EditorToOwner )
			{
				object val = sourceVal;
				
				if ( val != null )
				{
					// Null passes through unconverted, so IsDestinationValueValid can reject it
					// for a non-nullable owner.
					val = this.ValueToDataValue( val, destinationType, owner, ownerContext );				
				}

				return val;
			}
            else if ( direction == ConversionDirection.DisplayToEditor )
            {
				//	The text may be in a Color ToString() format, which GetColorFromString reads.
				Color color;
				try
				{
					// GetColorFromString can throw from int.Parse or Color.FromArgb. The empty
					// catch lets such text fall through to the name and hex parsing below.
					if ( ColorPickerEditor.GetColorFromString( (string)sourceVal, out color ) )
						return color;
				}
				catch
				{
				}

				//	If an error occurs converting the value back then pass back the default color
				return ColorPickerEditor.ColorFromString( (string)sourceVal, this.DefaultColor );
            }
			else if ( direction == ConversionDirection.EditorToDisplay )
			{
				// The cast requires a Color; GetDataFilteredColorName always passes one.
				return EmbeddableColorPickerUIElement.GetColorName( (Color)sourceVal );
			}
			else
			{
				return base.GetAutoConvertedDestinationValue (direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
			}
		}

        internal static readonly int colorBoxWidth = 22;


		/// <summary>
		/// Returns the size of the editor.
		/// </summary>
		/// <param name="owner">The editor's owner.</param>
		/// <param name="ownerContext">The editor's owner's context.</param>
		/// <param name="valueOnly">Whether to only take the size of the value into account.</param>
		/// <param name="full">Whether to take the buttons into account as well.</param>
		/// <param name="includeBorders">Whether to include the instance's borders.</param>        
		/// <param name="maxTextWidth">Limits the maximum width of the text value.</param>
		/// <returns>The size of the editor, including the color box.</returns>        
		public override Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext,
            bool valueOnly, bool full, bool includeBorders, int maxTextWidth )
		{
            Size size = Size.Empty;

            size = base.GetSize( owner, ownerContext, valueOnly, full, includeBorders, maxTextWidth );
            // The color box beside the text is 22 pixels wide, so a base size of 80 by 20 becomes
            // 102 by 20.
            size.Width += ColorPickerEditor.colorBoxWidth;

			return size;
		}

		/// <summary>
		/// Gets the width and height of the spcified owner's value.
		/// </summary>
		/// <param name="owner">Provides the appearance.</param>
		/// <param name="ownerContext">Provides the appearance context.</param>
		/// <param name="allowMultiline">Indicates whether to word break and consider multiple lines in the value.</param>
		/// <param name="maxWidth">If non-0, then limit the maximum width to maxWidth.</param>
		/// <returns>The dimensions of the specified value.</returns>
		protected override Size GetTextSizeOfValue( EmbeddableEditorOwnerBase owner, object ownerContext, bool allowMultiline, int maxWidth )
		{
			if ( owner == null )
				return Size.Empty;

			Size size;
			AppearanceData appearanceData = new AppearanceData();
			AppearancePropFlags requestedPropsFlags = AppearancePropFlags.FontData;
			owner.ResolveAppearance( ownerContext, ref appearanceData, ref requestedPropsFlags, EmbeddableEditorArea.Text );

			Font fontToRelease = null;
			Font font = owner.GetControl( ownerContext ).Font;
			if ( appearanceData.HasFontData )
			{
				// A font created from the appearance is disposed below; the control's own font is
				// never disposed here.
				fontToRelease = appearanceData.CreateFont( font );
				if ( fontToRelease != null )
					font = fontToRelease;
			}

			// The cached Graphics must be handed back with ReleaseCachedGraphics once measuring is
			// done.
			Graphics graphics = DrawUtility.GetCachedGraphics( owner.GetControl( ownerContext ) );
			
			string text = string.Empty;
			
			// see if we are currently being edited and if so return the EditText
			bool isBeingEdited = this.IsInEditMode && !this.IsEnteringEditMode && this.ElementBeingEdited.Owner == owner && this.ElementBeingEdited.OwnerContext == ownerContext;
			if ( isBeingEdited )				
			{
				text = this.CurrentEditText;
			}
			else
			{
				object objectValue = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, owner, ownerContext );
				if ( objectValue == null )
				{
					owner.GetNullText( ownerContext, out text );
				}
				else
				{
					Type type = objectValue.GetType();
					if ( type == typeof( Color ) )
					{
						try
						{
							text = this.GetDataFilteredColorName((Color)objectValue, owner, ownerContext);
						}
						catch {}
					}
					else
						text = base.DataValueToText( objectValue, owner, ownerContext, true );
				}
			}

			size = Size.Ceiling( graphics.MeasureString( text, font ) );

			// A maxWidth of zero or less means no limit.
			if ( maxWidth > 0 )
				size.Width = Math.Min( maxWidth, size.Width );
			
			// release the font if we allocated one
			if ( fontToRelease != null )
				fontToRelease.Dispose();

			DrawUtility.ReleaseCachedGraphics( graphics );

			return size;
		}

		/// <summary>
		/// Called after the editor entered EditMode.
		/// </summary>
		protected override void OnAfterEnterEditMode()
		{
			try
			{
                // The finally block still runs base.OnAfterEnterEditMode after this early return
                // and after exceptions.
                if ( this.ElementBeingEdited == null )
                    return;

				object editValue = this.GetDataFilteredDestinationValue( ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext );

				// A null value gives a null type, so it goes to SetEditorValueInternal, which
				// leaves the text empty.
				Type type = editValue != null ? editValue.GetType() : null;
                if ( type == typeof( Color ) )
                {
                    this.Color = (Color)editValue;
                }
                else if ( type == typeof( string ) )
                {
					// The EditValue is string, but is not a color. 
					// Instead it is probably a whole string that is in a Color ToString() format. 
					Color color;
					// Strings in Color.ToString form become a Color. Anything else is stored as
					// given, and the Color getter parses it on read.
					if ( GetColorFromString( editValue as string, out color ) )
						this.Color = color;
					else
						this.SetEditorValueInternal( editValue );
                }
				else
				{
					this.SetEditorValueInternal( editValue );
				}
			}
			finally
			{
                // let our base class take care of any additional processing
				base.OnAfterEnterEditMode();
			}
		}

		#region ColorFromString

		/// <summary>
		/// Indicates whether it is possible to convert from a color name or hex string to a Color 
		/// </summary>
		/// <param name="text">A string naming colors.</param>
		/// <returns>True if conversion is possible. Otherwise, false.</returns>
		public static bool CanConvertColorFromString(string text)
		{
			try 
			{
				if ( text == null || text.Length == 0 )
					return false;

				// attempt to convert a COLORREF like hex string, or color name
				if ( ColorPickerEditor.IsHexString( text ) )
					return true;

				TypeConverter  colorConverter = TypeDescriptor.GetConverter(typeof(Color));

				colorConverter.ConvertFromString( text );

			} 
			catch 
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns a Color instance that corresponds to the input text,
		/// usually a color name like "blue". Fall back is the original color passed in
		/// and optionally empty.
		/// </summary>
		/// <param name="text">A string naming a color.</param>
		/// <param name="original">A color to fall back on in the case of an exception, or when text == null, or text.Length == 0</param>
		/// <param name="allowEmpty">Whether an empty color is returned when text == null, or text.Length == 0</param>
		/// <returns>A Color instance corresponding to the object.</returns>
		public static Color ColorFromString( string text, Color original, bool allowEmpty )
		{
			Color color = original;
			try
			{
				if ( text == null || text.Length == 0 ) 
				{
					if ( allowEmpty )
						return Color.Empty;
					else
						return original;
				}
				
				// attempt to convert a COLORREF like hex string, or color name
				if ( ColorPickerEditor.IsHexString( text ) )
				{
					color = HexToColor( text );
					return color;
				}

				TypeConverter colorConverter = TypeDescriptor.GetConverter( typeof( Color ) );
				color = (Color)colorConverter.ConvertFromString( text );

			}
			catch
			{
				color = original;
			}
			return color;
		}

		/// <summary>
		/// Returns a Color instance that corresponds to the input text,
		/// usually a color name like "blue", fall back is the original color passed in
		/// or optionally empty
		/// </summary>
		/// <param name="text">A string naming a color.</param>
		/// <param name="original">A color to fall back on in the case of an exception.</param>
		/// <returns>A Color instance corresponding to the object.</returns>
		public static Color ColorFromString( string text, Color original )
		{
			return ColorFromString( text, original, true );
		}


		internal static bool IsHexString( string hex )
		{
			// An empty string passes this loop and returns true, so CanConvertColorFromString and
			// ColorFromString reject empty text before calling it. A digits-only string such as
			// "123456" is always read as hex, never by the color converter.
			for ( int i=0; i < hex.Length; i++ )
				if ( System.Uri.IsHexDigit( hex[i] ) == false )
					return false;
			return true;
		}

		internal static Color HexToColor( string hex )
		{
			// Entries start at 255. With 6 digits only the first three are filled, and FromArgb(r,
			// g, b) makes the color opaque, so "FF8000" is R 255, G 128, B 0. With 8 digits the
			// first pair is alpha, so "80FF0000" is A 128, R 255, G 0, B 0.
			int [] rgba = new int[4] { 255, 255, 255, 255 };
			int idx = 0;

			for ( int i = 0; i < hex.Length; i += 2 )
			{
				// Each pair is high digit times 16 plus low digit. For example, "8" then "0" gives
				// 8*16+0 = 128.
				rgba[idx] = HexCharToInt( hex[i+1] ) + ( HexCharToInt( hex[i] ) * 16 );
				idx++;
			}

			if ( hex.Length == 8 )
				return Color.FromArgb( rgba[0], rgba[1], rgba[2], rgba[3] );
			else
				return Color.FromArgb( rgba[0], rgba[1], rgba[2] );
		}

		static private int HexCharToInt( char hexChar )
		{
			// Upper-casing with the invariant culture lets 'a' to 'f' share the 'A' to 'F' cases.
			// int.Parse throws for letters, which routes them to the switch. Any other character
			// gives -1.
			char c = Char.ToUpper( hexChar, System.Globalization.CultureInfo.InvariantCulture);
			try 
			{	// "0" to "9"
				return int.Parse( c.ToString() );
			}
			catch
			{	// "A" to "F"
				switch ( c ) 
				{
					case 'A':
						return 10;
					case 'B':
						return 11;
					case 'C':
						return 12;
					case 'D':
						return 13;
					case 'E':
						return 14;
					case 'F':
						return 15;
					default:
						return -1;
				}
			}
		}
		#endregion // ColorFromString

		/// <summary>
		/// Indicates whether the element's DefaultColor has changed from its initial value.
		/// </summary>
		public bool ShouldSerializeDefaultColor()
		{
			// This compares against SystemColors.Control, the initial DefaultColor, so designer
			// code is written only for a changed value.
			return !this.defaultDisplayColor.Equals( this.DefaultColor );
		}

		/// <summary>
		/// Indicates whether the element's Color has changed from its initial value.
		/// </summary>
        public bool ShouldSerializeColor()
		{
			// Outside edit mode, Color falls back to DefaultColor when EditorValue is null.
			return !this.defaultDisplayColor.Equals( this.Color );
		}
 
        /// <summary>
        /// Resets the element's DefaultColor to its initial value.
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDefaultColor()
		{
			this.DefaultColor = defaultDisplayColor;
		}

		/// <summary>
		/// Resets the editor's Value to the default.
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColor()
        {
			// The Color setter goes through SetEditorValueInternal, which throws ArgumentException
			// outside edit mode.
			this.Color = defaultDisplayColor;

			if ( this.ElementBeingEdited != null )
				this.ElementBeingEdited.DirtyChildElements();
		}

		#region Clone

		/// <summary>
		/// Creates a cloned copy of the editor.
		/// </summary>
		/// <param name="defaultOwner">The owner of the new editor instance. Can be null.</param>
        /// <returns>The cloned editor.</returns>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
            ColorPickerEditor clone = new ColorPickerEditor( defaultOwner );

            clone.InitializeFrom( this );

			return clone;
		}

		/// <summary>
		/// Initializes a cloned editor with the property settings of another editor.
		/// </summary>
		/// <param name="source">The source editor</param>
		protected override void InitializeFrom( EmbeddableEditorBase source )
		{
			base.InitializeFrom( source );

			ColorPickerEditor sourceEditor = source as ColorPickerEditor;

			if ( sourceEditor == null )
				return;
			
            // Only DefaultColor and AllowEmpty are copied. The clone builds its own picker on
            // first access, so CustomColors are not carried over.
            this.defaultColor = sourceEditor.defaultColor;
            this.allowEmpty = sourceEditor.allowEmpty;
		}

		#endregion // Clone
		
		#region GetColorFromString
		internal static bool GetColorFromString(string stringVal, out Color color)
		{
			color = Color.Empty;

			// The string could be in a Color ToString() format, 
			// so we have to search the string ourselves. 
			// Tokens will be:
			// Color [A=###, R=###, G=###, B=###] Where ### stands for an upto 3 digit number
			// Color [Blue], Color [Red], etc. 
			if ( Strings.InStr( stringVal, "R=", CompareMethod.Text ) > 0 )
			{
				int argbA = 0, argbR = 0, argbG = 0, argbB = 0;
				int start = 0;	// start index
				int end = 0;	// end index
				string indexString = string.Empty;

				start = Strings.InStr( stringVal, "A=", CompareMethod.Text );
				if ( start == 0 )
					return false;

				// The search starts at this component's own label, so the comma found is the one
				// that ends this component.
				end = Strings.InStr( start, stringVal, ",", CompareMethod.Text );
				if ( end == 0 )
				{
					// The last component has no comma after it, so the closing bracket ends it
					// instead.
					end = Strings.InStr( start, stringVal, "]", CompareMethod.Text );
					if ( end == 0 )
						return false;
				}

				// InStr positions are 1-based, so start+1 is the 0-based index just past "=" and
				// end-start-2 is the digit count. For "Color [A=255, R=10, G=20, B=30]", "A=" is
				// at 8 and its comma at 13, giving Substring(9, 3) = "255".
				indexString = stringVal.Substring( start+1, end - start - 2 );
				// int.Parse throws on non-numeric text, and Color.FromArgb below throws outside 0
				// to 255. The callers in GetElementDisplayColor and the DisplayToEditor conversion
				// catch these.
				argbA = int.Parse(indexString);

				start = Strings.InStr( stringVal, "R=", CompareMethod.Text );
				if ( start == 0 )
					return false;

				end = Strings.InStr( start, stringVal, ",", CompareMethod.Text );
				if ( end == 0 )
				{
					end = Strings.InStr( start, stringVal, "]", CompareMethod.Text );
					if ( end == 0 )
						return false;
				}

				indexString = stringVal.Substring( start+1, end - start - 2 );
				argbR = int.Parse(indexString);

				start = Strings.InStr( stringVal, "G=", CompareMethod.Text );
				if ( start == 0 )
					return false;

				end = Strings.InStr( start, stringVal, ",", CompareMethod.Text );
				if ( end == 0 )
				{
					end = Strings.InStr( start, stringVal, "]", CompareMethod.Text );
					if ( end == 0 )
						return false;
				}
				
				indexString = stringVal.Substring( start+1, end - start - 2 );
				argbG = int.Parse(indexString);

				start = Strings.InStr( stringVal, "B=", CompareMethod.Text );
				if ( start == 0 )
					return false;

				end = Strings.InStr( start, stringVal, ",", CompareMethod.Text );
				if ( end == 0 )
				{
					end = Strings.InStr( start, stringVal, "]", CompareMethod.Text );
					if ( end == 0 )
						return false;
				}
				
				indexString = stringVal.Substring( start+1, end - start - 2 );
				argbB = int.Parse(indexString);

				color = Color.FromArgb( argbA, argbR, argbG, argbB );
				return true;

			}
			else if ( Strings.InStr( stringVal, "Color [", CompareMethod.Text ) == 1 )
			{
				// get the text between the brackets.
				stringVal = stringVal.Replace( "Color [", string.Empty );
				stringVal = stringVal.Replace( "]", string.Empty );
				// InStr returning 1 means the text starts with "Color [", the named form of
				// Color.ToString. "Color [Blue]" is reduced to "Blue".
				color = Color.FromName( stringVal );
				// Color.FromName gives all-zero ARGB for an unknown name, so that result counts as
				// a failed parse. Transparent has non-zero RGB and still passes.
				if ( color.A == 0 &&
					color.B == 0 &&
					color.R == 0 &&
					color.G == 0 )
				{
					color = Color.Empty;
					return false;
				}

				return true;
			}

			return false;
		}

		#endregion GetColorFromString

        #region EmbeddableEditor Overrides
         
		/// <summary>
		/// Returns the values type.
		/// </summary>
		public override Type ExpectedType
		{
			get { return typeof(Color); }
		}

		#endregion EmbeddableEditor Overrides
		#endregion Methods

        #region IEmbeddableTextBoxListener Members

		/// <summary>
		/// Called when a key is pressed down in the text box.
		/// </summary>
		public void OnKeyDown( System.Windows.Forms.KeyEventArgs e )
		{
			// closed, the picker drops down on the keys of the other drop-down editors
			if ( !this.IsDroppedDown )
			{
				this.OnEmbeddableTextBoxListenerKeyDown( e );
				return;
			}

			// dropped down, the keys go to the picker; Escape puts the value back into it before closing up
			if ( e.KeyData == Keys.Escape )
				this.TabbedColorPicker.Color = this.Color;
			else
				this.TabbedColorPicker.ProcessKeyDown( e.KeyData );

			// Escape restored the picker's color above, so on close-up the picker holds the
			// editor's current Color again. Enter keeps the picked color.
			if ( e.KeyData == Keys.Enter || e.KeyData == Keys.Escape )
				this.CloseUp();

			// Marking every key handled while open keeps the text box from acting on it as well.
			e.Handled = true;
		}

		/// <summary>
		/// Called when a key is pressed in the text box.
		/// </summary>
		public void OnKeyPress( System.Windows.Forms.KeyPressEventArgs e )
		{
			// disallow any keystrokes when the dropdown is visible
			if (this.IsDroppedDown)
			{
				e.Handled = true;
				return;
			}

			// Typing changes the text, so child elements are dirtied and get refreshed from it.
			if (this.ElementBeingEdited != null)
				this.ElementBeingEdited.DirtyChildElements();
		}

        #endregion // IEmbeddableTextBoxListener Members

	}
}
