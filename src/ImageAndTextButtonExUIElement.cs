using System.Drawing.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Button element that displays its content through an <see cref="ImageAndTextUIElementEx"/> and allows its button style to be overridden.
	/// </summary>
	public class ImageAndTextButtonExUIElement : ButtonUIElementBase 
	{
		private ImageAndTextUIElementEx imageAndTextElement = null;
		private UIElementButtonStyle style = UIElementButtonStyle.Default;
		
		/// <summary>
		/// Creates a new instance of ImageAndTextButtonExUIElement.
		/// </summary>
		/// <param name="parent">The <see cref="UIElement"/> that contains this element.</param>
		public ImageAndTextButtonExUIElement( UIElement parent ) : base(parent)
		{
		}
		
		/// <summary>
		/// Gets the associated <see cref="ImageAndTextUIElementEx"/> that has the content information.
		/// </summary>
		public ImageAndTextUIElementEx ImageAndTextElement
		{
			get 
			{
				// A disposed element is not reused; a fresh one is created so the button always
				// has a live content element.
				if (this.imageAndTextElement == null ||
					this.imageAndTextElement.Disposed)
					this.imageAndTextElement = new ImageAndTextUIElementEx(this);

				return this.imageAndTextElement;
			}
		}
		
		/// <summary>
		/// Gets/Sets the visual style used to draw the button.
		/// </summary>
		public UIElementButtonStyle Style
		{
			// Default means no override, so the inherited button style is used; any other value
			// wins.
			get { return this.style == UIElementButtonStyle.Default ? base.ButtonStyle : this.style; }
			set 
			{ 
				if (this.style == value)
					return;
			
				this.style = value;	

				// While drawing, child elements are left alone and the new style applies on the
				// next pass.
				if (!this.IsDrawing)
					this.DirtyChildElements();
			}
		}

		/// <summary>
		/// Returns the <see cref="UIElementButtonStyle"/> for the toggle.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			// Routing through Style makes the override visible to the base drawing code.
			get { return this.Style; }
		}

		/// <summary>
		/// Positions child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Use childElementsCollection directly because it is more efficient
			this.childElementsCollection = null;

			// The collection was just cleared, so the content element is the only child, sized to
			// the area inside the borders.
			this.ImageAndTextElement.Rect = this.RectInsideButtonBorders;
			this.ChildElements.Add(this.ImageAndTextElement);

		}
	}
}
