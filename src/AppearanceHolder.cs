using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win
{	
    /// <summary>
    /// A class used to serialize an Appearance or a reference to an Appearance from another collection
    /// </summary>
    [ Serializable() ]
    [EditorBrowsable( EditorBrowsableState.Never )]
	public class AppearanceHolder : ISerializable, IDeserializationCallback
	{
		#region Private Members

		private AppearancesCollection collection = null;	
		private AppearanceBase appearance = null;

		// this is created for properties like the RowSelectorAppearance that return
		// LinkedAppearance from the subobject...it really doesn't serve any other
		// purpose and was added only to address a version 1 issue
		//
		private LinkedAppearance linkedAppearance = null;
		private int internalId = 0;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="AppearanceHolder"/> class. 
		/// </summary>
		public AppearanceHolder ()
		{
		}
		#endregion Constructor

		#region SubObjectPropChanged
		
		private Infragistics.Shared.SubObjectPropChangeEventHandler propChangedDelegate = null;

		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		/// <summary>
		/// The event handler to hook to on the appearance object to fire the event
		/// for property changes
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}
		/// <summary>
		/// Raises the SubObjectPropChanged event.
		/// </summary>
		protected void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			if ( null != this.propChangedDelegate )
				this.propChangedDelegate( propChange );
		}
		/// <summary>
		/// This event is raised whenever a property changes on this object.
		/// </summary>
		[ Browsable( false ) ]
		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add
			{
				if ( this.propChangedDelegate == null )
				{
					this.propChangedDelegate = value;
					return;
				}

				this.propChangedDelegate += value;

			}
			remove
			{
				// Record that fact that someone has unhooked.
				//
				if ( this.propChangedDelegate != null )
					this.propChangedDelegate -= value;
			}
		}
		#endregion SubObjectPropChanged

		#region Collection

		/// <summary>
		/// Gets or sets the appearances collection used to resolve the appearance held by this instance.
		/// </summary>
		public AppearancesCollection Collection
		{
			get { return this.collection; }
			set 
			{ 
				this.collection = value; 
			}
		}
		#endregion //Collection

		#region RootAppearance
		/// <summary>
		/// Gets the appearance that is being held by this instance of AppearanceHolder.
		/// </summary>
		[ Browsable( false ), EditorBrowsable(EditorBrowsableState.Never)]
		public AppearanceBase RootAppearance
		{
			get
			{
                if(this.Appearance is LinkedAppearance)
				    return ( (LinkedAppearance)this.Appearance ).RootAppearance;

                return this.Appearance;			
			}
		}
		#endregion //RootAppearance

		#region Appearance
        /// <summary>
        /// Returns / Sets an appearance object for this instance of AppearanceHolder
        /// </summary>
		public AppearanceBase Appearance
        {
            // The getter never returns null. It resolves in a fixed order: the cached appearance,
            // then the internal ID looked up in the collection, then a clone of the kept
            // LinkedAppearance's root, and finally a new Appearance. Whatever it finds is cached,
            // so after any read HasAppearance is true.
            get
            {
                if ( this.appearance != null )
                    return this.appearance;

                // An ID of zero means no collection reference. If the collection is unset or does
                // not hold the ID, resolution falls through to the later steps.
                if ( internalId != 0 && null != this.collection )
                {
                    Appearance appearanceFromId = collection.GetAppearanceFromInternalID( internalId );
                    if ( appearanceFromId != null )
                    {
                        // Wrapping the collection entry in a LinkedAppearance leaves the shared
                        // entry itself unowned by this holder.
                        this.appearance = new LinkedAppearance( internalId );
                        ((LinkedAppearance)this.appearance).Initialize(appearanceFromId);
                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        this.appearance.Holder = this;
                    }
                }

                if ( null == this.appearance && null != this.linkedAppearance )
                {
                    // The root is cloned so that edits through this holder do not change the
                    // shared root appearance.
                    this.appearance = this.linkedAppearance.RootAppearance.Clone() as AppearanceBase;
                    this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;					
                    this.appearance.Holder = this;
                }

				// If the appearance is still null, create a new Appearance instance.
				//
				if ( null == this.appearance )
				{
					this.appearance = new Appearance( );
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;					
					this.appearance.Holder = this;
				}

                return this.appearance;
            }
            set
            {
                // Reset runs first so the previous appearance is unhooked and released, and any
                // old ID or link is cleared before the new value is stored.
                this.Reset(); 

                if ( value is LinkedAppearance )
                {
                    // A LinkedAppearance with ID zero has no entry in the collection, so only a
                    // copy of its root can be kept.
                    if ( value.InternalID == 0 )
                    {
                        this.appearance = ( (LinkedAppearance)value ).RootAppearance.Clone() as AppearanceBase;
						this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						if ( null == this.appearance.Holder )
							this.appearance.Holder = this;
                    }
                    else
                    {
						// If the appearance has an internal ID (i.e. the container's collection contains
						// it), use that....and maintain a reference to the LinkedAppearance instance
						//
                        this.internalId = value.InternalID;
                        // The LinkedAppearance is kept as a fallback for the getter when the ID
                        // cannot be resolved against the collection.
                        this.linkedAppearance = value as LinkedAppearance;						
                    }
                }
                else
                {
					// If the appearance is part of the collection that is being held on, 
					// simply use the internalID and get rid of the appearance reference
					//
					if ( null != value && 0 != value.InternalID && null != this.Collection && this.Collection.Contains( value ) )
					{
						// Only the ID is stored, so the getter will later wrap the collection
						// entry in a LinkedAppearance rather than hold this instance.
						this.internalId = value.InternalID;
						return;
					}

                    this.appearance = value;

                    if ( null != this.appearance )
                    {
                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						// An appearance that already has a holder keeps it. Reset releases the
						// holder only when it is this instance.
						if ( null == this.appearance.Holder )
							this.appearance.Holder = this;
                    }
                }
            }
        }
		#endregion //Appearance

		#region HasAppearance 
		/// <summary>
		/// Gets the indication whether this instance has an associated appearance.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				if ( null != this.appearance )
					return true;

				return 0 != this.internalId;
			}
		}
		#endregion //HasAppearance

		#region Public Methods

		#region Clone

		/// <summary>
		/// Returns a new instance of the <b>AppearanceHolder</b> object with the same properties as the object being cloned.
		/// </summary>
		/// <returns>A new instance of the <see cref="AppearanceHolder"/> object with the same properties as the object being cloned.</returns>
		public AppearanceHolder Clone()
		{
			AppearanceHolder newAppearanceHolder =  null;

			// The second this object is set into the collection, that collection is responsible for cloning it...
			//
			newAppearanceHolder =  (AppearanceHolder)this.MemberwiseClone();

			// Reset the subscribed event handler...
			//
			newAppearanceHolder.subObjectPropChangeHandler = null;
			// The cached handler is bound to the original holder. Clearing it stops the clone's
			// appearance from raising events to the original's subscribers.
			newAppearanceHolder.propChangedDelegate = null;			

			// Instead of assigning the same appearance, clone it..If it's not in the collection, clone it
			//
			if ( null != this.appearance && ( null == this.Collection || false == this.Collection.Contains( this.appearance ) ) )
			{
				// Assigning through the setter resets the clone's copied fields and hooks the new
				// copy. Appearances held by the collection are not copied; the clone keeps only
				// the internal ID.
				newAppearanceHolder.Appearance = (AppearanceBase)((ICloneable)this.appearance).Clone();
				// The setter assigns a holder only when none is set, so this line makes sure the
				// copy belongs to the clone.
				newAppearanceHolder.Appearance.Holder = newAppearanceHolder;
			}
			else
				newAppearanceHolder.appearance = null;

			return newAppearanceHolder;
		}
		#endregion //Clone
		#region ShouldSerialize
		/// <summary>
		/// Returns a boolean value indicating whether the appearance object (underlying Appearance Holder) has been
		/// modified for serialization.
		/// </summary>
		/// <returns>Returns true or false depending on whether a property of the Appearance object has been modified</returns>
		public bool ShouldSerialize()
		{
			if ( false == this.HasAppearance ) 
				return false;

			if ( 0 != this.internalId ) 
				return true;			

			// This is only reached when the appearance field is set, so the getter returns it
			// rather than creating a new one.
			return this.Appearance.ShouldSerialize();
		}
		#endregion //ShouldSerialize

		#region Reset
		/// <summary>
		/// Reinitializes the <see cref="AppearanceHolder"/> to its 'uninitalized' state.
		/// </summary>
		public void Reset( ) 
		{
			if ( null != this.appearance )
			{
				// The appearance may belong to another holder, so its Holder is cleared only when
				// it points to this one.
				if ( this.appearance.Holder == this )
					this.appearance.Holder = null;

				this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearance = null;
			}

			this.linkedAppearance = null;
			this.internalId = 0;
		}
        #endregion Reset

        #region When Being Deserialized
        /// <summary>
        /// This constructor is used when deserializing the holder to initialize its values.
        /// </summary>
        /// <param name="info">The SerializationInfo instance containing the 
        /// information necessary to complete the initialization process.</param>
        /// <param name="context">The StreamingContext instance defining 
        /// the source of the stream that is passed to the instance.</param>
        protected AppearanceHolder( SerializationInfo info, StreamingContext context )
        {
            // Get all the values that were serialized.
            //
            foreach(SerializationEntry entry in info)
            {
                if(entry.Name == null)
                    continue;

                // IsInterned returns null for a name that is not interned, and such an entry
                // matches neither key and is skipped.
                string entryName = string.IsInterned(entry.Name) ;

                if( entryName == "Id" )
                {
                    this.internalId = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), this.internalId ); 
                    continue; 
                } 
                
                // Handlers are not hooked here. OnDeserialization hooks them once the whole graph
                // has been deserialized.
                if( entryName == "Appearance" )
                {
                    // Set the default value. 
                    //
                    this.appearance = (Appearance)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Appearance ), this.appearance ); 
                    continue; 
                }
            }
        }
        #endregion [When Being Deserialized]

        #region GetObjectData
        /// <summary>
        /// This method is used when requesting serialization of the holder.
        /// </summary>
        /// <param name="info">The SerializationInfo instance containing the 
        /// information necessary to complete the serialization process.</param>
        /// <param name="context">The StreamingContext instance defining 
        /// the destination of the serialization.</param>
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            // Serialize ID
            //
            if ( null != this.appearance )
            {
                // Exactly one of "Id" or "Appearance" is written, and nothing is written for an
                // empty holder. An appearance that is part of this holder's collection goes out as
                // its ID; anything else goes out by value.
                if ( 0 == this.Appearance.InternalID || null == this.Collection || false == this.Collection.Contains( this.appearance ) )
                {
                    // A linked appearance is written as its root, because the deserializing
                    // constructor reads the "Appearance" value as a plain Appearance.
                    if ( this.appearance is LinkedAppearance )
                        info.AddValue("Appearance", ( (LinkedAppearance)this.appearance ).RootAppearance );
                    else
                        info.AddValue("Appearance", this.appearance );
                }
                else
                    info.AddValue( "Id", this.Appearance.InternalID );
            }
            else if ( 0 != this.internalId )
                info.AddValue( "Id", this.internalId );

        }
        #endregion [GetObjectData]

        #region InitializeFrom
        /// <summary>
        /// Initializes this AppearanceHolder with the settings of another AppearanceHolder.
        /// </summary>
        /// <param name="source">The AppearanceHolder whose values will be used
        /// to initialize this AppearanceHolder.</param>
        public void InitializeFrom( AppearanceHolder source )
        {
            this.Reset();

            // Only a standalone Appearance that belongs to no collection is copied. In every other
            // case just the ID is taken over, and that ID may be zero.
            if ( source.appearance != null && source.appearance is Appearance && ( (Appearance)source.appearance ).Collection == null )
            {
				if ( this.appearance != null )
					this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                this.appearance = source.appearance.Clone() as Appearance;
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            else
                this.internalId = source.internalId;
        }
        #endregion InitializeFrom

		#region IDeserializationCallback.OnDeserialization
		/// <summary>
		/// Hooking is deferred to this point because the appearance may not be fully deserialized
		/// while the constructor runs.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( Object sender )
		{
			if ( null != this.appearance )
                this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion // IDeserializationCallback.OnDeserialization

		#endregion	// Public Methods
	}
}
