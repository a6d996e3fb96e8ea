/*
 * Holds one financial-year master and serializes it for saving as an Mst element wrapping the
 * shared base-data element, to which a FinancialYearData element and a VoucherSeriesData element
 * are appended. ClearingValues resets the editable values between entries.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.MastersModel
{
    #region View Model Class - FinancialYearMstViewModel
    // View Model Class - FinancialYearMstViewModel
    public class FinancialYearMstViewModel
    {
        #region Defines
        // Common For All
        public FinancialYearMstData _finData;
        public List<MstType> GroupList;  // Dummy
        private ListHelper lh = new ListHelper();
        #endregion

        #region Constructor
        // Constructor
        public FinancialYearMstViewModel()
        {
            _finData = new FinancialYearMstData();
        }
        #endregion

        #region Convert XML Document
        // Saving Converting XML Document
        public XElement GetXElementForSave()
        {
            XElement xeDetailMaster = new XElement("Mst");
            XElement xeBaseData = lh.GetMasterDataXElement(_finData.BaseData);
            // The dates come already formatted by FinancialYearMstData as yyyyMMdd strings, so
            // FromDate and ToDate appear in the XML as eight-digit text, not DateTime values.
            XElement xFinDataXML = GetFinancialYrXElement(_finData.FromDateAsyyyyMMdd, 
                                                          _finData.ToDateAsyyyyMMdd);
            XElement xVoucherSeries = GetVoucherSeriesXElement();
            xeBaseData.Add(xFinDataXML);
            xeBaseData.Add(xVoucherSeries);
            xeDetailMaster.Add(xeBaseData);

            return xeDetailMaster;
        }
        private XElement GetFinancialYrXElement(	string fromDate, 
                                                string toDate)
        {
            // Convert.ToInt32 turns the EnableFinancialYear bool into 1 when true and 0 when
            // false, so the flag is written as a number rather than as True/False.
            XElement xeFinDataXML = new XElement("FinancialYearData",
                                            new XAttribute("MstId", _finData.BaseData.Id),
                                            new XAttribute("FromDate", fromDate),
                                            new XAttribute("ToDate", toDate),
                                            new XAttribute("OpeningStockValue", _finData.OpeningStockValue),
                                            new XAttribute("ClosingStockValue", _finData.ClosingStockValue),
                                            new XAttribute("EnableFYVSWithDefaultVSForAllTransactions", Convert.ToInt32(_finData.EnableFinancialYear)));
            return xeFinDataXML;
        }
        private XElement GetVoucherSeriesXElement()
        {
            // VoucherSeries is trimmed before writing, so it must not be null when saving;
            // ClearingValues sets it to an empty string, which writes an empty attribute.
            XElement xeVoucherSeries = new XElement("VoucherSeriesData",
                                                        new XAttribute("MenuItemId", _finData.BaseData.TypeId),
                                                        new XAttribute("TransId", _finData.BaseData.TypeId),
                                                        new XAttribute("MstId", _finData.BaseData.Id),
                                                        new XAttribute("VoucherSeriesText", _finData.VoucherSeries.Trim())
                                                        );
            return xeVoucherSeries;
        }
        #endregion

        #region Clear
        // Clear
        public void ClearingValues()
        {
            // Resets the names, code, description, stock values, voucher series and flag; the date
            // range and BaseData.Id are left as they were.
            _finData.BaseData.Name = string.Empty;
            _finData.BaseData.Code = string.Empty;
            _finData.BaseData.Description = string.Empty;

            _finData.OpeningStockValue = 0;
            _finData.ClosingStockValue = 0;
            _finData.VoucherSeries = string.Empty;
            _finData.EnableFinancialYear = false;
        }
        #endregion
    }
    #endregion
}
