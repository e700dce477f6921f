// Stand-ins for the native C++ types (MFC/ATL, the C++ library, Win32 handles and the drivers'
// own classes) that the mixed-mode wrappers of the mixer (040) and of the music transmitter
// dongle (015) name in their signatures. Nothing here has that native code: the types are
// opaque, except where the wrappers read a field, and the native functions declared extern stay
// unreached; the simulated drivers in stubs/Audio and stubs/Doco do their work in C#.
#pragma warning disable 0649
public struct HWND__ { }
public struct HMIXEROBJ__ { }
public struct HINSTANCE__ { }
public struct CDumpContext { }
public struct _OSVERSIONINFOA { }

namespace std
{
	public struct a { } public struct b { } public struct c { } public struct d { } public struct e { }
	public struct x { } public struct ac { } public struct ar { } public struct ax { }
	public struct logic_error { } public struct length_error { } public struct _Container_base_aux { }
}

namespace ATL
{
	public struct a { } public struct g { } public struct v { } public struct w { }
	public struct aa { } public struct ab { }
	public struct CStringData { } public struct CFileTimeSpan { } public struct IAtlStringMgr { }

	namespace _ATL_SAFE_ALLOCA_IMPL
	{
		public struct u { public struct CAtlSafeAllocBufferNode { } }
	}
}

namespace _ATL_SAFE_ALLOCA_IMPL
{
	public struct z { public struct CAtlSafeAllocBufferNode { } }
}

namespace Calbelia.Native
{
	public struct Exception { } public struct Win32Exception { } public struct MultimediaException { }
	public struct LRefCount { }
	public struct z { } public struct ac { } public struct ae { } public struct ah { }
}

namespace Calbelia.IO.Audio.Wrapper
{
	public struct CMixers { } public struct NativeMixers { }
	public struct CMixer { } public struct NativeMixer { }
	public struct CMixerLine { } public struct NativeMixerLine { }
	public struct CMixerControl { }
	/// <summary>Slots holding a GCHandle to a managed object, as native code keeps them.</summary>
	public struct i { } public struct j { } public struct k { } public struct n { }
}

namespace Calbelia.Doco.Wrapper
{
	public struct CDeviceManager { } public struct NativeDeviceManager { }
	public struct CDongle { } public struct CSatellite { } public struct NativeSatellite { }
	public struct CBtAddresses { } public struct BtAddress { }

	/// <summary>The fields of the native dongle that the wrapper reads.</summary>
	public unsafe struct NativeDongle
	{
		public sbyte* name;
		public sbyte* firmwareVersion;
		public int productId;
	}

	/// <summary>Slots holding a GCHandle to a managed object, as native code keeps them.</summary>
	public struct j { } public struct l { } public struct m { } public struct u { }
}
