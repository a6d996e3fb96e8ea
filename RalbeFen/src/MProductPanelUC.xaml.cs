using GarlaRex.ControlFactory;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Lets the user pick one of several barcode rows found for a medicine: the window opens when the
    /// panel is made; after OK, xEle holds the picked row (the first row when none was picked).
    /// </summary>
    public partial class MProductPanelUC : UserControl
    {
        public CustomWindow cwin;
        public XElement xEle;

        public MProductPanelUC(List<XElement> xElements, int menuItemId)
        {
            InitializeComponent();
            dgProducts.ItemsSource = xElements;
            dgProducts.SelectedIndex = 0;
            cwin = new CustomWindow(this, "OK", "Cancel", "Products");
            cwin.ShowDialog();
            if (cwin.OKClicked)
                xEle = (dgProducts.SelectedItem as XElement) ?? xElements.FirstOrDefault();
        }

        /// <summary>The same pick for the sale row whose medicine the lines are of.</summary>
        public MProductPanelUC(List<XElement> xElements, int menuItemId, PrivoLia.HospitalManagementModel.HSPMedicinesSalesBodyData row) : this(xElements, menuItemId)
        {
        }

        private void dgProducts_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            cwin.OKClicked = true;
            cwin.Close();
        }
    }
}
