/*
 * Holds references to the jewellery purchase voucher screen's controls and wires their events in
 * one place. The fields fall into groups: the top-level layout and action buttons, the header
 * group box of voucher details, the summary group box of totals, the serial number entry strip,
 * the line-item body grid with its footer grid, and a panel of star labels.
 * AttachLayoutEventHandlers is the only method here, and the handlers it subscribes belong to the
 * other parts of this partial class. Every control it touches must already be set before it runs,
 * or the first dereference of a null field throws NullReferenceException.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;

using TalleTor;
using TalleTor.Rules;
using ZendaVan;
using FensaLia;
using ValdaVio;

using BrivaVio;

using PrivoLia;

using GarlaRex.ControlFactory;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewelleryPurchaseVoucherUC.xaml
    /// </summary>
    public partial class JewelleryPurchaseVoucherUC : UserControl, ITransaction
    {
        /// <summary>
        /// Top-level layout: mainGridPanel with two row definitions, a wrap panel with a label, and
        /// the checkboxes and buttons whose events AttachLayoutEventHandlers wires. All these
        /// fields are internal, so other types in the same assembly can reach the controls as well
        /// as this class.
        /// </summary>
        internal CustomGrid mainGridPanel;
        internal System.Windows.Controls.RowDefinition hrd;
        internal System.Windows.Controls.RowDefinition brd;
        internal System.Windows.Controls.WrapPanel wpVoucherDisplay;
        internal System.Windows.Controls.Label lblEmpty;
        internal System.Windows.Controls.CheckBox chbxInclusive;
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        internal CustomButton btnBarcode;
        internal System.Windows.Controls.CheckBox chbxImport;
        internal CustomButton btnGSF;
        internal CustomButton btnBrowse;

        /// <summary>
        /// Header section. Most entries follow one pattern: an spX horizontal stack panel, an lblX
        /// caption and the input control for the same field, which is a combo, text box, date
        /// picker or decimal box. Keep all three names in step when adding a field.
        /// spChargesDeductions, spPay, spBillsAdjustment, spInclusive, spBarcode and spImport have
        /// only a label in this group. The buttons and checkboxes with matching names are declared
        /// in the top-level group above.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbJewelleryPurchase;
        internal CustomScrollViewer svJewelleryPurchaseVoucher;
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal TransDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        internal CustomComboBox comboBranch;
        internal HorizontalStackPanel spCurrency;
        internal CustomLabel lblCurrency;
        internal CustomComboBox comboCurrency;
        internal HorizontalStackPanel spExchangeRateType;
        internal CustomLabel lblExchangeRateType;
        internal CustomComboBox comboExchangeRateType;
        internal HorizontalStackPanel spExchangeRate;
        internal CustomLabel lblExchangeRate;
        internal DecimalTextBox txtExchangeRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        internal CustomPartyComboBox comboParty;
        internal HorizontalStackPanel spPartyBalance;
        internal CustomLabel lblPartyBalance;
        internal CustomTextBox txtPartyBalance;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spBarcodePolicy;
        internal CustomLabel lblBarcodePolicy;
        internal CustomComboBox comboBarcodePolicy;
        internal HorizontalStackPanel spAgent;
        internal CustomLabel lblAgent;
        internal CustomComboBox comboAgent;
        internal HorizontalStackPanel spTransporter;
        internal CustomLabel lblTransporter;
        internal CustomComboBox comboTransporter;
        internal HorizontalStackPanel spVoucherType;
        internal CustomLabel lblVoucherType;
        internal CustomComboBox comboVoucherType;
        internal HorizontalStackPanel spExecutive;
        internal CustomLabel lblExecutive;
        internal CustomComboBox comboExecutive;
        internal HorizontalStackPanel spCostCentre;
        internal CustomLabel lblCostCentre;
        internal CustomComboBox comboCostCentre;
        internal HorizontalStackPanel spRefBillNo;
        internal CustomLabel lblRefBillNo;
        internal CustomTextBox txtRefBillNo;
        internal HorizontalStackPanel spRefBillDate;
        internal CustomLabel lblRefBillDate;
        internal TransDatePicker dpRefBillDate;
        internal HorizontalStackPanel spLRNo;
        internal CustomLabel lblLRNo;
        internal CustomTextBox txtLRNo;
        internal HorizontalStackPanel spLRDate;
        internal CustomLabel lblLRDate;
        internal TransDatePicker dpLRDate;
        internal HorizontalStackPanel spBroker;
        internal CustomLabel lblBroker;
        internal CustomTextBox txtBroker;
        internal HorizontalStackPanel spWaybill;
        internal CustomLabel lblWaybill;
        internal CustomTextBox txtWaybill;
        internal HorizontalStackPanel spVehicle;
        internal CustomLabel lblVehicle;
        internal CustomTextBox txtVehicle;
        internal HorizontalStackPanel spDriver;
        internal CustomLabel lblDriver;
        internal CustomTextBox txtDriver;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spBarcode;
        internal CustomLabel lblBarcode;
        internal HorizontalStackPanel spImport;
        internal CustomLabel lblImport;

        /// <summary>
        /// Summary totals section, with the same stack panel, label and value pattern. Nearly every
        /// value is a DecimalTextBox. txtRoundoff is the one DecimalTextBoxWithNegativeValue, so
        /// the round-off is the only summary value typed to accept a negative figure.
        /// comboRoundoffType is the one combo in this group.
        /// </summary>
        internal CustomGroupBox gbSummary;
        internal CustomScrollViewer svSummarySalesTransaction;
        internal VerticalWrapPanel wpSummary;
        internal HorizontalStackPanel spCharges;
        internal CustomLabel lblCharges;
        internal DecimalTextBox txtCharges;
        internal HorizontalStackPanel spChargesVAT;
        internal CustomLabel lblChargesVAT;
        internal DecimalTextBox txtChargesVAT;
        internal HorizontalStackPanel spChargesCST;
        internal CustomLabel lblChargesCST;
        internal DecimalTextBox txtChargesCST;
        internal HorizontalStackPanel spTotalCharges;
        internal CustomLabel lblTotalCharges;
        internal DecimalTextBox txtTotalCharges;
        internal HorizontalStackPanel spDeductions;
        internal CustomLabel lblDeductions;
        internal DecimalTextBox txtDeductions;
        internal HorizontalStackPanel spBillDiscRate;
        internal CustomLabel lblBillDiscRate;
        internal DecimalTextBox txtBillDiscRate;
        internal HorizontalStackPanel spBillDisc;
        internal CustomLabel lblBillDisc;
        internal DecimalTextBox txtBillDisc;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        internal DecimalTextBoxWithNegativeValue txtRoundoff;
        internal HorizontalStackPanel spBillValue;
        internal CustomLabel lblBillValue;
        internal DecimalTextBox txtBillValue;
        internal HorizontalStackPanel spTotalBillValue;
        internal CustomLabel lblTotalBillValue;
        internal DecimalTextBox txtTotalBillValue;
        internal HorizontalStackPanel spAdjusted;
        internal CustomLabel lblAdjusted;
        internal DecimalTextBox txtAdjusted;
        internal HorizontalStackPanel spPayments;
        internal CustomLabel lblPayments;
        internal DecimalTextBox txtPayments;
        internal HorizontalStackPanel spBalance;
        internal CustomLabel lblBalance;
        internal DecimalTextBox txtBalance;

        /// <summary>
        /// Serial number strip: txtSerialNo and comboWSProduct are separated by the lblor caption
        /// and followed by btnAdd. AttachLayoutEventHandlers gives each of the three its own
        /// handlers.
        /// </summary>
        internal CustomGroupBox gbSerialNo;
        internal CustomScrollViewer svheaderSerialNo;
        internal VerticalWrapPanel wpSerialNo;
        internal HorizontalStackPanel spSerialNo;
        internal CustomLabel lblSerialNo;
        internal CustomTextBox txtSerialNo;
        internal HorizontalStackPanel spOR;
        internal CustomLabel lblor;
        internal HorizontalStackPanel spWSProduct;
        internal CustomLabel lblWSProduct;
        internal CustomComboBox comboWSProduct;
        internal HorizontalStackPanel spAdd;
        internal CustomLabel lblAdd;
        internal CustomButton btnAdd;

        /// <summary>
        /// Body grid columns. Column types mark how each column behaves. Read-only types hold
        /// values such as dgtcGoldAmount and dgtcNet. Editable Qty and Amount types hold entries
        /// such as dgtcWeight and dgtcMakingCharges. Combo columns cover color, size, rack and
        /// executive. Template columns cover product, image, purchase account, unit, RMA and stone
        /// details. dgtcWastagePercentage is the only dependency percentage column.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridComboBoxColumn dgComboColor;
        internal EntryDataGridComboBoxColumn dgComboSize;
        internal EntryDataGridComboBoxColumn dgComboRack;
        internal EntryDataGridTemplateColumn dgPurchaseAcc;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridCheckBoxColumn dgckbManualBarcode;
        internal EntryDataGridCheckBoxColumn dgckbIsUnique;
        internal EntryDataGridTemplateColumn dgtmpRMA;
        internal EntryDataGridQtyColumn dgtcWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcGrossWeight;
        internal EntryDataGridQtyColumn dgtcGivenPercentage;
        internal EntryDataGridReadOnlyQtyColumn dgtcActualWeight;
        internal EntryDataGridAmountColumn dgtcGold;
        internal EntryDataGridReadOnlyAmountColumn dgtcGoldAmount;
        internal EntryDataGridDependencyPercentageColumn dgtcWastagePercentage;
        internal EntryDataGridQtyColumn dgtcWastageGrams;
        internal EntryDataGridReadOnlyAmountColumn dgtcWastageAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWastageAmount;
        internal EntryDataGridAmountColumn dgtcMakingCharges;
        internal EntryDataGridTemplateColumn dgtcStoneDetails;
        internal EntryDataGridQtyColumn dgtcStoneCarat;
        internal EntryDataGridReadOnlyQtyColumn dgtcStoneCF;
        internal EntryDataGridQtyColumn dgtcStoneWeight;
        internal EntryDataGridAmountColumn dgtcStoneCharges;
        internal EntryDataGridReadOnlyQtyColumn dgtcTotalProductWeight;
        internal EntryDataGridReadOnlyQtyColumn dgtcTotalWeight;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;

        /// <summary>
        /// Footer grid: there are 50 columns here and 50 in the body, and each footer column pairs
        /// with the body column at the same position through an Ftr name. For example, dgtcFtrQty
        /// sits under dgtcQty and dgtcFtrStoneCharge under dgtcStoneCharges. Text-type footer
        /// columns sit under non-numeric body columns. Qty and Amount types sit under quantities
        /// and amounts. The three tax rate columns use EntryDataGridRateColumn. A column added to
        /// or moved in the body needs its partner added or moved here to keep the pairing.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtcFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtcFtrRack;
        internal EntryDataGridTextColumn dgtcFtrPurchaseAcc;
        internal EntryDataGridTextColumn dgtcFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrManualBarcode;
        internal EntryDataGridTextColumn dgtcFtrIsUnique;
        internal EntryDataGridTextColumn dgtmpFtrRMA;
        internal EntryDataGridQtyColumn dgtcFtrWeight;
        internal EntryDataGridQtyColumn dgtcFtrGrossWeight;
        internal EntryDataGridQtyColumn dgtcFtrGivenPercentage;
        internal EntryDataGridQtyColumn dgtcFtrActualWeight;
        internal EntryDataGridAmountColumn dgtcFtrGold;
        internal EntryDataGridAmountColumn dgtcFtrGoldAmount;
        internal EntryDataGridAmountColumn dgtcFtrWastagePercentage;
        internal EntryDataGridQtyColumn dgtcFtrWastageGrams;
        internal EntryDataGridAmountColumn dgtcFtrWastageAmount;
        internal EntryDataGridAmountColumn dgtcFtrTotalWastageAmount;
        internal EntryDataGridAmountColumn dgtcFtrMakingCharges;
        internal EntryDataGridTextColumn dgtcFtrStoneDetails;
        internal EntryDataGridQtyColumn dgtcFtrStoneCarat;
        internal EntryDataGridQtyColumn dgtcFtrStoneCF;
        internal EntryDataGridQtyColumn dgtcFtrStoneWeight;
        internal EntryDataGridAmountColumn dgtcFtrStoneCharge;
        internal EntryDataGridQtyColumn dgtcFtrTotalProductWeight;
        internal EntryDataGridQtyColumn dgtcFtrTotalWeight;
        internal EntryDataGridAmountColumn dgtcFtrTotalAmount;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridTextColumn dgtcFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;

        /// <summary>
        /// wpCustomRunBinding and ten star labels. Eight labels share their names with body columns
        /// (VATRate, VAT, Net, Color, Size, LineInfo, Narration1, Narration5), and two share their
        /// names with header fields (Location, StorageBin).
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpCustomRunBinding;
        internal System.Windows.Controls.Label starVATRate;
        internal System.Windows.Controls.Label starVAT;
        internal System.Windows.Controls.Label starNet;
        internal System.Windows.Controls.Label starColor;
        internal System.Windows.Controls.Label starSize;
        internal System.Windows.Controls.Label starLocation;
        internal System.Windows.Controls.Label starLineInfo;
        internal System.Windows.Controls.Label starStorageBin;
        internal System.Windows.Controls.Label starNarration1;
        internal System.Windows.Controls.Label starNarration5;

        /// <summary>
        /// Subscribes the layout controls' events to handlers defined in the other parts of this
        /// partial class. Each call adds fresh subscriptions through += or AddHandler, and nothing
        /// here removes them. A second call on the same instance would therefore make every handler
        /// run twice per event, so run it once per instance, after all fields above are set.
        /// </summary>
        private void AttachLayoutEventHandlers()
        {
            // Each button click maps to a handler named after that button. All four buttons are
            // declared in the top-level group.
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnPay.Click += btnPay_Click;
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            btnBarcode.Click += btnBarcode_Click;
            // chbxImport gets separate handlers for Checked and Unchecked. Toggling it off raises
            // only Unchecked, so both subscriptions are needed to react in both directions.
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;

            // comboBranch handles typing and key presses only in the tunneling preview phase and
            // gets no bubbling KeyDown handler.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;

            // Keyboard.KeyDownEvent is the same routed event as KeyDown, so AddHandler without
            // handledEventsToo acts like KeyDown +=. PreviewKeyDown tunnels before KeyDown
            // bubbles. If comboParty_PreviewKeyDown marks a key handled, dpDate_KeyDown does not
            // run for that key. The same dpDate_KeyDown handles several controls below, so its
            // sender can be any of them.
            comboParty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            // comboParty also handles PreviewKeyUp, so it sees both the press and the release of a
            // key in the tunneling phase, before the elements inside the combo do.
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;

            // comboContraAccount gets the same three preview handlers as comboParty but not the
            // shared dpDate_KeyDown. Its bubbling key down therefore goes unhandled here.
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;

            // These four controls reuse dpDate_KeyDown on bubbling key down, the same way
            // comboParty does. A key that an inner element marks handled does not reach the
            // handler.
            comboTaxClass.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtLRNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // dpLRDate attaches dpDate_KeyDown to PreviewKeyUpEvent instead. For this control
            // alone the handler runs on key release, in the tunneling phase. Key up is a separate
            // event, so it still arrives when the key down was handled elsewhere.
            dpLRDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));

            // The serial number text box uses txtBarcode_KeyDown on bubbling key down. Keys
            // handled earlier by an inner element do not reach it.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));

            // comboWSProduct gets bubbling KeyDown plus PreviewTextInput, PreviewKeyDown and
            // PreviewKeyUp. As with comboParty, a key that comboWSProduct_PreviewKeyDown marks
            // handled does not reach comboWSProduct_KeyDown.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            // Loaded is raised again whenever the combo rejoins the visual tree, so
            // comboWSProduct_Loaded can run more than once for one instance.
            comboWSProduct.Loaded += comboWSProduct_Loaded;
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;

            // btnAdd click is wired last. Subscription order only matters among handlers on the
            // same event of the same control, not across different controls.
            btnAdd.Click += btnAdd_Click;
        }
    }
}
