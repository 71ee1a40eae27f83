using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Threading;
using Infragistics.Win;
using System.Windows.Forms;
using Infragistics.Shared;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Collections.Specialized;


namespace Infragistics.Win
{
	/// <summary>
	/// Static class for drawing utlity methods.
	/// </summary>
	public class DrawUtility
	{
		/// <summary>
		/// Used to size the Elliptical gradient's ellipse so that it passes through the rectangle's
		/// corners.
		/// </summary>
		private const double squareRootOfTwo = 1.4142136;

		#region BeginGraphicsCaching

		/// <summary>
		/// Increments the cache graphics count for the current thread.
		/// </summary>
		public static void BeginGraphicsCaching()
		{
			// This count is per thread. Each Begin must be matched by one End on the same thread.
			ts_cachedGraphicsRefCount++;
		}

		#endregion // BeginGraphicsCaching

		#region EndGraphicsCaching

		/// <summary>
		/// Decrements the cache graphics count for the current thread.
		/// Disposes the cached graphics object when the count reaches zero.
		/// </summary>
		public static void EndGraphicsCaching()
		{
            // An extra End does nothing rather than taking the count below zero.
            if (ts_cachedGraphicsRefCount > 0)
                ts_cachedGraphicsRefCount--;

            // The cached graphics lives only while at least one Begin is open on this thread.
            if (0 == ts_cachedGraphicsRefCount && null != ts_cachedGraphics)
			{
				try
				{
                    // Dispose errors are ignored so that the field is still cleared.
                    ts_cachedGraphics.Dispose();
				}
				catch(Exception)
				{
				}

                ts_cachedGraphics = null;
			}
		}

		#endregion //EndGraphicsCaching

		#region GetCachedGraphics

		/// <summary>
		/// Returns a 'Graphics' that has been cached on this thread, or creates a new one if hasn't been cached.
		/// </summary>
		/// <param name="control">Optional control object that may be used to aid in the creation of a 'Graphics' object that may be used to perform measurement operations.</param>
		/// <returns></returns>
		public static System.Drawing.Graphics GetCachedGraphics( Control control )
		{
			// Once cached, the same graphics is returned whatever control is passed.
			if ( null != ts_cachedGraphics )
				return ts_cachedGraphics;

			// Outside a Begin/End pair every call creates a new graphics, which
			// ReleaseCachedGraphics disposes.
			Graphics graphics = DrawUtility.CreateReferenceGraphics( control );

			// si13 - only cache the graphics if cache ref count is greater than zero
            if ( 0 < ts_cachedGraphicsRefCount )
                ts_cachedGraphics = graphics;

			return graphics;
		}

		#endregion //GetCachedGraphics

		#region ReleaseCachedGraphics

		/// <summary>
		/// Releases the specified 'Graphics' object. This method must be called in a cause
		/// <see cref="GetCachedGraphics"/> has been called.
		/// </summary>
		/// <param name="g"></param>
		public static void ReleaseCachedGraphics( Graphics g )
		{
			// si13 - only wait for graphics to be released if the cache 
			// ref count is greater than zero
			if ( ts_cachedGraphicsRefCount > 0 && g == ts_cachedGraphics )
				return;

			// A graphics that is not the live cached one is disposed here, including one obtained
			// while caching is off.
			g.Dispose();
		}

		#endregion //ReleaseCachedGraphics

		#region s_ReferenceForm

		// Added property to return thread reference form
        private static Form s_ReferenceForm
        {
            get
            {
                // The fast path reads the last thread without the lock. The table and the other
                // fields are changed only inside it.
                Thread currentThread = Thread.CurrentThread;

                if (currentThread == s_lastReferenceFormThread)
                    return s_lastReferenceForm;

                // Lock typeof object
                // This will make refernce this property thread safe
                System.Threading.Monitor.Enter(typeof(DrawUtility));

                try
                {
                    s_lastReferenceFormThread = currentThread;

                    // Each thread keeps its own hidden form, because a form's handle belongs to
                    // the thread that created it.
                    if (s_threadReferenceForms.Contains(currentThread))
                        s_lastReferenceForm = s_threadReferenceForms[currentThread] as Form;
                    else
                    {
                        // if there are any other reference forms with dead
                        // threads then remove them from out internal table
                        if (s_threadReferenceForms.Count > 0)
                        {
                            // The keys are copied first, because removing from the table while
                            // looping over its keys would throw.
                            System.Collections.ICollection keys = s_threadReferenceForms.Keys;
                            object[] keysArray = new object[keys.Count];

                            keys.CopyTo(keysArray, 0);

                            for (int i = 0; i < keysArray.Length; i++)
                            {
                                Thread thread = keysArray[i] as Thread;

                                if (thread != null && !thread.IsAlive)
                                    s_threadReferenceForms.Remove(thread);
                            }
                        }

                        // if we don't find one our selves just create an empty hidden one
                        // and hold onto
                        try
                        {
                            // if this can't create we dont really care
                            new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.SafeTopLevelWindows).Assert();

                            // CreateControl forces the handle, so CreateGraphics can be called on
                            // the form.
                            s_lastReferenceForm = new Form();

                            s_lastReferenceForm.CreateControl();

                            s_threadReferenceForms.Add( s_lastReferenceFormThread, s_lastReferenceForm );
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    // release object lock
                    System.Threading.Monitor.Exit(typeof(DrawUtility));
                }
                return s_lastReferenceForm;
            }
        }

		#endregion // s_ReferenceForm

		#region CreateReferenceGraphics

        /// <summary>
        /// Returns a Graphics object that can be used for measurement
        /// purposes
        /// </summary>
        /// <param name="control">Optional. The control for which you want to create a reference graphics object (if known).</param>
        /// <returns></returns>
        [Obsolete("Optimization - use the new GetCachedGraphics and ReleaseCachedGraphics methods instead.")]
        public static System.Drawing.Graphics CreateReferenceGraphics(Control control)
        {
            // A control with a live handle is measured with its own graphics. Otherwise the shared
            // reference form is used.
            if (control != null &&
                control.Created &&
                control.IsHandleCreated)
            {
                    return control.CreateGraphics();
            }

            Graphics referenceGraphics = null;

            // first lets try the existing reference form if we have one
            try
            {
                Form referenceForm = s_ReferenceForm;

                // Without a reference form the screen's graphics is used.
                if (referenceForm != null)
                    referenceGraphics = referenceForm.CreateGraphics();
                else
                    referenceGraphics = Graphics.FromHwnd(IntPtr.Zero);
            }
            catch (Exception)
            {
            }

            // if we have a control try the control's parent form
            if (referenceGraphics == null)
            {
                try
                {
                    // This runs only if both attempts above failed. A null control throws here,
                    // and the exception is caught.
                    referenceGraphics = control.FindForm().CreateGraphics();
                }
                catch (Exception)
                {
                }
            }

            // if we still don't have one then use teh control
            if (referenceGraphics == null &&
                control != null)
                referenceGraphics = control.CreateGraphics();

            // return what we have
            return referenceGraphics;
        }

		#endregion // CreateReferenceGraphics

		#region CalculateBorderWidths

		/// <summary>
		/// Returns a struct whose members correspond to the border widths for a given border style.
		/// </summary>
		/// <param name="style">Border style for which border widths are required.</param>
		/// <returns>Structure containing the border widths.</returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style )
		{
			return CalculateBorderWidths( style, Border3DSide.All );
		}

		/// <summary>
		/// Returns a struct whose members correspond to the border widths for a given border style.
		/// </summary>
		/// <param name="style">Border style for which border widths are required.</param>
		/// <param name="sides">Border sides.</param>
		/// <returns>Structure containing the border widths.</returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, Border3DSide sides )
		{
			return CalculateBorderWidths( style, sides, null );
		}

		/// <summary>
		/// Calculates the border widths.
		/// </summary>
		/// <param name="style">Border style.</param>
		/// <param name="sides">Which sides the borders need to be calculated for.</param>
		/// <param name="element">Element for which it is calculated.</param>
		/// <returns>Border widths for the element.</returns>
		public static UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, Border3DSide sides, UIElement element )
		{
			// Printing or flat mode first turns 3D styles into Solid, which is 1 pixel wide.
			style = DrawUtility.AdjustBorderStyle( style, element );
			UIElementBorderWidths widths = new UIElementBorderWidths();
			int horizontalWidth = 0, verticalWidth = 0;

			// Styles not listed, such as None, get zero widths.
			switch ( style )
			{
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
					horizontalWidth = 1;
					verticalWidth = 1;
					break;
				case UIElementBorderStyle.Inset:
				case UIElementBorderStyle.Raised:
				case UIElementBorderStyle.Etched:
					horizontalWidth = 2;
					verticalWidth = 2;
					break;
				case UIElementBorderStyle.InsetSoft:
					horizontalWidth = 1;
					verticalWidth = 1;
					break;
				case UIElementBorderStyle.RaisedSoft:
					horizontalWidth = 1;
					verticalWidth = 1;
					break;
			}

			// Left and Top use the horizontal value and Right and Bottom the vertical one. Every
			// case sets both the same.
			if ( ( Border3DSide.Left & sides ) != 0 )
				widths.Left = horizontalWidth;
			else
				widths.Left = 0;

			if ( ( Border3DSide.Top & sides ) != 0 )
				widths.Top = horizontalWidth;
			else
				widths.Top = 0;

			if ( ( Border3DSide.Right & sides ) != 0 )
				widths.Right = verticalWidth;
			else
				widths.Right = 0;

			if ( ( Border3DSide.Bottom & sides ) != 0 )
				widths.Bottom = verticalWidth;
			else
				widths.Bottom = 0;

			return widths;
		}
		#endregion //CalculateBorderWidths

		#region CalculateButtonBorderWidths

		/// <summary>
		/// Calculates the border with the button will draw with the specified button style and button state.
		/// </summary>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateButtonBorderWidths( UIElementButtonStyle buttonStyle,
					UIElementButtonState buttonState )
		{
			return CalculateButtonBorderWidths( buttonStyle, buttonState, Border3DSide.All, null, false );
		}

