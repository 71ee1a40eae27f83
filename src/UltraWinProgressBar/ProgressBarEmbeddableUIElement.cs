using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Embeddable element that displays a progress bar for a <see cref="ProgressBarEditor"/>.
	/// </summary>
	public class ProgressBarEmbeddableUIElement : EmbeddableUIElementBase, IProgressBarInfoEx
	{
		#region Private Members

		private ProgressBarUIElement progressElement = null;

		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Initializes a ProgressBarEmbeddableUIElement
		/// </summary>
		public ProgressBarEmbeddableUIElement(UIElement parentElement, 
											  EmbeddableEditorOwnerBase owner, 
											  EmbeddableEditorBase editor, object ownerContext, 
											  bool includeEditElements, bool reserveSpaceForEditElements, 
											  bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, 
			reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}
		#endregion Constructor

		#region IProgressBarInfoEx

		#region Not in IProgressBarInfoEx

		int IProgressBarInfo.SegmentWidth 
		{
			get 
			{
				ProgressBarEditor editor = this.Editor as ProgressBarEditor;

				if (editor != null)
					return editor.SegmentWidth;

				// -1 signals that no segment width is available when the editor is not a
				// ProgressBarEditor.
				return -1;
			}
		}
		System.IFormatProvider IProgressBarInfo.FormatInfo 
		{
			get 
			{
				// GetFormatInfo yields both values; only the provider is kept here.
				string percentFormat = string.Empty;
				System.IFormatProvider formatInfo = null;

				if (this.Owner != null)
					this.Owner.GetFormatInfo(this.OwnerContext, out percentFormat, out formatInfo);

				return formatInfo; 
			}
		}

		/// <summary>
		/// No base appearance object is given; appearance is supplied through ResolveAppearance
		/// instead.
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
		/// Conversion order: null or DBNull gives 0, Int32 passes through, IConvertible uses
		/// Convert.ToInt32 (12.5 becomes 12 by rounding to even), then a boxed decimal, then the
		/// Int32 TypeConverter. Any remaining failure gives 0. An out-of-range value such as 1e12
		/// therefore reads as 0 rather than being clamped.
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

                // Unboxing succeeds only for a boxed decimal; any other type throws and falls
                // through to the TypeConverter.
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
		int IProgressBarInfo.Minimum 
		{
			get 
			{
				// Get the value from the owner's min
				//
				object value = null;

				if (this.Owner != null)
					value = this.Owner.GetMinValue(this.OwnerContext);

				// The editor's value, then 0, are used only when there is no owner or the owner
				// returns null.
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
		int IProgressBarInfo.Maximum 
		{
			get 
			{
				// Get the value from the owner's max
				//
				object value = null;

				if (this.Owner != null)
					value = this.Owner.GetMaxValue(this.OwnerContext);

				if (value == null)
				{
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;
				
					if (editor != null)
						return editor.Maximum;

					// The default range without an owner or a ProgressBarEditor is 0 to 100.
					return 100;
				}

				return this.ConvertObjectToInt(value);
			}
		}
		int IProgressBarInfo.Value 
		{ 
			get 
			{
				object value = null;

				// The value passes through the editor's data filter in the owner-to-editor
				// direction. A null result becomes 0 in ConvertObjectToInt.
				if (this.Owner != null)
					value = this.Editor.GetDataFilteredDestinationValue(ConversionDirection.OwnerToEditor, this.Owner, this.OwnerContext);

				return this.ConvertObjectToInt(value);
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
			get 
			{
				// Borders come from the owner only when this element was created to draw outer
				// borders; otherwise the style is None.
				if (this.DrawOuterBorders &&
					this.Owner != null)
				{
					UIElementBorderStyle borderStyle;
						
					if (this.Owner.GetBorderStyle(this.OwnerContext, out borderStyle))
						return borderStyle;
				}

				return UIElementBorderStyle.None;
			}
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
		/// The owner resolves first. Properties it resolves are no longer requested, so the
		/// control's defaults fill only what remains.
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
		/// The owner resolves the base appearance and then the Fill area over it. The control's
		/// fill defaults run last for whatever is still requested.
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
				this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Fill);
			}

			// Runs even without an owner, so the fill always gets the control's defaults.
			UltraProgressBar.ResolveFillAppearance(this, ref appearance, ref requestedProps);
		}

		#endregion Not in IProgressBarInfo

		#region From IProgressBarInfoEx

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

		#region ProgressElement

		private ProgressBarUIElement ProgressElement
		{
			get 
			{
				// A disposed child cannot be reused, so a new one replaces it.
				if (this.progressElement == null ||
					this.progressElement.Disposed)
				{
					// This element is both the parent and the IProgressBarInfo source the child
					// reads its settings from.
					this.progressElement = new ProgressBarUIElement(this, this);
				}

				return this.progressElement; 
			}
		}

		#endregion //ProgressElement

		#region Base class overrides

		#region PositionChildElements
		/// <summary>
		/// Positions the element's child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			this.ChildElements.Clear();

			Rectangle progressElementRect = this.RectInsideBorders;

			this.ProgressElement.Rect = progressElementRect;

			this.ChildElements.Add(this.ProgressElement);
		}
		#endregion PositionChildElements

		#region DrawsFocusRect

		/// <summary>
		/// Overridden; Returns whether we should draw a focus rect around the editing control
		/// </summary>
		protected override bool DrawsFocusRect
		{
			// Without an owner no focus rectangle is drawn.
			get { return this.Owner != null && this.Owner.ShouldDrawFocus(this.OwnerContext); }
		}

		#endregion //DrawsFocusRect

		#endregion Base class overrides
	}
}
