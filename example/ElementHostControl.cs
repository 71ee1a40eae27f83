using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Example
{
	/// <summary>
	/// A host control of the caller's own, as a program that draws its own element tree
	/// writes it: its root element holds a scroll bar element over a ScrollBarInfo (the way
	/// TabManager places one) and a splitter that the user drags to size the scroll bar.
	/// </summary>
	public class ElementHostControl : UltraControlBase
	{
		private ElementHostUIElement root;

		public readonly ScrollBarInfo ScrollInfo;
		public int SplitterPosition = 100;

		public ElementHostControl()
		{
			this.ScrollInfo = new ScrollBarInfo( this, Orientation.Horizontal, null );
			this.ScrollInfo.Maximum = 50;
			this.ScrollInfo.LargeChange = 5;
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root || this.root.Disposed )
					this.root = new ElementHostUIElement( this );

				return this.root;
			}
		}

		private class ElementHostUIElement : ControlUIElementBase
		{
			private ElementHostControl host;
			private ScrollBarUIElement scrollBarElement;
			private SplitterUIElement splitterElement;

			public ElementHostUIElement( ElementHostControl host ) : base( host, host )
			{
				this.host = host;
			}

			protected override void PositionChildElements()
			{
				if ( null == this.scrollBarElement )
				{
					this.scrollBarElement = new ScrollBarUIElement( this, this.host.ScrollInfo );
					this.splitterElement = new SplitterUIElement( this, true );
					this.splitterElement.ElementAdjusted += new UIElementAdjustedEventHandler( this.OnSplitterAdjusted );
				}

				Rectangle rect = this.Rect;
				int height = SystemInformation.HorizontalScrollBarHeight;
				int splitterWidth = this.splitterElement.DefaultThickness;

				this.scrollBarElement.Rect = new Rectangle( rect.X, rect.Y, this.host.SplitterPosition, height );
				this.splitterElement.Rect = new Rectangle( rect.X + this.host.SplitterPosition, rect.Y, splitterWidth, rect.Height );

				this.ChildElements.Clear();
				this.ChildElements.Add( this.scrollBarElement );
				this.ChildElements.Add( this.splitterElement );
			}

			// the splitter reports where it was dragged to (and is also reported when placed)
			private void OnSplitterAdjusted( object sender, UIElementAdjustedEventArgs e )
			{
				int position = this.splitterElement.Rect.X - this.Rect.X;

				if ( position != this.host.SplitterPosition )
				{
					this.host.SplitterPosition = position;
					this.DirtyChildElements();
				}
			}
		}
	}
}
