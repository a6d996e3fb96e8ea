namespace RalbeFen
{
    #region NameSpaces
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using System.Windows.Controls;
    
	using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Editors;
	using GarlaRex;
	using TalleTor.Rules;
    #endregion			
  
    /// <summary>
    /// Interaction logic for MaterialReceiptsPFWRUC.xaml
    /// </summary>
	public partial class MaterialReceiptsPFWRUC : UserControl ,ITransaction
    {
        #region Constructor
	    #endregion
		
		#region Fields
		#endregion
		
		#region Properties
		#endregion
		
		#region Methods

        /// <summary>
        /// Hooks the event handlers of the header, button and serial number elements.
        /// </summary>
        private void HookElementEvents()
        {
            // Every handler below is attached with += or AddHandler, so calling this method a
            // second time registers each handler twice and every click or key runs it twice. Call
            // it once per instance.
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            // Date pickers get the shared key handler on PreviewKeyUpEvent, not KeyDownEvent.
            // Plain text boxes and combo boxes below use KeyDownEvent, so on the dates the handler
            // runs when the key is released.
            dpDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            // comboBranch has its own text-input and preview-key handlers and also the shared key
            // handler (hooked two lines down). In WPF the PreviewKeyDown and KeyDown pair share
            // one Handled flag. If comboBranch_PreviewKeyDown marks the key handled, the shared
            // dpDate_KeyDown handler does not run for it.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            // This runs before the KeyDown handler added on the next line, because the preview
            // event tunnels before the bubbling one.
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            // The handler named dpDate_KeyDown is shared by most header fields, not only the date
            // picker. A change to it affects every control hooked to it here.
            comboBranch.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExchangeRateType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboLocation.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboStorageBin.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // comboPartyAlias gets only its own text-input and preview-key handlers; the shared
            // dpDate_KeyDown handler is not added to it here. Keys on this combo reach only
            // comboPartyAlias_PreviewKeyDown from this method.
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;
            // comboParty is hooked to the shared KeyDown handler and to its own preview handlers.
            // The same ordering as for comboBranch applies: a key marked handled in
            // comboParty_PreviewKeyDown never reaches dpDate_KeyDown.
            comboParty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            // The due date picker follows the same key-up rule as dpDate, since it is hooked
            // through PreviewKeyUpEvent.
            dpDueDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            // Button clicks use the plain Click event. These handlers run on every click
            // regardless of keyboard handling above.
            btnPendingOrders.Click += btnPendingOrders_Click;
            btnPendingReceipts.Click += btnPendingReceipts_Click;
            // comboContraAccount mirrors comboParty: its own preview handlers first, then the
            // shared KeyDown handler on the line after next. It is subject to the same Handled
            // ordering.
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // The combos from here to comboExecutive have only the shared KeyDown handler and no
            // preview handlers of their own.
            comboTaxClass.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboPriceList.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboBarcodePolicy.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // Text boxes use KeyDownEvent. Some keys a TextBox consumes itself may arrive already
            // handled, and then they do not reach the shared handler, which is added without
            // handledEventsToo.
            txtRefBillNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // The reference bill date is hooked on key-up like the other date pickers.
            dpRefBillDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            txtLRNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // The LR date is also hooked on key-up.
            dpLRDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            txtBroker.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtWaybill.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtVehicle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtDriver.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // btnDiscUpdate and btnUpdate sit beside txtDiscRate and txtAddlDiscRate in the
            // header. Their clicks are the only hooks attached here for those two rate boxes; the
            // boxes themselves get no key handler in this method.
            btnDiscUpdate.Click += btnDiscUpdate_Click;
            btnUpdate.Click += btnUpdate_Click;
            // txtRemarks is the last header field hooked to the shared key handler.
            txtRemarks.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // txtSerialNo is hooked to txtBarcode_KeyDown, not to the shared header handler. Its
            // keys go through the barcode path, and the header handler never sees them.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
        }

		#endregion

        #region XAML Elements

        #region CustomGrid mainGridPanel

        /// <summary>
        /// Gets the mainGridPanel.
        /// </summary>
		public ControlFactory.CustomGrid mainGridPanel
		{
			// Root panel of the screen. Like every element property below, it is a settable
			// auto-property that holds null until something assigns it.
			get;
			set;
        }

        #endregion

        #region RowDefinition hrd

        /// <summary>
        /// Gets the hrd.
        /// </summary>
		public RowDefinition hrd
		{
			// Row definition held so its size can be changed from code.
			get;
			set;
       }

        #endregion

        #region RowDefinition brd

        /// <summary>
        /// Gets the brd.
        /// </summary>
		public RowDefinition brd
		{
			// Row definition held so its size can be changed from code.
			get;
			set;
       }

        #endregion

        #region WrapPanel wpVoucherDisplay

        /// <summary>
        /// Gets the wpVoucherDisplay.
        /// </summary>
		public WrapPanel wpVoucherDisplay
		{
			get;
			set;
        }

        #endregion

        #region Label lblEmpty

        /// <summary>
        /// Gets the lblEmpty.
        /// </summary>
		public Label lblEmpty
		{
			get;
			set;
        }

        #endregion

        #region CustomButton btnChargesDeductions

        /// <summary>
        /// Gets the btnChargesDeductions.
        /// </summary>
		public ControlFactory.CustomButton btnChargesDeductions
		{
			// Clicks on this button go to btnChargesDeductions_Click, hooked in HookElementEvents.
			get;
			set;
        }

        #endregion

        #region CheckBox chbxInclusive
        
        /// <summary>
        /// Gets the chbxInclusive.
        /// </summary>
		public CheckBox chbxInclusive
		{
			// The inclusive check box is held separately from the header panels.
			get;
			set;
        }

        #endregion

        #region CustomGrid headerGrid
        
        /// <summary>
        /// Gets the headerGrid.
        /// </summary>
		public ControlFactory.CustomGrid headerGrid
		{
			get;
			set;
        }

        #endregion

        #region CustomGroupBox gbPurchase

        /// <summary>
        /// Gets the gbPurchase.
        /// </summary>
		public ControlFactory.CustomGroupBox gbPurchase
		{
			get;
			set;
        }

        #endregion
		
        #region CustomScrollViewer svHeader

        /// <summary>
        /// Gets the svHeader.
        /// </summary>
		public ControlFactory.CustomScrollViewer svHeader
		{
			get;
			set;
        }

        #endregion
		
        #region VerticalWrapPanel wpHeader

        /// <summary>
        /// Gets the wpHeader.
        /// </summary>
		public ControlFactory.VerticalWrapPanel wpHeader
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spDate

        /// <summary>
        /// Gets the spDate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spDate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblDate

        /// <summary>
        /// Gets the lblDate.
        /// </summary>
		public ControlFactory.CustomLabel lblDate
		{
			get;
			set;
        }

        #endregion
		
        #region HeaderDatePicker dpDate

        /// <summary>
        /// Gets the dpDate.
        /// </summary>
		public ControlFactory.HeaderDatePicker dpDate
		{
			// The HeaderDatePicker type differs from the TransDatePicker used for the due,
			// reference bill and LR dates. All four are hooked alike, on PreviewKeyUpEvent.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBranch

        /// <summary>
        /// Gets the spBranch.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBranch
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBranch

        /// <summary>
        /// Gets the lblBranch.
        /// </summary>
		public ControlFactory.CustomLabel lblBranch
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboBranch

        /// <summary>
        /// Gets the comboBranch.
        /// </summary>
		public ControlFactory.CustomComboBox comboBranch
		{
			// Hooked to three handlers: text input, preview key down and the shared key down.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spCurrency

        /// <summary>
        /// Gets the spCurrency.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spCurrency
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblCurrency

        /// <summary>
        /// Gets the lblCurrency.
        /// </summary>
		public ControlFactory.CustomLabel lblCurrency
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboCurrency

        /// <summary>
        /// Gets the comboCurrency.
        /// </summary>
		public ControlFactory.CustomComboBox comboCurrency
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spExchangeRateType

        /// <summary>
        /// Gets the spExchangeRateType.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spExchangeRateType
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblExchangeRateType

        /// <summary>
        /// Gets the lblExchangeRateType.
        /// </summary>
		public ControlFactory.CustomLabel lblExchangeRateType
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboExchangeRateType

        /// <summary>
        /// Gets the comboExchangeRateType.
        /// </summary>
		public ControlFactory.CustomComboBox comboExchangeRateType
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spExchangeRate

        /// <summary>
        /// Gets the spExchangeRate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spExchangeRate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblExchangeRate

        /// <summary>
        /// Gets the lblExchangeRate.
        /// </summary>
		public ControlFactory.CustomLabel lblExchangeRate
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtExchangeRate

        /// <summary>
        /// Gets the txtExchangeRate.
        /// </summary>
		public ControlFactory.DecimalTextBox txtExchangeRate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spLocation

        /// <summary>
        /// Gets the spLocation.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spLocation
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblLocation

        /// <summary>
        /// Gets the lblLocation.
        /// </summary>
		public ControlFactory.CustomLabel lblLocation
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboLocation

        /// <summary>
        /// Gets the comboLocation.
        /// </summary>
		public ControlFactory.CustomComboBox comboLocation
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spStorageBin

        /// <summary>
        /// Gets the spStorageBin.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spStorageBin
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblStorageBin

        /// <summary>
        /// Gets the lblStorageBin.
        /// </summary>
		public ControlFactory.CustomLabel lblStorageBin
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboStorageBin

        /// <summary>
        /// Gets the comboStorageBin.
        /// </summary>
		public ControlFactory.CustomComboBox comboStorageBin
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPartyAlias

        /// <summary>
        /// Gets the spPartyAlias.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPartyAlias
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPartyAlias

        /// <summary>
        /// Gets the lblPartyAlias.
        /// </summary>
		public ControlFactory.CustomLabel lblPartyAlias
		{
			get;
			set;
        }

        #endregion
		
        #region CustomPartyComboBox comboPartyAlias

        /// <summary>
        /// Gets the comboPartyAlias.
        /// </summary>
		public ControlFactory.CustomPartyComboBox comboPartyAlias
		{
			// CustomPartyComboBox is used for both the alias and the party combo. Only comboParty
			// also gets the shared key handler.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spParty

        /// <summary>
        /// Gets the spParty.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spParty
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblParty

        /// <summary>
        /// Gets the lblParty.
        /// </summary>
		public ControlFactory.CustomLabel lblParty
		{
			get;
			set;
        }

        #endregion
		
        #region CustomPartyComboBox comboParty

        /// <summary>
        /// Gets the comboParty.
        /// </summary>
		public ControlFactory.CustomPartyComboBox comboParty
		{
			// Hooked to three handlers: text input, preview key down and the shared key down.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spGroup

        /// <summary>
        /// Gets the spGroup.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spGroup
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblGroup

        /// <summary>
        /// Gets the lblGroup.
        /// </summary>
		public ControlFactory.CustomLabel lblGroup
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtGroup

        /// <summary>
        /// Gets the txtGroup.
        /// </summary>
		public ControlFactory.CustomTextBox txtGroup
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spDescription

        /// <summary>
        /// Gets the spDescription.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spDescription
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblDescription

        /// <summary>
        /// Gets the lblDescription.
        /// </summary>
		public ControlFactory.CustomLabel lblDescription
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtDescription

        /// <summary>
        /// Gets the txtDescription.
        /// </summary>
		public ControlFactory.CustomTextBox txtDescription
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spCreditLimit

        /// <summary>
        /// Gets the spCreditLimit.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spCreditLimit
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblCreditLimit

        /// <summary>
        /// Gets the lblCreditLimit.
        /// </summary>
		public ControlFactory.CustomLabel lblCreditLimit
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtCreditLimit

        /// <summary>
        /// Gets the txtCreditLimit.
        /// </summary>
		public ControlFactory.CustomTextBox txtCreditLimit
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spCreditDays

        /// <summary>
        /// Gets the spCreditDays.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spCreditDays
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblCreditDays

        /// <summary>
        /// Gets the lblCreditDays.
        /// </summary>
		public ControlFactory.CustomLabel lblCreditDays
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtCreditDays

        /// <summary>
        /// Gets the txtCreditDays.
        /// </summary>
		public ControlFactory.CustomTextBox txtCreditDays
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spLeadDays

        /// <summary>
        /// Gets the spLeadDays.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spLeadDays
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblLeadDays

        /// <summary>
        /// Gets the lblLeadDays.
        /// </summary>
		public ControlFactory.CustomLabel lblLeadDays
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtLeadDays

        /// <summary>
        /// Gets the txtLeadDays.
        /// </summary>
		public ControlFactory.CustomTextBox txtLeadDays
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPartyBalance

        /// <summary>
        /// Gets the spPartyBalance.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPartyBalance
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPartyBalance

        /// <summary>
        /// Gets the lblPartyBalance.
        /// </summary>
		public ControlFactory.CustomLabel lblPartyBalance
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtPartyBalance

        /// <summary>
        /// Gets the txtPartyBalance.
        /// </summary>
		public ControlFactory.CustomTextBox txtPartyBalance
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spDueDate

        /// <summary>
        /// Gets the spDueDate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spDueDate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblDueDate

        /// <summary>
        /// Gets the lblDueDate.
        /// </summary>
		public ControlFactory.CustomLabel lblDueDate
		{
			get;
			set;
        }

        #endregion
		
        #region TransDatePicker dpDueDate

        /// <summary>
        /// Gets the dpDueDate.
        /// </summary>
		public ControlFactory.TransDatePicker dpDueDate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPendingOrders

        /// <summary>
        /// Gets the spPendingOrders.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPendingOrders
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPendingOrders

        /// <summary>
        /// Gets the lblPendingOrders.
        /// </summary>
		public ControlFactory.CustomLabel lblPendingOrders
		{
			get;
			set;
        }

        #endregion
		
        #region CustomButton btnPendingOrders

        /// <summary>
        /// Gets the btnPendingOrders.
        /// </summary>
		public ControlFactory.CustomButton btnPendingOrders
		{
			// Clicks go to btnPendingOrders_Click.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPendingReceipts

        /// <summary>
        /// Gets the spPendingReceipts.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPendingReceipts
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPendingReceipts

        /// <summary>
        /// Gets the lblPendingReceipts.
        /// </summary>
		public ControlFactory.CustomLabel lblPendingReceipts
		{
			get;
			set;
        }

        #endregion
		
        #region CustomButton btnPendingReceipts

        /// <summary>
        /// Gets the btnPendingReceipts.
        /// </summary>
		public ControlFactory.CustomButton btnPendingReceipts
		{
			// Clicks go to btnPendingReceipts_Click.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spContraAccount

        /// <summary>
        /// Gets the spContraAccount.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spContraAccount
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblContraAccount

        /// <summary>
        /// Gets the lblContraAccount.
        /// </summary>
		public ControlFactory.CustomLabel lblContraAccount
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboContraAccount

        /// <summary>
        /// Gets the comboContraAccount.
        /// </summary>
		public ControlFactory.CustomComboBox comboContraAccount
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spTaxClass

        /// <summary>
        /// Gets the spTaxClass.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spTaxClass
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblTaxClass

        /// <summary>
        /// Gets the lblTaxClass.
        /// </summary>
		public ControlFactory.CustomLabel lblTaxClass
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboTaxClass

        /// <summary>
        /// Gets the comboTaxClass.
        /// </summary>
		public ControlFactory.CustomComboBox comboTaxClass
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPriceList

        /// <summary>
        /// Gets the spPriceList.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPriceList
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPriceList

        /// <summary>
        /// Gets the lblPriceList.
        /// </summary>
		public ControlFactory.CustomLabel lblPriceList
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboPriceList

        /// <summary>
        /// Gets the comboPriceList.
        /// </summary>
		public ControlFactory.CustomComboBox comboPriceList
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBarcodePolicy

        /// <summary>
        /// Gets the spBarcodePolicy.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBarcodePolicy
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBarcodePolicy

        /// <summary>
        /// Gets the lblBarcodePolicy.
        /// </summary>
		public ControlFactory.CustomLabel lblBarcodePolicy
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboBarcodePolicy

        /// <summary>
        /// Gets the comboBarcodePolicy.
        /// </summary>
		public ControlFactory.CustomComboBox comboBarcodePolicy
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spAgent

        /// <summary>
        /// Gets the spAgent.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spAgent
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblAgent

        /// <summary>
        /// Gets the lblAgent.
        /// </summary>
		public ControlFactory.CustomLabel lblAgent
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboAgent

        /// <summary>
        /// Gets the comboAgent.
        /// </summary>
		public ControlFactory.CustomComboBox comboAgent
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spTransporter

        /// <summary>
        /// Gets the spTransporter.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spTransporter
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblTransporter

        /// <summary>
        /// Gets the lblTransporter.
        /// </summary>
		public ControlFactory.CustomLabel lblTransporter
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboTransporter

        /// <summary>
        /// Gets the comboTransporter.
        /// </summary>
		public ControlFactory.CustomComboBox comboTransporter
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spVoucherType

        /// <summary>
        /// Gets the spVoucherType.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spVoucherType
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblVoucherType

        /// <summary>
        /// Gets the lblVoucherType.
        /// </summary>
		public ControlFactory.CustomLabel lblVoucherType
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboVoucherType

        /// <summary>
        /// Gets the comboVoucherType.
        /// </summary>
		public ControlFactory.CustomComboBox comboVoucherType
		{
			get;
			set;
        }

        #endregion

        #region HorizontalStackPanel spExecutive

        /// <summary>
        /// Gets the spExecutive.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spExecutive
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblExecutive

        /// <summary>
        /// Gets the lblExecutive.
        /// </summary>
		public ControlFactory.CustomLabel lblExecutive
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboExecutive

        /// <summary>
        /// Gets the comboExecutive.
        /// </summary>
		public ControlFactory.CustomComboBox comboExecutive
		{
			get;
			set;
        }

        #endregion

        #region HorizontalStackPanel spCostCentre

        /// <summary>
        /// Gets the spCostCentre.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spCostCentre
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblCostCentre

        /// <summary>
        /// Gets the lblCostCentre.
        /// </summary>
		public ControlFactory.CustomLabel lblCostCentre
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboCostCentre

        /// <summary>
        /// Gets the comboCostCentre.
        /// </summary>
		public ControlFactory.CustomComboBox comboCostCentre
		{
			// comboCostCentre gets no handler in HookElementEvents. Any key handling for it comes
			// from elsewhere.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spRefBillNo

        /// <summary>
        /// Gets the spRefBillNo.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spRefBillNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblRefBillNo

        /// <summary>
        /// Gets the lblRefBillNo.
        /// </summary>
		public ControlFactory.CustomLabel lblRefBillNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtRefBillNo

        /// <summary>
        /// Gets the txtRefBillNo.
        /// </summary>
		public ControlFactory.CustomTextBox txtRefBillNo
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spRefBillDate

        /// <summary>
        /// Gets the spRefBillDate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spRefBillDate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblRefBillDate

        /// <summary>
        /// Gets the lblRefBillDate.
        /// </summary>
		public ControlFactory.CustomLabel lblRefBillDate
		{
			get;
			set;
        }

        #endregion
		
        #region TransDatePicker dpRefBillDate

        /// <summary>
        /// Gets the dpRefBillDate.
        /// </summary>
		public ControlFactory.TransDatePicker dpRefBillDate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spLRNo

        /// <summary>
        /// Gets the spLRNo.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spLRNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblLRNo

        /// <summary>
        /// Gets the lblLRNo.
        /// </summary>
		public ControlFactory.CustomLabel lblLRNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtLRNo

        /// <summary>
        /// Gets the txtLRNo.
        /// </summary>
		public ControlFactory.CustomTextBox txtLRNo
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spLRDate

        /// <summary>
        /// Gets the spLRDate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spLRDate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblLRDate

        /// <summary>
        /// Gets the lblLRDate.
        /// </summary>
		public ControlFactory.CustomLabel lblLRDate
		{
			get;
			set;
        }

        #endregion
		
        #region TransDatePicker dpLRDate

        /// <summary>
        /// Gets the dpLRDate.
        /// </summary>
		public ControlFactory.TransDatePicker dpLRDate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBroker

        /// <summary>
        /// Gets the spBroker.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBroker
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBroker

        /// <summary>
        /// Gets the lblBroker.
        /// </summary>
		public ControlFactory.CustomLabel lblBroker
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtBroker

        /// <summary>
        /// Gets the txtBroker.
        /// </summary>
		public ControlFactory.CustomTextBox txtBroker
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spWaybill

        /// <summary>
        /// Gets the spWaybill.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spWaybill
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblWaybill

        /// <summary>
        /// Gets the lblWaybill.
        /// </summary>
		public ControlFactory.CustomLabel lblWaybill
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtWaybill

        /// <summary>
        /// Gets the txtWaybill.
        /// </summary>
		public ControlFactory.CustomTextBox txtWaybill
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spVehicle

        /// <summary>
        /// Gets the spVehicle.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spVehicle
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblVehicle

        /// <summary>
        /// Gets the lblVehicle.
        /// </summary>
		public ControlFactory.CustomLabel lblVehicle
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtVehicle

        /// <summary>
        /// Gets the txtVehicle.
        /// </summary>
		public ControlFactory.CustomTextBox txtVehicle
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spDriver

        /// <summary>
        /// Gets the spDriver.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spDriver
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblDriver

        /// <summary>
        /// Gets the lblDriver.
        /// </summary>
		public ControlFactory.CustomLabel lblDriver
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtDriver

        /// <summary>
        /// Gets the txtDriver.
        /// </summary>
		public ControlFactory.CustomTextBox txtDriver
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spDiscRate

        /// <summary>
        /// Gets the spDiscRate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblDiscRate

        /// <summary>
        /// Gets the lblDiscRate.
        /// </summary>
		public ControlFactory.CustomLabel lblDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtDiscRate

        /// <summary>
        /// Gets the txtDiscRate.
        /// </summary>
		public ControlFactory.DecimalTextBox txtDiscRate
		{
			// The discount rate is applied through btnDiscUpdate, whose click is hooked in
			// HookElementEvents.
			get;
			set;
        }

        #endregion
		
        #region CustomButton btnDiscUpdate

        /// <summary>
        /// Gets the btnDiscUpdate.
        /// </summary>
		public ControlFactory.CustomButton btnDiscUpdate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spAddlDiscRate

        /// <summary>
        /// Gets the spAddlDiscRate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spAddlDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblAddlDiscRate

        /// <summary>
        /// Gets the lblAddlDiscRate.
        /// </summary>
		public ControlFactory.CustomLabel lblAddlDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtAddlDiscRate

        /// <summary>
        /// Gets the txtAddlDiscRate.
        /// </summary>
		public ControlFactory.DecimalTextBox txtAddlDiscRate
		{
			// The additional discount rate is applied through btnUpdate, whose click is hooked in
			// HookElementEvents.
			get;
			set;
        }

        #endregion
		
        #region CustomButton btnUpdate

        /// <summary>
        /// Gets the btnUpdate.
        /// </summary>
		public ControlFactory.CustomButton btnUpdate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spRemarks

        /// <summary>
        /// Gets the spRemarks.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spRemarks
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblRemarks

        /// <summary>
        /// Gets the lblRemarks.
        /// </summary>
		public ControlFactory.CustomLabel lblRemarks
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtRemarks

        /// <summary>
        /// Gets the txtRemarks.
        /// </summary>
		public ControlFactory.CustomTextBox txtRemarks
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spChargesDeductions

        /// <summary>
        /// Gets the spChargesDeductions.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spChargesDeductions
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblChargesDeductions

        /// <summary>
        /// Gets the lblChargesDeductions.
        /// </summary>
		public ControlFactory.CustomLabel lblChargesDeductions
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPay

        /// <summary>
        /// Gets the spPay.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPay
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPay

        /// <summary>
        /// Gets the lblPay.
        /// </summary>
		public ControlFactory.CustomLabel lblPay
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBillsAdjustment

        /// <summary>
        /// Gets the spBillsAdjustment.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBillsAdjustment
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBillsAdjustment

        /// <summary>
        /// Gets the lblBillsAdjustment.
        /// </summary>
		public ControlFactory.CustomLabel lblBillsAdjustment
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spInclusive

        /// <summary>
        /// Gets the spInclusive.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spInclusive
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblInclusive

        /// <summary>
        /// Gets the lblInclusive.
        /// </summary>
		public ControlFactory.CustomLabel lblInclusive
		{
			get;
			set;
        }

        #endregion

        #region CustomGroupBox gbSummary

        /// <summary>
        /// Gets the gbSummary.
        /// </summary>
		public ControlFactory.CustomGroupBox gbSummary
		{
			get;
			set;
        }

        #endregion
		
        #region CustomScrollViewer svSummarySalesTransaction

        /// <summary>
        /// Gets the svSummarySalesTransaction.
        /// </summary>
		public ControlFactory.CustomScrollViewer svSummarySalesTransaction
		{
			get;
			set;
        }

        #endregion
		
        #region VerticalWrapPanel wpSummary

        /// <summary>
        /// Gets the wpSummary.
        /// </summary>
		public ControlFactory.VerticalWrapPanel wpSummary
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spCharges

        /// <summary>
        /// Gets the spCharges.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spCharges
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblCharges

        /// <summary>
        /// Gets the lblCharges.
        /// </summary>
		public ControlFactory.CustomLabel lblCharges
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtCharges

        /// <summary>
        /// Gets the txtCharges.
        /// </summary>
		public ControlFactory.DecimalTextBox txtCharges
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spChargesVAT

        /// <summary>
        /// Gets the spChargesVAT.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spChargesVAT
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblChargesVAT

        /// <summary>
        /// Gets the lblChargesVAT.
        /// </summary>
		public ControlFactory.CustomLabel lblChargesVAT
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtChargesVAT

        /// <summary>
        /// Gets the txtChargesVAT.
        /// </summary>
		public ControlFactory.DecimalTextBox txtChargesVAT
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spChargesCST

        /// <summary>
        /// Gets the spChargesCST.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spChargesCST
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblChargesCST

        /// <summary>
        /// Gets the lblChargesCST.
        /// </summary>
		public ControlFactory.CustomLabel lblChargesCST
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtChargesCST

        /// <summary>
        /// Gets the txtChargesCST.
        /// </summary>
		public ControlFactory.DecimalTextBox txtChargesCST
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spTotalCharges

        /// <summary>
        /// Gets the spTotalCharges.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spTotalCharges
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblTotalCharges

        /// <summary>
        /// Gets the lblTotalCharges.
        /// </summary>
		public ControlFactory.CustomLabel lblTotalCharges
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtTotalCharges

        /// <summary>
        /// Gets the txtTotalCharges.
        /// </summary>
		public ControlFactory.DecimalTextBox txtTotalCharges
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spDeductions

        /// <summary>
        /// Gets the spDeductions.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spDeductions
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblDeductions

        /// <summary>
        /// Gets the lblDeductions.
        /// </summary>
		public ControlFactory.CustomLabel lblDeductions
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtDeductions

        /// <summary>
        /// Gets the txtDeductions.
        /// </summary>
		public ControlFactory.DecimalTextBox txtDeductions
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBillDiscRate

        /// <summary>
        /// Gets the spBillDiscRate.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBillDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBillDiscRate

        /// <summary>
        /// Gets the lblBillDiscRate.
        /// </summary>
		public ControlFactory.CustomLabel lblBillDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtBillDiscRate

        /// <summary>
        /// Gets the txtBillDiscRate.
        /// </summary>
		public ControlFactory.DecimalTextBox txtBillDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBillDisc

        /// <summary>
        /// Gets the spBillDisc.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBillDisc
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBillDisc

        /// <summary>
        /// Gets the lblBillDisc.
        /// </summary>
		public ControlFactory.CustomLabel lblBillDisc
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtBillDisc

        /// <summary>
        /// Gets the txtBillDisc.
        /// </summary>
		public ControlFactory.DecimalTextBox txtBillDisc
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spRoundoffType

        /// <summary>
        /// Gets the spRoundoffType.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spRoundoffType
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblRoundoffType

        /// <summary>
        /// Gets the lblRoundoffType.
        /// </summary>
		public ControlFactory.CustomLabel lblRoundoffType
		{
			get;
			set;
        }

        #endregion
		
        #region CustomComboBox comboRoundoffType

        /// <summary>
        /// Gets the comboRoundoffType.
        /// </summary>
		public ControlFactory.CustomComboBox comboRoundoffType
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spRoundoff

        /// <summary>
        /// Gets the spRoundoff.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spRoundoff
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblRoundoff

        /// <summary>
        /// Gets the lblRoundoff.
        /// </summary>
		public ControlFactory.CustomLabel lblRoundoff
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBoxWithNegativeValue txtRoundoff

        /// <summary>
        /// Gets the txtRoundoff.
        /// </summary>
		public ControlFactory.DecimalTextBoxWithNegativeValue txtRoundoff
		{
			// This is the only summary box of type DecimalTextBoxWithNegativeValue; every other
			// summary amount uses DecimalTextBox. A round-off value can be below zero while the
			// other totals use the plain decimal box.
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBillValue

        /// <summary>
        /// Gets the spBillValue.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBillValue
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBillValue

        /// <summary>
        /// Gets the lblBillValue.
        /// </summary>
		public ControlFactory.CustomLabel lblBillValue
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtBillValue

        /// <summary>
        /// Gets the txtBillValue.
        /// </summary>
		public ControlFactory.DecimalTextBox txtBillValue
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spICValue

        /// <summary>
        /// Gets the spICValue.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spICValue
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblICValue

        /// <summary>
        /// Gets the lblICValue.
        /// </summary>
		public ControlFactory.CustomLabel lblICValue
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtICValue

        /// <summary>
        /// Gets the txtICValue.
        /// </summary>
		public ControlFactory.DecimalTextBox txtICValue
		{
			get;
			set;
        }

        #endregion

        #region HorizontalStackPanel spTotalBillValue

        /// <summary>
        /// Gets the spTotalBillValue.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spTotalBillValue
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblTotalBillValue

        /// <summary>
        /// Gets the lblTotalBillValue.
        /// </summary>
		public ControlFactory.CustomLabel lblTotalBillValue
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtTotalBillValue

        /// <summary>
        /// Gets the txtTotalBillValue.
        /// </summary>
		public ControlFactory.DecimalTextBox txtTotalBillValue
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spAdjusted

        /// <summary>
        /// Gets the spAdjusted.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spAdjusted
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblAdjusted

        /// <summary>
        /// Gets the lblAdjusted.
        /// </summary>
		public ControlFactory.CustomLabel lblAdjusted
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtAdjusted

        /// <summary>
        /// Gets the txtAdjusted.
        /// </summary>
		public ControlFactory.DecimalTextBox txtAdjusted
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spPayments

        /// <summary>
        /// Gets the spPayments.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spPayments
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblPayments

        /// <summary>
        /// Gets the lblPayments.
        /// </summary>
		public ControlFactory.CustomLabel lblPayments
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtPayments

        /// <summary>
        /// Gets the txtPayments.
        /// </summary>
		public ControlFactory.DecimalTextBox txtPayments
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spBalance

        /// <summary>
        /// Gets the spBalance.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spBalance
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblBalance

        /// <summary>
        /// Gets the lblBalance.
        /// </summary>
		public ControlFactory.CustomLabel lblBalance
		{
			get;
			set;
        }

        #endregion
		
        #region DecimalTextBox txtBalance

        /// <summary>
        /// Gets the txtBalance.
        /// </summary>
		public ControlFactory.DecimalTextBox txtBalance
		{
			get;
			set;
        }

        #endregion

        #region CustomGroupBox gbSerialNo

        /// <summary>
        /// Gets the gbSerialNo.
        /// </summary>
		public ControlFactory.CustomGroupBox gbSerialNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomScrollViewer svheaderSerialNo

        /// <summary>
        /// Gets the svheaderSerialNo.
        /// </summary>
		public ControlFactory.CustomScrollViewer svheaderSerialNo
		{
			get;
			set;
        }

        #endregion
		
        #region VerticalWrapPanel wpSerialNo

        /// <summary>
        /// Gets the wpSerialNo.
        /// </summary>
		public ControlFactory.VerticalWrapPanel wpSerialNo
		{
			get;
			set;
        }

        #endregion
		
        #region HorizontalStackPanel spSerialNo

        /// <summary>
        /// Gets the spSerialNo.
        /// </summary>
		public ControlFactory.HorizontalStackPanel spSerialNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomLabel lblSerialNo

        /// <summary>
        /// Gets the lblSerialNo.
        /// </summary>
		public ControlFactory.CustomLabel lblSerialNo
		{
			get;
			set;
        }

        #endregion
		
        #region CustomTextBox txtSerialNo

        /// <summary>
        /// Gets the txtSerialNo.
        /// </summary>
		public ControlFactory.CustomTextBox txtSerialNo
		{
			// Keys here go to txtBarcode_KeyDown, not the shared header handler.
			get;
			set;
        }

        #endregion
		
        #region CustomScrollViewer svDataGrid

        /// <summary>
        /// Gets the svDataGrid.
        /// </summary>
		public ControlFactory.CustomScrollViewer svDataGrid
		{
			get;
			set;
        }

        #endregion
		
        #region CustomGrid bodyGrid

        /// <summary>
        /// Gets the bodyGrid.
        /// </summary>
		public ControlFactory.CustomGrid bodyGrid
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGrid dgBody

        /// <summary>
        /// Gets the dgBody.
        /// </summary>
		public ControlFactory.EntryDataGrid dgBody
		{
			// Body entry grid. Its columns are declared below, followed by a footer grid whose
			// columns repeat the body's names with an Ftr part.
			get;
			// The body columns mix read-only and editable types. Qty, FreeQty, Rate, MRP, PRate,
			// ProfitPerc, SalesRate, DiscRate, Disc, AddlDiscRate, AddlDisc, the executive combo,
			// LineInfo and Narration1 use editable column types. The rest use ReadOnly column
			// types and only display values.
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgtmpProductAlias

        /// <summary>
        /// Gets the dgtmpProductAlias.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgtmpProductAlias
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgtmpProduct

        /// <summary>
        /// Gets the dgtmpProduct.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgtmpProduct
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgtcImage

        /// <summary>
        /// Gets the dgtcImage.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgtcImage
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcCode

        /// <summary>
        /// Gets the dgtcCode.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcCode
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcDescription

        /// <summary>
        /// Gets the dgtcDescription.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcDescription
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyQtyColumn dgtcBalance

        /// <summary>
        /// Gets the dgtcBalance.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcBalance
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcGroup

        /// <summary>
        /// Gets the dgtcGroup.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcGroup
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcWeight

        /// <summary>
        /// Gets the dgtcWeight.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcWeight
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcBrand

        /// <summary>
        /// Gets the dgtcBrand.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcBrand
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcCategory

        /// <summary>
        /// Gets the dgtcCategory.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcCategory
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcSubCategory

        /// <summary>
        /// Gets the dgtcSubCategory.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcSubCategory
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcType

        /// <summary>
        /// Gets the dgtcType.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcType
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcSubType

        /// <summary>
        /// Gets the dgtcSubType.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcSubType
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcStyle

        /// <summary>
        /// Gets the dgtcStyle.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcStyle
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcVariant

        /// <summary>
        /// Gets the dgtcVariant.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcVariant
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgtmpSizeSet

        /// <summary>
        /// Gets the dgtmpSizeSet.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgtmpSizeSet
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgtcHistory

        /// <summary>
        /// Gets the dgtcHistory.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgtcHistory
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgtmpColor

        /// <summary>
        /// Gets the dgtmpColor.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgtmpColor
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTemplateColumn dgSize

        /// <summary>
        /// Gets the dgSize.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgSize
		{
			get;
			set;
        }

        #endregion
		

        #region EntryDataGridTemplateColumn dgPurchaseAcc

        /// <summary>
        /// Gets the dgPurchaseAcc.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgPurchaseAcc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcPendingVNo

        /// <summary>
        /// Gets the dgtcPendingVNo.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingVNo
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcPendingDate

        /// <summary>
        /// Gets the dgtcPendingDate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingDate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo

        /// <summary>
        /// Gets the dgtcPendingRefBillNo.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate

        /// <summary>
        /// Gets the dgtcPendingRefBillDate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyQtyColumn dgtcPendingQty

        /// <summary>
        /// Gets the dgtcPendingQty.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcPendingQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty

        /// <summary>
        /// Gets the dgtcPendingBalanceQty.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridTemplateColumn dgUnit

        /// <summary>
        /// Gets the dgUnit.
        /// </summary>
		public ControlFactory.EntryDataGridTemplateColumn dgUnit
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyQtyColumn dgtcCF

        /// <summary>
        /// Gets the dgtcCF.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcCF
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridQtyColumn dgtcQty

        /// <summary>
        /// Gets the dgtcQty.
        /// </summary>
		public ControlFactory.EntryDataGridQtyColumn dgtcQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyQtyColumn dgtcQtyInBase

        /// <summary>
        /// Gets the dgtcQtyInBase.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcQtyInBase
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyTextColumn dgtcFreeUnit

        /// <summary>
        /// Gets the dgtcFreeUnit.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyTextColumn dgtcFreeUnit
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyQtyColumn dgtcFreeCF

        /// <summary>
        /// Gets the dgtcFreeCF.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyQtyColumn dgtcFreeCF
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridQtyColumn dgtcFreeQty

        /// <summary>
        /// Gets the dgtcFreeQty.
        /// </summary>
		public ControlFactory.EntryDataGridQtyColumn dgtcFreeQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcTotalWeight

        /// <summary>
        /// Gets the dgtcTotalWeight.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcTotalWeight
		{
			get;
			set;
        }

        #endregion
		

        #region EntryDataGridRateColumn dgtcRate
        
        /// <summary>
        /// Gets the dgtcRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcMRP

        /// <summary>
        /// Gets the dgtcMRP.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcMRP
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcMRPAmount

        /// <summary>
        /// Gets the dgtcMRPAmount.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcMRPAmount
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcInclRate

        /// <summary>
        /// Gets the dgtcInclRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcInclRate
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridRateColumn dgtcPRate
 
        /// <summary>
        /// Gets the dgtcPRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcPRate
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridRateColumn dgtcProfitPerc

        /// <summary>
        /// Gets the dgtcProfitPerc.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcProfitPerc
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridRateColumn dgtcSalesRate

        /// <summary>
        /// Gets the dgtcSalesRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcSalesRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyRateColumn dgtcSalesRateInCC

        /// <summary>
        /// Gets the dgtcSalesRateInCC.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyRateColumn dgtcSalesRateInCC
		{
			get;
			set;
        }

        #endregion
		

        #region EntryDataGridReadOnlyAmountColumn dgtcGross

        /// <summary>
        /// Gets the dgtcGross.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGross
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcInclGross

        /// <summary>
        /// Gets the dgtcInclGross.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcInclGross
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcGrossInCC

        /// <summary>
        /// Gets the dgtcGrossInCC.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGrossInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridPercentageColumn dgtcDiscRate

        /// <summary>
        /// Gets the dgtcDiscRate.
        /// </summary>
		public ControlFactory.EntryDataGridPercentageColumn dgtcDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcDisc

        /// <summary>
        /// Gets the dgtcDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcInclDisc

        /// <summary>
        /// Gets the dgtcInclDisc.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcInclDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcDiscInCC

        /// <summary>
        /// Gets the dgtcDiscInCC.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcDiscInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcAddlDiscBase

        /// <summary>
        /// Gets the dgtcAddlDiscBase.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcAddlDiscBase
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcInclAddlDiscBase

        /// <summary>
        /// Gets the dgtcInclAddlDiscBase.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcInclAddlDiscBase
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridPercentageColumn dgtcAddlDiscRate

        /// <summary>
        /// Gets the dgtcAddlDiscRate.
        /// </summary>
        public ControlFactory.EntryDataGridPercentageColumn dgtcAddlDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcAddlDisc

        /// <summary>
        /// Gets the dgtcAddlDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcAddlDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcInclAddlDisc

        /// <summary>
        /// Gets the dgtcInclAddlDisc.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcInclAddlDisc
		{
			get;
			set;
        }

        #endregion		

        #region EntryDataGridReadOnlyAmountColumn dgtcTotalDisc

        /// <summary>
        /// Gets the dgtcTotalDisc.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcTotalDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcInclTotalDisc

        /// <summary>
        /// Gets the dgtcInclTotalDisc.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcInclTotalDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc

        /// <summary>
        /// Gets the dgtcGrossMinusDisc.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcAssVal

        /// <summary>
        /// Gets the dgtcAssVal.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcAssVal
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyRateColumn dgtcBEDRate

        /// <summary>
        /// Gets the dgtcBEDRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyRateColumn dgtcBEDRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcBED

        /// <summary>
        /// Gets the dgtcBED.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcBED
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcSTRate

        /// <summary>
        /// Gets the dgtcSTRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSTRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcST

        /// <summary>
        /// Gets the dgtcST.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcST
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcEdCessRate

        /// <summary>
        /// Gets the dgtcEdCessRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcEdCessRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcEdCess

        /// <summary>
        /// Gets the dgtcEdCess.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcEdCess
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate

        /// <summary>
        /// Gets the dgtcSHEdCessRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcSHEdCess

        /// <summary>
        /// Gets the dgtcSHEdCess.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcSHEdCess
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyRateColumn dgtcVATRate

        /// <summary>
        /// Gets the dgtcVATRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyRateColumn dgtcVATRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcVAT

        /// <summary>
        /// Gets the dgtcVAT.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcVAT
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcVATInCC

        /// <summary>
        /// Gets the dgtcVATInCC.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcVATInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyRateColumn dgtcCSTRate

        /// <summary>
        /// Gets the dgtcCSTRate.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyRateColumn dgtcCSTRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcCST

        /// <summary>
        /// Gets the dgtcCST.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcCST
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridReadOnlyAmountColumn dgtcNet
        
        /// <summary>
        /// Gets the dgtcNet.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcNet
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridReadOnlyAmountColumn dgtcNetInCC

        /// <summary>
        /// Gets the dgtcNetInCC.
        /// </summary>
		public ControlFactory.EntryDataGridReadOnlyAmountColumn dgtcNetInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridComboBoxColumn dgComboExecutive

        /// <summary>
        /// Gets the dgComboExecutive.
        /// </summary>
		public ControlFactory.EntryDataGridComboBoxColumn dgComboExecutive
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcLineInfo

        /// <summary>
        /// Gets the dgtcLineInfo.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcLineInfo
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridTextColumn dgtcNarration1

        /// <summary>
        /// Gets the dgtcNarration1.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcNarration1
		{
			get;
			set;
        }

        #endregion
		
        #region EntryFooterDataGrid dgFooter

        /// <summary>
        /// Gets the dgFooter.
        /// </summary>
		public ControlFactory.EntryFooterDataGrid dgFooter
		{
			// Footer grid. Its columns are declared in the same order as the body columns, each
			// named with Ftr.
			get;
			// Several footer columns use a different type from their body column, such as text
			// columns for the image, unit and executive columns. Changing a body column's type
			// does not change its footer partner.
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrProductAlias

        /// <summary>
        /// Gets the dgtcFtrProductAlias.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrProductAlias
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtmpFtrProduct

        /// <summary>
        /// Gets the dgtmpFtrProduct.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtmpFtrProduct
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrImage

        /// <summary>
        /// Gets the dgtcFtrImage.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrImage
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrCode

        /// <summary>
        /// Gets the dgtcFtrCode.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrCode
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrDescription

        /// <summary>
        /// Gets the dgtcFtrDescription.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrDescription
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrBalance

        /// <summary>
        /// Gets the dgtcFtrBalance.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrBalance
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrGroup

        /// <summary>
        /// Gets the dgtcFtrGroup.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrGroup
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrWeight

        /// <summary>
        /// Gets the dgtcFtrWeight.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrWeight
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrBrand

        /// <summary>
        /// Gets the dgtcFtrBrand.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrBrand
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrCategory

        /// <summary>
        /// Gets the dgtcFtrCategory.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrCategory
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrSubCategory

        /// <summary>
        /// Gets the dgtcFtrSubCategory.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrSubCategory
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrType

        /// <summary>
        /// Gets the dgtcFtrType.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrType
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrSubType

        /// <summary>
        /// Gets the dgtcFtrSubType.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrSubType
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrStyle

        /// <summary>
        /// Gets the dgtcFtrStyle.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrStyle
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrVariant

        /// <summary>
        /// Gets the dgtcFtrVariant.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrVariant
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrSizeSet

        /// <summary>
        /// Gets the dgtcFtrSizeSet.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrSizeSet
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrHistory

        /// <summary>
        /// Gets the dgtcFtrHistory.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrHistory
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrColor

        /// <summary>
        /// Gets the dgtcFtrColor.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrColor
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrSize

        /// <summary>
        /// Gets the dgtcFtrSize.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrSize
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtmpFtrPurchaseAcc

        /// <summary>
        /// Gets the dgtmpFtrPurchaseAcc.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtmpFtrPurchaseAcc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrPendingVNo

        /// <summary>
        /// Gets the dgtcFtrPendingVNo.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrPendingVNo
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrPendingDate

        /// <summary>
        /// Gets the dgtcFtrPendingDate.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrPendingDate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrPendingRefBillNo

        /// <summary>
        /// Gets the dgtcFtrPendingRefBillNo.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrPendingRefBillNo
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrPendingRefBillDate

        /// <summary>
        /// Gets the dgtcFtrPendingRefBillDate.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrPendingRefBillDate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrPendingQty

        /// <summary>
        /// Gets the dgtcFtrPendingQty.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrPendingQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrPendingBalanceQty

        /// <summary>
        /// Gets the dgtcFtrPendingBalanceQty.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrPendingBalanceQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtmpFtrUnit

        /// <summary>
        /// Gets the dgtmpFtrUnit.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtmpFtrUnit
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrCF

        /// <summary>
        /// Gets the dgtcFtrCF.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrCF
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridQtyColumn dgtcFtrQty

        /// <summary>
        /// Gets the dgtcFtrQty.
        /// </summary>
		public ControlFactory.EntryDataGridQtyColumn dgtcFtrQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridQtyColumn dgtcFtrQtyInBase

        /// <summary>
        /// Gets the dgtcFtrQtyInBase.
        /// </summary>
		public ControlFactory.EntryDataGridQtyColumn dgtcFtrQtyInBase
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrFreeUnit

        /// <summary>
        /// Gets the dgtcFtrFreeUnit.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrFreeUnit
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrFreeCF

        /// <summary>
        /// Gets the dgtcFtrFreeCF.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrFreeCF
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridQtyColumn dgtcFtrFreeQty

        /// <summary>
        /// Gets the dgtcFtrFreeQty.
        /// </summary>
		public ControlFactory.EntryDataGridQtyColumn dgtcFtrFreeQty
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrTotalWeight

        /// <summary>
        /// Gets the dgtcFtrTotalWeight.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrTotalWeight
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrRate

        /// <summary>
        /// Gets the dgtcFtrRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrMRP

        /// <summary>
        /// Gets the dgtcFtrMRP.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrMRP
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrMRPAmount

        /// <summary>
        /// Gets the dgtcFtrMRPAmount.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrMRPAmount
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridTextColumn dgtcFtrInclRate

        /// <summary>
        /// Gets the dgtcFtrInclRate.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrInclRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrPRate

        /// <summary>
        /// Gets the dgtcFtrPRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrPRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrProfitPerc

        /// <summary>
        /// Gets the dgtcFtrProfitPerc.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrProfitPerc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrSRate

        /// <summary>
        /// Gets the dgtcFtrSRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrSRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrSRateInCC

        /// <summary>
        /// Gets the dgtcFtrSRateInCC.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrSRateInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrGross

        /// <summary>
        /// Gets the dgtcFtrGross.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrGross
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrInclGross

        /// <summary>
        /// Gets the dgtcFtrInclGross.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrInclGross
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrGrossInCC

        /// <summary>
        /// Gets the dgtcFtrGrossInCC.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrGrossInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrDiscRate

        /// <summary>
        /// Gets the dgtcFtrDiscRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrDisc

        /// <summary>
        /// Gets the dgtcFtrDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrInclDisc

        /// <summary>
        /// Gets the dgtcFtrInclDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrInclDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrDiscInCC

        /// <summary>
        /// Gets the dgtcFtrDiscInCC.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrDiscInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrAddlDiscBase

        /// <summary>
        /// Gets the dgtcFtrAddlDiscBase.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrAddlDiscBase
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrInclAddlDiscBase

        /// <summary>
        /// Gets the dgtcFtrInclAddlDiscBase.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrInclAddlDiscBase
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrAddlDiscRate

        /// <summary>
        /// Gets the dgtcFtrAddlDiscRate.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrAddlDiscRate
		{
			// This footer column uses an amount column type, while its body column
			// dgtcAddlDiscRate uses a percentage column type.
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrAddlDisc

        /// <summary>
        /// Gets the dgtcFtrAddlDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrAddlDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrInclAddlDisc

        /// <summary>
        /// Gets the dgtcFtrInclAddlDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrInclAddlDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrTotalDisc

        /// <summary>
        /// Gets the dgtcFtrTotalDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrTotalDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrInclTotalDisc

        /// <summary>
        /// Gets the dgtcFtrInclTotalDisc.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrInclTotalDisc
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrGMD

        /// <summary>
        /// Gets the dgtcFtrGMD.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrGMD
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrAssVal

        /// <summary>
        /// Gets the dgtcFtrAssVal.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrAssVal
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrBEDRate

        /// <summary>
        /// Gets the dgtcFtrBEDRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrBEDRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrBED

        /// <summary>
        /// Gets the dgtcFtrBED.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrBED
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrSTRate

        /// <summary>
        /// Gets the dgtcFtrSTRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrSTRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrST

        /// <summary>
        /// Gets the dgtcFtrST.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrST
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrEdCessRate

        /// <summary>
        /// Gets the dgtcFtrEdCessRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrEdCessRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrEdCess

        /// <summary>
        /// Gets the dgtcFtrEdCess.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrEdCess
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrSHEdCessRate

        /// <summary>
        /// Gets the dgtcFtrSHEdCessRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrSHEdCessRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrSHEdCess

        /// <summary>
        /// Gets the dgtcFtrSHEdCess.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrSHEdCess
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrVATRate

        /// <summary>
        /// Gets the dgtcFtrVATRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrVATRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrVAT

        /// <summary>
        /// Gets the dgtcFtrVAT.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrVAT
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrVATInCC

        /// <summary>
        /// Gets the dgtcFtrVATInCC.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrVATInCC
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridRateColumn dgtcFtrCSTRate

        /// <summary>
        /// Gets the dgtcFtrCSTRate.
        /// </summary>
		public ControlFactory.EntryDataGridRateColumn dgtcFtrCSTRate
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrCST

        /// <summary>
        /// Gets the dgtcFtrCST.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrCST
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrNet

        /// <summary>
        /// Gets the dgtcFtrNet.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrNet
		{
			get;
			set;
        }

        #endregion
		
        #region EntryDataGridAmountColumn dgtcFtrNetInCC

        /// <summary>
        /// Gets the dgtcFtrNetInCC.
        /// </summary>
		public ControlFactory.EntryDataGridAmountColumn dgtcFtrNetInCC
		{
			get;
			set;
        }

        #endregion
		

        #region EntryDataGridTextColumn dgtmpFtrExecutive
        
        /// <summary>
        /// Gets the dgtmpFtrExecutive.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtmpFtrExecutive
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridTextColumn dgtcFtrLineInfo

        /// <summary>
        /// Gets the dgtcFtrLineInfo.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrLineInfo
		{
			get;
			set;
        }

        #endregion

        #region EntryDataGridTextColumn dgtcFtrNarration1

        /// <summary>
        /// Gets the dgtcFtrNarration1.
        /// </summary>
		public ControlFactory.EntryDataGridTextColumn dgtcFtrNarration1
		{
			get;
			set;
        }

        #endregion

        #region WrapPanel wpCustomRunBinding

        /// <summary>
        /// Gets the wpCustomRunBinding.
        /// </summary>
		public WrapPanel wpCustomRunBinding
		{
			// Panel kept as an element property alongside the star labels declared after it.
			get;
			set;
        }

        #endregion

        #region Label starProductAlias

        /// <summary>
        /// Gets the starProductAlias.
        /// </summary>
		public Label starProductAlias
		{
			// The star labels from here on are named after body columns such as Rate, Disc, VAT
			// and Net. Each is a plain Label property assigned like the other elements.
			get;
			set;
        }

        #endregion

		#region Label starPartNo2

        /// <summary>
        /// Gets the starPartNo2.
        /// </summary>
		public Label starPartNo2
		{
			get;
			set;
        }

        #endregion
		
        #region Label starConsignmentNo

        /// <summary>
        /// Gets the starConsignmentNo.
        /// </summary>
		public Label starConsignmentNo
		{
			get;
			set;
        }

        #endregion
		
		#region Label starBrand

        /// <summary>
        /// Gets the starBrand.
        /// </summary>
		public Label starBrand
		{
			get;
			set;
        }

        #endregion
		
        #region Label starCategory

        /// <summary>
        /// Gets the starCategory.
        /// </summary>
		public Label starCategory
		{
			get;
			set;
        }

        #endregion
		
		 #region Label starSubCategory

        /// <summary>
        /// Gets the starSubCategory.
        /// </summary>
		public Label starSubCategory
		{
			get;
			set;
        }

        #endregion
		
        #region Label starColor

        /// <summary>
        /// Gets the starColor.
        /// </summary>
		public Label starColor
		{
			get;
			set;
        }

        #endregion
		
		 #region Label starSize

        /// <summary>
        /// Gets the starSize.
        /// </summary>
		public Label starSize
		{
			get;
			set;
        }

        #endregion

        #region Label starManualBarcode

        /// <summary>
        /// Gets the starManualBarcode.
        /// </summary>
		public Label starManualBarcode
		{
			get;
			set;
        }

        #endregion
		
        #region Label starIsUnique

        /// <summary>
        /// Gets the starIsUnique.
        /// </summary>
		public Label starIsUnique
		{
			get;
			set;
        }

        #endregion
		
        #region Label starRate

        /// <summary>
        /// Gets the starRate.
        /// </summary>
		public Label starRate
		{
			get;
			set;
        }

        #endregion
		
        #region Label starMRP

        /// <summary>
        /// Gets the starMRP.
        /// </summary>
		public Label starMRP
		{
			get;
			set;
        }

		#endregion
		
        #region Label starMRPAmount

        /// <summary>
        /// Gets the starMRPAmount.
        /// </summary>
		public Label starMRPAmount
		{
			get;
			set;
        }

        #endregion

        #region Label starGross

        /// <summary>
        /// Gets the starGross.
        /// </summary>
		public Label starGross
		{
			get;
			set;
        }

        #endregion
		
        #region Label starGrossInCC

        /// <summary>
        /// Gets the starGrossInCC.
        /// </summary>
		public Label starGrossInCC
		{
			get;
			set;
        }

        #endregion
		
        #region Label starDiscRate

        /// <summary>
        /// Gets the starDiscRate.
        /// </summary>
		public Label starDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region Label starDisc

        /// <summary>
        /// Gets the starDisc.
        /// </summary>
		public Label starDisc
		{
			get;
			set;
        }

        #endregion
		
        #region Label starDiscInCC

        /// <summary>
        /// Gets the starDiscInCC.
        /// </summary>
		public Label starDiscInCC
		{
			get;
			set;
        }

        #endregion
		
        #region Label starAddlDiscRate

        /// <summary>
        /// Gets the starAddlDiscRate.
        /// </summary>
		public Label starAddlDiscRate
		{
			get;
			set;
        }

        #endregion
		
        #region Label starAddlDisc

        /// <summary>
        /// Gets the starAddlDisc.
        /// </summary>
		public Label starAddlDisc
		{
			get;
			set;
        }

        #endregion
		
        #region Label starVATRate

        /// <summary>
        /// Gets the starVATRate.
        /// </summary>
		public Label starVATRate
		{
			get;
			set;
        }

        #endregion
		
        #region Label starVAT

        /// <summary>
        /// Gets the starVAT.
        /// </summary>
		public Label starVAT
		{
			get;
			set;
        }

        #endregion
		
        #region Label starVATInCC

        /// <summary>
        /// Gets the starVATInCC.
        /// </summary>
		public Label starVATInCC
		{
			get;
			set;
        }

        #endregion
		
        #region Label starCSTRate

        /// <summary>
        /// Gets the starCSTRate.
        /// </summary>
		public Label starCSTRate
		{
			get;
			set;
        }

        #endregion
		
        #region Label starCST

        /// <summary>
        /// Gets the starCST.
        /// </summary>
		public Label starCST
		{
			get;
			set;
        }

        #endregion
		
		#region Label starNet

        /// <summary>
        /// Gets the starNet.
        /// </summary>
		public Label starNet
		{
			get;
			set;
        }

        #endregion
		
        #region Label starNetInCC

        /// <summary>
        /// Gets the starNetInCC.
        /// </summary>
		public Label starNetInCC
		{
			get;
			set;
        }

        #endregion
		
        #region Label starExecutive

        /// <summary>
        /// Gets the starExecutive.
        /// </summary>
		public Label starExecutive
		{
			get;
			set;
        }

        #endregion

        #region Label starLineInfo

        /// <summary>
        /// Gets the starLineInfo.
        /// </summary>
		public Label starLineInfo
		{
			get;
			set;
        }

        #endregion

        #endregion XAML Elements
	}
}
