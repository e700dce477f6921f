/*
 * Shows a DialogBox with a long message and Yes, Yes to all, No and Cancel buttons, then prints
 * the chosen result; SetUp and TearDown create and dispose one box per test.
 */
using System;
using System.Windows.Forms;

using NUnit.Framework;

namespace Calbelia.UI.Extensions
{
	[TestFixture]
	public class DialogBoxTest
	{
    [SetUp]
    public void SetUp()
    {
      m_dialogBox = new DialogBox();
    }

    [TearDown]
    public void TearDown()
    {
      m_dialogBox.Dispose();
    }

		[Test]
    [Ignore("Blocking")]
		public void IsShowing()
		{
      Assert.IsFalse(m_dialogBox.Visible);
      DialogBoxResult result = m_dialogBox.Show("Rien n'arrive sans qu'il soit possible à qui connaitrait assez bien les choses, de rendre une raison qui suffise pour déterminer pourquoi il en est ainsi et non autrement. Leibnitz.", "caption", DialogBoxButtons.YesYesToAllNoCancel);
      Console.WriteLine(result);
		}

    private IDialogBox m_dialogBox = null;

	}
}
