/*
 * Collects barcode print jobs: the header panels edit one shared PrintBarcodeData, and each valid
 * "Add" copies it into a new row of the grid's observable collection. The constructor loads the
 * product and price-list lists, binds the panels and grid, and then applies any saved window
 * configuration, which needs those bindings already set. Choosing a product fills the unit combo
 * with that product's units. Print passes every row to PrintHelper, and both Print and Clear then
 * empty the header and the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Xml.Linq;
using System.Windows.Documents;

namespace ZendaVan.Settings
{
    /// <summary>
    /// Interaction logic for PrintBarcodeUC.xaml
    /// </summary>
    public partial class PrintBarcodeUC : UserControl
    {
        /// <summary>
        /// Price-list masters shown in comboPriceList, loaded once in the constructor.
        /// </summary>
        public List<PrivoLia.CommonMstData> PriceListList = new List<PrivoLia.CommonMstData>();

        /// <summary>
        /// Single header record bound to both header panels; Add copies its values and never hands
        /// out this instance.
        /// </summary>
        public PrintBarcodeData _headerData;
        /// <summary>
        /// Rows to print; being observable, adds and removes show in dgBody at once.
        /// </summary>
        public ObservableCollection<PrintBarcodeData> _bodyDataSource;


        private ListHelper lh;
        private LandevelMenuItemData _fmData;
        private DataConnHelper dch;
        private MSGHelper msh;
        private ConfigurationHelper ch;
        private int _menuItemId;
        /// <summary>
        /// Filled by the body configuration step through a ref parameter.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        /// <summary>
        /// Shared by the product combo and the type-ahead and key-down helpers, so all three work
        /// on the same list.
        /// </summary>
        private List<PrivoLia.CommonMstData> ProductList;

        public PrintBarcodeUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();

            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            lh = new ListHelper();
            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            msh = default(MSGHelper);
            userRequiredBodyDict = new Dictionary<string, string>();
            
            // Products include static and alternative-unit barcode products, in the common master
            // format.
            ProductList = lh.GetStaticAndAlternativeUnitBarcodeProductListCommonMstFormat();

            _headerData = new PrintBarcodeData();
            _bodyDataSource = new ObservableCollection<PrintBarcodeData>();

            // Both panels share _headerData, so a value typed in the header also shows in the
            // print display panel.
            wpPrintDisplay.DataContext = _headerData;
            wpHeader.DataContext = _headerData;

            dgBody.ItemsSource = _bodyDataSource;

            // Must be loaded before AssignComboBoxesItemsSource, which binds this list to its
            // combo.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceLists);

            AssignComboBoxesItemsSource();

            dgBody.LoadingRow += dgBody_LoadingRow;

            // Runs last because it changes the already bound header panels and grid.
            ApplyingConfiguration();
        }

        private void ApplyingConfiguration()
        {
            // A null result means no saved configuration, and the default layout stays as it is.
            XElement wxe = ch.GetApplyingConfiguraionXElementForCustomWindows("Print Barcodes");

            if (wxe != null)
            {
                foreach (XElement el in wxe.Elements())
                {
                    if (el.Name.ToString().Equals("Header"))
                    {
                        List<XElement> TopElements = el.Elements().ToList();

                        // Header settings are applied twice: once to fill master names and values
                        // into _headerData and wpHeader, then to lay out the fields of
                        // wpPrintDisplay.
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(TopElements, _headerData, wpHeader);

                        ch.GetTopFieldsConfiguraion(TopElements, wpPrintDisplay);
                    }
                    else if (el.Name.ToString() == "Body")
                    {
                        // The body configuration sets up the grid columns and records the body
                        // fields the user must fill in userRequiredBodyDict.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, null, null, el, ref userRequiredBodyDict);
                    }
                }
            }


        }

        // USED FOR CONSTRUCTING
        public PrintBarcodeUC(bool forConfiguration)
        {
            // Only builds the visual tree; the helpers and data fields stay unset, so this
            // instance serves layout configuration and not data entry.
            InitializeComponent();
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter moves focus through the header controls and on to the grid.
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        private void AssignComboBoxesItemsSource()
        {
            comboProduct.ItemsSource = ProductList;
            comboPriceList.ItemsSource = PriceListList;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddClickProcess();
        }

        private void AddClickProcess()
        {
            if (HeaderValidation())
            {
                PrintBarcodeData dabindu = new PrintBarcodeData();

                // The row keeps the date as text in day-month-year form with two-digit day and
                // month, not as a DateTime.
                dabindu.Date1 = _headerData.Date.ToString("dd-MM-yyyy");
                dabindu.Product = _headerData.Product;
                dabindu.Unit = _headerData.Unit;
                dabindu.PriceList = _headerData.PriceList;
                dabindu.Barcode = _headerData.Barcode;
                dabindu.Qty = _headerData.Qty;
                dabindu.Rate = _headerData.Rate;
                dabindu.ConsignmentNo = _headerData.ConsignmentNo;
                dabindu.PartNo2 = _headerData.PartNo2;
                dabindu.Narration = _headerData.Narration;
                // BarcodeDoublePanel is copied per row, but printing reads only the header's
                // value.
                dabindu.BarcodeDoublePanel = _headerData.BarcodeDoublePanel;

                _bodyDataSource.Add(dabindu);

                // Keeps BarcodeDoublePanel, so the single or double panel choice carries over to
                // the next row.
                ClearHeaderExceptDP();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please Select Header Fields.");
            }
        }

        public void ClearHeaderExceptDP()
        {
            _headerData.Date = DateTime.Now;
            _headerData.Barcode = string.Empty;
            _headerData.Product = null;
            _headerData.PriceList = null;
            _headerData.Unit = null;
            _headerData.Qty = 0;
            _headerData.Rate = 0;
            _headerData.ConsignmentNo = string.Empty;
            _headerData.PartNo2 = string.Empty;
            _headerData.Narration = string.Empty;
        }

        private bool HeaderValidation()
        {
            // Product with a positive Id, a non-empty barcode and a quantity above zero are
            // required; unit, price list and rate may stay empty.
            if (_headerData.Product != null && _headerData.Product.Id > 0 && !String.IsNullOrEmpty(_headerData.Barcode) && _headerData.Qty > 0)
            {
                return true;
            }
            return false;
        }

        public void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (_bodyDataSource.Count > 0)
            {
                PrintHelper printHelper = new PrintHelper(_fmData.MenuItemId);

                // A nonzero BarcodeDoublePanel in the header becomes true and applies to the whole
                // batch.
                printHelper.BarcodeFileGenerationAndPrintProcessForRMAReports(null, _bodyDataSource, Convert.ToBoolean(_headerData.BarcodeDoublePanel));
            }

            // Header and rows are cleared even when there were no rows to print.
            ClearHeaderFields();
            _bodyDataSource.Clear();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            ClearHeaderFields();
            _bodyDataSource.Clear();

        }

        public void ClearHeaderFields()
        {
            _headerData.Date = DateTime.Now;
            _headerData.Barcode = string.Empty;
            _headerData.Product = null;
            _headerData.PriceList = null;
            _headerData.Unit = null;
            _headerData.Qty = 0;
            _headerData.Rate = 0;
            _headerData.ConsignmentNo = string.Empty;
            _headerData.PartNo2 = string.Empty;
            _headerData.Narration = string.Empty;
            // Unlike ClearHeaderExceptDP, this resets the panel choice to 0, which
            // Convert.ToBoolean turns into false.
            _headerData.BarcodeDoublePanel = 0;
        }

        /// <summary>
        /// Leaves Date and Product alone. It is the reset used from the product selection handler,
        /// so it does not set Product and cause a second selection change.
        /// </summary>
        public void ClearHeader()
        {
            _headerData.Unit = null;
            _headerData.PriceList = null;
            _headerData.Qty = 0;
            _headerData.Rate = 0;
            _headerData.ConsignmentNo = string.Empty;
            _headerData.PartNo2 = string.Empty;
            _headerData.Narration = string.Empty;
            _headerData.Barcode = string.Empty;
        }

        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Stays empty, so the Where check below finds no match for any alternative unit.
            List<PrivoLia.CommonMstData> SelectedUnitList = new List<PrivoLia.CommonMstData>();
            List<PrivoLia.CommonMstData> UnitList = new List<PrivoLia.CommonMstData>();


            MasterPropertiesHelper ph = new MasterPropertiesHelper();

            if (_headerData.Product != null && _headerData.Product.Id > 0)
            {

                MstBaseUnitData baseUnitData = ph.GetMstBaseUnitDataByGivenId(_headerData.Product.Id);

                // The base unit always comes first in the unit combo.
                UnitList.Add(baseUnitData.BaseUnit);

                List<ItemAlternativeUnitsData> productAlterUnitsData = ph.GetMstAlternativeUnitsDataListByGivenId(_headerData.Product.Id);

                if (productAlterUnitsData != null && productAlterUnitsData.Count > 0)
                {
                    foreach (ItemAlternativeUnitsData proAltUnitsData in productAlterUnitsData)
                    {
                        List<PrivoLia.CommonMstData> result = SelectedUnitList.Where(x => x.Id.Equals(proAltUnitsData.AlternativeUnit.Id)).ToList();

                        if (result != null && result.Count == 0)
                            UnitList.Add(proAltUnitsData.AlternativeUnit);
                    }
                }
                // Only a valid product rebinds the unit list; clearing the product keeps the old
                // unit list and clears the dependent header fields.
                comboUnit.ItemsSource = UnitList;
            }
            else
            {
                ClearHeader();
            }

        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_bodyDataSource.Count > 0)
            {
                // The row removed is the one holding the current cell, which may differ from the
                // highlighted rows.
                PrintBarcodeData dabindu = dgBody.CurrentCell.Item as PrintBarcodeData;

                if (msh.MessageBox(MessageType.Error, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _bodyDataSource.Remove(dabindu);
                    // LoadingRow numbers a row only when it loads, so the remaining rows are
                    // renumbered here after a removal.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _bodyDataSource.Count);
                    msh.MessageBox(MessageType.Error, "Row deleted successfully.");
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Type-ahead filtering of the product combo against ProductList.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.Products, 0);
        }

        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Product, sender as ComboBox, e, ProductList, MasterType.Products, 0);
        }

    
    }
}
