using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using System.Windows.Controls.Primitives;
using GarlaRex.Helpers;
using System.Linq.Expressions;
using DevExpress.Data.Filtering;
using System.ComponentModel.Design;
using BrivaVio;
using System.Security.Cryptography;
using TalleTor;
using DevExpress.Xpf.Charts;
using TalleTor.Constants;
using TalleTor.DataModel;
using GarlaRex.Rules;
using GarlaRex.FIMasters;
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using Excel = Microsoft.Office.Interop.Excel;

namespace GarlaRex.ControlFactory
{
    // MarqueeType is declared with MyMarquee (MyMarquee.xaml.cs).
    /// <summary>
    /// Preset sizes for popup windows, from small up to full screen.
    /// </summary>
    public enum PopupWindowSize { Small, Medium, Large, FullScreen };
}
