/*
 * Handles the Excel import side of the vehicle sales invoice screen: switching the screen into
 * import mode, writing a sample workbook, reading the main body, charges/deductions and payments
 * sheets into the view model's collections, and saving the imported rows as one voucher per group.
 * When a workbook is chosen, each sheet is sent by name to a fill method. That method maps rows
 * through a grid's columns, drops incomplete rows and appends a blank trailing row. Body import
 * also reads chassis numbers from the same sheet, checks each against the database and attaches
 * stored chassis details to its row. Saving strips the trailing blank row, groups the rest by
 * header-like fields and inserts each group separately, stopping at the first failed insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Xml.Linq;

using Excel = Microsoft.Office.Interop.Excel;
using System.Configuration;
using GarlaRex.ControlFactory;

using TalleTor.Constants;
using TalleTor.FusilEnums;
using GarlaRex.Helpers;

using TalleTor;
using TalleTor.Rules;


using PrivoLia;
using PrivoLia.TransactionsModel;
using RalbeFen.AutoModule;
using TalleTor.Helpers;
using TalleTor.DataModel;
using DevExpress.Xpf.Grid;
using System.Reflection;
using System.Data;
using System.Resources;
using System.Data.OleDb;
using System.Runtime.InteropServices.ComTypes;
using ValdaVio.Helper;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleSalesInvoicesUC.xaml
    /// </summary>
    public partial class VehicleSalesInvoicesUC : UserControl, ITransaction
    {
        /// <summary>
        /// Runs when the Import check box is checked, but only acts if the header's Import flag is
        /// already 1; it resets the body, leaves edit mode and reconfigures the header and body
        /// grids for import.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo(); // Last Voucher No & Series
                SettingMstTypeIdsToCustomLabelsForConfiguration(); // Setting MstTypeIds to Custom Labels for Configuration Settings
                ch.AddHeaderFieldsToBodyWhenImporting(wpHeader, dgBody, dgFooter); // Adding or Removing the Columns displayed in dgBody Based On Configuration Settings
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                // Counts the header panels still visible after the import-time collapse so the
                // screen layout can be adjusted to that count; the loop casts each child of
                // wpHeader to StackPanel, so every child must be one.
                int headerCount = 0;
                foreach (StackPanel sp in wpHeader.Children)
                {
                    if (sp.Visibility == Visibility.Visible)
                    {
                        headerCount = headerCount + 1;
                    }
                }
                SalesScreenConfigurationAdjustmentProcess(headerCount);
                // The sample-file and browse buttons are shown only once the screen is in import
                // mode.
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Starts the same import as the Browse button and returns 1 whatever happens, since
        /// ImportFromExcelProcess reports its own errors in a message box.
        /// </summary>
        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        /// <summary>
        /// Unchecking refreshes the transaction only when the header's Import flag has gone back to
        /// 0.
        /// </summary>
        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }
        }

        #region Begin ------ Chassis Nos

        /// <summary>
        /// Collects the stored chassis details the database returns for the model and colour of
        /// each body row, for the current _transId and the header's storage bin. Outside the
        /// vehicle-sales menu the list comes back empty.
        /// </summary>
        private List<PrivoLia.ChassisData> GetVehicleChassisNosList()
        {
            List<PrivoLia.ChassisData> ChassisData = new List<PrivoLia.ChassisData>();
            // Starting at 1 and testing count < Count skips the last row, the blank entry row.
            // Example: three rows (two filled, one blank) give count 1 and 2 for the filled rows,
            // then 3 < 3 fails for the blank one.
            int count = 1;

            if (_menuItemId == Convert.ToInt32(MenuItemId.VEHICLE_SALES))
            {
                foreach (AutoSalesBodyData _itemBody in _viewModel._bodyDataSource)
                {
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        count++;
                        // Each row gets its own request element with one VehicleChassisData child,
                        // so the database is called once per row and all results go into one list;
                        // rows sharing a model and colour can yield the same chassis twice.
                        XElement _xeChassisNos = new XElement("VehicleChassis");

                        XElement _xeChassisNosData = new XElement("VehicleChassisData",
                            new XAttribute("ModelId", _itemBody.VehicleModel.Id),
                            new XAttribute("TransId", _transId),
                            new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                            new XAttribute("SIMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_SALES)),
                            new XAttribute("PVMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_PURCHASE)),
                            new XAttribute("ReceiptsMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_RECEIPTS)),
                            new XAttribute("OSMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_OPENING_STOCK)),
                            new XAttribute("ColorId", _itemBody.Color.Id)
                            );

                        _xeChassisNos.Add(_xeChassisNosData);
                        string _result = dch.GetResultFromDataBase(SPName.spGetChassisNosForTransId.ToString(), _xeChassisNos, TransType.GET.ToString());
                        // The result is parsed as XML only when it is non-empty; each child
                        // element becomes one ChassisData.
                        if (!String.IsNullOrEmpty(_result))
                        {
                            XElement _xeProducts = XElement.Parse(_result);
                            foreach (XElement _xeItemData in _xeProducts.Elements())
                            {
                                PrivoLia.ChassisData _chassisData = new PrivoLia.ChassisData();
                               
                                // Every attribute here is read through .Value, so a child missing
                                // any of them throws; only AgainstTransId is optional and stays
                                // unset when absent.
                                _chassisData.ChassisNo = _xeItemData.Attribute("ChassisNo").Value;
                                _chassisData.EngineNo = _xeItemData.Attribute("EngNo").Value;
                                _chassisData.KeyNo = _xeItemData.Attribute("KeyNo").Value;
                                _chassisData.ManufacturingDate = Convert.ToDateTime(_xeItemData.Attribute("ManufacturingDate").Value);
                                _chassisData.BatteryNo = _xeItemData.Attribute("BatteryNo").Value;
                                _chassisData.BatteryMake = _xeItemData.Attribute("BatteryMake").Value;
                                _chassisData.WheelType = _xeItemData.Attribute("WheelType").Value;
                                _chassisData.Disc = Convert.ToInt32(_xeItemData.Attribute("Disc").Value);
                                _chassisData.AutoStart = Convert.ToInt32(_xeItemData.Attribute("AutoStart").Value);
                                _chassisData.Narration = _xeItemData.Attribute("Narration").Value;
                                if (_xeItemData.Attribute("AgainstTransId") != null)
                                    _chassisData.AgainstTransId = Convert.ToInt64(_xeItemData.Attribute("AgainstTransId").Value);

                                ChassisData.Add(_chassisData);
                            }
                        }
                    }
                }
            }
            return ChassisData;
        }

        #endregion End   ------ Chassis Nos

        #region Excel
        /// <summary>
        /// Builds the same request as GetVehicleChassisNosList, but puts one VehicleChassisData
        /// child per body row into a single element and makes no database call; outside the
        /// vehicle-sales menu the element has no children.
        /// </summary>
        private XElement GetInputXelmentBasedOnMenuItemId()
        {
            XElement _xeChassisNos = new XElement("VehicleChassis");
            int count = 1;

            if (_menuItemId == Convert.ToInt32(MenuItemId.VEHICLE_SALES))
            {
                foreach (AutoSalesBodyData _itemBody in _viewModel._bodyDataSource)
                {
                    // Same counter as in GetVehicleChassisNosList: the blank last body row is
                    // skipped.
                    if (count < _viewModel._bodyDataSource.Count)
                    {
                        count++;

                        XElement _xeChassisNosData = new XElement("VehicleChassisData",
                             new XAttribute("ModelId", _itemBody.VehicleModel.Id),
                             new XAttribute("TransId", _transId),
                             new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                             new XAttribute("SIMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_SALES)),
                             new XAttribute("PVMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_PURCHASE)),
                             new XAttribute("ReceiptsMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_RECEIPTS)),
                             new XAttribute("OSMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_OPENING_STOCK)),
                             new XAttribute("ColorId", _itemBody.Color.Id)
                             );

                        _xeChassisNos.Add(_xeChassisNosData);
                    }
                }
            }
            return _xeChassisNos;
        }

        #region Begin ------ Start an Import Methods
        /// <summary>
        /// Builds a charges/deductions control and adds a Ref Bill No text column bound two-way to
        /// RefBillNo, updated on every change. Its grid is the column template for both the sample
        /// file and the charges sheet import, so that sheet's layout includes this extra column.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(true);
            DataGridTextColumn refBillNo = new DataGridTextColumn();
            refBillNo.Header = "Ref Bill No";
            refBillNo.Width = 100;

            Binding refBillNoBinding = new Binding("RefBillNo");
            refBillNoBinding.Mode = BindingMode.TwoWay;
            refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNo.Binding = refBillNoBinding;

            cdUC.dgBody.Columns.Add(refBillNo);
            return cdUC;
        }

        /// <summary>
        /// Same as GetChargesDeductionsUC, for the payments control, whose grid is the template for
        /// the payments sheet.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC pUC = new PaymentsUC(true);
            DataGridTextColumn refBillNo = new DataGridTextColumn();
            refBillNo.Header = "Ref Bill No";
            refBillNo.Width = 100;

            Binding refBillNoBinding = new Binding("RefBillNo");
            refBillNoBinding.Mode = BindingMode.TwoWay;
            refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            refBillNo.Binding = refBillNoBinding;

            pUC.dgBody.Columns.Add(refBillNo);
            return pUC;
        }

        /// <summary>
        /// Writes a sample workbook with one tab per grid, from the main body, charges and payments
        /// grids in that order. On import the charges and payments sheets are read under the names
        /// dgBody1 and dgBody2, and the main sheet under dgBody's name.
        /// </summary>
        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            ChargesDeductionsUC cdUC = GetChargesDeductionsUC();
            PaymentsUC pUC = GetPaymentsUC();
            GenerateSampleFile gsf = new GenerateSampleFile();
            List<DataGrid> dgsForSampleFile = new List<DataGrid>();
            DataGridTextColumn refBillNo = new DataGridTextColumn();

            dgsForSampleFile.Add(dgBody);
            dgsForSampleFile.Add(cdUC.dgBody);
            dgsForSampleFile.Add(pUC.dgBody);

            gsf.GenerateSampleFileForTransactionsWithTabs(dgsForSampleFile, "Vehicle Sales Invoice");
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void ImportFromExcelProcess()
        {

            try
            {
                // A null or empty path from the dialog ends the method with nothing changed.
                string _filePath = ih.OpenDialogBox();
                if (!String.IsNullOrEmpty(_filePath))
                {
                    // The Excel application made here is closed and quit in the finally block,
                    // even when a fill method throws; that exception then reaches the outer catch.
                    Excel._Application excelObj = new Excel.Application();
                    Excel.Workbook excelWorkBook = null;
                    try
                    {
                    excelWorkBook = excelObj.Workbooks.Open(_filePath);

                    // A sheet is matched by name only. A sheet whose name is not one of the three
                    // grid names is skipped. After the loop the workbook is closed, saving
                    // changes, and Excel is quit.
                    foreach (Excel.Worksheet worksheet in excelWorkBook.Worksheets)
                    {
                        if (worksheet.Name == dgBody.Name.ToString())
                        {
                            // The sheet is looked up again by name, and its used range is handed
                            // to the fill method together with the file path and sheet name.
                            Excel.Worksheet excelWorkSheet = (Excel.Worksheet)excelWorkBook.Sheets[dgBody.Name.ToString()];
                            Excel.Range xlRange = excelWorkSheet.UsedRange;

                            FillingValuesToBody(xlRange, _filePath, worksheet.Name);
                        }
                        else if (worksheet.Name == "dgBody1") //for charges deductions
                        {
                            Excel.Worksheet excelWorkSheet = (Excel.Worksheet)excelWorkBook.Sheets["dgBody1"];
                            Excel.Range xlRange = excelWorkSheet.UsedRange;

                            FillingValuesToChargesDeductionsBody(xlRange, _filePath, worksheet.Name);
                        }
                        else if (worksheet.Name == "dgBody2") //for payments
                        {
                            Excel.Worksheet excelWorkSheet = (Excel.Worksheet)excelWorkBook.Sheets["dgBody2"];
                            Excel.Range xlRange = excelWorkSheet.UsedRange;

                            FillingValuesToPaymentsBody(xlRange, _filePath, worksheet.Name);
                        }
                    }
                    }
                    finally
                    {
                        if (excelWorkBook != null)
                            excelWorkBook.Close(true, Type.Missing, Type.Missing);
                        excelObj.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, reading or filling is shown with the exception's
                // message and is not rethrown.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }



        /// <summary>
        /// Replaces the payments collection with rows read from the sheet and mapped through the
        /// payments grid's columns; a row is kept only when its account Id and its amount are both
        /// above zero.
        /// </summary>
        private void FillingValuesToPaymentsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._paymentsDataSource.Clear();
            PaymentsUC pUC = GetPaymentsUC();
            List<PaymentsData> paymentsList = ((List<object>)ih.GetDataFromExcel(fileName, range, pUC.dgBody, new PaymentsData(), null, sheetName)).Cast<PaymentsData>().ToList();

            if (paymentsList != null && paymentsList.Count > 0)
            {
                _viewModel._paymentsDataSource = new ObservableCollection<PaymentsData>(paymentsList.Where(x => x.Account.Id > 0 && x.Amount > 0).ToList());
            }

            // A blank PaymentsData is appended even when nothing was imported, so the grid keeps
            // its empty entry row; the summary is then recomputed.
            _viewModel._paymentsDataSource.Add(new PaymentsData());
            _viewModel.UpdatePaymentsSummary();
        }

        /// <summary>
        /// Replaces the charges/deductions collection with rows from the sheet; each row starts
        /// from a prototype built with the header date, quantity 1, the header tax class and
        /// transaction type "2".
        /// </summary>
        private void FillingValuesToChargesDeductionsBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._chargesDeductionDataSource.Clear();
            ChargesDeductionsUC cdUC = GetChargesDeductionsUC();
            // Four default values passed to GetDataFromExcel along with the prototype row.
            object[] customFields = new object[4];
            customFields[0] = DateTime.Now;
            customFields[1] = 0m;
            customFields[2] = new CommonMstData();
            customFields[3] = string.Empty;

            List<ChargesDeductionData> chargesDeductionsList = ((List<object>)ih.GetDataFromExcel(fileName, range, cdUC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "2"), customFields, sheetName)).Cast<ChargesDeductionData>().ToList(); //set 1 as default quatity

            if (chargesDeductionsList != null && chargesDeductionsList.Count > 0)
            {
                // The Select lambda sets the header tax class and transaction type "2" on every
                // imported row; the trailing ToList forces the deferred query to run, and without
                // it no row would change.
                chargesDeductionsList.Select(x => { x.TaxClass = _viewModel._headerData.TaxClass; x.TransactionType = "2"; return x; }).ToList();
                // A row is kept only when its account Id is above zero and it has a positive
                // charge or deduction.
                _viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(chargesDeductionsList.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
            }

            // As with payments, a blank row built with the same constructor values is appended,
            // then the summary is updated.
            _viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, 1, _viewModel._headerData.TaxClass, "2")); //set 1 as default quatity
            _viewModel.UpdateChargedDeductionsSummary();
        }

        /// <summary>
        /// Fills the body from the main sheet, branch-wise, then reads the same range again through
        /// the chassis grid's columns to attach chassis details to each kept row.
        /// </summary>
        public void FillingValuesToBody(Excel.Range range, string fileName, string sheetName)
        {
            _viewModel._bodyDataSource.Clear();
            List<AutoSalesBodyData> bodyList = new List<AutoSalesBodyData>();

            bodyList = ((List<object>)ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new AutoSalesBodyData(_viewModel), _viewModel, sheetName, _viewModel._headerData.Branch.BaseData, new MstTypeGroup().PartiesGroup, (int)MstTypeId.Party)).Cast<AutoSalesBodyData>().ToList();

            if (bodyList != null && bodyList.Count > 0)
            {
                // A row is kept only with a model Id above zero and a quantity of exactly 1, so
                // each kept row stands for one vehicle and one chassis number.
                _viewModel._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<AutoSalesBodyData>(bodyList.Where(x => x.VehicleModel.Id > 0 && x.Qty == 1).ToList());

            }

            // The blank entry row goes last; the loop below and ImportSaveProcess rely on it being
            // there.
            _viewModel._bodyDataSource.Add(new AutoSalesBodyData(_viewModel));

            ChassisNoSalesUC cnsUC = new ChassisNoSalesUC(isFromExcel: true);
            List<PrivoLia.ChassisData> cnsList = new List<PrivoLia.ChassisData>();

            cnsList = ((List<object>)ih.GetDataFromExcel(fileName, range, cnsUC.dgBody, new PrivoLia.ChassisData(), null, sheetName)).Cast<PrivoLia.ChassisData>().ToList();
            // Drops chassis entries at the same positions the body filter dropped, keeping cnsList
            // aligned with the kept body rows. Example: body rows A (qty 1), B (qty 2), C (qty 1)
            // and chassis entries a, b, c give body A, C and chassis a, c. This relies on both
            // reads returning the sheet rows in the same order.
            cnsList = cnsList.Where((c, i) => i < bodyList.Count && bodyList[i].VehicleModel.Id > 0 && bodyList[i].Qty == 1).ToList();

            List<PrivoLia.ChassisData> vehicleChassisNosList = new List<PrivoLia.ChassisData>();
            // Stored chassis details for the models and colours now in the body; each imported
            // number is matched against this list below.
            vehicleChassisNosList = GetVehicleChassisNosList();

            int count = 0;
            foreach (AutoSalesBodyData _itemBody in _viewModel._bodyDataSource)
            {
                // Skips the blank last row; cnsList[count] is read for every other row, so cnsList
                // must hold at least as many entries as there are kept body rows.
                if (count < _viewModel._bodyDataSource.Count - 1)
                {
                    if (cnsList != null && cnsList.Count > 0 && !String.IsNullOrEmpty(cnsList[count].ChassisNo))
                    {
                        bool exists = false;
                        // A new invoice checks the number against purchase, opening stock and
                        // receipt entries; in edit mode the check passes the current transaction
                        // Id instead.
                        if (editMode == false)
                        {
                            exists = GivenChassisNoExistsOrNot(cnsList[count].ChassisNo);
                        }
                        else
                        {
                            exists = GivenChassisNoExistsOrNotAtEditMode(cnsList[count].ChassisNo);
                        }

                        // Only numbers the database reports as existing are attached; any other
                        // number leaves the row without chassis data.
                        if (exists == true)
                        {
                            PrivoLia.ChassisData _chassisData = new PrivoLia.ChassisData();
                            // If several stored entries share the number, the last match wins; if
                            // none matches, an empty ChassisData with no chassis number is still
                            // added to the row.
                            if (vehicleChassisNosList != null && vehicleChassisNosList.Count > 0)
                            {
                                foreach (PrivoLia.ChassisData _vehiData in vehicleChassisNosList)
                                {
                                    if (cnsList[count].ChassisNo == _vehiData.ChassisNo)
                                    {
                                        _chassisData.ChassisNo = cnsList[count].ChassisNo;
                                        _chassisData.EngineNo = _vehiData.EngineNo;
                                        _chassisData.KeyNo = _vehiData.KeyNo;
                                        _chassisData.BatteryNo = _vehiData.BatteryNo;
                                        _chassisData.BatteryMake = _vehiData.BatteryMake;
                                        _chassisData.ManufacturingDate = _vehiData.ManufacturingDate;
                                        _chassisData.AutoStart = _vehiData.AutoStart;
                                        _chassisData.Disc = _vehiData.Disc;
                                        _chassisData.WheelType = _vehiData.WheelType;
                                        _chassisData.Narration = _vehiData.Narration;
                                        _chassisData.AgainstTransId = _vehiData.AgainstTransId;
                                        // LineInfo receives the matched chassis number.
                                        _itemBody.LineInfo = _vehiData.ChassisNo;
                                    }
                                }
                            }

                            _itemBody.ChassisDataSource.Add(_chassisData);
                        }
                    }
                }
                count++;
            }

            // Clearing ItemsSource first makes the grid rebind to _bodyDataSource, which is
            // replaced by a new collection whenever rows were imported.
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _viewModel._bodyDataSource;

            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Returns false only when the stored procedure answers exactly "0"; an empty, null or any
        /// other answer counts as existing. The current _viewModel._transId is sent with the
        /// number.
        /// </summary>
        public bool GivenChassisNoExistsOrNotAtEditMode(string chassisNo)
        {
            XElement _xeChassisNo = new XElement("ChassisNoData",
                new XAttribute("ChassisNo", chassisNo),
                new XAttribute("TransId", _viewModel._transId)
                );

            string _result = dch.GetResultFromDataBase(SPName.spCheckChassisNoExistsOrNotAtEditMode.ToString(), _xeChassisNo, TransType.CHECK_CHASSIS_NO_AT_EDIT.ToString());
            if (!String.IsNullOrEmpty(_result))
            {
                if (_result == "0")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as the edit-mode check, but sends the purchase, opening stock and receipt menu
        /// ids instead of a transaction Id.
        /// </summary>
        public bool GivenChassisNoExistsOrNot(string chassisNo)
        {
            XElement _xeChassisNo = new XElement("ChassisNoData",
                new XAttribute("ChassisNo", chassisNo),
                new XAttribute("PVMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_PURCHASE)),
                new XAttribute("OSMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_OPENING_STOCK)),
                new XAttribute("VReceiptsMenuItemId", Convert.ToInt32(MenuItemId.VEHICLE_RECEIPTS))
                );

            string _result = dch.GetResultFromDataBase(SPName.spCheckChassisNoExistsOrNot.ToString(), _xeChassisNo, TransType.CHECK_CHASSIS_NO.ToString());
            if (!String.IsNullOrEmpty(_result))
            {
                if (_result == "0")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves the imported body as one voucher per group of rows that share date, party, ref
        /// bill number, remarks, voucher type, ref bill date and executive. Example: rows r1 and r2
        /// for party P1 and bill 10, and r3 for party P2 and bill 11, all on one day, give two
        /// groups and two vouchers.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool saveStatus = false;

            // The last row must be the blank entry row; on an empty collection RemoveAt(-1)
            // throws.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1); // Removing the last row which is empty

            // Dates are grouped by their string forms, and each key is looked up again to build
            // one representative row per group; only the key fields are set on it.
            IEnumerable<AutoSalesBodyData> data = from t in _viewModel._bodyDataSource
                                                  group t by new { date = t.DateAsString, party = t.Party.BaseData.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id } into grp
                                                  select new AutoSalesBodyData(_viewModel)
                                                  {
                                                      Date = Convert.ToDateTime(grp.Key.date),
                                                      Party = lh.GetPartyMstData(grp.Key.party.ToString()),
                                                      RefBillNo = grp.Key.refBillNo,
                                                      Remarks = grp.Key.remarks,
                                                      VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
                                                      RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
                                                      Executive = lh.GetCommonMstData(grp.Key.executive)
                                                  };
            List<AutoSalesBodyData> bodySalesList = data.ToList();

            if (bodySalesList != null && bodySalesList.Count > 0)
            {
                foreach (AutoSalesBodyData item in bodySalesList)
                {
                    // The group's rows are picked again from the body by comparing date parts and
                    // ids, so each saved voucher gets every line of its group.
                    List<AutoSalesBodyData> filterList = _viewModel._bodyDataSource.Where(x => x.Date.Date == Convert.ToDateTime(item.Date).Date && x.Party.BaseData.Id == item.Party.BaseData.Id
                        && x.RefBillNo.Equals(item.RefBillNo)
                        && x.Remarks.Equals(item.Remarks)
                        && x.VoucherType.Id == item.VoucherType.Id
                        && x.RefBillDate.Date == Convert.ToDateTime(item.RefBillDate).Date
                        && x.Executive.Id == item.Executive.Id).ToList();

                    if (filterList != null && filterList.Count > 0)
                    {
                        // Saving stops at the first failed group. Groups saved before it are not
                        // undone here, and the result is that of the last group attempted, or
                        // false when there were no rows.
                        saveStatus = SavingTransactionsProcess(filterList);

                        if (saveStatus == false)
                        {
                            break;
                        }
                    }
                }
            }

            return saveStatus;
        }

        /// <summary>
        /// Gets the pending Id and the next transaction Id (the branch's current one plus 1) for
        /// the header branch and stores them on the view model before the XML is built, then
        /// inserts the voucher and reads back the voucher number.
        /// </summary>
        private bool SavingTransactionsProcess(List<AutoSalesBodyData> filterList)
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id); // To Get Pending Id
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.BaseData.Id) + 1; // To Get Trans Id

            XElement xe = GetXElementForSaveForImport(filterList);

            string _result = dch.GetResultFromDataBase(SPName.spSaveVehicleSalesDetails.ToString(), xe, TransType.INSERT.ToString());
            // voucherNo is a field; TryParse sets it to 0 when the result is not an integer, so
            // the else branch is reached exactly when parsing fails.
            bool _res = int.TryParse(_result, out voucherNo);

            if (_res && voucherNo > 0)
            {
                // A positive number becomes the last voucher number shown, formatted with the
                // current series, and is recorded as the last series and number.
                _viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
            }
            else if (!_res && !(voucherNo > 0))
            {
                msh.MessageBox(MessageType.Error, "Please check the entered values.");
            }
            // Returns whether the result parsed as an integer, so a parsed value of zero or less
            // changes nothing and shows no message, yet counts as success.
            return _res;
        }
        #endregion End   ------- Start an Import Methods

        #endregion Excel
    }
}
