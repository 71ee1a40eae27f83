using System.Drawing;

namespace Infragistics.Win
{
	#region ButtonUIElement Class

	/// <summary>
	/// Draws a Windows button.
	/// </summary>
	public class ButtonUIElement : ButtonWithTextUIElementBase
	{
		#region Constructor
		/// <summary>
		/// Creates a new ButtonUIElement object with a specified parent.
		/// </summary>
		/// <param name="parent">The parent element for this element.</param>
		public ButtonUIElement( UIElement parent ) : base( parent ) { }
		#endregion Constructor

		#region InvalidateBtnStateArea
		/// <summary>
		/// Invalidates the state areas (indicator images) of a child button. The default
		/// implementation invalidates the whole thing.
		/// </summary>
		protected override void InvalidateBtnStateArea( )
		{
			// Dirties every child, not just the state indicators, so the text and image areas are
			// rebuilt along with the button's new state.
			this.DirtyChildElements( true );
		} 
		#endregion InvalidateBtnStateArea
		
		#region TextRect
		
		/// <summary>
		/// The area the button text should occupy.
		/// </summary>
		public override Rectangle TextRect
		{
			get
			{
				UIElementButtonStyle buttonStyleAdj =
					DrawUtility.AdjustedButtonStyle( ButtonStyle, this );
                
				// The offset comes from the adjusted style, not the raw ButtonStyle, so the text
				// moves the same way the border is drawn for the current state.
				System.Drawing.Size textOffset = DrawCache.GetButtonTextOffset( this.ButtonState, buttonStyleAdj, ButtonType );
				//offset adjusts it up if the button is pushed in, etc.
                
				Rectangle rect = this.RectInsideButtonBorders;
				
				// Only the position changes; the text area keeps the size of the area inside the
				// borders.
				rect.Offset( textOffset.Width, textOffset.Height );
                
				return rect;
			}    
		}
		#endregion TextRect
	}
	#endregion ButtonUIElement Class
}
