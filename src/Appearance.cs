#region Using directives
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Text;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion // Using directives
namespace Infragistics.Win
{
	#region Appearance Class

	/// <summary>
	/// An object used for storing Appearance information.
	/// </summary>
	[Serializable]
	[ TypeConverter(typeof(Appearance.AppearanceTypeConverter)) ]
	public partial class Appearance : AppearanceBase, ISerializable, IDeserializationCallback
	{		
		#region Data
		//
		/// <summary>
		/// Stores the actual appearance values.
		/// </summary>
		protected AppearanceData dataValue;
		#endregion // Data

		#region Data Property
		// Made the Data property overridable so this can be overriden in the derived appearance class.
		// The appearance holder needs to know about the changing of the Data so it can take appropriate
		// actions.
		// 
		/// <summary>
		/// Returns a copy of the cached appearance data. This is the actual cached storage for Appearance 
		/// properties. Handy way to quickly serialize the entire appearance or programmatically set many 
		/// appearance properties at once.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[ Browsable(false) ]
		public override AppearanceData Data
		{
			// Returns a clone rather than the stored field, so changing the returned data does not
			// alter this appearance. To change values, set the properties or use the constructor
			// that takes AppearanceData.
			get { return this.dataValue.Clone( ); }
		}
		#endregion // Data

		#region Fields For Hooking Into FontData.PropChanged Notifications

		//
		private bool fontPropChangeHooked = false;
		private FontData hookedFontData = null;
		#endregion // Fields For Hooking Into FontData.PropChanged Notifications

		#region Constructors

