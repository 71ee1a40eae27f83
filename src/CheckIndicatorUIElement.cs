using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win
{
    #region CheckIndicatorUIElement Class

    /// <summary>
    /// Draws the check indicator elements, usually a box with a check in it for a checkbox.
    /// </summary>
	public class CheckIndicatorUIElement : UIElement
	{
        // --------------------------------------------------------------------
        private IButtonDrawStateSource buttonDrawStateSource;
        /// <summary>
        /// Only stored here; the owning checkbox keeps it in step with its own ThreeState.
        /// </summary>
        private bool threeState = false;

        /// <summary>
        /// CheckIndicatorUIElement constructor
        /// </summary>
        /// <param name="parent">The parent UIElement</param>
        /// <param name="buttonDrawStateSource">Provides the check states and the button states</param>
        public CheckIndicatorUIElement(	UIElement parent, IButtonDrawStateSource buttonDrawStateSource )
			: base( parent )
		{
            // Read on every paint, so it must stay non-null for the element's lifetime.
            this.buttonDrawStateSource = buttonDrawStateSource;
		}
        // --------------------------------------------------------------------

        #region Prevent image background from being drawn

        /// <summary>
        /// Overridden - Does nothing.
        /// </summary>
		/// <param name="drawParams">Parameters for drawing</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams ) { }

        /// <summary>
        /// Overridden - Does nothing.
        /// </summary>
		/// <param name="drawParams">Parameters for drawing</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams ) { }

        /// <summary>
        /// Overridden - Does nothing.
        /// </summary>
		/// <param name="drawParams">Parameters for drawing</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams ) { }

		#endregion Prevent background from being drawn

        #region DrawForeground
        /// <summary>
        /// Draws the foreground.
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> that will be used to draw.</param>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            // The Pushed, Checked, Inactive and Flat flags all come from the source; this element
            // keeps no state of its own.
            ButtonState drawState = this.buttonDrawStateSource.ButtonDrawState;

            // When printing with a scaled page, draw into an unscaled bitmap
            // first and then draw that bitmap into the element's rect.
            //
            if ( drawParams.IsPrint && drawParams.Graphics.PageScale != 1 )
            {
                int width = this.Rect.Width;
                int height = this.Rect.Height;

                // The bitmap is the element's size in pixels, and DrawImage below maps it onto
                // this.Rect under the page scale.
                Bitmap bmp = new Bitmap( width, height );

                Graphics g = Graphics.FromImage( bmp );

                // The back color is painted into the bitmap because the bitmap replaces the
                // element's area when drawn.
                DrawUtility.DrawBackColor(
                    drawParams.ControlElement != null ? drawParams.ControlElement.Control : null, 
                    g, ref drawParams.AppearanceData, 
                    new Rectangle( 0, 0, width, height ),
                    new Rectangle( 0, 0, width, height ),
                    this.Enabled );
               
                if ( this.buttonDrawStateSource.CheckState == CheckState.Indeterminate)
                {
                    ControlPaint.DrawMixedCheckBox( g, new Rectangle( 0, 0, width, height ), drawState );
                }
                else
                {
                    ControlPaint.DrawCheckBox( g, new Rectangle( 0, 0, width, height ), drawState );
                }

                drawParams.Graphics.DrawImage( bmp,
                    this.Rect, 
                    0, 0, width, height,
                    GraphicsUnit.Pixel );

                // Disposed only after DrawImage, because the bitmap must outlive the drawing call.
                if ( g != null )
                    g.Dispose();

                g = null;

                if ( bmp != null )
                    bmp.Dispose();

                bmp = null;

                return;
            }

            // --------------------------------------------------------------
            if ( this.buttonDrawStateSource.CheckState == CheckState.Indeterminate)
                drawParams.DrawMixedCheckBox( this.rectValue, drawState );
            else
                drawParams.DrawCheckBox( this.rectValue, drawState );
            // --------------------------------------------------------------
        }
        #endregion DrawForeground

        #region DrawTheme
        /// <summary>
        /// Draws the theme.
        /// </summary>
        /// <param name="drawParams"><see cref="UIElementDrawParams"/> that will be used to draw.</param>
        /// <returns>True if the theme was drawn completely and the rest of the drawing should not happen.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
        {
			// The theme uses ElementButtonState and CheckState, not ButtonDrawState, so the Flat
			// and Inactive flags do not apply on this path.
			if ( XPThemes.Button.DrawCheckBox( ref drawParams
				, this.Rect
                , drawParams.InvalidRect                
                , this.buttonDrawStateSource.ElementButtonState
                , this.buttonDrawStateSource.CheckState ) )
			{
				// if the theme was drawn completely (ie. no need to draw up a border)
				// return true which should prevent the rest of the drawing from
				// happening
				return true;
			}

            return false;
        }
        #endregion DrawTheme  

		#region ThreeState

        // --------------------------------------------------------------
        internal bool ThreeState
        {
            get { return this.threeState; } 
            set { this.threeState = value; } 
        }
        // --------------------------------------------------------------
		#endregion // ThreeState	
	}

    #endregion CheckIndicatorUIElement Class
}
