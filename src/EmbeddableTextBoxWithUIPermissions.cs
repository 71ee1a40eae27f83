/*
 * Routes keystrokes for an embedded text box so that Tab, Escape and Enter, which the owner can
 * map in its key mappings, raise this control's key events directly instead of going through
 * default text editing, while unmapped Enter and Tab still type into a multiline box that accepts
 * them. ProcessKeyMessage intercepts key down, char and key up messages; the helper methods decide
 * per key whether to fall back to base handling or to run key preview and raise the event. A
 * second part simulates a left mouse press with a private window message. WndProc turns that
 * message into a real button down and stamps a tick count shared by all instances, so a real click
 * that follows soon after becomes a double-click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Infragistics.Win
{
	/// <summary>
	/// Kept out of the designer toolbox and hidden from COM.
	/// </summary>
	[ ToolboxItem(false),
	ComVisible(false) ]
	public class EmbeddableTextBoxWithUIPermissions : EmbeddableTextBox
    {
        // Allows tab keys and enter keys to be kept by multiline textboxes when they are not
        // mapped in the owner's key mappings.
        //
        private char lastProcessedDialogKeyChar = '\0';

        /// <summary>
        /// The handle is created up front because SendMessage and the simulated mouse press use
        /// this.Handle.
        /// </summary>
        public EmbeddableTextBoxWithUIPermissions( ) : base( )
        {
            // Pre-create handle.
            //
            this.CreateHandle( );
        }

        public EmbeddableTextBoxWithUIPermissions( EditorWithText owningEditor ) : base( owningEditor )
        {
            this.CreateHandle( );
        }

        protected override bool ProcessKeyMessage(ref Message msg)
        {
            bool ret = false;

            // Message types other than these three fall through to base handling at the end.
            switch ( msg.Msg )
            {
                case Win32.WM.KEYDOWN:
                case Win32.WM.KEYUP:
                case Win32.WM.CHAR:

                    // Of all the messages, call the preprocessing methods and call
                    // the On*** protected methods for keydown.
                    //
                    if ( Win32.WM.KEYDOWN == msg.Msg )
                    {
                        // Each key down clears the remembered dialog key, so a swallowed char can
                        // only follow the key down that set it.
                        this.lastProcessedDialogKeyChar = '\0';

                        // Enter (key code 13) in a multiline box that accepts returns and has no
                        // mapping for Enter plus the current modifiers keeps its normal editing
                        // behaviour.
                        if ( new System.IntPtr( 13 ) == msg.WParam && this.ProcessEnterKeyAsChar )
                            return base.ProcessKeyMessage( ref msg );

                        if ( new System.IntPtr( 9 ) == msg.WParam && this.ProcessTabKeyAsChar )
                            return base.ProcessKeyMessage( ref msg );

                        Keys keyData = 0;
                        // Only Tab, Escape and Enter that are mapped by the owner go past this
                        // point; every other key gets default handling.
                        if ( !this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
                            return base.ProcessKeyMessage( ref msg );

						// When the base dialog-key handling consumes the key, its code is
						// remembered so that the char message that follows is swallowed at the
						// check further down.
						if ( this.ShouldProcessDialogKey( keyData ) )
							if ( base.ProcessDialogKey( keyData ) )
					        {
					            this.lastProcessedDialogKeyChar = (char)(int)msg.WParam;
					            return true; // return true that the message has been processed.
							}

                        // The message is returned as handled even when no handler acts on it, so
                        // the native box does not also edit the text.
                        ret = this.ProcessKeyPreview( ref msg );
                        if ( !ret )
                            this.OnKeyDown( this.CreateKeyEventArgs( keyData ) );

                        return true;
                    }
                    else if ( Win32.WM.CHAR == msg.Msg )
                    {
                        // With no owning element, chars are swallowed rather than typed.
                        if ( null == this.OwningElement )
                            return true;

                        if ( new System.IntPtr( 13 ) == msg.WParam && this.ProcessEnterKeyAsChar )
                            return base.ProcessKeyMessage( ref msg );

                        if ( new System.IntPtr( 9 ) == msg.WParam && this.ProcessTabKeyAsChar )
                            return base.ProcessKeyMessage( ref msg );

						// Space bar can be mapped in the key mappings. When it is, the key down
						// has already been processed through the mappings, so the char is eaten.
						//
						if ( new System.IntPtr( (int)Keys.Space ) == msg.WParam && null != this.OwningElement )
						{
							Keys keyData = ( Keys )Keys.Space;
							keyData |= ModifierKeys;

							if ( this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement ) )
								return true;
						}

                        char keyChar = '\0';
                        // Only Tab, Escape and Enter chars raise KeyPress here; any other char is
                        // handled by the base class.
                        if ( !this.GetCharFromIntPtr( msg.WParam, out keyChar ) )
                            return base.ProcessKeyMessage( ref msg );

                        // A char whose code equals the key consumed as a dialog key is dropped
                        // once, then the field is cleared.
                        if ( this.lastProcessedDialogKeyChar == keyChar )
                        {
                            this.lastProcessedDialogKeyChar = '\0';
                            return true;
                        }
                        this.lastProcessedDialogKeyChar = '\0';

                        ret = this.ProcessKeyPreview( ref msg );
                        if ( !ret )
                            this.OnKeyPress( new KeyPressEventArgs( keyChar ) );

                        return true;
                    }
                    else if ( Win32.WM.KEYUP == msg.Msg )
                    {
                        // Cleared here as well, so a remembered dialog key never outlives its key
                        // press.
                        this.lastProcessedDialogKeyChar = '\0';

                        if ( null == this.OwningElement )
                            return true;

                        if ( new System.IntPtr( 13 ) == msg.WParam && this.ProcessEnterKeyAsChar )
                            return base.ProcessKeyMessage( ref msg );

                        if ( new System.IntPtr( 9 ) == msg.WParam && this.ProcessTabKeyAsChar )
                            return base.ProcessKeyMessage( ref msg );

                        Keys keyData = 0;
                        if ( !this.GetKeyDataFromIntPtr( msg.WParam, out keyData ) )
                            return base.ProcessKeyMessage( ref msg );

                        ret = this.ProcessKeyPreview( ref msg );
                        if ( !ret )
                            this.OnKeyUp( this.CreateKeyEventArgs( keyData ) );

                        return true;
                    }
                    break;
            }

            return base.ProcessKeyMessage( ref msg );
        }

        private bool GetKeyDataFromIntPtr( IntPtr val, out Keys keyData )
        {
            // Without an owning element there are no mappings to consult, so the caller falls back
            // to base handling.
            if ( null == this.OwningElement )
            {
                keyData = (Keys)0;
                return false;
            }

            // Returns true only when the key, combined with the modifiers currently held, is
            // mapped by the owner. For example, Shift+Tab gives Keys.Tab | Keys.Shift, and that
            // combination is what is checked.
            if ( new System.IntPtr( (int)Keys.Tab ) == val )
            {
                keyData = (Keys)Keys.Tab;
                keyData |= ModifierKeys;
                return this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
            }

            if ( new System.IntPtr( (int)Keys.Escape ) == val )
            {
                keyData = (Keys)Keys.Escape;
                keyData |= ModifierKeys;
                return this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
            }

			if (new System.IntPtr( (int)Keys.Enter ) == val )
			{
				keyData = (Keys)Keys.Enter;
				keyData |= ModifierKeys;
				return OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );
			}

            keyData = (Keys)0;
            return false;
        }

        private bool GetCharFromIntPtr( IntPtr val, out char keyChar )
        {
            // Tab, escape and enter can be mapped in the key mappings and are special cased
            // in GetKeyDataFromIntPtr. Handle their chars here as well.
            //
            if (    new System.IntPtr( (int)Keys.Tab ) == val ||
                    new System.IntPtr( (int)Keys.Escape ) == val ||
					new System.IntPtr( (int)Keys.Enter ) == val )
            {
                // Tab, Escape and Enter have char codes equal to their key codes, so the value
                // converts directly.
                keyChar = (char)(int)val;
                return true;
            }

            keyChar = '\0';
            return false;
        }

        private bool ShouldProcessDialogKey( Keys keyData )
        {
            // With no owning element, dialog-key processing is always allowed.
            if ( null == this.OwningElement )
                return true;
            
            return !this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement );            
        }

        private KeyEventArgs CreateKeyEventArgs( Keys keyData )
        {
			// Adds only the Control, Shift and Alt bits from the live modifier state. OR-ing them
			// again into key data that already holds them leaves it unchanged.
			keyData |= ModifierKeys & Keys.Control;
			keyData |= ModifierKeys & Keys.Shift;
			keyData |= ModifierKeys & Keys.Alt;

			return new KeyEventArgs( keyData );
        }

		internal bool ProcessEnterKeyAsChar
		{
			get
			{
				// True only when all four conditions hold. For example, in a multiline box that
				// accepts returns, if Ctrl+Enter is mapped then pressing Ctrl+Enter gives false
				// and the key goes through the mapping path.
				if ( !this.Multiline )
					return false;

				if ( !this.AcceptsReturn )
					return false;

				if ( null == this.OwningElement )
					return false;

				Keys keyData = Keys.Enter;
				keyData |= ModifierKeys;

				if ( this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement ) )
					return false;

				return true;
			}
		}

        internal bool ProcessTabKeyAsChar
        {
            get
            {
                // Same rule as ProcessEnterKeyAsChar, but for Tab and AcceptsTab.
                if ( !this.Multiline )
                    return false;

                if ( !this.AcceptsTab )
                    return false;

                if ( null == this.OwningElement )
                    return false;

                Keys keyData = Keys.Tab;
                keyData |= ModifierKeys;
                
                if ( this.OwningElement.Owner.IsKeyMapped( keyData, this.OwningElement ) )
                    return false;

                return true;
            }
        }

        #region Mouse Wnd Proc Messages Processing

        // Simulates WM_LBUTTONDOWN on this control when the left mouse button is down.
        // 
        internal void SimulateLButtonDown( )
        {
            // The old value is saved and put back afterwards, so a nested call does not clear the
            // flag of an outer one. IsSimulatingMouseDown reads true while the message is being
            // sent.
            bool oldInSimulateMouseDown = this.inSimulateMouseDown;
            this.inSimulateMouseDown = true;

            try
            {
                // Only simulate when the left mouse button is down. This control's handle
                // could have been destroyed and disposed off by now.
                //
                if ( MouseButtons == MouseButtons.Left )
                {
                    Point p = MousePosition;
                    // The cursor position is turned into client coordinates only while an element
                    // is being edited; otherwise the screen position is sent as it is.
                    if ( null != this.OwningElement.Editor.ElementBeingEdited )
                        p = this.PointToClient( p );
                    long lParam = ConvertPointToLParam( p );
                    SendMessage( this.Handle, UWM_SIMULATE_LBUTTONDOWN, MK_LBUTTON, (int)lParam );
                }
            }
            // If the control has been disposed off already.
            catch { }			

            this.inSimulateMouseDown = oldInSimulateMouseDown;
        }

        internal void CancelMode( )
        {
            // The control may have been disposed, in which case sending the message throws.
            //
            try
            {
                // Asks the window to cancel internal modes such as mouse capture.
                SendMessage( this.Handle, WM_CANCELMODE, 0, 0 );
            }
            catch { }			
        }

        private bool inSimulateMouseDown = false;
        /// <summary>
        /// Static, so one simulated press stamps a time that is shared by every instance. Zero
        /// means that no simulated press is pending.
        /// </summary>
        private static int mouseMessageTicks = 0;
        private const int WM_CANCELMODE = 31;
        private const int MK_LBUTTON = 1;
        private const int WM_USER = 1024;
        private const int WM_LBUTTONDOWN = 513;
        private const int WM_LBUTTONDBLCLK = 515;
        private const int PM_REMOVE = 1;
        private const int EM_SETSEL = 177;
        /// <summary>
        /// A private message number in the range set aside for application use; WndProc matches it
        /// with the literal expression WM_USER + 256.
        /// </summary>
        private const int UWM_SIMULATE_LBUTTONDOWN = (WM_USER + 256);

        private struct PeekMSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int x;
            public int y;
        }
        
        // through NativeWindowMethods, which delivers the message to the WndProc off Windows
        private static IntPtr SendMessage( IntPtr hWnd, int msg, int wParam, int lParam )
        {
            return NativeWindowMethods.SendMessageApi( hWnd, msg, wParam, new IntPtr( lParam ) );
        }

        private long ConvertPointToLParam( Point pt )
        {
            // X goes into the low 16 bits and Y into the high 16 bits. For example, (10, 20)
            // becomes 10 | (20 << 16) = 1310730.
            return (pt.X)|(pt.Y << 16);
        }

        protected override void WndProc(ref Message m)
        {
            switch ( m.Msg )
            {
                case WM_LBUTTONDOWN:
                    // Make double-click behaviour work correctly...
                    int click = Environment.TickCount;
                    // The unchecked subtraction keeps the interval correct when TickCount wraps
                    // around; a negative result fails the elapsed >= 0 test.
                    int elapsed = unchecked( click - mouseMessageTicks );

					// For example, if the simulated press was at tick 1000 and the real one comes
					// at 1300 with a double-click time of 500, elapsed is 300 and the message
					// becomes a double-click.
					if (mouseMessageTicks != 0 && elapsed >= 0 && elapsed <= SystemInformation.DoubleClickTime) 
					{
						// Within the double-click time of the simulated mouse down, so turn
						// this into a double-click.
						m.Msg = WM_LBUTTONDBLCLK;
					}
					// Reset on every real press, so only the first real press after a simulation
					// can be converted.
					mouseMessageTicks = 0;
                    break;
                case WM_USER + 256: // UWM_SIMULATE_LBUTTONDOWN
                    // The simulated press is passed to the base as an ordinary left button down,
                    // after its time has been recorded for the double-click check.
                    mouseMessageTicks = Environment.TickCount;

					m.Msg = WM_LBUTTONDOWN;
                    break;
            }

            base.WndProc (ref m);
        }

        protected override bool IsSimulatingMouseDown
        {
            get
            {
                // Exposes the flag that SimulateLButtonDown sets, so the base class can tell a
                // simulated press from a real one.
                return this.inSimulateMouseDown;
            }
        }

        #endregion // Mouse Wnd Proc Messages Processing
    }
}
