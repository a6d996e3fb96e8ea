/*
 * A checkbox DataGrid column that stores three configuration settings for other code to read: a
 * configuration type id and an RNoPosition, both 0 by default, and IsConfigurable, which starts as
 * true. The column itself uses none of them.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class EntryDataGridCheckBoxColumn : DataGridCheckBoxColumn
    {
        int configTypeId = 0;
        int rNoPosition = 0;
        private bool isConfigable = true;
        public EntryDataGridCheckBoxColumn()
        {
        }
        
        public int ConfigTypeId
        {
            get { return configTypeId; }
            set { configTypeId = value; }
        }
        
        public bool IsConfigurable
        {
            get { return isConfigable; }
            set { isConfigable = value; }
        }
        
        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }
    }
}
