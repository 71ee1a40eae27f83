using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Embeddable editor owner that supplies the settings of an UltraProgressBar to its editor.
	/// </summary>
	public class ProgressBarEmbeddableOwner : EmbeddableEditorOwnerBase
	{
		private UltraProgressBar progressBar = null;
		/// <summary>
		/// Initializes a new ProgressBarEmbeddableOwner for the specified UltraProgressBar.
		/// </summary>
		public ProgressBarEmbeddableOwner(UltraProgressBar progressBar)
		{
			// Fail at construction, because every member dereferences progressBar.
			if (progressBar == null)
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_146"));

			this.progressBar	= progressBar;
		}
		/// <summary>
		/// Returns the maximum value of the owner
		/// </summary>
		/// <param name="ownerContext">The context of the owner to get the value from.</param>
		/// <returns></returns>
		public override object GetMaxValue(object ownerContext)
		{
			// Returns the control's Maximum boxed. The embeddable element uses the editor's or a
			// default value only when this is null.
			return this.progressBar.Maximum;
		}
		/// <summary>
		/// Returns the minimum value of the owner
		/// </summary>
		/// <param name="ownerContext">The context of the owner to get the value from.</param>
		/// <returns></returns>
		public override object GetMinValue(object ownerContext)
		{
			return this.progressBar.Minimum;
		}



		/// <summary>
		/// Returns whether the owner is in design mode. Obviously an owner must be a component to be able to be in
		/// design mode. This should always return false during run-time.
		/// </summary>
		public override bool DesignMode
		{
			get
			{
				// Reflects the control's design-mode state rather than tracking it separately.
				return this.progressBar.IsDesignMode;
			}
		}


		/// <summary>
		/// Returns the Infragistics.Win.UltraProgressBar.
		/// </summary>
		/// <param name="ownerContext">Context of owner to get the UltraProgressBar for.</param>
		public override Control GetControl(object ownerContext)
		{
			return this.progressBar;
		}


		/// <summary>
		/// Returns the data type (when checking a value in the property grid, this data types values are checked)
		/// </summary>
		/// <param name="ownerContext">Context of owner to get the column for.</param>
		public override Type GetDataType(object ownerContext)
		{
			// Matches the integer Value, Minimum and Maximum returned by this owner.
			return typeof(int);
		}


		/// <summary>
		/// Returns the format information of the progress bar.
		/// </summary>
		/// <param name="ownerContext">Context of owner to get the column for.</param>
		/// <param name="format">The format string to use</param>
		/// <param name="provider">The IFormatProvider interface</param>
		public override void GetFormatInfo(object ownerContext, out string format, out System.IFormatProvider provider)
		{
			// PercentFormat and FormatInfo come from this one call, and the element reads both
			// from it.
			format = this.progressBar.PercentFormat;
			provider = this.progressBar.FormatInfo;
		}


		/// <summary>
		/// Returns the GetValue (DataValue) of the control
		/// </summary>
		/// <param name="ownerContext">Context of owner to get the value for.</param>
		public override object GetValue(object ownerContext)
		{
			return this.progressBar.Value;
		}



		/// <summary>
		/// Returns whether the progressBar.Enabled is true or false
		/// </summary>
		/// <param name="ownerContext">Context of owner to get the enabled bool value for</param>
		public override bool IsEnabled(object ownerContext)
		{
			return this.progressBar.Enabled;
		}


		/// <summary>
		/// Returns false since an progressBar cannot be null (obviously not a database column)
		/// </summary>
		/// <param name="ownerContext">Context of owner</param>
		public override bool IsNullable(object ownerContext)
		{
			// The value is never treated as nullable, so no null-value handling applies.
			return false;
		}

		/// <summary>
		/// Resolves the appearance for the progressBar
		/// </summary>
		/// <param name="ownerContext">Context of owner. This should be the item in a collection usually</param>
		/// <param name="appearance">The appearance to fill with resolve settings</param>
		/// <param name="requestedProps">The properties being requested that you will resolve</param>
		/// <param name="area">The area of the embeddable editor</param>
		/// <param name="hotTracking">The hotTracking flag which can affect the appearance</param>
		/// <param name="customArea">The custom area of the embeddable editor.</param>
		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			// This method is used by the EmbeddableEditorBase and EmbeddableEditorUIElementBase
			// to resolve an appearance based on EmbeddableEditorArea 
			//
			if (area == EmbeddableEditorArea.Default)
			{
				// Returning true tells the caller this area was resolved here.
				UltraProgressBar.ResolveAppearance(this.progressBar, ref appearance, ref requestedProps);
				return true;
			}

			if (area == EmbeddableEditorArea.Fill)
			{
				UltraProgressBar.ResolveFillAppearance(this.progressBar, ref appearance, ref requestedProps);
				return true;
			}

			// Any area other than Default or Fill is left unresolved, so the caller keeps its own
			// appearance.
			return false;
		}



		/// <summary>
		/// Return whether we should draw a focus rect, which is when the progress bar has focus.
		/// </summary>
		/// <param name="ownerContext">Context of owner</param>
		public override bool ShouldDrawFocus(object ownerContext)
		{
			return this.progressBar.Focused;
		}

		/// <summary>
		/// Returns the border style for the progressBar
		/// </summary>
		/// <param name="ownerContext">Context of owner</param>
		/// <param name="borderStyle">returns the border style for the UltraProgressBar</param>
		public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			// Always true, so an element that draws outer borders uses the control's resolved
			// style instead of None.
			borderStyle = this.progressBar.BorderStyleResolved;
			return true;
		}


		/// <summary>
		/// Returns true if the progressBar element was created vertical
		/// </summary>
		/// <param name="ownerContext">Context of owner</param>
		public override bool IsVertical(object ownerContext)
		{
			return this.progressBar.Orientation == System.Windows.Forms.Orientation.Vertical;
		}

		/// <summary>
		/// Returns the active embeddable editor
		/// </summary>
		/// <param name="ownerContext">Context of owner.</param>
		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.progressBar.ProgressEditor;
		}


		/// <summary>
		/// Returns the ProgressBarEmbeddableUIElement
		/// </summary>
		/// <param name="ownerContext">Context of owner.</param>
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			// The main element can be null before the control has created it, so callers must
			// handle a null result.
			UIElement mainElement = ((IUltraControlElement)this.progressBar).MainUIElement;

			if (mainElement == null) 
				return null;

			// Takes the first descendant of the embeddable base type, which is the element that
			// ProgressBarControlUIElement adds as its child.
			return mainElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
		}

	}
}
