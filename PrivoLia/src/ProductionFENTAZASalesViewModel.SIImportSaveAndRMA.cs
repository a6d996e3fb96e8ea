/*
 * Builds the XML fragments a sales voucher is saved with (Ledger, StockLedger,
 * AcceptedRejectedInfo and Header), and adds scanned RMA items or a header-selected product to the
 * body grid. The XML builders read the shared _headerData, _footerData, _menuItemId and _transId
 * fields and take the body rows, charges and payments as lists, so each builder turns the same
 * rows into a different element tree. The ledger builder also writes to shared state: it fills
 * empty ST, EdCess and SHEdCess account ids on the body rows and sets _headerData.RoundoffAccount,
 * which the header builder reads, so the header carries that account only if it is built after the
 * ledger. HeaderFillingProcessForPendings works the other way, copying header fields from a
 * pending document's XML into _headerData. The two grid methods either add to an existing matching
 * row or fill the grid's last row and then call AddNewRowToTheDataGridWithHeaderMstValues.
 */
using PrivoLia.TransactionsModel;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;
using TalleTor.FusilEnums;

namespace PrivoLia
{
    /// <summary>
    /// The Production Sales ViewModel is equal to the sales viewmodel.
    /// </summary>
    public partial class ProductionFENTAZASalesViewModel
    {
        #region Public Data Members

        /// <summary>
        /// The list that HeaderFillingProcessForPendings resolves a pending document's TaxClassId
        /// against. It starts empty, so callers must fill it before that lookup can match anything.
        /// </summary>
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        #endregion

        #region Public Methods


        /// <summary>
        /// Returns one Ledger element holding four sections in order: body tax and value lines, one
        /// round-off line, charge and deduction lines, and payment lines. Body amounts go in the
        /// same amount slot that the round-off passes its credit in, and payments go in the debit
        /// slot. The int passed just before the InCC amounts is 0 for body and round-off lines, 1
        /// for charge lines and 2 for payment lines, so it tells the sections apart. filterList
        /// must not be empty when footer charges or payments are non-zero, because their date and
        /// party come from filterList[0].
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSIImportSave(List<ProductionFENTAZASalesBodyData> filterList, List<ChargesDeductionData> chargesDeductionsValidList, List<PaymentsData> paymentsValidList)
        {
            //---------------Body Part---------------
            int i = 0;
            // Every section adds to this one element through
            // VoucherDataHelper.AddLedgerDataXElement, which takes the element as its first
            // argument.
            XElement xele_Ledger = new XElement("Ledger");
            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                // i counts every row, including rows that add no ledger line, so a row's number
                // matches its position in filterList. All ledger lines built from the same row
                // share that number.
                i++;

                // Each amount below is checked on its own, so a single body row can add up to five
                // ledger lines: AssVal, ST, EdCess, SHEdCess and one VAT-or-CST line. Zero amounts
                // are skipped.
                if (data.AssVal != 0)
                {
                    // AssVal already comes with its own company-currency value (AssValInCC). The
                    // tax lines below instead work theirs out as amount times the header exchange
                    // rate.
                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                       _menuItemId,
                                      _transId,
                                      i,
                                      data.DateAsyyyyMMdd,
                                      _headerData.Branch.Id,
                                      data.Party.Id,
                                      data.ContraAccount.Id,
                                      data.AssVal,
                                      0,
                                      data.LineInfo,
                                      0,
                                      data.AssValInCC,
                                      0);
                }

                if (data.ST != 0)
                {
                    // A row without its own ST account posts ST to its contra account.
                    long STAccountId = 0;

                    if (data.STAccountId > 0)
                    {
                        STAccountId = data.STAccountId;
                    }
                    else
                    {
                        // This writes the fallback back into the row, so the row keeps
                        // ContraAccount.Id as its ST account after this call. The EdCess and
                        // SHEdCess blocks do the same. The VAT/CST block only uses a local
                        // variable.
                        data.STAccountId = data.ContraAccount.Id;
                        STAccountId = data.STAccountId;
                    }

                    // Example: ST 18 at exchange rate 1.5 gives 27 in company currency.
                    decimal STInCC = data.ST * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                       _menuItemId,
                                     _transId,
                                     i,
                                     data.DateAsyyyyMMdd,
                                     _headerData.Branch.Id,
                                     data.Party.Id,
                                     STAccountId,
                                     data.ST,
                                     0,
                                     data.LineInfo,
                                     0,
                                     STInCC,
                                     0);
                }

