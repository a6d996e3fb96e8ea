/*
 * Loads a saved purchase voucher back into the form for editing and prints vouchers, either as one
 * voucher or split by voucher number for imports and for BSD rows. EditProcess sends the series
 * and number as XML to a stored procedure and fills the view model from the XML it gets back. It
 * then locks controls, restores pending-order data for each body row and keeps the pre-edit
 * quantities, balance and rows. PrintTransactionProcess saves or updates first, and only on
 * success calls PrintMechanism. PrintMechanism trims the last item of each collection, passes
 * named sections to NewPrintHelper and clears the form once printing succeeds. Everything is
 * shared through _viewModel, editMode and the edited-voucher fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.ObjectModel;
using System.Data;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Rules;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Core;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using DataRow = System.Data.DataRow;
using DataRowView = System.Data.DataRowView;
using DataTable = System.Data.DataTable;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
using Newtonsoft.Json.Linq;
using DevExpress.Xpf.Grid;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesPurchaseVouchersUC.xaml
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region Methods

        /// <summary>
        /// Returns the raw XML from the database whatever happens, so callers can test it
        /// themselves. An empty result shows an error and sets editMode to false. A non-empty
        /// result that parses to nothing or has no child elements leaves the form cleared and
        /// editMode unchanged.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            // The request wraps the menu item id, series and number as attributes of a VoucherData
            // element inside a Voucher element.
            XElement partyData =
               new XElement(LandevelXml.Voucher.ToString(),
                           new XElement(LandevelXml.VoucherData.ToString(),
                           new XAttribute(LandevelParams.MenuItemId.ToString(), _menuItemId),
                           new XAttribute(LandevelParams.VS.ToString(), voucherSeries_Edit), new XAttribute(LandevelParams.VN.ToString(), voucherNo_Edit)));

            string resultXml = dch.GetResultFromDataBase(SPName.GetTransactionsHSPMedicinesPurchaseVouchersDataForEditProcedureName.ToString(), partyData, TransType.GetTransactionSupplementaryData.ToString());


            if (!string.IsNullOrEmpty(resultXml))
            {
                // The form is cleared before anything is loaded, so values from a previous voucher
                // can't mix with the edited one.
                ClearingTheTransactionValues();

                if (LoginUserOptions.EnableRMA)
                {
                    _viewModel._maxBarcodeRNo = 0;
                    // The out argument overwrites _maxBarcodeRNo, and the return value becomes
                    // _maxRNo. Both are read only when RMA is enabled.
                    _viewModel._maxRNo = ch.GetMaxRNoandBarcodeRNo(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId,out _viewModel._maxBarcodeRNo);

                }
                XElement element = cmh.ConvertStringToXElement(resultXml);

                if (element != null && element.HasElements)
                {
                    // editMode must be true before the fill call, because it is passed into
                    // FillValuesOfTheTransactionForTheEditedVoucherNo.
                    editMode = true;
                    //Setting the Parameter to true for AllowLTIContent as it should not happen while Editing
                    _viewModel._headerData.NotAllowLTIContent = true;
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(element,true,editMode);
                    //Resetting the parameter to false(For AllowLTIContent)
                    _viewModel._headerData.NotAllowLTIContent = false;
                    ReassignPartyMstDataItemsSources();
                    // The branch can't be changed on an existing voucher, and the pending-order
                    // and pending-receipt panels are hidden as well.
                    comboBranch.IsEnabled = false;
                    HideButtonsAtEditMode();
                    editedVoucherNo = voucherNo_Edit;
                    // The full voucher text is displayed as the last voucher number. Its split
                    // form gives the series as element 0, which is stored so the later update can
                    // target the same voucher.
                    string voucherText = _viewModel.tvH.GetEditedVoucherVS(element);
                    _viewModel._headerData.LastVNo = voucherText;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VoucherTextPart.VoucherText);
                    string[] edVS = vsnd.GetVoucherSeriesAndVoucherNoBySpliting(voucherText);
                    editedVoucherSeries = edVS[0];                    
                    // Must run after the fill, because it and the following steps read the freshly
                    // loaded body rows.
                    SetBarcodePreviousQty(true);
                    SetPendingDataForEdit();
                    if (LoginUserOptions.EnableRMA) SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
                    //For getting the old Transaction productQtyList for further check that whether the qty is updated or not
                    oldProductQtyListForEdit = _viewModel.GetInventoryInputProductQtyList();
                    // The voucher's own footer balance is added to the party balance. For example,
                    // a party balance of 500 with a footer balance of 200 shows 700 while editing.
                    _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
                    foreach (MedicinesPurchaseVouchersBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        // Each loaded row is appended to _editedBodyDataList, so the rows as they
                        // stood before editing remain available alongside the editable grid
                        // source.
                        _viewModel._editedBodyDataList.Add(bodyData);
                    }
                    // The footer balance from before editing is kept here, separately from the
                    // adjusted party balance above.
                    editedFooterBalance = _viewModel._footerData.Balance;
                    _viewModel.DoNotAllowDuplicateProducts();
                    //TaxclassReFilling
                    TaxClassReFilling();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }
            return resultXml;
        }

        /// <summary>
        /// Runs only while reposting. A tax class with an Id of 0 or below is left as loaded; a
        /// positive Id is replaced with the record returned for that Id.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (this.isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long id = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(id);
                }
            } 
        }

        /// <summary>
        /// Locks the grid cells of every row whose product passes the barcode-type check, leaving
        /// only the QtyToPrint column editable. Index i pairs each item of _bodyDataSource with row
        /// i of dgBody, so the grid must show its items in the same order as the collection.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<MedicinesPurchaseVouchersBodyData> _bodyDataSource, DataGrid dgBody)
        {
            int i=0;
            foreach (MedicinesPurchaseVouchersBodyData hSPMedicinesPurchaseVouchersBodyData in _bodyDataSource)
            {
                MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(hSPMedicinesPurchaseVouchersBodyData.Product.Id);
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                {
                    
                    
                    // With UI virtualization, rows that are off-screen have no container and
                    // ContainerFromIndex returns null. Updating the layout and scrolling the row
                    // into view forces its container to be created before the second attempt.
                    var _Row = (DataGridRow) dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    if(_Row == null){
                        dgBody.UpdateLayout();
                        dgBody.ScrollIntoView(dgBody.Items[i]);
                        _Row = (DataGridRow) dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                    }
                    if(_Row != null){
                        DataGridCellsPresenter _Presenter = GetVisualChild<DataGridCellsPresenter>(_Row);
                        if(_Presenter == null){
                            // If the cells presenter still isn't found, the row is scrolled to its
                            // first column and the search is tried once more. If it fails again,
                            // the row is left unlocked.
                            dgBody.ScrollIntoView(dgBody.Items[i],dgBody.Columns[0]);
                            _Presenter = GetVisualChild<DataGridCellsPresenter>(_Row);
                        }
                        if (_Presenter != null)
                        {
                            int n = dgBody.Columns.Count();
                            for (var j = 0; j <= n - 1; j++)
                            {
                                DataGridCell _Cell = (DataGridCell) _Presenter.ItemContainerGenerator.ContainerFromIndex(j);
                                if (_Cell != null)
                                {
                                    // Cells are matched by the column's SortMemberPath rather than
                                    // by position, so columns can be reordered without breaking
                                    // this check.
                                    if (_Cell.Column.SortMemberPath.Equals("QtyToPrint"))
                                    {
                                        _Cell.IsEnabled = true;
                                    }
                                    else
                                    {
                                        _Cell.IsEnabled = false;
                                    }
                                }
                            }
                            // The flag is cleared only when the cells were actually reached and
                            // disabled, so the row state and the grid stay in agreement.
                            hSPMedicinesPurchaseVouchersBodyData.IsBarcodeEditable = false;
                        }
                    }
                }

                // i advances for every row, including skipped ones, to keep it aligned with the
                // grid's item index.
                i++;
            }
        }

        /// <summary>
        /// After the view model is refilled, the combos are bound again to its current branch,
        /// contra account and party lists, so the loaded selections have matching items.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;            
        }

        private void HideButtonsAtEditMode()
        {
            spPendingOrders.Visibility = Visibility.Collapsed;
            spPendingReceipts.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rows with a PendingId of 0 or below are skipped. Each positive id makes its own database
        /// call, so the number of calls grows with the number of linked rows.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (MedicinesPurchaseVouchersBodyData bodyData in _viewModel._bodyDataSource)
            {
                if (bodyData.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(bodyData.PendingId, bodyData);
                }
            }
        }

        /// <summary>
        /// Fills the pending-document fields of one body row from the pending record's XML. If the
        /// XML has several child elements, each one overwrites the same fields, so the last child
        /// wins.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, MedicinesPurchaseVouchersBodyData data)
        {
            XElement partyData = new XElement(LandevelXml.Voucher.ToString(),
                          new XElement(LandevelXml.VoucherData.ToString(),
                          new XAttribute(LandevelParams.PendingId.ToString(), pendingId)));

            string resultXml = dch.GetResultFromDataBase(SPName.GetPendingDataForAGivenPendingIdSPName.ToString(), partyData,
                   TransType.GetPendingDataForAGivenPendingIdProcedureName.ToString());
            if (!string.IsNullOrEmpty(resultXml))
            {
                XElement element = cmh.ConvertStringToXElement(resultXml);
                if (element != null && element.HasElements)
                {
                    foreach (XElement childOfFooterData in element.Elements())
                    {
                        // PendingTypeId, PendingVNo, PendingValue and PendingSetoffValue are read
                        // without a null check, so the result must carry them. PendingDate,
                        // RefBillNo and RefBillDate are optional and are set only when present.
                        data.PendingTypeId = Convert.ToInt32(childOfFooterData.Attribute(LandevelParams.PendingTypeId.ToString()).Value);
                        data.PendingVNo = childOfFooterData.Attribute(LandevelParams.PendingVNo.ToString()).Value;
                        data.PendingVNo = childOfFooterData.Attribute(LandevelParams.PendingVNo.ToString()).Value;
                        if (childOfFooterData.Attribute(LandevelParams.PendingDate.ToString()) != null)
                        {
                            data.PendingDate = childOfFooterData.Attribute(LandevelParams.PendingDate.ToString()).Value;
                        }
                        if (childOfFooterData.Attribute(LandevelParams.RefBillNo.ToString()) != null)
                        {
                            data.PendingRefBillNo = childOfFooterData.Attribute(LandevelParams.RefBillNo.ToString()).Value;
                        }
                        if (childOfFooterData.Attribute(LandevelParams.RefBillDate.ToString()) != null)
                        {
                            data.PendingRefBillDate = childOfFooterData.Attribute(LandevelParams.RefBillDate.ToString()).Value;
                        }
                        data.PendingQty = Convert.ToDecimal(childOfFooterData.Attribute(LandevelParams.PendingValue.ToString()).Value);
                        decimal pendingSetoffValue = Convert.ToDecimal(childOfFooterData.Attribute(LandevelParams.PendingSetoffValue.ToString()).Value);
                        // The row's own QtyInBase is added back to the quantity not yet set off.
                        // For example, a pending quantity of 100 with 60 set off and 20 on this
                        // row gives a balance of 100 - 60 + 20 = 60.
                        data.PendingBalanceQty = ((data.PendingQty - pendingSetoffValue) + data.QtyInBase);
                        // A row linked to a sales order or a sales delivery challan locks the
                        // product, quantity, bin and party fields and marks the whole transaction
                        // as raised against another document.
                        if (data.PendingTypeId == Convert.ToInt32(PendingType.SalesOrder) || data.PendingTypeId == Convert.ToInt32(PendingType.SalesDelChallan))
                        {
                            DisableProductQtyBinAndPartyFields();
                            isAgainstTransaction = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the print designer in Preview mode. Each section gets a freshly constructed sample
        /// object rather than the voucher's rows. The section names match those PrintMechanism
        /// passes when it prints.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            #region getting details for Design Print

            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_menuItemId);

            List<PrintingDataObjects> TextObjs = new List<PrintingDataObjects>();
            TextObjs.Add(new PrintingDataObjects()
            {
                Name = "Purchase Voucher",
                Obj = new MedicinesPurchaseVouchersBodyData(_viewModel)
            });

            TextObjs.Add(new PrintingDataObjects()
            {
                Name = "Body1",
                Obj = new MedicinesPurchaseVouchersBodyData(_viewModel)
            });

            TextObjs.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2")

            });

            TextObjs.Add(new PrintingDataObjects()
            {
                Name = "Payments",
                Obj = new PaymentsData()
            });

            TextObjs.Add(new PrintingDataObjects()
            {
                Name = "Import Costs",
                Obj = new ImportCostData()
            });

            TextObjs.Add(new PrintingDataObjects()
            {
                Name = "Allocated Costs",
                Obj = new AllocatedCostData()
            });


            pdh.PrintDesignProcess(new MedicinesPurchaseVouchersHeaderData(_viewModel), TextObjs, new MedicinesPurchaseVouchersSummaryData(_viewModel), ValdaVio.PrintMode.Preview.ToString());

            #endregion
        }

        /// <summary>
        /// The pending id is refreshed for the header's branch before saving, so the save or update
        /// uses the current value.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool isPrinted = false;
            if (!editMode)
            {
                // A new voucher is saved and an edited one is updated. Printing happens only when
                // that call's result converts to true, so a failed save prints nothing and
                // isPrinted stays false.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    isPrinted = PrintMechanism(1);
                }

            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // editMode is cleared before printing, so once the print finishes the form
                    // behaves as a new entry again.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    isPrinted = PrintMechanism(1);
                }
            }
            return isPrinted;
        }
        #region Print Mechanism

        /// <summary>
        /// Prints the current voucher and returns whether it printed. On success it clears the form
        /// and recomputes the footer and summary values. On failure the form keeps its values,
        /// minus the items removed below.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isPrinted = false;
            // An Import value of 0 prints a single voucher. Any other value prints one voucher for
            // each distinct VoucherNo found in the body rows.
            if (_viewModel._headerData.Import == 0)
            {
                // The header takes its series and number from the form's own fields, which hold
                // the voucher just saved or updated.
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);

                NewPrintHelper ph = new NewPrintHelper(_menuItemId);

                // The last item is removed from each non-empty collection before printing. These
                // are the live collections, so the grids lose that item too. The footer's RowCount
                // is then taken from what remains: 4 body rows become 3 rows printed and a
                // RowCount of 3.
                if (_viewModel._bodyDataSource.Count > 0) _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                if (_viewModel._paymentsDataSource.Count > 0) _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0) _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                if (_viewModel._importCostsDataSource.Count > 0) _viewModel._importCostsDataSource.RemoveAt(_viewModel._importCostsDataSource.Count - 1);
                if (_viewModel._allocatedCostsDataSource.Count > 0) _viewModel._allocatedCostsDataSource.RemoveAt(_viewModel._allocatedCostsDataSource.Count - 1);
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;

                // When emailing, the helper also gets the voucher number and the party's email
                // address.
                if (sendEmail)
                {
                    ph._emailPrintHelper = true;
                    ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    ph._toMailId = _viewModel._headerData.PartyEmail;
                }
                List<PrintingDataObjects> TextObjects = new List<PrintingDataObjects>();

                TextObjects.Add(new PrintingDataObjects()
                {
                    Name = "Purchase Voucher",
                    ObjList = _viewModel._bodyDataSource
                });

                TextObjects.Add(new PrintingDataObjects()
                {
                    Name = "Body1",
                    ObjList = _viewModel._bodyDataSource
                });

                TextObjects.Add(new PrintingDataObjects()
                {
                    Name = "Charges Deductions",
                    ObjList = _viewModel._chargesDeductionDataSource
                });

                TextObjects.Add(new PrintingDataObjects()
                {
                    Name = "Payments",
                    ObjList = _viewModel._paymentsDataSource
                });

                TextObjects.Add(new PrintingDataObjects()
                {
                    Name = "Import Costs",
                    ObjList = _viewModel._importCostsDataSource
                });

                TextObjects.Add(new PrintingDataObjects()
                {
                    Name = "Allocated Costs",
                    ObjList = _viewModel._allocatedCostsDataSource
                });
                isPrinted = ph.PrintProcess(_viewModel._headerData, TextObjects, _viewModel._footerData, true, printVariation);

                // BSD vouchers are printed after the main voucher, using the same print variation.
                PrintMechanismForBSD(printVariation);
            }
            else
            {
                // The body rows are grouped by VoucherNo. For example, rows numbered 5, 5 and 7
                // give vNos [5, 7], and two vouchers are printed.
                List<int> vNos = (from x in _viewModel._bodyDataSource select x.VoucherNo).Distinct().ToList();
                List<PrintOptionsData> pList = new List<PrintOptionsData>();
                ObservableCollection<PrintOptionsData> pDataSource = new ObservableCollection<PrintOptionsData>();
                int rowNo = 0;
                if (vNos != null && vNos.Count > 0)
                {
                    foreach (int vNo in vNos)
                    {
                        List<MedicinesPurchaseVouchersBodyData> details = (from x in _viewModel._bodyDataSource where (x.VoucherNo.Equals(vNo)) select x).ToList();
                        if (details != null && details.Count > 0)
                        {
                            // The shared header is overwritten from the group's first row, so
                            // after the loop it holds the last group's values.
                            SetImportHeaderFields(details);

                            NewPrintHelper ph = new NewPrintHelper(_menuItemId);
                            if (sendEmail)
                            {
                                ph._emailPrintHelper = true;
                                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                                ph._toMailId = _viewModel._headerData.PartyEmail;
                            }
                            List<PrintingDataObjects> TextObjects = new List<PrintingDataObjects>();

                            TextObjects.Add(new PrintingDataObjects()
                            {
                                Name = "Purchase Voucher",
                                ObjList = details
                            });

                            TextObjects.Add(new PrintingDataObjects()
                            {
                                Name = "Body1",
                                ObjList = details
                            });

                            // Only the charges whose RefBillNo matches the group's first row are
                            // printed with that group. Payments, import costs and allocated costs
                            // go into every group unfiltered.
                            TextObjects.Add(new PrintingDataObjects()
                            {
                                Name = "Charges Deductions",
                                ObjList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(details[0].RefBillNo)).ToList()
                            });

                            TextObjects.Add(new PrintingDataObjects()
                            {
                                Name = "Payments",
                                ObjList = _viewModel._paymentsDataSource
                            });

                            TextObjects.Add(new PrintingDataObjects()
                            {
                                Name = "Import Costs",
                                ObjList = _viewModel._importCostsDataSource
                            });

                            TextObjects.Add(new PrintingDataObjects()
                            {
                                Name = "Allocated Costs",
                                ObjList = _viewModel._allocatedCostsDataSource
                            });
                            MedicinesPurchaseVouchersSummaryData upFdata = UpdateImportFooterData(details);
                            rowNo++;
                            // The print design list and options are fetched only for the first
                            // group and then reused for every later group, even though each group
                            // creates its own helper.
                            if (rowNo == 1)
                            {
                                pList = ph.GetPrintDesign();
                                if (pList != null && pList.Count > 0)
                                {
                                    pDataSource = ph.GetPrintOptionsDataSource();
                                }
                            }
                            // When a design list exists, every group prints with it and counts as
                            // printed. Otherwise each group falls back to PrintProcess, and
                            // isPrinted keeps only the last group's result.
                            if (pList.Count > 0)
                            {
                                ph.PrintProcessForSelectedDesign(pList, pDataSource, _viewModel._headerData, TextObjects, upFdata, printVariation);
                                isPrinted = true;
                            }
                            else
                            {
                                isPrinted = ph.PrintProcess(_viewModel._headerData, TextObjects, upFdata, true, printVariation);
                            }
                        }
                    }
                }
            }
            if (isPrinted)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return isPrinted;
        }

        /// <summary>
        /// Runs only when the header's IsBSD is 1 and bsdFinalList has rows. It prints one voucher
        /// per distinct VoucherNo in that list, using the print designs of the PurchaseRequisition
        /// menu item rather than this form's menu.
        /// </summary>
        private void PrintMechanismForBSD(int printVariation)
        {
            bool isPrinted = false;
            
            if (_viewModel._headerData.IsBSD == 1 && this.bsdFinalList!=null && this.bsdFinalList.Count>0)
            {
                int rowNo = 0;
                List<int> vNos = (from x in this.bsdFinalList select x.VoucherNo).Distinct().ToList();
                
                if(vNos!=null && vNos.Count>0)
                {
                    List<PrintOptionsData> pList = new List<PrintOptionsData>();
                    ObservableCollection<PrintOptionsData> pDataSource = new ObservableCollection<PrintOptionsData>();
                    // One helper serves every group here, so the email address is set once and
                    // only the email voucher number changes per group.
                    NewPrintHelper ph = new NewPrintHelper(Convert.ToInt32(MenuItemId.PurchaseRequisition));
                    if (sendEmail)
                    {
                        ph._emailPrintHelper = true;                        
                        ph._toMailId = _viewModel._headerData.PartyEmail;
                    }
                    
                    foreach (int vNo in vNos)
                    {
                        List<MedicinesPurchaseVouchersBodyData> details = (from x in this.bsdFinalList where (x.VoucherNo.Equals(vNo)) select x).ToList();
                        if (details != null && details.Count > 0)
                        {
                            // The shared header, including ToBranch, is overwritten from each
                            // group's first row and keeps the last group's values until
                            // PrintMechanism clears the form.
                            _viewModel._headerData.VoucherSeries = details[0].VoucherSeries;
                            _viewModel._headerData.VoucherNo = details[0].VoucherNo;
                            _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                            _viewModel._headerData.ToBranch = details[0].ToBranch;
                            if (sendEmail) ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                           
                            MedicinesPurchaseVouchersSummaryData upFdata = UpdateImportFooterData(details);
                            rowNo++;
                            if (rowNo == 1)
                            {
                                // As in the import path, the design list is fetched once for the
                                // first group and reused for the rest.
                                pList = ph.GetPrintDesign();
                                if (pList != null && pList.Count > 0)
                                {
                                    pDataSource = ph.GetPrintOptionsDataSource();
                                }
                            }
                          if (pList.Count > 0)
                          {
                              ph.PrintProcessForSelectedDesign(pList, pDataSource, _viewModel._headerData, details, upFdata, printVariation);                              
                              isPrinted = true;
                          }
                          else
                          {
                              // This fallback call passes the group's rows directly and no print
                              // variation, unlike the selected-design call above.
                              isPrinted = ph.PrintProcess(_viewModel._headerData, details, upFdata, true);
                          }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the voucher-level fields from the first row of one import group into the shared
        /// header. The list must not be empty; both callers check for that before calling.
        /// </summary>
        private void SetImportHeaderFields(List<MedicinesPurchaseVouchersBodyData> data)
        {
            _viewModel._headerData.VoucherSeries = data[0].VoucherSeries;
            _viewModel._headerData.VoucherNo = data[0].VoucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsnd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
                // IsImportPrinting is true only while Date is assigned and is set back to false
                // straight after, so the flag is visible only during that one assignment.
                _viewModel._headerData.IsImportPrinting = true;
            _viewModel._headerData.Date = data[0].Date;
                _viewModel._headerData.IsImportPrinting = false;

            _viewModel._headerData.Party = data[0].Party;

            _viewModel._headerData.Remarks = data[0].Remarks;
            _viewModel._headerData.VoucherType = data[0].VoucherType;

            _viewModel._headerData.RefBillNo = data[0].RefBillNo;

            _viewModel._headerData.RefBillDate = data[0].RefBillDate;

            _viewModel._headerData.Executive = data[0].Executive;
        }
        #endregion

        #endregion
    }
}
