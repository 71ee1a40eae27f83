/*
 * Holds the visual settings of a scroll bar: four appearance slots (whole control, buttons, thumb,
 * track), whether min/max buttons show, and the arrow style. Each slot lives in a lazily created
 * AppearanceHolder bound to a shared AppearancesCollection and subscribed to the base change
 * handler, so edits inside an appearance come back through OnSubObjectPropChanged as a
 * property-specific notification. The Resolve methods fill an AppearanceData for one part by
 * trying a replaceable callback first, then the part's own appearance, then falling back to
 * ResolveAppearance for control-wide values and system-colour defaults. Binary serialization
 * writes only non-default values, and OnDeserialization must run after the serialization
 * constructor to re-subscribe the restored holders. The type converter lets the designer recreate
 * the object from its parameterless constructor.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using System.Text;
using Infragistics.Win;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
    /// <summary>
    /// Summary description for ScrollBarLook.
    /// </summary>
	[TypeConverter(typeof(ScrollBarLookTypeConverter))]
	[Serializable()]
	public partial class ScrollBarLook : SubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Constants

		/// <summary>
		/// Default for MinMaxButtonsVisible; used by the field initializer, the serialization
		/// constructor and ResetMinMaxButtonsVisible.
		/// </summary>
		private const bool			minMaxButtonsVisibleDefault = false;
		/// <summary>
		/// Default arrow style; ShouldSerializeScrollBarArrowStyle and ResetScrollBarArrowStyle use
		/// the same OneAtEachEnd literal instead of this constant, so changing it here alone would
		/// make them disagree.
		/// </summary>
		private const ScrollBarArrowStyle scrollBarArrowStyleDefault    = ScrollBarArrowStyle.OneAtEachEnd;

		#endregion // Constants
		#region Private Vars
		
		private bool				minMaxButtonsVisible		= minMaxButtonsVisibleDefault;

		/// <summary>
		/// Shared collection handed to every holder; it is re-assigned to a holder on each access
		/// to its appearance, so a later InitializeAppearances call takes effect.
		/// </summary>
		private AppearancesCollection			appearances			= null;
		
		/// <summary>
		/// Null until an appearance property is first read or written, or until deserialization
		/// restores it; the Has... properties test for null so that checking does not create a
		/// holder.
		/// </summary>
		private AppearanceHolder		appearanceHolder			= null;
		private AppearanceHolder		buttonAppearanceHolder		= null;
		private AppearanceHolder		thumbAppearanceHolder		= null;
		private AppearanceHolder		trackAppearanceHolder		= null;

		// custom resolution callbacks
		private ResolveAppearanceCallback appearanceCallback			= null;
		/// <summary>
		/// When any of these callbacks is non-null it replaces the built-in resolution for that
		/// part entirely.
		/// </summary>
		private ResolveAppearanceCallback buttonAppearanceCallback		= null;
		private ResolveAppearanceCallback thumbAppearanceCallback		= null;
		private ResolveAppearanceCallback trackAppearanceCallback		= null;
		/// <summary>
		/// Starts at the same value as scrollBarArrowStyleDefault.
		/// </summary>
		private ScrollBarArrowStyle scrollBarArrowStyle                 = Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle.OneAtEachEnd;

		#endregion Private Vars

		#region Constructors/Destructors

		/// <summary>
        /// Creates an instance of <see cref="ScrollBarLook"/>
		/// </summary>
		public ScrollBarLook()
		{
		}

		/// <summary>
		/// Only stores the collection; holders created later pick it up from the field.
		/// </summary>
		public ScrollBarLook( AppearancesCollection appearances )
		{
			this.appearances = appearances;
		}

		#region Constructor (serialization)

		/// <summary>
		/// This constructor is used for deserializing the object when deserializing 
		/// the appearance collection
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ScrollBarLook( SerializationInfo info, StreamingContext context )
		{
			// Reset all member variables to their default since the base class version of the
			// object may not have run through its constructor.
			this.minMaxButtonsVisible		= ScrollBarLook.minMaxButtonsVisibleDefault;
			// Fields are reset here, but holders are not subscribed to change events until
			// OnDeserialization runs.
			this.scrollBarArrowStyle        = ScrollBarLook.scrollBarArrowStyleDefault;

			this.appearances			= null;

			this.appearanceHolder		= null;
			this.buttonAppearanceHolder = null;
			this.thumbAppearanceHolder	= null;
			this.trackAppearanceHolder	= null;

			this.appearanceCallback				= null;
			this.buttonAppearanceCallback		= null;
			this.thumbAppearanceCallback		= null;
			this.trackAppearanceCallback		= null;
			
			// Entries are matched by name, so their order in the stream does not matter; names not
			// listed in the switch are ignored.
			SerializationInfoEnumerator e = info.GetEnumerator();

			while ( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;

				switch (entry.Name)
				{
					case "MinMaxButtonsVisible":
						// Assigned through the property, so a value different from the current one
						// raises a change notification during construction.
						this.MinMaxButtonsVisible   = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.MinMaxButtonsVisible);
						break;
					case "ScrollBarArrowStyle":
						// Both assignments go through the property setter, so an undefined enum
						// value throws InvalidEnumArgumentException; the second assignment,
						// through Utils.DeserializeProperty, sets the final value.
						this.ScrollBarArrowStyle = (ScrollBarArrowStyle)(int)entry.Value;
						this.ScrollBarArrowStyle = (ScrollBarArrowStyle)Utils.DeserializeProperty(entry, typeof(ScrollBarArrowStyle), this.ScrollBarArrowStyle);
						break;
					case "Appearance":
						// The holder is stored without subscribing to SubObjectPropChanged; that
						// is done in OnDeserialization.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolder);
						break;
					case "ButtonAppearance":
						this.buttonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.buttonAppearanceHolder);
						break;
					case "ThumbAppearance":
						this.thumbAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.thumbAppearanceHolder);
						break;
					case "TrackAppearance":
						this.trackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.trackAppearanceHolder);
						break;
					case "Tag":
						// The Tag entry is handed to the base class, which also writes it in
						// GetObjectData.
						base.DeserializeTag(entry);
						break;
				
				}
			}	
		}
		#endregion //Constructor (serialization)
		#endregion // Constructors/Destructors

		#region ISerializable.GetObjectData

		/// <summary>
		/// Writes an entry only when its ShouldSerialize check reports a non-default value, so a
		/// look left at defaults produces just the Tag data and whatever derived classes add.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.ShouldSerializeAppearance()==true)
				Utils.SerializeProperty(info,"Appearance",this.appearanceHolder);

			if (this.ShouldSerializeButtonAppearance()==true)
				Utils.SerializeProperty(info,"ButtonAppearance",this.buttonAppearanceHolder);

			if (this.ShouldSerializeTrackAppearance()==true)
				Utils.SerializeProperty(info,"TrackAppearance",this.trackAppearanceHolder);

			if (this.ShouldSerializeThumbAppearance()==true)
				Utils.SerializeProperty(info,"ThumbAppearance",this.thumbAppearanceHolder);

			if (this.ShouldSerializeScrollBarArrowStyle() == true)
				Utils.SerializeProperty(info, "ScrollBarArrowStyle", this.scrollBarArrowStyle);

			base.SerializeTag( info );

			if (this.ShouldSerializeMinMaxButtonsVisible()==true)
				Utils.SerializeProperty(info,"MinMaxButtonsVisible",this.minMaxButtonsVisible );

			// Calls the protected virtual overload, not this interface method, so derived classes
			// can append their own entries after these.
			this.GetObjectData(info, context);
		}

		#endregion // ISerializable
		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// Runs once the whole object graph is deserialized, when the restored holders are in
		/// place.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			// We need to hook up events after deserializing.
			//
			if (null != this.appearanceHolder)
				appearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;

			// Holders that were not in the stream stay null and are created and subscribed lazily
			// by their property getters.
			if (null != this.buttonAppearanceHolder)
				buttonAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;

			if (null != thumbAppearanceHolder)
				thumbAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;

			if (null != trackAppearanceHolder)
				trackAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;

			// Lets derived classes finish their own deserialization after the holders are wired
			// up.
			this.OnDeserialization(sender);
		}

		#endregion // IDeserializationCallback
		#region Properties

		#region MinMaxButtonsVisible

		/// <summary>
		/// Returns or sets whether the Min/Max buttons are present on the scrollbar.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarLook_P_MinMaxButtonsVisible")]
		[LocalizedCategory("LC_Appearance")]
		public bool MinMaxButtonsVisible
		{
			get
			{
				return this.minMaxButtonsVisible;
			}

			set	
			{
				// Setting the current value again does nothing and raises no notification.
				if (value != this.minMaxButtonsVisible)
				{
					this.minMaxButtonsVisible = value;

					this.NotifyPropChange( ScrollBarPropertyIds.MinMaxButtonsVisible );
				}
			}
		}

		/// <summary>
		/// Resets the MinMaxButtonsVisible property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMinMaxButtonsVisible()
		{
			// Goes through the setter, so a notification is raised only if the value was not
			// already false.
			this.MinMaxButtonsVisible = ScrollBarLook.minMaxButtonsVisibleDefault;
		}

		#endregion MinMaxButtonsVisible

		#region ScrollBarArrowStyle
		[LocalizedDescriptionAttribute("LD_ScrollBarLook_P_ScrollBarArrowStyle")]
		[LocalizedCategoryAttribute("LC_Appearance")]
		public ScrollBarArrowStyle ScrollBarArrowStyle
		{
			get
			{
				return scrollBarArrowStyle;
			}
			set
			{
				// Validation happens only when the value changes; an equal value returns without
				// checking.
				if (value != scrollBarArrowStyle)
				{
					// Rejects integers cast to the enum that match no named member, e.g.
					// (ScrollBarArrowStyle)99.
					if (!Enum.IsDefined(typeof(ScrollBarArrowStyle), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ScrollBarArrowStyle));


					scrollBarArrowStyle = value;
					this.NotifyPropChange( ScrollBarPropertyIds.ScrollBarArrowStyle );
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeScrollBarArrowStyle()
		{
			// True for any style other than OneAtEachEnd, which is what both serialization paths
			// check.
			return scrollBarArrowStyle != ScrollBarArrowStyle.OneAtEachEnd;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetScrollBarArrowStyle()
		{
			// Through the setter, so resetting an already-default style raises no notification.
			this.ScrollBarArrowStyle = ScrollBarArrowStyle.OneAtEachEnd;
		}

		#endregion ScrollBarArrowStyle
		#region Appearance
		
		/// <summary>
		/// Allows for the setting of the appearance of the control.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarLook_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceBase Appearance
		{
			get
			{
				// Reading the property creates and subscribes the holder, so callers that only
				// want to test for an appearance should use HasAppearance instead.
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
				}

				// Rebound on each read so the holder always refers to the collection currently
				// held by this look.
				appearanceHolder.Collection = appearances;
					
				return appearanceHolder.Appearance;
			}

			set	
			{
				// Assignment is skipped only when a holder exists, already has an appearance, and
				// that appearance is the same reference as value.
				if ( this.appearanceHolder == null || !this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance)
				{
					if ( this.appearanceHolder == null )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
					}

					// The collection is set before the appearance so the holder is bound to the
					// right collection when it receives the value.
					appearanceHolder.Collection = appearances;
					appearanceHolder.Appearance = value;

					this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
				}
			}
		}
		/// <summary>
		/// Returns true if the object has an appearance
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			// Never creates the holder; false both when there is no holder and when the holder
			// holds no appearance.
			get { return  this.appearanceHolder != null && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Called by the editor to determine if the subobject should be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAppearance()
		{
			// Both conditions are needed: the holder must exist with an appearance, and the holder
			// itself must report something worth saving.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the appearance to its default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAppearance()
		{
			// With no appearance there is nothing to clear, so no notification is raised.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.Appearance );
			}
		}

		#endregion Appearance
		#region ButtonAppearance
		
		/// <summary>
		/// Allows for the setting of the button appearance.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarLook_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceBase ButtonAppearance
		{
			// Same lazy creation and collection rebinding as the Appearance getter, for the
			// buttons' holder.
			get
			{
				if ( this.buttonAppearanceHolder == null )
				{
					this.buttonAppearanceHolder = new AppearanceHolder();
					this.buttonAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
				}

				buttonAppearanceHolder.Collection = appearances;
					
				return buttonAppearanceHolder.Appearance;
			}

			set	
			{
				// Skips only when the same appearance reference is already held.
				if ( this.buttonAppearanceHolder == null || !this.buttonAppearanceHolder.HasAppearance ||
					value != this.buttonAppearanceHolder.Appearance)
				{
					if ( this.buttonAppearanceHolder == null )
					{
						this.buttonAppearanceHolder = new AppearanceHolder();
						this.buttonAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
					}

					buttonAppearanceHolder.Collection = appearances;
					buttonAppearanceHolder.Appearance = value;

					this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
				}
			}
		}
		/// <summary>
		/// Returns true if the object has an appearance
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasButtonAppearance
		{
			// Does not create the button holder.
			get { return  this.buttonAppearanceHolder != null && this.buttonAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Called by the editor to determine if the subobject should be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeButtonAppearance()
		{
			// False unless the button holder exists, has an appearance and reports serializable
			// content.
			return this.HasButtonAppearance && this.buttonAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the button appearance to its default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetButtonAppearance()
		{
			// Notifies only when a button appearance was actually cleared.
			if ( this.HasButtonAppearance )
			{
				this.buttonAppearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance );
			}
		}

		#endregion ButtonAppearance
		#region ThumbAppearance
		
		/// <summary>
		/// Allows for the setting of the thumb appearance.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarLook_P_ThumbAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceBase ThumbAppearance
		{
			// Lazily creates and subscribes the thumb holder; HasThumbAppearance avoids this.
			get
			{
				if ( this.thumbAppearanceHolder == null )
				{
					this.thumbAppearanceHolder = new AppearanceHolder();
					this.thumbAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
				}

				thumbAppearanceHolder.Collection = appearances;
					
				return thumbAppearanceHolder.Appearance;
			}

			set	
			{
				// Skips only when the same thumb appearance reference is already held.
				if ( this.thumbAppearanceHolder == null || !this.thumbAppearanceHolder.HasAppearance ||
					value != this.thumbAppearanceHolder.Appearance)
				{
					if ( this.thumbAppearanceHolder == null )
					{
						this.thumbAppearanceHolder = new AppearanceHolder();
						this.thumbAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
					}

					thumbAppearanceHolder.Collection = appearances;
					thumbAppearanceHolder.Appearance = value;

					this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
				}
			}
		}
		/// <summary>
		/// Returns true if the object has an appearance
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasThumbAppearance
		{
			// Does not create the thumb holder.
			get { return  this.thumbAppearanceHolder != null && this.thumbAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Called by the editor to determine if the subobject should be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeThumbAppearance()
		{
			// Requires an existing thumb appearance with serializable content.
			return this.HasThumbAppearance && this.thumbAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the thumb appearance to its default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetThumbAppearance()
		{
			// Notifies only when a thumb appearance was actually cleared.
			if ( this.HasThumbAppearance )
			{
				this.thumbAppearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance );
			}
		}

		#endregion ThumbAppearance
		#region TrackAppearance
		
		/// <summary>
		/// Allows for the setting of the track appearance.
		/// </summary>
		[LocalizedDescription("LD_ScrollBarLook_P_TrackAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceBase TrackAppearance
		{
			// Lazily creates and subscribes the track holder; HasTrackAppearance avoids this.
			get
			{
				if ( this.trackAppearanceHolder == null )
				{
					this.trackAppearanceHolder = new AppearanceHolder();
					this.trackAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
				}

				trackAppearanceHolder.Collection = appearances;
					
				return trackAppearanceHolder.Appearance;
			}

			set	
			{
				// Skips only when the same track appearance reference is already held.
				if ( this.trackAppearanceHolder == null || !this.trackAppearanceHolder.HasAppearance ||
					value != this.trackAppearanceHolder.Appearance)
				{
					if ( this.trackAppearanceHolder == null )
					{
						this.trackAppearanceHolder = new AppearanceHolder();
						this.trackAppearanceHolder.SubObjectPropChanged	+= base.SubObjectPropChangeHandler;
					}

					trackAppearanceHolder.Collection = appearances;
					trackAppearanceHolder.Appearance = value;

					this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
				}
			}
		}
		/// <summary>
		/// Returns true if the object has an appearance
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasTrackAppearance
		{
			// Does not create the track holder.
			get { return  this.trackAppearanceHolder != null && this.trackAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Called by the editor to determine if the subobject should be serialized
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeTrackAppearance()
		{
			// Requires an existing track appearance with serializable content.
			return this.HasTrackAppearance && this.trackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the track appearance to its default values
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetTrackAppearance()
		{
			// Notifies only when a track appearance was actually cleared.
			if ( this.HasTrackAppearance )
			{
				this.trackAppearanceHolder.Reset();
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance );
			}
		}

		#endregion TrackAppearance
		#region AppearanceCallback
		
		/// <summary>
		/// Callback used to resolve the appearance of the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ResolveAppearanceCallback AppearanceCallback
		{
			// Plain field access with no change notification; the callback is neither serialized
			// nor copied by Clone.
			get { return this.appearanceCallback; }
			set {this.appearanceCallback = value; }
		}

		#endregion AppearanceCallback
		#region ButtonAppearanceCallback
		
		/// <summary>
		/// Callback used to resolve the appearance of the buttons.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ResolveAppearanceCallback ButtonAppearanceCallback
		{
			// No change notification; when set, ResolveButtonAppearance uses only this callback,
			// and ResolveScrollThumbAppearance also calls it.
			get { return this.buttonAppearanceCallback; }
			set { this.buttonAppearanceCallback = value; }
		}

		#endregion ButtonAppearanceCallback
		#region ThumbAppearanceCallback
		
		/// <summary>
		/// Callback used to resolve the appearance of the thumb.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ResolveAppearanceCallback ThumbAppearanceCallback
		{
			// No change notification; when set, ResolveScrollThumbAppearance uses only this
			// callback.
			get { return this.thumbAppearanceCallback; }
			set { this.thumbAppearanceCallback = value; }
		}

		#endregion ThumbAppearanceCallback
		#region TrackAppearanceCallback
		
		/// <summary>
		/// Callback used to resolve the appearance of the track.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ResolveAppearanceCallback TrackAppearanceCallback
		{
			// No change notification; when set, ResolveScrollTrackAppearance uses only this
			// callback.
			get { return this.trackAppearanceCallback; }
			set { this.trackAppearanceCallback = value; }
		}

		#endregion TrackAppearanceCallback

		#endregion Properties
		#region Methods

		/// <summary>
		/// Called to initialize the appearances that the object will reference.
		/// </summary>
		/// <param name="appearances">The AppearancesCollection containing the objects.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitializeAppearances( AppearancesCollection appearances )
		{
			// Stored for holders created later; existing holders are updated right below.
			this.appearances = appearances;

			// Null holders are skipped, so this never creates a holder.
			if ( this.appearanceHolder != null )
				this.appearanceHolder.Collection = appearances;

			if ( this.buttonAppearanceHolder != null )
				this.buttonAppearanceHolder.Collection = appearances;

			if ( this.thumbAppearanceHolder != null )
				this.thumbAppearanceHolder.Collection = appearances;

			if ( this.trackAppearanceHolder != null )
				this.trackAppearanceHolder.Collection = appearances;
		}


		/// <summary>
		/// Reset sub properties to default.
		/// </summary>
		public void Reset()
		{
			// Each reset raises its own notification only if its value actually changed, so a look
			// already at defaults raises none.
			this.ResetAppearance();
			this.ResetButtonAppearance();
			this.ResetMinMaxButtonsVisible();
			this.ResetScrollBarArrowStyle();
			this.ResetThumbAppearance();
			this.ResetTrackAppearance();

			// Need to reset the Tag as well
			this.ResetTag();
		}

		/// <summary>
		/// Used to determine if the properties should be serialized.
		/// </summary>
		/// <returns>Returns true if any properties need to be serialized.</returns>
		public bool ShouldSerialize()
		{
			// Short-circuits on the first part that differs from its default.
			return
				this.ShouldSerializeAppearance() ||
				this.ShouldSerializeButtonAppearance() ||
				this.ShouldSerializeMinMaxButtonsVisible() ||
				this.ShouldSerializeScrollBarArrowStyle() ||
				this.ShouldSerializeThumbAppearance() ||
				this.ShouldSerializeTrackAppearance() ||
				this.ShouldSerializeTag();
		}

		protected override void OnDispose()
		{
			// Only holders that currently report an appearance are unsubscribed, cleared and
			// released; a holder without one is left as is.
			if ( this.HasAppearance )
			{
				appearanceHolder.SubObjectPropChanged		-= base.SubObjectPropChangeHandler;
				appearanceHolder.Reset();
				appearanceHolder = null;
			}

			if ( this.HasButtonAppearance )
			{
				buttonAppearanceHolder.SubObjectPropChanged	-= base.SubObjectPropChangeHandler;
				buttonAppearanceHolder.Reset();
				buttonAppearanceHolder = null;
			}

			if ( this.HasThumbAppearance )
			{
				thumbAppearanceHolder.SubObjectPropChanged	-= base.SubObjectPropChangeHandler;
				thumbAppearanceHolder.Reset();
				thumbAppearanceHolder = null;
			}

			if ( this.HasTrackAppearance )
			{
				trackAppearanceHolder.SubObjectPropChanged	-= base.SubObjectPropChangeHandler;
				trackAppearanceHolder.Reset();
				trackAppearanceHolder = null;
			}

			// Base disposal runs last, after the holders are detached.
			base.OnDispose();
		}

		/// <summary>
		/// Maps a change raised inside one of the held appearances to the property id of the slot
		/// holding it, forwarding the original change info.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// Checked in order and the first match wins; a source that matches none of the four
			// root appearances is not forwarded.
			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.Appearance, propChangeInfo );

			else if ( this.HasButtonAppearance && propChangeInfo.Source == this.buttonAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.ButtonAppearance, propChangeInfo );

			else if ( this.HasThumbAppearance && propChangeInfo.Source == this.thumbAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.ThumbAppearance, propChangeInfo );

			else if ( this.HasTrackAppearance && propChangeInfo.Source == this.trackAppearanceHolder.RootAppearance )
				this.NotifyPropChange( ScrollBarPropertyIds.TrackAppearance, propChangeInfo );
		}

		/// <summary>
		/// Resolves the appearance of the control buttons.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to fill.</param>
		/// <param name="requestedProps">Structure containing appearance property flags to resolve.</param>
		public void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// A callback replaces the whole resolution, including the fallback to
			// ResolveAppearance.
			if (this.ButtonAppearanceCallback != null)
			{
				this.ButtonAppearanceCallback( ref appearance, ref requestedProps);
			}
			else
			{
				// The button appearance is merged before the control-wide one, so it is consulted
				// first; HasButtonAppearance avoids creating a holder through the getter.
				if ( this.HasButtonAppearance)
				{
					this.ButtonAppearance.MergeData(ref appearance, ref requestedProps);
				}
				// Fills remaining requested values from the control appearance and the
				// system-colour defaults.
				this.ResolveAppearance(ref appearance, ref requestedProps);
			}
		}

		/// <summary>
		/// Resolves the appearance of the scroll thumb.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to fill.</param>
		/// <param name="requestedProps">Structure containing appearance property flags to resolve.</param>
		public void ResolveScrollThumbAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// A thumb callback replaces everything below, including the button and control
			// fallbacks.
			if (this.ThumbAppearanceCallback != null)
			{
				this.ThumbAppearanceCallback( ref appearance, ref requestedProps);
			}
			else
			{
				// The order of consultation is thumb, button callback, button appearance, then the
				// control-wide resolution.
				if ( this.HasThumbAppearance)
				{
					this.ThumbAppearance.MergeData(ref appearance, ref requestedProps);
				}

				// Unlike ResolveButtonAppearance, the button callback here does not replace the
				// button appearance merge that follows; both run.
				if (this.ButtonAppearanceCallback != null)
				{
					this.ButtonAppearanceCallback( ref appearance, ref requestedProps);
				}
				if ( this.HasButtonAppearance)
				{
					this.ButtonAppearance.MergeData(ref appearance, ref requestedProps);
				}
				this.ResolveAppearance(ref appearance, ref requestedProps);
			}
		}

		/// <summary>
		/// Resolves the appearance of the control track.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to fill.</param>
		/// <param name="requestedProps">Structure containing appearance property flags to resolve.</param>
		public void ResolveScrollTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// A track callback skips the custom track back colour and the control-wide fallback.
			if (this.TrackAppearanceCallback != null)
			{
				this.TrackAppearanceCallback(ref appearance, ref requestedProps);
			}
			else
			{
				if ( this.HasTrackAppearance)
				{
					this.TrackAppearance.MergeData(ref appearance, ref requestedProps);
				}
				// The track gets its own back colour rule, applied only when BackColor is
				// requested and the track appearance did not set it.
				if ( ( requestedProps & AppearancePropFlags.BackColor) != 0 )
				{
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
					{
						// this.Appearance is read only after HasAppearance is true, so no holder
						// is created here.
						if (this.HasAppearance && this.Appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
						{
							// With a control back colour set: if the data's current BackColor
							// equals SystemColors.Control the track uses SystemColors.ScrollBar;
							// otherwise it uses a lightened copy of the control appearance's back
							// colour.
							if (appearance.BackColor == SystemColors.Control)
							{
								appearance.BackColor = SystemColors.ScrollBar;
							}
							else
							{
								appearance.BackColor = DrawUtility.LightLight(this.Appearance.BackColor);
							}
						}
						else
						{
							// With no control back colour, the track defaults to
							// SystemColors.ControlLight rather than the Control colour
							// ResolveAppearance would supply.
							appearance.BackColor = SystemColors.ControlLight;
						}
						// Clearing the flag stops ResolveAppearance from overwriting the track
						// colour with its SystemColors.Control default.
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
				}
				// Resolves the remaining requested values, e.g. ForeColor and BorderColor3DBase.
				this.ResolveAppearance(ref appearance, ref requestedProps);
			}
		}

				/// <summary>
		/// Resolves the appearance of the section between the control buttons.
		/// </summary>
		/// <param name="appearance">AppearanceData instance to fill.</param>
		/// <param name="requestedProps">Structure containing appearance property flags to resolve.</param>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// A control-wide callback replaces the merge and all the defaults below.
			if (this.AppearanceCallback != null)
			{
				this.AppearanceCallback( ref appearance, ref requestedProps);
			}
			else
			{
				// HasAppearance guards the getter so resolving never creates a holder.
				if ( this.HasAppearance)
				{
					this.Appearance.MergeData(ref appearance, ref requestedProps);
				}
				// Runs before the back colour default, so only a back colour set by an appearance
				// is copied to the 3D border base; e.g. an appearance BackColor of Red gives a Red
				// BorderColor3DBase when that was requested and unset.
				if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
					{
						if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
						{
							appearance.BorderColor3DBase = appearance.BackColor;
							requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
						}
					}
				}
				// Defaults the back colour to SystemColors.Control when it is requested and unset;
				// if the data's BackColor is Color.Transparent no default is applied and the flag
				// stays requested.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
				{
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
						appearance.BackColor != Color.Transparent)
					{
						appearance.BackColor = SystemColors.Control;
						requestedProps &= ~AppearancePropFlags.BackColor;
					}
				}
				// ForeColor falls back to SystemColors.ControlText when requested and not set by
				// any earlier step.
				if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 )
				{
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
					{
						appearance.ForeColor = SystemColors.ControlText;
						requestedProps &= ~AppearancePropFlags.ForeColor;
					}
				}
			}
		}

		#region Clone

		/// <summary>
		/// The copy shares the same AppearancesCollection, gets a clone of each appearance that
		/// exists, and copies the two simple settings; callbacks and Tag are not copied.
		/// </summary>
		public ScrollBarLook Clone()
		{
			ScrollBarLook clonedLook = new ScrollBarLook(appearances);

			if (HasAppearance)
			{
				// Each appearance is cloned rather than shared, so later edits to the copy do not
				// reach this look's appearance objects.
				clonedLook.Appearance = (AppearanceBase)Appearance.Clone();
			}

			if (HasButtonAppearance)
			{
				clonedLook.ButtonAppearance = (AppearanceBase)ButtonAppearance.Clone();
			}

			if (HasThumbAppearance)
			{
				clonedLook.ThumbAppearance = (AppearanceBase)ThumbAppearance.Clone();
			}

			if (HasTrackAppearance)
			{
				clonedLook.TrackAppearance = (AppearanceBase)TrackAppearance.Clone();
			}

			// Written straight to the field, so the copy raises no notification for it, while the
			// arrow style below goes through its setter.
			clonedLook.minMaxButtonsVisible = minMaxButtonsVisible;
			clonedLook.ScrollBarArrowStyle  = ScrollBarArrowStyle;

			return clonedLook;
		}

		#endregion // Clone
		#endregion Methods

		#region Virtual Methods
		/// <summary>
		/// Hook for derived classes to add their own entries; called last from the ISerializable
		/// implementation.
		/// </summary>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{

		}

		/// <summary>
		/// Hook for derived classes, called after the appearance holders have been re-subscribed.
		/// </summary>
		protected virtual void OnDeserialization(object sender)
		{
		}


		#endregion Virtual Methods
	}

	#region ScrollLookTypeConverter Class

    /// <summary>
    /// Type converter for ScrollBarLook.
    /// </summary>
	public sealed class ScrollBarLookTypeConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// InstanceDescriptor is always reported as supported so the designer can write code that
		/// recreates the look.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// always allow convert to instance descriptor since we need it for serialization
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;

			return base.CanConvertTo (context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// A null destination type throws before any conversion is tried.
			if (destinationType == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_173"));

			// Only ScrollBarLook instances, including derived types, get an InstanceDescriptor;
			// other values go to the base converter.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)
				&& value is ScrollBarLook)
			{
				// The runtime type is used, so a derived class is recreated through its own public
				// parameterless constructor.
				Type valueType = value.GetType();

				// Looks up a public parameterless constructor; if there is none the result is null
				// and conversion falls through to the base converter.
				System.Reflection.ConstructorInfo constructor = valueType.GetConstructor(new Type [0]);
	

				if (constructor != null)
				{
					// isComplete is false, so the designer serializer must still write the look's
					// properties after calling the constructor.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, new object [0], false);
				}
			}

			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
	
	#endregion //ScrollLookTypeConverter Class
}
