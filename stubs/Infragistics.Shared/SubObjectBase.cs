// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for the sub-objects of a control (appearances, settings, items): it notifies
	/// its listeners of property changes, forwards the changes of its own sub-objects to them
	/// and carries a Tag.
	/// </summary>
	public abstract class SubObjectBase : DisposableObject
	{
		#region Members

		/// <summary>
		/// The value of the Tag property.
		/// </summary>
		protected object tagValue = null;

		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		#endregion // Members

		#region Events

		/// <summary>
		/// Raised after a property of this object, or of one of its sub-objects, has changed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		/// <summary>
		/// Raised when this object is disposed.
		/// </summary>
		public event SubObjectDisposedEventHandler SubObjectDisposed;

		#endregion // Events

		#region Tag

		/// <summary>
		/// An object of the caller's that this object carries.
		/// </summary>
		[Browsable( false )]
		[DefaultValue( null )]
		public object Tag
		{
			get { return this.tagValue; }
			set
			{
				if ( value != this.tagValue )
				{
					this.tagValue = value;
					this.OnTagChanged();
				}
			}
		}

		/// <summary>
		/// Called when the Tag has changed.
		/// </summary>
		protected virtual void OnTagChanged()
		{
		}

		/// <summary>
		/// Returns true if the Tag is set to a value that can be serialized.
		/// </summary>
		protected bool ShouldSerializeTag()
		{
			return null != this.tagValue && Serialization.Utils.IsSafelySerializable( this.tagValue );
		}

		/// <summary>
		/// Resets the Tag to null.
		/// </summary>
		public void ResetTag()
		{
			this.Tag = null;
		}

		/// <summary>
		/// Writes the Tag to the serialization info when it is serializable.
		/// </summary>
		protected void SerializeTag( SerializationInfo info )
		{
			if ( this.ShouldSerializeTag() )
				Serialization.Utils.SerializeObjectProperty( info, "Tag", this.tagValue );
		}

		/// <summary>
		/// Reads the Tag from a serialization entry written by <see cref="SerializeTag"/>.
		/// </summary>
		protected void DeserializeTag( SerializationEntry entry )
		{
			this.tagValue = Serialization.Utils.DeserializeObjectProperty( entry );
		}

		#endregion // Tag

		#region SubObjectPropChangeHandler

		/// <summary>
		/// A handler to hook to the SubObjectPropChanged event of a sub-object: it hands
		/// the sub-object's change to <see cref="OnSubObjectPropChanged"/>. The same instance
		/// is returned each time, so that it can be unhooked.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Called when a sub-object this object listens to has changed. The default
		/// implementation does nothing.
		/// </summary>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		#endregion // SubObjectPropChangeHandler

		#region NotifyPropChange

		/// <summary>
		/// Raises SubObjectPropChanged for the specified property.
		/// </summary>
		/// <param name="propId">The id of the property that changed.</param>
		public void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Raises SubObjectPropChanged for the specified property, caused by the specified
		/// change of a sub-object.
		/// </summary>
		/// <param name="propId">The id of the property that changed.</param>
		/// <param name="trigger">The change that caused this one, or null.</param>
		public virtual void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( null != handler )
				handler( new PropChangeInfo( this, propId, trigger ) );
		}

		/// <summary>
		/// Raises SubObjectPropChanged with the specified change as it is (to hand on the
		/// change of an object this one stands for).
		/// </summary>
		/// <param name="propChange">The change to hand on.</param>
		protected void NotifyPropChange( PropChangeInfo propChange )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( null != handler && null != propChange )
				handler( propChange );
		}

		#endregion // NotifyPropChange

		#region OnDispose

		/// <summary>
		/// Raises SubObjectDisposed and drops the listeners.
		/// </summary>
		protected override void OnDispose()
		{
			SubObjectDisposedEventHandler handler = this.SubObjectDisposed;

			if ( null != handler )
				handler( this );

			this.SubObjectDisposed = null;
			this.SubObjectPropChanged = null;
		}

		#endregion // OnDispose
	}
}
