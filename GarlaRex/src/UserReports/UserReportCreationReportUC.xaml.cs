using TalleTor.Helpers;
using System.Data;
using System.Windows.Controls;

namespace GarlaRex.UserReports
{
    /// <summary>
    /// Lists the user reports created so far (dbo.UserReports): id, name, sub-module and position.
    /// </summary>
    public partial class UserReportCreationReportUC : UserControl
    {
        public UserReportCreationReportUC()
        {
            InitializeComponent();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery("select MenuItemId, MenuItemName, dbo.MenuItemName(SubModule) as SubModule, Position from dbo.UserReports order by MenuItemName");
            if (dt != null)
                dgReports.ItemsSource = dt.DefaultView;
        }
    }
}
