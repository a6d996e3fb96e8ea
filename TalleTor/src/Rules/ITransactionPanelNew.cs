/*
 * Same members as ITransactionPanel, but a distinct interface, so a type implementing one does not
 * implement the other.
 */
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;

namespace TalleTor.Rules
{
    public interface ITransactionPanelNew
    {
        TextBlock TitleLabel { get; set; }
        Button MinimizeButton { get; set; }
        bool IsWindowMinimized { get; set; }
        Panel ContentPanel { get; set; }
        Button HelpButton { get; set; }
       
    }
}
