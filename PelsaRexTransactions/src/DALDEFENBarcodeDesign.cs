/*
 * Runs a modal dialog that collects one barcode or serial number per unit of a transaction row's
 * quantity. The constructor builds the header (barcode entry box, Add button and count label) and
 * a one-column body grid from default columns merged with role-based screen configuration. It then
 * reloads barcodes already stored on the row and blocks in ShowDialog. Add or Enter checks the
 * typed barcode against the barcode tables and the parent body rows, then appends it to the grid
 * until the quantity is reached. OK requires at least that many rows and writes the barcodes back
 * to the row as a comma-separated string and as a list.
 */
namespace PelsaRex.Transactions
{
    #region USING DIRECTIVES

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using GarlaRex.ControlFactory;
    using GarlaRex.Helpers;
    using GarlaRex.Rules;

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.FusilEnums;
    using TalleTor.Helpers;

    using ZendaVan.FusilDesigner;
    using ZendaVan.BriroRen;
    using ZendaVan.BriroRen.Helpers;
    using ZendaVan.BriroRen.Tool;
    using ZendaVan.BriroRen.TransHelper;
    using TalleTor.LandevelEnums;
    #endregion

    /// <summary>
    /// Products DALDEFEN Barcode Window
    /// </summary>
    public class DALDEFENBarcodeDesign : FusilBaseTrans, IFSubWindowConfig
    {
        #region GLOBAL VARABLES...

        /// <summary>
        /// This is Main Grid.
        /// </summary>
        CustomGrid mainGrid;

        /// <summary>
        /// This is Header and Body Content Window
        /// </summary>
        CustomGrid mainGridPanel;

        /// <summary>
        /// This is FTrans design helper.
        /// </summary>
        FusilTransDesigner _dh;

        /// <summary>
        /// This is a row data of ref data grid.
        /// </summary>
        FTransDynamicData _rowData;

        /// <summary>
        /// Header label showing "quantity of count"; stays null when the configured header has no
        /// NoOfItems column or it is not a label, and then no count text is shown.
        /// </summary>
        FCustomLabel serialNolbl;

        /// <summary>
        /// This is Custom Window.
        /// </summary>
        public FICustomWindow cwin;

        /// <summary>
        /// This is a List of Barcodes.
        /// </summary>
        public List<CommonMstData> barcodesList;

        /// <summary>
        /// This is a column data.
        /// </summary>
        TransColumnPropertiesData _columnData;

        /// <summary>
        /// This is a Body Data source.
        /// </summary>
        ObservableCollection<FTransDynamicData> _bodyDataSource;

        /// <summary>
        /// Helper used here to read the rows of the General body grid, to get its column dictionary
        /// and to add rows to it.
        /// </summary>
        internal FIDevExpHelper _dexph;

        /// <summary>
        /// Key in the row data whose decimal value is the quantity, which caps how many barcodes
        /// can be added and sets how many OK requires.
        /// </summary>
        string _qtyName;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rowData">Row Data</param>
        /// <param name="columnData">Column Data</param>
        /// <param name="bodyDataSource">Source Data</param>
        /// <param name="qtyName">Quantity</param>
        public DALDEFENBarcodeDesign(FTransDynamicData rowData, TransColumnPropertiesData columnData, ObservableCollection<FTransDynamicData> bodyDataSource ,string qtyName)
        {
            // The parent row and parent body source are kept so that validation can search them
            // and OK can write the result back, and so GetConfigData can rebuild the dialog with
            // the same inputs.
            _qtyName = qtyName;
            _bodyDataSource = bodyDataSource;
            _rowData = rowData;
            _columnData = columnData;
            _dh = new FusilTransDesigner(this);
            barcodesList = new List<CommonMstData>();
            mainGrid = new CustomGrid();
            // The returned panel wraps mainGrid and is the content handed to the window later.
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            _configData = GetSystemDefinedColumns();
            // Role-specific screen configuration for the product barcode screen is laid over the
            // defaults, so column sizes and the window size may differ from
            // GetSystemDefinedColumns.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.ProductDaldefen, LoginUserSession._userRoleId, _configData);
            // Header and body must be designed before GetExistingData and the label lookup,
            // because the body tab, its column dictionary and the header elements only exist once
            // design has run.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Grid rows are filled before the label text is set, so the first count shown already
            // includes the stored barcodes.
            GetExistingData();
            // The count label is found by its column name; Element is set only by the header
            // design step above.
            var serialNo = ((_configData.HeaderColsList.Where(x => x.ColumnName.Equals("NoOfItems"))).ToList());
            if (serialNo != null && serialNo.Count > 0)
            {
                if (serialNo[0].Element != null && serialNo[0].Element is FCustomLabel)
                {
                    serialNolbl = (serialNo[0].Element as FCustomLabel);
                    if (serialNolbl != null)
                        SetSerialNoText();
                }
            }

            // Called last, because ShowDialog blocks: the constructor does not return until the
            // window closes.
            ModifyWindowPreparation();
        }

