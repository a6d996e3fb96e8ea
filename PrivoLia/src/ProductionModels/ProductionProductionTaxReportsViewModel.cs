/*
 * Backs a set of production stock and duty reports. It builds the XML filter documents sent to the
 * data layer, turns returned rows into running balances, and writes column totals into one shared
 * summary row. _summaryData holds both the user's selections (dates, month, year, product group,
 * accounts) and the totals; it is also the only item of _summaryDataSource. Some filter builders
 * read the period or selections from _summaryData, so the date methods have to run before them.
 * The per-row UpdateBalances… methods carry each row's closing figures into the next row, and the
 * UpdateSummary… methods then total the rows back into _summaryData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// Every member is public and the class has no base type, so callers read and write
    /// _summaryData and the list fields directly.
    /// </summary>
    public class ProductionProductionTaxReportsViewModel 
    {
        #region Data Members

        /// <summary>
        /// The one object most methods share. Filter builders read selections from it
        /// (FromDate.Month, ProductsGroup.Id, DiffermentAC.Id), the date methods rewrite its
        /// FromDate and ToDate, and the UpdateSummary methods overwrite its total columns. It is
        /// reused across calls, so any column a given summary method does not assign keeps whatever
        /// an earlier call left in it.
        /// </summary>
        public ProductionStockReportsData _summaryData;

        public List<ProductionStockReportsData> _reportDataSource;

        /// <summary>
        /// A single-item list whose only element is _summaryData itself, added in the constructor.
        /// ProductionStockReportsData is compared with null elsewhere, so it is a reference type,
        /// and this list exposes the live summary rather than a separate copy.
        /// </summary>
        public List<ProductionStockReportsData> _summaryDataSource;

        private ListHelper lh;

        private TrailVersionHelper tvh;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the helpers and the shared summary, then fills the selection lists.
        /// ProductGroupsList comes from a call on lh, MonthsList gets twelve entries and YearsList
        /// gets three.
        /// </summary>
        public ProductionProductionTaxReportsViewModel()
        {
            lh = new ListHelper();

            tvh = new TrailVersionHelper();

            _summaryData = new ProductionStockReportsData();

            _reportDataSource = new List<ProductionStockReportsData>();

            _summaryDataSource = new List<ProductionStockReportsData>();

            // This must come after _summaryData is created above. Adding it here makes the one-row
            // summary source and the field refer to the same object, so later writes to the
            // summary appear in this list without re-adding it.
            _summaryDataSource.Add(_summaryData);

            // GetTop50MastersFromDataBase takes a list of type ids, so the single
            // ManufacturingItemGroup id is wrapped in a one-element list, converted from the enum
            // to int first.
            List<int> mstTypeIds = new List<int>();
            mstTypeIds.Add(Convert.ToInt32(MstTypeId.ManufacturingItemGroup));

            ProductGroupsList = lh.GetTop50MastersFromDataBase(mstTypeIds, MasterType.WithoutStockMstData);

            MonthsList = GetMonthsData();

            YearsList = GetYearsData();

            // AccountsList starts empty, so GetComboCheckBoxAccountsList returns an empty list
            // until a caller assigns accounts here. ComboCheckBoxAccountsList is not set by the
            // constructor and stays null until assigned.
            AccountsList = new List<CommonMstData>();
        }

        #endregion
   
        #region

        /// <summary>
        /// Copies each account's Id and Name into a new selection item. Each call returns a fresh
        /// list of new objects, so any selection flag set on an earlier result is not carried over.
        /// Unlike GetComboCheckBoxStorageBinsList, no leading All entry is added.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxAccountsList()
        {
            List<ReportSelectionCommonMstData> mastersList = new List<ReportSelectionCommonMstData>();

            foreach (CommonMstData data in AccountsList)
            {
                ReportSelectionCommonMstData mstdata = new ReportSelectionCommonMstData(data.Id, data.Name);
                mastersList.Add(mstdata);
            }
            return mastersList;
        }

        #region Common  

        /// <summary>
        /// Builds the simplest filter, a ReportData root with one Options child carrying
        /// MenuItemId, FromDate and ToDate. The date strings are written exactly as passed, so
        /// their format must be the one the consumer of this XML parses. Called with an int
        /// argument, this overload wins over the long productId overload below.
        /// </summary>
        public XElement GetReportFilterXElement(int menuItemId, String fromDate, String toDate)
        {
            XElement operationsXEle = new XElement("ReportData",
                                        new XElement("Options",
                                        new XAttribute("MenuItemId", menuItemId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate)));
            return operationsXEle;
        }

        /// <summary>
        /// Same shape as GetReportFilterXElement plus a MonthId attribute. MonthId is read from
        /// _summaryData.FromDate, not from the fromDate string, so the shared summary must already
        /// hold the intended period. If FromDate is in month 3, MonthId is written as 3 even when
        /// the fromDate argument names another month.
        /// </summary>
        public XElement GetER1ReportChallanDetailsFilterXElement(int menuItemId, String fromDate, String toDate)
        {
            XElement operationsXEle = new XElement("ReportData",
                                        new XElement("Options",
                                        new XAttribute("MenuItemId", menuItemId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("MonthId", _summaryData.FromDate.Month)));
            return operationsXEle;
        }

        /// <summary>
        /// Totals the columns that bodyXEle marks with Total="1". Each such element's Binding
        /// attribute names a property of ProductionStockReportsData; that property is summed over
        /// list and written into the same property of _summaryData. Elements with no Total, another
        /// Total value, no Binding, or a Binding matching no property are skipped. A null bodyXEle
        /// skips all of this, but the formula call at the end still runs.
        /// </summary>
        public void SummaryData(List<ProductionStockReportsData> list, XElement bodyXEle, XElement formulaXEle)
        {
            if (bodyXEle != null)
            {
                // Only grandchildren of bodyXEle are inspected (the root's children's children).
                // Total and Binding markers on the direct children, or deeper down, are never
                // seen.
                foreach (XElement ele in bodyXEle.Elements().Elements())
                {
                    if (ele.Attribute("Total") != null)
                    {
                        // Convert.ToInt32 throws FormatException for a non-numeric Total, so the
                        // XML must carry an integer here.
                        Int32 total = Convert.ToInt32(ele.Attribute("Total").Value);
                        if (total == 1)
                        {
                            if (ele.Attribute("Binding") != null)
                            {
                                String bindin = ele.Attribute("Binding").Value;
                                // GetProperty matches the public property name exactly and
                                // case-sensitively, and returns null when there is no match; the
                                // next check uses that to skip unknown columns. Example:
                                // Binding="BED" over rows with BED 10 and 15 sets _summaryData.BED
                                // to 25. Convert.ToDecimal turns a null property value into 0. The
                                // decimal sum is set back through SetValue, so the property must
                                // accept a decimal.
                                PropertyInfo pInfo = _summaryData.GetType().GetProperty(bindin);
                                if (pInfo != null)
                                {
                                    //sum of..
                                    _summaryData.GetType().GetProperty(bindin).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(bindin).GetValue(x, null))), null);
                                }
                            }
                        }
                    }
                }
            }
            // Runs whether or not bodyXEle was null, and after the reflective sums, passing the
            // same list, formulaXEle and the shared summary.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Builds a differently rooted document: a VoucherData root with a PendingVouchersData
        /// child carrying FromDate, ToDate and PendingTypeId. It has no ReportData root and no menu
        /// item id, unlike the other builders.
        /// </summary>
        public XElement GetPendingReportFilterXElement(String fromDate, String toDate,int pendingTypeId)
        {
            XElement operationsXEle = new XElement("VoucherData",
                                        new XElement("PendingVouchersData",
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate),
                                        new XAttribute("PendingTypeId", pendingTypeId)));
            return operationsXEle;
        }
        /// <summary>
        /// Skips the reflective column sums of SummaryData and only hands list, formulaXEle and
        /// _summaryData to the helper call. Totals that SummaryData would have written keep their
        /// earlier values.
        /// </summary>
        public void UpdateSummaryData(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Overload keyed by product, writing a ProductId attribute where the other overload writes
        /// MenuItemId. The int overload above is the better match for an int argument, so a caller
        /// reaches this one only with a long value or an explicit cast.
        /// </summary>
        public XElement GetReportFilterXElement(long productId, String fromDate, String toDate)
        {
            XElement operationsXEle = new XElement("ReportData",
                                        new XElement("Options",
                                        new XAttribute("ProductId", productId),
                                        new XAttribute("FromDate", fromDate),
                                        new XAttribute("ToDate", toDate)));
            return operationsXEle;
        }

        /// <summary>
        /// Totals for the RG1 daily stock grid. Summing each row's running opening or closing
        /// balance would count carried-forward stock repeatedly. So with two or more rows, the
        /// opening and closing figures come from the last two rows, while the movement and duty
        /// columns are summed over all rows.
        /// </summary>
        public void UpdateSummaryDataForRG1DailyStockAccountReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            // With more than one row, OpenQty is the CloseQty of the row before last, and TotalQty
            // and CloseQty come from the last row. Example: rows with CloseQty 10, 12 and 8 give
            // OpenQty 12 and CloseQty 8. With zero or one row the else branch sums instead: that
            // copies a single row's values, or gives 0 for an empty list, since Sum over an empty
            // decimal sequence returns 0.
            if (list.Count > 1)
            {
                //RNo
                //Account
                //Remarks
                //Date
                //DateTime
                //Field1
                //OpenQty
                _summaryData.OpenQty = list[list.Count - 2].CloseQty;
                //HCQty
                //HCValue
                //MFGQty
                //EUCQty
                //EUCValue
                //EUBQty
                //EUBValue
                //OFQty
                //OFValue
                //TotalQty
                _summaryData.TotalQty = list[list.Count - 1].TotalQty;
                //CloseQty
                _summaryData.CloseQty = list[list.Count - 1].CloseQty;
                //BED
                //EdCess
                //SHEdCess
                //Others
                //Description
                //PurVNoDate
            }
            else
            {
                //RNo
                //Date
                //DateTime
                //Field1
                //OpenQty
                _summaryData.OpenQty = list.Sum(x => x.OpenQty);
                //HCQty
                //HCValue
                //MFGQty
                //EUCQty
                //EUCValue
                //EUBQty
                //EUBValue
                //OFQty
                //OFValue
                //TotalQty
                _summaryData.TotalQty = list.Sum(x => x.TotalQty);
                //CloseQty
                _summaryData.CloseQty = list.Sum(x => x.CloseQty);
                //BED
                //EdCess
                //SHEdCess
                //Others
            }
            //RNo
            //Account
            //Remarks
            _summaryData.Date = "Total :";
            //DateTime
            //Field1
            //OpenQty
            //MFGQty
            _summaryData.MFGQty = list.Sum(x => x.MFGQty);
            //HCQty
            _summaryData.HCQty = list.Sum(x => x.HCQty);
            //HCValue
            _summaryData.HCValue = list.Sum(x => x.HCValue);
            //EUCQty
            _summaryData.EUCQty = list.Sum(x => x.EUCQty);
            //EUCValue
            _summaryData.EUCValue = list.Sum(x => x.EUCValue);
            //EUBQty
            _summaryData.EUBQty = list.Sum(x => x.EUBQty);
            //EUBValue
            _summaryData.EUBValue = list.Sum(x => x.EUBValue);
            //OFQty
            _summaryData.OFQty = list.Sum(x => x.OFQty);
            //OFValue
            _summaryData.OFValue = list.Sum(x => x.OFValue);
            //TotalQty
            //CloseQty
            //BED
            _summaryData.BED = list.Sum(x => x.BED);
            //EdCess
            _summaryData.EdCess = list.Sum(x => x.EdCess);
            //SHEdCess
            _summaryData.SHEdCess = list.Sum(x => x.SHEdCess);
            //Others
            _summaryData.Others = list.Sum(x => x.Others);
            //TotalDuty
            _summaryData.TotalDuty = list.Sum(x => x.TotalDuty);

            // Receives the summary only after every summed column and the "Total :" label have
            // been written, along with the same list and formulaXEle.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Every column here is a straight sum, including the opening and closing quantities in
        /// both units, unlike the RG1 and raw-material methods that take balances from the last
        /// rows. Only the listed columns are written; the rest of _summaryData is unchanged.
        /// </summary>
        public void UpdateSummaryForER1Tab1(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            _summaryData.OpenQty = list.Sum(x => x.OpenQty);
            //MFGQty
            _summaryData.MFGQty = list.Sum(x => x.MFGQty);
            //SalQty
            _summaryData.SalQty = list.Sum(x => x.SalQty);
            //CloseQty
            _summaryData.CloseQty = list.Sum(x => x.CloseQty);
            //OpenQtyKgs
            _summaryData.OpenQtyKgs = list.Sum(x => x.OpenQtyKgs);
            //MFGQtyKgs
            _summaryData.MFGQtyKgs = list.Sum(x => x.MFGQtyKgs);
            //SalQtyKgs
            _summaryData.SalQtyKgs = list.Sum(x => x.SalQtyKgs);
            //CloseQtyKgs
            _summaryData.CloseQtyKgs = list.Sum(x => x.CloseQtyKgs);
            //AssValue
            _summaryData.AssValue = list.Sum(x=>x.AssValue);
            // TotalDuty is summed here next to AssValue; both are plain sums across all rows.
            _summaryData.TotalDuty = list.Sum(x => x.TotalDuty);
        }

        /// <summary>
        /// Overwrites only OFValue on the shared summary, so calling it after
        /// UpdateSummaryForER1Tab1 keeps the totals that method set.
        /// </summary>
        public void UpdateSummaryForER1Tab1_1(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            _summaryData.OFValue = list.Sum(x => x.OFValue);
        }
        /// <summary>
        /// Sets TotalAmount alone; every other summary column keeps the value from earlier calls on
        /// the same _summaryData.
        /// </summary>
        public void UpdateSummaryForER1Tab3(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            _summaryData.TotalAmount = list.Sum(x => x.TotalAmount);
        }
        /// <summary>
        /// Only ScrapQty is summed; an empty list writes 0.
        /// </summary>
        public void UpdateSummaryForER6Tab3(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            _summaryData.ScrapQty = list.Sum(x => x.ScrapQty);
        }
        /// <summary>
        /// Sums MFGQty and ProQty, overwriting any MFGQty total that a previous summary method put
        /// into _summaryData.
        /// </summary>
        public void UpdateSummaryForER6Tab2(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            _summaryData.MFGQty = list.Sum(x => x.MFGQty);
            _summaryData.ProQty = list.Sum(x => x.ProQty);
        }

        /// <summary>
        /// Sums TotalDuty, Debit and Credit. UpdateFormER1DutyPaidOnGoods sets each row's TotalDuty
        /// to Credit plus Debit. When the rows went through it first, the summed TotalDuty equals
        /// summed Credit plus summed Debit, for example 500 from Credit 300 and Debit 200.
        /// </summary>
        public void UpdateSummaryForER1DutyPaidOnGoods(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            _summaryData.TotalDuty = list.Sum(x => x.TotalDuty);
            _summaryData.Debit = list.Sum(x => x.Debit);
            _summaryData.Credit = list.Sum(x => x.Credit);
        }

        /// <summary>
        /// Quantity totals for the stock quantity grid. Purchases, production, sales and OWQty are
        /// summed, and the closing total is derived rather than summed. Example: PurQty 100, ProQty
        /// 20 and SalQty 70 across all rows give CloseQty 50. OWQty is totalled but plays no part
        /// in that closing figure.
        /// </summary>
        public void UpdateSummaryDataForQtyReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            //RNo
            //Account
            //Remarks
            //Date
            //DateTime
            //Field1
            //PurVNo
            //PurRefNo
            //PurQty
            _summaryData.PurQty = list.Sum(x => x.PurQty);
            //ProVNo
            //ProRefNo
            //ProQty
            _summaryData.ProQty = list.Sum(x => x.ProQty);
            //SalVNo
            //SalRefNo
            //SalQty
            _summaryData.SalQty = list.Sum(x => x.SalQty); ;
            //CloseQty
            //OWQty
            _summaryData.OWQty = list.Sum(x => x.OWQty);
            //PurVNoDate
            //ProVNoDate
            //SalVNoDate
            //AccountDetails
            //EWayBillText
            //EWayBillNo
            //Description

            _summaryData.CloseQty = _summaryData.PurQty + _summaryData.ProQty - _summaryData.SalQty;

            // Receives the summary after CloseQty has been derived from the three sums above.
            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Raw-material quantity totals. With at least two rows, the running balances come from the
        /// last two rows; otherwise they are summed. Purchase, production, sales and OWQty
        /// movements are summed in both cases, after the branch.
        /// </summary>
        public void UpdateSummaryDataForRawMatQtyReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            // OpenQty is the second-to-last row's CloseQty, and TotalQty and CloseQty come from
            // the last row. Example: two rows with CloseQty 40 and 25 give OpenQty 40 and CloseQty
            // 25. A single row goes to the else branch, where each sum simply equals that row's
            // value.
            if (list.Count > 1)
            {
                //RNo
                //Account
                //Remarks
                //Field1
                //OpenQty
                _summaryData.OpenQty = list[list.Count - 2].CloseQty;
                //PurVNo
                //PurInvNo
                //PurQty
                //TotalQty
                _summaryData.TotalQty = list[list.Count - 1].TotalQty;
				//SalVNo
                //SalRefNo
                //SalQty
                //OWQty
                //ProVNo
                //ProRefNo
                //ProQty
                //ProSegment
                //CloseQty
                _summaryData.CloseQty = list[list.Count - 1].CloseQty;
                //Description
                //AccountDetails
                //ProductDescription
                //PurVNoDate
                //SalVNoDate
                //ProVNoDate
                //RefBillDate
                //RefBillNo
                //RefBillNoDate

                _summaryData.Date = "Total :";
            }
            else
            {
                //RNo
                //Account
                //Remarks
                _summaryData.Date = "Total :";
                //Field1
                //OpenQty
                _summaryData.OpenQty = list.Sum(x => x.OpenQty);
                //PurVNo
                //PurInvNo
                //PurQty
                //TotalQty
                _summaryData.TotalQty = list.Sum(x => x.TotalQty);
                //SalVNo
                //SalRefNo
                //SalQty
                //OWQty
                //ProVNo
                //ProRefNo
                //ProQty
                //ProSegment
                //CloseQty
                _summaryData.CloseQty = list.Sum(x => x.CloseQty);
                //Description
                //AccountDetails
            }
            //PurQty

            _summaryData.PurQty = list.Sum(x => x.PurQty);
            //ProQty
            _summaryData.ProQty = list.Sum(x => x.ProQty);
            //SalQty
            _summaryData.SalQty = list.Sum(x => x.SalQty); ;
            //OWQty
            _summaryData.OWQty = list.Sum(x => x.OWQty);

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// ER6 variant that sums every column, balances included, with no last-row logic. It also
        /// totals the Qty column, which the other raw-material summary does not touch, and sets the
        /// "Total :" label before any sums.
        /// </summary>
        public void UpdateSummaryDataForRawMatQtyReportForER6(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            //RNo
            _summaryData.Date = "Total :";

            //Account
            //Remarks
            //Field1
            //OpenQty
            _summaryData.OpenQty = list.Sum(x => x.OpenQty);
            //PurVNo
            //PurInvNo
            //PurQty
            //TotalQty
            //SalVNo
            //SalRefNo
            //SalQty
            //OWQty
            //ProVNo
            //ProRefNo
            //ProQty
            //Qty
            _summaryData.Qty= list.Sum(x => x.Qty);
            //ProSegment
            //CloseQty
            _summaryData.CloseQty = list.Sum(x => x.CloseQty);
            //Description
            //AccountDetails
            //ProductDescription
            //PurQty
            _summaryData.PurQty = list.Sum(x => x.PurQty);
            //SalQty
            _summaryData.SalQty = list.Sum(x => x.SalQty); ;
            //RefBillDate
            //RefBillNo
            //RefBillNoDate

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Duty totals for the raw-material tax grid, using the same two-branch rule as the
        /// quantity reports but for each duty head. With at least two rows, the opening heads come
        /// from the second-to-last row's closing BED, EdCess, SHEdCess and OtherDuties. Every
        /// running total and closing head comes from the last row. Purchase and sale duty columns
        /// are summed for lists of any length.
        /// </summary>
        public void UpdateSummaryDataForRawMatTaxReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            // Example: if the row before last ends with BED 500 and the last row has BED 320 and
            // TotBED 900, the summary shows OpenBED 500, TotBED 900 and BED 320. OpenAddlDuty is
            // fed from the OtherDuties column. The CG and ST heads come from the last row here;
            // the else branch sums the ST heads and does not assign the CG ones.
            if (list.Count > 1)
            {
                //RNo
                //Account
                //Field1
                //Remarks
                //OpenBED
                _summaryData.OpenBED = list[list.Count - 2].BED;
                //OpenEdCess
                _summaryData.OpenEdCess = list[list.Count - 2].EdCess;
                //OpenSHEdCess
                _summaryData.OpenSHEdCess = list[list.Count - 2].SHEdCess;
                //OpenAddlDuty
                _summaryData.OpenAddlDuty = list[list.Count - 2].OtherDuties;
                //PurVNo
                //PurInvNo
                //PurBED
                //PurEdCess
                //PurSHEdCess
                //PurAddlDuty
                //TotBED
                _summaryData.TotBED = list[list.Count - 1].TotBED;
                //TotEdCess
                _summaryData.TotEdCess = list[list.Count - 1].TotEdCess;
                //TotSHEdCess
                _summaryData.TotSHEdCess = list[list.Count - 1].TotSHEdCess;
                //TotAddlDuty
                _summaryData.TotAddlDuty = list[list.Count - 1].TotAddlDuty;
                //SalVNo
                //SalRefNo
                //SalBED
                //SalEdCess
                //SalSHEdCess
                //SalAddlDuty
                //BED
                _summaryData.BED = list[list.Count - 1].BED;
                //EdCess
                _summaryData.EdCess = list[list.Count - 1].EdCess;
                //SHEdCess
                _summaryData.SHEdCess = list[list.Count - 1].SHEdCess;
                //OtherDuties
                _summaryData.OtherDuties = list[list.Count - 1].OtherDuties;
                //CGBED
                _summaryData.CGBED = list[list.Count - 1].CGBED;
                //CGEdCess
                _summaryData.CGEdCess = list[list.Count - 1].CGEdCess;
                //CGSHEdCess
                _summaryData.CGSHEdCess = list[list.Count - 1].CGSHEdCess;
                //STBED
                _summaryData.STBED = list[list.Count - 1].STBED;
                //STEdCess
                _summaryData.STEdCess = list[list.Count - 1].STEdCess;
                //STSHEdCess
                _summaryData.STSHEdCess = list[list.Count - 1].STSHEdCess;
                //Description
                //PurVNoDate
                //AccountDetails
                //SalVNoDate
                //AccountAddress
                _summaryData.Date = "Total :";
            }
            else
            {
                //RNo
                //Account
                //Field1
                //Remarks
                //OpenBED
                _summaryData.OpenBED = list.Sum(x => x.OpenBED);
                //OpenEdCess
                _summaryData.OpenEdCess = list.Sum(x => x.OpenEdCess);
                //OpenSHEdCess
                _summaryData.OpenSHEdCess = list.Sum(x => x.OpenSHEdCess);
                //OpenAddlDuty
                _summaryData.OpenAddlDuty = list.Sum(x => x.OpenAddlDuty);
                //TotBED
                _summaryData.TotBED = list.Sum(x => x.TotBED);
                //TotEdCess
                _summaryData.TotEdCess = list.Sum(x => x.TotEdCess);
                //TotSHEdCess
                _summaryData.TotSHEdCess = list.Sum(x => x.TotSHEdCess);
                //TotAddlDuty
                _summaryData.TotAddlDuty = list.Sum(x => x.TotAddlDuty);
                //BED
                _summaryData.BED = list.Sum(x => x.BED);
                //EdCess
                _summaryData.EdCess = list.Sum(x => x.EdCess);
                //SHEdCess
                _summaryData.SHEdCess = list.Sum(x => x.SHEdCess);
                //OtherDuties
                _summaryData.OtherDuties = list.Sum(x => x.OtherDuties);
                //STBED
                _summaryData.STBED = list.Sum(x => x.STBED);
                //STEdCess
                _summaryData.STEdCess = list.Sum(x => x.STEdCess);
                //STSHEdCess
                _summaryData.STSHEdCess = list.Sum(x => x.STSHEdCess);
            }
            // These purchase sums follow the branch, so they apply to lists of every length; an
            // empty list yields zeros.
            _summaryData.PurBED = list.Sum(x => x.PurBED);
            //PurEdCess
            _summaryData.PurEdCess = list.Sum(x => x.PurEdCess);
            //PurSHEdCess
            _summaryData.PurSHEdCess = list.Sum(x => x.PurSHEdCess);
            //PurAddlDuty
            _summaryData.PurAddlDuty = list.Sum(x => x.PurAddlDuty);
            //SalBED
            _summaryData.SalBED = list.Sum(x => x.SalBED);

            // Sale duty columns are summed across all rows; together with the purchase sums above,
            // they are the period's movements, unlike the balance columns chosen in the branch.
            _summaryData.SalEdCess = list.Sum(x => x.SalEdCess);
            //SalSHEdCess
            _summaryData.SalSHEdCess = list.Sum(x => x.SalSHEdCess);
            //SalAddlDuty
            _summaryData.SalAddlDuty = list.Sum(x => x.SalAddlDuty);

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Capital-goods version of the duty totals. The branch logic matches
        /// UpdateSummaryDataForRawMatTaxReport, but the sale side is summed from the SalCG columns
        /// instead of the Sal ones, and no ST or CG balance heads are written.
        /// </summary>
        public void UpdateSummaryDataForCapitalGoodsTaxReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            // Example: three rows whose BED closings are 200, 150 and 90 give OpenBED 150 and BED
            // 90. TotBED is copied from the last row's TotBED, not added up.
            if (list.Count > 1)
            {
                //RNo
                //Account
                //Remarks
                //OpenBED
                _summaryData.OpenBED = list[list.Count - 2].BED;
                //OpenEdCess
                _summaryData.OpenEdCess = list[list.Count - 2].EdCess;
                //OpenSHEdCess
                _summaryData.OpenSHEdCess = list[list.Count - 2].SHEdCess;
                //OpenAddlDuty
                _summaryData.OpenAddlDuty = list[list.Count - 2].OtherDuties;
                //TotBED
                _summaryData.TotBED = list[list.Count - 1].TotBED;
                //TotEdCess
                _summaryData.TotEdCess = list[list.Count - 1].TotEdCess;
                //TotSHEdCess
                _summaryData.TotSHEdCess = list[list.Count - 1].TotSHEdCess;
                //TotAddlDuty
                _summaryData.TotAddlDuty = list[list.Count - 1].TotAddlDuty;
                //BED
                _summaryData.BED = list[list.Count - 1].BED;
                //EdCess
                _summaryData.EdCess = list[list.Count - 1].EdCess;
                //SHEdCess
                _summaryData.SHEdCess = list[list.Count - 1].SHEdCess;
                //OtherDuties
                _summaryData.OtherDuties = list[list.Count - 1].OtherDuties;
                // The total label is set in this branch only; with zero or one row, Date keeps
                // whatever the shared summary held.
                _summaryData.Date = "Total :";
            }
            else
            {
                //RNo
                //Account
                //Remarks
                //OpenBED
                _summaryData.OpenBED = list.Sum(x => x.OpenBED);
                //OpenEdCess
                _summaryData.OpenEdCess = list.Sum(x => x.OpenEdCess);
                //OpenSHEdCess
                _summaryData.OpenSHEdCess = list.Sum(x => x.OpenSHEdCess);
                //OpenAddlDuty
                _summaryData.OpenAddlDuty = list.Sum(x => x.OpenAddlDuty);
                //TotBED
                _summaryData.TotBED = list.Sum(x => x.TotBED);
                //TotEdCess
                _summaryData.TotEdCess = list.Sum(x => x.TotEdCess);
                //TotSHEdCess
                _summaryData.TotSHEdCess = list.Sum(x => x.TotSHEdCess);
                //TotAddlDuty
                _summaryData.TotAddlDuty = list.Sum(x => x.TotAddlDuty);
                //BED
                _summaryData.BED = list.Sum(x => x.BED);
                //EdCess
                _summaryData.EdCess = list.Sum(x => x.EdCess);
                //SHEdCess
                _summaryData.SHEdCess = list.Sum(x => x.SHEdCess);
                //OtherDuties
                _summaryData.OtherDuties = list.Sum(x => x.OtherDuties);
            }
            // Purchase duty sums follow the branch for every list length.
            _summaryData.PurBED = list.Sum(x => x.PurBED);
            //PurEdCess
            _summaryData.PurEdCess = list.Sum(x => x.PurEdCess);
            //PurSHEdCess
            _summaryData.PurSHEdCess = list.Sum(x => x.PurSHEdCess);
            //PurAddlDuty
            _summaryData.PurAddlDuty = list.Sum(x => x.PurAddlDuty);
            //SalCGBED
            _summaryData.SalCGBED = list.Sum(x => x.SalCGBED);

            // When the rows come from UpdateBalancesOfCapitalGoodsTaxes, each SalCGBED already
            // includes that row's additional duty.
            _summaryData.SalCGEdCess = list.Sum(x => x.SalCGEdCess);
            //SalCGSHEdCess
            _summaryData.SalCGSHEdCess = list.Sum(x => x.SalCGSHEdCess);
            //SalCGAddlDuty
            _summaryData.SalCGAddlDuty = list.Sum(x => x.SalCGAddlDuty);

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Ledger totals. For each duty head, the period's credits and debits are summed and the
        /// balance is their difference, not a sum of the rows' running balances. Example: BEDCr
        /// totalling 500 and BEDDr totalling 200 give BEDBal 300. Opening-balance columns are not
        /// used, so the balance covers only movements in the list.
        /// </summary>
        public void UpdateSummaryDataForPersonalLedgerReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            //RNo
            //Account
            //Remarks
            //Field
            //BEDOpenBal
            //BEDCr
            _summaryData.BEDCr = list.Sum(x => x.BEDCr);
            //BEDDr
            _summaryData.BEDDr = list.Sum(x => x.BEDDr);
            //BEDBal
            _summaryData.BEDBal = _summaryData.BEDCr-_summaryData.BEDDr;
            //EdCessOpenBal
            //EdCessCr
            _summaryData.EdCessCr = list.Sum(x => x.EdCessCr);
            //EdCessDr
            _summaryData.EdCessDr = list.Sum(x => x.EdCessDr);
            //EdCessBal
            _summaryData.EdCessBal = _summaryData.EdCessCr - _summaryData.EdCessDr;
            //SHEdCessOpenBal
            //SHEdCessCr
            _summaryData.SHEdCessCr = list.Sum(x => x.SHEdCessCr);
            //SHEdCessDr
            _summaryData.SHEdCessDr = list.Sum(x => x.SHEdCessDr);
            //SHEdCessBal
            _summaryData.SHEdCessBal = _summaryData.SHEdCessCr - _summaryData.SHEdCessDr;
            //AddlDutyOpenBal
            //AddlDutyCr
            _summaryData.AddlDutyCr = list.Sum(x => x.AddlDutyCr);
            //AddlDutyDr
            _summaryData.AddlDutyDr = list.Sum(x => x.AddlDutyDr);
            //AddlDutyBal
            _summaryData.AddlDutyBal = _summaryData.AddlDutyCr - _summaryData.AddlDutyDr;
            //Description

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Payment totals: Cash, Card, Roundoff, AfterRoundoff and TotalAmount are plain sums
        /// across rows. The per-head amount and remarks columns named in the comments are not
        /// assigned here.
        /// </summary>
        public void UpdateSummaryDataForTaxPaymentsReport(List<ProductionStockReportsData> list, XElement formulaXEle)
        {
            //RNo
            //Description
            //Account
            //Field1
            //Remarks
            //Cash
            _summaryData.Cash = list.Sum(x => x.Cash);
            //Card
            _summaryData.Card = list.Sum(x => x.Card);
            //Roundoff
            _summaryData.Roundoff = list.Sum(x => x.Roundoff);
            //AfterRoundoff
            _summaryData.AfterRoundoff = list.Sum(x => x.AfterRoundoff);
            //BEDTotalAmount--TotalAmount
            _summaryData.TotalAmount = list.Sum(x => x.TotalAmount);
            //EdCessTotalAmount
            //EdCessRemarks
            //SHEdCessTotalAmount
            //SHEdCessRemarks
            //AddlDutyTotalAmount
            //AddlDutyRemarks
            //BEDRemarks

            lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
        }

        /// <summary>
        /// Filter for the finished-goods stock reports. Options carries the chosen parent group and
        /// the ManufacturingItemGroup master type id. Four sibling elements follow, listing the
        /// voucher menus to read: opening stock, two production menus and sales invoices.
        /// </summary>
        public XElement GetReportFilterXElementForStockReports(long parentId, String fromDate, String toDate)
        {
            XElement finalProductssStocksXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("ParentId", parentId),
                                                new XAttribute("MstTypeId", Convert.ToInt32(MstTypeId.ManufacturingItemGroup)),
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate)));

            finalProductssStocksXEle.Add(new XElement("OpeningData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOpeningStock))));

            // The two ProductionData siblings share an element name and differ only in MenuItemId
            // (conversion and purchase-as-finish), so the name alone does not tell them apart.
            finalProductssStocksXEle.Add(new XElement("ProductionData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionConversion))));

            finalProductssStocksXEle.Add(new XElement("ProductionData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPurchaseAsFinish))));

            finalProductssStocksXEle.Add(new XElement("SalesData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));


            return finalProductssStocksXEle;
        }

        /// <summary>
        /// Jobwork issue filter: dates in Options, then IssuesData for the issue-for-JW menu and
        /// ReceiptsData for the purchase-as-finish menu.
        /// </summary>
        public XElement GetReportFilterXElementForJobworkIssueReport(String fromDate, String toDate)
        {
            XElement finalProductssStocksXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate)));

            finalProductssStocksXEle.Add(new XElement("IssuesData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionIssueForJW))));

            finalProductssStocksXEle.Add(new XElement("ReceiptsData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPurchaseAsFinish))));

            return finalProductssStocksXEle;
        }     

        /// <summary>
        /// Receipts counterpart of the issue filter. It uses the Reverse menu ids for both the
        /// IssuesData and the ReceiptsData elements and is otherwise the same shape.
        /// </summary>
        public XElement GetReportFilterXElementForJobworkReceiptsReport(String fromDate, String toDate)
        { 
            XElement finalProductssStocksXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate)));

            finalProductssStocksXEle.Add(new XElement("IssuesData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionIssueForJWReverse))));

            finalProductssStocksXEle.Add(new XElement("ReceiptsData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPurchaseAsFinishReverse))));

            return finalProductssStocksXEle;
        }

        /// <summary>
        /// Produces the same elements and menu ids as GetReportFilterXElementForJobworkIssueReport
        /// for the same dates.
        /// </summary>
        public XElement GetReportFilterXElementForJobworkReceivedReport(String fromDate, String toDate)
        {
            XElement finalProductssStocksXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate)));

            finalProductssStocksXEle.Add(new XElement("IssuesData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionIssueForJW))));

            finalProductssStocksXEle.Add(new XElement("ReceiptsData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPurchaseAsFinish))));

            return finalProductssStocksXEle;
        }

        /// <summary>
        /// Raw-material quantity filter. ParentId comes from _summaryData.ProductsGroup, so a
        /// product group object must be set on the shared summary before calling; reading its Id
        /// throws otherwise. IsSerialNoProduct carries the RawMaterial barcode type as an int.
        /// Eight voucher menus follow, grouped by element name into opening, purchase-side,
        /// production-side and sales-side sources.
        /// </summary>
        public XElement GetReportFilterXElementForRawMaterialsQty(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate),
												new XAttribute("ParentId", _summaryData.ProductsGroup.Id),
                                                new XAttribute("IsSerialNoProduct",Convert.ToInt32(BarcodeTypeId.RawMaterial))));

            reportXEle.Add(new XElement("PurchaseOpeningData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOpeningStock))));

            reportXEle.Add(new XElement("PurchaseData",
                                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVoucher))));

            reportXEle.Add(new XElement("PurchaseData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

            reportXEle.Add(new XElement("PurchaseData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobworkMaterialReturn))));


            reportXEle.Add(new XElement("ProductionData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionMaterialUsageAsConsumable))));

            reportXEle.Add(new XElement("ProductionData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionIssueForJW))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesReturn))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));

            return reportXEle;
        }
        /// <summary>
        /// ER6 version of the raw-material filter with four sources: opening stock, purchase
        /// returns, production conversion and sales invoices. Options carries the same ParentId and
        /// RawMaterial selection.
        /// </summary>
        public XElement GetReportFilterXElementForRawMaterialsQtyForFormER6(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate),
                                                new XAttribute("ParentId", _summaryData.ProductsGroup.Id),
                                                new XAttribute("IsSerialNoProduct", Convert.ToInt32(BarcodeTypeId.RawMaterial))));


            reportXEle.Add(new XElement("PurchaseOpeningData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOpeningStock))));

            reportXEle.Add(new XElement("PurchaseData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

            reportXEle.Add(new XElement("ProductionData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionConversion))));

            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));

            return reportXEle;
        }

        /// <summary>
        /// Capital-goods quantity filter. It sends no ParentId, and IsSerialNoProduct carries the
        /// CapitalGoods barcode type. It lists purchase vouchers and returns, consumable usage,
        /// conversion, sales returns and sales invoices.
        /// </summary>
        public XElement GetReportFilterXElementForCapitalGoodsQty(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate),
                                                new XAttribute("IsSerialNoProduct", Convert.ToInt32(BarcodeTypeId.CapitalGoods))));

            reportXEle.Add(new XElement("PurchaseData",
                                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseVoucher))));

            reportXEle.Add(new XElement("PurchaseData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

            reportXEle.Add(new XElement("ProductionData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionMaterialUsageAsConsumable))));

            reportXEle.Add(new XElement("ProductionData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionConversion))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesReturn))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));

            return reportXEle;
        }

        /// <summary>
        /// Filter with the period plus two production menus, conversion and purchase-as-finish.
        /// </summary>
        public XElement GetReportFilterXElementForER6Tab2(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData",
                                                new XElement("Options",
                                                new XAttribute("FromDate", fromDate),
                                                new XAttribute("ToDate", toDate)));


            reportXEle.Add(new XElement("ProductionData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionConversion))));

            reportXEle.Add(new XElement("ProductionData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPurchaseAsFinish))));

            return reportXEle;
        }

        /// <summary>
        /// ER1 header filter: a single Options element with the dates and the sales-invoice menu
        /// id. It is added after the root is created instead of nested, but the resulting XML has
        /// the same shape as GetReportFilterXElement.
        /// </summary>
        public XElement GetReportFilterXElementForFormER1Header(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData");

            reportXEle.Add(new XElement("Options", new XAttribute("FromDate", fromDate),
                                          new XAttribute("ToDate", toDate),
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));

            return reportXEle;
        }

        /// <summary>
        /// Same shape as the header filter, but selecting the DutyPaidOnGoods menu.
        /// </summary>
        public XElement GetReportFilterXElementForFormER12ndTab(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData");

            reportXEle.Add(new XElement("Options", new XAttribute("FromDate", fromDate),
                                          new XAttribute("ToDate", toDate),
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DutyPaidOnGoods))));

            return reportXEle;
        }

        /// <summary>
        /// Filter for the duty-paid-on-goods data. It reads settings through USP_GETCGSTDETAILS and
        /// emits an Options element only when a ProductionSettingsData entry with a PLAccountId
        /// exists. That id is added as AccountId next to the dates and the DutyPaidOnGoods menu id.
        /// </summary>
        public XElement GetReportFilterXElementForFormER1DutyPaidOnGoods(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData");

            XElement managementXEle = new XElement("Data");

            String cGstDetails = String.Empty;

            // The stored procedure gets an empty Data element as input and TransType.SelectForEdit
            // as the transaction type string. Each call makes its own database round trip through
            // a new DataConnHelper.
            cGstDetails = new DataConnHelper().GetResultFromDataBase(SPName.USP_GETCGSTDETAILS.ToString(), managementXEle, TransType.SelectForEdit.ToString());

            // A null or empty result skips parsing. The method then returns a bare ReportData root
            // with no Options, so neither dates nor a menu id reach the consumer.
            if (!String.IsNullOrEmpty(cGstDetails))
            {
                // XElement.Parse throws XmlException if the returned text is not well-formed. Only
                // direct children of the returned root are examined.
                XElement cGstDetailsXEle = XElement.Parse(cGstDetails);
                foreach (XElement ele in cGstDetailsXEle.Elements())
                {
                    if (ele.Name.ToString().Equals("ProductionSettingsData"))
                    {
                        if (ele.Attribute("PLAccountId") != null)
                        {

                            // Convert.ToInt64 throws FormatException for a non-numeric
                            // PLAccountId; the value is written back as a long.
                            reportXEle.Add(new XElement("Options",
                                                          new XAttribute("FromDate", fromDate),
                                                          new XAttribute("ToDate", toDate),
                                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DutyPaidOnGoods)),
                                                          new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("PLAccountId").Value))));

                            // The break stops at the first ProductionSettingsData that carries
                            // PLAccountId, so at most one Options element is added and later
                            // matching entries are ignored.
                            break;
                        }
                    }
                }
            }



            return reportXEle;
        }

        /// <summary>
        /// Input for the tax-adjustment operation. The root carries the period and
        /// _summaryData.DiffermentAC.Id, so DiffermentAC must be set. Six TaxAdjustmentsData
        /// children then name the vouchers: the four menu ids passed in, plus fixed payment and
        /// journal voucher ids. Selected accounts and the configured duty accounts found through
        /// USP_GETCGSTDETAILS are appended after them.
        /// </summary>
        public XElement GetInputXElementForTaxAdjustment(String fromDate, String toDate, long purchaseMenuId, long salesMenuId,long noteMenuId,long jwMenuId)
        {
            XElement mstXElement = new XElement("TaxAdjustments",
                                      new XAttribute("FromDate", fromDate),
                                      new XAttribute("ToDate", toDate),
                                      new XAttribute("DiffermentACId", _summaryData.DiffermentAC.Id));


            mstXElement.Add(new XElement("TaxAdjustmentsData", new XAttribute("MenuItemId", purchaseMenuId)));

            mstXElement.Add(new XElement("TaxAdjustmentsData", new XAttribute("MenuItemId", salesMenuId)));

            mstXElement.Add(new XElement("TaxAdjustmentsData", new XAttribute("MenuItemId", noteMenuId)));

            mstXElement.Add(new XElement("TaxAdjustmentsData", new XAttribute("MenuItemId", jwMenuId)));

            // The payment and journal voucher entries are added regardless of the four ids passed
            // in; passing either id as a parameter lists it twice.
            mstXElement.Add(new XElement("TaxAdjustmentsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaymentVoucher))));

            mstXElement.Add(new XElement("TaxAdjustmentsData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JournalVoucher))));

            // ComboCheckBoxAccountsList must be assigned before this call: the constructor leaves
            // it null, and Where throws ArgumentNullException on a null source. Only items whose
            // Selected flag is true become AccountsData entries.
            List<ReportSelectionCommonMstData> accounts = ComboCheckBoxAccountsList.Where(x => x.Selected).ToList();

            if (accounts != null && accounts.Count() > 0)
            {
                foreach (ReportSelectionCommonMstData account in accounts)
                {
                    // Each selected account goes out under the attribute name DiffermentACId, the
                    // same name the root uses for the summary's account; the element name is what
                    // separates them. Two selected accounts yield two AccountsData elements in
                    // list order.
                    mstXElement.Add(new XElement("AccountsData",new XAttribute("DiffermentACId",account.Id)));
                }
            }

            XElement managementXEle = new XElement("Data");

            String cGstDetails = String.Empty;

            // Queries the same procedure with the same empty input as the other builders that need
            // duty account ids, so each of those builders costs one database call.
            cGstDetails = new DataConnHelper().GetResultFromDataBase(SPName.USP_GETCGSTDETAILS.ToString(), managementXEle, TransType.SelectForEdit.ToString());

            if (!String.IsNullOrEmpty(cGstDetails))
            {
                XElement cGstDetailsXEle = XElement.Parse(cGstDetails);
                // Each child of the settings root is compared with ten element names: BED, EdCess,
                // SHEdCess, AddlDuty, and the ST and CG variants of the first three. A match whose
                // id attribute is present is copied across as a long under the same element and
                // attribute names. Names matching none of them are ignored, and a missing id
                // attribute skips that head.
                foreach (XElement ele in cGstDetailsXEle.Elements())
                {
                    // This loop has no break, so several settings elements with the same name each
                    // add their own element.
                    if (ele.Name.ToString().Equals("BEDData"))
                    {
                        if (ele.Attribute("BEDAccountId") != null)
                        {
                            mstXElement.Add(new XElement("BEDData", new XAttribute("BEDAccountId", Convert.ToInt64(ele.Attribute("BEDAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("EdCessData"))
                    {
                        if (ele.Attribute("EdCessAccountId") != null)
                        {
                            mstXElement.Add(new XElement("EdCessData", new XAttribute("EdCessAccountId", Convert.ToInt64(ele.Attribute("EdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("SHEdCessData"))
                    {
                        if (ele.Attribute("SHEdCessAccountId") != null)
                        {
                            mstXElement.Add(new XElement("SHEdCessData", new XAttribute("SHEdCessAccountId", Convert.ToInt64(ele.Attribute("SHEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("AddlDutyData"))
                    {
                        if (ele.Attribute("AddlDutyAccountId") != null)
                        {
                            mstXElement.Add(new XElement("AddlDutyData", new XAttribute("AddlDutyAccountId", Convert.ToInt64(ele.Attribute("AddlDutyAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("STBEDData"))
                    {
                        if (ele.Attribute("STBEDAccountId") != null)
                        {
                            mstXElement.Add(new XElement("STBEDData", new XAttribute("STBEDAccountId", Convert.ToInt64(ele.Attribute("STBEDAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("STEdCessData"))
                    {
                        if (ele.Attribute("STEdCessAccountId") != null)
                        {
                            mstXElement.Add(new XElement("STEdCessData", new XAttribute("STEdCessAccountId", Convert.ToInt64(ele.Attribute("STEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("STSHEdCessData"))
                    {
                        if (ele.Attribute("STSHEdCessAccountId") != null)
                        {
                            mstXElement.Add(new XElement("STSHEdCessData", new XAttribute("STSHEdCessAccountId", Convert.ToInt64(ele.Attribute("STSHEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGBEDData"))
                    {
                        if (ele.Attribute("CGBEDAccountId") != null)
                        {
                            mstXElement.Add(new XElement("CGBEDData", new XAttribute("CGBEDAccountId", Convert.ToInt64(ele.Attribute("CGBEDAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGEdCessData"))
                    {
                        if (ele.Attribute("CGEdCessAccountId") != null)
                        {
                            mstXElement.Add(new XElement("CGEdCessData", new XAttribute("CGEdCessAccountId", Convert.ToInt64(ele.Attribute("CGEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGSHEdCessData"))
                    {
                        if (ele.Attribute("CGSHEdCessAccountId") != null)
                        {
                            mstXElement.Add(new XElement("CGSHEdCessData", new XAttribute("CGSHEdCessAccountId", Convert.ToInt64(ele.Attribute("CGSHEdCessAccountId").Value))));
                        }
                    }


                }
            }

            return mstXElement;
        }

        /// <summary>
        /// Raw-material duty filter. Options holds the dates and the caller's isSerialNoProduct
        /// value. Six menu sources follow: purchase returns, reversed jobwork delivery challans,
        /// debit notes, credit notes, duty paid on goods and payment vouchers. After them come the
        /// configured BED, EdCess, SHEdCess and AddlDuty account ids from USP_GETCGSTDETAILS.
        /// </summary>
        public XElement GetReportFilterXElementForRawMatTaxes(String fromDate, String toDate, Int32 isSerialNoProduct)
        {
            XElement reportXEle = new XElement("ReportData");

            reportXEle.Add(new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("IsSerialNoProduct", isSerialNoProduct)));

            reportXEle.Add(new XElement("PurchaseData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

            reportXEle.Add(new XElement("PurchaseData",
                                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobworkDeliveryChallanReverse))));

            reportXEle.Add(new XElement("FinanceData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DebitNote))));


            reportXEle.Add(new XElement("FinanceData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CreditNote))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DutyPaidOnGoods))));

            reportXEle.Add(new XElement("JEData",
                                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PaymentVoucher))));

            XElement managementXEle = new XElement("Data");

            String cGstDetails = String.Empty;

            // As in the other builders, a null or empty settings result leaves only the Options
            // and menu elements in the filter.
            cGstDetails = new DataConnHelper().GetResultFromDataBase(SPName.USP_GETCGSTDETAILS.ToString(), managementXEle, TransType.SelectForEdit.ToString());

            if (!String.IsNullOrEmpty(cGstDetails))
            {
                XElement cGstDetailsXEle = XElement.Parse(cGstDetails);
                foreach (XElement ele in cGstDetailsXEle.Elements())
                {
                    // Only the four base heads are read here; ST and CG settings are skipped even
                    // when present.
                    if (ele.Name.ToString().Equals("BEDData"))
                    {
                        if (ele.Attribute("BEDAccountId") != null)
                        {
                            reportXEle.Add(new XElement("BEDData", new XAttribute("BEDAccountId", Convert.ToInt64(ele.Attribute("BEDAccountId").Value))));

                            // Each matched head is added twice: once under its own element and
                            // attribute name, and once as a generic Data element with AccountId.
                            // Example: a BEDAccountId of 12 adds a BEDData element with
                            // BEDAccountId 12 and a Data element with AccountId 12.
                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("BEDAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("EdCessData"))
                    {
                        if (ele.Attribute("EdCessAccountId") != null)
                        {
                            reportXEle.Add(new XElement("EdCessData", new XAttribute("EdCessAccountId", Convert.ToInt64(ele.Attribute("EdCessAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("EdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("SHEdCessData"))
                    {
                        if (ele.Attribute("SHEdCessAccountId") != null)
                        {
                            reportXEle.Add(new XElement("SHEdCessData", new XAttribute("SHEdCessAccountId", Convert.ToInt64(ele.Attribute("SHEdCessAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("SHEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("AddlDutyData"))
                    {
                        if (ele.Attribute("AddlDutyAccountId") != null)
                        {
                            reportXEle.Add(new XElement("AddlDutyData", new XAttribute("AddlDutyAccountId", Convert.ToInt64(ele.Attribute("AddlDutyAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("AddlDutyAccountId").Value))));
                        }
                    }
                }
            }

            return reportXEle;
        }

        /// <summary>
        /// Capital-goods duty filter with eight menu sources. Compared with the raw-material set it
        /// adds service purchases, sales invoices and service sales, and leaves out payment
        /// vouchers. The capital-goods account ids follow.
        /// </summary>
        public XElement GetReportFilterXElementForCapitalGoodsTaxes(String fromDate, String toDate, Int32 isSerialNoProduct)
        {
            XElement reportXEle = new XElement("ReportData");

            reportXEle.Add(new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("IsSerialNoProduct", isSerialNoProduct)));

            reportXEle.Add(new XElement("PurchaseData",
                                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

            reportXEle.Add(new XElement("PurchaseData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ServicePurchase))));

            reportXEle.Add(new XElement("PurchaseData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobworkDeliveryChallanReverse))));

            reportXEle.Add(new XElement("FinanceData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DebitNote))));


            reportXEle.Add(new XElement("FinanceData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CreditNote))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DutyPaidOnGoods))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));

            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ServiceSales))));           

            XElement managementXEle = new XElement("Data");

            String cGstDetails = String.Empty;

            cGstDetails = new DataConnHelper().GetResultFromDataBase(SPName.USP_GETCGSTDETAILS.ToString(), managementXEle, TransType.SelectForEdit.ToString());

            if (!String.IsNullOrEmpty(cGstDetails))
            {
                XElement cGstDetailsXEle = XElement.Parse(cGstDetails);
                foreach (XElement ele in cGstDetailsXEle.Elements())
                {
                    // CG-prefixed settings are read but written out under the unprefixed names
                    // (BEDData with BEDAccountId, and so on). The element layout therefore matches
                    // the raw-material filter and only the account values differ. Example:
                    // CGBEDAccountId 40 becomes BEDData with BEDAccountId 40, plus Data with
                    // AccountId 40.
                    if (ele.Name.ToString().Equals("CGBEDData"))
                    {
                        if (ele.Attribute("CGBEDAccountId") != null)
                        {
                            reportXEle.Add(new XElement("BEDData", new XAttribute("BEDAccountId", Convert.ToInt64(ele.Attribute("CGBEDAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGBEDAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGEdCessData"))
                    {
                        if (ele.Attribute("CGEdCessAccountId") != null)
                        {
                            reportXEle.Add(new XElement("EdCessData", new XAttribute("EdCessAccountId", Convert.ToInt64(ele.Attribute("CGEdCessAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGSHEdCessData"))
                    {
                        if (ele.Attribute("CGSHEdCessAccountId") != null)
                        {
                            reportXEle.Add(new XElement("SHEdCessData", new XAttribute("SHEdCessAccountId", Convert.ToInt64(ele.Attribute("CGSHEdCessAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGSHEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGAddlDutyData"))
                    {
                        if (ele.Attribute("CGAddlDutyAccountId") != null)
                        {
                            reportXEle.Add(new XElement("AddlDutyData", new XAttribute("AddlDutyAccountId", Convert.ToInt64(ele.Attribute("CGAddlDutyAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGAddlDutyAccountId").Value))));
                        }
                    }


                }
            }

            return reportXEle;
        }


        /// <summary>
        /// RG23C part 2 variant of the capital-goods duty filter. It drops purchase returns and
        /// sales invoices, leaving six sources, and adds one AccountsData element per selected
        /// account before the capital-goods account ids.
        /// </summary>
        public XElement GetReportFilterXElementForCapitalGoodsTaxesforRG23CPart2(String fromDate, String toDate, Int32 isSerialNoProduct)
        {
            XElement reportXEle = new XElement("ReportData");
            reportXEle.Add(new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate),
                new XAttribute("IsSerialNoProduct", isSerialNoProduct)));

            reportXEle.Add(new XElement("PurchaseData",
                                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ServicePurchase))));

            reportXEle.Add(new XElement("PurchaseData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobworkDeliveryChallanReverse))));

            reportXEle.Add(new XElement("FinanceData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DebitNote))));


            reportXEle.Add(new XElement("FinanceData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.CreditNote))));


            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.DutyPaidOnGoods))));

            reportXEle.Add(new XElement("SalesData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ServiceSales))));

            // Needs ComboCheckBoxAccountsList to be assigned, since Where throws on a null list.
            // With nothing selected, no AccountsData elements are written.
            List<ReportSelectionCommonMstData> accounts = ComboCheckBoxAccountsList.Where(x => x.Selected).ToList();

            if (accounts != null && accounts.Count() > 0)
            {
                foreach (ReportSelectionCommonMstData account in accounts)
                {
                    reportXEle.Add(new XElement("AccountsData", new XAttribute("DiffermentACId", account.Id)));
                }
            }

            XElement managementXEle = new XElement("Data");

            String cGstDetails = String.Empty;

            cGstDetails = new DataConnHelper().GetResultFromDataBase(SPName.USP_GETCGSTDETAILS.ToString(), managementXEle, TransType.SelectForEdit.ToString());

            if (!String.IsNullOrEmpty(cGstDetails))
            {
                XElement cGstDetailsXEle = XElement.Parse(cGstDetails);
                foreach (XElement ele in cGstDetailsXEle.Elements())
                {
                    // Same CG-to-unprefixed renaming and the same extra Data entry per head as
                    // GetReportFilterXElementForCapitalGoodsTaxes.
                    if (ele.Name.ToString().Equals("CGBEDData"))
                    {
                        if (ele.Attribute("CGBEDAccountId") != null)
                        {
                            reportXEle.Add(new XElement("BEDData", new XAttribute("BEDAccountId", Convert.ToInt64(ele.Attribute("CGBEDAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGBEDAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGEdCessData"))
                    {
                        if (ele.Attribute("CGEdCessAccountId") != null)
                        {
                            reportXEle.Add(new XElement("EdCessData", new XAttribute("EdCessAccountId", Convert.ToInt64(ele.Attribute("CGEdCessAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGSHEdCessData"))
                    {
                        if (ele.Attribute("CGSHEdCessAccountId") != null)
                        {
                            reportXEle.Add(new XElement("SHEdCessData", new XAttribute("SHEdCessAccountId", Convert.ToInt64(ele.Attribute("CGSHEdCessAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGSHEdCessAccountId").Value))));
                        }
                    }

                    if (ele.Name.ToString().Equals("CGAddlDutyData"))
                    {
                        if (ele.Attribute("CGAddlDutyAccountId") != null)
                        {
                            reportXEle.Add(new XElement("AddlDutyData", new XAttribute("AddlDutyAccountId", Convert.ToInt64(ele.Attribute("CGAddlDutyAccountId").Value))));

                            reportXEle.Add(new XElement("Data", new XAttribute("AccountId", Convert.ToInt64(ele.Attribute("CGAddlDutyAccountId").Value))));
                        }
                    }


                }
            }

            return reportXEle;
        }

        /// <summary>
        /// Filter with no account lookup: the dates, then purchase returns, reversed jobwork
        /// delivery challans, sales invoices and sales return vouchers.
        /// </summary>
        public XElement GetReportFilterXElementForPLAReport(String fromDate, String toDate)
        {
            XElement reportXEle = new XElement("ReportData");

            reportXEle.Add(new XElement("Options",
                new XAttribute("FromDate", fromDate),
                new XAttribute("ToDate", toDate)));

            reportXEle.Add(new XElement("PurchaseData",
                                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseReturn))));

            // Here the reversed challans and the sales returns get their own element names,
            // PurchaseReturnData and SalesReturnData, instead of sharing PurchaseData and
            // SalesData.
            reportXEle.Add(new XElement("PurchaseReturnData",
                                           new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.JobworkDeliveryChallanReverse))));

            reportXEle.Add(new XElement("SalesData",
                                          new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))));

            reportXEle.Add(new XElement("SalesReturnData",
                                         new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesReturnVoucher))));

            return reportXEle;
        }
        #endregion

        #endregion

        #region

        /// <summary>
        /// Builds the RG1 daily stock balances. UpdateBalancesOfDSR first collapses the list per
        /// date. Then each row opens at the previous row's closing, TotalQty is opening plus
        /// manufactured, closing is TotalQty less the four clearance quantities, and TotalDuty adds
        /// the four duty columns. The method returns the collapsed list, not the list passed in.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalances(List<ProductionStockReportsData> list, int rNo)
        {
            // i starts at rNo and rises by one per row, so i - rNo is the zero-based index of the
            // current row and i - rNo - 1 is the previous one. rNo only offsets the RNo numbering.
            int i = rNo;
            // Must run before the balance loop, because the running values are computed over the
            // collapsed rows. Reassigning list makes both the loop and the return use that new
            // list.
            list = UpdateBalancesOfDSR(list);
            foreach (ProductionStockReportsData reportsData in list)
            {
                if (i - rNo > 0)
                {
                    // The previous row has already been processed in this loop, so its CloseQty is
                    // the freshly computed value and closings chain down the list.
                    ProductionStockReportsData data = list[i - rNo - 1];
                    if (data != null)
                    {
                        reportsData.OpenQty = data.CloseQty;
                        // When two consecutive rows share a Date string, the later row's MFGQty is
                        // zeroed, so the day's manufactured quantity enters TotalQty once, on its
                        // first row. Dates compare as strings, so two different texts for the same
                        // day count as different days.
                        if (reportsData.Date == data.Date)
                        {
                            reportsData.MFGQty = 0;
                        }
                    }
                }
                // Example: OpenQty 10 and MFGQty 5 give TotalQty 15. With HCQty 3, EUCQty 2,
                // EUBQty 0 and OFQty 1, the next step gives CloseQty 9, which becomes the
                // following row's OpenQty.
                reportsData.TotalQty = reportsData.OpenQty + reportsData.MFGQty;
                reportsData.CloseQty = reportsData.TotalQty - (reportsData.HCQty + reportsData.EUCQty + reportsData.EUBQty + reportsData.OFQty);
                // TotalDuty is recomputed per row from BED, EdCess, SHEdCess and Others,
                // separately from the quantity chain.
                reportsData.TotalDuty = reportsData.BED + reportsData.EdCess + reportsData.SHEdCess + reportsData.Others;
                i++;
                // RNo is assigned after the increment, so with rNo 0 the rows are numbered 1, 2, 3
                // and so on.
                reportsData.RNo = i;
            }
            return list;
        }


        /// <summary>
        /// Keeps one row per date, preferring rows with Remarks. Rows with non-empty Remarks form a
        /// queue. Walking the list in order, a row is kept if no remarked row and no already-kept
        /// row shares its date; otherwise the next unused remarked row is appended, if any remain.
        /// Example: A (date 1, no remarks), B (date 2, remarks), C (date 2, no remarks) gives A,
        /// then B on B's turn, then nothing for C because the queue is empty.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfDSR(List<ProductionStockReportsData> list)
        {
            int i = 0, j = 0, k = 0;
            List<ProductionStockReportsData> datas = list.Where(x => !String.IsNullOrEmpty(x.Remarks)).ToList();
            List<ProductionStockReportsData> tempDatas = new List<ProductionStockReportsData>();
            List<ProductionStockReportsData> finalDatas = new List<ProductionStockReportsData>();
            foreach (var item in list)
            {
                // tempDatas1 looks for a remarked row on this date and tempDatas2 for a row
                // already kept for it; both compare the Date strings exactly.
                List<ProductionStockReportsData> tempDatas1 = datas.Where(x => x.Date.Equals(item.Date)).ToList();
                List<ProductionStockReportsData> tempDatas2 = tempDatas.Where(x => x.Date.Equals(item.Date)).ToList();
                if (tempDatas1.Count == 0 && tempDatas2.Count == 0)
                {
                    // i advances once per iteration, so list[i] is the current item. tempDatas[j]
                    // is that same row just added, so both lists receive it.
                    tempDatas.Add(list[i]);
                    finalDatas.Add(tempDatas[j]);
                    j++;
                }
                else
                {
                    // This branch takes datas[k] by queue position, not by matching date, so
                    // remarked rows come out in their original order. Once k reaches the number of
                    // remarked rows, further same-date rows add nothing.
                    if (k < datas.Count)
                    {
                        finalDatas.Add(datas[k]);
                        k++;
                    }
                }
                i++;
            }
            return finalDatas;
        }

        /// <summary>
        /// Running quantity balance for the stock quantity grid. The first row's closing is its own
        /// purchases plus production minus sales; each later row adds the same movements to the
        /// previous row's closing. Example: Pur 50 and Sal 20 give 30; a next row with Pro 10 and
        /// Sal 5 gives 35. OpenQty and OWQty do not enter this chain.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfQty(List<ProductionStockReportsData> list, int rNo)
        {
            int i = rNo;
            
            foreach (ProductionStockReportsData reportsData in list)
            {
                if (i - rNo == 0)
                {
                    reportsData.CloseQty = reportsData.PurQty + reportsData.ProQty - reportsData.SalQty;
                }
                else
                {
                    ProductionStockReportsData data = list[i - rNo - 1];
                    if (data != null)
                    {
                        reportsData.CloseQty = data.CloseQty + reportsData.PurQty + reportsData.ProQty - reportsData.SalQty;
                    }
                }
                
                //Account & Address
                if (!String.IsNullOrEmpty(reportsData.Account))
                {
                    // Only rows with an Account get AccountDetails. AccountAddress is appended
                    // even when empty, which leaves a trailing " & " separator.
                    reportsData.AccountDetails = reportsData.Account + " & " + reportsData.AccountAddress;
                }

                //PurVNo - Date
                if (!String.IsNullOrEmpty(reportsData.PurVNo))
                {
                    // Each voucher number that is present is paired with the row's Date text, so
                    // PurVNo 17 and Date D give "17 & D". Rows without that voucher keep their
                    // previous value.
                    reportsData.PurVNoDate = reportsData.PurVNo + " & " + reportsData.Date;
                }

                //ProVNo - Date
                if (!String.IsNullOrEmpty(reportsData.ProVNo))
                {
                    reportsData.ProVNoDate = reportsData.ProVNo + " & " + reportsData.Date;
                }

                //SalVNo - Date
                if (!String.IsNullOrEmpty(reportsData.SalVNo))
                {
                    reportsData.SalVNoDate = reportsData.SalVNo + " & " + reportsData.Date;
                }
             

                i++;
                // Numbered from rNo + 1, as in UpdateBalances.
                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Raw-material quantity balance. TotalQty is opening plus purchases, and CloseQty is
        /// TotalQty less sales and production; every row after the first takes the previous closing
        /// as its opening. Example: OpenQty 40, PurQty 10, SalQty 15 and ProQty 5 give TotalQty 50
        /// and CloseQty 30, so the next row opens at 30. It also builds the combined address and
        /// voucher texts and stamps the selected product group name on every row.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfRawMaterialQty(List<ProductionStockReportsData> list, int rNo)
        {
            int i = rNo;
            foreach (ProductionStockReportsData reportsData in list)
            {
                // The first row keeps the OpenQty it arrived with; only later rows have it
                // overwritten.
                if (i - rNo == 0)
                {
                    //Sum of Opening & Purchases
                    reportsData.TotalQty = reportsData.OpenQty + reportsData.PurQty;

                    reportsData.CloseQty = reportsData.TotalQty - (reportsData.SalQty + reportsData.ProQty);
                }
                else
                {
                    // list[i - rNo - 1] is the previous row, already updated in this loop, so
                    // closings chain down the list.
                    ProductionStockReportsData data = list[i - rNo - 1];
                    if (data != null)
                    {
                        reportsData.OpenQty = data.CloseQty;

                        reportsData.TotalQty = reportsData.OpenQty + reportsData.PurQty;

                        reportsData.CloseQty = reportsData.TotalQty - (reportsData.SalQty + reportsData.ProQty);
                    }                    
                }

                //Account Details, CE Div
                if (!String.IsNullOrEmpty(reportsData.AccountDetails) && !String.IsNullOrEmpty(reportsData.CEDivision))
                {
                    // AccountAddress is built from whichever of AccountDetails and CEDivision are
                    // present. Both give "details & division", one gives that one alone, and
                    // neither leaves AccountAddress as it was.
                    reportsData.AccountAddress = reportsData.AccountDetails + " & " + reportsData.CEDivision;
                }
                else
                {
                    if (!String.IsNullOrEmpty(reportsData.AccountDetails))
                    {
                        reportsData.AccountAddress = reportsData.AccountDetails;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(reportsData.CEDivision))
                        {
                            reportsData.AccountAddress = reportsData.CEDivision;
                        }
                    }
                }

                //PurVNo - Date
                if (!String.IsNullOrEmpty(reportsData.PurVNo))
                {
                    reportsData.PurVNoDate = reportsData.PurVNo + " & " + reportsData.Date;
                }

                //ProVNo - Date
                if (!String.IsNullOrEmpty(reportsData.ProVNo))
                {
                    reportsData.ProVNoDate = reportsData.ProVNo + " & " + reportsData.Date;
                }

                //SalVNo - Date
                if (!String.IsNullOrEmpty(reportsData.SalVNo))
                {
                    reportsData.SalVNoDate = reportsData.SalVNo + " & " + reportsData.Date;
                }

                //Inv No - Date
                if (!String.IsNullOrEmpty(reportsData.RefBillNo))
                {
                    // RefBillNoDate is set only when RefBillNo is present; an empty RefBillDate
                    // still leaves the text ending in " & ".
                    reportsData.RefBillNoDate = reportsData.RefBillNo + " & " + reportsData.RefBillDate;
                }

                // Reads _summaryData.ProductsGroup, the same selection the raw-material filters
                // use for ParentId, so it must be set. A group with an empty name leaves
                // ProductGroup untouched.
                if (!String.IsNullOrEmpty(_summaryData.ProductsGroup.Name))
                {
                    reportsData.ProductGroup = _summaryData.ProductsGroup.Name;
                }

                // RNo is assigned before the increment, so numbering starts at rNo itself: with
                // rNo 1 the rows read 1, 2, 3, whereas the methods that increment first would give
                // 2, 3, 4.
                reportsData.RNo = i;
                i++;
               
            }
            return list;
        }

        /// <summary>
        /// Jobwork issue rows: derives a DateTime, builds the bill and MR reference texts, and
        /// keeps a running TotalQty of MFGQty minus ProQty. Example: MFGQty 100 and ProQty 30 on
        /// the first row give 70; a second row with MFGQty 0 and ProQty 20 gives 50.
        /// </summary>
        public List<ProductionStockReportsData> UpdateQtyOfJobworkIssuedReport(List<ProductionStockReportsData> list, int rNo)
        {
            int i = rNo;
            foreach (ProductionStockReportsData reportsData in list)
            {
                if (!String.IsNullOrEmpty(reportsData.Date))
                {
                    // Convert.ToDateTime parses with the current culture and throws
                    // FormatException on text it cannot read. Rows with neither Date nor MRDate
                    // keep their existing DateTime.
                    reportsData.DateTime = Convert.ToDateTime(reportsData.Date);
                }
                else if(!String.IsNullOrEmpty(reportsData.MRDate))
                {
                    reportsData.DateTime = Convert.ToDateTime(reportsData.MRDate);
                }

                //Ref No - BillDate
                if (!String.IsNullOrEmpty(reportsData.RefBillNo))
                {
                    reportsData.RefBillNoDate = reportsData.RefBillNo + " & " + reportsData.RefBillDate;
                }
                else
                {
                    // Without a RefBillNo, the combined text is just RefBillDate with no
                    // separator; the MR reference below follows the same rule.
                    reportsData.RefBillNoDate = reportsData.RefBillDate;
                }

                //MR Ref No - Date
                if (!String.IsNullOrEmpty(reportsData.MRRefNo))
                {
                    reportsData.MRRefNoDate = reportsData.MRRefNo + " & " + reportsData.MRRefDate;
                }
                else
                {
                    reportsData.MRRefNoDate = reportsData.MRRefDate;
                }

                if (i - rNo != 0)
                {
                    // list[i - rNo - 1] is the previous row, whose TotalQty was already updated in
                    // this loop, so the quantity accumulates down the list.
                    reportsData.TotalQty = reportsData.MFGQty - reportsData.ProQty + list[i - rNo - 1].TotalQty;
                }
                else
                {
                    reportsData.TotalQty = reportsData.MFGQty - reportsData.ProQty;
                }

                i++;
                // Numbered from rNo + 1.
                reportsData.RNo = i;

            }
            return list;
        }

        /// <summary>
        /// Renumbers rows 1, 2, 3 in list order without touching any other column.
        /// </summary>
        public List<ProductionStockReportsData> UpdateRNoForER6From(List<ProductionStockReportsData> list)
        {
            int i = 0;
            foreach (ProductionStockReportsData reportsData in list)
            {
                i++;
                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Duty balances using the SalCG sale columns. For each head, the total is opening plus
        /// purchases and the closing is the total less sales. Each later row opens at the previous
        /// row's closing BED, EdCess, SHEdCess and Others.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfTaxes(List<ProductionStockReportsData> list)
        {
            int i = 0;

            foreach (ProductionStockReportsData reportsData in list)
            {
                if (i == 0)
                {
                    // Example: OpenBED 100 and PurBED 40 give TotBED 140. With SalCGBED 25, BED
                    // becomes 115, and the next row's OpenBED is 115.
                    reportsData.TotBED = reportsData.OpenBED + reportsData.PurBED;
                    reportsData.TotEdCess = reportsData.OpenEdCess + reportsData.PurEdCess;
                    reportsData.TotSHEdCess = reportsData.OpenSHEdCess + reportsData.PurSHEdCess;
                    reportsData.TotAddlDuty = reportsData.OpenAddlDuty + reportsData.PurAddlDuty;
                    reportsData.BED = reportsData.TotBED - reportsData.SalCGBED;
                    reportsData.EdCess = reportsData.TotEdCess - reportsData.SalCGEdCess;
                    reportsData.SHEdCess = reportsData.TotSHEdCess - reportsData.SalCGSHEdCess;
                    reportsData.Others = reportsData.TotAddlDuty - reportsData.SalCGAddlDuty;
                }
                else
                {
                    ProductionStockReportsData data = list[i - 1];
                    if (data != null)
                    {
                        reportsData.OpenBED = data.BED;
                        reportsData.OpenEdCess = data.EdCess;
                        reportsData.OpenSHEdCess = data.SHEdCess;
                        // The additional-duty closing is kept in Others, and the next row takes it
                        // as OpenAddlDuty.
                        reportsData.OpenAddlDuty = data.Others;
                        reportsData.TotBED = reportsData.OpenBED + reportsData.PurBED;
                        reportsData.TotEdCess = reportsData.OpenEdCess + reportsData.PurEdCess;
                        reportsData.TotSHEdCess = reportsData.OpenSHEdCess + reportsData.PurSHEdCess;
                        reportsData.TotAddlDuty = reportsData.OpenAddlDuty + reportsData.PurAddlDuty;
                        reportsData.BED = reportsData.TotBED - reportsData.SalCGBED;
                        reportsData.EdCess = reportsData.TotEdCess - reportsData.SalCGEdCess;
                        reportsData.SHEdCess = reportsData.TotSHEdCess - reportsData.SalCGSHEdCess;
                        reportsData.Others = reportsData.TotAddlDuty - reportsData.SalCGAddlDuty;
                    }
                }
                i++;

                //PurVNo - Date
                if (!String.IsNullOrEmpty(reportsData.PurVNo))
                {
                    reportsData.PurVNoDate = reportsData.PurVNo + " & " + reportsData.Date;
                }

                //Credit Adjustments and Account,Address
                if (!String.IsNullOrEmpty(reportsData.Account))
                {
                    reportsData.AccountDetails = reportsData.Account + " & " + reportsData.AccountAddress;
                }               

                //SalVNo - Date
                if (!String.IsNullOrEmpty(reportsData.SalVNo))
                {
                    reportsData.SalVNoDate = reportsData.SalVNo + " & " + reportsData.Date;
                }


                // i was incremented earlier in this iteration, so RNo numbering starts at 1.
                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Names each row's clearance type and computes closing quantities in both units; rows are
        /// numbered from 1.
        /// </summary>
        public List<ProductionStockReportsData> UpdateFormER1Clearances(List<ProductionStockReportsData> list)
        {
            int i = 0;
            foreach (ProductionStockReportsData reportsData in list)
            {
                // TransTypeId values 1 to 4 map to the four texts below; any other id leaves
                // TransTypeName unchanged.
                if (reportsData.TransTypeId == 1)
                    reportsData.TransTypeName = "Home Consumption";
                else if (reportsData.TransTypeId == 2)
                    reportsData.TransTypeName = "Export Under Claim";
                else if (reportsData.TransTypeId == 3)
                    reportsData.TransTypeName = "Export Under Bond";
                else if (reportsData.TransTypeId == 4)
                    reportsData.TransTypeName = "Ware Houses Under Bond";

                // CloseQty is per row, not running: the row's own opening plus manufactured, less
                // sold. Example: OpenQty 20, MFGQty 30 and SalQty 35 give 15. The Kgs columns use
                // the same formula.
                reportsData.CloseQty = reportsData.OpenQty + reportsData.MFGQty - reportsData.SalQty;
                reportsData.CloseQtyKgs = reportsData.OpenQtyKgs + reportsData.MFGQtyKgs - reportsData.SalQtyKgs;
                i++;
                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Sets each row's TotalDuty and numbers rows from 1.
        /// </summary>
        public List<ProductionStockReportsData> UpdateFormER1DutyPaidOnGoods(List<ProductionStockReportsData> list)
        {
            int i = 0;
            foreach (ProductionStockReportsData reportsData in list)
            {
                // Credit and Debit are added, not netted, so Credit 300 and Debit 200 give 500.
                reportsData.TotalDuty=reportsData.Credit + reportsData.Debit;

                i++;
                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Raw-material duty balances, like UpdateBalancesOfTaxes but subtracting the Sal columns
        /// instead of the SalCG ones and numbering from rNo + 1. Example: OpenEdCess 20, PurEdCess
        /// 6 and SalEdCess 4 give TotEdCess 26 and EdCess 22; the next row takes 22 as its
        /// OpenEdCess.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfRawMaterialTaxes(List<ProductionStockReportsData> list, int rNo)
        {
            int i = rNo;
            foreach (ProductionStockReportsData reportsData in list)
            {
                if (i - rNo == 0)
                {
                    reportsData.TotBED = reportsData.OpenBED + reportsData.PurBED;
                    reportsData.TotEdCess = reportsData.OpenEdCess + reportsData.PurEdCess;
                    reportsData.TotSHEdCess = reportsData.OpenSHEdCess + reportsData.PurSHEdCess;
                    reportsData.TotAddlDuty = reportsData.OpenAddlDuty + reportsData.PurAddlDuty;
                    reportsData.BED = reportsData.TotBED - reportsData.SalBED;
                    reportsData.EdCess = reportsData.TotEdCess - reportsData.SalEdCess;
                    reportsData.SHEdCess = reportsData.TotSHEdCess - reportsData.SalSHEdCess;
                    reportsData.Others = reportsData.TotAddlDuty - reportsData.SalAddlDuty;
                }
                else
                {
                    ProductionStockReportsData data = list[i - rNo - 1];
                    if (data != null)
                    {
                        // The previous row's closing heads become this row's openings, with Others
                        // feeding OpenAddlDuty. That row was updated earlier in this loop, so
                        // balances chain across the list.
                        reportsData.OpenBED = data.BED;
                        reportsData.OpenEdCess = data.EdCess;
                        reportsData.OpenSHEdCess = data.SHEdCess;
                        reportsData.OpenAddlDuty = data.Others;
                        reportsData.TotBED = reportsData.OpenBED + reportsData.PurBED;
                        reportsData.TotEdCess = reportsData.OpenEdCess + reportsData.PurEdCess;
                        reportsData.TotSHEdCess = reportsData.OpenSHEdCess + reportsData.PurSHEdCess;
                        reportsData.TotAddlDuty = reportsData.OpenAddlDuty + reportsData.PurAddlDuty;
                        reportsData.BED = reportsData.TotBED - reportsData.SalBED;
                        reportsData.EdCess = reportsData.TotEdCess - reportsData.SalEdCess;
                        reportsData.SHEdCess = reportsData.TotSHEdCess - reportsData.SalSHEdCess;
                        reportsData.Others = reportsData.TotAddlDuty - reportsData.SalAddlDuty;
                    }
                }
                i++;

                //PurVNo - Date
                if (!String.IsNullOrEmpty(reportsData.PurVNo))
                {
                    reportsData.PurVNoDate = reportsData.PurVNo + " & " + reportsData.Date;
                }

                //SalVNo - Date
                if (!String.IsNullOrEmpty(reportsData.SalVNo))
                {
                    reportsData.SalVNoDate = reportsData.SalVNo + " & " + reportsData.Date;
                }

                //Inv No - Date
                if (!String.IsNullOrEmpty(reportsData.RefBillNo))
                {
                    reportsData.RefBillNoDate = reportsData.RefBillNo + " & " + reportsData.RefBillDate;
                }


                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Capital-goods duty balances in which additional duty is merged into BED. On the first
        /// row, both the opening and the purchase additional duty join TotBED. Sales are copied
        /// into the SalCG columns only when the matching Sal column is positive; a zero or negative
        /// Sal value leaves the row's existing SalCG value in place.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfCapitalGoodsTaxes(List<ProductionStockReportsData> list, int rNo)
        {
            int i = rNo;
            foreach (ProductionStockReportsData reportsData in list)
            {
                if (i - rNo == 0)
                {
                    // Example: OpenBED 100, OpenAddlDuty 10, PurBED 50 and PurAddlDuty 5 give
                    // TotBED 165. With SalBED 40 and SalAddlDuty 4, SalCGBED becomes 40, then 44
                    // after the merge below, and BED ends at 121.
                    reportsData.TotBED = reportsData.OpenBED + reportsData.PurBED + reportsData.OpenAddlDuty + reportsData.PurAddlDuty;
                    reportsData.TotEdCess = reportsData.OpenEdCess + reportsData.PurEdCess;
                    reportsData.TotSHEdCess = reportsData.OpenSHEdCess + reportsData.PurSHEdCess;
                    if (reportsData.SalBED > 0)
                        reportsData.SalCGBED = reportsData.SalBED;

                    if (reportsData.SalEdCess > 0)
                        reportsData.SalCGEdCess = reportsData.SalEdCess;

                    if (reportsData.SalSHEdCess > 0)
                        reportsData.SalCGSHEdCess = reportsData.SalSHEdCess;

                    if (reportsData.SalAddlDuty > 0)
                        reportsData.SalCGAddlDuty = reportsData.SalAddlDuty;

                    // The merge comes after the copies, so SalCGAddlDuty is added into SalCGBED
                    // whether it was copied from SalAddlDuty or already on the row.
                    reportsData.SalCGBED = reportsData.SalCGBED + reportsData.SalCGAddlDuty;

                    reportsData.BED = reportsData.TotBED - reportsData.SalCGBED;
                    reportsData.EdCess = reportsData.TotEdCess - reportsData.SalCGEdCess;
                    reportsData.SHEdCess = reportsData.TotSHEdCess - reportsData.SalCGSHEdCess;
                }
                else
                {
                    ProductionStockReportsData data = list[i - rNo - 1];
                    if (data != null)
                    {
                        // Later rows open at the previous row's closing BED plus its Others. This
                        // method does not set Others, so it contributes whatever value the
                        // previous row already held.
                        reportsData.OpenBED = data.BED + data.Others;
                        reportsData.OpenEdCess = data.EdCess;
                        reportsData.OpenSHEdCess = data.SHEdCess;
                        // Only PurAddlDuty is added here; the previous row's additional duty
                        // already reaches OpenBED through its Others.
                        reportsData.TotBED = reportsData.OpenBED + reportsData.PurBED + reportsData.PurAddlDuty;
                        reportsData.TotEdCess = reportsData.OpenEdCess + reportsData.PurEdCess;
                        reportsData.TotSHEdCess = reportsData.OpenSHEdCess + reportsData.PurSHEdCess;

                        // SalAddlDuty joins SalCGBED only when SalBED is positive; otherwise
                        // SalCGBED keeps the value the row arrived with.
                        if (reportsData.SalBED > 0)
                            reportsData.SalCGBED = reportsData.SalBED + reportsData.SalAddlDuty;

                        if (reportsData.SalEdCess > 0)
                            reportsData.SalCGEdCess = reportsData.SalEdCess;

                        if (reportsData.SalSHEdCess > 0)
                            reportsData.SalCGSHEdCess = reportsData.SalSHEdCess;

                        reportsData.BED = reportsData.TotBED - reportsData.SalCGBED;
                        reportsData.EdCess = reportsData.TotEdCess - reportsData.SalCGEdCess;
                        reportsData.SHEdCess = reportsData.TotSHEdCess - reportsData.SalCGSHEdCess;
                    }
                }
                i++;

                //PurVNo - Date
                if (!String.IsNullOrEmpty(reportsData.PurVNo))
                {
                    reportsData.PurVNoDate = reportsData.PurVNo + " & " + reportsData.Date;
                }

                //SalVNo - Date
                if (!String.IsNullOrEmpty(reportsData.SalVNo))
                {
                    reportsData.SalVNoDate = reportsData.SalVNo + " & " + reportsData.Date;
                }

                //Inv No - Date
                if (!String.IsNullOrEmpty(reportsData.RefBillNo))
                {
                    reportsData.RefBillNoDate = reportsData.RefBillNo + " & " + reportsData.RefBillDate;
                }

                //CE Range / CE Division / Address
                if (!String.IsNullOrEmpty(reportsData.CERange) && !String.IsNullOrEmpty(reportsData.CEDivision) && !String.IsNullOrEmpty(reportsData.AccountAddress))
                {
                    // CEDivision is replaced with "range/division/address" only when all three
                    // parts are non-empty; otherwise it keeps its own text.
                    reportsData.CEDivision = reportsData.CERange + "/" + reportsData.CEDivision + "/" + reportsData.AccountAddress;
                }

                reportsData.RNo = i;
            }
            return list;
        }

        /// <summary>
        /// Running balance per duty head. The first row's balance is its credit less debit, and
        /// each later row adds its own credit less debit to the previous balance. Example: BEDCr
        /// 500 with BEDDr 0, then BEDCr 0 with BEDDr 120, give BEDBal 500 and then 380. Rows are
        /// numbered from rNo + 1.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesOfTaxesForPLAReport(List<ProductionStockReportsData> list, int rNo)
        {
            int i = rNo;
            foreach (ProductionStockReportsData reportsData in list)
            {
                if (i - rNo == 0)
                {
                    reportsData.BEDBal = reportsData.BEDCr - reportsData.BEDDr;
                    reportsData.EdCessBal = reportsData.EdCessCr - reportsData.EdCessDr;
                    reportsData.SHEdCessBal = reportsData.SHEdCessCr - reportsData.SHEdCessDr;
                    reportsData.AddlDutyBal = reportsData.AddlDutyCr - reportsData.AddlDutyDr;                  
                }
                else
                {
                    ProductionStockReportsData data = list[i - rNo - 1];
                    if (data != null)
                    {
                        reportsData.BEDBal = data.BEDBal + reportsData.BEDCr - reportsData.BEDDr;
                        reportsData.EdCessBal = data.EdCessBal + reportsData.EdCessCr - reportsData.EdCessDr;
                        reportsData.SHEdCessBal = data.SHEdCessBal + reportsData.SHEdCessCr - reportsData.SHEdCessDr;
                        reportsData.AddlDutyBal = data.AddlDutyBal + reportsData.AddlDutyCr - reportsData.AddlDutyDr;                        
                    }
                }
                i++;
                reportsData.RNo = i;
            }
            return list;
        }

        #endregion

        #region

        /// <summary>
        /// Filled once by the constructor from GetMonthsData, with ids 1 to 12.
        /// </summary>
        public List<CommonMstData> MonthsList;

        /// <summary>
        /// Year texts, filled once by the constructor. They are strings like _summaryData.Year,
        /// which GetFromDateAndToDateForRGBooks parses with Convert.ToInt32.
        /// </summary>
        public List<string> YearsList;

        /// <summary>
        /// Returns a new list of twelve month entries with ids 1 to 12 in calendar order, so an id
        /// can be used directly as a DateTime month number, as the date methods below do.
        /// </summary>
        public List<CommonMstData> GetMonthsData()
        {
            List<CommonMstData> data = new List<CommonMstData>();
            var months = new CommonMstData(1, "January");
            var months1 = new CommonMstData(2, "February");
            var months2 = new CommonMstData(3, "March");
            var months3 = new CommonMstData(4, "April");
            var months4 = new CommonMstData(5, "May");
            var months5 = new CommonMstData(6, "June");
            var months6 = new CommonMstData(7, "July");
            var months7 = new CommonMstData(8, "August");
            var months8 = new CommonMstData(9, "September");
            var months9 = new CommonMstData(10, "October");
            var months10 = new CommonMstData(11, "November");
            var months11 = new CommonMstData(12, "December");
            data.Add(months);
            data.Add(months1);
            data.Add(months2);
            data.Add(months3);
            data.Add(months4);
            data.Add(months5);
            data.Add(months6);
            data.Add(months7);
            data.Add(months8);
            data.Add(months9);
            data.Add(months10);
            data.Add(months11);
            return data;
        }

        /// <summary>
        /// Returns the previous, current and next year as strings, read from the local clock at the
        /// time of the call; with a current year Y the list is Y-1, Y, Y+1. The constructor calls
        /// it once, so YearsList stays fixed for the life of the object.
        /// </summary>
        public List<string> GetYearsData()
        {
            List<string> data = new List<string>();
            int year = DateTime.Now.Year;
            var year1 = (year - 1);
            var year2 = year.ToString();
            var year3 = (year + 1);
            data.Add(year1.ToString());
            data.Add(year2.ToString());
            data.Add(year3.ToString());
            return data;
        }

        /// <summary>
        /// Expands the selected month into a whole-month range. With no month selected (null, or an
        /// id of 0 or less), both dates are left as they are. An id above 12 makes
        /// DateTime.DaysInMonth throw ArgumentOutOfRangeException.
        /// </summary>
        public void GetFromDateAndToDate()
        {
            if (_summaryData.Month != null && _summaryData.Month.Id > 0)
            {
                // The day count comes from ToDate's year and is used for the month end in
                // ToDate's year. Example: month 2 in a leap year gives 29.
                int days = DateTime.DaysInMonth(_summaryData.ToDate.Year, Convert.ToInt32(_summaryData.Month.Id));
                // FromDate becomes the 1st of the selected month but keeps its own year, so only
                // when both dates share a year is the result one calendar month.
                _summaryData.FromDate = new DateTime(_summaryData.FromDate.Year,Convert.ToInt32(_summaryData.Month.Id), 1);
                _summaryData.ToDate = new DateTime(_summaryData.ToDate.Year, Convert.ToInt32(_summaryData.Month.Id), days);
            }

        }

        public void GetFromDateAndToDateForRGBooks()
        {
            // MonthAndYear chooses the input. When it is set, the month and year already in
            // FromDate are used; otherwise the separate Month and Year selections are.
            if (_summaryData.MonthAndYear)
            {
                // FromDateAsyyyyMMdd is only tested for content; the range itself comes from
                // FromDate. Example: a FromDate in the middle of month 2 of a leap year becomes
                // the 1st, and ToDate becomes the 29th of that month.
                if (!String.IsNullOrEmpty(_summaryData.FromDateAsyyyyMMdd))
                {
                    int days = DateTime.DaysInMonth(Convert.ToInt32(_summaryData.FromDate.Year), Convert.ToInt32(_summaryData.FromDate.Month));
                    _summaryData.FromDate = new DateTime(Convert.ToInt32(_summaryData.FromDate.Year), Convert.ToInt32(_summaryData.FromDate.Month), 1);
                    _summaryData.ToDate = new DateTime(Convert.ToInt32(_summaryData.FromDate.Year), Convert.ToInt32(_summaryData.FromDate.Month), days);
                }
            }
            else
            {
                // Both Month and Year must be chosen. Year is text, and Convert.ToInt32 throws
                // FormatException if it is not a number. Unlike GetFromDateAndToDate, both dates
                // take this one year, so the range stays inside a single month.
                if (_summaryData.Month != null && _summaryData.Month.Id > 0 && _summaryData.Year != null && !String.IsNullOrEmpty(_summaryData.Year))
                {
                    int days = DateTime.DaysInMonth(Convert.ToInt32(_summaryData.Year), Convert.ToInt32(_summaryData.Month.Id));
                    _summaryData.FromDate = new DateTime(Convert.ToInt32(_summaryData.Year), Convert.ToInt32(_summaryData.Month.Id), 1);
                    _summaryData.ToDate = new DateTime(Convert.ToInt32(_summaryData.Year), Convert.ToInt32(_summaryData.Month.Id), days);
                }
            }            
        }

        public List<CommonMstData> ProductsList;

        /// <summary>
        /// Loaded by the constructor from the ManufacturingItemGroup masters.
        /// </summary>
        public List<CommonMstData> ProductGroupsList;

        /// <summary>
        /// Starts empty, so GetComboCheckBoxStorageBinsList yields only the All entry until bins
        /// are assigned.
        /// </summary>
        public List<CommonMstData> StorageBinsList = new List<CommonMstData>();

        public List<ReportSelectionCommonMstData> ComboCheckBoxStorageBinsList;

        public List<ReportSelectionCommonMstData> GetComboCheckBoxStorageBinsList()
        {
            List<ReportSelectionCommonMstData> mastersList = new List<ReportSelectionCommonMstData>();

            // The All entry, with id 0, is placed first, ahead of the bins in their list order; a
            // bin whose own Id is 0 has the same id as All.
            mastersList.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (CommonMstData data in StorageBinsList)
            {
                ReportSelectionCommonMstData mstdata = new ReportSelectionCommonMstData(data.Id, data.Name);
                mastersList.Add(mstdata);
            }
            return mastersList;
        }

        /// <summary>
        /// Holds the selection items whose Selected flags GetInputXElementForTaxAdjustment and the
        /// RG23C part 2 filter read; the constructor does not set it.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxAccountsList;

        public List<CommonMstData> AccountsList;

        /// <summary>
        /// Parses the sales query result into rows. Every SaleQtyData element two levels below the
        /// root becomes a new row, with Date kept both as text and as a parsed DateTime, and each
        /// clearance quantity, value, duty and Remarks attribute copied when present. Missing
        /// attributes leave the row's defaults, and an empty result returns an empty list. The Date
        /// text is the key that the MFG merge overload and UpdateBalances compare rows by.
        /// </summary>
        public List<ProductionStockReportsData> GetFilterList(String result)
        {
            List<ProductionStockReportsData> dataList = new List<ProductionStockReportsData>();

            if (!String.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                // Elements().Elements() visits only the root's grandchildren, so a SaleQtyData
                // placed directly under the root is not read.
                foreach (XElement xele in xEle.Elements().Elements())
                {
                    if (xele.Name.ToString().Equals("SaleQtyData"))
                    {
                        //Bind datasource
                        ProductionStockReportsData data1 = new ProductionStockReportsData();
                        if (xele.Attribute("Date") != null)
                        {
                            data1.DateTime= Convert.ToDateTime(xele.Attribute("Date").Value);
                            data1.Date = xele.Attribute("Date").Value;
                        }
                        if (xele.Attribute("HCQty") != null)
                        {
                            // Convert.ToDecimal parses with the current culture and throws
                            // FormatException on non-numeric text, so one bad attribute stops the
                            // whole parse.
                            data1.HCQty = Convert.ToDecimal(xele.Attribute("HCQty").Value);
                        }
                        if (xele.Attribute("HCValue") != null)
                        {
                            data1.HCValue = Convert.ToDecimal(xele.Attribute("HCValue").Value);
                        }
                        if (xele.Attribute("EUCQty") != null)
                        {
                            data1.EUCQty = Convert.ToDecimal(xele.Attribute("EUCQty").Value);
                        }
                        if (xele.Attribute("EUCValue") != null)
                        {
                            data1.EUCValue = Convert.ToDecimal(xele.Attribute("EUCValue").Value);
                        }
                        if (xele.Attribute("EUBQty") != null)
                        {
                            data1.EUBQty = Convert.ToDecimal(xele.Attribute("EUBQty").Value);
                        }
                        if (xele.Attribute("EUBValue") != null)
                        {
                            data1.EUBValue = Convert.ToDecimal(xele.Attribute("EUBValue").Value);
                        }
                        if (xele.Attribute("OFQty") != null)
                        {
                            data1.OFQty = Convert.ToDecimal(xele.Attribute("OFQty").Value);
                        }
                        if (xele.Attribute("OFValue") != null)
                        {
                            data1.OFValue = Convert.ToDecimal(xele.Attribute("OFValue").Value);
                        }
                        if (xele.Attribute("BED") != null)
                        {
                            data1.BED = Convert.ToDecimal(xele.Attribute("BED").Value);
                        }
                        if (xele.Attribute("EdCess") != null)
                        {
                            data1.EdCess = Convert.ToDecimal(xele.Attribute("EdCess").Value);
                        }
                        if (xele.Attribute("SHEdCess") != null)
                        {
                            data1.SHEdCess = Convert.ToDecimal(xele.Attribute("SHEdCess").Value);
                        }
                        if (xele.Attribute("Others") != null)
                        {
                            data1.Others = Convert.ToDecimal(xele.Attribute("Others").Value);
                        }
                        if (xele.Attribute("Remarks") != null)
                        {
                            data1.Remarks = xele.Attribute("Remarks").Value;
                        }
                        // Rows keep the order of the elements in the result; no sorting by date
                        // happens here.
                        dataList.Add(data1);
                    }
                }
            }

            return dataList;
        }

        /// <summary>
        /// Merges manufactured quantities into the sales rows. Each MfgQtyData element with both
        /// MFGQty and Date sets MFGQty on the first existing row with the same Date text; when no
        /// row has that date, it appends a new row holding just the date and quantity. The passed
        /// list is modified and returned. Example: rows for dates D1 and D2, plus MfgQtyData for D2
        /// and D3, set MFGQty on the D2 row and add a D3 row at the end.
        /// </summary>
        public List<ProductionStockReportsData> GetFilterList(List<ProductionStockReportsData> dataList, String result)
        {
            if (!String.IsNullOrEmpty(result))
            {
                XElement xEle = XElement.Parse(result);
                foreach (XElement xele in xEle.Elements().Elements())
                {
                    if (xele.Name.ToString().Equals("MfgQtyData"))
                    {
                        ProductionStockReportsData data2 = new ProductionStockReportsData();
                        if (xele.Attribute("MFGQty") != null && xele.Attribute("Date") != null)
                        {
                            // Matching is by exact string equality of Date, so both result sets
                            // must format dates identically. Appended rows go to the end, so the
                            // list is not re-sorted by date.
                            if (dataList.Where(x => x.Date.Equals(xele.Attribute("Date").Value)).Count() > 0)
                            {
                                // found ensures that only the first row with this date gets the
                                // quantity when several rows share it.
                                bool found = false;
                                foreach (ProductionStockReportsData data1 in dataList)
                                {
                                    if (data1.Date == xele.Attribute("Date").Value && !found)
                                    {
                                        data1.MFGQty = Convert.ToDecimal(xele.Attribute("MFGQty").Value);
                                        found = true;
                                    }
                                }
                            }
                            else
                            {
                                if (xele.Attribute("Date") != null)
                                {
                                    data2.DateTime = Convert.ToDateTime(xele.Attribute("Date").Value);
                                    data2.Date = xele.Attribute("Date").Value;
                                }
                                data2.MFGQty = Convert.ToDecimal(xele.Attribute("MFGQty").Value);
                                dataList.Add(data2);
                            }
                        }
                    }
                }
            }
            return dataList;
        }

        /// <summary>
        /// Applies the opening quantity. Each OpeningQtyData element with OpeInputQty sets OpenQty
        /// on the first row, or on a new row added when the list is empty. UpdateBalances
        /// overwrites every later row's OpenQty with the previous closing, so only the first row's
        /// value is kept there. Several OpeningQtyData elements overwrite each other and the last
        /// one wins. A null dataList or an empty result returns the input unchanged.
        /// </summary>
        public List<ProductionStockReportsData> GetFinalFilterList(List<ProductionStockReportsData> dataList, String result)
        {
            if (!String.IsNullOrEmpty(result) && dataList != null)
            {
                XElement xEle = XElement.Parse(result);
                foreach (XElement xele in xEle.Elements().Elements())
                {
                    if (xele.Name.ToString().Equals("OpeningQtyData"))
                    {
                        ProductionStockReportsData data2 = new ProductionStockReportsData();
                        if (xele.Attribute("OpeInputQty") != null)
                        {
                            if (dataList.Count() > 0)
                            {
                                dataList[0].OpenQty = Convert.ToDecimal(xele.Attribute("OpeInputQty").Value);
                            }
                            else
                            {
                                data2.OpenQty = Convert.ToDecimal(xele.Attribute("OpeInputQty").Value);
                                dataList.Add(data2);
                            }
                        }
                    }
                }
            }

            return dataList;
        }    

        /// <summary>
        /// Returns the month name matching _summaryData.FromDate.Month by scanning a freshly built
        /// month list. That list covers 1 to 12, so any FromDate finds a match.
        /// </summary>
        public string GetMonth()
        {
            String data = string.Empty;
            foreach (var months in GetMonthsData())
            {
                if (months.Id == _summaryData.FromDate.Month)
                {
                    data = months.Name;
                }
            }
            return data;
        }

        /// <summary>
        /// Cumulative closing for RG23A part 1. Totals of TotalQty, SalQty and ProQty run from the
        /// first row, and each row's CloseQty is the running TotalQty less the running sales and
        /// production. Example: TotalQty 100, SalQty 30, ProQty 10, then TotalQty 20, SalQty 5,
        /// give closings 60 and 75. Unlike the other balance methods, it does not renumber rows.
        /// </summary>
        public List<ProductionStockReportsData> UpdateBalancesForRG23APart1(List<ProductionStockReportsData> list)
        {
            decimal totalOfTotalQty, totalOfSalQty, totalOfProQty;
            totalOfTotalQty = 0;
            totalOfSalQty = 0;
            totalOfProQty = 0;
            foreach (ProductionStockReportsData reportsData in list)
            {
                totalOfTotalQty = totalOfTotalQty + reportsData.TotalQty;
                totalOfSalQty = totalOfSalQty + reportsData.SalQty;
                totalOfProQty = totalOfProQty + reportsData.ProQty;

                decimal close = totalOfTotalQty - (totalOfSalQty + totalOfProQty);

                reportsData.CloseQty = close;
            }

            return list;
        }

        /// <summary>
        /// Turns one tax-adjustment result element into a display row. The Account attribute's
        /// value is passed to GetMasterDataFromDataBaseUsingMstId, and the returned master's Name
        /// becomes the row's Account. Each duty attribute present is parsed into its decimal
        /// column; missing ones keep their defaults.
        /// </summary>
        public ProductionStockReportsData GetProductionTaxAdjustmentsBodyData(XElement dataXEle)
        {
            ProductionStockReportsData data = new ProductionStockReportsData();
            if (dataXEle.Attribute("Account") != null)
            {
                // One database lookup runs for each element that has an Account attribute. mstData
                // is used without a null check, so the lookup has to return an object.
                CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("Account").Value);
                data.Account = mstData.Name;
            }
            
            if (dataXEle.Attribute("BED") != null)
                data.BED = Convert.ToDecimal(dataXEle.Attribute("BED").Value);
            if (dataXEle.Attribute("EdCess") != null)
                data.EdCess = Convert.ToDecimal(dataXEle.Attribute("EdCess").Value);
            if (dataXEle.Attribute("SHEdCess") != null)
                data.SHEdCess = Convert.ToDecimal(dataXEle.Attribute("SHEdCess").Value);
            if (dataXEle.Attribute("STBED") != null)
                data.STBED = Convert.ToDecimal(dataXEle.Attribute("STBED").Value);

            if (dataXEle.Attribute("STEdCess") != null)
                data.STEdCess = Convert.ToDecimal(dataXEle.Attribute("STEdCess").Value);

            if (dataXEle.Attribute("STSHEdCess") != null)
                data.STSHEdCess = Convert.ToDecimal(dataXEle.Attribute("STSHEdCess").Value);

            if (dataXEle.Attribute("CGBED") != null)
                data.CGBED = Convert.ToDecimal(dataXEle.Attribute("CGBED").Value);

            if (dataXEle.Attribute("CGEdCess") != null)
                data.CGEdCess = Convert.ToDecimal(dataXEle.Attribute("CGEdCess").Value);

            if (dataXEle.Attribute("CGSHEdCess") != null)
                data.CGSHEdCess = Convert.ToDecimal(dataXEle.Attribute("CGSHEdCess").Value);

            return data;

        }

        /// <summary>
        /// Assembles the credit statement rows in this order: an optional opening balance, one
        /// credit row per Pur or ST entry, a total credit row, a utilization row, one debit row per
        /// Sal entry, and the closing balance. Every amount goes through Math.Round, whose default
        /// midpoint rule rounds to even, so 2.5 becomes 2 and 3.5 becomes 4. list2 is iterated
        /// without a null check, and the opening step removes its first element from the caller's
        /// list.
        /// </summary>
        public List<ProductionStockReportsData> GetFinalDataList(List<ProductionStockReportsData> list2, ProductionStockReportsData dataOpenCG, ProductionStockReportsData dataOpenRM)
        {
            List<ProductionStockReportsData> list = new List<ProductionStockReportsData>();
            ProductionStockReportsData dataOpen,dataCredit,dataRemain,dataClose;
            ProductionStockReportsData dataItem;
            // The opening row is built only when both opening inputs are present. Otherwise there
            // is no opening row, and list2 keeps its first element, which is then handled like any
            // other entry.
            if (dataOpenCG != null && dataOpenRM != null)
            {
                dataOpen=new ProductionStockReportsData();
                dataOpen.Account = "Opening Balance(Rs.)";
                // The opening BED merges both sources and their additional duty. Example:
                // raw-material OpenBED 1000 and OpenAddlDuty 50 with capital-goods OpenBED 400 and
                // OpenAddlDuty 20 give 1470.
                dataOpen.BED = Math.Round(dataOpenRM.OpenBED + dataOpenRM.OpenAddlDuty + dataOpenCG.OpenBED + dataOpenCG.OpenAddlDuty);
                dataOpen.EdCess = Math.Round(dataOpenRM.OpenEdCess + dataOpenCG.OpenEdCess);
                dataOpen.SHEdCess = Math.Round(dataOpenRM.OpenSHEdCess + dataOpenCG.OpenSHEdCess);
                // The ST opening values are read from list2's first entry. That entry is then
                // removed, so the loops below do not also treat it as a Pur, ST or Sal entry.
                if (list2 != null && list2.Count() > 0)
                {
                    dataOpen.STBED = Math.Round(list2[0].STBED);
                    dataOpen.STEdCess = Math.Round(list2[0].STEdCess);
                    dataOpen.STSHEdCess = Math.Round(list2[0].STSHEdCess);
                    list2.RemoveAt(0);
                }
                list.Add(dataOpen);
            }
          
            foreach (ProductionStockReportsData data in list2)
            {
                // Description picks the row kind: "Pur" and "ST" become credit rows here, "Sal"
                // becomes a debit row in the second loop, and any other description is skipped.
                // The entry's Remarks text becomes the row's Account label.
                if (data.Description == "Pur"|| data.Description == "ST")
                {
                    dataCredit = new ProductionStockReportsData();
                    dataCredit.Account = data.Remarks;
                    if (data.Description == "Pur")
                    {
                        // Purchase credits fold additional duty into BED, as the opening row does;
                        // ST entries fill only the ST columns.
                        dataCredit.BED = Math.Round(data.PurBED + data.PurAddlDuty);
                        dataCredit.EdCess = Math.Round(data.PurEdCess);
                        dataCredit.SHEdCess = Math.Round(data.PurSHEdCess);
                    }
                    else
                    {
                        dataCredit.STBED = Math.Round(data.STBED);
                        dataCredit.STEdCess = Math.Round(data.STEdCess);
                        dataCredit.STSHEdCess = Math.Round(data.STSHEdCess);
                    }
                    list.Add(dataCredit);
                }
            }


            dataCredit = new ProductionStockReportsData();
            dataCredit.Account = "Total Credit Avaliable(Rs.)";
            // The total credit row sums every row added so far, so it includes the opening row and
            // all credit rows. Example: opening BED 1470 and credits of 200 and 330 give 2000.
            dataCredit.BED = Math.Round(list.Sum(x => x.BED));
            dataCredit.EdCess = Math.Round(list.Sum(x => x.EdCess));
            dataCredit.SHEdCess = Math.Round(list.Sum(x => x.SHEdCess));
            dataCredit.STBED = Math.Round(list.Sum(x => x.STBED));
            dataCredit.STEdCess = Math.Round(list.Sum(x => x.STEdCess));
            dataCredit.STSHEdCess = Math.Round(list.Sum(x => x.STSHEdCess));
            list.Add(dataCredit);

            dataRemain = new ProductionStockReportsData();
            dataItem = new ProductionStockReportsData();
            dataItem.Account = "Credit utilized for payment of duty on goods.";
            // Utilized BED is the summary's OFValue less its Credit, less the total ST BED credit,
            // so _summaryData must already hold those totals; UpdateSummaryForER1Tab1_1 and
            // UpdateSummaryForER1DutyPaidOnGoods set them. Example: OFValue 5000, Credit 1200 and
            // STBED 800 give 3000. The utilization row's EdCess and SHEdCess stay 0.
            dataItem.BED = Math.Round(_summaryData.OFValue - _summaryData.Credit - dataCredit.STBED);
            // The utilization row's ST columns equal the ST totals. dataRemain starts from this
            // row's values, so debits are added on top of the utilized amounts.
            dataItem.STBED = Math.Round(dataCredit.STBED);
            dataItem.STEdCess = Math.Round(dataCredit.STEdCess);
            dataItem.STSHEdCess = Math.Round(dataCredit.STSHEdCess);
            dataRemain.BED = Math.Round(dataItem.BED);
            dataRemain.STBED = Math.Round(dataItem.STBED);
            dataRemain.STEdCess = Math.Round(dataItem.STEdCess);
            dataRemain.STSHEdCess = Math.Round(dataItem.STSHEdCess);
            list.Add(dataItem);
            // A second pass over list2 after the totals, so debit rows come after the utilization
            // row and are not counted in the total credit sums.
            foreach (ProductionStockReportsData data in list2)
            {
                if (data.Description == "Sal")
                {
                    ProductionStockReportsData dataDebit = new ProductionStockReportsData();
                    dataDebit.Account = data.Remarks;
                    // Sale debits read the entry's Pur-named columns, the same ones the purchase
                    // credits use. Each rounded debit is added into dataRemain, which is rounded
                    // again after each addition.
                    dataDebit.BED = Math.Round(data.PurBED + data.PurAddlDuty);
                    dataDebit.EdCess = Math.Round(data.PurEdCess);
                    dataDebit.SHEdCess = Math.Round(data.PurSHEdCess);
                    dataRemain.BED = Math.Round(dataRemain.BED + dataDebit.BED);
                    dataRemain.EdCess = Math.Round(dataRemain.EdCess + dataDebit.EdCess);
                    dataRemain.SHEdCess = Math.Round(dataRemain.SHEdCess + dataDebit.SHEdCess);
                    list.Add(dataDebit);
                }
            }
            dataClose = new ProductionStockReportsData();
            dataClose.Account = "Closing Balance(Rs.)";

            // Closing is total credit less everything utilized and debited. Example: credit BED
            // 2000, utilized 300 and a sale debit of 200 give a closing BED of 1500. dataRemain's
            // ST values were copied from the total row, so each ST closing column comes out as 0.
            dataClose.BED = Math.Round(dataCredit.BED - dataRemain.BED);
            dataClose.EdCess = Math.Round(dataCredit.EdCess - dataRemain.EdCess);
            dataClose.SHEdCess = Math.Round(dataCredit.SHEdCess - dataRemain.SHEdCess);

            dataClose.STBED = Math.Round(dataCredit.STBED - dataRemain.STBED);
            dataClose.STEdCess = Math.Round(dataCredit.STEdCess - dataRemain.STEdCess);
            dataClose.STSHEdCess = Math.Round(dataCredit.STSHEdCess - dataRemain.STSHEdCess);

            dataClose.CGBED = Math.Round(dataCredit.CGBED - dataRemain.CGBED);
            dataClose.CGEdCess = Math.Round(dataCredit.CGEdCess - dataRemain.CGEdCess);
            dataClose.CGSHEdCess = Math.Round(dataCredit.CGSHEdCess - dataRemain.CGSHEdCess);

            list.Add(dataClose);

            return list;
        }

        #endregion
    }
}
