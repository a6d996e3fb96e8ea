/*
 * Lets a user pick, scan or auto-number the serial barcodes for one product in one bin, up to a
 * required quantity, and edit them in a grid. The constructor copies the incoming rows into
 * _dataSource, binds the grid and header, and loads the bin's barcode list for the product with
 * the pattern "%". Typing in comboSerialNo queries that list again by pattern as each character
 * arrives. Enter on the combo or on txtSerialNo validates the barcode against the database. The
 * add path then branches on the product's barcode type and rejects duplicates found in the grid,
 * in the body rows' RMADataSource collections (read by reflection) and, for unique products, by
 * the account barcode helper. Added rows also go to _tempDataSource, and deleted rows move to
 * _deletingDataSource while matching entries are pulled out of the body rows into
 * _tempRowRMADataSource.
 */
using DevExpress.Data.Filtering;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Data;
using System.Windows.Input;
using TalleTor.DataModel;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;
using System.Reflection;
using System.Xml.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using FensaLia;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using GarlaRex;

namespace RalbeFen
{
    public partial class BarcodeWindowForSales : UserControl
    {
        #region GlobalVariableDeclarartion

        /// <summary>
        /// Header state shared with wpHeader: the combo path reads the entry from CMDSerialNo.Name
        /// and the scanning path from SerialNo, and both clear it after a successful add.
        /// </summary>
        public RMAData data;
        /// <summary>
        /// Rows shown in dgBody; its Count is what every add path compares against productQty and
        /// what the count label reports.
        /// </summary>
        public ObservableCollection<RMAData> _dataSource;
        /// <summary>
        /// Rows added during this session only; rows copied in by the constructor are not put here.
        /// DeleteProcess removes the first entry with the same SerialNo.
        /// </summary>
        public ObservableCollection<RMAData> _tempDataSource;
        /// <summary>
        /// Every row removed through DeleteProcess, including rows that came in through the
        /// constructor.
        /// </summary>
        public ObservableCollection<RMAData> _deletingDataSource;
        /// <summary>
        /// Entries pulled out of the body rows' RMADataSource collections by DeleteRMADataSource
        /// when a serial number is deleted here.
        /// </summary>
        public ObservableCollection<RMAData> _tempRowRMADataSource = new ObservableCollection<RMAData>();
        /// <summary>
        /// Body rows of the calling screen; only their RMADataSource and PendingTypeId properties
        /// are read, by name through reflection, so any element type that has them will do.
        /// </summary>
        public IEnumerable<object> rmaDataSource;
        ConfigurationHelper ch = new ConfigurationHelper();
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Its GivenBarcodeExistorNot check is applied on the unique-product and auto-increment
        /// paths only; the non-unique add paths skip it.
        /// </summary>
        AccountBarcodeHelper abh = new AccountBarcodeHelper();   // Advanced Barcode Generation Helper
        /// <summary>
        /// Required count, truncated from the decimal passed to the constructor: 2.7 becomes 2.
        /// Adding stops once _dataSource.Count reaches it.
        /// </summary>
        public int productQty = 0;
        CommonMstData _product = new CommonMstData();
        CommonMstData _bin = new CommonMstData();
        DataConnHelper dch = new DataConnHelper();
        /// <summary>
        /// ValidationForBatchBarcodeTypes decides, together with _isUnique, whether the
        /// one-row-only rule applies to the product's barcode type.
        /// </summary>
        BarcodesValidationHelper bvh = new BarcodesValidationHelper();
        /// <summary>
        /// Compared against 1 and 0. With 1 the add paths branch on barcode type and the count
        /// label is kept. With 0 only one serial number may be added and spNoOfItems is collapsed.
        /// </summary>
        int _isUnique = 0;
        /// <summary>
        /// When true, miDelete_Click refuses to delete a row whose ValidAvailableQty is below its
        /// PreviousQty.
        /// </summary>
        bool _editMode = false;
        /// <summary>
        /// Used for every message and for the yes/no confirmation in DeleteProcess.
        /// </summary>
        MSGHelper msh;

