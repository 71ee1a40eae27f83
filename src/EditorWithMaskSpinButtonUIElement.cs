using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	#region EditorWithMaskSpinButtonUIElement

	/// <summary>
	/// UIElement to correspond to SpinButton which has scrollbar inside with up and down buttons.
	/// </summary>
	internal class EditorWithMaskSpinButtonUIElement : UIElement
	{
		/// <summary>
		/// Both buttons are rebuilt by ResetSpinButtons, so other code should not keep references
		/// to them across a reset.
		/// </summary>
		private EditorWithMaskSpinScrollButtonUIElement buttonInc = null;
		private EditorWithMaskSpinScrollButtonUIElement buttonDec = null;

		/// <summary>
		/// Set once in the constructor before the first ResetSpinButtons call, which hands them to
		/// each new button. Changing them later has no effect until ResetSpinButtons runs again.
		/// </summary>
		private int autoRepeatDelay;
		private int initialDelay;

		/// <summary>
		/// Created lazily and reused, so the same delegate instance is attached in ResetSpinButtons
		/// and detached there on the next reset.
		/// </summary>
		private UIElementEventHandler uiElementEventHandler = null;
		
		/// <summary>
		/// Constructor. Constructs a new instance of EditorWithMaskSpinButtonUIElement.
		/// </summary>
		/// <param name="parent">The parent UIElement</param>
		internal EditorWithMaskSpinButtonUIElement( UIElement parent ) : base( parent )
		{
			this.initialDelay = 750;
			this.autoRepeatDelay = 150;
			
			// Must come after the delay fields are set, because the buttons are constructed with
			// them.
			this.ResetSpinButtons( );
		}
		
		/// <summary>
		/// Internal function to recreate the spin buttons.
		/// </summary>
		internal void ResetSpinButtons( )
		{
			// Detach before disposing, so a replaced button can no longer route clicks into
			// OnElementClick.
			if ( null != this.buttonDec )
			{
				this.buttonDec.ElementClick -= this.ElementClickHandler;
				this.buttonDec.Dispose();
			}

			if ( null != this.buttonInc )
			{
				this.buttonInc.ElementClick -= this.ElementClickHandler;
				this.buttonInc.Dispose();
			}

			this.buttonInc = new EditorWithMaskSpinScrollButtonUIElement( this, ScrollButton.Up, this.autoRepeatDelay, this.initialDelay);
			this.buttonDec = new EditorWithMaskSpinScrollButtonUIElement( this, ScrollButton.Down, this.autoRepeatDelay , this.initialDelay );
			this.buttonInc.Enabled = CanSpin( this.buttonInc.Direction );
			this.buttonDec.Enabled = CanSpin( this.buttonDec.Direction );

			this.buttonInc.ElementClick += ElementClickHandler;
			this.buttonDec.ElementClick += ElementClickHandler;
		}

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement)this.GetAncestor( typeof( Infragistics.Win.EditorWithMaskEmbeddableUIElement ) );
			}
		}

		/// <summary>
		/// With EditInfo, the editor decides. Without EditInfo, spinning is allowed whenever the
		/// owner is enabled. With no EditorWithMaskEmbeddableUIElement ancestor, it always returns
		/// false.
		/// </summary>
		internal bool CanSpin( ScrollButton direction )
		{
			if ( null != this.MaskedEditEmbeddableElement
				&& null != this.MaskedEditEmbeddableElement.EditInfo )
			{
				// Up and Right mean increment. Down, Left and any other value mean decrement.
				bool	isUp	=	direction == ScrollButton.Down
					? false 
					: direction == ScrollButton.Up
					? true 
					: direction == ScrollButton.Left
					? false
					: direction == ScrollButton.Right
					? true
					: false;
				return MaskedEditEmbeddableElement.EditInfo.CanSpin( isUp );
			}
			else if ( null != this.MaskedEditEmbeddableElement )
			{
				if ( ! this.MaskedEditEmbeddableElement.Owner.IsEnabled( this.MaskedEditEmbeddableElement.OwnerContext ) )
					return false;

				return true;
			}
			return false;
		}

		/// <summary>
		/// Internal property to get the Button Style.
		/// </summary>
		internal UIElementButtonStyle ButtonStyle
		{
			get
			{
				if ( null == this.MaskedEditEmbeddableElement )
					return UIElementButtonStyle.Button;

				EmbeddableEditorBase editor					= this.MaskedEditEmbeddableElement.Editor;
				EmbeddableEditorOwnerBase owner				= this.MaskedEditEmbeddableElement.Owner;
				object ownerContext							= this.MaskedEditEmbeddableElement.OwnerContext;
				UIElementButtonStyle style					= UIElementButtonStyle.Button;
				
				if ( null == editor || null == owner )
					return style;

				EmbeddableElementDisplayStyle displayStyle	= this.MaskedEditEmbeddableElement.DisplayStyle;

				style = UIElementButtonStyle.Button;

				// Only the Standard style asks the owner, falling back to Button when the owner
				// supplies none. The Office styles are always Borderless.
				if( EmbeddableElementDisplayStyle.Standard == displayStyle )
				{
					if ( ! owner.GetButtonStyle( ownerContext, out style ) )
						style = UIElementButtonStyle.Button;
				}
				else if ( EmbeddableElementDisplayStyle.Office2000 == displayStyle )
				{
					style = UIElementButtonStyle.Borderless;
				}
				else if ( EmbeddableElementDisplayStyle.OfficeXP == displayStyle ||
					EmbeddableElementDisplayStyle.Office2003 == displayStyle )
				{
					style = UIElementButtonStyle.Borderless; //XP
				}

				return style;
			}
		}

		/// <summary>
		/// Overridden. Returns the border style to use around the buttons.
		/// </summary>
		/// <remarks>
		/// <p class="body">Border of the entire spin button does need an outside border. Only
		/// the in dividual buttons need to have borders.</p>
		/// </remarks>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}


		/// <summary>
		/// Overridden. Positions the child elements.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Children are cleared and re-added on every layout, so the two buttons are the only
			// children, increment first.
			this.ChildElements.Clear();

			// Take off the borders, the SpinButton control takes it off and also
			// it should do a DeflateRect with 1, something like that.
			//
			Rectangle rect = this.RectInsideBorders;
			UIElementButtonStyle style = this.ButtonStyle;

			// if we have flat borders, then we need to re-span buttons by
			// one pixel on each side to account for the missing border
			// but only if we are drawing a single button versus two.
			//
			EditorWithMaskEmbeddableUIElement ownerEditorElement = 
				this.Parent as EditorWithMaskEmbeddableUIElement;

			bool viewingFlatBorders = false;

			// Only the direct parent is checked, not any ancestor, and only for the Flat style.
			if( null != ownerEditorElement && UIElementButtonStyle.Flat == style )
			{
				UIElementBorderStyle borderStyle = ownerEditorElement.BorderStyle;

				// If the border style is dashed, dotted or solid, then spread the
				// buttons so that they span the whole area of the
				// SpinButtonUIElement.
				//
				if ( borderStyle == UIElementBorderStyle.Dashed ||
					borderStyle == UIElementBorderStyle.Dotted || 
					borderStyle == UIElementBorderStyle.Solid   )
				{
					// This shifts the rectangle one pixel toward the side the buttons sit on.
					// Width is unchanged, so it moves rather than widens.
					if ( SpinButtonDisplayStyle.OnLeft == ownerEditorElement.MaskedEdit.SpinButtonDisplayStyle )
						rect.X--;
					else
						rect.X++;

					// Inflate vertically.
					//
					rect.Y--;
					// because we spread the button on top, we need to adjust the height by 2 instead of 1.
					rect.Height += 2;

					viewingFlatBorders = true;
				}
			}


			// Integer division gives the odd pixel to the decrement button. For example, height 21
			// gives increment 10 and decrement 11. With the one-pixel gap below, decrement gets
			// 10.
			int height = rect.Height / 2;

			this.buttonInc.Rect = new Rectangle( rect.X, rect.Y, rect.Width, height );

			int decTopBorderPlacement = rect.Y + height;

			if( style == UIElementButtonStyle.Borderless ||
				viewingFlatBorders )
			{
				// Leaves a one-pixel row between the two buttons for borderless or spread-flat
				// layouts.
				decTopBorderPlacement++;
			}

			// The clamp keeps the decrement height at zero rather than negative on very short
			// rectangles. For example, height 1 gives half 0, top Y+1 and height 0.
			rect.Height = Math.Max( 0, rect.Bottom - decTopBorderPlacement );

			rect.Y = decTopBorderPlacement;

			this.buttonDec.Rect = rect;

			// initialize both buttons since we can have both enabled 
			//
			this.buttonDec.Enabled = CanSpin( this.buttonDec.Direction );
			// Recomputed on each layout because the value, and so the spin limits, may have
			// changed since the buttons were created.
			this.buttonInc.Enabled = CanSpin( this.buttonInc.Direction );

			this.ChildElements.Add( this.buttonInc );
			this.ChildElements.Add( this.buttonDec );
		}

		/// <summary>
		/// Event Handlers
		/// </summary>
		private UIElementEventHandler ElementClickHandler
		{
			get
			{
				if ( null == uiElementEventHandler )
				{
					uiElementEventHandler = new UIElementEventHandler( this.OnElementClick );
				}

				return uiElementEventHandler;
			}
		}

		/// <summary>
		/// Handles the Element Click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnElementClick( object sender, UIElementEventArgs e ) 
		{
			if ( !( e.Element is EditorWithMaskSpinScrollButtonUIElement ) )
				return;

			EditorWithMaskSpinScrollButtonUIElement button =
				(EditorWithMaskSpinScrollButtonUIElement)e.Element;

			// A spin can reach or leave a limit, so both buttons are re-evaluated after every
			// click.
			this.SpinButtonClick( button.Direction );

			if ( null != this.buttonDec )
				this.buttonDec.Enabled = CanSpin( this.buttonDec.Direction );

			if ( null != this.buttonInc )
				this.buttonInc.Enabled = CanSpin( this.buttonInc.Direction );
		}

		private void SpinButtonClick( ScrollButton direction )
		{
			if ( null != this.MaskedEditEmbeddableElement
				&& null != this.MaskedEditEmbeddableElement.EditInfo )
			{
				bool isUp = direction == ScrollButton.Down
					? false 
					: direction == ScrollButton.Up
					? true 
					: direction == ScrollButton.Left
					? false
					: direction == ScrollButton.Right
					? true
					: false;
				// Button clicks are reported as non-wheel spins.
				bool wheel = false;

				this.MaskedEditEmbeddableElement.EditInfo.Spin( isUp, wheel, true );
			}
		}
	}

	#endregion // EditorWithMaskSpinButtonUIElement
}
