using System;
using System.ComponentModel;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Container holding a full gridbag constraint specification.
	/// Instances of this class may be reused since they are copied.
	/// </summary>
	public class GridBagConstraint : IGridBagConstraint, System.ICloneable
	{
		#region Public Constructors

		/// <summary>
		/// Creates a gridbag constraint with default values.
		/// </summary>
		public GridBagConstraint() : this( -1 /* originX */, -1 /* originY */, 1 /* spanX */, 1 /* spanY */, 0F /* weightX */, 0F /* weightY */, AnchorType.Center, FillType.None, null /* instance */ ) { }

		/// <summary>
		/// Creates a gridbag constraint for the given original coordinates and span values.
		/// </summary>
		/// <param name="originX">Origin of the item in the X-axis (column)</param>
		/// <param name="originY">Origin of the item in the Y-axis (row)</param>
		/// <param name="spanX">Number of columns to span</param>
		/// <param name="spanY">Number of rows to span</param>
		public GridBagConstraint( int originX, int originY, int spanX, int spanY ) : this( originX, originY, spanX, spanY, 0F, 0F, AnchorType.Center, FillType.None, null ) { }

		#endregion Public Constructors

		#region Full Constructor

		/// <summary>
		/// Creates a gridbag constraint for the given constraint values.
		/// </summary>
		/// <param name="originX">Origin of the item in the X-axis (column)</param>
		/// <param name="originY">Origin of the item in the Y-axis (row)</param>
		/// <param name="spanX">Number of columns to span</param>
		/// <param name="spanY">Number of rows to span</param>
		/// <param name="weightX">weight of the item in the X-axis (column)</param>
		/// <param name="weightY">weight of the item in the Y-axis (row)</param>
		/// <param name="anchor">the anchor value of the item</param>
		/// <param name="fill">the fill value of the item</param>
		/// <param name="insets">the insets value of the item</param>
		public GridBagConstraint( int originX, int originY, int spanX, int spanY, float weightX, float weightY, AnchorType anchor, FillType fill, Insets insets )
		{
			// Fields are assigned directly, so the range and enum checks in the property setters
			// do not run on these arguments.
			this.originX	= originX;
			this.originY	= originY;
			this.spanX		= spanX;
			this.spanY		= spanY;
			this.weightX	= weightX;
			this.weightY	= weightY;
			this.anchor		= anchor;
			this.fill		= fill;
			// The Insets are cloned so the caller can keep changing or reusing its own instance
			// without affecting this constraint. Null stays null, which ShouldSerializeInsets
			// treats as the default.
			this.insets		= (null != insets) ? (Insets) insets.Clone() : null;
		}

		#endregion Full Constructor

		#region Private Variables

		/// <summary>
		/// Specifies the alignment of the item within the space allocated
		/// to it in the containers layout.
		/// </summary>
		AnchorType anchor = AnchorType.Center;
        
		/// <summary>
		/// Specifies whether the item should fill the space allowed
		/// to it in the containers layout.
		/// </summary>
		FillType fill = FillType.None;
        
		/// <summary>
		/// The X coordinate in the container grid coordinate system of
		/// the top-left corner of the cell assigned to the component.
		/// </summary>
		int		originX = 0;
        
		/// <summary>
		/// The Y coordinate in the container grid coordinate system of
		/// the top-left corner of the cell assigned to the component.
		/// </summary>
		int		originY = 0;
        
		/// <summary>
		/// Specifies how many columns in the cell the item spans horizontally.
		/// </summary>
		int		spanX = 0;
        
		/// <summary>
		/// Specifies how many rows in the cell the item spans vertically.
		/// </summary>
		int		spanY = 0;
        
		/// <summary>
		/// Allocation weight for horizontal space. left to right.
		/// Non egative values only.
		/// </summary>
		float	weightX = 0F;
        
		/// <summary>
		/// Allocation weight for vertical space.
		/// Non negative values only.
		/// </summary>
		float	weightY = 0F;
        
		/// <summary>
		/// The padding/insets to add around fill and/or anchor
		/// </summary>
		Insets insets = null;

		#endregion Private Variables

		#region Public Properties

		/// <summary>
		/// Specifies the alignment of the item within the space allocated
		/// to it in the containers layout.
		/// </summary>
		public AnchorType Anchor
		{
			get
			{
				return this.anchor;
			}

			set
			{
				// Enum.IsDefined rejects any cast integer that is not a named AnchorType member.
				// Combined flag values that are not themselves named also fail.
				if( System.Enum.IsDefined( typeof( AnchorType ), value ) == false )
					throw new System.ComponentModel.InvalidEnumArgumentException("Anchor", (int)value, typeof(AnchorType));

				this.anchor = value;
			}
		}

		/// <summary>
		/// Specifies whether the item should fill the space allowed
		/// to it in the containers layout.
		/// </summary>
		public FillType Fill
		{
			get
			{
				return this.fill;
			}

			set
			{
				// Same rule as Anchor: only named FillType members are accepted.
				if( System.Enum.IsDefined( typeof( FillType ), value ) == false )
					throw new System.ComponentModel.InvalidEnumArgumentException("Fill", (int)value, typeof(FillType));

				this.fill = value;
			}
		}
		
		/// <summary>
		/// The padding/insets to add around fill and/or anchor
		/// </summary>
		public Insets Insets
		{
			get
			{
				// Callers never see null here. The zero Insets created on demand still count as
				// default for ShouldSerializeInsets.
				if( null == this.insets )
					this.insets = new Insets(0, 0, 0, 0);
				
				// This returns the stored instance, not a copy, so changing it changes this
				// constraint. The setter, unlike the getter, clones its value.
				return this.insets;
			}

			set
			{
				this.insets = (null != value) ? (Insets) value.Clone() : null;
			}
		}

		/// <summary>
		/// The X coordinate in the container grid coordinate system of
		/// the top-left corner of the cell assigned to the component.
		/// Use the constant Relative to go at the end of the row.
		/// </summary>
		public int OriginX
		{
			get
			{
				return this.originX;
			}

			set
			{
				// -1 is the only negative value accepted, and the message refers to it as
				// Relative. For example, -1 and 5 pass, but -2 throws.
				if( value < 0 && -1 != value )
					throw new System.ArgumentOutOfRangeException("OriginX", value, "OriginX must be a non-negative number or the predefined constant Relative.");

				this.originX		= value;
			}
		}

		/// <summary>
		/// The Y coordinate in the container grid coordinate system of
		/// the top-left corner of the cell assigned to the component.
		/// Use the constant Relative to go at the end of the row.
		/// </summary>
		public int OriginY
		{
			get
			{
				return this.originY;
			}

			set
			{
				// Same rule as OriginX: non-negative or exactly -1.
				if( value < 0 && -1 != value )
					throw new System.ArgumentOutOfRangeException("OriginY", value, "OriginY must be a non-negative number or the predefined constant Relative.");

				this.originY		= value;
			}
		}

		/// <summary>
		/// Specifies how many columns in the cell the item spans horizontally.
		/// Use the constant Remainder to fill to the end of the row.
		/// </summary>
		public int SpanX
		{
			get
			{
				return this.spanX;
			}

			set
			{
				// Besides positive counts, only 0 and -1 pass, and the message refers to them as
				// Remainder. For example, -2 throws.
				if( value < 1 && 0 != value && -1 != value )
					throw new System.ArgumentOutOfRangeException("SpanX", value, "SpanX must be a positive number or the predefined constant Remainder.");

				this.spanX		= value;
			}
		}

		/// <summary>
		/// Specifies how many rows in the cell the item spans vertically.
		/// Use the constant Remainder to fill to the end of the row.
		/// </summary>
		public int SpanY
		{
			get
			{
				return this.spanY;
			}

			set
			{
				// Same rule as SpanX: positive, 0 or -1.
				if( value < 1 && 0 != value && -1 != value )
					throw new System.ArgumentOutOfRangeException("SpanY", value, "SpanY must be a positive number or the predefined constant Remainder.");

				this.spanY = value;
			}
		}

		/// <summary>
		/// Allocation weight for horizontal space. left to right.
		/// Non egative values only.
		/// </summary>
		public float WeightX
		{
			get
			{
				return this.weightX;
			}

			set
			{
				// Zero is allowed and is also the default.
				if( value < 0F )
					throw new System.ArgumentOutOfRangeException("WeightX", value, "WeightX must be a non-negative number !" );

				this.weightX		= value;
			}
		}

		/// <summary>
		/// Allocation weight for vertical space.
		/// Non negative values only.
		/// </summary>
		public float WeightY
		{
			get
			{
				return this.weightY;
			}

			set
			{
				if( value < 0F )
					throw new System.ArgumentOutOfRangeException("WeightY", value, "WeightY must be a non-negative number !" );

				this.weightY		= value;
			}
		}
        
		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Returns a copy of this constraint.
		/// </summary>
		/// <returns>Copy of this constraint</returns>
		public object Clone()
		{
			// MemberwiseClone copies the value fields but would share the Insets reference.
			// Without the extra clone, changing the copy's Insets through the getter would also
			// change the original.
			GridBagConstraint gc = (GridBagConstraint) base.MemberwiseClone();
            
			if( null != this.insets )
				gc.insets = (Insets) this.insets.Clone();

			return gc;
		}
        
		/// <summary>
		/// Resets the Anchor value to its default value.
		/// </summary>
		public void ResetAnchor()
		{
			// Each reset goes through the property setter, so its validation runs. The values
			// match those of the default constructor and of the ShouldSerialize checks.
			this.Anchor = AnchorType.Center;
		}
        
		/// <summary>
		/// Resets the Fill value to its default value.
		/// </summary>
		public void ResetFill()
		{
			this.Fill = FillType.None;
		}
        
		/// <summary>
		/// Resets the Insets value to its default value.
		/// </summary>
		public void ResetInsets()
		{
			// This resets to null rather than zero insets. The getter recreates zero insets on
			// demand, and both forms count as default.
			this.Insets = null;
		}
        
		/// <summary>
		/// Resets the OriginX value to its default value.
		/// </summary>
		public void ResetOriginX()
		{
			// The default origin is -1, not the 0 of the field initializers, because every
			// constructor overwrites the fields.
			this.OriginX = -1;
		}
        
		/// <summary>
		/// Resets the OriginY value to its default value.
		/// </summary>
		public void ResetOriginY()
		{
			this.OriginY = -1;
		}
        
		/// <summary>
		/// Resets the SpanX value to its default value.
		/// </summary>
		public void ResetSpanX()
		{
			this.SpanX = 1;
		}
        
		/// <summary>
		/// Resets the SpanY value to its default value.
		/// </summary>
		public void ResetSpanY()
		{
			this.SpanY = 1;
		}
        
		/// <summary>
		/// Resets the WeightX value to its default value.
		/// </summary>
		public void ResetWeightX()
		{
			this.WeightX = 0F;
		}
        
		/// <summary>
		/// Resets the WeightY value to its default value.
		/// </summary>
		public void ResetWeightY()
		{
			this.WeightY = 0F;
		}

		/// <summary>
		/// Resets ALL the value to its default value.
		/// </summary>
		public void Reset()
		{
			// The resets are independent of one another, so their order does not matter.
			this.ResetAnchor();
			this.ResetFill();
			this.ResetInsets();
			this.ResetOriginX();
			this.ResetOriginY();
			this.ResetSpanX();
			this.ResetSpanY();
			this.ResetWeightX();
			this.ResetWeightY();
		}
        
		/// <summary>
		/// Returns a value indicating whether a ShouldSerialize method for any serializable property should return true.
		/// </summary>
		/// <returns></returns>
		public bool ShouldSerialize() 
		{
			// Returns true as soon as any property differs from the default that its Reset method
			// restores.
			return  ( this.ShouldSerializeAnchor() ||
					this.ShouldSerializeFill() ||
					this.ShouldSerializeInsets() ||
					this.ShouldSerializeOriginX() ||
					this.ShouldSerializeOriginY() ||
					this.ShouldSerializeSpanX() ||
					this.ShouldSerializeSpanY() ||
					this.ShouldSerializeWeightX() ||
					this.ShouldSerializeWeightY() );
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeAnchor()
		{
			// Each ShouldSerialize method compares against the same default as its Reset method
			// and the default constructor. Changing a default means updating all three places.
			return AnchorType.Center != this.anchor;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeFill()
		{
			return FillType.None != this.fill;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeInsets()
		{
			// Null and all-zero Insets both count as default. For example, (0,0,0,1) is
			// serialized.
			return ( this.insets != null &&
					( this.insets.Left != 0 ||
					this.insets.Top != 0 ||
					this.insets.Right != 0 ||
					0 != this.insets.Bottom ) );
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeOriginX()
		{
			// -1 is the default, so an explicit origin of 0 is still serialized.
			return -1 != this.originX;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeOriginY()
		{
			return -1 != this.originY;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeSpanX()
		{
			// A span of 1 is the default, so 0 and -1 are serialized.
			return 1 != this.spanX;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeSpanY()
		{
			return 1 != this.spanY;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeWeightX()
		{
			// This is an exact float comparison, so any nonzero weight is serialized.
			return 0F != this.weightX;
		}
        
		/// <summary>
		/// Indicates whether the current object state should be serialized.
		/// </summary>
		protected bool ShouldSerializeWeightY()
		{
			return 0F != this.weightY;
		}
        
		#endregion Protected Methods
	}
}
