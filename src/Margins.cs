using System;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;

namespace Infragistics.Win
{

	#region Margins class
	/// <summary>
	/// Class to hold spacing measures of left, top, right, and bottom sides of an area.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(Infragistics.Win.Margins.MarginsTypeConverter))]
	public sealed class Margins : SubObjectBase, ICloneable, System.Runtime.Serialization.ISerializable
	{		
		#region Private Vars

		/// <summary>
		/// Current side values. Each is compared with its matching default to decide whether it is
		/// persisted.
		/// </summary>
		private int		left		= 0;
		private int		top			= 0;
		private int		right		= 0;
		private int		bottom		= 0;
		
		/// <summary>
		/// Defaults recorded at construction. A side equal to its default is not written by
		/// GetObjectData and skips the negative-value check in the setters.
		/// </summary>
		private int		leftDefault		= 0;
		private int		topDefault		= 0;
		private int		rightDefault	= 0;
		private int		bottomDefault	= 0;
		
		/// <summary>
		/// When false, the setters reject a negative value unless it equals that side's default.
		/// </summary>
		private bool	allowNegativeMarginValues = false;
		/// <summary>
		/// Lets ShouldSerialize return true even when every side equals its default.
		/// </summary>
		private bool	forceSerialization = false;

		#endregion // Private Vars

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public Margins() : base()
		{	
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="left">The relavent left value.</param>
		/// <param name="top">The relavent top value.</param>
		/// <param name="right">The relavent right value.</param>
		/// <param name="bottom">The relavent bottom value.</param>
		/// <param name="allowNegativeMarginValues">Allow negative values, including the default.</param>
		public Margins(int left, int top, int right, int bottom, bool allowNegativeMarginValues)
		{
			// The given values become both current and default, so a new instance reports nothing
			// to serialize until a side changes.
			this.left = leftDefault = left;
			this.top = topDefault = top;
			this.right = rightDefault = right;
			this.bottom = bottomDefault = bottom;	
			this.allowNegativeMarginValues = allowNegativeMarginValues;		
		}

		/// <summary>
		/// Used by Clone so the copy keeps the same defaults, and so gives the same ShouldSerialize
		/// answers, not just the same values.
		/// </summary>
		private Margins(int left, int top, int right, int bottom, int leftDefault, int topDefault, int rightDefault, int bottomDefault, bool allowNegativeMarginValues)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
			this.leftDefault = leftDefault;
			this.topDefault = topDefault;
			this.rightDefault = rightDefault;
			this.bottomDefault = bottomDefault;	
			this.allowNegativeMarginValues = allowNegativeMarginValues;		
		}

