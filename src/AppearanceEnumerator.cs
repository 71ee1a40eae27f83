namespace Infragistics.Win
{
	using System;
	using System.Collections;

	/// <summary>
	/// Provides the ability to iterate Appearances within a <see cref="Infragistics.Win.AppearancesCollection"/>
	/// </summary>     
	/// <remarks>
	/// <p class="body">This enumerator will enumerate keys and/or values that are of type <b>Appearance</b>.
	/// </p>
	/// </remarks>
	/// <remarks>
	/// <p class="body">Typically, the user would not create an instance of this class directly. Rather a <b>AppearancesCollection.GetEnumerator</b> method is used to obtain an instance.
	/// </p>
	/// </remarks>
	/// <seealso cref="Appearance"/>	
	/// <seealso cref="AppearancesCollection.GetEnumerator()"/>
	public class AppearanceEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="appearances">Parent collection</param>
		internal AppearanceEnumerator(AppearancesCollection appearances) : base( (Infragistics.Shared.DisposableObjectCollectionBase) appearances)
		{ 
		}


		/// <summary>
		/// Gets the value of the element at which the enumerator is currently positioned.
		/// </summary>
		/// <value><b>Type:</b> Appearance</value>
		/// <returns>An <b>Object</b> which is of type <b>Appearance</b> for the element the enumerator is currently positioned on.</returns>
		public Appearance Current 
		{
			get
			{
				// Casting to IEnumerator reaches the base class's untyped Current. Reading
				// this.Current here would call this property again and recurse. The cast is
				// unchecked, so an element that is not an Appearance throws InvalidCastException.
				return (Appearance)( ( (IEnumerator) this ).Current );
			}
		}
	}

}
