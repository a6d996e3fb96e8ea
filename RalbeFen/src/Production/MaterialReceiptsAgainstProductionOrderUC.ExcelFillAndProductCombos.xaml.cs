/*
 * Part of the material-receipts user control that imports production log sheet rows from an Excel
 * range into the dgBody6 grid and wires up product combo boxes for power-consumption and log-sheet
 * rows. The import replaces the view model's log sheet collection, keeps only timed rows, adds a
 * blank entry row, rebinds the grid and then recalculates the footer. The combo handlers fill each
 * product dropdown when it loads, preloading the top 50 simple masters for rows with no product
 * yet. They pass typed text and key presses to the helper ch, filtered against
 * _viewModel.ProductList.
 */
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsAgainstProductionOrderUC.xaml
    /// </summary>
    public partial class MaterialReceiptsAgainstProductionOrderUC : UserControl, ITransaction
    {
        #region Private Methods

        #region Excel Methods

        /// <summary>
        /// Reads the sheet through ih, which maps cells onto ProductionLogSheetBodyData using the
        /// dgBody6 columns, the header's branch and the given party group and quantity type.
        /// </summary>
        public void FillingValuesToBody6(Range range, string fileName, string sheetName)
        {
            // Clearing first means a read that yields no rows leaves only the blank entry row
            // added below.
            _viewModel._logSheetBodyDataSource.Clear();
            var logSheetBody = new List<ProductionLogSheetBodyData>();
            logSheetBody = ih.GetDataFromExcelBranchWise(fileName, range, dgBody6, new ProductionLogSheetBodyData(),
                new object[] { new ProductionProductionViewModel(_fmData.MenuItemId) }, sheetName, _viewModel._headerData.Branch, new MstTypeGroup().PartiesGroupWithCashBankODAccounts,
                Convert.ToInt32(MstTypeId.Quantity)).Cast<ProductionLogSheetBodyData>().ToList();

            if (logSheetBody != null && logSheetBody.Count > 0)
            {
                // Rows missing either FromTime or ToTime are dropped; for example, 3 imported rows
                // where one has no ToTime leave 2 rows.
                _viewModel._logSheetBodyDataSource = new ObservableCollection<ProductionLogSheetBodyData>(logSheetBody.Where(x => !string.IsNullOrEmpty(x.FromTime) && !string.IsNullOrEmpty(x.ToTime)).ToList());
            }

            // The trailing empty row gives the user a place to type a new entry and is added
            // whether or not anything was imported.
            _viewModel._logSheetBodyDataSource.Add(new ProductionLogSheetBodyData());
            // Setting null first forces the grid to bind to the collection object created above
            // rather than keep the old one.
            dgBody6.ItemsSource = null;
            dgBody6.ItemsSource = _viewModel._logSheetBodyDataSource;

            ////To update footer data
            _viewModel.UpdateFooterData();
        }

        #endregion

        #region CombolLoaded

        /// <summary>
        /// Prepares the product dropdown for a power-consumption row as soon as the combo appears,
        /// giving it focus.
        /// </summary>
        private void comboProduct5_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                combo.Focus();
                ProductionPowerConsumptionBodyData data = (combo.DataContext as ProductionPowerConsumptionBodyData);

                if (data != null)
                {
                    var newMstList = new List<CommonMstData>();
                    // An Id of 0 means no product is chosen, so the top 50 simple masters are
                    // fetched to seed the list; otherwise an empty list is passed.
                    if (data.Product.Id == 0)
                    {
                        newMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Simple, MasterType.Simple);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Product, _viewModel.ProductList, newMstList);
                }
                // KeyUp is attached again on every Loaded event this combo raises.
                combo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct5_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                ProductionPowerConsumptionBodyData data = (combo.DataContext as ProductionPowerConsumptionBodyData);
                // The helper filters ProductList by the typed text for simple masters.
                ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Simple, sender as ComboBox, e, _viewModel.ProductList, MasterType.Simple, 0);
            }
        }

        private void comboProduct5_KeyDown(object sender, KeyEventArgs e)
        {
            var tabIndex = (sender as ComboBox).TabIndex;
        }

        private void comboProduct5_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling, such as navigating or selecting in the dropdown, is left entirely to
            // the helper.
            this.ch.ComboProduct_PreviewKeyDown(MstTypeId.Simple, sender as ComboBox, e, _viewModel.ProductList, MasterType.Simple, 0);
        }

        /// <summary>
        /// Same loading logic as comboProduct5_Loaded, but for ProductionLogSheetBodyData rows, the
        /// type that FillingValuesToBody6 fills.
        /// </summary>
        private void comboProduct6_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                combo.Focus();
                ProductionLogSheetBodyData data = (combo.DataContext as ProductionLogSheetBodyData);

                if (data != null)
                {
                    var newMstList = new List<CommonMstData>();
                    if (data.Product.Id == 0)
                    {
                        newMstList = lh.GetTop50MastersFromDataBase(MstTypeId.Simple, MasterType.Simple);
                    }
                    ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Product, _viewModel.ProductList, newMstList);

                }
                combo.KeyUp += comboProduct_KeyUp;
            }
        }

        private void comboProduct6_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                ProductionLogSheetBodyData data = (combo.DataContext as ProductionLogSheetBodyData);
                // Filters ProductList the same way as for power-consumption rows.
                ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Simple, sender as ComboBox, e, _viewModel.ProductList, MasterType.Simple, 0);
            }
        }

        #endregion

        #endregion Private Methods
    }
}
