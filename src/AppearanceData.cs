#region Using directives
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

#endregion // Using directives
namespace Infragistics.Win
{
	#region AppearanceData Struct

	/// <summary>
	/// Holds the values of the appearance properties together with flags telling which of them
	/// have been set. An <see cref="Appearance"/> keeps its settings in one, and the elements
	/// resolve their appearance into one by merging appearances into it.
	/// </summary>
	/// <remarks>
	/// <p class="body">Each property has a flag in <see cref="AppearancePropFlags"/>. Setting a property
	/// to a value other than its default sets the flag; setting it back to the default clears it.
	/// When the structure belongs to an <see cref="Appearance"/>, that appearance is told of every
	/// change so that it raises its change notification.</p>
	/// </remarks>
	public struct AppearanceData
	{
		#region Private Members

		/// <summary>
		/// Being a struct, an assignment copies every field but shares the FontData, image and
		/// cursor objects and the owner. Clone gives a separate FontData and no owner.
		/// nonDefaultSettings holds the flags of the non-font properties; the font flags live in
		/// the FontData and are added by NonDefaultSettings.
		/// </summary>
		private AppearancePropFlags			nonDefaultSettings;
		/// <summary>
		/// When null, the setters only update the value and its flag.
		/// </summary>
		private Appearance					owner;
		private FontData					fontData;

		private Color						backColor;
		private Color						backColor2;
		private Color						backColorDisabled;
		private Color						backColorDisabled2;
		private Color						foreColor;
		private Color						foreColorDisabled;
		private Color						borderColor;
		private Color						borderColor3DBase;

		private Alpha						backColorAlpha;
		private Alpha						foregroundAlpha;
		private Alpha						borderAlpha;
		private Alpha						imageAlpha;
		private Alpha						imageBackgroundAlpha;
		private Alpha						themedElementAlpha;
		private short						alphaLevel;

		private BackHatchStyle				backHatchStyle;
		private GradientAlignment			backGradientAlignment;
		private GradientStyle				backGradientStyle;

		private TextTrimming				textTrimming;
		private HAlign						textHAlign;
		private VAlign						textVAlign;
		private HAlign						imageHAlign;
		private VAlign						imageVAlign;

		private object						image;
		private Image						imageBackground;
		private ImageBackgroundOrigin		imageBackgroundOrigin;
		private ImageBackgroundStyle		imageBackgroundStyle;

		private Cursor						cursor;

		#endregion // Private Members

		#region Owner

		/// <summary>
		/// Returns or sets the <see cref="Appearance"/> that holds this structure and is told of
		/// its changes. Setting it also hooks the FontData, if there is one, to that appearance.
		/// </summary>
		internal Appearance Owner
		{
			get { return this.owner; }
			set
			{
				this.owner = value;

				// OnFontDataCreated hooks the FontData of the appearance's own dataValue field.
				// Setting Owner on a copy of the structure therefore hooks that field's FontData,
				// not the copy's.
				if ( null != value && null != this.fontData )
					value.OnFontDataCreated( );
			}
		}

		/// <summary>
		/// Sets the owning <see cref="Appearance"/> without any other action.
		/// </summary>
		/// <param name="owner">The appearance that holds this structure.</param>
		internal void InternalSetOwner( Appearance owner )
		{
			// Unlike the Owner setter, this does not hook an existing FontData.
			this.owner = owner;
		}

		#endregion // Owner

		#region Private Methods

		#region SetPropFlag

		// Sets the flag of a property when it holds a value other than its default and
		// clears it otherwise.
		//
		private void SetPropFlag( AppearancePropFlags propFlag, bool isDefault )
		{
			// The flag means "differs from the default", so setting a property back to its default
			// counts as not set. E.g. BackColor = Color.Empty clears the BackColor flag.
			if ( isDefault )
				this.nonDefaultSettings &= ~propFlag;
			else
				this.nonDefaultSettings |= propFlag;
		}

		#endregion // SetPropFlag

		#region NotifyOwner

		// Tells the owning appearance, if any, that a property has changed.
		//
		private void NotifyOwner( AppearancePropIds propId )
		{
			// The setters call this only when the value actually changes, so assigning the current
			// value raises nothing.
			if ( null != this.owner )
				this.owner.OnAppearanceDataChanged( propId );
		}

		#endregion // NotifyOwner

		#endregion // Private Methods

		#region Properties

		#region BackColor

		/// <summary>
		/// Returns or sets the background color. Color.Empty is the default.
		/// </summary>
		public Color BackColor
		{
			get { return this.backColor; }
			set
			{
				// Color comparison includes how the color was made. Color.FromArgb(0, 0, 0, 0) is
				// not Color.Empty, so it counts as set and is reported as a change.
				if ( this.backColor != value )
				{
					this.backColor = value;
					this.SetPropFlag( AppearancePropFlags.BackColor, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.BackColor );
				}
			}
		}

		#endregion // BackColor

		#region BackColor2

		/// <summary>
		/// Returns or sets the second background color, used for gradients and hatches. Color.Empty is the default.
		/// </summary>
		public Color BackColor2
		{
			get { return this.backColor2; }
			set
			{
				if ( this.backColor2 != value )
				{
					this.backColor2 = value;
					this.SetPropFlag( AppearancePropFlags.BackColor2, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.BackColor2 );
				}
			}
		}

