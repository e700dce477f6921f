/*
 * Builds a MocksView from the mocks prepared by the CommandsTest base fixture and shows it as a
 * dialog, so they can be tried by hand. The setup and teardown overrides only call the base
 * versions.
 */
using System;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Mocks
{
    [TestFixture, Category("Interactive")]
    public class InteractiveTest:CommandsTest
    {
        [TestFixtureSetUp]public override void FixtureSetUp()
        {
            base.FixtureSetUp();
        }

        [TestFixtureTearDown]public override void FixtureTearDown()
        {
            base.FixtureTearDown();
        }

        [SetUp]public override void SetUp()
        {
            base.SetUp();
        }

        [TearDown]public override void TearDown()
        {
            base.TearDown();
        }

        [NonSerialized]
        private static Log Log=new Log();

        /// <summary>
        /// Open the mocks view and see how it works
        /// </summary>
        [Test]public void ShowMocksView()
        {
            // The view gets the base fixture's music, file persistence, stream point and player
            // mocks, plus this fixture.
            MocksView view=new MocksView(this.m_music,this.m_filePersistence,this.m_mockStreamPoint,this.m_mockPlayer,this);
            // The test only ends once ShowDialog returns.
            view.ShowDialog();
        }
    }
}
