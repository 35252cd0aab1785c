using System.Windows.Forms;

namespace JTL.View
{
    /// <summary>
    /// The plug-in's own panel. It holds no controls; ContMeasure reads its Name to pick the tabs.
    /// </summary>
    public partial class UserControlJTL : UserControl
    {
        public UserControlJTL()
        {
            InitializeComponent();
        }
    }
}
