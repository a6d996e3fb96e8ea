/*
 * Holds the state of a shop performance scoring screen and turns it into Header and Body XML
 * elements. The constructor loads a branch list through ListHelper. It also seeds a header, one
 * scoring row and one summary row, placing each row object into its observable collection. Both
 * XML builders read Branch.BaseData.Id, so DoHeaderValidationForPayments should pass before either
 * is called. UpdateFooter writes row totals into the shared summary object.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Linq;


namespace PrivoLia
{
   public class ShopPerformanceViewModel
    {
        private ListHelper lh;
        public long _transId = 0;
        public int _menuItemId = 0;
        public ShopPerformanceScoringHeaderData _headerData;
        public ShopPerformanceScoringData _scoringData;
        /// <summary>
        /// Starts with _scoringData as its first item, so that row and the field are the same
        /// object.
        /// </summary>
        public ObservableCollection<ShopPerformanceScoringData> _bodyDataSource;
        public ShopPerformanceSummaryData _summaryData;
        /// <summary>
        /// Holds _summaryData; UpdateFooter changes that object's properties rather than replacing
        /// it, so the collection keeps showing the updated totals.
        /// </summary>
        public ObservableCollection<ShopPerformanceSummaryData> _summaryDataSource;
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public ShopPerformanceViewModel()
        {
            lh = new ListHelper();
            BranchList = lh.GetTop50PartyMstDataList(MstTypeId.Branch);
            _headerData = new ShopPerformanceScoringHeaderData();
            _scoringData = new ShopPerformanceScoringData();
            _bodyDataSource = new ObservableCollection<ShopPerformanceScoringData>();
            _bodyDataSource.Add(_scoringData);
            _summaryData = new ShopPerformanceSummaryData();
            _summaryDataSource = new ObservableCollection<ShopPerformanceSummaryData>();
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Returns true only when a branch is set and its BaseData.Id is above zero; a null branch,
        /// or an id of zero or below, gives false.
        /// </summary>
        public bool DoHeaderValidationForPayments()
        {
            if (this._headerData.Branch != null)
            {
                if (this._headerData.Branch.BaseData.Id > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        public XElement GetHeaderDataXElement()
        {

            XElement HeaderXEl = new XElement("Header");
            // Most attributes are fixed zeros or empty strings; only MenuItemId, TransId, the
            // date, BranchId and Remarks carry screen data. Date and TDate both take the yyyyMMdd
            // string.
            XElement HeaderDataXEl = new XElement("HeaderData",
                 new XAttribute("MenuItemId", this._menuItemId)
               , new XAttribute("TransId", this._transId)
               , new XAttribute("Date", this._headerData.DateAsyyyyMMdd)
               , new XAttribute("TDate", this._headerData.DateAsyyyyMMdd)
               , new XAttribute("BranchId", this._headerData.Branch.BaseData.Id)
               , new XAttribute("ChitName", string.Empty)
               , new XAttribute("ChitNameId", 0)
               , new XAttribute("NoofMonths", 0)
               , new XAttribute("TotalAmount", 0.0M)
               , new XAttribute("CompanyCommision", 0)
               , new XAttribute("MaxDiscount", 0)
               , new XAttribute("Subscription", 0.0M)
               , new XAttribute("AuctionDate", 0)
               , new XAttribute("ProcessingFee", 0.0M)
               , new XAttribute("AuctionTime", string.Empty)
               , new XAttribute("CollectionDate", 0)
               , new XAttribute("GroupId", 0)
               , new XAttribute("Penality", 0)
               , new XAttribute("Remarks", this._headerData.Remarks));
            HeaderXEl.Add(HeaderDataXEl);
            return HeaderXEl;
        }
        public XElement GetBodyDataXelement()
        {
            XElement bodyXel = new XElement("Body");
            int slNo = 1;
            // Each row becomes a BodyData element only when it has an Observation and a positive
            // Weightage. For example, a row with an observation and weightage 0 produces nothing.
            foreach (var item in _bodyDataSource)
            {
                if (!string.IsNullOrEmpty(item.Observation) && item.Weightage > 0)
                {
                    // Observation goes into ChitName, Weightage into Payment and Score into
                    // Balance. Unlike the header, Date takes _headerData.Date rather than the
                    // yyyyMMdd string. InstrumentDate is the time this element is built.
                    XElement BodyDataXEl = new XElement("BodyData",
                     new XAttribute("MenuItemId", this._menuItemId)
                   , new XAttribute("TransId", this._transId)
                   , new XAttribute("Date", this._headerData.Date)
                   , new XAttribute("BranchId", this._headerData.Branch.BaseData.Id)
                   , new XAttribute("ChitName", item.Observation)
                   , new XAttribute("ChitNameId", 0)
                   , new XAttribute("TicketNo", 0)
                   , new XAttribute("IC", 0)
                   , new XAttribute("BankCharges", 0)
                   , new XAttribute("AuctionPenality", 0)
                   , new XAttribute("AuctionAmount", 0)
                   , new XAttribute("LCR", 0.0M)
                   , new XAttribute("AuctionNo", 0)
                   , new XAttribute("Payment", item.Weightage)
                   , new XAttribute("PaymentId", 0)
                   , new XAttribute("InstrumentNo", string.Empty)
                   , new XAttribute("InstrumentDate", DateTime.Now)
                   , new XAttribute("InstDues", 0)
                   , new XAttribute("Balance", item.Score)
                   , new XAttribute("InstrumentDetails", string.Empty));
                    bodyXel.Add(BodyDataXEl);
                    slNo = slNo + 1;
                }

            }
            return bodyXel;
        }
        public void ClearHeaderData()
        {
            // Swaps in a fresh header object, so any other holder of the old one keeps its values.
            this._headerData = new ShopPerformanceScoringHeaderData();
        }


        public void UpdateFooter()
        {

            // Sums every row, including rows that GetBodyDataXelement skips; rows weighted 10 and
            // 0 give a total of 10.
            _summaryData.Weightage = _bodyDataSource.Sum(x => x.Weightage);
            _summaryData.Score = _bodyDataSource.Sum(x => x.Score);
        }
    }
}
