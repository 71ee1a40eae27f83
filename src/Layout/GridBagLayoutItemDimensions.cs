using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.Design;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Describes the space allocated to an item after a GridBagLayoutManager
	/// has finished laying out a form.  Outer dimensions are the item space as
	/// allocated in the grid area, Border plus Padding is the maximum size of the
	/// item interior.		
	/// </summary>
	public class GridBagLayoutItemDimensions
	{
		/// <summary>
		/// All values are fixed at construction; there are no setters.
		/// </summary>
		private int originX, originY, spanX, spanY;
		Rectangle bounds = Rectangle.Empty;

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="originX">The X-origin of the item in the grid</param>
		/// <param name="originY">The Y-origin of the item in the grid</param>
		/// <param name="spanX">The number of columns the item spans in the X-direction</param>
		/// <param name="spanY">The number of rows the item spans in the Y-direction</param>
		/// <param name="bounds">The bounding rectangle of the item</param>
		internal GridBagLayoutItemDimensions(int originX, int originY, int spanX, int spanY, Rectangle bounds)
		{
			// save all the parameters
			this.originX					= originX;
			this.originY					= originY;
			this.spanX						= spanX;
			this.spanY						= spanY;
			// Rectangle is a struct, so this stores a copy and later changes by the caller do not
			// reach it.
			this.bounds						= bounds;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The X-origin of the item in the grid
		/// </summary>
		public int OriginX
		{
			get {return originX;}
		}

		/// <summary>
		/// The Y-origin of the item in the grid
		/// </summary>
		public int OriginY
		{
			get {return originY;}
		}

		/// <summary>
		/// The number of columns the item spans in the X-direction
		/// </summary>
		public int SpanX
		{
			get {return spanX;}
		}

		/// <summary>
		/// The number of rows the item spans in the Y-direction
		/// </summary>
		public int SpanY
		{
			get {return spanY;}
		}

		/// <summary>
		/// The bounding rectangle of the item
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			// Returns a copy of the struct, so changing it does not alter this item.
			get {return bounds;}
		}

		#endregion

	} // GridBagLayoutItemDimensions
}
