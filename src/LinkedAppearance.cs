using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
    /// LinkedAppearance Class (an Infragistics.Win.Appearance wrapper)
	/// </summary>
	/// <remarks>
	///	<para class="body">An object that encapsulates all the formatting settings used to render an object.
	/// The AppearanceBase class provides all the properties and methods used to format an 
	/// element.  Normally you change the properties to choose how your element should look.</para>
	/// </remarks>
	[TypeConverter(typeof(LinkedAppearance.LinkedAppearanceTypeConverter))]
    public class LinkedAppearance : AppearanceBase
	{
		/// <summary>
		/// Member variable that stores reference to the root appearance to use
		/// </summary>
		private Appearance rootAppearance = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkedAppearance"/> class.
		/// </summary>
		/// <param name="id">Internal id</param>
		public LinkedAppearance(int id) : base (id)
		{
		}
	
		/// <summary>
		/// Returns the object's unique key.
		/// </summary>
        /// <remarks>
		/// <p class="body">The 'key' of an object is a string that can be used to uniquely identify 
		/// the object within the context of an <see cref="AppearancesCollection"/>. The key is 
		/// used whenever one object needs to refer to another object by name, e.g. the property 
		/// is set on an UltraGridColumn object to indicate the Appearance that should be used 
		/// when drawing that column.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Key
		{
			get 
			{ 
				// Reads the field rather than RootAppearance, so asking for the key never creates
				// a root. An unlinked object reports an empty key.
				if ( null != this.rootAppearance )
					return this.rootAppearance.Key;
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// Determines if properties of this object need to be persisted.
		/// </summary>
		/// <remarks>
		/// <p class="body">Called by generated code at design-time to determine if it needs
		/// to create code to persist the properties of this object.</p> 
		/// </remarks>
		/// <returns>True if the object has non-default values.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override bool ShouldSerialize()
		{
			// if it doesn't have an appearance yet
			//
			if (this.rootAppearance == null)
				return false;

			// A root that lives in a collection must be persisted even when it has no changed
			// values, so the link to it survives. An unindexed root is persisted only if it holds
			// non-default settings.
			return 
				this.rootAppearance.IndexInCollection >= 0 ||
				this.rootAppearance.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the associated <see cref="Appearance"/> instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public Appearance RootAppearance 
		{
			get
			{
				if ( null == this.rootAppearance )
				{
					// Creating the root here means any property read or write through this class
					// links a fresh, unindexed Appearance. After that, HasRootAppearance is true.
					// Key, ShouldSerialize, ToString, MergeData and Reset read the field directly
					// so that they do not trigger this.
					this.rootAppearance = new Appearance();
					// Change notifications from the root are forwarded through
					// OnSubObjectPropChanged. Without this hook, edits made on the lazily created
					// root would never reach this object's listeners.
					this.rootAppearance.SubObjectPropChanged			+= new PropChangeEventHandler( SubObjectPropChangeHandler );
				}

				return this.rootAppearance;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="RootAppearance"/> has been initialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public bool HasRootAppearance
		{
			get {return null != this.rootAppearance;}
		}

		/// <summary>
		/// Initializes the <see cref="RootAppearance"/> to use.
		/// </summary>
		/// <param name="rootAppearance">Appearance whose instance is to be used</param>
		internal void Initialize(Appearance rootAppearance)
		{
			// The handler is unhooked from the previous root before the field is replaced.
			// Otherwise the old Appearance would keep raising notifications through this object
			// and keep it referenced.
			if (this.rootAppearance != null)
				this.rootAppearance.SubObjectPropChanged -= new PropChangeEventHandler( SubObjectPropChangeHandler );

			// Passing null leaves the object unlinked. The next read of RootAppearance then
			// creates a new, empty Appearance.
			this.rootAppearance = rootAppearance;

			// Only the newly assigned, non-null root is hooked, so each root carries at most one
			// handler from this object.
			if (this.rootAppearance != null)
				this.rootAppearance.SubObjectPropChanged += new PropChangeEventHandler( SubObjectPropChangeHandler );
		}

		/// <summary>
		/// Gets or sets a custom set of appearance data. 
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The Data property can be used to set an entire group of appearance settings at once rather 
		/// than having to set the unique properties individually.Data returns the value of the RootAppearance 
		/// if RootAppearance has been initialized; otherwise it createds a new instance of the Appearance 
		/// class and associates it with the RootAppearance.
		/// </p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override AppearanceData Data
		{
			get
			{
				// Goes through RootAppearance, so reading Data on an unlinked object creates and
				// hooks a new root first.
				return this.RootAppearance.Data;
			}
		}
		#region Base Overrides

		/// <summary>
		/// Raises the SubObjectPropChanged event.
		/// </summary>
		/// <param name="propChange">Provides information about the changed property.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Sub-object changes raised by the root are republished as this object's own property
			// change. This is how owners of the LinkedAppearance learn about edits made on the
			// shared root.
			this.NotifyPropChange(propChange);  
		}
		#endregion

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			// Unlinked objects show as an empty string instead of forcing a root into existence.
			if (null == this.rootAppearance)
				return string.Empty;

			string key			= this.Key;
			int index			= this.rootAppearance.IndexInCollection;

			// A root that is not in a collection has no index or key worth showing, so its own
			// text is used.
			if ( index < 0 )
				return this.rootAppearance.ToString();

			string fromAppearancesCollection = SR.GetString("FromAppearancesCollection");

			try
			{
				// The localized resource is used as a format string, with the index as {0} and the
				// key as {1}. For example, index 3 and key "Header" fill those two slots with "3"
				// and "Header".
				fromAppearancesCollection = String.Format(fromAppearancesCollection, index.ToString(), key);
				
			}
			catch (FormatException)
			{
			}

			return fromAppearancesCollection;
		}

		/// <summary>
		/// Copies all local values into the specified data structs
		/// </summary>
		/// <param name="target">Destination struct for the merging of the appearance settings</param>
		/// <param name="requestedProps">Members of the struct to merge</param>
		public override void MergeData(ref AppearanceData target, ref AppearancePropFlags requestedProps)
		{
			// Merging from an unlinked object contributes nothing and leaves both target and
			// requestedProps unchanged. No root is created.
			if (null != this.rootAppearance)
				this.rootAppearance.MergeData(ref target, ref requestedProps);
		}

		/// <summary>
		/// Reset Appearance attributes.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Calling reset will reset every attribute of the appearance and start the Appearance object over with new values.
		/// This method calls the Reset method on the embedded Appearance.
		/// </p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Reset()
		{
			// Resetting an unlinked object is a no-op rather than creating a root just to reset
			// it.
			if (null != this.rootAppearance)
				this.rootAppearance.Reset();
		}

		/// <summary>
		/// Creates a copy of the LinkedAppearance
		/// </summary>
		/// <returns>A copy of the LinkedAppearance</returns>
		public override object Clone()
		{
			// The clone keeps the same internal id as the original.
			LinkedAppearance linkedAppearanceClone = new LinkedAppearance(this.internalIDValue);
			linkedAppearanceClone.Key = this.Key;
			linkedAppearanceClone.tagValue = this.Tag;

			if (null != this.rootAppearance)
				linkedAppearanceClone.Initialize(this.RootAppearance);

			return linkedAppearanceClone;
		}

		#region Type Properties

		#region BackColor

		/// <summary>
		/// Returns or sets the back color.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_BackColor")]
		public override Color BackColor
		{
			get 
			{
				// Every property of this class delegates to the root through RootAppearance.
				// Reading or setting any of them therefore links a new Appearance if none exists,
				// and writes land on the shared root.
				return this.RootAppearance.BackColor;
			}

			set 
			{
				this.RootAppearance.BackColor = value;
			}
		}

		#endregion BackColor

		#region BackColor2

		/// <summary>
		/// Returns or sets the 2nd color of the back color gradient
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_BackColor2")]
		public override Color BackColor2
		{
			get 
			{
				return this.RootAppearance.BackColor2;
			}

			set 
			{
				this.RootAppearance.BackColor2 = value;
			}
		}
		#endregion BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Returns or sets the 1st disabled back color
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_BackColorDisabled")]
		public override Color BackColorDisabled
		{
			get 
			{
				return this.RootAppearance.BackColorDisabled;
			}

			set 
			{
				this.RootAppearance.BackColorDisabled = value;
			}
		}

		#endregion BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Returns or sets the 2nd disabled back color
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_BackColorDisabled2")]
		public override Color BackColorDisabled2
		{
			get 
			{
				return this.RootAppearance.BackColorDisabled2;
			}

			set 
			{
				this.RootAppearance.BackColorDisabled2 = value ;
			}
		}

		#endregion BackColorDisabled2

		#region BackColorAlpha

		/// <summary>
		/// Returns or sets the level of transparency that is used to combine the background and backcolor of an element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>Opaque</b>.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_BackColorAlpha")]
		public override Alpha BackColorAlpha
		{
			get 
			{
				return this.RootAppearance.BackColorAlpha;
			}

			set 
			{
				this.RootAppearance.BackColorAlpha = value;
			}
		}

		#endregion BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Returns or sets how the background is painted when <b>BackGradientStyle</b> is set to <b>Solid</b>.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>None</b>.</p>
		/// <p class="body">This property sets how the background is painted when <b>BackGradientStyle</b> is set to <b>Solid</b>. Use
		/// this property when you want to fill an element with a pattern rather than a solid color. 
		/// </p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_BackHatchStyle")]
		public override BackHatchStyle BackHatchStyle
		{
			get 
			{
				return this.RootAppearance.BackHatchStyle;
			}

			set 
			{
				this.RootAppearance.BackHatchStyle = value;
			}
		}

		#endregion BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Returns or sets the direction in which the gradient is drawn 
		/// </summary>
		[ LocalizedDescription("LD_AppearanceBase_P_BackGradientAlignment") ]
		public override GradientAlignment BackGradientAlignment
		{
			get 
			{ 
				return this.RootAppearance.BackGradientAlignment;
			}
			set 
			{ 
				this.RootAppearance.BackGradientAlignment = value;
			}
		}

		#endregion BackGradientAlignment

		#region BackGradientStyle

		/// <remarks>
		/// <p class="body">The default value is <b>None</b>.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_BackGradientStyle")]
		public override GradientStyle BackGradientStyle
		{
			get 
			{
				return this.RootAppearance.BackGradientStyle;
			}

			set 
			{
				this.RootAppearance.BackGradientStyle = value;
			}
		}

		#endregion BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Returns or sets the foreground color.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>Color.Empty</b>.</p>
		/// <p class="body">The foreground color is applied as an overlay on top of the 
		/// image applied to the element. This property is useful when an element has an 
		/// image and you want to apply a transparency (controlled by the setting of the 
		/// <b>ForegroundAlpha</b> property).</p>
		/// </remarks>
		[ LocalizedDescription("LD_LinkedAppearance_P_ForeColor") ]
		public override Color ForeColor
		{
			get 
			{ 
				return this.RootAppearance.ForeColor;
			}
			set 
			{ 
				this.RootAppearance.ForeColor = value;
			}
		}

		#endregion ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Returns or sets the foreground color when an element is disabled.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>Color.Empty</b>.</p>
		/// <p class="body">The foreground color is applied as an overlay on top of the 
		/// image applied to the element. This property is useful when an element has an 
		/// image and you want to apply a transparency (controlled by the setting of the 
		/// <b>ForegroundAlpha</b> property).</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_ForeColorDisabled")]
		public override Color ForeColorDisabled
		{
			get 
			{
				return this.RootAppearance.ForeColorDisabled;
			}

			set 
			{
				this.RootAppearance.ForeColorDisabled = value;
			}
		}

		#endregion ForeColorDisabled

		#region ForegroundAlpha	

		/// <summary>
		/// Returns or sets the transparency to be applied to the foreground color.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is Alpha.Opaque, which means that the foreground 
		/// color will not overlay the background color or image. Experiment with other values 
		/// to control how the foreground image is mixed with the background image.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_ForegroundAlpha")]
		public override Alpha ForegroundAlpha
		{
			get 
			{
				return this.RootAppearance.ForegroundAlpha;
			}

			set 
			{
				this.RootAppearance.ForegroundAlpha = value;
			}
		}

		#endregion ForegroundAlpha	

		#region BorderColor

		/// <summary>
		/// Returns or sets the border color. 
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>Color.Transparent</b>.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_BorderColor")]
		public override Color BorderColor
		{
			get 
			{
				return this.RootAppearance.BorderColor;
			}

			set 
			{
				this.RootAppearance.BorderColor = value;
			}
		}

		#endregion BorderColor

		#region BorderColor3DBase

		/// <summary>
		/// Returns or sets the color from which the 3d effect colors are derived
		/// </summary>
		/// <remarks>
		/// <p class="body">If this property is not set, the <b>BorderColor</b> will be 
		/// used as the base color.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_BorderColor3DBase")]
		public override Color BorderColor3DBase
		{
			get 
			{
				return this.RootAppearance.BorderColor3DBase;
			}

			set 
			{
				this.RootAppearance.BorderColor3DBase = value;
			}
		}

		#endregion BorderColor3DBase

		#region BorderAlpha

		/// <summary>
		/// Returns or sets the transparency to be applied to the border color when drawing
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>Opaque</b>.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_BorderAlpha")]
		public override Alpha BorderAlpha
		{
			get 
			{
				return this.RootAppearance.BorderAlpha;
			}

			set 
			{
				this.RootAppearance.BorderAlpha = value;
			}
		}

		#endregion BorderAlpha

		#region TextTrimming
		/// <summary>
		/// Specifies the manner in which text is trimmed when it is wider than the width of the display area. (Read/Write)
		/// </summary>
		[ LocalizedDescription("LD_LinkedAppearance_P_TextTrimming") ]
		public override TextTrimming TextTrimming 
		{
			get 
			{ 
				return this.RootAppearance.TextTrimming;
			}
			set 
			{ 
				this.RootAppearance.TextTrimming = value;
			}
		}



		#endregion TextTrimming

		#region TextHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of the text within its display area.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_TextHAlign")]
		public override HAlign TextHAlign
		{
			get 
			{
				return this.RootAppearance.TextHAlign;
			}

			set 
			{
				this.RootAppearance.TextHAlign = value;
			}
		}

		#endregion TextHAlign

		#region TextVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of the text within its display area.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_TextVAlign")]
		public override VAlign TextVAlign
		{
			get 
			{
				return this.RootAppearance.TextVAlign;
			}

			set 
			{
				this.RootAppearance.TextVAlign = value;
			}
		}

		#endregion TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Returns or sets the horizontal alignment of the image within its display area.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageHAlign")]
		public override HAlign ImageHAlign
		{
			get 
			{
				return this.RootAppearance.ImageHAlign;
			}

			set 
			{
				this.RootAppearance.ImageHAlign = value;
			}
		}

		#endregion ImageHAlign

		#region ImageVAlign

		/// <summary>
		/// Returns or sets the vertical alignment of the image within its display area.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageVAlign")]
		public override VAlign ImageVAlign
		{
			get 
			{
				return this.RootAppearance.ImageVAlign;
			}

			set 
			{
				this.RootAppearance.ImageVAlign = value;
			}
		}
		#endregion ImageVAlign

		#region FontData	

		/// <summary>
		/// Returns the object used to format the text.
		/// </summary>
		/// <remarks>
		///	<b>FontData</b> returns an object whose properties are used to format the text. 
		///	The only way to set these font values is to directly set a sub-property (such as 
		///	FontData.Bold). This is done to prevent overwriting all of the font values if a new 
		///	value is assigned to the FontData property.
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_FontData")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override FontData FontData
		{
			get 
			{ 
				// There is no setter. Font values are changed only through sub-properties of the
				// root's FontData.
				return this.RootAppearance.FontData;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="AppearanceBase.FontData"/> is to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool ShouldSerializeFontData()
		{
			// Unlike ShouldSerialize, this goes through RootAppearance, so asking the question
			// creates a root if none exists.
			return this.RootAppearance.ShouldSerializeFontData();
		}

		/// <summary>
		/// Resets the UltraWinToolbars.Appearance.FontData object to its default settings.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ResetFontData()
		{
			// Unlike Reset, this goes through RootAppearance and so creates a root on an unlinked
			// object before resetting its font data.
			this.RootAppearance.ResetFontData();
		}
		#endregion FontData	

		#region Cursor

		/// <summary>
		/// Returns or sets the mouse cursor shown when the mouse is over an element.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_Cursor")]
		public override Cursor Cursor
		{
			get 
			{
				return this.RootAppearance.Cursor;
			}

			set 
			{
				this.RootAppearance.Cursor = value;
			}
		}
		#endregion Cursor

		#region Image

		/// <summary>
		/// Returns or sets an image to be displayed on a element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value is <b>null</b>.</p>
		/// <p class="body">The Image value can be set to an System.Drawing.Bitmap (including format
		/// converted icons), System.Drawing.Image, or an index into an ImageList.
		/// If the image is set to an ImageList index that index is applied to the ImageList used
		/// by the element itself (e.g. the <b>ImageList</b> on the UltraGrid). If 
		/// no ImageList is applied to the element, then indexed values will not be
		/// used. Whenever indexed values are used you must also set the <see cref="AppearanceBase.ImageList"/>
		/// property.</p>
		/// </remarks>
		[LocalizedDescription("LD_LinkedAppearance_P_Image")]
		[TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
		[Editor(typeof(Infragistics.Win.Design.AppearanceImageEditor), typeof(UITypeEditor))] 
		public override object Image
		{
			get 
			{
				return this.RootAppearance.Image;
			}

			set 
			{
				this.RootAppearance.Image = value;
			}
		}

		/// <summary>
		/// Returns the image stored in the appearance if there is one.
		/// </summary>
		public override Image GetImage(ImageList imageList)
		{
			// Delegates to the root, so an unlinked object gets a new root before the image
			// lookup.
			return this.RootAppearance.GetImage(imageList);

		}

		#endregion Image

		#region ImageAlpha

		/// <summary>
		/// Returns or sets the transparency to be applied to the image.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageAlpha")]
		public override Alpha ImageAlpha
		{
			get 
			{
				return this.RootAppearance.ImageAlpha;
			}

			set 
			{
				this.RootAppearance.ImageAlpha = value;
			}
		}
		#endregion ImageAlpha	

		#region ImageBackground

		/// <summary>
		/// Returns or sets an background image to be used as the backdrop.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackground")]
		public override Image ImageBackground
		{
			get 
			{
				return this.RootAppearance.ImageBackground;
			}

			set 
			{
				this.RootAppearance.ImageBackground = value;
			}
		}
		#endregion ImageBackground

		#region ImageBackgroundAlpha

		/// <summary>
		/// Returns or sets an background image transparency level
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackgroundAlpha")]
		public override Alpha ImageBackgroundAlpha
		{
			get 
			{
				return this.RootAppearance.ImageBackgroundAlpha;
			}

			set 
			{
				this.RootAppearance.ImageBackgroundAlpha = value;
			}
		}

		#endregion ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Returns or sets how image binding is done for the background image.
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackgroundOrigin")]
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get 
			{
				return this.RootAppearance.ImageBackgroundOrigin;
			}

			set 
			{
				this.RootAppearance.ImageBackgroundOrigin = value;
			}
		}
		#endregion ImageBackgroundOrigin

		#region ImageBackgroundStyle

		/// <summary>
		/// Indicates how the background image will be drawn
		/// </summary>
		[LocalizedDescription("LD_LinkedAppearance_P_ImageBackgroundStyle")]
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get 
			{
				return this.RootAppearance.ImageBackgroundStyle;
			}

			set 
			{
				this.RootAppearance.ImageBackgroundStyle = value;
			}
		}
		#endregion ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Returns or sets a transparency value to be applied to all elements that form the appearance.
		/// </summary>
		[Editor(typeof(Infragistics.Win.Design.AlphaLevelEditor), typeof(UITypeEditor))] 
		public override short AlphaLevel
		{
			get 
			{
				return this.RootAppearance.AlphaLevel;
			}
			set 
			{
				this.RootAppearance.AlphaLevel = value;
			}
		}

		#endregion AlphaLevel	

		#region ThemedElementAlpha

        /// <summary>
        /// Returns or sets the alpha value to be applied to the themed portions of an element.
        /// </summary>
        /// <remarks>
		/// <p class="body">This property is used to control 
		/// the application of XP themes to elements. The default value is <b>Alpha.Opaque</b>, 
		/// which means that themes will be used to draw elements whenever the operating system 
		/// renders windows that way. Setting this attribute to a lower value will reduce the 
		/// amount of influence the themes have on the drawn element and cause the element to 
		/// appear more like an element that has no themes applied to it. Setting a value of 
		/// Alpha.Transparent will effectively turn off the application of themes.</p>
        /// </remarks>
        [LocalizedDescription("LD_LinkedAppearance_P_ThemedElementAlpha")]
		public override Alpha ThemedElementAlpha
		{
			get 
			{
				return this.RootAppearance.ThemedElementAlpha;
			}
			set 
			{
				this.RootAppearance.ThemedElementAlpha = value;
			}
		}

		#endregion ThemedElementAlpha

		#region HasFontData
		/// <summary>
		/// Returns <b>True</b> if any of the properties of the FontData object 
		/// of this appearance has their value changed from its default
		/// </summary>
		public override bool HasFontData
		{
			get 
			{ 
				return this.RootAppearance.HasFontData;
			}
		}


		#endregion //HasFontData

		#endregion Type Properties	

		#region Methods

		#region Visual Studio 2005 Enhancements

		/// <summary>
		/// Checks to see if a specific <see cref="AppearancePropFlags">property</see> is currently populated
		/// </summary>
		/// <param name="requestedProp">The <see cref="AppearancePropFlags">property</see> that is being checked</param>
		/// <returns><b>True</b> if the appearance has a value specified for the property, otherwise <b>false</b></returns>
		public override bool HasPropertyBeenSet(AppearancePropFlags requestedProp)
		{
			// Delegates to the root through RootAppearance, so checking a property on an unlinked
			// object creates a root first.
			return this.RootAppearance.HasPropertyBeenSet(requestedProp);
		}

		/// <summary>
		/// Checks to see if any of a set of <see cref="AppearancePropFlags">properties</see> are currently populated
		/// </summary>
		/// <param name="propertiesToCheck">The <see cref="AppearancePropFlags">properties</see> that are being checked</param>
		/// <returns><b>True</b> any of the properties specified have a value, otherwise <b>false</b></returns>
		public override bool HavePropertiesBeenSet(AppearancePropFlags propertiesToCheck)
		{
			// Same delegation as HasPropertyBeenSet; the check runs against the root, which is
			// created here if missing.
			return this.RootAppearance.HavePropertiesBeenSet(propertiesToCheck);
		}

		#endregion Visual Studio 2005 Enhancements

		#region CreateFont

		#region CreateFont
		/// <summary>
		/// Creates the physical font to be used with the appearance.
		/// </summary>
		/// <remarks>
		///	<para class="body">This method generates the logical font based on the 
		/// attibute settings and the given base font.</para>
		/// </remarks>
		/// <param name="baseFont">The instance of the Font class used to create the font</param>
		/// <param name="scalingFactor">This factor will be used to scale the font</param>
		/// <returns>A Font object that takes the current settings of the FontData object 
		/// and applies them to the base font of an element.</returns>
		public override 
			Font CreateFont( Font baseFont, float scalingFactor )
		{
			// Font creation always uses the root's font settings, creating an empty root if none
			// is linked.
			return RootAppearance.CreateFont(baseFont, scalingFactor);
		}
		#endregion CreateFont

		#region CreateFont
		/// <summary>
		/// Creates the physical font to be used with the appearance.
		/// </summary>
		/// <remarks>
		///	<para class="body">This method generates the logical font based on the 
		/// attibute settings and the given base font.</para>
		/// </remarks>
		/// <param name="baseFont">The instance of the Font class used to create the font</param>
		/// <returns>A Font object that takes the current settings of the FontData object 
		/// and applies them to the base font of an element.</returns>
		public override Font CreateFont(Font baseFont)
		{
			return RootAppearance.CreateFont(baseFont);
		}
		#endregion CreateFont

		#endregion CreateFont

		#endregion

		#region LinkedAppearanceTypeConverter (nested class)

		/// <summary>
		/// Converts <see cref="LinkedAppearance"/> objects between specific types.
		/// </summary>
		public sealed class LinkedAppearanceTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Determines if this converter can convert an object to the specified type.
			/// </summary>
			/// <param name="context">Provides context for the conversion attempt.</param>
			/// <param name="destinationType">The type to which the instance is to be converted.</param>
			/// <returns>True if this converter can convert the object to the specified type.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// InstanceDescriptor support lets the designer emit constructor code for this
				// object. All other destination types go to the expandable converter.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts an object to the specified type.
			/// </summary>
			/// <param name="context">Provides context for the conversion attempt.</param>
			/// <param name="culture">Information about the specific culture being used for the conversion.</param>
			/// <param name="value">The object to be converted.</param>
			/// <param name="destinationType">The type to be converted to.</param>
			/// <returns>The converted object.</returns>
			public override object ConvertTo( ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType )
			{
				// A missing destination type is rejected before any type comparison is attempted.
				if (null == destinationType)
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_0"));

				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
					value is LinkedAppearance)
				{
					LinkedAppearance linkedAppearance = (LinkedAppearance)value;
					
					ConstructorInfo ci;
					// The root counts as indexed only when it exists and sits in a collection. The
					// two cases below are serialized in very different ways.
					bool hasIndex = null != linkedAppearance.rootAppearance && linkedAppearance.rootAppearance.IndexInCollection >= 0;

					// Looks up the single-int constructor, which both descriptors below rely on.
					ci = typeof (LinkedAppearance).GetConstructor( new Type[] {typeof (int)});

					// If the constructor cannot be found, the base converter's handling is used
					// instead.
					if (null != ci)
					{
						// An indexed root is fully described by the constructor call with the
						// internal id, so the descriptor is marked complete. The designer then
						// writes no property assignments for it.
						if (hasIndex)
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { linkedAppearance.InternalID }, true);
						else
							return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { 0 }, false);
					}
				}

				// Values that are not LinkedAppearance instances, and destination types other than
				// InstanceDescriptor, are handled by the base converter.
				return base.ConvertTo( context, culture, value, destinationType );
			}
		}
		#endregion LinkedAppearanceTypeConverter (nested class)

	}


}
