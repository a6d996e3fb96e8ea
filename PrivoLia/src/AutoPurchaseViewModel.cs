using TalleTor.Constants;
using TalleTor.DataModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The vehicle purchase voucher: header, vehicle lines, the footer of the lines and the
    /// vehicle model's rates and taxes that the lines look up.
    /// </summary>
    public class AutoPurchaseViewModel
    {
        public AutoPurchaseHeaderData _headerData;
        public ObservableCollection<AutoPurchaseBodyData> _bodyDataSource;
        public AutoPurchaseSummaryData _footerData;
        public List<ItemTaxesData> modelTaxesDataSource = new List<ItemTaxesData>();
        public List<ItemRatesData> modelRatesDataSource = new List<ItemRatesData>();
        public int _menuItemId;
        public long _transId;

        public AutoPurchaseViewModel(int menuItemId, long transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _headerData = new AutoPurchaseHeaderData(this);
            _bodyDataSource = new ObservableCollection<AutoPurchaseBodyData> { new AutoPurchaseBodyData(this) };
            _footerData = new AutoPurchaseSummaryData(this);
        }

        /// <summary>
        /// Totals the lines into the footer.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
        }

        /// <summary>
        /// As the purchase voucher: the general settings' purchase round-off account when
        /// purchases are not posted to the purchase account, else the header's contra account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var generalSettingsData = LoginUserSession._getGeneralSettingsData;
            _headerData.RoundoffAccount = generalSettingsData.DoNotPostToPurchaseAccount == 1 ? generalSettingsData.PurchaseRoundoffAccount : _headerData.ContraAccount;
        }
    }
}
