/*
 * Turns the sales view model's header, body grid, footer totals, payments, bill adjustments and
 * attachments into XML elements, one method per section, each returning a root element whose child
 * rows carry the current _menuItemId and _transId. The methods read shared fields and do not
 * depend on each other, except that both pending builders advance the shared _pendingId. Most row
 * builders number their children with a local counter. Many skip rows by a position test, a
 * quantity test or a product barcode type looked up from master data. Some rows are built by
 * VoucherDataHelper; the others are built here attribute by attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using TalleTor;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Shared helper used only by GetPaymentsDataXElement; the other methods that need a
        /// VoucherDataHelper create their own instance.
        /// </summary>
        VoucherDataHelper vdh = new VoucherDataHelper();

        /// <summary>
        /// Copies the footer totals into a single SummaryData child, so the result always has
        /// exactly one row, even when the grid is empty.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement xEleSummary = new XElement("Summary");
            // BED, AddlVAT, TDS and OtherCosts are always written as 0 here, whatever the footer
            // holds; the "Payment" attribute takes its value from _footerData.Payments.
            XElement xEleData = new XElement("SummaryData",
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
                        new XAttribute("EdCess", _footerData.EdCess),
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
                        new XAttribute("OtherCosts", 0)
                        );
            xEleSummary.Add(xEleData);
            return xEleSummary;
        }

        /// <summary>
        /// Emits one accounts row per payment line except the last one in _paymentsDataSource.
        /// </summary>
        public XElement GetPaymentsDataXElement()
        {
            XElement xEleAccounts = new XElement("Accounts");
            int rNo = 0;
            foreach (PaymentsData paymentsData in _paymentsDataSource)
            {
                // The test runs before the increment, so with three payment lines rNo goes 0→1 and
                // 1→2, and then 2 < 2 fails: only the first two lines are written. With one line
                // or none, the Accounts element stays empty.
                if (rNo < _paymentsDataSource.Count - 1)
                {
                    rNo += 1;

                    // The party and division come from the header, and the account and executive
                    // come from the payment line. paymentsData.Amount is passed in two separate
                    // argument positions, and the instrument fields and AmountInCC are passed
                    // through unchanged.
                    XElement eleBodyData = vdh.GetAccountsDataXElement(_menuItemId, _transId, rNo,
                                        _headerData.Party.Id, paymentsData.Account.Id, paymentsData.Amount, 0, 0, 0, 0, paymentsData.Amount, paymentsData.Executive.Id, 0,
                                        _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, paymentsData.LineInfo, string.Empty, 0, paymentsData.InstrumentType,
                                        paymentsData.InstrumentNo, paymentsData.InstrumentDate, paymentsData.InstrumentDetails, 0, 0, paymentsData.AmountInCC, 0, 0);

                    xEleAccounts.Add(eleBodyData);
                }
            }
            return xEleAccounts;
        }

        /// <summary>
        /// Only bills with a positive Adjustments value produce a row, so rNo numbers the adjusted
        /// bills consecutively rather than by their position in the source. A zero or negative
        /// adjustment adds nothing.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement xEleAccounts = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (BillsAdjustmentsData billsAdjustmentsData in _billsAdjustmentsDataSource)
            {
                if (billsAdjustmentsData.Adjustments > 0)
                {
                    rNo += 1;

                    // The same Adjustments value fills both PendingSetoffValue and AmountAdjust,
                    // and TabId is fixed at 0.
                    XElement eleBodyData = new XElement("BillsAdjusmentData",
                                            new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", billsAdjustmentsData.Adjustments),
                                            new XAttribute("PendingId", billsAdjustmentsData.PendingId),
                                            new XAttribute("Date", billsAdjustmentsData.Date),
                                            new XAttribute("VoucherNo", billsAdjustmentsData.VoucherNo),
                                            new XAttribute("AgainstTransId", billsAdjustmentsData.AgainstTransId),
                                            new XAttribute("PendingRaised", billsAdjustmentsData.PendingRaised),
                                            new XAttribute("Balance", billsAdjustmentsData.Balance),
                                            new XAttribute("AmountAdjust", billsAdjustmentsData.Adjustments),
                                            new XAttribute("TabId", 0));

                    xEleAccounts.Add(eleBodyData);
                }
            }

            return xEleAccounts;
        }

        /// <summary>
        /// Writes one row per serial number in each body row's RMADataSource. Each row is marked as
        /// issued (IssuedQty 1, ReceivedQty 0), and the last body row is always left out.
        /// </summary>
        public XElement GetProductRMADataXElement()
        {
            XElement xElementFC = new XElement("ProductRMA");
            int refRNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                // As in the payments builder, the check before the increment stops one row short:
                // with four body rows only refRNo 1 to 3 are produced.
                if (refRNo < _bodyDataSource.Count - 1)
                {
                    refRNo += 1;
                    int rNo = 0;

                    // Rows whose PendingTypeId is PRODUCTION_PLANNING write no serial rows. refRNo
                    // has already advanced, so RefRowNo still matches the row's position in the
                    // grid: if row 2 is skipped, row 3 keeps RefRowNo 3.
                    if (bodyData.PendingTypeId != Convert.ToInt32(LandevelEnums.PendingType.PRODUCTION_PLANNING))
                    {
                        foreach (RMAData rmaData in bodyData.RMADataSource)
                        {
                            // rNo restarts at zero for every body row, so the pair (RefRowNo, RNo)
                            // identifies a serial within its row.
                            rNo += 1;

                            XElement eleData = new XElement("ProductRMAData",
                                           new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                           new XAttribute("RefRowNo", refRNo), new XAttribute("RNo", rNo),
                                           new XAttribute("ProductId", bodyData.Product.Id), new XAttribute("SerialNo", rmaData.SerialNo),
                                           new XAttribute("ReceivedQty", 0), new XAttribute("IssuedQty", 1),
                                           new XAttribute("AgainstTransId", rmaData.AgainstTransId));

                            xElementFC.Add(eleData);
                        }
                    }
                }
            }
            return xElementFC;
        }

        /// <summary>
        /// Works like GetProductRMADataXElement, but applies no pending-type filter and marks every
        /// serial as received (ReceivedQty 1, IssuedQty 0). The last body row is still excluded by
        /// the same Count - 1 test.
        /// </summary>
        public XElement GetProductRMADataXElementForSalesReturn()
        {
            XElement xElementFC = new XElement("ProductRMA");
            int refRNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                if (refRNo < _bodyDataSource.Count - 1)
                {
                    refRNo += 1;
                    int rNo = 0;

                    foreach (RMAData rmaData in bodyData.RMADataSource)
                    {
                        rNo += 1;

                        XElement eleData = new XElement("ProductRMAData",
                                               new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                               new XAttribute("RefRowNo", refRNo), new XAttribute("RNo", rNo),
                                               new XAttribute("ProductId", bodyData.Product.Id), new XAttribute("SerialNo", rmaData.SerialNo),
                                               new XAttribute("ReceivedQty", 1), new XAttribute("IssuedQty", 0),
                                               new XAttribute("AgainstTransId", rmaData.AgainstTransId));

                        xElementFC.Add(eleData);
                    }
                }
            }
            return xElementFC;
        }

        /// <summary>
        /// Writes one ProductsBarcodeData row per body row whose product is barcode-tracked, using
        /// the row's LineInfo as the barcode.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForSalesReturn()
        {
            XElement xEleAccountingBarcodes = new XElement("ProductsBarcode");
            int rNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                // rNo advances for every body row, even one that is then skipped, so the numbers
                // follow grid positions and can have gaps. For rows A (serial), B (untracked) and
                // C (serial), RNo and RefRowNo are 1 and 3.
                rNo += 1;

                // Each row fetches its product master record with a new MasterPropertiesHelper, so
                // a grid of n rows makes n lookups.
                MstBaseUnitData CheckProduct = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);

                // Only products whose IsSerialNoProduct value equals the integer of SERIALNO,
                // COMBINATION or REVISEDBARCODE are emitted; any other value skips the row.
                if (CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SERIALNO)) || CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.COMBINATION)) || CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.REVISEDBARCODE)))
                {
                    // Location, branch and bin come from the header rather than the row. Most
                    // classification, pricing and discount attributes are fixed at 0 or empty.
                    XElement EleBodyData = new XElement("ProductsBarcodeData",
                                       new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                       new XAttribute("RNo", rNo), new XAttribute("RefRowNo", rNo),
                                       new XAttribute("Barcode", bodyData.LineInfo), new XAttribute("PendingId", 0), new XAttribute("ProductId", bodyData.Product.Id),
                                       new XAttribute("BatchId", 0), new XAttribute("ColorId", bodyData.Color.Id), new XAttribute("SizeId", bodyData.Size.Id),
                                       new XAttribute("BrandId", 0), new XAttribute("CategoryId", 0), new XAttribute("SubCategoryId", 0),
                                       new XAttribute("TypeId", 0), new XAttribute("SubTypeId", 0), new XAttribute("StyleId", 0), new XAttribute("VariantId", 0),
                                       new XAttribute("Qty", bodyData.Qty), new XAttribute("Rate", bodyData.Rate),
                                       new XAttribute("Margin", 0), new XAttribute("StyleNo", string.Empty), new XAttribute("SalesRate", 0), new XAttribute("LocationId", _headerData.Location.Id),
                                       new XAttribute("SDiscRate", 0), new XAttribute("DiscRate", 0),
                                       new XAttribute("AddlCommissionRate", bodyData.AddlCommissionRate), new XAttribute("PartNo2", string.Empty),
                                       new XAttribute("BranchId", _headerData.Branch.Id), new XAttribute("BinId", _headerData.StorageBin.Id));

                    xEleAccountingBarcodes.Add(EleBodyData);
                }
            }

            return xEleAccountingBarcodes;
        }

        /// <summary>
        /// Uses the same row selection and numbering as
        /// GetProductsBarcodeDataXElementRowWiseForSalesReturn. The rows are built by
        /// VoucherDataHelper under an AccountingBarcodes root, and they carry the row's own brand,
        /// category, currency and exchange-rate data.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice()
        {
            VoucherDataHelper vDH = new VoucherDataHelper();
            XElement xEleAccountingBarcodes = new XElement("AccountingBarcodes");
            int rNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                rNo += 1;

                MstBaseUnitData CheckProduct = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);

                if (CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SERIALNO)) || CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.COMBINATION)) || CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.REVISEDBARCODE)))
                {
                    // rNo is passed as both the row number and the reference row number, and the
                    // body row's ConsignmentNo and PartNo2 go into the slots that the sales
                    // builder below fills with the planning pending id and the sales order id.
                    XElement xEleData = vDH.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, rNo,
                                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.LineInfo, bodyData.Product.Id,
                                            bodyData.Color.Id, bodyData.Size.Id, bodyData.Brand.Id, bodyData.Category.Id, bodyData.SubCategory.Id,
                                            0, bodyData.Qty, 0, bodyData.Rate, bodyData.ConsignmentNo, bodyData.PartNo2, bodyData.PRate,
                                            bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, bodyData.SalesRate,
                                            bodyData.CurrencyId, bodyData.ExchangeRate, string.Empty, 0, 0, 0, 0, 0, 0, 0, 0, string.Empty, 0, 0, 0);

                    xEleAccountingBarcodes.Add(xEleData);
                }
            }

            return xEleAccountingBarcodes;
        }

        /// <summary>
        /// Always returns exactly one MultiCurrencyHeaderData row, taken from the header's
        /// currency, exchange-rate type and exchange rate.
        /// </summary>
        public XElement GetMultiCurrencyHeaderDataXElement()
        {
            XElement xEleBnums = new XElement("MultiCurrencyHeader");
            XElement xEleData = new XElement("MultiCurrencyHeaderData",
                                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                    new XAttribute("CurrencyId", _headerData.Currency.Id), new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                    new XAttribute("ExchangeRate", _headerData.ExchangeRate));

            xEleBnums.Add(xEleData);
            return xEleBnums;
        }

        /// <summary>
        /// Returns an empty VoucherDocuments element unless at least one of the three attachment
        /// paths is set. Otherwise it writes one row with all three paths, using an empty string
        /// for any path that is not set.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement xEleVchDocuments = new XElement("VoucherDocuments");
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // The base directory's length decides how many leading characters are cut from
                // each path. Which characters are cut is not checked, so a path must be at least
                // that long, or String.Remove throws ArgumentOutOfRangeException.
                string startupPath = AppDomain.CurrentDomain.BaseDirectory;

                string documentPath1 = string.Empty, documentPath2 = string.Empty, documentPath3 = string.Empty;

                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // For example, with a base directory of 10 characters, a stored path of
                    // "<10-char base>Docs\a.pdf" becomes "Docs\a.pdf".
                    documentPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, startupPath.Length);
                }

                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    documentPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, startupPath.Length);
                }

                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    documentPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, startupPath.Length);
                }

                // The DocumentPhoto attributes are always written empty; only the trimmed paths
                // are kept.
                XElement xEleData = new XElement("VoucherDocumentsData",
                                                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                new XAttribute("DocumentPath1", documentPath1), new XAttribute("DocumentPhoto1", string.Empty),
                                                new XAttribute("DocumentPath2", documentPath2), new XAttribute("DocumentPhoto2", string.Empty),
                                                new XAttribute("DocumentPath3", documentPath3), new XAttribute("DocumentPhoto3", string.Empty));

                xEleVchDocuments.Add(xEleData);
            }
            return xEleVchDocuments;

        }

        /// <summary>
        /// Writes the per-row foreign-currency amounts (GMD, assessable value, gross, discount,
        /// VAT, net) for body rows with a positive quantity.
        /// </summary>
        public XElement GetMultiCurrencyBodyDataXElementForSRAgainstInvoice()
        {
            XElement xEleAccountCurrency = new XElement("MultiCurrencyBody");
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Qty > 0)
                {
                    // rNo counts only the rows with Qty > 0, but it is compared with the full row
                    // count. With three rows of Qty 5, 0 and 2, both positive rows are written as
                    // RNo 1 and 2. If all three rows are positive, the third gets rNo 3, which is
                    // not below 3, so it is dropped.
                    rNo += 1;

                    if (rNo < _bodyDataSource.Count)
                    {
                        XElement eleBodyData = new XElement("MultiCurrencyBodyData",
                                                new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo), new XAttribute("GrossMinusDiscInCC", bodyData.GMDInCC),
                                                new XAttribute("AssValInCC", bodyData.AssValInCC), new XAttribute("GrossInCC", bodyData.GrossInCC),
                                                new XAttribute("DiscInCC", bodyData.DiscInCC),
                                                new XAttribute("VATInCC", bodyData.VATInCC), new XAttribute("NetInCC", bodyData.NetInCC));

                        xEleAccountCurrency.Add(eleBodyData);
                    }
                }
            }
            return xEleAccountCurrency;
        }
        /// <summary>
        /// Creates a single trip-sheet pending row for the whole voucher. Its value is the footer
        /// quantity, and it points at the header's transit bin.
        /// </summary>
        public XElement GetPendingDataXElementForTripSheet()
        {
            XElement xEleFC = new XElement("Pending");
            // _pendingId is shared state: each call of this method or of
            // GetPendingDataXElementForLoadSheet takes the next id. If both are built for one
            // voucher, they get consecutive ids.
            _pendingId += 1;
            XElement xEleData = new XElement("PendingData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                    new XAttribute("PendingId", _pendingId), new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.TRIP_SHEET)), new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Executive.Id), new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _footerData.Qty), new XAttribute("PendingToBranchId", _headerData.TransitBin.Id));

            xEleFC.Add(xEleData);
            return xEleFC;
        }

        /// <summary>
        /// Creates a single load-sheet pending row whose value is the sum of QtyInBase over the
        /// selected rows (Select equal to 1). It points at the header's storage bin.
        /// </summary>
        public XElement GetPendingDataXElementForLoadSheet()
        {
            XElement xEleFC = new XElement("Pending");
            _pendingId += 1;
            // If no row is selected, the list is empty and the pending value becomes 0; the row is
            // still written.
            List<ProductionFENTAZASalesBodyData> bodyDataForPendingId = _bodyDataSource.Where(x => x.Select.Equals(1)).ToList();
            XElement xEleData = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId), new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.LOAD_SHEET)), new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Executive.Id), new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", bodyDataForPendingId.Sum(x => x.QtyInBase)), new XAttribute("PendingToBranchId", _headerData.StorageBin.Id));

            xEleFC.Add(xEleData);
            return xEleFC;
        }
        /// <summary>
        /// Writes a set-off row for each selected body row that still has quantity and is linked to
        /// an earlier pending entry. The row's PendingId is set off by its full QtyInBase.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForLoadSheet()
        {
            XElement xEleFC = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {

                // A row qualifies only when it is selected, has a positive PendingTypeId that is
                // neither TRIP_SHEET nor LOAD_SHEET, and has QtyInBase above 0. Rows that fail any
                // of these tests do not advance rNo.
                if (bodyData.Select == 1 && bodyData.PendingTypeId > 0 && !bodyData.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.TRIP_SHEET))
                    && !bodyData.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.LOAD_SHEET))
                    && bodyData.QtyInBase > 0)
                {
                    rNo += 1;

                    XElement xEleData = new XElement("PendingSetoffData",
                                            new XAttribute("PendingId", bodyData.PendingId),
                                            new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", bodyData.QtyInBase));

                    xEleFC.Add(xEleData);
                }
            }

            return xEleFC;
        }

        /// <summary>
        /// Writes two stock-ledger rows for each body row except the last, and both share the same
        /// rNo.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForTripSheet()
        {
            XElement xEleSL = new XElement("StockLedger");
            int rNo = 0;

            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                // With three body rows, only rows 1 and 2 are processed, which gives four ledger
                // rows numbered 1, 1, 2, 2.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo += 1;
                    // In the first entry QtyInBase sits in a later quantity slot and is paired
                    // with the storage bin. In the second entry, below, the same quantity sits in
                    // the first quantity slot and is paired with the transit bin. Both entries use
                    // the header's date, branch and location.
                    XElement eleData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                                               _headerData.DateAsString,
                                               _headerData.Branch.Id, _headerData.Location.Id,
                                               bodyData.Product.Id, 0, 0, bodyData.QtyInBase, 0, 0, 0,
                                               _headerData.StorageBin.Id, 0, string.Empty, 0);
                    xEleSL.Add(eleData);

                    XElement eleData2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo,
                                                _headerData.DateAsString,
                                                _headerData.Branch.Id, _headerData.Location.Id,
                                                bodyData.Product.Id, bodyData.QtyInBase, 0, 0, 0, 0, 0,
                                                _headerData.TransitBin.Id, 0, string.Empty, 0);
                    xEleSL.Add(eleData2);
                }
            }
            return xEleSL;
        }

        /// <summary>
        /// Walks the grid three levels deep (body row, size, allocation) and writes one accounting
        /// barcode row for each barcode with positive quantity, for products whose barcode type is
        /// tracked.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper vDH = new VoucherDataHelper();
            XElement xEleAccountingBarcodes = new XElement("AccountingBarcodes");
            int barRNo = 0;
            foreach (ProductionFENTAZASalesBodyData bodyData in _bodyDataSource)
            {
                int sizeNo = 0;
                foreach (ProductsSizeWiseQtyData sizeData in bodyData.SizesDataSource)
                {
                    // sizeNo counts the sizes of the current body row and is compared with that
                    // row's size count. barRNo is shared across all body rows and numbers each
                    // size row.
                    if (sizeNo < bodyData.SizesDataSource.Count)
                    {
                        sizeNo += 1;
                        barRNo += 1;
                        // rNo restarts for each size and counts emitted barcodes across all of
                        // that size's allocations. barRNo has already been advanced for the size,
                        // so it moves on even when the size writes no barcodes.
                        int rNo = 0;
                        foreach (ProductionFENTAZAProductsBalancesData balancesData in sizeData.AllocationDataSource)
                        {
                            // A null or empty BarcodesDataList skips the allocation before the
                            // product master lookup is made.
                            if (balancesData.BarcodesDataList != null && balancesData.BarcodesDataList.Count > 0)
                            {
                                // The lookup is repeated for every allocation that has barcodes,
                                // although it depends only on the body row's product.
                                MstBaseUnitData CheckProduct = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyData.Product.Id);
                                if (CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SERIALNO)) || CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.COMBINATION)) || CheckProduct.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.REVISEDBARCODE)))
                                {
                                    foreach (ProductionFENTAZABarcodesData barcodesData in balancesData.BarcodesDataList)
                                    {
                                        // Barcodes with Qty of 0 or less are skipped and do not
                                        // use up an rNo.
                                        if (barcodesData.Qty > 0)
                                        {
                                            rNo += 1;
                                            // The size comes from the size row rather than the
                                            // body row. The allocation's PlanningPendingId and
                                            // SalesOrderTransId are passed as strings, and the
                                            // currency and exchange rate come from the header.
                                            XElement xEleData = vDH.GetAccountingBarcodesXelementData(_menuItemId, _transId, rNo, barRNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                                                barcodesData.Barcode, bodyData.Product.Id, bodyData.Color.Id, sizeData.Size.Id, bodyData.Brand.Id,
                                                                bodyData.Category.Id, 0, 0, 0, barcodesData.Qty, bodyData.Rate, balancesData.PlanningPendingId.ToString(),
                                                                balancesData.SalesOrderTransId.ToString(), bodyData.PRate, bodyData.RatioWithVAT, bodyData.RatioWithoutVAT, bodyData.SalesRate,
                                                                _headerData.Currency.Id, _headerData.ExchangeRate, string.Empty, 0,
                                                                0, 0, 0, 0, 0, 0, 0, string.Empty, 0, 0, 0);

                                            xEleAccountingBarcodes.Add(xEleData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return xEleAccountingBarcodes;
        }
    }
}
