using PrivoLia;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using FusilViewModelLib.Masters;
using RalbeFenLib.Components;
using RalbeFenLib.Lookup;
using RalbeFenLib.Popups;
using RalbeFenLib.SalesVoucher.Component;
using RalbeFenLib.SalesVoucher.Popup;
using RalbeFenLib.Search;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Keys = System.Windows.Input.Key;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for SalesInvoicePFWRUC.xaml
    /// </summary>
    public partial class SalesInvoicePFWRUC : UserControl, ITransaction
    {
    }
}