		/// <summary>
		/// Constructor
		/// </summary>
		private Margins(SerializationInfo info, StreamingContext context)
		{
			// Entries are matched by name in the order they arrive. Unrecognised names are ignored
			// rather than failing deserialization.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "LeftDefault":
						this.leftDefault = (int) Utils.DeserializeProperty( entry, typeof(int), this.leftDefault );
						break;
					case "TopDefault":
						this.topDefault = (int) Utils.DeserializeProperty( entry, typeof(int), this.topDefault );
						break;
					case "RightDefault":
						this.rightDefault = (int) Utils.DeserializeProperty( entry, typeof(int), this.rightDefault );
						break;
					case "BottomDefault":
						this.bottomDefault = (int) Utils.DeserializeProperty( entry, typeof(int), this.bottomDefault );
						break;

					case "Left":
						this.left = (int) Utils.DeserializeProperty( entry, typeof(int), this.left );
						break;
					case "Top":
						this.top = (int) Utils.DeserializeProperty( entry, typeof(int), this.top );
						break;
					case "Right":
						this.right = (int) Utils.DeserializeProperty( entry, typeof(int), this.right );
						break;
					case "Bottom":
						this.bottom = (int) Utils.DeserializeProperty( entry, typeof(int), this.bottom );
						break;
				}
			}
		}

		/// <summary>
		/// Defaults are always written. A side is written only when it differs from its default.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Serialize the private defaults first (since the nondefault values may reference them)
			Utils.SerializeProperty( info, "LeftDefault", this.leftDefault );
			Utils.SerializeProperty( info, "TopDefault", this.topDefault );
			Utils.SerializeProperty( info, "RightDefault", this.rightDefault );
			Utils.SerializeProperty( info, "BottomDefault", this.bottomDefault );

			// now serialize the nondefault values
			if ( this.ShouldSerializeLeft() )
				Utils.SerializeProperty( info, "Left", this.left );

			if ( this.ShouldSerializeTop() )
				Utils.SerializeProperty( info, "Top", this.top );
			
			if ( this.ShouldSerializeRight() )
				Utils.SerializeProperty( info, "Right", this.right );

			if ( this.ShouldSerializeBottom() )
				Utils.SerializeProperty( info, "Bottom", this.bottom );
		}

		#endregion //Constructors

		#region Public Methods

		/// <summary>
		/// Left value
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_Margins_P_Left")]
		public int Left 
		{
			
			get 
			{ 
				return left; 
			}

			set 
			{ 
				// Assigning the current value again returns without a notification. A negative
				// value passes when it equals the default: with default -1, Left = -1 is accepted
				// even if negatives are not allowed.
				if ( left == value )
					return;

				// make sure that the value is >= zero 
				//
				if ( value != this.leftDefault &&
					!this.allowNegativeMarginValues &&
					value < 0 )
					throw new ArgumentOutOfRangeException("Margins.Left", value, SR.GetString("LE_ArgumentOutOfRangeException_181"));
                	
				left = value;

				// Raised only after the field is stored, so listeners read the new value.
				this.NotifyPropChange( MarginsPropertyIds.Left );
			}
		}

		/// <summary>
		/// Returns true if the value of the property is not equal to its default value. Called by a property grid to determine whether it should persist the value.
		/// </summary>        
		public bool ShouldSerializeLeft()
		{
			// Drives both GetObjectData and ShouldSerialize.
			return this.left != this.leftDefault;
		}

		/// <summary>
		/// Top value.
		/// </summary>
		[LocalizedDescription("LD_Margins_P_Top")]
		[LocalizedCategory("LC_Data")]
		public int Top 
		{
			get { return top; }

			set 
			{ 
				// Same rules as Left: no-op on an equal value, and negative only when it equals
				// the default or negatives are allowed.
				if ( top == value )
					return;

				// make sure that the value is >= zero 
				//
				if ( value != this.topDefault &&
					!this.allowNegativeMarginValues &&
					value < 0 )
					throw new ArgumentOutOfRangeException("Margins.Top", value, SR.GetString("LE_ArgumentOutOfRangeException_181"));
                	
				top = value;

				this.NotifyPropChange( MarginsPropertyIds.Top );
			}
		}

		/// <summary>
		/// Returns true if the value of the property is not equal to its default value. Called by a property grid to determine whether it should persist the value.
		/// </summary>        
		public bool ShouldSerializeTop()
		{
			return this.top != this.topDefault;
		}
		
		/// <summary>
		/// Right value.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_Margins_P_Right")]
		public int Right
		{
			get { return right; }

			set 
			{ 
				// Same rules as Left: no-op on an equal value, and negative only when it equals
				// the default or negatives are allowed.
				if ( right == value )
					return;

				// make sure that the value is >= zero 
				//
				if ( value != this.rightDefault &&
					!this.allowNegativeMarginValues &&
					value < 0 )
					throw new ArgumentOutOfRangeException("Margins.Right", value, SR.GetString("LE_ArgumentOutOfRangeException_181"));

				right = value;

				this.NotifyPropChange( MarginsPropertyIds.Right );
			}
		}

		/// <summary>
		/// Returns true if the value of the property is not equal to its default value. Called by a property grid to determine whether it should persist the value.
		/// </summary>        
		public bool ShouldSerializeRight()
		{
			return this.right != this.rightDefault;
		}

		/// <summary>
		/// Bottom value
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_Margins_P_Bottom")]
		public int Bottom
		{
			get { return bottom; }

			set 
			{ 
				// Same rules as Left: no-op on an equal value, and negative only when it equals
				// the default or negatives are allowed.
				if ( bottom == value )
					return;

				// make sure that the value is >= zero 
				//
				if ( value != this.bottomDefault &&
					!this.allowNegativeMarginValues &&
					value < 0 )
					throw new ArgumentOutOfRangeException("Margins.Bottom", value, SR.GetString("LE_ArgumentOutOfRangeException_181"));

				bottom = value;

				this.NotifyPropChange( MarginsPropertyIds.Bottom );
			}
		}

		/// <summary>
		/// Returns true if the value of the property is not equal to its default value. Called by a property grid to determine whether it should persist the value.
		/// </summary>        
		public bool ShouldSerializeBottom()
		{
			return this.bottom != this.bottomDefault;
		}

		/// <summary>
		/// Gets/sets whether to always serialize the Margins object (this property itself is never serialized) 
		/// </summary>
		/// <remarks>
		/// <p class="body">This property is set to true to force the serialization of the Margins object if one or more of its properties have not been set but the margin needs to be serialized. 
		/// If one or more of the properties have been set to a non-default value, this Margins object will be serialized regardless of the value of this property.</p>		
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(false)]
		public bool ForceSerialization
		{
			get 
            { 
                // Reports true only when the flag is what keeps the object persisted. Once any
                // side differs from its default, this returns false even if the flag is set.
                return this.forceSerialization && !this.ShouldSerializeInternal();
            }
			set { this.forceSerialization = value; }
		}

		/// <summary>
		/// Adjust the rectangle by these margins
		/// </summary>
		/// <param name="rect">The relavent rectangle</param>
		/// <param name="addMargins">Whether to add the margins (true) or remove the margins (false)</param>
		public System.Drawing.Rectangle AdjustRect( System.Drawing.Rectangle rect, bool addMargins)
		{
			// Adding grows the rectangle outward on every side and removing shrinks it inward.
			// With rect (10,10,100,50) and margins 2,3,4,5, adding gives (8,7,106,58) and removing
			// gives (12,13,94,42). Results are not clamped.
			System.Drawing.Rectangle ret;
			if (addMargins)
			{
				ret = rect;

				ret.X -= this.Left;
				ret.Width += this.Left + this.Right;

				ret.Y -= this.Top;
				ret.Height += this.Top + this.Bottom;
			}
			else
			{
				ret = rect;

				ret.X += this.Left;
				ret.Width -= this.Left + this.Right;

				ret.Y += this.Top;
				ret.Height -= this.Top + this.Bottom;
			}
			return ret;
		}

		#endregion // Public Methods

		#region Overrides
		/// <summary>
		/// Clone this object.
		/// </summary>
		/// <returns>Cloned object</returns>
		public object Clone()
		{
			return new Margins( this.left, this.top, this.right, this.bottom, this.leftDefault, this.topDefault, this.rightDefault, this.bottomDefault, this.allowNegativeMarginValues );
		}

		/// <summary>
		/// Resets the Left, Right, Top, and Bottom properties to their default values.
		/// </summary>
		public void Reset()
		{
			// Fields are assigned directly, so the setters' range check and change notification
			// are not involved.
			left = leftDefault;
			right = rightDefault;
			top = topDefault;
			bottom = bottomDefault;
		}

		/// <summary>
		/// Called by the designer to determine whether this object should be serialized.
		/// </summary>        
		public bool ShouldSerialize()
		{
			// Either the force flag or any side that differs from its default makes the object
			// persist.
			return this.forceSerialization || this.ShouldSerializeInternal();
		}

		private bool ShouldSerializeInternal()
		{
			return this.ShouldSerializeLeft() ||
				this.ShouldSerializeTop() ||
				this.ShouldSerializeRight() ||
				this.ShouldSerializeBottom();
		}

		/// <summary>
		/// Returns a string representation of the Margins that identifies the type of the object.
		/// </summary>
		/// <returns>A string representation of four integers for Left, Top, Right, and Bottom.</returns>
		public override string ToString() 
		{
			return String.Format("Left = {0}, Top = {1}, Right = {2}, Bottom = {3}", this.Left, this.Top, this.Right, this.Bottom);
		}

		/// <summary>
		/// Determines whether the specified object is a Margins with the same left, top, right and bottom values.
		/// </summary>
		/// <param name="obj">The object to test.</param>
		public override bool Equals( object obj )
		{
			// Only the four current values are compared. Defaults and the negative-value flag do
			// not affect equality.
			if ( ! (obj is Margins) )
				return false;

			if (obj == null)
				return false;

			Margins l = (Margins)obj;

			return ( this.left == l.left && this.top == l.top && this.right == l.right && this.bottom == l.bottom);
		}

		/// <summary>
		/// Gets the hash code of this Margins.
		/// </summary>
		/// <returns>Hashcode value for this object.</returns>
		public override int GetHashCode() 
		{
			return base.GetHashCode();
		}

		#endregion // Overrides

		#region Nested Class: MarginsTypeConverter

		/// <summary>
		/// Remove hidden properties (forceSerialization).
		///</summary>
		public sealed class MarginsTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Called by the property browser to determine whether the node can return a list of properties. 
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>            
			public override bool GetPropertiesSupported( ITypeDescriptorContext context )
			{
				return true;
			}

			/// <summary>
			/// Called by the property browser to get the properties to display
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="value">The node for which to get properties.</param>
			/// <param name="attributes">The attributes to filter the list of return properties.</param>            
			/// <returns>The list of properties that should appear on supported nodes.</returns>
			#region GetProperties
			public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
			{
				// Sort the value with hidden property filtered out
				PropertyDescriptorCollection pd = null;

				// Any value that is not a Margins yields a null collection.
				Margins gMargins = value as Margins;

				if( gMargins != null )
				{
					PropertyDescriptorCollection allProperties = TypeDescriptor.GetProperties( gMargins );
					// Sized for the four side properties, so ForceSerialization and any other
					// property are left out.
					PropertyDescriptor[] filteredProperties = new PropertyDescriptor[ 4 ];

					int nCount = 0;
					foreach( PropertyDescriptor current in allProperties )
					{
						switch( current.Name )
						{
							case "Left":
							case "Top":
							case "Right":
							case "Bottom":
								filteredProperties[ nCount ] = current;
								++ nCount;
								break;
						}
					}

					PropertyDescriptorCollection filteredCollection = new PropertyDescriptorCollection( filteredProperties );

					// The explicit name list fixes the display order to Left, Top, Right, Bottom
					// instead of alphabetical order.
					pd = filteredCollection.Sort( new string[]
						{
							"Left",
							"Top",
							"Right",
							"Bottom"
						} );
				}

				return pd;
			}
			#endregion GetProperties	
		}
		#endregion // Nested Class: MarginsTypeConverter 
}

	#endregion // Margins class	
}
