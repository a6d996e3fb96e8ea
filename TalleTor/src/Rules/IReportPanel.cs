/*
 * Report panel parts as settable WPF properties. The members match IMasterPanel's but belong to a
 * separate interface type.
 */
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using TalleTor.DataModel;
namespace TalleTor.Rules
{
    public interface IReportPanel
    {
        TextBlock TitleLabel { get; set; }
        Button MinimizeButton { get; set; }
        Button HelpButton { get; set; }
        bool IsWindowMinimized { get; set; }
        Panel ContentPanel { get; set; }
    }
}
