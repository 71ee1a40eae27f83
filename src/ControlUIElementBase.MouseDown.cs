namespace Infragistics.Win
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Infragistics.Shared;

	// The part of ControlUIElementBase that handles the control's MouseDown (hooked by the
	// other part of the class).
	public abstract partial class ControlUIElementBase
	{
		#region ProcessMouseDown

		private void ProcessMouseDown( object sender, MouseEventArgs e )
		{
			// make sure the element tree is up to date before we look up elements
			//
			this.VerifyIfElementsChanged( true );

			// a press hides any tooltip that is showing
			//
			ControlUIElementBase.HideToolTipImmediately();

			// Returns after the elements are refreshed and the tooltip is hidden, so a disabled
			// control still drops its tooltip but captures and selects nothing.
			if ( this.control == null || !this.control.Enabled )
				return;

			this.VerifyCapture();

			// the control element may handle the press itself first (take the focus, ...)
			//
			MouseMessageInfo preMsgInfo = new MouseMessageInfo( e.Button, MouseMessageType.Down, e.X, e.Y );

			if ( this.OnPreMouseDown( ref preMsgInfo ) )
				return;

			Point point = new Point( e.X, e.Y );

			// The press point and the click flags are reset before any element sees the press.
			this.mouseDownPt = point;
			this.clickPending = false;
			this.ignoreNextClick = false;

			UIElement captureMouseForElement = null;
			bool handled = false;

			// An adjustable element (a splitter, a sizing border) under the mouse gets the
			// press first.
			//
			UIElement adjustableElement = this.AdjustableElementFromPoint( point );

			if ( null != adjustableElement )
				handled = adjustableElement.OnMouseDown( e, true, ref captureMouseForElement );

			UIElement element = this.ElementFromPoint( point );

			// An element only gets the press when the adjustable element didn't handle it.
			if ( !handled && null != element )
			{
				this.ElementEntered( element );
				handled = element.OnMouseDown( e, false, ref captureMouseForElement );
			}

			// The element that asked for the mouse gets the messages until the button is
			// released.
			//
			if ( null != captureMouseForElement && !captureMouseForElement.Disposed )
			{
				this.CaptureMouseForElement( captureMouseForElement );
				return;
			}

			if ( handled || null == element || null == this.ultraControl )
				return;

			// Otherwise the press goes to the selection strategy of the item under the mouse,
			// which may take the capture to track a selection or a drag (it takes the control's
			// capture itself when it waits for the release or a move, such as on a selected item
			// that may be dragged, even where it returns false).
			//
			ISelectableItem selectableItem = element.SelectableItem;
			ISelectionManager selectionManager = this.ultraControl.SelectionManager;

			if ( null == selectableItem || null == selectionManager )
				return;

			ISelectionStrategy strategy = selectionManager.GetSelectionStrategy( selectableItem );

			if ( null == strategy )
				return;

			MouseMessageInfo msgInfo = new MouseMessageInfo( e.Button, MouseMessageType.Down, e.X, e.Y );

			// A strategy may take the control's capture itself and still return false. Either way
			// this control element and the strategy become the capture holders.
			if ( strategy.OnMouseMessage( selectableItem, ref msgInfo ) || this.control.Capture )
			{
				this.TerminateCapture();

				try
				{
					// A failure to set the capture is ignored, and the strategy is recorded
					// anyway.
					this.control.Capture = true;
				}
				catch ( Exception ) { }

				this.strategyWithCapture = strategy;
				controlElementWithCapture = this;
			}
		}

		#endregion // ProcessMouseDown
	}
}
