using TalleTor.DataModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Decimal column marked as an amount through ColumnType.
    /// </summary>
    public class EntryDataGridAmountColumn : EntryDataGridDecimalColumn
    {
        public EntryDataGridAmountColumn()
        { 
            ColumnType = "Amount";
        }
    }
}
