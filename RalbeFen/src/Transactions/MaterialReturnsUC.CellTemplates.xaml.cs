/*
 * Builds in code, rather than in XAML, the WPF templates for the material returns grid's cells and
 * the row context menu. Each template method wraps one FrameworkElementFactory as the
 * DataTemplate's VisualTree, so every cell WPF creates from it is a new control with the listed
 * handlers already attached. The handlers are methods of this partial class, so what cells do on
 * clicks, loading, typing and keys is decided there rather than in the templates. Three templates
 * share the ProductComboBox type and differ only in which handlers they attach.
 */
using FC = GarlaRex.ControlFactory;

using TalleTor.Rules;

using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReturnsUC.xaml
    /// </summary>
    public partial class MaterialReturnsUC : UserControl, ITransaction
    {
        #region Templates Region

        private DataTemplate CreateRowNoTemplate()
        {
            // Handlers added to the factory are attached to each row-number label the template
            // creates; both left and right button releases go to this class.
            FrameworkElementFactory rowNo = new FrameworkElementFactory(typeof(FC.ReportDataGridRowHeaderLabel));
            rowNo.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRNo_MouseLeftButtonUp));
            rowNo.AddHandler(UIElement.MouseRightButtonUpEvent, new MouseButtonEventHandler(DataGridRNo_MouseRightButtonUp));
            return new DataTemplate { VisualTree = rowNo };
        }

        private ContextMenu CreateRowContextMenu()
        {
            // A new menu and new items are built on every call, each with its Click handler bound
            // here; no header is set in this method.
            FC.CustomMenuItem deleteItem = new FC.CustomMenuItem();
            deleteItem.Click += new RoutedEventHandler(miDelete_Click);

            FC.CustomMenuItem insertRowItem = new FC.CustomMenuItem();
            insertRowItem.Click += new RoutedEventHandler(miInsertRow_Click);

            ContextMenu rowMenu = new ContextMenu();
            // The order items are added sets the menu order: delete first, then insert row.
            rowMenu.Items.Add(deleteItem);
            rowMenu.Items.Add(insertRowItem);
            return rowMenu;
        }

        private DataTemplate CreateProductAliasTemplate()
        {
            // Preview events tunnel, so these handlers see typed text and keys before the combo
            // box handles them itself.
            FrameworkElementFactory comboProductAlias = new FrameworkElementFactory(typeof(FC.ProductComboBox));
            comboProductAlias.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProductAlias_Loaded));
            comboProductAlias.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProductAlias_PreviewTextInput));
            comboProductAlias.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProductAlias_PreviewKeyDown));
            return new DataTemplate { VisualTree = comboProductAlias };
        }

        private DataTemplate CreateProductTemplate()
        {
            // Unlike the other combos, this one also hooks the bubbling KeyDown and the
            // PreviewKeyUp events.
            FrameworkElementFactory comboProduct = new FrameworkElementFactory(typeof(FC.ProductComboBox));
            comboProduct.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProduct_Loaded));
            comboProduct.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProduct_PreviewTextInput));
            comboProduct.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(comboProduct_KeyDown));
            comboProduct.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProduct_PreviewKeyDown));
            comboProduct.AddHandler(UIElement.PreviewKeyUpEvent, new KeyEventHandler(comboProduct_PreviewKeyUp));
            return new DataTemplate { VisualTree = comboProduct };
        }

        private DataTemplate CreatePurchaseAccTemplate()
        {
            // This is the same combo type as the product columns, and only its handlers set the
            // purchase account cell apart.
            FrameworkElementFactory comboPurchaseAcc = new FrameworkElementFactory(typeof(FC.ProductComboBox));
            comboPurchaseAcc.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboPurchaseAcc_Loaded));
            comboPurchaseAcc.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboPurchaseAcc_PreviewTextInput));
            comboPurchaseAcc.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboPurchaseAcc_PreviewKeyDown));
            return new DataTemplate { VisualTree = comboPurchaseAcc };
        }

        private DataTemplate CreateUnitTemplate()
        {
            // A plain ComboBox with only a Loaded hook, so this template gives it no typed-input
            // or key handling.
            FrameworkElementFactory comboUnit = new FrameworkElementFactory(typeof(ComboBox));
            comboUnit.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboUnit_Loaded));
            return new DataTemplate { VisualTree = comboUnit };
        }

        private DataTemplate CreateRMATemplate()
        {
            // Click is registered as the routed ButtonBase.ClickEvent because a factory has no CLR
            // event to subscribe to.
            FrameworkElementFactory btnRMA = new FrameworkElementFactory(typeof(FC.CustomButton));
            btnRMA.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(btnRMA_Click));
            btnRMA.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(btnRMA_Loaded));
            return new DataTemplate { VisualTree = btnRMA };
        }

        #endregion
    }
}
