using System;
using System.Runtime;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using Infragistics.Win.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// Public properties and methods common to Appearance and LinkedAppearance classes.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	[Editor(typeof(AppearanceUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public abstract class AppearanceBase : KeyedSubObjectBase, ICloneable
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		protected AppearanceBase(){}

		/// <summary>
		/// Construct with the supplied key.
		/// </summary>
		/// <param name="key">Unique key to identify the object.</param>
		protected AppearanceBase( string key ) : base( key )
		{
		}

		/// <summary>
		/// Construct and assign an internal ID.
		/// </summary>
		/// <param name="key">Unique key to identify the object.</param>
		/// <param name="id">Integer to identify the object, used internally.</param>
		protected AppearanceBase( string key, int id ) : base( key)
		{
			// The id is stored alongside the key. The key-only constructor leaves it at its field
			// default of 0.
			this.internalIDValue = id;
		}

		/// <summary>
		/// Construct with no key but assign an internal ID.
		/// </summary>
		/// <param name="id">Integer to identify the object, used internally.</param>
		protected AppearanceBase( int id )
		{
			// This object gets an id but no key, so Key keeps whatever value the base class gives
			// an unkeyed object.
			this.internalIDValue = id;
		}

		/// <summary>
		/// Returns the holder which contains the Appearance object.
		/// </summary>
		internal AppearanceHolder Holder
		{
			get
			{
				// This returns whatever was last assigned, which is null until a holder sets
				// itself. No ownership check is made here.
				return this.holder;
			}

			set
			{
				// There is no validation or notification. The holder reference is replaced as
				// given, and null is accepted.
				this.holder = value;
			}
		}

		/// <summary>
		/// Returns the Unique key for this appearance.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string Key
		{
			get
			{
				// This only delegates to the base. The override exists to carry the Hidden
				// attribute, which keeps Key out of designer-generated code.
				return base.Key;
			}
			set
			{
				// Key changes go straight to the base, so any uniqueness rule comes from
				// KeyedSubObjectBase.
				base.Key = value;
			}
		}

		/// <summary>
		/// Returns the common appearance.
		/// </summary>
		/// <param name="obj">Either an appearance or linked appearance.</param>
		private static Appearance ExtractRootAppearance( object obj )
		{
			// A linked appearance is resolved to its root and is never returned as itself. Any
			// other object goes through the "as" cast, so a null argument or a non-Appearance
			// object yields null.
			if ( obj is LinkedAppearance )
			{
				LinkedAppearance linkedAppearance = (LinkedAppearance)obj;

				// HasRootAppearance is checked before RootAppearance is read, so a linked
				// appearance without a root falls through to the null return.
				if ( linkedAppearance.HasRootAppearance )
					return linkedAppearance.RootAppearance;
			}
			else
				return obj as Appearance;

			// This is reached only by a LinkedAppearance that has no root appearance.
			return null;
		}

		/// <summary>
		/// Performs an equality comparison on two appearances.
		/// </summary>
		/// <param name="obj">The object to compare to this appearance.</param>
		/// <returns>true if the specified object is equal to this appearance.</returns>
		public override bool Equals( object obj )
		{
			// this is extremely important to keep the control's from returning true when
			// comparing the same instance of an appearance
			//
			if ( object.ReferenceEquals( this, obj ) )
				return true;

			// Both sides are reduced to their root Appearance before comparing. A LinkedAppearance
			// therefore equals the Appearance it is linked to, and it equals any other linked
			// appearance that shares the same root.
			Appearance x = ExtractRootAppearance( this );
			Appearance y = ExtractRootAppearance( obj );

			// Equality is by identity of the roots, not by comparing property values. Two distinct
			// Appearance objects with identical settings are never equal.
			return object.ReferenceEquals( x, y );
		}

		/// <summary>
		/// Returns the hash code.
		/// </summary>
		/// <returns>A hash code for the appearance.</returns>
		public override int GetHashCode()
		{
			// The hash follows the same root extraction as Equals. Any change to how the root is
			// found must be made in both methods together.
			Appearance appearance = ExtractRootAppearance( this );

			// The ReferenceEquals test stops the recursion. For a plain Appearance,
			// ExtractRootAppearance returns this, and calling GetHashCode on it again would loop
			// forever, because the cast does not stop virtual dispatch. A linked appearance with a
			// root takes the root's hash, so objects that Equals treats as equal hash alike.
			return	null != appearance && 
				! object.ReferenceEquals( appearance, this )
				? ((AppearanceBase)appearance).GetHashCode()
				: base.GetHashCode();
		}

		#region Clone

		/// <summary>
		/// Returns a new object, correctly configured.
		/// </summary>
		public abstract object Clone();

		#endregion Clone

		#region Design Time Serialization Methods

		#region BackColor

		/// <summary>
		/// Determines whether BackColor property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackColor() 
		{ 
			// The designer finds ShouldSerializeX and ResetX by name through reflection, even
			// though the ShouldSerialize methods are protected. Renaming one of them, or the
			// property it pairs with, silently breaks code generation and the property grid's
			// reset. Color.Empty is the unset value, so only explicitly set colors are written.
			return this.BackColor != Color.Empty; 
		} 
		
		/// <summary>
		/// Resets the BackColor property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackColor() 
		{ 
			// Each Reset must assign exactly the value its ShouldSerialize treats as unset.
			// Otherwise a reset property would still be written out and shown as changed.
			this.BackColor = Color.Empty; 
		} 
		

		#endregion BackColor

		#region BackColor2

		/// <summary>
		/// Determines whether BackColor2 property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackColor2() 
		{ 
			return this.BackColor2 != Color.Empty; 
		} 
		
		/// <summary>
		/// Resets the BackColor2 property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackColor2() 
		{ 
			this.BackColor2 = Color.Empty; 
		} 
		

		#endregion BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Determines whether BackColorDisabled property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackColorDisabled() 
		{ 
			return this.BackColorDisabled != Color.Empty; 
		} 
		

		/// <summary>
		/// Resets the BackColorDisabled property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackColorDisabled() 
		{ 
			this.BackColorDisabled = Color.Empty; 
		} 

		#endregion BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Determines whether BackColorDisabled2 property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackColorDisabled2() 
		{ 
			return this.BackColorDisabled2 != Color.Empty; 
		} 
		

		/// <summary>
		/// Resets the BackColorDisabled2 property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackColorDisabled2() 
		{ 
			this.BackColorDisabled2 = Color.Empty; 
		} 
		

		#endregion BackColorDisabled2

		#region BackColorAlpha

		/// <summary>
		/// Determines whether BackColorAlpha property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackColorAlpha() 
		{ 
			// Alpha.Default marks the value as unset. Any other Alpha member is written, and the
			// same rule applies to every Alpha property below.
			return this.BackColorAlpha != Alpha.Default; 
		} 
		
		/// <summary>
		/// Resets the BackColorAlpha property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackColorAlpha() 
		{ 
			this.BackColorAlpha = Alpha.Default; 
		} 
		

		#endregion BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Determines whether BackHatchStyle property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackHatchStyle() 
		{ 
			// BackHatchStyle.Default is the unset value. Any explicit style, including one that
			// draws the same as the default, is written.
			return ( this.BackHatchStyle != BackHatchStyle.Default ); 
		} 
		
		/// <summary>
		/// Resets the BackHatchStyle property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackHatchStyle() 
		{ 
			this.BackHatchStyle = BackHatchStyle.Default; 
		} 
		

		#endregion BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Determines whether BackGradientAlignment property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackGradientAlignment() 
		{ 
			return this.BackGradientAlignment != GradientAlignment.Default; 
		} 
		
		/// <summary>
		/// Resets the BackGradientAlignment property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackGradientAlignment() 
		{ 
			this.BackGradientAlignment = GradientAlignment.Default; 
		} 
		

		#endregion BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Determines whether BackGradientStyle property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBackGradientStyle() 
		{ 
			return this.BackGradientStyle != GradientStyle.Default; 
		} 

		/// <summary>
		/// Resets the BackGradientStyle property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBackGradientStyle() 
		{ 
			this.BackGradientStyle = GradientStyle.Default; 
		} 
		

		#endregion BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Determines whether ForeColor property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeForeColor() 
		{ 
			return ( this.ForeColor != Color.Empty ); 
		} 
		
		/// <summary>
		/// Resets the ForeColor property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetForeColor() 
		{ 
			this.ForeColor = Color.Empty; 
		} 
		

		#endregion ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Determines whether ForeColorDisabled property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeForeColorDisabled() 
		{ 
			return this.ForeColorDisabled != Color.Empty; 
		} 
		
		/// <summary>
		/// Resets the ForeColorDisabled property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetForeColorDisabled() 
		{ 
			this.ForeColorDisabled = Color.Empty; 
		} 
		

		#endregion ForeColorDisabled

		#region ForegroundAlpha

		/// <summary>
		/// Determines whether ForegroundAlpha property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeForegroundAlpha() 
		{ 
			return this.ForegroundAlpha != Alpha.Default; 
		} 
		
		/// <summary>
		/// Resets the ForegroundAlpha property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetForegroundAlpha() 
		{ 
			this.ForegroundAlpha = Alpha.Default; 
		} 
		

		#endregion ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Determines whether BorderColor property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBorderColor() 
		{ 
			return this.BorderColor != Color.Empty; 
		} 
		
		/// <summary>
		/// Resets the BorderColor property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBorderColor() 
		{ 
			this.BorderColor = Color.Empty; 
		} 
		

		#endregion BorderColor

		#region BorderColor3DBase

		/// <summary>
		/// Determines whether BorderColor3DBase property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBorderColor3DBase() 
		{ 
			return this.BorderColor3DBase != Color.Empty; 
		} 
		
		/// <summary>
		/// Resets the BorderColor3DBase property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBorderColor3DBase() 
		{ 
			this.BorderColor3DBase = Color.Empty; 
		} 
		

		#endregion BorderColor3DBase

		#region BorderAlpha

		/// <summary>
		/// Determines whether BorderAlpha property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeBorderAlpha() 
		{ 
			return this.BorderAlpha != Alpha.Default; 
		} 
		
		/// <summary>
		/// Resets the BorderAlpha property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetBorderAlpha() 
		{ 
			this.BorderAlpha = Alpha.Default; 
		} 
		

		#endregion BorderAlpha

		#region TextTrimming

		/// <summary>
		/// Determines whether TextTrimming property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeTextTrimming() 
		{ 
			// The enum's Default member is the unset value here and for the alignment properties
			// that follow.
			return ( this.TextTrimming != TextTrimming.Default ); 
		} 
		
		/// <summary>
		/// Resets the TextTrimming property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTextTrimming() 
		{ 
			this.TextTrimming = TextTrimming.Default; 
		} 
		

		#endregion TextTrimming

		#region TextHAlign

		/// <summary>
		/// Determines whether TextHAlign property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeTextHAlign() 
		{ 
			return ( this.TextHAlign != HAlign.Default ); 
		} 
		
		/// <summary>
		/// Resets the TextHAlign property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTextHAlign() 
		{ 
			this.TextHAlign = HAlign.Default; 
		} 
		

		#endregion TextHAlign

		#region TextVAlign

		/// <summary>
		/// Determines whether TextVAlign property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeTextVAlign() 
		{ 
			return this.TextVAlign != VAlign.Default; 
		} 
		
		/// <summary>
		/// Resets the TextVAlign property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetTextVAlign() 
		{ 
			this.TextVAlign = VAlign.Default; 
		} 
		

		#endregion TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Determines whether ImageHAlign property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageHAlign() 
		{ 
			return this.ImageHAlign != HAlign.Default; 
		} 
		
		/// <summary>
		/// Resets the ImageHAlign property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageHAlign() 
		{ 
			this.ImageHAlign = HAlign.Default; 
		} 
		

		#endregion ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// Determines whether ImageVAlign property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageVAlign() 
		{ 
			return this.ImageVAlign != VAlign.Default; 
		} 
		
		/// <summary>
		/// Resets the ImageVAlign property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageVAlign() 
		{ 
			this.ImageVAlign = VAlign.Default; 
		} 
		

		#endregion ImageVAlign


		#region Cursor

		/// <summary>
		/// Determines whether Cursor property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeCursor() 
		{ 
			// Null is the unset value for Cursor. Any assigned cursor is written, and the
			// AppearanceCursorConverter on the property handles its form in generated code.
			return ( this.Cursor != null );
		} 
		
		/// <summary>
		/// Resets the Cursor property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCursor() 
		{ 
			// This must stay consistent with ShouldSerializeCursor, which treats only null as
			// unset.
			this.Cursor = null;
		} 
		

		#endregion Cursor

		#region Image
		
		/// <summary>
		/// Determines whether Image property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImage() 
		{ 
			// Whether the image is written depends on Utils.IsSafelySerializable for the current
			// value, not on a null test. A non-null Image setting can therefore still be left out
			// of designer code.
			return Infragistics.Shared.Serialization.Utils.IsSafelySerializable( this.Image  );
		} 
		
		/// <summary>
		/// Resets the Image property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImage() 
		{ 
			// Null is the reset value for Image. Image is typed as object, so this clears whatever
			// kind of value was assigned.
			this.Image = null;
		} 
		

		#endregion Image

		#region ImageAlpha

		/// <summary>
		/// Determines whether ImageAlpha property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageAlpha() 
		{ 
			return this.ImageAlpha != Alpha.Default; 
		} 
		
		/// <summary>
		/// Resets the ImageAlpha property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageAlpha() 
		{ 
			this.ImageAlpha = Alpha.Default; 
		} 
		

		#endregion ImageAlpha

		#region ImageBackground

		/// <summary>
		/// Determines whether ImageBackground property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageBackground() 
		{ 
			// Null is the unset value, so any assigned background image is written.
			return null != this.ImageBackground; 
		} 
		
		/// <summary>
		/// Resets the ImageBackground property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageBackground() 
		{ 
			// Clearing to null makes ShouldSerializeImageBackground return false.
			this.ImageBackground = null;
		} 
		
		#endregion ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// Determines whether ImageBackgroundAlpha property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageBackgroundAlpha() 
		{ 
			return this.ImageBackgroundAlpha != Alpha.Default; 
		} 
		
		/// <summary>
		/// Resets the ImageBackgroundAlpha property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageBackgroundAlpha() 
		{ 
			this.ImageBackgroundAlpha = Alpha.Default; 
		} 
		

		#endregion ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Determines whether ImageBackgroundOrigin property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageBackgroundOrigin() 
		{ 
			// This property's unset value is ImageBackgroundOrigin.Relative, not a Default member
			// like its neighbours. ResetImageBackgroundOrigin must keep using the same value.
			return ( this.ImageBackgroundOrigin != ImageBackgroundOrigin.Relative ); 
		} 
		
		/// <summary>
		/// Resets the ImageBackgroundOrigin property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageBackgroundOrigin() 
		{ 
			// This must match the value tested in ShouldSerializeImageBackgroundOrigin.
			this.ImageBackgroundOrigin = ImageBackgroundOrigin.Relative; 
		} 
		

		#endregion ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Determines whether ImageBackgroundStyle property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeImageBackgroundStyle() 
		{ 
			return ( this.ImageBackgroundStyle != ImageBackgroundStyle.Default ); 
		} 
		
		/// <summary>
		/// Resets the ImageBackgroundStyle property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetImageBackgroundStyle() 
		{ 
			this.ImageBackgroundStyle = ImageBackgroundStyle.Default; 
		} 
		

		#endregion ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Determines whether AlphaLevel property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeAlphaLevel() 
		{ 
			// Only positive levels are written. Zero, and any negative value, are treated as unset
			// and left out of designer code.
			return this.AlphaLevel > 0; 
		} 
		
		/// <summary>
		/// Resets the AlphaLevel property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAlphaLevel() 
		{ 
			// Zero is the reset value, and ShouldSerializeAlphaLevel reports it as not needing
			// serialization.
			this.AlphaLevel = 0; 
		} 
		

		#endregion AlphaLevel

		#region ThemedElementAlpha

		/// <summary>
		/// Determines whether ThemedElementAlpha property should be serialized.
		/// </summary>
		/// <returns>True if serialization is necessary</returns>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeThemedElementAlpha() 
		{ 
			return this.ThemedElementAlpha != Alpha.Default; 
		} 
		
		/// <summary>
		/// Resets the ThemedElementAlpha property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetThemedElementAlpha() 
		{ 
			this.ThemedElementAlpha = Alpha.Default; 
		} 
		
		#endregion ThemedElementAlpha

		#endregion Design Time Serialization Methods

		#region Abstract Properties/Methods

		/// <summary>
		/// Returns the AppearanceData.
		/// </summary>
		[ Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Advanced)]
		public abstract AppearanceData Data
		{
			// Every derived appearance must expose its data through this read-only property.
			// Callers get no setter, so the data is changed through the individual properties or
			// MergeData.
			get;
		}

		/// <summary>
		/// Returns true if any of the properties on the appearance have been
		/// modified from their original constructed state.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public abstract bool ShouldSerialize();

		/// <summary>
		/// Apply's this appearance to the target appearance data structure,
		/// only copying the data that has been set on this appearance.
		/// </summary>
		/// <param name="target">The target appearance data structure to apply this appearance to.</param>
		/// <param name="requestedProps">A structure containing the flags for the properties to merge.</param>
		public abstract void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps );

		/// <summary>
		/// Resets the properties in this instance to a Uninitialized value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public abstract void Reset( );

		/// <summary>
		/// Returns or sets the backcolor for this appearance.
		/// </summary>
		/// <seealso cref="AppearanceData.BackColor"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColor")]		
		public abstract Color BackColor
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the second color when drawing a gradient for this appearance.
		/// </summary>
		/// <seealso cref="AppearanceData.BackColor2"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColor2")]		
		public abstract Color BackColor2
		{
			get;
			set;
		}

		/// <summary>
		/// Sets or returns the backcolor used when the item is disabled.
		/// </summary>
		/// <seealso cref="AppearanceData.BackColorDisabled"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled")]		
		public abstract Color BackColorDisabled
		{
			get;
			set;
		}

		/// <summary>
		/// Sets or returns the second Color used in drawing a gradient when the item is disabled.
		/// </summary>
		/// <seealso cref="AppearanceData.BackColorDisabled2"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorDisabled2")]		
		public abstract Color BackColorDisabled2
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the level of translucency for the object's background color.
		/// </summary>
		/// <seealso cref="AppearanceData.BackColorAlpha"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackColorAlpha")]		
		public abstract Alpha BackColorAlpha
		{
			get;
			set;
		}

		/// <summary>
		/// Default hatch style used when drawing backgrounds.
		/// </summary>
		/// <seealso cref="AppearanceData.BackHatchStyle"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackHatchStyle")]		
		[Editor( typeof( BackHatchStyleEditor ), typeof( UITypeEditor ) )]
		public abstract BackHatchStyle BackHatchStyle
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the default gradient alignment.
		/// </summary>
		/// <seealso cref="AppearanceData.BackGradientAlignment"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment")]		
		public abstract GradientAlignment BackGradientAlignment
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the style used in drawing the gradient.
		/// </summary>
		/// <seealso cref="AppearanceData.BackGradientStyle"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientStyle")]		
		[Editor( typeof( GradientStyleEditor ), typeof( UITypeEditor ) )]
		public abstract GradientStyle BackGradientStyle
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the default foreground color.
		/// </summary>
		/// <seealso cref="AppearanceData.ForeColor"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ForeColor")]		
		public abstract Color ForeColor
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the default foreground color when the item is disabled.
		/// </summary>
		/// <seealso cref="AppearanceData.ForeColorDisabled"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ForeColorDisabled")]		
		public abstract Color ForeColorDisabled
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the level of translucency for the object's foreground color.
		/// </summary>
		/// <seealso cref="AppearanceData.ForeAlpha"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ForegroundAlpha")]		
		public abstract Alpha ForegroundAlpha
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the default border color.
		/// </summary>
		/// <seealso cref="AppearanceData.BorderColor"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor")]		
		public abstract Color BorderColor
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the default 3D border color.
		/// </summary>
		/// <seealso cref="AppearanceData.BorderColor3DBase"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderColor3DBase")]		
		public abstract Color BorderColor3DBase
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the level of translucency for border drawing.
		/// </summary>
		/// <seealso cref="AppearanceData.BorderAlpha"/>
		[ LocalizedDescription("LD_AppearanceBase_P_BorderAlpha")]		
		public abstract Alpha BorderAlpha
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the text trimming mode
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextTrimming")]		
		public abstract TextTrimming TextTrimming
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets how text is positioned in the horizontal direction relative to the control's display area.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextHAlign")]		
		public abstract HAlign TextHAlign 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets how text is positioned in the vertical direction relative to the control's display area.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_TextVAlign")]		
		public abstract VAlign TextVAlign 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets how the image is positioned in the horizontal direction within the control's display area.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageHAlign")]		
		public abstract HAlign ImageHAlign 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets how the image is positioned in the vertical direction within the control's display area.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageVAlign")]		
		public abstract VAlign ImageVAlign 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and returns FontData object.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_FontData")]		
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content)]
		public abstract FontData FontData
		{
			// There is only a getter. Because of DesignerSerializationVisibility.Content, the
			// designer writes the members of the existing FontData rather than assigning a new
			// object. ShouldSerializeFontData and ResetFontData are public and abstract, so every
			// derived class must supply them.
			get;
		}

		/// <summary>
		/// Determines whether FontData property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public abstract bool ShouldSerializeFontData( );
		
		/// <summary>
		/// Resets FontData property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public abstract void ResetFontData();

		/// <summary>
		/// Returns or sets the cursor.
		/// </summary>
		/// <seealso cref="AppearanceData.Cursor"/>
		[ LocalizedDescription("LD_AppearanceBase_P_Cursor")]		
		[TypeConverter(typeof(Appearance.AppearanceCursorConverter))]
		public abstract Cursor Cursor
		{
			get;
			set;
		}

		
		/// <summary>
		/// Sets/Gets the image to be displayed in the control
		/// </summary>
		/// <seealso cref="AppearanceData.Image"/>
		[ LocalizedDescription("LD_AppearanceBase_P_Image")]		
		[ TypeConverter( typeof( Appearance.AppearanceImageTypeConverter ) )]
		[Editor( typeof( AppearanceImageEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public abstract object Image 
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the Image object to display based on the image property setting.
		/// </summary>
		/// <param name="imageList">The reference to the image list to get the image from.</param>
		public abstract System.Drawing.Image GetImage( ImageList imageList );

		/// <summary>
		/// Returns or sets the level of translucency for the object's image.
		/// </summary>
		/// <seealso cref="AppearanceData.ImageAlpha"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageAlpha")]		
		public abstract Alpha ImageAlpha
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets an image to be drawn in the background of the instance.
		/// </summary>
		/// <seealso cref="AppearanceData.ImageBackground"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackground")]		
		public abstract Image ImageBackground
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the level of translucency for the object's image background.
		/// </summary>
		/// <seealso cref="AppearanceData.ImageBackgroundAlpha"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundAlpha")]		
		public abstract Alpha ImageBackgroundAlpha
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets whether an image background style is relative to the container or client area.
		/// </summary>
		/// <seealso cref="AppearanceData.ImageBackgroundOrigin"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundOrigin")]		
		public abstract ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets whether harmonizes are used or off, also can be set to Stretch
		/// </summary>
		/// <seealso cref="AppearanceData.ImageBackgroundStyle"/>
		[ LocalizedDescription("LD_AppearanceBase_P_ImageBackgroundStyle")]		
		public abstract ImageBackgroundStyle ImageBackgroundStyle
		{
			get;
			set;
		}

		/// <summary>
		/// Returns or sets the alpha level percentage.
		/// </summary>
		/// <seealso cref="AppearanceData.AlphaLevel"/>
		[ Editor( typeof( AlphaLevelEditor ), typeof( System.Drawing.Design.UITypeEditor ) ) ]
		public abstract short AlphaLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the HasFontData property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public abstract bool HasFontData
		{
			// This is hidden from the property grid and from designer code. It reports state only
			// and carries no value of its own.
			get;
		}

		/// <summary>
		/// Determines if the specific property has ever been set.
		/// </summary>
		/// <param name="requestedProp">The flags for the property in question.</param>
		/// <returns>True if the property has been set.</returns>
		public abstract bool HasPropertyBeenSet( AppearancePropFlags requestedProp );

		/// <summary>
		/// Determines if any of the specified properties have been set.
		/// </summary>
		/// <param name="propertiesToCheck">The combinations of properties to check.</param>
		public abstract bool HavePropertiesBeenSet( AppearancePropFlags propertiesToCheck );
		
		/// <summary>
		/// Returns or sets the level of translucency to use when drawing elements which draw themselves.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_ThemedElementAlpha")]		
		public abstract Alpha ThemedElementAlpha
		{
			get;
			set;
		}

		/// <summary>
		/// Returns a Font object.
		/// </summary>
		/// <param name="baseFont">The font to merge this FontData instance with.</param>
		/// <param name="scalingFactor">The scaling factor for the font size used when the font object is created.</param>
		/// <returns>A scaled font object which is not cached.</returns>
		public abstract Font CreateFont( Font baseFont, float scalingFactor );

		/// <summary>
		/// Returns a Font object.
		/// </summary>
		/// <param name="baseFont">The font to merge this FontData instance with.</param>
		/// <returns>A font object which is not cached.</returns>
		public abstract Font CreateFont( Font baseFont );
		
		#endregion Abstract Properties/Methods

		#region Internal Properties

		/// <summary>
		/// Individual objects can set this if they require an int identifier
		/// </summary>
		[ Browsable( false),
		EditorBrowsable( EditorBrowsableState.Never ) ]
		public int InternalID
		{
			// This is read-only from outside. It stays 0 unless it was set through an id
			// constructor or a derived class wrote internalIDValue. Controls compare this integer
			// instead of the string key.
			get{ return this.internalIDValue; }
		}

		#endregion Internal Properties

		#region Protected Data Members

		/// <summary>
		/// This is an internal member that is used by controls to get an integer identifier
		/// for sub object types. This prevents having to do a string comparison and is the
		/// preferred method for assigning internal ids.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		protected int internalIDValue = 0;

		#endregion Protected Data Members

		#region Private Data Members
		
		// Added Holder property on appearance because those properties
		// on Appearance need direct access to the appearance holder.
		// Therefore appearance holder needs to be exposed off the
		// appearance itself.
		//
		private AppearanceHolder 			holder			= null;

		#endregion Private Data Members
	}
}
