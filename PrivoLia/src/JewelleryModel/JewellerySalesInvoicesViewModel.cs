/*
 * Turns a jewellery sales invoice, held in shared header, body, footer, payment, adjustment, old
 * gold and credit voucher collections, into LINQ to XML fragments. There is one builder per
 * section: product rows, accounts, summary, ledger, stone details, pending balance, pending
 * setoffs and an authorization pending row. Every builder stamps its rows with _menuItemId and
 * _transId and returns a named root element, which may be empty. The builders share state:
 * building product rows writes row numbers back into the body rows, and both pending builders draw
 * new ids from the _pendingId counter, so the order of calls decides which ids each one gets.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Jewellery;
//----------------------------
using System;
using System.Collections.ObjectModel;
using System.Xml.Linq;
//----------------------------

namespace PrivoLia.JewelleryModel
{
    public partial class JewellerySalesInvoicesViewModel
    {
        /// <summary>
        /// Supplies location, agent, transporter, division, bin, party, branch, date, estimation
        /// flag and old gold account. It and the sub-objects a builder reads must be set before
        /// that builder runs.
        /// </summary>
        public JewellerySalesInvoicesHeaderData _headerData;
        /// <summary>
        /// Read by the product, stone and setoff builders. The product and stone builders stop
        /// after Count - 1 entries, but the setoff builder looks at every row.
        /// </summary>
        public ObservableCollection<JewellerySalesInvoicesBodyData> _bodyDataSource;
        /// <summary>
        /// Footer totals drive the summary, the ledger guards and both pending builders. It also
        /// carries any pending ids already assigned to this invoice.
        /// </summary>
        public JewellerySalesInvoicesSummaryData _footerData;
        /// <summary>
        /// The accounts builder and the ledger builder each write at most Count - 1 of these rows.
        /// </summary>
        public ObservableCollection<PrivoLia.TransactionsModel.PaymentsData> _paymentsDataSource;
        /// <summary>
        /// Only the setoff builder reads these, and only rows whose Adjustments is above zero.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// Only read by the ledger builder, and only when the footer's OldGoldValue is not zero.
        /// </summary>
        public ObservableCollection<OldGoldDetailsBodyData> _oldGoldDataSource;
        /// <summary>
        /// This is the only collection that a builder checks for null before reading it.
        /// </summary>
        public ObservableCollection<PrivoLia.TransactionsModel.AccountingCreditVoucherData> _creditVoucherDataSource;

        /// <summary>
        /// GetPaymentsDataXElement uses this instance to shape each account row. The ledger builder
        /// creates its own helper for each call instead.
        /// </summary>
        private VoucherDataHelper vdh;
        public int _menuItemId;
        public long _transId;
        /// <summary>
        /// GetPendingBalanceDataXElement looks up the invoice party through this helper to learn
        /// its account type.
        /// </summary>
        public ListHelper lh;
        /// <summary>
        /// Running counter for new pending ids. A row without a footer-supplied id increments it
        /// before use, so the seed itself is never emitted: a seed of 10 yields 11, then 12 on the
        /// next such call.
        /// </summary>
        public long _pendingId;

        /// <summary>
        /// Builds one ProductsData row under "Products" for each body row with a positive Qty,
        /// numbering them 1, 2, 3 and so on in list order. The XML uses generic column names, and
        /// several of them carry jewellery values. MRP holds RawWeight, Rate holds Gold, AddlDisc
        /// holds WastageGrams, BEDRate holds MakingCharges and SHEdCess holds StonesWeight.
        /// Whatever reads this XML must map the columns back the same way.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement xeProducts = new XElement("Products");

            int j = 0;

            foreach (JewellerySalesInvoicesBodyData jsibd in _bodyDataSource)
            {
                // The cap counts rows written, not list position. With four rows all having Qty
                // above zero, three are written. If the second row has Qty 0, rows one, three and
                // four are written, because j is still below three when the last row is reached.
                if (j < (_bodyDataSource.Count - 1))
                {
                    // A row with zero or negative Qty is skipped and does not use up a row number.
                    if (jsibd.Qty > 0)
                    {
                        j = j + 1;

                        // The new number is written back into the body row, so code that reads RNo
                        // after this call sees the compacted numbering.
                        jsibd.RNo = j;

                        // Both values start at zero and are always overwritten by one of the two
                        // branches below.
                        decimal edCess = 0.00M;
                        decimal edCessRate = 0.00M;

                        // CST and VAT rows report their Cess values in the EdCess columns. Every
                        // other tax type reports its own EdCess values there.
                        if (jsibd.taxTypeId.Equals(Convert.ToInt32(TaxType.CST)) ||
                            jsibd.taxTypeId.Equals(Convert.ToInt32(TaxType.VAT)))
                        {
                            edCessRate = jsibd.CessRate;
                            edCess = jsibd.Cess;
                        }
                        else
                        {
                            edCessRate = jsibd.EdCessRate;
                            edCess = jsibd.EdCess;
                        }

                        // Ids that this invoice does not use, such as warehouse, department and
                        // route, are written as 0. DueDate and Date3 take today's date from the
                        // local clock in yyyy-MM-dd form, so rebuilding the XML on another day
                        // changes them. Every referenced sub-object, such as Rack, Size and
                        // Executive, must be non-null.
                        XElement xEle = new XElement
                            ("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", j),
                                new XAttribute("PendingId", jsibd.PendingId),
                                new XAttribute("ProductId", jsibd.Product.Id),
                                new XAttribute("ContraAccountId", jsibd.ContraAccount.Id),
                                new XAttribute("UnitId", jsibd.Unit.Id),
                                new XAttribute("Qty", jsibd.Qty),
                                new XAttribute("CF", jsibd.CF),
                                new XAttribute("FreeUnitId", 0),
                                new XAttribute("FreeCF", jsibd.StoneCF),
                                new XAttribute("FreeQty", jsibd.StoneCarat),
                                new XAttribute("MRP", jsibd.RawWeight),
                                new XAttribute("MRPAmount", jsibd.GrossWeight),
                                new XAttribute("Rate", jsibd.Gold),
                                new XAttribute("Gross", jsibd.GoldAmount),
                                new XAttribute("DiscRate", jsibd.DiscRate),
                                new XAttribute("Disc", jsibd.Disc),
                                new XAttribute("AddlDiscRate", jsibd.WastagePercentage),
                                new XAttribute("AddlDisc", jsibd.WastageGrams),
                                new XAttribute("GrossMinusDisc", jsibd.WastageAmount),
                                new XAttribute("AssVal", jsibd.AssVal),
                                new XAttribute("ServiceTaxRate", jsibd.STRate),
                                new XAttribute("ServiceTax", jsibd.ST),
                                new XAttribute("BEDRate", jsibd.MakingCharges),
                                new XAttribute("BED", 0.00),
                                new XAttribute("EdCessRate", edCessRate),
                                new XAttribute("EdCess", edCess),
                                new XAttribute("SHEdCessRate", jsibd.StonesCharges),
                                new XAttribute("SHEdCess", jsibd.StonesWeight),
                                new XAttribute("CSTRate", jsibd.CSTRate),
                                new XAttribute("CST", jsibd.CST),
                                new XAttribute("VATRate", jsibd.VATRate),
                                new XAttribute("VAT", jsibd.VAT),
                                new XAttribute("Net", jsibd.Net),
                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", _headerData.Agent.Id),
                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                new XAttribute("ExecutiveId", jsibd.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", _headerData.Division.Id),
                                new XAttribute("ProjectId", 0),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0),
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("AreaId", 0),
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("LineInfo", jsibd.LineInfo),
                                new XAttribute("SizeId", jsibd.Size.Id),
                                new XAttribute("ColorId", jsibd.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", jsibd.Narration1),
                                new XAttribute("Narration2", jsibd.PartNo2),
                                new XAttribute("Narration3", jsibd.ConsignmentNo),
                                new XAttribute("Narration4", jsibd.Narration4),
                                new XAttribute("Narration5", jsibd.Narration5),
                                new XAttribute("Date1", jsibd.ExpiryDateAsString),
                                new XAttribute("Date2", jsibd.DeliveryDateAsyyyyMMdd),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", jsibd.GrossPlusWstWeight),
                                new XAttribute("CustomsDuty", jsibd.TotalWeight),
                                new XAttribute("AddlDutyRate", jsibd.GrossMinusDisc),
                                new XAttribute("AddlDuty", jsibd.TotalAmount),
                                new XAttribute("TypeId", 0),
                                new XAttribute("SubTypeId", 0),
                                new XAttribute("StyleId", 0),
                                new XAttribute("VariantId", 0),
                                new XAttribute("MarginRate", jsibd.AmountPlusWastageAmount),
                                new XAttribute("SDiscRate", 0.00M),
                                new XAttribute("RackId", jsibd.Rack.Id),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("UPLUG", 0));

                        // Each row is appended in list order, so document order matches the RNo
                        // sequence.
                        xeProducts.Add(xEle);
                    }
                }
            }
            return xeProducts;
        }

        /// <summary>
        /// Builds the "Accounts" element by passing each payment to the helper, numbering rows from
        /// 1 in list order.
        /// </summary>
        public XElement GetPaymentsDataXElement()
        {
            XElement xeProducts = new XElement("Accounts");

            int j = 0;

            foreach (PrivoLia.TransactionsModel.PaymentsData pd in _paymentsDataSource)
            {
                // Every payment advances j, so the last entry is always left out. Three payments
                // give rows 1 and 2.
                if (j < (_paymentsDataSource.Count - 1))
                {
                    j = j + 1;

                    // The payment Amount is passed in two positions, and the instrument type,
                    // number, date and details travel with each row. The party comes from the
                    // header, not from the payment.
                    XElement xEle = vdh.GetAccountsDataXElement(
                                _menuItemId,
                                _transId,
                                j,
                                _headerData.Party.Id,
                                pd.Account.Id,
                                pd.Amount,
                                0.00M,
                                0.00M,
                                0.00M,
                                0.00M,
                                pd.Amount,
                                pd.Executive.Id,
                                0,
                                _headerData.Division.Id,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                0,
                                pd.LineInfo,
                                string.Empty,
                                0.00M,
                                pd.InstrumentType,
                                pd.InstrumentNo,
                                pd.InstrumentDate,
                                pd.InstrumentDetails,
                                0,
                                0,
                                pd.AmountInCC,
                                0,
                                0.00M);
                    xeProducts.Add(xEle);
                }
            }
            return xeProducts;
        }

        /// <summary>
        /// Builds a single SummaryData row in which most amount columns are zero. Only quantity,
        /// service tax, CST, VAT, net, round-off, bill value, adjustments and payments come from
        /// the footer, and OtherCosts carries the old gold value.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement xeSummary = new XElement("Summary");

            XElement xEleSummary = new XElement
                ("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", 0.00M),
                new XAttribute("Disc", 0.00M),
                new XAttribute("AddlDisc", 0.00M),
                new XAttribute("GrossMinusDisc", 0.00M),
                new XAttribute("AssVal", 0.00M),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", 0.00M),
                new XAttribute("EdCess", 0.00M),
                new XAttribute("SHEdCess", 0.00M),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", 0.00M),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", 0.00M),
                new XAttribute("Deductions", 0.00M),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _footerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", _footerData.Adjusted),
                new XAttribute("Payment", _footerData.Payments),
                new XAttribute("Balance", 0.00M),
                new XAttribute("BillDiscRate", 0.00M),
                new XAttribute("BillDisc", 0.00M),
                new XAttribute("TDS", 0.00M),
                new XAttribute("OtherCosts", _footerData.OldGoldValue));

            xeSummary.Add(xEleSummary);

            return xeSummary;
        }

        /// <summary>
        /// Fills more columns than GetSummaryDataXElement does. Gross takes
        /// AmountPlusWastageAmount, AssVal takes GrossWeight, Balance and the bill discount come
        /// from the footer, and OtherCosts carries TotalBillDisc instead of the old gold value.
        /// </summary>
        public XElement GetSummaryDataXElementForSI()
        {
            XElement xeSummary = new XElement("Summary");

            XElement xEleSummary = new XElement
                ("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", _footerData.AmountPlusWastageAmount),
                new XAttribute("Disc", 0.00M),
                new XAttribute("AddlDisc", 0.00M),
                new XAttribute("GrossMinusDisc", 0.00M),
                new XAttribute("AssVal", _footerData.GrossWeight),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", 0.00M),
                new XAttribute("EdCess", _footerData.EdCess),
                new XAttribute("SHEdCess", 0.00M),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", 0.00M),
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
                new XAttribute("TDS", 0.00M),
                new XAttribute("OtherCosts", _footerData.TotalBillDisc));

            xeSummary.Add(xEleSummary);

            return xeSummary;
        }

        /// <summary>
        /// Builds "Ledger" entries for payments and for old gold taken in. Both groups are numbered
        /// from 1, so the same RNo can appear once in each group within one element.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSOPayments()
        {
            XElement xeLedger = new XElement("Ledger");

            // An estimation bill gets an empty Ledger element.
            if (!_headerData.EstimationBill)
            {
                // A zero payment total skips the payment rows even if the payment list holds
                // entries.
                if (_footerData.Payments != 0.00M)
                {
                    int j = 0;

                    foreach (PrivoLia.TransactionsModel.PaymentsData pd in _paymentsDataSource)
                    {
                        if (j < (_paymentsDataSource.Count - 1))
                        {
                            j = j + 1;

                            // The payment amount goes in the position after a zero, and the amount
                            // in CC goes last, alongside the header date, branch and party.
                            new VoucherDataHelper().AddLedgerDataXElement
                                (xeLedger,
                                _menuItemId,
                                _transId,
                                j,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                pd.Account.Id,
                                0.00M,
                                pd.Amount,
                                pd.LineInfo,
                                2,
                                0.00M,
                                pd.AmountInCC);
                        }
                    }
                }

                if (_footerData.OldGoldValue != 0.00M)
                {
                    int j = 0;

                    foreach (OldGoldDetailsBodyData jOGDB in _oldGoldDataSource)
                    {
                        // Here j is incremented before the check, which has the same effect as the
                        // payment loop: three old gold rows give entries 1 and 2.
                        j = j + 1;

                        if (j < (_oldGoldDataSource.Count))
                        {
                            // Every old gold entry posts to the header's OldGoldAccount, with the
                            // row's Net as the amount and Narration1 as the line text.
                            new VoucherDataHelper().AddLedgerDataXElement
                                (xeLedger,
                                _menuItemId,
                                _transId,
                                j,
                                _headerData.DateAsyyyyMMdd,
                                _headerData.Branch.Id,
                                _headerData.Party.Id,
                                _headerData.OldGoldAccount.Id,
                                0.00M,
                                jOGDB.Net,
                                jOGDB.Narration1,
                                2,
                                0.00M,
                                0.00M);
                        }
                    }
                }
            }
            return xeLedger;
        }

        /// <summary>
        /// Emits the stones of each body row as StoneDetailsBodyData, with k numbering stones
        /// within a row and j numbering the body row.
        /// </summary>
        public XElement GetStoneDetailsBodyDataXElement()
        {
            XElement xeStoneDetails = new XElement("StoneDetailsBody");
            int k = 0;
            int j = 0;

            foreach (JewellerySalesInvoicesBodyData jsibd in _bodyDataSource)
            {
                // The body row cap here counts every row, Qty or not, so j can differ from the
                // product RNo. If the first row has Qty 0, the second row is product RNo 1 but
                // Selected 2 here.
                if (j < (_bodyDataSource.Count - 1))
                {
                    j = j + 1;

                    foreach (StoneDeatilsData sd in jsibd.StonesDataSource)
                    {
                        // Each row's own stone list is capped at Count - 1, so a row with three
                        // stones writes two.
                        if (k < (jsibd.StonesDataSource.Count - 1))
                        {
                            k = k + 1;

                            // Selected holds the parent body row's j, and ImagePath holds that
                            // row's LineInfo, which links each stone back to its item.
                            XElement xEle = new XElement
                                ("StoneDetailsBodyData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", k),
                                new XAttribute("Item", sd.Stone.Id),
                                new XAttribute("Weight", sd.StoneWeight),
                                new XAttribute("NetWeight", sd.StoneCarat),
                                new XAttribute("EligiblePercentage", 0.00M),
                                new XAttribute("EligibleAmount", sd.StoneCharge),
                                new XAttribute("AmountGiven", sd.TotalValue),
                                new XAttribute("CurrentRate", sd.StoneCF),
                                new XAttribute("Selected", j),
                                new XAttribute("Interest", 0.00M),
                                new XAttribute("ImagePath", jsibd.LineInfo),
                                new XAttribute("AgainestTransId", 0),
                                new XAttribute("PaidInterest", 0.00M));
                            xeStoneDetails.Add(xEle);
                        }
                    }
                    // Numbering restarts for the next body row, so stone RNo values repeat across
                    // rows.
                    k = 0;
                }
            }
            return xeStoneDetails;
        }

        /// <summary>
        /// Writes at most one PendingData row for the footer's outstanding balance.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement xePendingBalance = new XElement("Pending");

            PartyMstData pmd =
                lh.GetPartyMstData(_headerData.Party.Id);

            // Cash, cash counter and credit card parties never get a pending balance.
            if (!pmd.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.PARTIES_Cash_Account)) &&
                !pmd.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.PARTIES_Cash_Counter_Account)) &&
                !pmd.BaseData.TypeId.Equals(Convert.ToInt32(MstTypeId.PARTIES_CreditCard_Account)))
            {
                if (_footerData.Balance != 0.00M)
                {
                    int pendingTypeId = 0;

                    // A positive balance becomes a sales due, and a negative one becomes a sales
                    // credit note.
                    if (_footerData.Balance > 0.00M)
                    {
                        pendingTypeId = Convert.ToInt32(PendingType.SALES_DUE);
                    }
                    else
                    {
                        pendingTypeId = Convert.ToInt32(PendingType.SALES_Credit_Note);
                    }

                    long pendingId = 0;
                    // An id already set on the footer is reused. Otherwise the shared counter
                    // advances, so each call without one yields a new id.
                    if (_footerData.FooterPendingId == 0)
                    {
                        _pendingId = _pendingId + 1;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;

                    // The value is the absolute balance. A Balance of -250 is written as a credit
                    // note of 250.
                    XElement xEle = new XElement
                        ("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", pendingId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingTypeId),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                        new XAttribute("PendingToBranchId", 0));

                    xePendingBalance.Add(xEle);
                }
            }
            return xePendingBalance;
        }

        /// <summary>
        /// Collects setoffs from three sources: body rows, bill adjustments and credit vouchers.
        /// Each source numbers its rows from 1, so RNo repeats within the element and PendingId
        /// identifies what each row settles.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xePendingSetoff = new XElement("PendingSetoff");
            int j = 0;
            foreach (JewellerySalesInvoicesBodyData jsibd in _bodyDataSource)
            {
                // Only body rows linked to a pending type with a positive QtyInBase set anything
                // off, and the value set off is that QtyInBase.
                if (jsibd.PendingTypeId > 0 && jsibd.QtyInBase > 0)
                {
                    j = j + 1;

                    XElement xEle = new XElement
                        ("PendingSetoffData",
                        new XAttribute("PendingId", jsibd.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", j),
                        new XAttribute("PendingSetoffValue", jsibd.QtyInBase));
                    xePendingSetoff.Add(xEle);
                }
            }

            // Numbering restarts for the adjustments group.
            j = 0;

            foreach (BillsAdjustmentsData bad in _billsAdjustmentsDataSource)
            {
                // Zero or negative adjustments are skipped without using a number.
                if (bad.Adjustments > 0.00M)
                {
                    j = j + 1;

                    XElement xEle = new XElement
                        ("PendingSetoffData",
                        new XAttribute("PendingId", bad.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", j),
                        new XAttribute("PendingSetoffValue", bad.Adjustments));
                        xePendingSetoff.Add(xEle);
                }
            }

            #region ------Credit Voucher---------------
            int k = 0;

            // A null or empty credit voucher list simply adds nothing.
            if (_creditVoucherDataSource != null)
            {
                if (_creditVoucherDataSource.Count > 0)
                {
                    foreach (PrivoLia.TransactionsModel.AccountingCreditVoucherData acd in _creditVoucherDataSource)
                    {
                        // Vouchers without a pending link are skipped, and each one that remains
                        // sets off its full CreditVoucherAmount.
                        if (acd.PendingId > 0)
                        {
                            k = k + 1;
                            XElement xEle = new XElement
                                ("PendingSetoffData",
                                new XAttribute("PendingId", acd.PendingId),
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", k),
                                new XAttribute("PendingSetoffValue", acd.CreditVoucherAmount));
                                xePendingSetoff.Add(xEle);
                        }
                    }
                }
            }
            #endregion

            return xePendingSetoff;
        }

        /// <summary>
        /// Always writes exactly one PendingData row of the given type, valued at the full
        /// BillValue, whatever the party type or balance.
        /// </summary>
        public XElement GetPendingDataXElementForAuthorization(PendingType pendingType)
        {
            XElement xePendingBalance = new XElement("Pending");

                long pendingId = 0;
                // Works like the balance builder but uses FooterPendingIdForAuth. If both builders
                // must mint ids, they share _pendingId: a seed of 5 gives 6 to whichever runs
                // first and 7 to the other.
                if (_footerData.FooterPendingIdForAuth == 0)
                {
                    _pendingId = _pendingId + 1;
                    pendingId = _pendingId;
                }
                else
                    pendingId = _footerData.FooterPendingIdForAuth;

                XElement xEle = new XElement
                    ("PendingData",
                    new XAttribute("PendingId", pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", 1),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Party.Id),
                    new XAttribute("PendingItemId", 0),
                    new XAttribute("PendingValue", _footerData.BillValue),
                    new XAttribute("PendingToBranchId", 0));

                xePendingBalance.Add(xEle);

            return xePendingBalance;
        }
    }
}
