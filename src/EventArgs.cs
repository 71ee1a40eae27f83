using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region DrawValueListItemEventArgs

	/// <summary>
	/// Event arguments used for the DrawValueListItem event
	/// </summary>
	public class DrawValueListItemEventArgs : EventArgs
	{		
		/// <summary>
		/// Constructor for the new DrawValueListItemEventArgs
		/// </summary>
		/// <param name="drawItemEventArgs">The DrawItemEventArgs from the windows forms OnDrawItem method</param>
		/// <param name="valueListItem">The ValueListItem being drawn</param>
		/// <param name="resolvedAppearance">The fully resolved appearance for this item</param>
		public DrawValueListItemEventArgs( DrawItemEventArgs drawItemEventArgs, ValueListItem valueListItem, AppearanceData resolvedAppearance )
		{
			// Stored as given with no null checks. The drop-down passes its own DrawItemEventArgs
			// and the item's merged AppearanceData.
			this.drawItemEventArgs = drawItemEventArgs;
			this.valueListItem = valueListItem;
			this.resolvedAppearance = resolvedAppearance;
		}

		private AppearanceData resolvedAppearance;
		private DrawItemEventArgs drawItemEventArgs;
		/// <summary>
		/// Defaults to true. A handler sets it to false to draw the item itself; OnDrawItem then
		/// returns right after firing the event and draws nothing.
		/// </summary>
		private bool doDefaultDrawing = true;
		private ValueListItem valueListItem = null;

		/// <summary>
		/// Returns or set whether the control should draw automatically or not
		/// </summary>
		public bool DoDefaultDrawing { get { return doDefaultDrawing; } set { doDefaultDrawing = value; } }

		/// <summary>
		/// Returns the fully resolved AppearanceData for the ValueListItem
		/// </summary>
		public AppearanceData ResolvedAppearance { get { return resolvedAppearance; } }
		
		/// <summary>
		/// Returns the DrawItemEventArgs from the windows forms OnDrawItem method
		/// </summary>
		public DrawItemEventArgs DrawItemEventArgs { get { return drawItemEventArgs; } }

		/// <summary>
		/// Returns the ValueListItem being drawn
		/// </summary>
		public ValueListItem ValueListItem { get { return valueListItem; } }
	}
	#endregion DrawValueListItemEventArgs

	#region ValueListChangedEventArgs

	/// <summary>
	/// ValueList changed event arguments.
	/// </summary>
	public class ValueListChangedEventArgs : EventArgs
	{
		/// <summary>Constructor</summary>
		public ValueListChangedEventArgs() : base()
		{
		}
	}
	
	#endregion ValueListChangedEventArgs

}
