/*
 * Holds the state behind a goods-received voucher screen: a menu item and transaction id, one
 * header, body and summary record, the grid collections, and lookup lists. The constructor puts
 * the single body and summary records into their collections and loads four lookup lists through a
 * ListHelper; the other lookups start empty.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrivoLia.TransactionsModel
{
    public class GRNVouchersViewModel
    {
        public int _menuItemId;
        /// <summary>
        /// The constructor takes an int transaction id and widens it to long on assignment.
        /// </summary>
        public long _transId;

        public ListHelper lh;

        public GRNVouchersHeaderData _headerData;
        public GRNVouchersBodyData _bodyData;
        public GRNVouchersSummeryData _summeryData;

        public ObservableCollection<GRNVouchersBodyData> _bodyDataSource;
        public ObservableCollection<GRNVouchersSummeryData> _summeryDataSource;

        /*Lookups*/
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        /// <summary>
        /// Unlike the other lookups this list has no initializer, so it gets its value only in the
        /// constructor.
        /// </summary>
        public List<CommonMstData> TaxClassList;

        public GRNVouchersViewModel(int menuItemId,int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();

            _headerData = new GRNVouchersHeaderData();
            _bodyData = new GRNVouchersBodyData();
            _summeryData = new GRNVouchersSummeryData();

            _bodyDataSource = new ObservableCollection<GRNVouchersBodyData>();
            // The body collection starts with one row, the _bodyData record.
            _bodyDataSource.Add(_bodyData);

            _summeryDataSource = new ObservableCollection<GRNVouchersSummeryData>();
            _summeryDataSource.Add(_summeryData);

            /*Lookups*/
            LocationList = lh.GetCommonMstDataList(MstTypeId.MstLocationType);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.MstStorageBin);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.MstVoucherType);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.MstTaxClass);
        }
    }
}
