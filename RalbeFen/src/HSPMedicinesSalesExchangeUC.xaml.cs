/*
 * A pharmacy point-of-sale exchange dialog, hosted in a custom window, in which the operator
 * builds a grid of items to exchange. Rows come from three places: the collection passed in, every
 * line of an earlier bill looked up by its bill number, or barcode matches the user ticks in a
 * barcode picker window. All rows live in _bodyDataSource, which is bound to dgBody, and rows the
 * user deletes are also collected in _editedExchangeList. In edit mode, OK and row deletion both
 * call EditModeExchangingBarcodeVlidation, which checks that enough stock exists for any drop from
 * a row's previous quantity. isPOSWithFinancialPosting picks which pair of sale and return menu
 * ids is sent with every lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex;
using PrivoLia.HospitalManagementModel;
using PrivoLia;
using TalleTor;
using System.Collections.ObjectModel;
using RalbeFen.Helpers;
using TalleTor.DataModel;
using System.Xml.Linq;
using GarlaRex.Helpers;
using System.Data;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using BarcodesValidationHelper = TalleTor.Helpers.BarcodesValidationHelper;
using CheckBarcodeExistsData = TalleTor.DataModel.CheckBarcodeExistsData;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesSalesExchangeUC.xaml
    /// </summary>
    public partial class HSPMedicinesSalesExchangeUC : UserControl
    {
        #region Variables
        /// <summary>
        /// Hosts this control with Ok and Cancel buttons; after the dialog closes, the caller reads
        /// its OKClicked flag together with the public row lists.
        /// </summary>
        public ControlFactory.CustomWindow _cwin;
        /// <summary>
        /// Storage bin sent with barcode lookups and used to filter stock rows during edit-mode
        /// validation.
        /// </summary>
        long storageBinId = 0;
        /// <summary>
        /// Picks between the HospitalPharmacyPOS/HospitalPharmacyReturn and
        /// MedicalPOS/MedicalPOSReturn menu id pairs, and decides whether the exchange-day limit
        /// applies to bill number lookups.
        /// </summary>
        bool isPOSWithFinancialPosting = true;
        /// <summary>
        /// Bound to dgBody. It holds the same row objects the caller passed in, so edits to a row's
        /// fields reach the caller's objects, but adding or removing rows does not change the
        /// caller's collection.
        /// </summary>
        public ObservableCollection<HSPMedicinesSalesExchangeBodyData> _bodyDataSource;
        /// <summary>
        /// Starts as the general unit master list and is replaced with a product's own units
        /// whenever a unit combo box loads.
        /// </summary>
        public List<PrivoLia.CommonMstData> UnitList = new List<PrivoLia.CommonMstData>();
        private ListHelper lh;
        MSGHelper msh;
        /// <summary>
        /// Working date from the caller. Bill age and the date sent with barcode lookups are
        /// measured against it, not against the clock.
        /// </summary>
        private DateTime dt1 = new DateTime();
        ConfigurationHelper ch;
        DataConnHelper dch;
        VoucherSeriesNoDisplayHelper vsd;
        /// <summary>
        /// Every row removed through miDelete_Click is appended here, so the caller can tell which
        /// rows were dropped.
        /// </summary>
        public List<HSPMedicinesSalesExchangeBodyData> _editedExchangeList;
        private bool _editMode = false;
        /// <summary>
        /// Filled by reference during body configuration with the grid's user-required columns.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        BarcodesValidationHelper bvh;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the window, creates the helpers and the empty row collection, copies in any
        /// existing exchange rows, wires the key handlers, then applies configuration.
        /// userRequiredBodyDict is created before ApplyingConfiguration because that call fills it
        /// by reference.
        /// </summary>
        public HSPMedicinesSalesExchangeUC(ObservableCollection<HSPMedicinesSalesExchangeBodyData> exchangeDataSoure, DateTime dt, long binId, bool POSWithFinancialPosting, bool editMode)
        {
            InitializeComponent();
            storageBinId = binId;
            isPOSWithFinancialPosting = POSWithFinancialPosting;
            _editMode = editMode;
            // The window is created before the helpers so that its OK button exists when the click
            // handler is attached at the end of the constructor.
            _cwin = new ControlFactory.CustomWindow(this, "Ok", "Cancel", "Exchange");
            _cwin.Width = 1000;
            _cwin.Height = 600;
            this.dt1 = dt;
            lh = new ListHelper();
            msh = new MSGHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            bvh = new BarcodesValidationHelper();
            vsd = new VoucherSeriesNoDisplayHelper();

            _bodyDataSource = new ObservableCollection<HSPMedicinesSalesExchangeBodyData>();
            _editedExchangeList = new List<HSPMedicinesSalesExchangeBodyData>();
            // With no incoming rows the grid starts empty. Otherwise the rows are copied one by
            // one, so _bodyDataSource stays a separate collection from the caller's.
            if (exchangeDataSoure.Count > 0)
            {
                AssignExchangeBodyDataSource(exchangeDataSoure);
            }
            txtBarcode.KeyDown += new KeyEventHandler(txtBarcode_KeyDown);
            txtBillNo.KeyDown += new KeyEventHandler(txtBillNo_KeyDown);
            // The grid is bound to the collection itself, so later Add, Remove and Clear calls
            // show up without rebinding.
            dgBody.ItemsSource = _bodyDataSource;
            userRequiredBodyDict = new Dictionary<string, string>();
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            // Numbers each row as it is realised. Removals need DataGridHelper to renumber the
            // rows that remain.
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
            ApplyingConfiguration();
            DisableGSTName();
            // The flag is set before btnOk_Click is attached, and btnOk_Click sets OKClicked and
            // closes the window itself only when its checks pass.
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        /// <summary>
        /// To disable GST name
        /// </summary>
        private void DisableGSTName()
        {
            // When the login option is on, the tax columns are relabelled with VAT wording.
            // Otherwise the XAML headers stay as they are.
            if (LoginUserOptions.DisableGSTName)
            {
                dgtcVATRate.Header = "VAT Rate";
                dgtcVAT.Header = "VAT";
            }
        }
        #endregion

        #region Configuration

        /// <summary>
        /// To Applying the Configuration code for Header and Body
        /// </summary>
        private void ApplyingConfiguration()
        {
            // Loads the saved layout under the "Accounting POS Exchange" key. With no saved layout
            // the control keeps its XAML defaults.
            XElement CF = ch.GetApplyingConfiguraionXElementForCustomWindows("Accounting POS Exchange");
            if (CF != null)
            {
                foreach (XElement XEle in CF.Elements())
                {
                    // Header children are applied to the wpHeader panel, using an
                    // AccountingExchangeData instance as the template. A Body child configures the
                    // grid's columns. Children with any other name are ignored.
                    if (XEle.Name.ToString().Equals("Header"))
                    {
                        List<XElement> headerConfigList = XEle.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(headerConfigList, new AccountingExchangeData(), wpHeader);
                    }
                    else if (XEle.Name.ToString().Equals("Body"))
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, XEle, ref userRequiredBodyDict);
                    }
                }
            }
        }
        #endregion

        #region items Source
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)//for product units combobox item sources
        {
            LoadedEventForProductUnitsCB(sender, e);
        }

        /// <summary>
        /// Fills a row's unit combo box with that product's base unit first, followed by its
        /// alternative units. Nothing happens unless the combo's DataContext is a
        /// HSPMedicinesSalesBodyData whose product id is positive.
        /// </summary>
        private void LoadedEventForProductUnitsCB(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                HSPMedicinesSalesBodyData md = cb.DataContext as HSPMedicinesSalesBodyData;
                if (md != null)
                {
                    if (md.Product.Id > 0)
                    {
                        // The shared UnitList is replaced rather than appended to, so each combo
                        // shows only the units of its own row's product.
                        UnitList = new List<PrivoLia.CommonMstData>();
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData baseUnitData = mph.GetMstBaseUnitDataByGivenId(md.Product.Id);
                        List<ItemAlternativeUnitsData> m_AltUnitDataList = mph.GetMstAlternativeUnitsDataListByGivenId(md.Product.Id);
                        UnitList.Add(baseUnitData.BaseUnit);
                        foreach (ItemAlternativeUnitsData iau in m_AltUnitDataList)
                        {
                            // Skips an alternative unit whose id matches the base unit, so the
                            // base unit is not listed twice. For example, base unit id 3 with
                            // alternatives 3 and 7 gives the list [3, 7].
                            if (!(iau.AlternativeUnit.Id == baseUnitData.BaseUnit.Id))
                            {
                                UnitList.Add(iau.AlternativeUnit);
                            }
                        }
                        cb.ItemsSource = UnitList;
                    }
                }
            }

        }
        #endregion

        /// <summary>
        /// Decides whether the dialog may close as accepted. If the grid is empty it closes at
        /// once. If no row has a positive quantity it shows an error and stays open. Otherwise it
        /// closes only when the mode-specific check succeeds.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if(_editMode)
            {
                bool qtyCheck = false;
                if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                {
                    // Only rows with a quantity above zero are validated, so rows with zero
                    // quantity never block closing.
                    List<HSPMedicinesSalesExchangeBodyData> _bodyData = _bodyDataSource.Where(x => x.Qty > 0).ToList();
                    if (_bodyData != null && _bodyData.Count > 0)
                    {
                        foreach (HSPMedicinesSalesExchangeBodyData data in _bodyData)
                        {
                            // Stops at the first row that fails. That row's validation has already
                            // shown its own message, so no further message is shown here.
                            if (EditModeExchangingBarcodeVlidation(data))
                            {
                                qtyCheck = true;
                            }
                            else
                            {
                                qtyCheck = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        qtyCheck = false;
                        msh.MessageBox(MessageType.Error, "Qty should be greater than zero.");
                    }

                    if (qtyCheck)
                    {
                        _cwin.OKClicked = true;
                        _cwin.Close();
                    }
                }

                else
                {
                    _cwin.OKClicked = true;
                    _cwin.Close();
                }
            }
            else
            {
                bool qtyCheck = false;
                if (_bodyDataSource != null && _bodyDataSource.Count > 0)
                {
                    List<HSPMedicinesSalesExchangeBodyData> _bodyData = _bodyDataSource.Where(x => x.Qty > 0).ToList();
                    if (_bodyData != null && _bodyData.Count > 0)
                    {
                        // qtyCheck becomes true once the loop runs, which it does whenever at
                        // least one row has a positive quantity. Outside edit mode, no stock check
                        // is made.
                        foreach (HSPMedicinesSalesExchangeBodyData d in _bodyDataSource)
                        {
                            qtyCheck = true;
                        }

                    }
                    else
                    {
                        qtyCheck = false;
                        msh.MessageBox(MessageType.Error, "Qty should be greater than zero.");
                    }
                    if (qtyCheck)
                    {
                        _cwin.OKClicked = true;
                        _cwin.Close();
                    }
                }

                else
                {
                    _cwin.OKClicked = true;
                    _cwin.Close();
                }
            }
            
        }
        /// <summary>
        /// Used to host the control for layout configuration. Only the XAML is initialised, and the
        /// window, helpers and row collection stay null.
        /// </summary>
        public HSPMedicinesSalesExchangeUC(bool forConfiguration)
        {
            InitializeComponent();
        }

        #region Assigning Exchange Data
        /// <summary>
        /// To Assign Exchange Data into datagrid
        /// </summary>
        /// <param name="exchangeDataSource"></param>
        private void AssignExchangeBodyDataSource(ObservableCollection<HSPMedicinesSalesExchangeBodyData> exchangeDataSource)
        {
            // Adds each incoming row object itself, in order, so the grid shows the rows in the
            // caller's sequence.
            foreach (HSPMedicinesSalesExchangeBodyData data in exchangeDataSource)
            {
                _bodyDataSource.Add(data);
            }
        }
        #endregion

        #region Filling Body Values
        /// <summary>
        /// To Fill Barcode data to Datagrid When BillNo text gets obtained
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBillNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Runs only on Enter with a non-empty bill number.
            if (e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtBillNo.Text))
                {
                    string billNo = txtBillNo.Text;
                    // If rows from this bill number are already in the grid, the whole grid is
                    // cleared before reloading, so reloading a bill replaces its rows instead of
                    // duplicating them. Rows are compared against the upper-cased text. Any other
                    // bill's rows are kept and the new bill's rows are appended after them.
                    List<HSPMedicinesSalesExchangeBodyData> sameBarcodeRowsList = _bodyDataSource.Where(x => x.VoucherNo.Equals(billNo.ToUpper())).ToList();
                    if (sameBarcodeRowsList != null && sameBarcodeRowsList.Count > 0)
                    {
                        _bodyDataSource.Clear();
                        GetExchangeBarcodeDataOnBillNo();
                    }
                    else
                    {
                        GetExchangeBarcodeDataOnBillNo();
                    }
                }
            }
        }

        /// <summary>
        /// to Get Barcode data of particular Bill number  
        /// </summary>
        private void GetExchangeBarcodeDataOnBillNo()
        {
            // The bill number must split into exactly two parts, the voucher series and the
            // voucher number. Anything else counts as an invalid bill.
            string billNo = txtBillNo.Text;
            string[] voNoSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(billNo);
            if (voNoSeries != null && voNoSeries.Length.Equals(2))
            {
                XElement xEle = new XElement("Data");
                // The request always carries the sale and return menu ids of the active POS mode
                // along with the series and number.
                if (isPOSWithFinancialPosting)
                {
                    xEle = new XElement("Data",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.HospitalPharmacyPOS)),
                    new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.HospitalPharmacyReturn)),
                    new XAttribute("VS", voNoSeries[0]),
                    new XAttribute("VN", voNoSeries[1]));
                }
                else
                {
                    xEle = new XElement("Data",
                    new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MedicalPOS)),
                    new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.MedicalPOSReturn)),
                    new XAttribute("VS", voNoSeries[0]),
                    new XAttribute("VN", voNoSeries[1]));
                }

                string result = dch.GetResultFromDataBase(SPName.USP_GetExchangeBarcodeData.ToString(), xEle, TransType.SLSExchangebyBillNoAsDataTable.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    // The bill date and exchange-day limit default to now and zero. Each top-level
                    // element overwrites them, so the last element's values are the ones used.
                    int exchangeDays = 0;
                    DateTime billDate = DateTime.Now;
                    //Getting data as xmlElement
                    XElement dataXEle = XElement.Parse(result);
                    //Getting Bill date
                    foreach (XElement XEle in dataXEle.Elements())
                    {
                        billDate = Convert.ToDateTime(XEle.Attribute("Date").Value);
                        // ExchangeDays is kept only when it is positive, so zero or a negative
                        // value leaves the limit off.
                        if (XEle.Attribute("ExchangeDays").Value != null && Convert.ToInt32(XEle.Attribute("ExchangeDays").Value) > 0)
                            exchangeDays = Convert.ToInt32(XEle.Attribute("ExchangeDays").Value);
                    }
                    // The age in whole days is counted against the working date dt1.
                    TimeSpan elapsedDate = dt1.Subtract(billDate);
                    int date = elapsedDate.Days;
                    // The age limit applies only when a positive limit exists and the mode is
                    // financial posting. Otherwise any bill age is accepted. Example: with a limit
                    // of 7, a bill dated 10 days before dt1 gives 10 <= 7, which is false, so the
                    // error is shown.
                    if ((exchangeDays > 0 && isPOSWithFinancialPosting) ? date <= exchangeDays : true)
                    {
                        // Must run before the bill number box is cleared on the next line, because
                        // each new row copies its voucher number from txtBillNo.Text.
                        GetBodyFillingValuesByBillNo(dataXEle);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Entered Voucher No is not valid or returned or exchanged");
                    }
                    // The box is cleared and refocused whether or not the bill was accepted, ready
                    // for the next entry.
                    txtBillNo.Text = string.Empty;
                    txtBillNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Enter Valid BillNo");
                    txtBillNo.Text = string.Empty;
                    txtBillNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Enter Valid BillNo");
                txtBillNo.Text = string.Empty;
                txtBillNo.Focus();
            }
        }
        #endregion

        #region Auto generation for Rows
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows 1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region Barcode
        /// <summary>
        /// To Assign barcode textbox barcodes into bodyDataSource
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // On Enter, looks up the typed barcode, lets the user pick matches in BarcodeWindowUC,
            // and puts the ticked rows into the grid in place of any rows with the same barcode.
            if (e.Key == Key.Return)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text))
                {
                    //xml
                    XElement xEle = new XElement("ReportData",
                                                 new XElement("Options",
                                                     new XAttribute("BarcodeString", txtBarcode.Text),
                                                     new XAttribute("BinId", storageBinId),
                                                     new XAttribute("POSMenuItemId", Convert.ToInt32(isPOSWithFinancialPosting ? MenuItemId.HospitalPharmacyPOS : MenuItemId.MedicalPOS)),
                                                     new XAttribute("POSReturnMenuItemId", Convert.ToInt32(isPOSWithFinancialPosting ? MenuItemId.HospitalPharmacyReturn : MenuItemId.MedicalPOSReturn))
                                                 )
                                            );
                    string result = string.Empty;
                    // The exchange-day limit is fetched from the database on every Enter.
                    int exchangeDays = GetExchangeDays();
                    if (exchangeDays > 0)
                    {
                        // With a limit in force, the working date and the limit are added to the
                        // ReportData root rather than to Options, and the date-aware lookup is
                        // used. The SM login option chooses which transaction type is requested.
                        xEle.Add(new XAttribute("Date", dt1.ToString("yyyy-MM-dd")), new XAttribute("ExchangeDays", exchangeDays));
                        if (!LoginUserOptions.EnableSM)
                            result = dch.GetResultFromDataBase(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), xEle, TransType.BarcodeDataByBarcodeStringAsDataTableForExchangingWithDate.ToString());
                        else
                            result = dch.GetResultFromDataBase(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), xEle, TransType.BarcodeDataByBarcodeStringAsDataTableForSMExchangingWithDate.ToString());
                    }
                    else
                    {
                        // With no limit, the SM login option switches between two different stored
                        // procedures, both asked for the same transaction type.
                        if (!LoginUserOptions.EnableSM)
                            result = dch.GetResultFromDataBase(SPName.USP_GetSalesExchangedBarcodeData.ToString(), xEle, TransType.HospitalExchangingBarcodeResultAsDataTable.ToString());
                        else
                            result = dch.GetResultFromDataBase(SPName.USP_GetBarcodeData.ToString(), xEle, TransType.HospitalExchangingBarcodeResultAsDataTable.ToString());
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement dataXEle = XElement.Parse(result);
                            // This local picker window hides the bvh validation helper field
                            // inside this block. It is always given the HospitalPharmacyPOS menu
                            // id, whatever the posting mode.
                            BarcodeWindowUC bvh = new BarcodeWindowUC(dataXEle, (int)MenuItemId.HospitalPharmacyPOS);
                            bvh._cwin.ShowDialog();
                            if (bvh._cwin.OKClicked)
                            {
                                // Rows whose Select equals 1 are the ones ticked in the picker. If
                                // the picker is cancelled, nothing changes and the barcode text
                                // stays in the box.
                                List<HSPMedicinesSalesExchangeBodyData> rowDataList = bvh._MedcinesExchangeBodyDataSource.Where(x => x.Select.Equals(1)).ToList();
                                if (rowDataList != null && rowDataList.Count > 0)
                                {
                                    // All old rows matching any picked barcode (ignoring case) are
                                    // removed first, and only then are the picked rows added. If
                                    // the two steps were mixed, a second picked row with the same
                                    // barcode would remove the row just added for the first.
                                    foreach (var item in rowDataList)
                                    {
                                        HSPMedicinesSalesExchangeBodyData data = item;
                                        List<HSPMedicinesSalesExchangeBodyData> sameBarcodeRowsList = _bodyDataSource.Where(x => x.Barcode.ToLower().Equals(data.Barcode.ToLower())).ToList();
                                        if (sameBarcodeRowsList != null && sameBarcodeRowsList.Count > 0)
                                        {
                                            foreach (HSPMedicinesSalesExchangeBodyData item1 in sameBarcodeRowsList)
                                            {
                                                _bodyDataSource.Remove(item1);
                                            }
                                        }
                                    }
                                    foreach (HSPMedicinesSalesExchangeBodyData bodyData in rowDataList)
                                    {
                                        _bodyDataSource.Add(bodyData);
                                    }
                                }
                                // Runs even when nothing was picked, so the headers always match
                                // the current row count.
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);//after deleting anyrow of datagrid the row header does not refreshed properly , this helper will refresh the rowheader after the deletion
                                txtBarcode.Text = string.Empty;
                                txtBarcode.Focus();
                            }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please Enter valid Barcode.");
                        txtBarcode.Text = string.Empty;
                        txtBarcode.Focus();
                    }
                }

            }
        }


        /// <summary>
        /// To get exchange days
        /// </summary>
        private int GetExchangeDays()
        {
            // Returns 0 when the lookup returns nothing or a value that is not an integer, because
            // TryParse leaves EXDays at zero on failure. Callers treat 0 as no limit.
            int EXDays = 0;
            XElement root = new XElement("Trans");
            string result = dch.GetResultFromDataBase(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), root, TransType.GetExchangeDaysForAccountingPOS.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out EXDays);
            }
            return EXDays;
        }
        #region Get Datas after big window
        /// <summary>
        /// Returns true for every barcode without checking the grid.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            return true;
        }
        /// <summary>
        /// Turns the bill lookup result into grid rows. The loop walks root, then group, then
        /// sub-group, and each element at the deepest level becomes one row. All rows share the
        /// bill-level tax-inclusive flag, the typed bill number and the bill date.
        /// </summary>
        private void GetBodyFillingValuesByBillNo(XElement dataXEle)
        {
            int inclusive = 0;
            // The OrderVNoId of the first Data child is used as the Inclusive value for every row.
            // When it is absent, Inclusive stays 0.
            if (dataXEle.Element("Data") != null && dataXEle.Element("Data").Attribute("OrderVNoId") != null)
                inclusive = Convert.ToInt32(dataXEle.Element("Data").Attribute("OrderVNoId").Value);
            foreach (XElement majorGroupEle in dataXEle.Elements().Elements())
            {
                foreach (XElement subGroupEle in majorGroupEle.Elements())
                {
                    HSPMedicinesSalesExchangeBodyData bData = new HSPMedicinesSalesExchangeBodyData();
                    //Voucher Series and Number data will be assigned to body - Inclusive of tax - VN - BillDate. 
                    bData.Inclusive = inclusive;
                    bData.VoucherNo = txtBillNo.Text;
                    if (subGroupEle.Attribute("TransId") != null)
                        bData.TransId = Convert.ToInt64(subGroupEle.Attribute("TransId").Value);
                    bData.Product = lh.GetMasterDataFromDataBaseUsingMstId(subGroupEle.Attribute("ProductId").Value);
                    // Each top-level element overwrites BillDate, so every row gets the last
                    // element's date in short date form.
                    foreach (XElement XEle in dataXEle.Elements())
                    {
                        bData.BillDate = Convert.ToDateTime(XEle.Attribute("Date").Value).ToShortDateString();
                    }
                    bData.Unit = lh.GetCommonMstData(subGroupEle.Attribute("UnitId").Value);
                    bData.Description = bData.Product.Description;
                    bData.Executive = lh.GetCommonMstData(subGroupEle.Attribute("ExecutiveId").Value);
                    bData.Color = lh.GetCommonMstData(subGroupEle.Attribute("ColorId").Value);
                    bData.Size = lh.GetCommonMstData(subGroupEle.Attribute("SizeId").Value);
                    bData.CF = Convert.ToDecimal(subGroupEle.Attribute("CF").Value);
                    // IssuedQty is stored in the line's unit. With CF 1 it comes from QtyInBase.
                    // With CF above 1 the IssuedQty attribute is divided by CF; for example, 24
                    // with CF 12 gives 2. A CF below 1 leaves IssuedQty unset.
                    if (bData.CF == 1)
                    {
                        if (subGroupEle.Attribute("QtyInBase") != null)
                            bData.IssuedQty = bData.CF * Convert.ToDecimal(subGroupEle.Attribute("QtyInBase").Value);
                    }
                    if (bData.CF > 1)
                    {
                        if (subGroupEle.Attribute("IssuedQty") != null)
                            bData.IssuedQty = Convert.ToDecimal(subGroupEle.Attribute("IssuedQty").Value)/bData.CF;
                    }
                    if (subGroupEle.Attribute("ReturnedQty") != null)
                        bData.ReturnedQty = Convert.ToDecimal(subGroupEle.Attribute("ReturnedQty").Value);
                    // ConversionQty is not assigned in this method, so Qty and Gross come from
                    // whatever ConversionQty the new row object already holds, multiplied by CF
                    // and then by Rate.
                    bData.Qty = bData.ConversionQty * bData.CF;
                    bData.Rate = Convert.ToDecimal(subGroupEle.Attribute("Rate").Value);
                    bData.Gross = bData.Qty * bData.Rate;
                    bData.DiscRate = Convert.ToDecimal(subGroupEle.Attribute("DiscRate").Value);
                    bData.OriginalDisc = Convert.ToDecimal(subGroupEle.Attribute("Disc").Value);
                    // Spreads the line's original discount over the quantity being exchanged. For
                    // example, a discount of 30 on 3 issued units with a ConversionQty of 1 gives
                    // 10. The IssuedQty > 0 guard prevents division by zero.
                    if (bData.IssuedQty > 0)
                    {
                        bData.Disc = bData.OriginalDisc * bData.ConversionQty / bData.IssuedQty;
                    }
                    if (subGroupEle.Attribute("STRate") != null)
                        bData.STRate = Convert.ToDecimal(subGroupEle.Attribute("STRate").Value);
                    bData.VATRate = Convert.ToDecimal(subGroupEle.Attribute("VATRate").Value);
                    bData.CSTRate = Convert.ToDecimal(subGroupEle.Attribute("CSTRate").Value);

                    //Checking whether EdCessRate Attribute is there or not in business prefernces
                    if (subGroupEle.Attribute("EdCessRate") != null)
                    {
                        bData.CessRate = Convert.ToDecimal(subGroupEle.Attribute("EdCessRate").Value);
                    }

                    // The bill-level discount per quantity is copied only for lines that have an
                    // issued quantity.
                    if (bData.IssuedQty > 0)
                    {
                        if (subGroupEle.Attribute("BillDiscRate") != null)
                        {
                            bData.BillDiscAfterNetPerQty = Convert.ToDecimal(subGroupEle.Attribute("BillDiscRate").Value);
                        }
                    }

                    // The barcode is taken from the LineInfo attribute. This is the value that
                    // barcode-scan replacement and edit-mode validation later match against.
                    bData.Barcode = subGroupEle.Attribute("LineInfo").Value;
                    // Child elements of the line carry the batch details. Color and Size set from
                    // the line above are overwritten here, and when there are several children the
                    // last child's values win. Optional attributes are read only when present.
                    foreach (XElement XEle in subGroupEle.Elements())
                    {
                        bData.Brand = lh.GetCommonMstData(XEle.Attribute("BrandId").Value);
                        bData.Category = lh.GetCommonMstData(XEle.Attribute("CategoryId").Value);
                        bData.SubCategory = lh.GetCommonMstData(XEle.Attribute("SubCategoryId").Value);
                        bData.Color = lh.GetCommonMstData(XEle.Attribute("ColorId").Value);
                        bData.Size = lh.GetCommonMstData(XEle.Attribute("SizeId").Value);
                        if (XEle.Attribute("ConsignmentNo") != null)
                            bData.ConsignmentNo = XEle.Attribute("ConsignmentNo").Value;
                        if (XEle.Attribute("PartNo2") != null)
                            bData.PartNo2 = XEle.Attribute("PartNo2").Value;
                        if (XEle.Attribute("PRate") != null)
                            bData.PRate = Convert.ToDecimal(XEle.Attribute("PRate").Value);
                        if (XEle.Attribute("MRP") != null)
                            bData.MRP = Convert.ToDecimal(XEle.Attribute("MRP").Value);
                        if (XEle.Attribute("RatioWithVAT") != null)
                            bData.RatioWithVAT = Convert.ToDecimal(XEle.Attribute("RatioWithVAT").Value);
                        if (XEle.Attribute("RatioWithoutVAT") != null)
                            bData.RatioWithoutVAT = Convert.ToDecimal(XEle.Attribute("RatioWithoutVAT").Value);
                        if (XEle.Attribute("SalesRate") != null)
                            bData.SRate = Convert.ToDecimal(XEle.Attribute("SalesRate").Value);
                        if (XEle.Attribute("CurrencyId") != null)
                            bData.CurrencyId = Convert.ToInt64(XEle.Attribute("CurrencyId").Value);
                        if (XEle.Attribute("ExchangeRate") != null)
                            bData.ExchangeRate = Convert.ToDecimal(XEle.Attribute("ExchangeRate").Value);
                        if (XEle.Attribute("ExpiryDate") != null)
                            bData.ExpiryDate = Convert.ToDateTime(XEle.Attribute("ExpiryDate").Value);
                        if (XEle.Attribute("TypeId") != null)
                            bData.Type = lh.GetCommonMstData(XEle.Attribute("TypeId").Value);
                        if (XEle.Attribute("SubTypeId") != null)
                            bData.SubType = lh.GetCommonMstData(XEle.Attribute("SubTypeId").Value);
                        if (XEle.Attribute("StyleId") != null)
                            bData.Style = lh.GetCommonMstData(XEle.Attribute("StyleId").Value);
                        if (XEle.Attribute("VariantId") != null)
                            bData.Variant = lh.GetCommonMstData(XEle.Attribute("VariantId").Value);
                        if (XEle.Attribute("MarginRate") != null)
                            bData.MarginPercentage = Convert.ToDecimal(XEle.Attribute("MarginRate").Value);
                        if (XEle.Attribute("SDiscRate") != null)
                            bData.SaleDiscPercentage = Convert.ToDecimal(XEle.Attribute("SDiscRate").Value);
                        if (XEle.Attribute("RackId") != null)
                            bData.Rack = lh.GetCommonMstData(XEle.Attribute("RackId").Value);
                        if (XEle.Attribute("StyleNo") != null)
                            bData.StyleNo = XEle.Attribute("StyleNo").Value;
                        if (XEle.Attribute("UPLUG") != null)
                            bData.UPLUG = Convert.ToInt32(XEle.Attribute("UPLUG").Value);
                    }

                    _bodyDataSource.Add(bData);
                }
            }
            // Rebinds to the same collection. The rows added above already appear through the
            // existing binding.
            dgBody.ItemsSource = _bodyDataSource;
        }
        #endregion

        #endregion

        #region Delete
        /// <summary>
        /// To Delete row programatically
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the row that holds the grid's current cell after asking the user to confirm.
            // In edit mode the deletion is allowed only if validation passes with the row's
            // quantity taken as zero.
            DataGridCellInfo _index = dgBody.CurrentCell;
            if (_bodyDataSource.Count != 0)
            {
                HSPMedicinesSalesExchangeBodyData _deleteData = dgBody.CurrentCell.Item as HSPMedicinesSalesExchangeBodyData;
                if (_deleteData != null)
                {
                    if (_editMode)
                    {
                        // Qty is set to 0 for the check, so validation tests whether the row's
                        // full previous quantity can be covered. The original Qty is restored
                        // straight afterwards, whatever the result, so a cancelled delete leaves
                        // the row unchanged.
                        var currentQty = _deleteData.Qty;
                        _deleteData.Qty = 0;
                        bool canDelete = EditModeExchangingBarcodeVlidation(_deleteData);
                        _deleteData.Qty = currentQty;
                        if (canDelete)
                        {
                            if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _bodyDataSource.Remove(_deleteData);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);//after deleting anyrow of datagrid the row header does not refreshed properly , this helper will refresh the rowheader after the deletion
                                // Deleted rows are recorded for the caller after being taken out
                                // of the grid.
                                _editedExchangeList.Add(_deleteData);
                                msh.MessageBox(MessageType.Error, "Row deleted successfully.");
                            }
                        }
                    }

                    else
                    {
                        if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _bodyDataSource.Remove(_deleteData);
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);//after deleting anyrow of datagrid the row header does not refreshed properly , this helper will refresh the rowheader after the deletion
                            _editedExchangeList.Add(_deleteData);
                            msh.MessageBox(MessageType.Error, "Row deleted successfully.");
                        }
                    }
                }
            }
            // Runs on every call, including when the grid was empty or nothing was deleted.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }
        
        /// <summary>
        /// In edit mode, decides whether a row's quantity may change from PreviousQty to Qty. It
        /// returns true when the row was not saved earlier (PreviousQty &lt;= 0). It returns false
        /// for null. Otherwise it checks that the stock found covers PreviousQty - Qty; for
        /// example, PreviousQty 5 and Qty 2 need 3 available.
        /// </summary>
        public bool EditModeExchangingBarcodeVlidation(HSPMedicinesSalesExchangeBodyData data)
        {
            if (data != null)
            {
                if (data.PreviousQty > 0)
                {
                    List<CheckBarcodeExistsData> _list = new List<CheckBarcodeExistsData>();

                    // Describes the row's batch for the lookup: barcode, colour, size, rates, MRP,
                    // margin, sale discount, bin, expiry, style number and product.
                    XElement xEle = new XElement("Barcode",
                                             new XElement("BarcodeData",
                                                 new XAttribute("Barcode", data.Barcode),
                                                 new XAttribute("ColorId", data.Color.Id),
                                                 new XAttribute("SizeId", data.Size.Id),
                                                 new XAttribute("PRate", data.PRate),
                                                 new XAttribute("SalesRate", data.SRate),
                                                 new XAttribute("MRP", data.MRP),
                                                 new XAttribute("MarginRate", data.MarginPercentage),
                                                 new XAttribute("SDiscRate", data.SaleDiscPercentage),
                                                 new XAttribute("BinId", storageBinId),
                                                 new XAttribute("ExpiryDate", data.ExpiryDateAsyyyyMMdd),
                                                 new XAttribute("StyleNo", data.StyleNo),
                                                 new XAttribute("ProductId", data.Product.Id)
                                             )
                                        );

                    /// <summary>
                    /// first validation it is for barcode products
                    /// </summary>
                    if (!string.IsNullOrEmpty(data.Barcode))
                    {
                        // A rowless or empty result means the barcode no longer has stock to
                        // match, so a warning is shown and the check fails.
                        string result = dch.GetResultFromDataBase(SPName.USP_GetExchangedBarcodedProdDataAsDataSet.ToString(), xEle, TransType.GetExchangedBarcodedProductDetails.ToString());
                        if (!string.IsNullOrEmpty(result))
                        {
                            XElement xe = XElement.Parse(result);
                            if (xe != null && xe.HasElements)
                            {
                                MstBaseUnitData baseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                // If the helper rejects the product's barcode type, no shortage is
                                // recorded and the method ends up returning true.
                                if (!string.IsNullOrEmpty(data.Barcode) && bvh.ValidationForAllBarcodeTypes(baseUnitData.IsSerialNoProduct))
                                {
                                    List<XElement> barcodeElements = new List<XElement>();
                                    // For the SM, garments and footwear options, a stock line must
                                    // also match the purchase rate, sales rate, MRP, expiry date,
                                    // margin and sale discount. Otherwise matching the barcode
                                    // (ignoring case), product, colour, size and bin is enough.
                                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                                    {
                                        barcodeElements = xe.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(data.Barcode.ToLower())
                                            && x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString())
                                            && x.Attribute("BinId").Value.Equals(storageBinId.ToString()) && (Convert.ToDecimal(x.Attribute("PRate").Value)).Equals(data.PRate) && (Convert.ToDecimal(x.Attribute("SalesRate").Value)).Equals(data.SRate)
                                            && (Convert.ToDecimal(x.Attribute("MRP").Value)).Equals(data.MRP) && (Convert.ToDateTime(x.Attribute("ExpiryDate").Value)).Date.Equals((data.ExpiryDate).Date) && (Convert.ToDecimal(x.Attribute("MarginRate").Value)).Equals(data.MarginPercentage)
                                            && (Convert.ToDecimal(x.Attribute("SDiscRate").Value)).Equals(data.SaleDiscPercentage)).ToList();
                                    }
                                    else
                                    {
                                        barcodeElements = xe.Elements().Where(x => x.Attribute("Barcode").Value.ToLower().Equals(data.Barcode.ToLower()) && x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString())
                                            && x.Attribute("BinId").Value.Equals(storageBinId.ToString())).ToList();
                                    }
                                    if (barcodeElements != null && barcodeElements.Count > 0)
                                    {
                                        // The quantities of all matching stock lines are added
                                        // together. Example: two lines of 1 and 2 give 3
                                        // available, which passes for a required 3 but fails for
                                        // 4.
                                        if (barcodeElements.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) >= (data.PreviousQty - data.Qty))
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            // A shortage entry records the required quantity and
                                            // the quantity found. In the no-match branch below,
                                            // AvailQty is left unset.
                                            CheckBarcodeExistsData _uData = new CheckBarcodeExistsData();
                                            _uData.Product = data.Product.Name;
                                            _uData.Barcode = data.Barcode;
                                            _uData.Qty = (Convert.ToDecimal(data.PreviousQty - data.Qty));
                                            _uData.AvailQty = barcodeElements.Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));
                                            _list.Add(_uData);
                                        }
                                    }
                                    else
                                    {
                                        CheckBarcodeExistsData _uData = new CheckBarcodeExistsData();
                                        _uData.Product = data.Product.Name;
                                        _uData.Barcode = data.Barcode;
                                        _uData.Qty = (Convert.ToDecimal(data.PreviousQty - data.Qty));
                                        _list.Add(_uData);
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Given barcode sold or qty exceeded.");
                                return false;
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Given barcode sold or qty exceeded.");
                            return false;
                        }

                        // When any shortage was recorded, the entries are shown in the validation
                        // window and the check fails.
                        if (_list.Count > 0)
                        {
                            ch.BarcodeValidationWindow(_list);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }

                    /// <summary>
                    /// From this 2nd level Validation goes to Non-barcode Products
                    /// </summary>
                    else
                    {
                        // Rows without a barcode are checked against the product's balance in this
                        // storage bin.
                        decimal qty = GetBalanceByBranchAndLocation(storageBinId, data.Product);
                        if (qty >= (data.PreviousQty - data.Qty))
                        {
                            return true;
                        }
                        else
                        {
                            // When the balance is short, the entry is added to the list but not
                            // displayed, and the method falls through to return false.
                            CheckBarcodeExistsData _uData = new CheckBarcodeExistsData();
                            _uData.Product = data.Product.Name;
                            _uData.Barcode = data.Barcode;
                            _uData.Qty = (Convert.ToDecimal(data.PreviousQty - data.Qty));
                            _uData.AvailQty = qty;
                            _list.Add(_uData);
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the Balance of the first balance entry for this product whose bin equals the
        /// given bin. It returns 0 when the product id or bin is not positive, or when no entry
        /// matches. The parameter hides the field of the same name.
        /// </summary>
        public decimal GetBalanceByBranchAndLocation(long storageBinId, PrivoLia.CommonMstData givenProduct)
        {
            if (givenProduct.Id > 0 && storageBinId > 0)
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                // All of the product's balance entries are fetched, then narrowed to the requested
                // bin in memory.
                List<ItemBalanceData> _voucherProdOpeningList = mph.GetProductMstBalanceDataByGivenId(givenProduct.Id);

                if (_voucherProdOpeningList != null && _voucherProdOpeningList.Count > 0)
                {
                    List<ItemBalanceData> selectedOpeningList = _voucherProdOpeningList.Where(x => x.StorageBinId.Equals(storageBinId)).ToList();
                    if (selectedOpeningList != null && selectedOpeningList.Count > 0)
                    {
                        return selectedOpeningList[0].Balance;
                    }
                }
            }
            return 0;
        }
        #endregion
    }
}
