// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
namespace Infragistics.Shared
{
	/// <summary>
	/// Handles a property change of a sub-object.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler( PropChangeInfo propChange );

	/// <summary>
	/// Handles the disposal of a sub-object.
	/// </summary>
	public delegate void SubObjectDisposedEventHandler( SubObjectBase subObject );

	/// <summary>
	/// The name under which six files of src hook a <see cref="SubObjectPropChangeEventHandler"/>
	/// to a SubObjectPropChanged event (<c>+= new PropChangeEventHandler( handler )</c>).
	/// It hands the same handler on, so that removing it with a second instance removes the first.
	/// </summary>
	public sealed class PropChangeEventHandler
	{
		private SubObjectPropChangeEventHandler handler;

		/// <summary>
		/// Wraps the specified handler.
		/// </summary>
		public PropChangeEventHandler( SubObjectPropChangeEventHandler handler )
		{
			this.handler = handler;
		}

		/// <summary>
		/// Returns the wrapped handler.
		/// </summary>
		public static implicit operator SubObjectPropChangeEventHandler( PropChangeEventHandler wrapper )
		{
			return null != wrapper ? wrapper.handler : null;
		}
	}
}
