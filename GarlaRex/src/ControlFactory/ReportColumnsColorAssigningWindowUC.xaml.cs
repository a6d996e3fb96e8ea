using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// The colour rules of one report column (ColumnColor entries: Operator "==" or "Is Between",
    /// Value1, Value2, Color), shown in a dialog as soon as it is made. After the dialog closes
    /// the caller reads _cwin.OKClicked and rebuilds its entries from _bodyDataSource.
    /// </summary>
    public partial class ReportColumnsColorAssigningWindowUC : UserControl
    {
        public CustomWindow _cwin;
        public ObservableCollection<ReportColumnsColorAssigningWindowData> _bodyDataSource = new ObservableCollection<ReportColumnsColorAssigningWindowData>();

        public ReportColumnsColorAssigningWindowUC(List<XElement> colorXEleList, string columnName)
            : this(colorXEleList, columnName, "ColumnColor")
        {
        }

        protected ReportColumnsColorAssigningWindowUC(List<XElement> colorXEleList, string columnName, string colorName)
        {
            InitializeComponent();
            foreach (XElement xEle in colorXEleList.Where(x => x.Name == colorName))
            {
                _bodyDataSource.Add(new ReportColumnsColorAssigningWindowData()
                {
                    Member = (string)xEle.Attribute("Member") ?? columnName,
                    Operator = (string)xEle.Attribute("Operator") ?? string.Empty,
                    Value1 = (string)xEle.Attribute("Value1") ?? string.Empty,
                    Value2 = (string)xEle.Attribute("Value2") ?? string.Empty,
                    Color = (string)xEle.Attribute("Color") ?? string.Empty
                });
            }
            // A new rule compares the column the dialog was opened for.
            dgColors.InitializingNewItem += (s, e) => ((ReportColumnsColorAssigningWindowData)e.NewItem).Member = columnName;
            colOperator.ItemsSource = new List<string>() { "==", "Is Between" };
            colMember.Visibility = colorName == "RowColor" ? Visibility.Visible : Visibility.Collapsed;
            dgColors.ItemsSource = _bodyDataSource;
            _cwin = new CustomWindow(this, "OK", "Cancel", columnName + " Colors");
            _cwin.ShowDialog();
        }
    }
}
