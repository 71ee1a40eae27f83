using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Shared;

namespace Infragistics.Win
{    
	/// <summary>
	/// A class used to reference the themed scrollbar element.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class provides visual style information for drawing scrollbar elements.  The class can be queried for the 'state' an element is in (depending on UI action) and can be used to invoke themed scrollbar specific, visual style aware API's.</para>
	/// <para class="body">An instance of the ThemedScrollBar class can be obtained through the public properties on Infragistics controls that use it (ThemedScrollBar on UltraGrid and ThemedUltraScrollBar on ultraComboEditor, for example).  Only one instance of ThemedScrollBar is stored per <see cref="ControlUIElementBase"/> object.  Additionally, for optimization, Infragistics uses the Native APIs as a 'shortcut' to calculate whether or not a 'theme' has been applied - and will return null if there is no theme currently applied.  This can be true either if the user has explicily elected not to use visual style technology (through a call to Application.EnableVisualStyles()) or if the user has explicitly switched the theme to 'Windows Classic'.  The Border Visual Style control in your development enviroment can be used to verify if the theme is applied.</para>
	/// 
	/// </remarks>
	public class ThemedScrollBar : ThemeItemBase
	{
		// Scrollbar states.
		//
		private const int SCROLLNORMAL = 1;
		/// <summary>
		/// States 1-4 are also the base of the arrow-button states. DrawScrollButton adds an offset
		/// of 4, 8 or 12 per direction, so these values must stay 1 to 4.
		/// </summary>
		private const int SCROLLHOT = 2;
		private const int SCROLLPRESSED = 3;
		private const int SCROLLINACTIVE = 4;

		// Scrollbar parts.
		//
		private const int SBP_ARROWBTN = 1;
		private const int SBP_THUMBBTNHORZ = 2;
		private const int SBP_THUMBBTNVERT = 3;
		private const int SBP_LOWERTRACKHORZ = 4;
		private const int SBP_UPPERTRACKHORZ = 5;
		private const int SBP_LOWERTRACKVERT = 6;
		private const int SBP_UPPERTRACKVERT = 7;
		private const int SBP_GRIPPERHORZ = 8;
		private const int SBP_GRIPPERVERT = 9;
		private const int SBP_SIZEBOX = 10;

		// Size box states.
		//
		private const int SZB_RIGHTALIGN = 1;
		/// <summary>
		/// Size box state ids, chosen by DrawSizeBox from its left argument.
		/// </summary>
		private const int SZB_LEFTALIGN = 2;

		/// <summary>
		/// Uses the "SCROLLBAR" visual-style class. The handle is opened on first use.
		/// </summary>
		internal ThemedScrollBar() : base( "SCROLLBAR" )
		{
		}

