using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;

namespace Example
{
	/// <summary>
	/// A tab strip of the caller's own, as a program that hosts a TabManager writes it: its root
	/// element asks the TabManager (a TabInfo that provides its own tabs) for the tab area, it
	/// tells the TabInfo its client size, and it turns the arrow keys into tab selection.
	/// </summary>
	public class TabStripControl : UltraControlBase
	{
		#region Member Variables

		private TabStripUIElement root;

		/// <summary>
		/// The TabManager of the strip and the provider of its tabs and settings.
		/// </summary>
		public readonly TabStripInfo TabInfo;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an empty tab strip.
		/// </summary>
		public TabStripControl()
		{
			this.SetStyle( ControlStyles.Selectable, true );

			this.TabInfo = new TabStripInfo();
			this.TabInfo.AssociatedControl = this;
			this.TabInfo.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnTabInfoPropChanged );
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Adds a tab with the given text and image (or null) and returns it.
		/// </summary>
		public TabStripTab AddTab( string text, Image image )
		{
			TabStripTab tab = new TabStripTab( this.TabInfo, text, image );
			this.TabInfo.Tabs.Add( tab );
			return tab;
		}

		#endregion // Methods

		#region Overrides

		/// <summary>
		/// Returns the root element of the strip.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root || this.root.Disposed )
					this.root = new TabStripUIElement( this );

