#region Using directives

using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Globalization;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win 
{
	/// <summary>
	/// Encapsulates font information.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class FontData : SubObjectBase, ISerializable 
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public FontData( ) : base( ) { }
		#endregion 
		#region Private Variables

		// this holds the settings for each proprty
		//
		private string name = null;
		/// <summary>
		/// 0 means unset. Only positive values are serialized or replace the base size.
		/// </summary>
		private float  sizeinpoints = 0;
		private DefaultableBoolean bold = DefaultableBoolean.Default;
		private DefaultableBoolean italic = DefaultableBoolean.Default;
		private DefaultableBoolean strikeout = DefaultableBoolean.Default;
		private DefaultableBoolean underline = DefaultableBoolean.Default;
		private AppearancePropFlags nonDefaultSettings = AppearancePropFlags.NoPropertiesSet;
		#endregion 

        #region Serialization 

        #region Constructor for de-serialization

        /// <summary>
        /// Private deserialization constructor
        /// </summary>
		private FontData(SerializationInfo info, StreamingContext context) 
        {
			// Loop through the properties that were persisted
			//
			foreach( SerializationEntry entry in info )
			{
				// Concatenating with "" turns a null entry name into an empty string. Entries that
				// match no case are skipped.
				switch("" + entry.Name)
				{
					case "Name":
						this.name = (string)Utils.DeserializeProperty( entry, typeof(string),  this.name);
						// Fields are assigned directly here rather than through the setters, so
						// each flag is recomputed by hand.
						this.MaintainNonDefaultFlags( AppearancePropFlags.FontName, this.name == null || this.name.Length == 0 );
						break;
					case "SizeInPoints":
						this.sizeinpoints = (float)Utils.DeserializeProperty( entry, typeof(float),  this.sizeinpoints);
                        this.MaintainNonDefaultFlags( AppearancePropFlags.FontSize, this.sizeinpoints == 0 );
						break;
					case "Bold":
						this.bold = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),  this.bold);
                        this.MaintainNonDefaultFlags( AppearancePropFlags.FontBold, this.bold == DefaultableBoolean.Default );
						break;
					case "Italic":
						this.italic = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),  this.italic);
                        this.MaintainNonDefaultFlags( AppearancePropFlags.FontItalic, this.italic == DefaultableBoolean.Default );
						break;
					case "Strikeout":
						this.strikeout = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),  this.strikeout);
                        this.MaintainNonDefaultFlags( AppearancePropFlags.FontStrikeout, this.strikeout == DefaultableBoolean.Default );
						break;
					case "Underline":
						this.underline = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),  this.underline);
                        this.MaintainNonDefaultFlags( AppearancePropFlags.FontUnderline, this.underline == DefaultableBoolean.Default );
						break;

						// SubObjectBase Tag
						//
					case "Tag":
                        this.DeserializeTag( entry );
						break;

				}
			}   
			
		}
		#endregion // Constructor for deserialization

        #region GetObjectData

        /// <summary>
        /// Only non-default values are written. On read, a missing entry leaves the field at its
        /// default, so Default values survive the round trip.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialize the properties
			//
			if ( name != null && name.Length > 0 )
				Utils.SerializeProperty( info, "Name", name );

			// A negative size is not written, although the setter marks it as non-default.
			if ( sizeinpoints > 0)
				Utils.SerializeProperty( info, "SizeInPoints", sizeinpoints );

			if ( bold != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "Bold", bold );

			if ( italic != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "Italic", italic );

			if ( strikeout != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "Strikeout", strikeout );

			if ( underline != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "Underline", underline );

			// save the Tag
			//
			this.SerializeTag( info );


		}
		#endregion // GetObjectData

        #endregion // Serialization

        #region Internal Methods
        /// <summary>
        /// Returns a new Font object from the specified font.
        /// </summary>
        /// <param name="baseFont">The base font.</param>
		internal Font CreateFont( Font baseFont )
		{
			// A factor of 1.0 uses the stored size as it is.
			return this.CreateFont( baseFont, 1.0f );
		}
		internal Font CreateFont( Font baseFont, float scalingFactor )
		{
			if ( baseFont == null )
			{
				throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_37"), Shared.SR.GetString("LE_ArgumentNullException_38") );
			}

            // If this font data is the same as the base font, then there is no need to
            // create a new Font object. Instead, return null. The parent will then reuse
            // the base font object.
            // 
			if ( false == this.IsFontDifferentThanBase( baseFont, scalingFactor ) )
				return null;

			// Each style starts cleared. A Default setting inherits the base font's style, True
			// adds the style, and False leaves it off even when the base font has it.
			FontStyle fs = (FontStyle)0;

			if ( DefaultableBoolean.Default == this.bold )
			{
				if ( baseFont.Bold ) fs |= FontStyle.Bold;
			}
			else if ( true == this.IsTrue(this.bold) )
				fs |= FontStyle.Bold;

			if ( DefaultableBoolean.Default == this.italic )
			{
				if ( baseFont.Italic ) fs |= FontStyle.Italic;
			}
			else if ( true == this.IsTrue(this.italic) )
				fs |= FontStyle.Italic;

			if ( DefaultableBoolean.Default == this.strikeout )
			{
				if ( baseFont.Strikeout ) fs |= FontStyle.Strikeout;
			}
			else if ( true == this.IsTrue(this.strikeout) )
				fs |= FontStyle.Strikeout;

			if ( DefaultableBoolean.Default == this.underline )
			{
				if ( baseFont.Underline ) fs |= FontStyle.Underline;
			}
			else if ( true == this.IsTrue(this.underline) )
				fs |= FontStyle.Underline;


			float sizeInPoints = baseFont.SizeInPoints;
			// The scaled size replaces the base size only when it is positive. For example, 10pt
			// with a factor of 1.5 gives 15pt, while 0pt keeps the base size.
			if (this.sizeinpoints * scalingFactor > 0f && this.sizeinpoints * scalingFactor != baseFont.SizeInPoints)
			{
				sizeInPoints = this.sizeinpoints * scalingFactor;
			}

			string fontName = null;

			if ( null != this.name && this.name.Length > 0 )
			{
				fontName = this.name;
			
				// If the font family does not support the requested style, fall back on
				// a style that it does support.
				//
				try
				{
					// An unknown family name makes this constructor throw. The empty catch then
					// keeps the computed fs, and the Font constructor below still gets the name.
					FontFamily fontFamily = new FontFamily( fontName );

					if ( !fontFamily.IsStyleAvailable( fs ) )
					{
						// Only Bold and Italic go through the fallback. Underline and Strikeout
						// are held in otherFs and added back unchanged below.
						FontStyle newFs = fs & ( FontStyle.Bold | FontStyle.Italic );
						FontStyle otherFs = fs & ~newFs;

						// first get rid of italic flag
						//
						if ( ( newFs & FontStyle.Italic ) != 0 )
							newFs ^= FontStyle.Italic;

						if ( !fontFamily.IsStyleAvailable( newFs ) )
						{
							// try adding the italic flag with the bold turned off ...
							//
							if ( ( fs & FontStyle.Italic ) != 0 )
								newFs |= FontStyle.Italic;
							if ( ( newFs & FontStyle.Bold ) != 0 )
								newFs ^= FontStyle.Bold;

							if ( !fontFamily.IsStyleAvailable( newFs ) )
							{
								// fall back on italic if bold or italic was requested.
								//
								if ( ( fs & ( FontStyle.Italic | FontStyle.Bold ) ) != 0 )
									newFs = FontStyle.Italic;

								if ( !fontFamily.IsStyleAvailable( newFs ) )
								{
									// finally fall back on regular, bold or italic, whichever
									// is available
									//
									newFs = FontStyle.Regular;
									// At this point Bold is preferred over Italic, and Regular is
									// used only when neither is available.
									if ( fontFamily.IsStyleAvailable( FontStyle.Bold ) )
										newFs = FontStyle.Bold;
									else if ( fontFamily.IsStyleAvailable( FontStyle.Italic ) )
										newFs = FontStyle.Italic;
								}
							}
						}

						// For example, if Bold|Italic|Underline is requested from a family without
						// italic faces, the result is Bold|Underline.
						fs = newFs | otherFs;
					}

					fontFamily.Dispose( );
				}
				catch
				{
				}
			}
			else
			{
				// If the name is not specified use the name of the font provided.
				//
				fontName = baseFont.Name;
			}

			// If the Font cannot be built, this falls through and returns null. That is the same
			// value returned when no new font is needed.
			try
			{
				return new Font ( fontName, sizeInPoints, fs, GraphicsUnit.Point );
			}
			catch (System.Exception)
			{
			}

			return null;
		}
		#endregion // Internal Methods

		#region Internal Methods
        /// <summary>
        /// Compares the two FontData objects to see if they represent the same font.
        /// </summary>
        /// <param name="fontData">FontData object to compare with.</param>
		internal bool IsSameFont( FontData fontData )
		{
			// A null argument counts as the same font only when this object holds no settings, and
			// that includes the Tag.
			if ( null == fontData )
			{
				return false == this.ShouldSerialize( );
			}

			// The name comparison ignores case under the current culture. The size is compared as
			// an exact float.
			return this.bold == fontData.bold && this.italic == fontData.italic
				&& this.sizeinpoints == fontData.sizeinpoints 
				&& this.strikeout == fontData.strikeout 
				&& this.underline == fontData.underline && 
				0 == string.Compare(this.name, fontData.name, true, CultureInfo.CurrentCulture);
		}

		internal bool IsSameFont( Font baseFont, Font font )
		{
			return this.IsSameFont( baseFont, font, 1.0f );
		}

		/// <summary>
		/// This compares two FontData objects by how they resolve against baseFont. A difference
		/// counts only when an explicit value disagrees with the base. For example, Default and
		/// True for Bold are the same when baseFont is bold.
		/// </summary>
		internal bool IsSameFont( Font baseFont, FontData fontData )
		{
			if ( this.bold != fontData.bold )
			{
				if ( DefaultableBoolean.Default != this.bold 
					&& this.IsTrue( this.bold ) != baseFont.Bold )
					return false;

				if ( DefaultableBoolean.Default != fontData.bold 
					&& this.IsTrue( fontData.bold ) != baseFont.Bold )
					return false;
			}

			if ( this.italic != fontData.italic )
			{
				if ( DefaultableBoolean.Default != this.italic 
					&& this.IsTrue( this.italic ) != baseFont.Italic )
					return false;

				if ( DefaultableBoolean.Default != fontData.italic 
					&& this.IsTrue( fontData.italic ) != baseFont.Italic )
					return false;
			}

			if ( this.strikeout != fontData.strikeout )
			{
				if ( DefaultableBoolean.Default != this.strikeout 
					&& this.IsTrue( this.strikeout ) != baseFont.Strikeout )
					return false;

				if ( DefaultableBoolean.Default != fontData.strikeout 
					&& this.IsTrue( fontData.strikeout ) != baseFont.Strikeout )
					return false;
			}

			if ( this.underline != fontData.underline )
			{
				if ( DefaultableBoolean.Default != this.underline 
					&& this.IsTrue( this.underline ) != baseFont.Underline )
					return false;

				if ( DefaultableBoolean.Default != fontData.underline 
					&& this.IsTrue( fontData.underline ) != baseFont.Underline )
					return false;
			}

			if ( this.sizeinpoints != fontData.sizeinpoints )
			{
				if ( this.sizeinpoints > 0 && this.sizeinpoints != baseFont.SizeInPoints )
					return false;

				if ( fontData.sizeinpoints > 0 && fontData.sizeinpoints != baseFont.SizeInPoints )
					return false;
			}

			// Null names count as empty here, so null and "" are equal in this overload.
			string thisFontName = null != this.name ? this.name : string.Empty;
			string fontDataName = null != fontData.name ? fontData.name : string.Empty;
			if ( 0 != string.Compare( thisFontName, fontDataName, 
				true, CultureInfo.CurrentCulture ) )
			{
				// If either of the two names is non-empty, and it's different from the base font's
				// name, then we know the fonts are different.
				//
				if ( this.name != null && this.name.Length > 0 &&
					0 != string.Compare( this.name, baseFont.Name,
					true, CultureInfo.CurrentCulture ) )
					return false;

				if ( fontData.name != null && fontData.name.Length > 0 &&
					0 != string.Compare( fontData.name, baseFont.Name,
					true, CultureInfo.CurrentCulture ) )
					return false;
			}

			return true;
		}

		/// <summary>
		/// This checks an actual Font against this data resolved over baseFont. Default styles must
		/// match baseFont, and explicit styles must match their True/False value.
		/// </summary>
		internal bool IsSameFont( Font baseFont, Font font, float scalingFactor )
		{
			if ( DefaultableBoolean.Default == this.bold )
			{
				if ( baseFont.Bold != font.Bold )
					return false;
			}
			else if ( this.IsTrue( this.bold ) != font.Bold )
				return false;


			if ( DefaultableBoolean.Default == this.italic )
			{
				if ( baseFont.Italic != font.Italic )
					return false;
			}
			else if ( this.IsTrue( this.italic ) != font.Italic )
				return false;


			if ( DefaultableBoolean.Default == this.strikeout )
			{
				if ( baseFont.Strikeout != font.Strikeout )
					return false;
			}
			else if ( this.IsTrue( this.strikeout ) != font.Strikeout )
				return false;


			if ( DefaultableBoolean.Default == this.underline )
			{
				if ( baseFont.Underline != font.Underline )
					return false;
			}
			else if ( this.IsTrue( this.underline ) != font.Underline )
				return false;



			// A scaled size that is zero or negative means the font must keep the base size.
			if ( this.sizeinpoints * scalingFactor > 0 )
			{
				if ( this.sizeinpoints * scalingFactor != font.SizeInPoints )
					return false;
			}
			else if ( baseFont.SizeInPoints != font.SizeInPoints )
				return false;



			if ( null != this.name && name.Length > 0 )
			{
				// This name comparison is case-sensitive, unlike the comparisons in the FontData
				// overloads.
				if ( this.name != font.Name )
					return false;
			}
				// Get the original font's name from the base font.
				// 
			else if ( font.Name != baseFont.Name )
				return false;

			return true;
		}

		/// <summary>
		/// Override of ToString. Returns a string representing the font
		/// </summary>
		public override string ToString()
		{
			// If nothing set, then it indicates default - which is same as empty string.
			//
			if ( false == this.ShouldSerialize() )
				return "Default";
             

            // A null name leaves the builder empty. first really means that a separator is needed
            // before the next part. Example output: "Arial, 10pt, Bold=True".
            StringBuilder sb = new StringBuilder( this.name, 100 );
            bool first = null != this.name && this.name.Length > 0;

			// Add the sizeinpoints description.
			//
			if ( this.sizeinpoints > 0 )
			{
                AppendSeparatorHelper(sb, ref first);
				sb.Append( this.sizeinpoints );
				sb.Append( "pt" );
				first = true;
			}

			// Add the bold description if it's anything other than Default.
			//
			if ( DefaultableBoolean.Default != this.bold )
			{
                AppendSeparatorHelper(sb, ref first);
				sb.Append( "Bold=" );
				sb.Append( this.IsTrue(this.bold) );
				first = true;
			}

			// Add the italic description if it's anything other than Default.
			//
			if ( DefaultableBoolean.Default != this.Italic )
			{
                AppendSeparatorHelper(sb, ref first);
				sb.Append( "Italic=" );
				sb.Append( this.IsTrue(this.italic) );
				first = true;
			}

			// Add the underline description if it's anything other than Default.
			//
			if ( DefaultableBoolean.Default != this.underline )
			{
                AppendSeparatorHelper(sb, ref first);
				sb.Append( "Underline=" );
				sb.Append( this.IsTrue(this.underline) );
				first = true;
			}

			// Add the strikeout description if it's anything other than Default.
			//
			if ( DefaultableBoolean.Default != this.strikeout )
			{
                AppendSeparatorHelper(sb, ref first);
				sb.Append( "Strikeout=" );
				// The last part does not set the separator flag because nothing follows it.
				sb.Append( this.IsTrue(this.strikeout) );
			}

			return sb.ToString();
		}

        /// <summary>
        /// Helper method for ToString
        /// </summary>
        private void AppendSeparatorHelper( StringBuilder sb, ref bool needsTrailingComma)
        {
            // if a comma is needed first, add it and reset the flag
            if ( needsTrailingComma ) 
            {
                sb.Append( ", " );
                needsTrailingComma = false;
            }
        }

		internal bool IsFontDifferentThanBase( Font baseFont )
		{
			return this.IsFontDifferentThanBase( baseFont, 1.0f );
		}
		/// <summary>
		/// The name here is compared case-sensitively, so a name that differs from the base font
		/// only in case counts as different.
		/// </summary>
		internal bool IsFontDifferentThanBase( Font baseFont, float scalingFactor )
		{
			// Check the font name first since that the most likely candidate.
			//
			if ( null != this.name && this.name.Length > 0
				&& this.name != baseFont.Name )
				return true;

			// Take the scaling factor into account when comparing the size.
			//
			if ( this.sizeinpoints * scalingFactor > 0 && this.sizeinpoints * scalingFactor != baseFont.SizeInPoints )
				return true;

			if ( DefaultableBoolean.Default != this.bold 
				&& baseFont.Bold != this.IsTrue( this.bold ) )
				return true;

			if ( DefaultableBoolean.Default != this.italic 
				&& baseFont.Italic != this.IsTrue( this.italic ) )
				return true;

			if ( DefaultableBoolean.Default != this.strikeout 
				&& baseFont.Strikeout != this.IsTrue( this.strikeout ) )
				return true;

			if ( DefaultableBoolean.Default != this.underline 
				&& baseFont.Underline != this.IsTrue( this.underline ) )
				return true;

			return false;
		}

		/// <summary>
		/// Both Default and False give false, so callers check for Default first.
		/// </summary>
		private bool IsTrue( DefaultableBoolean value )
		{
			return DefaultableBoolean.True == value;
		}

		/// <summary>
		/// Only unset fields are filled in from source, and values already set here are kept. The
		/// source must not be null. No change notification is raised.
		/// </summary>
		internal void Merge( FontData source )
		{

			// for each var, see if the property flags have been set,
			// and if setting, then its value is not DefaultableBoolean.Default. If ther
			// property is not set, then copy value
			//
			if ( source.name != null && source.name.Length > 0 )
			{
				if ( this.name == null || this.name.Length < 1)
                {
					this.name = source.name.Clone() as string;

                    this.MaintainNonDefaultFlags( AppearancePropFlags.FontName, false );
                }
			}

			if (this.sizeinpoints == 0)
            {
				this.sizeinpoints = source.sizeinpoints;

                // The flag is recomputed because the copied size may itself be unset.
                this.MaintainNonDefaultFlags( AppearancePropFlags.FontSize, this.sizeinpoints == 0 );
            }

			if ( this.bold == DefaultableBoolean.Default )
            {
				this.bold = source.bold;

                this.MaintainNonDefaultFlags( AppearancePropFlags.FontBold, this.bold == DefaultableBoolean.Default );
            }

			if ( this.italic == DefaultableBoolean.Default )
            {
				this.italic = source.italic;
                this.MaintainNonDefaultFlags( AppearancePropFlags.FontItalic, this.italic == DefaultableBoolean.Default );
            }

			if ( this.strikeout == DefaultableBoolean.Default )
            {
				this.strikeout = source.strikeout;
                this.MaintainNonDefaultFlags( AppearancePropFlags.FontStrikeout, this.strikeout == DefaultableBoolean.Default );
            }

			if ( this.underline == DefaultableBoolean.Default )
            {
				this.underline = source.underline;
                this.MaintainNonDefaultFlags( AppearancePropFlags.FontUnderline, this.underline == DefaultableBoolean.Default );
            }
        }
		#endregion // Internal Methods

		#region PUBLIC MEMBERS

		#region Reset
		/// <summary>
		/// Resets all properties/settings to their default values
		/// </summary>
		public void Reset()
		{	
			// clean out the property pool
			//
			this.name = null;
			this.sizeinpoints = 0;
			this.bold = DefaultableBoolean.Default;
			this.italic = DefaultableBoolean.Default;
			this.strikeout = DefaultableBoolean.Default;
			this.underline = DefaultableBoolean.Default;
            this.nonDefaultSettings = AppearancePropFlags.NoPropertiesSet;			

			// One notification is raised for the whole reset instead of one per property. The Tag
			// is not cleared.
			this.NotifyPropChange( AppearancePropIds.FontData );
        }

		#endregion // Reset

        #region ShouldSerialize

        /// <summary>
        /// A Tag alone makes this return true. In that case ToString returns an empty string rather
        /// than "Default".
        /// </summary>
        internal bool ShouldSerialize()
		{
			// check on whether any vars have been set
			//
			if ( null != this.name && name.Length > 0 )
				return true;

			if ( this.sizeinpoints > 0 )
				return true;

			if ( DefaultableBoolean.Default != this.bold 
				|| DefaultableBoolean.Default != this.italic 
				|| DefaultableBoolean.Default != this.strikeout 
				|| DefaultableBoolean.Default != this.underline )
				return true;

			// now check the Tag prop accordingly
			//
			if ( this.ShouldSerializeTag() )
				return true;			

			// nothing set, so return false
			//
			return false;
		}

		#endregion // ShouldSerialize

		#region Name

        
		/// <summary>
		/// Gets/sets the name of the font as a string. Setting this to null or empty string will result in default being used.
		/// </summary>
		[DefaultValue(null)]
		[NotifyParentProperty( true )]
		[Editor(typeof(System.Drawing.Design.FontNameEditor),
			 typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverterAttribute(typeof(FontConverter.FontNameConverter))]
		[Localizable(true)]
		public string  Name 
		{
			get
			{ 
				return this.name; 
			}

			set
			{ 
				this.name = value; 

				// Unlike the other setters, this one notifies even when the value is unchanged.
				this.MaintainNonDefaultFlags( AppearancePropFlags.FontName, value == null || value.Length == 0 );

				this.NotifyPropChange( FontDataPropIds.Name );
			}
		}

		#endregion // Name

		#region SizeInPoints

		/// <summary>
		/// Gets/sets the size in points of the font. Setting this to 0 will result in default size being used.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue(0.0f)]
        [Localizable(true)]
		public float SizeInPoints
		{
			get
			{ 
				return this.sizeinpoints; 
			}

			set
			{ 
				if ( this.sizeinpoints != value )
				{
					this.sizeinpoints = value; 

					this.MaintainNonDefaultFlags( AppearancePropFlags.FontSize, value == 0 );

					this.NotifyPropChange( FontDataPropIds.SizeInPoints );
				}
			}
		}

		#endregion // SizeInPoints

		#region Bold

		/// <summary>
		/// Gets/sets the Bold font style. If Default value is specified the base font style is used.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue(DefaultableBoolean.Default)]
        [Localizable(true)]
		public DefaultableBoolean Bold
		{
			get
			{ 
				return this.bold; 
			}

			set
			{ 
				if ( this.bold != value )
				{
					// Validation runs after the equality check, so assigning the current value
					// never throws.
					if ( Enum.IsDefined( typeof( DefaultableBoolean ), value ) == false )
						throw new ArgumentException( );

					this.bold = value; 
					this.MaintainNonDefaultFlags( AppearancePropFlags.FontBold, value == DefaultableBoolean.Default );
					this.NotifyPropChange( FontDataPropIds.Bold );
				}
			}
		}

		#endregion // Bold

		#region Italic

		/// <summary>
		/// Gets/sets the Italic font style. If Default value is specified the base font style is used.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue(DefaultableBoolean.Default)]
        [Localizable(true)]
		public DefaultableBoolean Italic
		{
			get
			{ 
				return this.italic; 
			}

			set
			{ 
				if ( this.italic != value )
				{
					if ( Enum.IsDefined( typeof( DefaultableBoolean ), value ) == false )
						throw new ArgumentException( );

					this.italic = value; 

					this.MaintainNonDefaultFlags( AppearancePropFlags.FontItalic, value == DefaultableBoolean.Default );

					this.NotifyPropChange( FontDataPropIds.Italic );
				}
			}
		}

		#endregion // Italic

		#region Strikeout

		/// <summary>
		/// Gets/sets the Strikeout font style. If Default value is specified the base font style is used.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue(DefaultableBoolean.Default)]
        [Localizable(true)]
		public DefaultableBoolean Strikeout
		{
			get
			{ 
				return this.strikeout; 
			}

			set
			{ 
				if ( this.strikeout != value )
				{
					if ( Enum.IsDefined( typeof( DefaultableBoolean ), value ) == false )
						throw new ArgumentException( );

					this.strikeout = value; 

					this.MaintainNonDefaultFlags( AppearancePropFlags.FontStrikeout, value == DefaultableBoolean.Default );

					this.NotifyPropChange( FontDataPropIds.Strikeout );
				}
			}
		}

		#endregion // Strikeout

		#region Underline

		/// <summary>
		/// Gets/sets the Underline font style. If Default value is specified the base font style is used.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue(DefaultableBoolean.Default)]
        [Localizable(true)]
		public DefaultableBoolean Underline
		{
			get
			{ 
				return this.underline; 
			}

			set
			{ 
				if ( this.underline != value )
				{
					if ( Enum.IsDefined( typeof( DefaultableBoolean ), value ) == false )
						throw new ArgumentException( );

					this.underline = value; 

					this.MaintainNonDefaultFlags( AppearancePropFlags.FontUnderline, value == DefaultableBoolean.Default );

					this.NotifyPropChange( FontDataPropIds.Underline );
				}
			}
		}

		#endregion // Underline

		#region Clone

		internal FontData Clone()
		{
			FontData f = new FontData();

			// Due to how serialization works, if a bool prop is false, it
			// won't be written. It will therefore revert back to whatever
			// the default value is for that prop.
			//
			// Let's work around this. If set, we create empty FontData objects,
			// then merge those with the objects created in the resolve routines 
			// to fill in defaults.
			//
			// Clones should be created as empty source objects (no props set in ResolveAppearance)
			// so it should be safe to just hammer all the values here, and not bother
			// with merging.
			//
			f.Bold = this.bold;
			f.Italic = this.italic;
			f.Name = this.name;
			f.SizeInPoints = this.sizeinpoints;
			f.Strikeout = this.strikeout;
			f.Underline = this.underline;

            // The setters have already rebuilt the flags from the values. This copy makes them
            // match the source exactly.
            f.nonDefaultSettings = this.nonDefaultSettings;

			return f;
		}
        #endregion // Clone

        #endregion // PUBLIC MEMBERS

        #region NonSerializable Properties

        #region NonDefaultSettings

        /// <summary>
        /// Returns flags indicating which properties have been set
        /// </summary>
        [ Browsable( false ),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public AppearancePropFlags NonDefaultSettings
        {
            get
            {
                return this.nonDefaultSettings;
            }
        }

        #endregion NonDefaultSettings

        #endregion NonSerializable Properties

        #region MaintainNonDefaultFlags

        // Sets or clears the flag of a property depending on whether it holds its default value
        //
        private void MaintainNonDefaultFlags( AppearancePropFlags propFlag, bool isDefault )
        {
            // A property at its default clears its flag, and any other value sets it.
            if ( isDefault )
                this.nonDefaultSettings &= ~propFlag;
            else
                this.nonDefaultSettings |= propFlag;
        }

        #endregion // MaintainNonDefaultFlags
    }
}
