/*
 * Transaction panel title, buttons, minimized flag and content area as settable WPF properties,
 * separate from the other panel interfaces.
 */
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
namespace TalleTor.Rules
{
    public interface ITransactionPanel
    {
        TextBlock TitleLabel { get; set; }
        Button MinimizeButton { get; set; }
        bool IsWindowMinimized { get; set; }
        Panel ContentPanel { get; set; }
        Button HelpButton { get; set; }
       
    }
}
