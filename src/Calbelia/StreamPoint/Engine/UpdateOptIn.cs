/*
 * Fixed-border Yes/No dialog whose controls and text InitializeComponent sets up.
 */
using System.Windows.Forms;

namespace Calbelia.StreamPoint.Engine
{
    public partial class UpdateOptIn : Form
    {
        public UpdateOptIn()
        {
            InitializeComponent();
        }
    }
}