        #endregion
        #region ConstructorBlock
        /// <summary>
        /// InitializeComponent runs first because the named XAML elements (spNoOfItems, dgBody,
        /// comboSerialNo and others) are used right after it. The GetNoOfItemsQty call here still
        /// sees an empty _dataSource. ConstructorLoadingProcess calls it again once the rows are
        /// copied.
        /// </summary>
        public BarcodeWindowForSales(CommonMstData bin, CommonMstData product, decimal qty, ObservableCollection<RMAData> dataSource, IEnumerable<object> bodyDataSource, int isUnique, bool editMode)
        {
            InitializeComponent();
            data = new RMAData();
            _dataSource = new ObservableCollection<RMAData>();
            _tempDataSource = new ObservableCollection<RMAData>();
            _deletingDataSource = new ObservableCollection<RMAData>();
            _editMode = editMode;
            _bin = bin;
            _product = product;
            productQty = (int)qty;
            rmaDataSource = bodyDataSource;
            _isUnique = isUnique;

            if (_isUnique.Equals(0))
                spNoOfItems.Visibility = System.Windows.Visibility.Collapsed;
            else
                GetNoOfItemsQty();

            ConstructorLoadingProcess(dataSource);
        }
        /// <summary>
        /// Returns true when no body row has a PendingTypeId property whose value is positive and
        /// equal to PendingType.OUT. Otherwise it also disables comboSerialNo. The value is cast to
        /// int, so the property must hold an int. Example: rows with PendingTypeId 0 and OUT give
        /// false and a disabled combo.
        /// </summary>
        private bool GetPendigTypeIdFromBodyDataSource()
        {
             var blgs=  ((from tstdata in rmaDataSource
                       let type = tstdata.GetType()
                       from prop in type.GetProperties()
                       where prop.Name.Equals("PendingTypeId")
                       let AccGroupId = (int)prop.GetValue(tstdata, null)
                       where AccGroupId > 0 && AccGroupId == Convert.ToInt32(PendingType.OUT)
                       select false).Count() == 0);

            if(!blgs)
                comboSerialNo.IsEnabled = false;

            return blgs;
        }
        /// <summary>
        /// Copies each incoming row into a new RMAData carrying only SerialNo, VoucherNo, Date,
        /// Details, AgainstTransId, ValidAvailableQty and PreviousQty, so removing grid rows leaves
        /// the passed collection unchanged. It then binds the header and grid, loads the barcode
        /// lists and hooks the row, key-up and Loaded handlers. A second call would copy the rows
        /// again and subscribe the handlers twice.
        /// </summary>
        public void ConstructorLoadingProcess(ObservableCollection<RMAData> dataSource)
        {
            foreach (var item in dataSource)
            {
                var d = new RMAData();
                d.SerialNo = item.SerialNo;
                d.VoucherNo = item.VoucherNo;
                d.Date = item.Date;
                d.Details= item.Details;
                d.AgainstTransId =item.AgainstTransId;
                d.ValidAvailableQty=item.ValidAvailableQty;
                d.PreviousQty = item.PreviousQty;
                _dataSource.Add(d);
            }
            GetNoOfItemsQty();
            // The header is bound to data, the object every add and delete path reads the entered
            // serial number from.
            wpHeader.DataContext = data;
            dgBody.ItemsSource = _dataSource;
            dgBody.LoadingRow += dgBody_LoadingRow;
            // serialNoList and CMDserialNoList come from the same query; only CMDserialNoList
            // feeds the combo.
            serialNoList = GetBarcodeList("%");
            CMDserialNoList = GetCommonMstBarcodeList("%");
            comboSerialNo.ItemsSource = CMDserialNoList;
            comboSerialNo.PreviewKeyUp += comboSerialNo_PreviewKeyUp;

            this.Loaded += BarcodeGenerationUC_Loaded;

        }

        void BarcodeGenerationUC_Loaded(object sender, RoutedEventArgs e)
        {
            // Deferred to Loaded so the combo is part of a displayed tree when it takes focus.
            comboSerialNo.Focus();
        }

        #endregion
        #region GridRowHeaderNoGeneration

        /// <summary>
        /// DataGrid RowHeader Add Event
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Numbers rows from 1 by index, so the third row gets header "3". Headers are set only
            // as rows load, which is why DeleteProcess refreshes them after a removal.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion
        #region SerialNoAddingProcess
        /// <summary>
        /// Add Serial No by clicking the btnAdd button
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Same add path as Enter in the combo, but without the ValidBarcode database check.
            SerialNoAddingProcess();
        }

