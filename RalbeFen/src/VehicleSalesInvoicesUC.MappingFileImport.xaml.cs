/*
 * Imports a mapping-file Excel workbook into the vehicle sales invoice grids and handles row
 * deletion in the products grid. The browse handler opens the chosen file through Excel interop
 * and sends each worksheet, matched by name, to a filler for the body, charges/deductions or
 * payments grid. The body filler reloads the vehicle lines, keeps those with a model and a
 * quantity of one, and pairs each with a chassis row read from the same sheet by position. When a
 * chassis number passes the existence check, details from the vehicle chassis list are attached to
 * its line.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using ValdaVio;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using MstTypeGroup = TalleTor.MstTypeGroup;

namespace RalbeFen
{
    ///<Summary>
    /// Interaction logic for VehicleSalesInvoicesUC.xaml
    ///</Summary>
    public partial class VehicleSalesInvoicesUC : UserControl, TalleTor.Rules.ITransaction
    {
        private void btnBrowseMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fileName = ih.OpenDialogBox();
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Helper data is looked up by the menu item id followed by "MappingFile" and
                    // is passed on only to the body filler, as its mapping dictionary.
                    var li = csvh.GetHelperDataForAuto(_fmData.MenuItemId.ToString() + "MappingFile");
                    // A new Excel instance is started on each browse, and the finally block below
                    // closes and quits it.
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel._Workbook wkb = null;
                    try
                    {
                    wkb = excelApp.Workbooks.Open(fileName);
                    foreach (Worksheet wrs in wkb.Worksheets)
                    {
                        // A sheet whose name equals the body grid's control name goes to the body
                        // filler, and sheets named "dgBody1" and "dgBody2" go to the
                        // charges/deductions and payments fillers; sheets with any other name are
                        // ignored.
                        if (wrs.Name == dgBody.Name.ToString())
                        {
                            Worksheet workSheet = (Worksheet)wkb.Sheets[dgBody.Name.ToString()];
                            // UsedRange limits the read to the sheet's populated area.
                            Microsoft.Office.Interop.Excel.Range range = workSheet.UsedRange;
                            FillingValuesToBodyForINT(range, fileName, wrs.Name, li);
                        }
                        else if (wrs.Name == "dgBody1")
                        {
                            Worksheet workSheet = (Worksheet)wkb.Sheets["dgBody1"];
                            Microsoft.Office.Interop.Excel.Range range = workSheet.UsedRange;
                            FillingValuesToChargesDeductionsBody(range, fileName, wrs.Name);
                        }
                        else if (wrs.Name == "dgBody2")
                        {
                            Worksheet workSheet = (Worksheet)wkb.Sheets["dgBody2"];
                            Microsoft.Office.Interop.Excel.Range range = workSheet.UsedRange;
                            FillingValuesToPaymentsBody(range, fileName, wrs.Name);
                        }
                    }
                    }
                    finally
                    {
                        if (wkb != null)
                        {
                            // Close(true) saves changes to the workbook before closing it.
                            wkb.Close(true);
                        }
                        // Quitting inside finally stops the Excel instance even when opening the
                        // workbook or a filler throws; the exception then reaches the outer catch
                        // and is shown in a message box.
                        excelApp.Quit();
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        public void FillingValuesToBodyForINT(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName, Dictionary<string, string> dic)
        {
            try
            {
                // Existing lines are cleared first, so an import that yields no rows leaves only
                // the blank row added below.
                _viewModel._bodyDataSource.Clear();

                // Rows are read as AutoSalesBodyData using the branch base data, the parties
                // group, the AutoVehicle type id and the mapping dictionary.
                var data = ih.GetDataFromExcelBranchWiseForAuto(fileName,
                                                    range,
                                                    dgBody,
                                                    new AutoSalesBodyData(_viewModel),
                                                    _viewModel,
                                                    sheetName,
                                                     _viewModel._headerData.Branch.BaseData,
                                                    new MstTypeGroup().PartiesGroup,
                                                    (int)TalleTor.LandevelEnums.MstTypeId.AutoVehicle,
                                                    dic
                                                    ).Cast<AutoSalesBodyData>().ToList();
                if (data != null && data.Count > 0)
                {
                    // Only rows with a model Id above zero and a Qty of exactly 1 are kept; a row
                    // with Qty 2 is dropped. A new collection replaces the old one, which is why
                    // the grid is rebound at the end.
                    _viewModel._bodyDataSource = new ObservableCollection<AutoSalesBodyData>(data.Where(x => x.VehicleModel.Id > 0 && x.Qty == 1).ToList());
                }
                // A blank line is appended at the end for new entry.
                _viewModel._bodyDataSource.Add(new AutoSalesBodyData(_viewModel));
                AutoModule.ChassisNoSalesUC chassisUCObj = new AutoModule.ChassisNoSalesUC(true);
                // The same range is read a second time as ChassisData, with the chassis control's
                // grid passed to the reader.
                var data1 = ih.GetDataFromExcel(fileName,
                                              range,
                                              chassisUCObj.dgBody,
                                              new ChassisData(),
                                              null,
                                              sheetName).Cast<ChassisData>().ToList();
                data1 = data1.Where((c, idx) => idx < data.Count && data[idx].VehicleModel.Id > 0 && data[idx].Qty == 1).ToList();

                List<ChassisData> dtList = new List<ChassisData>();
                // This list supplies the engine, key, battery and other details copied onto
                // matched chassis entries.
                dtList = GetVehicleChassisNosList();
                int i = 0;
                foreach (var binder in _viewModel._bodyDataSource)
                {
                    // The trailing blank row never receives chassis data. Lines are paired with
                    // data1 by index, after data1 is filtered the same way as the lines.
                    if (i < _viewModel._bodyDataSource.Count - 1)
                    {
                        if (data1 != null && data1.Count > 0)
                        {
                            // Lines whose chassis cell is empty get no chassis entry.
                            if (!string.IsNullOrEmpty(data1[i].ChassisNo))
                            {
                                bool docExists = false;
                                // A different existence check is used in edit mode than when
                                // creating a new document.
                                if (!editMode)
                                {
                                    docExists = GivenChassisNoExistsOrNot(data1[i].ChassisNo); ;
                                }
                                else
                                {
                                    docExists = GivenChassisNoExistsOrNotAtEditMode(data1[i].ChassisNo);
                                }
                                if (docExists)
                                {
                                    // This entry is added to the line even if no list entry
                                    // matches, in which case it stays empty.
                                    ChassisData dt = new ChassisData();

                                    if (dtList != null && dtList.Count > 0)
                                    {
                                        foreach (var binder1 in dtList)
                                        {
                                            // On a match, the chassis number, prefix and suffix
                                            // come from the sheet and the remaining details come
                                            // from the list entry; if several list entries share
                                            // the number, the last one wins.
                                            if (data1[i].ChassisNo == binder1.ChassisNo)
                                            {
                                                dt.ChassisNo = data1[i].ChassisNo;
                                                dt.ChassisPrefix = data1[i].ChassisPrefix;
                                                dt.ChassisSuffix = data1[i].ChassisSuffix;
                                                dt.EngineNo = binder1.EngineNo;
                                                dt.KeyNo = binder1.KeyNo;
                                                dt.BatteryNo = binder1.BatteryNo;
                                                dt.BatteryMake = binder1.BatteryMake;
                                                dt.ManufacturingDate = binder1.ManufacturingDate;
                                                dt.AutoStart = binder1.AutoStart;
                                                dt.Disc = binder1.Disc;
                                                dt.WheelType = binder1.WheelType;
                                                dt.Narration = binder1.Narration;
                                                dt.AgainstTransId = binder1.AgainstTransId;
                                                binder.LineInfo = binder1.ChassisNo;
                                            }
                                        }
                                    }
                                    binder.ChassisDataSource.Add(dt);
                                }
                            }
                        }
                    }
                    i++;
                }

                // Setting the source to null first makes the grid bind to the new collection.
                dgBody.ItemsSource = null;
                this.dgBody.ItemsSource = _viewModel._bodyDataSource;
                // Footer totals are recalculated from the reloaded lines.
                this._viewModel.UpdateFooterData();
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Returns 1 without doing any other work.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }

        private void miDelete1_Click(object sender, RoutedEventArgs e)
        {
            _ = dgBody1.CurrentCell;

            if (_viewModel._autoBodyDataSource.Count > 0)
            {
                // If the current cell's item is not an AutoProductsBodyData, nothing is deleted
                // and no prompt appears.
                AutoProductsBodyData dataToDelete = dgBody1.CurrentCell.Item as AutoProductsBodyData;

                if (dataToDelete != null)
                {
                    if (msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "are you sure want to delete message", "Yes", "No"))
                    {
                        // Deleting the last row appends a fresh blank row, so the grid always ends
                        // with an empty entry line.
                        if (dataToDelete == _viewModel._autoBodyDataSource[_viewModel._autoBodyDataSource.Count - 1])
                        {
                            _viewModel._autoBodyDataSource.Remove(dataToDelete);
                            _viewModel._autoBodyDataSource.Add(new AutoProductsBodyData(_viewModel));
                        }
                        else
                        {
                            _viewModel._autoBodyDataSource.Remove(dataToDelete);
                        }
                        // Row headers are renumbered from the new row count, and the products
                        // footer is recomputed next.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgBody1, _viewModel._autoBodyDataSource.Count);
                        _viewModel.UpdateFooterDataForProductsGrid();
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Information, "Row Deleted Successfully");
                    }
                }
            }
        }
    }
}
