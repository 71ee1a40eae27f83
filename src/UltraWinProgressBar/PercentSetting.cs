using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Represents a progress bar indicator for specific percent.
	/// </summary>
	[ TypeConverter( typeof( PercentSetting.PercentSettingTypeConverter ) ) ]
	public class PercentSetting : Infragistics.Shared.SubObjectBase, IComparable
	{
		#region Private Vars

		private decimal percent = 0;

		private AppearanceHolder _appearanceHolder = null;
		private AppearanceHolder _fillAppearanceHolder = null;
		private AppearancesCollection _appearances = null;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PercentSetting"/> class
		/// </summary>
		/// <param name="percent">Percent</param>
		public PercentSetting( decimal percent )
		{
			this.percent = percent;
		}

		/// <summary>
		/// Initializes a new instance of the PercentSetting class
		/// </summary>
		public PercentSetting( )
		{
		}

		#endregion Constructor

		#region Percent

        [ LocalizedCategory( "LC_Behavior" )]
        [ LocalizedDescription( "LD_PercentSetting_P_Percent" )]
		/// <summary>
		/// Gets or sets the percent with with this setting gets associated.
		/// </summary>
		public decimal Percent
		{
			get
			{
				return this.percent;
			}
			set
			{
				// Setting the same value raises no property change notification.
				if ( this.percent == value )
					return;

				this.percent = value;

				this.NotifyPropChange( ProgressBarPropertyIds.Percent );
			}
		}

		#endregion Percent
		
		#region Appearance

		/// <summary>
		/// Returns or sets a value that determines the <see cref="AppearanceBase"/> object assigned to this setting. <b>Appearance</b> objects let you customize the look of an element.
		/// </summary>
		/// <remarks>
		/// <p class="body">An Appearance object defines the color, font and image that will be displayed by an element.</p>
		/// <seealso cref="Appearances"/>
		/// <seealso cref="AppearanceData"/>
		/// </remarks>
		[LocalizedDescription("LD_UltraProgressBar_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase Appearance
		{
			get
			{
				if (_appearanceHolder == null)
				{
					_appearanceHolder = new AppearanceHolder();
					_appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

                // The holder is created lazily. Its collection is re-synced on every access, so it
                // always follows the current Appearances value.
                _appearanceHolder.Collection = _appearances;

				return _appearanceHolder.Appearance;
			}
			set
			{
				// Assigning the appearance the holder already has is a no-op. Any other
				// assignment, or one made while no appearance is held, stores the value and
				// notifies.
				if ( null == _appearanceHolder ||
                    !_appearanceHolder.HasAppearance
                    || ( value != _appearanceHolder.Appearance ) )
				{
					if (_appearanceHolder == null)
					{
						_appearanceHolder = new AppearanceHolder();
						_appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

                    _appearanceHolder.Collection = _appearances;

					_appearanceHolder.Appearance = value;

					this.NotifyPropChange( ProgressBarPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property currently contains a non-default <see cref="AppearanceBase"/> object
		/// </summary>
		/// <remarks>
		/// <p class="body">This property may be used to determine if the property currently holds a <see cref="AppearanceBase"/> instance.</p>
		/// </remarks>
		[	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable( false )
		]
		public bool HasAppearance
		{
			get
			{
				return _appearanceHolder != null && _appearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Called by the designer to determine if the object should be serialized.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeAppearance()
        {
            return this.HasAppearance && _appearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Restores the property value to its default state
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearance()
        {
            // Resetting with no appearance held sends no notification.
            if ( this.HasAppearance )
            {
                _appearanceHolder.Reset();

                this.NotifyPropChange( ProgressBarPropertyIds.Appearance );
            }
        }
		#endregion //Appearance

		#region FillAppearance

		/// <summary>
		/// Returns or sets a value that determines the <see cref="AppearanceBase"/> object used for the filled portion of the progress bar. <b>Appearance</b> objects let you customize the look of an element.
		/// </summary>
		/// <remarks>
		/// <p class="body">An Appearance object defines the color, font and image that will be displayed by the filled portion.</p>
		/// <seealso cref="Appearances"/>
		/// <seealso cref="AppearanceData"/>
		/// </remarks>
		[LocalizedDescription("LD_UltraProgressBar_P_FillAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase FillAppearance
		{
			get
			{
				if (_fillAppearanceHolder == null)
				{
					_fillAppearanceHolder = new AppearanceHolder();
					_fillAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

                // The holder is created lazily and its collection is re-synced on every access, as
                // with Appearance.
                _fillAppearanceHolder.Collection = _appearances;

				return _fillAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the fill appearance already held is a no-op; anything else stores the
				// value and notifies.
				if ( this._fillAppearanceHolder == null ||
					!this._fillAppearanceHolder.HasAppearance
					|| ( value != this._fillAppearanceHolder.Appearance ) )
				{
					if (_fillAppearanceHolder == null)
					{
						_fillAppearanceHolder = new AppearanceHolder();
						_fillAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

                    _fillAppearanceHolder.Collection = _appearances;

					_fillAppearanceHolder.Appearance = value;

					this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property currently contains a non-default <see cref="AppearanceBase"/> object
		/// </summary>
		/// <remarks>
		/// <p class="body">This property may be used to determine if the property currently holds a <see cref="AppearanceBase"/> instance.</p>
		/// </remarks>
		[	Browsable( false ),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool HasFillAppearance
		{
			get
			{
				return _fillAppearanceHolder != null && _fillAppearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Called by the designer to determine if the object should be serialized.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeFillAppearance()
        {
            return this.HasFillAppearance && _fillAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Restores the property value to its default state
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetFillAppearance()
        {
            if ( this.HasFillAppearance )
            {
                _fillAppearanceHolder.Reset();

                this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance );
            }
        }
		#endregion //FillAppearance

		#region Appearances

		/// <summary>
		/// Gets or sets the collection of appearances used by the <see cref="Appearance"/> and <see cref="FillAppearance"/> properties.
		/// </summary>
		/// <seealso cref="AppearancesCollection"/>
		/// <seealso cref="AppearanceData"/>
		[ Browsable( false ) ]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public AppearancesCollection Appearances
		{
			get
			{
				return _appearances;
			}
			set
			{
				// The AppearanceHolder for each of the appearance properties should be
				// updated when the collection changes.
				// 
				_appearances = value;

				if ( null != _appearanceHolder )
					_appearanceHolder.Collection = value;

				if ( null != _fillAppearanceHolder )
					_fillAppearanceHolder.Collection = value;
			}
		}

		#endregion // Appearances

		#region CompareTo

		/// <summary>
		/// Compares this object to another.
		/// </summary>
		/// <param name="obj">Object to compare to this</param>
		/// <returns>A 32-bit Signed Integer</returns>
		public virtual int CompareTo( object obj )
		{
			PercentSetting other = obj as PercentSetting;

			// A null or non-PercentSetting argument compares as smaller than this setting, so this
			// returns 1.
			if ( null == other )
				return 1;

			return this.Percent.CompareTo( other.Percent );
		}

		#endregion CompareTo 

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a sub object has changed.
		/// </summary>
		/// <param name="propChange">Object containing information about the change including the source of where the notification originated.</param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange )
		{
			// A change from a holder's root appearance is forwarded under that property's id.
			// Changes from any other source are dropped.
			if ( this.HasAppearance && propChange.Source == this._appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ProgressBarPropertyIds.Appearance, propChange );
				return;
			}

			if ( this.HasFillAppearance && propChange.Source == this._fillAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange( ProgressBarPropertyIds.FillAppearance, propChange );
				return;
			}
		}

		#endregion // OnSubObjectPropChanged

		#region ToString

		/// <summary>
		/// Returns a textual representation of the object.
		/// </summary>
		/// <returns>A textual representation of the object.</returns>
		public override string ToString( )
		{
			// For example, a setting of 25 gives "PercentSetting [Percent = 25]".
			return string.Format( "PercentSetting [Percent = {0}]", this.Percent );
		}

		#endregion // ToString

		#region PercentSettingTypeConverter Class

		/// <summary>
		/// Type converter for <see cref="PercentSetting"/> objects.
		/// </summary>
		public sealed class PercentSettingTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type.
			/// </summary>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType )
			{
				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) )
					return true;
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given object to another type.
			/// </summary>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType )
			{
				if ( destinationType == null )
					throw new ArgumentNullException("destinationType");

				if ( destinationType == typeof( System.ComponentModel.Design.Serialization.InstanceDescriptor ) &&
					value is PercentSetting )
				{
					Type t = typeof( PercentSetting );
					// The designer rebuilds the object with the parameterless constructor. Passing
					// false as isComplete means Percent and the appearances are serialized as
					// separate property assignments.
					System.Reflection.ConstructorInfo ci = t.GetConstructor( new Type[] { } );

					if ( ci != null )
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ci, new object[] { }, false );
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion // PercentSettingTypeConverter Class
	}
}
