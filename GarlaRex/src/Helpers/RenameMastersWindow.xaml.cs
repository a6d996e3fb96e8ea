using GarlaRex.ControlFactory;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// The rename dialog of the master trees: shows the current name (the caller fills
    /// txtCurrentName) and takes the new one. The caller shows cwin; renameClicked is true when
    /// the user confirmed with a new name entered.
    /// </summary>
    public partial class RenameMastersWindow : UserControl
    {
        public CustomWindow cwin;

        public RenameMastersWindow()
        {
            InitializeComponent();
            cwin = new CustomWindow(this, "Rename", "Cancel", "Rename");
            Loaded += (s, e) => txtNewName.Focus();
        }

        /// <summary>
        /// The name entered, until a caller sets another (a branch suffix added to it).
        /// </summary>
        public string NewName
        {
            get { return newName ?? txtNewName.Text.Trim(); }
            set { newName = value; }
        }
        private string newName;

        public bool renameClicked
        {
            get { return cwin.OKClicked && !string.IsNullOrEmpty(NewName); }
        }
    }
}
