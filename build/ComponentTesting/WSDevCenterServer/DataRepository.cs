// Stand-in for the proxy of the results web service (WSDevCenterServer, SOAP) that the
// diagnostics send their results to: it records each report it is sent, in memory and in the
// log, and reaches no network. The proxy belongs to the diagnostics' own assembly (its namespace
// is theirs), so the stand-in is built there.
using System.Collections;

namespace Calbelia.StreamPoint.ComponentTesting.WSDevCenterServer
{
	public class DataRepository
	{
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		private static ArrayList m_reports = new ArrayList();

		/// <summary>
		/// One report: the product and its version, the kind of results, who sent them, and the
		/// results as Xml.
		/// </summary>
		public class Report
		{
			public string Product;
			public string Version;
			public string TestType;
			public string UserInfo;
			public string Xml;
		}

		/// <summary>
		/// The reports sent so far, oldest first.
		/// </summary>
		public static Report[] Reports
		{
			get { lock (m_reports) { return (Report[])m_reports.ToArray(typeof(Report)); } }
		}

		public void ComponentTest(string product, string version, string testType, string userInfo, string xml)
		{
			Report report = new Report();
			report.Product = product;
			report.Version = version;
			report.TestType = testType;
			report.UserInfo = userInfo;
			report.Xml = xml;
			lock (m_reports)
			{
				m_reports.Add(report);
			}
			Log.Info(string.Format("ComponentTest({0}, {1}, {2}, {3}): {4}", product, version, testType, userInfo, xml));
		}
	}
}
