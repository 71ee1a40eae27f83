using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Represents a UI element that represents the client area of the tabs.
	/// </summary>
	public class TabLineUIElement : UIElement
	{
		private TabManager tabManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinTabs.TabLineUIElement">TabLineUIElement</see> class.
		/// </summary>
		/// <param name="parent">The parent element</param>
		/// <param name="tabManager">The associated <see cref="Infragistics.Win.UltraWinTabs.TabManager">TabManager</see>.</param>
		public TabLineUIElement(UIElement parent, TabManager tabManager)
			: base(parent)
		{
			this.Reset(tabManager);
		}


		#region Private Members

		/// <summary>
		/// Falls back to TopLeft when no manager is set. Reset rejects null, so after construction
		/// a manager is always present.
		/// </summary>
		private TabOrientation Orientation
		{
			get
			{
				if (this.tabManager == null)
					return TabOrientation.TopLeft;
				
				return this.tabManager.TabOrientationResolved;
			}
		}

		private TabStyle Style
		{
			get
			{
				return this.tabManager.StyleResolved;
			}
		}

		#endregion // Private Members

		#region Public Methods

		/// <summary>
		/// Resets the UIElement.
		/// </summary>
		/// <param name="tabManager">The associated <see cref="Infragistics.Win.UltraWinTabs.TabManager">TabManager</see>.</param>
		public void Reset(TabManager tabManager)
		{
			// The field is set only here, so a TabLineUIElement always has a non-null manager
			// after construction.
			if (tabManager == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_186"));

			this.tabManager = tabManager;
		}

		#endregion // Public Methods

		#region Protected Methods

		/// <summary>
		/// Draws the borders for the <see cref="Infragistics.Win.UltraWinTabs.TabLineUIElement">TabLineUIElement</see>.
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams">UIElementDrawParams</see> data.</param>
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (this.tabManager == null)
				return;

			UIElement selectedTab = this.GetSelectedTabElement();
			bool isVertical = this.tabManager.IsVerticalTab;
			// The gap in the line comes from the selected tab's ClipRect, but only when the tab
			// overlaps this element. Otherwise Rectangle.Empty is passed, and the line is split
			// only if this element's rect spans the origin.
			Rectangle selectedTabRect = selectedTab != null && this.Rect.IntersectsWith(selectedTab.Rect) 
				? selectedTab.ClipRect 
				: Rectangle.Empty;

			// The default, Default, StateButtons and Wizard styles draw no tab line.
			switch (this.Style)
			{
				default:
					return;
				case TabStyle.Default:
				case TabStyle.StateButtons:
				case TabStyle.Wizard:
					return;

				case TabStyle.VisualStudio:
				{
					Color topBorderColor = drawParams.AppearanceData.BorderColor3DBase;
					if (topBorderColor.IsEmpty)
						topBorderColor = drawParams.AppearanceData.BackColor;

					// A border colour equal to SystemColors.Control selects the NoDash pen type.
					// Any other colour selects the patterned one.
					bool border3DBaseIsControl = topBorderColor == SystemColors.Control;

					Pen pen = null;

					// Top and left orientations use the ButtonFace pen type. Bottom and right use
					// the Control pen type.
					switch (this.Orientation)
					{
						case TabOrientation.TopLeft:
						case TabOrientation.TopRight:
						case TabOrientation.LeftTop:
						case TabOrientation.LeftBottom:
						default:
							pen = drawParams.GetPen(border3DBaseIsControl
								? DrawCache.PenType.Border3DBaseButtonFaceNoDash
								: DrawCache.PenType.Border3DBaseButtonFace, 
								topBorderColor);
							break;
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:
						case TabOrientation.RightTop:
						case TabOrientation.RightBottom:
							pen = drawParams.GetPen(border3DBaseIsControl 
								? DrawCache.PenType.Border3DBaseControlNoDash 
								: DrawCache.PenType.Border3DBaseControl,
								topBorderColor);
							break;
					}					

					this.DrawLine(ref drawParams, pen, this.Orientation, this.Rect, selectedTabRect);
				}
					break;

				case TabStyle.Flat:
				case TabStyle.Excel:
				case TabStyle.PropertyPageFlat:
				case TabStyle.PropertyPage2003:
				{
					Color borderColor = drawParams.AppearanceData.BorderColor;
					if (borderColor.IsEmpty)
						borderColor = drawParams.AppearanceData.ForeColor;

					bool isControl = borderColor == SystemColors.Control;

					Pen pen = drawParams.GetPen(isControl
						? DrawCache.PenType.BorderControlNoDash
						: DrawCache.PenType.BorderWithPattern, 
						borderColor);

					this.DrawLine(ref drawParams, pen, this.Orientation, this.Rect, selectedTabRect);
				}
					break;

				case TabStyle.PropertyPage:
				case TabStyle.PropertyPageSelected:
				{
					Rectangle rect = this.Rect;
					TabOrientation orientation = this.Orientation;
					// Tabs on the top or left come before the client area. The line then runs
					// along this element's bottom or right edge (see the four-argument DrawLine).
					bool isBefore = orientation == TabOrientation.LeftTop
						|| orientation == TabOrientation.LeftBottom
						|| orientation == TabOrientation.TopLeft
						|| orientation == TabOrientation.TopRight;

					Color topBorderColor = drawParams.AppearanceData.BorderColor3DBase;
					if (topBorderColor.IsEmpty)
						topBorderColor = drawParams.AppearanceData.BackColor;

					bool border3DBaseIsControl = topBorderColor == SystemColors.Control;

					Pen drawPen; 
					Pen shadowPen;

					if (isBefore)
					{
						drawPen = drawParams.GetPen(border3DBaseIsControl
							? DrawCache.PenType.Border3DBaseButtonFaceNoDash
							: DrawCache.PenType.Border3DBaseButtonFace,
							topBorderColor);
						shadowPen = drawParams.GetPen(border3DBaseIsControl
							? DrawCache.PenType.Border3DBaseWindowFrameNoDash
							: DrawCache.PenType.Border3DBaseWindowFrame,
							topBorderColor);
					}
					else
					{
						drawPen = drawParams.GetPen(border3DBaseIsControl 
							? DrawCache.PenType.Border3DBaseControlNoDash 
							: DrawCache.PenType.Border3DBaseControl,
							topBorderColor);
						shadowPen = drawParams.GetPen(border3DBaseIsControl 
							? DrawCache.PenType.Border3DBaseButtonShadowNoDash 
							: DrawCache.PenType.Border3DBaseButtonShadow,
							topBorderColor);
					}

					// PropertyPage styles draw a two-pixel edge. For tabs on the top or left, the
					// first line is drawn one pixel back and the second at the normal edge. For
					// TopLeft with Rect.Bottom=30, drawPen goes on y=28 and shadowPen on y=29. For
					// bottom or right tabs, the shadow goes at the normal edge and drawPen one
					// pixel inward. For BottomLeft with Rect.Top=10, shadowPen is on y=10 and
					// drawPen on y=11.
					if (isBefore)
					{
						if (isVertical)
						{
							rect.X--;
						}
						else
						{
							rect.Y--;
						}
					}
				
					if (isBefore)
						this.DrawLine(ref drawParams, drawPen, orientation, rect, selectedTabRect);
					else
						this.DrawLine(ref drawParams, shadowPen, orientation, rect, selectedTabRect);
			
					if (isVertical)
					{
						rect.X++;
					}
					else
					{
						rect.Y++;
					}
				
					if (isBefore)
						this.DrawLine(ref drawParams, shadowPen, orientation, rect, selectedTabRect);
					else
						this.DrawLine(ref drawParams, drawPen, orientation, rect, selectedTabRect);
				}
					break;
			}
		}

		/// <summary>
		/// Draws the edge line with a gap where exclusionRect lies. Along the line, the pieces span
		/// the invalid area rather than the element. For example, with InvalidRect from 0 to 200
		/// and the exclusion from 50 to 120, the pieces cover 0 to 50 and 120 to 200. A side with
		/// no room left draws nothing.
		/// </summary>
		private void DrawLine(ref UIElementDrawParams drawParams, Pen pen, TabOrientation tabOrientation, Rectangle rect, Rectangle exclusionRect)
		{
			if (!rect.IntersectsWith(exclusionRect))
			{
				this.DrawLine(ref drawParams, pen, tabOrientation, rect);
				return;
			}

			switch (tabOrientation)
			{
				case TabOrientation.TopLeft:
				case TabOrientation.TopRight:
				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
				{
					// Draw smaller lines on either side of tab
					rect.X = drawParams.InvalidRect.Left;
					rect.Width = drawParams.InvalidRect.Width;

					if (rect.Left < exclusionRect.Left)
					{
						this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(rect.Left, rect.Top, exclusionRect.Left - rect.Left, rect.Height));
					}
					if (exclusionRect.Right < rect.Right)
					{
						this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(exclusionRect.Right, rect.Top, rect.Right - exclusionRect.Right, rect.Height));
					}
					break;
				}

				default: // TabOrientation.LeftBottom, TabOrientation.LeftTop, TabOrientation.RightBottom, TabOrientation.RightTop
				{
					// Draw shorter lines both above and below the tab
					rect.Y = drawParams.InvalidRect.Y;
					rect.Height = drawParams.InvalidRect.Height;

					if (rect.Top < exclusionRect.Top)
					{
						this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(rect.Left, rect.Top, rect.Width, exclusionRect.Top - rect.Top));
					}
					if (exclusionRect.Bottom < rect.Bottom)
					{
						this.DrawLine(ref drawParams, pen, tabOrientation, new Rectangle(rect.Left, exclusionRect.Bottom, rect.Width, rect.Bottom - exclusionRect.Bottom));
					}

					break;
				}
			}
		}

		/// <summary>
		/// Draws a line for the border of the <see cref="Infragistics.Win.UltraWinTabs.TabLineUIElement">TabLineUIElement</see>.
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams">UIElementDrawParams</see> data.</param>
		/// <param name="pen">The <see cref="System.Drawing.Pen">Pen</see> used for drawing.</param>
		/// <param name="tabOrientation">The <see cref="Infragistics.Win.UltraWinTabs.TabOrientation">TabOrientation</see>.</param>
		/// <param name="rect">The <see cref="System.Drawing.Rectangle">Rectangle</see> along whose edge the line is drawn.</param>
		protected virtual void DrawLine(ref UIElementDrawParams drawParams, Pen pen, TabOrientation tabOrientation, Rectangle rect)
		{
			// Graphics.DrawLine includes both end points, hence Right - 1 and Bottom - 1. A rect
			// at X=0 with Width=100 draws from 0 to 99.
			Graphics graphics = drawParams.Graphics;

			Point p1, p2;
			switch (tabOrientation)
			{
				case TabOrientation.TopLeft:
				case TabOrientation.TopRight:
					p1 = new Point(rect.Left, rect.Bottom - 1);
					p2 = new Point(rect.Right - 1, rect.Bottom - 1);
					break;

				case TabOrientation.BottomLeft:
				case TabOrientation.BottomRight:
					p1 = new Point(rect.Left, rect.Top);
					p2 = new Point(rect.Right - 1, rect.Top);
					break;

				case TabOrientation.RightTop:
				case TabOrientation.RightBottom:
					p1 = new Point(rect.Left, rect.Top);
					p2 = new Point(rect.Left, rect.Bottom - 1);
					break;

				default: // TabOrientation.LeftTop, TabOrientation.LeftBottom
					p1 = new Point(rect.Right - 1, rect.Top);
					p2 = new Point(rect.Right - 1, rect.Bottom - 1);
					break;
			}

			graphics.DrawLine(pen, p1, p2);
		}

		/// <summary>
		/// Draws the background color <see cref="Infragistics.Win.UltraWinTabs.TabLineUIElement">TabLineUIElement</see>.
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams">UIElementDrawParams</see> data.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// do nothing;
		}


		/// <summary>
		/// Draws the ImageBackground for the <see cref="Infragistics.Win.UltraWinTabs.TabLineUIElement">TabLineUIElement</see>.
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams">UIElementDrawParams</see> data.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			// do nothing
		}

		private UIElement GetSelectedTabElement()
		{
			// Returns null when there is no manager or no selected tab.
			if (this.tabManager == null || this.tabManager.SelectedTabItem == null)
				return null;

			return this.tabManager.GetUIElement(this.tabManager.SelectedTabItem);
		}

		/// <summary>
		/// Initializes the appearance of the <see cref="Infragistics.Win.UltraWinTabs.TabLineUIElement">TabLineUIElement</see>.
		/// </summary>
		/// <param name="appearance">An <see cref="Infragistics.Win.AppearanceData">AppearanceData</see> structure used to resolve appearance properties. </param>
		/// <param name="requestedProps">A bitmask of the appearance properties requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // The tab provider resolves the client-area appearance before the base class does.
            TabManager tabManager = this.tabManager;
            if (null != tabManager)
                tabManager.TabProvider.ResolveClientAreaAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion Protected Methods

		#region DrawTheme

		/// <summary>
		/// Indiciates whether this <see cref="UIElement"/> needs to be drawn using the UIElements painting infrastructure instead of using a theme manager delegate
		/// </summary>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			if (this.tabManager == null)
				return false;

			TabStyle actualStyle = this.tabManager.StyleResolved;

			// Only the PropertyPage styles use the theme here. Every other style returns false.
			if (actualStyle != TabStyle.PropertyPage
				&& actualStyle != TabStyle.PropertyPageSelected)
				return false;

			Rectangle rect = this.Rect;
			Rectangle origRect = rect;

			TabOrientation orientation = this.tabManager.TabOrientationResolved;
			switch (orientation)
			{
				case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
					// The pane is drawn larger than the element, reaching 10 pixels toward the
					// client area. For bottom and right tabs it is also shifted back by 9. For
					// example, BottomLeft with Y=100 and Height=4 becomes Y=91 and Height=14,
					// which ends one pixel past the original bottom. The third argument of
					// DrawTabPane limits what is actually painted.
					rect.Height += 10;
					rect.Y -=9;
					break;
				case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
					rect.Height += 10;
					break;
				case TabOrientation.LeftBottom:
				case TabOrientation.LeftTop:
					rect.Width += 10;
					break;
				case TabOrientation.RightBottom:
				case TabOrientation.RightTop:
					rect.Width += 10;
					rect.X -= 9;
					break;
			}

			UIElement selectedElement = this.GetSelectedTabElement();
			
			// The pane is painted in up to two pieces, one on each side of the selected tab, so
			// the theme does not paint over it.
			if (selectedElement != null 			// If there is a selected tab
				&& rect.IntersectsWith(selectedElement.Rect))	// and it intersects the tab we're checking
				// we need to chop this rectangle up to prevent XP themes from drawing
				// inside of the selected tab.
			{
				Rectangle selectRect = selectedElement.Rect;
				bool isVertical = this.tabManager.IsVerticalTab;
				bool retVal = false;

				// Pass 0 paints the piece before the selected tab and pass 1 the piece after it. A
				// piece is skipped when the selected tab touches that end. retVal holds the result
				// of the last piece painted, and stays false if both are skipped.
				for (int i =0; i < 2; i++)
				{
					if (isVertical)
					{
						if (i == 0)
						{
							// rect above the middle
							if (selectRect.Top != rect.Top)
								retVal = XPThemes.Tab.DrawTabPane(ref drawParams, rect, new Rectangle(origRect.X, rect.Top, origRect.Width, selectRect.Top - rect.Top));
						}
						else
						{
							// rect below the middle
							if (selectRect.Bottom != rect.Bottom)
								retVal = XPThemes.Tab.DrawTabPane(ref drawParams, rect, new Rectangle(origRect.X, selectRect.Bottom, origRect.Width, rect.Bottom - selectRect.Bottom + 1));
						}
					}
					else
					{
						if (i == 0)
						{
							// rect left of the middle
							if (selectRect.Left != rect.Left)
								retVal = XPThemes.Tab.DrawTabPane(ref drawParams, rect, new Rectangle(rect.X, origRect.Top, selectRect.Left - rect.Left, origRect.Height));
						}
						else
						{
							// rect right of the middle
							if (selectRect.Right != rect.Right)
								retVal = XPThemes.Tab.DrawTabPane(ref drawParams, rect, new Rectangle(selectRect.Right, origRect.Top, rect.Right - selectRect.Right + 1, origRect.Height));
						}
					}
				}

				return retVal;
			}

			return XPThemes.Tab.DrawTabPane(ref drawParams, rect, drawParams.InvalidRect);
		}

		#endregion //DrawTheme
	}

	#region TabScrolledEventArgs

	/// <summary>
	/// Provides data for the <see cref="Infragistics.Win.UltraWinTabs.TabManager.TabScrolled">TabScrolled</see> event.
	/// </summary>
	public class TabScrolledEventArgs : EventArgs
	{
		private ScrollType scrollType;
		private int scrollIncrement;

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinTabs.TabScrolledEventArgs">TabScrolledEventArgs</see> class.
		/// </summary>
		/// <param name="scrollType">The type of scroll.</param>
		/// <param name="scrollIncrement">The amount scrolled.</param>
		public TabScrolledEventArgs(ScrollType scrollType, int scrollIncrement)
		{
			this.scrollType = scrollType;
			this.scrollIncrement = scrollIncrement;
		}

		/// <summary>
		/// <para>Gets the type of scroll.</para>
		/// </summary>
		/// <value>
		/// The type of scroll.
		/// </value>
		public ScrollType ScrollType
		{
			get{ return this.scrollType; }
		}

		/// <summary>
		/// <para>Amount scrolled.</para>
		/// </summary>
		public int ScrollIncrement
		{
			get{ return this.scrollIncrement; }
		}
	}

	#endregion // TabScrolledEventArgs

	#region TabScrollingEventArgs

	/// <summary>
	/// Provides data for the <see cref="Infragistics.Win.UltraWinTabs.TabManager.TabScrolling">TabScrolling</see> event.
	/// </summary>
	public class TabScrollingEventArgs : System.ComponentModel.CancelEventArgs
	{
		private ScrollType scrollType;
		private int scrollIncrement;

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinTabs.TabScrollingEventArgs">TabScrollingEventArgs</see> class.
		/// </summary>
		/// <param name="scrollType">The type of scroll.</param>
		/// <param name="scrollIncrement">The amount to scroll.</param>
		public TabScrollingEventArgs(ScrollType scrollType, int scrollIncrement)
		{
			this.scrollType = scrollType;
			this.scrollIncrement = scrollIncrement;
		}

		/// <summary>
		/// The type of scroll.
		/// </summary>
		public ScrollType ScrollType
		{
			get{ return this.scrollType; }
		}

		/// <summary>
		/// The amount to scroll.
		/// </summary>
		public int ScrollIncrement
		{
			get{ return this.scrollIncrement; }
		}
    }
    #endregion // TabScrollingEventArgs 
}

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Represents a UI element that represents a row of tabs.
	/// </summary>
	public class TabRowUIElement : UIElement
	{
		private ITabItem firstDisplayedTabItem = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinTabs.TabRowUIElement">TabRowUIElement</see> class.
		/// </summary>
		/// <param name="parent">The parent element</param>
		public TabRowUIElement(UIElement parent)
			: base(parent)
		{
		}

		#region Properties

		/// <summary>
		/// Gets the associated <see cref="Infragistics.Win.UltraWinTabs.TabManager">TabManager</see>.
		/// </summary>
		public TabManager TabManager
		{
			get{ return this.GetContext(typeof(TabManager), true) as TabManager; }
		}

		/// <summary>
		/// Returns true if child elements should be clipped when they are outside the elements rect.
		/// </summary>
		protected override bool ClipChildren
		{
			get{ return true; }
		}

		/// <summary>
		/// First tab in this row.
		/// </summary>
		public ITabItem FirstDisplayedTabItem
		{
			get{ return this.firstDisplayedTabItem; }
		}

		#endregion // Properties
		

		/// <summary>
		/// Indicates whether a point should be considered 'inside' the TabRowUIElement.
		/// </summary>
		/// <param name="point">Point to test.</param>
		/// <param name="ignoreClipping">A value indicating whether to ignore clipping.</param>
		/// <returns></returns>
		public override bool Contains(Point point, bool ignoreClipping)
		{
			// A point counts as inside only when it is over a child. Gaps between tabs and empty
			// space at the row's end fall through to whatever lies beneath.
			if (!base.Contains(point, ignoreClipping)) return false;

			foreach (UIElement childElement in this.ChildElements)
			{
				if (childElement.Contains(point)) return true;
			}				
			return false;
		}


		 /// <summary>
		 /// Overridden. Indicates whether the UIElement.DrillDown() method should descend into the elements
		 /// associated with the given context when searching for a UIElement with a specified type and which 
		 /// is associated with one of the given set of contexts.
		 /// </summary>
		 /// <param name="contexts">Set of objects associated with this UIElement</param>
		 /// <param name="type">The System.Type of object that the enumerator is searching for.</param>
		 /// <returns>True if the UIElement.DrillDown() method should descend into the elements associated 
		 /// with the given contexts when searching for a UIElement with a specified type and which is 
		 /// associated with one of the given set of contexts.</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			// The first ITabItem found in contexts decides alone. The search descends only into
			// the row holding that tab, and later contexts are ignored.
			if ( contexts != null && contexts.Length > 0 )
			{
				ITabItem firstTab = this.FirstDisplayedTabItem;
				TabManager tabManager = this.TabManager;
				if ( firstTab != null && tabManager != null )
				{
					// the contexts passed in has to contain an ITabItem in order to 
					// prevent descending into rows that dont contain the tab in the contexts collection
					for ( int i = 0; i < contexts.Length; i++ )
					{
						object context = contexts[i];
						if ( context != null && context is ITabItem )
						{
							return tabManager.GetTabItemRowNumber(firstTab) == tabManager.GetTabItemRowNumber(context as ITabItem);
						}
					}
				}
			}

			return base.ContinueDescendantSearch(type, contexts);
		}

		/// <summary>
		/// UIElement's children data has been initialized...position the children.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Old children are kept for reuse by GetTabElement and the separator lookup, and the
			// live collection is dropped. Every early return below therefore leaves the row with
			// no children.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;
			
			TabManager tabManager = this.TabManager;
			
			Rectangle rect = this.RectInsideBorders;

			if ( rect.Width <= 0 || rect.Height <= 0 || tabManager == null )
				return;

			IList tabs = tabManager.TabProvider.Tabs;
			if ( tabs == null || tabs.Count == 0 )
				return;

			bool isVerticalTab			 = tabManager.IsVerticalTab;
			TabOrientation tabOrientation= tabManager.TabOrientationResolved;

			int selectedTabHeightIncrease= tabManager.SelectTabHeightIncrease;

			int tabLineHeight = tabManager.TabLineHeight;
			if (!tabManager.DisplayTabClientEdge)
				tabLineHeight = 0;

			UIElement selectedTabElement = null;
			
			int spaceBeforeTabs= tabManager.SpaceBeforeTabs;
			int spaceAfterTabs = tabManager.SpaceAfterTabs;

			// The before space goes at the edge the tabs start from. For example, with Width=300,
			// before=5 and after=10, TopLeft gives X+5 W=285 and TopRight gives X+10 W=285.
			if ( spaceBeforeTabs > 0 || spaceAfterTabs > 0 )
			{
				// adjust the rect based on the space before/space after properties
				//
				switch ( tabOrientation )
				{
					case TabOrientation.TopLeft:
					case TabOrientation.BottomLeft:
					{
						rect.Width -= (spaceBeforeTabs + spaceAfterTabs);
						rect.X += spaceBeforeTabs;
						break;
					}
					case TabOrientation.TopRight:
					case TabOrientation.BottomRight:
					{
						rect.Width -= (spaceBeforeTabs + spaceAfterTabs);
						rect.X += spaceAfterTabs;
						break;
					}
					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
					{
						rect.Height -= (spaceBeforeTabs + spaceAfterTabs);
						rect.Y += spaceBeforeTabs;
						break;
					}						
					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
					{
						rect.Height -= (spaceBeforeTabs + spaceAfterTabs);
						rect.Y += spaceAfterTabs;
						break;
					}						
				}
			}

			ITabItem selectedTab = tabManager.SelectedTabItem;

			int interTabSpacing = tabManager.InterTabSpacingResolved;			
			bool showButtonSeparators = tabManager.StyleResolved == TabStyle.StateButtons
									 && tabManager.TabProvider.ShowButtonSeparators 
									 && interTabSpacing > 0;

			if (this.FirstDisplayedTabItem == null)
				return;

			int rowNumber = tabManager.GetTabItemRowNumber(this.FirstDisplayedTabItem);
			int start = this.FirstDisplayedTabItem.Index;

			// Room is reserved for the selected tab's growth on the side away from the client
			// area, and for the tab line on the client side. For TopLeft with Height=24,
			// increase=2 and line=3, the rect becomes Y+2 with Height=19.
			if ( tabLineHeight > 0 || selectedTabHeightIncrease > 0 )
			{
				switch ( tabOrientation ) 
				{
					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
					{
						rect.Height	-= selectedTabHeightIncrease + tabLineHeight;
						rect.Y		+= selectedTabHeightIncrease;
						break;
					}
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
					{
						rect.Height	-= selectedTabHeightIncrease + tabLineHeight;
						rect.Y		+= tabLineHeight;
						break;
					}
					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
					{
						rect.Width -= selectedTabHeightIncrease + tabLineHeight;
						rect.X += tabLineHeight;
						break;
					}
					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
					{
						rect.Width -= selectedTabHeightIncrease + tabLineHeight;
						rect.X += selectedTabHeightIncrease;
						break;
					}
				}
			}

			int tabsShown = 0;

			if (this.FirstDisplayedTabItem == null)
				return;

            // With a negative inter-tab spacing on a single row, tabs overlap. When tabs exist
            // before the first displayed one, the loop first walks backwards from it and lays
            // those earlier tabs into a thin strip at the leading edge, so the edge of the
            // previous tab shows. Only then does it lay out forwards from the first displayed tab.
            bool reverseBeforeLast = false;
            if (!tabManager.IsMultiRowTabStyle)
            {
                if (interTabSpacing < 0)
                {
                    reverseBeforeLast = tabManager.GetPreviousVisibleTabItem(FirstDisplayedTabItem) != null;
                }
            }

            int i = start;
            // Both backups are restored when the reverse pass ends, so the forward pass starts
            // from the rect and orientation computed above.
            Rectangle backupRect = rect;
            TabOrientation backupOrientation = tabOrientation;
            // The strip is -interTabSpacing wide at the leading edge, and the orientation is
            // flipped so earlier tabs are packed against the strip's far side. For example, with
            // TopLeft and a spacing of -4, rect keeps its X, gets Width 4 and is treated as
            // TopRight, so only the last 4 pixels of the previous tab fall inside it.
            if (reverseBeforeLast)
            {
                switch (tabOrientation)
                {
                    case TabOrientation.TopLeft:
                        rect.Width = -interTabSpacing;
                        tabOrientation = TabOrientation.TopRight;
                        break;
                    case TabOrientation.TopRight:
                        rect.X = rect.Right + interTabSpacing;
                        rect.Width = -interTabSpacing;
                        tabOrientation = TabOrientation.TopLeft;
                        break;
                    case TabOrientation.BottomLeft:
                        rect.Width = -interTabSpacing;
                        tabOrientation = TabOrientation.BottomRight;
                        break;
                    case TabOrientation.BottomRight:
                        rect.X = rect.Right + interTabSpacing;
                        rect.Width = -interTabSpacing;
                        tabOrientation = TabOrientation.BottomLeft;
                        break;
                    case TabOrientation.RightTop:
                        rect.Height = -interTabSpacing;
                        tabOrientation = TabOrientation.RightBottom;
                        break;
                    case TabOrientation.RightBottom:
                        rect.Y = rect.Bottom + interTabSpacing;
                        rect.Height = -interTabSpacing;
                        tabOrientation = TabOrientation.RightTop;
                        break;
                    case TabOrientation.LeftTop:
                        rect.Height = -interTabSpacing;
                        tabOrientation = TabOrientation.LeftBottom;
                        break;
                    case TabOrientation.LeftBottom:
                        rect.Y = rect.Bottom + interTabSpacing;
                        rect.Height = -interTabSpacing;
                        tabOrientation = TabOrientation.LeftTop;
                        break;
                }
            }
            var currentTab = FirstDisplayedTabItem;

            while (reverseBeforeLast || i < tabs.Count)
            {
                if (reverseBeforeLast)
                {
                    currentTab = tabManager.GetPreviousVisibleTabItem(currentTab);
                    // The reverse pass ends when there is no earlier visible tab or the strip is
                    // used up. i has not moved during the reverse pass, so the forward pass still
                    // starts at the first displayed tab. tabsShown is reset so no spacing is
                    // inserted before that tab.
                    if (currentTab == null || rect.Width <= 0 || rect.Height <= 0)
                    {
                        // restore the backup rect/orientation
                        // and put us back into not reversing mode
                        rect = backupRect;
                        tabsShown = 0;
                        tabOrientation = backupOrientation;
                        reverseBeforeLast = false;
                        continue;
                    }
                }
                else
                {
                    currentTab = tabs[i++] as ITabItem;
                }
                if (currentTab.Visible)
                {
                    // Tabs of a row are expected to be contiguous in the provider's list, so the
                    // first visible tab from another row ends the row.
                    if (tabManager.GetTabItemRowNumber(currentTab) != rowNumber)
                        break;

                    // Spacing goes only between shown tabs, never before the first. A negative
                    // value widens rect and moves it back, so the next tab overlaps the previous
                    // one. For example, TopLeft with a spacing of 3 gives X+3 and Width-3, and a
                    // spacing of -3 gives X-3 and Width+3.
                    if (tabsShown > 0 && interTabSpacing != 0)
                    {
                        // space at least a pixel between the tabs
                        //
                        TabButtonSeparatorUIElement separatorElement = null;
                        // Separators exist only for StateButtons with positive spacing. They fill
                        // exactly the gap that is carved out below.
                        if (showButtonSeparators)
                        {
                            separatorElement = UIElement.ExtractExistingElement(oldElements, typeof(TabButtonSeparatorUIElement), true) as TabButtonSeparatorUIElement;
                            if (separatorElement == null)
                                separatorElement = new TabButtonSeparatorUIElement(this);

                            separatorElement.Vertical = !isVerticalTab;
                        }
                        Rectangle sepRect = Rectangle.Empty;
                        switch (tabOrientation)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.BottomLeft:
                            {
                                if (showButtonSeparators)
                                    sepRect = new Rectangle(rect.X, rect.Y, interTabSpacing, rect.Height);

                                rect.Width -= interTabSpacing;
                                rect.X += interTabSpacing;
                                break;
                            }
                            case TabOrientation.TopRight:
                            case TabOrientation.BottomRight:
                            {
                                if (showButtonSeparators)
                                    sepRect = new Rectangle(rect.Right - interTabSpacing, rect.Y, interTabSpacing, rect.Height);

                                rect.Width -= interTabSpacing;
                                break;
                            }
                            case TabOrientation.RightBottom:
                            case TabOrientation.LeftBottom:
                            {
                                if (showButtonSeparators)
                                    sepRect = new Rectangle(rect.X, rect.Bottom - interTabSpacing, rect.Width, interTabSpacing);

                                rect.Height -= interTabSpacing;
                                break;
                            }
                            case TabOrientation.RightTop:
                            case TabOrientation.LeftTop:
                            {
                                if (showButtonSeparators)
                                    sepRect = new Rectangle(rect.X, rect.Y, rect.Width, interTabSpacing);

                                rect.Height -= interTabSpacing;
                                rect.Y += interTabSpacing;
                                break;
                            }
                        }

                        if (showButtonSeparators)
                        {
                            separatorElement.Rect = sepRect;
                            this.ChildElements.Insert(0, separatorElement);
                        }
                    }

                    // Out of room: the forward pass stops. In the reverse pass, the continue leads
                    // to the exit check above, which restores the forward state.
                    if (rect.Width <= 0 || rect.Height <= 0)
                    {
                        if (!reverseBeforeLast)
                            break;
                        else
                            continue;
                    }

                    UIElement tabElement = GetTabElement(currentTab, oldElements);

                    bool isSelected = currentTab == selectedTab;

                    if (tabElement is TabItemButtonUIElement)
                        ((TabItemButtonUIElement)tabElement).InitializeCheckState(isSelected);

                    Rectangle tabRect = rect;

                    // The selected tab grows back over both reserved bands, so it reaches across
                    // the tab line. Continuing the TopLeft example, Y=2 H=19 becomes Y=0 H=24.
                    if (isSelected)
                    {
                        selectedTabElement = tabElement;

                        switch (tabOrientation)
                        {
                            case TabOrientation.TopLeft:
                            case TabOrientation.TopRight:
                                {
                                    tabRect.Height += selectedTabHeightIncrease + tabLineHeight;
                                    tabRect.Y -= selectedTabHeightIncrease;
                                    break;
                                }
                            case TabOrientation.BottomLeft:
                            case TabOrientation.BottomRight:
                                {
                                    tabRect.Height += selectedTabHeightIncrease + tabLineHeight;
                                    tabRect.Y -= tabLineHeight;
                                    break;
                                }
                            case TabOrientation.RightTop:
                            case TabOrientation.RightBottom:
                                {
                                    tabRect.Width += selectedTabHeightIncrease + tabLineHeight;
                                    tabRect.X -= tabLineHeight;
                                    break;
                                }
                            case TabOrientation.LeftTop:
                            case TabOrientation.LeftBottom:
                                {
                                    tabRect.Width += selectedTabHeightIncrease + tabLineHeight;
                                    tabRect.X -= selectedTabHeightIncrease;
                                    break;
                                }
                        }
                    }

                    // determine overall size of tabRect
                    //
                    Size tabSize = tabManager.GetTabItemSize(currentTab);

                    // The requested size grows in the cross axis by the same amount, so the
                    // selected tab fills its taller tabRect.
                    if (isSelected)
                    {
                        if (isVerticalTab)
                        {
                            tabSize.Width += selectedTabHeightIncrease + tabLineHeight;
                        }
                        else
                        {
                            tabSize.Height += selectedTabHeightIncrease + tabLineHeight;
                        }
                    }

                    // subtract out used rect area and calc area left inside tabRect for text
                    //
                    Rectangle textRect;
                    // Left and top alignments place the tab at the start of the remaining rect and
                    // advance it. Right and bottom alignments take the tab from the far end and
                    // only shrink the rect.
                    switch (tabOrientation)
                    {
                        case TabOrientation.TopLeft:
                            textRect = new Rectangle(tabRect.X, tabRect.Y, tabSize.Width, tabSize.Height);
                            rect.Width -= tabSize.Width;
                            rect.X += tabSize.Width;
                            break;
                        case TabOrientation.TopRight:
                            textRect = new Rectangle(tabRect.Right - tabSize.Width, tabRect.Y, tabSize.Width, tabSize.Height);
                            rect.Width -= tabSize.Width;
                            break;
                        case TabOrientation.BottomLeft:
                            textRect = new Rectangle(tabRect.X, tabRect.Y, tabSize.Width, tabSize.Height);
                            rect.Width -= tabSize.Width;
                            rect.X += tabSize.Width;
                            break;
                        case TabOrientation.BottomRight:
                            textRect = new Rectangle(tabRect.Right - tabSize.Width, tabRect.Y, tabSize.Width, tabSize.Height);
                            rect.Width -= tabSize.Width;
                            break;
                        case TabOrientation.RightTop:
                            textRect = new Rectangle(tabRect.X, tabRect.Y, tabSize.Width, tabSize.Height);
                            rect.Height -= tabSize.Height;
                            rect.Y += tabSize.Height;
                            break;
                        case TabOrientation.RightBottom:
                            textRect = new Rectangle(tabRect.X, tabRect.Bottom - tabSize.Height, tabSize.Width, tabSize.Height);
                            rect.Height -= tabSize.Height;
                            break;
                        case TabOrientation.LeftTop:
                        default:
                            textRect = new Rectangle(tabRect.X, tabRect.Y, tabSize.Width, tabSize.Height);
                            rect.Height -= tabSize.Height;
                            rect.Y += tabSize.Height;
                            break;
                        case TabOrientation.LeftBottom:
                            textRect = new Rectangle(tabRect.X, tabRect.Bottom - tabSize.Height, tabSize.Width, tabSize.Height);
                            rect.Height -= tabSize.Height;
                            break;
                    }

                    // adjust placement of tab so it fits in the space it's been allocated
                    // by aligning it along the edge of the tab line
                    switch (tabOrientation)
                    {
                        case TabOrientation.LeftTop:
                        case TabOrientation.LeftBottom:
                            DrawUtility.AdjustHAlign(HAlign.Right, ref textRect, tabRect);
                            break;
                        case TabOrientation.RightTop:
                        case TabOrientation.RightBottom:
                            DrawUtility.AdjustHAlign(HAlign.Left, ref textRect, tabRect);
                            break;
                        case TabOrientation.TopLeft:
                        case TabOrientation.TopRight:
                        default:
                            DrawUtility.AdjustVAlign(VAlign.Bottom, ref textRect, tabRect);
                            break;
                        case TabOrientation.BottomLeft:
                        case TabOrientation.BottomRight:
                            DrawUtility.AdjustVAlign(VAlign.Top, ref textRect, tabRect);
                            break;
                    }

                    tabElement.Rect = textRect;

                    tabElement.ToolTipItem = tabManager.ToolTipProvider;

                    // Forward tabs go to the front of the collection, so each later tab ends up
                    // before the earlier ones. Reverse-pass tabs are appended, so they stay after
                    // every forward tab.
                    if (reverseBeforeLast)
                        ChildElements.Add(tabElement);
                    else
                        ChildElements.Insert(0, tabElement);

                    ++tabsShown;
                }
            }

            // The selected element is moved to the end of the child collection, after every other
            // tab. It is then widened by the overlap values, so it reaches under its neighbours.
            if (null != selectedTabElement)
            {
                ChildElements.Remove(selectedTabElement);
                ChildElements.Add(selectedTabElement);
                Rectangle selectedTabRect = selectedTabElement.Rect;

                if (isVerticalTab)
                {
                    // In vertical rows, before and after likewise swap for bottom-aligned
                    // orientations.
                    if (tabOrientation == TabOrientation.LeftBottom ||
                        tabOrientation == TabOrientation.RightBottom)
                        selectedTabRect.Y -= tabManager.SelectedTabOverlapAfter;
                    else
                        selectedTabRect.Y -= tabManager.SelectedTabOverlapBefore;

                    selectedTabRect.Height += tabManager.SelectedTabOverlapBefore +
                        tabManager.SelectedTabOverlapAfter;
                }

                else
                {
                    // Before is the left side for left-aligned rows and the right side otherwise.
                    // For example, TopLeft with X=50 W=80, before=2 and after=3 gives X=48 W=85.
                    // TopRight gives X=47 W=85.
                    if (tabOrientation == TabOrientation.TopLeft ||
                        tabOrientation == TabOrientation.BottomLeft)
                        selectedTabRect.X -= tabManager.SelectedTabOverlapBefore;
                    else
                        selectedTabRect.X -= tabManager.SelectedTabOverlapAfter;

                    selectedTabRect.Width += tabManager.SelectedTabOverlapBefore +
                        tabManager.SelectedTabOverlapAfter;
                }

                selectedTabElement.Rect = selectedTabRect;
            }
		}

		/// <summary>
		/// Draws the background color of the <see cref="Infragistics.Win.UltraWinTabs.TabRowUIElement">TabRowUIElement</see>.
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams">UIElementDrawParams</see> data.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Reuses the old element of the right type bound to this tab first, then any old element
		/// of that type. The manager then returns the element for the tab's current state, passing
		/// in the reused one if found.
		/// </summary>
		private UIElement GetTabElement(ITabItem tab, UIElementsCollection oldElements)
		{
			TabManager tabManager = this.TabManager;

			UIElement tabElement = null;

			if (oldElements != null)
			{
				tabElement = UIElement.ExtractExistingElement(oldElements, tabManager.GetTabItemUIElementType(tab), true, tab) as UIElement;
				if (tabElement == null)
					tabElement = UIElement.ExtractExistingElement(oldElements, tabManager.GetTabItemUIElementType(tab), true) as UIElement;
			}

			// get the element for the state desired
			//
			return tabManager.GetTabItemUIElement(tab, this, tabElement, tabManager.GetTabItemState(tab));
		}


		/// <summary>
		/// PositionChildElements lays out nothing until a first tab is set here.
		/// </summary>
		internal void Initialize(ITabItem firstDisplayedTab)
		{
			this.firstDisplayedTabItem = firstDisplayedTab;
		}
    }
}

