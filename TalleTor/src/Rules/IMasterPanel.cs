/*
 * Exposes a master panel's WPF title, minimize and help buttons, minimized state and content area
 * as settable properties.
 */
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
namespace TalleTor.Rules
{
    public interface IMasterPanel
    {
        TextBlock TitleLabel { get; set; }
        Button MinimizeButton { get; set; }
        Button HelpButton { get; set; }
        bool IsWindowMinimized { get; set; }
        Panel ContentPanel { get; set; }
    }
}
