/*
 * Grid column whose constructors decide whether it is read-only: the parameterless one makes it
 * read-only, and the bool one sets ReadOnly to the value passed. DataType and Text are plain
 * stored strings that start empty. IsComboBox starts false.
 */
using DevExpress.Xpf.Grid;
using TalleTor.Rules;

namespace GarlaRex.ControlFactory
{
    public class DevExpGridTextColumn : GridColumn
    {
        public IReportBtnClick _ireportbtnClick;

        private string dataType = string.Empty;
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        private string text = string.Empty;
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        private bool isComboBox = false;
        public bool IsComboBox
        {
            get { return isComboBox; }
            set { isComboBox = value; }
        }

        private int rNoPosition;
        public int RNoPosition
        {
            get { return rNoPosition; }
            set { rNoPosition = value; }
        }        

        public DevExpGridTextColumn()
        {
            ReadOnly = true;
        }

        /// <summary>
        /// Passing false gives an editable column, and passing true matches the parameterless
        /// constructor.
        /// </summary>
        public DevExpGridTextColumn(bool value)
        {
            ReadOnly = value;
        }
    }
}
