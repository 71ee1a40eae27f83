#region Using Statements

using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;
using Infragistics.Win.UltraWinMaskedEdit;

using Infragistics.Shared;
#endregion Using Statements


namespace Infragistics.Win
{ 
	#region DropDownButtonUIElement

	/// <summary>
	/// Drop down button UIElement for embeddable editors.
	/// </summary>
	public class DropDownButtonUIElement : ButtonUIElementBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent UIElement.</param>
		public DropDownButtonUIElement( UIElement parent ) : base(parent) 
		{
		}

		/// <summary>
		/// Overridden. Called to draw the background of the button.
		/// </summary>
		/// <param name="drawParams">Parameters to use when drawing.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// don't draw anything for the background since we want it to paint over the 
			// image we may have drawn for the background.
		}


		/// <summary>
		/// Draws pressed button
		/// </summary>
		public void DrawPressedButton()
		{
			this.buttonStateValue = UIElementButtonState.MouseDownAndOver;
			this.DirtyChildElements( true );
			// The sleep blocks the calling thread for 50 ms so the pressed state is held for that
			// long before it is reset.
			System.Threading.Thread.Sleep(50);
			this.ResetButtonState();
		}

		/// <summary>
		/// Overridden. Called to draw focus state of the element. NOTE: It is imperative that
		/// we override this class in every DrawFocus method in every class derived from this one
		/// since we don't want to draw any focus rect in this element. The reason being, that 
		/// that the control element already will be acquiring focus and will be drawing the 
		/// focus rect on the whole element.
		/// </summary>
		/// <param name="drawParams">Parameters to be used during drawing.</param>
		protected override void DrawFocus(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Overridden. Called when mouse is down on the element.
		/// </summary>
		/// <param name="e">Mouse event arguments.</param>
		/// <param name="adjustableArea">True if the mouse is over the borders of the element where the element could be resized.</param>
		/// <param name="captureMouseForElement">Element to capture the mouse for.</param>
		/// <returns>True if the base implementation should be called.</returns>
		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement
			)
		{
			// A button that cannot be clicked returns false without reaching the base handler, so
			// no click and no focus change happen.
			if ( ! this.CanClickButton )
				return false;

			// Only the left button focuses the control and fires the click; other buttons go
			// straight to the base handler.
			if ( MouseButtons.Left != e.Button )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			ControlUIElementBase elem = this.ControlElement;

			// Without a control there is nothing to focus, so no click is fired.
			if ( null == elem || null == elem.Control )
				return false;

			if( elem.Control.CanSelect )
			{
				// We have to assert the window manager unrestricted ui permission
				// before focusing the control.
				//
				try
				{
					System.Security.Permissions.UIPermission permAssertor = null;

					// The window permission is asserted only for control types sharing this
					// assembly's public key; other controls are focused without it.
					if ( Infragistics.Shared.DisposableObject.HasSamePublicKey(elem.Control.GetType()) )
					{
						permAssertor = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
						permAssertor.Assert();	
					}

					elem.Control.Focus();

					// RevertAssert is called only when an Assert was made above.
					if ( null != permAssertor )
						System.Security.CodeAccessPermission.RevertAssert();
				}
				catch { }
			}

            // Focus is attempted first, and any exception from it is swallowed, so the click still
            // fires after a failed focus.
            this.FireClickEvent();

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		// AppStyling
		//
		/// <summary>
		/// Overridden. Called to draw the foreground of the element.
		/// </summary>
		/// <param name="drawParams">Parameters to use when drawing.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			UIElement elem = this;
			drawParams.DrawArrowIndicator( System.Windows.Forms.ScrollButton.Down, elem.Rect, elem.Rect.Size,
				this.ButtonState, this.ButtonStyle, this.ButtonType, true, false );
		}

		// AppStyling
		// Implement DrawTheme to draw the drop down button.
		//
		/// <summary>
		/// Called to allow an element to draw according to the requirements of the current theme, whatever it might be.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> object encapsulating parameters that may be used in the drawing.</param>
		/// <returns>A value of true indicates that the element has been successfully drawn, and that no further default drawing is necessary. 
		/// This value is ignored if <see cref="ControlUIElementBase.VS2005Style"/> mode is turned on.</returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// True tells the caller the themed combo button was drawn and default drawing can be
			// skipped.
			return XPThemes.ComboBox.DrawComboButton( ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}
	}
	#endregion
}