		#endregion // BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Returns or sets the background color used when the element is disabled. Color.Empty is the default.
		/// </summary>
		public Color BackColorDisabled
		{
			get { return this.backColorDisabled; }
			set
			{
				if ( this.backColorDisabled != value )
				{
					this.backColorDisabled = value;
					this.SetPropFlag( AppearancePropFlags.BackColorDisabled, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.BackColorDisabled );
				}
			}
		}

		#endregion // BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Returns or sets the second background color used when the element is disabled. Color.Empty is the default.
		/// </summary>
		public Color BackColorDisabled2
		{
			get { return this.backColorDisabled2; }
			set
			{
				if ( this.backColorDisabled2 != value )
				{
					this.backColorDisabled2 = value;
					this.SetPropFlag( AppearancePropFlags.BackColorDisabled2, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.BackColorDisabled2 );
				}
			}
		}

		#endregion // BackColorDisabled2

		#region ForeColor

		/// <summary>
		/// Returns or sets the foreground (text) color. Color.Empty is the default.
		/// </summary>
		public Color ForeColor
		{
			get { return this.foreColor; }
			set
			{
				if ( this.foreColor != value )
				{
					this.foreColor = value;
					this.SetPropFlag( AppearancePropFlags.ForeColor, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.ForeColor );
				}
			}
		}

		#endregion // ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Returns or sets the foreground (text) color used when the element is disabled. Color.Empty is the default.
		/// </summary>
		public Color ForeColorDisabled
		{
			get { return this.foreColorDisabled; }
			set
			{
				if ( this.foreColorDisabled != value )
				{
					this.foreColorDisabled = value;
					this.SetPropFlag( AppearancePropFlags.ForeColorDisabled, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.ForeColorDisabled );
				}
			}
		}

		#endregion // ForeColorDisabled

		#region BorderColor

		/// <summary>
		/// Returns or sets the border color. Color.Empty is the default.
		/// </summary>
		public Color BorderColor
		{
			get { return this.borderColor; }
			set
			{
				if ( this.borderColor != value )
				{
					this.borderColor = value;
					this.SetPropFlag( AppearancePropFlags.BorderColor, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.BorderColor );
				}
			}
		}

		#endregion // BorderColor

		#region BorderColor3DBase

		/// <summary>
		/// Returns or sets the base color from which 3D border colors are calculated. Color.Empty is the default.
		/// </summary>
		public Color BorderColor3DBase
		{
			get { return this.borderColor3DBase; }
			set
			{
				if ( this.borderColor3DBase != value )
				{
					this.borderColor3DBase = value;
					this.SetPropFlag( AppearancePropFlags.BorderColor3DBase, Color.Empty == value );
					this.NotifyOwner( AppearancePropIds.BorderColor3DBase );
				}
			}
		}

		#endregion // BorderColor3DBase

		#region BackColorAlpha

		/// <summary>
		/// Returns or sets the alpha blending of the background. Alpha.Default is the default.
		/// </summary>
		public Alpha BackColorAlpha
		{
			get { return this.backColorAlpha; }
			set
			{
				if ( this.backColorAlpha != value )
				{
					this.backColorAlpha = value;
					this.SetPropFlag( AppearancePropFlags.BackColorAlpha, Alpha.Default == value );
					this.NotifyOwner( AppearancePropIds.BackColorAlpha );
				}
			}
		}

		#endregion // BackColorAlpha

		#region ForegroundAlpha

		/// <summary>
		/// Returns or sets the alpha blending of the foreground (text). Alpha.Default is the default.
		/// </summary>
		public Alpha ForegroundAlpha
		{
			get { return this.foregroundAlpha; }
			set
			{
				if ( this.foregroundAlpha != value )
				{
					this.foregroundAlpha = value;
					this.SetPropFlag( AppearancePropFlags.ForegroundAlpha, Alpha.Default == value );
					this.NotifyOwner( AppearancePropIds.ForegroundAlpha );
				}
			}
		}

		#endregion // ForegroundAlpha

		#region BorderAlpha

		/// <summary>
		/// Returns or sets the alpha blending of the border. Alpha.Default is the default.
		/// </summary>
		public Alpha BorderAlpha
		{
			get { return this.borderAlpha; }
			set
			{
				if ( this.borderAlpha != value )
				{
					this.borderAlpha = value;
					this.SetPropFlag( AppearancePropFlags.BorderAlpha, Alpha.Default == value );
					this.NotifyOwner( AppearancePropIds.BorderAlpha );
				}
			}
		}

		#endregion // BorderAlpha

		#region ImageAlpha

		/// <summary>
		/// Returns or sets the alpha blending of the image. Alpha.Default is the default.
		/// </summary>
		public Alpha ImageAlpha
		{
			get { return this.imageAlpha; }
			set
			{
				if ( this.imageAlpha != value )
				{
					this.imageAlpha = value;
					this.SetPropFlag( AppearancePropFlags.ImageAlpha, Alpha.Default == value );
					this.NotifyOwner( AppearancePropIds.ImageAlpha );
				}
			}
		}

		#endregion // ImageAlpha

		#region ImageBackgroundAlpha

