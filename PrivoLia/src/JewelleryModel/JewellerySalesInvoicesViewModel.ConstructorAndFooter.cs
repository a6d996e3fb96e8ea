using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.JewelleryModel
{
    /// <summary>
    /// The main piece of the jewellery sales invoice: the constructor, the pick-lists the header
    /// looks its party's preferences up in, the charges and deductions, and the footer totals.
    /// </summary>
    public partial class JewellerySalesInvoicesViewModel
    {
        public ObservableCollection<PrivoLia.TransactionsModel.ChargesDeductionData> _chargesDeductionDataSource;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;

        public JewellerySalesInvoicesViewModel(FusilMenuItemData fmData, long transId)
        {
            _menuItemId = fmData.MenuItemId;
            _transId = transId;
            lh = new ListHelper();
            vdh = new VoucherDataHelper();
            _headerData = new JewellerySalesInvoicesHeaderData(this);
            _bodyDataSource = new ObservableCollection<JewellerySalesInvoicesBodyData>();
            _footerData = new JewellerySalesInvoicesSummaryData(this);
            _paymentsDataSource = new ObservableCollection<PrivoLia.TransactionsModel.PaymentsData>();
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _oldGoldDataSource = new ObservableCollection<OldGoldDetailsBodyData>();
            _creditVoucherDataSource = new ObservableCollection<PrivoLia.TransactionsModel.AccountingCreditVoucherData>();
            _chargesDeductionDataSource = new ObservableCollection<PrivoLia.TransactionsModel.ChargesDeductionData>();
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);
            AssignDataToComboBoxItemsSourceList();
        }

        /// <summary>
        /// Totals the item lines into the footer, as the jewellery opening stock does.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.RawWeight = _bodyDataSource.Sum(x => x.RawWeight);
            _footerData.GrossWeight = _bodyDataSource.Sum(x => x.GrossWeight);
            _footerData.Gold = _bodyDataSource.Sum(x => x.Gold);
            _footerData.GoldAmount = _bodyDataSource.Sum(x => x.GoldAmount);
            _footerData.WastagePercentage = _bodyDataSource.Sum(x => x.WastagePercentage);
            _footerData.WastageGrams = _bodyDataSource.Sum(x => x.WastageGrams);
            _footerData.WastageAmount = _bodyDataSource.Sum(x => x.WastageAmount);
            _footerData.AmountPlusWastageAmount = _bodyDataSource.Sum(x => x.AmountPlusWastageAmount);
            _footerData.MakingCharges = _bodyDataSource.Sum(x => x.MakingCharges);
            _footerData.StonesWeight = _bodyDataSource.Sum(x => x.StonesWeight);
            _footerData.StonesCharge = _bodyDataSource.Sum(x => x.StonesCharges);
            _footerData.StoneCarat = _bodyDataSource.Sum(x => x.StoneCarat);
            _footerData.GrossPlusWstWeight = _bodyDataSource.Sum(x => x.GrossPlusWstWeight);
            _footerData.TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.RowCount = _bodyDataSource.Count(x => x.Qty > 0);
        }

        /// <summary>
        /// As the sales invoice: the footer's charges and deductions are the sums of the charges
        /// lines.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
    }
}
