using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.Rules;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.XPath;

namespace RalbeFen.AutoModule
{
    /// <summary>
    /// Interaction logic for ImportVehicleSalesUC.xaml
    /// </summary>
    public partial class ImportVehicleSalesUC : UserControl, ITransaction
    {
    }
}
