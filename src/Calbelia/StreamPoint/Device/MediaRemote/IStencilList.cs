/*
 * Enumerable collection of stencils that can be added, removed and cleared, with membership tests
 * and lookup by stencil object or by string identifier.
 */
using System.Collections;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	public interface IStencilList : IEnumerable
	{
        int Count { get; }
        bool Contains(string stencilId);
        IStencil this[string stencilId] { get; }

		bool Contains(IStencil stencil);
        
        void Add(IStencil stencil);
        void Remove(IStencil stencil);
        void Clear();
	}
}
