#region Using directives

using System;
using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;

#endregion // Using directives

namespace Infragistics.Win.UltraWinScrollBar
{
	#region ScrollThumbUIElement class

	/// <summary>
	/// The UIElement that represents the draggable thumb handle within a scrollbar
	/// </summary>
	public class ScrollThumbUIElement : ButtonUIElementBase
	{
		#region Member Variables

		/// <summary>
		/// True from a left press that started a thumb drag until mouse up or capture loss. While
		/// it is true, mouse moves go to ThumbDragMove instead of base.
		/// </summary>
		private bool							inDrag				= false;

		/// <summary>
		/// The focus timer flips this value. When it is true, DrawBackColor paints the thumb
		/// hatched.
		/// </summary>
		private bool							drawFocus			= false;

		// Timer for the focus. 
		//
		private System.Windows.Forms.Timer		focusTimer			= null;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the ScrollThumbUIElement class.
		/// </summary>
		/// <param name="parent">The parent UIElement.</param>
		public ScrollThumbUIElement( ScrollTrackUIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance of the element.
		/// </summary>
		/// <param name="appearance">An <see cref="AppearanceData"/> structure that contains the appearance properties to be resolved.</param>
		/// <param name="requestedProps">Specifies the appearance properties that nned to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The scroll look resolves first, so its values win over what base fills in for the
			// same properties.
			ScrollBarLook scrollLook = this.ScrollLook;

			if ( null != scrollLook )
				scrollLook.ResolveScrollThumbAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region InitializeDefaultAppearance

		/// <summary>
		/// Invoked to get the default appearance for the element.
		/// </summary>
		protected override void InitializeDefaultAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
		{
			// The 3D border base falls back to the system Control color only when it is requested
			// and not yet set. The flag is then cleared so later steps leave it alone.
			if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase &&
				appearanceData.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) == false )
			{
				#region System colors
				appearanceData.BorderColor3DBase = SystemColors.Control;
				#endregion // System colors
				requestedProps = requestedProps & ~AppearancePropFlags.BorderColor3DBase;
			}

			// Only the Office2003ToolbarButton style uses the base version of this method.
			UIElementButtonStyle buttonStyle = this.ButtonStyle;
			// Other button styles stop here, so the base defaults are never applied to them.
			if ( buttonStyle != UIElementButtonStyle.Office2003ToolbarButton )
				return;

			base.InitializeDefaultAppearance(ref appearanceData, ref requestedProps);
		} 

		#endregion // InitializeDefaultAppearance

		#region DrawBorders

		/// <summary>
		/// Invoked to draw the borders.
		/// </summary>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null != scrollInfo )
			{
				// While pressed, or when the scroll info forces it, the borders are drawn in the
				// mouse-over style instead of the pressed style.
				if ( scrollInfo.ForceMouseOverBorders || 
					( this.ButtonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown )
				{
					drawParams.DrawButtonBorders( scrollInfo.ButtonStyleResolved,
											UIElementButtonState.MouseOver );
					return;
				}
			}

			base.DrawBorders( ref drawParams );
		}

		#endregion // DrawBorders

		#region OnMouseDown

		/// <summary>
		/// Called when the left or right mouse button is pressed.
		/// </summary>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// Handle the left button pressing event ourselves.
			//
			if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				ScrollBarInfo scrollInfo = this.ScrollInfo;

				if ( null != scrollInfo )
				{
					// Passes the click offset within the thumb. For example, a press at Y 105 on a
					// thumb whose top is 100 passes 5.
					scrollInfo.StartThumbDrag( e.X - this.Rect.Left, e.Y - this.Rect.Top );

					// If no drag started, the press counts as handled and base is skipped, so
					// inDrag is not set by this press.
					if ( !scrollInfo.IsThumbInDrag )
						return true;
				}

