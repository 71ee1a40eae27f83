#region Using directives

using Infragistics.Shared;
using System;
using Infragistics.Shared.Serialization;
using System.Reflection;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing.Design;

#endregion Using directives

namespace Infragistics.Win
{
	#region ValueListItem

    /// <summary>
    /// Represents an item contained in a <see cref="ValueListItemsCollection"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">
    /// The ValueListItem defines the display text, data value, appearance and image for a single item in a <see cref="ValueListItemsCollection"/>.
    /// </p>
    /// </remarks>
	[Serializable]
	[TypeConverter(typeof(ValueListItem.ValueListItemTypeConverter))]
	public class ValueListItem : SubObjectBase, ISerializable
    {
        #region Private Variables

        // The valueList that this item belongs to. 
        //
        private ValueList valueList = null;

        // The display text
        //
        private string displayText = null;

        // The data value
        //
        private object dataValue = null;

        // Holds a reference to an appearance object
        //
        private AppearanceHolder appearanceHolder = null;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Items made this way already know their list. Items from the public or deserializing
        /// constructor get their list later through InitValueList.
        /// </summary>
        internal ValueListItem(ValueList valueList)
        {
            this.valueList = valueList;
        }

        /// <summary>
        /// Initializes a new <see cref="ValueListItem"/>
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ValueListItem()
        {
        }

        internal void InitValueList(ValueList valueList)
        {
            // A holder that arrives by deserialization or through InitializeFrom has no
            // SubObjectPropChanged handler yet. This attaches one, but only when the item has an
            // appearance and the list has an Appearances collection.
            this.valueList = valueList;

            if (this.HasAppearance)
            {
                if (this.valueList.Appearances != null)
                {
                    this.appearanceHolder.Collection = this.valueList.Appearances;
                    this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
                }
            }
        }

        /// <summary>
        /// Only repoints an existing holder at the list's Appearances. No holder is created and no
        /// handler is attached here.
        /// </summary>
        internal void InitAppearanceHolders()
        {
            if (valueList != null)
            {
                if (this.appearanceHolder != null)
                    this.appearanceHolder.Collection = this.valueList.Appearances;
            }
        }

        #endregion Constructor

        #region Base Class Overrides

        /// <summary>
        /// Returns the ValueList object that this object belongs to.
        /// </summary>
        [Browsable(false)]
        public ValueList ValueList
        {
            get
            {
                return this.valueList;
            }
        }

        internal void InitializeFrom(ValueListItem source)
        {
            // The holder is cloned so the two items do not share one. The clone has no
            // SubObjectPropChanged handler until InitValueList runs.
            if (source.HasAppearance)
            {
                this.appearanceHolder = source.appearanceHolder.Clone();
            }
            // Going through the setters raises notifications on this item: always for DataValue,
            // and for DisplayText only if the text changes.
            this.DataValue = source.dataValue;
            this.DisplayText = source.displayText;

            // Tag is copied only when the source would persist it.
            if (source.ShouldSerializeTag())
                this.tagValue = source.Tag;
        }

        #endregion Base Class Overrides

        #region DisplayText

        /// <summary>
        /// The item's associated display text.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This text is displayed based upon the containing <see cref="ValueList.DisplayStyle"/>.
        /// </p>
        /// <p class="body">
        /// Depending on the <see cref="ValueList.DisplayStyle"/>; the list will display the
        /// <see cref="DisplayText"/>, the <see cref="DataValue"/> or both. By default, the displayText + image are shown.
        /// </p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_ValueListItem_P_DisplayText")]
        public string DisplayText
        {
            get 
            {
                return this.displayText; 
            }
            set 
            {
                // The notification is raised only when the text changes, while the assignment
                // below always runs.
                if( this.displayText != value )
                {
                    this.NotifyPropChange( ValueListPropIds.DisplayText );
                }

                this.displayText = value; 
            }
        }

        #endregion DisplayText

