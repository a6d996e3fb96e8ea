/*
 * Marks a decimal entry column as an "Amount" column and exposes its CellStyle under the name
 * Style, so markup can set the style of the cells.
 */
using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridAmountColumn : EntryDataGridDecimalColumn
    {
        public EntryDataGridAmountColumn()
        { 
            ColumnType = "Amount";
        }

        /// <summary>
        /// The style of the column's cells.
        /// </summary>
        public Style Style
        {
            get { return CellStyle; }
            set { CellStyle = value; }
        }
    }
}
