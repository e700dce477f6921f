/*
 * Declares an internal delegate type whose targets take a menu item and a direction flag and
 * return a menu item; no method is bound to it here.
 */
#region System
using System;
#endregion
#region Calbelia
using Calbelia.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Xml;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;

using Calbelia.StreamPoint.Source.Core;



#endregion

#region [rgn] Namespace Declarations

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] CalculateFastMenuItemDelegate Delegate

	/// <summary>
	/// The result is whatever the bound method computes from the given item and the downwards flag.
	/// </summary>
	internal delegate IMenuItem CalculateFastMenuItemDelegate(IMenuItem menuItem, bool downwards);

	#endregion
}
#endregion
