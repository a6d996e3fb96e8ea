/*
 * Builds LINQ to XML filter documents for sales and purchase tax reports from one shared summary
 * record. The constructor creates that record, makes it the single item of `_summaryDataSource`
 * and loads `ExecutiveList`. Callers set dates and rates on `_summaryData` before calling a
 * builder, because every builder reads it at call time. Each builder returns a `ReportData` root
 * whose first child is an `Options` element holding the date range and a set of rate attributes,
 * followed by `OptionsData` or `OptionsSalesData` elements that each carry one `MenuItemId`
 * integer. The builders only read state and differ only in which rate attributes and which menu
 * item ids they include.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using PrivoLia.ReportsModel;
using System.Xml.Linq;
using TalleTor;

namespace PrivoLia
{
    /// <summary>
    /// Holds the report's summary record and lists, and produces the filter XML sent with each
    /// report request.
    /// </summary>
    public class SalesBookWithTaxesDetailedReportViewModel
    {
        #region Constructors

        /// <summary>
        /// Builds every field up front, so no member of this class finds a null field after
        /// construction.
        /// </summary>
        public SalesBookWithTaxesDetailedReportViewModel()
        {
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _summaryData = new SalesBookWithTaxesDetailedReportData();
            _reportDataSource = new List<SalesBookWithTaxesDetailedReportData>();
            _summaryDataSource = new List<SalesBookWithTaxesDetailedReportData>();
            // The summary record is added only after it is created, making it the one element of
            // the summary list. A list with exactly one element can be used wherever a collection
            // of summary rows is expected.
            _summaryDataSource.Add(_summaryData);
            voucherDataHelper = new VoucherDataHelper();
            ExecutiveList = new List<CommonMstData>();
            // Fills the executive list by passing the Executive master type id, converted to int,
            // to `ListHelper`; any failure there surfaces from the constructor.
            ExecutiveList = lh.GetCommonMstDataList(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Executive));
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Every date and rate attribute written by the builders below is read from this record
        /// when the builder runs, not when the view model is created.
        /// </summary>
        public SalesBookWithTaxesDetailedReportData _summaryData;
        public List<SalesBookWithTaxesDetailedReportData> _reportDataSource;
        public List<SalesBookWithTaxesDetailedReportData> _summaryDataSource;
        private VoucherDataHelper voucherDataHelper;
        public List<CommonMstData> ExecutiveList;
        private ListHelper lh;
        private TrailVersionHelper tvh;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Sales and sales-return filter using the widest VAT set: a fixed `NONERate0` of 0, VAT
        /// rates 1 to 5, VAT MRP rates 1 and 2, and CST rates 1 and 2. Per the XAttribute
        /// constructor, a null property value throws ArgumentNullException, and numeric values are
        /// written through XmlConvert, so 12.5 becomes "12.5" whatever the current culture.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIds()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATRate3", _summaryData.VATRate3),
                    new XAttribute("VATRate4", _summaryData.VATRate4),
                    new XAttribute("VATRate5", _summaryData.VATRate5),
                    new XAttribute("VATMRPRate1", _summaryData.VATMRPRate1),
                    new XAttribute("VATMRPRate2", _summaryData.VATMRPRate2),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            // Same-named `OptionsData` siblings form a list of menu item ids in insertion order:
            // the sales voucher id first, then the sales return voucher id. The result is
            // ReportData > Options, OptionsData, OptionsData.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// Uses a narrower rate set than the builder above: no `NONERate0` and only VAT rates 1 and
        /// 2, alongside the VAT MRP and CST pairs. It then lists five menu item ids covering sales,
        /// sales return, automatic sales and both accounting voucher ids.
        /// </summary>
        public XElement GetReportFilterXElementForSalesAccountingAndAutoMultipleIds()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATMRPRate1", _summaryData.VATMRPRate1),
                    new XAttribute("VATMRPRate2", _summaryData.VATMRPRate2),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            // Five `OptionsData` children in this order: sales, sales return, automatic sales,
            // accounting 1 and accounting 2.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForAutomaticSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForAccountingVoucher_1))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForAccountingVoucher_2))));
            return xeDoc;
        }
        /// <summary>
        /// Same rate set as the sales-and-accounting builder. Here the accounting voucher 1 id goes
        /// on `Options` itself as a `MenuItemId` attribute rather than into the `OptionsData` list.
        /// </summary>
        public XElement GetReportFilterXElementForSalesBookTaxes()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATMRPRate1", _summaryData.VATMRPRate1),
                    new XAttribute("VATMRPRate2", _summaryData.VATMRPRate2),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2),
                    new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForAccountingVoucher_1))
                ));
            // Only four ids are listed here because accounting voucher 1 already sits on
            // `Options`. Adding it again would put that id in both places.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForAutomaticSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForAccountingVoucher_2))));
            return xeDoc;
        }
        /// <summary>
        /// Purchase filter with the same rate attributes as the sales-book builder but a single
        /// `OptionsData` child: the centralized purchase voucher id.
        /// </summary>
        public XElement GetReportFilterXElementForPurchaseVoucher()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATMRPRate1", _summaryData.VATMRPRate1),
                    new XAttribute("VATMRPRate2", _summaryData.VATMRPRate2),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CentralizedPurchaseVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// Sales-return filter with the full VAT set, including `NONERate0`, VAT 1 to 5, VAT MRP 1
        /// and 2, and CST 1 and 2.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsSalesReturns()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATRate3", _summaryData.VATRate3),
                    new XAttribute("VATRate4", _summaryData.VATRate4),
                    new XAttribute("VATRate5", _summaryData.VATRate5),
                    new XAttribute("VATMRPRate1", _summaryData.VATMRPRate1),
                    new XAttribute("VATMRPRate2", _summaryData.VATMRPRate2),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            // Two return-related ids go under `OptionsData`, while the plain sales return voucher
            // id is written under a separately named `OptionsSalesData` element. A reader
            // selecting `OptionsData` by name therefore sees only the first two.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnBASICDetailed))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnDetailedVoucher))));
            xeDoc.Add(new XElement("OptionsSalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// Purchase filter with `NONERate0`, VAT 1 to 5 and CST 1 and 2, but no VAT MRP attributes.
        /// Its attributes match the purchase-returns builder, and only the menu item id differs.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForPurchase()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATRate3", _summaryData.VATRate3),
                    new XAttribute("VATRate4", _summaryData.VATRate4),
                    new XAttribute("VATRate5", _summaryData.VATRate5),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            // The only menu item id in this document is the centralized purchase voucher.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CentralizedPurchaseVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// Smallest rate set of all the builders: VAT 1 and 2 and CST 1 and 2, with no `NONERate0`.
        /// Three purchase ids follow: centralized purchase, purchase with freight, and automatic
        /// accounting charges.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForAccountingAndAutoForPurchase()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            // Order of the three purchase ids: centralized purchase voucher, purchase with freight
            // voucher, then automatic accounting charges.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CentralizedPurchaseVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseWithFreightVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchseBookAutomaticAccountingCharges))));
            return xeDoc;
        }
        /// <summary>
        /// Purchase-return filter. Its rate attributes match the purchase builder with multiple
        /// ids, and its single `OptionsData` child is the purchase return voucher id.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForPurchaseReturns()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("VATRate1", _summaryData.VATRate1),
                    new XAttribute("VATRate2", _summaryData.VATRate2),
                    new XAttribute("VATRate3", _summaryData.VATRate3),
                    new XAttribute("VATRate4", _summaryData.VATRate4),
                    new XAttribute("VATRate5", _summaryData.VATRate5),
                    new XAttribute("CSTRate1", _summaryData.CSTRate1),
                    new XAttribute("CSTRate2", _summaryData.CSTRate2)
                ));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseReturnVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// GST purchase filter that writes SGST and CGST rates 1 to 6 plus the current user id,
        /// read from the static `LoginUserSession._userId` at call time. `menu` picks the voucher
        /// type: false gives the centralized purchase voucher and true gives the purchase return
        /// voucher.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForPurchaseGST(bool menu)
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("SGSTRate1", _summaryData.SGST1),
                    new XAttribute("SGSTRate2", _summaryData.SGST2),
                    new XAttribute("SGSTRate3", _summaryData.SGST3),
                    new XAttribute("SGSTRate4", _summaryData.SGST4),
                    new XAttribute("SGSTRate5", _summaryData.SGST5),
                    new XAttribute("SGSTRate6", _summaryData.SGST6),
                    new XAttribute("CGSTRate1", _summaryData.CGST1),
                    new XAttribute("CGSTRate2", _summaryData.CGST2),
                    new XAttribute("CGSTRate3", _summaryData.CGST3),
                    new XAttribute("CGSTRate4", _summaryData.CGST4),
                    new XAttribute("CGSTRate5", _summaryData.CGST5),
                    new XAttribute("CGSTRate6", _summaryData.CGST6)
                ));
            // `menu` is a non-nullable bool, so exactly one branch runs and the result always has
            // exactly one `OptionsData` child. For example, `menu = true` yields Options followed
            // by one `OptionsData` with the purchase return voucher id.
            if (menu == false)
            {
                xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CentralizedPurchaseVoucher))));
            }
            else if(menu==true)
            {
                xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseReturnVoucher))));
            }
            return xeDoc;
        }
        /// <summary>
        /// IGST counterpart of the GST purchase builder: the same user id and `NONERate0`, then
        /// IGST rates 1 to 6 in place of the SGST and CGST pairs. The same `menu` switch picks
        /// between centralized purchase and purchase return.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForPurchaseIGST(bool menu)
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("IGSTRate1", _summaryData.IGST1),
                    new XAttribute("IGSTRate2", _summaryData.IGST2),
                    new XAttribute("IGSTRate3", _summaryData.IGST3),
                    new XAttribute("IGSTRate4", _summaryData.IGST4),
                    new XAttribute("IGSTRate5", _summaryData.IGST5),
                    new XAttribute("IGSTRate6", _summaryData.IGST6)
                ));
            // As in the GST purchase builder, a bool value always reaches one branch, so exactly
            // one menu item id is added.
            if (menu == false)
            {
                xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.CentralizedPurchaseVoucher))));
            }
            else if (menu == true)
            {
                xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.PurchaseReturnVoucher))));
            }
            return xeDoc;
        }
        /// <summary>
        /// Reads no state from `_summaryData`. It returns a fixed `Tax` root with one `TaxData`
        /// element whose `TypeId` is the common master ledger type as an int.
        /// </summary>
        public XElement GetTaxXElementData()
        {
            XElement xeTaxXml = new XElement("Tax", new XElement("TaxData", new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.CommonMasterLedger))));

            return xeTaxXml;
        }
        /// <summary>
        /// GST version of the sales-return filter: the user id, `NONERate0` and SGST and CGST rates
        /// 1 to 6, followed by the same three return ids as the VAT sales-return builder.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsSalesReturnsForGST()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("SGSTRate1", _summaryData.SGST1),
                    new XAttribute("SGSTRate2", _summaryData.SGST2),
                    new XAttribute("SGSTRate3", _summaryData.SGST3),
                    new XAttribute("SGSTRate4", _summaryData.SGST4),
                    new XAttribute("SGSTRate5", _summaryData.SGST5),
                    new XAttribute("SGSTRate6", _summaryData.SGST6),
                    new XAttribute("CGSTRate1", _summaryData.CGST1),
                    new XAttribute("CGSTRate2", _summaryData.CGST2),
                    new XAttribute("CGSTRate3", _summaryData.CGST3),
                    new XAttribute("CGSTRate4", _summaryData.CGST4),
                    new XAttribute("CGSTRate5", _summaryData.CGST5),
                    new XAttribute("CGSTRate6", _summaryData.CGST6)
                ));
            // The two return ids go under `OptionsData` and the sales return voucher id goes under
            // `OptionsSalesData`, matching the VAT and IGST sales-return builders.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnBASICDetailed))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnDetailedVoucher))));
            xeDoc.Add(new XElement("OptionsSalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// GST sales filter. Its attributes match the GST sales-return builder, and its children
        /// match the first VAT builder: sales voucher then sales return voucher, both under
        /// `OptionsData`.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForGST()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("SGSTRate1", _summaryData.SGST1),
                    new XAttribute("SGSTRate2", _summaryData.SGST2),
                    new XAttribute("SGSTRate3", _summaryData.SGST3),
                    new XAttribute("SGSTRate4", _summaryData.SGST4),
                    new XAttribute("SGSTRate5", _summaryData.SGST5),
                    new XAttribute("SGSTRate6", _summaryData.SGST6),
                    new XAttribute("CGSTRate1", _summaryData.CGST1),
                    new XAttribute("CGSTRate2", _summaryData.CGST2),
                    new XAttribute("CGSTRate3", _summaryData.CGST3),
                    new XAttribute("CGSTRate4", _summaryData.CGST4),
                    new XAttribute("CGSTRate5", _summaryData.CGST5),
                    new XAttribute("CGSTRate6", _summaryData.CGST6)
                ));
            // Unlike the sales-return builders, the sales return voucher id sits in the
            // `OptionsData` list here, next to the sales voucher id.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// IGST sales filter: the user id, `NONERate0` and IGST rates 1 to 6, with the sales and
        /// sales-return voucher ids as `OptionsData` children.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsForIGST()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("IGSTRate1", _summaryData.IGST1),
                    new XAttribute("IGSTRate2", _summaryData.IGST2),
                    new XAttribute("IGSTRate3", _summaryData.IGST3),
                    new XAttribute("IGSTRate4", _summaryData.IGST4),
                    new XAttribute("IGSTRate5", _summaryData.IGST5),
                    new XAttribute("IGSTRate6", _summaryData.IGST6)
                ));
            // Same two ids, in the same order, as the GST and VAT sales builders.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesVoucher))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            return xeDoc;
        }
        /// <summary>
        /// IGST sales-return filter. Its attributes match the IGST sales builder, and its children
        /// use the three-way return split.
        /// </summary>
        public XElement GetReportFilterXElementForMultipleIdsSalesReturnsForIGST()
        {
            XElement xeDoc = new XElement("ReportData", new XElement("Options", new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                    new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
                    new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("NONERate0", 0),
                    new XAttribute("IGSTRate1", _summaryData.IGST1),
                    new XAttribute("IGSTRate2", _summaryData.IGST2),
                    new XAttribute("IGSTRate3", _summaryData.IGST3),
                    new XAttribute("IGSTRate4", _summaryData.IGST4),
                    new XAttribute("IGSTRate5", _summaryData.IGST5),
                    new XAttribute("IGSTRate6", _summaryData.IGST6)
                ));
            // As in the other sales-return builders, only the two return ids use `OptionsData`.
            // The third id is placed under `OptionsSalesData`, so code reading the two names
            // separately gets two ids and one id respectively.
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnBASICDetailed))));
            xeDoc.Add(new XElement("OptionsData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnDetailedVoucher))));
            xeDoc.Add(new XElement("OptionsSalesData", new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.SalesBookWithTaxesReportForSalesReturnVoucher))));
            return xeDoc;
        }
        #endregion Methods
    }
}
