using TalleTor.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// View model of the hotel day-end collection report: the summary row (dates and cash
    /// account), the branch and cash account lists, and the report filters, which carry the dates,
    /// the ticked branches ("All": every branch) and the chosen cash account.
    /// </summary>
    public class HotelDayEndCollectionReportViewModel
    {
        public HotelDayEndCollectionReportData _summaryData;
        public List<HotelDayEndCollectionReportData> _summaryDataSource;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> CashAccountList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList, ComboCheckBoxAccountList;

        public HotelDayEndCollectionReportViewModel()
        {
            _summaryData = new HotelDayEndCollectionReportData();
            _summaryDataSource = new List<HotelDayEndCollectionReportData>();
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
            CashAccountList = new TalleTor.Helpers.ListHelper().GetTop50MastersFromDataBase(new MstTypeGroup().CashAccountsGroup, TalleTor.LandevelEnums.MasterType.EXPENSES);
            ComboCheckBoxBranchList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxAccountList = new List<ReportSelectionCommonMstData>();
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
        {
            return GetComboCheckBoxList(BranchList);
        }

        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountList()
        {
            return GetComboCheckBoxList(CashAccountList);
        }

        private List<ReportSelectionCommonMstData> GetComboCheckBoxList(List<CommonMstData> list)
        {
            List<ReportSelectionCommonMstData> comboList = new List<ReportSelectionCommonMstData>();
            comboList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData item in list)
                comboList.Add(new ReportSelectionCommonMstData(item.Id, item.Name));
            return comboList;
        }

        public XElement GetXElementForDayEndCollection(bool isCheckOut)
        {
            return GetReportXElement(new XAttribute("IsCheckOut", isCheckOut ? 1 : 0));
        }

        public XElement GetXElementForOpeningBalance()
        {
            return GetReportXElement();
        }

        public XElement GetXElementForCashPayments(int menuItemId)
        {
            return GetReportXElement(new XAttribute("MenuItemId", menuItemId));
        }

        public XElement GetXElementForCardAccount()
        {
            return GetReportXElement();
        }

        private XElement GetReportXElement(params XAttribute[] attributes)
        {
            XElement options = new XElement("Options",
                new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                new XAttribute("CashAccountId", _summaryData.CashAccount != null ? _summaryData.CashAccount.Id : 0),
                attributes);
            List<ReportSelectionCommonMstData> checkedList = ComboCheckBoxBranchList.Where(x => x.Selected).ToList();
            IEnumerable<long> branchIds = checkedList.Count > 0 && ComboCheckBoxBranchList[0].Selected ? BranchList.Select(x => x.Id) : checkedList.Select(x => x.Id);
            foreach (long branchId in branchIds)
                options.Add(new XElement("BranchesData", new XAttribute("BranchId", branchId)));
            return new XElement("ReportData", options);
        }
    }
}
