/*
 * Handles two ways of flagging rows for deletion in the sales returns control. Releasing the left
 * mouse button over an SRPD grid toggles each selected row's item-deleted flag. The delete menu
 * item instead passes every selected row of the active grid to the rules singleton, then saves and
 * re-sums that grid. It then re-evaluates line quantities and totals. Both paths write a message
 * for each row through one shared messaging instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using System.Windows.Shapes;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using GarlaRex;
using BrivaVio;
using FensaLia;
using ValdaVio;
using FenlaTra;
using ZendaVan;
using PrivoLia;
using TalleTor;
using TalleTor.Rules;
using GarlaRex.ControlFactory;

namespace RalbeFen
{
    public partial class
        SalesReturnsPFWRUC : UserControl, ITransaction
    {
        #region MENU EVENTS

        private BaseMessaging _baseMessaging = new BaseMessaging();
        public void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is CustomDataGrid dataGrid)
            {
                // Nothing is toggled while a cell editor is open, so a click made during editing
                // leaves the flag as it is.
                if (dataGrid.ActiveEditor == null)
                {
                    IEnumerable<DataRow> selectedDataRows = dataGrid.GetSelectedRows().Cast<DataRow>();

                    if (selectedDataRows != null && selectedDataRows.Any())
                    {
                        if (dataGrid.DgType == ReportDataGrid.SRPD)
                        {
                            foreach (DataRow dr in selectedDataRows)
                            {
                                // A blank or DBNull flag becomes Y and any other value is cleared,
                                // so clicking a flagged row again restores it.
                                if (string.IsNullOrWhiteSpace(dr[LineItemFactory.ITEM_DELETED].ToString()))
                                {
                                    dr[LineItemFactory.ITEM_DELETED] = BooleanType.Y;
                                    _baseMessaging.Write($"Marking Record in Line for Item Deletion");
                                }
                                else
                                {
                                    dr[LineItemFactory.ITEM_DELETED] = DBNull.Value;
                                    _baseMessaging.Write($"Record in Line for Item Deletion Cancelled");
                                }
                            }
                        }
                    }
                }
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            BaseDataGrid bDG = ControlObjMgr.ActiveCDG;
            if (bDG != null)
            {
                IEnumerable<DataRow> selectedDataRows = bDG.GetSelectedRows().Cast<DataRow>();

                foreach (DataRow dr in selectedDataRows)
                {
                    SalesReturnsPFWRUCRules.Instance.MarkRecordForDeletion(bDG.DgType, dr);
                    // This message is written once for each selected row.
                    _baseMessaging.Write($"Record has been Successfully Deleted.");
                }

                // Subtotal entries whose column is no longer in their table are dropped before the
                // sums are reloaded below.
                BaseDataGridHelper.SubTotalCollection.RemoveAll(@this => !@this.DataTable.Columns.Contains(@this.ColumnName));
                bDG.WriteData();
                bDG.LoadSums();
                bDG.RefreshGroupDataGrid();
            }

            // This runs after the null check, so quantities and totals are recalculated even when
            // no grid is active.
            SalesReturnsPFWRUCRules.Instance.EvaluateLineItemQty("CDG");
            SalesReturnsPFWRUCRules.Instance.CalculateTotals();
        }


        #endregion
        
    }
}
