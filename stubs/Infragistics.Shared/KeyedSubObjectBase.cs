// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A sub-object with a Key that is unique within the collection that holds it.
	/// </summary>
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		#region Members

		private string key;
		private KeyedSubObjectsCollectionBase primaryCollection;

		#endregion // Members

		#region Constructors

		/// <summary>
		/// Creates an object without a key.
		/// </summary>
		protected KeyedSubObjectBase() : this( null )
		{
		}

		/// <summary>
		/// Creates an object with the specified key.
		/// </summary>
		protected KeyedSubObjectBase( string key )
		{
			this.key = key;
		}

		#endregion // Constructors

		#region Key

		/// <summary>
		/// The key of the object. Within the collection that holds the object, no other
		/// item has the same key (compared without regard to case).
		/// </summary>
		[DefaultValue( null )]
		public virtual string Key
		{
			get { return this.key; }
			set
			{
				if ( value == this.key )
					return;

				if ( null != this.primaryCollection && null != value && value.Length > 0 )
				{
					object existing = this.primaryCollection.FindByKey( value );

					if ( null != existing && existing != this )
						throw new ArgumentException( "Key already exists in the collection: " + value, "value" );
				}

				this.key = value;
			}
		}

		/// <summary>
		/// Returns true if a key is set.
		/// </summary>
		protected bool ShouldSerializeKey()
		{
			return null != this.key && this.key.Length > 0;
		}

		#endregion // Key

		#region PrimaryCollection

		/// <summary>
		/// The collection that holds this object, within which its key is unique.
		/// </summary>
		protected internal KeyedSubObjectsCollectionBase PrimaryCollection
		{
			get { return this.primaryCollection; }
			set { this.primaryCollection = value; }
		}

		#endregion // PrimaryCollection

		#region ToString

		/// <summary>
		/// Returns the key, or the type name when there is none.
		/// </summary>
		public override string ToString()
		{
			return null != this.key && this.key.Length > 0 ? this.key : base.ToString();
		}

		#endregion // ToString
	}
}
