/*
 * Places one attribute in virtual memory as a 4-byte record followed directly by its resource.
 * Reserve allocates room for both together and registers this block on its page. It then points
 * the resource at the byte right after the record and reserves the resource. Write stores the
 * attribute key and the pointer to the next attribute in the chain linked by
 * AttributeListMemoryObject. Free releases the resource before this block.
 */
using System;
using System.ComponentModel;
using Calbelia.Collections;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
	/// <summary>
	/// Summary description for AttributeMemoryObject.
	/// </summary>
    [MonitorNavigation("Attribute")]
    internal sealed class AttributeMemoryObject : MemoryBlock, IAttributeMemoryObject
	{
		#region Members
		private IAttribute m_attribute;
		/// <summary>
		/// Next attribute in the chain, set by the owning list; when unset, Write stores a null
		/// pointer.
		/// </summary>
		private IAttributeMemoryObject m_next;
		/// <summary>
		/// Must be assigned before Reserve or Pages is used, since both read it.
		/// </summary>
		private IResourceMemoryObject m_resource;
		#endregion

		#region Constructors
		//------------------------
		private AttributeMemoryObject()
		{
		}
		//------------------------
		public AttributeMemoryObject(IAttribute attribute)
		{
			m_attribute = attribute;
		}
		#endregion

		#region Override Object Members
		//------------------------
		public override string ToString()
		{
			return string.Format("[Attribute: {0}]", Attribute.Value);
		}
		#endregion

		#region IMemoryBlock Members
		//------------------------
		public override int Size
		{
			get 
			{
				// Fixed record size; the resource's bytes are counted separately in Reserve.
				return 4;
			}
		}

		public override Set Pages
		{
			get
			{
				Set pages = new Set();

				if (IsMapped)
				{
					pages.Add(this.Pointer.Page);
					pages.Add(ResourceMemoryObject.Pages);
				}

				return pages;
			}
		}

		//------------------------
		public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
		{
			// Allocation, page reservation and the resource's reservation run as one step under
			// the manager's lock. Monitor locks are reentrant, so the resource may lock the same
			// SyncRoot again. A record placed at offset 0x20 puts its resource at 0x24.
			lock (virtualMemory.SyncRoot)
			{
				if (ResourceMemoryObject.IsSplitable)
				{
					// Allocate space for this attribute and minimum space for resource
					int minSizeToAllocate = ResourceMemoryObject.GetMinSizeToAllocate(virtualMemory);
					int availableSize;
					// For a splittable resource, the smaller of one page and the record plus the
					// resource's minimum is passed first, then the record plus the whole resource.
					// With a 100-byte minimum and a 512-byte page, the first value is 104.
					this.Pointer = virtualMemory.Allocate(priority, Math.Min(virtualMemory.PageSize, Size + minSizeToAllocate), Size + ResourceMemoryObject.Size, out availableSize);
				}
				else
				{
					// Allocate space for this attribute and resource
					int availableSize;
					// A resource that cannot be split is allocated together with the record in one
					// piece.
					this.Pointer = virtualMemory.Allocate(priority, Size + ResourceMemoryObject.Size, out availableSize);
				}

				// Add the attribute memory object to the page
				this.Pointer.Page.Reserve(this);

				// Set pointer to next memory block since we want to write the resource right after this attribute
				ResourceMemoryObject.Pointer = Pointer.Create(this.Pointer.Page, this.Pointer.Offset + Size);
				
				// Reserve resource
				ResourceMemoryObject.Reserve(virtualMemory, priority);
			}
		}

		//------------------------
		public override void Write()
		{
			// Index 0 takes the attribute key and index 1 the pointer to the next attribute, or a
			// null pointer for the last in the chain. Reserve must have set Pointer before this
			// runs.
			Pointer.Page.Write(this, 0, Attribute.Key);

			// Write pointer to next attribute
			Pointer.Page.Write(this, 1, (byte[]) (NextMemoryObject != null ? NextMemoryObject.Pointer : Pointer.Null));
		}

		//------------------------
		public override void Free()
		{
			// Free resource
			ResourceMemoryObject.Free();

			// Free attribute
			this.Pointer.Page.Free(this);
			this.Pointer = Pointer.Null;
		}
		#endregion

		#region Members
		//------------------------
		[MonitorProperty("Properties", false)]
		[ReadOnly(true)]
		public IAttribute Attribute
		{
			get
			{
				return m_attribute;
			}
			set
			{
				m_attribute = value;
			}
		}

		//------------------------
		[ReadOnly(true)]
		[MonitorProperty("Properties", "Next Attribute", false)]
		[MonitorNavigation("Next Attribute")]
		public IAttributeMemoryObject NextMemoryObject
		{
			get
			{
				return m_next;
			}
			set
			{
				m_next = value;
			}
		}

		//------------------------
		[MonitorProperty("Properties", "Resource", false)]
		[MonitorNavigation("Resource")]
		[ReadOnly(true)]
		public IResourceMemoryObject ResourceMemoryObject
		{
			get
			{
				return m_resource;
			}
			set
			{
				m_resource = value;
			}
		}
		#endregion
	}
}