namespace Infragistics.Win.UltraWinTabs
{

	/// <summary>
	/// Represents a UI element that represents a scroll button.
	/// </summary>
	public class TabScrollButtonUIElement : SpinButtonUIElement
	{
        private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement scrollBarElement = null;
        
        /// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement">TabScrollButtonUIElement</see> class.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="orientation">The <see cref="System.Windows.Forms.Orientation">Orientation</see> of the button.</param>
		public TabScrollButtonUIElement(Orientation orientation, UIElement parent)
			: this(orientation, parent, 100, 400)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement">TabScrollButtonUIElement</see> class.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="orientation">The <see cref="System.Windows.Forms.Orientation">Orientation</see> of the button.</param>
		/// <param name="autoRepeatDelay">A value indicating the amount of delay in milliseconds between repeats if the mouse is held down over the button.</param>
		/// <param name="initialDelay">A value indicating the amount of delay in milliseconds before the first repeat when the mouse is held down over the button.</param>
		public TabScrollButtonUIElement(Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay)
			: base(orientation, parent, autoRepeatDelay, initialDelay)
		{
		}

		#region Properties
		/// <summary>
		/// Gets the associated <see cref="Infragistics.Win.UltraWinTabs.TabManager">TabManager</see>.
		/// </summary>
		public TabManager TabManager
		{
			get{ return this.GetContext(typeof(TabManager), true) as TabManager; }
		}

