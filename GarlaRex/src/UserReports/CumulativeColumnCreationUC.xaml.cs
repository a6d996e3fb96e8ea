using GarlaRex.ControlFactory;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Creates or changes the settings of a cumulative report column (a row of
    /// dbo.LandevelCumulative, as CumulativeColumnHelper reads it): the parameter columns named a
    /// to j, the formula over them, whether rows are cumulated and the sign prefixes and suffixes.
    /// </summary>
    public partial class CumulativeColumnCreationUC : UserControl
    {
        CumulativeColumnData _ccData;

        public CumulativeColumnCreationUC()
        {
            InitializeComponent();
            Clear();
        }

        private void Clear()
        {
            _ccData = new CumulativeColumnData();
            spCumulative.DataContext = _ccData;
            chkDontCumulative.IsChecked = false;
            chkDontAbsolute.IsChecked = false;
            txtColumnName.Focus();
        }

        /// <summary>
        /// A column that is already set up is loaded for change.
        /// </summary>
        private void txtColumnName_LostFocus(object sender, RoutedEventArgs e)
        {
            CumulativeColumnData existing = new CumulativeColumnHelper().GetCumulativeColData(_ccData.ColumnName);
            if (existing != null)
            {
                _ccData = existing;
                spCumulative.DataContext = _ccData;
                chkDontCumulative.IsChecked = _ccData.DontCumulative == 1;
                chkDontAbsolute.IsChecked = _ccData.DontAbsolute == 1;
            }
        }

        /// <summary>
        /// The column's row is replaced by the one on the screen; the values go in as the @input
        /// XML parameter.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_ccData.ColumnName) || string.IsNullOrWhiteSpace(_ccData.Formula))
            {
                new CustomMessageBox(MessageType.Information, "Please Enter the Column Name and the Formula.").ShowDialog();
                return;
            }
            XElement input = new XElement("Cumulative",
                new XAttribute("ColumnName", _ccData.ColumnName.Trim()),
                new XAttribute("Parameter", _ccData.Parameter ?? string.Empty),
                new XAttribute("Formula", _ccData.Formula),
                new XAttribute("DontCumulative", chkDontCumulative.IsChecked == true ? 1 : 0),
                new XAttribute("DontAbsolute", chkDontAbsolute.IsChecked == true ? 1 : 0),
                new XAttribute("PositivePrefix", _ccData.PositivePrefix ?? string.Empty),
                new XAttribute("NegativePrefix", _ccData.NegativePrefix ?? string.Empty),
                new XAttribute("PositiveSuffix", _ccData.PositiveSuffix ?? string.Empty),
                new XAttribute("NegativeSuffix", _ccData.NegativeSuffix ?? string.Empty));
            string query = "declare @columnName nvarchar(250) = @input.value('(/Cumulative/@ColumnName)[1]', 'nvarchar(250)') " +
                " delete from dbo.LandevelCumulative where ColumnName = @columnName " +
                " insert into dbo.LandevelCumulative (ColumnName, Parameter, Formula, DontCumulative, DontAbsolute, PositivePrefix, NegativePrefix, PositiveSuffix, NegativeSuffix) " +
                " select @columnName, C.value('@Parameter', 'nvarchar(max)'), C.value('@Formula', 'nvarchar(max)'), C.value('@DontCumulative', 'int'), C.value('@DontAbsolute', 'int'), " +
                " C.value('@PositivePrefix', 'nvarchar(50)'), C.value('@NegativePrefix', 'nvarchar(50)'), C.value('@PositiveSuffix', 'nvarchar(50)'), C.value('@NegativeSuffix', 'nvarchar(50)') " +
                " from @input.nodes('/Cumulative') T(C)";
            if (string.IsNullOrEmpty(new GetDataBaseResultHelper().ExecuteQueryWithXML(input, query)))
            {
                new CustomMessageBox(MessageType.Information, "Cumulative Column Saved Successfully.").ShowDialog();
                Clear();
            }
            else
            {
                new CustomMessageBox(MessageType.Error, "Please Check Details.").ShowDialog();
            }
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }
    }
}
