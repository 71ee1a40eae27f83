using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Describes the spacing between subareas of a container.
	/// </summary>
	[ Serializable ]
	[ TypeConverter( typeof( Insets.InsetsTypeConverter ) ) ]
	public class Insets : SubObjectBase, ICloneable, ISerializable
	{
		#region Member Variables

		/// <summary>
		/// Every side is kept at zero or more by the setters. Zero is the default, and a side is
		/// serialized only when it is not zero.
		/// </summary>
		private int left = 0;
		private int top = 0;
		private int right = 0;
		private int bottom = 0;

		#endregion
		#region Constructor
		/// <summary>
		/// Initializes a new Insets with default values of 0.
		/// </summary>
		public Insets()
		{
			// The fields already hold zero, so each setter finds no change and raises no change
			// notification.
			this.Initialize( 0, 0, 0, 0 );
		}
        /// <summary>
        /// Insets
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
		public Insets( int left, int top, int right, int bottom )
		{
			this.Initialize( left, top, right, bottom );
		}

		#endregion Constructor
		#region Properties
        
		/// <summary>
		/// Left gap.
		/// </summary>
		public int Left
		{
			get
			{
				return this.left;
			}

			set
			{
				if ( value != this.left )
				{	
					// A negative value throws before it is stored, so Left keeps its previous
					// value.
					if (value < 0)
						throw new ArgumentOutOfRangeException("Left", this.left, "Left can not be less than 0.");
					
					this.left = value;

					this.NotifyPropChange( LayoutPropertyIds.Left );
				}
			}
		}

		/// <summary>
		/// Top gap.
		/// </summary>
		public int Top
		{
			get
			{
				return this.top;
			}

			set
			{
				if ( value != this.top )
				{
				
					this.top = value;

					// A negative value throws ArgumentOutOfRangeException, and no change
					// notification is raised.
					if (this.top < 0)
						throw new ArgumentOutOfRangeException("Top", this.top, "Top can not be less than 0.");

					this.NotifyPropChange( LayoutPropertyIds.Top );
				}
			}
		}

		/// <summary>
		/// Right gap.
		/// </summary>
		public int Right
		{
			get
			{
				return this.right;
			}

			set
			{
				if ( value != this.right )
				{
				
					this.right = value;

					// A negative value throws ArgumentOutOfRangeException, and no change
					// notification is raised.
					if (this.right < 0)
						throw new ArgumentOutOfRangeException("Right", this.right, "Right can not be less than 0.");

					this.NotifyPropChange( LayoutPropertyIds.Right );
				}
			}
		}

		/// <summary>
		/// Bottom gap.
		/// </summary>
		public int Bottom
		{
			get
			{
				return this.bottom;
			}

			set
			{
				if ( value != this.bottom )
				{
				
					this.bottom = value;

					// A negative value throws ArgumentOutOfRangeException, and no change
					// notification is raised.
					if (this.bottom < 0)
						throw new ArgumentOutOfRangeException("Bottom", this.bottom, "Bottom can not be less than 0.");

					this.NotifyPropChange( LayoutPropertyIds.Bottom );
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the hash code for this instance
		/// </summary>
		/// <returns>The hashcode value generated for the object.</returns>
		public override int GetHashCode()
		{
			// Equal insets always hash alike, which keeps this consistent with Equals. For [1, 2,
			// 3, 4] the hash is 1 + 4 + 12 + 32 = 49. The hash follows the fields, so it changes
			// whenever a side is set.
			return this.left + (this.top << 1) + (this.right << 2) + (this.bottom << 3);
		}

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>True if obj and this instance are the same type and represent the same value. </returns>
		public override bool Equals(object obj)
		{
			// A null or non-Insets argument gives false. A derived type with the same four sides
			// compares equal.
			Insets other = obj as Insets;
			return null != other && other.left == this.left &&	other.top == this.top && other.right == this.right && other.bottom == this.bottom;
		}

		/// <summary>
		/// Clones the Insets object and returns its copy.
		/// </summary>
		/// <returns>A copy of the instance of the Insets class.</returns>
		public object Clone( )
		{
			// This goes through the validating constructor, so the copy shares no state with this
			// instance.
			return new Insets( this.left, this.top, this.right, this.bottom );
		}
		/// <summary>
		/// Returns the string representation of the object.
		/// </summary>
		/// <returns>The string for the object.</returns>
		public override string ToString()
		{
			return string.Format( "[{0}, {1}, {2}, {3}]", this.Left, this.Top, this.Right, this.Bottom );
		}

		/// <summary>
		/// Initializes the object state.
		/// </summary>
		/// <param name="left">Left inset.</param>
		/// <param name="top">Top inset.</param>
		/// <param name="right">Right inset.</param>
		/// <param name="bottom">Bottom inset.</param>
		public void Initialize(int left, int top, int right, int bottom)
		{
			// Sides are set in this order through the setters. A negative value throws partway
			// through, and any sides before it have already been set. Only the sides that change
			// raise a notification.
			this.Left = left;
			this.Top = top;
			this.Right = right;
			this.Bottom = bottom;
		}

		/// <summary>
		/// Copies the specified inset values.
		/// </summary>
		/// <param name="insets">Object to the copy the values from.</param>
		public void CopyFrom(Insets insets)
		{
			// A null argument throws NullReferenceException here.
			this.Initialize(insets.Left, insets.Top, insets.Right, insets.Bottom);
		}

		/// <summary>
		/// Returns a value indicating if any inset values are customized.
		/// </summary>
		/// <returns>True if any insets have been customized, otherwise false.</returns>
		public bool ShouldSerialize()
		{
			// True when any side differs from its default of zero.
			return ShouldSerializeLeft() || ShouldSerializeRight() || ShouldSerializeTop() || ShouldSerializeBottom();
		}

		/// <summary>
		/// Returns true if left should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeLeft()
		{
			return 0 != this.left;
		}

		/// <summary>
		/// Returns true if right should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeRight()
		{
			return 0 != this.right;
		}

		/// <summary>
		/// Returns true if top should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeTop()
		{
			return 0 != this.top;
		}

		/// <summary>
		/// Returns true if bottom should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeBottom()
		{
			return 0 != this.bottom;
		}

		/// <summary>
		/// Resets the insets to their default value of zero (0).
		/// </summary>
		public void Reset()
		{
			// Each reset goes through the setter, so only the sides that were not zero raise a
			// notification.
			this.ResetLeft();
			this.ResetRight();
			this.ResetTop();
			this.ResetBottom();
		}

		/// <summary>
		/// Resets Left to its default value.
		/// </summary>
		public void ResetLeft()
		{
			this.Left = 0;
		}

		/// <summary>
		/// Resets Right to its default value.
		/// </summary>
		public void ResetRight()
		{
			this.Right = 0;
		}

		/// <summary>
		/// Resets Top to its default value.
		/// </summary>
		public void ResetTop()
		{
			this.Top = 0;
		}

		/// <summary>
		/// Resets Bottom to its default value.
		/// </summary>
		public void ResetBottom()
		{
			this.Bottom = 0;
		}

		#endregion // Methods

		#region ISerializable implementation

		/// <summary>
		/// Used to deserialize an Insets object.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected Insets(SerializationInfo info, StreamingContext context)
		{
			// Fields are assigned directly, so no range check and no change notification happen
			// here. Sides missing from the stream keep their default of zero, which matches
			// GetObjectData leaving zero sides out. Entry names that are not recognized are
			// ignored.
			SerializationEntry e;
			//Get the enumerator
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			//Loop through the collection deserializing based on Name
			while (enumerator.MoveNext())
			{
				e = (SerializationEntry) enumerator.Current;

				switch (e.Name)
				    {
					    case "Left" :
						    this.left = (int)Utils.DeserializeProperty(e, typeof(int), this.left);
						    break;
					    case "Right" :
						    this.right = (int)Utils.DeserializeProperty(e, typeof(int), this.right);
						    break;
					    case "Top" :
						    this.top = (int)Utils.DeserializeProperty(e, typeof(int), this.top);
						    break;
					    case "Bottom" :
						    this.bottom = (int)Utils.DeserializeProperty(e, typeof(int), this.bottom);
						    break;
				    }
			} 
		}
		
		/// <summary>
		/// Method required by the ISerializable interface.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			//Serialize each property
			if (this.ShouldSerializeLeft()) 
				Utils.SerializeProperty(info, "Left", this.left);

			// Only sides that are not zero are written. Deserialization restores the rest as zero.
			if (this.ShouldSerializeRight())
				Utils.SerializeProperty(info, "Right", this.right);

			if (this.ShouldSerializeTop())
				Utils.SerializeProperty(info, "Top", this.top);

			if (this.ShouldSerializeBottom())
				Utils.SerializeProperty(info, "Bottom", this.bottom);						
			
		}
		#endregion // ISerializable implementation

        /// <summary>
        /// TypeConverter for Insets class.
        /// </summary>
		public sealed class InsetsTypeConverter : System.ComponentModel.ExpandableObjectConverter
		{
			#region Base Class Overrides

			/// <summary>
			/// Returns true; properties are supported.
			/// </summary>
			public override bool GetPropertiesSupported( System.ComponentModel.ITypeDescriptorContext context )
			{
				return true;
			}

			/// <summary>
			/// Returns the Left, Top, Right and Bottom properties of the insets in that order.
			/// </summary>
			public override System.ComponentModel.PropertyDescriptorCollection GetProperties( System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes )
			{
				// Stays null when value is not an Insets.
				System.ComponentModel.PropertyDescriptorCollection retValue = null;

				Insets insets = value as Insets;

				if ( null != insets )
				{
					System.ComponentModel.PropertyDescriptorCollection pdc = System.ComponentModel.TypeDescriptor.GetProperties( insets );
					// The array holds exactly four slots, one for each side named in the switch
					// below.
					System.ComponentModel.PropertyDescriptor[] pdArr = new System.ComponentModel.PropertyDescriptor[4];
					int k = 0;

					foreach ( System.ComponentModel.PropertyDescriptor pd in pdc )
					{
						switch ( pd.Name )
						{
							case "Left":
							case "Top":
							case "Right":
							case "Bottom":
								pdArr[k] = pd;
								k++;
								break;
						}
					}

					System.ComponentModel.PropertyDescriptorCollection tmp = new System.ComponentModel.PropertyDescriptorCollection( pdArr );
					// The sort fixes the display order as Left, Top, Right, Bottom, whatever order
					// TypeDescriptor returned.
					retValue = tmp.Sort( new string[] { "Left", "Top", "Right", "Bottom" } );
				}

				return retValue;
			}

			#endregion // Base Class Overrides
		}

    }
}
