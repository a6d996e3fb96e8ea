/*
 * Holds the data behind a listing report: a list of row objects plus one summary row that gets
 * column totals by reflection. GetReportFilterXElement builds the filter request, GetXelement
 * picks a column layout by menu item id, and SummaryData reads such a layout to fill the summary
 * row. Because _summaryDataSource holds the same object as _summaryData, totals written by
 * SummaryData show up in that one-item list. The only built-in layout is the party receipts column
 * set, whose Total flags mark the columns that SummaryData sums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public class BaseListingReportViewModel
    {
        /// <summary>
        /// Helper that SummaryData calls last, passing the row list, the formula element and the
        /// summary object.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Summary row that SummaryData overwrites. It is the object held in _summaryDataSource, so
        /// assigning a new object to this public field leaves the list pointing at the old one.
        /// </summary>
        public BaseListingReportData _summaryData;

        /// <summary>
        /// Detail rows for the report, created empty here and filled by callers.
        /// </summary>
        public List<BaseListingReportData> _reportDataSource;
        /// <summary>
        /// One-item list that wraps _summaryData for consumers that need the summary as a list.
        /// </summary>
        public List<BaseListingReportData> _summaryDataSource;
        public BaseListingReportViewModel()
        {
            lh = new ListHelper();
            _summaryData = new BaseListingReportData();

            _reportDataSource = new List<BaseListingReportData>();
            _summaryDataSource = new List<BaseListingReportData>();
            // Adding the same reference means later property writes on _summaryData appear through
            // this list without re-adding.
            _summaryDataSource.Add(_summaryData);
        }

        /// <summary>
        /// Produces &lt;ReportData&gt;&lt;Options MenuItemId FromDate
        /// ToDate/&gt;&lt;/ReportData&gt;. The dates are stored as given with no parsing, and a
        /// null date string makes XAttribute throw.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
        {
            XElement filterXEle = new XElement("ReportData", new XElement("Options", new XAttribute("MenuItemId", menuItemId),
                                                   new XAttribute("FromDate", fromDate),
                                                   new XAttribute("ToDate", toDate)));
            return filterXEle;
        }

        /// <summary>
        /// Sets each totalled column on _summaryData to the sum of that property over every row in
        /// list, then hands the formula element to ListHelper. Properties without Total='1' keep
        /// whatever value they held before.
        /// </summary>
        public void SummaryData
            (List<BaseListingReportData> list, XElement bodyXEle, XElement formulaXEle)
        {
            // A null layout skips the totals step, but the ListHelper call below still runs.
            if (bodyXEle != null)
            {
                // Walks grandchildren of the layout root. For the party receipts layout these are
                // the Column elements under StandardColumns.
                foreach (XElement bodyXEleRow in bodyXEle.Elements().Elements())
                {

                    if (bodyXEleRow.Attribute("Total") != null)
                    {
                        // Total must parse as an integer, or Convert.ToInt32 throws and the whole
                        // summary stops.
                        int total = Convert.ToInt32(bodyXEleRow.Attribute("Total").Value);
                        // In the party receipts layout only Amount, Charges and AmountInCC have
                        // Total='1', so only those three are summed.
                        if (total == 1)
                        {
                            if (bodyXEleRow.Attribute("Binding") != null)
                            {

                                // Binding must match a public property name on
                                // BaseListingReportData, or GetProperty returns null and the call
                                // below throws.
                                string strBinding = bodyXEleRow.Attribute("Binding").Value;
                                // Sums each row's value through Convert.ToDecimal, which turns a
                                // null value into 0. An empty list gives 0. The target property
                                // must accept a decimal. Example: rows with Amount 100 and 250.5
                                // set _summaryData.Amount to 350.5.
                                _summaryData.GetType().GetProperty(strBinding).SetValue(_summaryData,
                                    list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(strBinding).GetValue(x, null))), null);
                            }


                        }
                    }

                }

            }
            // Runs after the totals loop, so ListHelper sees the column sums already stored on
            // _summaryData.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Returns the column layout for a menu item. A derived item with a nonzero BaseMenuItemId
        /// uses its base item's layout.
        /// </summary>
        public XElement GetXelement(FusilMenuItemData fmData)
        {
            int IntegrationMIId = fmData.BaseMenuItemId;
            // Zero means no base item, so the item's own id decides. Example: BaseMenuItemId 0 and
            // MenuItemId 3002 selects the party receipts layout.
            if (IntegrationMIId == 0) IntegrationMIId = fmData.MenuItemId;

            switch (IntegrationMIId)
            {
                // Only id 3002 has a layout here. To add a report, add a case that returns its own
                // layout element.
                case 3002:
                    return PartyReceiptsxelement();
                
                default:
                    break;
            }

            // Any other id gets an element with no children. SummaryData then finds no
            // grandchildren and sums nothing.
            return new XElement("NewXelement");
        }

        /// <summary>
        /// Parses a new element on every call, so a caller can change its copy without affecting
        /// later calls.
        /// </summary>
        private XElement PartyReceiptsxelement()
        {
            // Defines 41 columns, numbered by RNo from 0 to 40. Seven of them (Branch, BranchZone,
            // Executive, CostCentre, Division, Currency, ExchangeRateType) get a TypeId taken from
            // the MstTypeId enum as an integer. Each string piece ends by opening a quote for
            // TypeId, and the next piece starts with the closing quote, so any edit must keep
            // every attribute quote paired.
            string XElementString =
                @" <ReportConfigurationData> <StandardColumns><Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0'/><Column RNo='1' Binding='VS' ColumnName='VS' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='2' Binding='VN' ColumnName='VN' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='3' Binding='VoucherNo' ColumnName='Voucher No' Caption='' DataType='Text' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='4' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + (Int32)MstTypeId.Branches +
                @"'/><Column RNo='5' Binding='BranchZone' ColumnName='Branch Zone' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Int32)MstTypeId.BranchZones +
                @"'/><Column RNo='6' Binding='Party' ColumnName='Party' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='7' Binding='PartyGroup' ColumnName='Party Group' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='8' Binding='PartyCode' ColumnName='Party Code' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='9' Binding='PartyDescription' ColumnName='Party Description' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='10' Binding='PartyAddress1' ColumnName='Party Address1' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='11' Binding='PartyAddress2' ColumnName='Party Address2' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='12' Binding='PartyMobile' ColumnName='Party Mobile' Caption='' DataType='Text' Width='150' IsHidden='1' Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='13' Binding='PartyEmail' ColumnName='Party Email' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='14' Binding='PartyPAN' ColumnName='Party PAN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' /><Column RNo='15' Binding='PartyTIN' ColumnName='Party TIN' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='16' Binding='PreExecutive' ColumnName='Party PreExecutive' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='17' Binding='Executive' ColumnName='Executive' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Int32)MstTypeId.Executives +
                @"'/><Column RNo='18' Binding='CostCentre' ColumnName='Cost Centre' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Int32)MstTypeId.CostCentres +
                @"' /><Column RNo='19' Binding='Division' ColumnName='Division' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Int32)MstTypeId.Divisions +
                @"'/><Column RNo='20' Binding='Remarks' ColumnName='Remarks' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='21' Binding='ContraAccount' ColumnName='Account' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='22' Binding='Amount' ColumnName='Amount' Caption='' DataType='Amount' Width='150' IsHidden='0' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='23' Binding='RefBillNo' ColumnName='Ref Bill No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='24' Binding='RefBillDate' ColumnName='Ref Bill Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='25' Binding='InstrumentType' ColumnName='Instrument Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='26' Binding='InstrumentNo' ColumnName='Instrument No' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='27' Binding='InstrumentDate' ColumnName='Instrument Date' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='28' Binding='InstrumentDetails' ColumnName='Instrument Details' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='29' Binding='ChargesAccount' ColumnName='Charges Account' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1'/><Column RNo='30' Binding='Charges' ColumnName='Charges' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/><Column RNo='31' Binding='LineInfo' ColumnName='Narration' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='32' Binding='Broker' ColumnName='Broker' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='33' Binding='Waybill' ColumnName='Waybill' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='34' Binding='Vehicle' ColumnName='Vehicle' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='35' Binding='Driver' ColumnName='Driver' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='36' Binding='Currency' ColumnName='Currency' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Int32)MstTypeId.Currencies +
                @"'/><Column RNo='37' Binding='ExchangeRateType' ColumnName='Exchange Rate Type' Caption='' DataType='Text' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + (Int32)MstTypeId.ExchangeRateTypes +
                @"'/><Column RNo='38' Binding='ExchangeRate' ColumnName='Exchange Rate' Caption='' DataType='Rate' Width='150' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/><Column RNo='39' Binding='AmountInCC' ColumnName='Amount In CC' Caption='' DataType='Amount' Width='150' IsHidden='1' Total='1' GroupSum='1' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='3'/> <Column RNo='40' Binding='TransactionStatus' ColumnName='Voucher Status' Caption='' DataType='Text' Width='100' IsHidden='1'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/> </StandardColumns> </ReportConfigurationData> ";

            // Any edit that breaks the markup makes XElement.Parse throw an XmlException on the
            // first call rather than at compile time.
            return XElement.Parse(XElementString);
        }
    }
}