		/// <summary>
		/// Returns or sets the alpha blending of the background image. Alpha.Default is the default.
		/// </summary>
		public Alpha ImageBackgroundAlpha
		{
			get { return this.imageBackgroundAlpha; }
			set
			{
				if ( this.imageBackgroundAlpha != value )
				{
					this.imageBackgroundAlpha = value;
					this.SetPropFlag( AppearancePropFlags.ImageBackgroundAlpha, Alpha.Default == value );
					this.NotifyOwner( AppearancePropIds.ImageBackgroundAlpha );
				}
			}
		}

		#endregion // ImageBackgroundAlpha

		#region ThemedElementAlpha

		/// <summary>
		/// Returns or sets the alpha blending of themed elements. Alpha.Default is the default.
		/// </summary>
		public Alpha ThemedElementAlpha
		{
			get { return this.themedElementAlpha; }
			set
			{
				if ( this.themedElementAlpha != value )
				{
					this.themedElementAlpha = value;
					this.SetPropFlag( AppearancePropFlags.ThemedElementAlpha, Alpha.Default == value );
					this.NotifyOwner( AppearancePropIds.ThemedElementAlpha );
				}
			}
		}

		#endregion // ThemedElementAlpha

		#region AlphaLevel

		/// <summary>
		/// Returns or sets the level of transparency (0 to 255) used where an alpha setting is
		/// <b>UseAlphaLevel</b>. 0 is the default.
		/// </summary>
		public short AlphaLevel
		{
			get { return this.alphaLevel; }
			set
			{
				if ( this.alphaLevel != value )
				{
					this.alphaLevel = value;
					// The value is stored as given. 0 is the only value that clears the flag.
					this.SetPropFlag( AppearancePropFlags.AlphaLevel, 0 == value );
					this.NotifyOwner( AppearancePropIds.AlphaLevel );
				}
			}
		}

		#endregion // AlphaLevel

		#region BackHatchStyle

		/// <summary>
		/// Returns or sets the hatch style of the background. BackHatchStyle.Default is the default.
		/// </summary>
		public BackHatchStyle BackHatchStyle
		{
			get { return this.backHatchStyle; }
			set
			{
				if ( this.backHatchStyle != value )
				{
					this.backHatchStyle = value;
					this.SetPropFlag( AppearancePropFlags.BackHatchStyle, BackHatchStyle.Default == value );
					this.NotifyOwner( AppearancePropIds.BackHatchStyle );
				}
			}
		}

		#endregion // BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Returns or sets the area a background gradient is aligned to. GradientAlignment.Default is the default.
		/// </summary>
		public GradientAlignment BackGradientAlignment
		{
			get { return this.backGradientAlignment; }
			set
			{
				if ( this.backGradientAlignment != value )
				{
					this.backGradientAlignment = value;
					this.SetPropFlag( AppearancePropFlags.BackGradientAlignment, GradientAlignment.Default == value );
					this.NotifyOwner( AppearancePropIds.BackGradientAlignment );
				}
			}
		}

		#endregion // BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Returns or sets the gradient style of the background. GradientStyle.Default is the default.
		/// </summary>
		public GradientStyle BackGradientStyle
		{
			get { return this.backGradientStyle; }
			set
			{
				if ( this.backGradientStyle != value )
				{
					this.backGradientStyle = value;
					this.SetPropFlag( AppearancePropFlags.BackGradientStyle, GradientStyle.Default == value );
					this.NotifyOwner( AppearancePropIds.BackGradientStyle );
				}
			}
		}

		#endregion // BackGradientStyle

		#region TextTrimming

		/// <summary>
		/// Returns or sets how text that does not fit is trimmed. TextTrimming.Default is the default.
		/// </summary>
		public TextTrimming TextTrimming
		{
			get { return this.textTrimming; }
			set
			{
				if ( this.textTrimming != value )
				{
					this.textTrimming = value;
					this.SetPropFlag( AppearancePropFlags.TextTrimming, TextTrimming.Default == value );
					this.NotifyOwner( AppearancePropIds.TextTrimming );
				}
			}
		}

		#endregion // TextTrimming

		#region TextHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of text. HAlign.Default is the default.
		/// </summary>
		public HAlign TextHAlign
		{
			get { return this.textHAlign; }
			set
			{
				if ( this.textHAlign != value )
				{
					this.textHAlign = value;
					this.SetPropFlag( AppearancePropFlags.TextHAlign, HAlign.Default == value );
					this.NotifyOwner( AppearancePropIds.TextHAlign );
				}
			}
		}

		#endregion // TextHAlign

		#region TextVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of text. VAlign.Default is the default.
		/// </summary>
		public VAlign TextVAlign
		{
			get { return this.textVAlign; }
			set
			{
				if ( this.textVAlign != value )
				{
					this.textVAlign = value;
					this.SetPropFlag( AppearancePropFlags.TextVAlign, VAlign.Default == value );
					this.NotifyOwner( AppearancePropIds.TextVAlign );
				}
			}
		}

		#endregion // TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of the image. HAlign.Default is the default.
		/// </summary>
		public HAlign ImageHAlign
		{
			get { return this.imageHAlign; }
			set
			{
				if ( this.imageHAlign != value )
				{
					this.imageHAlign = value;
					this.SetPropFlag( AppearancePropFlags.ImageHAlign, HAlign.Default == value );
					this.NotifyOwner( AppearancePropIds.ImageHAlign );
				}
			}
		}

