/*
 * Value type naming a location as a memory page plus an offset inside it. Its virtual address is
 * the page address plus the offset, and it is serialised as three big-endian bytes. The null
 * pointer has no page and offset zero.
 */
using Calbelia.Diagnostics.DesignByContract;

namespace Calbelia.StreamPoint.Device.Vmm
{
public struct Pointer
{
    /// <summary>
    /// Matches the three bytes produced by the byte[] conversion.
    /// </summary>
    public const int Size = 3;
    private static Pointer m_null = Pointer.Create(null, 0x0);
    private IMemoryPage m_page;
    private int m_offset;

    public static Pointer Null
    {
        get { return m_null; }
    }

    public static Pointer Create(IMemoryPage page, int offset)
    { return new Pointer(page, offset); }

    private Pointer(IMemoryPage page, int offset)
    { m_page = page; m_offset= offset; }

    public override string ToString()
    { return string.Format("0x{0:X06}", this.VirtualAddress); }

    public override bool Equals(object obj)
    {
        if (object.ReferenceEquals(obj, null)) return false;
        Pointer p = (Pointer) obj;
        return ((p.Page == this.Page) && (p.Offset == this.Offset));
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public static bool operator ==(Pointer pointer1, Pointer pointer2)
    {
        return object.ReferenceEquals(pointer1, pointer2)
            || (!object.ReferenceEquals(pointer1, null) && pointer1.Equals(pointer2));
    }

    public static bool operator !=(Pointer pointer1, Pointer pointer2)
    {
        return !(pointer1 == pointer2);
    }

    public IMemoryPage Page
    { get { return m_page; } }

    public int Offset
    { get { return m_offset; } }

    /// <summary>
    /// A missing page counts as address 0, so Pointer.Null has virtual address 0.
    /// </summary>
    public int VirtualAddress
    { get { return (Page != null ? Page.VirtualAddress : 0) + Offset; } }

    public static implicit operator byte[](Pointer pointer)
    {
        // Example: virtual address 0x012345 gives bytes 0x01, 0x23, 0x45; the masks drop any
        // higher bits.
        return new[] { System.Convert.ToByte((pointer.VirtualAddress >> 16) & 0xFF), System.Convert.ToByte((pointer.VirtualAddress >> 8) & 0xFF), System.Convert.ToByte(pointer.VirtualAddress & 0xFF) };
    }

    /// <summary>
    /// True when both the page reference and the offset match Null, that is, no page and offset 0.
    /// </summary>
    public bool IsNull
    { get { return (this == Pointer.Null); } }

    public bool IsNotNull
    { get { return !IsNull; } }
}
}
