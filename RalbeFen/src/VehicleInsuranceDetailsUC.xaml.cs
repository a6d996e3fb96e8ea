/*
 * Takes a CRMData object at construction, stores it publicly, and makes it the data context of the
 * header panels wpHeader and wpHeader1.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleInsuranceDetailsUC.xaml
    /// </summary>

    public partial class VehicleInsuranceDetailsUC : UserControl
    {

        public CRMData _headerData;


        public VehicleInsuranceDetailsUC(CRMData headerData)
        {
            InitializeComponent();
            _headerData = headerData;
            // This must follow InitializeComponent, which creates the named XAML elements; before
            // it runs, wpHeader and wpHeader1 are still null.
            wpHeader.DataContext = _headerData;
            wpHeader1.DataContext = _headerData;
        }


    }
}