        /// <summary>
        /// This method prepares and shows the window.
        /// </summary>
        private void ModifyWindowPreparation()
        {
            Dictionary<string, FTransValuesData> headerData = new Dictionary<string, FTransValuesData>();
            // The window is created with this object as its sub-window config handler, so its
            // configuration action routes to GetConfigData.
            cwin = new FICustomWindow(mainGridPanel, "Ok", "Close", "Products DALDEFEN", false, (IFSubWindowConfig)this);
            // The size is read after defaults are filled in, so an unset height or width of 0
            // becomes 500 rather than a zero-sized window.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            // Modal call; the OK handler and the Delete and Add handlers all run inside it.
            cwin.ShowDialog();
        }

        /// <summary>
        /// Once the window is loaded, focus moves to the first focusable control named by the
        /// configuration, normally the barcode entry box.
        /// </summary>
        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// This method contains Set Window Height Width
        /// </summary>
        /// <param name="configdata">configuration data.</param>
        /// <returns>returns Window data.</returns>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // A zero height or width means unset; for example a stored 0 by 700 becomes 500 by
            // 700. The same object is changed in place and returned.
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 500;
            return configdata;
        }

        /// <summary>
        /// This method is invoked when Ok button is clicked.
        /// </summary>
        /// <param name="sender">Okbutton</param>
        /// <param name="e">Routed Event.</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKClickProcess();
        }

        /// <summary>
        /// Ok Click Process for common Screen.
        /// </summary>
        public void OKClickProcess()
        {
            // The window is marked as accepted and closed only when the row count check passes;
            // otherwise it stays open with its grid intact.
            if (ButtonOkClickValidation())
            {
                cwin.OKClicked = true;
                // Results are written to the row before closing, so a caller reading the row after
                // ShowDialog returns sees the new values.
                AssignBarcodesToNarration();
                cwin.Close();
            }
        }

        /// <summary>
        /// This method contains System defined Columns.
        /// </summary>
        /// <returns>returns FTransFeaturesData</returns>
        private FTransFeaturesData GetSystemDefinedColumns()
        {
            FTransFeaturesData systemDefinedData = new FTransFeaturesData(0);
            //Default value Sales order.
            systemDefinedData.DefaultVS = "SO";

            #region HEADER TAB...
            // One header tab at address H1 holds the barcode entry box, the Add button and the
            // NoOfItems count label; each gets its position from the list's current count.
            HFD hfdTab1 = new HFD(1);
            hfdTab1.MaxHeaderHeight = 200;
            hfdTab1.address = "H1";
            hfdTab1.RowDefinitions = 0;
            hfdTab1.ColumnDefinitions = 0;
            hfdTab1.GridLength = 100;
            //Barcode Fields
            systemDefinedData.HeaderColsList.Add(new DALDEFENStrBarcodes(systemDefinedData.HeaderColsList.Count, hfdTab1.address).colData);
            //Serial No's|Barcode Adding Fields
            systemDefinedData.HeaderColsList.Add(new DALDEFENAdd(systemDefinedData.HeaderColsList.Count, hfdTab1.address).colData);
            systemDefinedData.HeaderColsList.Add(new DALDEFENNoOfItems(systemDefinedData.HeaderColsList.Count, hfdTab1.address).colData);
            systemDefinedData.HfdList.Add(hfdTab1);
            #endregion

            #region BODY TAB...

            // One body tab, General, with a single barcode column and a Delete context menu; every
            // other method finds it through this name.
            BFD bfdTab1 = new BFD(1);
            bfdTab1.TabName = "General";
            bfdTab1.address = FTabs.General.ToString();
            bfdTab1.DontRequiredDefaultRow = 1;

            //MenuDelete item.
            CustomMenuItem _rowMenuDelete = new CustomMenuItem(this, "Delete");
            // The menu item carries the tab address so that the row delete process acts on this
            // grid.
            _rowMenuDelete.address = bfdTab1.address;
            bfdTab1._menuItemsList = new CustomMenuItem[1];
            bfdTab1._menuItemsList[0] = _rowMenuDelete;

            //Barcode Fields
            bfdTab1.bodyColsList.Add(new DALDEFENStrBBarcode(bfdTab1.bodyColsList.Count, bfdTab1.address).colData);
            systemDefinedData.BfdList.Add(bfdTab1);
            #endregion

            return systemDefinedData;
        }

        /// <summary>
        /// This method contains Button Ok Click Validation.
        /// </summary>
        public bool ButtonOkClickValidation()
        {
            // The configured rows are counted and compared with the quantity. For example, with a
            // quantity of 4, three rows fail with a "remaining" message, while four or more pass.
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
            var count = _dexph.GetBodyDataSource(bfd).Count();
            if (count > 0)
            {
                // A count above the quantity is not rejected here; only a shortfall is.
                if (count < _rowData.GetDecimalTValue(_qtyName))
                {
                    CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Add Remaining Serail No's of Qty.");
                    msgBox.ShowDialog();
                    return false;
                }
                else
                    return true;
            }
            else
            {
                // An empty grid gets its own message and always fails, even when the quantity is
                // zero.
                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Add Serail No of Qty.");
                msgBox.ShowDialog();

                return false;
            }
        }

        /// <summary>
        /// Joins every grid barcode name with commas, e.g. rows A, B and C give "A,B,C" with no
        /// trailing comma. It stores that string under Barcode and the list of barcode objects
        /// under SerialNo on the parent row, which is what GetExistingData reads back on the next
        /// open. With no rows, the string is empty.
        /// </summary>
        public void AssignBarcodesToNarration()
        {
            string barRes = string.Empty;
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
            List<FTransDynamicData> bodyList = _dexph.GetBodyDataSource(bfd).ToList();

            for (int i = 0; i < bodyList.Count; i++)
            {
                CommonMstData serialNo = bodyList[i].GetCMDTValue(FCols.Barcode.ToString());

                // The last row is written without a separator, which keeps the string free of a
                // trailing comma.
                if (i == bodyList.Count - 1)
                {
                    barRes += serialNo.Name;
                    barcodesList.Add(serialNo);

                }
                else
                {
                    barRes = barRes + serialNo.Name + ",";
                    barcodesList.Add(serialNo);
                }
            }
            _rowData.AssignKeyValue(FCols.Barcode.ToString(), barRes);
            _rowData.AssignKeyValue(FCols.SerialNo.ToString(), barcodesList);
        }

        /// <summary>
        /// Refills the grid when the row already has a barcode string. The helper turns the row
        /// into barcode objects and each one becomes a new grid row built from the body's default
        /// column values, so rows from earlier visits keep their ids.
        /// </summary>
        private void GetExistingData()
        {
            if (!string.IsNullOrEmpty(_rowData.GetStringTValue(FCols.Barcode.ToString())))
            {
                List<CommonMstData> serialList = new FIDevExpHelper().GetBarcodeList(_rowData);

                if (serialList != null && serialList.Count() > 0)
                {
                    BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);

                    for (int i = 0; i < serialList.Count(); i++)
                    {
                        FTransDynamicData d = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                        d.AssignKeyValue(FCols.Barcode.ToString(), serialList[i]);
                        _dexph.AddItemsToSource(bfd, d);
                    }



                }

            }
        }

        /// <summary>
        /// Updates the label to "No of Items : quantity of rows". A quantity printed as 5.00 loses
        /// its ".00" and shows as "No of Items : 5 of 3" when the grid has three rows. A value such
        /// as 5.50 is shown unchanged. Callers run it after every add or delete so the count stays
        /// current.
        /// </summary>
        private void SetSerialNoText()
        {
            if (serialNolbl != null)
            {
                BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
                int serialLength = _dexph.GetBodyDataSource(bfd).Count();
                string result = _rowData.GetDecimalTValue(_qtyName).ToString();

                // Only an exact ".00" ending is trimmed; other fractional quantities keep all
                // their digits.
                if (result.EndsWith(".00"))
                {
                    result = result.Remove(result.Length - 3);
                }

                serialNolbl.Text = "No of Items : " + result + " of " + serialLength.ToString();
                serialNolbl.FontWeight = System.Windows.FontWeights.Bold;
            }
        }

        /// <summary>
        /// This method contains a Button Process
        /// </summary>
        /// <param name="sender">Button</param>
        /// <param name="columnData">columndata</param>
        /// <param name="rowData">Row Data</param>
        /// <returns>returns int.</returns>
        public override int ButtonProcess(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Only a non-null column on a real Button is handled, and only the column named "Add"
            // triggers work; every call still reaches the base handler.
            if (columnData != null)
            {
                Button btn = sender as Button;
                if (btn != null)
                {
                    switch (columnData.ColumnName)
                    {
                        case "Add":
                            AddButtonClickProcess();
                            break;
                    }
                }
            }
            return base.ButtonProcess(sender, columnData, rowData);
        }

        /// <summary>
        /// Shared by the Add button and the Enter key. The barcode is added only when Validation
        /// passes, and the count label is refreshed afterwards. The barcode type read from the row
        /// is passed on, but BarcodeAddingProcess does not use it.
        /// </summary>
        private void AddButtonClickProcess()
        {
            if (Validation())
            {
                BarcodeAddingProcess(_rowData.GetIntTValue(FCols.BarCodeTypeId.ToString()));
                SetSerialNoText();
            }

        }

        /// <summary>
        /// The grid takes a new row only while it holds fewer rows than the quantity. For example,
        /// with a quantity of 3 and three rows, it shows "All Barcodes Added", clears the entry
        /// box, returns focus to it and returns false. Callers ignore the return value.
        /// </summary>
        private bool BarcodeAddingProcess(int barcodeType)
        {
            BFD bfd = new FusilDesignerHelper().GetBFD(FTabs.General.ToString(), _configData);
            int serialLength = _dexph.GetBodyDataSource(bfd).Count;

            if (serialLength < _rowData.GetDecimalTValue(_qtyName))
            {
                SerialNoAddedToDataGrid(bfd);
                return true;
            }
            else
            {
                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "All Barcodes Added");
                msgBox.ShowDialog();
                GetSerialNoFocus();
                _configData._headerData.AssignKeyValue(FCols.Barcode.ToString(), string.Empty);
                return false;
            }
        }

        /// <summary>
        /// Runs the checks in order: the barcode must not belong to a different product, must be
        /// non-empty, must not be in the active barcode table, and must not appear in any parent
        /// body row. Each failure shows its own message and returns false.
        /// </summary>
        private bool Validation()
        {
            long pidVal = 0;

            // The product id comes from the Products column when the row has one, otherwise from
            // the StrGroupProds column.
            if (_rowData._MyDict.ContainsKey(FColumnNames.Products.ToString()))
                pidVal = _rowData.GetCMDTValue(FColumnNames.Products.ToString()).Id;
            else
                pidVal = _rowData.GetCMDTValue(FColumnNames.StrGroupProds.ToString()).Id;

            string sno = _configData._headerData.GetStringTValue(FCols.Barcode.ToString());
            // The query returns 0 when the barcode is unknown (ISNULL turns no match into 0) or
            // already belongs to this product, and otherwise returns the other product's id. For
            // example, a barcode linked to product 42 while the row holds product 17 returns "42".
            string query = "Declare @barProductId bigint set @barProductId = ISNULL((select ProductId from dbo.FBarcodeMst where Barcode like '" + EscapeSqlLiteral(sno) + "'),0) if(@barProductId = " + pidVal.ToString() + ") select 0 else if (@barProductId = 0) select 0  else  select @barProductId";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);

            // Only an exact "0" continues; an empty result or a product id falls through to the
            // "other product" message.
            if (!string.IsNullOrEmpty(result) && result.Equals("0"))
            {

                if (!string.IsNullOrEmpty(sno))
                {
                    if (BarcodeValidation(sno))
                    {
                        // The parent source check comes last, after the database checks.
                        if (CheckBarcodeInBodyDataSource(sno))
                        {
                            return true;
                        }

                        CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Barcode Already Exists In Current Souce. Please enter new barcode.");
                        msgBox.ShowDialog();
                    }
                    else
                    {
                        CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Barcode Already Exists. Please enter new barcode.");
                        msgBox.ShowDialog();
                    }
                }
                else
                {
                    //Common Message.
                    CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Serial Number should not be Empty.");
                    msgBox.ShowDialog();

                    GetSerialNoFocus();
                }
            }
            else
            {
                string Products = string.Empty;
                // The returned id is used as MstId to look up the product name; when the result is
                // empty, the message shows blank quotes.
                if (!string.IsNullOrEmpty(result))
                {
                    string name = "select Name from dbo.Mst where MstId = " + EscapeSqlLiteral(result);
                    Products = new GetDataBaseResultHelper().GetResultFromDB(name);
                }
                CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Barcode already exist for this product '" + Products + "'");
                msgBox.ShowDialog();
            }

            return false;
        }

        /// <summary>
        /// This method contains Check Barcode in body data source.
        /// </summary>
        /// <param name="barcode">Barcode.</param>
        /// <returns>returns True else False.</returns>
        private bool CheckBarcodeInBodyDataSource(string barcode)
        {
            if (!string.IsNullOrEmpty(barcode))
            {
                // Every parent row's barcode string is split on commas, so a barcode stored inside
                // "A,B,C" on any row, including the row being edited, counts as already used.
                FTransDynamicData[] filterData = _bodyDataSource.Where(x => GetBarcodeArray(x.GetStringTValue(FCols.Barcode.ToString())).Contains(barcode)).ToArray();

                if (filterData != null && filterData.Count() > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Splits a stored comma-separated barcode string. Null or empty input gives a one-element
        /// array holding an empty string, so a non-empty barcode never matches it.
        /// </summary>
        private string[] GetBarcodeArray(string barcode)
        {
            string[] barcodes = null;
            if (!string.IsNullOrEmpty(barcode))
            {
                barcodes = barcode.Split(',');
            }
            else
            {
                barcodes = new string[] { "" };
            }
            return barcodes;
        }

        /// <summary>
        /// Returns false when the barcode's id appears in the active barcode table, meaning it is
        /// already in use, and true otherwise. A query result that is empty, non-numeric or zero
        /// counts as free.
        /// </summary>
        private bool BarcodeValidation(string barcode)
        {
            string query = " Select top(1) BarcodeId from dbo." + FTables.FActBarcodeMst.ToString() + " Where BarcodeId in ( " + System.Environment.NewLine +
                         " Select BarcodeId as BarcodeId from dbo." + FTables.FBarcodeMst.ToString() + " Where Barcode ='"+EscapeSqlLiteral(barcode)+"')";

            string result = new GetDataBaseResultHelper().GetResultFromDB(query);

            if (!string.IsNullOrEmpty(result))
            {
                int checkNO = 0;
                int.TryParse(result, out checkNO);
                if (checkNO > 0)
                    return false;
                else return true;
            }
            else return true;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>returns escaped value.</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Quotes are doubled so that a barcode such as O'Brien stays one SQL string literal in
            // the queries built above; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds the typed header barcode as a new grid row unless a row with that exact name is
        /// already present. The new row has Id 0, which RowDeleteValidations treats as unsaved.
        /// After adding, the count label is refreshed, the entry box is cleared and focus returns
        /// to it.
        /// </summary>
        public void SerialNoAddedToDataGrid(BFD bfd)
        {
            List<FTransDynamicData> bodyList = _dexph.GetBodyDataSource(bfd).ToList();
            if (bodyList != null)
            {
                // Matching is by exact, case-sensitive name against the current entry text.
                FTransDynamicData[] filterData = bodyList.Where(x => x.GetCMDTValue(FCols.Barcode.ToString()).Name.Equals(_configData._headerData.GetStringTValue(FCols.Barcode.ToString()))).ToArray();

                if (filterData != null && filterData.Count() == 0)
                {
                    FTransDynamicData d = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bfd)));
                    d.AssignKeyValue(FCols.Barcode.ToString(), new CommonMstData(0, _configData._headerData.GetStringTValue(FCols.Barcode.ToString())));
                    _dexph.AddItemsToSource(bfd, d);
                    SetSerialNoText();
                    _configData._headerData.AssignKeyValue(FCols.Barcode.ToString(), string.Empty);
                    GetSerialNoFocus();
                }
                else
                {
                    CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "Barcode Already Exists");
                    msgBox.ShowDialog();
                    GetSerialNoFocus();
                }
            }
        }

        /// <summary>
        /// Puts keyboard focus back in the barcode entry box when its header element is a TextBox;
        /// otherwise it does nothing.
        /// </summary>
        private void GetSerialNoFocus()
        {
            FTransValuesData snoVal = _configData._headerData.GetValue(FCols.Barcode.ToString());

            if (snoVal != null && snoVal.Element != null)
            {
                if (snoVal.Element is TextBox)
                {
                    TextBox s = snoVal.Element as TextBox;
                    if (s != null)
                        s.Focus();
                }

            }
        }

        /// <summary>
        /// This method contains Menu Item Click Process.
        /// </summary>
        /// <param name="sender">MenuItem</param>
        /// <returns>returns Data</returns>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem item = sender as CustomMenuItem;
                if (item != null)
                {
                    // After a Delete, the count label is refreshed so the "of" count matches the
                    // grid.
                    if (item.Header.Equals("Delete"))
                    {
                        FTransDynamicData data = _dh.RowDeleteProcess(item, _configData, this);
                        SetSerialNoText();
                    }
                }
            }
            return base.MenuItemClick(sender);
        }

        /// <summary>
        /// Rows with Id 0 were typed in this dialog and can always be deleted. A stored barcode
        /// with a positive Id can be deleted only when the status check returns true; otherwise a
        /// message names it as sold.
        /// </summary>
        public override bool RowDeleteValidations(FTransDynamicData rowData)
        {
            CommonMstData data = rowData.GetCMDTValue(FCols.Barcode.ToString());

            if (data.Id > 0)
            {
                bool res = _fdh.CheckBarcodeStatus(data.Id);
                if (res)
                {
                    return true;
                }
                else
                {
                    CustomMessageBox msgBox = new CustomMessageBox(MessageType.Info, "'" + data.Name + "' Barcode Sold. You can not delete the row.");
                    msgBox.ShowDialog();
                    return false;
                }
            }
            else
                return true;
        }

        /// <summary>
        /// Return in any text box routed here runs the same add path as the Add button. The column
        /// is not checked, and the key still goes to the base handler.
        /// </summary>
        public override int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                AddButtonClickProcess();
            }
            return base.TextBoxPreviewKeyDown(sender, columnData, rowData, e);
        }

        /// <summary>
        /// This method configuration method from user.
        /// </summary>
        /// <param name="sender">Sender object</param>
        public void GetConfigData(object sender)
        {
            FConfigHelper configHelper = new FConfigHelper();
            // Only when the sub-window configuration is accepted is the dialog closed and rebuilt.
            bool isOk = configHelper.AssignSubWindowConfiguration(FOtherTabs.ProductDaldefen, _configData, this);
            if (isOk)
            {
                cwin.Close();

                // The new instance's constructor shows its own modal dialog with the new
                // configuration, reusing the same row, column, parent source and quantity key.
                new DALDEFENBarcodeDesign(_rowData, _columnData, _bodyDataSource , _qtyName);
            }
        }

        /// <summary>
        /// This method contains Get Configuration Method OnButtonclick.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // The defaults are returned without the role-based overlay, so the configuration
            // screen starts from system columns.
            return this.GetSystemDefinedColumns();
        }

        /// <summary>
        /// This method contains Get Configuration Method OnRestoreclick.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData = this.GetSystemDefinedColumns();
            // Restore uses the defaults plus the 500 size fallback for any dimension left at 0.
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
    }
}
