using System;
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// A specialized UIElement for displaying text.
	/// </summary>
	/// <seealso cref="TextUIElement"/>
	/// <seealso cref="UIElement"/>
	/// <seealso cref="ImageUIElement"/>
	/// <seealso cref="ImageAndTextUIElement"/>
	public abstract class TextUIElementBase : UIElement
	{
		#region Private Variables
        
        /// <summary>
        /// This is set only while an ElementClick handler exists and the element holds capture.
        /// </summary>
        private bool mouseDown = false;
		private bool mouseDownOverText = false;
		/// <summary>
		/// By default any of the left, right or middle buttons may focus the control.
		/// </summary>
		private MouseButtons focusableMouseButtons = MouseButtons.Left | MouseButtons.Right | MouseButtons.Middle;
		private bool rotated = false;
		private Size textSize = Size.Empty;
		private Rectangle textArea;
		private bool trackCharactersRendered = false;
		private int charactersRendered = 0;
		private float firstTabOffset = -1;
		private float[] tabStops = null;
		private bool trackTextArea = true;
		private UIElementEventHandler elementClickDelegate = null;

		#endregion Private Variables

		#region Constructor

        /// <summary>
		/// Initializes a new TextUIElementBase instance
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <exception cref="System.ArgumentNullException">'parent' is null.</exception>
		protected TextUIElementBase( UIElement parent ) : base( parent )
		{
			// This check runs after the base constructor, which has already received the parent.
			if ( null == parent )
			{
				throw new System.ArgumentNullException();
			}
		}

		#endregion Constructor
        
        #region Abstract Methods & Properties

		/// <summary>
		/// Returns or sets the text to be displayed for the element.
		/// </summary>
		public abstract string Text { get; set; }

		/// <summary>
		/// Identifies whether the text in the text element spans across multipe lines
		/// </summary>
		public abstract bool MultiLine{get;set;}

		/// <summary>
		/// Identifies whether the text element reaching width will automatically wrap the text in a new line
		/// </summary>
		public abstract bool WrapText{get;set;}

		/// <summary>
		/// Specifies the padding for the text.
		/// </summary>
		public abstract Size Padding { get; set; }

		/// <summary>
		/// Identifies whether the text should be displayed vertically
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// A text element rotated at 0 or 180 degree is considered not vertical
		/// </para>
		/// </remarks>
		public abstract bool Vertical{get;set;}
		
		/// <summary>
		/// Returns or sets a value determining if the ampersand is displayed as-is, is used as an access key prefix or is displayed as underline (on keyboard events).
		/// </summary>
		public abstract System.Drawing.Text.HotkeyPrefix HotkeyPrefix { get; set;}
		
		#endregion Abstract Methods & Properties

		#region Public Properties

		/// <summary>
		/// Returns or sets tab offset from UIElement's text rectangle to first tab stop
		/// </summary>
		public float FirstTabOffset
		{ 
			get
			{
				return this.firstTabOffset;
			}

			set
			{
				this.firstTabOffset = value;
			}
		}
		
		/// <summary>
		/// Array of tab offsets from UIElements's text rectangle
		/// </summary>
		public float[] TabStops
		{ 
			get
			{
				return this.tabStops;
			}

			set
			{
				this.tabStops = value;
			}
		}

		/// <summary>
		/// If set to true, <see cref="CharactersRendered"/> will calculated during drawing. Default is false.
		/// </summary>
		public bool TrackCharactersRendered
		{ 
			get
			{
				return this.trackCharactersRendered;
			}

			set
			{
				this.trackCharactersRendered = value;
			}
		}

		/// <summary>
		/// If set to true, <see cref="TextArea"/> will calculated during drawing. Default is true.
		/// </summary>
		public bool TrackTextArea
		{ 
			get
			{
				return this.trackTextArea;
			}
			set
			{
				this.trackTextArea = value;
			}
		}
		
		/// <summary>
		/// Returns the number of characters which were given to StringFormat.MeasureString during the last draw
		/// <seealso cref="UIElement.Draw(System.IntPtr, ClipFlags)"/>
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property may only be called after Draw has been called and is only valid when <see cref="TrackCharactersRendered"/> is set to true.
		/// </para>
		/// </remarks>
		public int CharactersRendered
		{ 
			get
			{
				return this.charactersRendered;
			}
		}

		/// <summary>
		/// Returns the size of the text after the last draw
		/// </summary>
		public Size TextSize
		{
			get
			{
				return textSize;
			}
		}
        
        /// <summary>
		/// Returns or sets the mouse buttons that will give element capture
		/// </summary>
		public MouseButtons FocusableMouseButtons
		{
			get
			{
				return this.focusableMouseButtons;
			}

			set
			{
				this.focusableMouseButtons = value;
			}
		}

		/// <summary>
		/// Returns or sets value indicating whether there should be special handling of rendering colors (such as for rotated text)
		/// </summary>
		public bool Rotated
		{
			get
			{
				return this.rotated;
			}

			set
			{
				if ( value == this.rotated )
					return;

				this.rotated = value;

				// Need to redraw
				if ( !this.IsDrawing )
					this.Invalidate();
			}
		}

		/// <summary>
		/// Gets the rectangle relative to the container that contains actual portion of text.
		/// </summary>
		/// <remarks>
		/// This rectangle may get modified by the methods such as <see cref="AdjustTextDisplayRect"/>.
		/// </remarks>
		public Rectangle TextArea
		{
			get
			{
				return this.textArea;
			}
		}
        #endregion Public Properties

		#region Public Events

		/// <summary>
		/// Occurs when the user clicks on the element
		/// </summary>
		public event UIElementEventHandler ElementClick
		{
			add
			{
				if ( null == this.elementClickDelegate )
				{
					this.elementClickDelegate = value;
				}
				else
				{
					this.elementClickDelegate += value;
				}
			}
			remove
			{
				if ( null != this.elementClickDelegate )
				{
					// Removing the last handler leaves the delegate null, so mouse down and click
					// fall back to the base again.
					this.elementClickDelegate -= value;
				}
			}
		}

		#endregion Public Events

		#region Protected Properties

		/// <summary>
		/// This element should draw a background color if overriden to return true.
		/// </summary>
		protected virtual bool DrawsBackColor
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// This element should draw the 'image background' if overriden to return true.
		/// </summary>
		protected virtual bool DrawsImageBackground
		{
			get
			{
				return false;
			}
		}

		#endregion Protected Properties
        
		#region Internal Methods

		#region OnMouseDown
		/// <summary>
		/// The order is: disabled or no button goes to the base, no control returns false, focus is
		/// tried, no click handler goes to the base, otherwise capture.
		/// </summary>
		internal protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// If element is static, dont capture or handle mouse events
			if ( !this.Enabled )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// If no button is pressed, bail
			if ( MouseButtons.None == e.Button )
			{
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
			}

			// Need to get control to focus
			Control control = this.ControlElement != null ? this.ControlElement.Control : null;

			// Without a control this returns false without calling the base.
			if (null == control)
				return false;

			// Exceptions from CanSelect or Focus are swallowed, so a failed focus never stops the
			// mouse handling below.
			try
			{
				// Try focusing the control
				if( control.CanSelect && 
					( e.Button & this.focusableMouseButtons ) != MouseButtons.None )
				{
					try
					{
						System.Security.Permissions.UIPermission uiPermission = null;
						// The UIPermission is asserted only when the control's type passes
						// HasSamePublicKey. It is reverted after Focus returns.
						if ( DisposableObject.HasSamePublicKey( control.GetType() ) )
						{
							uiPermission = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
							uiPermission.Assert();						
						}
						control.Focus();				
						if ( null != uiPermission )
							System.Security.CodeAccessPermission.RevertAssert();
					}
					catch
					{
						// passively fail
						// there is no guarantee that this will fail, so we just
						// need to make sure we do not try the other call
					}					
				}
			}
			catch
			{
				// passively fail
				// there is no guarantee that this will fail, so we just
				// need to make sure we do not try the other call
			}

			// Capture is only taken when an ElementClick handler is attached. Otherwise the mouse
			// down goes to the base.
			if ( null == this.elementClickDelegate )
				return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );

			// Need to set the mouse capture flag
			this.mouseDown = true;

			// Determine if we are over the bounds of text.
			Point ptControl = new Point(e.X, e.Y);

			// textArea comes from the last draw. Before any draw it is the default empty
			// rectangle, so Contains is false.
			if (this.textArea.Contains(ptControl))
				this.mouseDownOverText = true;
			else
				this.mouseDownOverText = false;

			// Capturing routes the following mouse moves and the mouse up to this element.
			captureMouseForElement = this;

			// Indicate that we're handling the mouse
			return true;
		} 
		#endregion // OnMouseDown

		#region OnMouseMove
		/// <summary>
		/// While captured, a move only tracks whether the pointer is over the text, and the base is
		/// not called.
		/// </summary>
		internal protected override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
		{
			// Do we have capture?
			if ( this.mouseDown )
			{
				// Determine if we are over the bounds of text.
				Point ptControl = new Point(e.X, e.Y);

				if (this.textArea.Contains(ptControl))
					this.mouseDownOverText = true;
				else
					this.mouseDownOverText = false;
			}
			else
				base.OnMouseMove( e );
		}
		#endregion // OnMouseMove

		#region OnMouseUp
		internal protected override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			// This element has capture. Fire the MouseDown event
			if ( this.mouseDown )
			{
				// Remember that the button is no longer down
				bool clickHandled = !this.mouseDownOverText;

				// Reset the capture flag
				this.ResetCaptureFlags();

				return clickHandled;
			}
			else
				return base.OnMouseUp( e );
		}

		/// <summary>
		/// Resets capture flags.
		/// </summary>
		protected void ResetCaptureFlags()
		{
			// Called on mouse up and when capture is aborted, so an interrupted press never leaves
			// mouseDown set.
			this.mouseDown = false;
			this.mouseDownOverText = false;
		}

		internal protected override void OnCaptureAborted()
		{
			this.ResetCaptureFlags();
		}
		#endregion // OnMouseUp

		#region FireClickEvent
		/// <summary>
		/// Fires the <see cref="ElementClick"/> event.
		/// </summary>
		public void FireClickEvent()
		{
			if ( null != this.elementClickDelegate )
			{
				// The handler gets the control as sender. Nothing is fired when the element has no
				// control.
				Control control = this.Control;
				if ( null != control )
				{
					this.elementClickDelegate( control, new UIElementEventArgs( this ) );
				}
			}
		}
		#endregion // FireClickEvent

		#region OnClick
		/// <summary>
		/// An attached ElementClick handler replaces the base click behaviour rather than adding to
		/// it.
		/// </summary>
		internal protected override void OnClick()
		{
			// If a click handler is attached, fire the event
			if ( null != this.elementClickDelegate )
			{
				this.FireClickEvent();
			}
			else
			{
				base.OnClick();
			}
		}
		#endregion // OnClick

		#endregion Internal Methods
        
		#region Protected Methods
		/// <summary>
		/// Invoked to adjust the area where the text will be drawn.&nbsp;
		/// </summary>
		/// <param name="displayRect">Text display area.&nbsp;</param>
		protected virtual void AdjustTextDisplayRect( ref Rectangle displayRect )
		{
		}

		/// <summary>
		/// This element should not draw a background color if <see cref="DrawsBackColor"/> is false. Overriden to check that flag.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// this element should not draw a background color unless we specifically want it to
			if ( this.DrawsBackColor )
				base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// This element should not draw an 'image background' if <see cref="DrawsImageBackground"/> is false. Overriden to check that flag.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// this element should not draw the 'image background' unless we specifically want it to
			if ( this.DrawsImageBackground )
				base.DrawImageBackground( ref drawParams );
		}
        #endregion Protected Methods
        
		#region Internal Properties
		/// <summary>
		/// Returns the rectangle inside the element's borders and padding.
		/// </summary>
		public Rectangle RectInsidePadding 
		{ 
			get
			{
				Rectangle returnRect = this.RectInsideBorders;
				Size padding = this.Padding;

				// Inflating by negative padding shrinks each side. For example, 100x20 at (0,0)
				// with padding (2,1) becomes 96x18 at (2,1).
				if ( padding.Width > 0 || padding.Height > 0 )
					returnRect.Inflate( -padding.Width, -padding.Height );

				return returnRect;
			}
		}

		/// <summary>
		/// Lets code in this assembly call the protected AdjustTextDisplayRect override.
		/// </summary>
		internal void InternalAdjustTextDisplayRect( ref Rectangle rect )
		{
			this.AdjustTextDisplayRect( ref rect );
		}

		#endregion // Internal Properties
		#region Overriden Methods
		/// <summary>
		/// Draws the element
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Draw the string
			drawParams.DrawStringHelper( this.RectInsidePadding,
										 this.Text,
										 this.MultiLine,
										 this.WrapText,
										 this,
										 out textSize,
										 out this.textArea,
										 out this.charactersRendered);
		}

		#endregion // Overriden Methods	
  
		#region TextElementAccessibleObject

		/// <summary>
		/// A class that provides accessibility information about <see cref="TextUIElementBase"/>.
		/// </summary>
		public class TextElementAccessibleObject : UIElementAccessibleObject
		{
			#region Constructors

			/// <summary>
			/// Initializes a new <see cref="TextElementAccessibleObject"/> instance.
			/// </summary>
			/// <param name="element">Instance of <see cref="TextUIElementBase"/></param>
			/// <param name="defaultName">Accessible name of the element</param>
			/// <param name="defaultDescription">Accessible description of the element</param>
			public TextElementAccessibleObject( TextUIElementBase element, string defaultName, string defaultDescription ) : base( element, defaultName, defaultDescription )
			{
			}

			/// <summary>
			/// Initializes a new <see cref="TextElementAccessibleObject"/> instance.
			/// </summary>
			/// <param name="element">Instance of <see cref="TextUIElementBase"/></param>
			/// <param name="defaultName">Accessible name of the element</param>
			public TextElementAccessibleObject( TextUIElementBase element, string defaultName ) : this( element, defaultName, null )
			{
			}

			/// <summary>
			/// Initializes a new <see cref="TextElementAccessibleObject"/> instance.
			/// </summary>
			/// <param name="element">Instance of <see cref="TextUIElementBase"/></param>
			public TextElementAccessibleObject( TextUIElementBase element ) : this( element, null, null )
			{
			}

			#endregion Constructors

			#region Base Class Overrides

			#region Role

			/// <summary>
			/// Overrides <see cref="UIElementAccessibleObject.Role"/> and returns <see cref="AccessibleRole.StaticText"/>.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.StaticText;
				}
			}

			#endregion Role

			#region State

			/// <summary>
			/// Overrides <see cref="UIElementAccessibleObject.State"/> and returns <see cref="AccessibleStates.ReadOnly"/>.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = base.State;

					// ReadOnly is added to the states from the base, not used in place of them.
					states |= AccessibleStates.ReadOnly;

					return states;
				}
			}

			#endregion State

			#region Name

			/// <summary>
			/// Overrides <see cref="UIElementAccessibleObject.Name"/> gets/sets the name for the <see cref="TextUIElementBase"/>.
			/// </summary>
			/// <remarks>
			/// <para class="note"><b>Note:</b> The Name is initially set to the value of the <see cref="TextUIElementBase.Text"/> property.</para>
			/// </remarks>
			public override string Name
			{
				get
				{
					string name = base.Name;

					// An explicitly set name, even an empty one, wins. Only a null name falls back
					// to Text, which may itself be null.
					if ( null != name )
						return name;

					// The constructors only accept a TextUIElementBase, so this cast holds for
					// elements passed through them.
					TextUIElementBase textUIElement = (TextUIElementBase)this.UIElement;

					return textUIElement.Text;
				}
				set
				{
					base.Name = value;
				}
			}

			#endregion Name

			#endregion Base Class Overrides
		}

		#endregion TextElementAccessibleObject
	}
}
