/*
 * Turns the sales invoice's in-memory state into XElement fragments, each under its own root
 * element, which the caller can send on to be saved. The body, payment and bills-adjustment
 * methods walk `_bodyDataSource`, `_paymentsDataSource` or `_billsAdjustmentsDataSource`, drop
 * some rows, and number the rest with running counters. They build each record through
 * `VoucherDataHelper` or from literal attributes, stamped with `_menuItemId` and `_transId`.
 * Header values (branch, location, bins, party) come from `_headerData`, and totals come from
 * `_footerData`. The barcode methods look up each product's base-unit data and pass its
 * `IsSerialNoProduct` value to `bvh`; that result decides whether the row appears at all.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Builds one barcode record for each body row whose product passes the barcode-type check,
        /// posted against the header's storage bin. The quantity is `Qty + FreeQty`.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForProformaSales()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("AccountingBarcodes");

            // `RefRowNo` counts every body row, so it points back to the row's position. `RNo`
            // counts only the rows that produce a record, so emitted records are numbered 1, 2, 3
            // with no gaps.
            int RefRowNo = 0;

            int RNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // `RefRowNo` equals the zero-based index of the current item here, so this test
                // passes for every row. With 3 rows it compares 0, 1 and 2 against 3.
                if (RefRowNo < _bodyDataSource.Count)
                {
                    RefRowNo++;
                    // A new helper is created for each row, and each iteration does one master
                    // lookup per product.
                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    // Rows whose product fails the barcode-type check still advance `RefRowNo` but
                    // get no record. The next record's `RefRowNo` therefore jumps past them.
                    if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        RNo++;

                        // The quantity goes in the third of the three quantity arguments after the
                        // two zeros. The reserve-bin variant puts it in the second, and the last
                        // two arguments are fixed at 0.
                        XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, 0, item.Qty + item.FreeQty, item.Rate,
                                                                   item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0, 0);
                        Records.Add(Record);
                    }
                }
            }

            return Records;
        }

        /// <summary>
        /// Same row selection and numbering as the proforma method. The record is posted to the
        /// header's reserve bin instead of its storage bin.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForReserveBin()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("AccountingBarcodes");

            int RefRowNo = 0;

            int RNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                if (RefRowNo < _bodyDataSource.Count)
                {
                    RefRowNo++;
                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        RNo++;

                        // Here `Qty + FreeQty` sits in the second quantity slot and the third is
                        // 0, the reverse of the proforma layout.
                        XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.ReserveBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, item.Qty + item.FreeQty, 0, item.Rate,
                                                                   item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0, 0);
                        Records.Add(Record);
                    }
                }
            }

            return Records;
        }

        /// <summary>
        /// Writes two stock ledger records per row with the same `RNo`. The first carries
        /// `QtyInBase` and `Gross` in the first quantity/value pair against the damaged bin. The
        /// second carries them in the second pair against the storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForStockReplacementInputAndOutput()
        {
            XElement Records = new XElement("StockLedger");

            int RNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // The last body row is never written. With 3 rows, `RNo` is 0 and 1 for the first
                // two (both below 2), and at the third item `RNo` is 2, which fails the test.
                if (RNo < _bodyDataSource.Count - 1)
                {
                    RNo++;

                    // Each helper call constructs its own `VoucherDataHelper`. Line info is passed
                    // as an empty string.
                    XElement Record = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, item.QtyInBase, item.Gross, 0, 0, item.Size.Id, item.Color.Id, _headerData.DamagedBin.Id, 0, string.Empty, 0);

                    XElement Record2 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                        item.Product.Id, 0, 0, item.QtyInBase, item.Gross, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

                    // Both records are appended in this order, so the damaged-bin entry always
                    // comes right before the storage-bin entry for the same row.
                    Records.Add(Record, Record2);
                }
            }

            return Records;
        }

        /// <summary>
        /// Writes one stock ledger record per returned row with positive `Qty`, using `QtyInBase`
        /// and `AssVal` against the storage bin. Rows with zero or negative `Qty` are skipped.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseSRAgainstForInput()
        {
            XElement Records = new XElement("StockLedger");

            int RNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // `RNo` only advances for rows that pass, so the cap limits emitted rows to `Count
                // - 1`, not positions. With rows of `Qty` 0, 2 and 3, the first is skipped and
                // `RNo` stays 0. The second gets 1 and the third gets 2, so the last row is still
                // written.
                if (RNo < _bodyDataSource.Count - 1 && item.Qty > 0)
                {
                    RNo++;

                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    // `&&` checks `EnableRMA` first, so `bvh` is only consulted when that option
                    // is on. Only that branch passes the row's `LineInfo`; otherwise an empty
                    // string is sent. Both branches post the same quantity and value.
                    if (TalleTor.Constants.LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        XElement Record = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id,
                                                                                    item.QtyInBase, item.AssVal, 0, 0, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, item.LineInfo, 0);
                        Records.Add(Record);
                    }
                    else
                    {
                        XElement Record = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id,
                                                                                  item.QtyInBase, item.AssVal, 0, 0, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);
                        Records.Add(Record);
                    }
                }
            }

            return Records;
        }

        /// <summary>
        /// Produces a single `SummaryData` record from the footer totals, whatever the body
        /// contains.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement Records = new XElement("Summary");

            // `EdCess` is the sum of the footer's `EdCess` and `Cess`, and `ServiceTax` takes the
            // footer's `ST`. `BED`, `AddlVAT`, `TDS` and `OtherCosts` are always written as 0.
            XElement Record = new XElement("SummaryData",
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

            Records.Add(Record);

            return Records;
        }

        /// <summary>
        /// One accounts record per payment row, leaving out the last row in the same way as the
        /// stock replacement loop. With 2 payment rows only the first is written.
        /// </summary>
        public XElement GetPaymentsDataXElement()
        {
            XElement Records = new XElement("Accounts");

            int RNo = 0;

            foreach (PaymentsData item in _paymentsDataSource)
            {
                if (RNo < _paymentsDataSource.Count - 1)
                {
                    RNo++;

                    // Uses the class-level `vdh`, not a local helper. `item.Amount` is passed in
                    // two argument positions, and the instrument fields and `AmountInCC` come
                    // straight from the payment row.
                    XElement Record = vdh.GetAccountsDataXElement(_menuItemId, _transId, RNo, _headerData.Party.Id, item.Account.Id, item.Amount, 0, 0, 0, 0, item.Amount, item.Executive.Id, 
                        0, _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, item.LineInfo,string.Empty,0, item.InstrumentType, item.InstrumentNo, item.InstrumentDate, item.InstrumentDetails, 0, 0, item.AmountInCC, 0, 0);

                    Records.Add(Record);
                }
            }

            return Records;
        }

        /// <summary>
        /// Ledger entries for payments, produced only when the footer's payment total is non-zero.
        /// Otherwise the empty `Ledger` element is returned.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSOPayments()
        {
            XElement Records = new XElement("Ledger");

            // A zero total skips every payment row, even rows that carry their own amounts.
            if (_footerData.Payments != 0)
            {
                int RNo = 0;

                foreach (PaymentsData item in _paymentsDataSource)
                {
                    // As in the other payment loop, the last payment row is left out.
                    if (RNo < _paymentsDataSource.Count - 1)
                    {
                        RNo++;

                        // The helper appends into `Records` itself instead of returning a record,
                        // so nothing is added here. The amount goes in the second of the two
                        // amount arguments, and `AmountInCC` is passed at the end.
                        new VoucherDataHelper().AddLedgerDataXElement(Records, _menuItemId, _transId, RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id,
                            item.Account.Id, 0, item.Amount, item.LineInfo, 2, 0, item.AmountInCC);
                    }
                }
            }
            return Records;
        }

        /// <summary>
        /// Reverses loyalty points earned on the invoice. Points are derived from the bill value
        /// and the definition's points-per-amount ratio, and both points and value are written
        /// negated.
        /// </summary>
        public XElement GetLoyalityPointsXElementForSRAgainstInvoice()
        {
            decimal pts = new Decimal();

            XElement Records = new XElement("LoyalityPoints");

            // Requires a card number, and a positive `AmountValue` so the division below cannot
            // divide by zero. Otherwise the empty root element is returned.
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _loyalityPointsDefData.AmountValue > 0)
            {
                // Example: `BillValue` 500, `Points` 2 and `AmountValue` 100 give (500 × 2) / 100
                // = 10, written as `Points` -10 and `Value` -500. Decimal division keeps
                // fractions, so 250 at the same rate gives 5.
                pts = (_footerData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;

                XElement Record = new XElement("LoyalityPointsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CustomerId", _headerData.Party.Id),
                new XAttribute("CardNo", _headerData.CardNo),
                new XAttribute("Points", -pts),
                new XAttribute("Value", -_footerData.BillValue));

                Records.Add(Record);
            }
            return Records;
        }

        /// <summary>
        /// Builds a single redemption record when the invoice has a card number and a positive
        /// `InvRedeemLoyalityPoints`. It writes the footer's available points and the negated
        /// `RevRedeemLoyalityPoints`.
        /// </summary>
        public XElement GetRedemptionLoyalityPointsXElementForSRAgainstInvoice()
        {
            XElement Records = new XElement("LoyalityRedemptionPoints");

            // The condition tests `InvRedeemLoyalityPoints`, while the written record uses
            // `AvailableLoyalityPoints` and `RevRedeemLoyalityPoints`.
            if (!string.IsNullOrEmpty(_headerData.CardNo) && _footerData.InvRedeemLoyalityPoints > 0)
            {
                XElement Record = new XElement("LoyalityRedemptionPointsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CustomerId", _headerData.Party.Id),
                new XAttribute("CardNo", _headerData.CardNo),
                new XAttribute("Points", _footerData.AvailableLoyalityPoints),
                new XAttribute("RedimPoints", -_footerData.RevRedeemLoyalityPoints));

                Records.Add(Record);
            }

            return Records;
        }

        /// <summary>
        /// One record per bill-adjustment row that has a positive adjustment. `RNo` numbers only
        /// those rows, so the kept rows are 1, 2, 3 with no gaps.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement Records = new XElement("BillsAdjusment");
            int RNo = 0;
            foreach (BillsAdjustmentsData item in _billsAdjustmentsDataSource)
            {
                // Rows with a zero or negative `Adjustments` value are dropped without using up a
                // row number.
                if (item.Adjustments > 0)
                {
                    RNo++;
                    // `Adjustments` is written both as `PendingSetoffValue` and as `AmountAdjust`.
                    // `TabId` is always 0.
                    XElement Record = new XElement("BillsAdjusmentData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", RNo),
                                            new XAttribute("PendingSetoffValue", item.Adjustments),
                                            new XAttribute("PendingId", item.PendingId),
                                            new XAttribute("Date", item.Date ),
                                            new XAttribute("VoucherNo", item.VoucherNo),
                                            new XAttribute("AgainstTransId", item.AgainstTransId),
                                            new XAttribute("PendingRaised", item.PendingRaised),
                                            new XAttribute("Balance", item.Balance),
                                            new XAttribute("AmountAdjust", item.Adjustments),
                                            new XAttribute("TabId", 0));
                    Records.Add(Record);
                }
            }
            return Records;
        }

        /// <summary>
        /// Writes one RMA record per serial entry, marked as issued (`IssuedQty` 1, `ReceivedQty`
        /// 0). It covers each body row except the last, and skips rows whose pending type is
        /// `ProductServiceBased`.
        /// </summary>
        public XElement GetProductRMADataXElement()
        {
            XElement Records = new XElement("ProductRMA");
            int RefRowNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // With 3 body rows, `RefRowNo` reaches 2 and the third row is skipped.
                if (RefRowNo < _bodyDataSource.Count - 1)
                {
                    // `RefRowNo` advances before the pending-type test, so skipped service rows
                    // still take a row number. Records keep the body row position.
                    RefRowNo++;
                    // `RNo` restarts at 0 for every body row, numbering serials within that row
                    // only. Two rows with 2 serials each give `RNo` 1, 2, 1, 2.
                    int RNo = 0;
                    if (item.PendingTypeId != Convert.ToInt32(TalleTor.LandevelEnums.PendingType.ProductServiceBased))
                    {
                        foreach (PrivoLia.TransactionsModel.RMAData item2 in item.RMADataSource)
                        {
                            RNo++;
                            XElement Record = new XElement("ProductRMAData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RefRowNo", RefRowNo),
                                                        new XAttribute("RNo", RNo),
                                                        new XAttribute("ProductId", item.Product.Id),
                                                        new XAttribute("SerialNo", item2.SerialNo),
                                                        new XAttribute("ReceivedQty", 0),
                                                        new XAttribute("IssuedQty", 1),
                                                        new XAttribute("AgainstTransId", item2.AgainstTransId));
                            Records.Add(Record);
                        }
                    }                   
                }
            }
            return Records;
        }

        /// <summary>
        /// Sales-return variant that writes each serial as received (`ReceivedQty` 1, `IssuedQty`
        /// 0). It uses only rows with positive `Qty`.
        /// </summary>
        public XElement GetProductRMADataXElementForSalesReturn()
        {
            XElement Records = new XElement("ProductRMA");
            int RefRowNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // `RefRowNo` only advances for rows with positive `Qty`, so the cap is on the
                // count of such rows. With rows of `Qty` 0, 1 and 1, both later rows pass and get
                // `RefRowNo` 1 and 2.
                if (RefRowNo < _bodyDataSource.Count - 1)
                {
                    if (item.Qty > 0)
                    {
                        RefRowNo++;
                        int RNo = 0;
                        foreach (PrivoLia.TransactionsModel.RMAData item2 in item.RMADataSource)
                        {
                            RNo++;
                            XElement Record = new XElement("ProductRMAData",
                                                        new XAttribute("MenuItemId", _menuItemId),
                                                        new XAttribute("TransId", _transId),
                                                        new XAttribute("RefRowNo", RefRowNo),
                                                        new XAttribute("RNo", RNo),
                                                        new XAttribute("ProductId", item.Product.Id),
                                                        new XAttribute("SerialNo", item2.SerialNo),
                                                        new XAttribute("ReceivedQty", 1),
                                                        new XAttribute("IssuedQty", 0),
                                                        new XAttribute("AgainstTransId", item2.AgainstTransId));
                            Records.Add(Record);
                        }
                    }
                }
            }
            return Records;
        }

        /// <summary>
        /// Barcode records for a return against an invoice. Only rows with positive `Qty` count,
        /// and `RefRowNo` numbers those rows. Rows not added from the add-products window give one
        /// record keyed by their line info. Rows from that window give one record per serial entry.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("AccountingBarcodes");

            int RefRowNo = 0;

            int RNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // Rows with zero or negative quantity get no record and do not advance `RefRowNo`.
                if (item.Qty > 0)
                {
                    if (!item.FromAddProductsWindow)
                    {
                        RefRowNo++;
                        PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                        PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                        if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                        {
                            // `RefRowNo` is passed as both the record number and the reference
                            // row, and the full `Qty` (without free quantity) goes in the second
                            // quantity slot. `SchemeQty` and `BSchemeDiscRate` fill the last two
                            // arguments.
                            XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RefRowNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, item.Qty, 0, item.Rate,
                                                                   item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.BSchemeDiscRate);
                            Records.Add(Record);
                        }
                    }
                    else
                    {
                        // The separate `RNo` counter is only used by this branch. It runs across
                        // all window-added rows without resetting per row.
                        RefRowNo++;
                        PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                        PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                        if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                        {
                            foreach (PrivoLia.TransactionsModel.RMAData item2 in item.RMADataSource)
                            {
                                RNo++;
                                // The serial number takes the place of line info, and the quantity
                                // comes from `GetRMAQty`. This branch reads `Currency.Id` rather
                                // than `CurrencyId`, and passes 0 where the other branch passes
                                // `UPLUG`.
                                XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item2.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, GetRMAQty(item.IsUnique, item.Qty, item.Product), 0, item.Rate,
                                                                    item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.Currency.Id, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, 0, item.SchemeQty, item.BSchemeDiscRate);
                                Records.Add(Record);
                            }
                        }
                    }
                }
            }

            return Records;
        }

        /// <summary>
        /// One barcode record per serial entry of every row that passes the barcode check. Rows
        /// without serial entries produce nothing.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("AccountingBarcodes");

            int RefRowNo = 0;

            int RNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // As in the proforma method, this guard passes for every row because `RefRowNo`
                // equals the current index.
                if (RefRowNo < _bodyDataSource.Count)
                {
                    RefRowNo++;
                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        // Both a null list and an empty list are skipped here, so the loop below
                        // never runs on a null list.
                        if (item.RMADataSource != null && item.RMADataSource.Count > 0)
                        {
                            decimal displayQty = new Decimal();

                            // Rows flagged unique post 1 per serial. Other rows post their full
                            // `Qty` on every serial record, so a row with `Qty` 5 and 2 serials
                            // writes 5 twice.
                            if (item.IsUnique.Equals(1))
                            {
                                displayQty = 1;
                            }
                            else
                                displayQty = item.Qty;

                            foreach (PrivoLia.TransactionsModel.RMAData item2 in item.RMADataSource)
                            {
                                RNo++;

                                XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item2.SerialNo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0,
                                    displayQty, 0, item.Rate,
                                                                   item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, item.SchemeQty, item.BSchemeDiscRate);
                                Records.Add(Record);
                            }
                        }
                    }
                }
            }

            return Records;
        }

        /// <summary>
        /// Chooses the quantity for one serial record. Non-unique products always return `qty`.
        /// Unique products return `qty` when the batch barcode-type check passes, and 1 otherwise.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, PrivoLia.CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                // This lookup runs only for unique products, repeating the per-row master lookup
                // the caller already made.
                PrivoLia.MstBaseUnitData data1 = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);

                // Example: `isUnique` 1 and `qty` 4 return 4 if the batch check passes, and 1 if
                // it fails.
                if (bvh.ValidationForBatchBarcodeTypes(data1.IsSerialNoProduct))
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
        /// Delivery-return barcode records for body rows with positive `Qty`, posted against the
        /// storage bin. `RefRowNo` serves as both record number and reference row.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForDeliveryReturn()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("AccountingBarcodes");

            int RefRowNo = 0;

            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                // `RefRowNo` advances only here, so skipped rows leave no gaps in the numbering.
                if (item.Qty > 0)
                {
                    RefRowNo++;
                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        // Only `Qty` is posted; unlike the proforma and reserve-bin methods, free
                        // quantity is not added.
                        XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RefRowNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, item.Qty, 0, item.Rate,
                                                                   item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, item.Type.Id, item.SubType.Id, item.Style.Id, item.Variant.Id, item.MarginPercentage, item.SaleDiscPercentage, item.Rack.Id, item.StyleNo, item.UPLUG, 0, 0);
                        Records.Add(Record);
                    }
                }
            }

            return Records;
        }

        /// <summary>
        /// Same as the delivery-return method but over the caller-supplied `filterList` instead of
        /// `_bodyDataSource`. An empty list returns an empty `AccountingBarcodes` element.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForDeliveryReturnImport(List<SalesInvoicesBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("AccountingBarcodes");

            int RefRowNo = 0;

            foreach (SalesInvoicesBodyData item in filterList)
            {
                if (item.Qty > 0)
                {
                    RefRowNo++;
                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        // Type, sub-type, style, variant, margin percentage and sale discount
                        // percentage are all passed as 0 here, where the other barcode methods
                        // take them from the row.
                        XElement Record = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, RefRowNo, RefRowNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, item.LineInfo, item.Product.Id, item.Color.Id, item.Size.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id, 0, item.Qty, 0, item.Rate,
                                                                   item.ConsignmentNo, item.PartNo2, item.PRate, item.RatioWithVAT, item.RatioWithoutVAT, item.SalesRate, item.CurrencyId, item.ExchangeRate, item.ExpiryDateAsString, item.MRP, 0, 0, 0, 0, 0, 0, item.Rack.Id, item.StyleNo, item.UPLUG, 0, 0);
                        Records.Add(Record);
                    }
                }
            }
            return Records;
        }

        /// <summary>
        /// One barcode-attribute record per serial entry of every row that passes the barcode
        /// check, tagged with the header party. `RefRowNo` is counted but not written into the
        /// records.
        /// </summary>
        public XElement GetProductsBarcodeAttributesDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();

            XElement Records = new XElement("BarcodeAttribute");

            int RefRowNo = 0;
            foreach (SalesInvoicesBodyData item in _bodyDataSource)
            {
                if (RefRowNo < _bodyDataSource.Count)
                {
                    RefRowNo++;
                    PrivoLia.MasterPropertiesHelper rdh = new PrivoLia.MasterPropertiesHelper();

                    PrivoLia.MstBaseUnitData data = rdh.GetMstBaseUnitDataByGivenId(item.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                    {
                        // Every serial of the row receives the same row-level attributes. The last
                        // four arguments are always 0.
                        foreach (PrivoLia.TransactionsModel.RMAData item2 in item.RMADataSource)
                        {
                            XElement Record = vdh.GetBarcodeAttributesXelementData(item2.SerialNo, _headerData.Party.Id, item.Brand.Id, item.Category.Id, item.SubCategory.Id,
                                                                 item.ConsignmentNo, item.PartNo2, item.RatioWithVAT, item.RatioWithoutVAT, item.Currency.Id, item.ExchangeRate, item.ExpiryDateAsString,
                                                                 item.MRP, 0, 0, 0, 0);
                            Records.Add(Record);
                        }
                    }
                }
            }

            return Records;
        }
    }
}
