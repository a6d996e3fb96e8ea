/*
 * Attaches event handlers to elements that the XAML loader builds from templates or styles, such
 * as data grid row headers, context menu items and an in-grid product combo box. The loader calls
 * Connect with the connection ID compiled into the markup, and the switch routes each element to
 * its handler methods on this control. IDs with no case are ignored.
 */
namespace RalbeFen.Transactions
{
    public partial class RetailPurchaseVouchersUC
    {
        #region Event Handlers

        [System.Diagnostics.DebuggerNonUserCode(), System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            // Each cast assumes that the element behind the ID has the listed type. A mismatch
            // throws InvalidCastException instead of skipping the wiring.
            switch (connectionId)
            {
                case 102:
                    ((GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel)target).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
                    break;
                case 103:
                    ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miModify_Click);
                    break;
                case 104:
                    ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miDelete_Click);
                    break;
                case 105:
                    ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miCalculator_Click);
                    break;
                // Unlike the other cases, this element gets three separate subscriptions: Loaded,
                // PreviewTextInput and PreviewKeyDown.
                case 113:
                    ((GarlaRex.ControlFactory.ProductComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.dgComboPurchaseAcc_Loaded);
                    ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.dgComboPurchaseAcc_PreviewTextInput);
                    ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.dgComboPurchaseAcc_PreviewKeyDown);
                    break;
            }
        }
        #endregion
    }
}
