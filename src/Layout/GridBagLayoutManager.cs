using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Design;


namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Deliverer managing layout instance after Java Grid bag layout manager.
	/// The components are laid out according to the values specified in instances 
	/// of GridBagConstraint objects. AKA Web Browser style layout.
	/// </summary>
	public partial class GridBagLayoutManager : LayoutManagerBase
	{
		#region Public Enums

		/// <summary>
		/// Modes in which the gridbag layout orders its items.
		/// </summary>
		public enum GridBagLayoutMode : int
		{
			/// <summary>
			/// Standard gridbag ordering.
			/// </summary>
			Standard = 0,
			/// <summary>
			/// Items are ordered left to right.
			/// </summary>
			LeftToRight = 1,
		}

		#endregion Public Enums

		#region Private Classes

		/// <summary>
		/// Extended int array with incremental expansion.
		/// </summary>
		private class IntExpandableArray
		{
			/// <summary>
			/// Rather arbitrary but works well (also intended node size).
			/// </summary>
			private const int ELEMS_PER_ARR = 64;
			/// <summary>
			/// The list containing the quasi-int-array
			/// </summary>
			private ArrayList list = null;
			/// <summary>
			/// Amount elements in the quasi-int-array.
			/// </summary>
			private int len = 0;
			/// <summary>
			/// Standard ctor with presaid number of elements
			/// </summary>
			/// <param name="initialCapacity">Predefined maximum index of the quasi-int-array.</param>
			internal IntExpandableArray( int initialCapacity ) {
				list = new ArrayList();
				// Capacity only; GetArr creates the chunks on demand.
				list.Capacity = 1 + initialCapacity / ELEMS_PER_ARR;
			}
			/// <summary>
			/// Internal accessor for the quasi-int-array.
			/// </summary>
			/// <param name="index">Index into the array.</param>
			/// <returns>Array.</returns>
			private int[] GetArr( int index ) {
				// Chunks of 64 are added up to the one holding the index. Writing index 130
				// creates chunks 0 to 2 and uses slot 2 of chunk 2. Unwritten slots read as 0.
				int arrIndex = index / ELEMS_PER_ARR;
				while( list.Count <= arrIndex ) {
					int[] intarr = new int[ELEMS_PER_ARR];
					intarr.Initialize();
					list.Add( intarr );
				}
				return (int[]) list[arrIndex];
			}
            
			/// <summary>
			/// Length of the array.
			/// </summary>
			internal int Length {
				get { return len; }
			}
			/// <summary>
			/// Index accessor.
			/// </summary>
			internal int this[int index] {
				get {
					// Reading extends Length just as writing does.
					len = Math.Max( 1 + index, len );
					int[] arr = GetArr( index );
					return arr[index % ELEMS_PER_ARR];
				}
				set {
					len = Math.Max( 1 + index, len );
					int[] arr = GetArr( index );
					arr[index % ELEMS_PER_ARR] = value;
				}
			}
		};
        
		/// <summary>
		/// Helper class for gridbag constraint storage.
		/// </summary>
		private class GridBagConstraintCache
		{
			/// <summary>
			/// Backup values.
			/// </summary>
			internal int gcOriginX, gcOriginY, gcSpanX, gcSpanY;
			/// <summary>
			/// Cached current values.
			/// </summary>
			internal int originX, originY, spanX, spanY;			
			/// <summary>
			/// Cached weights.
			/// </summary>
			internal float weightX, weightY;
			/// <summary>
			/// Max cell sizes available to this item.
			/// </summary>
			internal int width, height;
			/// <summary>
			/// gridbag constraint given by the user.
			/// </summary>
			internal IGridBagConstraint gc = null;
			/// <summary>
			/// the item.
			/// </summary>
			internal ILayoutItem item = null;
			/// <summary>
			/// The insets cached.
			/// </summary>
			internal Insets insets = null;
            
			/// <summary>
			/// Standard ctor.
			/// </summary>
			/// <param name="item">Item.</param>
			/// <param name="gc">Constraint.</param>
			internal GridBagConstraintCache( ILayoutItem item, IGridBagConstraint gc ) {
				this.item = item;
				this.gc = gc;
				
				// The gc* fields keep the constraint's own values so every PlaceItems pass
				// resolves from them. The origin and span fields hold the resolved cells and are
				// overwritten.
				this.gcOriginX = this.originX =  gc.OriginX;
				this.gcOriginY = this.originY = gc.OriginY;
				this.gcSpanX = this.spanX = gc.SpanX;
				this.gcSpanY = this.spanY = gc.SpanY;
				this.weightX = gc.WeightX;
				this.weightY = gc.WeightY;
				this.insets = gc.Insets;
				// Set in CalculateGridBagLayout, then set again to fit the cell in GridBagHelper
				// before ApplyAnchorFill reads them.
				this.width = 0;
				this.height = 0;
			}
		};

		/// <summary>
		/// Utility class which holds references to the cached gridbag constraints
		/// and gridizing parameters that were calculated for a given gridbag layout
		/// </summary>
		private class GridBagLayoutCache
		{
			/// <summary>
			/// Array of cached gridbag constraint info per user-control in the container.
			/// </summary>
			internal GridBagConstraintCache[]	gccArr		= null;

			/// <summary>
			/// Array of column weights
			/// </summary>
			internal float[]					colWeights	= null;
			/// <summary>
			/// Array of row weights
			/// </summary>
			internal float[]					rowWeights	= null;
			/// <summary>
			/// Array of preferred column widths
			/// </summary>
			internal int[]						colWidthsPref = null;
			/// <summary>
			/// Array of preferred row heights
			/// </summary>
			internal int[]						rowHeightsPref = null;
			/// <summary>
			/// Array of minimum column widths
			/// </summary>
			internal int[]						colWidthsMin = null;
			/// <summary>
			/// Array of minimum row heights
			/// </summary>
			internal int[]						rowHeightsMin = null;

			/// <summary>
			/// Initial container width and height for gridizing.  The layout
			/// is cached for the given values and will be recalculated if a container
			/// of a different size is layed out.
			/// </summary>
			internal int						lastContainerWidth = 0;
			internal int						lastContainerHeight = 0;

			/// <summary>
			/// Arrays of column and row pixel coordinates for grid vertices
			/// </summary>
			internal int[]						colCoordinates = null;
			internal int[]						rowCoordinates = null;

			#region Constructor

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="gccArr"></param>
			/// <param name="colWeights"></param>
			/// <param name="rowWeights"></param>
			/// <param name="colWidthsPref"></param>
			/// <param name="rowHeightsPref"></param>
			/// <param name="colWidthsMin"></param>
			/// <param name="rowHeightsMin"></param>
			internal GridBagLayoutCache(GridBagConstraintCache[] gccArr, float[] colWeights, float[] rowWeights, int[] colWidthsPref, int[] rowHeightsPref, int[] colWidthsMin, int[] rowHeightsMin)
			{
				this.gccArr				= gccArr;
				this.colWeights			= colWeights;
				this.rowWeights			= rowWeights;
				this.colWidthsPref		= colWidthsPref;
				this.rowHeightsPref		= rowHeightsPref;
				this.colWidthsMin		= colWidthsMin;
				this.rowHeightsMin		= rowHeightsMin;
			}

			#endregion
		};

		/// <summary>
		/// Comparer class hosting comparison methods for gridbag constrained user controls.
		/// </summary>
		private class LayoutItemComparer : IComparer {
			private bool yWise = true;
			private GridBagLayoutManager gblm = null;
			/// <summary>
			/// Standard comparer ctor.
			/// </summary>
			/// <param name="gblm">Gridbag layout manager to borrow layoutmode from.</param>
			/// <param name="yWise">Whether the greater sort criteria is multi-row in the first place.</param>
			internal LayoutItemComparer( GridBagLayoutManager gblm, bool yWise ) {
				this.yWise = yWise;
				this.gblm = gblm;
			}
            
			/// <summary>
			/// Actual comparison operation.
			/// </summary>
			/// <param name="gcc1">GridBagConstraintCache containing the first item's data values.</param>
			/// <param name="gcc2">GridBagConstraintCache containing the second item's data values.</param>
			/// <param name="gblm">GridBagLayoutManager containing the layout mode.</param>
			/// <param name="yWise">Whether multirow items are the primary criteria.</param>
			/// <param name="flag">Whether a proper secondary check is to be performed.</param>
			/// <returns>Expected comparison result.</returns>
			internal static int Compare( GridBagConstraintCache gcc1, GridBagConstraintCache gcc2, GridBagLayoutManager gblm, bool yWise, bool flag )
			{
				// LeftToRight orders by where items end, then where they start. Standard orders by
				// span, then origin, so one-cell items size the columns before spanning ones.
				if( GridBagLayoutMode.LeftToRight == gblm.LayoutMode ) {
					if( yWise ) {
						if( (gcc1.originY + gcc1.spanY) < (gcc2.originY+gcc2.spanY) )
							return -1;
						if( (gcc1.originY + gcc1.spanY) > (gcc2.originY+gcc2.spanY) )
							return 1;
						if( gcc1.originY < gcc2.originY )
							return -1;
						if( gcc1.originY > gcc2.originY )
							return 1;
					}
					else {
						if( (gcc1.originX + gcc1.spanX) < (gcc2.originX+gcc2.spanX) )
							return -1;
						if( (gcc1.originX + gcc1.spanX) > (gcc2.originX+gcc2.spanX) )
							return 1;
						if( gcc1.originX < gcc2.originX )
							return -1;
						if( gcc1.originX > gcc2.originX )
							return 1;
					}
					
				}
				else {
					if( yWise ) {
						if( gcc1.spanY < gcc2.spanY )
							return -1;
						if( gcc1.spanY > gcc2.spanY )
							return 1;
						if( gcc1.originY < gcc2.originY )
							return -1;
						if( gcc1.originY > gcc2.originY )
							return 1;
					}
					else {
						if( gcc1.spanX < gcc2.spanX )
							return -1;
						if( gcc1.spanX > gcc2.spanX )
							return 1;
						if( gcc1.originX < gcc2.originX )
							return -1;
						if( gcc1.originX > gcc2.originX )
							return 1;
					}
				}
				// Ties on one axis are broken on the other. Passing false stops the recursion
				// after that one step. Items equal on both axes compare as 0 and may come in any
				// order, as Array.Sort is unstable.
				if( flag )
					return Compare( gcc1, gcc2, gblm, !yWise, false );
                
				else
					return 0;
			}
            
			int IComparer.Compare( object o1, object o2 ) {
				return Compare( (GridBagConstraintCache) o1, (GridBagConstraintCache) o2, gblm, this.yWise, true );
			}
		}

		#endregion Private Classes

		#region Private Member Variables
		//===========================================================
		/// <summary>
		/// Whether the gridbag layout should try to use all available width.
		/// </summary>
		private	bool expandToFitWidth		= false;
        
		/// <summary>
		/// Whether the gridbag layout should try to use all available height.
		/// </summary>
		private	bool expandToFitHeight		= false;
        
		/// <summary>
		/// Caching mechanism in use.
		/// </summary>
		GridBagLayoutCache gridBagLayoutCache		= null;
        
		/// <summary>
		/// Mode in use.
		/// </summary>
		GridBagLayoutMode gridBagMode = GridBagLayoutMode.Standard;

		#endregion Private Member Variables

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public GridBagLayoutManager()
		{			
			
		}

		#endregion

		#region Overrides

		protected override void ValidateConstraintObject( object constraint )
		{
			// A null constraint fails the type check too and throws.
			if( false == ( constraint is IGridBagConstraint ) )
				throw new ArgumentException( "Constraint must be an instance of IGridBagConstraint or GridBagConstraint.", "constraint" );
		}

		public override Size CalculateMinimumSize(ILayoutContainer container, object containerContext)
		{
			return this.CalculateSize( container, containerContext, true );
		}

		public override Size CalculatePreferredSize(ILayoutContainer container, object containerContext)
		{
			return this.CalculateSize( container, containerContext, false );
		}

		public override void LayoutContainer(ILayoutContainer container, object containerContext)
		{
			GridBagHelper( container, containerContext, true, false );
		}

		/// <summary>
		/// Variables holding cached values.  They must be cleared when the layout
		/// is invalidated.
		/// </summary>
		public override void InvalidateLayout() 
		{
			// The next size or layout request rebuilds the grid from the current items. The cache
			// is never checked against item, constraint or visibility changes, so those need this
			// call.
			this.gridBagLayoutCache		= null;
		}
		#endregion Overrides

		#region Public Methods

		/// <summary>
		/// Returns a collection of GridBagLayoutItemDimensions objects for the components
		/// in a given container when the layout manager is performed on that container.
		/// </summary>
		/// <param name="container">The ILayoutContainer being laid out.</param>
		/// <param name="containerContext">Extra information about the layout.</param>
		/// <returns>
		/// gridbag item dimensions.
		/// </returns>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions(Infragistics.Win.Layout.ILayoutContainer container, Object containerContext )
		{
			return GridBagHelper( container, containerContext, false, true );
		}

		#endregion Public Methods

		#region Properties

		/// <summary>
		/// The column widths, in pixels, of the grid that was laid out.
		/// </summary>
		public int[] ColumnWidths
		{ 
			get
			{ 
				GridBagLayoutCache cache = this.GetGridBagLayoutCache();

				// Returns the preferred widths from the cache, not the widths of the last layout.
				// It is the cached array itself, so changing its elements changes later layouts
				// until InvalidateLayout.
				if( null != cache ) 			
					return cache.colWidthsPref;
			
			
				return null; 
			}
		}
		
		/// <summary>
		/// The row heights, in pixels, of the grid that was laid out.
		/// </summary>
		public int[] RowHeights
		{ 
			get 
			{
				GridBagLayoutCache cache = this.GetGridBagLayoutCache();
			
				if( null != cache ) 			
					return cache.rowHeightsPref;
			
				return null;
			}
		}
		
		/// <summary>
		/// Whether weighted components should use all available width
		/// </summary>
		public bool ExpandToFitWidth
		{
			get { return this.expandToFitWidth; }
			// No invalidation is needed: the expand flags are read only when GridBagHelper
			// distributes space, after the cached grid.
			set { this.expandToFitWidth			= value; }
		}
		
		/// <summary>
		/// Whether weighted components should use all available height
		/// </summary>
		public bool ExpandToFitHeight
		{
			get { return this.expandToFitHeight; }
			set { this.expandToFitHeight		= value; }			
		}

		/// <summary>
		/// Layout mode for the gridbag. Internal.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public GridBagLayoutMode LayoutMode {
			get { return gridBagMode; }
			set {
				if( gridBagMode != value ) {
					if( !GridBagLayoutMode.IsDefined( typeof(GridBagLayoutMode), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "LayoutMode", (int)value, typeof( GridBagLayoutMode ) );
					gridBagMode = value;
					// The mode sets the order items are sized in, and the cached widths and
					// heights depend on that order.
					InvalidateLayout();
				}
			}
		}
        
		#endregion Properties

		#region Private Methods

		/// <summary>
		/// Size calculation wrapper.
		/// </summary>
		/// <param name="container">Container to calculate sizes on.</param>
		/// <param name="containerContext">Container context.</param>
		/// <param name="minimum">Size operation modality.</param>
		/// <returns>Container size.</returns>
		private Size CalculateSize( ILayoutContainer container, object containerContext, bool minimum )
		{
			GridBagLayoutCache cache = this.GetGridBagLayoutCache();

			// Insets are already part of the column and row sizes. With no items the result is
			// 0x0.
			return new Size( this.ArrSum( minimum ? cache.colWidthsMin : cache.colWidthsPref ),
				this.ArrSum( minimum ? cache.rowHeightsMin : cache.rowHeightsPref ) );
		}

		/// <summary>
		/// Return the gridbag constraints cache, calculating if it doesn't already exist.
		/// </summary>
		/// <returns> constraints cache for given container</returns>
		private GridBagLayoutCache GetGridBagLayoutCache()
		{
			if( null == this.gridBagLayoutCache )
				this.gridBagLayoutCache = CalculateGridBagLayout();

			return this.gridBagLayoutCache;
		}
        
		/// <summary>
		/// Utility method to lay out a given component within a bounding
		/// rectangle that presumably was created by this layout manager.
		/// </summary>
		/// <param name="x">X-origin of the bounding rectangle</param>
		/// <param name="y">Y-origin of the bounding rectangle</param>
		/// <param name="width">Width of the bounding rectangle</param>
		/// <param name="height">Height of the bounding rectangle</param>
		/// <param name="constraints">the gridbag constraint for the item</param>
		private Rectangle ApplyAnchorFill(
			int x, int y, int width, int height, GridBagConstraintCache constraints)
		{
			// Handle insets...
			Insets insets = constraints.insets;
			// Insets larger than the cell give a negative width or height; GridBagHelper clamps
			// the result to 0.
			if (insets != null) {
				x		+= insets.Left;
				width	-= (insets.Left + insets.Right);
				y		+= insets.Top;
				height	-= (insets.Top + insets.Bottom);
			}

			// Get the initial preferred size for the item.
			int itemX		= constraints.width;
			int itemY		= constraints.height;

			// Adjust the preferred size of the item based on the fill property
			switch (constraints.gc.Fill) {
				// Both fills the inner cell and ignores the anchor.
				case FillType.Both:
					return new Rectangle(x, y, width, height);
				case FillType.Horizontal:
					itemX	= width;
					break;
				case FillType.Vertical:
					itemY	= height;
					break;
				case FillType.None:
					break;
			}

			// Depending on the position, adjust the relevant coordinates appropriately
			switch (constraints.gc.Anchor) {
				// Any anchor not listed here leaves the item at the cell's top-left corner.
				// Example for Center: a cell 100 wide and an item 40 wide put the item 30 pixels
				// in.
				case AnchorType.Top:
					x			+= (width - itemX)/2;
					break;
				case AnchorType.TopRight:
					x			+= width - itemX;
					break;
				case AnchorType.Left:
					y			+= (height - itemY)/2;
					break;	
				case AnchorType.Center:
					x			+= (width - itemX)/2;
					y			+= (height - itemY)/2;
					break;
				case AnchorType.Right:
					x			+= width - itemX;
					y			+= (height - itemY)/2;
					break;	
				case AnchorType.BottomLeft:
					y			+= height - itemY;
					break;	
				case AnchorType.Bottom:
					x			+= (width - itemX)/2;
					y			+= height - itemY;
					break;	
				case AnchorType.BottomRight:
					x			+= width - itemX;
					y			+= height - itemY;
					break;	
			}

			// Return the rectangle with the anchored and filled coordinates
			return new Rectangle(x, y, itemX, itemY);
		}
        
		/// <summary>
		/// Calculates the grid from the layout items and their constraints: places every
		/// visible item in the grid, resolving relative origins and remainder and relative
		/// spans, and works out the weights, preferred and minimum widths of the columns and
		/// the weights, preferred and minimum heights of the rows.
		/// </summary>
		/// <returns>The gridbag layout cache holding the calculated grid.</returns>
		private GridBagLayoutCache CalculateGridBagLayout()
		{
			LayoutItemsCollection items = this.LayoutItems;
			ArrayList list = new ArrayList( items.Count );

			// Items that are not visible take no space and get no cell.
			for( int i = 0; i < items.Count; i++ ) {
				ILayoutItem item = items[i];

				// Null and invisible items get no cell.
				if( null == item || !item.IsVisible )
					continue;

				IGridBagConstraint gc = items.GetConstraint( item ) as IGridBagConstraint;

				// Items without a gridbag constraint are placed with a default one.
				if( null == gc )
					gc = new GridBagConstraint();

				list.Add( new GridBagConstraintCache( item, gc ) );
			}

			GridBagConstraintCache[] gccArr = (GridBagConstraintCache[]) list.ToArray( typeof( GridBagConstraintCache ) );

			// First pass: place the items, counting remainder and relative spans as one cell,
			// to find out the extent of the grid.
			int columnCount, rowCount;
			this.PlaceItems( gccArr, 0, 0, out columnCount, out rowCount );

			// Second pass: with the extent known, remainder and relative spans reach to the end
			// of the row or column (relative ones leave its last cell) and the items that follow
			// them are placed after them.
			int usedColumns, usedRows;
			this.PlaceItems( gccArr, columnCount, rowCount, out usedColumns, out usedRows );

			// A relative span reserves a cell beyond it, so the second pass can report more than
			// the first. Taking the larger count keeps every origin + span inside the arrays.
			columnCount		= Math.Max( columnCount, usedColumns );
			rowCount		= Math.Max( rowCount, usedRows );

			float[] colWeights		= new float[columnCount];
			float[] rowWeights		= new float[rowCount];
			int[] colWidthsPref		= new int[columnCount];
			int[] rowHeightsPref	= new int[rowCount];
			int[] colWidthsMin		= new int[columnCount];
			int[] rowHeightsMin		= new int[rowCount];

			// The items are taken in the order of the layout mode: in the standard mode the
			// items with smaller spans come first so that spanning items only add what the
			// cells they span lack.
			GridBagConstraintCache[] sorted = (GridBagConstraintCache[]) gccArr.Clone();

			// Columns.
			Array.Sort( sorted, new LayoutItemComparer( this, false ) );

			// Weights go first because SpreadSize divides what an item lacks by the weights of the
			// cells it spans.
			for( int i = 0; i < sorted.Length; i++ )
				this.SpreadWeight( colWeights, sorted[i].originX, sorted[i].spanX, sorted[i].weightX );

			for( int i = 0; i < sorted.Length; i++ ) {
				GridBagConstraintCache gcc = sorted[i];
				Size prefSize = gcc.item.PreferredSize;
				Size minSize = gcc.item.MinimumSize;
				int insetsWidth = null != gcc.insets ? gcc.insets.Left + gcc.insets.Right : 0;

				// Negative sizes count as 0. The insets are added, so a column is never narrower
				// than an item's minimum plus its insets.
				gcc.width = Math.Max( 0, Math.Max( prefSize.Width, minSize.Width ) );

				this.SpreadSize( colWidthsMin, colWeights, gcc.originX, gcc.spanX, Math.Max( 0, minSize.Width ) + insetsWidth );
				this.SpreadSize( colWidthsPref, colWeights, gcc.originX, gcc.spanX, gcc.width + insetsWidth );
			}

			// Rows.
			Array.Sort( sorted, new LayoutItemComparer( this, true ) );

			for( int i = 0; i < sorted.Length; i++ )
				this.SpreadWeight( rowWeights, sorted[i].originY, sorted[i].spanY, sorted[i].weightY );

			for( int i = 0; i < sorted.Length; i++ ) {
				GridBagConstraintCache gcc = sorted[i];
				Size prefSize = gcc.item.PreferredSize;
				Size minSize = gcc.item.MinimumSize;
				int insetsHeight = null != gcc.insets ? gcc.insets.Top + gcc.insets.Bottom : 0;

				gcc.height = Math.Max( 0, Math.Max( prefSize.Height, minSize.Height ) );

				this.SpreadSize( rowHeightsMin, rowWeights, gcc.originY, gcc.spanY, Math.Max( 0, minSize.Height ) + insetsHeight );
				this.SpreadSize( rowHeightsPref, rowWeights, gcc.originY, gcc.spanY, gcc.height + insetsHeight );
			}

			// A column or row is never preferred smaller than its minimum.
			for( int i = 0; i < columnCount; i++ )
				colWidthsPref[i] = Math.Max( colWidthsPref[i], colWidthsMin[i] );

			for( int i = 0; i < rowCount; i++ )
				rowHeightsPref[i] = Math.Max( rowHeightsPref[i], rowHeightsMin[i] );

			return new GridBagLayoutCache( gccArr, colWeights, rowWeights, colWidthsPref, rowHeightsPref, colWidthsMin, rowHeightsMin );
		}

		/// <summary>
		/// Places the items in the grid. An explicit origin is kept. A relative origin places
		/// the item after the previous item of its row (or below the previous item of its column):
		/// both origins relative continue the row of the previous item, the row below a row ended
		/// by a remainder width, or the column after a column ended by a remainder height.
		/// </summary>
		/// <param name="gccArr">Cached constraints of the items, in the order of the layout items.</param>
		/// <param name="columnCount">Number of columns that remainder and relative widths reach to; 0 to count them as one column.</param>
		/// <param name="rowCount">Number of rows that remainder and relative heights reach to; 0 to count them as one row.</param>
		/// <param name="usedColumns">Returns the number of columns the items take.</param>
		/// <param name="usedRows">Returns the number of rows the items take.</param>
		private void PlaceItems( GridBagConstraintCache[] gccArr, int columnCount, int rowCount, out int usedColumns, out int usedRows )
		{
			// For each row the column after the last item placed in it and for each column
			// the row below the last item placed in it.
			IntExpandableArray nextColumn	= new IntExpandableArray( gccArr.Length );
			IntExpandableArray nextRow		= new IntExpandableArray( gccArr.Length );

			// Row (or column) in which items with both origins relative are placed.
			int curRow = -1;
			int curCol = -1;

			usedColumns		= 0;
			usedRows		= 0;

			for( int i = 0; i < gccArr.Length; i++ ) {
				GridBagConstraintCache gcc = gccArr[i];

				// Any negative origin counts as Relative. Reading the gc* values, not the placed
				// ones, lets every pass start afresh.
				int x = gcc.gcOriginX < 0 ? GridBagConstraintConstants.Relative : gcc.gcOriginX;
				int y = gcc.gcOriginY < 0 ? GridBagConstraintConstants.Relative : gcc.gcOriginY;
				int spanX, spanY;

				if( x < 0 && y < 0 ) {
					// With both origins relative, the item continues the current row, else the
					// current column. The first such item starts in row 0.
					if( curRow >= 0 )
						y = curRow;
					else if( curCol >= 0 )
						x = curCol;
					else
						y = 0;
				}

				if( x < 0 ) {
					// The rows are resolved before the column because the next free column is the
					// largest over every row the item spans.
					spanY	= this.ResolveSpan( gcc.gcSpanY, y, rowCount );
					x		= this.ArrMax( nextColumn, y, spanY );
					spanX	= this.ResolveSpan( gcc.gcSpanX, x, columnCount );
				}
				else if( y < 0 ) {
					// The columns are resolved before the row for the same reason: the next free
					// row is the largest over every spanned column.
					spanX	= this.ResolveSpan( gcc.gcSpanX, x, columnCount );
					y		= this.ArrMax( nextRow, x, spanX );
					spanY	= this.ResolveSpan( gcc.gcSpanY, y, rowCount );
				}
				else {
					spanX	= this.ResolveSpan( gcc.gcSpanX, x, columnCount );
					spanY	= this.ResolveSpan( gcc.gcSpanY, y, rowCount );
				}

				gcc.originX		= x;
				gcc.originY		= y;
				gcc.spanX		= spanX;
				gcc.spanY		= spanY;

				// Overwrites rather than raises the next free column of each spanned row, and the
				// next free row of each spanned column. So the item placed last decides where the
				// next relative one goes.
				this.ArrInit( nextColumn, x + spanX, y, spanY );
				this.ArrInit( nextRow, y + spanY, x, spanX );

				// A relative span leaves the last cell of the row or column to another item.
				usedColumns		= Math.Max( usedColumns, x + spanX + ( GridBagConstraintConstants.Relative == gcc.gcSpanX ? 1 : 0 ) );
				// Example: an item at column 2 whose Relative width resolved to one cell counts as
				// 4 columns.
				usedRows		= Math.Max( usedRows, y + spanY + ( GridBagConstraintConstants.Relative == gcc.gcSpanY ? 1 : 0 ) );

				if( GridBagConstraintConstants.Remainder == gcc.gcSpanX ) {
					// Last item of its row: continue in the row below it.
					curRow = y + spanY;
					curCol = -1;
				}
				else if( GridBagConstraintConstants.Remainder == gcc.gcSpanY ) {
					// Last item of its column: continue in the column after it.
					curCol = x + spanX;
					curRow = -1;
				}
				else if( curCol >= 0 )
					curCol = x;
				else
					curRow = y;
			}
		}

		/// <summary>
		/// Returns the number of cells an item spans.
		/// </summary>
		/// <param name="span">Span of the constraint: a positive number, Remainder or Relative.</param>
		/// <param name="origin">Origin of the item in the same direction.</param>
		/// <param name="count">Number of cells in that direction, 0 if not known yet.</param>
		/// <returns>Number of cells, at least one.</returns>
		private int ResolveSpan( int span, int origin, int count )
		{
			if( span > 0 )
				return span;

			// In the first pass the count is unknown, and Remainder and Relative spans take one
			// cell.
			if( count <= 0 )
				return 1;

			// Remainder reaches to the last cell, Relative to the one before it.
			if( GridBagConstraintConstants.Remainder == span )
				return Math.Max( 1, count - origin );

			// Any span that is neither positive nor Remainder resolves as Relative. Example with
			// count 5 and origin 2: Remainder spans 3 cells, Relative 2.
			return Math.Max( 1, count - 1 - origin );
		}

		/// <summary>
		/// Raises the weights of the columns (or rows) an item spans so that they add up to at
		/// least the item's weight. The difference is spread in proportion to the weights the
		/// cells already have, or given to the last cell if they have none.
		/// </summary>
		/// <param name="weights">Column or row weights.</param>
		/// <param name="startIndex">First cell of the item.</param>
		/// <param name="len">Number of cells the item spans.</param>
		/// <param name="weight">Weight of the item.</param>
		private void SpreadWeight( float[] weights, int startIndex, int len, float weight )
		{
			if( weight <= 0F )
				return;

			float current = this.ArrSum( weights, startIndex, len );

			// Weights only grow, and an item whose cells already carry its weight changes nothing.
			// Example: cells [1,3] under an item of weight 8 get 4 more in the ratio 1:3, giving
			// [2,6]. Cells with no weight give it all to the last one.
			if( weight <= current )
				return;

			float extra = weight - current;

			if( current > 0F ) {
				for( int i = 0; i < len; i++ )
					weights[startIndex + i] += extra * weights[startIndex + i] / current;
			}
			else
				weights[startIndex + len - 1] += extra;
		}

		/// <summary>
		/// Widens the columns (or heightens the rows) an item spans so that they add up to at
		/// least the size the item needs; what they lack is spread by weight.
		/// </summary>
		/// <param name="sizes">Column widths or row heights.</param>
		/// <param name="weights">Column or row weights.</param>
		/// <param name="startIndex">First cell of the item.</param>
		/// <param name="len">Number of cells the item spans.</param>
		/// <param name="size">Size the item needs, insets included.</param>
		private void SpreadSize( int[] sizes, float[] weights, int startIndex, int len, int size )
		{
			int current = this.ArrSum( sizes, startIndex, len );

			// Sizes only grow. What the item lacks goes by weight, or all to the last cell when
			// the cells have no weight.
			if( size > current )
				this.DistributeByWeight( sizes, weights, startIndex, len, size - current );
		}

		/// <summary>
		/// Adds an amount of pixels to a range of columns (or rows) in proportion to their
		/// weights; if none of them has a weight the last one gets all of it.
		/// </summary>
		/// <param name="sizes">Column widths or row heights.</param>
		/// <param name="weights">Column or row weights.</param>
		/// <param name="startIndex">First cell of the range.</param>
		/// <param name="len">Number of cells in the range.</param>
		/// <param name="amount">Pixels to add.</param>
		private void DistributeByWeight( int[] sizes, float[] weights, int startIndex, int len, int amount )
		{
			float totalWeight = this.ArrSum( weights, startIndex, len );

			if( totalWeight <= 0F ) {
				sizes[startIndex + len - 1] += amount;
				return;
			}

			// Round the running total so that the parts add up to the amount exactly.
			float weightSoFar = 0F;
			int given = 0;

			for( int i = 0; i < len; i++ ) {
				weightSoFar += weights[startIndex + i];

				// The last cell takes the exact remainder. Example: 10 pixels over three equal
				// weights round to running totals 3, 7 and 10, giving 3, 4 and 3.
				int upTo = ( i == len - 1 ) ? amount : (int) Math.Round( amount * weightSoFar / totalWeight );

				// Keeps the running total between what was already given and the amount, so no
				// cell gets a negative share.
				upTo = Math.Min( amount, Math.Max( given, upTo ) );

				sizes[startIndex + i] += upTo - given;
				given = upTo;
			}
		}

		/// <summary>
		/// Takes pixels from a range of columns (or rows) in proportion to the given factors,
		/// never making a cell smaller than its minimum.
		/// </summary>
		/// <param name="sizes">Column widths or row heights.</param>
		/// <param name="minSizes">Minimum column widths or row heights.</param>
		/// <param name="factors">Share of each cell; cells with no share give nothing.</param>
		/// <param name="amount">Pixels to take.</param>
		/// <returns>Pixels that could not be taken.</returns>
		private int ShrinkByFactor( int[] sizes, int[] minSizes, float[] factors, int amount )
		{
			// Repeats until all is taken or no cell with a factor is above its minimum. The return
			// value is what is left.
			while( amount > 0 ) {
				float totalFactor = 0F;

				for( int i = 0; i < sizes.Length; i++ ) {
					if( factors[i] > 0F && sizes[i] > minSizes[i] )
						totalFactor += factors[i];
				}

				if( totalFactor <= 0F )
					break;

				int taken = 0;

				for( int i = 0; i < sizes.Length && taken < amount; i++ ) {
					if( factors[i] <= 0F || sizes[i] <= minSizes[i] )
						continue;

					// Example: 10 pixels from factors 1 and 3 take 2 and 7 in the first round; the
					// last pixel comes from the first cell in the next round.
					int take = (int) ( amount * factors[i] / totalFactor );

					// Always make progress: the rounding must not leave pixels for ever.
					if( 0 == take )
						take = 1;

					// A cell never gives more than is left to take, nor more than it has above its
					// minimum.
					take = Math.Min( take, Math.Min( amount - taken, sizes[i] - minSizes[i] ) );

					sizes[i] -= take;
					taken += take;
				}

				amount -= taken;
			}

			return amount;
		}

		/// <summary>
		/// Sizes the columns (or rows) to the space the container gives. With more space
		/// than preferred and ExpandToFitWidth (ExpandToFitHeight) set, the extra goes to the
		/// weighted columns by weight; otherwise the columns keep their preferred sizes. With
		/// less space than preferred, the weighted columns give up the missing space first, by
		/// weight, then the others in proportion to what they can give; no column gets smaller
		/// than its minimum.
		/// </summary>
		/// <param name="prefSizes">Preferred column widths or row heights.</param>
		/// <param name="minSizes">Minimum column widths or row heights.</param>
		/// <param name="weights">Column or row weights.</param>
		/// <param name="available">Space the container gives.</param>
		/// <param name="expandToFit">Whether the weighted columns or rows take all the extra space.</param>
		/// <returns>The column widths or row heights.</returns>
		private int[] DistributeSpace( int[] prefSizes, int[] minSizes, float[] weights, int available, bool expandToFit )
		{
			// A copy, because the cached preferred sizes must stay as they are for later layouts.
			int[] sizes = (int[]) prefSizes.Clone();
			int difference = available - this.ArrSum( prefSizes );

			if( difference > 0 ) {
				// Without ExpandToFit or any weight, the extra space is left unused after the last
				// column.
				if( expandToFit && this.ArrSum( weights ) > 0F )
					this.DistributeByWeight( sizes, weights, 0, sizes.Length, difference );
			}
			else if( difference < 0 ) {
				// Weighted columns give first. Whatever they cannot give is taken from all columns
				// by how far each still is above its minimum. If even that is not enough, the grid
				// stays larger than the space.
				int missing = this.ShrinkByFactor( sizes, minSizes, weights, -difference );

				if( missing > 0 ) {
					float[] slack = new float[sizes.Length];

					for( int i = 0; i < sizes.Length; i++ )
						slack[i] = sizes[i] - minSizes[i];

					this.ShrinkByFactor( sizes, minSizes, slack, missing );
				}
			}

			return sizes;
		}

		/// <summary>
		/// Returns the offsets of the grid lines for the given column widths (or row heights):
		/// one more than there are columns, the first one 0.
		/// </summary>
		/// <param name="sizes">Column widths or row heights.</param>
		/// <returns>Offsets of the grid lines.</returns>
		private int[] GetCoordinates( int[] sizes )
		{
			int[] coordinates = new int[sizes.Length + 1];

			for( int i = 0; i < sizes.Length; i++ )
				coordinates[i + 1] = coordinates[i] + sizes[i];

			return coordinates;
		}

		/// <summary>
		/// Lays the grid out in the container's layout area: sizes the columns and rows to it,
		/// computes the cell of each item and, through its anchor, fill and insets, the item's
		/// own rectangle. Then either positions the items in the container or returns their
		/// dimensions.
		/// </summary>
		/// <param name="container">The container being laid out.</param>
		/// <param name="containerContext">Extra information about the layout, passed back to the container.</param>
		/// <param name="layout">Whether the items are positioned in the container.</param>
		/// <param name="calculateDimensionsOnly">Whether only the item dimensions are calculated and returned, without positioning the items.</param>
		/// <returns>The item dimensions if calculateDimensionsOnly is true, otherwise null.</returns>
		private GridBagLayoutItemDimensionsCollection GridBagHelper( ILayoutContainer container, object containerContext, bool layout, bool calculateDimensionsOnly )
		{
			GridBagLayoutCache cache = this.GetGridBagLayoutCache();
			Rectangle bounds = container.GetBounds( containerContext );

			// Gridize for the size of the container.
			int[] colWidths		= this.DistributeSpace( cache.colWidthsPref, cache.colWidthsMin, cache.colWeights, bounds.Width, this.expandToFitWidth );
			int[] rowHeights	= this.DistributeSpace( cache.rowHeightsPref, cache.rowHeightsMin, cache.rowWeights, bounds.Height, this.expandToFitHeight );

			// Stored in the shared cache; they describe the last container laid out.
			cache.colCoordinates		= this.GetCoordinates( colWidths );
			cache.rowCoordinates		= this.GetCoordinates( rowHeights );

			GridBagLayoutItemDimensionsCollection dimensions = null;

			// When both flags are set, dimensions are returned and nothing is positioned.
			// LayoutContainer passes only layout.
			if( calculateDimensionsOnly )
				dimensions = new GridBagLayoutItemDimensionsCollection( colWidths, rowHeights );

			for( int i = 0; i < cache.gccArr.Length; i++ ) {
				GridBagConstraintCache gcc = cache.gccArr[i];

				// The cell of the item.
				int x		= bounds.X + cache.colCoordinates[gcc.originX];
				int y		= bounds.Y + cache.rowCoordinates[gcc.originY];
				int width	= cache.colCoordinates[gcc.originX + gcc.spanX] - cache.colCoordinates[gcc.originX];
				int height	= cache.rowCoordinates[gcc.originY + gcc.spanY] - cache.rowCoordinates[gcc.originY];

				// The item gets its preferred size, as far as the cell less the insets allows.
				Size prefSize	= gcc.item.PreferredSize;
				Size minSize	= gcc.item.MinimumSize;
				int innerWidth	= width;
				int innerHeight	= height;

				if( null != gcc.insets ) {
					innerWidth	-= gcc.insets.Left + gcc.insets.Right;
					innerHeight	-= gcc.insets.Top + gcc.insets.Bottom;
				}

				// Must be set before ApplyAnchorFill, which anchors and fills from these sizes.
				// The item is never larger than the cell less its insets.
				gcc.width	= Math.Max( 0, Math.Min( Math.Max( prefSize.Width, minSize.Width ), innerWidth ) );
				gcc.height	= Math.Max( 0, Math.Min( Math.Max( prefSize.Height, minSize.Height ), innerHeight ) );

				Rectangle rect = this.ApplyAnchorFill( x, y, width, height, gcc );

				rect.Width	= Math.Max( 0, rect.Width );
				rect.Height	= Math.Max( 0, rect.Height );

				if( calculateDimensionsOnly )
					dimensions.Add( gcc.item, new GridBagLayoutItemDimensions( gcc.originX, gcc.originY, gcc.spanX, gcc.spanY, rect ) );
				else if( layout )
					container.PositionItem( gcc.item, rect, containerContext );
			}

			return dimensions;
		}

		#region Array Utility methods

		/// <summary>
		/// Utility method to get an int array's sum.
		/// </summary>
		/// <param name="arr"> int[] - array to sum the elements of</param>
		/// <returns>sum of the elements in the array</returns>
		private int ArrSum( int[] arr )
			// Sums the entire array.
		{
			return ArrSum( arr, 0, arr.Length );
		}

		/// <summary>
		/// Utility method to get a float array's sum.
		/// </summary>
		/// <param name="arr"> float[] - array to sum the elements of</param>
		/// <returns>sum of the elements in the array</returns>
		private float ArrSum( float[] arr )
			// Sums the entire array.
		{
			return ArrSum( arr, 0, arr.Length );
		}

		/// <summary>
		/// Utility method to get an int array's sum within a given range
		/// </summary>
		/// <param name="arr">int[] - Array to sum the elements of</param>
		/// <param name="startIndex">integer - Starting index for the sum</param>
		/// <param name="len">integer - Length of the array to sum</param>
		/// <returns>sum of the specified elements </returns>
		private int ArrSum( int[] arr, int startIndex, int len )
			// Sums [startIndex, startIndex + len[.
		{
			int sum = 0;
			for( int i=0; i<len; i++ ) {
				sum += arr[startIndex + i];
			}
			return sum;
		}

		/// <summary>
		/// Utility method to get a float arrays sum.
		/// </summary>
		/// <param name="arr">float[] - Array to sum the elements of</param>
		/// <param name="startIndex">integer - Starting index for the sum</param>
		/// <param name="len">integer - Length of the array to sum</param>
		/// <returns>float - sum of the specified array</returns>
		private float ArrSum( float[] arr, int startIndex, int len )
			// Sums [startIndex, startIndex + len[.
		{
			float sum = 0;
			for( int i=0; i<len; i++ ) {
				sum += arr[startIndex + i];
			}
			return sum;
		}

		/// <summary>
		/// Utility method to get the maximum element of an IntExpandableArray within
		/// a given range
		/// </summary>
		/// <param name="arr">IntExpandableArray - Array to get maximum element</param>
		/// <param name="startIndex">Starting index for find</param>
		/// <param name="len">Length to search</param>
		/// <returns>int - maximum value </returns>
		private int ArrMax( IntExpandableArray arr, int startIndex, int len )
		{
			// Always reads the first cell, even when len is 0; spans here are at least 1.
			int max = arr[startIndex];
			for( int i=1; i<len; i++ ) {
				max = Math.Max( max, arr[startIndex + i] );
			}
			return max;
		}

		/// <summary>
		/// Utility method to initialize an IntExpandableArray to a specified value
		/// </summary>
		/// <param name="arr">Array to initialize</param>
		/// <param name="val">New value for array</param>
		private void ArrInit(IntExpandableArray arr, int val)
		{
			ArrInit(arr, val, 0, arr.Length);
		}

		/// <summary>
		/// Utility method to initialize an int array to a specified value
		/// </summary>
		/// <param name="arr">Array to initialize</param>
		/// <param name="val">New value for array</param>
		private void ArrInit(int[] arr, int val)
		{
			ArrInit(arr, val, 0, arr.Length);
		}

		/// <summary>
		/// Utility method to initialize a float array to a specified value
		/// </summary>
		/// <param name="arr">Array to initialize</param>
		/// <param name="val">New value for array</param>
		private void ArrInit(float[] arr, float val)
		{
			ArrInit(arr, val, 0, arr.Length);
		}

		/// <summary>
		/// Utility method to initialize an IntExpandableArray in a specified
		/// range
		/// </summary>
		/// <param name="arr">Array to be initialized</param>
		/// <param name="val">Value to initialize array</param>
		/// <param name="startIndex">Starting index</param>
		/// <param name="len">Length of initialization</param>
		private void ArrInit(IntExpandableArray arr, int val, int startIndex, int len)
		{
			for(int i=0; i<len; i++) {
				arr[startIndex + i] = val;
			}
		}

		/// <summary>
		/// Utility method to initialize an int array in a specified
		/// range
		/// </summary>
		/// <param name="arr">Array to be initialized</param>
		/// <param name="val">Value to initialize array</param>
		/// <param name="startIndex">Starting index</param>
		/// <param name="len">Length of initialization</param>
		private void ArrInit(int[] arr, int val, int startIndex, int len)
		{
			for(int i=0; i<len; i++) {
				arr[startIndex + i] = val;
			}
		}

		/// <summary>
		/// Utility method to initialize a float array in a specified
		/// range
		/// </summary>
		/// <param name="arr">Array to be initialized</param>
		/// <param name="val">Value to initialize array</param>
		/// <param name="startIndex">Starting index</param>
		/// <param name="len">Length of initialization</param>
		private void ArrInit(float[] arr, float val, int startIndex, int len)
		{
			for(int i=0; i<len; i++) {
				arr[startIndex + i] = val;
			}
		}

		#endregion // Array utility

		#endregion Private Methods
	}
} // namespace
