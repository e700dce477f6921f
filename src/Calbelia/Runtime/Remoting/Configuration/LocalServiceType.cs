using System;
using Microsoft.Win32;

namespace Calbelia.Runtime.Remoting.Configuration
{
	/// <summary>
	/// A service published on this machine, named after its contract. Its settings are kept per
	/// user under Software\Calbelia\Runtime\Remoting\Services\&lt;Name&gt;: CodeBase (written by
	/// RegisterServer) and Port (optional; by default a port derived from the name).
	/// </summary>
	[Serializable]
	public class LocalServiceType : IServiceType
	{
		public const string ServicesKey = @"Software\Calbelia\Runtime\Remoting\Services";

		private const int FirstPort = 42000;
		private const int PortRange = 8000;

		private Type m_type;

		public LocalServiceType(Type type)
		{
			m_type = type;
		}

		public string Name
		{
			get { return m_type.FullName; }
		}

		public Type Type
		{
			get { return m_type; }
		}

		public int Port
		{
			get
			{
				object port = GetValue("Port");
				return port == null ? DefaultPort : Convert.ToInt32(port);
			}
		}

		/// <summary>The same port in every process: a hash of the name into a fixed range.</summary>
		public int DefaultPort
		{
			get
			{
				int hash = 0;
				foreach (char c in Name)
				{
					hash = (hash * 31 + c) % PortRange;
				}
				return FirstPort + hash;
			}
		}

		public string CodeBase
		{
			get { return GetValue("CodeBase") as string; }
		}

		public void RegisterServer(string path)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ServicesKey + @"\" + Name))
			{
				key.SetValue("CodeBase", path);
			}
		}

		public void Unregister()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ServicesKey + @"\" + Name, true))
			{
				if (key != null)
					key.DeleteValue("CodeBase", false);
			}
		}

		public override string ToString()
		{
			return Name;
		}

		private object GetValue(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ServicesKey + @"\" + Name))
			{
				return key == null ? null : key.GetValue(name);
			}
		}
	}
}
