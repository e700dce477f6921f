/*
 * Gives the music UI static access to its localized strings, one icon and number formatting. A
 * static constructor loads the resource table for the executing assembly before any member is
 * first used. Each string property then looks up its key in that table on every access, with no
 * caching. The icon is found by scanning the assembly's embedded resource names.
 */
namespace Calbelia.StreamPoint.Source.Music.UI
{
	using System;
	using System.Reflection;
	using System.Text;
	using System.Drawing;

	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	internal sealed class Resources
	{
		#region class members

		/// <summary>
		/// Shared by every string property and set only in the static constructor.
		/// </summary>
		static Calbelia.Resources.IResourceTable m_resourceTable;

		/// <summary>
		/// Initializes static members of the class.
		/// </summary>
		static Resources()
		{
			m_resourceTable= Calbelia.Resources.ResourceTable.Get(Assembly.GetExecutingAssembly());
		}

		#region Strings

		#region different mode description are shown on the UI
		/// <summary>
		/// The three mode texts use the keys ModeNone, ModeManual and ModeAutomatic, which differ
		/// from the property names.
		/// </summary>
		public static string AggregationModeNone
		{
			get
			{
				return m_resourceTable.GetString("ModeNone");
			}
		}
		public static string AggregationModeManual
		{
			get
			{
				return m_resourceTable.GetString("ModeManual");
			}
		}
		public static string AggregationModeAutomatic
		{
			get
			{
				return m_resourceTable.GetString("ModeAutomatic");
			}
		}
		#endregion

		#region different result status are shown on the UI
		public static string AggregationPending
		{
			get
			{
				return m_resourceTable.GetString("AggregationPending");
			}
		}
		public static string AggregationWorking
		{
			get
			{
				return m_resourceTable.GetString("AggregationWorking");
			}
		}
		public static string AggregationDone
		{
			get
			{
				return m_resourceTable.GetString("AggregationDone");
			}
		}
		public static string AggregationCanceled
		{
			get
			{
				return m_resourceTable.GetString("AggregationCanceled");
			}
		}
		public static string AggregationFailed
		{
			get
			{
				return m_resourceTable.GetString("AggregationFailed");
			}
		}
		#endregion

		public static string FailureMessageFormat
		{
			get
			{
				return m_resourceTable.GetString("FailureMessageFormat");
			}
		}
		public static string TotalNoDuplicate
		{
			get
			{
				return m_resourceTable.GetString("TotalNoDuplicate");
			}
		}
		public static string LibraryModify
		{
			get
			{
				return m_resourceTable.GetString("LibraryModify");
			}
		}
		public static string LibraryUpdateNow
		{
			get
			{
				return m_resourceTable.GetString("LibraryUpdateNow");
			}
		}
		
		public static string DeviceNotConnectedErrorMsg
		{
			get
			{
				return m_resourceTable.GetString("DeviceNotConnectedErrorMsg");
			}
		}

		#endregion

		#region Icons

		/// <summary>
		/// Each access builds a new Icon, and the result is null if no embedded resource name
		/// contains library_24.ico.
		/// </summary>
		public static Icon MusicLibraryIcon
		{
			get
			{
				return GetIcon("library_24.ico");
			}
		}
		#endregion
	

		#region Types

		public static string NumberToString(int number)
		{
            // N0 adds the current culture's digit grouping and no decimals; for example, 1234567
            // gives "1,234,567" under an en-US culture.
            return number.ToString("N0");
		}

		/// <summary>
		/// It is used to get an icon object according to the iconFileName
		/// </summary>
		/// <param name="iconFileName">the name of the icon file</param>
		/// <returns>It returns a icon object which is in the resource</returns>
		private static Icon GetIcon(string iconFileName)
		{
			string[] names= Assembly.GetExecutingAssembly().GetManifestResourceNames();
			foreach(string resource in names)
			{
				// Any substring match counts, and the first match in GetManifestResourceNames
				// order wins.
				if (resource.IndexOf(iconFileName)>=0)
				{
					return 	new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource));
				}
			}

			// Null reaches the caller unchanged; MusicLibraryIcon passes it through as is.
			return null;
		}

		#endregion
	
		#endregion
	}
}
