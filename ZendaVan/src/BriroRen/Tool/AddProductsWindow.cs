/*
 * Shows a modal "Products" dialog whose body grid lists every product, each with a quantity
 * starting at zero. The constructor builds the column configuration, wraps the main grid in an
 * outer grid, has the designer helper lay out the header and body, and fills the body rows before
 * it opens the window. ShowDialog blocks, so construction ends only after the dialog closes; the
 * caller can then read cwin.OKClicked to see whether OK was pressed.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.BriroRen.Tool
{
    public class AddProductsWindow : IMenuItem, ITransactionControls, IDisposable
    {
        DesignerHelper _dh;
        CustomGrid mainGrid;
        public TransFeaturesData _configData;
        public CustomWindow cwin;
        TransDynamicData _rowData;

        public AddProductsWindow(TransDynamicData rowData)
        {
            _dh = new DesignerHelper(this);
            mainGrid = new CustomGrid();
            _rowData = rowData;

            // Both Design and GetAllProductsData read this configuration, so it must be set before
            // either of them runs.
            _configData = new SystemDefinedColumns(this).GetSystemDefinedColumnsForAddProducts();
            // Must run before Design. It adds the three row definitions to mainGrid and places
            // mainGrid inside the outer grid that becomes the window content.
            CustomGrid outerGrid = MainGridProcess();
            Design();
            // Runs after Design and looks up the B1 body through the same helper and configuration
            // that Design used.
            GetAllProductsData();

            cwin = new CustomWindow(outerGrid, "OK", "Close", "Products", false);
            cwin.Height = 450; cwin.Width = 550;
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            // Blocks until the window is closed with OK or Close.
            cwin.ShowDialog();
        }

        void GetAllProductsData()
        {
            List<CommonMstData> allProducts = new GetMstListHelper().GetAllProductsList();
            var res = _dh.GetTransBodyFeaturesData(FTabs.B1.ToString(), _configData);
            for (int i = 0; i < allProducts.Count; i++)
            {
                // Adds one row per product. With 12 products, the B1 body data source gets 12
                // rows, each built on the body's shared column dictionary. With no products it
                // stays empty.
                TransDynamicData data = new TransDynamicData(res.dgBody._bodyDict);
                data.AssignKeyValue(FColumnNames.Product.ToString(), allProducts[i]);
                data.AssignKeyValue(FColumnNames.Qty.ToString(), 0);
                res.dgBody._bodyDataSource.Add(data);
            }
        }

        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }

        void Design()
        {
            _configData._headerData = _dh.GetHeaderDesignProcess(_configData, mainGrid, _configData._headerData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        public CustomGrid MainGridProcess()
        {
            CustomGrid cg = new CustomGrid();
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            // With GridUnitType.Auto the numeric value is ignored. Rows 0 and 1 size to their
            // content, and row 2, the star row, takes whatever is left of the 450-high window.
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);
            cg.Children.Add(mainGrid);
            return cg;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close so the caller can tell OK from Close once ShowDialog returns.
            cwin.OKClicked = true;
            cwin.Close();
        }


        /// <summary>
        /// This and the other ITransactionControls callbacks below take no action and each returns
        /// 0.
        /// </summary>
        public int DatePickerSelectedDateChanged(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int TextBoxPreviewKeyDown(object sender, TransColumnPropertiesData columnData, KeyEventArgs e)
        {
            return 0;
        }

        public int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ButtonProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int CheckBoxProcess(object sender, TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(TransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }

        public int MenuItemClickEvent(object sender)
        {
            return 0;
        }


        public void Dispose()
        {

        }
    }
}
