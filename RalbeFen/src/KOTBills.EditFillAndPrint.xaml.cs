/*
 * Loads a saved KOT bill, given as nested XML, into the view model. In edit mode it keeps the
 * saved transaction id; otherwise it loads the bill with a zero id. It also saves and prints the
 * bill, either as one voucher or as one print for each split voucher number.
 * FillValuesOfTheTransactionForTheEditedVoucherNo walks two levels of elements and routes each one
 * by name into header, summary or body data, then rebuilds body summary and footer once at the
 * end. PrintTransactionProcess picks save or update, and the plain or split path, from editMode
 * and the split flags, and prints only after that step succeeds. PrintMechanism reads the same
 * split flags to decide between per-voucher prints from the split rows and one print of the main
 * body. PrintDesignTransactionProcess hands fresh, unfilled data objects to the print design
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using PrivoLia;
using TalleTor.Rules;
using TalleTor.Helpers;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using ValdaVio;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTBills.xaml
    /// </summary>
    public partial class KOTBills : UserControl, ITransaction
    {
        /// <summary>
        /// Elements are handled in document order and share view-model state. A ProductsData row
        /// therefore uses the service charge rate and IsRowWiseSC set by KOTSummaryData and
        /// HeaderData elements that came before it, and the HeaderData DivisionId check sees
        /// whatever TableNo is current at that point. Each ProductsData element appends a row, and
        /// _bodyDataSource is not cleared here, so new rows add to any already present.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {

            foreach (XElement mainXle in editedDataXEle.Elements())
            {
                foreach (XElement XEle in mainXle.Elements())
                {
                    if (XEle.Name.ToString() == "HeaderData")
                    {
                        if (editMode)
                        {
                            // The TransId attribute must exist in edit mode because its Value is
                            // read directly. Outside edit mode the id becomes 0, the same value
                            // PrintTransactionProcess sets after a successful print.
                            _viewModel._transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                        }
                        else
                        {
                            _viewModel._transId = 0;
                        }


                        if (XEle.Attribute("DivisionId") != null)
                        {
                            Int64 splitId = Convert.ToInt64(XEle.Attribute("DivisionId").Value);
                            // A positive DivisionId selects the matching SplitList entry when the
                            // header table's DueDays is not 1. With no match, Split keeps its old
                            // value. The DueDays checked belongs to the TableNo held now, which a
                            // later KOTHeaderData element can still replace.
                            if (splitId > 0 && _viewModel._headerData.TableNo.PreferencesData.DueDays != 1)
                            {
                                List<CommonMstData> splitList = _viewModel.SplitList.Where(x => x.Id.Equals(splitId)).ToList();
                                if (splitList != null && splitList.Count > 0)
                                {
                                    _viewModel._headerData.Split = splitList[0];
                                }
                            }
                            else
                            {
                                // Every other case lands here: a zero or negative id, or DueDays
                                // 1. The id is stored as MultiSplit and as the table's
                                // Transporter.RoleId, and a nonzero id is added to the table name
                                // after a space, so table "T4" with DivisionId 2 becomes "T4 2".
                                _viewModel._headerData.MultiSplit = Convert.ToInt32(XEle.Attribute("DivisionId").Value);
                                _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId = _viewModel._headerData.MultiSplit;
                                if (_viewModel._headerData.MultiSplit != 0)
                                    _viewModel._headerData.TableNo.BaseData.Name = _viewModel._headerData.TableNo.BaseData.Name + " " + _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId.ToString();
                            }
                        }
                        if (XEle.Attribute("Date") != null)
                            _viewModel._headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
                        if (XEle.Attribute("Driver") != null)
                        {
                            _viewModel._headerData.KOTUser = XEle.Attribute("Driver").Value;
                        }
                        if (XEle.Attribute("BranchId") != null)
                        {
                            _viewModel._headerData.Branch = lh.GetMasterDataWithVSTextFromDataBaseUsingMstId(XEle.Attribute("BranchId").Value);
                        }
                        if (XEle.Attribute("ExchangeRateTypeId") != null)
                        {
                            _viewModel._headerData.ExchangeRateType = lh.GetCommonMstData(XEle.Attribute("ExchangeRateTypeId").Value);
                        }
                        if (XEle.Attribute("WarehouseId") != null)
                        {
                            // WarehouseId fills IsRowWiseSC. This later decides whether each
                            // product row's service charge is taken from Net (value 0) or from
                            // AssVal (any other value).
                            _viewModel._summaryData.IsRowWiseSC = Convert.ToInt32(XEle.Attribute("WarehouseId").Value);
                        }
                        // Remarks, RefBillNo and LRNo have no null check, so the HeaderData
                        // element must carry all three or reading Value throws.
                        _viewModel._headerData.Remarks = XEle.Attribute("Remarks").Value;
                        _viewModel._headerData.CustomerName = XEle.Attribute("RefBillNo").Value;
                        _viewModel._headerData.Mobile = XEle.Attribute("LRNo").Value;

                        if (XEle.Attribute("PriceListId") != null)
                        {
                            _viewModel._headerData.PriceList = lh.GetCommonMstData(XEle.Attribute("PriceListId").Value);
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
                        if (XEle.Attribute("AccountId") != null)
                        {
                            CommonMstData cf = new CommonMstData();
                            cf = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AccountId").Value);
                            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(cf, _viewModel.PartyList);
                        }
                        if (XEle.Attribute("Broker") != null)
                        {
                            _viewModel._headerData.Address = XEle.Attribute("Broker").Value;
                        }
                        if (XEle.Attribute("Waybill") != null)//NO. of Persons
                        {
                            int noOfPersons = 0;
                            // TryParse leaves 0 for text such as "abc", so a non-numeric Waybill
                            // gives NoOfPersons 0 instead of an exception.
                            Int32.TryParse(XEle.Attribute("Waybill").Value, out noOfPersons);
                            _viewModel._headerData.NoOfPersons = noOfPersons;
                        }
                        if (XEle.Attribute("BeatId") != null)
                        {
                            int beatId = 0;
                            // The same rule applies here: a non-numeric BeatId stores 0 in IsRoom.
                            Int32.TryParse(XEle.Attribute("BeatId").Value, out beatId);
                            _viewModel._headerData.IsRoom = beatId;
                        }
                        if (XEle.Attribute("AreaId") != null)
                        {
                            CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("AreaId").Value);
                            // A room already in RoomsList with the same Id is used as that list
                            // entry. When the list is empty or has no match, the fetched record is
                            // appended first, so Room ends up being an entry of RoomsList in every
                            // branch.
                            if (_viewModel.RoomsList.Count > 0)
                            {
                                List<CommonMstData> RList = _viewModel.RoomsList.Where(x => x.Id.Equals(data.Id)).ToList();
                                if (RList != null && RList.Count > 0)
                                {
                                    _viewModel._headerData.Room = RList[0];
                                }
                                else
                                {
                                    _viewModel.RoomsList.Add(data);
                                    _viewModel._headerData.Room = data;
                                }
                            }
                            else
                            {
                                _viewModel.RoomsList.Add(data);
                                _viewModel._headerData.Room = data;
                            }
                        }
                        if (XEle.Attribute("CostCentreId") != null)
                            _viewModel._headerData.IsComplimentary = Convert.ToInt32(XEle.Attribute("CostCentreId").Value);
                        if (XEle.Attribute("ProjectId") != null)
                            _viewModel._headerData.IsCVST = Convert.ToInt32(XEle.Attribute("ProjectId").Value);
                        if (XEle.Attribute("ProfitCentreId") != null)
                            _viewModel._headerData.IsNoCharge = Convert.ToInt32(XEle.Attribute("ProfitCentreId").Value);
                        if (XEle.Attribute("CSTAccountId") != null)
                            _viewModel._headerData.IsCGSC = Convert.ToInt32(XEle.Attribute("CSTAccountId").Value);
                        if (XEle.Attribute("Vehicle") != null)
                        {
                            // Boolean.TryParse accepts only "True" or "False" in any letter case.
                            // A value such as "1" fails and leaves Inclusive false.
                            bool Inclusive = false;
                            Boolean.TryParse(XEle.Attribute("Vehicle").Value, out Inclusive);
                            _viewModel._headerData.Inclusive = (Boolean)Inclusive;
                        }
                    }
                    else if (XEle.Name.ToString() == "KOTSummaryData")
                    {
                        // BillDiscRate becomes the summary ServiceChargeRate, which every later
                        // ProductsData row copies and uses for its service charge.
                        if (XEle.Attribute("BillDiscRate") != null)
                            _viewModel._summaryData.ServiceChargeRate = Convert.ToDecimal(XEle.Attribute("BillDiscRate").Value);
                        if (XEle.Attribute("RoundoffTypeId") != null)
                        {
                            // The attribute is converted inside the predicate for each list entry.
                            // With no match, RoundoffType keeps its previous value.
                            List<MstType> roundofTypeList = _viewModel.roundoffTypeList.ToList().Where(x => x.Id.Equals(Convert.ToInt64(XEle.Attribute("RoundoffTypeId").Value))).ToList();
                            if (roundofTypeList != null && roundofTypeList.Count > 0)
                            {
                                _viewModel._summaryData.RoundoffType = roundofTypeList[0];
                            }
                        }
                        if (XEle.Attribute("OtherCosts") != null)
                            _viewModel._headerData.NCPercentage = Convert.ToDecimal(XEle.Attribute("OtherCosts").Value);
                    }
                    else if (XEle.Name.ToString() == "KOTHeaderData")
                    {
                        // This follows the room rule. The table matching by BaseData.Id is taken
                        // from TableNoList, or else the fetched table is appended. TemporaryTable
                        // then sets DueDays on whichever instance becomes TableNo, so the list
                        // entry itself is changed.
                        if (XEle.Attribute("TableNoId") != null)
                        {
                            PartyMstData tableData = lh.GetPartyMstData(XEle.Attribute("TableNoId").Value);
                            if (_viewModel.TableNoList.Count > 0)
                            {
                                List<PartyMstData> tableList = _viewModel.TableNoList.Where(x => x.BaseData.Id.Equals(tableData.BaseData.Id)).ToList();
                                if (tableList != null && tableList.Count > 0)
                                {
                                    if (XEle.Attribute("TemporaryTable") != null)
                                        tableList[0].PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                                    _viewModel._headerData.TableNo = tableList[0];
                                }
                                else
                                {
                                    if (XEle.Attribute("TemporaryTable") != null)
                                        tableData.PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                                    _viewModel.TableNoList.Add(tableData);
                                    _viewModel._headerData.TableNo = tableData;
                                }
                            }
                            else
                            {
                                if (XEle.Attribute("TemporaryTable") != null)
                                    tableData.PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("TemporaryTable").Value);
                                _viewModel.TableNoList.Add(tableData);
                                _viewModel._headerData.TableNo = tableData;
                            }
                        }
                        // SectionId has no null check and must be present. An id that is not in
                        // SectionList leaves Section unchanged.
                        List<PartyMstData> section = _viewModel.SectionList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(XEle.Attribute("SectionId").Value))).ToList();
                        if (section.Count > 0)
                        {
                            _viewModel._headerData.Section = section[0];
                        }

                        if (XEle.Attribute("WaiterId") != null)
                        {
                            _viewModel._headerData.Waiter = lh.GetCommonMstData(XEle.Attribute("WaiterId").Value);
                        }
                        if (XEle.Attribute("CaptainId") != null)
                        {
                            _viewModel._headerData.Captain = lh.GetCommonMstData(XEle.Attribute("CaptainId").Value);
                        }
                        // TowardsVNo must be present too. ItemWiseST changes only when TryParse
                        // succeeds: "true" sets it, while "1" fails to parse and keeps the old
                        // value.
                        if (!string.IsNullOrEmpty(XEle.Attribute("TowardsVNo").Value))
                        {
                            Boolean temp = false;
                            Boolean output = Boolean.TryParse(XEle.Attribute("TowardsVNo").Value, out temp);
                            {
                                if (output)
                                {
                                    _viewModel._headerData.ItemWiseST = temp;
                                }
                            }
                        }
                        
                    }
                    else if (XEle.Name.ToString() == "ProductsData")
                    {
                        // Each ProductsData element becomes one new row, appended to
                        // _bodyDataSource at the end of this branch. Its RNo is kept so the
                        // matching PendingSetoffData child can be found below.
                        KOTBodyData billdata = new KOTBodyData(_viewModel);
                        int OldKOTVNo = Convert.ToInt32(XEle.Attribute("RNo").Value);
                        if (XEle.Attribute("AreaId") != null)
                        {
                            // Here AreaId sets the row's table, whereas in HeaderData the same
                            // attribute name sets the room.
                            billdata.TableNo = lh.GetPartyMstDataById(XEle.Attribute("AreaId").Value);
                        }
                        if (XEle.Attribute("BeatId") != null)
                        {
                            // BeatId and RouteId are written onto the row's TableNo preferences. A
                            // RouteId of 0 or less leaves RoleId as TableNo already had it.
                            billdata.TableNo.PreferencesData.DueDays = Convert.ToInt32(XEle.Attribute("BeatId").Value);
                        }

                        if (XEle.Attribute("RouteId") != null)
                        {
                            if (Convert.ToInt32(XEle.Attribute("RouteId").Value) > 0)
                            {
                                billdata.TableNo.PreferencesData.Transporter.RoleId = Convert.ToInt32(XEle.Attribute("RouteId").Value);
                            }
                        }

                        // This repeats the header DivisionId rule for each row. A positive RoleId
                        // with DueDays not 1 picks the SplitList entry. Otherwise Split takes
                        // RoleId as its Id and, when positive, as its Name, so RoleId 3 with
                        // DueDays 1 gives Id 3 and Name "3".
                        if (billdata.TableNo.PreferencesData.Transporter.RoleId > 0 && billdata.TableNo.PreferencesData.DueDays != 1)
                        {
                            List<CommonMstData> tList = _viewModel.SplitList.Where(x => x.Id.Equals(billdata.TableNo.PreferencesData.Transporter.RoleId)).ToList();
                            if (tList != null && tList.Count > 0)
                            {
                                billdata.Split = tList[0];
                            }
                        }
                        else
                        {
                            billdata.Split.Id = billdata.TableNo.PreferencesData.Transporter.RoleId;
                            if (billdata.TableNo.PreferencesData.Transporter.RoleId > 0)
                                billdata.Split.Name = Convert.ToString(billdata.TableNo.PreferencesData.Transporter.RoleId);
                        }

                        // LineInfo has no null check and is stored as the row's KOTNo text.
                        billdata.KOTNo = XEle.Attribute("LineInfo").Value;

                        if (XEle.Attribute("ProductId") != null)
                        {
                            billdata.Product = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ProductId").Value);
                        }

                        if (XEle.Attribute("UnitId") != null)
                        {
                            billdata.Unit = lh.GetCommonMstData(XEle.Attribute("UnitId").Value);
                        }

                        if (XEle.Attribute("CF") != null)
                            billdata.CF = Convert.ToDecimal(XEle.Attribute("CF").Value);

                        // Rate, CustomsDutyRate, Qty, Gross and the discount and tax attributes
                        // below are read without null checks and must all be present.
                        // CustomsDutyRate fills OriginalRate.
                        billdata.Rate = Convert.ToDecimal(XEle.Attribute("Rate").Value);
                        billdata.OriginalRate = Convert.ToDecimal(XEle.Attribute("CustomsDutyRate").Value);
                        billdata.Qty = Convert.ToDecimal(XEle.Attribute("Qty").Value);
                        // QtyInBase is derived, not read: Qty 2 with CF 12 gives 24. Without a CF
                        // attribute, the CF the row already holds is used.
                        billdata.QtyInBase = billdata.Qty * billdata.CF;
                        billdata.Gross = Convert.ToDecimal(XEle.Attribute("Gross").Value);
                        if (XEle.Attribute("AddlDutyRate") != null)
                        {
                            billdata.NLC = Convert.ToDecimal(XEle.Attribute("AddlDutyRate").Value);
                        }
                        if (XEle.Attribute("AddlDuty") != null)
                        {
                            billdata.NLCAmount = Convert.ToDecimal(XEle.Attribute("AddlDuty").Value);
                        }
                        if (XEle.Attribute("CostCentreId") != null)
                            billdata.IsComplimentary = Convert.ToInt32(XEle.Attribute("CostCentreId").Value);
                        billdata.DiscRate = Convert.ToDecimal(XEle.Attribute("DiscRate").Value);
                        billdata.Disc = Convert.ToDecimal(XEle.Attribute("Disc").Value);
                        billdata.AddlDiscRate = Convert.ToDecimal(XEle.Attribute("BEDRate").Value);
                        billdata.AddlDisc = Convert.ToDecimal(XEle.Attribute("BED").Value);
                        billdata.VATRate = Convert.ToDecimal(XEle.Attribute("VATRate").Value);
                        billdata.VAT = Convert.ToDecimal(XEle.Attribute("VAT").Value);
                        billdata.STRate = Convert.ToDecimal(XEle.Attribute("ServiceTaxRate").Value);
                        billdata.ST = Convert.ToDecimal(XEle.Attribute("ServiceTax").Value);
                        // The same EdCessRate and EdCess attributes fill CessRate and Cess when
                        // taxTypeId is IGST, and EdCessRate and EdCess otherwise. taxTypeId is not
                        // read from the element, so its value comes from the row as constructed.
                        if (billdata.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)))
                        {
                            billdata.CessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);
                            billdata.Cess = Convert.ToDecimal(XEle.Attribute("EdCess").Value);
                        }
                        else
                        {
                            billdata.EdCessRate = Convert.ToDecimal(XEle.Attribute("EdCessRate").Value);
                            billdata.EdCess = Convert.ToDecimal(XEle.Attribute("EdCess").Value);
                        }
                        billdata.SHEdCessRate = Convert.ToDecimal(XEle.Attribute("SHEdCessRate").Value);
                        billdata.SHEdCess = Convert.ToDecimal(XEle.Attribute("SHEdCess").Value);
                        // The rate comes from the summary, not the row, so it is the saved rate
                        // only if KOTSummaryData was processed earlier.
                        billdata.ServiceChargeRate = _viewModel._summaryData.ServiceChargeRate;
                        billdata.Net = Convert.ToDecimal(XEle.Attribute("Net").Value);
                        // With IsRowWiseSC 0 the charge is a percentage of Net, so Net 200 at rate
                        // 10 gives 20. Otherwise it is a percentage of AssVal, which this branch
                        // does not fill from the element.
                        if (_viewModel._summaryData.IsRowWiseSC == 0)
                            billdata.ServiceCharges = (billdata.Net * _viewModel._summaryData.ServiceChargeRate / 100);
                        else
                            billdata.ServiceCharges = (billdata.AssVal * _viewModel._summaryData.ServiceChargeRate / 100);
                     

                        // Only a PendingSetoffData child whose RNo equals this row's RNo fills
                        // KOTQty, PendingId and PendingQty. If several match, the last one wins;
                        // if none matches, the fields keep their defaults.
                        foreach (XElement col in XEle.Elements())
                        {
                            if (col.Name.ToString() == "PendingSetoffData")
                            {
                                if (OldKOTVNo == Convert.ToInt32(col.Attribute("RNo").Value))
                                {
                                    billdata.KOTQty = Convert.ToDecimal(col.Attribute("KOTQty").Value);
                                    billdata.PendingId = Convert.ToInt64(col.Attribute("PendingId").Value);
                                    billdata.PendingQty = Convert.ToDecimal(col.Attribute("PendingQty").Value);
                                }
                            }
                        }

                        // This runs after the loop because it needs KOTQty: KOTQty 5 and Qty 3
                        // give CancelQty 2.
                        billdata.CancelQty = billdata.KOTQty - billdata.Qty;

                        if (XEle.Attribute("ProfitCentreId") != null)
                        {
                            billdata.CostCentre = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ProfitCentreId").Value);
                        }
                        _viewModel._bodyDataSource.Add(billdata);
                    }

                }
            }
            // Body summary and footer are rebuilt once, after all rows are added, so both see the
            // complete body.
            _viewModel.FillBodySummarytData();
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// A fixed set of named objects goes to the print design helper in Print mode. Each one is
        /// a fresh instance, and the header and footer are built from null, so no data from the
        /// current bill is passed.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper PR = new NewPrintDesignHelper(_menuItemId, PrintMode.Print.ToString());
            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
            pdo.Add(new PrintingDataObjects() { Name = "KOT Bills Details Data", Obj = new KOTBodyData(_viewModel) });
            pdo.Add(new PrintingDataObjects() { Name = "Body1", Obj = new KOTBodyData(_viewModel) });
            pdo.Add(new PrintingDataObjects() { Name = "KOT Bills Summary Data", Obj = new KOTBodyData(_viewModel) });
            pdo.Add(new PrintingDataObjects() { Name = "Currencies Data", Obj = new CurrenciesData() });
            PR.PrintDesignProcess(new KOTHeaderData(null), pdo, new KOTBillCollectionData(null), PrintMode.Print.ToString());
        }

        /// <summary>
        /// This reads the editMode field, not a parameter. A new bill is saved and an edited one
        /// updated, each through the split variant when either split flag is 1. Printing runs only
        /// when that step returns true, and all four branches print with ShowPrintAndSave.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            // _pendingId is set from the header branch's Id before any save or update, so Branch
            // must not be null here.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool isSucceeded = false;
            if (!editMode)
            {
                if (_viewModel._headerData.IsBillWiseSplit == 1 || _viewModel._headerData.IsItemWiseSplit == 1)
                {
                    if (SaveMechanismForBillAndItemWiseSplit())
                    {
                        isSucceeded = PrintMechanism(Convert.ToInt32(PrintVariation.ShowPrintAndSave));
                    }
                }
                else
                {
                    if (SaveMechanism(true))
                    {
                        isSucceeded = PrintMechanism(Convert.ToInt32(PrintVariation.ShowPrintAndSave));
                    }
                }
            }
            else
            {
                if (_viewModel._headerData.IsBillWiseSplit == 1 || _viewModel._headerData.IsItemWiseSplit == 1)
                {
                    if (UpdateMechanismForBillAndItemWiseSplit(true))
                    {
                        // editMode is cleared as soon as the update succeeds, before printing. If
                        // printing then fails, the next call on this screen takes the save path,
                        // not the update path.
                        editMode = false;
                        isSucceeded = PrintMechanism(Convert.ToInt32(PrintVariation.ShowPrintAndSave));
                    }
                }
                else
                {
                    if (UpdateMechanism(true))
                    {
                        editMode = false;
                        isSucceeded = PrintMechanism(Convert.ToInt32(PrintVariation.ShowPrintAndSave));
                    }
                }
            }
            // This reset runs only when printing reported success. By then PrintMechanism has
            // already refreshed the tables and cleared header and grid; this block adds the
            // transaction clear, resets _transId to 0 and hides the split tab.
            if (isSucceeded)
            {
                TableListRefressProcess();
                ClearTransaction();
                SetColorToTheLastVoucherNo();
                _viewModel._transId = 0;

                splitTabItem.Visibility = Visibility.Collapsed;
            }
            return isSucceeded;
        }

        /// <summary>
        /// Returns whether printing succeeded. On success it refreshes the tables, clears header
        /// and grid, and focuses the table combo.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isPrinted = false;
            if (_viewModel._headerData.IsBillWiseSplit == 1 || _viewModel._headerData.IsItemWiseSplit == 1)
            {
                // Split rows are grouped by VoucherNo: rows numbered 5, 5 and 6 give the list [5,
                // 6] and two prints, each with its own numbering, body, footer and currency list.
                // With no split rows nothing prints and false is returned.
                List<int> voucherNoList = _viewModel._kotSplitBodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
                int count = 0;
                List<PrintOptionsData> pod = new List<PrintOptionsData>();
                ObservableCollection<PrintOptionsData> pds = new ObservableCollection<PrintOptionsData>();
                if (voucherNoList != null && voucherNoList.Count > 0)
                {
                    foreach (int vNo in voucherNoList)
                    {
                        NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
                        List<KOTBodyData> bodyData = _viewModel._kotSplitBodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (bodyData != null && bodyData.Count > 0)
                        {
                            // The header voucher fields are overwritten for each voucher from its
                            // first row, so after the loop they hold the last voucher printed.
                            _viewModel._headerData.VoucherSeries = bodyData[0].VoucherSeries;
                            _viewModel._headerData.VoucherNo = bodyData[0].VoucherNo;
                            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

                            List<KOTBodyData> tList = KOTBillSplitBodyListForPrinting(bodyData);
                            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
                            pdo.Add(new PrintingDataObjects() { Name = "Body1", ObjList = tList });

                            KOTBillCollectionData tFooterData = UpdateFooterDataForBillSplit(tList);
                            List<CurrenciesData> tcList = CurrenciesDataForSplit(tFooterData.BillValue);
                            pdo.Add(new PrintingDataObjects() { Name = "Currencies Data", ObjList = tcList });
                            count++;
                            // The print design and its options are fetched only for the first
                            // voucher. The rest reuse them, each through its own new
                            // NewPrintHelper.
                            if (count == 1)
                            {
                                pod = nph.GetPrintDesign();
                                if (pod != null && pod.Count > 0)
                                {
                                    pds = nph.GetPrintOptionsDataSource();
                                }
                            }
                            // With a selected design, each split prints through it. Without one,
                            // the default print path is used and its result is kept.
                            if (pod.Count > 0)
                            {
                                nph.PrintProcessForSelectedDesign(pod, pds, _viewModel._headerData, pdo, tFooterData, printVariation);
                                isPrinted = true;
                            }
                            else
                            {
                                isPrinted = nph.PrintProcess(_viewModel._headerData, pdo, tFooterData, true, printVariation);
                            }
                        }

                    }
                }
            }
            else
            {
                // Without splits, the header takes _voucherSeries and voucherNo. The whole body
                // goes out under two names, together with the KOT summary and currencies, in a
                // single PrintProcess call that is passed _summaryData.
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                NewPrintHelper nph = new NewPrintHelper(_menuItemId);
                List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
                pdo.Add(new PrintingDataObjects() { Name = "KOT Bills Details Data", ObjList = _viewModel._bodyDataSource });
                pdo.Add(new PrintingDataObjects() { Name = "Body1", ObjList = _viewModel._bodyDataSource });
                pdo.Add(new PrintingDataObjects() { Name = "KOT Bills Summary Data", ObjList = _viewModel._kotSummaryBodyDataSource });
                pdo.Add(new PrintingDataObjects() { Name = "Currencies Data", ObjList = _viewModel._currenciesDataSource });
                isPrinted = nph.PrintProcess(_viewModel._headerData, pdo, _viewModel._summaryData, true, printVariation);
            }

            if (isPrinted)
            {
                TableListRefressProcess();
                _viewModel.HeaderClearingProcess();
                _viewModel.DataGridClearingProcess();
                comboTableNo.Focus();
            }
            return isPrinted;
        }
    }
}
