/*
 * Presents a binding list as one memory block made of its bindings' memory objects, chained to a
 * following binding list. Reserve reserves every binding, links them in order and continues the
 * chain into the first binding of the next list. It then reserves that list if it is not yet
 * reserved, so a run of lists becomes one linked sequence. Pages also covers the next list, while
 * Write and Free act only on this list's own bindings.
 */
using System.Collections;
using Calbelia.Collections;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
	/// <summary>
	/// Summary description for BindingListMemoryObject.
	/// </summary>
    internal sealed class BindingListMemoryObject : MemoryBlock
    {
		#region Members
		private IBindingList m_bindings;
		#endregion

        #region Constructors
        //------------------------
        private BindingListMemoryObject()
		{
		}
        //------------------------
        public BindingListMemoryObject(IBindingList bindings)
		{
			m_bindings = bindings;
		}

		#endregion

		#region IMemoryBlock Members
		//------------------------
		public override int Size
		{
			get 
			{
				int size = 0;

				foreach(IBinding binding in Bindings)
				{
					size += binding.MemoryObject.Size;
				}

				return size;
			}
		}

		//------------------------
		public override bool IsReserved
		{
			get 
			{
				foreach(IBinding binding in Bindings)
				{
					if (!binding.MemoryObject.IsReserved)
						return false;
				}

				return true;
			}
		}
		public override Set Pages
		{
			get
			{
				Set pages = new Set();

				if (IsMapped)
				{
					foreach(IBinding binding in Bindings)
					{
						pages.Add(binding.MemoryObject.Pages);
					}

					// The next list's Pages in turn includes its own successor, so this collects
					// the pages of the whole rest of the chain.
					if (Bindings.NextBindingList != null)
					{
						pages.Add(Bindings.NextBindingList.MemoryObject.Pages);
					}
				}

				return pages;
			}
		}

		//------------------------
		public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
		{
			// Recursively reserve dependencies first
			foreach(IBinding binding in Bindings)
			{
				// Unlike the attribute list, every binding is reserved here, whether mapped or
				// not.
				binding.MemoryObject.Reserve(virtualMemory, priority);
			}

			// Link each binding
			for(int i = 0; i < Bindings.Count - 1; i++)
			{
				// With list A = [a1, a2] followed by B = [b1], this links a1 to a2, and the step
				// below links a2 to b1. If B is empty, a2's link is set to null.
				Bindings[i].MemoryObject.NextMemoryObject = Bindings[i+1].MemoryObject;
			}

			if (Bindings.Count > 0 && Bindings.NextBindingList != null)
				Bindings[Bindings.Count - 1].MemoryObject.NextMemoryObject = (Bindings.NextBindingList.Count > 0 ? Bindings.NextBindingList[0].MemoryObject : null);

            // Set the pointer to the first binding
			this.Pointer = (Bindings.Count > 0 ? Bindings[0].MemoryObject.Pointer : Pointer.Null);

			// Linking into B before B is reserved works because a link holds the memory object,
			// not its address. The IsReserved check stops at a chain already reserved, and an
			// empty next list counts as reserved.
			if (Bindings.NextBindingList != null && !Bindings.NextBindingList.MemoryObject.IsReserved)
				Bindings.NextBindingList.MemoryObject.Reserve(virtualMemory, priority);
		}

		//------------------------
		public override void Write()
		{
			// The next list is not written from here.
			foreach(IBinding binding in Bindings)
			{
				binding.MemoryObject.Write();
			}
		}

		//------------------------
		public override void Free()
		{
			foreach(IBinding binding in Bindings)
			{
				// Bindings that were never reserved are skipped, and the next list is not freed
				// from here.
				if (binding.MemoryObject.IsReserved)
					binding.MemoryObject.Free();
			}

			// Set pointer to null
			this.Pointer = Pointer.Null;
		}
		#endregion

		#region MonitorBindings
		//------------------------
		[MonitorCollection("Bindings")]
		private IBindingMemoryObject[] BindingList
		{
			get
			{
				ArrayList bindingList = new ArrayList(Bindings.Count);

				foreach(IBinding binding in Bindings)
				{
					bindingList.Add(binding.MemoryObject);
				}

				return bindingList.ToArray(typeof(IBindingMemoryObject)) as IBindingMemoryObject[];
			}
		}
		#endregion

		#region Private Helpers
		/// <summary>
		/// Private access to m_bindings, used by every member above.
		/// </summary>
		private IBindingList Bindings
		{
			get
			{
				return m_bindings;
			}
			set
			{
				m_bindings = value;
			}
		}
		#endregion
	}
}
