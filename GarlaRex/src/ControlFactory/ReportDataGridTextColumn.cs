/*
 * Base text column for report grids that sets a default width of 100 and carries an integer
 * position value for callers to set and read.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridTextColumn : DataGridTextColumn
    {
        /// <summary>
        /// Starts at 0 until a caller sets it.
        /// </summary>
        int rNoPosition;
         
        public ReportDataGridTextColumn()
        {
            Width = 100;
        }

        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }

    }
}