        #region GetObjectData
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written. The key names must match the cases in the
            // deserializing constructor, or the values are not read back.
            if (this.ShouldSerializeAppearance())
                Utils.SerializeProperty(info, "AppearanceHolder", this.appearanceHolder);

            if (this.ShouldSerializeDataValue())
                Utils.SerializeObjectProperty(info, "DataValue", this.DataValue);

            if (this.ShouldSerializeDisplayText())
                Utils.SerializeProperty(info, "DisplayText", this.DisplayText);

            this.SerializeTag( info );

            // Runs last so a derived class can add its own entries after the base ones.
            this.GetObjectData(info, context);
        }
        #endregion

        #region Constructor [ISerializable Interface]
        /// <summary>
        /// Constructor required by the <see cref="ISerializable"/> interface that deserializes an instance of a <see cref="ValueListItem"/>.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object</param>
        /// <param name="context">A <see cref="StreamingContext"/> object</param>
        protected ValueListItem(SerializationInfo info, StreamingContext context)
        {
            // The owning list is not part of the stream. InitValueList has to be called afterwards
            // to attach the list and hook appearance notifications.
            this.valueList = null;

            // Entries with unknown names are ignored, so extra data written by a derived
            // GetObjectData does not disturb this loop.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "AppearanceHolder":
                        this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolder);
                        break;
                    case "DataValue":
                        this.DataValue = Utils.DeserializeObjectProperty(entry);
                        break;
                    case "DisplayText":
                        this.DisplayText = (string)Utils.DeserializeProperty(entry, typeof(string), displayText);
                        break;
                    case "Tag":
                        this.DeserializeTag( entry );
                        break;
                }
            }                    
        }
        #endregion

        #region DataValue

        /// <summary>
        /// Returns or sets the value associated with a <see cref="ValueListItem"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The DataValue property is of type <b>object</b> and can be any valid object type. 
        /// You can use the property to attach any object to a ValueListItem 
        /// including information that does not need to be displayed in the control.
        /// </p>
        /// <p class="body">
        /// Depending on the <see cref="ValueList.DisplayStyle"/>; the list will display the
        /// <see cref="DisplayText"/>, the <see cref="DataValue"/> or both. By default, the displayText + image are shown.
        /// </p>
        /// </remarks>
        [TypeConverter(typeof(Infragistics.Shared.PrimitiveTypeConverter))]
        [LocalizedDescription("LD_ValueListItem_P_DataValue")]
        [LocalizedCategory("LC_Appearance")]
        [Editor(typeof(Infragistics.Shared.PrimitiveTypeUITypeEditor), typeof(UITypeEditor))]
        public object DataValue
        {
            get
            {
                return this.dataValue;
            }
            set
            {
                this.dataValue = value;

                // Raised on every assignment, even when the value is unchanged.
                this.NotifyPropChange( ValueListPropIds.DataValue );
            }
        }

        /// <summary>
        /// Determines if the DataValue property is persisted.
        /// </summary>
        /// <returns>True if the DataValue should be serialized</returns>
        protected bool ShouldSerializeDataValue()
        {
            // The value is persisted only when Utils.IsSafelySerializable accepts it, so an
            // arbitrary object in DataValue may not be written out.
            return Utils.IsSafelySerializable(this.dataValue);
        }

        /// <summary>
        /// Resets the DataValue back to its default value.
        /// </summary>
        public void ResetDataValue()
        {
            dataValue = null;
        }

        #endregion DataValue

        #region ShouldSerialize/Reset Display Text

        /// <summary>
        /// Determines if the DisplayText property is persisted
        /// </summary>
        /// <returns>True if the DisplayText should be serialized</returns>
        protected bool ShouldSerializeDisplayText()
        {
            // Null means default. An empty string still counts as set and is persisted.
            return ( null != this.displayText );
        }

        /// <summary>
        /// Resets the DisplayText back to its default value
        /// </summary>
        public void ResetDisplayText()
        {
            this.displayText = null;
        }

		#endregion ShouldSerialize/Reset Display Text

		#region DisplayString

        // Items in the ValueListItemsCollection may be of ValueListItem type or
        // may be of any other type. Currently the way ValueList draws items
        // is is to check the type and if it's a ValueListItem type then display
        // depending on the display style or otherwise in case it's not a
        // ValueListItem then it calls ToString method on the object. The 
        // ValueListItem.ToString call ValueListItem.DisplayString property
        // which in turn checks the valueList.DisplayStyle to determine whether
        // to return DisplayText or DataValue.
        //
		internal string DisplayString
		{
			get 
			{
				string str = null;
				// Without an owning list the item behaves as if DisplayStyle were DisplayText.
				ValueListDisplayStyle displayStyle = ValueListDisplayStyle.DisplayText;
				if ( null != this.valueList )
					displayStyle = this.valueList.DisplayStyle;

				if ( ValueListDisplayStyle.Default == displayStyle )
				{
					// When DisplayStyle is set to Default, the DataValue is only
					// shown for items whose DisplayText is empty.
					//
					if ( null == this.DisplayText || 0 == this.DisplayText.Length )
						displayStyle = ValueListDisplayStyle.DataValue;
					else
						displayStyle = ValueListDisplayStyle.DisplayText;
				}

				// Picture alone matches neither branch, so str stays null and an empty string is
				// returned.
				if ( ValueListDisplayStyle.DisplayText == displayStyle || ValueListDisplayStyle.DisplayTextAndPicture == displayStyle )
					str = this.DisplayText;
				else if ( ValueListDisplayStyle.DataValue == displayStyle || ValueListDisplayStyle.DataValueAndPicture == displayStyle )
				{
					if ( null != this.DataValue )
					{
						if ( null != this.ValueList )					
							str =  Utils.ConvertToString( this.DataValue, this.ValueList.FormatString, this.ValueList.FormatProvider );
						else 
							str =  (string)Utils.ConvertValue( this.DataValue, typeof( string ), true );
					}
				}

				// Never returns null; callers get an empty string instead.
				return null != str ? str : string.Empty;
			}
		}

		/// <summary>
		/// Determines whether the item should display any pictures as part of its text.
		/// </summary>
		internal bool DisplayPicture
		{
			get
			{
				switch ( this.ValueList.DisplayStyle )
				{
					case ValueListDisplayStyle.DataValueAndPicture:
					case ValueListDisplayStyle.DisplayTextAndPicture:
					case ValueListDisplayStyle.Picture:
						return true;
				}

				return false;
			}
		}
		#endregion DisplayString

		#region DoesTextMatch

		/// <summary>
		/// Determines if the specified text matches this instance's DisplayText or DataValue
		/// </summary>
		internal bool DoesTextMatch( string testString, bool partial )
		{
			// Null or empty search text never matches, not even an item whose text is empty.
			if ( testString == null || testString.Length <= 0 )
				return false;

			// DisplayText is used whenever it is non-null, even if it is empty. DataValue is
			// converted only when DisplayText is null.
			string dataString = this.displayText;

            if (dataString == null)
            {
                if (this.ValueList != null)
                    dataString = Utils.ConvertToString(this.DataValue, this.ValueList.FormatString, this.ValueList.FormatProvider);
                else
                    dataString = (string)Utils.ConvertValue(this.DataValue, typeof(string), true);
            }


			// A whole match ignores case.
			if ( !partial )
				return 0 == string.Compare( testString, dataString, true, System.Globalization.CultureInfo.CurrentCulture );				

			// doing a partial compare
			//
			int testLength = testString.Length;
			// Example with item text "Abc": the test "ab" matches as a prefix, "ABC" matches as a
			// whole, and "abcd" never matches because a test string longer than the item text
			// always fails.
			int dataLength = dataString.Length;

			// same length.  match regardless of test.
			//
			if ( testLength == dataLength )
				return this.DoesTextMatch( testString, false );

			// compare the same amount of characters
			//
			if ( testLength < dataLength )
				if ( 0 == string.Compare( dataString, 0, testString, 0, testLength, true, System.Globalization.CultureInfo.InstalledUICulture ) )
					return true;

			return false;
		}

		/// <summary>
		/// Determines if the specified dataValue matches this instance's value.
		/// </summary>
		internal bool DoesDataValueMatch( object dataValue )
		{
			// When the list reports no null data values, a null or DBNull probe never matches any
			// item.
			if ( null != this.ValueList && null != this.ValueList.ValueListItems && !this.ValueList.ValueListItems.HasNullDataValues )
			{
				if ( null == dataValue || System.DBNull.Value == dataValue )
					return false;
			}

			// Reference equality check, which should be quick.
			//
			if ( dataValue == this.dataValue )
				return true;

			// one is null and the other is not
			if ( null == dataValue != ( null == this.dataValue ) )
				return false;

			// if one is dbnull and the other is not
			//
			if ( ( dataValue is System.DBNull ) != ( this.dataValue is System.DBNull ) )
				return false;

			// if the items are of the same type compare them as objects, otherwise
			// compare their string representations
			//
			if ( this.dataValue.GetType() == dataValue.GetType() )
				return this.dataValue.Equals( dataValue );
			else
			{
				// Values of different types are compared by their string forms. For example, Int32
				// 5 and the string "5" match when both format to "5".
				string dvs = null;
				string dv = null;

				if ( null != this.ValueList )
				{
					dvs = Utils.ConvertToString( this.dataValue, this.ValueList.FormatString, this.ValueList.FormatProvider );
					dv  = Utils.ConvertToString( dataValue, this.ValueList.FormatString, this.ValueList.FormatProvider );
				}
				else
				{
					dvs = (string)Utils.ConvertValue( this.dataValue, typeof( string ), true );
					dv  = (string)Utils.ConvertValue( dataValue, typeof( string ), true );
				}

				return dvs.Equals( dv );
			}
		}
		#endregion DoesTextMatch

		#region Serialization Support

		#region Appearance

		/// <summary>
		/// Returns or sets a structure that contains appearance settings for the ValueListItem.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The Appearance associated with a given item takes precedence over the appearance settings 
		/// associated with the containing ValueList.
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_ValueListItem_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				if (null == this.appearanceHolder)
				{
					// The first read of Appearance creates the holder and hooks its handler, so
					// even a read allocates.
					this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (null != this.valueList)
				{
					if (null != this.valueList.Appearances)
						this.appearanceHolder.Collection = this.valueList.Appearances;
				}
				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Assigning the appearance that is already held does nothing, and no notification
				// fires.
				if (null == this.appearanceHolder ||
					false == this.appearanceHolder.HasAppearance ||
					this.appearanceHolder.Appearance != value)
				{
					if (null == this.appearanceHolder)
					{
						this.appearanceHolder = new AppearanceHolder();
                        this.appearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					if (null != this.valueList)
					{
						if (null != this.valueList.Appearances)
							this.appearanceHolder.Collection = this.valueList.Appearances;
					}

					this.appearanceHolder.Appearance = value;	

					this.NotifyPropChange( ValueListPropIds.Appearance, null );
				}
			}
		}

		/// <summary>
		/// Returns/sets the HasAppearance flag.  True if this ValueListItem has any overridden appearance properties.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearance
		{
			get
			{
				// True only when a holder exists and that holder reports an appearance of its own.
				return ( null != this.appearanceHolder && this.appearanceHolder.HasAppearance );
			}
		}

		/// <summary>
		/// Determines if the Appearance property of this ValueListItem has been modified.
		/// </summary>
		/// <returns>True if the Appearance property of this ValueListItem has been modified.</returns>
		protected bool ShouldSerializeAppearance()
		{
			return (this.HasAppearance && this.appearanceHolder.ShouldSerialize());
		}

		/// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		public void ResetAppearance()
		{
			// Without an appearance there is nothing to reset, and no notification is raised.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange( ValueListPropIds.Appearance );
			}
		}
		#endregion Appearance

		#region Data Binding

		internal protected bool ShouldSerialize()
		{
			if ( this.ShouldSerializeAppearance() ||
				this.ShouldSerializeDataValue() ||
				this.ShouldSerializeDisplayText() )
				return true;

			return false;
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public void Reset()
		{
			this.ResetAppearance();
			this.ResetDataValue();
			this.ResetDisplayText();
		}
		
		#endregion

		#endregion Serialization Support

		#region OnSubObjectPropChanged
		
		/// <summary>
		/// Called after a sub object has notified this object that a constituent object property was changed.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Flag the item images for recalculation when an item's appearance image changes
			// in case the image got added or removed.
			//
			if ( null != this.ValueList && (AppearancePropIds)propChange.PropId == AppearancePropIds.Image )
				this.ValueList.recalcItemHasImages = true;

			// Only changes coming from the root appearance are forwarded as an Appearance change.
			// Others stop after the image flag check above.
			if ( this.HasAppearance && (object)this.appearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( ValueListPropIds.Appearance, propChange ) ;
			}			
		}
		#endregion OnSubObjectPropChanged
		
		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.appearanceHolder )
			{
				// The handler is removed before Reset so that anything the holder raises while
				// resetting is not routed back into this disposing item.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.appearanceHolder.Reset();
				this.appearanceHolder = null;
			}
			
			base.OnDispose();
		}

		#endregion OnDispose

		#region ToString
		/// <summary>
		/// Returns the text of this ValueListItem
		/// </summary>
		/// <returns>string representing the text.</returns>
		public override string ToString()
		{
			// ToString is what the list uses for display, so it follows DisplayStyle rather than
			// always returning DisplayText.
			return this.DisplayString;
		}

		#endregion ToString

		#region GetObjectData
		/// <summary>
		/// Called by the GetObjectData member of the <see cref="ISerializable"/> interface. 
		/// </summary>
		/// <param name="info">A SerializationInfo to populate with data</param>
		/// <param name="context">A <see cref="StreamingContext"/> object</param>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
		#endregion

		#region ValueListItemTypeConverter 

		/// <summary>
		/// Converter used for converting an object of type ValueListItem in a property grid 
		/// </summary>
		public sealed class ValueListItemTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether the specified destination type can be converted from ValueListItem
			/// </summary>
			/// <param name="context">A TypeDescriptor.ITypeDescriptorContext object.</param>
			/// <param name="destinationType">A Type.</param>
			/// <returns>A Boolean value.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				// Supporting InstanceDescriptor lets the designer generate code that constructs
				// items.
				if (destinationType == typeof(InstanceDescriptor)) 
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts this object
			/// </summary>
			/// <param name="context">A TypeDescriptor.ITypeDescriptorContext object.</param>
			/// <param name="culture">A System.Globalization.CultureInfo.</param>
			/// <param name="value">An Object to convert.</param>
			/// <param name="destinationType">A Type.</param>
			/// <returns>An Object.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
			{	
				if (destinationType == null)
				{
					throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_173") );
				}

				if (destinationType == typeof(InstanceDescriptor) && value is ValueListItem)
				{
					Type type = value.GetType();
					ConstructorInfo cInfo;

					#region Default Constructor
					// GetConstructor here finds only a public parameterless constructor. The
					// descriptor is marked incomplete, so the designer writes the item's
					// properties as separate statements. If no such constructor exists, the base
					// conversion runs.
					cInfo = type.GetConstructor(new Type[]{});
					if (null != cInfo)
						return new InstanceDescriptor(cInfo, new object[]{}, false );
					#endregion Default Constructor
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		} // end of ValueListItemTypeConverter
		#endregion
	}
	#endregion ValueListItem
}
