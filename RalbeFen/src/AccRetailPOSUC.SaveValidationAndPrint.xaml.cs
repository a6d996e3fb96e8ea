/*
 * Validates, saves, updates and prints retail point-of-sale bills from a partial user control. The
 * save paths build a "Trans" XElement from view-model data and pass it to a stored-procedure call
 * through dch. A numeric reply becomes the new voucher number in voucherNo, and _voucherSeries and
 * _fmData are updated with it. ValidTransaction runs a fixed chain of checks that gates both
 * SaveMechanism and UpdateMechanism. PrintTransaction saves or updates first, then PrintMechanism
 * passes the view-model collections to a print helper. ImportSaveProcess splits grid rows into one
 * bill per day and party and saves each bill through the import-specific XML builder.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.Windows.Controls;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    public partial class AccRetailPOSUC : System.Windows.Controls.UserControl
    {
        #region save,update,print,Clear, etc methodss

        /// <summary>
        /// Returns true only if at least one bill was built and every bill saved; an empty data
        /// source leaves retVal false. Bills are saved one after another, and the first failure
        /// returns false at once, so earlier bills stay saved and later ones are never tried.
        /// Example: rows for party 5 on day D1 (two rows) and day D2 (one row) form two groups, so
        /// SavingTransactionsProcess runs twice, first with two rows and then with one. Each row
        /// needs a non-null Party and a Date that Convert.ToDateTime accepts, or the grouping
        /// throws.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool retVal = false;
            // Groups the grid rows into one bill per (calendar date, party id) pair. Each group only
            // yields a date and a party reloaded from the database; the group's rows are picked
            // again below.
            IEnumerable<AccountingPOSBodyDataNew> v = _viewModel._bodyDataSource.GroupBy(t => new { Day = Convert.ToDateTime(t.Date).Date, t.Party.Id }).Select(grp =>
              new AccountingPOSBodyDataNew(_viewModel)
              {
                  Date = grp.Key.Day,
                  Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.Id.ToString()),
              });

            List<AccountingPOSBodyDataNew> filterList = v.ToList();
            if (filterList != null && filterList.Count > 0)
            {
                foreach (AccountingPOSBodyDataNew data in filterList)
                {
                    // Picks the rows again by the group key, comparing only the calendar day, so
                    // rows entered at different times on the same day land in the same bill.
                    List<PrivoLia.AccountingPOSBodyDataNew> bodyList = (from x in _viewModel._bodyDataSource
                                                   where Convert.ToDateTime(x.Date).Date.Equals(Convert.ToDateTime(data.Date).Date)
                                                   &&
                                                   x.Party.Id.Equals(data.Party.Id)
                                                   select x).ToList();
                    if (bodyList != null && bodyList.Count>0)
                    {
                        // retVal is overwritten for each bill, so after the loop it reflects the
                        // last bill saved; any earlier failure has already returned.
                        retVal = SavingTransactionsProcess(bodyList);
                        if (!retVal)
                        {
                            return false;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Saves one imported bill. It refreshes the pending id, takes the next transaction id,
        /// builds the import XML and parses the procedure's reply as a voucher number. A
        /// non-numeric reply shows an error and returns false. A numeric reply returns true, but
        /// LastVno and the _fmData last-voucher fields change only when the number is above zero.
        /// No success message is shown here, unlike SaveMechanism.
        /// </summary>
        private bool SavingTransactionsProcess(List<PrivoLia.AccountingPOSBodyDataNew> filterList)
        {
            bool retVal = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            // The next transaction id is the stored id for the branch plus one (stored 41 gives
            // 42). It must be set before GetXElementForSave, which writes _transId into the
            // voucher and charges elements.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            XElement xeData = GetXElementForSave(filterList);
            string resultStr = dch.GetResultFromDataBase(SPName.CallMainDataMigration.ToString(), xeData, TransType.Trans.ToString());
            // voucherNo is a field, so this parse replaces it for every later caller; when the
            // parse fails, TryParse sets it to 0.
            retVal = int.TryParse(resultStr, out voucherNo);
            if (retVal)
            {
                if (voucherNo > 0)
                {
                    _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return retVal;
        }

        /// <summary>
        /// Builds the "Trans" element for one imported bill. The voucher series comes from the
        /// first row's date, party and executive plus the header's branch and voucher type, so the
        /// list must be non-empty and its first row needs a non-null Party and Executive. The
        /// previous _voucherSeries is passed in and replaced by the result.
        /// </summary>
        private XElement GetXElementForSave(List<PrivoLia.AccountingPOSBodyDataNew> filterList)
        {
            XElement xeTrans = new XElement("Trans");
            if(!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.RetailPOS), filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText,
                filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, 
                _viewModel._headerData.VoucherType.VoucherSeriesText,
                string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // voucherNo here still holds the value parsed by the previous save in this session, if
            // there was one.
            XElement xeVoucherData = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.RetailPOS), _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement xeHeaderData = _viewModel.GetHeaderDataXElementForImportSave(filterList);
            XElement xeProductsData = _viewModel.GetProductsDataXElementRowWiseForImporting(filterList);

            // Charges and exchange rows are matched only on the first row's RefBillNo, so every
            // row in the bill is taken to share that RefBillNo.
            List<ChargesDeductionData> chdData = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<AccountingExchangeData> exData = _viewModel._exchangebodyDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            
            // The ledger is built from the charges list as it stands before the extra row below is
            // added, so that row appears only in the charges element.
            XElement xeLedgerData = _viewModel.GetLedgerDataXElementRowWiseForImporting(filterList, chdData,exData);
            XElement xeStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForImporting(filterList);
            XElement xeStockValuationsData = _viewModel.GetStockValuationDataXElementRowWise(filterList);
            XElement xeSummaryData = _viewModel.GetSummaryDataXElementForImporting(filterList);
            XElement xeCollectionData = _viewModel.GetCollectionDataXElement(filterList);
            XElement xeBodyTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElementForImporting(filterList);
            // When more than one charge row matches, one extra row built from the header date, tax
            // class, 0 and "2" is appended before the charges XML. With zero or one matching row
            // nothing is added.
            if (chdData.Count > 1)
                chdData.Add(new ChargesDeductionData(_viewModel._headerData.Date,0,_viewModel._headerData.TaxClass,"2"));
            XElement xeChargesDeductionsData = new VoucherDataHelper().GetChargesDeductionXElement(Convert.ToInt32(MenuItemId.RetailPOS), _viewModel._transId, chdData);
            XElement xeExchangeData = _viewModel.GetExchangeXElementDataForImporting(exData);
            XElement xeGiftVouchers = _viewModel.GetGiftVoucherBarcodesSalesDataXElementRowWise();
            // In edit mode the voucher element is left out of Trans. In all other cases it goes
            // first. Child elements keep the order in which they are added.
            if (editMode)
            {
                xeTrans.Add(xeHeaderData, xeProductsData, xeLedgerData, xeStockLedgerData,
                    xeStockValuationsData,  xeBodyTaxAccountsData, xeSummaryData, xeCollectionData,
                    xeChargesDeductionsData, xeExchangeData, xeGiftVouchers);
            }
            else
            {
                xeTrans.Add(xeVoucherData, xeHeaderData, xeProductsData, xeLedgerData, xeStockLedgerData,
                    xeStockValuationsData,  xeBodyTaxAccountsData, xeSummaryData, xeCollectionData,
                    xeChargesDeductionsData, xeExchangeData, xeGiftVouchers);
            }
            // The barcode-scan element is added only when the RMA option is on, and always last.
            if (LoginUserOptions.EnableRMA)
            {
                XElement xeProductsBarScan = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForImporting(filterList);
                xeTrans.Add(xeProductsBarScan);
            }
            return xeTrans;
        }

        /// <summary>
        /// Returns false when validation fails or the reply is not a number. In that second case no
        /// message is shown here. Any numeric reply returns true, but the success message, PSUser,
        /// the _fmData voucher fields and SMS all need a number above zero. _pendingId is not
        /// refreshed here; PrintTransaction does that before calling this method.
        /// </summary>
        public bool SaveMechanism()
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                // Next transaction id is the branch's stored id plus one, set before the XML that
                // embeds it is built.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement xeData = GetXElementForSave();

                #region Local Call
                string resultStr = dch.GetResultFromDataBase(SPName.CallMainDataMigration.ToString(), xeData, TransType.Trans.ToString());
                retVal = int.TryParse(resultStr, out voucherNo);
                if (retVal)
                {
                    if (voucherNo > 0)
                    {
                        _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                        msh.MessageBox(MessageType.Write, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
                        // This runs after the XML was built and sent, so the saved data does not
                        // carry this PSUser value; only later use of the header, such as printing,
                        // sees it.
                        if (_viewModel._headerData.CopyVNoTransId == 0)
                            _viewModel._headerData.PSUser = LoginUserSession._userName;
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;
                        if (sendSMS)
                        {
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                        }
                    }
                }
                #endregion
            }
            return retVal;
        }

        /// <summary>
        /// Builds the "Trans" element for a normal entry from the header and every row of the view
        /// model, unlike the import overload, which works on a filtered row list. The voucher
        /// series uses the header's date, party and executive, so Party and Executive must be
        /// non-null.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement xeTrans = new XElement("Trans");
            if(!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.RetailPOS), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, 
                string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // The voucher element is built in edit mode too, even though it is not added to Trans
            // then, because CreatedTime below is read from it.
            XElement xeVoucherData = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.RetailPOS), _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            // Reads the CreatedTime attribute of the VoucherData child and keeps only the time as
            // HHmmss; 14:05:09 gives "140509". A missing element or attribute, or a value
            // DateTime.Parse rejects, throws here. The value is set before GetHeaderDataXElement
            // runs, so the header built next sees it if it reads this property.
            _viewModel._headerData.CreatedTime = $"{DateTime.Parse(xeVoucherData.Element("VoucherData").Attribute("CreatedTime").Value):HHmmss}"; ;
            XElement xeHeaderData = _viewModel.GetHeaderDataXElement();
            XElement xeProductsData = _viewModel.GetProductsDataXElementRowWise();
            XElement xePendingBalanceData = _viewModel.GetPendingBalanceDataXElement();
            XElement xePendingSetoffData = _viewModel.GetPendingSetoffDataXElement();
            XElement xeLedgerData = _viewModel.GetLedgerDataXElementRowWise();
            XElement xeStockLedgerData = _viewModel.GetStockLedgerDataXElementRowWise();
            XElement xeStockValuationsData = _viewModel.GetStockValuationDataXElementRowWise();
            // Charges are taken from the whole charges data source, with no RefBillNo filter as in
            // the import path.
            XElement xeChargesDeductionsData = new VoucherDataHelper().GetChargesDeductionXElement(Convert.ToInt32(MenuItemId.RetailPOS), _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement xeSummaryData = _viewModel.GetSummaryDataXElement();
            XElement xeCollectionData = _viewModel.GetCollectionDataXElement();
            XElement xeExchangeData = _viewModel.GetExchangeXElementData();
            XElement xeBodyTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement xeLoyalityPointsData = _viewModel.GetLoyalityPointsXElement();
            XElement xeRedeemLoyalityPointsData = _viewModel.GetRedemptionLoyalityPointsXElement();
            XElement xeCouponSeries = _viewModel.GetCouponsDataXElement();
            XElement xeBillsAdjustments = _viewModel.GetBillsAdjustmentDataXElement();
            XElement xeCopyVoucherData = _viewModel.GetCopyVNoDataXElement();
            XElement xeGiftVouchers = _viewModel.GetGiftVoucherBarcodesSalesDataXElementRowWise();
            // As in the import builder, edit mode leaves out the voucher element; the remaining
            // elements go in the same order in both branches.
            if (editMode)
            {
                xeTrans.Add(xeHeaderData, xeProductsData, xePendingBalanceData,
                    xePendingSetoffData, xeLedgerData, xeStockLedgerData,
                    xeStockValuationsData, xeChargesDeductionsData, xeSummaryData,
                    xeCollectionData, xeExchangeData, xeBodyTaxAccountsData, xeLoyalityPointsData,
                                        xeRedeemLoyalityPointsData, xeCouponSeries, xeBillsAdjustments,
                                        xeCopyVoucherData,xeGiftVouchers);
            }
            else
            {
                xeTrans.Add(xeVoucherData, xeHeaderData, xeProductsData, xePendingBalanceData,
                    xePendingSetoffData, xeLedgerData, xeStockLedgerData,
                    xeStockValuationsData, xeChargesDeductionsData, xeSummaryData,
                    xeCollectionData, xeExchangeData, xeBodyTaxAccountsData, xeLoyalityPointsData,
                                        xeRedeemLoyalityPointsData, xeCouponSeries, xeBillsAdjustments,
                                        xeCopyVoucherData,xeGiftVouchers);
            }
            // In RMA mode Trans always gets three more elements. When schemes are off, the scheme
            // element stays an empty AccountingSchemeBarcodes element, so the element is still
            // present.
            if (LoginUserOptions.EnableRMA)
            {
                var xeAccSchemeProductsData = new XElement("AccountingSchemeBarcodes");
                var xeProductsBarScan = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                if (LoginUserOptions.EnableSchemes)
                    xeAccSchemeProductsData = _viewModel.GetSchemeProductsBarcodeSalesDataXElementRowWise();
                var xeExchangeBarcodesData = _viewModel.GetExchangeProductsBarcodeSalesDataXElementRowWise();
                xeTrans.Add(xeProductsBarScan, xeAccSchemeProductsData, xeExchangeBarcodesData);
            }
            return xeTrans;
        }

        /// <summary>
        /// Edits an existing voucher. After validation, VoucherEditInsertionProcess runs with the
        /// edited series, number and current _transId, then the new XML is sent as an EditTrans.
        /// Success here means an empty or null reply, unlike a save, which expects a number. A
        /// non-empty reply returns false with no message, after the edit-insertion step has already
        /// run. _transId is not recomputed, so it must already hold the edited transaction's id.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool retVal = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.CallMainDataMigrationAfterVE.ToString());
                XElement xeData = GetXElementForSave();
                string resultStr = dch.GetResultFromDataBase(SPName.CallMainDataMigrationAfterAE.ToString(), xeData,
                    TransType.EditTrans.ToString());
                if (string.IsNullOrEmpty(resultStr))
                {
                    _viewModel._menuItemId = Convert.ToInt32(MenuItemId.RetailPOS);
                    // Copies the edited series and number into the fields PrintMechanism reads, so
                    // a print after an update shows the edited voucher number.
                    _voucherSeries = editedVoucherSeries;
                    voucherNo = editedVoucherNo;
                    string vNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    // The BRS details are removed while _transId still holds the edited id; the id
                    // is cleared to 0 only afterwards.
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);
                    retVal = true;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Write, "Transaction '" + vNo + "' updated successfully.");
                    if (sendSMS)
                    {
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first that fails, returning false.
        /// Most failures show a message here. The credit-voucher, rate and exchange-amount checks
        /// show their own messages, because those branches have no else here. Only the stock and
        /// duplicate-product stage can return true.
        /// </summary>
        public bool ValidTransaction()
        {
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                #region Customer Required Fields
                bool BoolHeaderUserRequiredCheckField = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (BoolHeaderUserRequiredCheckField)
                {
                    if (_viewModel.BodyValidation())
                    {
                        // The body row count is passed plus one.
                        bool BoolBodyUserequiredCheckField = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);
                        if (BoolBodyUserequiredCheckField)
                        {
                            #endregion 

                            #region Customer Whether 0 Values
                            if (BillValidation())
                            {
                                #endregion

                                #region Credit Voucher Validation
                                if (BillValueValidationForCreditVoucherAmount())
                                {
                                    #endregion

                                    #region Customer Rate Validation
                                    if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                                    {
                                        #endregion

                                        #region Exchange amount Vlaidation
                                        if (ValidationForExchangeAmount())
                                        {
                                            #endregion

                                            #region Saleproject bodyvalue comparision with collection total
                                            // This failure and a collection failure both show the
                                            // collection message, except that a credit bill with a
                                            // zero balance gets its own warning and returns at
                                            // once.
                                            if (BillValueValidationForExchangeAmount())
                                            {
                                                #endregion

                                                #region Loyality Account Validation
                                                if (ValidationForLoyalityAccount())
                                                {
                                                    #endregion

                                                    #region Collection And Adjustments And GiftVoucherBalance
                                                    if (_viewModel.CollectionValidationForPOS())
                                                    {

                                                        #region Gift Voucher Validation
                                                        if (_viewModel.GiftVouchersAmountValidationForPOS())
                                                        {
                                                            #endregion

                                                            #region Validation For Amount

                                                            if (_viewModel.AmountValidation())
                                                            {
                                                                #endregion

                                                                #region MRP
                                                                if (ValidateMRPOnSalesRate())
                                                                {
                                                                    #endregion

                                                                    #region Duplicated Product Validation

                                                                    #region Stock Validations
                                                                    // Three cases follow when some products would go
                                                                    // below zero stock. With DoNotAllowNegativeStock on,
                                                                    // the list window is shown with true and must return
                                                                    // false for the check to go on. With only warnings
                                                                    // on, the window is shown with false and must return
                                                                    // true. With both options off, nothing matches, and
                                                                    // the method ends at the final return false with no
                                                                    // message.
                                                                    List<NegativeBalancesData> negativeStocklist = _viewModel.DoNotAllowNegativeStockValidation();
                                                                    if (negativeStocklist.Count > 0)
                                                                    {
                                                                        if (LoginUserOptions.DoNotAllowNegativeStock)
                                                                        {
                                                                            if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeStocklist, true))
                                                                            {
                                                                                return false;
                                                                            }
                                                                            else
                                                                            {
                                                                                // The duplicate-product check is the last step in
                                                                                // every path; true from it means the transaction is
                                                                                // valid.
                                                                                if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                {
                                                                                    return true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    msh.MessageBox(MessageType.Write, "Duplicate Products exists in Body, please give another Products.");
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (LoginUserOptions.EnableNegativeStockWarnings)
                                                                            {
                                                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(negativeStocklist, false))
                                                                                {
                                                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                                    {
                                                                                        return true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        msh.MessageBox(MessageType.Write, "Duplicate Products exists in Body, please give another Products.");
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    return false;
                                                                                }
                                                                            }

                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                        {
                                                                            return true;
                                                                        }
                                                                        else
                                                                        {
                                                                            msh.MessageBox(MessageType.Write, "Duplicate Products exists in Body, please give another Products.");
                                                                        }
                                                                    }
                                                                    #endregion
                                                                    #endregion
                                                                }
                                                                else
                                                                {
                                                                    msh.MessageBox(MessageType.Write, "Rate should be greater than or equal to MRP.");
                                                                }
                                                            }
                                                            else
                                                            {
                                                                msh.MessageBox(MessageType.Write, "Bill value should be greater than or equal to adjustments amount.");
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msh.MessageBox(MessageType.Write, "Gift Vouchers Amount Should Not Exceed The Bill Value.");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (_viewModel._summaryData.CreditBill == 1 && _viewModel._summaryData.BalanceTotal == 0)
                                                        {
                                                            msh.MessageBox(MessageType.Warning, "For CreditBill balance should not be zero");
                                                            return false;
                                                        }
                                                        msh.MessageBox(MessageType.Write, "Collection Amount should not be less than Bill Value.");
                                                    }
                                                    #endregion
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.Write, "Please Select Loyality Account.");
                                                }
                                            }
                                            else
                                            {
                                                if (_viewModel._summaryData.CreditBill == 1 && _viewModel._summaryData.BalanceTotal == 0)
                                                {
                                                    msh.MessageBox(MessageType.Warning, "For CreditBill balance should not be zero");
                                                    return false;
                                                }
                                                msh.MessageBox(MessageType.Write, "Collection Amount should not be less than Bill Value.");


                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                msh.MessageBox(MessageType.Write, "Bill Value should be greater than zero.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Write, "Please enter required fields in Body.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Write, "Please enter required fields in Body or fixe the errors in Body");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Write, "Please enter the required Fields in Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Write, "Please enter the required Fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Applies only when VMSR is 1; otherwise it returns true. For each row with a product id
        /// above zero, the base-unit data is loaded and the barcode-type check is run on its
        /// serial-number flag. Only when that check passes and MRP is non-zero must MRP be at most
        /// Rate, and the first failing row returns false. retVal starts false and is set true by
        /// any row with a product, so with VMSR 1 an empty body, or one with no products, returns
        /// false. Example: MRP 100 and Rate 90 fail; Rate 110 passes.
        /// </summary>
        private bool ValidateMRPOnSalesRate()
        {
            bool retVal = false;
            if (_viewModel._summaryData.VMSR == 1)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (AccountingPOSBodyDataNew item in _viewModel._bodyDataSource)
                    {
                        if (item.Product != null && item.Product.Id > 0)
                        {
                            MstBaseUnitData mstBaseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                            if (_viewModel.bvh.ValidationForAllBarcodeTypes(mstBaseUnit.IsSerialNoProduct))
                            {
                                if (item.MRP != 0)
                                {
                                    if (item.MRP <= item.Rate)
                                    {
                                        retVal = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    retVal = true;
                                }
                            }
                            else
                            {
                                retVal = true;
                            }
                        }
                    }
                }
                return retVal;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Complementary bills (IsComplementary 1) pass whatever their value. Any other bill needs
        /// BillValue above zero, so a bill of 0 fails.
        /// </summary>
        private bool BillValidation()
        {
            if (_viewModel._summaryData.IsComplementary == 1)
                return true;
            else if (_viewModel._summaryData.BillValue > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// With no credit voucher amount the check passes. Otherwise BillValue must be above zero,
        /// and the credit amount must not exceed it unless IsRefund is 1. Example: credit 500
        /// against bill 400 fails unless it is a refund, while a bill of 0 fails even for a refund.
        /// Each failure shows its own message.
        /// </summary>
        public bool BillValueValidationForCreditVoucherAmount()
        {
            if (_viewModel._summaryData.CreditVoucherAmount > 0)
            {
                if (_viewModel._summaryData.BillValue > 0)
                {
                    if (_viewModel._summaryData.CreditVoucherAmount <= _viewModel._summaryData.BillValue || _viewModel._summaryData.IsRefund==1)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Write, "Credit Voucher Amount Should be Less than or equals to Bill Value.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Write, "Bill Value Should not be Zero.");
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each enabled option is checked on every row, and the first violation shows its message
        /// and returns false. When all three options are off, the check passes. When at least one
        /// is on and the body is empty, retVal stays false and the method returns false with no
        /// message.
        /// </summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            bool retVal = false;
            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate || LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate || LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (AccountingPOSBodyDataNew item in _viewModel._bodyDataSource)
                    {
                        #region Rate Greater Than or Equal to Min Rate
                        if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
                        {
                            if (item.Rate >= item.MinRate)
                            {
                                retVal = true;
                            }

                            else
                            {
                                msh.MessageBox(MessageType.Write, "Rate should not be smaller than Min Rate.");
                                return false;
                            }
                        }

                        #endregion

                        #region Rate Smaller Than or Equal to Max Rate
                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate)
                        {
                            if (item.Rate <= item.MaxRate)
                            {
                                retVal = true;
                            }

                            else
                            {
                                msh.MessageBox(MessageType.Write, "Rate should not be greater than Max Rate.");
                                return false;
                            }
                        }
                        #endregion

                        #region Rate Smaller Than or Equal to MRP
                        if (LoginUserOptions.DoNotAllowIfRateGreaterThanMRP)
                        {
                            // An MRP of 0 sets no ceiling, so such a row always passes the MRP
                            // check.
                            if (item.MRP == 0 || item.Rate <= item.MRP)
                            {
                                retVal = true;
                            }

                            else
                            {
                                msh.MessageBox(MessageType.Write, "Rate should not be greater than MRP.");
                                return false;
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                return true;
            }
            return retVal;
        }

        /// <summary>
        /// Used only when an exchange amount exists. Net must be above zero, BillValue and
        /// TotalValue must not be negative, and Cash plus Card must cover TotalValue. Example:
        /// TotalValue 1000, Cash 600, Card 300 gives 900, which fails. Nothing is shown here;
        /// ValidTransaction shows the message.
        /// </summary>
        private bool BillValueValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if(_viewModel._summaryData.Net>0 && _viewModel._summaryData.BillValue >= 0) 
                {
                    if (_viewModel._summaryData.TotalValue >= 0)
                    {
                        if (_viewModel._summaryData.Cash + _viewModel._summaryData.Card >= _viewModel._summaryData.TotalValue)
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;//not exchange process case
            }
        }

        /// <summary>
        /// With an exchange amount, Net must be above zero, and the exchange must not exceed
        /// BillValue unless IsRefund is 1. Example: exchange 300 against bill 250 fails for a
        /// non-refund. The zero-bill failure shows the second message.
        /// </summary>
        private bool ValidationForExchangeAmount()
        {
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if (_viewModel._summaryData.ExchangeAmount <= _viewModel._summaryData.BillValue || _viewModel._summaryData.IsRefund == 1)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Write, "Exchange amount should be less than or equal to billvalue.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Write, "BiilValue sholud be grater than zero.");
                    return false;
                }
            }
            else
            {
                return true;//if exchange amt is 0 no validation needed 
            }
        }

        /// <summary>
        /// A loyalty account is required only when loyalty points are on and a redemption value
        /// above zero is entered; then an account id below 1 fails. LoyalityAccount must be
        /// non-null in that case.
        /// </summary>
        private bool ValidationForLoyalityAccount()
        {
            if (LoginUserOptions.EnableLoyalityPoints)
            {
                if (_viewModel._summaryData.RedimValue > 0)
                {
                    if (_viewModel._headerData.LoyalityAccount.Id < 1)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Leaves edit mode first, then clears the view-model values and replaces both before-edit
        /// lists with new empty lists. UpdateSummaryData runs after the clear, so the summary is
        /// recalculated from the emptied data. The last bill details for the Retail POS menu are
        /// then loaded again from the summary table.
        /// </summary>
        public void ClearTransaction()
        {
            editMode = false;
           
            _viewModel.ClearingTheTransactionValues();
            _viewModel.beforeEditingList = new List<AccountingPOSBodyDataNew>();
            _viewModel.beforeEditingExchangeList = new List<AccountingExchangeData>();
            _viewModel.UpdateSummaryData();
            GetLastBillDetailsFromSummaryTable(smh.GetLastBillDetailsFromSummaryTableXElement(Convert.ToInt32(MenuItemId.RetailPOS)));
        }

        /// <summary>
        /// Only rebuilds the LastVno text from the last voucher series and number kept in _fmData.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
        }

        #region Print Methods
        /// <summary>
        /// Saves a new bill or updates an edited one, and prints only if that succeeds. A failed
        /// print still returns false even though the data is already saved. After an update,
        /// editMode is cleared before printing, so this path with variation 1 never loads the
        /// copy-voucher details in PrintMechanism.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool retVal = false;
            if (!editMode)
            {
                if (SaveMechanism())
                {
                    retVal = PrintMechanism(1);
                }
            }
            else
            {
                if (UpdateMechanism(true))
                {
                    editMode = false;
                    retVal = PrintMechanism(1);
                }
            }
            return retVal;
        }
        /// <summary>
        /// Each call removes one row from the charges list and one from the coupons list when they
        /// are non-empty, so this must run once per print. On a successful print the form is
        /// refreshed.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            #region DataSource Remove last empty row

            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            if (_viewModel._couponsDataSource.Count > 0)
                _viewModel._couponsDataSource.RemoveAt(_viewModel._couponsDataSource.Count - 1);

            #endregion

            // Copy-voucher details are loaded for variation 2, or when still in edit mode.
            if (printVariation == 2 || editMode)
                GetCopyVoucherDetailedDataForReprint();
            List<PrintingDataObjects> dataList = new List<PrintingDataObjects>();
            // Sources are passed by name to the print helper. "POS" and "Body1" both point to the
            // same body collection.
            dataList.Add(new PrintingDataObjects { Name = "POS", ObjList = _viewModel._bodyDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Exchange", ObjList = _viewModel._exchangebodyDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Coupons", ObjList = _viewModel._couponsDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Credit Vouchers", ObjList = _viewModel._creditVoucherDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Copy Vouchers", ObjList = _viewModel._copyVNoDataSource });
            dataList.Add(new PrintingDataObjects { Name = "Copy Voucher Details", ObjList = _viewModel._mCPVNObodyDataSource });

            bool retVal = false;
            // The header gets the voucher series and number from the last save or update, so the
            // printed bill shows the number just assigned.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            // In email mode the helper gets the formatted voucher number and the party's email
            // address before printing.
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }
            retVal = printHelper.PrintProcess(_viewModel._headerData, dataList, _viewModel._summaryData, true, printVariation);
            if (retVal)
            {
                RefreshTransaction();
            }
            return retVal;
        }
        #endregion
        #endregion
    }
}
