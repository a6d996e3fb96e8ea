/*
 * A text DataGrid column that carries a decimal Total and accepts a hasTotal flag, with an
 * optional column type, in its constructors. No constructor sets Total, and Dispose releases
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using TalleTor.LandevelEnums;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;


namespace GarlaRex.ControlFactory
{
    public class EntryDataGridColumn : DataGridTextColumn, IDisposable
    {
        /// <summary>
        /// Total starts at 0 and changes only when code outside the column assigns it.
        /// </summary>
        public decimal Total { get; set; }
        public EntryDataGridColumn()
        {
        }
        /// <summary>
        /// DataGridOwner is only set once the column is added to a grid, so with hasTotal true it
        /// is still unset at construction and no row is read.
        /// </summary>
        public EntryDataGridColumn(bool hasTotal)
        {
            if (hasTotal)
            {
                DataGrid grid = this.DataGridOwner;

                for (int i = 0; grid != null && i < grid.Items.Count; i++)
                {
                    DataGridRow row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(i);
                    var presenter = Helpers.DataGridHelper.GetVisualChild<DataGridCellsPresenter>(row);
                    DataGridCell grossCell=(DataGridCell)presenter.ItemContainerGenerator.ContainerFromItem("Gross");
                    decimal total = Convert.ToDecimal(grossCell.Content);
                }
            }
            else
            {

            }

        }
        public EntryDataGridColumn(bool hasTotal,TransDataGridColumnType colType)
        {
            if (hasTotal)
            {
                    
            }
            else
            { 
                
            
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            
        }
        #endregion
    }
}
