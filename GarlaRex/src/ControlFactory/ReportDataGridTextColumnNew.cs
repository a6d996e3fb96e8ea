/*
 * A DataGrid text column that stores report-design metadata in plain fields and, when constructed,
 * sets width bounds and a cell text style. Only ButtonContent raises PropertyChanged. The other
 * properties store their value without notifying anyone, so a binding to them does not refresh
 * after a later assignment.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.ControlFactory
{
    public class ReportDataGridTextColumnNew : DataGridTextColumn, INotifyPropertyChanged
    {
        string columnType = string.Empty;
        string designName = string.Empty;
        string derivedColumnName = string.Empty;
        string onlyBindingMember = string.Empty;
        string tabName = string.Empty;
        string dataType = string.Empty;
        /// <summary>
        /// Defaults to 0 until a caller assigns a value.
        /// </summary>
        int userRequiredColumn = 0;
        string buttonContent = "C";
        public ReportDataGridTextColumnNew()
        {
            // These bounds clamp both user resizing and automatic sizing of the column to 50–300
            // device-independent units.
            MinWidth = 50;
            MaxWidth = 300;

            var S1 = new Setter();
            S1.Property = TextBlock.TextAlignmentProperty;
            S1.Value = TextAlignment.Left;

            var s2 = new Setter();
            s2.Property = TextBlock.PaddingProperty;
            s2.Value = new Thickness(1, 2, 0, 0);
            // ElementStyle applies only to the TextBlock shown in a cell that is not being edited.
            // This style aligns the text left and pads it 1 unit from the left and 2 from the top.
            var tbAlignCentre = new Style(typeof(TextBlock));
            tbAlignCentre.Setters.Add(S1);
            tbAlignCentre.Setters.Add(s2);
            ElementStyle = tbAlignCentre;
        }

        public string ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }

        public string DesignName
        {
            get { return designName; }
            set { designName = value; }
        }

        public string DerivedColumnName
        {
            get { return derivedColumnName; }
            set { derivedColumnName = value; }
        }

        public string OnlyBindingMember
        {
            get { return onlyBindingMember; }
            set { onlyBindingMember = value; }
        }

        public string TabName
        {
            get { return tabName; }
            set { tabName = value; }
        }

        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public int UserRequiredColumn
        {
            get { return userRequiredColumn; }
            set { userRequiredColumn = value; }
        }

        public string ButtonContent
        {
            get { return buttonContent; }
            set
            {
                buttonContent = value;
                // The field is assigned before the event is raised, so handlers that read
                // ButtonContent get the new value.
                FirePropertyChanged("ButtonContent");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached and the name is
        /// neither null nor empty. Otherwise the call does nothing.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {

                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
