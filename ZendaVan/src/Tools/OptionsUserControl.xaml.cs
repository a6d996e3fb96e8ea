/*
 * Shows per-module option switches in nine WPF data grids, lets the user filter each grid by
 * option name, and saves the settings back through a stored-procedure helper. The constructor
 * loads the option rows from the database and hands them to OptionsViewModel, which exposes one
 * collection per module. It then binds each grid to its collection. Typing in a grid's header text
 * box and pressing Return goes through DoSearch and GetFilterList. Those two keep one shared
 * dictionary of active filter texts and build a new collection for that grid only. Header buttons
 * toggle a column popup, and header list views set the one-character ButtonContent that
 * GetFilterList later reads from the column.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace ZendaVan.Tools
{
    /// <summary>
    /// Interaction logic for OptionsUserControl.xaml
    /// </summary>
    public partial class OptionsUserControl : UserControl
    {
        /// <summary>
        /// Built once in the constructor. Its per-module collections remain the unfiltered sources
        /// every search starts from, because filtered results are always placed in new collections
        /// instead.
        /// </summary>
        OptionsViewModel _viewModel;
        /// <summary>
        /// Menu item whose options btnSave_Click sends. It starts as General and is passed to the
        /// view model as its integer enum value.
        /// </summary>
        MenuItemId _menuItemId = MenuItemId.General;
        /// <summary>
        /// Rows read from the database when the control is created. The view model is built from
        /// this same list.
        /// </summary>
        public List<OptionsData> existingOptionsList;
        /// <summary>
        /// Active filter text per header text box, keyed by the text box Name (for example
        /// txtGOptionName) and holding the lower-cased text. It is shared by all grids, so a filter
        /// typed in one grid's box stays stored while another grid is searched. GetFilterList
        /// applies only the key that belongs to the grid being searched.
        /// </summary>
        Dictionary<string, string> filterDict = null;
        /// <summary>
        /// Each header text box that has received a key press, stored once per box.
        /// </summary>
        List<TextBox> textBoxList = null;
        ConfigurationHelper ch = null;
        DataConnHelper dch = null;
        MSGHelper msh;

        public OptionsUserControl()
        {
            // Must run first, so the grid fields used below exist before their ItemsSource and
            // events are set.
            InitializeComponent();
            ch = new ConfigurationHelper();
            // The data helper must exist before the next call, which uses it to query the
            // database.
            dch = new DataConnHelper();
            existingOptionsList = this.GetExistingOptionsListFromDatabase();
            filterDict = new Dictionary<string, string>();
            textBoxList = new List<TextBox>();

            // The view model receives the loaded rows and exposes the nine collections bound
            // below. The grids show those collections directly until a search replaces a grid's
            // ItemsSource.
            _viewModel = new OptionsViewModel(existingOptionsList);

            dgGeneral.ItemsSource = _viewModel._dgGeneralOptionsDataSource;
            dgPurchase.ItemsSource = _viewModel._dgPurchaseOptionsDataSource;
            dgSales.ItemsSource = _viewModel._dgSalesOptionsDataSource;
            dgRetail.ItemsSource = _viewModel._dgRetailOptionsDataSource;
            dgAuto.ItemsSource = _viewModel._dgAutoOptionsDataSource;
            dgHotel.ItemsSource = _viewModel._dgHotelOptionsDataSource;
            dgSuperMarket.ItemsSource = _viewModel._dgSuperMarketOptionsDataSource;
            dgEduManagement.ItemsSource = _viewModel._dgEduManagementOptionsDataSource;
            dgJewellery.ItemsSource = _viewModel._dgJewelleryOptionsDataSource;

            // Each grid numbers its rows through its own LoadingRow handler, and every handler
            // subscribed here does the same thing.
            dgGeneral.LoadingRow += dgGeneral_LoadingRow;
            dgPurchase.LoadingRow += dgPurchase_LoadingRow;
            dgSales.LoadingRow += dgSales_LoadingRow;
            dgRetail.LoadingRow += dgRetail_LoadingRow;
            dgAuto.LoadingRow += dgAuto_LoadingRow;
            dgHotel.LoadingRow += dgHotel_LoadingRow;
            dgSuperMarket.LoadingRow += dgSuperMarket_LoadingRow;
            dgEduManagement.LoadingRow += dgEduManagement_LoadingRow;
            dgJewellery.LoadingRow += dgJewellery_LoadingRow;
        }

        /// <summary>
        /// Sets the row header to the one-based row position: the row at index 0 shows "1", and
        /// index 4 shows "5". LoadingRow fires again when a row container is reused, so the header
        /// follows the row's current index.
        /// </summary>
        private void dgJewellery_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering as the other grids, for the education management grid.
        /// </summary>
        private void dgEduManagement_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering, for the super market grid.
        /// </summary>
        private void dgSuperMarket_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering, for the hotel grid.
        /// </summary>
        private void dgHotel_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering, for the general grid.
        /// </summary>
        private void dgGeneral_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering, for the auto grid.
        /// </summary>
        private void dgAuto_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering, for the retail grid.
        /// </summary>
        private void dgRetail_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering as the handlers above.
        /// </summary>
        private void dgOthers_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Loads the saved options. It sends an empty OptionsData element to the helper routine
        /// with the option-list transaction type, then parses the XML string that comes back. A
        /// null or empty response gives an empty list rather than an exception. Each child element
        /// of the response root becomes one OptionsData. The Module, OptionName and Enable
        /// attributes must all be present, since reading Value on a missing attribute throws.
        /// </summary>
        public List<OptionsData> GetExistingOptionsListFromDatabase()
        {
            List<OptionsData> res = new List<OptionsData>();
            XElement inputForSPXelement = new XElement("OptionsData");
            // Uses dch, so it only works after the constructor has created the data helper.
            string resEle = dch.GetResultFromDataBase(SPName.LANDEVEL_HELPER_UDF.ToString(), inputForSPXelement, TransType.SP_CALL_GET_OPTION_LIST.ToString());
            if (!string.IsNullOrEmpty(resEle))
            {
                // The response must be well-formed XML with a single root element, or
                // XElement.Parse throws.
                XElement resElement = XElement.Parse(resEle);

                foreach (XElement item in resElement.Elements())
                {
                    OptionsData acs = new OptionsData();

                    acs.Module = item.Attribute("Module").Value;
                    acs.OptionName = item.Attribute("OptionName").Value;
                    // Enable arrives as an integer string and goes through int before bool. "0"
                    // gives false, while "1" or any other nonzero number gives true. A non-numeric
                    // value such as "true" throws FormatException.
                    acs.Enable = Convert.ToBoolean(Convert.ToInt32(item.Attribute("Enable").Value));

                    res.Add(acs);
                }
            }
            return res;
        }

        /// <summary>
        /// Same one-based numbering, for the purchase grid.
        /// </summary>
        private void dgPurchase_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Same one-based numbering, for the sales grid.
        /// </summary>
        private void dgSales_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #region General

        /// <summary>
        /// Asks the view model for the save payload of the menu item in _menuItemId and sends it
        /// with the operation transaction type. Only a null or empty result is treated as success
        /// and shows the confirmation. A returned non-empty string produces no message here.
        /// </summary>
        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            XElement optionsDataForSave = _viewModel.GetOptionsDataXElementForSave(Convert.ToInt32(_menuItemId));
            string result = dch.GetResultFromDataBase(SPName.LANDEVEL_HELPER_UDF.ToString(), optionsDataForSave, TransType.SP_CALL_OPERATION_OPTIONS.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Information, "Options saved successfully.");
            }
        }

        #region Filter
        /// <summary>
        /// Filters only when Return is pressed; other keys just type into the box. The new
        /// collection replaces the grid's ItemsSource and leaves the view model's General
        /// collection untouched. Clearing the box and pressing Return therefore shows all rows
        /// again.
        /// </summary>
        private void txtGOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgGeneralOptionsDataSource, "General");
                dgGeneral.ItemsSource = aa;
            }
            // Every key press, Return or not, records this box in textBoxList, and the Contains
            // check keeps it there only once.
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }

        /// <summary>
        /// Stores or clears this box's filter text and returns a fresh collection of the rows that
        /// pass. The key is the text box Name and the value is lower-cased, so "Tax" and "TAX" are
        /// both stored as "tax". An empty box removes its key, which makes GetFilterList return
        /// every row of the source. Variable must equal the module string GetFilterList compares
        /// against, such as "Super Market" with its space, or no filter is applied.
        /// </summary>
        private ObservableCollection<OptionsData> DoSearch(TextBox textBox, ObservableCollection<OptionsData> dgDataSource, string Variable)
        {
            ObservableCollection<OptionsData> tempDataSource = new ObservableCollection<OptionsData>();
            string key = textBox.Name;
            string val = textBox.Text.ToLower();

            #region Add or Remove Elements from the Dictionary
            // The dictionary is updated before filtering, so GetFilterList below already sees this
            // box's new text or its removal.
            if (!String.IsNullOrEmpty(val))
            {
                if (filterDict.ContainsKey(key))
                {
                    filterDict[key] = val;
                }
                else
                {
                    filterDict.Add(key, val);
                }
            }
            else
            {
                if (filterDict.ContainsKey(key))
                {
                    filterDict.Remove(key);
                }
            }
            #endregion

            // A null source yields an empty collection. Otherwise the filtered rows are copied one
            // by one into the new collection the grid will show.
            if (dgDataSource != null)
            {
                List<OptionsData> dgList = GetFilterList(dgDataSource, Variable);
                if (dgList != null && dgList.Count > 0)
                {
                    foreach (OptionsData item in dgList)
                    {
                        tempDataSource.Add(item);
                    }
                }
            }
            return tempDataSource;
        }

        /// <summary>
        /// Starts from a copy of all rows in the source. For each stored filter key it checks
        /// whether the key belongs to the grid named by var, and only a matching key replaces the
        /// result. Each grid has one text box key, so at most one branch takes effect per call.
        /// Example: the source has 10 General rows and filterDict holds txtGOptionName = "tax" and
        /// txtPOptionName = "cash". Called with "General", the Purchase key is skipped and the
        /// result is whatever GetStringFilterList returns for "tax". With no matching key the
        /// 10-row copy is returned, and an empty source gives an empty list.
        /// </summary>
        private List<OptionsData> GetFilterList(ObservableCollection<OptionsData> dgDataSource, string var)
        {
            List<OptionsData> meargedList = new List<OptionsData>();
            List<OptionsData> resultList = new List<OptionsData>();

            if (dgDataSource != null && dgDataSource.Count > 0)
            {
                foreach (OptionsData item in dgDataSource)
                {
                    meargedList.Add(item);
                }
                resultList = meargedList;
            }

            // One filter helper per call. lvContent carries the matching column's ButtonContent
            // into it.
            ReportFilterHelper rfh = new ReportFilterHelper();
            string lvContent = string.Empty;
            if (filterDict.Keys.Count > 0)
            {
                foreach (string key in filterDict.Keys)
                {

                    // The key name encodes the lookup. "txtGOptionName".Remove(0, 3) is
                    // "GOptionName", so the column searched is "headerGOptionName". Remove(0, 4)
                    // leaves "OptionName", which is passed as the property to match on. The column
                    // must exist under that name, or the cast yields null and reading
                    // ButtonContent throws.
                    if (key == "txtGOptionName" && var == "General")
                    {
                        List<object> tempResult = new List<object>();
                        lvContent = (dgGeneral.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        // The helper receives the column's ButtonContent, the full unfiltered
                        // copy, the property name and the lower-cased filter text, and returns the
                        // matching rows as objects.
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        // Both branches copy tempResult into a typed list. When nothing matches,
                        // the grid therefore shows no rows rather than all rows.
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtPOptionName" && var == "Purchase")
                    {
                        // Purchase: txtPOptionName maps to column headerPOptionName and property
                        // OptionName, by the same prefix trimming as General.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgPurchase.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtSOptionName" && var == "Sales")
                    {
                        // Sales: txtSOptionName maps to column headerSOptionName and property
                        // OptionName.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgSales.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtROptionName" && var == "Retail")
                    {
                        // Retail: txtROptionName maps to column headerROptionName and property
                        // OptionName.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgRetail.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtAOptionName" && var == "Auto")
                    {
                        // Auto: txtAOptionName maps to column headerAOptionName and property
                        // OptionName.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgAuto.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtHOptionName" && var == "Hotel")
                    {
                        // Hotel: txtHOptionName maps to column headerHOptionName and property
                        // OptionName.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgHotel.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtSMOptionName" && var == "Super Market")
                    {
                        // This key has a two-letter module prefix. "txtSMOptionName".Remove(0, 3)
                        // gives "SMOptionName" for the column headerSMOptionName. Remove(0, 5) is
                        // used instead of 4 so that the property name is still "OptionName".
                        List<object> tempResult = new List<object>();
                        lvContent = (dgSuperMarket.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 5), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtEOptionName" && var == "Education Management")
                    {
                        // Matched only when the caller passes "Education Management". The column
                        // is headerEOptionName and the property OptionName.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgEduManagement.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                    else if (key == "txtJOptionName" && var == "Jewellery")
                    {
                        // Jewellery: txtJOptionName maps to column headerJOptionName and property
                        // OptionName.
                        List<object> tempResult = new List<object>();
                        lvContent = (dgJewellery.FindName("header" + key.Remove(0, 3)) as EntryDataGridTextColumn).ButtonContent;
                        tempResult = rfh.GetStringFilterList(lvContent, meargedList, key.Remove(0, 4), filterDict[key]);
                        if (tempResult != null && tempResult.Count > 0)
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }
                        else
                        {
                            List<OptionsData> pqr = new List<OptionsData>();
                            foreach (OptionsData item in tempResult)
                            {
                                pqr.Add(item);
                            }
                            resultList = pqr;
                        }

                    }
                }
            }
            // Either the unfiltered copy, the helper's matches for this grid's key, or an empty
            // list when the source had no rows.
            return resultList;
        }
        #endregion

        /// <summary>
        /// Toggles the filter popup of the General option-name column. The button Name minus its
        /// three-letter prefix names the column: "btnheaderGOptionName" becomes
        /// "headerGOptionName".
        /// </summary>
        private void btnheaderGOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgGeneral.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Stores the first character of the selected item's content as the column's ButtonContent.
        /// GetFilterList hands that to the filter helper on the next Return; changing it alone does
        /// not re-filter. "lvheaderGOptionName".Remove(0, 2) gives the column name
        /// "headerGOptionName". The selected item must be a ListViewItem with non-empty content,
        /// because Remove(1) on an empty string throws.
        /// </summary>
        private void lvheaderGOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgGeneral.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        #endregion

        #region Purchase
        /// <summary>
        /// Purchase popup toggle: "btnheaderPOptionName" minus three characters names the column
        /// headerPOptionName.
        /// </summary>
        private void btnheaderPOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgPurchase.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Copies the first character of the chosen Purchase list item into that column's
        /// ButtonContent for the next search.
        /// </summary>
        private void lvheaderPOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgPurchase.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Purchase filter on Return, replacing only dgPurchase's ItemsSource. The box is recorded
        /// on any key.
        /// </summary>
        private void txtPOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgPurchaseOptionsDataSource, "Purchase");
                dgPurchase.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region Sales
        /// <summary>
        /// Sales popup toggle. The column name comes from the button Name with "btn" removed.
        /// </summary>
        private void btnheaderSOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgSales.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Sets the Sales column's ButtonContent to the first character of the selected item. The
        /// column name is the list view Name without "lv".
        /// </summary>
        private void lvheaderSOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgSales.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Sales filter on Return. "Sales" must match the module string checked in GetFilterList.
        /// </summary>
        private void txtSOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgSalesOptionsDataSource, "Sales");
                dgSales.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region Retail
        /// <summary>
        /// Retail popup toggle, resolving column headerROptionName from the button Name.
        /// </summary>
        private void btnheaderROptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgRetail.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// First character of the selected Retail item becomes that column's ButtonContent. An
        /// empty item content makes Remove(1) throw.
        /// </summary>
        private void lvheaderROptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgRetail.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Retail filter on Return. The returned collection is new, so the view model's Retail rows
        /// stay unfiltered.
        /// </summary>
        private void txtROptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgRetailOptionsDataSource, "Retail");
                dgRetail.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region Auto
        /// <summary>
        /// Auto popup toggle, resolving column headerAOptionName from the button Name.
        /// </summary>
        private void btnheaderAOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgAuto.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Sets the Auto column's ButtonContent from the selected list item's first character.
        /// </summary>
        private void lvheaderAOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgAuto.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Auto filter on Return. The box is recorded in textBoxList on every key.
        /// </summary>
        private void txtAOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgAutoOptionsDataSource, "Auto");
                dgAuto.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region Hotel
        /// <summary>
        /// Hotel popup toggle, resolving column headerHOptionName from the button Name.
        /// </summary>
        private void btnheaderHOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgHotel.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Sets the Hotel column's ButtonContent from the selected list item's first character.
        /// </summary>
        private void lvheaderHOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgHotel.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Hotel filter on Return against the view model's Hotel collection.
        /// </summary>
        private void txtHOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgHotelOptionsDataSource, "Hotel");
                dgHotel.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region SuperMarket
        /// <summary>
        /// "btnheaderSMOptionName".Remove(0, 3) gives "headerSMOptionName", so the same
        /// three-character trim works despite the two-letter module prefix.
        /// </summary>
        private void btnheaderSMOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgSuperMarket.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// "lvheaderSMOptionName".Remove(0, 2) gives "headerSMOptionName". The first character of
        /// the selected item becomes its ButtonContent.
        /// </summary>
        private void lvheaderSMOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgSuperMarket.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Passes "Super Market" with a space, which must stay identical to the string
        /// GetFilterList compares, or the SM filter is never applied.
        /// </summary>
        private void txtSMOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgSuperMarketOptionsDataSource, "Super Market");
                dgSuperMarket.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region EduManagement
        /// <summary>
        /// Education management popup toggle, resolving column headerEOptionName from the button
        /// Name.
        /// </summary>
        private void btnheaderEOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgEduManagement.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Sets the education management column's ButtonContent from the selected item's first
        /// character.
        /// </summary>
        private void lvheaderEOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgEduManagement.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Passes "Education Management", which must stay identical to the string checked in
        /// GetFilterList.
        /// </summary>
        private void txtEOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgEduManagementOptionsDataSource, "Education Management");
                dgEduManagement.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion

        #region Jewellery
        /// <summary>
        /// Jewellery popup toggle, resolving column headerJOptionName from the button Name.
        /// </summary>
        private void btnheaderJOptionName_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string filterBtnName = (sender as Button).Name;
            EntryDataGridTextColumn headerCtrl = dgJewellery.FindName(filterBtnName.Remove(0, 3)) as EntryDataGridTextColumn;
            if (!headerCtrl.PopupOpen)
                headerCtrl.PopupOpen = true;
            else
                headerCtrl.PopupOpen = false;
        }

        /// <summary>
        /// Sets the Jewellery column's ButtonContent from the selected item's first character, read
        /// by the next search.
        /// </summary>
        private void lvheaderJOptionName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lv = (sender as System.Windows.Controls.ListView).Name;
            EntryDataGridTextColumn headerCtrl = dgJewellery.FindName(lv.Remove(0, 2)) as EntryDataGridTextColumn;
            string lvContent = (((sender as System.Windows.Controls.ListView).SelectedItem) as ListViewItem).Content.ToString().Remove(1);
            headerCtrl.ButtonContent = lvContent;
        }

        /// <summary>
        /// Jewellery filter on Return, replacing only dgJewellery's ItemsSource. Clearing the box
        /// and pressing Return shows all rows again.
        /// </summary>
        private void txtJOptionName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ObservableCollection<OptionsData> aa = DoSearch(sender as TextBox, _viewModel._dgJewelleryOptionsDataSource, "Jewellery");
                dgJewellery.ItemsSource = aa;
            }
            var txtbox = (sender as TextBox);
            if (!textBoxList.Contains(txtbox))
            {
                textBoxList.Add(txtbox);
            }
        }
        #endregion
    }
}
