/*
 * Builds the XML fragments that describe one medicines-return voucher. Each method walks one of
 * the view model's shared lists (_bodyDataSource, _paymentsDataSource,
 * _billsAdjustmentsDataSource) and reads _headerData, _footerData, _menuItemId and _transId, then
 * returns a new root element. Product rows are filtered by quantity, by their position in the
 * list, or by a per-row base-unit lookup passed through bvh's barcode checks. The rows that remain
 * are passed to VoucherDataHelper builders or turned directly into XAttribute rows. Row numbers
 * such as RNo and RefRowNo come from counters local to each call, so numbering in two elements
 * matches only when both apply the same filters.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        #region Get Voucher Accounting Data Properties
        /// <summary>
        /// GetAccountingBarcodesDataXElementRowWiseForProformaSales
        /// </summary>
        /// <returns></returns>
        public XElement GetAccountingBarcodesDataXElementRowWiseForProformaSales()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodeElement = new XElement("AccountingBarcodes");
            // j is the 1-based position of each body row, and its guard below holds for every row.
            // i advances only for rows whose base unit passes the barcode check, so entries get
            // consecutive numbers. For example, rows A (passes), B (fails) and C (passes) give
            // entries (i=1, j=1) and (i=2, j=3).
            int j = 0;
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j = j + 1;
                    // A new MasterPropertiesHelper looks up the base unit for each row's product
                    // id. Only its IsSerialNoProduct value, passed to bvh, decides whether the row
                    // gets a barcode entry.
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        i = i + 1;
                        // The combined Qty + FreeQty goes into the third of the three numeric
                        // arguments after SubCategory (0, 0, qty), and the StorageBin is used as
                        // the bin. The last two arguments are 0, where the sales-return builders
                        // below pass SchemeQty and BSchemeDiscRate.
                        XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, j, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product.LineInfo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, 0, product.Qty + product.FreeQty, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.CurrencyId, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, product.Type.Id, product.SubType.Id, product.Style.Id, product.Variant.Id, product.MarginPercentage, product.SaleDiscPercentage, product.Rack.Id, product.StyleNo, product.UPLUG, 0, 0);
                        accountingBarcodeElement.Add(accountingBarcodes);
                    }
                }
            }
            return accountingBarcodeElement;
        }

        /// <summary>
        /// GetAccountingBarcodesDataXElementRowWiseForReserveBin
        /// </summary>
        /// <returns></returns>
        public XElement GetAccountingBarcodesDataXElementRowWiseForReserveBin()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodeElement = new XElement("AccountingBarcodes");
            // The numbering and filtering are the same as in the proforma-sales builder above: j
            // is the row position and i counts rows that pass the barcode check.
            int j = 0;
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j = j + 1;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        i = i + 1;
                        // This differs from the proforma-sales entry in two ways. It uses the
                        // header's ReserveBin instead of the StorageBin, and it puts Qty + FreeQty
                        // in the middle of the three numeric arguments (0, qty, 0).
                        XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, j, _headerData.Branch.Id, _headerData.Location.Id, _headerData.ReserveBin.Id, product.LineInfo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, product.Qty + product.FreeQty, 0, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.CurrencyId, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, product.Type.Id, product.SubType.Id, product.Style.Id, product.Variant.Id, product.MarginPercentage, product.SaleDiscPercentage, product.Rack.Id, product.StyleNo, product.UPLUG, 0, 0);
                        accountingBarcodeElement.Add(accountingBarcodes);
                    }
                }
            }
            return accountingBarcodeElement;
        }
        #endregion

        #region Stock Ledger XElement
        /// <summary>
        /// GetStockLedgerDataXElementRowWiseForStockReplacementInputAndOutput
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForStockReplacementInputAndOutput()
        {
            XElement stockLedgerElement = new XElement("StockLedger");
            // i advances for every row visited, and the guard i < Count - 1 stops once Count - 1
            // rows are written, so the final row of the list never gets entries. With three rows,
            // rows 1 and 2 are written and row 3 is skipped. A one-row or empty list yields an
            // empty StockLedger.
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;
                    //Stock Ledger Debit Entry
                    XElement stockLedgerDebit = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id, product.QtyInBase, product.Gross, 0, 0, product.Size.Id, product.Color.Id, _headerData.DamagedBin.Id, 0, string.Empty, 0);
                    //Stock Ledger Credit Entry
                    XElement stockLedgerCredit = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id, 0, 0, product.QtyInBase, product.Gross, product.Size.Id, product.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    // Each row adds two entries that share row number i and the header date. The
                    // debit entry puts QtyInBase and Gross in the first quantity/value pair
                    // against the DamagedBin. The credit entry puts the same two values in the
                    // second pair against the StorageBin. Both pass an empty line-info string.
                    stockLedgerElement.Add(stockLedgerDebit, stockLedgerCredit);
                }
            }
            return stockLedgerElement;
        }

        /// <summary>
        /// GetStockLedgerDataXElementRowWiseSRAgainstForInput
        /// </summary>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseSRAgainstForInput()
        {
            XElement stockLedgerElement = new XElement("StockLedger");
            // i counts only rows with Qty above zero, so the Count - 1 cap applies only when every
            // earlier row qualified. With four rows of Qty 5, 0, 3, 2, the entries get i = 1, 2, 3
            // and all three positive rows are written. With Qty 5, 3, 2, 4, the first three are
            // written and the fourth is skipped.
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1 && product.Qty > 0)
                {
                    i = i + 1;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    // The base-unit lookup runs for every qualifying row, even when
                    // LoginUserOptions.EnableRMA is off, because it happens before the condition
                    // below is evaluated.
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);

                    // Both branches write one entry against the StorageBin, with QtyInBase and
                    // AssVal in the same positions the debit entry above uses. They differ only in
                    // the line-info argument. It carries the row's LineInfo when EnableRMA is on
                    // and the barcode check passes, and an empty string otherwise.
                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        XElement stockLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id, product.QtyInBase, product.AssVal, 0, 0, product.Size.Id, product.Color.Id, _headerData.StorageBin.Id, 0, product.LineInfo, 0);
                        stockLedgerElement.Add(stockLedger);
                    }
                    else
                    {
                        XElement stockLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, i, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, product.Product.Id, product.QtyInBase, product.AssVal, 0, 0, product.Size.Id, product.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        stockLedgerElement.Add(stockLedger);
                    }
                }
            }
            return stockLedgerElement;
        }
        #endregion

        #region Get Payments And Summary XmlElement
        /// <summary>
        /// GetSummaryDataXElement
        /// </summary>
        /// <returns></returns>
        public XElement GetSummaryDataXElement()
        {
            XElement summary = new XElement("Summary");
            // Footer totals are copied one to one, with a few exceptions. EdCess holds the sum
            // EdCess + Cess (2.50 and 1.00 give 3.50), ServiceTax reads ST and Payment reads
            // Payments. BED, AddlVAT, TDS and OtherCosts are always written as 0. Nothing is
            // recomputed here, so the footer must already hold final totals when this is called.
            XElement summaryData = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", _footerData.Gross),
                new XAttribute("Disc", _footerData.Disc),
                new XAttribute("AddlDisc", _footerData.AddlDisc),
                new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                new XAttribute("AssVal", _footerData.AssVal),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", _footerData.EdCess + _footerData.Cess),
                new XAttribute("SHEdCess", _footerData.SHEdCess),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", _footerData.Charges),
                new XAttribute("Deductions", _footerData.Deductions),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", _footerData.Adjusted),
                new XAttribute("Payment", _footerData.Payments),
                new XAttribute("Balance", _footerData.Balance),
                new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                new XAttribute("BillDisc", _footerData.BillDisc),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", 0));
            summary.Add(summaryData);
            return summary;
        }

        /// <summary>
        /// GetPaymentsDataXElement
        /// </summary>
        /// <returns></returns>
        public XElement GetPaymentsDataXElement()
        {
            XElement accounts = new XElement("Accounts");
            // The same Count - 1 cap as the stock ledger applies here. i advances for every
            // payment row, so the last row of _paymentsDataSource is never written, and a
            // single-row list yields an empty Accounts element.
            int i = 0;
            foreach (var item in _paymentsDataSource)
            {
                if (i < _paymentsDataSource.Count - 1)
                {
                    i = i + 1;
                    // This uses the class-level vdh, not a local helper. Each entry pairs the
                    // header Party with item.Account and passes item.Amount twice: first, and
                    // again after the four zeros. It also passes the executive, the header
                    // division, line info, the instrument fields and AmountInCC, with RNo i.
                    XElement accountsData = vdh.GetAccountsDataXElement(_menuItemId, _transId, i, _headerData.Party.Id, item.Account.Id, item.Amount, 0, 0, 0, 0, item.Amount, item.Executive.Id, 0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, item.LineInfo, string.Empty, 0, item.InstrumentType, item.InstrumentNo, item.InstrumentDate, item.InstrumentDetails, 0, 0, item.AmountInCC, 0, 0);
                    accounts.Add(accountsData);
                }
            }
            return accounts;
        }

        /// <summary>
        /// GetLedgerDataXElementRowWiseForSOPayments
        /// </summary>
        /// <returns></returns>
        public XElement GetLedgerDataXElementRowWiseForSOPayments()
        {
            XElement ledger = new XElement("Ledger");
            // When footer Payments is exactly 0, the method returns an empty Ledger without
            // reading the payment rows, even if some rows carry amounts. Otherwise the same Count
            // - 1 cap as GetPaymentsDataXElement applies, so j matches the RNo values written
            // there.
            if (_footerData.Payments != 0)
            {
                int j = 0;
                foreach (var item in _paymentsDataSource)
                {
                    if (j < _paymentsDataSource.Count - 1)
                    {
                        j = j + 1;
                        // The helper receives the ledger element itself, and its return value is
                        // not used, so rows reach the result only through what the call adds to
                        // ledger. Each carries the header Branch and Party, the payment account, 0
                        // then item.Amount as the two amounts, the constant 2 and AmountInCC.
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, j, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, item.Account.Id, 0, item.Amount, item.LineInfo, 2, 0, item.AmountInCC);
                    }
                }
            }
            return ledger;
        }

        /// <summary>
        /// GetBillsAdjustmentDataXElement
        /// </summary>
        /// <returns></returns>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsAdjustment = new XElement("BillsAdjusment");
            // Every adjustment row is examined here, with no Count - 1 cap. Only rows with
            // Adjustments above zero are written, and RNo i counts just those. For example,
            // adjustments of 0, 150, 0, 40 give RNo 1 and 2.
            int i = 0;
            foreach (var item in _billsAdjustmentsDataSource)
            {
                if (item.Adjustments > 0)
                {
                    i = i + 1;
                    // Adjustments is written twice, as PendingSetoffValue and as AmountAdjust, and
                    // TabId is always 0. XAttribute throws ArgumentNullException for a null value,
                    // so a written row with a null in any of these fields stops the build with
                    // that exception.
                    XElement accounts = new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", i),
                    new XAttribute("PendingSetoffValue", item.Adjustments),
                    new XAttribute("PendingId", item.PendingId),
                    new XAttribute("Date", item.Date),
                    new XAttribute("VoucherNo", item.VoucherNo),
                    new XAttribute("AgainstTransId", item.AgainstTransId),
                    new XAttribute("PendingRaised", item.PendingRaised),
                    new XAttribute("Balance", item.Balance),
                    new XAttribute("AmountAdjust", item.Adjustments),
                    new XAttribute("TabId", 0));
                    billsAdjustment.Add(accounts);
                }
            }
            return billsAdjustment;
        }
        #endregion

        #region RMA & Multi Products

        public XElement GetProductRMADataXElement()
        {
            XElement prodRMAlement = new XElement("ProductRMA");
            // i advances for every row visited under the Count - 1 cap, so the last body row is
            // never reached. Rows whose PendingTypeId equals PendingType.BULK still use up a row
            // number but add no serials.
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    i = i + 1;
                    int j = 0;
                    // Suppose there are four rows and row 2 is bulk. Row 1's serials get RefRowNo
                    // 1, row 2 adds nothing, row 3's serials get RefRowNo 3, and row 4 is skipped
                    // by the cap.
                    if (product.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.BULK))
                    {
                        foreach (var datum in product.RMADataSource)
                        {
                            // j restarts at 1 for each product, so RNo numbers serials within one
                            // row and RefRowNo ties them to that row. Each serial is written as
                            // one unit issued (IssuedQty 1, ReceivedQty 0), together with its
                            // AgainstTransId.
                            j = j + 1;
                            XAttribute type = new XAttribute("MenuItemId", _menuItemId);
                            XAttribute transId = new XAttribute("TransId", _transId);
                            XAttribute refRNo = new XAttribute("RefRowNo", i);
                            XAttribute prodId = new XAttribute("ProductId", product.Product.Id);
                            XElement prodRMA = new XElement("ProductRMAData",
                                type, transId, refRNo,
                                new XAttribute("RNo", j),
                                prodId,
                                new XAttribute("SerialNo", datum.SerialNo),
                                new XAttribute("ReceivedQty", 0),
                                new XAttribute("IssuedQty", 1),
                                new XAttribute("AgainstTransId", datum.AgainstTransId));
                            prodRMAlement.Add(prodRMA);
                        }
                    }
                }
            }
            return prodRMAlement;
        }

        public XElement GetProductRMADataXElementForSalesReturn()
        {
            XElement prodRMAlement = new XElement("ProductRMA");
            int i = 0;
            // i advances only for rows with Qty above zero, so RefRowNo counts positive rows only.
            // The Count - 1 cap stops output only after Count - 1 such rows. Unlike
            // GetProductRMADataXElement, this method has no bulk-type check.
            foreach (var product in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count - 1)
                {
                    if (product.Qty > 0)
                    {
                        i = i + 1;
                        int j = 0;
                        foreach (var datum in product.RMADataSource)
                        {
                            // This mirrors GetProductRMADataXElement with the quantities reversed:
                            // each serial is one unit received (ReceivedQty 1, IssuedQty 0). RNo
                            // again restarts for each row.
                            j = j + 1;
                            XAttribute type = new XAttribute("MenuItemId", _menuItemId);
                            XAttribute transId = new XAttribute("TransId", _transId);
                            XAttribute refRNo = new XAttribute("RefRowNo", i);
                            XAttribute prodId = new XAttribute("ProductId", product.Product.Id);
                            XElement prodRMA = new XElement("ProductRMAData",
                                type, transId, refRNo,
                                new XAttribute("RNo", j),
                                prodId,
                                new XAttribute("SerialNo", datum.SerialNo),
                                new XAttribute("ReceivedQty", 1),
                                new XAttribute("IssuedQty", 0),
                                new XAttribute("AgainstTransId", datum.AgainstTransId));
                            prodRMAlement.Add(prodRMA);
                        }
                    }
                }
            }
            return prodRMAlement;
        }

        /// <summary>
        /// GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodeElement = new XElement("AccountingBarcodes");
            // In both branches below, i numbers rows with Qty above zero. j numbers serial entries
            // across the whole element and is never reset between products.
            int i = 0;
            int j = 0;
            foreach (var product in _bodyDataSource)
            {
                // Rows with Qty of zero or less produce nothing and do not use up a row number.
                if (product.Qty > 0)
                {
                    if (!product.FromAddProductsWindow)
                    {
                        i = i + 1;
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                        if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                        {
                            // A row entered directly yields one entry whose barcode is the row's
                            // LineInfo, with i passed as both row numbers. Qty alone goes in the
                            // middle numeric argument, without FreeQty added, and SchemeQty and
                            // BSchemeDiscRate take the last two arguments.
                            XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product.LineInfo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, product.Qty, 0, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.CurrencyId, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, product.Type.Id, product.SubType.Id, product.Style.Id, product.Variant.Id, product.MarginPercentage, product.SaleDiscPercentage, product.Rack.Id, product.StyleNo, product.UPLUG, product.SchemeQty, product.BSchemeDiscRate);
                            accountingBarcodeElement.Add(accountingBarcodes);
                        }
                    }
                    else
                    {
                        i = i + 1;
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                        if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                        {
                            // A row from the add-products window yields one entry per RMA serial,
                            // with the serial as barcode, j as the entry number and i as the row
                            // it belongs to. For example, serials a and b on the first such row
                            // and c on the second give (1, 1), (2, 1) and (3, 2), if those are the
                            // first positive rows.
                            foreach (var datum in product.RMADataSource)
                            {
                                j = j + 1;
                                // The quantity comes from GetRMAQty, the currency from
                                // product.Currency.Id, and 0 takes the place of UPLUG. Every other
                                // argument is the same as in the directly entered branch.
                                XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, j, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, datum.SerialNo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, GetRMAQty(product.IsUnique, product.Qty, product.Product), 0, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.Currency.Id, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, product.Type.Id, product.SubType.Id, product.Style.Id, product.Variant.Id, product.MarginPercentage, product.SaleDiscPercentage, product.Rack.Id, product.StyleNo, 0, product.SchemeQty, product.BSchemeDiscRate);
                                accountingBarcodeElement.Add(accountingBarcodes);
                            }
                        }
                    }
                }
            }
            return accountingBarcodeElement;
        }

        /// <summary>
        /// GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodeElement = new XElement("AccountingBarcodes");
            // j is each body row's 1-based position, and i is a running count of serial entries
            // across all rows.
            int j = 0;
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (j < _bodyDataSource.Count)
                {
                    j = j + 1;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        // A row with a null or empty RMADataSource produces nothing, but it still
                        // uses up its row position j.
                        if ((product.RMADataSource != null) && (product.RMADataSource.Count > 0))
                        {
                            decimal qty = default(decimal);
                            // The quantity is fixed for the whole row: 1 when IsUnique equals 1,
                            // otherwise the full Qty on every serial. A non-unique row with Qty 5
                            // and three serials yields three entries, each carrying 5. Unlike
                            // GetRMAQty, no batch-barcode check is applied here.
                            if (product.IsUnique.Equals(1))
                            {
                                qty = 1;
                            }
                            else
                                qty = product.Qty;
                            foreach (var datum in product.RMADataSource)
                            {
                                i = i + 1;
                                XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, j, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, datum.SerialNo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, qty, 0, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.CurrencyId, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, product.Type.Id, product.SubType.Id, product.Style.Id, product.Variant.Id, product.MarginPercentage, product.SaleDiscPercentage, product.Rack.Id, product.StyleNo, product.UPLUG, product.SchemeQty, product.BSchemeDiscRate);
                                accountingBarcodeElement.Add(accountingBarcodes);
                            }
                        }
                    }
                }
            }
            return accountingBarcodeElement;
        }

        /// <summary>
        /// Returns qty unchanged for rows that are not unique, with no lookup. For unique rows it
        /// looks up the product's base unit and keeps qty only when bvh's batch check on
        /// IsSerialNoProduct passes, otherwise it returns 1. For example, isUnique 1 with qty 4 and
        /// a failing check gives 1, and isUnique 0 with qty 4 gives 4.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(baseUnit.IsSerialNoProduct))
                    return qty;
                else
                    return 1;
            }
            else
            {
                return qty;
            }
        }

        /// <summary>
        ///GetProductsBarcodeDataXElementRowWiseForDeliveryReturn
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeDataXElementRowWiseForDeliveryReturn()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodeElement = new XElement("AccountingBarcodes");
            // i counts rows with Qty above zero and is passed as both row numbers. It advances
            // before the barcode check, so a failing row still uses up a number. Rows of Qty 2
            // (fails) and 3 (passes) give one entry numbered 2.
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (product.Qty > 0)
                {
                    i = i + 1;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        // Qty alone, without FreeQty, goes in the middle numeric argument, and the
                        // last two arguments are 0.
                        XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product.LineInfo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, product.Qty, 0, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.CurrencyId, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, product.Type.Id, product.SubType.Id, product.Style.Id, product.Variant.Id, product.MarginPercentage, product.SaleDiscPercentage, product.Rack.Id, product.StyleNo, product.UPLUG, 0, 0);
                        accountingBarcodeElement.Add(accountingBarcodes);
                    }

                }
            }
            return accountingBarcodeElement;
        }

        /// <summary>
        /// GetProductsBarcodeDataXElementRowWiseForDeliveryReturnImport
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeDataXElementRowWiseForDeliveryReturnImport(List<HSPMedicinesReturnsNewBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement accountingBarcodeElement = new XElement("AccountingBarcodes");
            // This works like the delivery-return builder above, but over the caller's filterList
            // instead of _bodyDataSource. Numbering restarts at 1 on each call, whatever the rows'
            // positions in the body.
            int i = 0;
            foreach (var product in filterList)
            {
                if (product.Qty > 0)
                {
                    i = i + 1;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        // Six zeros take the place of the Type, SubType, Style and Variant ids,
                        // MarginPercentage and SaleDiscPercentage that the other builders pass.
                        XElement accountingBarcodes = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, product.LineInfo, product.Product.Id, product.Color.Id, product.Size.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, 0, product.Qty, 0, product.Rate, product.ConsignmentNo, product.PartNo2, product.PRate, product.RatioWithVAT, product.RatioWithoutVAT, product.SalesRate, product.CurrencyId, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, 0, 0, 0, 0, 0, 0, product.Rack.Id, product.StyleNo, product.UPLUG, 0, 0);
                        accountingBarcodeElement.Add(accountingBarcodes);
                    }
                }
            }
            return accountingBarcodeElement;
        }

        /// <summary>
        /// GetProductsBarcodeAttributesDataXElement
        /// </summary>
        /// <returns></returns>
        public XElement GetProductsBarcodeAttributesDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeAttributeElement = new XElement("BarcodeAttribute");
            // i is each row's position and its guard holds for every row, but it is not passed on.
            // Each serial of a row that passes the barcode check becomes one BarcodeAttribute
            // entry keyed by the serial and the header Party. A serial listed on two rows is
            // therefore written twice.
            int i = 0;
            foreach (var product in _bodyDataSource)
            {
                if (i < _bodyDataSource.Count)
                {
                    i = i + 1;
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    MstBaseUnitData baseUnit = mph.GetMstBaseUnitDataByGivenId(product.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                    {
                        foreach (var datum in product.RMADataSource)
                        {
                            // Unlike the accounting barcodes, this entry takes no bin, location or
                            // quantity, only the serial's descriptive attributes. The four
                            // trailing arguments are 0.
                            XElement accountingBarcodes = vdh.GetBarcodeAttributesXelementData(datum.SerialNo, _headerData.Party.Id, product.Brand.Id, product.Category.Id, product.SubCategory.Id, product.ConsignmentNo, product.PartNo2, product.RatioWithVAT, product.RatioWithoutVAT, product.Currency.Id, product.ExchangeRate, product.ExpiryDateAsString, product.MRP, 0, 0, 0, 0);
                            barcodeAttributeElement.Add(accountingBarcodes);
                        }
                    }
                }
            }
            return barcodeAttributeElement;
        }
        #endregion

        /// <summary>
        /// Builds a single MultiCurrencyHeaderData row from the header's currency, exchange-rate
        /// type and exchange rate. The per-row CurrencyId and ExchangeRate values do not appear
        /// here; they go into the barcode entries built above.
        /// </summary>
        public XElement GetMultiCurrencyHeaderDataXElement()
        {
            XElement multiCurrencyHeader = new XElement("MultiCurrencyHeader");
            XElement currencyData = new XElement("MultiCurrencyHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate));
            multiCurrencyHeader.Add(currencyData);
            return multiCurrencyHeader;
        }
    }
}
