using System;
using System.Reflection;
using System.Globalization;

using Calbelia.StreamPoint.Base;

using System.CodeDom.Compiler;

namespace Calbelia.StreamPoint.Source.Engine
{
    [GeneratedCodeAttribute("Calbelia.StreamPoint.Source.Engine.Resources.Generated", "1.0")]
    public class Resources
    {
        [NonSerialized]
        static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        static private Assembly m_assembly;
        static private CultureInfo CurrentUiCulture;

        static Resources()
        {
            m_assembly = Assembly.GetAssembly(typeof(Resources));
            ResourcePool.Register(m_assembly);
            CurrentUiCulture = new CultureInfo(RegistryHelper.GetCurrentCultureValue());
        }

        static public string LocalPCMenuText
		{
			get
			{
				return GetString("LocalPCMenuText");
			}
		}

        static public string LocalPCMenuTextWithFormat
		{
			get
			{
				return GetString("LocalPCMenuTextWithFormat");
			}
		}

        static public string DefaultNewRoomName
		{
			get
			{
				return GetString("DefaultNewRoomName");
			}
		}

        static public string PCControlModeRoomSwitchTutorial
		{
			get
			{
				return GetString("PCControlModeRoomSwitchTutorial");
			}
		}
		

        
        static private string GetString(string id)
		{
			 return ResourcePool.GetResourceTable(m_assembly).GetString(id, CurrentUiCulture);
		}
    }
}
