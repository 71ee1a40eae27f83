// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Describes a property change: the object whose property changed, the property's id
	/// and, where the change was caused by a change in a sub-object, the change that triggered it.
	/// </summary>
	public class PropChangeInfo
	{
		#region Private Members

		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a PropChangeInfo.
		/// </summary>
		/// <param name="source">The object whose property changed.</param>
		/// <param name="propId">The id of the property that changed.</param>
		/// <param name="trigger">The change that caused this one, or null.</param>
		public PropChangeInfo( object source, Enum propId, PropChangeInfo trigger )
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The object whose property changed.
		/// </summary>
		public object Source
		{
			get { return this.source; }
		}

		/// <summary>
		/// The id of the property that changed (usually an enum value).
		/// </summary>
		public Enum PropId
		{
			get { return this.propId; }
		}

		/// <summary>
		/// The change that caused this one, or null.
		/// </summary>
		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}

		#endregion // Properties

		#region FindPropId

		/// <summary>
		/// Walks this change and its chain of triggers and returns the first whose PropId
		/// equals the specified id, or null.
		/// </summary>
		/// <param name="propId">The property id to look for.</param>
		public PropChangeInfo FindPropId( object propId )
		{
			for ( PropChangeInfo info = this; null != info; info = info.trigger )
			{
				if ( null != info.propId && info.propId.Equals( propId ) )
					return info;
			}

			return null;
		}

		#endregion // FindPropId

		#region FindTrigger

		/// <summary>
		/// Walks this change and its chain of triggers and returns the first whose Source is
		/// the specified object. With null, returns the innermost trigger (the original change).
		/// </summary>
		/// <param name="source">The source to look for, or null for the original change.</param>
		public PropChangeInfo FindTrigger( object source )
		{
			if ( null == source )
			{
				PropChangeInfo info = this;

				while ( null != info.trigger )
					info = info.trigger;

				return info;
			}

			for ( PropChangeInfo info = this; null != info; info = info.trigger )
			{
				if ( info.source == source )
					return info;
			}

			return null;
		}

		#endregion // FindTrigger

		#region ToString

		/// <summary>
		/// Returns the property id and, after it, the trigger chain.
		/// </summary>
		public override string ToString()
		{
			string text = null != this.propId ? this.propId.ToString() : string.Empty;

			if ( null != this.trigger )
				text += " <- " + this.trigger.ToString();

			return text;
		}

		#endregion // ToString
	}
}
