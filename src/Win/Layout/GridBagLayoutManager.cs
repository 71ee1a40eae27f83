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
				list.Capacity = 1 + initialCapacity / ELEMS_PER_ARR;
			}
			/// <summary>
			/// Internal accessor for the quasi-int-array.
			/// </summary>
			/// <param name="index">Index into the array.</param>
			/// <returns>Array.</returns>
			private int[] GetArr( int index ) {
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
				
				this.gcOriginX = this.originX =  gc.OriginX;
				this.gcOriginY = this.originY = gc.OriginY;
				this.gcSpanX = this.spanX = gc.SpanX;
				this.gcSpanY = this.spanY = gc.SpanY;
				this.weightX = gc.WeightX;
				this.weightY = gc.WeightY;
				this.insets = gc.Insets;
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
