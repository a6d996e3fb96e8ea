/*
 * Builds the XML fragments that save imported sales invoices and returns (pending balance, ledger
 * rows, accepted/rejected quantities and the header), and copies header fields back from a
 * selected pending row. All of them share the partial class's state: `_headerData`, `_menuItemId`,
 * `_transId`, `_pendingId` and the `lh` lookup helper. The methods depend on each other through
 * that state. The header builder assigns `_headerData.Party`, which the pending builder checks.
 * The ledger builder may assign `_headerData.RoundoffAccount`, which the header builder writes
 * out. The per-line builders take the same `filterList` and number rows 1, 2, 3… in list order.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region Import Methods

        /// <summary>
        /// Writes at most one Receivable pending row, worth the whole list's net total, and only
        /// when the header party's master type is not Creditor, Debtor or Expenses. The list must
        /// be non-empty: the type check itself does not need it, but the row reads
        /// `filterList[0].Party`. `_pendingId` is bumped on every row written, so successive calls
        /// on the same instance get increasing ids.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForSalesReturnsForImportSave(List<SalesInvoicesBodyData> filterList)
        {
            // When the party type check fails, this empty `Pending` element is returned as is.
            XElement xelement = new XElement("Pending");

            // The type check uses `_headerData.Party`, not the lines' party, so the header party
            // must already be set for this list (the header builder sets it).
            PrivoLia.PartyMstData partyMstData = lh.GetPartyMstData(_headerData.Party.Id);
            if (!(partyMstData.BaseData.TypeId.Equals(System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Creditor))
                || partyMstData.BaseData.TypeId.Equals(System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Debtor))
                || partyMstData.BaseData.TypeId.Equals(System.Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Expenses))))
            {
                // Net is rounded to whole units, with halves rounded away from zero, matching the
                // ledger round-off row. Example: nets 100.40 and 50.35 sum to 150.75, stored as
                // 151.
                decimal PartyAmount = Decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
                _pendingId++;
                // `RNo` is fixed at 1 because there is only ever one pending row. `PendingValue`
                // is the absolute value, so a negative net total is still stored as a positive
                // receivable.
                XElement xelement2 = new XElement("PendingData", new object[]
                    {
                        new XAttribute("MenuItemId",_menuItemId),
                        new XAttribute("TransId",_transId),
                        new XAttribute("PendingId",_pendingId),
                        new XAttribute("RNo",1),

                        new XAttribute("PendingTypeId",System.Convert.ToInt32(TalleTor.LandevelEnums.PendingType.Receivable)),
                        new XAttribute("PendingBranchId",_headerData.Branch.Id),
                        new XAttribute("PendingBaseId",filterList[0].Party.Id),
                        new XAttribute("PendingItemId",0),
                        new XAttribute("PendingValue",System.Math.Abs(PartyAmount)),

                        new XAttribute("PendingToBranchId",0),
                    }
                );
                xelement.Add(xelement2);
            }
            return xelement;
        }

        /// <summary>
        /// Emits one or more ledger rows per body line. The first carries the assessable value.
        /// Then there is one row per non-zero tax among ST, Cess, EdCess and SHEdCess, plus a
        /// single VAT-or-CST row. A final round-off row follows if the rounded net differs from the
        /// raw net. Every line amount goes in the helper's credit position with 0 as debit. Each
        /// tax's company-currency amount is that tax times `_headerData.ExchangeRate`. The
        /// assessable row instead uses the line's own `AssValInCC`.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSalesReturnsForImportSave(List<SalesInvoicesBodyData> filterList)
        {
            #region Ledger

            XElement xelement = new XElement("Ledger");

            #region Calc

            // Row number is 1-based per body line, and every ledger row produced for one line
            // shares it, so a line with value plus two taxes writes three rows all numbered with
            // that line's `rNo`.
            int rNo = 0;

            foreach (var item in filterList)
            {
                rNo++;

                // Zero amounts are skipped so no empty ledger rows are posted.
                if (item.AssVal != Decimal.Zero)
                {
                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, item.ContraAccount.Id, 0, item.AssVal, item.LineInfo, 0, 0, item.AssValInCC);
                }

                if (item.ST != Decimal.Zero)
                {
                    #region ST

                    // A tax account id of 0 or less means none was set on the line, so the tax is
                    // posted to the line's contra account instead.
                    long taxAccountId = 0;
                    if (item.STAccountId > 0)
                    {
                        taxAccountId = item.STAccountId;
                    }
                    else
                    {
                        taxAccountId = item.ContraAccount.Id;
                    }

                    // Example: ST 18 at exchange rate 1.5 gives 27 in company currency.
                    decimal amountInCompanyCurrency = (item.ST * _headerData.ExchangeRate);

                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, taxAccountId, 0, item.ST, item.LineInfo, 0, 0, amountInCompanyCurrency);

                    #endregion
                }

                if (item.Cess != Decimal.Zero)
                {
                    #region Cess

                    long taxAccountId = 0;
                    if (item.CessAccountId > 0)
                    {
                        taxAccountId = item.CessAccountId;
                    }
                    else
                    {
                        taxAccountId = item.ContraAccount.Id;
                    }

                    decimal amountInCompanyCurrency = (item.Cess * _headerData.ExchangeRate);

                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, taxAccountId, 0, item.Cess, item.LineInfo, 0, 0, amountInCompanyCurrency);

                    #endregion
                }

                if (item.EdCess != Decimal.Zero)
                {
                    #region EdCess

                    long taxAccountId = 0;
                    if (item.EdCessAccountId > 0)
                    {
                        taxAccountId = item.EdCessAccountId;
                    }
                    else
                    {
                        taxAccountId = item.ContraAccount.Id;
                    }

                    decimal amountInCompanyCurrency = (item.EdCess * _headerData.ExchangeRate);

                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, taxAccountId, 0, item.EdCess, item.LineInfo, 0, 0, amountInCompanyCurrency);

                    #endregion
                }

                if (item.SHEdCess != Decimal.Zero)
                {
                    #region SHEdCess

                    long taxAccountId = 0;
                    if (item.SHEdCessAccountId > 0)
                    {
                        taxAccountId = item.SHEdCessAccountId;
                    }
                    else
                    {
                        taxAccountId = item.ContraAccount.Id;
                    }

                    decimal amountInCompanyCurrency = (item.SHEdCess * _headerData.ExchangeRate);

                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, taxAccountId, 0, item.SHEdCess, item.LineInfo, 0, 0, amountInCompanyCurrency);

                    #endregion
                }

                // VAT and CST share one row. If VAT is non-zero it wins and CST is not posted for
                // that line. CST is used only when VAT is zero.
                if (item.VAT != Decimal.Zero || item.CST != Decimal.Zero)
                {
                    #region VAT | CST

                    decimal amount = 0;
                    decimal amountInCompanyCurrency = 0;

                    long taxAccountId = 0;

                    if (item.VAT != Decimal.Zero)
                    {
                        #region VAT
                        if (item.VATAccountId > 0)
                        {
                            taxAccountId = item.VATAccountId;
                        }
                        else
                        {
                            taxAccountId = item.ContraAccount.Id;
                        }
                        amount = item.VAT;
                        amountInCompanyCurrency = (item.VAT * _headerData.ExchangeRate);
                        #endregion
                    }
                    else
                    {
                        #region CST
                        if (item.CSTAccountId > 0)
                        {
                            taxAccountId = item.CSTAccountId;
                        }
                        else
                        {
                            taxAccountId = item.ContraAccount.Id;
                        }
                        amount = item.CST;
                        amountInCompanyCurrency = (item.CST * _headerData.ExchangeRate);
                        #endregion
                    }

                    VoucherDataHelper vdh = new VoucherDataHelper();
                    vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, rNo, item.DateAsyyyyMMdd, _headerData.Branch.Id, item.Party.Id, taxAccountId, 0, amount, item.LineInfo, 0, 0, amountInCompanyCurrency);

                    #endregion
                }
            }

            #endregion

            #region Roundoff

            // Round-off is the rounded net minus the raw net. Example: raw 150.75 rounds to 151,
            // giving +0.25. Raw 150.40 rounds to 150, giving -0.40.
            decimal netInb = Decimal.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            decimal roundoffAmount = netInb - filterList.Sum(x => x.Net);

            if (roundoffAmount != Decimal.Zero)
            {
                // Round-off routing comes from the logged-in session's general settings rather
                // than from the lines.
                PrivoLia.GeneralSettingsRoundoffSettingsData _roundoffSettingsData = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;

                // A flag value of 1 sends round-off to the dedicated sales round-off account.
                // Otherwise it goes to the first line's contra account. The choice is stored in
                // `_headerData.RoundoffAccount`, which the header builder later writes as
                // `RoundoffAccountId`.
                if (_roundoffSettingsData.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = _roundoffSettingsData.SalesRoundoffAccount.BaseData;
                }
                else
                {
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }

                decimal roundoff_drAmt = 0;
                decimal roundoff_crAmt = 0;
                decimal roundoff_VATamt = 0;
                decimal roundoff_VATamtInCC = 0;

                // The debit or credit side is chosen from the sign of roundoffAmount computed
                // above. Only one of the two amounts is ever non-zero.
                if (roundoffAmount < Decimal.Zero)
                {
                    #region Round Off is minus : Dr

                    // A negative round-off becomes a debit. Its company-currency amount is passed
                    // in the debit-side slot, named `roundoff_VATamt`. Example: -0.40 at rate 2
                    // gives debit 0.40 and 0.80 in company currency.
                    roundoff_drAmt = Math.Abs(roundoffAmount);
                    roundoff_VATamt = Math.Abs(roundoff_drAmt * _headerData.ExchangeRate);

                    #endregion
                }
                else
                {
                    #region Round Off is plus : Cr

                    // A positive round-off becomes a credit. Its company-currency amount is passed
                    // in the credit-side slot, named `roundoff_VATamtInCC`.
                    roundoff_crAmt = roundoffAmount;
                    roundoff_VATamtInCC = Math.Abs(roundoff_crAmt * _headerData.ExchangeRate);
                    #endregion
                }

                VoucherDataHelper vdh = new VoucherDataHelper();
                // The round-off row reuses row number 1 and the first line's date and party, with
                // empty line info. It therefore shares its row number with the first line's rows.
                vdh.AddLedgerDataXElement(xelement, _menuItemId, _transId, 1, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, _headerData.RoundoffAccount.Id, roundoff_drAmt, roundoff_crAmt, string.Empty, 0, roundoff_VATamt, roundoff_VATamtInCC);
            }

            #endregion


            #endregion

            return xelement;
        }

        /// <summary>
        /// Writes one row per body line, numbered 1, 2, 3… in list order, pairing the line's
        /// accepted and rejected quantities with the header's storage bin and rejected bin. The
        /// bins are the same on every row; only the quantities vary. An empty list yields an empty
        /// `AcceptedRejectedInfo` element.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForImport(List<SalesInvoicesBodyData> filterList)
        {
            #region AcceptedRejectedInfo

            XElement xelement = new XElement("AcceptedRejectedInfo");

            #region Calc

            int rNo = 0;

            foreach (var item in filterList)
            {
                rNo++;

                XElement xelement2 = new XElement("AcceptedRejectedInfoData",
                    new object[]
                {
                    new XAttribute("MenuItemId",_menuItemId),
                    new XAttribute("TransId",_transId),
                    new XAttribute("RNo",rNo),

                    new XAttribute("AcceptedBinId",_headerData.StorageBin.Id),
                    new XAttribute("RejectedBinId",_headerData.RejectedBin.Id),
                    new XAttribute("AcceptedQty",item.AcceptedQty),
                    new XAttribute("RejectedQty",item.RejectedQty),
                });
                // Rows are appended in list order, so their `RNo` matches the row numbers used by
                // the ledger builder for the same list.
                xelement.Add(xelement2);
            }

            #endregion

            #endregion

            return xelement;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the single header row for one imported invoice. Date, account and reference bill
        /// number come from the given line; every other value comes from `_headerData`. It first
        /// overwrites `_headerData.Party` with the line's party, so a later pending build sees this
        /// party. Several attributes carry other header fields: `BeatId` holds the damaged bin,
        /// `RouteId` holds the transit bin, and `OrderVNoId` holds the `Inclusive` flag converted
        /// to an integer. `RoundoffAccountId` reflects whatever the ledger builder last assigned.
        /// </summary>
        public XElement GetHeaderDataXElementForSalesInvoicesMultiple(SalesInvoicesBodyData data)
        {
            _headerData.Party = data.Party;

            XElement xelement = new XElement("Header");

            #region Header

            XElement xelement2 = new XElement("HeaderData", new object[]
                {
                    #region Loop

                    new XAttribute("MenuItemId",_menuItemId),
                    new XAttribute("TransId",_transId),

                    new XAttribute("Date",data.DateAsyyyyMMdd),
                    new XAttribute("DueDate",_headerData.DueDateAsyyyyMMdd),
                    
                    new XAttribute("BranchId",_headerData.Branch.Id),

                    new XAttribute("LocationId",_headerData.Location.Id),
                    new XAttribute("WarehouseId",0),

                    new XAttribute("AccountId",data.Party.Id),

                    new XAttribute("ContraAccountId",_headerData.ContraAccount.Id),

                    new XAttribute("VATAccountId",_headerData.VATAccount.Id),
                    new XAttribute("RoundoffAccountId",_headerData.RoundoffAccount.Id),

                    new XAttribute("TaxTypeId",_headerData.TaxType.Id),

                    new XAttribute("PriceListId",_headerData.PriceList.Id),

                    new XAttribute("AgentId",_headerData.Agent.Id),
                    new XAttribute("TransporterId",_headerData.Transporter.Id),
                    
                    new XAttribute("VoucherTypeId",_headerData.VoucherType.Id),
                    new XAttribute("ExecutiveId",_headerData.Executive.Id),
                    new XAttribute("DepartmentId",0),
                    new XAttribute("DivisionId",_headerData.Division.Id),

                    new XAttribute("ProjectId",0),

                    new XAttribute("ProfitCentreId",0),
                    new XAttribute("CostCentreId",0),

                    new XAttribute("AreaId",0),

                    new XAttribute("BeatId",_headerData.DamagedBin.Id),
                    new XAttribute("RouteId",_headerData.TransitBin.Id),

                    new XAttribute("OrderVNoId",Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId",0),


                    new XAttribute("RefBillNo",data.RefBillNo),
                    new XAttribute("RefBillDate",_headerData.RefBillDateAsString),

                    new XAttribute("LRNo",_headerData.LRNo),
                    new XAttribute("LRDate",_headerData.LRDateAsString),

                    new XAttribute("Remarks",_headerData.Remarks),

                    new XAttribute("CSTAccountId",_headerData.CSTAccount.Id),
                    new XAttribute("TaxClassId",_headerData.TaxClass.Id),

                    new XAttribute("ServiceTaxAccountId",_headerData.STAccount.Id),

                    new XAttribute("BEDAccountId",0),
                    new XAttribute("EdCessAccountId",0),
                    new XAttribute("SHEdCessAccountId",0),

                    new XAttribute("Broker",_headerData.Broker),
                    new XAttribute("Waybill",_headerData.Waybill),
                    new XAttribute("Vehicle",_headerData.Vehicle),
                    new XAttribute("Driver",_headerData.Driver),

                    new XAttribute("CurrencyId",_headerData.Currency.Id),
                    new XAttribute("ExchangeRateTypeId",_headerData.ExchangeRateType.Id),
                    new XAttribute("ExchangeRate",_headerData.ExchangeRate),

                    new XAttribute("BinId",_headerData.StorageBin.Id),

                    new XAttribute("BRSStatus",string.Empty),
                    new XAttribute("BRSClearDate",LoginUserSession._defaultDate),
                   
                    #endregion
                });

            // The `Header` wrapper holds exactly this one `HeaderData` child.
            xelement.Add(xelement2);

            #endregion

            return xelement;
        }

        #endregion

        #region Pending - Data Fill

        /// <summary>
        /// Copies header fields from the first child of the pending data, but only when exactly one
        /// pending list was selected. With several selected, the current header is left untouched.
        /// Each field is set only if its attribute exists, so missing attributes keep their current
        /// values. Most ids are resolved against the in-memory lists. The contra account is first
        /// loaded from the database by id, then checked against `ContraAccountList`. Dates use
        /// `Convert.ToDateTime`, which parses with the current culture and throws if the text is
        /// not a date.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)
            {
                List<XElement> row = dataXElement.Elements().ToList();
                if (row != null)
                {
                    // An element with no children leaves the header unchanged.
                    if (row.Count > 0)
                    {
                        if (row[0].Attribute("LocationId") != null) _headerData.Location = lh.GetCommonMstDataByGivenList(row[0].Attribute("LocationId").Value, LocationList);
                        if (row[0].Attribute("BinId") != null) _headerData.StorageBin = lh.GetCommonMstDataByGivenList(row[0].Attribute("BinId").Value, StorageBinList);

                        if (row[0].Attribute("ExchangeRateTypeId") != null) _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(row[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);

                        // The due date comes straight from the row, with no recalculation from the
                        // invoice date.
                        if (row[0].Attribute("DueDate") != null) _headerData.DueDate = System.Convert.ToDateTime(row[0].Attribute("DueDate").Value);

                        if (row[0].Attribute("ContraAccountId") != null)
                        {
                            // Unlike the other ids, the contra account is fetched from the
                            // database first, then checked against the allowed list.
                            PrivoLia.CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(row[0].Attribute("ContraAccountId").Value);
                            _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(data, ContraAccountList);
                        }

                        if (row[0].Attribute("TaxClassId") != null) _headerData.TaxClass = lh.GetCommonMstDataByGivenList(row[0].Attribute("TaxClassId").Value, TaxClassList);

                        if (row[0].Attribute("PriceListId") != null) _headerData.PriceList = lh.GetCommonMstDataByGivenList(row[0].Attribute("PriceListId").Value, PriceListList);

                        if (row[0].Attribute("VoucherTypeId") != null) _headerData.VoucherType = lh.GetCommonMstDataByGivenList(row[0].Attribute("VoucherTypeId").Value, VoucherTypeList);

                        if (row[0].Attribute("AgentId") != null) _headerData.Agent = lh.GetCommonMstDataByGivenList(row[0].Attribute("AgentId").Value, AgentList);
                        if (row[0].Attribute("TransporterId") != null) _headerData.Transporter = lh.GetCommonMstDataByGivenList(row[0].Attribute("TransporterId").Value, TransporterList);

                        if (row[0].Attribute("ExecutiveId") != null) _headerData.Executive = lh.GetCommonMstDataByGivenList(row[0].Attribute("ExecutiveId").Value, ExecutiveList);

                        #region Others (Ref Bill No, Ref Bill Date, Vehicle, Driver, Waybill, LR No, LR Date, Remarks, Broker)

                        // The remaining free-text and date fields are copied verbatim, with no
                        // lookup.
                        if (row[0].Attribute("RefBillNo") != null) _headerData.RefBillNo = row[0].Attribute("RefBillNo").Value;
                        if (row[0].Attribute("RefBillDate") != null) _headerData.RefBillDate = System.Convert.ToDateTime(row[0].Attribute("RefBillDate").Value);

                        if (row[0].Attribute("LRNo") != null) _headerData.LRNo = row[0].Attribute("LRNo").Value;
                        if (row[0].Attribute("LRDate") != null) _headerData.LRDate = System.Convert.ToDateTime(row[0].Attribute("LRDate").Value);

                        if (row[0].Attribute("Broker") != null) _headerData.Broker = row[0].Attribute("Broker").Value;
                        if (row[0].Attribute("WayBill") != null) _headerData.Waybill = row[0].Attribute("WayBill").Value;
                        if (row[0].Attribute("Vehicle") != null) _headerData.Vehicle = row[0].Attribute("Vehicle").Value;
                        if (row[0].Attribute("Driver") != null) _headerData.Driver = row[0].Attribute("Driver").Value;

                        if (row[0].Attribute("Remarks") != null) _headerData.Remarks = row[0].Attribute("Remarks").Value;

                        #endregion
                    }
                }
            }
        }

        #endregion
    }
}
