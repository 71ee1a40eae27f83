using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Event arguments for when a UIElement has a change to one of its properties.
	/// </summary>
	public class PropertyChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Stored as passed; null is not rejected, so ChangeInfo may be null.
		/// </summary>
		private PropChangeInfo propChangeInfo;
		
		/// <summary>
		/// Initializes the propery.
		/// </summary>
		public PropertyChangedEventArgs( PropChangeInfo propChangeInfo)
		{
			this.propChangeInfo = propChangeInfo;
		}
		/// <summary>
		/// Contains the information about the property that has changed.
		/// </summary>
		public PropChangeInfo ChangeInfo
		{
			get { return this.propChangeInfo; }
		}
	}
}
