/*
 * Adds two settable values to a DataGridTemplateColumn, IsConfigurable defaulting to true and
 * ConfigTypeId to 0; templates and cell behaviour come from the base column.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridDateTemplateColumn : DataGridTemplateColumn
    {
        private bool isConfigable = true;
        private int configTypeId = 0;
        public EntryDataGridDateTemplateColumn()
        {

        }

        public bool IsConfigurable
        {
            get { return isConfigable; }
            set { isConfigable = value; }
        }

        public int ConfigTypeId
        {
            get { return  configTypeId; }
            set { configTypeId = value; }
        }
    }
}