		/// <summary>
		/// Returns the button style for the spin buttons that should be used to draw this element. Overrides UIElement.ButtonStyle
		/// </summary>
		protected internal override UIElementButtonStyle ButtonStyle
		{
			get
			{
				TabManager manager = this.TabManager;
				return manager != null ? manager.ScrollButtonStyleResolved : base.ButtonStyle;
			}
		}

		/// <summary>
		/// Overrides SpinBarUIElement.ContainedElement.
		/// </summary>
		protected override UIElement ContainedElement
		{
			get
			{
				// No thumb is shown unless the resolved scroll button types include Thumb.
				if ( (this.TabManager.ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) == 0 )
					return null;

				return this.ScrollBarElement;
			}
		}

		/// <summary>
		/// Accessor property for the ScrollBarElement
		/// </summary>
		private Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement ScrollBarElement
		{
			get
			{
				// Created once, and it shares the manager's ScrollBarInfo, so the thumb position
				// belongs to the manager rather than to this element.
				if ( this.scrollBarElement == null && this.TabManager != null )
				{
					// we're going to share the same ScrollBarInfo
					//
					this.scrollBarElement = new Infragistics.Win.UltraWinScrollBar.ScrollBarUIElement(this, this.TabManager.ScrollBarInfo);
				}

				// Reassigned on every access, so a change to ScrollThumbButtonStyle takes effect
				// without recreating the element.
				this.TabManager.ScrollBarInfo.ButtonStyle = this.TabManager.ScrollThumbButtonStyle;
                
				return this.scrollBarElement;
			}
		} 
		#endregion // Properties 


