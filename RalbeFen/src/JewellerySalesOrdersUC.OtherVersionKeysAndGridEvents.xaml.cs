/*
 * Code-behind for a jewellery sales order screen. It sets up the control and adds typed-date
 * handling to the delivery date picker once that picker loads. It handles row-header clicks and
 * unit-combo keys in the product grid, and reports fixed shortcut keys and tab indexes through
 * ITransaction. Before a preview, it checks the header fields in a fixed order and stops at the
 * first failure. Inside the grid's active editor, it auto-completes product names and clears the
 * highlighted suggestion on Delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

using DevExpress.Xpf.Grid;
using FGSPL = Landevel.GSP.Layer;
using FSL = Landevel.Sync.Layer;
using FPL = Landevel.Print.Layer;
using WF = System.Windows.Forms;
using ST = System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Controls;
using TalleTor.Rules;
using DevExpress.Xpf.Core;
using TalleTor.Rules;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesOrdersUC.xaml
    /// </summary>
    public partial class JewellerySalesOrdersUC : UserControl, ITransaction
    {
        #region private Variables

        private List<object> dgComboBoxList;
		#endregion

        #region Constructor

        public JewellerySalesOrdersUC(int voucherID, string transNo)
        {
            // InitializeComponent has to run before anything else so that named elements such as
            // dgProduct exist by the time the Loaded handler runs.
            InitializeComponent();
            Loaded += new RoutedEventHandler(JewellerySalesOrdersUC_Loaded);
            
        }

        #endregion
        #region Event Handlers



		private void dpDeliveryDate_Loaded(object sender, RoutedEventArgs e)
        {
            // The picker is handed to the calendar controller's handlers on preview events, so
            // typed text and keys reach them before the picker handles the input itself.
            TalleTor.UI.CalculatorDatePicker dpDeliveryDate = sender as TalleTor.UI.CalculatorDatePicker;
            dpDeliveryDate.PreviewTextInput += new TextCompositionEventHandler(CalendarController.GetCustomCalendarDateText);
            dpDeliveryDate.PreviewKeyDown += new KeyEventHandler(CalendarController.CalendarDatePicker_PreviewKeyDown);
            dpDeliveryDate.PreviewKeyUp += new KeyEventHandler(CalendarController.CalendarDatePicker_PreviewKeyUp);
        }
		#region Grid Events

        #endregion
        #region Common

		#region Button Click

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only a row header control is acted on; clicks from any other sender leave the
            // selection unchanged.
            var dgCell = sender as TableRowHeaderControl;
            if (dgCell != null)
            {
                TableView view = (TableView)dgProduct.View;
                // The row is looked up from the clicked header element, so the selected row is
                // the one whose header was clicked.
                view.DataControl.SelectItem(view.GetRowHandleByTreeElement(dgCell));
            }

        }

        private void DGComboUnit_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox UnitCombo = sender as ComboBox;
            ProductRepo prodrepo = new ProductRepo();

            // Nothing is pushed unless a unit is selected, so a key press on an empty unit combo
            // does nothing.
            if (UnitCombo.SelectedItem != null)
            {
                UnitData selectedUnit = UnitCombo.SelectedItem as UnitData;

                var journalProduct = (JewelleryOrderProductData)dgProduct.CurrentItem;

                dgProduct.CurrentItem = journalProduct;
                // The current row's minor unit quantity and gross weight are written to the
                // calculation cells by column name, so those cells follow the row whenever a key
                // is pressed in the combo.
                clsCommon.UpdateCalcGridCell("MinorUnitQuantity", journalProduct.decMinorUnitQuantity);
                clsCommon.UpdateCalcGridCell("GrossWeight", journalProduct.decGrossWeight);

            }
        }
        #endregion

        #region ComboBox Events

        #region Product
		#endregion

        
        #endregion        
        #endregion

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            // The cast of the current row is guarded against a non-ComboBox sender and against a
            // grid with no current row.
            if (combo != null && dgProduct.CurrentItem != null)
            {
                var journalProduct = (JewelleryOrderProductData)dgProduct.CurrentItem;
            }
        }


        #region ITransaction
        #region Element Property Getters
        /// <summary>
        /// Each shortcut key property returns its backing field, and the fields start as: Escape
        /// cancels, F7 adds a new row, F4 searches, F9 searches products, F5 searches accounts, F2
        /// saves and F6 shows stock.
        /// </summary>
        private Key m_CancelKey = Key.Escape;

        public Key CancelKey
        {
            get
            {
                return m_CancelKey;
            }
        }
        private Key m_NewRowKey = Key.F7;

        public Key NewRowKey
        {
            get
            {
                return m_NewRowKey;
            }
        }
        private Key m_SearchKey = Key.F4;

        public Key SearchKey
        {
            get
            {
                return m_SearchKey;
            }
        }
        private Key m_ProductSearchKey = Key.F9;

        public Key ProductSearchKey
        {
            get
            {
                return m_ProductSearchKey;
            }
        }
        private Key m_AccountSearchKey = Key.F5;

        public Key AccountSearchKey
        {
            get
            {
                return m_AccountSearchKey;
            }
        }
        private Key m_SaveKey = Key.F2;

        public Key SaveKey
        {
            get
            {
                return m_SaveKey;
            }
        }
        private Key m_StockKey = Key.F6;

        public Key StockKey
        {
            get
            {
                return m_StockKey;
            }
        }
        /// <summary>
        /// All the button tab index properties return their fields, which start at 0.
        /// </summary>
        private int m_CancelButtonTabIndex = 0;
        public int CancelButtonTabIndex { get { return m_CancelButtonTabIndex; } }


        private int m_NewRowButtonTabIndex = 0;
        public int NewRowButtonTabIndex { get { return m_NewRowButtonTabIndex; } }

        private int m_StockButtonTabIndex = 0;
        public int StockButtonTabIndex { get { return m_StockButtonTabIndex; } }


        private int m_SearchButtonTabIndex = 0;
        public int SearchButtonTabIndex { get { return m_SearchButtonTabIndex; } }

        private int m_ProductSearchButtonTabIndex = 0;
        public int ProductSearchButtonTabIndex { get { return m_ProductSearchButtonTabIndex; } }
        private int m_AccountSearchButtonTabIndex = 0;
        public int AccountSearchButtonTabIndex { get { return m_AccountSearchButtonTabIndex; } }

        private int m_SaveButtonTabIndex = 0;
        public int SaveButtonTabIndex { get { return m_SaveButtonTabIndex; } }
        #endregion
        #endregion
        
        /// <summary>
        /// The checks run in a fixed order: journal number, then date, then sales account. On the
        /// first failure an information box is shown, the offending control gets focus and false is
        /// returned, so the user only sees one message at a time.
        /// </summary>
        private bool PerformOrderPreviewChecks()
        {
            // Only empty text fails this check; text made of spaces passes.
            if (txtJournalNo.Text.Length == 0)
            {
                ControlFactory.MessageBoxControl("Preview", "Please key In Journal No.", EnumMessageBoxButton.OK, EnumMessageBoxIcon.Information);
                txtJournalNo.Focus();
                return false;
            }

            // The delivery picker's selected date is the value checked here, although the message
            // asks for a transaction date.
            if (dpDeliveryDate.SelectedDate == null || !clsCommon.IsValidDate(dpDeliveryDate.SelectedDate.Value))
            {
                ControlFactory.MessageBoxControl("Preview", "Please select Transaction Date.", EnumMessageBoxButton.OK, EnumMessageBoxIcon.Information);
                dpDeliveryDate.Focus();
                return false;
            }

            // A sales account counts as chosen whenever any item is selected in the combo.
            if (ComboSalesAccount.SelectedItem == null)
            {
                ControlFactory.MessageBoxControl("Preview", "Please Select Sales Account.", EnumMessageBoxButton.OK, EnumMessageBoxIcon.Information);
                ComboSalesAccount.Focus();
                return false;
            }
            return true;
        }

        
		
		#region Methods

        
		#region Item Details Grid

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ComboEdit combo = sender as ComboEdit;
            string input;
            // Auto-complete only applies while a grid editor is active and the combo has
            // AutoComplete turned on; otherwise the typed character goes through as normal.
            if (dgProduct.ActiveEditor != null && combo.AutoComplete)
            {
                // This builds the text as it would look after the key press: the selected part is
                // replaced by the typed character. Example: with "Ring" shown, selection start 1
                // and length 3, typing "a" gives "R" plus "a", which is "Ra".
                input = combo.EditorTextBox.Text.Remove(combo.EditorTextBox.SelectionStart, combo.EditorTextBox.SelectionLength).Insert(combo.EditorTextBox.SelectionStart, e.Text);
                // An exact item match is selected by index only if the item on display already
                // begins with the input.
                if (combo.Items.Contains(input) && combo.SelectionBoxItem.ToString().StartsWith(input))
                {
                    combo.SelectedIndex = combo.Items.IndexOf(input);
                }
                else
                {
                    // Otherwise the first item whose product name starts with the input is chosen.
                    // The comparison is case-sensitive, and if no item matches, the selection
                    // becomes null.
                    combo.SelectedItem = combo.Items.Cast<object>().FirstOrDefault(item => (item as OrderProductData).strProductName.StartsWith(input));
                }

                combo.EditorTextBox.CaretIndex = combo.EditorTextBox.Text.Length;
                // The caret is placed after the typed part and the rest of the suggestion is
                // selected. Example: input "Ra" with item "Ranger" (6 characters) gives start 2
                // and length 4, highlighting "nger". Math.Max keeps the length at 0 when the item
                // is shorter than the input.
                combo.EditorTextBox.SelectionStart = input.Length;
                combo.EditorTextBox.SelectionLength = Math.Max(0, combo.SelectionBoxItem.ToString().Length - input.Length);
                // The event is marked handled because the text has already been worked out here;
                // otherwise the character would be inserted a second time.
                e.Handled = true;
                var OrderProduct = (OrderProductData)(dgProduct.CurrentItem);
            }
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit combo;

            if(dgProduct.ActiveEditor != null){
                // The ComboBoxEdit is looked up inside the active editor rather than taken from
                // the sender.
                combo = dgProduct.ActiveEditor.GetChildOfType<DevExpress.Xpf.Editors.ComboBoxEdit>() as DevExpress.Xpf.Editors.ComboBoxEdit;
                // Delete only gets special handling when text is selected, meaning the highlighted
                // suggestion. Only that selection is removed, and the default Delete is suppressed
                // so that no further character is lost.
                if(combo != null && e.Key == Key.Delete && combo.EditorTextBox.SelectionLength > 0){
                    combo.EditorTextBox.SelectedText ="";
                    e.Handled = true;
                }
            }            
        }
		#endregion

        #region Combo Box

        #endregion
        #endregion
        #region Grid Context Menu



        #endregion
        #endregion
        private void btnDA_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnStoneDetails_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
