using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors;
using GarlaRex;
using TalleTor.DataModel;
using PrivoLia;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using System.Windows.Controls.Primitives;
using WinSys = System.Windows;
using Microsoft.Win32;
using RalbeFen.Helpers;
using Microsoft.Office.Interop.Excel;
using System.Diagnostics;
using PrivoLia.TransactionsModel;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for VehicleSalesInvoicesUC.xaml
    /// </summary>
    public partial class VehicleSalesInvoicesUC : UserControl, ITransaction, System.Windows.Markup.IStyleConnector
    {
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 172:
                    ((System.Windows.UIElement)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
                    break;
                case 173:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miDelete_Click);
                    break;
                case 174:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miInsertRow_Click);
                    break;
                case 180:
                    ((System.Windows.Controls.ComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.dgComboColor_Loaded);
                    break;
                case 184:
                    ((System.Windows.Controls.ComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.dgComboSalesAcc_Loaded);
                    ((System.Windows.Controls.ComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.dgComboSalesAcc_PreviewTextInput);
                    break;
                case 190:
                    ((System.Windows.Controls.Primitives.ButtonBase)(target)).Click += new System.Windows.RoutedEventHandler(this.btnChassisNo_Click);
                    ((System.Windows.FrameworkElement)(target)).Loaded += new System.Windows.RoutedEventHandler(this.btnChassisNo_Loaded);
                    break;
                case 263:
                    ((System.Windows.UIElement)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
                    break;
                case 264:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miDelete1_Click);
                    break;
                case 265:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miInsertRow_Click);
                    break;
                case 267:
                    ((System.Windows.FrameworkElement)(target)).Loaded += new System.Windows.RoutedEventHandler(this.comboProduct_Loaded);
                    ((System.Windows.UIElement)(target)).PreviewTextInput += new TextCompositionEventHandler(this.comboProduct_PreviewTextInput);
                    ((System.Windows.UIElement)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.comboProduct_KeyDown);
                    break;
            }
        }
    }
}