		/// <summary>
		/// Calculates the border with the button will draw with the specified button style and button state.
		/// </summary>
		/// <returns></returns>
		public static UIElementBorderWidths CalculateButtonBorderWidths( UIElementButtonStyle buttonStyle,
					UIElementButtonState buttonState,
					Border3DSide sides,
					UIElement element,
					bool	smallestInsideRect )
		{
			buttonStyle = DrawUtility.AdjustedButtonStyle( buttonStyle, element );
			UIElementBorderWidths widths = new UIElementBorderWidths();
			int horizontalWidth = 0, verticalWidth = 0;
                                                    
			// An inactive button is measured as Normal, so hover and pressed states never change
			// its widths.
			bool	inactive = ( buttonState & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive;
			 
			// zero out the state if the button isn't enabled
			if ( inactive )
				buttonState = UIElementButtonState.Normal;

			bool	mouseDown = ( buttonState & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown;
			bool	mouseOver = ( buttonState & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver;

			// smallestInsideRect asks for the widest border the style can draw in any state.
			// Example for Popup: 1 at rest, 2 when only hovered or pressed, 1 when both; smallest
			// gives 2.
			switch ( buttonStyle )
			{
				case UIElementButtonStyle.Button3DOldStyle:
					horizontalWidth = verticalWidth = 2;
					break;
				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.Button3D:

					// if the smallest rect then ignore the mouseDown and mouserOver state
					if ( smallestInsideRect )
						horizontalWidth = verticalWidth = 2;
					else if ( mouseDown && mouseOver )
						horizontalWidth = verticalWidth = 1;
					else
						horizontalWidth = verticalWidth = 2;
					break;

				case UIElementButtonStyle.Popup:
					if ( smallestInsideRect )
						horizontalWidth = verticalWidth = 2;
					else if ( mouseDown && mouseOver )
						horizontalWidth = verticalWidth = 1;
					else if ( ( mouseDown || mouseOver ) )
						horizontalWidth = verticalWidth = 2;
					else
						horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.PopupBorderless:
					if ( smallestInsideRect )
						horizontalWidth = verticalWidth = 2;
					else if ( mouseDown && mouseOver )
						horizontalWidth = verticalWidth = 1;
					else if ( ( mouseDown || mouseOver ) )
						horizontalWidth = verticalWidth = 2;
					break;

				case UIElementButtonStyle.ButtonSoft:
					horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.Flat:
					horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.FlatBorderless:
					if ( smallestInsideRect || mouseDown || mouseOver )
						horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.PopupSoft:
					horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.PopupSoftBorderless:
					if ( smallestInsideRect || mouseDown || mouseOver )
						horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.ButtonSoftExtended:
					if ( smallestInsideRect || mouseDown || mouseOver )
						horizontalWidth = verticalWidth = 2;
					else
						horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.OfficeXPToolbarButton:
				case UIElementButtonStyle.Office2003ToolbarButton:
					if ( smallestInsideRect || mouseDown || mouseOver )
						horizontalWidth = verticalWidth = 1;
					break;

				case UIElementButtonStyle.WindowsXPCommandButton:
					if ( smallestInsideRect || mouseDown || mouseOver )
						horizontalWidth = verticalWidth = 3;
					break;
			}


			if ( ( Border3DSide.Left & sides ) != 0 )
				widths.Left = horizontalWidth;
			else
				widths.Left = 0;

			if ( ( Border3DSide.Top & sides ) != 0 )
				widths.Top = horizontalWidth;
			else
				widths.Top = 0;

			if ( ( Border3DSide.Right & sides ) != 0 )
				widths.Right = verticalWidth;
			else
				widths.Right = 0;

			if ( ( Border3DSide.Bottom & sides ) != 0 )
				widths.Bottom = verticalWidth;
			else
				widths.Bottom = 0;

			return widths;	
		}

		#endregion //CalculateButtonBorderWidths

		#region CalculateSmallestButtonClientRect

		/// <summary>
		/// Calculates the smallest client rect that is needed to draw the specified button style and state.
		/// </summary>
		/// <param name="buttonStyle"></param>
		/// <param name="rect"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		public static Rectangle CalculateSmallestButtonClientRect( UIElementButtonStyle buttonStyle,
			Rectangle rect, UIElement element )
		{
			// Without an element there are no sides or flat mode to go by, so the rect is returned
			// unchanged.
			if ( null == element )
				return rect;

			UIElementBorderWidths widths = DrawUtility.CalculateButtonBorderWidths( buttonStyle,
				UIElementButtonState.Normal,
				element.BorderSides, 
				element,
				true );

			// Example: widths of 2 on 0,0,100,20 give 2,2,96,16.
			if ( widths.Left == widths.Right && widths.Top == widths.Bottom  )
				rect.Inflate( -widths.Left, -widths.Top );
			else
			{
				// For uneven sides, each side with a border moves or shrinks only that edge.
				if ( widths.Left > 0 )
				{
					rect.Width -= widths.Left;
					rect.X	   += widths.Left;
				}

				if ( widths.Top > 0 )
				{
					rect.Height -= widths.Top;
					rect.Y += widths.Top;
				}

				if ( widths.Right > 0 )
					rect.Width -= widths.Right;

				if ( widths.Bottom > 0 )
					rect.Height -= widths.Bottom;
			}

			return rect;
		}

		#endregion //CalculateSmallestButtonClientRect

		#region AdjustBorderStyle

		/// <summary>
		/// Adjust border style based on the element.
		/// </summary>
		/// <param name="borderStyle">Border style.</param>
		/// <param name="element">Element whose control determines the adjustment.</param>
		/// <returns>Adjusted borderstyle.</returns>
		public static UIElementBorderStyle AdjustBorderStyle( UIElementBorderStyle borderStyle, UIElement element )
		{
			if ( null != element )
			{
				ControlUIElementBase controlElement = element.ControlElement;
				
				if ( null != controlElement )
					return AdjustBorderStyle( borderStyle, controlElement.IsPrint || controlElement.UltraControl.IsFlatMode );
			}
			
			return borderStyle;
		}

		/// <summary>
		/// Adjust border style.
		/// </summary>
		/// <param name="borderStyle">Border style.</param>
		/// <param name="flat">Whether the style should be flattened.</param>
		/// <returns>Adjusted borderstyle.</returns>
		public static UIElementBorderStyle AdjustBorderStyle( UIElementBorderStyle borderStyle, bool flat )
		{
			// Only 3D borders are flattened. Dotted, dashed and others keep their style.
			if ( flat )
			{
				switch ( borderStyle )
				{
					case UIElementBorderStyle.Etched:
					case UIElementBorderStyle.Inset:
					case UIElementBorderStyle.InsetSoft:
					case UIElementBorderStyle.Raised:
					case UIElementBorderStyle.RaisedSoft:
						return UIElementBorderStyle.Solid;
				}
			}

			return borderStyle;
		}

		#endregion // AdjustBorderStyle

		#region AdjustedButtonStyle

		public static UIElementButtonStyle AdjustedButtonStyle(UIElementButtonStyle buttonStyle, UIElement element)
		{
			if (null != element)
			{
				ControlUIElementBase controlElement = element.ControlElement;
				
				if (controlElement != null)
					return AdjustedButtonStyle(buttonStyle, controlElement.IsPrint || controlElement.UltraControl.IsFlatMode);
			}
			
			return buttonStyle;
		}

		public static UIElementButtonStyle AdjustedButtonStyle( UIElementButtonStyle buttonStyle, bool flat )
		{
			if ( false == flat )
				return buttonStyle;

			// In flat mode, 3D and default styles become Flat (1 pixel). Already flat, soft popup
			// and borderless popup styles become FlatBorderless, which draws a border only when
			// hot.
			switch ( buttonStyle )
			{
				case UIElementButtonStyle.Default:
				case UIElementButtonStyle.Button:
				case UIElementButtonStyle.ButtonSoft:
				case UIElementButtonStyle.Popup:
				case UIElementButtonStyle.Button3D:
				case UIElementButtonStyle.Button3DOldStyle:
					return UIElementButtonStyle.Flat;

				case UIElementButtonStyle.Flat:
				case UIElementButtonStyle.PopupSoft:
				case UIElementButtonStyle.PopupBorderless:
					return UIElementButtonStyle.FlatBorderless;
			}

			return buttonStyle;
		}

		#endregion //AdjustedButtonStyle

		#region AdjustHAlign

		public static void AdjustHAlign( HAlign hAlign, ref Rectangle innerRect, Rectangle outerRect  )
		{
			switch (hAlign)
			{
				case HAlign.Center:
					// The halving truncates. Example: outer 0..10 with inner width 7 puts X at 1.
					// If the inner rect is wider, the result is negative, so it overhangs on both
					// sides. The width is never changed.
					innerRect.X = outerRect.Left + ( outerRect.Width - innerRect.Width ) / 2;
					break;
				case HAlign.Right:
					// Right aligns the inner rect's right edge with outerRect.Right.
					innerRect.X = outerRect.Right - innerRect.Width; 
					break;
				case HAlign.Left:
				default:
					innerRect.X = outerRect.X;
					break;
			}
		}

		#endregion // AdjustHAlign

		#region AdjustVAlign

		public static void AdjustVAlign( VAlign vAlign, ref Rectangle innerRect, Rectangle outerRect  )
		{
			switch (vAlign)
			{
				case VAlign.Middle:
					// The same truncation as the horizontal case. For example, a height difference
					// of 3 leaves 1 above and 2 below.
					innerRect.Y = outerRect.Y + ( outerRect.Height - innerRect.Height ) / 2;
					break;
				case VAlign.Bottom:
					innerRect.Y = outerRect.Bottom - innerRect.Height; 
					break;
				case VAlign.Top:
				default:
					innerRect.Y = outerRect.Y;
					break;
			}
		}

		#endregion // AdjustVAlign

		#region DrawBackColor

		/// <summary>
		/// Draws the BackColor and BackColor2 on the Graphics surface.
		/// </summary>
		/// <param name="graphics">Graphics object.</param>
		/// <param name="appearanceData">Reference AppearanceData.</param>
		/// <param name="rect">The Rectangle to draw in.</param>
		/// <param name="invalidRect">The invalid Rectangle to draw in.</param>
		/// <param name="enabled">Whether or not the gradient coloring should be disabled.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use overload that takes a Control as its 1st parameter. This is required to support the new GradientAlignment property on Appearance.")]
		public static void DrawBackColor(Graphics graphics, 
			ref AppearanceData appearanceData, 
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled)
		{
            DrawBackColor(null, graphics, ref appearanceData, rect, invalidRect, enabled, null, AlphaBlendMode.Disabled);
		}

		/// <summary>
		/// Draws the BackColor and BackColor2 on the Graphics surface.
		/// </summary>
		/// <param name="control">Control on which the BackColor and BackColor2 will be drawn.</param>
		/// <param name="graphics">Graphics object.</param>
		/// <param name="appearanceData">Reference AppearanceData.</param>
		/// <param name="rect">The Rectangle to draw in.</param>
		/// <param name="invalidRect">The invalid Rectangle to draw in.</param>
		/// <param name="enabled">Whether or not the gradient coloring should be disabled.</param>
		public static void DrawBackColor(Control control, 
			Graphics graphics, 
			ref AppearanceData appearanceData, 
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled)
		{
            DrawBackColor(control, graphics, ref appearanceData, rect, invalidRect, enabled, null, AlphaBlendMode.Disabled);
		}

	    /// <summary>
		/// Draws the BackColor and BackColor2 on the Graphics surface.
		/// </summary>
		/// <param name="graphics">Graphics object.</param>
		/// <param name="appearanceData">Reference AppearanceData.</param>
		/// <param name="rect">The Rectangle to draw in.</param>
		/// <param name="invalidRect">The invalid Rectangle to draw in.</param>
		/// <param name="enabled">Whether or not the gradient coloring should be disabled.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use overload that takes a Control as its 1st parameter. This is required to support the new GradientAlignment property on Appearance.")]
		public static void DrawBackColor(Graphics graphics, 
			ref AppearanceData appearanceData, 
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled,
			AlphaBlendMode alphaBlendMode)
		{
            DrawBackColor(null, graphics, ref appearanceData, rect, invalidRect, enabled, null, alphaBlendMode);
        }

		/// <summary>
		/// Draws the BackColor and BackColor2 on the Graphics surface.
		/// </summary>
		/// <param name="control">Control on which the BackColor and BackColor2 will be drawn.</param>
		/// <param name="graphics">Graphics object.</param>
		/// <param name="appearanceData">Reference AppearanceData.</param>
		/// <param name="rect">The Rectangle to draw in.</param>
		/// <param name="invalidRect">The invalid Rectangle to draw in.</param>
		/// <param name="enabled">Whether or not the gradient coloring should be disabled.</param>
		/// <param name="alphaBlendMode"><see cref="AlphaBlendMode"/> to use.</param>
		public static void DrawBackColor(Control control, 
			Graphics graphics, 
			ref AppearanceData appearanceData, 
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled,
			AlphaBlendMode alphaBlendMode)
		{
            DrawBackColor(control, graphics, ref appearanceData, rect, invalidRect, enabled, null, alphaBlendMode);
        }
        
        /// <summary>
		/// Draws the BackColor and BackColor2 on the Graphics surface.
		/// </summary>
		/// <param name="control">The control on which BackColor and BackColor2 will be drawn.</param>
		/// <param name="graphics">Graphics object.</param>
		/// <param name="appearanceData">Reference AppearanceData.</param>
		/// <param name="rect">The Rectangle to draw in.</param>
		/// <param name="invalidRect">The invalid Rectangle to draw in.</param>
		/// <param name="enabled">Whether or not the gradient coloring should be disabled.</param>
		/// <param name="drawCache">Reference to a <see cref="DrawCache"/> that will be used for
		/// 'Systemized' colors.</param>
		/// <param name="alphaBlendMode"><see cref="AlphaBlendMode"/> to use.</param>
		internal static void DrawBackColor(Control control, 
			Graphics graphics, 
			ref AppearanceData appearanceData, 
			Rectangle rect,
			Rectangle invalidRect,
			bool enabled,
            DrawCache drawCache,
			AlphaBlendMode alphaBlendMode)
		{
			// Null graphics throws before any colour work is done.
			if (null == graphics)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_9"));

			Color backColor = appearanceData.GetBackColor(enabled);
			Color backColor2 = appearanceData.GetBackColor2(enabled);

			// Alpha is applied to both colours before they are compared. Two colours that differ
			// only in alpha can therefore still differ here, and an Empty BackColor2 stays Empty.
			short alphaLevel = DrawUtility.GetAlphaLevel( alphaBlendMode, appearanceData.BackColorAlpha, appearanceData.AlphaLevel );

			backColor = DrawUtility.GetAlphaBlendColor( backColor, (byte)alphaLevel );
			backColor2 = DrawUtility.GetAlphaBlendColor( backColor2, (byte)alphaLevel );

			// A gradient is drawn only when a style is set and BackColor2 is present and differs
			// from BackColor. Otherwise it falls back to a hatch or a solid fill.
			if ( GradientStyle.Default == appearanceData.BackGradientStyle ||
				GradientStyle.None == appearanceData.BackGradientStyle ||
				backColor == backColor2 ||
				backColor2 == Color.Empty )
			{
				if ( BackHatchStyle.Default == appearanceData.BackHatchStyle ||
					BackHatchStyle.None == appearanceData.BackHatchStyle ||
					backColor == backColor2 ||
					backColor2 == Color.Empty )
				{
					Brush brush = null;
                    if (drawCache != null)
                        brush = drawCache.GetBackBrush(backColor);
                    else if (backColor == Color.Transparent )
						brush = new SolidBrush( Color.Transparent );
					else if (drawCache != null)
                        brush = new SolidBrush(drawCache.GetNearestColor(backColor));
                    else
						brush = new SolidBrush( DrawUtility.GetNearestColor( graphics, Utilities.GetNonSystemColor( backColor ) ) );

					if ( null != brush )
					{
						// Solid and hatch fills cover only invalidRect, not rect. The caller's
						// invalid area must already be limited to the element.
						graphics.FillRectangle( brush, invalidRect );

                        // do not dispose cached brush
						if (drawCache == null)
						{
							brush.Dispose();
							brush = null;
						}
					}
				}
				else
				{
					HatchBrush brush = null;
					HatchStyle hatch = AppearanceData.ConvertToHatchStyle( appearanceData.BackHatchStyle );

					Color lcolor;
					
					if		(backColor == Color.Transparent) lcolor = Color.Transparent;
                    else if (drawCache != null) lcolor = drawCache.GetNearestColor(backColor);
                    else                        lcolor = DrawUtility.GetNearestColor( graphics, Utilities.GetNonSystemColor(backColor));

					Color rgolor;
				
					if		(backColor2 == Color.Transparent) rgolor = Color.Transparent;
                    else if (drawCache != null) rgolor = drawCache.GetNearestColor(backColor2);
                    else                        rgolor = DrawUtility.GetNearestColor( graphics, Utilities.GetNonSystemColor(backColor2));	

					if (drawCache != null)
					{
						brush = drawCache.GetHatchBrush(hatch, lcolor, rgolor);
					}
					else
					{
						brush = new HatchBrush( hatch, lcolor, rgolor);
					}

					if ( null != brush )
					{
						graphics.FillRectangle( brush, invalidRect );

                        // do not dispose cached brush
						if (drawCache == null)
						{
							brush.Dispose();
						}
					}
				}
			}
			else
			{
				// Check for image backgrounds; if the control was
				// specified then use the GradientAlignment property
				// to determine the origin
				// 
				if ( control != null )
				{
					GradientAlignment align = appearanceData.BackGradientAlignment;
					ImageBackgroundOrigin origin = ImageBackgroundOrigin.Relative;
					switch ( align )
					{
						case GradientAlignment.Client:
							origin = ImageBackgroundOrigin.Client;
							break;
						case GradientAlignment.Container:
							origin = ImageBackgroundOrigin.Container;
							break;
						case GradientAlignment.Form:
							origin = ImageBackgroundOrigin.Form;
							break;
					}

					// With a control, rect becomes the client, container or form area chosen by
					// BackGradientAlignment. The gradient then runs across that whole area, and
					// the element shows only its slice. Without a control the element's own rect
					// is used.
					rect = DrawUtility.GetImageBackgroundRect( control, rect, origin );
				}
				
				Brush brush = null;
				Brush brush2 = null;

				if (drawCache != null)
				{
					backColor = drawCache.GetNearestColor(backColor);
					backColor2 = drawCache.GetNearestColor(backColor2);
				}
				else
				{
					if (backColor != Color.Transparent)
						backColor = DrawUtility.GetNearestColor( graphics, Utilities.GetNonSystemColor( backColor ) );
					if (backColor2 != Color.Transparent)
						backColor2 = DrawUtility.GetNearestColor( graphics, Utilities.GetNonSystemColor( backColor2 ) );
				}

                // adjRect is taken after the alignment step. The fill is therefore the aligned
                // area cut down to invalidRect, which may reach beyond the element's own rect.
                Rectangle adjRect = rect;

                Rectangle adjRect2 = Rectangle.Empty;

                GraphicsPath path  = null;

				try
				{
					switch ( appearanceData.BackGradientStyle )
					{
						case GradientStyle.BackwardDiagonal:
							// The brush is built one pixel larger than the painted area, so the
							// edge pixels fall inside the gradient span. The rectangle is shrunk
							// back right after.
							rect.Inflate( 1, 1 );
							brush = new LinearGradientBrush( rect, backColor, backColor2, LinearGradientMode.BackwardDiagonal );
							rect.Inflate( -1, -1 );
							break;

						case GradientStyle.ForwardDiagonal:
							rect.Inflate( 1, 1 );
							brush = new LinearGradientBrush( rect, backColor, backColor2, LinearGradientMode.ForwardDiagonal );
							rect.Inflate( -1, -1 );
							break;

						case GradientStyle.Horizontal:
							rect.Inflate( 1, 1 );
							brush = new LinearGradientBrush( rect, backColor, backColor2, LinearGradientMode.Horizontal );
							rect.Inflate( -1, -1 );
							break;

						case GradientStyle.Vertical:
							rect.Inflate( 1, 1 );
							brush = new LinearGradientBrush( rect, backColor, backColor2, LinearGradientMode.Vertical );
							rect.Inflate( -1, -1 );
							break;
                            
						case GradientStyle.VerticalBump:
							rect.Inflate( 1, 1 );
                            brush = new LinearGradientBrush(adjRect, backColor, backColor2, 90f, true);
							((LinearGradientBrush)brush).SetBlendTriangularShape( .5f, 1f );
							rect.Inflate( -1, -1 );

                            break;

						case GradientStyle.HorizontalBump:
							rect.Inflate( 1, 1 );
							brush = new LinearGradientBrush( adjRect, backColor, backColor2, 0f, true );
							((LinearGradientBrush)brush).SetBlendTriangularShape( .5f, 1f );
							rect.Inflate( -1, -1 );
							break;

						case GradientStyle.Circular:
						case GradientStyle.Rectangular:
						case GradientStyle.Elliptical:
						{
							path = new GraphicsPath( );

							switch (appearanceData.BackGradientStyle)
							{
								case GradientStyle.Circular:

									// The circle's diameter is the rectangle's diagonal plus 2, so
									// the circle reaches past every corner and the corners also
									// get BackColor2. Example: 30x40 gives a diagonal of 50 and a
									// diameter of 52. The rectangle is inflated by 11 and 6,
									// giving a centred 52x52 circle.
									double diag = Math.Sqrt(rect.Width * rect.Width +
									rect.Height * rect.Height); 

                                    int diameter = (int) diag + 2;
                           
                                    Rectangle circleBounds = rect;

                                    circleBounds.Inflate((diameter - rect.Width) / 2, 
                                                          (diameter - rect.Height) / 2);
                    
                                    path.AddEllipse(circleBounds);
									break;
                                
								case GradientStyle.Rectangular:
                                    path.AddRectangle(rect);
									break;
                                
								case GradientStyle.Elliptical:
                                    // use a circle but sized to the square root 
                                    // of two times by the max dimension, and centered at 
                                    // the center of 'rect'.

									Rectangle ellipseBounds = rect;

									// Scaling both axes by the square root of two makes the
									// ellipse pass through the rectangle's corners, and the +2
									// takes it just past them. Example: 100x50 gives 143x72.
									// Integer halving of the growth gives a 142x72 bounds
									// rectangle.
									int ellipseHeight = (int)(rect.Height * DrawUtility.squareRootOfTwo) + 2;
									int ellipseWidth = (int)(rect.Width * DrawUtility.squareRootOfTwo) + 2;
                                
									ellipseBounds.Inflate((ellipseWidth - rect.Width) / 2, 
                                                          (ellipseHeight - rect.Height) / 2);
                    
                                    path.AddEllipse(ellipseBounds);
                                    break;
							}
                            
                            // CenterPoint uses integer halves, so on odd sizes the centre sits
                            // half a pixel up and left.
                            brush = new PathGradientBrush(path) 
									{ 
										CenterColor = backColor, 
										SurroundColors = new Color[] { backColor2 }, 
										CenterPoint = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2)	
                                    
									};

							break;
						}

						// An unrecognised gradient style draws nothing. The finally block still
						// runs and disposes what was created.
						default:
							return;
					}

					adjRect.Intersect( invalidRect );

					if ( false == adjRect.IsEmpty )
						graphics.FillRectangle( brush, adjRect );

					if ( null != brush2 )
					{
						adjRect2.Intersect( invalidRect );

						if ( false == adjRect2.IsEmpty )
							graphics.FillRectangle( brush2, adjRect2 );
					}

				}
				finally
				{
					if ( null != brush )
						brush.Dispose();

					if ( null != brush2 )
						brush2.Dispose();

					if ( null != path )
						path.Dispose();
				}
			}
		}

		#endregion // DrawBackColor

		#region IsUIActive

		internal static bool IsUIActive(Control control)
		{
			// Null control throws before the try, so it is not caught by the catch block below.
			if (control == null)
				throw new ArgumentNullException(SR.GetString("LE_System.ArgumentNullException_10"));

			//wrap with try/catch, just in case host does not allow operation
			try
			{
				Form formActive = Form.ActiveForm;

				if (formActive == null) //active app is not Windows form app
					return false;

				Form formControl = control.FindForm();

				// The control is active when its form is the active form, or when it is the active
				// MDI child of the active form.
				if (formActive == formControl) //global check shows UI is active
					return true;
				else if (formActive.IsMdiContainer && formActive.ActiveMdiChild == formControl)
					return true;

				Form formChild;

				// Under an MDI container only the owner chain above the control's form is searched
				// for the active child.
				if (formActive.IsMdiContainer)
				{
					formChild = formActive.ActiveMdiChild;

					for (Form formParentOfControl = formControl; formParentOfControl != null; 
						formParentOfControl = formParentOfControl.ParentForm)
					{
						if (formParentOfControl.ParentForm == formChild)
							return true;
					}

					return false;
				}

				// Otherwise the control's form counts if the active form is above it in the owner
				// chain, or below it in the second loop.
				for (Form formParentOfControl = formControl; formParentOfControl != null; 
					formParentOfControl = formParentOfControl.ParentForm)
				{
					if (formParentOfControl.ParentForm == formActive)
						return true;
				}

				for (Form formParentOfActive = formActive; formParentOfActive != null; 
					formParentOfActive = formParentOfActive.ParentForm)
				{
					if (formParentOfActive.ParentForm == formControl)
						return true;
				}
			}
			catch
			{
				// If a host refuses any of these queries, the control is treated as active.
				return true;
			}

			return false;
		}

		#endregion // IsUIActive

		#region VerticalTranslateAlignment

		public static void VerticalTranslateAlignment( ref HAlign halign, 
			ref VAlign valign )
		{
			DrawUtility.VerticalTranslateAlignment( ref halign, ref valign, false );
		}

		public static void VerticalTranslateAlignment( ref HAlign halign, 
													   ref VAlign valign,
                                                       bool rotated)
		{
			// The original horizontal alignment is kept because halign is overwritten before it is
			// used to work out valign.
			HAlign currHAlign = halign;

			// Not rotated: Top becomes Right and Bottom becomes Left. Rotated: the two are
			// swapped. Middle and unknown values become Center.
			switch( valign )
			{
				case VAlign.Bottom:
					if (rotated)
						halign = HAlign.Right;
					else
						halign = HAlign.Left;
					break;
				case VAlign.Top:
                    if (rotated)
                        halign = HAlign.Left;
                    else
    					halign = HAlign.Right;
					break;
				case VAlign.Middle:
				default:
					halign = HAlign.Center;
					break;
			}

            // Not rotated: Left becomes Top and Right becomes Bottom. Rotated: the two are
            // swapped. Unknown values follow Left.
            switch (currHAlign)
			{
				case HAlign.Right:
					if (rotated)
						valign = VAlign.Top;
					else
						valign = VAlign.Bottom;
					break;
				case HAlign.Left:
				default:
					if (rotated)
						valign = VAlign.Bottom;
					else
						valign = VAlign.Top;
					break;
				case HAlign.Center:
					valign = VAlign.Middle;
					break;
			}
		}

		#endregion // VerticalTranslateAlignment

		#region VerticalTranslateTextPlacement

		public static void VerticalTranslateTextPlacement( ref TextPlacement placement )
		{
			DrawUtility.VerticalTranslateTextPlacement( ref placement, false );
		}

		public static void VerticalTranslateTextPlacement( ref TextPlacement placement, 
                                                           bool rotated)
		{
			// Default is treated as RightOfImage. Each placement turns a quarter turn, and the
			// rotated flag picks the opposite direction.
			switch( placement )
			{
				case TextPlacement.LeftOfImage:
					if (rotated)
						placement = TextPlacement.BelowImage;
					else
						placement = TextPlacement.AboveImage;
					break;
				case TextPlacement.Default:
				case TextPlacement.RightOfImage:
					if (rotated)
						placement = TextPlacement.AboveImage;
					else
						placement = TextPlacement.BelowImage;
					break;
				case TextPlacement.AboveImage:
					if (rotated)
                        placement = TextPlacement.RightOfImage;
                    else
    					placement = TextPlacement.LeftOfImage;
					break;
				case TextPlacement.BelowImage:
					if (rotated)
						placement = TextPlacement.LeftOfImage;
					else
						placement = TextPlacement.RightOfImage;
					break;
			}
		}

		#endregion // VerticalTranslateTextPlacement

		#region GetImageFromAppearanceData

		internal static Image GetImageFromAppearanceData( AppearanceData appData, ImageList imageList )
		{
			return appData.GetImage( imageList );
		}

		#endregion // GetImageFromAppearanceData

		#region IsFontHumanReadable

		internal static bool IsFontHumanReadable(string fontName)
		{
			Font font = null;
			FontFamily fontFamily = new FontFamily(fontName);
			// The first style the family supports is used to build a font. A family with none of
			// the three counts as not readable.
			if (fontFamily.IsStyleAvailable(FontStyle.Regular))
				font = new Font(fontName, 8.25f);
			else if (fontFamily.IsStyleAvailable(FontStyle.Bold))
				font = new Font(fontName, 8.25f, FontStyle.Bold);
			else if (fontFamily.IsStyleAvailable(FontStyle.Italic))
				font = new Font(fontName, 8.25f, FontStyle.Italic);
			fontFamily.Dispose();
			if (font == null)
				return false;
			NativeWindowMethods.LOGFONT lf = new NativeWindowMethods.LOGFONT(false);
			bool readable = true;
			try
			{
				// If ToLogFont throws, the font still counts as readable.
				font.ToLogFont(lf);
				// If this is a symbol font then it is not readable
				if (lf.lfCharSet == 2)
					readable = false;
			}
			catch{}
			font.Dispose();
			return readable;
		}

		#endregion // IsFontHumanReadable

		#region GetAlphaBlendColor

		/// <summary>
		/// Returns a <see cref="Color"/> whose alpha value combines the alpha value of the <paramref name="color"/> value
		/// and the <paramref name="alphaLevel"/> value.
		/// </summary>
		/// <param name="color">Original color.</param>
		/// <param name="alphaLevel">Alpha value that will be combined with the original color's alpha value.</param>
		/// <returns>A new color that has an alpha value that represents the combination of the <paramref name="alphaLevel"/>
		/// specified and the alpha value of the <paramref name="color"/> specified.</returns>
        public static System.Drawing.Color GetAlphaBlendColor(System.Drawing.Color color, short alphaLevel)
		{
			// Empty must stay Empty, because DrawBackColor checks BackColor2 against Color.Empty
			// after blending. A zero level keeps the RGB but clears the alpha. A colour that is
			// already transparent stays transparent.
			if (color.IsEmpty)
				return color;

			// color is completely transparent
			if (alphaLevel == 0)
				return Color.FromArgb(0, color);

			// final color is independent of the original color's alpha
            if (alphaLevel == 255 || color.A == 0)
				return color;

			// the final color will be based upon the specified alpha value
			if (color.A == 255)
				return Color.FromArgb(alphaLevel, color);

			// color and alphaLevel have alpha values that must be combined to derive a new alpha value
			int newAlpha = Math.Min(255, Math.Max(0, (int)(color.A * (alphaLevel / 255.0))));
			// Example: A 128 with level 128 gives (int)(128 * 0.502) = 64. The clamps come into
			// play only for levels outside 0..255; for example, a negative level gives 0.
			return Color.FromArgb(newAlpha, color);
		}

		#endregion // GetAlphaBlendColor

		#region DrawImageBackground

		/// <summary>
		/// Renders the image background.
		/// </summary>
		/// <param name="g">Graphics object to render onto.</param>
		/// <param name="appearanceData">Appearance structure whose image background property will be used to render the image.</param>
        /// <param name="alphaMode"></param>
		/// <param name="invalidRect">Area in which the image will be drawn.</param>
		/// <param name="element">UIElement object that 'hosts' the image.</param>
		/// <param name="imgAttributes">Optional. ImageAttributes that will be applied</param>
        public static void DrawImageBackground(Graphics g,
            ref AppearanceData appearanceData, 
            AlphaBlendMode alphaMode,
			Rectangle invalidRect,
			UIElement element,
            ImageAttributes imgAttributes )
		{
			if (null == element)
				throw new ArgumentNullException( "element", SR.GetString( "LE_ArgumentNullException_177"
				) );

			// The element's area inside its borders is the relative rect. A null element throws
			// before anything is drawn.
			DrawUtility.DrawImageBackground( g,
				ref appearanceData,
                alphaMode,
				invalidRect,
				element.Control,
				element.RectInsideBorders,
				imgAttributes );
		}

		/// <summary>
		/// Renders the image background.
		/// </summary>
		/// <param name="g">Graphics object to render onto.</param>
		/// <param name="appearanceData">Appearance structure whose image background property will be used to render the image.</param>
        /// <param name="alphaMode"></param>
		/// <param name="relativeRect">Relative rectangle.</param>
		/// <param name="invalidRect">Area in which the image will be drawn.</param>
		/// <param name="control">The Control whose boundries will be used to determine the starting point of the 'watermark'.</param>
		/// <param name="imgAttributes">Optional. ImageAttributes that will be applied</param>
        public static void DrawImageBackground(Graphics g,
            ref AppearanceData appearanceData, 
            AlphaBlendMode alphaMode,
			Rectangle invalidRect,
			Control control,
			Rectangle relativeRect,
            ImageAttributes imgAttributes )
		{
			if ( null == g )
				throw new ArgumentNullException( "g", SR.GetString( "LE_ArgumentNullException_178" ) );

			// Having no background image is not an error. Nothing is drawn.
			if ( null == appearanceData.ImageBackground )
				return;

			// Determine whether the region that will be drawn intersects 
			// the invalid rect
			if ( false == relativeRect.IntersectsWith( invalidRect ) )
				return;

			// Drawing is limited to where the element and the invalid area overlap, while
			// imgBgRect may be much larger.
			Rectangle clipRect = relativeRect;

			// limit clipping to the invalid rectng;e
			clipRect.Intersect( invalidRect );

			// Get the origin and dimensions of the background image area based
			// on the element's image background origin property
			Rectangle imgBgRect = DrawUtility.GetImageBackgroundRect( control,
				relativeRect,
				appearanceData.ImageBackgroundOrigin );

			// g.Clip returns a copy. It is put back and disposed at the end, so the caller's clip
			// survives the IntersectClip below.
			Region origClipRegion = null;

			// preserve clip on the graphics object
			origClipRegion = g.Clip;

			// set the clip region to the clipping rect (the intersection of the normal rect
			// and the invalid rect ).
			//
			using ( Region limitClipRegion = new Region( clipRect ) )
				g.IntersectClip( limitClipRegion );  // intersect the new clip with the existing one


			// Determine whether we need to "tile" the image
			//
			bool tile = false;
	
			// Tiled repeats the image from imgBgRect's origin. Centered places the image at its
			// natural size in the middle of imgBgRect. Any other style stretches the image over
			// imgBgRect.
			if ( appearanceData.ImageBackgroundStyle == ImageBackgroundStyle.Tiled )
				tile = true;
			else if ( appearanceData.ImageBackgroundStyle == 
				ImageBackgroundStyle.Centered )
			{
				// Only the size matters here. The two Adjust calls replace the location with one
				// centred on imgBgRect.
				Rectangle innerRect = new Rectangle( relativeRect.Left,
					relativeRect.Top,
					appearanceData.ImageBackground.Width,
					appearanceData.ImageBackground.Height );

				// center the image origin rectangle (imgBgRect)
				DrawUtility.AdjustHAlign( HAlign.Center, ref innerRect, imgBgRect );
				DrawUtility.AdjustVAlign( VAlign.Middle, ref innerRect, imgBgRect );

				imgBgRect = innerRect;
			}

			// get the alpa level
			short alphaLevel = DrawUtility.GetAlphaLevel( alphaMode,
				appearanceData.ImageBackgroundAlpha,
				appearanceData.AlphaLevel );

			// set the rect from which we want to copy
			Rectangle srcRect = new Rectangle( Point.Empty, appearanceData.ImageBackground.Size );
			
			// use our helper method to actually draw the image
			DrawUtility.DrawImage( g,
				appearanceData.ImageBackground,
				imgBgRect,
				srcRect,
				alphaLevel,
                imgAttributes,
				tile );


			// reset the clip region
			if ( origClipRegion != null )
			{
				// This is restored after drawing so that later painting on the same graphics is
				// not limited to this element.
				g.Clip = origClipRegion;
				origClipRegion.Dispose();
			}
		}

		#endregion // DrawImageBackground

		#region DrawImage

		/// <summary>
		/// Renders an image onto graphics object.
		/// </summary>
		/// <param name="g">Graphics object onto which the image will be drawn.</param>
		/// <param name="appearanceData">Appearance object whose image property will be used to render the image.</param>
        /// <param name="alphaMode"></param>
		/// <param name="scaled">If true, the image will be scaled to the dimensions specified (if necessary).</param>
		/// <param name="renderRect">Destination rectangle.</param>
		/// <param name="invalidRect">Optional Region which may further limit the destination region.</param>
		/// <param name="imgAttributes">Image attributes e.g. disabled image.</param>
        public static void DrawImage(
			Graphics g,
			ref AppearanceData appearanceData, 
            AlphaBlendMode alphaMode,
			bool scaled,
			Rectangle renderRect,
			Rectangle invalidRect,
            ImageAttributes imgAttributes )
		{
			DrawUtility.DrawImage( g, appearanceData.Image as Image,
				ref appearanceData, alphaMode, scaled, renderRect, invalidRect, imgAttributes );
		}

        /// <summary>
        /// Renders an image onto graphics object.
        /// </summary>
        /// <param name="g">Graphics object onto which the image will be drawn.</param>
        /// <param name="image">Image to be drawn.</param>
        /// <param name="appearanceData">Appearance object whose image property will be used to render the image.</param>
        /// <param name="alphaMode"></param>
        /// <param name="scaled">If true, the image will be scaled to the dimensions specified (if necessary).</param>
        /// <param name="renderRect">Destination rectangle.</param>
        /// <param name="invalidRect">Optional Region which may further limit the destination region.</param>
        /// <param name="imgAttributes">Image attributes e.g. disabled image.</param>
        public static void DrawImage(
            Graphics g, 
			Image image,
            ref AppearanceData appearanceData,
            AlphaBlendMode alphaMode,
            bool scaled,
            Rectangle renderRect,
            Rectangle invalidRect,
            ImageAttributes imgAttributes)
        {
            DrawUtility.DrawImage(g, image,
                ref appearanceData, alphaMode, scaled, renderRect, invalidRect, imgAttributes, false);
        }
        
        /// <summary>
        /// Renders an image onto graphics object.
        /// </summary>
        /// <param name="g">Graphics object onto which the image will be drawn.</param>
        /// <param name="image">Image that will be rendered.</param>
        /// <param name="appearanceData">Appearance object whose image property will be used to render the image.</param>
        /// <param name="alphaMode"></param>
        /// <param name="scaled">If true, the image will be scaled to the dimensions specified (if necessary).</param>
        /// <param name="renderRect">Destination rectangle.</param>
        /// <param name="invalidRect">Optional Region which may further limit the destination region.</param>
        /// <param name="imgAttributes">Image attributes e.g. disabled image.</param>
        /// <param name="maintainAspectRatio">If true, the image will maintain it's original aspect ratio during scaling.</param>
        public static void DrawImage(
            Graphics g,
			Image image,
            ref AppearanceData appearanceData,
            AlphaBlendMode alphaMode,
            bool scaled,
            Rectangle renderRect,
            Rectangle invalidRect,
            ImageAttributes imgAttributes,
            bool maintainAspectRatio)
        {
            DrawUtility.DrawImage(g, image,
                ref appearanceData, alphaMode, scaled, renderRect, invalidRect, imgAttributes, maintainAspectRatio, false);
        }        
        
        /// <summary>
        /// Renders an image onto graphics object.
        /// </summary>
        /// <param name="g">Graphics object onto which the image will be drawn.</param>
        /// <param name="image">Image that will be rendered.</param>
        /// <param name="appearanceData">Appearance object whose image property will be used to render the image.</param>
        /// <param name="alphaMode"></param>
        /// <param name="scaled">If true, the image will be scaled to the dimensions specified (if necessary).</param>
        /// <param name="renderRect">Destination rectangle.</param>
        /// <param name="invalidRect">Optional Region which may further limit the destination region.</param>
        /// <param name="imgAttributes">Image attributes e.g. disabled image.</param>
        /// <param name="maintainAspectRatio">If true, the image will maintain it's original aspect ratio during scaling.</param>
        /// <param name="drawBorderShadow">If true, a 'shadow' will be rendered behind the image.</param>
        public static void DrawImage(
            Graphics g,
			Image image,
            ref AppearanceData appearanceData,
            AlphaBlendMode alphaMode,
            bool scaled,
            Rectangle renderRect,
            Rectangle invalidRect,
            ImageAttributes imgAttributes,
            bool maintainAspectRatio,
            bool drawBorderShadow )
        {
			// These are the default shadow settings: the themed highlight colour, alpha going from
			// 128 to 0, and a depth of 6 pixels.
			DrawUtility.DrawImage( g, image,
				ref appearanceData,
				alphaMode,
				scaled,
				renderRect,
				invalidRect,
				imgAttributes,
				maintainAspectRatio,
				drawBorderShadow,
				XPThemes.Button.GetThemeSystemColor( Infragistics.Win.SystemColor.Highlight ),
				128, 0, 6 );
        }

		/// <summary>
		/// Draws the specified image.
		/// </summary>
		/// <param name="g">Graphics object onto which the image will be drawn.</param>
		/// <param name="image">Image that will be rendered.</param>
		/// <param name="appearanceData">Appearance object whose image property will be used to render the image.</param>
		/// <param name="alphaMode"></param>
		/// <param name="scaled">If true, the image will be scaled to the dimensions specified (if necessary).</param>
		/// <param name="renderRect">Destination rectangle.</param>
		/// <param name="invalidRect">Optional Region which may further limit the destination region.</param>
		/// <param name="imgAttributes">Image attributes e.g. disabled image.</param>
		/// <param name="maintainAspectRatio">If true, the image will maintain it's original aspect ratio during scaling.</param>
		/// <param name="drawBorderShadow">If true, a 'shadow' will be rendered behind the image.</param>
		/// <param name="shadowColor"></param>
		/// <param name="startAlpha"></param>
		/// <param name="endAlpha"></param>
		/// <param name="shadowDepth"></param>
		public static void DrawImage(
			Graphics g, 
			Image image,
			ref AppearanceData appearanceData,
			AlphaBlendMode alphaMode,
			bool scaled,
			Rectangle renderRect,
			Rectangle invalidRect,
			ImageAttributes imgAttributes,
			bool maintainAspectRatio,
			bool drawBorderShadow,
			Color shadowColor,
			byte startAlpha,
			byte endAlpha,
			byte shadowDepth )
		{
			// An Empty shadow colour falls back to the system highlight colour.
			if ( shadowColor.IsEmpty )
				shadowColor = SystemColors.Highlight;

			// With no image passed, the appearance image is used only if it is an Image. Anything
			// else draws nothing.
			if ( null == image )
			{
				if ( appearanceData.Image is Image )
					image = appearanceData.Image as Image;
				else
					return;
			}

			Rectangle srcRect = new Rectangle( Point.Empty, image.Size );

			Rectangle imgRect;

			if ( scaled )
			{
				imgRect = renderRect;

				if ( maintainAspectRatio )
				{
					// The smaller ratio keeps both sides inside renderRect. Example: a 40x20 image
					// in 100x100 gives min(5, 2.5) = 2.5, so it is drawn 100x50 and then aligned.
					double ratio = Math.Min( (double)imgRect.Height / srcRect.Height, (double)imgRect.Width / srcRect.Width );

					imgRect.Height = (int)( srcRect.Height * ratio );
					imgRect.Width = (int)( srcRect.Width * ratio );

					DrawUtility.AdjustHAlign( appearanceData.ImageHAlign,
						ref imgRect,
						renderRect );

					DrawUtility.AdjustVAlign( appearanceData.ImageVAlign,
						ref imgRect,
						renderRect );
				}
			}
			else
			{
				// Unscaled, the image keeps its own size and is only aligned. It can overflow
				// renderRect. invalidRect is used only to skip drawing when nothing overlaps; it
				// does not clip.
				Rectangle innerRect = srcRect;

				DrawUtility.AdjustHAlign( appearanceData.ImageHAlign,
					ref innerRect,
					renderRect );

				DrawUtility.AdjustVAlign( appearanceData.ImageVAlign,
					ref innerRect,
					renderRect );

				imgRect = innerRect;
			}

			short alphaLevel = DrawUtility.GetAlphaLevel( alphaMode, 
				appearanceData.ImageAlpha, 
				appearanceData.AlphaLevel );

			// The shadow goes first so that the image covers its own part of it.
			if ( drawBorderShadow )
			{
				DrawUtility.DrawBorderShadow( g,
					invalidRect,
					imgRect,
					shadowColor,
					startAlpha,
					endAlpha,
					shadowDepth );
			}

			DrawUtility.DrawImage( g,
				image,
				alphaLevel,
				imgRect,
				srcRect,
				invalidRect,
				imgAttributes,
				false );

		}

		/// <summary>
		/// Renders an image onto graphics object.
		/// </summary>
		/// <param name="g">Graphics object onto which the image will be drawn.</param>
		/// <param name="image">Image that will be rendered.</param>
		/// <param name="alphaLevel"></param>
		/// <param name="destRect">Destination rectangle.</param>
		/// <param name="srcRect"></param>
		/// <param name="invalidRect">Optional Region which may further limit the destination region.</param>
		/// <param name="imgAttributes"></param>
		/// <param name="tile"></param>
		public static void DrawImage( Graphics g,
			Image image,
			short alphaLevel,
			Rectangle destRect,
			Rectangle srcRect,
			Rectangle invalidRect,
			ImageAttributes imgAttributes,
			bool tile )
		{
			// Never assume an image
			if ( null == image )
				return;

			// The cheap checks come first, so a null graphics with nothing to draw returns without
			// throwing.
			if ( false == destRect.IntersectsWith( invalidRect ) )
				return;

			if ( 0 == srcRect.Width || 0 == srcRect.Height )
				return;

			// A level of zero means fully transparent, so nothing is drawn.
			if ( alphaLevel <= 0 )
				return;

			if ( null == g )
				throw new ArgumentNullException( "g", SR.GetString( "LE_ArgumentNullException_178" ) );

			DrawUtility.DrawImage( g, image, destRect, srcRect, alphaLevel, imgAttributes, tile );
		}

		private static void DrawImage( Graphics g,
			Image image,
			Rectangle destRect,
			Rectangle srcRect,
			short alphaLevel,
			ImageAttributes imgAttributes,
			bool tile )
		{
			if ( null == image )
				return;

			if ( alphaLevel < 0 )
				return;

			// Levels above 255 are drawn fully opaque. Negative levels draw nothing.
			if ( alphaLevel > 255 )
				alphaLevel = 255;

			Rectangle imgRect = new Rectangle( Point.Empty, image.Size );

			if ( false == srcRect.IntersectsWith( imgRect ) )
				return;

			// srcRect is cut to the image bounds. Example: (10,0,50,50) on a 32x32 image becomes
			// (10,0,22,32).
			srcRect.Intersect( imgRect );

			ImageAttributes localImgAttributes = imgAttributes;
			bool disposeImgAttributes = false;

			if ( alphaLevel < 255 )
			{
				if ( null == imgAttributes )
				{
					localImgAttributes = new ImageAttributes();
					disposeImgAttributes = true;
				}

				ColorMatrix colorMatrix = new ColorMatrix();

				colorMatrix.Matrix00 = 1.0f;
				colorMatrix.Matrix11 = 1.0f;
				colorMatrix.Matrix22 = 1.0f;
				// Only the alpha row is scaled. Example: level 128 gives 128/255, about 0.502, so
				// every pixel keeps roughly half its alpha.
				colorMatrix.Matrix33 = alphaLevel / 255f;
				colorMatrix.Matrix44 = 1.0f;

				// When the caller passed ImageAttributes, the matrix is set on that same object.
				localImgAttributes.SetColorMatrix( colorMatrix );
			}

			if ( tile )
			{
				// Tiling sets a wrap mode. It therefore always works on an object this method owns
				// and disposes: a new one or a clone of the caller's. The clone carries any matrix
				// set above.
				if ( false == disposeImgAttributes )
				{
					if ( null == imgAttributes )
						localImgAttributes = new ImageAttributes();
					else
						localImgAttributes = (ImageAttributes)imgAttributes.Clone();

					disposeImgAttributes = true;
				}

				localImgAttributes.SetWrapMode( WrapMode.Tile );

				Rectangle imgDestRect = srcRect;

				TextureBrush brush = new TextureBrush( image, imgDestRect, localImgAttributes );

				// Without the translation the tiles would line up with the graphics origin. With
				// it the first tile's top-left corner sits at destRect's location, for example
				// (50,30).
				brush.TranslateTransform( destRect.Left, destRect.Top );

				g.FillRectangle( brush, destRect );

				brush.Dispose();
			}
			else
			{
				// srcRect is stretched to fill destRect, in pixel units.
				g.DrawImage( image, destRect, srcRect.X, srcRect.Y, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, localImgAttributes );
			}

			if ( disposeImgAttributes && null != localImgAttributes )
				localImgAttributes.Dispose();
		}

		#endregion // DrawImage

		#region AlphaBlendImageAPI

		private static bool AlphaBlendImageAPI( Graphics g,
			Image image,
			Rectangle destRect,
			Rectangle srcRect,
			int alphaLevel )
		{
			try
			{
                new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode).Assert();
                

				return UnsafeAlphaBlendImage( g, image, destRect, srcRect, alphaLevel );
			}
			catch
			{
			}

			return false;
		}

