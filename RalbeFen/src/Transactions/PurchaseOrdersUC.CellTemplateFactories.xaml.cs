/*
 * Builds the element factories that templates use for row headers, context menu items and editable
 * cells, each pairing a control type with handlers from this control. Each call returns a new
 * FrameworkElementFactory, and every element a template creates from it gets the same handlers.
 * Handlers must be added before the factory's template is sealed, because WPF throws on AddHandler
 * after that. Most cell editors share a pattern of a Loaded handler plus preview input handlers,
 * and their key handling varies per column.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using TalleTor.Rules;

namespace RalbeFen.Transactions
{
    public partial class PurchaseOrdersUC : UserControl, ITransaction
    {
        /// <summary>
        /// The click is taken on button release, so a press on the header that ends elsewhere does
        /// not call DataGridRNo_MouseLeftButtonUp.
        /// </summary>
        private FrameworkElementFactory CreateRowHeaderLabelFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ReportDataGridRowHeaderLabel));
            // This two-argument AddHandler, used in every method here, does not call handlers for
            // events that are already marked handled.
            factory.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(DataGridRNo_MouseLeftButtonUp));
            return factory;
        }

        /// <summary>
        /// The delete and insert-row items share the CustomMenuItem type and differ only in their
        /// Click handler.
        /// </summary>
        private FrameworkElementFactory CreateDeleteMenuItemFactory()
        {
            var factory = new FrameworkElementFactory(typeof(CustomMenuItem));
            factory.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(miDelete_Click));
            return factory;
        }

        private FrameworkElementFactory CreateInsertRowMenuItemFactory()
        {
            var factory = new FrameworkElementFactory(typeof(CustomMenuItem));
            factory.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(miInsertRow_Click));
            return factory;
        }

        /// <summary>
        /// Preview events tunnel, so these handlers run before the combo box processes the input
        /// itself and can set Handled to stop it.
        /// </summary>
        private FrameworkElementFactory CreateProductAliasComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProductAlias_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProductAlias_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProductAlias_PreviewKeyDown));
            return factory;
        }

        /// <summary>
        /// The product combo has the widest key wiring of all the factories here.
        /// </summary>
        private FrameworkElementFactory CreateProductComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(comboProduct_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(comboProduct_PreviewTextInput));
            // Bubbling KeyDown arrives after the combo has processed the key, and it never arrives
            // if a preview handler or the combo marks the key handled.
            factory.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(comboProduct_KeyDown));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(comboProduct_PreviewKeyDown));
            // PreviewKeyUp fires after the key's down events, so its handler sees the combo's
            // state after the key has been applied.
            factory.AddHandler(UIElement.PreviewKeyUpEvent, new KeyEventHandler(comboProduct_PreviewKeyUp));
            return factory;
        }

        /// <summary>
        /// The brand, category, subcategory, colour and size factories share one shape and differ
        /// only in their handlers. Registration order does not change which event fires first.
        /// </summary>
        private FrameworkElementFactory CreateBrandComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(crBrand_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboBrand_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboBrand_PreviewKeyDown));
            return factory;
        }

        private FrameworkElementFactory CreateCategoryComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboCategory_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboCategory_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboCategory_PreviewKeyDown));
            return factory;
        }

        private FrameworkElementFactory CreateSubCategoryComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboSubCategory_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboSubCategory_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboSubCategory_PreviewKeyDown));
            return factory;
        }

        /// <summary>
        /// No input handlers are attached, so keystrokes reach the picker without this control
        /// seeing them.
        /// </summary>
        private FrameworkElementFactory CreateDeliveryDatePickerFactory()
        {
            var factory = new FrameworkElementFactory(typeof(TransDatePicker));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dpDeliveryDate_Loaded));
            return factory;
        }

        private FrameworkElementFactory CreateColorComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboColor_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboColor_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboColor_PreviewKeyDown));
            return factory;
        }

        private FrameworkElementFactory CreateSizeComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboSize_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboSize_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboSize_PreviewKeyDown));
            return factory;
        }

        /// <summary>
        /// This combo adds PreviewKeyUp to the shared pattern. It is registered before
        /// PreviewKeyDown, but the events still fire down then up.
        /// </summary>
        private FrameworkElementFactory CreatePurchaseAccComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ProductComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboPurchaseAcc_Loaded));
            factory.AddHandler(UIElement.PreviewTextInputEvent, new TextCompositionEventHandler(dgComboPurchaseAcc_PreviewTextInput));
            factory.AddHandler(UIElement.PreviewKeyUpEvent, new KeyEventHandler(dgComboPurchaseAcc_PreviewKeyUp));
            factory.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(dgComboPurchaseAcc_PreviewKeyDown));
            return factory;
        }

        /// <summary>
        /// The unit cell is a plain ComboBox rather than a ProductComboBox, with no text or key
        /// handlers, so this control only takes part through Loaded.
        /// </summary>
        private FrameworkElementFactory CreateUnitComboFactory()
        {
            var factory = new FrameworkElementFactory(typeof(ComboBox));
            factory.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(dgComboUnit_Loaded));
            return factory;
        }
    }
}
