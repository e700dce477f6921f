using System;
using System.Drawing;
using System.Windows.Forms;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Core.UI;
using Calbelia.StreamPoint.Engine.UI;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Xml;
using Microsoft.Win32;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Views.Tests
{
	/// <summary>
	/// The setup and settings views as 019's DialogsCoordinator builds them: made by their factory
	/// from the view ids of StreamPoint.xml, laid out from their .resx, shown in the settings dialog.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class ViewsTest
	{
		private class Configuration : IStreamPointConfiguration
		{
			public StreamPointUpdateMode UpdateMode { get; set; }
			public bool StreamPointConfigured { get; set; }
			public IDialogInfo GetDialogInfo(string dialogId) { return null; }
			public void Save() { }
			public event ConfigurationChangeEventHandler HasChanged { add { } remove { } }
			public void ApplyChanges(XmlVarNode affectedNode) { }
			public void LoadXml(string xmlContent) { }
			public XmlVarDocument Xml { get { return null; } }
		}

		private class UpdateCoordinator : IUpdateCoordinator
		{
			public void CheckForUpdateOnButtonClick() { }
			public void CheckForUpdateOnMenuClick() { }
			public void CheckForUpdateOnAutomaticUpdate() { }
			public bool IsAdminstrator() { return true; }
		}

		private MockStreamPoint m_streamPoint;

		[SetUp]
		public void SetUp()
		{
			// The About page reads the machine's Run key, which every Windows has.
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();

			m_streamPoint = new MockStreamPoint();
			m_streamPoint.Configuration = new Configuration();
			m_streamPoint.UpdateCoordinator = new UpdateCoordinator();
			m_streamPoint.Sources = new SourceCollection();
		}

		/// <summary>Shows the view in a form and checks that every control lies inside it.</summary>
		private static void AssertLaidOut(ViewBase view)
		{
			using (Form form = new Form())
			{
				form.ClientSize = view.Size;
				form.Controls.Add(view);
				form.Show();
				view.PerformLayout();

				Assert.That(view.Controls.Count, Is.GreaterThan(0), view.GetType().Name);
				if (view is SettingsView)
					Assert.That(view.Text, Is.Not.Empty, view.GetType().Name);
				foreach (Control control in view.Controls)
					Assert.That(view.ClientRectangle.Contains(control.Bounds), Is.True,
						view.GetType().Name + "." + control.Name + " " + control.Bounds + " outside " + view.ClientRectangle);
			}
		}

		[Test]
		public void EngineViewFactoryMakesEachView()
		{
			EngineViewFactory factory = new EngineViewFactory(m_streamPoint);

			Assert.That(factory.Make("WelcomeSteup"), Is.InstanceOf<WelcomeSetupView>());
			Assert.That(factory.Make("FinalSetup"), Is.InstanceOf<FinalSetupView>());
			Assert.That(factory.Make("AboutStreamPointSettings"), Is.InstanceOf<AboutStreamPointConfigurationView>());
			Assert.That(factory.Make("AdvancedSettings").GetType().Name, Is.EqualTo("AdvancedConfigurationView"));
			foreach (string id in new string[] { "WelcomeSteup", "FinalSetup", "AboutStreamPointSettings", "AdvancedSettings" })
				AssertLaidOut(factory.Make(id));
			Assert.Throws<NotSupportedException>(delegate { factory.Make("Unknown"); });
		}

		[Test]
		public void SettingsDialogOpensOnTheGivenPage()
		{
			EngineViewFactory factory = new EngineViewFactory(m_streamPoint);
			SettingsViewController controller = new SettingsViewController();
			ViewBase first = factory.Make("AboutStreamPointSettings");
			ViewBase second = factory.Make("AboutStreamPointSettings");
			second.Text = "Second page";
			controller.Attach(first, 1);
			controller.Attach(second, 2);

			using (SettingsDialog dialog = new SettingsDialog(controller))
			{
				dialog.Show();
				dialog.SelectItem(1);

				Assert.That(second.Visible, Is.True);
				Assert.That(first.Visible, Is.False);
				Assert.That(dialog.Controls.Find("m_titleLabel", false)[0].Text, Is.EqualTo("Second page"));
			}
		}

		[Test]
		public void AboutViewShowsTheProductVersion()
		{
			ViewBase view = new EngineViewFactory(m_streamPoint).Make("AboutStreamPointSettings");

			Assert.That(view.Controls.Find("lblVersionText", true)[0].Text,
				Is.EqualTo(typeof(AboutStreamPointConfigurationView).Assembly.GetName().Version.ToString()));
		}
	}
}
