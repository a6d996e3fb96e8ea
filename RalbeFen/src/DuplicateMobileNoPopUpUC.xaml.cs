using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia.JewelleryModel;

namespace RalbeFen
{
    /// <summary>
    /// Lists the customers that a loyalty look-up by mobile number found more than once; the row
    /// chosen with OK gives back its element (xEle), which the caller reads as the customer. As the
    /// duplicate barcode pop-up, the constructor shows the window and returns when it closes.
    /// </summary>
    public partial class DuplicateMobileNoPopUpUC : UserControl
    {
        public CustomWindow cwin;
        public XElement xEle;
        List<XElement> _xEleList;
        ObservableCollection<DuplicateMobileNoData> _dataSource = new ObservableCollection<DuplicateMobileNoData>();

        public DuplicateMobileNoPopUpUC(List<XElement> xEleList, int menuItemId)
        {
            InitializeComponent();
            _xEleList = xEleList;
            foreach (XElement ele in xEleList)
                _dataSource.Add(new DuplicateMobileNoData
                {
                    Customer = Value(ele, "CustomerName"),
                    MobileNo = Value(ele, "MobileNo"),
                    CardNo = Value(ele, "CardNo"),
                    Email = Value(ele, "Email"),
                    Address1 = Value(ele, "Address1"),
                    RefBillNo = Value(ele, "RefBillNo")
                });
            dgBody.ItemsSource = _dataSource;
            cwin = new CustomWindow(this, "Ok", "Close", "Duplicate Mobile No");
            cwin.Height = 350;
            cwin.Width = 800;
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (dgBody.SelectedIndex >= 0)
                xEle = _xEleList[dgBody.SelectedIndex];
        }

        private static string Value(XElement ele, string name)
        {
            return ele.Attribute(name) != null ? ele.Attribute(name).Value : string.Empty;
        }
    }
}
