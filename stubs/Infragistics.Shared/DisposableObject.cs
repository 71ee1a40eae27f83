// Stand-in for the maker's Infragistics.Shared library (not available here),
// written from the callers in this library's src/.
using System;
using System.Reflection;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for objects that are disposed once and can tell whether they have been.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{
		#region Private Members

		private bool disposed = false;

		#endregion // Private Members

		#region Dispose

		/// <summary>
		/// Disposes the object. Only the first call has an effect.
		/// </summary>
		public void Dispose()
		{
			if ( this.disposed )
				return;

			this.disposed = true;

			try
			{
				this.OnDispose();
			}
			finally
			{
				GC.SuppressFinalize( this );
			}
		}

		/// <summary>
		/// Called once, when the object is disposed.
		/// </summary>
		protected virtual void OnDispose()
		{
		}

		#endregion // Dispose

		#region Disposed

		/// <summary>
		/// Returns true once the object has been disposed.
		/// </summary>
		public bool Disposed
		{
			get { return this.disposed; }
		}

		#endregion // Disposed

		#region VerifyNotDisposed

		/// <summary>
		/// Throws an ObjectDisposedException if the object has been disposed.
		/// </summary>
		protected void VerifyNotDisposed()
		{
			if ( this.disposed )
				throw new ObjectDisposedException( this.GetType().Name );
		}

		#endregion // VerifyNotDisposed

		#region HasSamePublicKey

		/// <summary>
		/// Returns true if the assembly of the specified type carries the same public key
		/// token as this library's assembly.
		/// </summary>
		/// <param name="type">The type whose assembly is checked.</param>
		public static bool HasSamePublicKey( Type type )
		{
			if ( null == type )
				return false;

			Assembly own = typeof( DisposableObject ).Assembly;

			if ( type.Assembly == own )
				return true;

			byte[] ownToken = own.GetName().GetPublicKeyToken();
			byte[] otherToken = type.Assembly.GetName().GetPublicKeyToken();

			if ( null == ownToken )
				ownToken = new byte[0];
			if ( null == otherToken )
				otherToken = new byte[0];

			if ( ownToken.Length != otherToken.Length )
				return false;

			for ( int i = 0; i < ownToken.Length; i++ )
			{
				if ( ownToken[i] != otherToken[i] )
					return false;
			}

			return true;
		}

		#endregion // HasSamePublicKey
	}
}