		/// <summary>
		/// Overridden. Called when one of the spin buttons is clicked.
		/// </summary>
		/// <param name="direction">Direction to spin.</param>
		/// <param name="spinButtonType">The <see cref="Infragistics.Win.UltraWinTabs.SpinButtonTypes">SpinButtonTypes</see> enumeration.</param>
		protected override void SpinButtonClick(ScrollButton direction, SpinButtonTypes spinButtonType)
		{
			TabManager tabManager = this.TabManager;

			// Clicks are ignored once the manager is gone or disposed.
			if ( tabManager == null || tabManager.Disposed )
				return;

			tabManager.Spin(direction, spinButtonType);
		}

		/// <summary>
		/// Returns true if it's possible to spin in the given direction.
		/// </summary>
		/// <param name="direction">Direction to test.</param>
		/// <param name="spinButtonType">The <see cref="Infragistics.Win.UltraWinTabs.SpinButtonTypes">SpinButtonTypes</see> enumeration.</param>
		/// <returns>True if it's possible to spin in the specified direction.</returns>
		protected override bool CanSpin(ScrollButton direction, SpinButtonTypes spinButtonType)
		{
			TabManager tabManager = this.TabManager;

			if ( tabManager == null || tabManager.Disposed )
				return false;

			return tabManager.CanSpin(direction, spinButtonType);
		}

