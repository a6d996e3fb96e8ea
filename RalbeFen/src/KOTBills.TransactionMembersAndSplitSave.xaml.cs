/*
 * Rebuilds a restaurant bill screen from stored transaction XML, and saves bills either as one
 * transaction or as one transaction per person when a bill-wise or item-wise split is active.
 * ScreenLoadingFromReport reads a small instruction list and sends control to the delete, view,
 * edit, reprint or deleted-voucher paths. The deleted-voucher path sets editMode, clears the table
 * list, and then walks the XML to fill the shared _viewModel header, summary and body collections
 * before refreshing totals. On save, SaveTransactionProcess picks the split or the normal path.
 * After a successful save it resets editMode, _transId and the split tab, so the next bill starts
 * clean.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml.Linq;
using System.Data;
using System.Data.SqlClient;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using GarlaRex;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    public partial class KOTBills : UserControl, ITransaction
    {
        /// <summary>
        /// Acts on the list returned by rh.ScreenLoadingFromReport. A single entry is taken as a
        /// deleted transaction id. With three or more entries, index 0 is the id, index 1 is parsed
        /// as an int, and index 2 names the action. A list with exactly two entries, or a null
        /// list, does nothing.
        /// </summary>
        private void ScreenLoadingFromReport()
        {
            List<string> xEle = rh.ScreenLoadingFromReport(_fmData);
            if (xEle != null)
            {
                if (xEle.Count == 1)
                {
                    // With one entry there is no action text, so the entry is only used to show
                    // the deleted voucher.
                    DeletedViewProcess(xEle[0]);
                }
                else if (xEle.Count > 2)
                {
                    if (xEle[2] == "Edit")
                    {
                        DoEditMechanism(xEle[0], Convert.ToInt32(xEle[1]));
                    }
                    else if (xEle[2] == "View")
                    {
                        ViewMechanism(xEle[0], Convert.ToInt32(xEle[1]));
                        // The view action first loads the data, then calls
                        // HideSaveAndEditTransactionOnView on this control.
                        new ReportHelper().HideSaveAndEditTransactionOnView(this);
                    }
                    else if (xEle[2] == "Print")
                    {
                        DoReprintMechanism(xEle[0], Convert.ToInt32(xEle[1]));
                    }
                    else if (xEle[2] == "Delete")
                    {
                        // The accounting deletion step runs only after DeleteMechanism reports
                        // success for this id and number. Otherwise the user gets the alert below
                        // and nothing else runs.
                        bool isSuccess = DeleteMechanism(xEle[0], Convert.ToInt32(xEle[1]));
                        if (isSuccess)
                        {
                            int Process1 = ch.TransactionsDeletionProcessForAccounting(_fmData, xEle[0], Convert.ToInt32(xEle[1]), SPName.Spfework_di.ToString());

                            // A return of 3 leads to the parameterless DeleteMechanism. Any other
                            // value refreshes the screen through RefreshTransaction.
                            if (Process1 == 3)
                                DeleteMechanism();
                            else
                                RefreshTransaction();
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Alert, "The Transaction You Are Trying To Delete Already Had Some Receipts Or Services.");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns without changing the screen when the id is null or empty.
        /// </summary>
        private void DeletedViewProcess(string transId)
        {
            if (!string.IsNullOrEmpty(transId))
            {
                // Collapses the button grid and moves the control with a negative bottom margin
                // before the stored voucher data is filled in.
                buttonsGrid.Visibility = Visibility.Collapsed;
                Margin = new Thickness(0, 12, 0, -35);

                var editedDataXEle = lh.GetDeletedVoucherData(transId);
                FillValuesOfTheTransactionForDeletedVoucherNo(editedDataXEle);
            }
        }
        /// <summary>
        /// Does nothing for a null element or one without children. The element must carry a
        /// VoucherNo attribute; its value becomes LastVNo and is passed to VoucherSeriesDisplay in
        /// Editing mode.
        /// </summary>
        public void FillValuesOfTheTransactionForDeletedVoucherNo(XElement editedDataXEle)
        {
            if (editedDataXEle != null && editedDataXEle.HasElements)
            {
                // editMode must be true before the fill call, because
                // FillValuesOfTheTransactionForDeletedVNo takes TransId from the XML only in edit
                // mode and uses 0 otherwise.
                editMode = true;

                // TableNoList is emptied so the table lookup during the fill rebuilds it. The
                // rebuilt list is then bound to comboTableNo below.
                _viewModel.TableNoList.Clear();

                FillValuesOfTheTransactionForDeletedVNo(editedDataXEle);

                if (_viewModel._bodyDataSource.Count() > 0)
                {
                    // Takes the mean line discount rate and copies it to the summary only when
                    // every line's rate equals that mean. Example: rates 5, 5, 5 give a mean of 5,
                    // all three match, and the summary rate becomes 5. Rates 5 and 10 give 7.5, no
                    // line matches, and the summary rate is left as it was.
                    decimal discRate = _viewModel._bodyDataSource.Sum(x => x.DiscRate) / _viewModel._bodyDataSource.Count();
                    if (_viewModel._bodyDataSource.Where(x => x.DiscRate.Equals(discRate)).Count() == _viewModel._bodyDataSource.Count())
                    {
                        _viewModel._summaryData.DiscRate = _viewModel._bodyDataSource[0].DiscRate;
                    }
                }

                ReassigningPartyMstDataItemSources();

                string param3 = editedDataXEle.Attribute("VoucherNo").Value;

                _viewModel._headerData.LastVNo = param3;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VoucherSeriesDisplay.Editing);
                comboTableNo.ItemsSource = _viewModel.TableNoList;
                // The combo text is the table name, which may already have the MultiSplit number
                // appended by the fill step.
                comboTableNo.Text = _viewModel._headerData.TableNo.BaseData.Name;
            }
        }
        /// <summary>
        /// Walks the grandchildren of the given element and dispatches on each one's name:
        /// HeaderData, SummaryData, KOTHeaderData and ProductsData. Later sections read values that
        /// earlier sections set. For example, ProductsData uses the service-charge settings, so XML
        /// order affects the result. Any unknown name is ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForDeletedVNo(XElement editedDataXEle)
        {
            // Stays an empty CommonMstData unless a HeaderData element with PriceListId has been
            // read before the KOTHeaderData element, which assigns it to the header.
            CommonMstData priceList = new CommonMstData();
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle in xEle.Elements())
                {
                    if (XEle.Name.ToString() == "HeaderData")
                    {
                        if (editMode)
                        {
                            _viewModel._transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                        }
                        else
                        {
                            _viewModel._transId = 0;
                        }

                        if (XEle.Attribute("Date") != null)
                            _viewModel._headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
                        if (XEle.Attribute("DivisionId") != null)
                        {
                            long splitId = Convert.ToInt64(XEle.Attribute("DivisionId").Value);
                            // A positive DivisionId selects a matching entry from SplitList,
                            // unless the current table's DueDays is 1. A match that is not found
                            // leaves Split unchanged. This reads the TableNo already on the
                            // header, so it depends on whether KOTHeaderData was handled earlier.
                            if (splitId > 0 && _viewModel._headerData.TableNo.PreferencesData.DueDays != 1)
                            {
                                List<CommonMstData> existedSplit = _viewModel.SplitList.Where(x => x.Id.Equals(splitId)).ToList();
                                if (existedSplit != null && existedSplit.Count > 0)
                                {
                                    _viewModel._headerData.Split = existedSplit[0];
                                }
                            }
                            else
                            {
                                // Any other case stores the value as MultiSplit and also on the
                                // table's Transporter.RoleId. A non-zero value is appended to the
                                // table name. Example: table "T5" with DivisionId 2 becomes "T5
                                // 2".
                                _viewModel._headerData.MultiSplit = Convert.ToInt32(XEle.Attribute("DivisionId").Value);
                                _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId = _viewModel._headerData.MultiSplit;
                                if (_viewModel._headerData.MultiSplit != 0)
                                    _viewModel._headerData.TableNo.BaseData.Name = _viewModel._headerData.TableNo.BaseData.Name + " " + _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId;
                            }
                        }
                        if (XEle.Attribute("Driver") != null)
                        {
                            _viewModel._headerData.KOTUser = XEle.Attribute("Driver").Value;
                        }
                        if (XEle.Attribute("BranchId") != null)
                        {
                            _viewModel._headerData.Branch = lh.GetMasterDataWithVSTextFromDataBaseUsingMstId(XEle.Attribute("BranchId").Value);
                        }
                        if (XEle.Attribute("WarehouseId") != null)
                        {
                            // The WarehouseId attribute is read into IsRowWiseSC. That flag later
                            // decides which base the ProductsData branch uses for service charges.
                            _viewModel._summaryData.IsRowWiseSC = Convert.ToInt32(XEle.Attribute("WarehouseId").Value);
                        }
                        // Remarks, RefBillNo and LRNo are read without null checks, so HeaderData
                        // must contain all three. RefBillNo fills CustomerName and LRNo fills
                        // Mobile.
                        _viewModel._headerData.Remarks = XEle.Attribute("Remarks").Value;
                        _viewModel._headerData.CustomerName = XEle.Attribute("RefBillNo").Value;
                        _viewModel._headerData.Mobile = XEle.Attribute("LRNo").Value;
                        if (XEle.Attribute("PriceListId") != null)
                        {
                            priceList = lh.GetCommonMstData(XEle.Attribute("PriceListId").Value);
                        }
                        if (XEle.Attribute("TaxClassId") != null)
                        {
                            _viewModel._headerData.TaxClass = lh.GetCommonMstData(XEle.Attribute("TaxClassId").Value);
                        }
                        if (XEle.Attribute("LocationId") != null)
                        {
                            _viewModel._headerData.Location = lh.GetCommonMstData(XEle.Attribute("LocationId").Value);
                        }
                        if (XEle.Attribute("BinId") != null)
                        {
                            _viewModel._headerData.StorageBin = lh.GetCommonMstData(XEle.Attribute("BinId").Value);
                        }
                        if (XEle.Attribute("DepartmentId") != null)
                        {
                            _viewModel._headerData.Division = lh.GetCommonMstDataByGivenList(XEle.Attribute("DepartmentId").Value, _viewModel.DivisionList);
                        }
                        if (XEle.Attribute("Broker") != null)
                        {
                            _viewModel._headerData.Address = XEle.Attribute("Broker").Value;
                        }
                        if (XEle.Attribute("Waybill") != null)
                        {
                            int waybillCount = 0;
                            // A Waybill value that is not an integer leaves the count at 0 instead
                            // of throwing.
                            int.TryParse(XEle.Attribute("Waybill").Value, out waybillCount);

                            _viewModel._headerData.NoOfPersons = waybillCount;
                        }
                        if (XEle.Attribute("BeatId") != null)
                        {
                            int roomChecked = 0;
                            // BeatId is parsed the same way into IsRoom, so non-numeric text gives
                            // 0.
                            int.TryParse(XEle.Attribute("BeatId").Value, out roomChecked);

                            _viewModel._headerData.IsRoom = roomChecked;
                        }
                        if (XEle.Attribute("AreaId") != null)
                        {
                            // Reuses the RoomsList entry with the same Id when one exists, so the
                            // header points at the list's own instance. Otherwise it adds the
                            // loaded room to the list first and then selects it.
                            var roomData = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AreaId").Value);
                            if (_viewModel.RoomsList.Count > 0)
                            {
                                List<CommonMstData> existedMData = _viewModel.RoomsList.Where(x => x.Id.Equals(roomData.Id)).ToList();
                                if (existedMData != null && existedMData.Count > 0)
                                {
                                    _viewModel._headerData.Room = existedMData[0];
                                }
                                else
                                {
                                    _viewModel.RoomsList.Add(roomData);
                                    _viewModel._headerData.Room = roomData;
                                }
                            }
                            else
                            {
                                _viewModel.RoomsList.Add(roomData);
                                _viewModel._headerData.Room = roomData;
                            }
                        }
                        if (XEle.Attribute("CostCentreId") != null)
                        {
                            _viewModel._headerData.IsComplimentary = Convert.ToInt32(XEle.Attribute("CostCentreId").Value);
                        }
                    }
                    else if (XEle.Name.ToString() == "SummaryData")
                    {
                        if (XEle.Attribute("BillDiscRate") != null)
                            _viewModel._summaryData.ServiceChargeRate = Convert.ToDecimal(XEle.Attribute("BillDiscRate").Value);
                        if (XEle.Attribute("RoundoffTypeId") != null)
                        {
                            // Selects the round-off type from roundoffTypeList by Id. An id that
                            // is not found leaves the current RoundoffType in place.
                            var existedRO = _viewModel.roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("RoundoffTypeId").Value))).ToList();
                            if (existedRO != null && existedRO.Count > 0)
                            {
                                _viewModel._summaryData.RoundoffType = existedRO[0];
                            }
                        }
                    }
                    else if (XEle.Name.ToString() == "KOTHeaderData")
                    {
                        if (XEle.Attribute("TableNoId") != null)
                        {
                            // Loads the table record, then prefers an entry already in TableNoList
                            // with the same BaseData.Id. A missing entry, or an empty list, gets
                            // the loaded record added. In every branch TemporaryTable, when
                            // present, is written to DueDays on the instance that ends up as the
                            // header's TableNo.
                            var data = lh.GetPartyMstData(XEle.Attribute("TableNoId").Value);

                            if (_viewModel.TableNoList.Count > 0)
                            {
                                List<PartyMstData> existedPMData = _viewModel.TableNoList.Where(x => x.BaseData.Id.Equals(data.BaseData.Id)).ToList();
                                if (existedPMData != null && existedPMData.Count > 0)
                                {
                                    if (XEle.Attribute("TemporaryTable") != null)
                                    {
                                        existedPMData[0].PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                                    }
                                    _viewModel._headerData.TableNo = existedPMData[0];
                                }
                                else
                                {
                                    if (XEle.Attribute("TemporaryTable") != null)
                                    {
                                        data.PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                                    }
                                    _viewModel.TableNoList.Add(data);
                                    _viewModel._headerData.TableNo = data;
                                }
                            }
                            else
                            {
                                if (XEle.Attribute("TemporaryTable") != null)
                                {
                                    data.PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                                }
                                _viewModel.TableNoList.Add(data);
                                _viewModel._headerData.TableNo = data;
                            }
                        }

                        // SectionId has no null check, so KOTHeaderData must carry it. An id that
                        // matches no SectionList entry leaves Section unchanged.
                        List<PartyMstData> existedSectionMData = _viewModel.SectionList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("SectionId").Value))).ToList();
                        if (existedSectionMData.Count > 0)
                        {
                            _viewModel._headerData.Section = existedSectionMData[0];
                        }

                        if (XEle.Attribute("WaiterId") != null)
                        {
                            _viewModel._headerData.Waiter = lh.GetCommonMstData(XEle.Attribute("WaiterId").Value);
                        }
                        if (XEle.Attribute("CaptainId") != null)
                        {
                            _viewModel._headerData.Captain = lh.GetCommonMstData(XEle.Attribute("CaptainId").Value);
                        }
                        // TowardsVNo must be present; it is parsed as a bool into ItemWiseST. Text
                        // that is not a bool leaves the flag as it was.
                        if (!string.IsNullOrEmpty(XEle.Attribute("TowardsVNo").Value))
                        {
                            bool isSTBSChecked = false;
                            bool checkedParced = bool.TryParse(XEle.Attribute("TowardsVNo").Value, out isSTBSChecked);
                            if (checkedParced)
                            {
                                _viewModel._headerData.ItemWiseST = isSTBSChecked;
                            }
                        }

                        // Assigns the price list collected from HeaderData, or the empty default
                        // when none was read.
                        _viewModel._headerData.PriceList = priceList;
                    }

                    else if (XEle.Name.ToString() == "ProductsData")
                    {
                        // Each ProductsData element becomes one new body row appended to
                        // _bodyDataSource. LineInfo, Rate, Qty, Gross and all tax and discount
                        // attributes are required. Only ProductId, UnitId and CF are optional.
                        KOTBodyData BodyDataSource = new KOTBodyData(_viewModel);

                        int rno = Convert.ToInt32(XEle.Attribute("RNo").Value);

                        BodyDataSource.KOTNo = XEle.Attribute("LineInfo").Value;
                        if (XEle.Attribute("ProductId") != null)
                        {
                            BodyDataSource.Product = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ProductId").Value);
                        }
                        if (XEle.Attribute("UnitId") != null)
                        {
                            BodyDataSource.Unit = lh.GetCommonMstData(XEle.Attribute("UnitId").Value);
                        }
                        if (XEle.Attribute("CF") != null)
                        {
                            BodyDataSource.CF = Convert.ToDecimal(XEle.Attribute("CF").Value);
                        }
                        BodyDataSource.Rate = Convert.ToDecimal(XEle.Attribute("Rate").Value);
                        BodyDataSource.Qty = Convert.ToDecimal(XEle.Attribute("Qty").Value);
                        // Base quantity is Qty times CF. Example: Qty 2 with CF 12 gives 24.
                        // Without a CF attribute the row keeps whatever CF the new KOTBodyData
                        // started with.
                        BodyDataSource.QtyInBase = BodyDataSource.Qty * BodyDataSource.CF;
                        BodyDataSource.Gross = Convert.ToDecimal(XEle.Attribute("Gross").Value);
                        BodyDataSource.DiscRate = Convert.ToDecimal(XEle.Attribute("DiscRate").Value);
                        BodyDataSource.Disc = Convert.ToDecimal(XEle.Attribute("Disc").Value);
                        BodyDataSource.VATRate = Convert.ToDecimal(XEle.Attribute("VATRate").Value);
                        BodyDataSource.VAT = Convert.ToDecimal(XEle.Attribute("VAT").Value);
                        BodyDataSource.STRate = Convert.ToDecimal(XEle.Attribute("ServiceTaxRate").Value);
                        BodyDataSource.ST = Convert.ToDecimal(XEle.Attribute("ServiceTax").Value);
                        BodyDataSource.EdCessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);
                        BodyDataSource.EdCess = Convert.ToDecimal(XEle.Attribute("EdCess").Value);
                        BodyDataSource.SHEdCessRate = Convert.ToDecimal(XEle.Attribute("SHEdCessRate").Value);
                        BodyDataSource.SHEdCess = Convert.ToDecimal(XEle.Attribute("SHEdCess").Value);
                        BodyDataSource.ServiceChargeRate = _viewModel._summaryData.ServiceChargeRate;

                        // Net is gross less discount plus VAT. Example: Gross 200, Disc 20 and VAT
                        // 9 give Net 189. With IsRowWiseSC 0 and a rate of 10, ServiceCharges is
                        // 18.9. Any other flag value applies the rate to AssVal instead.
                        BodyDataSource.Net = BodyDataSource.Gross - BodyDataSource.Disc + BodyDataSource.VAT;
                        if (_viewModel._summaryData.IsRowWiseSC == 0)
                        {
                            BodyDataSource.ServiceCharges = BodyDataSource.Net * _viewModel._summaryData.ServiceChargeRate / 100;
                        }
                        else
                        {
                            BodyDataSource.ServiceCharges = BodyDataSource.AssVal * _viewModel._summaryData.ServiceChargeRate / 100;
                        }

                        _viewModel._bodyDataSource.Add(BodyDataSource);
                    }
                    else if (XEle.Name.ToString() == "PendingSetoffData")
                    {
                    }
                }
            }
            // Totals are recomputed once, after all rows have been added.
            _viewModel.FillBodySummarytData();
            _viewModel.UpdateFooterData();
        }

        #region ITransaction Members

        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Each ITransaction member below forwards to a matching local process method or helper
        /// call and passes its result back.
        /// </summary>
        public int SaveTransaction()
        {
            return SaveTransactionProcess();
        }
        public void EditTransaction()
        {
            EditTransactionProcess();
        }
        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }
        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }
        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }
        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }
        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }
        public void ClearTransaction()
        {
            ClearTransactionProcess();
        }
        public int CancelTransaction()
        {
            return 1;
        }
        /// <summary>
        /// Returns 1 whatever DeleteMechanism does.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.Sales, _fmData);
            return 1;
        }
        public int ImportTransaction()
        {
            return 1;
        }
        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }
        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }
        /// <summary>
        /// Hands back the header date and reports the menu's LockDays through the out parameter.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        #endregion
        /// <summary>
        /// Builds the Trans element sent on save. It first refreshes _voucherSeries from the menu,
        /// date, branch series text and manual-voucher setting. The voucher data element is added
        /// only for new transactions; in edit mode it is built but left out. The child order is
        /// header, KOT header, pendings, stock ledger, products, summary, then pending setoff.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            var fifthXEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            var firstXEle = _viewModel.GetHeaderDataXElement();
            var secondXEle = _viewModel.GetKotHeaderDataXElement();
            var sixthXEle = _viewModel.GetPendingSetoffDataXElementFotKOTBill();
            var thirdXEle = _viewModel.GetPendingsDataXElementForKOTBill();
            var fourthXEle = _viewModel.GetProductsDataXElementRowWiseForKOTBill();
            var fifthXEleYY = _viewModel.GetSummaryDataXElement();
            var sixthXEleYY = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();


            if (editMode)
            {
                trans.Add(firstXEle, secondXEle, thirdXEle, sixthXEleYY, fourthXEle, fifthXEleYY, sixthXEle);
            }
            else
            {
                trans.Add(fifthXEle, firstXEle, secondXEle, thirdXEle, sixthXEleYY, fourthXEle, fifthXEleYY, sixthXEle);
            }

            return trans;
        }
        private int SaveTransactionProcess()
        {
            // Fetches the pending id for the branch before any save or update path runs.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int data = 0;
            if (!editMode)
            {
                // When either split flag equals 1, the split path saves or updates, and its
                // success alert is shown here. Convert.ToInt32 turns the bool result into 1 or 0.
                if (_viewModel._headerData.IsBillWiseSplit == 1 || _viewModel._headerData.IsItemWiseSplit == 1)
                {
                    data = Convert.ToInt32(SaveMechanismForBillAndItemWiseSplit());
                    if (data > 0)
                    {
                        msh.MessageBox(MessageType.Alert, "Transactions saved successfully.");
                    }
                }
                else
                    data = Convert.ToInt32(SaveMechanism(false));
            }
            else
            {
                if (_viewModel._headerData.IsBillWiseSplit == 1 || _viewModel._headerData.IsItemWiseSplit == 1)
                {
                    data = Convert.ToInt32(UpdateMechanismForBillAndItemWiseSplit(false));
                    if (data > 0)
                    {
                        msh.MessageBox(MessageType.Alert, "Transactions saved successfully.");
                    }
                }
                else
                    data = Convert.ToInt32(UpdateMechanism(false));
                if (data > 0)
                {
                    // Only a successful update leaves edit mode, so a failed update keeps the
                    // screen in edit mode.
                    editMode = false;
                }
            }

            // After any successful save or update, merge state is reset, the table list is
            // refreshed and the form is cleared. _transId also returns to 0 and the split tab is
            // hidden.
            if (data > 0)
            {
                isMergeTable = false;
                TableListRefressProcess();

                ClearTransaction();
                SetColorToTheLastVoucherNo();

                _viewModel._transId = 0;

                splitTabItem.Visibility = Visibility.Collapsed;
            }

            // Returns 1 in every case; success shows only through the reset steps above.
            return 1;
        }
        /// <summary>
        /// Both checks run before either is tested. A passing bill with split rows is saved as one
        /// transaction per distinct PersonNo.Id. Example: rows for persons 1, 1 and 2 produce two
        /// saves. It stops at the first failed save, and the groups saved before it stay saved.
        /// With no split rows it returns false.
        /// </summary>
        private bool SaveMechanismForBillAndItemWiseSplit()
        {
            bool isSuccessed = false;

            bool validatedTrans = ValidTransaction();
            bool isValMaxDiscRate = UserMaxDiscRateValidation();
            if (validatedTrans)
            {
                if (isValMaxDiscRate)
                {
                    if (_viewModel._kotSplitBodyDataSource != null && _viewModel._kotSplitBodyDataSource.Count > 0)
                    {
                        List<long> personNoList = _viewModel._kotSplitBodyDataSource.Select(x => x.PersonNo.Id).Distinct().ToList();


                        foreach (var personNo in personNoList)
                        {
                            List<KOTBodyData> filterList = _viewModel._kotSplitBodyDataSource.Where(x => x.PersonNo.Id.Equals(personNo)).ToList();

                            if (filterList != null && filterList.Count>0)
                            {
                                isSuccessed = SaveTransactionProcessForSplit(filterList);
                                if (!isSuccessed)
                                    return false;
                            }
                        }
                    }
                }
            }
            return isSuccessed;
        }
        /// <summary>
        /// A limit of 0 or less means no limit. Otherwise any body row above the limit fails the
        /// bill. Example: a limit of 10 and a row at 12 returns false.
        /// </summary>
        private bool UserMaxDiscRateValidation()
        {
            decimal maxDiscRate = GetMaxDiscRateUserWise();
            if (maxDiscRate > 0)
            {
                foreach (var bodyData in _viewModel._bodyDataSource)
                {
                    if (bodyData.DiscRate > maxDiscRate)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Sends the logged-in user id and reads the result as a decimal. An empty or null result
        /// gives 0, which UserMaxDiscRateValidation treats as no limit.
        /// </summary>
        private decimal GetMaxDiscRateUserWise()
        {
            decimal maxDiscRate = 0;

            XElement custXEle = new XElement("User",
                         new XElement("UserData",
                         new XAttribute("UserId", LoginUserSession._userId)
                         ));

            string maxDiscData = dch.GetResultFromDataBase(SPName.Spctrl_us.ToString(), custXEle, TransType.GetMaxDiscountEditingAmount.ToString());

            if (!string.IsNullOrEmpty(maxDiscData))
            {
                maxDiscRate = Convert.ToDecimal(maxDiscData);
            }
            return maxDiscRate;
        }
        /// <summary>
        /// Saves one person's rows as a new transaction. Pending id and _transId (the branch's
        /// current id plus 1) are set before the XML is built, because the build reads them from
        /// _viewModel.
        /// </summary>
        private bool SaveTransactionProcessForSplit(List<KOTBodyData> filterList)
        {
            bool isSuccessed = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

            XElement outputXEle = GetXElementForSaveBillWiseAndItemWiseSplit(filterList);
            string returnValue = dch.GetResultFromDataBase(SPName.Spfework_di.ToString(), outputXEle, TransType.Insert.ToString());

            // The stored procedure's result is parsed straight into the voucherNo field. A
            // non-numeric result shows the error below. A parsed number of 0 or less returns false
            // with no message.
            isSuccessed = int.TryParse(returnValue, out voucherNo);
            if (isSuccessed && voucherNo > 0)
            {
                // On success, the formatted last number and the menu's last series and number are
                // updated so later displays use this voucher.
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;

                foreach (var data in filterList)
                {
                    // ToList forces the Select so its side effect runs. Every split row with the
                    // same PersonNo gets this save's series and number.
                    _viewModel._kotSplitBodyDataSource.Where(x => x.PersonNo.Equals(data.PersonNo)).Select(x => { x.VoucherSeries = _voucherSeries; x.VoucherNo = voucherNo; return x; }).ToList();
                }
            }
            else if (!isSuccessed)
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            return isSuccessed && voucherNo > 0;
        }
    }
}
