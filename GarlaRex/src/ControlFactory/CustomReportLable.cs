/*
 * A label carrying a DataType string, empty until set; nothing in the class reads it.
 */
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class CustomReportLable : Label
    {
        private string dataType = string.Empty;
        public CustomReportLable()
        {
        }

        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
    }
}
