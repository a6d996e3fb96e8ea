/*
 * A decimal grid column with an IsConfigurable flag, which is true by default and can be switched
 * off.
 */
using DevExpress.Xpf.Grid;

namespace GarlaRex.ControlFactory
{
    public class MstPropertiesDataGridRateColumn : EntryDataGridDecimalColumn
    {
        private bool isConfigable = true;

        public bool IsConfigurable
        {
            get { return isConfigable; }
            set { isConfigable = value; }
        }
    }
}