		#endregion // ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of the image. VAlign.Default is the default.
		/// </summary>
		public VAlign ImageVAlign
		{
			get { return this.imageVAlign; }
			set
			{
				if ( this.imageVAlign != value )
				{
					this.imageVAlign = value;
					this.SetPropFlag( AppearancePropFlags.ImageVAlign, VAlign.Default == value );
					this.NotifyOwner( AppearancePropIds.ImageVAlign );
				}
			}
		}

		#endregion // ImageVAlign

		#region Image

		/// <summary>
		/// Returns or sets the image: an <see cref="System.Drawing.Image"/>, or an int index into the
		/// image list of the element (see <see cref="GetImage"/>). null is the default.
		/// </summary>
		public object Image
		{
			get { return this.image; }
			set
			{
				// object.Equals compares boxed int indexes by value. != on object would compare
				// references, so two boxes of the same index would look like a change.
				if ( ! object.Equals( this.image, value ) )
				{
					this.image = value;
					this.SetPropFlag( AppearancePropFlags.Image, null == value );
					this.NotifyOwner( AppearancePropIds.Image );
				}
			}
		}

		#endregion // Image

		#region ImageBackground

		/// <summary>
		/// Returns or sets the image drawn in the background. null is the default.
		/// </summary>
		public Image ImageBackground
		{
			get { return this.imageBackground; }
			set
			{
				// Images are compared by reference. A different Image object with the same pixels
				// counts as a change.
				if ( this.imageBackground != value )
				{
					this.imageBackground = value;
					this.SetPropFlag( AppearancePropFlags.ImageBackground, null == value );
					this.NotifyOwner( AppearancePropIds.ImageBackground );
				}
			}
		}

		#endregion // ImageBackground

		#region ImageBackgroundOrigin

		/// <summary>
		/// Returns or sets the area the background image is positioned in. ImageBackgroundOrigin.Relative is the default.
		/// </summary>
		public ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get { return this.imageBackgroundOrigin; }
			set
			{
				if ( this.imageBackgroundOrigin != value )
				{
					this.imageBackgroundOrigin = value;
					// Here Relative, not a Default member, is the value that clears the flag.
					this.SetPropFlag( AppearancePropFlags.ImageBackgroundOrigin, ImageBackgroundOrigin.Relative == value );
					this.NotifyOwner( AppearancePropIds.ImageBackgroundOrigin );
				}
			}
		}

