using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex.ControlFactory;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The last transactions of a product with the party (none for the purchase screens), as the
    /// sales view model's last-rate lookup reads them (GetLastTransactionsOfProductBasedOnAccountId,
    /// party-wise transactions). The rows are listed with a check box and the caller takes the
    /// rate of the first checked row after OK. The view is built in code.
    /// </summary>
    public class LTIWindowUC : UserControl
    {
        public ObservableCollection<LTIWindowData> _bodyDataSource = new ObservableCollection<LTIWindowData>();
        public CustomWindow _cwin;

        public LTIWindowUC(CommonMstData product) : this(product, null) { }

        public LTIWindowUC(CommonMstData product, CommonMstData party)
        {
            XElement input = new XElement("Data",
                new XAttribute("ProductId", product.Id),
                new XAttribute("PartyId", party != null ? party.Id : 0));
            input.Add(new XElement("MenuItemData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PartyWiseTransactions))));
            string result = new DataConnHelper().GetResultFromDataBase(SPName.GetLastTransactionsOfProductBasedOnAccountId.ToString(), input, TransType.Add.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                foreach (XElement row in XElement.Parse(result).Elements())
                {
                    _bodyDataSource.Add(new LTIWindowData
                    {
                        Date = (string)row.Attribute("Date") ?? string.Empty,
                        VoucherNo = (string)row.Attribute("VoucherNo") ?? string.Empty,
                        RefBillNo = (string)row.Attribute("RefBillNo") ?? string.Empty,
                        Party = party ?? new CommonMstData(),
                        Product = product,
                        Qty = Convert.ToDecimal((string)row.Attribute("Qty") ?? "0"),
                        Rate = Convert.ToDecimal((string)row.Attribute("Rate") ?? "0")
                    });
                }
            }
            Content = new DataGrid { ItemsSource = _bodyDataSource };
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Last Transactions");
            _cwin.ShowDialog();
        }
    }
}