                if (data.EdCess != 0)
                {
                    long EdCessAccountId = 0;

                    if (data.EdCessAccountId > 0)
                    {
                        EdCessAccountId = data.EdCessAccountId;
                    }
                    else
                    {
                        // Like ST, a missing EdCess account is filled from the contra account and
                        // kept on the row.
                        data.EdCessAccountId = data.ContraAccount.Id;
                        EdCessAccountId = data.EdCessAccountId;
                    }

                    decimal EdCessInCC = data.EdCess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                        _menuItemId,
                                   _transId,
                                   i,
                                   data.DateAsyyyyMMdd,
                                    _headerData.Branch.Id,
                                     data.Party.Id,
                                     EdCessAccountId,
                                     data.EdCess,
                                     0,
                                     data.LineInfo,
                                     0,
                                     EdCessInCC,
                                     0);
                }

                if (data.SHEdCess != 0)
                {
                    long SHEDCessAccountId = 0;

                    if (data.SHEdCessAccountId > 0)
                    {
                        SHEDCessAccountId = data.SHEdCessAccountId;
                    }
                    else
                    {
                        // The SHEdCess fallback is also written back into the row.
                        data.SHEdCessAccountId = data.ContraAccount.Id;
                        SHEDCessAccountId = data.SHEdCessAccountId;
                    }

                    decimal SHEDCessInCC = data.SHEdCess * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                       _menuItemId,
                                    _transId,
                                     i,
                                     data.DateAsyyyyMMdd,
                                     _headerData.Branch.Id,
                                     data.Party.Id,
                                     SHEDCessAccountId,
                                     data.SHEdCess,
                                     0,
                                     data.LineInfo,
                                     0,
                                     SHEDCessInCC,
                                     0);
                }

                // Only one payable line is posted per row. When both VAT and CST are non-zero, the
                // VAT branch runs and the CST amount is not posted for that row.
                if (data.VAT != 0 || data.CST != 0)
                {
                    decimal payableAmount = 0;
                    decimal payableAmountInCC = 0;
                    long payableAccountId = 0;

                    // VAT takes priority. CST is used only when VAT is zero.
                    if (data.VAT != 0)
                    {
                        if (data.VATAccountId > 0)
                        {
                            payableAccountId = data.VATAccountId;
                        }
                        else
                        {
                            payableAccountId = data.ContraAccount.Id;
                        }

                        payableAmount = data.VAT;
                        payableAmountInCC = data.VAT * _headerData.ExchangeRate;
                    }
                    else
                    {
                        // Reached only when VAT is zero and CST is not. A missing CST account
                        // falls back to the contra account without changing the row.
                        if (data.CSTAccountId > 0)
                        {
                            payableAccountId = data.CSTAccountId;
                        }
                        else
                        {
                            payableAccountId = data.ContraAccount.Id;
                        }

                        payableAmount = data.CST;
                        payableAmountInCC = data.CST * _headerData.ExchangeRate;
                    }

                    // The account and amounts chosen above go into one ledger line under the same
                    // row number i.
                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                       _menuItemId,
                                    _transId,
                                     i,
                                     data.DateAsyyyyMMdd,
                                     _headerData.Branch.Id,
                                     data.Party.Id,
                                     payableAccountId,
                                     payableAmount,
                                     0,
                                     data.LineInfo,
                                     0,
                                     payableAmountInCC,
                                     0);
                }
            }
            //---------------Body Part---------------

            //---------------Round off Part---------------
            decimal roundNetAmount = Math.Round(filterList.Sum(x => x.Net), 0, MidpointRounding.AwayFromZero);
            // roundoff is the rounded total minus the exact total of Net over all rows. Example:
            // 1234.40 rounds to 1234, giving -0.40; 1234.50 rounds away from zero to 1235, giving
            // +0.50. An empty list sums to 0, so no round-off line is built and filterList[0] is
            // never read.
            decimal roundoff = roundNetAmount - filterList.Sum(x => x.Net);

            if (roundoff != 0)
            {
                // The round-off account is picked from the logged-in session's general settings
                // each time a round-off is needed.
                GeneralSettingsRoundoffSettingsData _generalSettingsData = LoginUserSession._getGeneralSettingsData;
                // When DoNotPostToSaleAccount is 1, the configured sales round-off account is
                // used. Any other value uses the first body row's contra account.
                if (_generalSettingsData.DoNotPostToSaleAccount == 1)
                {
                    _headerData.RoundoffAccount = _generalSettingsData.SalesRoundoffAccount.BaseData;
                }
                else
                {
                    // This sets the shared header field, so the header XML built afterwards
                    // carries the same round-off account.
                    _headerData.RoundoffAccount = filterList[0].ContraAccount;
                }
                decimal debit = 0, credit = 0, debitInCC = 0, creditInCC = 0;

                // A negative round-off (the total was rounded down) goes in the debit slot as its
                // absolute value, and a positive one goes in the credit slot. Example: -0.40 at
                // rate 2 gives debit 0.40 and debitInCC 0.80.
                if (roundoff < 0)
                {
                    debit = Math.Abs(roundoff);
                    debitInCC = Math.Abs(debit * _headerData.ExchangeRate);
                }
                else
                {
                    credit = roundoff;
                    creditInCC = Math.Abs(credit * _headerData.ExchangeRate);
                }

                // The round-off line uses row number 0 and an empty line info, and takes its date
                // and party from the first body row.
                new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                     _menuItemId,
                                 _transId,
                                   0,
                                   filterList[0].DateAsyyyyMMdd,
                                   _headerData.Branch.Id,
                                   filterList[0].Party.Id,
                                   _headerData.RoundoffAccount.Id,
                                   credit,
                                   debit,
                                   string.Empty, 0, creditInCC, debitInCC);
            }
            //---------------Round off Part---------------

            //---------------Charges and Deductions Part---------------
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                // k numbers the charge lines from 1, starting again apart from the body's i.
                // Section code 1 keeps these lines separate from body lines that have the same
                // number.
                int k = 0;

                // The footer totals only decide whether this loop runs. The lines themselves come
                // from chargesDeductionsValidList, so that list must match the footer totals.
                foreach (ChargesDeductionData data in chargesDeductionsValidList)
                {
                    k++;

                    // Unlike body rows, a charge row posts its VAT and its CST separately when
                    // both are non-zero.
                    if (data.VAT != 0)
                    {
                        long VATAccountId = 0;

                        if (data.VATAccountId > 0)
                        {
                            VATAccountId = data.VATAccountId;
                        }
                        else
                        {
                            // A charge without its own VAT account posts VAT to the charge's own
                            // account. The CST block does the same.
                            VATAccountId = data.Account.Id;
                        }

                        // For charge VAT the company-currency amount is the document amount
                        // times the header exchange rate, as for body tax lines.
                        new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                             _menuItemId,
                            _transId,
                           k,
                           filterList[0].DateAsyyyyMMdd,
                           _headerData.Branch.Id,
                           filterList[0].Party.Id,
                          VATAccountId,
                           data.VAT,
                           0,
                           data.LineInfo, 1, data.VAT * _headerData.ExchangeRate, 0);
                    }

                    // CST for a charge works like VAT above, with company-currency amount = CST
                    // times the header exchange rate.
                    if (data.CST != 0)
                    {
                        long CSTAccountId = 0;

                        if (data.CSTAccountId > 0)
                        {
                            CSTAccountId = data.CSTAccountId;
                        }
                        else
                        {
                            CSTAccountId = data.Account.Id;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                     _menuItemId,
                    _transId,
                   k,
                   filterList[0].DateAsyyyyMMdd,
                   _headerData.Branch.Id,
                   filterList[0].Party.Id,
                  CSTAccountId,
                   data.CST,
                   0,
                   data.LineInfo, 1, data.CST * _headerData.ExchangeRate, 0);
                    }

                    // Each charge row always adds its main line, even when the tax lines above
                    // were skipped. Charges go in the credit slot and deductions in the debit
                    // slot, each with its own precomputed company-currency amount.
                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                         _menuItemId,
                                    _transId,
                                      k,
                                      filterList[0].DateAsyyyyMMdd,
                                     _headerData.Branch.Id,
                                      filterList[0].Party.Id,
                                      data.Account.Id,
                                      data.Charges,
                                      data.Deductions,
                                      data.LineInfo, 1, data.ChargesInCC, data.DeductionsInCC);
                }
            }
            //---------------Charges and Deductions Part---------------

            //---------------Payments Part---------------
            if (_footerData.Payments != 0)
            {
                // j numbers the payment lines from 1, and section code 2 marks them as payments.
                int j = 0;

                foreach (PaymentsData data in paymentsValidList)
                {
                    j++;

                    // A payment posts only in the debit slot, with a zero credit, using the
                    // payment's own account and AmountInCC.
                    new VoucherDataHelper().AddLedgerDataXElement(xele_Ledger,
                                      _menuItemId,
                                  _transId,
                                    j,
                                    filterList[0].DateAsyyyyMMdd,
                                    _headerData.Branch.Id,
                                    filterList[0].Party.Id,
                                    data.Account.Id,
                                    0,
                                    data.Amount,
                                    data.LineInfo, 2, 0, data.AmountInCC);
                }
            }
            //---------------Payments Part---------------

            return xele_Ledger;
        }

        /// <summary>
        /// Returns a StockLedger element with stock entries for each body row whose PendingTypeId
        /// is not PendingType.Others. A row can add a second entry for its free quantity.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSIForImportSave(List<ProductionFENTAZASalesBodyData> filterList)
        {
            //---------------Body Part---------------
            XElement xele_StockLedger = new XElement("StockLedger");

            // i counts every row, including skipped ones, so entry numbers follow the row
            // positions in filterList.
            int i = 0;

            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                i++;

                // Rows of pending type Others add no stock entry at all.
                if (data.PendingTypeId != Convert.ToInt32(PendingType.Others))
                {
                    // The two branches differ only in the line-info argument: with RMA enabled the
                    // row's LineInfo (the barcode that AddRMADatatoDataGrid sets) is passed,
                    // otherwise an empty string.
                    if (LoginUserOptions.EnableRMA == true)
                    {
                        XElement xele_Single = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                     _transId,
                                    i,
                                    data.DateAsyyyyMMdd,
                                   _headerData.Branch.Id,
                                   _headerData.Location.Id,
                                   data.Product.Id,
                                    0,
                                    0,
                                   data.QtyInBase,
                                   data.Gross,
                                  data.Size.Id,
                                   data.Color.Id,
                                    _headerData.StorageBin.Id,
                                  0,
                                  data.LineInfo, 0);

                        xele_StockLedger.Add(xele_Single);

                        // Free quantity becomes a separate entry with the same row number and a
                        // value of 0 in the slot where the main entry passes Gross.
                        if (data.FreeQty > 0)//Free Qty
                        {
                            // The free-quantity entry uses the header date, while the main entry
                            // uses the row's own date.
                            XElement xele_Single1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                               _transId,
                              i,
                              _headerData.DateAsyyyyMMdd,
                             _headerData.Branch.Id,
                             _headerData.Location.Id,
                             data.Product.Id,
                              0,
                              0,
                             data.FreeQty,
                             0,
                            data.Size.Id,
                             data.Color.Id,
                              _headerData.StorageBin.Id,
                            0,
                            data.LineInfo, 0);

                            xele_StockLedger.Add(xele_Single1);
                        }
                    }
                    else
                    {
                        // Same main entry as in the RMA branch, but with an empty line info.
                        XElement xele_Single = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                    _transId,
                                   i,
                                   data.DateAsyyyyMMdd,
                                  _headerData.Branch.Id,
                                  _headerData.Location.Id,
                                  data.Product.Id,
                                   0,
                                   0,
                                  data.QtyInBase,
                                  data.Gross,
                                 data.Size.Id,
                                  data.Color.Id,
                                   _headerData.StorageBin.Id,
                                 0,
                                 string.Empty, 0);

                        xele_StockLedger.Add(xele_Single);

                        if (data.FreeQty > 0)//Free Qty
                        {
                            XElement xele_Single1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                               _transId,
                              i,
                              _headerData.DateAsyyyyMMdd,
                             _headerData.Branch.Id,
                             _headerData.Location.Id,
                             data.Product.Id,
                              0,
                              0,
                             data.FreeQty,
                             0,
                            data.Size.Id,
                             data.Color.Id,
                              _headerData.StorageBin.Id,
                            0,
                            string.Empty, 0);

                            xele_StockLedger.Add(xele_Single1);
                        }
                    }
                }
            }

            //---------------Body Part---------------
            return xele_StockLedger;
        }

        /// <summary>
        /// Returns one AcceptedRejectedInfoData element per body row, with no filtering, numbered
        /// from 1 in list order. Each element pairs the row's accepted and rejected quantities with
        /// the header's storage bin and rejected bin.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElementForImport(List<ProductionFENTAZASalesBodyData> filterList)
        {
            XElement xele_AcceptedRejectedInfo = new XElement("AcceptedRejectedInfo");

            int i = 0;

            foreach (ProductionFENTAZASalesBodyData data in filterList)
            {
                i++;

                // The bin ids come from the header, so every row in one call shares the same
                // accepted and rejected bins.
                XElement xele_Single = new XElement("AcceptedRejectedInfoData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                  new XAttribute("RNo", i),
                     new XAttribute("AcceptedBinId", _headerData.StorageBin.Id),
                   new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                      new XAttribute("AcceptedQty", data.AcceptedQty),
                        new XAttribute("RejectedQty", data.RejectedQty)
                        );

                xele_AcceptedRejectedInfo.Add(xele_Single);
            }
            return xele_AcceptedRejectedInfo;
        }

        /// <summary>
        /// Builds the Header element for one voucher from a body row. Date, party and RefBillNo
        /// come from that row, and everything else comes from _headerData.
        /// </summary>
        public XElement GetHeaderDataXElementForSalesInvoicesMultiple(ProductionFENTAZASalesBodyData data)
        {
            // Side effect: the header's party is replaced by the row's party, so later uses of
            // _headerData.Party see this row's party.
            _headerData.Party = data.Party;

            XElement xele_Header = new XElement("Header");
            // Some attribute slots carry other values: BeatId holds the damaged bin id, RouteId
            // the transit bin id, and OrderVNoId the Inclusive value converted to int. Code
            // reading this XML back must look under those names. Several ids are always written as
            // 0, and RoundoffAccountId is whatever the ledger builder last set.
            XElement xele_HeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", data.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", _headerData.DamagedBin.Id),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", data.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            xele_Header.Add(xele_HeaderData);

            return xele_Header;
        }

        /// <summary>
        /// Copies header fields from the first child of a pending document's XML into _headerData.
        /// It does this only when exactly one pending list is selected. With any other count, or
        /// with no child elements, _headerData is left unchanged.
        /// </summary>
        public void HeaderFillingProcessForPendings(XElement dataXElement, int selectedPendingListsCount)
        {
            if (selectedPendingListsCount == 1)//More than one we cannot take the Location and VoucherType
            {
                // Only the first child element is read. All header values come from it.
                List<XElement> eleList = dataXElement.Elements().ToList();

                if (eleList != null && eleList.Count > 0)
                {
                    // Location, bin and exchange-rate type ids are matched against the view
                    // model's own lists through lh.GetCommonMstDataByGivenList.
                    _headerData.Location = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("LocationId").Value, LocationList);
                    _headerData.StorageBin = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("BinId").Value, StorageBinList);
                    _headerData.ExchangeRateType = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("ExchangeRateTypeId").Value, ExchangeRateTypeList);
                    // Convert.ToDateTime parses the attribute text with the current culture, and
                    // throws a FormatException if the text is not a date. RefBillDate and LRDate
                    // below are parsed the same way.
                    _headerData.DueDate = Convert.ToDateTime(eleList[0].Attribute("DueDate").Value);

                    // Each Attribute(...).Value here throws a NullReferenceException if that
                    // attribute is missing from the element. Nothing in this method catches it.
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(eleList[0].Attribute("ContraAccountId").Value);//Getting Data to include if it is Inactive
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                    // TaxClassId is resolved against the public TaxClassList, so that list must be
                    // filled before this runs.
                    _headerData.TaxClass = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("TaxClassId").Value, TaxClassList);
                    _headerData.PriceList = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("PriceListId").Value, PriceListList);

                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("VoucherTypeId").Value, VoucherTypeList);
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("AgentId").Value, AgentList);
                    _headerData.Transporter = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("TransporterId").Value, TransporterList);
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(eleList[0].Attribute("ExecutiveId").Value, ExecutiveList);
                    _headerData.RefBillNo = eleList[0].Attribute("RefBillNo").Value;

                    _headerData.RefBillDate = Convert.ToDateTime(eleList[0].Attribute("RefBillDate").Value);
                    _headerData.LRNo = eleList[0].Attribute("LRNo").Value;
                    _headerData.LRDate = Convert.ToDateTime(eleList[0].Attribute("LRDate").Value);
                    _headerData.Broker = eleList[0].Attribute("Broker").Value;

                    // The attribute name is read as "WayBill", while the header builder writes
                    // "Waybill". XML attribute names are case-sensitive.
                    _headerData.Waybill = eleList[0].Attribute("WayBill").Value;
                    _headerData.Vehicle = eleList[0].Attribute("Vehicle").Value;
                    _headerData.Driver = eleList[0].Attribute("Driver").Value;
                    _headerData.Remarks = eleList[0].Attribute("Remarks").Value;
                }
            }
        }

        /// <summary>
        /// Adds a scanned RMA item to the grid. It fills the empty last row, or adds to an existing
        /// row with the same product, unit and barcode. Any exception is shown in an error message,
        /// so a missing attribute or bad number is reported and the scan stops where it failed.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele)
        {
            try
            {
                // The grid's last row is the one a new scan fills. If the grid is empty, this
                // index throws and the catch below shows the error.
                ProductionFENTAZASalesBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];

                if (data != null)
                {
                    CommonMstData _product = new CommonMstData();
                    CommonMstData _unit = new CommonMstData();

                    decimal _Qty = 0;

                    // Each attribute is optional. When it is absent, the product and unit stay as
                    // empty CommonMstData and the quantity stays 0.
                    if (xele.Attribute("ProductId") != null)
                        _product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);

                    if (xele.Attribute("UnitId") != null)
                        _unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);

                    // When both UnitId and Unit are present, the lookup by unit name runs second
                    // and wins.
                    if (xele.Attribute("Unit") != null)
                        _unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                    // This is the quantity limit used for the duplicate check below, not the
                    // amount added. Each scan adds exactly 1.
                    if (xele.Attribute("Qty") != null)
                        _Qty = Convert.ToDecimal(xele.Attribute("Qty").Value);

                    // A product id of 0, from a missing or unknown ProductId, makes the whole scan
                    // do nothing, with no message.
                    if (_product.Id > 0)
                    {
                        MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_product.Id);

                        // The unit falls back to the product's base unit so that the duplicate
                        // match below always compares against a real unit.
                        if (_unit.Id == 0)
                        {
                            _unit = mstBaseUnitData.BaseUnit; //Cannot be empty... So we are filling the Base unit and sending forward
                        }
                        // The barcode match ignores case. If the element has no Barcode attribute,
                        // this line throws, and the catch drops the scan with an error message.
                        var resultFilter = _bodyDataSource.Where(x => x.Product.Id.Equals(_product.Id) && x.Unit.Id.Equals(_unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();

                        // A row that already has this product, unit and barcode is increased in
                        // place, and the last row is left untouched.
                        if (resultFilter != null && resultFilter.Count > 0)
                        {
                            // Serial-number products skip the limit check and are always
                            // increased. Other products are increased only while the row's Qty is
                            // below the scanned Qty.
                            if (!mstBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt64(BarcodeTypeId.SerialNo)))
                            {
                                // Example: scanned Qty 3 and the row has Qty 2, so the row goes to
                                // 3. The next scan finds 3 >= 3 and shows the warning without
                                // changing anything.
                                if (resultFilter[0].Qty >= _Qty)
                                {
                                    DataLibCustomMessageBox CustomMessageBox = new DataLibCustomMessageBox(BrivaVio.MessageType.Warning, "Already scanned or Qty exceeded.");
                                    CustomMessageBox.ShowDialog();
                                    return;
                                }
                            }

                            // Each repeat scan adds one unit. For the ProductionFENTAZABill menu,
                            // the accepted quantity also goes up by one.
                            resultFilter[0].Qty = resultFilter[0].Qty + 1;
                            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ProductionFENTAZABill)))
                                resultFilter[0].AcceptedQty = resultFilter[0].AcceptedQty + 1;

                            _headerData.SerialNo = string.Empty;//Clearing

                            return;
                        }

                        // From here on the scan fills the last row as a new line, copying only the
                        // attributes the element carries.
                        data.Product = _product;

                        if (xele.Attribute("ColorId") != null)
                            data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                        if (xele.Attribute("SizeId") != null)
                            data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                        if (xele.Attribute("BrandId") != null)
                            data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);

                        if (xele.Attribute("CategoryId") != null)
                            data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);

                        if (xele.Attribute("SubCategoryId") != null)
                            data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                        if (xele.Attribute("ConsignmentNo") != null)
                            data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;

                        if (xele.Attribute("PartNo2") != null)
                            data.PartNo2 = xele.Attribute("PartNo2").Value;

                        // The unit is set only when it has a real id, which can still be 0 if the
                        // base-unit lookup returned none.
                        if (_unit.Id > 0)
                            data.Unit = _unit;

                        //we are filling the data here, so that we have a clone of Product details in shortlisted row

                        if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ProductionFENTAZABill))) data.AcceptedQty = 1;

                        // A new line always starts at Qty 1, and AcceptedQty is 1 for the
                        // ProductionFENTAZABill menu, whatever Qty the scan carried.
                        data.Qty = 1;

                        if (xele.Attribute("Rate") != null)
                            data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);

                        if (xele.Attribute("Barcode") != null)
                            data.LineInfo = xele.Attribute("Barcode").Value;

                        if (xele.Attribute("AddlCommissionRate") != null)
                            data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                        if (xele.Attribute("PRate") != null)
                        {
                            data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                        }

                        if (xele.Attribute("SalesRate") != null)
                        {
                            data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            // The SalesRate attribute is written to both SalesRate and SRate.
                            data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                        }

                        if (xele.Attribute("RatioWithVAT") != null)
                        {
                            data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                        }

                        if (xele.Attribute("RatioWithoutVAT") != null)
                        {
                            data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                        }

                        // Called only after the last row is filled, so the new row comes after the
                        // scanned item. The header serial number is cleared on both the new-row
                        // path and the repeat-scan path.
                        AddNewRowToTheDataGridWithHeaderMstValues();
                        _headerData.SerialNo = string.Empty;//Clearing
                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox CustomMessageBox = new DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                CustomMessageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the header's selected product in its base unit. For ProductionFENTAZABill it raises the
        /// accepted quantity; otherwise it raises Qty. The header product is cleared afterwards in
        /// either case.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // Matches on product and the product's base unit only. There is no barcode check here,
            // unlike the RMA scan. The base-unit lookup runs once for each grid row while
            // filtering.
            var resultFilter = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id).BaseUnit.Id)).ToList();

            if (resultFilter != null && resultFilter.Count > 0)
            {
                if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ProductionFENTAZABill))) resultFilter[0].AcceptedQty = resultFilter[0].AcceptedQty + 1;
                else resultFilter[0].Qty = resultFilter[0].Qty + 1;
            }
            else
            {
                // With no matching row, the grid's last row is used. If the grid is empty this
                // index throws, and nothing here catches it.
                ProductionFENTAZASalesBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                // The last row is filled only when its Product is not null. Otherwise nothing is
                // added, but the header product is still cleared below.
                if (data.Product != null)
                {
                    data.Product = _headerData.Product;
                    // For ProductionFENTAZABill a new line gets AcceptedQty raised by one and its
                    // Qty is not set here. For other menus Qty is set to 1.
                    if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.ProductionFENTAZABill))) data.AcceptedQty = data.AcceptedQty + 1;
                    else data.Qty = 1;
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }

            // The header product is cleared on every path, so the next selection starts empty.
            _headerData.Product = null;
        }

        #endregion
    }
}