		#endregion // ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Returns or sets how the background image is drawn. ImageBackgroundStyle.Default is the default.
		/// </summary>
		public ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.imageBackgroundStyle; }
			set
			{
				if ( this.imageBackgroundStyle != value )
				{
					this.imageBackgroundStyle = value;
					this.SetPropFlag( AppearancePropFlags.ImageBackgroundStyle, ImageBackgroundStyle.Default == value );
					this.NotifyOwner( AppearancePropIds.ImageBackgroundStyle );
				}
			}
		}

		#endregion // ImageBackgroundStyle

		#region Cursor

		/// <summary>
		/// Returns or sets the mouse cursor shown over the element. null is the default.
		/// </summary>
		public Cursor Cursor
		{
			get { return this.cursor; }
			set
			{
				if ( this.cursor != value )
				{
					this.cursor = value;
					this.SetPropFlag( AppearancePropFlags.Cursor, null == value );
					this.NotifyOwner( AppearancePropIds.Cursor );
				}
			}
		}

		#endregion // Cursor

		#region FontData

		/// <summary>
		/// Returns the font settings. The <see cref="Infragistics.Win.FontData"/> object is created
		/// on first access; its own flags tell which font properties have been set.
		/// </summary>
		public FontData FontData
		{
			get
			{
				// The object is created on first read, even by a read that only inspects it. Use
				// HasFontDataBeenCreated or HasFontData to test without creating one. On a copy of
				// the structure, the new object is stored in the copy only.
				if ( null == this.fontData )
				{
					this.fontData = new FontData( );

					// The owner hooks the new object so that its font changes raise notifications.
					if ( null != this.owner )
						this.owner.OnFontDataCreated( );
				}

				return this.fontData;
			}
		}

		#endregion // FontData

		#region HasFontData

		/// <summary>
		/// Returns true if any font property has been set.
		/// </summary>
		public bool HasFontData
		{
			get
			{
				// A FontData that exists but has every font property at its default counts as
				// none.
				return null != this.fontData
					&& 0 != ( this.fontData.NonDefaultSettings & AppearancePropFlags.FontData );
			}
		}

		#endregion // HasFontData

		#region HasFontDataBeenCreated

		/// <summary>
		/// Returns true if the FontData object exists, without creating it.
		/// </summary>
		internal bool HasFontDataBeenCreated
		{
			get { return null != this.fontData; }
		}

		#endregion // HasFontDataBeenCreated

		#region NonDefaultSettings

		/// <summary>
		/// Returns the flags of the properties that have been set, the font properties included.
		/// </summary>
		public AppearancePropFlags NonDefaultSettings
		{
			get
			{
				// The mask keeps only the font flags from the FontData.
				AppearancePropFlags flags = this.nonDefaultSettings;

				if ( null != this.fontData )
					flags |= this.fontData.NonDefaultSettings & AppearancePropFlags.FontData;

				return flags;
			}
		}

		#endregion // NonDefaultSettings

		#endregion // Properties

		#region FontData Methods

		#region InitializeFontData

		/// <summary>
		/// Sets the FontData object (for example a clone of another appearance's) and hooks it to
		/// the owning appearance.
		/// </summary>
		/// <param name="fontData">The FontData to use, or null.</param>
		internal void InitializeFontData( FontData fontData )
		{
			this.fontData = fontData;

			// The owner is told only of a non-null FontData.
			if ( null != this.owner && null != fontData )
				this.owner.OnFontDataCreated( );
		}

		#endregion // InitializeFontData

		#region DeserializeFontData

		/// <summary>
		/// Sets the FontData object read during deserialization. It is neither read nor hooked here,
		/// since it may not be fully deserialized yet; the owning appearance hooks it when
		/// deserialization is complete.
		/// </summary>
		/// <param name="fontData">The deserialized FontData, or null.</param>
		internal void DeserializeFontData( FontData fontData )
		{
			this.fontData = fontData;
		}

		#endregion // DeserializeFontData

		#region ResetFontData

		/// <summary>
		/// Resets the font properties to their defaults. The FontData object, if any, is kept and
		/// raises its own change notification.
		/// </summary>
		internal void ResetFontData( )
		{
			// Keeping the object keeps the owner's hook on it, so the reset is reported through
			// the FontData's own notification.
			if ( null != this.fontData )
				this.fontData.Reset( );
		}

		#endregion // ResetFontData

		#endregion // FontData Methods

		#region Public Methods

		#region HasPropertyBeenSet

		/// <summary>
		/// Returns true if the specified property has been set. For a flag that covers several
		/// properties (such as FontData), returns true if any of them has been set.
		/// </summary>
		/// <param name="requestedProp">The flag of the property.</param>
		/// <returns>True if the property has been set.</returns>
		public bool HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{
			return 0 != ( this.NonDefaultSettings & requestedProp );
		}

		#endregion // HasPropertyBeenSet

		#region HavePropertiesBeenSet

		/// <summary>
		/// Returns true if any of the specified properties has been set.
		/// </summary>
		/// <param name="propertiesToCheck">The flags of the properties.</param>
		/// <returns>True if at least one of them has been set.</returns>
		public bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck )
		{
			return 0 != ( this.NonDefaultSettings & propertiesToCheck );
		}

		#endregion // HavePropertiesBeenSet

		#region GetBackColor / GetBackColor2 / GetForeColor

		/// <summary>
		/// Returns the background color for the specified state: BackColorDisabled when disabled
		/// and it has been set, otherwise BackColor.
		/// </summary>
		/// <param name="enabled">True if the element is enabled.</param>
		public Color GetBackColor( bool enabled )
		{
			// An unset disabled color falls back to the enabled color, not to Color.Empty.
			if ( ! enabled && this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled ) )
				return this.backColorDisabled;

			return this.backColor;
		}

		/// <summary>
		/// Returns the second background color for the specified state: BackColorDisabled2 when
		/// disabled and it has been set, otherwise BackColor2.
		/// </summary>
		/// <param name="enabled">True if the element is enabled.</param>
		public Color GetBackColor2( bool enabled )
		{
			if ( ! enabled && this.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled2 ) )
				return this.backColorDisabled2;

			return this.backColor2;
		}

		/// <summary>
		/// Returns the foreground color for the specified state: ForeColorDisabled when disabled
		/// and it has been set, otherwise ForeColor.
		/// </summary>
		/// <param name="enabled">True if the element is enabled.</param>
		public Color GetForeColor( bool enabled )
		{
			if ( ! enabled && this.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) )
				return this.foreColorDisabled;

			return this.foreColor;
		}

		#endregion // GetBackColor / GetBackColor2 / GetForeColor

		#region CreateFont

		/// <summary>
		/// Returns a new font made from the font settings over the base font (name, size, bold,
		/// italic, underline and strikeout where set), or null when no font setting differs from
		/// the base font, in which case the base font is to be used. The caller owns, and
		/// disposes, a returned font.
		/// </summary>
		/// <param name="baseFont">The font the settings apply to.</param>
		public Font CreateFont( Font baseFont )
		{
			// A factor of 1.0 leaves a set font size unchanged.
			return this.CreateFont( baseFont, 1.0f );
		}

		/// <summary>
		/// Returns a new font made from the font settings over the base font, with the set size
		/// multiplied by the scaling factor, or null when no font setting differs from the base
		/// font, in which case the base font is to be used. The caller owns, and disposes, a
		/// returned font.
		/// </summary>
		/// <param name="baseFont">The font the settings apply to.</param>
		/// <param name="scalingFactor">The factor applied to a set font size.</param>
		public Font CreateFont( Font baseFont, float scalingFactor )
		{
			// null tells the caller to use baseFont as it is. HasFontData is checked first, so no
			// FontData is created here.
			if ( null == baseFont || ! this.HasFontData )
				return null;

			return this.fontData.CreateFont( baseFont, scalingFactor );
		}

		#endregion // CreateFont

		#region GetImage

		/// <summary>
		/// Returns the image: the Image property when it holds an image, or the image of the
		/// image list at the index that the Image property holds. Returns null when there is none.
		/// </summary>
		/// <param name="imageList">The image list an int index refers to, or null.</param>
		public Image GetImage( ImageList imageList )
		{
			// An Image value wins and an int is an index. Any other type, a null list or an
			// out-of-range index gives null rather than an exception.
			if ( this.image is Image )
				return (Image)this.image;

			if ( this.image is int && null != imageList )
			{
				int index = (int)this.image;

				if ( index >= 0 && index < imageList.Images.Count )
					return imageList.Images[ index ];
			}

			return null;
		}

		#endregion // GetImage

		#region Clone

		/// <summary>
		/// Returns a copy of this structure with its own copy of the FontData and no owner.
		/// </summary>
		public AppearanceData Clone( )
		{
			// Copying the struct copies every value field and shares the image, background image
			// and cursor objects. Only FontData is replaced, by the result of FontData.Clone. The
			// owner is dropped so that changes to the clone notify no appearance.
			AppearanceData clone = this;

			clone.owner = null;
			clone.fontData = null != this.fontData ? this.fontData.Clone( ) : null;

			return clone;
		}

		#endregion // Clone

		#region Merge

		/// <summary>
		/// Copies into the target each requested property that the source has set and the target
		/// has not, and removes from the requested flags each property the source has set.
		/// </summary>
		/// <param name="target">The structure to copy into.</param>
		/// <param name="source">The structure to copy from.</param>
		/// <param name="requestedProps">The flags of the properties still wanted; on return, the
		/// flags of the properties that the source has set are removed.</param>
		public static void Merge( ref AppearanceData target, ref AppearanceData source, ref AppearancePropFlags requestedProps )
		{
			// Only properties that are both requested and set in the source matter. With none,
			// requestedProps is left unchanged.
			AppearancePropFlags props = requestedProps & source.NonDefaultSettings;

			if ( 0 == props )
				return;

			AppearancePropFlags targetProps = target.NonDefaultSettings;
			// Properties the target already has keep their values, so the first structure merged
			// for a property wins. E.g. requested BackColor|ForeColor, a source setting both and a
			// target with BackColor: only ForeColor is copied, and both flags leave
			// requestedProps.
			AppearancePropFlags copyProps = props & ~targetProps;

			if ( 0 != copyProps )
			{
				// Assigning through the setters sets the target's flags and notifies its owner, if
				// any.
				if ( 0 != ( copyProps & AppearancePropFlags.BackColor ) )
					target.BackColor = source.backColor;

				if ( 0 != ( copyProps & AppearancePropFlags.BackColor2 ) )
					target.BackColor2 = source.backColor2;

				if ( 0 != ( copyProps & AppearancePropFlags.BackColorDisabled ) )
					target.BackColorDisabled = source.backColorDisabled;

				if ( 0 != ( copyProps & AppearancePropFlags.BackColorDisabled2 ) )
					target.BackColorDisabled2 = source.backColorDisabled2;

				if ( 0 != ( copyProps & AppearancePropFlags.ForeColor ) )
					target.ForeColor = source.foreColor;

				if ( 0 != ( copyProps & AppearancePropFlags.ForeColorDisabled ) )
					target.ForeColorDisabled = source.foreColorDisabled;

				if ( 0 != ( copyProps & AppearancePropFlags.BorderColor ) )
					target.BorderColor = source.borderColor;

				if ( 0 != ( copyProps & AppearancePropFlags.BorderColor3DBase ) )
					target.BorderColor3DBase = source.borderColor3DBase;

				if ( 0 != ( copyProps & AppearancePropFlags.BackColorAlpha ) )
					target.BackColorAlpha = source.backColorAlpha;

				if ( 0 != ( copyProps & AppearancePropFlags.ForegroundAlpha ) )
					target.ForegroundAlpha = source.foregroundAlpha;

				if ( 0 != ( copyProps & AppearancePropFlags.BorderAlpha ) )
					target.BorderAlpha = source.borderAlpha;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageAlpha ) )
					target.ImageAlpha = source.imageAlpha;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageBackgroundAlpha ) )
					target.ImageBackgroundAlpha = source.imageBackgroundAlpha;

				if ( 0 != ( copyProps & AppearancePropFlags.ThemedElementAlpha ) )
					target.ThemedElementAlpha = source.themedElementAlpha;

				if ( 0 != ( copyProps & AppearancePropFlags.AlphaLevel ) )
					target.AlphaLevel = source.alphaLevel;

				if ( 0 != ( copyProps & AppearancePropFlags.BackHatchStyle ) )
					target.BackHatchStyle = source.backHatchStyle;

				if ( 0 != ( copyProps & AppearancePropFlags.BackGradientAlignment ) )
					target.BackGradientAlignment = source.backGradientAlignment;

				if ( 0 != ( copyProps & AppearancePropFlags.BackGradientStyle ) )
					target.BackGradientStyle = source.backGradientStyle;

				if ( 0 != ( copyProps & AppearancePropFlags.TextTrimming ) )
					target.TextTrimming = source.textTrimming;

				if ( 0 != ( copyProps & AppearancePropFlags.TextHAlign ) )
					target.TextHAlign = source.textHAlign;

				if ( 0 != ( copyProps & AppearancePropFlags.TextVAlign ) )
					target.TextVAlign = source.textVAlign;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageHAlign ) )
					target.ImageHAlign = source.imageHAlign;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageVAlign ) )
					target.ImageVAlign = source.imageVAlign;

				if ( 0 != ( copyProps & AppearancePropFlags.Image ) )
					target.Image = source.image;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageBackground ) )
					target.ImageBackground = source.imageBackground;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageBackgroundOrigin ) )
					target.ImageBackgroundOrigin = source.imageBackgroundOrigin;

				if ( 0 != ( copyProps & AppearancePropFlags.ImageBackgroundStyle ) )
					target.ImageBackgroundStyle = source.imageBackgroundStyle;

				if ( 0 != ( copyProps & AppearancePropFlags.Cursor ) )
					target.Cursor = source.cursor;

				// The font properties are copied one by one, by the flags of the source's
				// FontData, into the target's own FontData (never shared with the source).
				//
				AppearancePropFlags fontProps = copyProps & AppearancePropFlags.FontData;

				// target.FontData creates the target's FontData if needed. source.fontData is
				// non-null here because the font flags in source.NonDefaultSettings come only from
				// it.
				if ( 0 != fontProps )
					AppearanceData.MergeFontData( target.FontData, source.fontData, fontProps );
			}

			// The flags are cleared for every property the source has set, copied or not, so a
			// later source cannot supply them.
			requestedProps &= ~props;
		}

		// Copies the specified font properties from the source FontData to the target FontData.
		//
		private static void MergeFontData( FontData target, FontData source, AppearancePropFlags fontProps )
		{
			// fontProps holds only font flags set in the source and not in the target. Each one is
			// copied through the target FontData's setters.
			if ( 0 != ( fontProps & AppearancePropFlags.FontName ) )
				target.Name = source.Name;

			if ( 0 != ( fontProps & AppearancePropFlags.FontSize ) )
				target.SizeInPoints = source.SizeInPoints;

			if ( 0 != ( fontProps & AppearancePropFlags.FontBold ) )
				target.Bold = source.Bold;

			if ( 0 != ( fontProps & AppearancePropFlags.FontItalic ) )
				target.Italic = source.Italic;

			if ( 0 != ( fontProps & AppearancePropFlags.FontUnderline ) )
				target.Underline = source.Underline;

			if ( 0 != ( fontProps & AppearancePropFlags.FontStrikeout ) )
				target.Strikeout = source.Strikeout;
		}

		#endregion // Merge

		#region ConvertToHatchStyle

		/// <summary>
		/// Returns the <see cref="System.Drawing.Drawing2D.HatchStyle"/> that matches the specified
		/// <see cref="Infragistics.Win.BackHatchStyle"/>. Default and None, which draw no hatch,
		/// return HatchStyle.Min.
		/// </summary>
		/// <param name="backHatchStyle">The hatch style of an appearance.</param>
		public static HatchStyle ConvertToHatchStyle( BackHatchStyle backHatchStyle )
		{
			// HatchStyle.Min has the value of HatchStyle.Horizontal, so the result alone cannot
			// tell "no hatch" from Horizontal; test the BackHatchStyle for that. Any value without
			// a case also gives Min.
			switch ( backHatchStyle )
			{
				case BackHatchStyle.Horizontal:				return HatchStyle.Horizontal;
				case BackHatchStyle.Vertical:				return HatchStyle.Vertical;
				case BackHatchStyle.ForwardDiagonal:		return HatchStyle.ForwardDiagonal;
				case BackHatchStyle.BackwardDiagonal:		return HatchStyle.BackwardDiagonal;
				case BackHatchStyle.LargeGrid:				return HatchStyle.LargeGrid;
				case BackHatchStyle.DiagonalCross:			return HatchStyle.DiagonalCross;
				case BackHatchStyle.Percent05:				return HatchStyle.Percent05;
				case BackHatchStyle.Percent10:				return HatchStyle.Percent10;
				case BackHatchStyle.Percent20:				return HatchStyle.Percent20;
				case BackHatchStyle.Percent25:				return HatchStyle.Percent25;
				case BackHatchStyle.Percent30:				return HatchStyle.Percent30;
				case BackHatchStyle.Percent40:				return HatchStyle.Percent40;
				case BackHatchStyle.Percent50:				return HatchStyle.Percent50;
				case BackHatchStyle.Percent60:				return HatchStyle.Percent60;
				case BackHatchStyle.Percent70:				return HatchStyle.Percent70;
				case BackHatchStyle.Percent75:				return HatchStyle.Percent75;
				case BackHatchStyle.Percent80:				return HatchStyle.Percent80;
				case BackHatchStyle.Percent90:				return HatchStyle.Percent90;
				case BackHatchStyle.LightDownwardDiagonal:	return HatchStyle.LightDownwardDiagonal;
				case BackHatchStyle.LightUpwardDiagonal:	return HatchStyle.LightUpwardDiagonal;
				case BackHatchStyle.DarkDownwardDiagonal:	return HatchStyle.DarkDownwardDiagonal;
				case BackHatchStyle.DarkUpwardDiagonal:		return HatchStyle.DarkUpwardDiagonal;
				case BackHatchStyle.WideDownwardDiagonal:	return HatchStyle.WideDownwardDiagonal;
				case BackHatchStyle.WideUpwardDiagonal:		return HatchStyle.WideUpwardDiagonal;
				case BackHatchStyle.LightVertical:			return HatchStyle.LightVertical;
				case BackHatchStyle.LightHorizontal:		return HatchStyle.LightHorizontal;
				case BackHatchStyle.NarrowVertical:			return HatchStyle.NarrowVertical;
				case BackHatchStyle.NarrowHorizontal:		return HatchStyle.NarrowHorizontal;
				case BackHatchStyle.DarkVertical:			return HatchStyle.DarkVertical;
				case BackHatchStyle.DarkHorizontal:			return HatchStyle.DarkHorizontal;
				case BackHatchStyle.DashedDownwardDiagonal:	return HatchStyle.DashedDownwardDiagonal;
				case BackHatchStyle.DashedUpwardDiagonal:	return HatchStyle.DashedUpwardDiagonal;
				case BackHatchStyle.DashedHorizontal:		return HatchStyle.DashedHorizontal;
				case BackHatchStyle.DashedVertical:			return HatchStyle.DashedVertical;
				case BackHatchStyle.SmallConfetti:			return HatchStyle.SmallConfetti;
				case BackHatchStyle.LargeConfetti:			return HatchStyle.LargeConfetti;
				case BackHatchStyle.ZigZag:					return HatchStyle.ZigZag;
				case BackHatchStyle.Wave:					return HatchStyle.Wave;
				case BackHatchStyle.DiagonalBrick:			return HatchStyle.DiagonalBrick;
				case BackHatchStyle.HorizontalBrick:		return HatchStyle.HorizontalBrick;
				case BackHatchStyle.Weave:					return HatchStyle.Weave;
				case BackHatchStyle.Plaid:					return HatchStyle.Plaid;
				case BackHatchStyle.Divot:					return HatchStyle.Divot;
				case BackHatchStyle.DottedGrid:				return HatchStyle.DottedGrid;
				case BackHatchStyle.DottedDiamond:			return HatchStyle.DottedDiamond;
				case BackHatchStyle.Shingle:				return HatchStyle.Shingle;
				case BackHatchStyle.Trellis:				return HatchStyle.Trellis;
				case BackHatchStyle.Sphere:					return HatchStyle.Sphere;
				case BackHatchStyle.SmallGrid:				return HatchStyle.SmallGrid;
				case BackHatchStyle.SmallCheckerBoard:		return HatchStyle.SmallCheckerBoard;
				case BackHatchStyle.LargeCheckerBoard:		return HatchStyle.LargeCheckerBoard;
				case BackHatchStyle.OutlinedDiamond:		return HatchStyle.OutlinedDiamond;
				case BackHatchStyle.SolidDiamond:			return HatchStyle.SolidDiamond;
				default:									return HatchStyle.Min;
			}
		}

		#endregion // ConvertToHatchStyle

		#region ContentAlignmentFromHVAlign

		/// <summary>
		/// Returns the <see cref="ContentAlignment"/> that combines the specified horizontal and
		/// vertical alignments. Default counts as Left and as Top, as when the element is drawn.
		/// </summary>
		/// <param name="hAlign">The horizontal alignment.</param>
		/// <param name="vAlign">The vertical alignment.</param>
		public static ContentAlignment ContentAlignmentFromHVAlign( HAlign hAlign, VAlign vAlign )
		{
			// A VAlign other than Middle or Bottom counts as top, and an HAlign other than Center
			// or Right as left, Default included.
			switch ( vAlign )
			{
				case VAlign.Middle:
					switch ( hAlign )
					{
						case HAlign.Center:		return ContentAlignment.MiddleCenter;
						case HAlign.Right:		return ContentAlignment.MiddleRight;
						default:				return ContentAlignment.MiddleLeft;
					}

				case VAlign.Bottom:
					switch ( hAlign )
					{
						case HAlign.Center:		return ContentAlignment.BottomCenter;
						case HAlign.Right:		return ContentAlignment.BottomRight;
						default:				return ContentAlignment.BottomLeft;
					}

				default:
					switch ( hAlign )
					{
						case HAlign.Center:		return ContentAlignment.TopCenter;
						case HAlign.Right:		return ContentAlignment.TopRight;
						default:				return ContentAlignment.TopLeft;
					}
			}
		}

		#endregion // ContentAlignmentFromHVAlign

		#endregion // Public Methods

		#region AppendNonDefaultPropertyCount

		/// <summary>
		/// Appends to the string builder the number of properties that have been set, the font
		/// properties included, preceded by a comma when asked (used by Appearance.ToString).
		/// </summary>
		/// <param name="sb">The string builder to append to.</param>
		/// <param name="appendComma">True to append ", " first.</param>
		internal void AppendNonDefaultPropertyCount( StringBuilder sb, bool appendComma )
		{
			// This counts the set bits. E.g. flags 0b1011 give 3.
			long flags = (long)this.NonDefaultSettings;
			int count = 0;

			while ( 0 != flags )
			{
				if ( 0 != ( flags & 1 ) )
					count++;

				// The shift is done as unsigned. An arithmetic shift of a negative long keeps the
				// sign bit set, so flags would never reach 0 and the loop would not end.
				flags = (long)( (ulong)flags >> 1 );
			}

			if ( appendComma )
				sb.Append( ", " );

			sb.Append( count );
			// Singular only for exactly one; 0 reads "0 non-default settings".
			sb.Append( 1 == count ? " non-default setting" : " non-default settings" );
		}

		#endregion // AppendNonDefaultPropertyCount
	}

	#endregion // AppearanceData Struct
}
