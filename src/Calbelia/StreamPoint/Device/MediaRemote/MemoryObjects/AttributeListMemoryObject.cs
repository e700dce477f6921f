/*
 * Presents an attribute list as one memory block by delegating to its attributes' memory objects,
 * always leaving out the attribute at index 0. Reserve must run before Write. It reserves each
 * attribute not yet mapped and chains each memory object to the next, so every attribute can write
 * a pointer to its successor. It then points this block at the first attribute. Size, IsReserved
 * and Pages are recomputed from the attributes on each read, and Free releases them and clears
 * this block's pointer.
 */
using System.Collections;
using Calbelia.Collections;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    internal sealed class AttributeListMemoryObject : MemoryBlock
    {
        #region Members

        private IAttributeList m_attributes;

        #endregion

        #region Private Helpers
        /// <summary>
        /// Builds a fresh copy on every read, so members that read it inside a loop rebuild it each
        /// time, and adding to the copy leaves m_attributes unchanged. For [a0, a1, a2] it returns
        /// [a1, a2]; with one attribute or none it is empty.
        /// </summary>
        private IAttributeList AttributesWithoutAttribute0
        {
            get
            {
                IAttributeList attributesFixed = new AttributeList();

                // Start from one after Attribute 0
                for (int i = 1; i < m_attributes.Count; i++)
                {
                    attributesFixed.Add(m_attributes[i]);
                }

                return attributesFixed;
            }
        }
        #endregion
        #region Constructors
        //------------------------
        private AttributeListMemoryObject()
        {
        }
        //------------------------
        public AttributeListMemoryObject(IAttributeList attributes)
        {
            // The attributes are used without Attribute 0 (see AttributesWithoutAttribute0)
            m_attributes = attributes;
        }
        #endregion

        #region IMemoryBlock Members
        //------------------------
        public override int Size
        {
            get
            {
                // Sum of the attributes' own sizes: for [a0, a1, a2] with 4-byte memory objects
                // this gives 8.
                int size = 0;

                foreach (IAttribute attribute in AttributesWithoutAttribute0)
                {
                    size += attribute.MemoryObject.Size;
                }

                return size;
            }
        }

        //------------------------
        public override bool IsReserved
        {
            get
            {
                // With nothing after attribute 0 the loop never runs, so the list counts as
                // reserved.
                foreach (IAttribute attribute in AttributesWithoutAttribute0)
                {
                    if (!attribute.MemoryObject.IsReserved)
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

                // An unmapped list reports no pages, even if some of its attributes are mapped on
                // their own.
                if (IsMapped)
                {
                    foreach (IAttribute attribute in AttributesWithoutAttribute0)
                    {
                        pages.Add(attribute.MemoryObject.Pages);
                    }
                }

                return pages;
            }
        }

        //------------------------
        public override void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
        {
            // Reserve each attribute that is not mapped yet
            foreach (IAttribute attribute in AttributesWithoutAttribute0)
            {
                // Attributes that are already mapped are skipped, so they are not reserved a
                // second time.
                if (!attribute.MemoryObject.IsMapped)
                    attribute.MemoryObject.Reserve(virtualMemory, priority);
            }

            // Link each attribute
            for (int i = 0; i < AttributesWithoutAttribute0.Count - 1; i++)
            {
                // For [a1, a2, a3] this links a1 to a2 and a2 to a3, leaving the last one's link
                // as it was. The block's pointer is then the first attribute's pointer, or null
                // when there is none.
                AttributesWithoutAttribute0[i].MemoryObject.NextMemoryObject = AttributesWithoutAttribute0[i + 1].MemoryObject;
            }

            // Set the pointer to the first attribute
            this.Pointer = (AttributesWithoutAttribute0.Count > 0 ? AttributesWithoutAttribute0[0].MemoryObject.Pointer : Pointer.Null);
        }

        /// <summary>
        /// Writes only the attributes, because this block has no bytes of its own.
        /// </summary>
        public override void Write()
        {
            foreach (IAttribute attribute in AttributesWithoutAttribute0)
            {
                attribute.MemoryObject.Write();
            }
        }

        /// <summary>
        /// The links set by Reserve are left in place after freeing.
        /// </summary>
        public override void Free()
        {
            foreach (IAttribute attribute in AttributesWithoutAttribute0)
            {
                attribute.MemoryObject.Free();
            }

            // Set pointer to null
            this.Pointer = Pointer.Null;
        }
        #endregion

        #region Monitor Attributes
        /// <summary>
        /// Exposes the attributes' memory objects, without attribute 0, to the monitor through the
        /// MonitorCollection attribute.
        /// </summary>
        [MonitorCollection("Attributes")]
        private IAttributeMemoryObject[] AttributeList
        {
            get
            {
                ArrayList attributeList = new ArrayList(AttributesWithoutAttribute0.Count);

                foreach (IAttribute attribute in AttributesWithoutAttribute0)
                {
                    attributeList.Add(attribute.MemoryObject);
                }

                return attributeList.ToArray(typeof(IAttributeMemoryObject)) as IAttributeMemoryObject[];
            }
        }
        #endregion
    }
}
