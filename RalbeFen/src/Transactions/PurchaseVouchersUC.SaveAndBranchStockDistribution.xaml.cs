/*
 * Saves a purchase voucher screen to the database, either as one voucher built from the grid or as
 * an import that splits the grid into several vouchers. TransSaveProcess is the entry point: it
 * chooses the single-voucher path (SaveMechanism) or the import path (ImportValidation, then
 * ImportSaveProcess) from the header's Import flag. On the single-voucher path, barcodes are
 * prepared, the body is checked for duplicate barcodes, and bills may be auto-adjusted before the
 * voucher XML is sent. After a successful save it may also post stock transfers to other branches
 * and update rates. The trailing grid row is skipped by most loops here and removed before an
 * import save.
 */
using DevExpress.Xpf.Editors;
using PrivoLia;
using PrivoLia.Constants;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using CheckBarcodeExistsData = TalleTor.DataModel.CheckBarcodeExistsData;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        private int TransSaveProcess()
        {
            // The result is 1 for a successful save and 0 otherwise, because each path converts a
            // bool with Convert.ToInt32. It is not a voucher number. An Import value other than 0
            // or 1 also leaves it at 0.
            int id = 0;
            // Commits any pending grid edit first, so the values being validated and saved include
            // the row the user is still editing.
            dgBodyRowEditEndingProcess(dgBody, null);

            if (_viewModel._headerData.Import == 0)
            {
                id = Convert.ToInt32(SaveMechanism());
            }
            else if (_viewModel._headerData.Import == 1)
            {
                // The import path prepares barcodes and part numbers itself here, because it does
                // not go through SaveMechanism.
                if (LoginUserOptions.EnableRMA)
                {
                    GetBarcodesForAccountModule();
                }

                if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
                {
                    abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                    // Copies the helper's counter back to this control, so later saves continue
                    // numbering from where the helper stopped.
                    pluMaxInstNo = abh.pluMaxInstNo;
                }

                if (ImportValidation())
                {
                    // On success the voucher series display and message use the LastVNo already
                    // stored in the header, because the import save does not set a new number
                    // here.
                    id = Convert.ToInt32(ImportSaveProcess(false));
                    if (id > 0)
                    {
                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                        msh.MessageBox(MessageType.Info, "Transactions saved successfully.");
                    }
                }
            }

            return id;
        }

        private bool SaveMechanism()
        {
            bool savingSuccess = false;

            // Barcodes are added to the body rows before ValidTransaction runs, so validation sees
            // the serials that will actually be saved.
            if (LoginUserOptions.EnableRMA)
            {
                GetBarcodesForAccountModule();
            }

            if (LoginUserOptions.EnableRMA && LoginUserOptions.EnableSM)
            {
                abh.AutoGenerationOfPartNo2ForPurchaseVouchers(_viewModel);
                pluMaxInstNo = abh.pluMaxInstNo;
            }

            if (ValidTransaction())
            {
                // An empty, non-null list means no barcode in the body exists yet. A non-empty
                // list holds the conflicts and sends control to the duplicate handling below.
                List<CheckBarcodeExistsData> barcodesList = ch.OnSaveBarcodeValidationNew(_viewModel._bodyDataSource, 0);

                if (barcodesList != null && barcodesList.Count == 0)
                {
                    // Automatic bill adjustment runs only when the user has not adjusted anything,
                    // that is when the adjustments add up to zero. Any manual adjustments are kept
                    // as entered.
                    if (LoginUserOptions.EnableAutoPurchaseBillsAdjustment)
                    {
                        decimal adjustments = _viewModel._billsAdjustmentsDataSource.Sum(x => x.Adjustments);
                        if (adjustments == 0)
                        {
                            AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled();
                        }
                    }

                    // The new transaction id is the highest id for this branch and user plus one.
                    // For example, a current maximum of 41 gives 42.
                    _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                    XElement outerelement = GetXElementForSave();

                    string result = dch.GetResultFromDataBase(SPName.PurchaseVoucherSave.ToString(), outerelement, TransType.Transactions.ToString());
                    // The procedure returns the new voucher number as text. Only a positive
                    // integer counts as a save, so an empty or non-numeric result reports failure.
                    savingSuccess = int.TryParse(result, out voucherNo) && voucherNo > 0;
                    if (savingSuccess && voucherNo > 0)
                    {
                        // The purchase transaction id is kept here because the branch stock
                        // distribution save below overwrites _viewModel._transId with one id per
                        // transfer. The authorization call must use the purchase's own id.
                        var pvTransId = _viewModel._transId;
                        // Stock transfers to other branches are posted only after the purchase
                        // voucher itself is saved, and each transfer refers back to it through
                        // pvTransId.
                        if (_viewModel._headerData.IsBSD == 1) SaveProcessForBranchStockDistribution();

                        _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                        // Rate updates run before the success message. Any failure inside
                        // UpdateRRP is absorbed there, so it cannot turn a saved voucher into a
                        // failed one.
                        UpdateRRP();
                        msh.MessageBox(MessageType.Info, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);

                        TransAuthHelper tao = new TransAuthHelper();
                        tao.SetAuthorizationStatus(_fmData.MenuItemId, pvTransId, _viewModel._footerData.BillValue, _viewModel._footerData.Qty);

                        vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);

                        // The series and number are remembered on the form data so other screens
                        // or helpers can refer to the voucher just saved.
                        _fmData.LastVoucherSeries = _voucherSeries;
                        _fmData.LastVoucherNo = voucherNo;

                        //SendingSMS Process
                        if (sendSMS)
                        {
                            SMSHelper _smp = new SMSHelper();
                            _smp.SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Check The Entered Values.");
                    }
                }
                else
                {
                    // The result of the retry, if one happens, becomes this call's result. When a
                    // user-entered barcode is among the duplicates, nothing is retried and the
                    // result is false.
                    savingSuccess = ClearDuplicateBarcodes(barcodesList, _viewModel, editMode);
                }
            }
            return savingSuccess;
        }

        /// <summary>
        /// Writes the retail price (RRP) of each saved body row into the rate master. This happens
        /// only when the session approval value is 1 and the "UAT" app setting is positive.
        /// </summary>
        private void UpdateRRP()
        {
            if (LoginUserSession._approval.Equals(1))
            {
                try
                {
                    int flag = new JSONFileGeneration().GetAppConfigValue("UAT");
                    if (flag > 0)
                    {
                        int i = 0;
                        foreach (PurchaseVouchersBodyData item in _viewModel._bodyDataSource)
                        {
                            // The counter lets the loop handle every row except the last one. For
                            // example, with 4 rows only the first 3 are processed. This matches
                            // the trailing row that ImportSaveProcess removes.
                            if (i < _viewModel._bodyDataSource.Count - 1)
                            {
                                i++;
                                MstBaseUnitData bsd = _mph.GetMstBaseUnitDataByGivenId(item.Product.Id);
                                // Only products of the serial-unique barcode type with a positive
                                // RRP get a rate update. All other rows are passed over.
                                if (bsd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialUnique)))
                                {
                                    if (item.RRP > 0)
                                    {
                                        string query = RRPUpdationQuery(item);
                                        GetDataBaseResultHelper dh = new GetDataBaseResultHelper();
                                        // Each qualifying row runs its own query. An exception
                                        // from any row ends the loop and is caught below, so rows
                                        // after it are not updated.
                                        string updation = dh.ExecuteQueryFromDB(query);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

        private string RRPUpdationQuery(PurchaseVouchersBodyData data)
        {
            string query = " declare @Rno int " + Environment.NewLine +
                                " Set @Rno=ISNULL((Select Max(RNo) from dbo.MstRates Where MstId=" + data.Product.Id + "),1) " + Environment.NewLine +
                                " If Not Exists(Select 1 from dbo.MstRates Where MstId=" + data.Product.Id + " and PriceListId=" + _viewModel._headerData.RRPPriceList.Id + " and EffectiveFrom='" + _viewModel._headerData.DateAsyyyyMMdd + "') " + Environment.NewLine +
                                " Begin " + Environment.NewLine +
                                " Insert into dbo.MstRates Values(1119,1119,@Rno," + data.Product.Id + "," + _viewModel._headerData.RRPPriceList.Id + ",'" + _viewModel._headerData.DateAsyyyyMMdd + "', " + data.SalesRate + ",0,0,0," + data.Unit.Id + ",0, " + data.RRP + ",0) " + Environment.NewLine +
                                " End " + Environment.NewLine +
                                " Else If Exists(Select 1 from dbo.MstRates Where MstId=" + data.Product.Id + " and PriceListId=" + _viewModel._headerData.RRPPriceList.Id + " and EffectiveFrom='" + _viewModel._headerData.DateAsyyyyMMdd + "') " + Environment.NewLine +
                                " Begin " + Environment.NewLine +
                                " Update dbo.MstRates Set  Rate=  " + data.SalesRate + ", MaxRate= " + data.RRP + " Where MstId=" + data.Product.Id + " and PriceListId=" + _viewModel._headerData.RRPPriceList.Id + " and EffectiveFrom='" + _viewModel._headerData.DateAsyyyyMMdd + "' " + Environment.NewLine +
                                " End ";
            return query;
        }

        /// <summary>
        /// Has the helper add barcodes to the view model's body before saving and returns the
        /// helper's validation result. The caller ignores this value.
        /// </summary>
        private bool GetBarcodesForAccountModule()
        {
            bool validationSuccessful = true;

            validationSuccessful = abh.AddingBarcodesAtSavingForAccountPurchaseVouchers(_viewModel, editMode);

            // The instance counter never moves backwards. For example, if it was 10 and the helper
            // reports 7, it stays 10; if the helper reports 12, it becomes 12.
            int previousInstNo = barcodeInstNo;
            barcodeInstNo = abh.barcodeInstNo;
            if (barcodeInstNo < previousInstNo) barcodeInstNo = previousInstNo;

            return validationSuccessful;
        }

        private bool ClearDuplicateBarcodes(List<CheckBarcodeExistsData> list, PurchaseVouchersViewModel viewModel, bool editMode)
        {
            bool saved = false;
            if (viewModel._bodyDataSource != null && viewModel._bodyDataSource.Count > 0)
            {
                // Counts the duplicate serials found on manual-barcode rows. Serials are compared
                // without regard to case, so "AB1" and "ab1" match.
                int count = 0;

                foreach (var data in viewModel._bodyDataSource)
                {
                    MstBaseUnitData bsd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (bvh.ValidationForAllBarcodeTypes(bsd.IsSerialNoProduct))
                    {
                        foreach (var rmaData in data.RMADataSource)
                        {
                            List<CheckBarcodeExistsData> listData = list.Where(x => x.Barcode.ToLower().Equals(rmaData.SerialNo.ToLower())).ToList();
                            if (listData != null && listData.Count > 0)
                            {
                                if (data.ManualBarcode == 1)
                                    count = count + 1;
                            }
                        }
                    }
                }

                // When no hand-entered barcode clashed, every duplicate came from automatic
                // generation, so those barcodes can be thrown away and generated again.
                if (count == 0)
                {
                    foreach (var data in viewModel._bodyDataSource)
                    {
                        MstBaseUnitData bsd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                        if (bvh.ValidationForSerialAndBatchBarcodeTypes(bsd.IsSerialNoProduct))
                        {
                            if (data.ManualBarcode.Equals(0))
                            {
                                data.RMADataSource.Clear();
                                data.LineInfo = string.Empty;
                            }
                        }
                    }

                    // Calling SaveMechanism again reruns barcode generation, validation and the
                    // duplicate check from the start.
                    saved = this.SaveMechanism();
                }
                else
                {
                    ch.DuplicateBarcodesWindow(list);
                }
            }

            return saved;
        }

        /// <summary>
        /// Loads the party's open sales bills for the header branch and currency and lets the view
        /// model spread the voucher amount over them. It does nothing unless the branch, party and
        /// currency are all selected, meaning their ids are positive.
        /// </summary>
        public void AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        XElement filterXEle = new XElement("Pendings",
                               new XElement("PendingsData",
                                   new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                   new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                                   new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.SalesAccountBilsAdj)),
                                   new XAttribute("CurrencyId", _viewModel._headerData.Currency.Id)));
                        // The loaded list replaces any existing adjustments data, instead of being
                        // added to it.
                        _viewModel._billsAdjustmentsDataSource = GetBillsAdjustmentsDataList(filterXEle);
                        // The amount to spread is the footer's Balance plus its Adjusted value.
                        // For example, a balance of 800 and 200 already adjusted gives 1000.
                        decimal adjustments = _viewModel._footerData.Balance + _viewModel._footerData.Adjusted;
                        _viewModel.GetAutoBillSAdjustmentDataSource(adjustments);
                        _viewModel.UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the pendings procedure with the given filter and turns each returned element into a
        /// bill row. Bills whose balance is zero are left out. A null filter, an empty result or a
        /// result with no elements gives an empty collection, never null.
        /// </summary>
        private ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            ObservableCollection<BillsAdjustmentsData> billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();

            if (filterXEle != null)
            {
                string result = dch.GetResultFromDataBase(SPName.PendingsGetHelpDeskData.ToString(), filterXEle, TransType.AccountBillsAdjustments.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement rectElements = cmh.ConvertStringToXElement(result);
                    if (rectElements != null && rectElements.HasElements)
                    {
                        foreach (XElement pendings in rectElements.Elements())
                        {
                            BillsAdjustmentsData data = _viewModel.GetBillsAdjustmentsData(pendings);
                            if (data.Balance != 0)
                            {
                                billsAdjustmentsDataSource.Add(data);
                            }
                        }
                    }
                }
            }

            return billsAdjustmentsDataSource;
        }

        #region Branch Stock Distribution Methods

        /// <summary>
        /// Turns the branch distribution rows under each purchase line into stock transfer lines,
        /// then saves them grouped by destination branch. Distribution rows without a branch, or
        /// with a quantity of zero or less, are skipped. The purchase body's trailing row is
        /// skipped as well.
        /// </summary>
        private void SaveProcessForBranchStockDistribution()
        {
            List<PurchaseVouchersBodyData> registersList = new List<PurchaseVouchersBodyData>();
            int count = 0;
            foreach (var bodyData in _viewModel._bodyDataSource)
            {
                count = count + 1;
                if (count < _viewModel._bodyDataSource.Count)
                {
                    if (bodyData.BSDDataSource != null && bodyData.BSDDataSource.Count > 0)
                    {
                        foreach (var data in bodyData.BSDDataSource)
                        {
                            if (data.Branch.Id > 0 && data.Qty > 0)
                            {
                                PurchaseVouchersBodyData newbodyData = new PurchaseVouchersBodyData(_viewModel);
                                _viewModel.FillingBodyDataValuesForSTB(newbodyData, bodyData, data);
                                if (LoginUserOptions.EnableRMA)
                                {
                                    // Gives the transfer line the first data.Qty serials of the
                                    // purchase line. For example, with 5 serials and a quantity of
                                    // 3, serials 1 to 3 are copied and the loop stops.
                                    int rmaCount = 0;
                                    foreach (var rmaData in bodyData.RMADataSource)
                                    {
                                        rmaCount = rmaCount + 1;
                                        if (rmaCount <= data.Qty)
                                        {
                                            newbodyData.RMADataSource.Add(rmaData);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }

                                    MstBaseUnitData bsd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(newbodyData.Product.Id);

                                    // Barcoded products get one transfer line per copied serial,
                                    // and each line's LineInfo holds that serial. Products without
                                    // barcodes get a single line with the distributed quantity.
                                    if (_viewModel.bvh.ValidationForAllBarcodeTypes(bsd.IsSerialNoProduct))
                                    {
                                        foreach (var rmaData in newbodyData.RMADataSource)
                                        {
                                            PurchaseVouchersBodyData newData = new PurchaseVouchersBodyData(_viewModel);
                                            _viewModel.FillingBodyDataValuesForSTB(newData, bodyData, data);
                                            newData.Qty = _viewModel.GetRMAQty(newbodyData.IsUnique, data.Qty, newbodyData.Product);
                                            newData.LineInfo = rmaData.SerialNo;
                                            // For unique barcodes that are not of the batch or
                                            // manual-unique types, each serial given to a branch
                                            // is removed from the purchase line's own RMA list.
                                            // Because of this, the next distribution row for the
                                            // same line starts from the serials that remain.
                                            if (newbodyData.IsUnique.Equals(1) && !bsd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchUnique)) && !bsd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchNonUnique)) && !bsd.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ManualUnique))) bodyData.RMADataSource.Remove(rmaData);
                                            registersList.Add(newData);
                                        }
                                    }
                                    else
                                    {
                                        newbodyData.Qty = data.Qty;
                                        newbodyData.LineInfo = bodyData.LineInfo;
                                        registersList.Add(newbodyData);
                                    }
                                }
                                else
                                {
                                    newbodyData.Qty = data.Qty;
                                    newbodyData.LineInfo = bodyData.LineInfo;
                                    registersList.Add(newbodyData);
                                }
                            }
                        }
                    }
                }
            }

            SaveMechanismForBranchStockDistribution(registersList);
        }

        /// <summary>
        /// Saves one stock transfer voucher for each distinct destination branch through TransInit.
        /// Each one gets a new pending id and a transaction id equal to the branch's highest plus
        /// one. The purchase's transaction id is captured once before the loop and passed to every
        /// transfer so they link back to it. bsdFinalList is cleared and then collects only the
        /// lines of transfers that were saved.
        /// </summary>
        private void SaveMechanismForBranchStockDistribution(List<PurchaseVouchersBodyData> filterList)
        {
            if (filterList != null && filterList.Count > 0)
            {
                List<long> toBranchesList = filterList.Select(x => x.ToBranch.Id).Distinct().ToList();
                if (toBranchesList != null && toBranchesList.Count > 0)
                {
                    bsdFinalList.Clear();

                    long pvTransId = _viewModel._transId;

                    foreach (var toBranchId in toBranchesList)
                    {
                        List<PurchaseVouchersBodyData> branchFilterList = filterList.Where(x => x.ToBranch.Id.Equals(toBranchId)).ToList();
                        if (branchFilterList != null && branchFilterList.Count > 0)
                        {
                            bool saved = false;
                            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

                            // The id is read again for every branch, so each transfer after the
                            // first gets the next number the database reports.
                            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                            // This call also sets _stbVoucherSeries, which the stamping step below
                            // reads. The XML must therefore be built before the result is checked.
                            XElement outerelement = GetXElementForSaveBranchStockDistribution(branchFilterList, pvTransId);

                            string result = dch.GetResultFromDataBase(SPName.TransInit.ToString(), outerelement, TransType.Transactions.ToString());
                            saved = int.TryParse(result, out stbVoucherNo);
                            if (saved && stbVoucherNo > 0)
                            {
                                // The trailing ToList forces the Select to run, and running it
                                // writes the transfer voucher series and number into each line.
                                branchFilterList.Where(x => x.ToBranch.Id.Equals(toBranchId)).Select(x =>
                                {
                                    x.VoucherSeries = _stbVoucherSeries;
                                    x.VoucherNo = stbVoucherNo;
                                    return x;
                                }).ToList();

                                bsdFinalList.AddRange(branchFilterList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the stock transfer XML from voucher, header, product, pending, stock ledger and
        /// valuation elements, plus barcode data when RMA is enabled. The purchase transaction id
        /// goes into the header element.
        /// </summary>
        private XElement GetXElementForSaveBranchStockDistribution(List<PurchaseVouchersBodyData> finalList, long pvTransId)
        {
            XElement outerelement = new XElement("Trans");

            // Sets the stock transfer voucher series from the voucher date, branch and executive
            // series text, falling back to the purchase series. The caller later copies this field
            // onto the saved lines.
            _stbVoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.StockTransfers), _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            XElement one = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.StockTransfers), _stbVoucherSeries, stbVoucherNo, stbEditedVoucherNo, editMode, _viewModel._transId, 0);
            XElement two = _viewModel.GetHeaderDataXElementForStockTransferToBranch(finalList, pvTransId);
            XElement three = _viewModel.GetProductsDataXElementRowWiseForStockTransfers(finalList);
            XElement four = _viewModel.GetPendingDataXElementForSTB(PendingType.StockTransfer, finalList);
            XElement five = _viewModel.GetStockLedgerDataXElementRowWiseForOutputSTB(finalList);
            XElement six = _viewModel.GetStockValuationDataXElementRowWiseForOutputSTB(finalList);

            // In edit mode the voucher-number element is left out, so the XML contains only
            // elements two to six.
            if (editMode)
            {
                outerelement.Add(two, three, four, five, six);
            }
            else
            {
                outerelement.Add(one, two, three, four, five, six);
            }

            if (LoginUserOptions.EnableRMA)
            {
                XElement seven = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForSTB(finalList);
                outerelement.Add(seven);
            }

            return outerelement;
        }

        #endregion

        /// <summary>
        /// Checks an import in three steps, in order: the header fields, the body rows, and then
        /// whether any product appears twice. The first step that fails ends the check. Failures in
        /// the header and duplicate steps show their own messages here.
        /// </summary>
        private bool ImportValidation()
        {
            if (ImportHeaderValidation())
            {
                if (ImportBodyValidation())
                {
                    if (_viewModel.DoNotAllowDuplicateProducts())
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Info, "Duplicate Products exists in Body, please give another Products.");
                        return false;
                    }
                }
                else return false;
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please enter required fields in Header.");
                return false;
            }
        }

        /// <summary>
        /// Requires at least one real row in addition to the trailing row, so the grid needs a
        /// count greater than 1. Each real row needs a party, a product, a positive quantity and a
        /// contra account.
        /// </summary>
        private bool ImportBodyValidation()
        {
            bool importSuccess = false;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                int count = 0;
                foreach (var data in _viewModel._bodyDataSource)
                {
                    count = count + 1;
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        if (data.Party.Id > 0 && data.Product.Id > 0 && data.Qty > 0 && data.ContraAccount.Id > 0)
                        {
                            MstBaseUnitData bsd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(bsd.IsSerialNoProduct))
                            {
                                // Unique serial or manual barcode products need one serial for
                                // each unit, counting free units. For example, a quantity of 4 and
                                // a free quantity of 1 need exactly 5 serials. Other barcoded
                                // products need exactly one RMA entry.
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(bsd.IsSerialNoProduct) && data.IsUnique.Equals(1))
                                {
                                    if (data.Qty + data.FreeQty == data.RMADataSource.Count)
                                    {
                                        importSuccess = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (data.RMADataSource.Count == 1)
                                    {
                                        importSuccess = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }

                            importSuccess = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Info, "Please enter required fields in body.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Info, "Please enter at least one row in body.");
                return false;
            }

            return importSuccess;
        }

        /// <summary>
        /// Passes only when the header has a branch object and the branch, location and storage bin
        /// ids are all positive.
        /// </summary>
        private bool ImportHeaderValidation()
        {
            if (_viewModel._headerData.Branch != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Location.Id > 0 && _viewModel._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the trailing rows and then saves the body as several vouchers, one for each
        /// distinct set of date, party, ref bill number, remarks, voucher type, ref bill date and
        /// executive. Groups are saved one after another and saving stops at the first failure.
        /// Groups saved before that are not undone, and document attachments are saved only when
        /// all groups succeed.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool saved = false;

            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // The charges and payments grids drop their trailing row only when they have more than
            // one row. The body's trailing row is removed without that check.
            if (_viewModel._chargesDeductionDataSource.Count > 1) _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 1) _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            var query = from t in _viewModel._bodyDataSource
                        group t by new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id };

            // Each group becomes a header template. The party, voucher type and executive are read
            // again from their ids, and the dates are parsed back from their text form.
            var result = query.Select(grp => new PurchaseVouchersBodyData(_viewModel)
            {
                Date = Convert.ToDateTime(grp.Key.date),
                Party = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
                RefBillNo = grp.Key.refBillNo,
                Remarks = grp.Key.remarks,
                VoucherType = _viewModel.lh.GetCommonMstData(grp.Key.voucherType),
                RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                Executive = _viewModel.lh.GetCommonMstData(grp.Key.executive),
            });

            List<PurchaseVouchersBodyData> list = result.ToList();
            if (list != null && list.Count > 0)
            {
                foreach (PurchaseVouchersBodyData data in list)
                {
                    // The group's rows are found again by comparing every key field. Dates are
                    // compared by calendar day only, so differences in the time of day do not
                    // split a group.
                    List<PurchaseVouchersBodyData> filterResult = _viewModel._bodyDataSource.Where(x => Convert.ToDateTime(x.Date).Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && Convert.ToDateTime(x.RefBillDate).Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) && x.Executive.Id.Equals(data.Executive.Id)).ToList();
                    if (filterResult != null && filterResult.Count > 0)
                    {
                        saved = SavingTransactionsProcess(filterResult);
                        if (!saved)
                        {
                            return false;
                        }
                    }
                }

                if (_viewModel._documentAttachmentsData != null) new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            }

            // With no groups to save, saved stays false, so an import with an empty body reports
            // failure.
            return saved;
        }
    }
}