		/// <summary>
		/// Resets the UIElement.
		/// </summary>
		/// <param name="orientation">The button orientation.</param>
		internal void Reset(Orientation orientation)
		{
			this.Orientation = orientation;
		}

		/// <summary>
		/// Initializes the appearance of the <see cref="Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement">TabScrollButtonUIElement</see>.
		/// </summary>
		/// <param name="appearance">An <see cref="Infragistics.Win.AppearanceData">AppearanceData</see> structure used to resolve appearance properties. </param>
		/// <param name="requestedProps">A bitmask of the appearance properties requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			TabManager tabManager = this.TabManager;
			if (tabManager != null)
                tabManager.ResolveScrollButtonAppearance(ref appearance, ref requestedProps);

			// Never draw the UIElement itself. We want to delegate this to the ScrollBarInfo stuff
			if ((requestedProps & AppearancePropFlags.BackColor) > 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = Color.Transparent;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// Indicates whether unthemed fallback drawing should be used
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams"/> containing data needed for drawing.</param>
		/// <returns>True if fallback drawing should be used. False if themed drawing should be used.</returns>
		protected internal override bool DrawThemedSpinButton(ref UIElementDrawParams drawParams) 
		{
			SpinScrollButtonUIElement spinButton = drawParams.Element as SpinScrollButtonUIElement;

			if (spinButton != null)
			{
				Orientation orientation = spinButton.Direction == ScrollButton.Down 
					|| spinButton.Direction == ScrollButton.Up 
					? Orientation.Vertical 
					: Orientation.Horizontal;

				// If the theme cannot draw the thumb, false is returned and nothing else is drawn.
				// Otherwise the arrow is drawn over the themed button with no press offset.
				if (!XPThemes.ScrollBar.DrawScrollThumb(orientation, ref drawParams, spinButton.Rect, drawParams.InvalidRect, spinButton.ButtonState, false))
				{
					return false;
				}

				TabManager tabManager = this.TabManager;

				tabManager.DrawScrollButton(ref drawParams, spinButton.Rect, spinButton.SpinButtonType, spinButton.Direction, true, Point.Empty);
				return true;
			}

			return base.DrawThemedSpinButton(ref drawParams);
		}


		/// <summary>
		/// Indicates whether unthemed fallback drawing should be used
		/// </summary>
		/// <param name="drawParams"><see cref="Infragistics.Win.UIElementDrawParams"/> containing data needed for drawing.</param>
		/// <returns>True if fallback drawing should be used. False if themed drawing should be used.</returns>
		protected internal override bool DrawSpinButtonForeground(ref UIElementDrawParams drawParams)
		{
			SpinScrollButtonUIElement spinButton = drawParams.Element as SpinScrollButtonUIElement;
			
			if (spinButton != null)
			{
				// The glyph is shifted by the offset for the button's state and style.
				Size offset = DrawCache.GetButtonImageOffset(spinButton.ButtonState, this.ButtonStyle, spinButton.ButtonType);
				Point drawOffset = new Point(offset.Width, offset.Height);

				this.TabManager.DrawScrollButton(ref drawParams, spinButton.Rect, spinButton.SpinButtonType, spinButton.Direction, false, drawOffset);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Positions the child elements and assigns the tool tip provider to the scroll buttons.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The base call creates the spin buttons, so the tooltip can be assigned only
			// afterwards.
			base.PositionChildElements();

			foreach (UIElement element in this.ChildElements)
			{
				if (element is SpinScrollButtonUIElement)
					element.ToolTipItem = this.TabManager.ToolTipProvider;
			}
		}

		/// <summary>
		/// Override this to return the max size or the scroll track.
		/// </summary>
		/// <param name="buttonCount">Button count.</param>
		/// <param name="totalExtent">The amount of space avaialble for the scroll bar and buttons.</param>
		/// <returns>Size of the main button with the track size.</returns>
		protected override int GetContainedElementExtent(int buttonCount, int totalExtent)
		{
			// The track extent comes from the manager. Both arguments are ignored, and the result
			// is 0 with no manager.
			return this.TabManager != null 
				? this.TabManager.ScrollTrackExtentResolved 
				: 0;
		}
	}
}
