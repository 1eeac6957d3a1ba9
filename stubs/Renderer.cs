// Stand-in for the ink engine's renderer (GardeTix.IInk.Renderer): the engine is not rebuilt here; this one only records that it was disposed.
using System;

namespace GardeTix.IInk
{
	internal class Renderer : IDisposable
	{
		internal bool Disposed;

		public void Dispose()
		{
			Disposed = true;
		}
	}
}