				return this.root;
			}
		}

		/// <summary>
		/// The tabs are laid out in the client size of the control.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			this.TabInfo.AvailableSize = this.ClientSize;
			base.OnResize( e );

			if ( null != this.root )
				this.root.DirtyChildElements();
		}

		/// <summary>
		/// The tabs are measured with the control's font.
		/// </summary>
		protected override void OnFontChanged( EventArgs e )
		{
			base.OnFontChanged( e );
			this.TabInfo.DirtyFont();
		}

		/// <summary>
		/// The arrow keys, Home and End select tabs.
		/// </summary>
		protected override bool IsInputKey( Keys keyData )
		{
			switch ( keyData & Keys.KeyCode )
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
					return true;
			}

			return base.IsInputKey( keyData );
		}

		/// <summary>
		/// Selects the previous, next, first or last selectable tab.
		/// </summary>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			ITabItem selected = this.TabInfo.SelectedTabItem;

			switch ( e.KeyCode )
			{
				case Keys.Left:
				case Keys.Up:
					if ( null != this.TabInfo.GetPreviousVisibleTab( selected, true ) )
						this.TabInfo.SelectTab( SelectTabDirection.PreviousVisibleTab );
					e.Handled = true;
					break;

				case Keys.Right:
				case Keys.Down:
					if ( null != this.TabInfo.GetNextVisibleTab( selected, true ) )
						this.TabInfo.SelectTab( SelectTabDirection.NextVisibleTab );
					e.Handled = true;
					break;

				case Keys.Home:
					this.TabInfo.SelectTab( SelectTabDirection.FirstVisibleTab );
					e.Handled = true;
					break;

				case Keys.End:
					this.TabInfo.SelectTab( SelectTabDirection.LastVisibleTab );
					e.Handled = true;
					break;
			}

			base.OnKeyDown( e );
		}

		/// <summary>
		/// Releases the TabInfo with the control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				this.TabInfo.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnTabInfoPropChanged );
				this.TabInfo.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion // Overrides

		#region OnTabInfoPropChanged

		// a change of the settings or the tabs may change the thickness of the tab area
		private void OnTabInfoPropChanged( PropChangeInfo propChange )
		{
			if ( null != this.root && !this.root.Disposed )
				this.root.DirtyChildElements();
		}

		#endregion // OnTabInfoPropChanged

		#region TabStripUIElement

		// The root element: the tab area along the side the tabs are on, as thick as the
		// TabManager needs it.
		private class TabStripUIElement : ControlUIElementBase
		{
			private TabStripControl host;
			private UIElement tabAreaElement;

			public TabStripUIElement( TabStripControl host ) : base( host, host )
			{
				this.host = host;
			}

			protected override void PositionChildElements()
			{
				TabInfo tabInfo = this.host.TabInfo;

				if ( null == this.tabAreaElement || this.tabAreaElement.Disposed )
					this.tabAreaElement = tabInfo.CreateTabAreaUIElement( this );

				Rectangle rect = this.RectInsideBorders;
				Size size = tabInfo.TabAreaSize;

				switch ( tabInfo.TabOrientationResolved )
				{
					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						rect = new Rectangle( rect.X, rect.Bottom - size.Height, rect.Width, size.Height );
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						rect = new Rectangle( rect.X, rect.Y, size.Width, rect.Height );
						break;

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						rect = new Rectangle( rect.Right - size.Width, rect.Y, size.Width, rect.Height );
						break;

					default:
						rect = new Rectangle( rect.X, rect.Y, rect.Width, size.Height );
						break;
				}

				this.tabAreaElement.Rect = rect;

				this.ChildElements.Clear();
				this.ChildElements.Add( this.tabAreaElement );
			}
		}

		#endregion // TabStripUIElement
	}

	/// <summary>
	/// The TabInfo of the tab strip. TabInfo lets tabs be moved only at design time and lays
	/// them out in one row with next and previous scroll buttons; this provider re-implements
	/// those members of ITabProvider so that the program chooses.
	/// </summary>
	public class TabStripInfo : TabInfo, ITabProvider
	{
		#region Member Variables

		private bool allowTabMoving;
		private bool multiRow;
		private int maxVisibleTabRows = 2;
		private ScrollButtonTypes scrollButtonTypes = ScrollButtonTypes.NextPrevious;

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Gets or sets whether the user may reorder the tabs by dragging them.
		/// </summary>
		public bool AllowTabMoving
		{
			get { return this.allowTabMoving; }
			set { this.allowTabMoving = value; }
		}

		/// <summary>
		/// Gets or sets whether the tabs wrap onto several rows (the TabSizing of the settings
		/// still says how they are sized).
		/// </summary>
		public bool MultiRow
		{
			get { return this.multiRow; }
			set
			{
				if ( this.multiRow == value )
					return;

				this.multiRow = value;
				this.Dirty( true, true, true );
				this.NotifyPropChange( TabPropertyIds.TabSizing );
			}
		}

		/// <summary>
		/// Gets or sets the most rows shown at once when the tabs are on several rows.
		/// </summary>
		public int MaxVisibleTabRows
		{
			get { return this.maxVisibleTabRows; }
			set
			{
				if ( this.maxVisibleTabRows == value )
					return;

				this.maxVisibleTabRows = value;
				this.Dirty( true, true, true );
				this.NotifyPropChange( TabPropertyIds.TabSizing );
			}
		}

		/// <summary>
		/// Gets or sets the scroll buttons shown when the tabs don't fit (Thumb adds a scroll track);
		/// the property grid sets them with the library's flag form.
		/// </summary>
		[ Editor( typeof( Infragistics.Win.UltraWinTabs.Design.ScrollButtonTypesUITypeEditor ), typeof( UITypeEditor ) ) ]
		public ScrollButtonTypes ScrollButtonTypes
		{
			get { return this.scrollButtonTypes; }
			set
			{
				if ( this.scrollButtonTypes == value )
					return;

				this.scrollButtonTypes = value;
				this.Dirty( true, true, true );
				this.NotifyPropChange( TabPropertyIds.ScrollButtons );
			}
		}

		#endregion // Properties

		#region CloseButtonClick

		/// <summary>
		/// The close button closes (hides) the selected tab and selects the one after it.
		/// </summary>
		protected override void CloseButtonClick()
		{
			TabStripTab tab = this.SelectedTabItem as TabStripTab;

			if ( null == tab )
				return;

			ITabItem next = this.GetNextVisibleTab( tab, true );

			if ( null == next )
				next = this.GetPreviousVisibleTab( tab, true );

			tab.Visible = false;
			this.SelectedTabItem = next;
		}

		#endregion // CloseButtonClick

		#region ITabProvider

		bool ITabProvider.AllowTabMoving
		{
			get { return this.allowTabMoving; }
		}

		int ITabProvider.MaxVisibleTabRows
		{
			get { return this.multiRow ? this.maxVisibleTabRows : 1; }
		}

		ScrollButtonTypes ITabProvider.ScrollButtonTypes
		{
			get { return this.scrollButtonTypes; }
		}

		TabLayoutStyle ITabProvider.TabLayoutStyle
		{
			get
			{
				switch ( this.Settings.TabSizingResolved )
				{
					case TabSizing.Fixed:
						return this.multiRow ? TabLayoutStyle.MultiRowFixed : TabLayoutStyle.SingleRowFixed;
					case TabSizing.Justified:
						return this.multiRow ? TabLayoutStyle.MultiRowSizeToFit : TabLayoutStyle.SingleRowJustified;
					case TabSizing.SizeToFit:
						return this.multiRow ? TabLayoutStyle.MultiRowSizeToFit : TabLayoutStyle.SingleRowSizeToFit;
					case TabSizing.TabsPerRow:
						return this.multiRow ? TabLayoutStyle.MultiRowTabsPerRow : TabLayoutStyle.SingleRowTabsPerRow;
					case TabSizing.Compressed:
						return this.multiRow ? TabLayoutStyle.MultiRowAutoSize : TabLayoutStyle.SingleRowCompressed;
					default:
						return this.multiRow ? TabLayoutStyle.MultiRowAutoSize : TabLayoutStyle.SingleRowAutoSize;
				}
			}
		}

		#endregion // ITabProvider
	}

	/// <summary>
	/// A tab of the tab strip: text, an image, a tool tip; it takes its appearance from the
	/// settings of its TabInfo for its state.
	/// </summary>
	public class TabStripTab : ITabItem
	{
		#region Member Variables

		private TabInfo tabInfo;
		private string text;
		private Image image;
		private string toolTipText;
		private bool enabled = true;
		private bool visible = true;
		private bool allowMoving = true;
		private object tag;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a tab of the given TabInfo; add it to the TabInfo's Tabs.
		/// </summary>
		public TabStripTab( TabInfo tabInfo, string text, Image image )
		{
			this.tabInfo = tabInfo;
			this.text = text;
			this.image = image;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the text of the tab.
		/// </summary>
		public string Text
		{
			get { return this.text; }
		}

		/// <summary>
		/// Gets the image of the tab, or null.
		/// </summary>
		public Image Image
		{
			get { return this.image; }
		}

		/// <summary>
		/// Gets or sets the tool tip of the tab; without one the tab shows its text when it is cut.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>
		/// Gets or sets whether the tab can be selected.
		/// </summary>
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				this.tabInfo.DirtyTabItem( this, true, false, false );
			}
		}

		/// <summary>
		/// Gets or sets whether the tab is shown.
		/// </summary>
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				this.visible = value;
				this.tabInfo.Dirty( true, true, false );
				this.tabInfo.NotifyPropChange( TabPropertyIds.TabItem );
			}
		}

		/// <summary>
		/// Gets or sets whether the tab may be dragged to another place when its TabInfo allows moving.
		/// </summary>
		public bool AllowMoving
		{
			get { return this.allowMoving; }
			set { this.allowMoving = value; }
		}

		/// <summary>
		/// Returns the position of the tab in the tabs of its TabInfo.
		/// </summary>
		public int Index
		{
			get { return this.tabInfo.Tabs.IndexOf( this ); }
		}

		#endregion // Properties

		#region ITabItem

		bool ITabItem.HotTrack
		{
			get { return true; }
		}

		object ITabItem.Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		void ITabItem.ResolveAppearance( TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			TabSettings settings = this.tabInfo.Settings;

			if ( 0 != ( state & TabState.Hot ) && settings.HasHotTrackTabAppearance )
				settings.HotTrackTabAppearance.MergeData( ref appearance, ref requestedProps );

			if ( 0 != ( state & TabState.Selected ) && settings.HasSelectedTabAppearance )
				settings.SelectedTabAppearance.MergeData( ref appearance, ref requestedProps );

			if ( null != this.image && 0 != ( requestedProps & AppearancePropFlags.Image ) )
			{
				appearance.Image = this.image;
				requestedProps &= ~AppearancePropFlags.Image;
			}

			if ( settings.HasTabAppearance )
				settings.TabAppearance.MergeData( ref appearance, ref requestedProps );
		}

		#endregion // ITabItem
	}
}
