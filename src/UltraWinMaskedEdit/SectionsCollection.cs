using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The ordered collection of the sections an input mask is parsed into.
	/// </summary>
	public class SectionsCollection : SubObjectsCollectionBase
	{
		#region Private Vars

		private MaskInfo maskInfo = null;

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new, empty <see cref="SectionsCollection"/>.
		/// </summary>
		internal SectionsCollection()
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The initial capacity of the list.
		/// </summary>
		protected override int InitialCapacity
		{
			// This is only the starting capacity; the list still grows past five sections.
			get { return 5; }
		}

		/// <summary>
		/// Returns true: the sections are made by the mask parser only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the section at the specified index.
		/// </summary>
		public SectionBase this[ int index ]
		{
			get { return (SectionBase)this.GetItem( index ); }
		}

		internal MaskInfo MaskInfo
		{
			get { return this.maskInfo; }
			set { this.maskInfo = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a section at the end of the collection.
		/// </summary>
		internal void Add( SectionBase section )
		{
			this.InternalAdd( section );
			// The section is added first, so it is already in this collection when
			// InitializeSections receives it.
			section.InitializeSections( this );
		}

		/// <summary>
		/// Returns the first section of exactly the specified type, or null.
		/// </summary>
		internal SectionBase Find( Type type )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				// Only an exact type match counts, so a section of a derived type is not found by
				// its base type. When several sections match, the first in mask order is returned.
				if ( this[ i ].GetType() == type )
					return this[ i ];
			}

			return null;
		}

		#endregion // Methods
	}
}
