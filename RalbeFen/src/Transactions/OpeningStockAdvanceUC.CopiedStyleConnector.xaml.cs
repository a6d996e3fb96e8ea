using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using System.Windows;
using System.Windows.Controls;
using TalleTor.DataModel;
using GarlaRex;
#if NET5
#else
using _Excel = Microsoft.Office.Interop.Excel;
#endif
using System.Windows.Markup;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using TalleTor;

namespace RalbeFen.Transactions
{
    public partial class OpeningStockAdvanceUC
    {
        void IStyleConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 202:
                    ((ControlFactory.ReportDataGridRowHeaderLabel)target).MouseLeftButtonUp += DataGridRNo_MouseLeftButtonUp;
                    ((ControlFactory.ReportDataGridRowHeaderLabel)target).MouseRightButtonUp += DataGridRNo_MouseRightButtonUp;
                    break;
                case 203:
                    ((ControlFactory.CustomMenuItem)target).Click += miDelete_Click;
                    break;
                case 204:
                    ((ControlFactory.CustomMenuItem)target).Click += miInsertRow_Click;
                    break;
                case 205:
                    ((ControlFactory.CustomMenuItem)target).Click += miModifyRow_Click;
                    break;
                case 206:
                    ((ControlFactory.CustomMenuItem)target).Click += miModifyByStyleNo_Click;
                    break;
                case 207:
                    ((ControlFactory.CustomMenuItem)target).Click += miCopy_Click;
                    break;
                case 208:
                    ((ControlFactory.CustomMenuItem)target).Click += miPaste_Click;
                    break;
                case 209:
                    ((ControlFactory.CustomMenuItem)target).Click += miCopyToNewRow_Click;
                    break;
                case 211:
                    ((ControlFactory.ProductComboBox)target).Loaded += comboProduct_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += comboProduct_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).KeyDown += comboProduct_KeyDown;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += comboProduct_PreviewKeyDown;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyUp += comboProduct_PreviewKeyUp;
                    ((ControlFactory.ProductComboBox)target).SelectionChanged += comboProduct_SelectionChanged;
                    break;
                case 221:
                    ((ControlFactory.ProductComboBox)target).Loaded += crBrand_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboBrand_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboBrand_PreviewKeyDown;
                    break;
                case 223:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboCategory_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboCategory_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboCategory_PreviewKeyDown;
                    break;
                case 225:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboSubCategory_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboSubCategory_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboSubCategory_PreviewKeyDown;
                    break;
                case 227:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboType_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboType_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboType_PreviewKeyDown;
                    break;
                case 229:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboSubType_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboSubType_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboSubType_PreviewKeyDown;
                    break;
                case 231:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboStyle_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboStyle_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboStyle_PreviewKeyDown;
                    break;
                case 233:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboVariant_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboVariant_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboVariant_PreviewKeyDown;
                    break;
                case 243:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboColor_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboColor_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboColor_PreviewKeyDown;
                    break;
                case 245:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboSize_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboSize_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboSize_PreviewKeyDown;
                    break;
                case 247:
                    ((ControlFactory.ProductComboBox)target).Loaded += dgComboRack_Loaded;
                    ((ControlFactory.ProductComboBox)target).PreviewTextInput += dgComboRack_PreviewTextInput;
                    ((ControlFactory.ProductComboBox)target).PreviewKeyDown += dgComboRack_PreviewKeyDown;
                    break;
                case 250:
                    ((ComboBox)target).Loaded += dgComboSupplier_Loaded;
                    ((ComboBox)target).PreviewTextInput += dgComboSupplier_PreviewTextInput;
                    ((ComboBox)target).PreviewKeyDown += dgComboSupplier_PreviewKeyDown;
                    break;
                case 253:
                    ((ComboBox)target).Loaded += dgComboUnit_Loaded;
                    break;
                case 256:
                    ((ControlFactory.TransDefaultDatePicker)target).Loaded += dpExpiryDate_Loaded;
                    break;
                case 265:
                    ((ControlFactory.CustomButton)target).Click += btnRMA_Click;
                    ((ControlFactory.CustomButton)target).Loaded += btnRMA_Loaded;
                    break;
                case 287:
                    ((ControlFactory.CustomButton)target).Click += btnBCPrint_Click;
                    break;
            }
        }
    }
}
