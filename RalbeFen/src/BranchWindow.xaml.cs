using GarlaRex.ControlFactory;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// Asks for the branch whose data a newly created client database takes (the sync window shows
    /// cwin and reads Branch when OK is clicked).
    /// </summary>
    public partial class BranchWindow : UserControl
    {
        public CustomWindow cwin;

        public BranchWindow()
        {
            InitializeComponent();
            cwin = new CustomWindow(this, "Ok", "Cancel", "Branch");
        }

        public string Branch
        {
            get { return txtBranch.Text.Trim(); }
        }
    }
}
