using System;

namespace Calbelia
{
	/// <summary>
	/// Base of the classes that hold resources: <see cref="Dispose()"/> calls
	/// <see cref="Dispose(bool)"/> once, which subclasses override to free them.
	/// </summary>
	public abstract class Disposable : IDisposable
	{
		private bool m_disposed;

		protected Disposable()
		{
		}

		public void Dispose()
		{
			if (m_disposed)
				return;
			m_disposed = true;
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>True once <see cref="Dispose()"/> has been called.</summary>
		public bool Disposed
		{
			get { return m_disposed; }
		}
	}
}