		#endregion // AlphaBlendImageAPI

		#region UnsafeAlphaBlendImage

		private static bool UnsafeAlphaBlendImage( Graphics gDest,
			Image image,
			Rectangle destRect,
			Rectangle srcRect,
			int alphaLevel )
		{
            int argb = alphaLevel == 0 ? 255 * 65536 : alphaLevel * 65536;

			Graphics gSrc = null;
            IntPtr hdcSrc = IntPtr.Zero;
			IntPtr hdcDest = IntPtr.Zero;

			try
			{
				gSrc = Graphics.FromImage( image );

                hdcSrc = gSrc.GetHdc( );

                // We need a handle to the dest as well
                hdcDest = gDest.GetHdc( );

                // map the destination location into device coordinates
                Point[] destPoints = new Point[] { destRect.Location };
                gDest.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, destPoints );

                NativeWindowMethods.AlphaBlend( 
                    hdcDest, 
                    destPoints[0].X, 
                    destPoints[0].Y, 
                    destRect.Width, 
                    destRect.Height, 
                    hdcSrc, 
                    srcRect.Left, 
                    srcRect.Top, 
                    srcRect.Width, 
                    srcRect.Height, 
                    argb ); 

				return true;
			}
			catch
			{
			}
			finally
			{
                if ( hdcDest != IntPtr.Zero )
                    gDest.ReleaseHdc( hdcDest );

				if ( null != gSrc )
				{
                    if ( hdcSrc != IntPtr.Zero )
                        gSrc.ReleaseHdc( hdcSrc );

					gSrc.Dispose();
				}
			}