		/// <summary>
		/// Initializes  a new <b>Appearance</b> instance.
		/// </summary>
		public Appearance() : base( )
		{		
			// Every constructor points the data's Owner back at this instance. Any code that
			// replaces dataValue (the AppearanceData constructor, Clone, Reset) must set the owner
			// again, or the new data is not tied to this instance.
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes  a new <b>Appearance</b> instance with the specified AppearanceData.
		/// </summary>
		/// <param name="sourceData"><see cref="Appearance.Data"/></param>
		public Appearance( ref AppearanceData sourceData ) : this( )
		{
			// this() has already set the owner on the initial data. That data is thrown away here,
			// so the owner is set on the clone in the next line.
			this.dataValue = sourceData.Clone( );
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes  a new <b>Appearance</b> instance with the specified key.
		/// </summary>
		/// <param name="key">Initial setting for <see cref="IKeyedSubObject.Key"/> property</param>
		public Appearance( string key ) : base( key )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes  a new <b>Appearance</b> instance with the specified key.
		/// </summary>
		/// <param name="key">Initial setting for <see cref="IKeyedSubObject.Key"/> property</param>
		/// <param name="id">Initial setting for <see cref="AppearanceBase.ID"/> property</param>
		public Appearance( string key, int id ) : base( key, id )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes  a new <b>Appearance</b> instance with the specified key.
		/// </summary>
		/// <param name="id">Initial setting for <see cref="AppearanceBase.ID"/> property</param>
		public Appearance( int id ) : base( id )
		{
			this.dataValue.Owner = this;
		}
		#endregion // Constructors


		#region ShouldSerialize/ShouldResetProperties

		// Implemented new ShouldSerialize/ShouldReset methods.
		//
		#region ShouldSerialize/Reset

		/// <!-- internal method -->
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerialize()
		{
			// Added ShouldSerializeFontData and ShouldResetFontData methods that are similar to Serialize
			// and Reset methods but won't cause the FontData to get created.
			// 
			return (this.dataValue.NonDefaultSettings != AppearancePropFlags.None)
				|| (this.ShouldSerializeFontData() || base.ShouldSerializeTag());
		}

		#endregion // ShouldSerialize/Reset
		#endregion // ShouldSerialize/ShouldResetProperties
		#region OnSubObjectPropChanged


		/// <!-- internal method -->
		/// <summary>
		/// - See base class for details
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// HasFontDataBeenCreated is tested first so the comparison never reads FontData on an
			// appearance that has none yet, which would create it. A change from the font data is
			// raised again as a FontData change that carries the original notification. Changes
			// from other sources are not forwarded here.
			if (this.dataValue.HasFontDataBeenCreated && propChange.Source == this.dataValue.FontData)
			{
				this.NotifyPropChange(AppearancePropIds.FontData, propChange);
				return;
			}

		}		
		#endregion // OnSubObjectPropChanged
		#region Clone

		/// <summary>
		/// Clone's the appearance object copying all non default property values to a new Appearance object.
		/// </summary>
		/// <returns>A copied appearance object.</returns>
		public override object Clone()
		{
			// The data made by the parameterless constructor is replaced with a clone of this one.
			// Initialize then binds that clone's owner to the copy.
			Appearance appearance = new Appearance( );
			appearance.dataValue = this.dataValue.Clone( );

			// HasFontData is tested so that cloning never creates font data on the source. The
			// copy gets its own FontData clone, so editing the font on one appearance does not
			// show on the other.
			if ( this.dataValue.HasFontData )		
				appearance.Initialize( appearance, this.FontData.Clone( ) );
			else
				appearance.Initialize( appearance, null );

			// Key and Tag are copied, but the internal ID is not; the copy keeps whatever ID the
			// parameterless constructor gave it. Tag is assigned to the field by reference, so
			// both appearances share the same tag object.
			appearance.Key = this.Key;
			appearance.tagValue = this.Tag;			

			return appearance;
		}

		/// <summary>
		/// Sets the data's owner first and then installs fontData. A null fontData leaves the copy
		/// without font data.
		/// </summary>
		private void Initialize( Appearance owner, FontData fontData )
		{
			this.dataValue.InternalSetOwner( owner );
			this.dataValue.InitializeFontData( fontData );
		}
		#endregion // Clone

		#region Serialization & IDeserializationCallback Implementation

		// Implemented custom serialization so we can handle properties efficiently.
		//
		private static Hashtable mapDeserializationStringsToFlags = null;

		#region Constructor (for deserialization): Appearance( SerializationInfo, StreamingContext )

		/// <summary>
		/// This constructor is required for deserialization of this instance when it crosses application domains.
		/// </summary>
		/// <param name="info">The data to populate the object from.</param>
		/// <param name="context">The source of the serialized stream</param>
		protected Appearance( SerializationInfo info, StreamingContext context ) : this( )
		{
			if ( null == mapDeserializationStringsToFlags )
			{
				// Built once, on the first deserialization, and shared by every instance after
				// that. The numbers are only labels for the switch below. A name added here needs
				// a matching case, and each name must equal the one GetObjectData writes.
				// Otherwise that value is skipped on reading without any error.
				Hashtable hash = new Hashtable( 66, 0.5f );
				hash.Add( "Key", 0 );
				hash.Add( "AlphaLevel", 1 );
				hash.Add( "BackColor", 2 );
				hash.Add( "BackColor2", 3 );
				hash.Add( "BackColorDisabled", 4 );
				hash.Add( "BackColorDisabled2", 5 );
				hash.Add( "BackColorAlpha", 6 );
				hash.Add( "BackHatchStyle", 7 );
				hash.Add( "BackGradientAlignment", 8 );
				hash.Add( "BackGradientStyle", 9 );
				hash.Add( "BorderAlpha", 10 );
				hash.Add( "BorderColor", 11 );
				hash.Add( "BorderColor3DBase", 12 );
				hash.Add( "Cursor", 13 );
				hash.Add( "FontData", 14 );
				hash.Add( "ForeColor", 15 );
				hash.Add( "ForeColorDisabled", 16 );
				hash.Add( "ForegroundAlpha", 17 );
				hash.Add( "Id", 18 );
				hash.Add( "Image", 19 );
				hash.Add( "ImageAlpha", 20 );
				hash.Add( "ImageBackground", 21 );
				hash.Add( "ImageBackgroundAlpha", 22 );
				hash.Add( "ImageBackgroundOrigin", 23 );
				hash.Add( "ImageBackgroundStyle", 24 );
				hash.Add( "ImageHAlign", 25 );
				hash.Add( "ImageVAlign", 26 );
				hash.Add( "TextTrimming", 27 );
				hash.Add( "TextHAlign", 28 );
				hash.Add( "TextVAlign", 29 );
				hash.Add( "Tag", 30 );
				hash.Add( "ThemedElementAlpha", 31 );
				
				mapDeserializationStringsToFlags = hash;
			}
			
			// The appearance starts unhooked. Font data read below is passed to OnFontDataCreated
			// only later, from IDeserializationCallback.OnDeserialization, after the whole object
			// graph has been read.
			this.fontPropChangeHooked = false;
			this.hookedFontData = null;

			
			this.dataValue.Owner = this;
			

			SerializationInfoEnumerator enumerator =
				info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;
				string name =
					entry.Name;

				// A null name is skipped before the lookup, because a Hashtable throws on a null
				// key.
				object flag = name;
				if ( null != flag )
				{
					// A name that is not in the map gives null and the entry is skipped. Extra
					// entries, such as ones a derived class writes in its GetObjectData, therefore
					// do not stop the load; the derived class has to read them itself.
					flag = mapDeserializationStringsToFlags[ flag ];
					if ( null != flag )
					{
						// Values go through the public setters, so their enum checks apply. A
						// stream holding an enum value with no named member throws
						// ArgumentException, and the object is not built.
						switch ( (int)flag )
						{
							// After implementing custom serialization, need to deserialize
							// the key string.
							//
							case 0:
								this.Key = (string)Utils.DeserializeProperty( entry, typeof(string), this.Key );
								break;
							case 1:
								this.AlphaLevel = (short)Utils.DeserializeProperty( entry, typeof(short), this.AlphaLevel );
								break;
							case 2:
								this.BackColor = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.BackColor );
								break;
							case 3:
								this.BackColor2 = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.BackColor2 );
								break;
							case 4:
								this.BackColorDisabled = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.BackColorDisabled );
								break;
							case 5:
								this.BackColorDisabled2 = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.BackColorDisabled2 );
								break;
							case 6:
								this.BackColorAlpha = (Infragistics.Win.Alpha)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Alpha), this.BackColorAlpha );
								break;
							case 7:
								this.BackHatchStyle = (Infragistics.Win.BackHatchStyle)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.BackHatchStyle), this.BackHatchStyle );
								break;
							case 8:
								this.BackGradientAlignment = (Infragistics.Win.GradientAlignment)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.GradientAlignment), this.BackGradientAlignment );
								break;
							case 9:
								this.BackGradientStyle = (Infragistics.Win.GradientStyle)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.GradientStyle), this.BackGradientStyle );
								break;
							case 10:
								this.BorderAlpha = (Infragistics.Win.Alpha)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Alpha), this.BorderAlpha );
								break;
							case 11:
								this.BorderColor = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.BorderColor );
								break;
							case 12:
								this.BorderColor3DBase = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.BorderColor3DBase );
								break;
							case 13:
								this.Cursor = (System.Windows.Forms.Cursor)Utils.DeserializeProperty( entry, typeof(System.Windows.Forms.Cursor), this.Cursor );
								break;
							case 14:
								// Deserialize fontData into a local variable an set that. This is important because
								// for things to work correctly, we want to initialize the FontData and its owner.
								// 
								FontData fontData = (FontData)Utils.DeserializeProperty( entry, typeof(FontData), null );
								this.dataValue.DeserializeFontData( fontData );
								break;
							case 15:
								this.ForeColor = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.ForeColor );
								break;
							case 16:
								this.ForeColorDisabled = (System.Drawing.Color)Utils.DeserializeProperty( entry, typeof(System.Drawing.Color), this.ForeColorDisabled );
								break;
							case 17:
								this.ForegroundAlpha = (Infragistics.Win.Alpha)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Alpha), this.ForegroundAlpha );
								break;
							case 18:
								// The ID is written straight to the field rather than through
								// Collection. This keeps the stored ID: the Collection setter only
								// draws a new ID while the field is still 0.
								this.internalIDValue = (int)Utils.DeserializeProperty( entry, typeof(int), this.internalIDValue );
								break;
							case 19:
								// Image is typed object: it holds either an Image or an image list
								// index. It is read with the object-level helper, to match the
								// SerializeObjectProperty call in GetObjectData.
								this.Image = Utils.DeserializeObjectProperty( entry );
								break;
							case 20:
								this.ImageAlpha = (Infragistics.Win.Alpha)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Alpha), this.ImageAlpha );
								break;
							case 21:
								this.ImageBackground = (System.Drawing.Image)Utils.DeserializeProperty( entry, typeof(System.Drawing.Image), this.ImageBackground );
								break;
							case 22:
								this.ImageBackgroundAlpha = (Infragistics.Win.Alpha)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Alpha), this.ImageBackgroundAlpha );
								break;
							case 23:
								this.ImageBackgroundOrigin = (Infragistics.Win.ImageBackgroundOrigin)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.ImageBackgroundOrigin), this.ImageBackgroundOrigin );
								break;
							case 24:
								this.ImageBackgroundStyle = (Infragistics.Win.ImageBackgroundStyle)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.ImageBackgroundStyle), this.ImageBackgroundStyle );
								break;
							case 25:
								this.ImageHAlign = (Infragistics.Win.HAlign)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.HAlign), this.ImageHAlign );
								break;
							case 26:
								this.ImageVAlign = (Infragistics.Win.VAlign)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.VAlign), this.ImageVAlign );
								break;
							case 27:
								this.TextTrimming = (Infragistics.Win.TextTrimming)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.TextTrimming), this.TextTrimming );
								break;
							case 28:
								this.TextHAlign = (Infragistics.Win.HAlign)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.HAlign), this.TextHAlign );
								break;
							case 29:
								this.TextVAlign = (Infragistics.Win.VAlign)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.VAlign), this.TextVAlign );
								break;
							case 30:
								this.DeserializeTag( entry );
								break;
							case 31:
								this.ThemedElementAlpha = (Infragistics.Win.Alpha)Utils.DeserializeProperty( entry, typeof( Infragistics.Win.Alpha ), this.ThemedElementAlpha );
								break;
						}
					}
				}
			}
		}

		#endregion // Constructor (for deserialization): Appearance( SerializationInfo, StreamingContext )

		#region ISerializable.GetObjectData implementation

		/// <summary>
		/// This method is required by the <b>ISerializable</b> interface and is called when this object is being serialized. 
		/// </summary>
		/// <param name="info">A SerializationInfo object that contains the information required to serialize a new <i>Object</i></param>
		/// <param name="context">A StreamingContext object that contains the 
		/// source and destination of the serialized stream.</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only values whose ShouldSerialize method returns true are written. Anything missing
			// from the stream keeps the default that the reading constructor gets from this().
			// Each name written here must match a key of mapDeserializationStringsToFlags.
			if ( this.ShouldSerializeKey() )
				Utils.SerializeProperty( info, "Key", this.Key );

			if ( this.ShouldSerializeAlphaLevel() )
				Utils.SerializeProperty( info, "AlphaLevel", this.AlphaLevel );

			if ( this.ShouldSerializeBackColor() )
				Utils.SerializeProperty( info, "BackColor", this.BackColor );

			if ( this.ShouldSerializeBackColor2() )
				Utils.SerializeProperty( info, "BackColor2", this.BackColor2 );

			if ( this.ShouldSerializeBackColorDisabled() )
				Utils.SerializeProperty( info, "BackColorDisabled", this.BackColorDisabled );

			if ( this.ShouldSerializeBackColorDisabled2() )
				Utils.SerializeProperty( info, "BackColorDisabled2", this.BackColorDisabled2 );

			if ( this.ShouldSerializeBackColorAlpha() )
				Utils.SerializeProperty( info, "BackColorAlpha", this.BackColorAlpha );

			if ( this.ShouldSerializeBackHatchStyle() )
				Utils.SerializeProperty( info, "BackHatchStyle", this.BackHatchStyle );

			if ( this.ShouldSerializeBackGradientAlignment() )
				Utils.SerializeProperty( info, "BackGradientAlignment", this.BackGradientAlignment );

			if ( this.ShouldSerializeBackGradientStyle() )
				Utils.SerializeProperty( info, "BackGradientStyle", this.BackGradientStyle );

			if ( this.ShouldSerializeBorderAlpha() )
				Utils.SerializeProperty( info, "BorderAlpha", this.BorderAlpha );

			if ( this.ShouldSerializeBorderColor() )
				Utils.SerializeProperty( info, "BorderColor", this.BorderColor );

			if ( this.ShouldSerializeBorderColor3DBase() )
				Utils.SerializeProperty( info, "BorderColor3DBase", this.BorderColor3DBase );

			if ( this.ShouldSerializeCursor() )
				Utils.SerializeProperty( info, "Cursor", this.Cursor );

			// ShouldSerializeFontData tests HasFontData, so FontData is never read here for an
			// appearance that has no font data, and no entry is written for it.
			if ( this.ShouldSerializeFontData( ) )
				Utils.SerializeProperty( info, "FontData", this.FontData );

			if ( this.ShouldSerializeForeColor() )
				Utils.SerializeProperty( info, "ForeColor", this.ForeColor );

			if ( this.ShouldSerializeForeColorDisabled() )
				Utils.SerializeProperty( info, "ForeColorDisabled", this.ForeColorDisabled );

			if ( this.ShouldSerializeForegroundAlpha() )
				Utils.SerializeProperty( info, "ForegroundAlpha", this.ForegroundAlpha );

			if ( this.ShouldSerializeImage() )
				Utils.SerializeObjectProperty( info, "Image", this.Image );

			if ( this.ShouldSerializeImageAlpha() )
				Utils.SerializeProperty( info, "ImageAlpha", this.ImageAlpha );

			if ( this.ShouldSerializeImageBackground() )
				Utils.SerializeProperty( info, "ImageBackground", this.ImageBackground );

			if ( this.ShouldSerializeImageBackgroundAlpha() )
				Utils.SerializeProperty( info, "ImageBackgroundAlpha", this.ImageBackgroundAlpha );

			if ( this.ShouldSerializeImageBackgroundOrigin() )
				Utils.SerializeProperty( info, "ImageBackgroundOrigin", this.ImageBackgroundOrigin );

			if ( this.ShouldSerializeImageBackgroundStyle() )
				Utils.SerializeProperty( info, "ImageBackgroundStyle", this.ImageBackgroundStyle );

			if ( this.ShouldSerializeImageHAlign() )
				Utils.SerializeProperty( info, "ImageHAlign", this.ImageHAlign );

			if ( this.ShouldSerializeImageVAlign() )
				Utils.SerializeProperty( info, "ImageVAlign", this.ImageVAlign );

			if ( this.ShouldSerializeTextTrimming( ) )
				Utils.SerializeProperty( info, "TextTrimming", this.TextTrimming );

			if ( this.ShouldSerializeTextHAlign() )
				Utils.SerializeProperty( info, "TextHAlign", this.TextHAlign );

			if ( this.ShouldSerializeTextVAlign() )
				Utils.SerializeProperty( info, "TextVAlign", this.TextVAlign );

			// This is called every time. The tag's own serialize method decides whether a "Tag"
			// entry is written; on reading, that entry is routed to DeserializeTag.
			this.SerializeTag( info );

			if ( this.ShouldSerializeThemedElementAlpha() )
				Utils.SerializeProperty( info, "ThemedElementAlpha", this.ThemedElementAlpha );

			//Special case - need to serialize this property because it's used to ensure
			//unique appearanceIDs for an Appearances collection between client/server domains
			Utils.SerializeProperty( info, "Id", this.internalIDValue ); 

			// This runs last so that derived classes can add entries. Their names must differ from
			// every name written above, because SerializationInfo throws when the same name is
			// added twice.
			this.GetObjectData( info, context );
		}

		#endregion // ISerializable.GetObjectData implementation

		#region Custom Serialization Framework

		#region IndexInCollection

		internal int IndexInCollection
		{
			get
			{
				// An appearance in its own collection reports its index there. Otherwise it
				// reports its index in its holder's collection, and -1 when neither collection
				// exists.
				if ( null != this.Collection )
					return this.Collection.IndexOf( this );
				else if ( null != this.Holder && null != this.Holder.Collection )
					return this.Holder.Collection.IndexOf( this );
				else
					return -1;
			}
		}
		#endregion // IndexInCollection

		#region ToString

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
		/// <returns>A string representation of this instance.</returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( );

			bool appendComma = false;
			string key = this.Key;
			int index = this.IndexInCollection;

			// The key is printed only for an appearance that is in a collection; a null or empty
			// key is shown as Key: "". appendComma tells AppendNonDefaultPropertyCount that text
			// already comes before its output. Example: in a collection with key "Header", the
			// string starts with Key: "Header". Outside any collection, only the count text
			// appears.
			if ( index >= 0 )
			{
				appendComma = true;

				if ( null != key && key.Length > 0 )
				{
					sb.Append( "Key: \"" );
					sb.Append( key );
					sb.Append( "\"" );
				}
				else
					sb.Append( "Key: \"\"" );
			}

			this.dataValue.AppendNonDefaultPropertyCount( sb, appendComma );

			return sb.ToString( );
		}

		#endregion // ToString

		#region Collection

		internal AppearancesCollection Collection
		{
			get	{ return this.PrimaryCollection as AppearancesCollection; }
			set
			{
				this.PrimaryCollection = value;

				// An ID is drawn only while the field is 0. Moving an appearance to another
				// collection, or adding one whose ID was deserialized, keeps its existing ID.
				// Setting null clears the collection but leaves the ID as it is.
				if ( null != value && ( 0 == this.internalIDValue ) )
					this.internalIDValue = value.GetUniqueAppearanceID( );
			}
		}

		#endregion // Collection

		#endregion // Custom Serialization Framework

		#endregion

		#region ==================================================> PROPERTIES <===========================

		#region Property->Access

		#region MergeData

		/// <summary>
		/// Merges the data for this instance into the specified data object.
		/// </summary>
		/// <param name="target">Target of the merge</param>
		/// <param name="requestedProps">Properties requested to be merged.</param>
		public override void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			// Merges from the stored field by reference, which avoids the copy the Data getter
			// makes.
			AppearanceData.Merge( ref target, ref this.dataValue, ref requestedProps );
		}
		#endregion // MergeData

		#region Reset

		// Implemented new ShouldSerialize/ShouldReset methods.
		//
		#region ShouldSerialize/Reset

		/// <!-- internal method -->
		/// <summary>
		/// Reset this object's properties back to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			// A fresh AppearanceData drops every setting, including font data. The new data is not
			// tied to this instance until Owner is set again.
			this.dataValue = new AppearanceData( );
			this.dataValue.Owner = this;
			
			// This will notify the owner that the entire appearance has changed,
			// so any owner who aggregates or caches Appearance data should invalidate
			// that cache on receipt of this notification.
			//
			this.NotifyPropChange( AppearancePropIds.Appearance );
		}

		#endregion // ShouldSerialize/Reset
		#endregion // Reset

		#region BackColor

		/// <summary>
		/// Returns or sets the background color with which to render the element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_BackColor")]
		public override System.Drawing.Color BackColor
		{
			get { return this.dataValue.BackColor; }
			set	{ this.dataValue.BackColor = value; }
		}

		#endregion // BackColor

		#region BackColor2

		/// <summary>
		/// Returns or sets the secondary background color with which to render the element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_BackColor2")]
		public override System.Drawing.Color BackColor2
		{
			get { return this.dataValue.BackColor2; }
			set	{ this.dataValue.BackColor2 = value; }
		}

		#endregion // BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Returns or sets the background color with which to render the element when it is disabled.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_BackColorDisabled")]
		public override System.Drawing.Color BackColorDisabled
		{
			get { return this.dataValue.BackColorDisabled; }
			set { this.dataValue.BackColorDisabled = value; }
		}

		#endregion // BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Returns or sets the secondary background color with which to render the element when it is disabled.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_BackColorDisabled2")]
		public override System.Drawing.Color BackColorDisabled2
		{
			get { return this.dataValue.BackColorDisabled2; }
			set	{ this.dataValue.BackColorDisabled2 = value; }
		}

		#endregion // BackColorDisabled2

		#region BackColorAlpha

		/// <summary>
		/// Returns or sets a value indicating if alpha blending should be used when rendering the background color element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this to specify the amount of transparency to be used when rendering the element's background region.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_BackColorAlpha")]
		public override Alpha BackColorAlpha 
		{ 
			get { return this.dataValue.BackColorAlpha; } 
			set 
			{ 
				// Enum.IsDefined rejects any integer cast to Alpha that is not a named member, and
				// it throws before the stored value changes. The other enum setters below follow
				// the same rule. The color, cursor, image and AlphaLevel setters do no checking
				// here.
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackColorAlpha = value; 
			} 
		}

		#endregion // BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Returns or sets the hatch style to be used when rendering the background color of the element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_BackHatchStyle")]
		public override BackHatchStyle BackHatchStyle
		{
			get { return this.dataValue.BackHatchStyle; }
			set 
			{
				if ( !Enum.IsDefined( typeof( BackHatchStyle ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackHatchStyle = value; 
			}
		}

		#endregion // BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Returns or sets the direction a gradient will be rendered for background color of the element.
		/// </summary>
		[LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment")]
		public override GradientAlignment BackGradientAlignment
		{
			get { return this.dataValue.BackGradientAlignment; }
			set 
			{ 
				if ( !Enum.IsDefined( typeof( GradientAlignment ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackGradientAlignment = value; 
			}
		}

		#endregion // BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Returns or sets the gradient style used to render the background color of the element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_BackGradientStyle")]
		public override GradientStyle BackGradientStyle
		{
			get { return this.dataValue.BackGradientStyle; }
			set 
			{ 
				if ( !Enum.IsDefined( typeof( GradientStyle ), value ) )
					throw new ArgumentException( );

				this.dataValue.BackGradientStyle = value; 
			}
		}

		#endregion // BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Returns or sets the foreground color with which to render the foreground regions of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The foreground regions of an element generally refers to text.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_ForeColor")]
		public override System.Drawing.Color ForeColor
		{
			get { return this.dataValue.ForeColor; }
			set	{ this.dataValue.ForeColor = value; }
		}

		#endregion // ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Returns or sets the foreground color with which to render the foreground regions of the element when it is disabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">The foreground regions of an element generally refers to text.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_ForeColorDisabled")]
		public override System.Drawing.Color ForeColorDisabled
		{
			get	{ return this.dataValue.ForeColorDisabled; }
			set { this.dataValue.ForeColorDisabled = value; }
		}

		#endregion // ForeColorDisabled

		#region ForegroundAlpha

		/// <summary>
		/// Returns or sets a value indicating if alpha blending should be used when rendering the elements foreground regions.
		/// </summary>
		/// <remarks>
		/// <p class="body">The foreground regions of an element generally refers to text.</p>
		/// <p class="body">Use this to specify the amount of transparency to be used when rendering the element's foreground regions.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_ForegroundAlpha")]
		public override Alpha ForegroundAlpha 
		{ 
			get { return this.dataValue.ForegroundAlpha; }
			set
			{ 
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ForegroundAlpha = value; 
			} 
		}

		#endregion // ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Returns or sets the color to use when rendering the border of the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">This setting will be used as the color for flat borders and will be used when rendering the highlight region for 3D borders.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_BorderColor")]
		public override System.Drawing.Color BorderColor
		{
			get { return this.dataValue.BorderColor; }
			set
			{ 
				this.dataValue.BorderColor = value;				
			}
		}
		#endregion // BorderColor

		#region BorderColor3DBase

		/// <summary>
		/// Returns or sets the base color to use when calculating 3D border colors.
		/// </summary>
		/// <remarks>
		/// <p class="body">This setting is the base color used to calculate the 3-dimensional border effect. A lighter color is calculated based with for the 
		/// highlights and a gray opaque color is calculated based on this color for the shadows.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_BorderColor3DBase")]
		public override System.Drawing.Color BorderColor3DBase
		{
			get { return this.dataValue.BorderColor3DBase; }
			set { this.dataValue.BorderColor3DBase = value; }
		}
		#endregion // BorderColor3DBase

		#region BorderAlpha

		/// <summary>
		/// Returns or sets a value indicating if alpha blending should be used when rendering the elements border.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this to specify the amount of transparency to be used when rendering the element's border and 3d border region.</p>
		/// </remarks>
		[LocalizedDescription("LD_Appearance_P_BorderAlpha")]
		public override Alpha BorderAlpha 
		{ 
			get { return this.dataValue.BorderAlpha; } 
			set 
			{ 
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.BorderAlpha = value; 
			} 
		}

		#endregion // BorderAlpha

		#region TextTrimming

		/// <summary>
		/// Returns or sets the text trimming setting to use when drawing the text for an element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_TextTrimming")]
		public override TextTrimming TextTrimming
		{
			get { return this.dataValue.TextTrimming; }
			set { if ( !Enum.IsDefined( typeof( TextTrimming ), value ) ) throw new ArgumentException( ); this.dataValue.TextTrimming = value; }
		}

		#endregion // TextTrimming

		#region TextHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of text within a display region.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_TextHAlign")]
		public override HAlign TextHAlign
		{
			get { return this.dataValue.TextHAlign; }
			set { if ( !Enum.IsDefined( typeof( HAlign ), value ) ) throw new ArgumentException( ); this.dataValue.TextHAlign = value; }
		}

		#endregion // TextHAlign

		#region TextVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of text within a display region.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_TextVAlign")]
		public override VAlign TextVAlign
		{
			get { return this.dataValue.TextVAlign; }
			set { if ( !Enum.IsDefined( typeof( VAlign ), value ) ) throw new ArgumentException( ); this.dataValue.TextVAlign = value; }
		}

		#endregion // TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of an image within a display region.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_ImageHAlign")]
		public override HAlign ImageHAlign
		{
			get { return this.dataValue.ImageHAlign; }
			set { if ( !Enum.IsDefined( typeof( HAlign ), value ) ) throw new ArgumentException( ); this.dataValue.ImageHAlign = value; }
		}

		#endregion // ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of an image within a display region.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_ImageVAlign")]
		public override VAlign ImageVAlign
		{
			get { return this.dataValue.ImageVAlign; }
			set { if ( !Enum.IsDefined( typeof( VAlign ), value ) ) throw new ArgumentException( ); this.dataValue.ImageVAlign = value; }
		}

		#endregion // ImageVAlign

		#region FontData
		[ DesignerSerializationVisibility ( DesignerSerializationVisibility.Content ) ]
		[LocalizedDescription("LD_Appearance_P_FontData")]
		public override FontData FontData
		{
			// Reading this property may create the font data, as the ShouldSerializeFontData
			// comment says. Test HasFontData first where creating it is not wanted.
			get { return this.dataValue.FontData; }
		}

		// Added ShouldSerializeFontData and ShouldResetFontData methods that are similar to Serialize
		// and Reset methods but won't cause the FontData to get created.
		//
		#region ShouldSerializeFontData / ResetFontData

		/// <summary>
		/// Indicates whether the <see cref="FontData"/> property should be serialized.
		/// </summary>
		/// <returns>True if the font has changed and needs to be saved by serialization.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerializeFontData() 
		{ 
			return this.dataValue.HasFontData;
		}


		/// <summary>
		/// Reset the <see cref="FontData"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void ResetFontData() 
		{ 
			this.dataValue.ResetFontData( );
		}

		#endregion // ShouldSerializeFontData / ResetFontData

		#endregion // FontData

		#region Cursor

		/// <summary>
		/// Returns or sets the mouse cursor to display when the cursor is over the image element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_Cursor")]
		public override System.Windows.Forms.Cursor Cursor 
		{
			get { return this.dataValue.Cursor; }
			set { this.dataValue.Cursor = value; }
		}

		#endregion // Cursor

		#region Image

		/// <summary>
		/// Returns or sets the Image associated with the display element.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The image for the element will be resolved by the property the UIElement.GetImage() method
		/// using the associated ImageList as specified by the UIElement.GetImageList() method.
		/// </p>
		/// <p class="body">
		/// This method will return either an image object, an index into an ImageList or null.
		/// When the returned value is null it means that this setting is not in use and inherited from another level.
		/// </p>
		/// <p class="body">
		/// To indicate that the image should not be shown for a particular element you can use the 
		/// ImageList.NoImage constant.
		/// </p>
		/// </remarks>
		[ TypeConverter( typeof( Appearance.AppearanceImageTypeConverter ) ) ]
		[ Editor( typeof( Infragistics.Win.Design.AppearanceImageEditor ), typeof( UITypeEditor ) ) ]
		[LocalizedDescription("LD_Appearance_P_Image")]
		public override object Image 
		{
			get { return this.dataValue.Image; }
			set { this.dataValue.Image = value; }
		}

		/// <summary>
		/// Returns the image based on the <see cref="Appearance.Image"/> property. If not image has been set, returns null.
		/// </summary>
		/// <param name="imageList"></param>
		/// <returns></returns>
		public override System.Drawing.Image GetImage( System.Windows.Forms.ImageList imageList )
		{
			return this.dataValue.GetImage( imageList );
		}
		#endregion // Image

		#region ImageAlpha

		/// <summary>
		/// Returns or sets the alpha blending to be used when rendering the image for the element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_ImageAlpha")]
		public override Alpha ImageAlpha 
		{ 
			get { return this.dataValue.ImageAlpha; }
			set 
			{ 
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageAlpha = value; 
			} 
		}

		#endregion // ImageAlpha

		#region ImageBackground

		/// <summary>
		/// Returns or sets the image to be rendered in the background of an element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_ImageBackground")]
		public override System.Drawing.Image ImageBackground 
		{ 
			get { return this.dataValue.ImageBackground; }
			set { this.dataValue.ImageBackground = value; }
		}

		#endregion // ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// Returns or sets the alpha blending to be used when rendering the background image for the element.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_ImageBackgroundAlpha")]
		public override Alpha ImageBackgroundAlpha 
		{ 
			get { return this.dataValue.ImageBackgroundAlpha; }
			set 
			{ 
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ImageBackgroundAlpha = value; 
			} 
		}

		#endregion // ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Returns or sets the origin to be used when rendering the background image.
		/// </summary>
		/// <remarks><seealso cref="Infragistics.Win.ImageBackgroundOrigin"/></remarks>
		[LocalizedDescription("LD_Appearance_P_ImageBackgroundOrigin")]
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get { return this.dataValue.ImageBackgroundOrigin; }
			set { if ( !Enum.IsDefined( typeof( ImageBackgroundOrigin ), value ) ) throw new ArgumentException( ); this.dataValue.ImageBackgroundOrigin = value; }
		}

		#endregion // ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Returns or sets the style to be used when rendering the background image.
		/// </summary>
		/// <remarks><seealso cref="Infragistics.Win.ImageBackgroundStyle"/></remarks>
		[LocalizedDescription("LD_Appearance_P_ImageBackgroundStyle")]
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get { return this.dataValue.ImageBackgroundStyle; }
			set { if ( !Enum.IsDefined( typeof( ImageBackgroundStyle ), value ) ) throw new ArgumentException( ); this.dataValue.ImageBackgroundStyle = value; }
		}

		#endregion // ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Returns or sets a value indicating the level of transparency to be used when rendering the element.
		/// </summary>
		/// <remarks>
		/// This value will be combined together with each of the individual alpha settings for the various properties
		/// to produce the final alpha used when rendering each of the sub regions of the ui element.
		/// </remarks>
		[ Editor( typeof (Win.Design.AlphaLevelEditor), typeof(System.Drawing.Design.UITypeEditor) ) ]
		public override short AlphaLevel 
		{
			get { return this.dataValue.AlphaLevel; }
			set { this.dataValue.AlphaLevel = value; }
		}
		#endregion // AlphaLevel

		#region ThemedElementAlpha

		/// <summary>
		/// Returns or sets the alpha blending to be used when rendering the themed elements. For non-themed 
		/// elements, alpha blending is not used.
		/// </summary>
		[LocalizedDescription("LD_Appearance_P_ThemedElementAlpha")]
		public override Alpha ThemedElementAlpha 
		{ 
			get { return this.dataValue.ThemedElementAlpha; }
			set 
			{ 
				if ( !Enum.IsDefined( typeof( Alpha ), value ) )
					throw new ArgumentException( );

				this.dataValue.ThemedElementAlpha = value; 
			} 
		}

		#endregion // ThemedElementAlpha

		#region HasFontData
		/// <summary>
		/// Returns true if the font has been set.
		/// </summary>
		public override bool HasFontData
		{
			get { return this.dataValue.HasFontData; }
		}
		#endregion // HasFontData

		#region HasPropertyBeenSet
		/// <summary>
		/// Returns true if the specified property has been set, otherwise returns false.
		/// </summary>
		/// <param name="requestedProp">Specifies the property to check if it has been set or not.</param>
		/// <returns>True if the specified property has been set, otherwise returns false.</returns>
		public override bool HasPropertyBeenSet( AppearancePropFlags requestedProp )
		{
			return this.dataValue.HasPropertyBeenSet( requestedProp );
		}
		#endregion // HasPropertyBeenSet

		#region HavePropertiesBeenSet

		/// <summary>
		/// Determines whether the Appearance contains explicit settings for <b>any</b> of the specified properties.
		/// </summary>
		/// <param name="propertiesToCheck">The Appearance properties to check for.</param>
		/// <returns>True if any of the specified Settings have been set for this Appearance, otherwise returns false.</returns>
		public override bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck )
		{
			return this.dataValue.HavePropertiesBeenSet( propertiesToCheck );
		}

		#endregion // HavePropertiesBeenSet

		#region CreateFont
		/// <summary>
		/// Returns a font object based on the appearance font and scaled by the specified scaling factor.
		/// </summary>
		/// <param name="baseFont">The base font to be used for this method.</param>
		/// <param name="scalingFactor">The scaling factor to be applied.</param>
		/// <returns>A font object based on the appearance font and scaled by the specified scaling factor.</returns>
		public override System.Drawing.Font CreateFont( System.Drawing.Font baseFont, float scalingFactor )
		{
            return this.dataValue.CreateFont(baseFont, scalingFactor);
        }

		/// <summary>
		/// Returns a font object based on the appearance font.
		/// </summary>
		/// <param name="baseFont">The base font to be used for this method.</param>
		/// <returns>A font object based on the appearance font settings and the specified base font.</returns>
		public override System.Drawing.Font CreateFont( System.Drawing.Font baseFont )
		{

			return this.dataValue.CreateFont( baseFont );
		}
		#endregion // CreateFont

		#endregion

		#region AppearanceTypeConverter

		/// <summary>
		/// Lets designers emit code that rebuilds an appearance. The constructor is chosen by which
		/// of Key and ID are set, and it is looked up on value.GetType(). A derived type without a
		/// matching public constructor therefore gets null and falls through to the base converter.
		/// </summary>
		public sealed class AppearanceTypeConverter : ExpandableObjectConverter
		{
			#region CanConvertTo

			/// <summary>
			/// Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			#endregion //CanConvertTo

			#region ConvertTo

			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if ( destinationType == null )
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_0") );
				
				// converting appearance object to code.
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) && value is Appearance )
				{
					Appearance e = (Appearance)value;

					// Get the constructor for the Appearance class
					// - this requires an array of types in order
					// determine which constructor.
					ConstructorInfo ctor; // constructor to create a Appearance object
					bool hasKey = ( e.Key != null ) && ( e.Key.Length > 0 );
					bool hasId = ( e.internalIDValue != 0 );

					// Key "Header" with ID 5 gives new Appearance("Header", 5). ID 5 with no key
					// gives new Appearance(5), and a key with no ID gives new
					// Appearance("Header"). A null or empty key with ID 0 uses the parameterless
					// constructor. An empty string counts as no key.
					if ( hasId && hasKey != false )
						ctor = value.GetType().GetConstructor( new Type[]{ typeof(System.String), typeof(int) } );
					else if ( hasId )
						ctor = value.GetType().GetConstructor( new Type[]{typeof(System.Int32)} );
					else if ( hasKey )
						ctor = value.GetType().GetConstructor( new Type[]{typeof(System.String)} );
					else
						ctor=value.GetType().GetConstructor( new Type[]{} );

					// If the proper constructor was not found, fall through
					// to the base converter.
					if ( null != ctor )
					{
						// if we have all the values then use the constructor
						// that takes all the parameters (Key and ID)
						if ( hasId )
						{
							// With an ID but no key, this falls through to the ID-only case below.
							if ( hasKey )
								return new InstanceDescriptor( ctor,
									new object[]{ e.Key, e.InternalID }, false );
						}

						// if we just have the id
						if ( hasId )
							return new InstanceDescriptor( ctor,
								new object[]{ e.InternalID }, false );

						// if we just have the key
						if ( hasKey )
							return new InstanceDescriptor( ctor,
								new object[]{ e.Key }, false );

						// if we don't have any of the values
						return new InstanceDescriptor(ctor, new object[]{}, false );
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
			#endregion //ConvertTo
		}
		#endregion // AppearanceTypeConverter
		
		#region AppearanceImageTypeConverter
		/// <summary>
		/// A TypeConverter object for the <see cref="Appearance.Image"/> property.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This converte to to convert an int to a literal string like: (ImagelistIndex, 3)
		/// </p>
		/// </remarks>
		public sealed class AppearanceImageTypeConverter : System.Drawing.ImageConverter
		{

			#region CanConvertTo
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if ( destinationType == typeof( string ) )
					return true;

				return base.CanConvertTo (context, destinationType);
			}
			#endregion // CanConvertTo

			#region ConvertTo
			/// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if ( destinationType == null )
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_0") );

				// Only conversion to string is handled here. Null shows the localized none text.
				// An int shows the localized image list index text with that number. An Image
				// shows its runtime type name, such as Bitmap. Any other value, and every other
				// destination type, goes to ImageConverter.
				if ( destinationType == typeof( string ) )
				{
					if ( value == null )
						return SR.GetString("AppearanceImageConverter_None");

					if ( value is Int32 )
						return SR.GetString("AppearanceImageConverter_ImagelistIndexLiteral", ((int)value).ToString());

					// Return the name of the type of the image object like image, bitmap, metafile etc.
					//
					if ( value is System.Drawing.Image )
						return ((System.Drawing.Image)value).GetType( ).Name;

				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
			#endregion // ConvertTo
		}
		#endregion // AppearanceImageTypeConverter

		#region AppearanceCursorConverter
		// The CursorConverter couldn't convert (None)
		// string the DefaultCursor is set to (None) in the Appearance editor, so added
		// ability to convert (None) to null.
		//
		/// <summary>
		/// A TypeConverter object for the <see cref="Appearance.Cursor"/> property.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that System.Windows.Forms includes CursorConverter for the System.Windows.Forms.Cursor type, however,
		/// it cannot convert literal strings of '(None)' back into a real cursor, so this class extends
		/// that functionality so that the property can be serialized.</p>
		/// </remarks>
        public class AppearanceCursorConverter : System.Windows.Forms.CursorConverter
		{
			#region ConvertFrom
			/// <summary>
            /// Converts the given object to a Cursor object using the arguments.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <returns></returns>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if ( value is String )
				{
					// The string is trimmed first, so "  (none) " is treated like "(None)". The
					// invariant literal is compared without case using the invariant culture, and
					// the localized none text is compared without case using the current culture.
					// A match with either, or an empty string, gives a null cursor. Other strings,
					// and values that are not strings, go to CursorConverter.
					string strValue = ((string)value).Trim();

					// if string is empty or the none literal, return null.
					//
					if ( strValue.Length == 0
						|| String.Compare( strValue, "(None)", true, CultureInfo.InvariantCulture ) == 0
						|| String.Compare( strValue, SR.GetString("AppearanceImageConverter_None"), true, CultureInfo.CurrentCulture ) == 0 )
						return null;
				}

				// return the base converter result
				//
				return base.ConvertFrom (context, culture, value);
			}
			#endregion // ConvertFrom

		}
		#endregion // AppearanceCursorConverter

		#endregion // ==================================================> PROPERTIES <===========================
		#region FontData Property ChangeNotification Handling

		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// This runs after the whole graph has been deserialized, so the font data read in the
		/// constructor is complete before OnFontDataCreated sees it. HasFontData is tested so that
		/// an appearance without font data does not get one. Derived classes get OnDeserialization
		/// after the font handling.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( this.HasFontData )
				this.OnFontDataCreated( );

			this.OnDeserialization( sender );
		}

		#endregion // IDeserializationCallback.OnDeserialization

		#region OnDeserialization

		/// <summary>
		/// Virual method that's called to perform deserialization.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization( object sender )
		{
		}

		#endregion // OnDeserialization

		#region GetObjectData

		/// <summary>
		/// Called from ISerializable.GetObjectData implementation.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion // GetObjectData

		#endregion // FontData Property ChangeNotification Handling
	}
	#endregion // Appearance Class
}
