#pragma warning disable 1591


namespace RalbeFen.Transactions {
    
    
    /// <summary>
    /// PartyWiseInvoiceUC
    /// </summary>
    public partial class PartyWiseInvoiceUC : System.Windows.Controls.UserControl, TalleTor.Rules.ITransaction, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 124:
            ((GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
            break;
            case 125:
            ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miDelete_Click);
            break;
            case 126:
            ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miInsertRow_Click);
            break;
            case 129:
            ((System.Windows.Controls.ComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.dgComboParty_Loaded);
            ((System.Windows.Controls.ComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.dgComboParty_PreviewTextInput);
            ((System.Windows.Controls.ComboBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.dgComboParty_PreviewKeyDown);
            ((System.Windows.Controls.ComboBox)(target)).PreviewKeyUp += new System.Windows.Input.KeyEventHandler(this.dgComboParty_PreviewKeyUp);
            break;
            case 131:
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.comboProduct_Loaded);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.comboProduct_PreviewTextInput);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.comboProduct_KeyDown);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.comboProduct_PreviewKeyDown);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyUp += new System.Windows.Input.KeyEventHandler(this.comboProduct_PreviewKeyUp);
            break;
            case 144:
            ((System.Windows.Controls.ComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.dgComboSalesAcc_Loaded);
            ((System.Windows.Controls.ComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.dgComboSalesAcc_PreviewTextInput);
            ((System.Windows.Controls.ComboBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.dgComboSalesAcc_PreviewKeyDown);
            break;
            case 149:
            ((System.Windows.Controls.ComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.dgComboUnit_Loaded);
            break;
            case 272:
            ((GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
            break;
            case 309:
            ((GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
            break;
            case 310:
            ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miDelete_Click);
            break;
            case 311:
            ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miInsertRow_Click);
            break;
            case 313:
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.comboProduct_Loaded);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.comboProduct_PreviewTextInput);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.comboProduct_KeyDown);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.comboRAndDProduct_PreviewKeyDown);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyUp += new System.Windows.Input.KeyEventHandler(this.comboRAndDProduct_PreviewKeyUp);
            break;
            case 318:
            ((GarlaRex.ControlFactory.ReportDataGridRowHeaderLabel)(target)).MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.DataGridRNo_MouseLeftButtonUp);
            break;
            case 319:
            ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miDelete_Click);
            break;
            case 320:
            ((GarlaRex.ControlFactory.CustomMenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.miInsertRow_Click);
            break;
            case 322:
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).Loaded += new System.Windows.RoutedEventHandler(this.comboProduct_Loaded);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.comboProduct_PreviewTextInput);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).KeyDown += new System.Windows.Input.KeyEventHandler(this.comboProduct_KeyDown);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.comboDamageProduct_PreviewKeyDown);
            ((GarlaRex.ControlFactory.ProductComboBox)(target)).PreviewKeyUp += new System.Windows.Input.KeyEventHandler(this.comboDamageProduct_PreviewKeyUp);
            break;
            }
        }
    }
}

#pragma warning restore 1591