			return false;
		}

		#endregion // UnsafeAlphaBlendImage

		#region GetImageBackgroundRect

		internal static Rectangle GetImageBackgroundRect( Control control,
			Rectangle relativeRect,
			ImageBackgroundOrigin origin )
		{
			// Null control throws for every origin, including Relative.
			if ( null == control )
				throw new ArgumentNullException( "control", SR.GetString(
					"LE_ArgumentNullException_179" ) );

			switch ( origin )
			{
				case ImageBackgroundOrigin.Form:
					try
					{
						// The assert covers only the FindForm call and is reverted right after it.
						new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.SafeTopLevelWindows ).Assert();
						Form form = control.FindForm();
						System.Security.CodeAccessPermission.RevertAssert();

						// If the control is not attached to a form then just use
						// the container rect
						if ( form == null )
						{
							// Fallbacks go Form, then Container, then Client. Any exception goes
							// straight to Client.
							return DrawUtility.GetImageBackgroundRect( control,
								relativeRect, ImageBackgroundOrigin.Container );
						}

						// The form's client area is converted to the control's client coordinates.
						// Example: a control 20,30 into the form's client area gets (-20,-30, form
						// width, form height), so the image starts at the form's corner.
						Rectangle bounds = form.RectangleToScreen( form.ClientRectangle );
						return control.RectangleToClient( bounds );
					}
					catch
					{
						return DrawUtility.GetImageBackgroundRect( control, relativeRect,
							ImageBackgroundOrigin.Client );
					}

				case ImageBackgroundOrigin.Container:
					try
					{
						new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.SafeTopLevelWindows ).Assert();
						Control	parent = control.Parent;
						System.Security.CodeAccessPermission.RevertAssert();

						// If the control is not attached to another
						// control then just use the client rect
						if ( null == parent )
						{
							return DrawUtility.GetImageBackgroundRect( control,
								relativeRect, ImageBackgroundOrigin.Client );
						}

						// The same mapping as for Form, using the parent's client area.
						Rectangle bounds = parent.RectangleToScreen( parent.ClientRectangle );
						return control.RectangleToClient( bounds );
					}
					catch
					{
						return DrawUtility.GetImageBackgroundRect( control, relativeRect,
							ImageBackgroundOrigin.Client );
					}
                
				// Relative uses the caller's rectangle unchanged, so each element starts its own
				// image.
				case ImageBackgroundOrigin.Relative:
					return relativeRect;

				case ImageBackgroundOrigin.Client:
				default:
					// Client and unknown origins both use the control's own client rectangle.
					return control.ClientRectangle;
			}
		}

		#endregion // GetImageBackgroundRect

		#region DarkDark

		/// <summary>
		/// Provides access to 'System.Windows.Forms.ControlPaint.DarkDark'.
		/// </summary>
		/// <param name="baseColor">The color from which to create the new color.</param>
        public static System.Drawing.Color DarkDark( System.Drawing.Color baseColor )
		{
			// ControlPaint may change the alpha. The base colour's alpha is put back so that a
			// translucent input stays translucent.
			Color result = System.Windows.Forms.ControlPaint.DarkDark( baseColor );
			if ( baseColor.A != result.A )
				result = Color.FromArgb( baseColor.A, result );
			return result;
		}

		#endregion // DarkDark

		#region Dark

		/// <summary>
		/// Provides access to 'System.Windows.Forms.ControlPaint.Dark'.
		/// </summary>
		/// <param name="baseColor">The color from which to create the new color.</param>
        public static System.Drawing.Color Dark(System.Drawing.Color baseColor)
		{
			Color result = System.Windows.Forms.ControlPaint.Dark( baseColor );
			if ( baseColor.A != result.A )
				result = Color.FromArgb( baseColor.A, result );
			return result;
		}

		#endregion // Dark

		#region LightLight

		/// <summary>
		/// Provides access to 'System.Windows.Forms.ControlPaint.LightLight'.
		/// </summary>
		/// <param name="baseColor">The color from which to create the new color.</param>
        public static System.Drawing.Color LightLight(System.Drawing.Color baseColor)
		{
			Color result = System.Windows.Forms.ControlPaint.LightLight( baseColor );
			if ( baseColor.A != result.A )
				result = Color.FromArgb( baseColor.A, result );
			return result;
		}

		#endregion // LightLight

		#region Light

		/// <summary>
		/// Provides access to 'System.Windows.Forms.ControlPaint.Light'.
		/// </summary>
		/// <param name="baseColor">The color from which to create the new color.</param>
        public static Color Light(System.Drawing.Color baseColor)
		{
			Color result = System.Windows.Forms.ControlPaint.Light( baseColor );
			if ( baseColor.A != result.A )
				result = Color.FromArgb( baseColor.A, result );
			return result;
		}

		#endregion // Light

		#region GetRoundedRectPath

		/// <summary>
		/// Return the path for a roundrectangle
		/// </summary>
		/// <param name="rect">The Rectangle forming the boundingbox for the Round Rect</param>
		/// <param name="radius">The Radius for the sides</param>
		public static GraphicsPath GetRoundedRectPath( Rectangle rect, int radius )
		{
			return DrawUtility.GetRoundedRectPath( rect, radius, Corners.All );
		}

		/// <summary>
		/// Return the path for a roundrectangle
		/// </summary>
		/// <param name="rect">The Rectangle forming the boundingbox for the Round Rect</param>
		/// <param name="radius">The Radius for the sides</param>
		/// <param name="corners">The corners which need to be drawn curved</param>
		public static GraphicsPath GetRoundedRectPath( Rectangle rect, int radius, Corners corners )
		{
			// A negative radius is treated as square corners.
			if ( radius < 0 )
				radius = 0;

			int halfWidth	= rect.Width / 2;
			int halfHeight	= rect.Height / 2;

			// The radius is capped at half the smaller side, so opposite arcs never overlap.
			// Example: 20x10 with radius 8 is capped to 5, giving a diameter of 10.
			int minRadius = Math.Min( halfWidth, halfHeight );

			// Limit the size of the radius
			int curveRadius = radius;
			if ( radius > minRadius )
				curveRadius = minRadius;


			GraphicsPath graphicsPath = new GraphicsPath();
			// No radius or no corners selected gives a plain rectangle.
			if ( curveRadius == 0 || corners == 0 )
			{
				graphicsPath.AddRectangle( rect );
				return graphicsPath;
			}

			int	diameter = curveRadius * 2;

			bool topLeftCurve;
			bool topRightCurve;
			bool bottomLeftCurve;
			bool bottomRightCurve;

			int topLeftOffset;
			int topRightOffset;
			int bottomLeftOffset;
			int bottomRightOffset;

			// If all corners are curved then don't bother doing the 
			// individual comparisons for each combination
			if ( corners == Corners.All )
			{
				topLeftCurve = topRightCurve = bottomLeftCurve = bottomRightCurve = true;
				topLeftOffset = topRightOffset = bottomLeftOffset = bottomRightOffset = curveRadius;
			}
			else
			{
				// Determine if teh corners are on. Note that the following calculations
				// could have been shortened, but I wanted to have them explicitly visible
				topLeftCurve = ( corners & Corners.TopLeft ) == Corners.TopLeft;
				topRightCurve = ( corners & Corners.TopRight ) == Corners.TopRight;
				bottomLeftCurve = ( corners & Corners.BottomLeft ) == Corners.BottomLeft;
				bottomRightCurve = ( corners & Corners.BottomRight ) == Corners.BottomRight;

				// Determine the offset bsed on whether or not we are curving
				// that corner or not
				topLeftOffset = ( topLeftCurve ) ? curveRadius : 0;
				topRightOffset = ( topRightCurve ) ? curveRadius : 0;
				bottomLeftOffset = ( bottomLeftCurve ) ? curveRadius : 0;
				bottomRightOffset = ( bottomRightCurve ) ? curveRadius : 0;
			}

			// When combining the path elements we need to be mindful that we need
			// to overlap the points on the lines (line.point1 = curve.lastpoint)
			// Otherwise, for instance when drawing the very flat sided trackbar thumb
			// Rotated vertically, it will now show a white part in the left side
			graphicsPath.AddLine( rect.Left + topLeftOffset + 1, rect.Top, rect.Right - topRightOffset - 1, rect.Top );									// Top
			// Segments are appended clockwise from the top edge. Each AddLine or AddArc is joined
			// to the end of the previous one, so a different order would draw chords across the
			// shape.
			if ( topRightCurve )
				graphicsPath.AddArc( rect.Right - diameter - 1, rect.Top, diameter, diameter, (float)270f, (float)90f );							// TopRight
			graphicsPath.AddLine( rect.Right - 1, rect.Top + topRightOffset, rect.Right - 1, rect.Bottom - bottomRightOffset );						// Right
			if ( bottomRightCurve )
				graphicsPath.AddArc( rect.Right - diameter - 1, rect.Bottom - diameter - 1, diameter, diameter, (float)0f, (float)90f );			// Bottom Right
			graphicsPath.AddLine( rect.Right - 1 - bottomRightOffset, rect.Bottom, rect.Left + 1 + bottomLeftOffset, rect.Bottom );				// Bottom
			if ( bottomLeftCurve )
				graphicsPath.AddArc( rect.Left, rect.Bottom - diameter - 1, diameter, diameter, (float)90f, (float)90f );							// Bottom Left
			graphicsPath.AddLine( rect.Left, rect.Top + topLeftOffset + 1, rect.Left, rect.Bottom - bottomLeftOffset - 1 );							// Left
			if ( topLeftCurve )
				graphicsPath.AddArc( rect.Left, rect.Top, diameter, diameter, (float)180f, (float)90f );										// Top Left

			// The caller owns the returned path and must dispose it.
			return graphicsPath;
		}

		#endregion // GetRoundedRectPath

		#region FrameRegion

		internal static void FrameRegion( Graphics g, Region region, Brush brush )
		{
			// -1 frames the inside edge of the region. A positive value grows the clone instead,
			// and the complement of a larger region within the original is empty, so nothing would
			// be filled.
			DrawUtility.FrameRegion( g, region, brush, -1 );
		}

		internal static void FrameRegion( Graphics g, Region region, Brush brush, int adjustment )
		{
			// The clone is adjusted and then replaced by the part of the original region it no
			// longer covers. With the default -1 the clone shrinks by one pixel per side, so only
			// a one-pixel ring just inside the region's edge is filled.
			using ( Region copy = region.Clone() )
			{
				DrawUtility.AdjustRegion( copy, adjustment );

				// remove the specified area
				copy.Complement( region );

				// after removing the specified area from 'copy', we can render only
				// the area of that border we want to render with the specified brush
				g.FillRegion( brush, copy );
			}
		}

		#endregion // FrameRegion
		
		#region AdjustRegion

        internal static void AdjustRegion(Region region, int adjustment)
        {
            AdjustRegion(region, adjustment, true, true, true, true);
        }

        internal static void AdjustRegion(Region region, int adjustment,
            bool adjustLeft, bool adjustTop, bool adjustRight, bool adjustBottom)
        {
            if (region == null)
                throw new ArgumentNullException("region", "A valid 'Region' must be specified.");

            // Zero leaves the region as it is. A null region throws even for zero, because that
            // check runs first.
            if (adjustment == 0)
                return;

            if (adjustLeft || adjustRight || adjustTop || adjustBottom)
            {
                // After this negation a caller's negative value becomes positive and takes the
                // Intersect branch, which shrinks the region. A caller's positive value takes the
                // Union branch, which grows it. Example, a 0,0,10,10 rectangle on all sides:
                // adjustment -1 gives 1,1,8,8 and adjustment 1 gives -1,-1,12,12.
                adjustment *= -1;

                // A side that is not adjusted gets a zero shift, so the diagonal steps below move
                // only along the adjusted axis.
                int leftShift = adjustLeft ? adjustment : 0;
                int topShift = adjustTop ? adjustment : 0;
                int bottomShift = adjustBottom ? adjustment : 0;
                int rightShift = adjustRight ? adjustment : 0;
                bool outward = adjustment > 0;

                // Each shifted copy is taken from the untouched clone, not from the region as it
                // is being changed. Every block translates temp back afterwards, so each shift is
                // measured from the original position. Without the resets the shifts would add up:
                // the second step would be two pixels off, and so on.
                using (Region temp = region.Clone())
                {
                    if (adjustLeft || adjustTop)
                    {
                        // top/left
                        temp.Translate(leftShift, topShift);
                        if (outward)
                            region.Intersect(temp); // clip
                        else
                            region.Union(temp); // expand
                        // reset
                        temp.Translate(-leftShift, -topShift);
                    }
                    if (adjustRight || adjustTop)
                    {
                        // top/Right
                        temp.Translate(-rightShift, topShift);
                        if (outward)
                            region.Intersect(temp);
                        else
                            region.Union(temp);
                        // reset
                        temp.Translate(rightShift, -topShift);
                    }
                    if (adjustRight || adjustBottom)
                    {
                        // right/Bottom
                        temp.Translate(-rightShift, -bottomShift);
                        if (outward)
                            region.Intersect(temp);
                        else
                            region.Union(temp);
                        // reset
                        temp.Translate(rightShift, bottomShift);
                    }
                    if (adjustLeft || adjustBottom)
                    {
                        temp.Translate(leftShift, -bottomShift);
                        if (outward)
                            region.Intersect(temp);
                        else
                            region.Union(temp);
                        // reset
                        temp.Translate(-leftShift, bottomShift);
                    }
                }
            }
        }

		#endregion // AdjustRegion

		#region MakeOpaque

		internal static Color MakeOpaque(Color color)
		{
			// Empty stays Empty instead of turning into opaque black.
			if (color.A == 255 || color.IsEmpty)
				return color;

			return Color.FromArgb(255, color.R, color.G, color.B);
		}

		#endregion // MakeOpaque

		#region Private Members

		#region Static Draw Utility methods

		// the current form to use when creating a measuring "graphics" object
		private static HybridDictionary s_threadReferenceForms = new HybridDictionary();
		/// <summary>
		/// These two fields remember the last thread and its form so that repeated calls on one
		/// thread skip the lock.
		/// </summary>
		private static Form s_lastReferenceForm = null;
		private static Thread s_lastReferenceFormThread = null;

		// Optimization - cache the graphics object on the thread
		[ThreadStatic] private static System.Drawing.Graphics ts_cachedGraphics = null;
		/// <summary>
		/// Each thread sees its own cache and count, starting at null and 0.
		/// </summary>
		[ThreadStatic] private static int ts_cachedGraphicsRefCount = 0;

		#endregion //Static Draw Utility methods

		#region DrawBorderShadow

		/// <summary>
		/// Renders a blurred shadow behind a rectangle.
		/// </summary>
		/// <param name="g">Graphics where the shadow will be drawn.</param>
		/// <param name="invalidRect">Invalid Rectangle.</param>
		/// <param name="imgRect">Rectangle around which the shadow will be drawn.</param>
		/// <param name="shadowColor">The color used as the dark color when rendering the shadow.</param>
		/// <param name="startAlpha">The alpha value used for the dark color when rendering the shadow.</param>
		/// <param name="endAlpha">The alpha value used for the light color when rendering the shadow.</param>
		/// <param name="shadowDepth">The maximum width of the shadow.</param>
		public static void DrawBorderShadow( Graphics g,
			Rectangle invalidRect,
			Rectangle imgRect,
			Color shadowColor,
			byte startAlpha,
			byte endAlpha,
			byte shadowDepth )
		{
			// shadowDepth is a byte, so this returns only for zero.
			if ( shadowDepth <= 0 )
				return;

			Region origClipRegion = null;

			// The clip is narrowed only when the shadow reaches past the right or bottom of the
			// invalid rectangle. origClipRegion stays null otherwise, which is how the end of the
			// method knows whether to restore it.
			if ( ( imgRect.Right + shadowDepth > invalidRect.Right )
				|| ( imgRect.Bottom + shadowDepth > invalidRect.Bottom ) )
			{
				// preserve clip on the graphics object
				origClipRegion = g.Clip;

				// limit clipping to the invalid rect
				g.IntersectClip( invalidRect );
			}

			// Only the RGB of shadowColor is used. Its own alpha is replaced by startAlpha and
			// endAlpha.
			Color origStartColor = Color.FromArgb( startAlpha, shadowColor.R, shadowColor.G, shadowColor.B );
			Color origEndColor = Color.FromArgb( endAlpha, shadowColor.R, shadowColor.G, shadowColor.B );

			// There are three layouts. If the depth is at least half of both the width and the
			// height, one radial blob the size of the image is drawn, offset down and right by the
			// depth. Otherwise the right and bottom edges each get either a straight linear strip,
			// or two mirrored half strips when that side is too short.
			if ( 2 * shadowDepth >= imgRect.Width && 2 * shadowDepth >= imgRect.Height )
			{
				using ( GraphicsPath path = new GraphicsPath() )
				{
					path.AddEllipse( 0, 0, imgRect.Width, imgRect.Height );

					PathGradientBrush pgbRight = new PathGradientBrush( path );
					pgbRight.CenterPoint = new Point( imgRect.Width / 2, imgRect.Height / 2 );
					pgbRight.CenterColor = origStartColor;
					pgbRight.SurroundColors = new Color[] { origEndColor };

					// this prevents the poped button to be drawn outside the
					// parent's region
					GraphicsState gs = g.Save();

					// The ellipse is built at the origin and moved into place by the transform.
					// Save and Restore put the caller's transform back afterwards.
					g.TranslateTransform( shadowDepth + imgRect.Left, shadowDepth + imgRect.Top );

					// draw the ellipse offset by the shadow depth
					g.FillRectangle( pgbRight, 0, 0, imgRect.Width, imgRect.Height );

					g.Restore( gs );

					pgbRight.Dispose();
				}
			}
			else
			{
				bool fDrawFinalCorners = false;
				// right
				if ( 2 * shadowDepth < imgRect.Width && 2 * shadowDepth < imgRect.Height )
				{
					// Example: a 100x40 image with depth 6 gives a strip at Right-1, 12 pixels
					// below the top, 7 wide and 28 high. The 12-pixel gap at each end is left for
					// the rounded corner pieces.
					Rectangle rectRight = new Rectangle( imgRect.Right - 1, // I'm using a seed point 1 pixel less than the actual right
						imgRect.Top + 2 * shadowDepth,  // start drawing below the corner
						shadowDepth + 1, // draw by 1 pixel more to fix antialiasing artefacts due to seed point
						imgRect.Height - 2 * shadowDepth ); // stop drawing above the corner

					LinearGradientBrush lgb = new LinearGradientBrush( rectRight, origStartColor, origEndColor, LinearGradientMode.Horizontal );
					g.FillRectangle( lgb, rectRight );
					lgb.Dispose();
				}
				else if ( 2 * shadowDepth >= imgRect.Width )
				{
					// diff is how far twice the depth exceeds the width. Example: width 10 and
					// depth 6 give diff 2. Half of it shortens the strips so that the rounded ends
					// fit.
					int diff = 2 * shadowDepth - imgRect.Width;
					fDrawFinalCorners = true;
					//       
					// top
					RectangleF rectTopLeft = new RectangleF( imgRect.Right + shadowDepth - imgRect.Width / 2 - 0.5f, // seed point for the gradient is half the height away
						imgRect.Top + imgRect.Width / 2 + shadowDepth + diff / 2, // start drawing below the corner
						imgRect.Width / 2 + 0.5f, // draw by 1 pixel less to fix antialiasing artefacts due to seed point
						imgRect.Height - imgRect.Width - diff ); // stop drawing above the corner

					LinearGradientBrush lgb = new LinearGradientBrush( rectTopLeft, origStartColor, origEndColor,
						LinearGradientMode.Horizontal );
					g.FillRectangle( lgb, rectTopLeft );
					lgb.Dispose();

					// same for the end half
					rectTopLeft.Offset( -imgRect.Width / 2, 0 );

					lgb = new LinearGradientBrush( rectTopLeft, origEndColor, origStartColor,
						LinearGradientMode.Horizontal );
					g.FillRectangle( lgb, rectTopLeft );
					lgb.Dispose();

					// top
					Rectangle rectSeedTop = new Rectangle( -imgRect.Width / 2 + 1, // to the left end
						-imgRect.Width / 2 + 1,  // up the half
						imgRect.Width + 1, // draw by 1 pixel more to fix antialiasing artefacts due to seed point
						imgRect.Width + 1 + diff / 2 ); // stop drawing above the corner

					Rectangle rectleft = new Rectangle( -imgRect.Width / 2 + 1, // to the left end
						0, // start drawing below the corner
						imgRect.Width + 1, // same as above
						imgRect.Width / 2 + 1 + diff / 2 ); // same as above

					using ( GraphicsPath path = new GraphicsPath() )
					{
						path.AddEllipse( rectSeedTop );

						PathGradientBrush pgbleft = new PathGradientBrush( path );
						pgbleft.CenterPoint = new Point( -1, -1 ); // top left corner of seed
						pgbleft.CenterColor = origStartColor;
						pgbleft.SurroundColors = new Color[] { origEndColor };

						GraphicsState gs = g.Save();

						// The same half brush is drawn once at the bottom end, then moved up and
						// turned 180 degrees to draw the matching top end.
						g.TranslateTransform( imgRect.Right + shadowDepth - imgRect.Width / 2, imgRect.Bottom + shadowDepth - imgRect.Width / 2 - diff / 2 );

						g.FillRectangle( pgbleft, rectleft );
						g.TranslateTransform( 0, -( imgRect.Height - imgRect.Width ) + diff );
						g.RotateTransform( 180 );

						g.FillRectangle( pgbleft, rectleft );

						g.Restore( gs );

						// dispose
						pgbleft.Dispose();
					}
				}

				// bottom
				if ( 2 * shadowDepth < imgRect.Height && 2 * shadowDepth < imgRect.Width )
				{
					// Example: a 100x40 image with depth 6 gives a strip from Left+12, 88 wide and
					// 7 high, starting one pixel above Bottom.
					Rectangle rectBottom = new Rectangle( imgRect.Left + 2 * shadowDepth,
						imgRect.Bottom - 1,
						imgRect.Width - 2 * shadowDepth,
						shadowDepth + 1 );

					LinearGradientBrush lgb = new LinearGradientBrush( rectBottom, origStartColor, origEndColor, LinearGradientMode.Vertical );
					g.FillRectangle( lgb, rectBottom );
					lgb.Dispose();
				}
				else if ( 2 * shadowDepth >= imgRect.Height )
				{
					// This mirrors the narrow right-hand case with width and height swapped: two
					// half strips, then rounded ends at the right and left.
					int diff = 2 * shadowDepth - imgRect.Height;
					fDrawFinalCorners = true;

					RectangleF rectBottomTop = new RectangleF( imgRect.Left + imgRect.Height / 2 + shadowDepth + diff / 2,
						imgRect.Bottom + shadowDepth - imgRect.Height / 2 - 0.5f,
						imgRect.Width - imgRect.Height - diff,
						imgRect.Height / 2 + 0.5f );

					LinearGradientBrush lgb = new LinearGradientBrush( rectBottomTop, origStartColor, origEndColor, LinearGradientMode.Vertical );
					g.FillRectangle( lgb, rectBottomTop );
					lgb.Dispose();

					// same for the end half
					rectBottomTop.Offset( 0, -imgRect.Height / 2 );

					lgb = new LinearGradientBrush( rectBottomTop, origEndColor, origStartColor, LinearGradientMode.Vertical );
					g.FillRectangle( lgb, rectBottomTop );
					lgb.Dispose();

					// now bottom right corner
					Rectangle rectSeedBottom = new Rectangle( -imgRect.Height / 2 + 1, // to the left end
						-imgRect.Height / 2 + 1,  // up the half
						imgRect.Height + 1 + diff / 2, // draw by 1 pixel more to fix antialiasing artefacts due to seed point
						imgRect.Height + 1 ); // stop drawing above the corner

					Rectangle rectBottom = new Rectangle( 0, // start drawing by one pixel to the left of left 
						-imgRect.Height / 2 + 1, // up the half
						imgRect.Height / 2 + 1 + diff / 2, // same as above
						imgRect.Height + 1 ); // same as above

					using ( GraphicsPath path = new GraphicsPath() )
					{
						path.AddEllipse( rectSeedBottom );

						PathGradientBrush pgbBottom = new PathGradientBrush( path );
						pgbBottom.CenterPoint = new Point( -1, -1 ); // top left corner of seed
						pgbBottom.CenterColor = origStartColor;
						pgbBottom.SurroundColors = new Color[] { origEndColor };

						GraphicsState gs = g.Save();

						g.TranslateTransform( imgRect.Right + shadowDepth - imgRect.Height / 2 - diff / 2, imgRect.Bottom + shadowDepth - imgRect.Height / 2 );

						g.FillRectangle( pgbBottom, rectBottom );
						g.TranslateTransform( -( imgRect.Width - imgRect.Height ) + diff, 0 );
						g.RotateTransform( 180 );

						g.FillRectangle( pgbBottom, rectBottom );

						g.Restore( gs );

						// dispose
						pgbBottom.Dispose();
					}
				}

				// Corner pieces are drawn only when both edges used straight strips. The narrow
				// branches draw their own rounded ends.
				if ( false == fDrawFinalCorners )
				{
					// bottom right corner
					RectangleF rectSeedBottomRight = new RectangleF( -( shadowDepth + 0.5f ), // x val for left of seed 
						-( shadowDepth + 0.5f ), // y val for top of seed
						2 * shadowDepth + 0.5f, // radius for seed is 2 * shadowDepth
						2 * shadowDepth + 0.5f ); // radius for seed is 2 * shadowDepth

					Rectangle rectBottomRight = new Rectangle( 0,  // to the left end
						0, // start drawing below the corner
						(int)shadowDepth,  // set width as shadowDepth
						(int)shadowDepth ); // set height as shadowDepth

					using ( GraphicsPath path = new GraphicsPath() )
					{
						path.AddEllipse( rectSeedBottomRight );

						PathGradientBrush pgbBottomRight = new PathGradientBrush( path );
						pgbBottomRight.CenterPoint = new Point( -1, -1 ); // top left corner of seed
						pgbBottomRight.CenterColor = origStartColor;
						pgbBottomRight.SurroundColors = new Color[] { origEndColor };

						GraphicsState gs = g.Save();

						// The same quarter-circle brush is placed at three spots: the bottom-right
						// corner, rotated -90 degrees at the top of the right strip, and rotated
						// 90 degrees at the start of the bottom strip.
						g.TranslateTransform( imgRect.Right, imgRect.Bottom );

						g.FillRectangle( pgbBottomRight, rectBottomRight );
						g.TranslateTransform( 0, -( imgRect.Height - 2 * shadowDepth ) );
						g.RotateTransform( -90 );

						g.FillRectangle( pgbBottomRight, rectBottomRight );

						g.Restore( gs );
						// now the other corner
						gs = g.Save();

						g.TranslateTransform( imgRect.Left + 2 * shadowDepth, imgRect.Bottom );
						g.RotateTransform( 90 );

						g.FillRectangle( pgbBottomRight, rectBottomRight );

						g.Restore( gs );
						// Dispose
						pgbBottomRight.Dispose();

					}
				} // bottom right corner	            
			}

			// this prevents the poped button to be drawn outside the
			// parent's region
			if ( null != origClipRegion )
			{
				// g.Clip returned a copy, so the saved region can be disposed once it has been put
				// back.
				g.Clip = origClipRegion;

				origClipRegion.Dispose();
			}
		}

		#endregion // DrawBorderShadow
		

		#region CreateDisabledImage
		/// <summary>
		/// Creates a images that is disabled
		/// </summary>
		/// <param name="original">Original image</param>
		/// <param name="backColor">Background color</param>
		/// <returns>Disabled image</returns>
		public static Image CreateDisabledImage( Image original, Color backColor )
		{
			return DrawUtility.CreateDisabledImage( original, backColor, null );
		}

		/// <summary>
		/// Creates an images that is disabled
		/// </summary>
		/// <param name="original">Original image</param>
		/// <param name="backColor">Background color</param>
		/// <param name="imgAttributes">Image attributes</param>
		/// <returns>Disabled image</returns>
        public static Image CreateDisabledImage(Image original, Color backColor, ImageAttributes imgAttributes)
        {
			if ( original == null)
				return null;

			// The result is a new bitmap of the same size that the caller owns. An Empty backColor
			// is treated as Transparent.
			Bitmap bmp = new Bitmap( original.Width, original.Height );
			Graphics g = Graphics.FromImage( bmp );

			Color c = backColor.IsEmpty ? Color.Transparent : backColor;

			if ( null != imgAttributes )
			{
				// The attributes are baked into a temporary copy first, because DrawImageDisabled
				// takes no attributes.
				Image img = CopyImage( original, imgAttributes );

				ControlPaint.DrawImageDisabled( g, 
					img, 
					0, 0,
					c );

				img.Dispose();
			}
			else
				ControlPaint.DrawImageDisabled( g, 
					original, 
					0, 0,
					c );
			
			g.Dispose();

			return bmp;
		}
		#endregion // CreateDisabledImage

		#region CopyImage

		/// <summary>
		/// Creates a copy of an existing image and optionally applies ImageAttributes.
		/// </summary>
		/// <param name="original">Image to be copied.</param>
		/// <param name="imgAttributes">Optional. ImageAttributes that may be applied to the image.</param>
		/// <returns></returns>
		public static Image CopyImage( Image original, ImageAttributes imgAttributes )
		{
			Size size = original.Size;

			// The copy is a new bitmap the same size as the original, owned by the caller.
			Bitmap bmp = new Bitmap( size.Width, size.Height );

			Graphics g = Graphics.FromImage( bmp );

			g.DrawImage( original, new Rectangle( Point.Empty, size ), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, imgAttributes );

			g.Dispose();

			return bmp;
		}

		#endregion // CopyImage

		#region CreateShadowImage

		/// <summary>
		/// Creates an image with a shadow from a specified image.
		/// </summary>
		/// <param name="original">Image from which the new image will be created.</param>
		/// <param name="backColor">Color to use as the background when creation the 'shadow'.</param>
		/// <param name="imgAttributes">Optional. ImageAttributes that may be applied to the image.</param>
		/// <returns></returns>
		public static Image CreateShadowImage( Image original, Color backColor, ImageAttributes imgAttributes )
		{
			if ( original == null )
				return null;

			Size size = original.Size;
			Size orignalSize = size;
			// The canvas grows by 2 pixels each way. Example: 16x16 becomes 18x18.
			size.Width += 2;
			size.Height += 2;

			Bitmap bmpShadow = new Bitmap( size.Width, size.Height );
			Graphics g = Graphics.FromImage( bmpShadow );
			Color c = backColor.IsEmpty ? Color.Transparent : backColor;

			if ( null != imgAttributes )
			{
				Image img = CopyImage( original, imgAttributes );

				ControlPaint.DrawImageDisabled( g, 
					img,
					2, 2,
					c );

				if ( null != img )
					img.Dispose();
			}
			else
				ControlPaint.DrawImageDisabled( g, 
					original,
					2, 2,
					c );

			// The original is drawn at 0,0 over the greyed copy at 2,2, so only a 2-pixel band at
			// the right and bottom stays visible as the shadow.
			g.DrawImage( original,
				new Rectangle( Point.Empty, orignalSize ),
				0, 0,
				orignalSize.Width, orignalSize.Height,
				GraphicsUnit.Pixel,
				imgAttributes );

			g.Dispose();

			return bmpShadow;
		}

		#endregion // CreateShadowImage

		#region CreateScaledImage

		/// <summary>
		/// Creates a new image based on an existing image and scaled to the dimensions 
		/// specified.
		/// </summary>
		/// <param name="original">Image from which to derive the new image.</param>
		/// <param name="destinationSize">Destination dimensions</param>
		/// <param name="srcRect"></param>
		/// <returns></returns>
		public static Image CreateScaledImage( Image original,
			Size destinationSize, Rectangle srcRect )
		{
			if ( original == null )
				return null;

			// A zero or negative target size returns null, not an empty image.
			if ( destinationSize.Width <= 0 || destinationSize.Height <= 0 )
				return null;

			Rectangle origRect = new Rectangle( Point.Empty, original.Size );

			// srcRect is cut to the image. Example: (16,0,32,32) on a 32x32 image becomes
			// (16,0,16,32). A rectangle entirely outside the image returns null.
			origRect.Intersect( srcRect );

			if ( origRect.Width == 0 || origRect.Height == 0 )
				return null;

			// create new rect

			Image img = new Bitmap( original, destinationSize );
			Rectangle destRect = new Rectangle( Point.Empty, destinationSize );
			Graphics g = Graphics.FromImage( img );

			// The Bitmap constructor already holds the whole original scaled to destinationSize.
			// This draws the srcRect part over it, stretched to the same size.
			g.DrawImage( original, destRect, origRect.X, origRect.Y, origRect.Width, origRect.Height, GraphicsUnit.Pixel );

			g.Dispose();

			return img;
		}

		#endregion // CreateScaledImage

		#region GetAlphaLevel

		/// <summary>
		/// Returns the alpha level based on an <see cref="Alpha"/> value, an <see cref="AlphaBlendMode"/>, and an alpha level.
		/// </summary>
		/// <param name="mode">Specifies what type of alpha blending should be applied.</param>
		/// <param name="alpha">Specifies what alpha value should be associated with an element.</param>
		/// <param name="alphaLevel">Value ,defining the level of transparency to use for the reader,
		/// between 0 (transparent) and 255(opaque).</param>
		/// <returns>An alpha value that can be directly applied to the alpha channel of a color, between 0 (transparent) and 255 (opaque).</returns>
		public static short GetAlphaLevel( AlphaBlendMode mode, Alpha alpha, short alphaLevel )
		{
			// if the alpha instructions are explicit then just return the explicit level
			switch ( alpha )
			{
				// An explicit Opaque or Transparent setting wins over the blend mode and the
				// level.
				case Alpha.Opaque:
					return 255;

				case Alpha.Transparent:
					return 0;

				default:
					break;
			}

			// if the blend mode is optimized use full opaque 
			if ( mode == AlphaBlendMode.Optimized )
				return 255;

			// if the blend mode is standard use full opaque
			if ( AlphaBlendMode.Standard == mode )
				return 255;

			// Zero or negative levels mean fully opaque, not transparent.
			return alphaLevel > 0 ? alphaLevel : (short)255;
		}

		#endregion // GetAlphaLevel

		#endregion // Private Members

		#region GetNearestColor

		/// <summary>
		/// Returns the nearest colour the graphics can show. Off Windows the colour is shown
		/// as it is (Mono's Graphics.GetNearestColor returns transparent black there).
		/// </summary>
		internal static Color GetNearestColor( Graphics graphics, Color color )
		{
			if ( !NativeWindowMethods.IsWindows )
				return color;

			return graphics.GetNearestColor( color );
		}

		#endregion // GetNearestColor

		#region ScrollControl

		/// <summary>
		/// Stands in for a bit-copying scroll: no pixels are moved. The whole scroll rectangle
		/// within the clip rectangle is returned in updateRect as the area to redraw and, where
		/// asked, invalidated (with the child controls when scrollChildren is true; they are not
		/// moved). eraseBackground and smoothScrollAmount are not used.
		/// </summary>
		/// <returns>1 when nothing is to be redrawn, else 2 (a simple region).</returns>
		internal static int ScrollControl( UltraControlBase control, int xAmount, int yAmount,
			Rectangle scrollRect, Rectangle clipRect, ref Rectangle updateRect,
			bool eraseBackground, bool invalidate, bool scrollChildren, short smoothScrollAmount )
		{
			// An empty clipRect means no clipping. Example: scroll 0..100 with clip 50..150 gives
			// 50..100.
			Rectangle area = clipRect.IsEmpty ? scrollRect : Rectangle.Intersect( scrollRect, clipRect );

			updateRect = area;

			// updateRect is set even when 1 is returned. Zero amounts invalidate nothing.
			if ( area.IsEmpty || ( 0 == xAmount && 0 == yAmount ) )
				return 1;

			if ( invalidate )
				control.Invalidate( area, scrollChildren );

			return 2;
		}

		#endregion // ScrollControl
	}
}
