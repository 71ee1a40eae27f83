using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Element that represents a progress bar.
	/// </summary>
	public class ProgressBarControlUIElement : ControlUIElementBase
	{
		private ProgressBarEmbeddableUIElement progressBarElement = null;

		/// <summary>
		/// Initalizes a new instance of ProgressBarControlUIElement
		/// </summary>
		/// <param name="progress">Progress that will be displayed</param>
		public ProgressBarControlUIElement(UltraProgressBar progress) : base(progress, progress)
		{
		}

		/// <summary>
		/// Returns the progress that owns this element.
		/// </summary>
		[Browsable(false)]
		public UltraProgressBar UltraProgressBar
		{
			get
			{
				return (UltraProgressBar)this.Control;
			}
		}

		private ProgressBarEmbeddableUIElement ProgressBarElement
		{
			get
			{
				if (this.progressBarElement == null)
				{
					// Created once and reused across layouts. The owner context is null, and outer
					// borders are drawn so the owner's border style applies.
					this.progressBarElement = new ProgressBarEmbeddableUIElement(
						this, 
						this.UltraProgressBar.ProgressBarOwner, 
						this.UltraProgressBar.ProgressEditor,
						null,
						false,
						false,
						true,
						false);
				}

				return this.progressBarElement;
			}
		}

		/// <summary>
		/// Positions child elements of the progress bar element
		/// </summary>
		protected override void PositionChildElements()
		{
			// Cleared and re-added on each layout so the element holds exactly one child.
			this.ChildElements.Clear();

			UIElement progressElement = this.ProgressBarElement;

			progressElement.Rect = this.RectInsideBorders;

			this.ChildElements.Add(progressElement);
		}
	}
}