		/// <summary>
		/// Inactive wins over pressed, pressed over hot, and hot over normal. Pressed requires
		/// every bit of MouseDownAndOver to be set.
		/// </summary>
		private int ScrollStateFromButtonState( UIElementButtonState buttonState )
		{
			int result = 0;

			// One of the scroll states is based upon what the mouse is
			// doing.
			//
			if ( (buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive )
				result = SCROLLINACTIVE;
			else
				if ( (buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver )
				result = SCROLLPRESSED;
			else
				if ( (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver )
				result = SCROLLHOT;
			else
				result = SCROLLNORMAL;
			return result;
		}

		/// <summary>
		/// Draws a theme scrollbutton in the specified orientation using the specified parameters.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeBackground() native method.  It shouldn't be used unless you intend on drawing a scrollbutton from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="mkBtsln=igWin_Br_VS_Theming_Support">Introduction Topic</a>.</para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="rect">The rectangle in which to draw the scroll thumb.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="direction">The direction of the scroll thumb button to draw (left, right, etc.)</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <param name="buttonState">UIElementButtonState describing the current state of the scroll button.</param>
		/// <returns>True if this API succeeds, false otherwise.</returns>
		public bool DrawScrollButton( 
			System.Windows.Forms.ScrollButton direction,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect,
			UIElementButtonState buttonState )
		{
			// First compute the state.
			//
			int state = 0;
			// Same precedence as ScrollStateFromButtonState, which gives 1 to 4 before the
			// direction offset is added.
			if ( (buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive )
				state = SCROLLINACTIVE;
			else
				if ( (buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver ) 
				state = SCROLLPRESSED;
			else
				if ( (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver )
				state = SCROLLHOT;
			else
				state = SCROLLNORMAL;

			// Then the direction.  The up direction uses the first group of
			// arrow states, so it doesn't add to the state.
			//
			if ( direction == System.Windows.Forms.ScrollButton.Down )
				state += 4;
			else 
				if ( direction == System.Windows.Forms.ScrollButton.Left )
				state += 8;
			else 
				if ( direction == System.Windows.Forms.ScrollButton.Right )
				state += 12;

			// Up uses states 1-4, Down 5-8, Left 9-12 and Right 13-16. Any other direction value
			// stays in the Up range. Example: Right while hot is 2 + 12 = 14.
			return this.DrawThemeBackground( ref drawParams, SBP_ARROWBTN, state, rect, clipRect );
		}

		/// <summary>
		/// Draws a theme scroll thumb description using the specified parameters.  
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b>This API is a wrapper around the Visual Style API's DrawThemeBackground() native method.  It shouldn't be used unless you intend on drawing a scrollbar thumb from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.</para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="orientation">The orientation the scroll thumb being drawn.</param>
		/// <param name="rect">The rectangle in which to draw the scroll thumb.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <param name="buttonState">UIElementButtonState describing the current state of the scroll button.</param>
		/// <returns>True if this API succeeds, false otherwise.</returns>
		public bool DrawScrollThumb( 
			System.Windows.Forms.Orientation orientation, 
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect,
			UIElementButtonState buttonState )
		{
			return this.DrawScrollThumb( orientation, ref drawParams, rect, clipRect, buttonState, true );
		}

		/// <summary>
		/// Draws a theme scroll thumb description using the specified parameters.  
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b>This API is a wrapper around the Visual Style API's DrawThemeBackground() native method.  It shouldn't be used unless you intend on drawing a scrollbar thumb from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.</para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="orientation">The orientation the scroll thumb being drawn.</param>
		/// <param name="rect">The rectangle in which to draw the scroll thumb.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <param name="buttonState">UIElementButtonState describing the current state of the scroll button.</param>
		/// <param name="drawThumbGrip">Whether or not to draw the thumb grip in the thumb if it is large enough.</param>
		/// <returns>True if this API succeeds, false otherwise.</returns>
		public bool DrawScrollThumb( 
			System.Windows.Forms.Orientation orientation, 
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect,
			UIElementButtonState buttonState,
			bool drawThumbGrip )
		{
			int gripStateId, thumbStateId, state;
			// The thumb treats MouseDown alone as pressed, while arrows and tracks need every bit
			// of MouseDownAndOver. So the thumb stays pressed whenever MouseDown is set, even
			// without MouseOver.
			if ( (buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive )
				state = SCROLLINACTIVE;
			else
				if ( (buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown )
				state = SCROLLPRESSED;
			else
				if ( (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver )
				state = SCROLLHOT;
			else
				state = SCROLLNORMAL;

			bool vert = orientation == System.Windows.Forms.Orientation.Vertical;
			if ( vert )
			{
				// These values go into DrawThemeBackground's part argument, with state as the
				// state.
				gripStateId = SBP_GRIPPERVERT;
				thumbStateId = SBP_THUMBBTNVERT;
			}
			else
			{
				gripStateId = SBP_GRIPPERHORZ;
				thumbStateId = SBP_THUMBBTNHORZ;
			}
			// The grip is drawn only after the thumb succeeds, over the same rect and clip with
			// the same state. The result is true once the thumb is drawn, whatever the grip call
			// returns.
			if ( this.DrawThemeBackground( ref drawParams, 
				thumbStateId,
				state, 
				rect, 
				clipRect ) )
			{
				// Thumb length along the scroll direction: height when vertical, width when
				// horizontal. With the default of 17, a vertical thumb 16 high gets no grip.
				int gripDimension = vert ? rect.Height : rect.Width;
				if ( drawThumbGrip && gripDimension >= this.MinimumThumbGripSize )
				{
					this.DrawThemeBackground( ref drawParams, 
						gripStateId,
						state, 
						rect, 
						clipRect );
				}
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Gets or sets the threashold below which the theme-defined thumb grip will not be drawn.
		/// </summary>
		/// <remarks>
		/// <para class="body"> This property controls whether or not the image which nominally is drawn representing the thumb grip of the ScrollBar should be shown or not.</para>
		/// </remarks>
		/// <value>
		/// <para class="note"><b>Note:</b> This property is dynamically resolved by the Visual Style, so if the parent control's scrollbar orientation is <b>Horizontal</b>, the height will be used in any size calculations.</para>
		/// </value>
		public Int32 MinimumThumbGripSize
		{
			get
			{
				return minThumbGripSize;
			}

			set
			{
				if ( value == minThumbGripSize )
					return;

				// Values below 1 are rejected. The equality check runs first, but the stored value
				// is always at least 1, so it cannot let an invalid value through.
				if ( value < 1 )
					throw new ArgumentOutOfRangeException( SR.GetString( "LE_ArgumentOutOfRangeException_132" ) );

				minThumbGripSize = value;
			}
		}
		/// <summary>
		/// Default threshold, compared against the thumb length in rect units.
		/// </summary>
		private int minThumbGripSize = 17;

		/// <summary>
		/// Draws a theme scroll track description using the specified parameters.  
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeBackground() native method.  It shouldn't be used unless you intend on drawing a scrollbar track from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.</para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="orientation">The orientation the scroll track being drawn.</param>
		/// <param name="rect">The rectangle in which to draw the scroll thumb.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <param name="buttonState">UIElementButtonState describing the current state of the scroll button.</param>
		/// <param name="topLeft">Whether this is the top left track (in the case of a vertical scrollbar, this means it is the top track, in the case of a horizontal scrollbar, this means it is the track hte the left of the thumb).</param>
		/// <returns>True if this API succeeds, false otherwise.</returns>
		public bool DrawScrollTrack( 
			System.Windows.Forms.Orientation orientation, 
			bool topLeft,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect,
			UIElementButtonState buttonState )
		{
			// First compute the state.
			//
			int state = this.ScrollStateFromButtonState( buttonState ); 
			
			int part;
			if ( orientation == System.Windows.Forms.Orientation.Horizontal )
			{
				// topLeft selects the UPPERTRACK part, otherwise the LOWERTRACK part. The same
				// rule applies to both orientations.
				part = topLeft 
					? SBP_UPPERTRACKHORZ 
					: SBP_LOWERTRACKHORZ;
			}
			else
			{
				part = topLeft
					? SBP_UPPERTRACKVERT 
					: SBP_LOWERTRACKVERT;
			}

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}

		/// <summary>
		/// Draws a theme sizebox using the specified parameters.  
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This API is a wrapper around the Visual Style API's DrawThemeBackground() native method.  It shouldn't be used unless you intend on drawing a scrollbar sizebox from an external UI element's DrawBackground() method.  Please take a look at the <a href="mkHowArticleName=WhatsNew_NetFramework20_VisualStyles">'How-To: Use the new Grid Element Styles and PropertyPages'</a> topic for more information on the UI Element Styling options made available in 7.3 (including theming).  Visual Style theming (ability to invoke visual style specific GDI API's) in Infragistics WinForms controls can also be found in the <a href="igWin_Br_VS_Theming_Support">Introduction Topic</a>.</para>
		/// </remarks>
		/// <param name="drawParams">The DrawParams of the parent UI element.</param>
		/// <param name="left">Whether the size box is the left or the right.</param>
		/// <param name="rect">The rectangle in which to draw the scroll thumb.  Must be the original rectangle and not a transformed version, even if the Interface call BeginLogicalDraw() has been invoked on DrawParams.  Infragistics will internally take care of the appropriate transformation when using this API.</param>
		/// <param name="clipRect">The region in which to draw the item.</param>
		/// <returns>True if this API succeeds, false otherwise.</returns>
		public bool DrawSizeBox( 
			bool left,
			ref UIElementDrawParams drawParams,
			Rectangle rect,
			Rectangle clipRect )
		{
			// First compute the state.
			//
			int part = SBP_SIZEBOX;
			// left selects the left-aligned size box state, otherwise the right-aligned one.
			int state = left ? SZB_LEFTALIGN : SZB_RIGHTALIGN;

			return this.DrawThemeBackground( ref drawParams, part, state, rect, clipRect );
		}
	}
}
