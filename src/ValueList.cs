using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using System.Globalization;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win
{
	/// <summary>
	/// Object that contains a Value List
	/// </summary>
	[Serializable() ]
    [TypeConverter(typeof(Infragistics.Win.ValueList.ValueListTypeConverter))]
	public class ValueList : KeyedSubObjectBase, ISerializable, IValueList, IDeserializationCallback
	{		
		#region Private Variables

		/// <summary>
		/// The fields, the deserialization constructor, and the Reset and ShouldSerialize methods
		/// all repeat these defaults as literals. They must stay equal, or defaults get persisted
		/// or are lost.
		/// </summary>
		private const int defaultDropDownListWidth = -1;
		private const DropDownListAlignment defaultDropDownListAlignment = DropDownListAlignment.Right;
		private const int defaultMaxDropDownItems = 8;

        private AppearanceHolder appearanceHolder = null;

        /// <summary>
        /// This is bumped by every change that alters what the dropdown shows. LoadCombo reloads
        /// only when the dropdown's copy no longer equals it.
        /// </summary>
        private int contentsVersion = 0;

		// IValueListOwner (EmbeddableEditorBase)
		private IValueListOwner owner = null;
		
		private ValueListDropDown dropDown = null;		
        private ValueListSortStyle sortStyle;
        private ValueListDisplayStyle displayStyle;
		private ValueListItemsCollection valueListItems;
		
		// the appearances collection from the UIElement / TabGroup
		private AppearancesCollection appearances = null;

		// so we can coordinate w/ CombloItem collection - but should never been
		// getting/setting this value on a persist-out and persist-back of a 
		// form
		private int internalID = 0;
		
		internal int longestItemWidth;
		
		/// <summary>
		/// -1 means no width has been set, and it is not serialized.
		/// </summary>
		private int dropdownListWidth = -1;
		private DropDownListAlignment dropdownListAlignment = DropDownListAlignment.Right;
		private int maxDropDownItems = 8;
		private IMRUListProvider mruListProvider = null;

        /// <summary>
        /// Normal is rejected by the DrawMode setter, so the list is always owner drawn.
        /// </summary>
        private System.Windows.Forms.DrawMode drawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;

		private string formatString = null;
		private System.IFormatProvider formatProvider = null;

		private bool itemHasImages = false;

		// we want to cache this so that all of the items in the
		// list will have a consistent height
		private Font baseFont = null;

		/// <summary>
		/// The list owns this font: it is disposed when replaced and in OnDispose. baseFont is the
		/// dropdown's own font and is never disposed here.
		/// </summary>
		private Font customFont = null;
		
		/// <summary>
		/// Whether to force reload the combo
		/// </summary>
		internal bool forceLoadCombo = true;

		/// <summary>
		/// Whether we are calling SelectedIndex = -1 (in the IValueList.SelectedItemIndex) so SelectedIndex
		/// should be set to -1 intentionally even though MRU items are present.
		/// </summary>
		internal bool isClearingSelectedItem = false;

		// Added recalcItemHasImages flag to the class.
		//
		internal bool recalcItemHasImages = false;
		#endregion Private Variables

		#region Events

		/// <summary>
		/// Fired when an item of the dropdown list is drawn.
		/// </summary>
		public event DrawValueListItemEventHandler DrawValueListItem;

		/// <summary>
		/// Fired when the list changes.
		/// </summary>
		public event ValueListChangedEventHandler ListChanged;

		/// <summary>
		/// Fired when an item of the dropdown list is measured.
		/// </summary>
		public event MeasureValueListItemEventHandler MeasureValueListItem;

		/// <summary>
		/// Fired when the value list items collection is allocated.
		/// </summary>
		internal event EventHandler InitializeValueListItems;

		#endregion Events

		#region Constructor

		/// <summary>
		/// Appearances are set before Reset, but Reset never reads them. With no holder and no
		/// items yet, it only sets defaults.
		/// </summary>
		internal ValueList( AppearancesCollection appearances, string key ) : base( key )
		{
			this.appearances = appearances;

			this.Reset( );
		}

		// host must manually clone
		/// <summary>
		/// Constructor
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ) ]
		public ValueList( )
		{
			this.Reset( );
			this.appearances = null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ), Browsable( false ) ]
		public ValueList( int id )
		{
			this.Reset( );
			this.internalID = id;
			this.appearances = null;
		}

		/// <summary>
		/// Initializes a new instance of the ValueList class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that contains the information required to serialize the new instance.</param>
		/// <param name="context">The StreamingContext that contains the source of the serialized stream associated with the new instance.</param>
		protected ValueList(SerializationInfo info, StreamingContext context)			   
		{
			this.appearanceHolder = null;
			this.contentsVersion = 0;
			this.owner = null;
			this.dropDown = null;
			this.appearances = null;
			this.internalID = 0;
			this.dropdownListWidth = -1;
			this.dropdownListAlignment = DropDownListAlignment.Right;
			this.maxDropDownItems = 8;
			this.mruListProvider = null;
			this.drawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.formatString = null;
			this.formatProvider = null;
			this.itemHasImages = false;
			this.baseFont = null;
			this.customFont = null;
			this.forceLoadCombo = true;
			this.recalcItemHasImages = false;
			this.isClearingSelectedItem = false;
		
			// Reset sets every default first. Each stored entry then overwrites its value, so a
			// name that GetObjectData left out keeps its default. Unknown names are ignored.
			this.Reset( );
			this.appearances = null;

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Appearance":
						// Objects read here are not hooked to SubObjectPropChanged.
						// OnDeserialization subscribes once the graph is complete.
						this.appearanceHolder = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(AppearanceHolder), this.appearanceHolder );
						break;

					case "DisplayStyle":
						this.displayStyle = (ValueListDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(ValueListDisplayStyle), this.displayStyle );
						break;

					case "Key":
						this.Key = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(string), this.Key );
						break;

					case "Tag":
						this.DeserializeTag( entry );
						break;

					case "SortStyle":
						this.sortStyle = (ValueListSortStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(ValueListSortStyle), this.sortStyle );
						break;

					case "Items":
						this.valueListItems = (ValueListItemsCollection)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(ValueListItemsCollection), this.valueListItems );
						break;

					case "Id":
						this.internalID = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.internalID );
						break;

					case "DropDownListAlignment":
						this.dropdownListAlignment = (DropDownListAlignment)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(DropDownListAlignment), this.dropdownListAlignment );
						break;

					case "DropDownListWidth":
						this.dropdownListWidth = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.dropdownListWidth );
						break;

					case "MaxDropDownItems":
						this.maxDropDownItems = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.maxDropDownItems );
						break;
				}
			}
		}

		#endregion Constructor
		
        /// <summary>
        /// Returns the ValueList's key (if Key is empty, the index of the ValueList is
        /// returned).
        /// </summary>
		public override string ToString()
		{
            // With an empty key, the list is named by its position in its collection; IndexOf
            // gives -1 if the list is not in it.
            if (this.Key != null && this.Key.Length > 0)
                return this.Key;

            if ( null != this.PrimaryCollection )
                return SR.GetString("LE_ArgumentNullException_128") + this.PrimaryCollection.IndexOf( this ).ToString( );

            return this.GetType( ).Name;
        }



        #region ISerializable Members

		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // Only non-default values are written. The deserialization constructor restores the
            // defaults for any missing names.
            if ( this.ShouldSerializeAppearance() )
                info.AddValue("Appearance", this.appearanceHolder);

            if ( this.ShouldSerializeDisplayStyle() )
				info.AddValue("DisplayStyle", (int)this.DisplayStyle);

            if ( this.ShouldSerializeKey() )
                info.AddValue("Key", this.Key);

            if ( this.ShouldSerializeSortStyle()  ) 
				info.AddValue("SortStyle", (int)this.SortStyle);


            this.SerializeTag( info );

            if ( this.ShouldSerializeValueListItems())
				info.AddValue("Items", this.ValueListItems);

			// The id is always written, even when it is 0, so that it survives a round trip.
			info.AddValue("Id", this.internalID);

            if ( this.ShouldSerializeDropDownListAlignment() )
				info.AddValue("DropDownListAlignment", (int)this.DropDownListAlignment);

            if ( this.ShouldSerializeDropDownListWidth() )
				info.AddValue("DropDownListWidth", this.DropDownListWidth);

            if ( this.ShouldSerializeMaxDropDownItems() )
				info.AddValue("MaxDropDownItems", this.MaxDropDownItems);

            // A derived class adds its own entries after the base ones.
            this.GetObjectData(info, context);
		}

		#endregion

		#region Methods

		#region Custom Code

		#region BindingHelpers

		#region InitializeFrom
		internal void InitializeFrom(ValueList source)
		{
			// These go through the properties, so the version is bumped and notifications are
			// raised. DisplayStyle also validates the value.
			this.SortStyle = source.sortStyle;
			this.DisplayStyle = source.displayStyle;
			this.Key = source.Key;

			// Both getters allocate an empty collection when there is none, including on the
			// source.
			if (this.ValueListItems != null && source.ValueListItems != null)
			{
				this.valueListItems.InitializeFrom( source.valueListItems );
			}
				
            // The tag is copied only when the source would persist it.
            if ( source.ShouldSerializeTag() )
                this.tagValue	= source.Tag;

			// The appearance is cloned, not shared. If the source has none, this list keeps its
			// own.
			if ( source.HasAppearance )
				this.appearanceHolder = source.appearanceHolder.Clone( );

			// The id is copied too, so the two lists carry the same InternalID.
			this.internalID = source.internalID;
			this.dropdownListAlignment = source.dropdownListAlignment;
			this.dropdownListWidth = source.dropdownListWidth;
			this.maxDropDownItems = source.maxDropDownItems;
		}
		#endregion

		#endregion BindingHelpers
		#endregion Custom Code

		#region ValueListItems

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ValueListItemsCollection ValueListItems
        {
            // Reading the property always allocates the collection. Use GetValueListItems(false)
            // to test without allocating.
            get {return this.GetValueListItems(true); }
        }


        /// <summary>internal method to determine if the ValueListItems property should be persisted.</summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializeValueListItems()
        {
            // An empty collection is not persisted.
            return null != this.valueListItems && this.valueListItems.Count > 0;
        }

        /// <summary>
        /// Resets the collection back to its empty state
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetValueListItems()
		{
			if ( this.valueListItems != null )
				this.valueListItems.Clear();
		}
		#endregion
		
		#region DropDownListWidth

		/// <summary>
		/// Resets the dropdown width back to its default value
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDropDownListWidth( )
		{
			this.dropdownListWidth = -1;
		}

		/// <summary>
		/// Returns true if the dropdown width should be serialized
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeDropDownListWidth( )
		{
			return ( -1 != this.dropdownListWidth );
		}
		#endregion DropDownListWidth

		#region DropDownListAlignment		
		
		/// <summary>
		/// Returns true if the dropdown list alignment should be serialized
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeDropDownListAlignment( )
		{
			return ( DropDownListAlignment.Right != this.dropdownListAlignment );
		}


		/// <summary>
		/// Resets the dropdown list alignment back to its default value
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDropDownListAlignment( )
		{
			this.dropdownListAlignment = DropDownListAlignment.Right;
		}
		#endregion DropDownListAlignment

		#region MaxDropDownItems
		/// <summary>
		/// Returns true if the max drop down items should be serialized
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeMaxDropDownItems( )
		{
			return ( 8 != this.maxDropDownItems );
		}

		/// <summary>
		/// Resets the max drop down items back to its default value
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxDropDownItems( ) 
		{
			this.maxDropDownItems = 8;
		}
		#endregion MaxDropDownItems

		#region DrawMode

		/// <summary>
		/// Resets the draw mode back to its default value
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDrawMode( )
		{
			this.drawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
		}
		#endregion DrawMode

		/// <summary>
		/// helper method; properly initializes the valuelistitems collection
		/// </summary>
		internal ValueListItemsCollection GetValueListItems( bool allocateIfNecessary )
		{
			// Subscription happens before InitializeValueListItems fires, so handlers see a hooked
			// collection.
			if ( allocateIfNecessary && null == this.valueListItems )
			{
				this.valueListItems = new ValueListItemsCollection( this );
				if ( null != this.valueListItems )
					this.valueListItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				if ( null != this.InitializeValueListItems )
					this.InitializeValueListItems( this, System.EventArgs.Empty );
			}

			return this.valueListItems;
		}

		/// <summary>
		/// SubObjectPropChanged notification
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A font change on any appearance reaches the dropdown only after the dropdown exists.
			// The new font is built from that appearance's data alone.
			if ( this.dropDown != null &&
				propChange.PropId is AppearancePropIds &&
				(AppearancePropIds)propChange.PropId == AppearancePropIds.FontData )
			{
				Appearance appearance = propChange.Source as Appearance;

				if ( appearance != null )
				{
					AppearanceData appData = appearance.Data;
					this.SetDropDownFont( ref appData );
				}
			}

			// If the source of the changes is root appearance of the appearance holder
			// then re delegate it as Appearance property change notification which is
			// propogated by embeddable editors.
			//
			if ( this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source )
			{
				// The version is bumped after the notification, so it is current before any later
				// reload.
				this.NotifyPropChange( ValueListPropIds.Appearance, propChange );
				this.BumpContentsVersion( );
			}
			else if (null != this.valueListItems && this.valueListItems == propChange.Source)
			{
				if ( propChange.PropId is ValueListPropIds )
				{
					switch ((ValueListPropIds)propChange.PropId)
					{
						// Only these item changes bump the version. Other item property changes
						// are forwarded without forcing the dropdown to reload.
						case ValueListPropIds.Add:
						case ValueListPropIds.Clear:
						case ValueListPropIds.Remove:
						case ValueListPropIds.Value:
                        this.BumpContentsVersion();
							break;
					}
				}

				this.NotifyPropChange(ValueListPropIds.ValueListItems, propChange);
			}
		}

        #region SortStyle

		/// <summary>
		/// The sort style
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_ValueList_P_SortStyle")]
		public virtual ValueListSortStyle SortStyle
		{
			get { return this.sortStyle; }

			set
			{
				// Assigning the current value does nothing: there is no re-sort and no
				// notification.
				if ( this.sortStyle != value )
				{
					this.sortStyle = value;

					if ( null != this.valueListItems )
					{
						// The collection re-sorts at the next EnsureSortOrder.
						this.valueListItems.DirtySortFlag();
					}

					this.BumpContentsVersion();

					this.NotifyPropChange(ValueListPropIds.SortStyle);
				}
			}
		}
		#endregion

		#region ContentsVersion

		/// <summary>
		/// Helper method used for cache invalidation purposes
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BumpContentsVersion()
		{
			// Only equality with the dropdown's copy is ever tested, so the exact count does not
			// matter.
			this.contentsVersion++;
		}

		/// <summary>
		/// Identifies the contents version. Used in cache invalidation mechanisms.
		/// </summary>
		internal int ContentsVersion { get { return this.contentsVersion; } }
		#endregion 

		#region DisplayStyle

		/// <summary>
		/// Gets or sets the display style of the ValueListItems.
		/// </summary>
		[LocalizedDescription("LD_ValueList_P_DisplayStyle")]
		[LocalizedCategory("LC_Behavior")]
		public virtual ValueListDisplayStyle DisplayStyle
		{
			get 
			{
				return this.displayStyle;
			}
			set 
			{
				// Checked before the equality test, so an undefined value always throws.
				if ( !Enum.IsDefined( typeof(ValueListDisplayStyle), value ) )
				{
					throw new InvalidEnumArgumentException( );
				}			

				if ( this.displayStyle != value )
				{
					this.displayStyle = value;
					this.BumpContentsVersion();

					this.NotifyPropChange( ValueListPropIds.DisplayStyle );
				}
			}
		}
		#endregion 

		#region Appearance

		/// <summary>
		/// The item's Appearance
		/// </summary>
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_ValueList_P_Appearance")]
		public AppearanceBase Appearance
		{
			get 
			{
				// Reading Appearance allocates a holder. Use HasAppearance to test without
				// creating one.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder( );
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				if ( null != this.appearances )
					this.appearanceHolder.Collection = this.appearances; 

				return this.appearanceHolder.Appearance; 
			}

			set
			{
				// No notification is raised when the same appearance is already set.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance ||
					this.appearanceHolder.Appearance != value )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder			    = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					if ( null != this.appearances )
						this.appearanceHolder.Collection = this.appearances; 

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( ValueListPropIds.Appearance, null );
				}
			}
		}
		#endregion

		#region IsSorted

		internal bool IsSorted
		{
			get
			{
				return ( ValueListSortStyle.None != this.sortStyle );
			}
		}
		#endregion 

		#region Appearances

		/// <summary>
		/// Returns the associated <see cref="AppearancesCollection"/>
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AppearancesCollection Appearances
		{
			get { return this.appearances; }
		}
		#endregion 

		#region LoadCombo
		internal void LoadCombo( ValueListDropDown dropDown )
		{
			// The reload is skipped only when this list built the dropdown at the current version
			// and no reload was forced.
			if ( dropDown.ContentsVersion == this.ContentsVersion &&
				this == dropDown.ContentSupplier && false == this.forceLoadCombo )
			{
				return;
			}
			
			// This is cleared before loading, so a nested call during the load can return early.
			this.forceLoadCombo = false;

			this.longestItemWidth = 0;
			Graphics gr = DrawUtility.GetCachedGraphics( dropDown );
			AppearanceData appData = new AppearanceData();

			if ( this.HasAppearance )
			{
				// we don't care if the color, background color, etc. change - as long as there isn't
				// any change in the font or in the image
				//
				AppearancePropFlags flags = AppearancePropFlags.FontName     | 
					AppearancePropFlags.Image        |
					AppearancePropFlags.FontBold     |
					AppearancePropFlags.FontItalic   |
					AppearancePropFlags.FontUnderline | 
					AppearancePropFlags.FontStrikeout | 
					AppearancePropFlags.FontSize;

				// Only font and image flags are merged: they are the only settings that change
				// item measurement.
				this.Appearance.MergeData( ref appData, ref flags );
			}

			// Save the selected item before resetting the contents.
            ValueListItem selectedItem = dropDown.SelectedItem as ValueListItem;

			
			// clear all items in the list
			dropDown.ResetContents();

			// The selection is saved first because ResetContents clears it.
			int itemWidth;

			// first add the MRU list
			if ( null != this.MRUListProvider &&
				this.MRUListProvider.SupportsMRUList == true )
			{
				itemWidth = 0;

				int indx;
				ValueListItem vli;
				// MRU rows are added first, so they take dropdown indexes 0 to MRU count - 1,
				// ahead of the list items. A value with no matching item adds no row.
				foreach ( object value in this.MRUListProvider.MRUList )
				{
					indx = 0;
					// The search index is reset for each MRU value.
					vli = this.ValueListItems.GetItemFromDataValue( ref indx, value );
					if ( null != vli )
					{
						this.DropDown.AddOwnerDrawItem( vli, gr, this.owner != null ? this.owner.SizeOfImages : System.Drawing.Size.Empty, ref appData, ref itemWidth );
					}

					if ( this.longestItemWidth < itemWidth )
						this.longestItemWidth = itemWidth;
				}
			}

            // The collection is allocated and sorted before Count is read, so the indexes below
            // follow the sort order.
            this.GetValueListItems(true);

			// sort the item array based upon the sort requirements
			this.EnsureSortOrder();

            int max = this.ValueListItems.Count;
			// The last argument is true only when i is a multiple of interval, which is at most
			// about 200 items. For example, 1000 items give an interval of 5 (items 0, 5, 10, …),
			// while 150 items give 1, so every item.
			int interval = ( max <= 200 ? 1 : max / 200 );
		
			System.Drawing.Size sizeOfImage = this.owner != null ? this.owner.SizeOfImages : System.Drawing.Size.Empty;

			// just loop around, adding the items to the dropdown
			for ( int i = 0; i < max; i++ )
			{
				itemWidth = 0;
                dropDown.AddOwnerDrawItem( this.ValueListItems[i], gr, sizeOfImage, ref appData, ref itemWidth,
                    0 == i % interval);

				if ( this.longestItemWidth < itemWidth )
					this.longestItemWidth = itemWidth;
			}
		
			DrawUtility.ReleaseCachedGraphics( gr );

			
			// now that we have loaded the list, we want to set the contents version
			// NOTE: this must occur AFTER we add the items - otherwise we can
			// get into an infinite loop
			dropDown.ContentsVersion = this.contentsVersion;
			dropDown.ContentSupplier = this;

			// Restore the selected item.
			// 
			if ( null != selectedItem && dropDown.Items.Contains( selectedItem ) )
			{
				// The selection is restored only if that item is still in the list. The flag is
				// cleared in finally even if the assignment throws.
				try
				{
					dropDown.suppressOnSelectedItemChanged = true;
					dropDown.SelectedItem = selectedItem;
				}
				finally
				{
					dropDown.suppressOnSelectedItemChanged = false;
				}
			}
		}
		#endregion 

		#region EnsureSortOrder
		private void EnsureSortOrder()
		{
			if ( this.valueListItems != null )
			{
				this.valueListItems.SortItems();
			}
		}
		#endregion 

		#region FindByTextPartial

		internal ValueListItem FindByTextPartial( string displayTextPrefix, ref int lastValueListIndex, int beginAtIndex )
		{
			ValueListItemsCollection thisValueListItems = this.GetValueListItems( true );

			// foolproofing
			this.EnsureSortOrder( );

			return thisValueListItems.GetItemFromDisplayText( ref lastValueListIndex,
				displayTextPrefix, beginAtIndex, true );
		}
		#endregion 

		#region FindByTextExact
		internal ValueListItem FindByTextExact( string displayText, ref int beginAtIndex )
		{
            ValueListItemsCollection thisValueListItems = this.GetValueListItems(true);

			this.EnsureSortOrder( );

			// FindByTextExact method should pass in -1 for lastValueListItemIndex.
			//
			int lastValueListItemIndex = -1;
			return thisValueListItems.GetItemFromDisplayText( ref lastValueListItemIndex, displayText, beginAtIndex, false );
		}
		#endregion 

		#region FindByDataValue	
		internal ValueListItem FindByDataValue( object dataValue )
		{
			int lastValueListItemIndex = -1;
			return this.FindByDataValue( ref lastValueListItemIndex, dataValue );
		}
		#endregion 

		#region FindByDisplayText
		internal ValueListItem FindByDisplayText( string displayText )
		{
			int lastValueListItemIndex = -1;
			return this.FindByDisplayText( ref lastValueListItemIndex, displayText );
		}
		#endregion 

		#region FindByDataValue	
		internal ValueListItem FindByDataValue( ref int lastValueListIndex, object dataValue )
		{
            ValueListItemsCollection thisValueListItems = this.GetValueListItems(true);

			this.EnsureSortOrder( );

            return thisValueListItems.GetItemFromDataValue(ref lastValueListIndex, dataValue);
		}
		#endregion 

		#region FindByDisplayText

		internal ValueListItem FindByDisplayText( ref int lastValueListIndex, string displayText )
		{
            ValueListItemsCollection thisValueListItems = this.GetValueListItems(true);

			// foolproofing
			this.EnsureSortOrder( );

			// first do a quick search in case the user is using a number of rows w/ 
			// the same string value
			//
			if ( ValueListDisplayStyle.DataValue == this.DisplayStyle ||
                 ValueListDisplayStyle.DataValueAndPicture == this.DisplayStyle )
			{
				// with this purely data value combination - we match the index
				// since those objects are not sorted in the collection
				return thisValueListItems.GetItemFromDataValue( ref lastValueListIndex, displayText );
			}
			else if ( ValueListDisplayStyle.DisplayText == this.DisplayStyle ||
				ValueListDisplayStyle.DisplayTextAndPicture == this.DisplayStyle )
				
			{
                // Both text styles look the text up against the display text, with no start index
                // and no partial match.
                return thisValueListItems.GetItemFromDisplayText( ref lastValueListIndex, displayText, -1, false );
			}
			else if ( ValueListDisplayStyle.Default == this.DisplayStyle )
			{
				// In the Default style an empty text never matches, and displayText must not be
				// null. The Picture style returns null.
				if ( 0 == displayText.Length )
					return null;

				return thisValueListItems.GetItemFromDisplayTextOnly( ref lastValueListIndex, displayText );
			}

			// all other combinations take precedence - so don't do any special lookups
			return null;
		}
		#endregion 

		#region FindFirstPicture

		internal ValueListItem FindFirstPicture()
		{
			return this.GetValueListItems(true).FindFirstPicture();
		}

		#endregion FindFirstPicture

		#region FindByTextExact
		internal ValueListItem FindByTextExact( string criteria, int beginAtIndex )
		{
			return this.FindByTextExact( criteria, ref beginAtIndex );
		}
		#endregion 

		#region InitAppearanceHolders
		/// <summary>
		/// helper method
		/// </summary>
		internal void InitAppearanceHolders( )
		{
			// Holders are re-initialized only when there is a collection to give them.
			if ( this.appearances != null )
			{
				// set the appearance collection if necessary
				if ( null != this.appearanceHolder )
					this.appearanceHolder.Collection = this.appearances ;

                // 
                // we need to recursively call into the valuelistitems
				//
                if (null != this.valueListItems)
                    this.valueListItems.InitAppearanceHolders();
			}
		}
		#endregion 

		#region HasAppearance
		/// <summary>
		/// Returns true if the object has an Appearance defined
		/// </summary>
		[Browsable(false)]
		public bool HasAppearance
		{
			get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// internal method to determine if the Appearance property should be persisted.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeAppearance()
		{
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the Appearance back to its unintialized state
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance( )
		{
			if ( this.HasAppearance )
			{
				// Only notifies when there was an appearance to reset.
				this.appearanceHolder.Reset( );
                
                this.NotifyPropChange( ValueListPropIds.Appearance );
            }
		}
		#endregion HasAppearance

		/// <summary>
		/// returns true if the item should be serialized 
		/// </summary>
		protected internal bool ShouldSerialize()
		{
			return true;
		}

		#region DisplayPicture

		internal bool DisplayPicture
		{
			get
			{
                // The Default style counts as showing pictures, like the picture styles.
                return ValueListDisplayStyle.Default== this.DisplayStyle || 
					   ValueListDisplayStyle.DataValueAndPicture == this.DisplayStyle || 
					   ValueListDisplayStyle.DisplayTextAndPicture == this.DisplayStyle ||
					   ValueListDisplayStyle.Picture == this.DisplayStyle;
			}
		}
		#endregion 

		#region OnDispose

        protected override void OnDispose()
        {
            // The handler is removed before the reset, so nothing raised by the reset comes back
            // into this list. Disposing the items below reads ValueListItems, which allocates a
            // collection if there is none.
            if (this.appearanceHolder != null)
            {
                this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearanceHolder.Reset();
                this.appearanceHolder = null;
            }

            // dispose the value list items collection
            this.ValueListItems.Dispose();

            if (this.dropDown != null)
            {
                this.dropDown.Dispose();
            }

            // Only the custom font is disposed; the base font belongs to the dropdown.
            if (this.customFont != null)
            {
                this.customFont.Dispose();
                this.customFont = null;
            }

            base.OnDispose();
        }
		#endregion OnDispose

		#region Reset methods

        #region ResetDisplayStyle

		/// <summary>
		/// Resets the value list display style
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDisplayStyle()
		{
			// This goes through the property, so it bumps the version and notifies. ResetSortStyle
			// below sets the field directly and does neither.
			this.DisplayStyle = ValueListDisplayStyle.Default;
		}
        #endregion
        
        #region ResetSortStyle

		/// <summary>
		/// Resets the value list sort style
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSortStyle()
		{
			this.sortStyle = ValueListSortStyle.None;
		}
		#endregion 
        
		#region ShouldSerializeDisplayStyle

		/// <summary>
		/// Returns true if |this.displayStyle| should be serialized.
		/// </summary>
		protected bool ShouldSerializeDisplayStyle()
		{
			return ValueListDisplayStyle.Default != this.displayStyle;
		}
		#endregion 

		#region ShouldSerializeSortStyle

		/// <summary>
		/// Returns true if |this.sortStyle| should be serialized.
		/// </summary>
		protected bool ShouldSerializeSortStyle()
		{
			return ValueListSortStyle.None != this.sortStyle;
		}
		#endregion 

        #region ResetContentsVersion

		/// <summary>
		/// Resets the contents of the value list
		/// </summary>
		internal void ResetContentsVersion()
		{
			this.contentsVersion = 0;
		}
		#endregion 
        
        #region Reset

		/// <summary>
		/// Resets the properties to their default values
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void Reset()
		{
			// ContentsVersion is zeroed before DisplayStyle is reset. If the style was not
			// Default, the reset bumps it, so the version ends at 1.
			this.ResetAppearance();
            this.ResetContentsVersion();
            this.ResetDisplayStyle();
            this.ResetSortStyle();
            this.ResetValueListItems();
            this.ResetDropDownListAlignment();
            this.ResetDropDownListWidth();
            this.ResetMaxDropDownItems();
            this.ResetDrawMode();
            this.ResetFormatString();
            this.ResetFormatProvider();
		}

		#endregion Reset
		#endregion Reset methods

		#region InitAppearances
		/// <summary>
		/// Inits the appearance holder, sets the collection if the appearance holder has
		/// been allocated already
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void InitAppearances( AppearancesCollection appearances )
		{
			// The items are re-attached to this list so they pick up the new appearances.
			this.appearances = appearances;

			if ( this.HasAppearance && null != this.appearances )
				this.appearanceHolder.Collection = this.appearances; 

            if (null != this.valueListItems)
                this.valueListItems.InitValueList(this);
		}
		#endregion 
		#endregion Methods

		#region IValueList interface implementation

		/// <summary>
		/// Closup the drop down. Only invoked when dropped down.
		/// </summary>
		void IValueList.CloseUp( )
		{
			// Only acts while dropped down, and tells the owner after closing.
			if ( null != this.dropDown &&
				true == this.dropDown.DroppedDown )
			{
				this.dropDown.DroppedDown = false;

                if (this.owner != null)
                {
                    owner.OnCloseUp();
                }
			}
		}

		internal ValueListDropDown DropDown
		{
			get
			{
                // The dropdown is created on first use, and only once there is an owner. Without
                // an owner the getter returns null.
                if (null == this.dropDown && null != this.owner)
                {
                    this.dropDown = new ValueListDropDown(this);
                    // The base font is captured before the owner's font is applied. That keeps it
                    // the dropdown's own font, which SetDropDownFont falls back to.
                    this.baseFont = this.dropDown.Font;

                    if (this.Owner != null)
                    {
                        AppearanceData appData = new AppearanceData();
                        AppearancePropFlags flags = AppearancePropFlags.FontData;

                        this.Owner.ResolveValueListAppearance(ref appData, flags);

                        this.SetDropDownFont(ref appData);
                    }

                    // The new dropdown is filled at once. forceLoadCombo is still true from
                    // construction or ForceLoadCombo, so the load is not skipped.
                    this.LoadCombo(this.dropDown);
                }

				return this.dropDown;
	            
			}
		}

		/// <summary>
		/// Gets whether this element's UIElement or its child collection element has focus.
		/// </summary>
		internal bool IsDropDownComboFocused 
		{
			get
			{
				return null != this.dropDown &&
					false == this.dropDown.IsDisposed && 
					this.dropDown.Focused;
			}
		}

		/// <summary>
		/// True to sort by value; false to sort by text.
		/// </summary>
		bool IValueList.SortByValue
		{
			get
			{
                // SORT STYLE OVERRIDES
                if ( ValueListSortStyle.AscendingByValue == this.SortStyle || 
                     ValueListSortStyle.DescendingByValue == this.SortStyle )
                    return true;

				// A by-value sort style takes precedence. Otherwise the data-value and picture
				// styles sort by value.
				return ValueListDisplayStyle.DataValue == this.DisplayStyle ||
                       ValueListDisplayStyle.DataValueAndPicture == this.DisplayStyle ||
                       ValueListDisplayStyle.Picture == this.DisplayStyle;
			}
		}
		
		/// <summary>
		/// Activates the value list. Called when the value list is associated with a UIElement.
		/// </summary>
		/// <param name="owner">The IValueListOwner.</param>
		void IValueList.Activate( IValueListOwner owner )
		{
            // The first owner is taken here so the DropDown getter below can create the dropdown.
            // The owner == this.owner check at the end then returns.
            if ( null == this.owner )
                this.owner = owner;            

            // For a later owner, the dropdown is moved or recreated for the new control while the
            // old owner is still set.
            if (owner != null)
				{
                // A dropdown created for another control is recreated for the
                // control of the new owner.
                //
                if ( null != this.dropDown && this.DropDown.Parent != owner.Control )
                {
                    this.dropDown.Dispose( );
                    this.dropDown = null;
                }

                // The dropdown is created only when the owner has a control.
                if ( null != this.dropDown || null != owner.Control )
                    this.DropDown.Parent = owner.Control;
			}

            // Make sure that the combo dropdown contains the value list items.
            //
            if ( null != this.dropDown || null != this.valueListItems )                
            {
                // A list with items but an empty dropdown is force-loaded.
                if ( this.ValueListItems.Count > 0 && this.DropDown.Items.Count == 0 )
                {
                    this.forceLoadCombo = true;
                    this.LoadCombo( this.DropDown );
                }
            }

            if ( this.owner == owner )
                return;

            // A list still dropped down for the previous owner is closed before switching owners.
            if ( null != this.owner && ((IValueList)this).IsDroppedDown )
                ((IValueList)this).CloseUp( );

            this.owner = owner;
		}

		/// <summary>
		/// Gets the owner of the ValueList.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public IValueListOwner Owner
		{
			get
            {
                return this.owner;
            }
		}

		/// <summary>
		/// Scrolls the next page down the number of rows shown
		/// </summary>
		void IValueList.ScrollPageUpPageDown( bool pageUp )
		{
			// make sure the list has items
			if ( null != this.DropDown && 
				this.DropDown.Items.Count == 0 )
			{
				this.LoadCombo( this.DropDown );
			}

			// One page is MaxDropDownItems rows. With 8 rows and the selection at 3, page up gives
			// 0. With the selection at -1, page down gives 7. With 15 items and the selection at
			// 10, page down clamps to 14. A dropdown is needed here, so there must be an owner.
			int MaxDropDownItems = this.DropDown.MaxDropDownItems;

			if ( pageUp )
			{
				int selIndex = (this.DropDown as ListControl).SelectedIndex - MaxDropDownItems;

				if ( selIndex < 0 )
					(this.DropDown as ListControl).SelectedIndex = 0;
				else
					(this.DropDown as ListControl).SelectedIndex = selIndex;
			}
			else
			{
				int selIndex = (this.DropDown as ListControl).SelectedIndex + MaxDropDownItems;

				if ( selIndex > (this.DropDown.Items.Count - 1) )
					(this.DropDown as ListControl).SelectedIndex = this.DropDown.Items.Count - 1;
				else
					(this.DropDown as ListControl).SelectedIndex = selIndex;
			}
		}

		/// <summary>
		/// Deactivates the value list. Called when the value list is disassociated from a UIElement.
		/// </summary>
		/// <param name="owner">The IValueListOwner.</param>
		void IValueList.DeActivate( IValueListOwner owner )
		{
			// A call from any other owner is ignored.
			if ( this.owner == owner )
			{
				if ( ((IValueList)this).IsDroppedDown )
					((IValueList)this).CloseUp( );

                this.owner = null;
            }
		}

        /// <summary>
        /// Display the popup list
        /// </summary>
        bool IValueList.DropDown( System.Drawing.Rectangle cellAreaInScreenCoords, int index, string text )
        {
			// Calling while dropped down closes the list. The result is always true. Dropping down
			// needs an owner with a control.
			bool dropDown = ! this.DropDown.DroppedDown;

			if ( dropDown )
			{
				// Width-independent settings are copied to the dropdown only here, so setting them
				// on the list has no effect until the next drop down.
				this.DropDown.MaxDropDownItems	= this.MaxDropDownItems;
				this.DropDown.DrawMode			= this.DrawMode;
                this.LoadCombo( this.DropDown );

				System.Drawing.Rectangle clientRect = this.owner.Control.RectangleToClient( cellAreaInScreenCoords );
				this.DropDown.SetListOriginAndExtent( clientRect );

				try
				{
					// The UI permission is asserted only when the dropdown's type shares the
					// public key, and is reverted after the focus call. An exception from either
					// is swallowed, and the list still drops down.
					UIPermission uiPerm = null;
					if ( Infragistics.Shared.DisposableObject.HasSamePublicKey( this.DropDown.GetType( ) ) )
					{
						uiPerm = new UIPermission( UIPermissionWindow.AllWindows );
						uiPerm.Assert( );
					}

					this.DropDown.Focus( );

					if ( null != uiPerm )
					{
						System.Security.CodeAccessPermission.RevertAssert( );
					}
				}
				catch {}

				  // When we previously brought up a valuelist the text would 
				  // be selected by the time we were called back here. Now that 
				  // we are bringing up the datetime editor as a dropdown the text
				  // does not get selected until after we drop down the button.
                  this.DropDown.Text = text;
            }
			
			this.DropDown.DroppedDown = dropDown;

            return true;
        }
        
        /// <summary>
		/// Returns the text associated with the specified data value
		/// </summary>
        string IValueList.GetText( object dataValue, ref int index )
		{
			ValueListItem vli = this.FindByDataValue( ref index, dataValue );

			if ( null == vli )
				return null;
			else
				return vli.DisplayString;
		}

		/// <summary>
		/// Returns the number of items in the list
		/// </summary>
        int IValueList.ItemCount
		{
			get 
			{
                // The MRU count is added whenever a provider is set, even when it does not support
                // the list.
                int count = this.ValueListItems.Count;

				if ( null != this.MRUListProvider )
					count += this.MRUListProvider.MRUList.Count;

				return count;
			}
		}
		 
		/// <summary>
		/// Returns the text associated with the item at the specified index
		/// </summary>
        string IValueList.GetText( int index )
		{
            // Min index is 0. Index is not the index in the drop down list.
            // 
            if ( index >= 0 && index < this.ValueListItems.Count )
                return this.ValueListItems[index].DisplayString;

            // An index outside the collection gives an empty string, never null.
            return string.Empty;
		}

		/// <summary>
		/// Returns the value based upon the text
		/// </summary>
        object IValueList.GetValue( string text, ref int index )
		{
			object item = this.FindByDisplayText( ref index, text );
			if ( item == null )
				return item;

			if ( item is ValueListItem )
				return ((ValueListItem)item).DataValue;

			return item;
		}

		object IValueList.GetValue( string text, ref int index, int beginAtIndex, bool partial )
		{
			object item = null;

			if ( ! partial )
				item = this.FindByDisplayText( ref index, text );
			else
				item = this.FindByTextPartial( text, ref index, beginAtIndex );

			if ( item == null )
				return item;

			if ( item is ValueListItem )
				return ((ValueListItem)item).DataValue;

			return item;
		}

		/// <summary>
		/// Returns the data value based upon the index
		/// </summary>
        object IValueList.GetValue( int index )
		{
			// A negative index gives null.
			if ( index < 0 )
				return null;			

			// Without a dropdown, the index is a collection index. With one, it is a dropdown
			// index that counts MRU rows, and any failure becomes ArgumentOutOfRangeException.
			if ( null == this.DropDown )
			{
				if ( 0 == this.ValueListItems.Count )
					return null;

				ValueListItem vli = this.ValueListItems[index];

				if ( null == vli )
					return null;
			
				return 	this.ValueListItems[index].DataValue;
			}
			else
			{
				object o = null;
				try
				{
					o = this.DropDown.GetItemData( index );
				}
				catch
				{
					throw new ArgumentOutOfRangeException( SR.GetString( "LE_ArgumentOutOfRangeException_119" ) );
				}

				return o;
			}
		}
        

        /// <summary>
        /// Merges the appearance of the item at the specified index into the
        /// passed in appearance data.
        /// </summary>
        void IValueList.ResolveItemAppearance(int itemIndex, ref AppearanceData appData, ref AppearancePropFlags flags)
        {
            // The index is a collection index. An index out of range leaves the data unchanged.
            if (itemIndex < 0 || itemIndex >= this.ValueListItems.Count)
                return;
    
            ValueListItem item = this.ValueListItems[itemIndex];

            if (item.HasAppearance)
                item.Appearance.MergeData(ref appData, ref flags);
        }

		/// <summary>
        /// Returns true if the value list is dropped down.
		/// </summary>
        bool IValueList.IsDroppedDown
		{
			get 
			{
				// The field is tested first, so reading this never creates a dropdown.
				return null != this.dropDown && this.DropDown.DroppedDown;
			}
		}
        
		/// <summary>
		/// Selects the item at the index
		/// </summary>
		int IValueList.SelectedItemIndex
		{
			get 
			{
				return SelectedIndex;
			}
			set 
			{   
				SelectedIndex = value;
			}
		}

		/// <summary>
		/// Returns true if the display text is shown
		/// </summary>
		bool IValueList.ShouldDisplayText 
		{
			get 
			{
				return this.DisplayStyle != ValueListDisplayStyle.Picture;
			}
		}
        
		/// <summary>
		/// Returns true if the image is shown
		/// </summary>
		bool IValueList.ShouldDisplayImage
		{
			get 
			{
                return ( ValueListDisplayStyle.DataValueAndPicture == this.DisplayStyle ||
                         ValueListDisplayStyle.DisplayTextAndPicture == this.DisplayStyle ||
                         ValueListDisplayStyle.Picture == this.DisplayStyle ||
                         ValueListDisplayStyle.Default == this.DisplayStyle);				
            }			
		}	

		/// <summary>
		/// Moves to the next item, or to the previous item if previous is true. If it is at the
		/// end, it doesn't wrap around; it stays where it is.
		/// </summary>
		void IValueList.MoveNextItemPreviousItem( bool previous )
		{
			// An empty dropdown is loaded first. Moving stops at either end and does not wrap.
			if ( null != this.DropDown && this.DropDown.Items.Count == 0 )
			{
				this.LoadCombo( this.DropDown );
			}

			if ( null == this.DropDown )
				return;

			if ( this.DropDown.Items.Count == 0 )
				return;

			// If no item is selected in the combo, then select the first item.
			//
			if ( -1 == this.DropDown.SelectedIndex )
			{
				this.DropDown.SelectedIndex = 0;
				return;
			}

			if ( previous )
			{
				if ( this.DropDown.SelectedIndex > 0 )
					this.DropDown.SelectedIndex--;
			}
			else
			{
				if ( this.DropDown.SelectedIndex < ( this.DropDown.Items.Count - 1 ) )
					this.DropDown.SelectedIndex++;
			}
		}	

		/// <summary>
		/// Moves to the first item, or to the last item if last is true.
		/// </summary>
		void IValueList.MoveFirstItemLastItem( bool last )
		{
			// A dropdown is needed here, so there must be an owner.
			if ( null != this.DropDown && this.DropDown.Items.Count == 0 )
			{
				this.LoadCombo( this.DropDown );
			}

			if ( this.DropDown.Items.Count == 0 )
				return;


			if ( last )
				this.DropDown.SelectedIndex = this.DropDown.Items.Count - 1;
			else
				this.DropDown.SelectedIndex = 0;
		}	

		#endregion IValueList interface implementation

		#region IValueListOwnerUsage
	
		#region Collection
		internal ValueListsCollection Collection
		{
			get { return this.PrimaryCollection as ValueListsCollection ; }
			set
			{
                this.PrimaryCollection = value;

                // Id 0 means none has been assigned. An id that was copied, deserialized or given
                // to the constructor is kept.
                if ( null != value && 0 == this.internalID )
				{
					this.internalID = value.GetUniqueID( );
				}
			}
		}
		#endregion 
		
		#region InternalID
		/// <summary>
		/// The internal id of the item
		/// </summary>
		/// <remarks>
		/// <para class="note">Note:</para>
		/// <para class="body">This property is for INTERNAL USE ONLY!</para> 
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int InternalID
		{
			get { return this.internalID; }
		}
		#endregion 

		#region MaxDropDownItems
		
		/// <summary>
		/// Returns / sets the number of rows that are shown in the dropdown
		/// without scrolling
		/// </summary>
		[LocalizedDescription("LD_ValueListBindableAttribute_P_MaxDropDownItems")]
		public int MaxDropDownItems
		{
			get
			{
				return this.maxDropDownItems;
			}

			set
			{
				// This setter has no validation, notification or version bump. The value reaches
				// the dropdown at the next drop down.
				if ( this.maxDropDownItems != value )
				{
					this.maxDropDownItems = value;
				}
			}
		}
		#endregion 
		
		#region DropDownListWidth

		/// <summary>
		/// Gets / sets the width of the dropdown list part of the combo
		/// </summary>
		[LocalizedDescription("LD_ValueListBindableAttribute_P_DropDownListWidth")]
		public int DropDownListWidth
		{
			get
			{
				return this.dropdownListWidth;
			}

			set
			{
				if ( this.dropdownListWidth != value )
				{
					this.dropdownListWidth = value;
				}
			}
		}
		#endregion 

		#region DropDownListAlignment

		/// <summary>
		/// Gets / sets the alignment of the dropdown list of the combo box
		/// </summary>
		[LocalizedDescription("LD_ValueListBindableAttribute_P_DropDownListAlignment")]
		public DropDownListAlignment DropDownListAlignment
		{
			get
			{
				return this.dropdownListAlignment;
			}

			set
			{
				if ( this.dropdownListAlignment != value )
				{
					this.dropdownListAlignment = value;
				}
			}
		}
		#endregion 

		#region SelectedItem

		/// <summary>
		/// Returns / sets the selected item
		/// </summary>
		[LocalizedDescription("LD_ValueListBindableAttribute_P_SelectedItem")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public object SelectedItem
		{
			get
			{
				if ( null == this.DropDown )
					return null;

				return this.DropDown.SelectedItem;
			}

			set
			{
				if ( null != this.DropDown )
				{
					this.DropDown.SelectedItem = value;
				}
			}
		}
		#endregion 

		#region SelectedIndex
		
		/// <summary>
		/// Returns / sets the index of teh selected item. 
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedDescription("LD_ValueListBindableAttribute_P_SelectedIndex")]
		public int SelectedIndex
		{
			get
			{
				if ( null == this.DropDown )
					return -1;

                
                // With MRU rows shown, the dropdown index is mapped back to the collection. An MRU
                // row is the same ValueListItem as its list row, so it gives that row's collection
                // index. Anything else gives -1.
                if (this.HasMRUItems)
                {
                    ValueListItem vli = this.DropDown.SelectedItem as ValueListItem;
                    if (vli != null)
                        return this.ValueListItems.IndexOf(vli);
                }
                else
                    return this.DropDown.SelectedIndex;

                return -1;
            }

			set
			{
				if ( null == this.DropDown )
					return;

                // Reloads only if the contents changed, so the index refers to current rows.
                this.LoadCombo(this.DropDown);

                if (!this.HasMRUItems)
                {
                    // Without MRU rows, an index at or past the item count is ignored. -1 marks
                    // the selection as cleared on purpose.
                    if ( value < this.DropDown.Items.Count )
                    {
                        if ( -1 == value )
                            this.isClearingSelectedItem = true;

                        this.DropDown.SelectedIndex = value;
                    }
                }
				else
				{
					if ( -1 == value )
					{
						// Set the isClearingSelectedItem flag to true. The flag will get reset
						// to false when the value list is not dropped down.
						//
						this.isClearingSelectedItem = true;
						this.DropDown.SelectedIndex = -1;
						return;
					}
                    
                    // The collection index is shifted past the MRU rows. With 3 MRU rows,
                    // GetLastMRUItemIndex is 2, so value 0 becomes dropdown index 3.
                    int idx = value + this.GetLastMRUItemIndex() + 1; // set the selcted index to the last mru item

					// make sure the index is in range
					if ( idx < this.DropDown.Items.Count )
					{
						this.DropDown.SelectedIndex = idx;  
					}
				}
			}
		}
        #endregion 
        
        #region DrawMode

		/// <summary>
		/// Returns / sets the owner draw style
		/// </summary>
		[LocalizedDescription("LD_ValueListBindableAttribute_P_DrawMode")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public System.Windows.Forms.DrawMode DrawMode
		{
			get
			{
				return this.drawMode;
			}

			set
			{
				if ( this.drawMode != value )
				{
					// Normal is rejected because items are always drawn by the owner.
					if ( System.Windows.Forms.DrawMode.Normal == value )
						throw new ArgumentException( SR.GetString( "LE_ArgumentException_173" ) );
					
					this.drawMode = value;
                }
			}
		}
		#endregion 
		
		#region FormatString
		/// <summary>
		/// Sets or returns the String used to determine how the value of the Value property is formatted for display in the drop down. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Implementation of this property is provided for the ToString method of the underlying node. This property does not necessarily affect the string used for display purposes of the associated combo.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string FormatString 
		{
			get
			{
				return this.formatString;
			}
			set
			{
				if ( value != this.formatString )
				{
					this.formatString = value;
				}
			}
		}
		#endregion 
		
		#region FormatProvider
		/// <summary>
		/// Sets or returns the IFormatProvide used to determine how the value of the Value property is formatted for display in the drop down. 
		/// </summary>
		/// <remarks>
		/// <p class="body">Implementation of this property is provided for the ToString method of the underlying node. This property does not necessarily affect the string used for display purposes of the associated combo.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public System.IFormatProvider FormatProvider 
		{
			get
			{
				return this.formatProvider;
			}
			set
			{
				if ( value != this.formatProvider )
				{
					this.formatProvider = value;
				}
			}
		}
		#endregion 
		
		#region Reset FormatProvider, FormatString
		/// <summary>
		/// Resets the FormatString property to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormatString()
		{
			this.formatString = null;
		}

		/// <summary>
		/// Resets the FormatProvider property to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormatProvider()
		{
			this.formatProvider = null;
		}
		#endregion 
		
		#region FindString
		/// <summary>
		/// Finds the first item in the drop down list that starts with the specified string.
		/// </summary>
		/// <param name="s">the String the search for. </param>
		/// <returns>the zero-based index of the first item found; returns ListControl.NoMatches if no match is found.</returns>
		public int FindString(string s)
		{
			return this.FindString(s, -1);
		}

		/// <summary>
		/// Finds the first item in the drop down list that starts with the specified string. The search starts at a particular point in the drop down list.
		/// </summary>
		/// <param name="s">the String the search for. </param>
		/// <param name="startIndex">the zero-based item at which the search starts.</param>
		/// <remarks>the zero-based index of the first item found; returns ListControl.NoMatches if no match is found.</remarks>
		public int FindString(string s, int startIndex)
		{
			int index = -1;

            if (null != this.DropDown)
            {
                this.DropDown.VerifyItemsCollection();

                // A start index at or past the last item returns -1 without searching. With 5
                // items, startIndex 4 gives -1.
                if (startIndex > -1 && startIndex >= this.ValueListItems.Count - 1)
                    return -1;
                
                return this.DropDown.FindString(s, startIndex);
			}

			// Without a dropdown the items are searched directly. The indexes are collection
			// indexes.
			index = this.InternalFindString(s, startIndex, false );
			
			return index;
		}
		#endregion 

		#region FindStringExact
		/// <summary>
		/// Finds the first item in the drop down exactly matches the specified string.
		/// </summary>
		/// <param name="s">the String the search for. </param>
		/// <returns>the zero-based index of the first item found; returns ListControl.NoMatches if no match is found.</returns>
		public int FindStringExact(string s)
		{
			return this.FindStringExact(s, -1);
		}

		/// <summary>
		/// Finds the first item in the drop down that matches the specified string, but does not have to be the exact string.
		/// The search starts at a particular point in the ValueListItem collection.
		/// </summary>
		/// <param name="s">the String the search for. </param>
		/// <param name="startIndex">the zero-based item at which the search starts.</param>
		/// <returns>the zero-based index of the first item found; returns ListControl.NoMatches if no match is found.</returns>
		public int FindStringExact(string s, int startIndex)
		{
			int index = -1;

			if (null != this.DropDown)
			{
				this.DropDown.VerifyItemsCollection();

                if ( startIndex > -1 && startIndex >= this.ValueListItems.Count - 1 )
                    return -1;

				return this.DropDown.FindStringExact(s, startIndex);
			}

			index = this.InternalFindString( s, startIndex, true );

			return index;
		}
		#endregion 

		#region GetItemHeight

		/// <summary>
		/// Returns the height of item within the dropdown at the given index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>The heigth of the item within the dropdown.</returns>
		public int GetItemHeight(int index)
		{
			// A dropdown is needed here, so there must be an owner.
			return this.DropDown.GetItemHeight(index);
		}
		#endregion 

		#region GetItemText

		/// <summary>
		/// Gets the text associated the item object.
		/// </summary>
		/// <param name="item">The value list item object for which to get the text.</param>
		/// <returns>The text of the item.</returns>
		public string GetItemText(object item)
		{
			// A dropdown is needed here, so there must be an owner.
			return this.DropDown.GetItemText(item);
		}
		#endregion 

		#region MRUListProvider
		/// <summary>
		/// Returns a reference to the <see cref="IMRUListProvider"/> that is used to obtain the most recently used list information..
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IMRUListProvider MRUListProvider
		{
			get
			{
				return this.mruListProvider;
			}
			set
			{
				this.mruListProvider = value;
			}
		}
		#endregion 
		
        #region IsLastMRUItem

		internal bool IsLastMRUItem( int index )
		{
			// These indexes are dropdown indexes. MRU rows take 0 to MRU count - 1, and the first
			// list row follows at MRU count.
			return this.HasMRUItems && 
				   ( index == ( this.MRUListProvider.MRUList.Count - 1 ) );
		}
		#endregion 
        
        #region IsFirstNonMRUItem

		internal bool IsFirstNonMRUItem( int index )
		{
			return this.HasMRUItems && 
				( index == ( this.MRUListProvider.MRUList.Count ) );
		}
		#endregion 
        
        #region HasMRUItems

		internal bool HasMRUItems
		{
			get
			{
				return this.MRUListProvider != null && 
									  this.MRUListProvider.SupportsMRUList &&
									  this.MRUListProvider.MRUList.Count > 0;
			}
		}
		#endregion 
        
        #region IsMRUItem

		internal bool IsMRUItem( int index )
		{
			return this.HasMRUItems &&
				   ( index > -1 && index < this.MRUListProvider.MRUList.Count );
		}
		#endregion 
        
        #region GetLastMRUItemIndex

		internal int GetLastMRUItemIndex( )
		{
			// An empty list gives -1. With no MRU rows the result is 0, and SelectedIndex uses
			// this only when there are MRU rows.
			if ( 0 == this.ValueListItems.Count )
				return -1;

			if ( ! this.HasMRUItems )
				return 0;

			return this.MRUListProvider.MRUList.Count - 1;
		}
        #endregion 
		
        #region GetValueListItemIndexFromText

		internal int GetValueListItemIndexFromText( string text )
		{
			for ( int i = 0; i < this.ValueListItems.Count; i++ )
			{
				// An ordinal, case-sensitive comparison over the collection order.
				if ( this.ValueListItems[i].DisplayString.Equals( text ) )
					return i;
			}

			return -1;
		}
		#endregion 
		
        #region FireDrawValueListItem
		internal void FireDrawValueListItem( DrawValueListItemEventArgs args )
		{
			if ( null == this.DrawValueListItem )
				return;

			this.DrawValueListItem( this, args );
		}
		#endregion 
        
        #region FireListChanged

		internal void FireListChanged( ValueListChangedEventArgs args )
		{
			if ( null != this.ListChanged )
			{
				this.ListChanged( this, args );
			}
		}
		#endregion 
        
        #region OnListChanged

		internal void OnListChanged( ValueListChangedEventArgs args )
		{
			// The version is bumped before handlers run, so a reload they trigger sees the change.
			this.BumpContentsVersion();
			this.FireListChanged( args );
		}
		#endregion 
        
        #region FireMeasureValueListItem

		internal void FireMeasureValueListItem( MeasureValueListItemEventArgs args )
		{
			if ( null != this.MeasureValueListItem )
			{
				this.MeasureValueListItem( this, args );
			}
		}
		#endregion 

		#region ReSyncContents

		/// <summary>
		/// If there is a drop down created, resyncs the contents of the drop down by calling LoadCombo.
		/// </summary>
		public void ReSyncContents( )
		{
			if ( this.dropDown != null )
			{
				this.LoadCombo( this.DropDown );
			}
		}
		#endregion 
		
		#region ForceLoadCombo

		internal void ForceLoadCombo( )
		{
			this.forceLoadCombo = true;
		}
		#endregion 
		
		#region ItemHasImages

		internal bool ItemHasImages
		{
			get
			{
				// Always recalc the image flag if the this.recalcItemHasImages flag is set.
				//
				if ( ! this.recalcItemHasImages )
					return this.itemHasImages;

				this.recalcItemHasImages = false;
				this.itemHasImages = false;
				for ( int i = 0; i < this.ValueListItems.Count; i++ )
				{
					if ( null != this.ValueListItems[i].Appearance.Image )
					{
						this.itemHasImages = true;
						break;
					}
				}

				return this.itemHasImages;
			}
		}
		#endregion 
		
		#region SetDropDownFont

		/// <summary>
		/// Sets the font of the dropdown list.
		/// </summary>
		/// <param name="appData">The appearance data that provides the font settings.</param>
		internal void SetDropDownFont( ref AppearanceData appData )
		{
			Font oldCustom = this.customFont;

			// If the appearance gives no font, the dropdown falls back to its base font.
			this.customFont = appData.FontData.CreateFont( this.baseFont );

			if ( this.customFont != null )
			{
				this.DropDown.Font = this.customFont;
			}
			else
			{
				this.DropDown.Font = this.baseFont;
			}
			// The old font is disposed only after the dropdown has switched, so the dropdown never
			// holds a disposed font.
			if ( oldCustom != null )
				oldCustom.Dispose();
		}
		#endregion 
		

		#endregion

        /// <summary>
        /// Passes the mouse wheel message on to the dropdown list, if the dropdown
        /// has been created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ProcessOnMouseWheel(MouseEventArgs args)
        {
            if (dropDown == null)
                return;

            dropDown.SendMouseWheelMessage(args);
        }


		#region IDeserializationCallback Members

		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
			// The deserialization constructor sets these fields without subscribing, so the
			// handlers are hooked here.
			if ( null != this.valueListItems )
				this.valueListItems.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.appearanceHolder )
				this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization( sender );
        }

		private int InternalFindString( string s, int startIndex, bool exact )
		{
			if ( 0 == this.ValueListItems.Count )
				return -1;
                
			// The search starts after startIndex, so -1 searches from the first item.
			int idx = startIndex + 1;
			if ( idx >= this.ValueListItems.Count )
				return -1;

			ValueListItem vli = null;
			string vliDisplayString = null;
			for ( int i = idx; i < this.ValueListItems.Count; i++ )
			{
				vli = this.ValueListItems[ i ];
				vliDisplayString = vli.DisplayString;

                // An exact match is case-sensitive. A prefix match ignores case: "ab" matches
                // "ABC". Both use the current culture, and a null prefix never matches.
                if (exact ? 0 == string.Compare( s, vliDisplayString, false, CultureInfo.CurrentCulture )
                          : null != s && 0 == string.Compare( s, 0, vliDisplayString, 0, s.Length, true, CultureInfo.CurrentCulture ))
                                                                    
                    return i;
			}

			return -1;
		}
		#endregion

		#region GetObjectData

		/// <summary>
		/// This method is called in in response to an ISerializable.GetObjectData call. It provides a derived instance with the opportunity
		/// to serialize its state and also gives it an opportunity to override the actual <see cref="SerializationInfo"/> being used.
		/// </summary>
		/// <param name="info">The SerializationInfo that will be used when the derived instance is serialized.</param>
		/// <param name="context">The StreamingContext that provides context related to the serialized instance.</param>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
		#endregion

		#region OnDeserialization

		/// <summary>
		/// This method is invoked from the IDeserializationCallback.OnDeserialization implementation.
		/// </summary>
		/// <param name="sender">The sender reference passed to the OnDeserialization method when the implmentation was invoked.</param>
		protected virtual void OnDeserialization(object sender)
		{
		}
		#endregion

		#region ValueListBindableAttribute
		/// <summary>
		/// When applied to a class, indicates whether the programmer intended
		/// Bindable Property Mechanism intervention
		/// </summary>
		[AttributeUsage(AttributeTargets.Class)]
		public class ValueListBindableAttribute : Attribute
		{
			private bool bindable;

			/// <summary>
			/// Constructor
			/// </summary>
			public ValueListBindableAttribute(bool bindable)
			{
				this.bindable = bindable;
			}

			/// <summary>
			/// Return true if field should be bound to prop
			/// </summary>
			public bool Bindable
			{
				get
				{
					return this.bindable;
				}
			}
		}
		#endregion

		#region ValueListTypeConverter

		/// <summary>
		/// Converts the immutable properties of a type to a instance descriptor object.
		/// </summary>
		public sealed class ValueListTypeConverter : ExpandableObjectConverter
		{		
			/// <summary>
			/// Called when converting from an object to a specific type to determine if the converter can handle the conversion.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext that provides the context for the conversion.</param>
			/// <param name="destinationType">The Type that represents the destination type of the conversion.</param>
			/// <returns>True if the converter can convert the source object to the specified destination type; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				if ( destinationType == typeof(InstanceDescriptor) ) 
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Called when converting an object from one type to another.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext that provides the context for the conversion.</param>
			/// <param name="culture">The CultureInfo used to convert the value.</param>
			/// <param name="value">The object value to convert.</param>
			/// <param name="destinationType">The Type that represents the destination type of the conversion.</param>
			/// <returns>An Object representing the converted value as the specified destination type.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
			{
				if ( destinationType == null ) 
				{
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_173") );
				}
				if ( destinationType == typeof(InstanceDescriptor) && value is Infragistics.Win.ValueList ) 
				{
					Infragistics.Win.ValueList valueList = (Infragistics.Win.ValueList)value;
					// Designer code recreates the list through the int constructor with its id. A
					// type without that constructor falls back to the base conversion.
					ConstructorInfo conInfo = value.GetType().GetConstructor( new Type[] {typeof( int )} );
					if ( conInfo != null ) 
					{
						return new InstanceDescriptor( conInfo, new object[] {valueList.internalID}, false);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion
	}
}