				this.inDrag = true;

				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}

			// Any other button press is not a drag, so later moves fall through to base.
			this.inDrag = false;
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown

		#region OnMouseMove

		/// <summary>
		/// Invoked to indicate that the element is receiving a mouse move notification.
		/// </summary>
		/// <param name="e">An MouseEventArgs object that contains the event data.</param>
		protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			if ( this.inDrag )
			{
				ScrollBarInfo scrollInfo = this.ScrollInfo;
				if ( null != scrollInfo )
					scrollInfo.ThumbDragMove( this.Parent as ScrollTrackUIElement, e.X, e.Y );
			}
			else
			{
				base.OnMouseMove( e );
			}
		}

		#endregion OnMouseMove

		#region OnMouseUp

		/// <summary>
		/// Called when the left or right mouse button is released.
		/// </summary>
		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			// NOTE : if inDrag is true, it means that the scroll thumb is being dragged.
			// If not we need to pass it down the chain to all button ui elements since 
			// the user may have called down on one of the buttons
			if ( this.inDrag )
			{
				this.inDrag = false;
				ScrollBarInfo scrollInfo = this.ScrollInfo;
				if ( null != scrollInfo )
					scrollInfo.EndThumbDrag();

				// Repaints the thumb so it drops its pressed look. Base is still called afterwards
				// so the buttons see the release.
				this.InvalidateBtnStateArea();
			}

			return base.OnMouseUp(e);
		}

		#endregion OnMouseUp

		#region OnCaptureAborted

		/// <summary>
		/// Invoked to indicate that the element lost mouse capture for no reason.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// On lost capture the drag is ended as on mouse up. leftButtonDown is also cleared, so
			// a later release is not taken as the end of this press.
			this.inDrag = false;

			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null != scrollInfo )
				scrollInfo.EndThumbDrag();

			base.OnCaptureAborted ();
			this.ResetButtonState ();
			this.leftButtonDown = false;
		}

		#endregion OnCaptureAborted

		#region ButtonStyle

		/// <summary>
		/// Returns the button style of the element.
		/// Overridden for scrollbar buttons, thumb and track.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				ScrollBarInfo scrollInfo = this.ScrollInfo;
				if ( null != scrollInfo )
					return scrollInfo.ButtonStyleResolved;
				return base.ButtonStyle;
			}
		}

		#endregion // ButtonStyle

		#region DrawTheme

		/// <summary>
		/// Draws the elements using the current theme. Derived classes should override
		/// this if they need to support theme drawing. Return true if the system theme
		/// can be used to draw the element.
		/// </summary>
		/// <param name="drawParams">Graphics object that drawing is to be performed on.</param>
		/// <returns>True if the element was drawn using theme. False if not.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			ScrollBarInfo scrollInfo = this.ScrollInfo;
			if ( null != scrollInfo )
				return XPThemes.ScrollBar.DrawScrollThumb( scrollInfo.Orientation, ref drawParams, this.Rect, drawParams.InvalidRect,
					this.ButtonState );

			return false;
		}
		#endregion // DrawTheme

		#region DrawBackColor
		// Draw the focus for this button.
		// Overrode this method to have the thumb draw the focus.
		// 
		/// <summary>
		/// Called by <see cref="UIElement.DrawBackColor"/> method to fill the element's rectangle using the specified brush.
		/// </summary>
		/// <param name="drawParams"><see cref="UIElementDrawParams"/> object that contains the parameters that are used to draw the element, such as the graphics object, the <see cref="AppearanceData"/> object and the invalidated rectangle.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// The hatched focus look is used only when not dragging, in the "on" blink phase, when
			// the control has focus and no element holds mouse capture.
			if ( !this.inDrag && this.drawFocus && Control.Focused && null == this.ControlElement.ElementWithMouseCapture )
			{
				Color color = drawParams.AppearanceData.GetBackColor( this.Enabled );
											

				// Each channel is inverted and alpha is kept. For example, back color (200, 30, 0)
				// gives (55, 225, 255) as the hatch color.
				int r = Math.Abs( color.R - 255 );
				int g = Math.Abs( color.G - 255 );
				int b = Math.Abs( color.B - 255 );

				Color foreColor = Color.FromArgb( color.A, r, g, b );

				System.Drawing.Drawing2D.HatchBrush hatchBrush = drawParams.CreateHatchBrush( System.Drawing.Drawing2D.HatchStyle.Percent50,
					 foreColor, color );

				drawParams.Graphics.FillRectangle( hatchBrush, this.RectInsideBorders );

				// The brush is created for this paint only, so it is disposed here.
				hatchBrush.Dispose( );
			}
			else
				base.DrawBackColor( ref drawParams );
		}

		#endregion // DrawBackColor

		// Timer for the focus's hatched backcolor.
		//
		#region OnDispose

		/// <summary>
		/// Called when the element is about to be destroyed
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.focusTimer )
			{
				// Tick is detached before disposal so the handler cannot run on a disposed
				// element.
				this.focusTimer.Tick -= new EventHandler( this.OnFocusTimerTick );
				this.focusTimer.Dispose( );
				this.focusTimer = null;
			}

			base.OnDispose ();
		}

		#endregion // OnDispose

		#endregion // Base Class Overrides

		#region Private Properties

		private ScrollBarInfo ScrollInfo
		{
			get 
			{ 
				// Requires a ScrollBarUIElement ancestor; the cast and the member access have no
				// null check. ScrollLook below has the same requirement.
				return ((ScrollBarUIElement)this.GetAncestor( typeof( ScrollBarUIElement ) )).ScrollInfo;
			}
		}

		private ScrollBarLook ScrollLook
		{
			get { return ((ScrollBarUIElement)this.GetAncestor( typeof( ScrollBarUIElement ) )).ScrollLook; }
		}

		#endregion // Private Properties

		#region Focus Hatching Code

		#region FocusTimer

		private System.Windows.Forms.Timer FocusTimer
		{
			get
			{
				if ( null == this.focusTimer )
				{
					this.focusTimer = Infragistics.Win.Utilities.CreateTimer( );

					// The hatch blinks at the caret blink rate. It falls back to 500 ms when that
					// rate is 0 or less.
					if ( ( NativeWindowMethods.CaretBlinkTime ) > 0 )
					{
						this.focusTimer.Interval = NativeWindowMethods.CaretBlinkTime;
					}
					else
					{
						this.focusTimer.Interval = 500;
					}

					// The timer is started iff the caret blink time
					// is > 0 by the calling code.
					//
					this.focusTimer.Enabled = false;

					this.focusTimer.Tick += new EventHandler( this.OnFocusTimerTick );
				}

				return this.focusTimer;
			}
		}

		#endregion FocusTimer

		#region OnFocusTimerTick

		private void OnFocusTimerTick( object sender, EventArgs e )
		{
			// A tick can still arrive after the element or its control is disposed, so nothing is
			// drawn then.
			if ( this.Disposed )
				return;

			Control control = this.Control;

			if ( null == control || control.Disposing || control.IsDisposed )
				return;			

			// Each tick flips the phase, so one full blink takes two intervals.
			this.drawFocus = !this.drawFocus;

			// Invalidate just our area 
			this.Invalidate();
		}

		#endregion OnFocusTimerTick

		#region StartTimer

		internal void StartTimer()
		{
			// The timer only runs while the caret blinks. Otherwise drawFocus stays false and the
			// thumb is never hatched.
			if ( NativeWindowMethods.CaretBlinkTime > 0 )
				this.FocusTimer.Start();
		}

		#endregion StartTimer

		#region StopTimer

		internal void StopTimer()
		{
			if ( null == this.focusTimer )
				return;

			// The timer is disposed rather than kept; the next StartTimer makes a new one through
			// FocusTimer.
			this.FocusTimer.Stop();

			this.focusTimer.Tick -= new EventHandler( this.OnFocusTimerTick );
			this.focusTimer.Dispose( );
			this.focusTimer = null;

			// Because after stopping the timer we don't want the Thumb to be
			// drawn as if there is a focus.
			//
			if ( this.drawFocus )
			{
				// Clears the "on" phase so the thumb is not left hatched after the timer stops.
				this.drawFocus = false;

				// Invalidate just our area 
				this.Invalidate();
			}
		}

		#endregion StopTimer

		#endregion // Focus Hatching Code
	}

	#endregion // ScrollThumbUIElement class
}
