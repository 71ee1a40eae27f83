using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Embeddable editor that displays a value as a progress bar.
	/// </summary>
	public class ProgressBarEditor : EmbeddableEditorBase, ICloneable
	{
		#region Private members

		/// <summary>
		/// Holds the value exactly as SetEditorValueInternal stored it; GetEditorValue returns it
		/// unchanged.
		/// </summary>
		object baseValue = null;
		ProgressBarStyle style = ProgressBarStyle.Continuous;
		bool labelVisible = true;
		string label = string.Empty;
		int minimum = 0;
		/// <summary>
		/// These defaults match the fixed 0 and 100 that ProgressEditorInfo uses when its editor is
		/// not a ProgressBarEditor.
		/// </summary>
		int maximum = 100;
        AppearanceBase fillAppearance = null;
		/// <summary>
		/// -1 asks for the segment width to be calculated rather than fixed.
		/// </summary>
		int segmentWidth = -1;
		PercentSettingsCollection percentSettings = null;

		#endregion Private members

		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProgressBarEditor () : base()
		{
		}

		/// <summary>
		/// Initializes a ProgressBarEditor with a specified owner
		/// </summary>
		public ProgressBarEditor (EmbeddableEditorOwnerBase defaultOwner) : base(defaultOwner)
		{
		}

		#endregion // Constructor

		#region Base class overrides

		/// <summary>
		/// Overriden. Determines whether the Editor can edit values of the specified Type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanEditType(Type type)
		{
			// The editor only displays values. Together with CanFocus, Focus, Focused and
			// IsInputKey, it reports itself as neither editable, focusable nor taking keys.
			return false;
		}



		/// <summary>
		/// Returns false since an editor is not accessible to the user
		/// </summary>
		public override bool CanFocus
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Overriden. Determines whether the Editor can be used to render values of the specified Type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanRenderType(Type type)
		{
			// With data filter we can assume that anything can be rendered.
			//
			if (this.DataFilter != null) 
				return true; 

			// We are only dealing with value data types, otherwise return false
			//
			if (type == null || (!type.IsValueType && type != typeof(string)))
				return false;

			// We are only handling string and object
			//
			if (type == typeof(string) || type == typeof(object))
				return true;

			// Only numeric types (not including timespan, datetime and char)
			//
			if (type == typeof(System.Int32) ||
				type == typeof(System.UInt32) ||
				type == typeof(System.Int64) ||
				type == typeof(System.UInt64) ||
				type == typeof(System.Double) ||
				type == typeof(System.Single) ||
				type == typeof(System.Int16) ||
				type == typeof(System.UInt16) ||
				type == typeof(System.Decimal) ||
				type == typeof(System.Byte) ||
				type == typeof(System.SByte))
				return true;

			// We can't handle it so let's just take ourselves out of the running
			//
			return false;
		}



		/// <summary>
		/// Accessed internally by the editor to return the text of the current edit.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				// Always null, because there is no text edit.
				return null;
			}
		}




		/// <summary>
		/// Accessed internally by the editor to programmatically set focus to the Edit.
		/// </summary>
		/// <returns></returns>
		public override bool Focus()
		{
			return false;
		}




		/// <summary>
		/// Returns whether the contained edit elements have focus or not.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return false;
			}
		}



		/// <summary>
		/// Returns the EmbeddableUIElementBase that will be used to display this editor
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <param name="includeEditElements"></param>
		/// <param name="reserveSpaceForEditElements"></param>
		/// <param name="drawOuterBorders"></param>
		/// <param name="isToolTip"></param>
		/// <param name="previousElement"></param>
		/// <returns></returns>
		public override EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip,
			EmbeddableUIElementBase previousElement)
		{
			ProgressBarEmbeddableUIElement embeddableElement = null;

			// A previous element of another type, or a null one, is dropped and a new element is
			// created. A reused element is reinitialized with the current arguments.
			if (previousElement is ProgressBarEmbeddableUIElement)
				embeddableElement = (ProgressBarEmbeddableUIElement)previousElement;

			// Could not be reused. Create a new one.
			//
			if (embeddableElement == null)
				embeddableElement = new ProgressBarEmbeddableUIElement(parentElement, owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
			else
			{
				// Initialize the element
				//
				embeddableElement.Initialize(owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
			}

			return embeddableElement;
		}

		/// <summary>
		/// Returns the type of EmbeddableUIElement that this editor class uses
		/// </summary>
		/// <returns></returns>
		public override Type GetEmbeddableElementType()
		{
			return typeof (ProgressBarEmbeddableUIElement);
		}




		/// <summary>
		/// Accessed internally by the editor to determine whether the editor will process input for a given keystroke.
		/// </summary>
		/// <param name="keyData">A Keys value associated with a keystroke.</param>
		/// <returns><b>True</b> if the key specified is an input key (will be processed by the editor), otherwise returns <b>False</b></returns>
		public override bool IsInputKey(Keys keyData)
		{
			return false;
		}




		/// <summary>
		/// Overriden. true/false for whether the current value of the element is valid.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				return true;
			}
		}




		/// <summary>
		/// Returns or sets the value of the editor.
		/// </summary>
		public override object Value
		{
			get
			{
				// Both directions go through the data filter with the Owner and OwnerContext of
				// ElementBeingEdited. The setter converts OwnerToEditor before storing, and the
				// getter converts EditorToOwner.
				return this.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
			}
			set
			{
				value = this.GetDataFilteredDestinationValue(value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
				this.SetEditorValueInternal(value);
			}
		}
		#endregion // Base class overrides
		/// <summary>
		/// Sets the editor value
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override void SetEditorValueInternal(object newVal)
		{
			this.baseValue = newVal;
		}

		#region GetSize
		
		/// <summary>
		/// Returns the estimated minimum size needed by the edit to display the value specified
		/// </summary>
		/// <param name="owner">The EmbeddableElementEditorOwnerBase-derived object that owns the element</param>
		/// <param name="ownerContext">The object that is associated with the EmbeddableUIElementBase-derived element for which the editor is being used.</param>
		/// <param name="valueOnly">If true, only the portion that holds the value will be use in calculating the size; otherwise the full editor will be used.</param>
		/// <param name="full">If true the rectangle returned will adjust for any items that extend beyond the editor like the dropdown button</param>
		/// <param name="borders">If true includes the size needed for the borders</param>
		/// <param name="maxTextWidth">If the valueOnly parameter is true then this is the maximum suggested width of the text value being displayed. The default is the dpi-aware value for 123.45678</param>
		/// <returns>A Size object specifying the estimated needed for the specified element.</returns>
		public override System.Drawing.Size GetSize(
			EmbeddableEditorOwnerBase owner, object ownerContext,
			bool valueOnly, bool full, bool borders, int maxTextWidth )
		{
			Control ctrl = owner.GetControl(ownerContext);

			// This returns before the cached Graphics is taken, so nothing needs releasing on this
			// path.
			if (ctrl == null)
				return Size.Empty;

			Graphics gr = DrawUtility.GetCachedGraphics(ctrl);

			AppearanceData appearance = new AppearanceData();
			// Only the font is requested, because the height is the only part of the size that
			// depends on the appearance; the width is fixed.
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

			// Resolve the appearance based on the owner, the type of area we
			// will be likely be drawing into the element rect with
			owner.ResolveAppearance(ownerContext, ref appearance, ref requestedProps);
			
			Font fontToUse = ctrl.Font;
			Font newFont = null;

			if (appearance.HasFontData)
			{
				// The created font is temporary and is disposed after measuring. ctrl.Font itself
				// is never disposed here.
				newFont = appearance.CreateFont(fontToUse);

				// If a font was generated, then assign it to our overridden font
				// reference. This does not affect the real Font property
				//
				if (newFont != null)
					fontToUse = newFont;
			}

			bool flipped = owner.IsVertical(ownerContext);

			// "Wj" covers a capital and a descender, so the measured height spans a full line of
			// text.
			Size editorSize = Size.Ceiling(gr.MeasureString("Wj", fontToUse));

			if (newFont != null)
				newFont.Dispose();

			DrawUtility.ReleaseCachedGraphics(gr);

			// For example, a measured height of 15.2 rounds up to 16, and adding 4 gives 20. The
			// size is then 120 x 20, or 20 x 120 when the owner is vertical.
			editorSize.Height += 4;

			if (flipped)
				return new Size(editorSize.Height, 120);
			else
				return new Size(120, editorSize.Height);
		}



		#endregion //GetSize

		#region CloneFrom

		/// <summary>
		/// Assigns properties initializes this instance from the specified source object.
		/// </summary>
		/// <param name="source">The source editor object.</param>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			// The base class copies its own state first; the fields below then set only the
			// editor-specific settings.
			base.InitializeFrom(source);

			ProgressBarEditor editor = source as ProgressBarEditor;

			if (editor != null)
			{
				this.minimum = editor.minimum;
				this.maximum = editor.maximum;
				this.style = editor.style;
				this.label = editor.label;
				this.labelVisible = editor.labelVisible;
				this.segmentWidth = editor.segmentWidth;
				// PercentSettings is shared by reference, so the source and the copy see the same
				// collection, while FillAppearance gets its own clone. A null collection stays
				// null in the copy until its getter is read.
				this.percentSettings = editor.percentSettings;

				if (editor.FillAppearance != null)
					this.fillAppearance = editor.FillAppearance.Clone() as AppearanceBase;
				else
					this.fillAppearance = null;
			}
		}

		#endregion //CloneFrom

		#region DataValueToText

		/// <summary>
		/// Returns a string from converting the passed in value using the editor's formatting properties
		/// </summary>
		/// <param name="valueToConvert">The value to convert to a string</param>
		/// <param name="owner">If non-null, then this is the owner object of the embeddable editor.</param>
		/// <param name="ownerContext">If owner is non-null, then this is the value passed to methods in the owner's interface that takes an ownerContext parameter.</param>
		/// <returns></returns>
		public override string DataValueToText(object valueToConvert,
			EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			// The value is wrapped in a ProgressEditorInfo, so the text is formatted for
			// valueToConvert with the owner's and editor's settings, not from baseValue.
			ProgressEditorInfo info = new ProgressEditorInfo(owner, ownerContext, this, valueToConvert);

			return UltraProgressBar.FormatText(info, null);
		}

		#endregion //DataValueToText

		#region Editor Properties

		/// <summary>
		/// Gets/sets the minimum value for the control.
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Minimum")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(0)]
		[RefreshProperties(RefreshProperties.All)]
		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				this.minimum = value;
			}
		}

		/// <summary>
		/// Gets/sets the maximum value for the control.
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Maximum")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(100)]
		[RefreshProperties(RefreshProperties.All)]
		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				this.maximum = value;
			}
		}

		/// <summary>
		/// Gets/sets a value specifying how the progres bar will be displayed.
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Style")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(ProgressBarStyle.Continuous)]
		public ProgressBarStyle Style
		{
			get { return this.style; }
			set
			{
				this.style = value;
			}
		}

		/// <summary>
		/// Gets/sets the text of the label.
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Label")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string Label
		{
			get { return this.label; }
			set
			{
				this.label = value;
			}
		}

		/// <summary>
		/// Gets/sets a value specifying whether the label will be visible.
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_LabelVisible")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool LabelVisible
		{
			get { return this.labelVisible; }
			set
			{
				this.labelVisible = value;
			}
		}

		/// <summary>
		/// Gets/sets a value specifying the appearance to use for the progress bar.
		/// </summary>
        public AppearanceBase FillAppearance
		{
			get { return this.fillAppearance; }
			set { this.fillAppearance = value; }
		}

		/// <summary>
		/// A value that specifies a fixed display segment width.
		/// </summary>
		public int SegmentWidth
		{
			get { return this.segmentWidth; }
			set { this.segmentWidth = value; }
		}

		#region PercentSettings
		/// <summary>
		/// Gets/sets the collection of colors for specific percent ranges.
		/// </summary>
		public PercentSettingsCollection PercentSettings
		{
			get 
			{ 
				// The collection is created on first read, so this getter never returns null.
				if (this.percentSettings == null)
					this.percentSettings = new PercentSettingsCollection();

				return this.percentSettings; 
			}
		}
		#endregion //PercentSettings

		#endregion //Editor Properties

		#region ICloneable

		/// <summary>
		/// This makes a copy without a default owner; CloneWithOwner and Clone give the copy one.
		/// </summary>
		object ICloneable.Clone()
		{
			ProgressBarEditor editor = new ProgressBarEditor();
			editor.InitializeFrom(this);
			return editor;
		}

		#endregion //ICloneable

		#region IUltraCloneable

		/// <summary>
		/// Creates a new editor object using the specified default owner.
		/// </summary>
		/// <param name="defaultOwner">The <see cref="EmbeddableEditorOwnerBase"/> that will own the new editor object.</param>
		/// <returns>A new editor object instance.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ProgressBarEditor CloneWithOwner(EmbeddableEditorOwnerBase defaultOwner)
		{
			ProgressBarEditor editor = new ProgressBarEditor(defaultOwner);
			editor.InitializeFrom(this);
			return editor;
		}

		/// <summary>
		/// Creates a copy of the editor with the specified default owner.
		/// </summary>
		/// <param name="defaultOwner">The default owner for the new EmbeddableEditorBase instance.</param>
		/// <returns>Returns the new EmbeddableEditorBase instance.</returns>
		public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
		{
			ProgressBarEditor editor = new ProgressBarEditor(defaultOwner);
			editor.InitializeFrom(this);
			return editor;
		}

		#endregion //IUltraCloneable

		#region CreateAccessibilityInstance
		/// <summary>
		/// Creates the accessibility object for the progress bar editor
		/// </summary>
		/// <param name="parent">Parent AccessibleObject</param>
		/// <param name="owner">Owner of the elements.</param>
		/// <param name="ownerContext">Context of the owner.</param>
		/// <returns>AccessibleObject to return.</returns>
		public override AccessibleObject CreateAccessibilityInstance(System.Windows.Forms.AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
		{	
			return new ProgressBarEditorAccessibleObject(parent, this, owner, ownerContext).AccessibleObject;
		}
		#endregion //CreateAccessibilityInstance

		#region GetEditorValue

		/// <summary>
		/// Retrieves the current value of the editor.
		/// </summary>
		/// <returns></returns>
		protected override object GetEditorValue()
		{
			return this.baseValue;
		}

		#endregion //GetEditorValue

		#region ProgressBarEditorAccessibleObject class
		/// <summary>
		/// Accessible Object for the ProgressBarEditor
		/// </summary>
		protected class ProgressBarEditorAccessibleObject : EmbeddableEditorBase.EmbeddableEditorAccessibleObject
		{			
			#region Constructor
			/// <summary>
			/// Creates an instance of this class
			/// </summary>
			/// <param name="parent">The Accessible Object for the parent.</param>
			/// <param name="editor">The Embeddable Editor to create an Accessibility Instance for.</param>
			/// <param name="owner">The Owner of the Embeddable Editor.</param>
			/// <param name="ownerContext">The Owner Context of the Embeddable Editor.</param>
			public ProgressBarEditorAccessibleObject(System.Windows.Forms.AccessibleObject parent, ProgressBarEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
				: base(parent, editor, owner, ownerContext)
			{
			}
			#endregion //Constructor

			#region Role
			/// <summary>
			/// Gets the role of the object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.ProgressBar;
				}
			}
			#endregion //Role
		}
		#endregion //ProgressBarEditorAccessibleObject class

		#region ProgressEditorInfo
		/// <summary>
		/// Adapts an owner, context, editor and value to IProgressBarInfoEx. Each setting prefers
		/// the owner, then a ProgressBarEditor, then a fixed default, so a null owner or an editor
		/// of another type still yields values.
		/// </summary>
		internal class ProgressEditorInfo : IProgressBarInfoEx
		{
			internal ProgressEditorInfo(EmbeddableEditorOwnerBase owner, object ownerContext, 
									    EmbeddableEditorBase editor,object value)
			{
				this.owner = owner;
				this.ownerContext = ownerContext;
				this.editor = editor;
				this.value = value;
			}

			#region Private data

			EmbeddableEditorOwnerBase owner;
			object ownerContext;
			EmbeddableEditorBase editor;
			object value;

			#endregion Private data

			#region Private properties

			internal EmbeddableEditorBase Editor
			{
				get { return this.editor; }
			}
			internal EmbeddableEditorOwnerBase Owner
			{
				get { return this.owner; }
			}
			internal object OwnerContext
			{
				get { return this.ownerContext; }
			}

			#endregion Private properties

			#region IProgressBarInfoEx

			#region Not in IProgressBarInfoEx

			int IProgressBarInfo.SegmentWidth 
			{
				get 
				{
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					if (editor != null)
						return editor.SegmentWidth;

					return -1;
				}
			}
			/// <summary>
			/// GetFormatInfo fills both outputs, but this property keeps only the provider and
			/// PercentFormat keeps only the format. Without an owner the result is null.
			/// </summary>
			System.IFormatProvider IProgressBarInfo.FormatInfo 
			{
				get 
				{
					string percentFormat = string.Empty;
					System.IFormatProvider formatInfo = null;

					if (this.Owner != null)
						this.Owner.GetFormatInfo(this.OwnerContext, out percentFormat, out formatInfo);

					return formatInfo; 
				}
			}

			/// <summary>
			/// Always null; the background comes only through ResolveAppearance.
			/// </summary>
			AppearanceBase IProgressBarInfo.Appearance { get { return null; } }

			AppearanceBase IProgressBarInfo.FillAppearance
			{ 
				get 
				{ 
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					if (editor != null)
						return editor.FillAppearance;

					return null;
				}
			}

			/// <summary>
			/// This never throws. Null and DBNull give 0, and an Int32 is returned as is.
			/// IConvertible values go through Convert.ToInt32, which rounds halves to even (2.5
			/// gives 2, 3.5 gives 4) and throws on overflow or unparsable text. Any failure falls
			/// to the Int32 TypeConverter, and if that also fails the result is 0, so an
			/// out-of-range 3e10 shows as 0.
			/// </summary>
			private Int32 ConvertObjectToInt(Object value)
			{
				if (null == value || Convert.IsDBNull(value))
					return 0;

				if (value is Int32)
					return (Int32)value;

				try
				{
                    if (value is IConvertible)
                        return Convert.ToInt32(value);

                    decimal decValue = (decimal)value;
                    return decimal.ToInt32(decValue);
				}
				catch
				{
				}

				try
				{
					TypeConverter converter = TypeDescriptor.GetConverter(typeof(Int32));
					return (Int32)converter.ConvertFrom(value);
				}
				catch
				{
					return 0;
				}
			}
			/// <summary>
			/// The owner's minimum wins whenever it is non-null, even when it cannot be converted.
			/// In that case it becomes 0 rather than the editor's Minimum.
			/// </summary>
			int IProgressBarInfo.Minimum 
			{
				get 
				{
					// Get the value from the owner's min
					//
					object value = null;

					if (this.Owner != null)
						value = this.Owner.GetMinValue(this.OwnerContext);

					if (null == value)
					{
						ProgressBarEditor editor = this.Editor as ProgressBarEditor;

						if (editor != null)
							return editor.Minimum;

						return 0;
					}

					return this.ConvertObjectToInt(value);
				}
			}
			/// <summary>
			/// The order is the same as for Minimum; 100 is used only when there is neither an
			/// owner value nor a ProgressBarEditor.
			/// </summary>
			int IProgressBarInfo.Maximum 
			{
				get 
				{
					object value = null;

					if (this.Owner != null)
						value = this.Owner.GetMaxValue(this.OwnerContext);

					// Get the value from the owner's max
					//
					if (value == null)
					{
						ProgressBarEditor editor = this.Editor as ProgressBarEditor;
				
						if (editor != null)
							return editor.Maximum;

						return 100;
					}

					return this.ConvertObjectToInt(value);
				}
			}
			/// <summary>
			/// This uses the value given to this info, not the editor's stored value; null gives 0.
			/// </summary>
			int IProgressBarInfo.Value 
			{ 
				get 
				{
					object convertedValue = this.value;
					return this.ConvertObjectToInt(convertedValue);
				}
			}
			string IProgressBarInfo.Label 
			{
				get 
				{
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					if (editor != null)
						return editor.Label;

					return null;
				}
			}

			/// <summary>
			/// The initial empty string is returned only when there is no owner; otherwise
			/// GetFormatInfo's out parameter replaces it.
			/// </summary>
			string IProgressBarInfo.PercentFormat 
			{
				get 
				{
					string percentFormat = string.Empty;
					IFormatProvider formatInfo = null;

					if (this.Owner != null)
						this.Owner.GetFormatInfo(this.OwnerContext, out percentFormat, out formatInfo);

					return percentFormat; 
				}
			}
			bool IProgressBarInfo.ShowLabel 
			{
				get 
				{
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					// The label shows by default when the editor is not a ProgressBarEditor.
					return null == editor || editor.LabelVisible;
				}
			}
			System.Windows.Forms.Orientation IProgressBarInfo.Orientation 
			{
				get 
				{ 
					if (this.Owner != null &&
						this.Owner.IsVertical(this.OwnerContext))
						return System.Windows.Forms.Orientation.Vertical;

					return System.Windows.Forms.Orientation.Horizontal;
				}
			}

			UIElementBorderStyle IProgressBarInfo.BorderStyle 
			{
				// Always None; the info adds no border of its own.
				get { return UIElementBorderStyle.None;}
			}

			ProgressBarStyle IProgressBarInfo.Style 
			{ 
				get 
				{
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					if (editor != null)
						return editor.Style;

					return ProgressBarStyle.Continuous;
				}
			}
			/// <summary>
			/// The owner resolves first, taking parent controls into account.
			/// UltraProgressBar.ResolveAppearance then fills whatever requestedProps the owner left
			/// set.
			/// </summary>
			void IProgressBarInfo.ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				// First call the owner's method which should take any parent
				// controls into account
				//
				if (this.Owner != null)
					this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps);

				UltraProgressBar.ResolveAppearance(this, ref appearance, ref requestedProps);
			}

			/// <summary>
			/// With an owner, this resolves in two passes. First the owner's base area is asked
			/// only for the font and text flags in requestedProps. The flags that call clears are
			/// removed from requestedProps, and the Fill area then resolves the rest over that
			/// result. For example, requesting FontBold and FontSize when the base resolves only
			/// FontBold leaves FontSize, plus all non-font flags, for the Fill area. Without an
			/// owner, every flag goes straight to UltraProgressBar.ResolveFillAppearance.
			/// </summary>
			void IProgressBarInfo.ResolveFillAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				// First call the owner's method which should take any parent
				// controls into account
				//
				if (this.Owner != null)
				{
					// Font related props will be retrieved from fill appearance if specified
					AppearancePropFlags currentFontFlags = requestedProps & 
							( AppearancePropFlags.FontName | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | 
							  AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | 
							  AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize | AppearancePropFlags.TextTrimming );

					// Get font related flags for later setting if fill doesn't specify them
					AppearancePropFlags fontFlags = currentFontFlags;
					
					// Get base appearance without the font flags
					this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref currentFontFlags);
					
					// Remove a flag from the font flags if it was resolved in the base appearance - the bold, default, xxx members come to mind
					// (that is, flags that were set in currentFontFlags but aren't set now).
					fontFlags &= ~currentFontFlags;
					
					// Also remove a flag from the requested props - otherwise, base FontData call will stop us from resolving fill.fontdata
					requestedProps &= ~fontFlags;
					
					// Get fill appearance without the font flags, overlaying the base appearance
					this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, Infragistics.Win.EmbeddableEditorArea.Fill);
				}

				UltraProgressBar.ResolveFillAppearance(this, ref appearance, ref requestedProps);
			}

			#endregion Not in IProgressBarInfo

			#region From IProgressBarInfoEx

			/// <summary>
			/// This goes through the lazy getter, so a ProgressBarEditor always yields a collection
			/// here; only other editors give null.
			/// </summary>
			PercentSettingsCollection IProgressBarInfoEx.PercentSettings
			{
				get
				{
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					if (editor != null)
						return editor.PercentSettings;

					return null;
				}
			}

			#endregion From IProgressBarInfoEx

			#endregion IProgressBarInfoEx
		}
		#endregion ProgressEditorInfo
	}
}