        /// <summary>
        /// Type-ahead for comboSerialNo. Each typed character other than "\r" queries the barcode
        /// list again with a pattern built from the text before the caret plus the new character.
        /// It then selects the first match and highlights the rest of the text so the next
        /// keystroke types over it. With AdvMasterFiltering the pattern gets % on both sides and
        /// the box keeps what was typed. Otherwise only a trailing % is added and the box takes the
        /// combo's text for the first match.
        /// </summary>
        public void MasterComboBox_PreviewTextInputNew(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Used only to test that the combo list is a List<CommonMstData>; query results
                // replace the combo's ItemsSource, not this field.
                IEnumerable<object> dataList = CMDserialNoList;

                ComboBox combo = sender as ComboBox;
                if (e.Text != "\r")
                {
                    Boolean clrSrt = false;
                    string word = string.Empty;
                    word += e.Text;
                    TextBox txt = GarlaRex.Helpers.DataGridHelper.GetVisualChild<TextBox>(combo);

                    if (txt != null && !string.IsNullOrEmpty(e.Text))
                    {
                        string _text1 = txt.Text;
                        // word holds only e.Text, so _text is e.Text without its last character,
                        // which is empty for a single keystroke. The first branch therefore runs
                        // while the box is still empty.
                        string _text = word.Remove(word.Length - 1).ToString();
                        int _indx = txt.SelectionStart;
                        if (_text == _text1)
                        {
                            List<CommonMstData> ViewList = (dataList as List<CommonMstData>);
                            if (ViewList != null)
                            {
                                List<CommonMstData> LedgerList = new List<CommonMstData>();
                                // Empty box with "A" typed: the pattern is "%A%" with
                                // AdvMasterFiltering, "A%" without.
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    LedgerList = GetCommonMstBarcodeList("%" + word + "%");
                                }
                                else
                                {
                                    LedgerList = GetCommonMstBarcodeList(word + "%");
                                }
                                ViewList = LedgerList;
                                combo.ItemsSource = ViewList;
                            }
                            if (combo.HasItems)
                            {
                                combo.SelectedIndex = 0;
                                if (LoginUserOptions.AdvMasterFiltering)
                                {
                                    txt.Text = word.Trim();
                                }
                                else
                                {
                                    txt.Text = combo.Text.Trim();
                                }
                                txt.SelectAll();
                                txt.Select(1, txt.Text.Length); //keep this 1 for match mid
                                txt.SelectionStart = _indx + 1;
                                e.Handled = true;
                                // Asks for the caret to be reset to position 1 after the dropdown
                                // opens.
                                clrSrt = true;
                            }
                        }
                        else //This Block equals To All Characters Like A - Z, a - z and -
                        {
                            word = string.Empty;

                            // Caret inside the text: everything after the caret is left out of the
                            // query. Example: "AB12" with the caret at 2 and "X" typed gives
                            // "ABX%" without AdvMasterFiltering.
                            if (_indx < _text1.Length)
                            {
                                string _newChar = _text1.Remove(_indx);

                                List<CommonMstData> ViewList = (dataList as List<CommonMstData>);
                                if (ViewList != null)
                                {
                                    List<CommonMstData> LedgerList = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        LedgerList = GetCommonMstBarcodeList("%" + _newChar + e.Text + "%");
                                    }
                                    else
                                    {
                                        LedgerList = GetCommonMstBarcodeList(_newChar + e.Text + "%");
                                    }

                                    ViewList = LedgerList;
                                    combo.ItemsSource = ViewList;
                                }
                                if (combo.HasItems)
                                {
                                    combo.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txt.Text = _newChar + e.Text;
                                    }
                                    else
                                    {
                                        txt.Text = combo.Text.Trim();
                                    }
                                    txt.SelectAll();
                                    txt.Select(_indx + 1, txt.Text.Length); //keep this 1 for match mid
                                    txt.SelectionStart = _indx + 1;
                                    e.Handled = true;
                                    // The caret is reset to 1 at the end only when the new text is
                                    // a single character, that is, when typing at position 0.
                                    if ((_newChar + e.Text).Length == 1)
                                    {
                                        clrSrt = true;
                                    }
                                }
                                else
                                {
                                    // No match: both inner branches compare the typed character
                                    // with the one already at the caret. If they are equal, the
                                    // event is left unhandled and the box takes the keystroke
                                    // itself. Otherwise the text is replaced as in the match case
                                    // and the keystroke is consumed.
                                    if (_indx + 1 == _text1.Length)
                                    {
                                        string letter = _text1[_text1.Length - 1].ToString();
                                        if (e.Text != letter)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = _newChar + e.Text;
                                            }
                                            else
                                            {
                                                txt.Text = combo.Text.Trim();
                                            }
                                            txt.SelectionStart = _indx + 1;
                                            e.Handled = true;
                                        }
                                    }
                                    else
                                    {
                                        string _nnewChar = _text1.Remove(_indx + 1);
                                        string olletter = _nnewChar[_nnewChar.Length - 1].ToString();
                                        if (olletter != e.Text)
                                        {
                                            if (LoginUserOptions.AdvMasterFiltering)
                                            {
                                                txt.Text = _newChar + e.Text;
                                            }
                                            else
                                            {
                                                txt.Text = combo.Text.Trim();
                                            }
                                            txt.SelectionStart = _indx + 1;
                                            e.Handled = true;
                                        }
                                    }
                                }


                            }
                            else
                            {
                                // Caret at the end: the whole text plus the new character forms
                                // the pattern, and the keystroke is consumed whether or not
                                // anything matches.
                                List<CommonMstData> ViewList = (dataList as List<CommonMstData>);
                                if (ViewList != null)
                                {
                                    List<CommonMstData> LedgerList = new List<CommonMstData>();
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        LedgerList = GetCommonMstBarcodeList("%" + _text1 + e.Text + "%");
                                    }
                                    else
                                    {
                                        LedgerList = GetCommonMstBarcodeList(_text1 + e.Text + "%");
                                    }
                                    ViewList = LedgerList;
                                    combo.ItemsSource = ViewList;
                                }
                                if (combo.HasItems)
                                {
                                    combo.SelectedIndex = 0;
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txt.Text = _text1 + e.Text;
                                    }
                                    else
                                    {
                                        txt.Text = combo.Text.Trim();
                                    }
                                    txt.SelectAll();
                                    txt.Select(_indx + 1, txt.Text.Length); //keep this 1 for match mid
                                    txt.SelectionStart = _indx + 1;
                                    e.Handled = true;
                                }
                                else
                                {
                                    if (LoginUserOptions.AdvMasterFiltering)
                                    {
                                        txt.Text = _text1 + e.Text;
                                    }
                                    else
                                    {
                                        txt.Text = combo.Text.Trim();
                                    }
                                    txt.SelectionStart = _indx + 1;
                                    e.Handled = true;
                                }
                            }
                        }

                        // Opened whenever the inner textbox was found and a character arrived,
                        // match or not, so the filtered list stays visible while typing.
                        combo.IsDropDownOpen = true;
                        if (clrSrt)
                        {
                            txt.Select(1, txt.Text.Length); //keep this 1 for match mid
                            txt.SelectionStart = 1;//This Block equals To First Character A - Z and a - z
                            clrSrt = false;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// On Enter, ValidBarcode checks the trimmed, lower-cased entry and the entry is added when
        /// the database answers 1. IsKeyDownHit is cleared first and set only by
        /// SerialNoAddingProcess, so the matching key-up adds nothing once this handler has run the
        /// adding process.
        /// </summary>
        private void comboSerialNo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            IsKeyDownHit = false;
            try
            {
                if (e.Key == Key.Return)
                {
                    if (ValidBarcode(data.CMDSerialNo.Name.Trim().ToLower()))
                    {
                        SerialNoAddingProcess();
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                        comboSerialNo.Focus();
                    }
                }
                else
                {
                    // For the key whose enum value is 2, the text is shortened as described below.
                    // The list is then queried again with the shortened text, using the same %
                    // patterns as typing.
                    if (Convert.ToInt32(e.Key).Equals(2))
                    {
                        ComboBox combo = sender as ComboBox;
                        TextBox txt = GarlaRex.Helpers.DataGridHelper.GetVisualChild<TextBox>(combo);
                        string _text = txt.Text;
                        int _indx = txt.SelectionStart;
                        if (txt != null)
                        {
                            // If text is selected, everything from the caret onward is dropped.
                            // Otherwise the character before the caret is dropped: "ABC" with the
                            // caret at the end becomes "AB".
                            if (!string.IsNullOrEmpty(txt.SelectedText))
                            {
                                if (_indx > 0)
                                {
                                    _text = _text.Remove(_indx).ToString();
                                }
                                else _text = string.Empty;


                            }
                            else
                            {
                                _text = _text.Remove(_indx - 1, 1).ToString();
                            }
                            // Unlike the typing path, this one stores the filtered list in
                            // CMDserialNoList as well as in the combo.
                            CMDserialNoList = new List<CommonMstData>();
                            if (LoginUserOptions.AdvMasterFiltering)
                            {
                                CMDserialNoList = GetCommonMstBarcodeList("%" + _text + "%");
                            }
                            else
                            {
                                CMDserialNoList = GetCommonMstBarcodeList(_text + "%");
                            }

                            combo.ItemsSource = CMDserialNoList;
                            if (combo.HasItems)
                            {
                                combo.SelectedIndex = 0;
                                txt.Text = _text;
                                txt.SelectAll();
                                txt.Select(_indx + 1, txt.Text.Length); //keep this 1 for match mid
                                txt.SelectionStart = _indx + 1;
                                e.Handled = true;
                            }
                            else
                            {
                                combo.Text = _text;
                                txt.SelectionStart = _indx + 1;
                                e.Handled = true;
                            }

                            combo.IsDropDownOpen = true;
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only when the key-down for this keystroke did not run SerialNoAddingProcess
        /// (IsKeyDownHit still false). On Enter it then validates and adds a non-empty entry.
        /// </summary>
        private void comboSerialNo_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!IsKeyDownHit)
            {
                try
                {
                    if (e.Key == Key.Return)
                    {
                        if (!string.IsNullOrEmpty(data.CMDSerialNo.Name))
                        {
                            if (ValidBarcode(data.CMDSerialNo.Name.Trim().ToLower()))
                            {
                                SerialNoAddingProcess();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                                comboSerialNo.Focus();
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// All the Serial No Adding Process LoGic
        /// </summary>
        public void SerialNoAddingProcess()
        {
            // Adds the combo entry while the grid holds fewer than productQty rows. The product's
            // IsSerialNoProduct type picks the path. In unique mode, any type other than SERIAL,
            // MACHINE or PART gets the full duplicate check. Non-unique mode or a batch type
            // allows one row only. Any other combination adds nothing and shows no message.
            if (!string.IsNullOrEmpty(data.CMDSerialNo.Name) && _dataSource.Count < productQty)
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                // The product's base-unit data is fetched again on every call.
                var mstbase = mph.GetMstBaseUnitDataByGivenId(_product.Id);
                if (_isUnique.Equals(1) &&
                    !mstbase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SERIAL)) &&
                    !mstbase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.MACHINE)) &&
                    !mstbase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.PART)))
                    SerialNoAddedToDataGrid();
                else if ((_isUnique.Equals(0) || bvh.ValidationForBatchBarcodeTypes(mstbase.IsSerialNoProduct)) && _dataSource.Count == 0)
                {
                    SerialNoAddedToDataGridForNonUniqueProducts();
                }
                else if ((_isUnique.Equals(0) || bvh.ValidationForBatchBarcodeTypes(mstbase.IsSerialNoProduct)) && _dataSource.Count > 0)
                {
                    msh.MessageBox(MessageType.Information, "Non Unique Serial Number Added.");
                    comboSerialNo.Focus();
                }
            }
            else if (string.IsNullOrEmpty(data.CMDSerialNo.Name))
            {
                msh.MessageBox(MessageType.Information, "Serial Number should not be Empty.");
                comboSerialNo.Focus();
            }
            else if (!(_dataSource.Count < productQty))
            {
                msh.MessageBox(MessageType.Information, "All Serial Numbers are Added");
                comboSerialNo.Focus();
            }


            // Set on every exit that completes, so the key-up for the same Enter skips its own
            // add.
            IsKeyDownHit = true;
        }
        /// <summary>
        /// Scanning counterpart of SerialNoAddingProcess. It reads data.SerialNo and focuses
        /// txtSerialNo, with the same type branching and the same productQty limit.
        /// </summary>
        public void SerialNoAddingProcessForScanning()
        {
            if (!string.IsNullOrEmpty(data.SerialNo) && _dataSource.Count < productQty)
            {
                MasterPropertiesHelper mph = new MasterPropertiesHelper();
                var mstbase = mph.GetMstBaseUnitDataByGivenId(_product.Id);
                if (_isUnique.Equals(1) &&
                    !mstbase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SERIAL)) &&
                    !mstbase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.MACHINE)) &&
                    !mstbase.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.PART)))
                    SerialNoAddedToDataGridForScanning();
                else if ((_isUnique.Equals(0) || bvh.ValidationForBatchBarcodeTypes(mstbase.IsSerialNoProduct)) && _dataSource.Count == 0)
                {
                    SerialNoAddedToDataGridForNonUniqueProductsForScanning();
                }
                else if ((_isUnique.Equals(0) || bvh.ValidationForBatchBarcodeTypes(mstbase.IsSerialNoProduct)) && _dataSource.Count > 0)
                {
                    msh.MessageBox(MessageType.Information, "Non Unique Serial Number Added.");
                    txtSerialNo.Focus();
                }

            }
            else if (string.IsNullOrEmpty(data.SerialNo))
            {
                msh.MessageBox(MessageType.Information, "Serial Number should not be Empty.");
                txtSerialNo.Focus();
            }
            else if (!(_dataSource.Count < productQty))
            {
                msh.MessageBox(MessageType.Information, "All Serial Numbers are Added");
                txtSerialNo.Focus();
            }
        }
        /// <summary>
        /// Adds the trimmed entry as a new row after three checks. The entry, lower-cased, must not
        /// appear in any body row's RMADataSource. No grid row may match it ignoring case. The
        /// account barcode helper must not report it as existing. Example: a body row holding
        /// "ab12" rejects an entry of "AB12 ". The row keeps the entry's case, takes its available
        /// quantity from the database and goes into both _dataSource and _tempDataSource before the
        /// entry is cleared.
        /// </summary>
        public void SerialNoAddedToDataGrid()
        {
            if (!string.IsNullOrEmpty(data.CMDSerialNo.Name.Trim()))
            {

                List<RMAData> addedSerNoList = new List<RMAData>();
                List<string> rmaSerNoList;
                bool status = true;
                rmaSerNoList = GetSerialNoList(GetObservableCollectionRMADataList());
                if (rmaSerNoList.Contains(data.CMDSerialNo.Name.Trim().ToLower()))
                {
                    status = false;
                }
                addedSerNoList = _dataSource.Where(x => x.SerialNo.Trim().ToLower().Equals(data.CMDSerialNo.Name.Trim().ToLower())).ToList<RMAData>();
                if (addedSerNoList != null && addedSerNoList.Count == 0 &&
                    !abh.GivenBarcodeExistorNot(data.CMDSerialNo.Name.Trim()) && status)
                {
                    RMAData rma = new RMAData();
                    rma.SerialNo = data.CMDSerialNo.Name.Trim();
                    rma.ValidAvailableQty = GetBarcodeAvlQty(rma.SerialNo);
                    _dataSource.Add(rma);
                    _tempDataSource.Add(rma);
                    GetNoOfItemsQty();
                    data.CMDSerialNo = null; // for textbox clear  
                    comboSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Serial Number Already Exists");
                    comboSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                comboSerialNo.Focus();
            }
        }
        /// <summary>
        /// Same checks and effects as SerialNoAddedToDataGrid, using data.SerialNo and txtSerialNo;
        /// the entry is cleared to an empty string rather than to null.
        /// </summary>
        public void SerialNoAddedToDataGridForScanning()
        {
            if (!string.IsNullOrEmpty(data.SerialNo.Trim()))
            {

                List<RMAData> addedSerNoList = new List<RMAData>();
                List<string> rmaSerNoList;
                bool status = true;
                rmaSerNoList = GetSerialNoList(GetObservableCollectionRMADataList());
                if (rmaSerNoList.Contains(data.SerialNo.Trim().ToLower()))
                {
                    status = false;
                }
                addedSerNoList = _dataSource.Where(x => x.SerialNo.Trim().ToLower().Equals(data.SerialNo.Trim().ToLower())).ToList<RMAData>();
                if (addedSerNoList != null && addedSerNoList.Count == 0 &&
                    !abh.GivenBarcodeExistorNot(data.SerialNo.Trim()) && status)
                {
                    RMAData rma = new RMAData();
                    rma.SerialNo = data.SerialNo.Trim();
                    rma.ValidAvailableQty = GetBarcodeAvlQty(rma.SerialNo);
                    _dataSource.Add(rma);
                    _tempDataSource.Add(rma);
                    GetNoOfItemsQty();
                    data.SerialNo = string.Empty;// for textbox clear
                    txtSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Serial Number Already Exists");
                    txtSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                txtSerialNo.Focus();
            }
        }
        /// <summary>
        /// Same as SerialNoAddedToDataGrid except that GivenBarcodeExistorNot is not consulted, so
        /// a barcode the helper reports as existing can still be added here.
        /// </summary>
        public void SerialNoAddedToDataGridForNonUniqueProducts()
        {
            if (!string.IsNullOrEmpty(data.CMDSerialNo.Name.Trim()))
            {
                List<RMAData> addedSerNoList = new List<RMAData>();
                List<string> rmaSerNoList;
                bool status = true;
                rmaSerNoList = GetSerialNoList(GetObservableCollectionRMADataList());
                if (rmaSerNoList.Contains(data.CMDSerialNo.Name.Trim().ToLower()))
                {
                    status = false;
                }
                addedSerNoList = _dataSource.Where(x => x.SerialNo.Trim().ToLower().Equals(data.CMDSerialNo.Name.Trim().ToLower())).ToList<RMAData>();
                if (addedSerNoList != null && addedSerNoList.Count == 0 && status)
                {
                    RMAData rma = new RMAData();
                    rma.SerialNo = data.CMDSerialNo.Name.Trim();
                    rma.ValidAvailableQty = GetBarcodeAvlQty(rma.SerialNo);
                    _dataSource.Add(rma);
                    _tempDataSource.Add(rma);
                    GetNoOfItemsQty();
                    data.CMDSerialNo = null; // for textbox clear  
                    comboSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Serial Number Already Exists");
                    comboSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                comboSerialNo.Focus();
            }
        }
        /// <summary>
        /// Scanning form of the non-unique add: reads data.SerialNo, focuses txtSerialNo, and skips
        /// the account barcode check.
        /// </summary>
        public void SerialNoAddedToDataGridForNonUniqueProductsForScanning()
        {
            if (!string.IsNullOrEmpty(data.SerialNo.Trim()))
            {
                List<RMAData> addedSerNoList = new List<RMAData>();
                List<string> rmaSerNoList;
                bool status = true;
                rmaSerNoList = GetSerialNoList(GetObservableCollectionRMADataList());
                if (rmaSerNoList.Contains(data.SerialNo.Trim().ToLower()))
                {
                    status = false;
                }
                addedSerNoList = _dataSource.Where(x => x.SerialNo.Trim().ToLower().Equals(data.SerialNo.Trim().ToLower())).ToList<RMAData>();
                if (addedSerNoList != null && addedSerNoList.Count == 0 && status)
                {
                    RMAData rma = new RMAData();
                    rma.SerialNo = data.SerialNo.Trim();
                    rma.ValidAvailableQty = GetBarcodeAvlQty(rma.SerialNo);
                    _dataSource.Add(rma);
                    _tempDataSource.Add(rma);
                    GetNoOfItemsQty();
                    data.SerialNo = string.Empty;// for textbox clear
                    txtSerialNo.Focus();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Serial Number Already Exists");
                    txtSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                txtSerialNo.Focus();
            }
        }
        #endregion
        #region DeletingProcess

        /// <summary>
        /// Removes every entry whose SerialNo equals the deleted row's exactly (case-sensitive)
        /// from each body row's collection and keeps it in _tempRowRMADataSource. Matches are
        /// copied with ToList first, so a collection is not changed while it is enumerated. Null or
        /// empty collections are skipped.
        /// </summary>
        private void DeleteRMADataSource(List<ObservableCollection<RMAData>> rmalist, RMAData rma)
        {
            if (rmalist != null && rmalist.Count > 0)
            {
                foreach (var item in rmalist)
                {
                    if (item != null && item.Count > 0)
                    {
                        List<RMAData> rmaRow = item.Where(x => x.SerialNo.Equals(rma.SerialNo)).Select(x => x).ToList<RMAData>();
                        if (rmaRow != null && rmaRow.Count > 0)
                        {
                            foreach (RMAData t in rmaRow)
                            {
                                _tempRowRMADataSource.Add(t);
                                item.Remove(t);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Flattens the body rows' collections into lower-cased serial numbers for the
        /// case-insensitive duplicate checks; values are not trimmed.
        /// </summary>
        private List<string> GetSerialNoList(List<ObservableCollection<RMAData>> rmalist)
        {
            List<string> serialNoList = new List<string>();
            if (rmalist != null && rmalist.Count > 0)
            {
                foreach (var item in rmalist)
                {
                    serialNoList.AddRange(item.Select(x => x.SerialNo.ToLower()).ToList());
                }
            }
            return serialNoList;
        }
        /// <summary>
        /// Returns the serial numbers as stored, with no change of case.
        /// </summary>
        private List<string> GetSerialNoList(List<RMAData> rmalist)
        {
            List<string> serialNoList = new List<string>();
            if (rmalist != null && rmalist.Count > 0)
            {
                foreach (RMAData item in rmalist)
                {
                    serialNoList.Add(item.SerialNo);
                }
            }
            return serialNoList;
        }
        /// <summary>
        /// Deletes the grid row whose SerialNo equals the trimmed entry exactly, so case must match
        /// here even though adding ignores it. Only the first match is used, and the edit-mode
        /// quantity check of miDelete_Click is not applied. The entry is cleared whether or not a
        /// row was found, and nothing happens on an empty grid.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_dataSource.Count > 0)
            {
                List<RMAData> rmaData = _dataSource.Where(x => x.SerialNo.Equals(data.CMDSerialNo.Name.Trim())).ToList<RMAData>();
                if (rmaData != null && rmaData.Count > 0)
                {
                    RMAData rma = rmaData[0];
                    DeleteProcess(rma);
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Invalid Serial Number.");
                    comboSerialNo.Focus();
                }
                data.CMDSerialNo = null; // For cleaing textbox
                comboSerialNo.Focus();
            }
        }
        /// <summary>
        /// Context-menu delete of the row that holds the current cell. In edit mode a row whose
        /// ValidAvailableQty is below its PreviousQty is refused: PreviousQty 5 with
        /// ValidAvailableQty 3 blocks the delete, equal values allow it.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var item = dgBody.CurrentCell;

            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_dataSource.Count > 0 && dgBody.CurrentCell.Item is RMAData)
            {
                // The row is taken from the current cell; nothing is deleted when no row's cell
                // is current.
                RMAData rma = dgBody.CurrentCell.Item as RMAData;
                if (_editMode)
                {
                    if (rma != null && (rma.ValidAvailableQty < rma.PreviousQty))
                    {
                        msh.MessageBox(MessageType.Information, "You can't delete this row as the barcode sold out.");
                        return;
                    }
                }
                    
                DeleteProcess(rma);
            }
            comboSerialNo.Focus();
        }
        /// <summary>
        /// Runs only after the user answers Yes. The row leaves the grid and is recorded in
        /// _deletingDataSource, and its first exact SerialNo match leaves _tempDataSource. Matching
        /// entries then leave the body rows' collections. Last, the grid helper gets the new count
        /// to refresh the row headers, and the count label is updated.
        /// </summary>
        private void DeleteProcess(RMAData rma)
        {
            if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
            {
                _dataSource.Remove(rma);
                _deletingDataSource.Add(rma);

                var results = _tempDataSource.Where(n => n.SerialNo.Equals(rma.SerialNo));
                List<RMAData> rmaTempDataSource = results.ToList<RMAData>();
                if (rmaTempDataSource != null && rmaTempDataSource.Count > 0)
                {
                    _tempDataSource.Remove(rmaTempDataSource[0]);
                }

              
                    DeleteRMADataSource(GetObservableCollectionRMADataList(), rma);
                    GarlaRex.Helpers.DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _dataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    GetNoOfItemsQty();
                comboSerialNo.Focus();
            }
        }
        #endregion

        /// <summary>
        /// Shows the required quantity against the number of serial numbers added
        /// </summary>
        public void GetNoOfItemsQty()
        {
           // Only unique mode has a counter. The text puts the required quantity first: productQty
           // 5 with 2 rows reads "5 of 2".
           if (_isUnique.Equals(1))
            {
                lblNoOfItemsQty.Text = productQty.ToString() + " of " + _dataSource.Count.ToString();
            }
        }


        #region MaterialManfacture
        /// <summary>
        /// Auto-increment. When the entry parses as a long and the grid is empty, the productQty
        /// consecutive numbers starting at it must all be free (see DuplicatedataExistOrNot) before
        /// any is added. Example: "1000" with productQty 3 checks 1000, 1001 and 1002, then feeds
        /// each through SerialNoAddingProcess while the grid has room. A single taken number stops
        /// the run with no rows added. Returns false for empty or non-numeric text or a taken
        /// number, and true otherwise.
        /// </summary>
        public bool VaidationForNumericData()
        {
            if (!string.IsNullOrEmpty(data.CMDSerialNo.Name))
            {
                long ii = 0;
                if (long.TryParse(data.CMDSerialNo.Name, out ii))
                {
                    if (_dataSource.Count.Equals(0))
                    {
                        for (int i = 0; i < productQty; i++)
                        {
                            // The grid is empty throughout this loop, so the count test never
                            // fails here; the loop leaves the entry set to the last number
                            // checked.
                            if (DuplicatedataExistOrNot((ii + i)) && _dataSource.Count < productQty)
                            {
                                data.CMDSerialNo.Name = (ii + i).ToString();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "Serial Number Already Exists.");
                                comboSerialNo.Focus();
                                return false;
                            }
                        }
                        // Each generated number goes through the normal type branching of
                        // SerialNoAddingProcess, so the per-type rules apply to it.
                        for (int i = 0; i < productQty; i++)
                        {
                            if (_dataSource.Count < productQty)
                            {
                                data.CMDSerialNo.Name = (ii + i).ToString();
                                SerialNoAddingProcess();
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Auto Increment Not Possible.");
                        comboSerialNo.Focus();
                    }
                    comboSerialNo.Focus();
                    return true;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Plese Enter Numeric Values.");
                    comboSerialNo.Focus();                    
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Serial Number should not be Empty.");
                comboSerialNo.Focus();
            }
            return false;
        }
        /// <summary>
        /// Returns true when the number is free: absent from the body rows' collections, from the
        /// grid (trimmed, ignoring case) and from the account barcode helper. The number is
        /// compared in plain decimal form, so a stored "01000" does not block 1000.
        /// </summary>
        public bool DuplicatedataExistOrNot(long value)
        {
            List<RMAData> RefNoList = new List<RMAData>();
            List<string> dbRefNoList = new List<string>();
            bool status = true;
            dbRefNoList = GetSerialNoList(GetObservableCollectionRMADataList());
            if (dbRefNoList.Contains(value.ToString()))
            {
                status = false;
            }
            RefNoList = _dataSource.Where(x => x.SerialNo.Trim().ToLower().Equals(value.ToString())).ToList<RMAData>();
            if (RefNoList != null && RefNoList.Count == 0 &&
                 !abh.GivenBarcodeExistorNot(value.ToString()) && status)//Compairing With account Barcode Table Serial No
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Collects, in body-row order, the value of each row's RMADataSource property, found by
        /// name through reflection. Rows without that property add nothing, a null value is added
        /// as null, and a value of another type makes the cast throw.
        /// </summary>
        List<ObservableCollection<RMAData>> GetObservableCollectionRMADataList()
        {
            List<ObservableCollection<RMAData>> RMAList = new List<ObservableCollection<RMAData>>();
            foreach (var item in rmaDataSource)
            {
                var type = item.GetType();
                PropertyInfo[] properties = type.GetProperties();

                foreach (var property in properties)
                {
                    if (property.Name.Equals("RMADataSource"))
                    {
                        ObservableCollection<RMAData> BarDictDS = (ObservableCollection<RMAData>)property.GetValue(item, null);
                        RMAList.Add(BarDictDS);
                    }

                }
            }
            return RMAList;
        }

        #endregion

        /// <summary>
        /// =====================
        /// Advanced Barcode Generation Coding
        /// =====================
        /// </summary>
        #region AdvancedBarcodeGeneration        
        List<string> serialNoList = new List<string>();
        /// <summary>
        /// Combo items, one per barcode. Set by the constructor and replaced by the editing path in
        /// comboSerialNo_PreviewKeyDown.
        /// </summary>
        List<CommonMstData> CMDserialNoList = new List<CommonMstData>();
        /// <summary>
        /// Set by SerialNoAddingProcess and cleared at each combo key-down, so
        /// comboSerialNo_PreviewKeyUp can tell whether the key-down already ran the add.
        /// </summary>
        private bool IsKeyDownHit = false;
        /// <summary>
        /// Asks USP_GetData (GET_SERIALNO_LIST_OF_A_PRODUCT) for barcodes of this bin and product
        /// that match the pattern, sent as BinId, ProductId and Barcode attributes of a BarcodeData
        /// element. Each child of the returned root that has a Barcode attribute becomes an item
        /// with that Name and the product's Id; children without it are skipped. An empty result
        /// gives an empty list. XElement.Parse throws on text that is not well-formed XML, and
        /// nothing here catches it.
        /// </summary>
        private List<CommonMstData> GetCommonMstBarcodeList(string barcodeStr)
        {
            List<CommonMstData> barList = new List<CommonMstData>();
            XElement handOverDetailsXE = new XElement("BarcodeData",
                       new XAttribute("BinId", _bin.Id),
                       new XAttribute("ProductId", _product.Id),
                       new XAttribute("Barcode", barcodeStr)
                   );
            String barcodeObj = dch.GetResultFromDataBase(SPName.USP_GetData.ToString(), handOverDetailsXE, TransType.GET_SERIALNO_LIST_OF_A_PRODUCT.ToString());
            if (!string.IsNullOrEmpty(barcodeObj))
            {
                XElement root = XElement.Parse(barcodeObj);
                if (root.HasElements)
                {
                    foreach (XElement item in root.Elements())
                    {
                        if (item.Attribute("Barcode") != null) 
                        {
                            CommonMstData tempBar = new CommonMstData();
                            tempBar.Name = item.Attribute("Barcode").Value;
                            tempBar.Id = _product.Id;
                            barList.Add(tempBar);
                        }
                    }
                }
                return barList;
            }
            else
                return barList;
        }

        /// <summary>
        /// Same query and parsing as GetCommonMstBarcodeList, returning the bare barcode strings.
        /// </summary>
        private List<string> GetBarcodeList(string barcodeStr)
        {
            List<string> barList = new List<string>();
            XElement handOverDetailsXE = new XElement("BarcodeData",
                       new XAttribute("BinId", _bin.Id),
                       new XAttribute("ProductId", _product.Id),
                       new XAttribute("Barcode", barcodeStr)
                   );
            String barcodeObj = dch.GetResultFromDataBase(SPName.USP_GetData.ToString(), handOverDetailsXE, TransType.GET_SERIALNO_LIST_OF_A_PRODUCT.ToString());
            if (!string.IsNullOrEmpty(barcodeObj))
            {
                XElement root = XElement.Parse(barcodeObj);
                if (root.HasElements)
                {
                    foreach (XElement item in root.Elements())
                    {
                        if (item.Attribute("Barcode") != null)
                        {
                            
                            string str = string.Empty;
                            str = item.Attribute("Barcode").Value;
                            barList.Add(str);
                        }
                    }
                }
                return barList;
            }
            else
                return barList;
        }
        /// <summary>
        /// True only when IS_VALID_ACC_BARCODE returns text that int.TryParse reads as 1, so " 1"
        /// and "01" count. An empty or unparsable result, or any other number, gives false. Callers
        /// pass the barcode trimmed and lower-cased.
        /// </summary>
        private bool ValidBarcode(string barcodeStr)
        {
            bool status = false;
            XElement handOverDetailsXE = new XElement("BarcodeData",
                       new XAttribute("BinId", _bin.Id),
                       new XAttribute("ProductId", _product.Id),
                       new XAttribute("Barcode", barcodeStr)
                   );
            String barcodeObj = dch.GetResultFromDataBase(SPName.USP_GetData.ToString(), handOverDetailsXE, TransType.IS_VALID_ACC_BARCODE.ToString());
            if (!string.IsNullOrEmpty(barcodeObj))
            {
                int i = 0;
                int.TryParse(barcodeObj, out i);
                if (i == 1)
                {
                    return true;
                }
            }
            return status;
        }
        /// <summary>
        /// Available quantity from GET_ACC_BARCODE_AVL_QTY, parsed with the current culture. An
        /// empty or unparsable result gives 0, so a new row can start with ValidAvailableQty 0.
        /// </summary>
        private decimal GetBarcodeAvlQty(string barcodeStr)
        {
            decimal qty = decimal.Zero;
            XElement handOverDetailsXE = new XElement("BarcodeData",
                       new XAttribute("BinId", _bin.Id),
                       new XAttribute("ProductId", _product.Id),
                       new XAttribute("Barcode", barcodeStr)
                   );
            String barcodeObj = dch.GetResultFromDataBase(SPName.USP_GetData.ToString(), handOverDetailsXE, TransType.GET_ACC_BARCODE_AVL_QTY.ToString());
            if (!string.IsNullOrEmpty(barcodeObj))
            {
                if (decimal.TryParse(barcodeObj, out qty))
                {
                    return qty;
                }
                else
                    return decimal.Zero;
            }
            else
                return qty;
        }
        /// <summary>
        /// Scanner entry. Enter validates the trimmed, lower-cased data.SerialNo with the database
        /// and runs the scanning add. An invalid code is reported and the field is cleared for the
        /// next scan.
        /// </summary>
        private void txtSerialNo_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (ValidBarcode(data.SerialNo.Trim().ToLower()))
                {
                    SerialNoAddingProcessForScanning();
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please Enter the Valid Serial No.");
                    data.SerialNo = string.Empty;
                    txtSerialNo.Focus();
                }
            }
        }
        #endregion
    }
}
