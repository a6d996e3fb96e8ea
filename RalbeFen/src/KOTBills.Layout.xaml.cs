/*
 * Builds the whole visual tree of this user control in code and wires its events to handler
 * methods of the class, instead of loading markup. InitializeComponent lays out a three-row main
 * grid: a top strip of check boxes and buttons, a body, and a bottom row of action buttons. The
 * body's left column stacks a scrolling header form above a scrolling summary form. Its right
 * column holds a tab control with three tabs, each made of an entry grid, a footer grid and a wrap
 * panel of labels. Every field stays null until InitializeComponent runs, and the four static
 * helpers decide the order in which children, columns and rows are added.
 */
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalbeFen
{
    public partial class KOTBills : UserControl, ITransaction
    {
        /// <summary>
        /// Set to the control itself as the first step of InitializeComponent, and the Loaded
        /// handler is attached through it, so it is just another reference to this instance.
        /// </summary>
        internal KOTBills BillTransactionUC;

        /// <summary>
        /// Becomes the control's Content. Its three rows are filled by index: 0 holds
        /// wpVoucherDisplay, 1 holds headerGrid and 2 holds buttonsGrid.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// Auto-height row 0, so the voucher strip takes only the height its check boxes and
        /// buttons need.
        /// </summary>
        internal RowDefinition hrd;
        /// <summary>
        /// Star-height row 1, so headerGrid gets all the height the two auto rows leave over.
        /// </summary>
        internal RowDefinition brd;
        /// <summary>
        /// Auto-height row 2 for the footer action buttons.
        /// </summary>
        internal RowDefinition ftrrd;

        /// <summary>
        /// Top strip in row 0 holding one label, ten check boxes and two buttons, added in that
        /// order. Of these check boxes, only IsRoom, IsComplimentary, IsBillWiseSplit,
        /// IsItemWiseSplit and NoCharge get Checked and Unchecked handlers in InitializeComponent.
        /// </summary>
        internal WrapPanel wpVoucherDisplay;
        internal Label lbl;
        /// <summary>
        /// Lives in the top strip, while spInclusive in the header form gets only a label and no
        /// editor.
        /// </summary>
        internal CheckBox chbxInclusive;
        /// <summary>
        /// A different instance from chbxItemWiseST1, which sits in the header form's spItemWiseST
        /// panel. The two share nothing in this code.
        /// </summary>
        internal CheckBox chbxItemWiseST;
        internal CheckBox chbxIsRoom;
        internal CheckBox chbxIsComplimentary;
        internal CheckBox chbxIsBillWiseSplit;
        internal CheckBox chbxIsItemWiseSplit;
        internal CheckBox chbxIsCVST;
        internal CheckBox chbxNoCharge;
        internal CheckBox chbxIsCSTG;
        internal CheckBox chbxIsCGSC;
        /// <summary>
        /// Click goes to btnMerge_Click. spMerge in the header form holds only a label.
        /// </summary>
        internal CustomButton btnMerge;
        /// <summary>
        /// Click goes to btnCurrency_Click. spCurrency in the header form holds only a label.
        /// </summary>
        internal CustomButton btnCurrency;

        /// <summary>
        /// Placed in row 1 of mainGridPanel. It has two columns and two rows: row 0 is star height
        /// and row 1 is auto height.
        /// </summary>
        internal CustomGrid headerGrid;
        /// <summary>
        /// Auto-width column 0, sized to the wider of gbHeader and gbSummary, which both sit in it.
        /// </summary>
        internal ColumnDefinition cdHeader;
        /// <summary>
        /// Star-width column 1 holding svDataGrid, which spans both rows, so the tabs take all
        /// remaining width and full height.
        /// </summary>
        internal ColumnDefinition cdBody;

        /// <summary>
        /// Sits in row 0, column 0 of headerGrid. Because that row is star height, the header form
        /// gets the leftover vertical space and scrolls through svheaderSalesTransaction when its
        /// fields do not fit.
        /// </summary>
        internal CustomGroupBox gbHeader;
        internal CustomScrollViewer svheaderSalesTransaction;
        /// <summary>
        /// Each entry is a HorizontalStackPanel with a label, then an editor, then an optional
        /// button. Entries appear in the order of the AddPanel calls, so reordering those calls
        /// reorders the form.
        /// </summary>
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spSections;
        internal CustomLabel lblSections;
        internal CustomComboBox comboSections;
        internal HorizontalStackPanel spTableNo;
        internal CustomLabel lblTableNo;
        /// <summary>
        /// Receives PreviewTextInput, and KeyDown through AddHandler on Keyboard.KeyDownEvent, so
        /// it has two separate routes for keyboard input.
        /// </summary>
        internal CustomComboBox comboTableNo;
        /// <summary>
        /// btnTableGet, btnGet and btnNSGet all subscribe the same btnGet_Click handler. The
        /// event's sender is the only thing that tells the three apart.
        /// </summary>
        internal CustomButton btnTableGet;
        internal HorizontalStackPanel spSplit;
        internal CustomLabel lblSplit;
        internal CustomComboBox comboSplit;
        internal CustomButton btnGet;
        internal HorizontalStackPanel spNumericSplit;
        internal CustomLabel lblNumericSplit;
        /// <summary>
        /// Integer entry box in the numeric split row, paired with btnNSGet, which shares
        /// btnGet_Click.
        /// </summary>
        internal IntTextBox txtNumericSplit;
        internal CustomButton btnNSGet;
        internal HorizontalStackPanel spRoom;
        internal CustomLabel lblRoom;
        internal CustomComboBox comboRoom;
        /// <summary>
        /// Click goes to btnGetRMDetails_Click. It sits beside comboRoom in the spRoom row.
        /// </summary>
        internal CustomButton btnGetRMDetails;
        internal HorizontalStackPanel spSection;
        internal CustomLabel lblSection;
        internal CustomTextBox txtSection;
        internal HorizontalStackPanel spKOTUser;
        internal CustomLabel lblKOTUser;
        internal CustomTextBox txtKOTUser;
        internal HorizontalStackPanel spWaiter;
        internal CustomLabel lblWaiter;
        internal CustomTextBox txtWaiter;
        internal HorizontalStackPanel spCaptain;
        internal CustomLabel lblCaptain;
        internal CustomTextBox txtCaptain;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        internal TransDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        internal CustomTextBox txtBranch;
        internal HorizontalStackPanel spExchangeRateType;
        internal CustomLabel lblExchangeRateType;
        internal CustomComboBox comboExchangeRateType;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomTextBox txtLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomTextBox txtStorageBin;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        /// <summary>
        /// Only comboParty and comboTableNo among the combo boxes get a PreviewTextInput handler in
        /// InitializeComponent.
        /// </summary>
        internal CustomComboBox comboParty;
        internal HorizontalStackPanel spDivision;
        internal CustomLabel lblDivision;
        internal CustomComboBox comboDivision;
        internal HorizontalStackPanel spNCPercentage;
        internal CustomLabel lblNCPercentage;
        internal DecimalTextBox txtNCPercentage;
        internal HorizontalStackPanel spName;
        internal CustomLabel lblName;
        internal CustomTextBox txtName;
        internal HorizontalStackPanel spMobile;
        internal CustomLabel lblMobile;
        internal CustomTextBox txtMobile;
        internal HorizontalStackPanel spAddress;
        internal CustomLabel lblAddress;
        internal CustomTextBox txtAddress;
        internal HorizontalStackPanel spNoOfPersons;
        internal CustomLabel lblNoOfPersons;
        internal IntTextBox txtNoOfPersons;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        internal HorizontalStackPanel spItemWiseST;
        internal CustomLabel lblItemWiseST;
        /// <summary>
        /// Separate from chbxItemWiseST in the top strip, and no event handler is attached to it
        /// here.
        /// </summary>
        internal CheckBox chbxItemWiseST1;
        internal HorizontalStackPanel spPendingKOT;
        internal CustomLabel lblPendingKOT;
        /// <summary>
        /// Click goes to btnPendingKOT_Click. It is the editor slot of the spPendingKOT row.
        /// </summary>
        internal CustomButton btnPendingKOT;
        /// <summary>
        /// From here to spCurrency, each header row is built with a label only. Their matching
        /// check boxes and buttons live in wpVoucherDisplay.
        /// </summary>
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spIsRoom;
        internal CustomLabel lblIsRoom;
        internal HorizontalStackPanel spIsComplimentary;
        internal CustomLabel lblIsComplimentary;
        internal HorizontalStackPanel spIsBillWiseSplit;
        internal CustomLabel lblIsBillWiseSplit;
        internal HorizontalStackPanel spIsItemWiseSplit;
        internal CustomLabel lblIsItemWiseSplit;
        internal HorizontalStackPanel spIsCVST;
        internal CustomLabel lblIsCVST;
        internal HorizontalStackPanel spNoCharge;
        internal CustomLabel lblNoCharge;
        internal HorizontalStackPanel spIsCSTG;
        internal CustomLabel lblIsCSTG;
        internal HorizontalStackPanel spIsCGSC;
        internal CustomLabel lblIsCGSC;
        internal HorizontalStackPanel spMerge;
        internal CustomLabel lblMerge;
        internal HorizontalStackPanel spCurrency;
        internal CustomLabel lblCurrency;

        /// <summary>
        /// Placed in row 1, column 0 of headerGrid. Since that row is auto height, the summary form
        /// takes its natural height first and the header form above it gets the rest.
        /// </summary>
        internal CustomGroupBox gbSummary;
        internal CustomScrollViewer svSummary;
        internal VerticalWrapPanel wpSummary;
        internal HorizontalStackPanel spServiceChargeRate;
        internal CustomLabel lblServiceChargeRate;
        internal DecimalTextBox txtServiceChargeRate;
        internal HorizontalStackPanel spRowWiseSC;
        internal CustomLabel lblRowWiseSC;
        /// <summary>
        /// The only summary control with event handlers attached in InitializeComponent: Checked
        /// and Unchecked.
        /// </summary>
        internal CheckBox chbxRowWiseSC;
        internal HorizontalStackPanel spServiceCharges;
        internal CustomLabel lblServiceCharges;
        internal DecimalTextBox txtServiceCharges;
        internal HorizontalStackPanel spDiscRate;
        internal CustomLabel lblDiscRate;
        internal DecimalTextBox txtDiscRate;
        internal HorizontalStackPanel spAddlDiscRate;
        internal CustomLabel lblAddlDiscRate;
        internal DecimalTextBox txtAddlDiscRate;
        internal HorizontalStackPanel spLQDiscRate;
        internal CustomLabel lblLQDiscRate;
        internal DecimalTextBox txtLQDiscRate;
        internal HorizontalStackPanel spTotalTaxes;
        internal CustomLabel lblTotalTaxes;
        internal DecimalTextBox txtTotalTaxes;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        internal DecimalTextBox txtRoundoff;
        internal HorizontalStackPanel spTotalAmount;
        internal CustomLabel lblTotalAmount;
        internal DecimalTextBox txtTotalAmount;

        /// <summary>
        /// Placed in column 1 of headerGrid with a row span of 2, so it runs alongside both
        /// gbHeader and gbSummary.
        /// </summary>
        internal CustomScrollViewer svDataGrid;
        /// <summary>
        /// Tabs are added in the order summary, details, split, so their indexes in Items are 0, 1
        /// and 2.
        /// </summary>
        internal CustomTabControl detailTabControl;

        internal CustomTabItem summaryTabItem;
        /// <summary>
        /// AddRows fills it with three rows: dgBody in a star row 0, dgKOTSummaryBodyFooter in auto
        /// row 1 and wpCustomRunSumBinding in auto row 2.
        /// </summary>
        internal CustomGrid summaryGrid;
        /// <summary>
        /// Holds 29 columns. All are read-only column types except the four discount columns
        /// dgtcSumDiscRate, dgtcSumDisc, dgtcSumAddlDiscRate and dgtcSumAddlDisc.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridReadOnlyTextColumn dgtcSumProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcSumHSN;
        internal EntryDataGridReadOnlyTextColumn dgtcSumUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcSumCF;
        internal EntryDataGridReadOnlyTextColumn dgtcSumCostCentre;
        internal EntryDataGridReadOnlyQtyColumn dgtcSumNetQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcSumQtyInBase;
        internal EntryDataGridReadOnlyRateColumn dgtcSumRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumGross;
        internal EntryDataGridReadOnlyQtyColumn dgtcSumNLC;
        internal EntryDataGridReadOnlyQtyColumn dgtcSumNLCAmount;
        /// <summary>
        /// Among the main body grids, only these four summary columns use non-read-only column
        /// types.
        /// </summary>
        internal EntryDataGridRateColumn dgtcSumDiscRate;
        internal EntryDataGridAmountColumn dgtcSumDisc;
        internal EntryDataGridPercentageColumn dgtcSumAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcSumAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumSCRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumSC;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumST;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumSHEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumSHEdCess;
        internal EntryDataGridReadOnlyRateColumn dgtcSumVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSumNet;
        /// <summary>
        /// Holds 29 columns whose name sequence matches dgBody's, so footer column i pairs by
        /// position with body column i. Adding or removing a body column without the matching
        /// footer column shifts every later pair.
        /// </summary>
        internal EntryFooterDataGrid dgKOTSummaryBodyFooter;
        internal EntryDataGridTextColumn dgtcFtrSumProduct;
        internal EntryDataGridTextColumn dgtcFtrSumHSN;
        internal EntryDataGridTextColumn dgtcFtrSumUnit;
        internal EntryDataGridTextColumn dgtcFtrSumCF;
        internal EntryDataGridTextColumn dgtcFtrSumCostCentre;
        internal EntryDataGridQtyColumn dgtcFtrSumNetQty;
        internal EntryDataGridQtyColumn dgtcFtrSumQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrSumRate;
        internal EntryDataGridAmountColumn dgtcFtrSumGross;
        internal EntryDataGridTextColumn dgtcFtrSumNLC;
        internal EntryDataGridAmountColumn dgtcFtrSumNLCAmount;
        internal EntryDataGridTextColumn dgtcFtrSumDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrSumDisc;
        internal EntryDataGridAmountColumn dgtcFtrSumAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrSumAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrSumTotalDisc;
        internal EntryDataGridRateColumn dgtcFtrSumSCRate;
        internal EntryDataGridAmountColumn dgtcFtrSumSC;
        internal EntryDataGridRateColumn dgtcFtrSumSTRate;
        internal EntryDataGridAmountColumn dgtcFtrSumST;
        internal EntryDataGridRateColumn dgtcFtrSumEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSumEdCess;
        internal EntryDataGridRateColumn dgtcFtrSumSHEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSumSHEdCess;
        internal EntryDataGridTextColumn dgtcFtrSumVATRate;
        internal EntryDataGridAmountColumn dgtcFtrSumVAT;
        internal EntryDataGridRateColumn dgtcFtrSumCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSumCess;
        internal EntryDataGridAmountColumn dgtcFtrSumNet;
        /// <summary>
        /// Third row of summaryGrid, holding 15 labels in the order they are added.
        /// </summary>
        internal WrapPanel wpCustomRunSumBinding;
        internal Label starSumUnit;
        internal Label starSumCF;
        internal Label starSumQtyInBase;
        internal Label starSumGross;
        internal Label starSumNLC;
        internal Label starSumNLCAmount;
        internal Label starSumDiscRate;
        internal Label starSumDisc;
        internal Label starSumAddlDiscRate;
        internal Label starSumAddlDisc;
        internal Label starSumTotalDisc;
        internal Label starSumVATRate;
        internal Label starSumVAT;
        internal Label starSumTotalTaxes;
        internal Label starSumNet;

        internal CustomTabItem detailsTabItem;
        internal CustomGrid detailsGrid;
        /// <summary>
        /// Holds 35 columns. The first is a template column and every other one is a read-only
        /// column type.
        /// </summary>
        internal EntryDataGrid dgBody1;
        internal EntryDataGridTemplateColumn dgtcRowComplimentary;
        internal EntryDataGridReadOnlyTextColumn dgtcTableNo;
        internal EntryDataGridReadOnlyTextColumn dgtcSplit;
        internal EntryDataGridReadOnlyTextColumn dgtcKOTNo;
        internal EntryDataGridReadOnlyTextColumn dgtcProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyTextColumn dgtcUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridReadOnlyTextColumn dgtcCostCentre;
        internal EntryDataGridReadOnlyQtyColumn dgtcKOTQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcCancelQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcNetQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridReadOnlyRateColumn dgtcRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcGross;
        internal EntryDataGridReadOnlyQtyColumn dgtcNLC;
        internal EntryDataGridReadOnlyQtyColumn dgtcNLCAmount;
        internal EntryDataGridReadOnlyRateColumn dgtcDiscRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcAddlDiscRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcSCRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSC;
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        /// <summary>
        /// Holds 35 columns in the same name sequence as dgBody1, starting with
        /// dgtcftrIsComplimetery opposite dgtcRowComplimentary, so each pairs with its body column
        /// by position.
        /// </summary>
        internal EntryFooterDataGrid dgBodyDetailedFooter;
        internal EntryDataGridTextColumn dgtcftrIsComplimetery;
        internal EntryDataGridTextColumn dgtcFtrTableNo;
        internal EntryDataGridTextColumn dgtcFtrSplit;
        internal EntryDataGridTextColumn dgtcFtrKOTNo;
        internal EntryDataGridTextColumn dgtcFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridTextColumn dgtcFtrCostCentre;
        internal EntryDataGridQtyColumn dgtcFtrKOTQty;
        internal EntryDataGridQtyColumn dgtcFtrCancelQty;
        internal EntryDataGridQtyColumn dgtcFtrNetQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrRate;
        internal EntryDataGridAmountColumn dgtcFtrGross;
        internal EntryDataGridTextColumn dgtcFtrNLC;
        internal EntryDataGridAmountColumn dgtcFtrNLCAmount;
        internal EntryDataGridTextColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrTotalDisc;
        internal EntryDataGridRateColumn dgtcFtrSCRate;
        internal EntryDataGridAmountColumn dgtcFtrSC;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrEdCess;
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess;
        internal EntryDataGridTextColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridRateColumn dgtcFtrCessRate;
        internal EntryDataGridAmountColumn dgtcFtrCess;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        /// <summary>
        /// Third row of detailsGrid, holding 14 labels.
        /// </summary>
        internal WrapPanel wpCustomRunBinding;
        internal Label starUnit;
        internal Label starKOTQty;
        internal Label starCancelQty;
        internal Label starGross;
        internal Label starNLC;
        internal Label starNLCAmount;
        internal Label starDiscRate;
        internal Label starDisc;
        internal Label starAddlDiscRate;
        internal Label starAddlDisc;
        internal Label starTotalDisc;
        internal Label starVATRate;
        internal Label starVAT;
        internal Label starTotalTaxes;

        internal CustomTabItem splitTabItem;
        internal CustomGrid splitGrid;
        /// <summary>
        /// Holds 23 columns. The first is the dgtcPersonNo template column and the rest are
        /// read-only column types.
        /// </summary>
        internal EntryDataGrid dgBody2;
        internal EntryDataGridTemplateColumn dgtcPersonNo;
        internal EntryDataGridReadOnlyTextColumn dgtcSplitKOTNo;
        internal EntryDataGridReadOnlyTextColumn dgtcSplitProduct;
        internal EntryDataGridReadOnlyTextColumn dgtcSplitUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcSplitCF;
        internal EntryDataGridReadOnlyTextColumn dgtcSplitCostCentre;
        internal EntryDataGridReadOnlyQtyColumn dgtcSplitNetQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcSplitQtyInBase;
        internal EntryDataGridReadOnlyRateColumn dgtcSplitRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitGross;
        internal EntryDataGridReadOnlyRateColumn dgtcSplitDiscRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitSCRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitSC;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitST;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitSHEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitSHEdCess;
        internal EntryDataGridReadOnlyRateColumn dgtcSplitVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcSplitNet;
        /// <summary>
        /// Holds 23 columns in dgBody2's sequence. dgtcSplitFtrDisc is the twelfth, sitting
        /// opposite dgtcSplitDisc.
        /// </summary>
        internal EntryFooterDataGrid dgBodySplitFooter;
        internal EntryDataGridTextColumn dgtcFtrPersonNo;
        internal EntryDataGridTextColumn dgtcFtrSplitKOTNo;
        internal EntryDataGridTextColumn dgtcFtrSplitProduct;
        internal EntryDataGridTextColumn dgtcFtrSplitUnit;
        internal EntryDataGridTextColumn dgtcFtrSplitCF;
        internal EntryDataGridTextColumn dgtcFtrSplitCostCentre;
        internal EntryDataGridQtyColumn dgtcFtrSplitNetQty;
        internal EntryDataGridQtyColumn dgtcFtrSplitQtyInBase;
        internal EntryDataGridTextColumn dgtcFtrSplitRate;
        internal EntryDataGridAmountColumn dgtcFtrSplitGross;
        internal EntryDataGridTextColumn dgtcFtrSplitDiscRate;
        internal EntryDataGridAmountColumn dgtcSplitFtrDisc;
        internal EntryDataGridRateColumn dgtcFtrSplitSCRate;
        internal EntryDataGridAmountColumn dgtcFtrSplitSC;
        internal EntryDataGridRateColumn dgtcFtrSplitSTRate;
        internal EntryDataGridAmountColumn dgtcFtrSplitST;
        internal EntryDataGridRateColumn dgtcFtrSplitEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSplitEdCess;
        internal EntryDataGridRateColumn dgtcFtrSplitSHEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSplitSHEdCess;
        internal EntryDataGridTextColumn dgtcFtrSplitVATRate;
        internal EntryDataGridAmountColumn dgtcFtrSplitVAT;
        internal EntryDataGridAmountColumn dgtcFtrSplitNet;
        /// <summary>
        /// Third row of splitGrid, holding 9 labels.
        /// </summary>
        internal WrapPanel wpCustomRunSplitBinding;
        internal Label starSplitUnit;
        internal Label starSplitKOTQty;
        internal Label starSplitCancelQty;
        internal Label starSplitGross;
        internal Label starSplitDiscRate;
        internal Label starSplitDisc;
        internal Label starSplitVATRate;
        internal Label starSplitVAT;
        internal Label starSplitTotalTaxes;

        /// <summary>
        /// Placed in row 2 of mainGridPanel. It holds a scroll viewer around a horizontal wrap
        /// panel of six single-button stack panels, and each button's Click is wired to its own
        /// handler.
        /// </summary>
        internal CustomGrid buttonsGrid;
        internal CustomScrollViewer svFtrButtons;
        internal HorizontalWrapPanel wpFtrButtons;
        internal HorizontalStackPanel spTableStatus;
        internal CustomButton btnTableStatus;
        internal HorizontalStackPanel spKOT;
        internal CustomButton btnKOT;
        internal HorizontalStackPanel spKOTCancellation;
        internal CustomButton btnKOTCancellation;
        internal HorizontalStackPanel spTableTransfer;
        internal CustomButton btnTableTransfer;
        internal HorizontalStackPanel spBillCollection;
        internal CustomButton btnBillCollection;
        internal HorizontalStackPanel spTakeAway;
        internal CustomButton btnTakeAway;

        /// <summary>
        /// Creates every element, assigns each field inline inside the helper argument lists, then
        /// attaches handlers. A subscription must come after the helper call that creates its
        /// control, or the field is still null and the += throws NullReferenceException. Calling
        /// the method a second time builds a fresh tree and adds the Loaded handler again through
        /// BillTransactionUC, so it runs twice.
        /// </summary>
        public void InitializeComponent()
        {
            BillTransactionUC = this;
            BillTransactionUC.Loaded += new RoutedEventHandler(BillTransactionUC_Loaded);

            mainGridPanel = new CustomGrid();
            mainGridPanel.RowDefinitions.Add(hrd = new RowDefinition { Height = GridLength.Auto });
            mainGridPanel.RowDefinitions.Add(brd = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGridPanel.RowDefinitions.Add(ftrrd = new RowDefinition { Height = GridLength.Auto });
            Content = mainGridPanel;

            AddPanel(mainGridPanel, wpVoucherDisplay = new WrapPanel(),
                lbl = new Label(),
                chbxInclusive = new CheckBox(),
                chbxItemWiseST = new CheckBox(),
                chbxIsRoom = new CheckBox(),
                chbxIsComplimentary = new CheckBox(),
                chbxIsBillWiseSplit = new CheckBox(),
                chbxIsItemWiseSplit = new CheckBox(),
                chbxIsCVST = new CheckBox(),
                chbxNoCharge = new CheckBox(),
                chbxIsCSTG = new CheckBox(),
                chbxIsCGSC = new CheckBox(),
                btnMerge = new CustomButton(),
                btnCurrency = new CustomButton());
            Grid.SetRow(wpVoucherDisplay, 0);
            chbxIsRoom.Checked += new RoutedEventHandler(chbxIsRoom_Checked);
            chbxIsRoom.Unchecked += new RoutedEventHandler(chbxIsRoom_Unchecked);
            chbxIsComplimentary.Checked += new RoutedEventHandler(chbxIsComplimentary_Checked);
            chbxIsComplimentary.Unchecked += new RoutedEventHandler(chbxIsComplimentary_Unchecked);
            chbxIsBillWiseSplit.Checked += new RoutedEventHandler(chbxIsBillWiseSplit_Checked);
            chbxIsBillWiseSplit.Unchecked += new RoutedEventHandler(chbxIsBillWiseSplit_Unchecked);
            chbxIsItemWiseSplit.Checked += new RoutedEventHandler(chbxIsItemWiseSplit_Checked);
            chbxIsItemWiseSplit.Unchecked += new RoutedEventHandler(chbxIsItemWiseSplit_Unchecked);
            chbxNoCharge.Checked += new RoutedEventHandler(chbxNoCharge_Checked);
            chbxNoCharge.Unchecked += new RoutedEventHandler(chbxNoCharge_Unchecked);
            btnMerge.Click += new RoutedEventHandler(btnMerge_Click);
            btnCurrency.Click += new RoutedEventHandler(btnCurrency_Click);

            headerGrid = new CustomGrid();
            headerGrid.ColumnDefinitions.Add(cdHeader = new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(cdBody = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(headerGrid, 1);
            mainGridPanel.Children.Add(headerGrid);

            gbHeader = new CustomGroupBox();
            svheaderSalesTransaction = new CustomScrollViewer();
            wpHeader = new VerticalWrapPanel();
            gbHeader.Content = svheaderSalesTransaction;
            svheaderSalesTransaction.Content = wpHeader;
            Grid.SetColumn(gbHeader, 0);
            Grid.SetRow(gbHeader, 0);
            headerGrid.Children.Add(gbHeader);

            AddPanel(wpHeader, spSections = new HorizontalStackPanel(), lblSections = new CustomLabel(), comboSections = new CustomComboBox());
            AddPanel(wpHeader, spTableNo = new HorizontalStackPanel(), lblTableNo = new CustomLabel(), comboTableNo = new CustomComboBox(), btnTableGet = new CustomButton());
            AddPanel(wpHeader, spSplit = new HorizontalStackPanel(), lblSplit = new CustomLabel(), comboSplit = new CustomComboBox(), btnGet = new CustomButton());
            AddPanel(wpHeader, spNumericSplit = new HorizontalStackPanel(), lblNumericSplit = new CustomLabel(), txtNumericSplit = new IntTextBox(), btnNSGet = new CustomButton());
            AddPanel(wpHeader, spRoom = new HorizontalStackPanel(), lblRoom = new CustomLabel(), comboRoom = new CustomComboBox(), btnGetRMDetails = new CustomButton());
            AddPanel(wpHeader, spSection = new HorizontalStackPanel(), lblSection = new CustomLabel(), txtSection = new CustomTextBox());
            AddPanel(wpHeader, spKOTUser = new HorizontalStackPanel(), lblKOTUser = new CustomLabel(), txtKOTUser = new CustomTextBox());
            AddPanel(wpHeader, spWaiter = new HorizontalStackPanel(), lblWaiter = new CustomLabel(), txtWaiter = new CustomTextBox());
            AddPanel(wpHeader, spCaptain = new HorizontalStackPanel(), lblCaptain = new CustomLabel(), txtCaptain = new CustomTextBox());
            AddPanel(wpHeader, spDate = new HorizontalStackPanel(), lblDate = new CustomLabel(), dpDate = new TransDatePicker());
            AddPanel(wpHeader, spBranch = new HorizontalStackPanel(), lblBranch = new CustomLabel(), txtBranch = new CustomTextBox());
            AddPanel(wpHeader, spExchangeRateType = new HorizontalStackPanel(), lblExchangeRateType = new CustomLabel(), comboExchangeRateType = new CustomComboBox());
            AddPanel(wpHeader, spLocation = new HorizontalStackPanel(), lblLocation = new CustomLabel(), txtLocation = new CustomTextBox());
            AddPanel(wpHeader, spStorageBin = new HorizontalStackPanel(), lblStorageBin = new CustomLabel(), txtStorageBin = new CustomTextBox());
            AddPanel(wpHeader, spPriceList = new HorizontalStackPanel(), lblPriceList = new CustomLabel(), comboPriceList = new CustomComboBox());
            AddPanel(wpHeader, spTaxClass = new HorizontalStackPanel(), lblTaxClass = new CustomLabel(), comboTaxClass = new CustomComboBox());
            AddPanel(wpHeader, spParty = new HorizontalStackPanel(), lblParty = new CustomLabel(), comboParty = new CustomComboBox());
            AddPanel(wpHeader, spDivision = new HorizontalStackPanel(), lblDivision = new CustomLabel(), comboDivision = new CustomComboBox());
            AddPanel(wpHeader, spNCPercentage = new HorizontalStackPanel(), lblNCPercentage = new CustomLabel(), txtNCPercentage = new DecimalTextBox());
            AddPanel(wpHeader, spName = new HorizontalStackPanel(), lblName = new CustomLabel(), txtName = new CustomTextBox());
            AddPanel(wpHeader, spMobile = new HorizontalStackPanel(), lblMobile = new CustomLabel(), txtMobile = new CustomTextBox());
            AddPanel(wpHeader, spAddress = new HorizontalStackPanel(), lblAddress = new CustomLabel(), txtAddress = new CustomTextBox());
            AddPanel(wpHeader, spNoOfPersons = new HorizontalStackPanel(), lblNoOfPersons = new CustomLabel(), txtNoOfPersons = new IntTextBox());
            AddPanel(wpHeader, spRemarks = new HorizontalStackPanel(), lblRemarks = new CustomLabel(), txtRemarks = new CustomTextBox());
            AddPanel(wpHeader, spItemWiseST = new HorizontalStackPanel(), lblItemWiseST = new CustomLabel(), chbxItemWiseST1 = new CheckBox());
            AddPanel(wpHeader, spPendingKOT = new HorizontalStackPanel(), lblPendingKOT = new CustomLabel(), btnPendingKOT = new CustomButton());
            AddPanel(wpHeader, spInclusive = new HorizontalStackPanel(), lblInclusive = new CustomLabel());
            AddPanel(wpHeader, spIsRoom = new HorizontalStackPanel(), lblIsRoom = new CustomLabel());
            AddPanel(wpHeader, spIsComplimentary = new HorizontalStackPanel(), lblIsComplimentary = new CustomLabel());
            AddPanel(wpHeader, spIsBillWiseSplit = new HorizontalStackPanel(), lblIsBillWiseSplit = new CustomLabel());
            AddPanel(wpHeader, spIsItemWiseSplit = new HorizontalStackPanel(), lblIsItemWiseSplit = new CustomLabel());
            AddPanel(wpHeader, spIsCVST = new HorizontalStackPanel(), lblIsCVST = new CustomLabel());
            AddPanel(wpHeader, spNoCharge = new HorizontalStackPanel(), lblNoCharge = new CustomLabel());
            AddPanel(wpHeader, spIsCSTG = new HorizontalStackPanel(), lblIsCSTG = new CustomLabel());
            AddPanel(wpHeader, spIsCGSC = new HorizontalStackPanel(), lblIsCGSC = new CustomLabel());
            AddPanel(wpHeader, spMerge = new HorizontalStackPanel(), lblMerge = new CustomLabel());
            AddPanel(wpHeader, spCurrency = new HorizontalStackPanel(), lblCurrency = new CustomLabel());

            comboTableNo.PreviewTextInput += new TextCompositionEventHandler(comboTableNo_PreviewTextInput);
            comboTableNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboTableNo_KeyDown));
            btnTableGet.Click += new RoutedEventHandler(btnGet_Click);
            btnGet.Click += new RoutedEventHandler(btnGet_Click);
            btnNSGet.Click += new RoutedEventHandler(btnGet_Click);
            btnGetRMDetails.Click += new RoutedEventHandler(btnGetRMDetails_Click);
            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            btnPendingKOT.Click += new RoutedEventHandler(btnPendingKOT_Click);

            gbSummary = new CustomGroupBox();
            svSummary = new CustomScrollViewer();
            wpSummary = new VerticalWrapPanel();
            gbSummary.Content = svSummary;
            svSummary.Content = wpSummary;
            Grid.SetColumn(gbSummary, 0);
            Grid.SetRow(gbSummary, 1);
            headerGrid.Children.Add(gbSummary);

            AddPanel(wpSummary, spServiceChargeRate = new HorizontalStackPanel(), lblServiceChargeRate = new CustomLabel(), txtServiceChargeRate = new DecimalTextBox());
            AddPanel(wpSummary, spRowWiseSC = new HorizontalStackPanel(), lblRowWiseSC = new CustomLabel(), chbxRowWiseSC = new CheckBox());
            AddPanel(wpSummary, spServiceCharges = new HorizontalStackPanel(), lblServiceCharges = new CustomLabel(), txtServiceCharges = new DecimalTextBox());
            AddPanel(wpSummary, spDiscRate = new HorizontalStackPanel(), lblDiscRate = new CustomLabel(), txtDiscRate = new DecimalTextBox());
            AddPanel(wpSummary, spAddlDiscRate = new HorizontalStackPanel(), lblAddlDiscRate = new CustomLabel(), txtAddlDiscRate = new DecimalTextBox());
            AddPanel(wpSummary, spLQDiscRate = new HorizontalStackPanel(), lblLQDiscRate = new CustomLabel(), txtLQDiscRate = new DecimalTextBox());
            AddPanel(wpSummary, spTotalTaxes = new HorizontalStackPanel(), lblTotalTaxes = new CustomLabel(), txtTotalTaxes = new DecimalTextBox());
            AddPanel(wpSummary, spRoundoffType = new HorizontalStackPanel(), lblRoundoffType = new CustomLabel(), comboRoundoffType = new CustomComboBox());
            AddPanel(wpSummary, spRoundoff = new HorizontalStackPanel(), lblRoundoff = new CustomLabel(), txtRoundoff = new DecimalTextBox());
            AddPanel(wpSummary, spTotalAmount = new HorizontalStackPanel(), lblTotalAmount = new CustomLabel(), txtTotalAmount = new DecimalTextBox());
            chbxRowWiseSC.Checked += new RoutedEventHandler(chbxRowWiseSC_Checked);
            chbxRowWiseSC.Unchecked += new RoutedEventHandler(chbxRowWiseSC_Unchecked);

            svDataGrid = new CustomScrollViewer();
            detailTabControl = new CustomTabControl();
            svDataGrid.Content = detailTabControl;
            Grid.SetColumn(svDataGrid, 1);
            Grid.SetRowSpan(svDataGrid, 2);
            headerGrid.Children.Add(svDataGrid);

            summaryTabItem = new CustomTabItem();
            summaryGrid = new CustomGrid();
            summaryTabItem.Content = summaryGrid;
            detailTabControl.Items.Add(summaryTabItem);

            dgBody = new EntryDataGrid();
            AddColumns(dgBody,
                dgtcSumProduct = new EntryDataGridReadOnlyTextColumn(),
                dgtcSumHSN = new EntryDataGridReadOnlyTextColumn(),
                dgtcSumUnit = new EntryDataGridReadOnlyTextColumn(),
                dgtcSumCF = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSumCostCentre = new EntryDataGridReadOnlyTextColumn(),
                dgtcSumNetQty = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSumQtyInBase = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSumRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcSumGross = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumNLC = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSumNLCAmount = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSumDiscRate = new EntryDataGridRateColumn(),
                dgtcSumDisc = new EntryDataGridAmountColumn(),
                dgtcSumAddlDiscRate = new EntryDataGridPercentageColumn(),
                dgtcSumAddlDisc = new EntryDataGridAmountColumn(),
                dgtcSumTotalDisc = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumSCRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumSC = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumSTRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumST = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumSHEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumSHEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumVATRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcSumVAT = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSumNet = new EntryDataGridReadOnlyAmountColumn());

            dgKOTSummaryBodyFooter = new EntryFooterDataGrid();
            AddColumns(dgKOTSummaryBodyFooter,
                dgtcFtrSumProduct = new EntryDataGridTextColumn(),
                dgtcFtrSumHSN = new EntryDataGridTextColumn(),
                dgtcFtrSumUnit = new EntryDataGridTextColumn(),
                dgtcFtrSumCF = new EntryDataGridTextColumn(),
                dgtcFtrSumCostCentre = new EntryDataGridTextColumn(),
                dgtcFtrSumNetQty = new EntryDataGridQtyColumn(),
                dgtcFtrSumQtyInBase = new EntryDataGridQtyColumn(),
                dgtcFtrSumRate = new EntryDataGridTextColumn(),
                dgtcFtrSumGross = new EntryDataGridAmountColumn(),
                dgtcFtrSumNLC = new EntryDataGridTextColumn(),
                dgtcFtrSumNLCAmount = new EntryDataGridAmountColumn(),
                dgtcFtrSumDiscRate = new EntryDataGridTextColumn(),
                dgtcFtrSumDisc = new EntryDataGridAmountColumn(),
                dgtcFtrSumAddlDiscRate = new EntryDataGridAmountColumn(),
                dgtcFtrSumAddlDisc = new EntryDataGridAmountColumn(),
                dgtcFtrSumTotalDisc = new EntryDataGridAmountColumn(),
                dgtcFtrSumSCRate = new EntryDataGridRateColumn(),
                dgtcFtrSumSC = new EntryDataGridAmountColumn(),
                dgtcFtrSumSTRate = new EntryDataGridRateColumn(),
                dgtcFtrSumST = new EntryDataGridAmountColumn(),
                dgtcFtrSumEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSumEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrSumSHEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSumSHEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrSumVATRate = new EntryDataGridTextColumn(),
                dgtcFtrSumVAT = new EntryDataGridAmountColumn(),
                dgtcFtrSumCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSumCess = new EntryDataGridAmountColumn(),
                dgtcFtrSumNet = new EntryDataGridAmountColumn());

            wpCustomRunSumBinding = new WrapPanel();
            AddChildren(wpCustomRunSumBinding,
                starSumUnit = new Label(),
                starSumCF = new Label(),
                starSumQtyInBase = new Label(),
                starSumGross = new Label(),
                starSumNLC = new Label(),
                starSumNLCAmount = new Label(),
                starSumDiscRate = new Label(),
                starSumDisc = new Label(),
                starSumAddlDiscRate = new Label(),
                starSumAddlDisc = new Label(),
                starSumTotalDisc = new Label(),
                starSumVATRate = new Label(),
                starSumVAT = new Label(),
                starSumTotalTaxes = new Label(),
                starSumNet = new Label());
            AddRows(summaryGrid, dgBody, dgKOTSummaryBodyFooter, wpCustomRunSumBinding);

            detailsTabItem = new CustomTabItem();
            detailsGrid = new CustomGrid();
            detailsTabItem.Content = detailsGrid;
            detailTabControl.Items.Add(detailsTabItem);

            dgBody1 = new EntryDataGrid();
            AddColumns(dgBody1,
                dgtcRowComplimentary = new EntryDataGridTemplateColumn(),
                dgtcTableNo = new EntryDataGridReadOnlyTextColumn(),
                dgtcSplit = new EntryDataGridReadOnlyTextColumn(),
                dgtcKOTNo = new EntryDataGridReadOnlyTextColumn(),
                dgtcProduct = new EntryDataGridReadOnlyTextColumn(),
                dgtcHSN = new EntryDataGridReadOnlyTextColumn(),
                dgtcUnit = new EntryDataGridReadOnlyTextColumn(),
                dgtcCF = new EntryDataGridReadOnlyQtyColumn(),
                dgtcCostCentre = new EntryDataGridReadOnlyTextColumn(),
                dgtcKOTQty = new EntryDataGridReadOnlyQtyColumn(),
                dgtcCancelQty = new EntryDataGridReadOnlyQtyColumn(),
                dgtcNetQty = new EntryDataGridReadOnlyQtyColumn(),
                dgtcQtyInBase = new EntryDataGridReadOnlyQtyColumn(),
                dgtcRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcGross = new EntryDataGridReadOnlyAmountColumn(),
                dgtcNLC = new EntryDataGridReadOnlyQtyColumn(),
                dgtcNLCAmount = new EntryDataGridReadOnlyQtyColumn(),
                dgtcDiscRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcDisc = new EntryDataGridReadOnlyAmountColumn(),
                dgtcAddlDiscRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcAddlDisc = new EntryDataGridReadOnlyAmountColumn(),
                dgtcTotalDisc = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSCRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSC = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSTRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcST = new EntryDataGridReadOnlyAmountColumn(),
                dgtcEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSHEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSHEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcVATRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcVAT = new EntryDataGridReadOnlyAmountColumn(),
                dgtcCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcNet = new EntryDataGridReadOnlyAmountColumn());

            dgBodyDetailedFooter = new EntryFooterDataGrid();
            AddColumns(dgBodyDetailedFooter,
                dgtcftrIsComplimetery = new EntryDataGridTextColumn(),
                dgtcFtrTableNo = new EntryDataGridTextColumn(),
                dgtcFtrSplit = new EntryDataGridTextColumn(),
                dgtcFtrKOTNo = new EntryDataGridTextColumn(),
                dgtcFtrProduct = new EntryDataGridTextColumn(),
                dgtcFtrHSN = new EntryDataGridTextColumn(),
                dgtcFtrUnit = new EntryDataGridTextColumn(),
                dgtcFtrCF = new EntryDataGridTextColumn(),
                dgtcFtrCostCentre = new EntryDataGridTextColumn(),
                dgtcFtrKOTQty = new EntryDataGridQtyColumn(),
                dgtcFtrCancelQty = new EntryDataGridQtyColumn(),
                dgtcFtrNetQty = new EntryDataGridQtyColumn(),
                dgtcFtrQtyInBase = new EntryDataGridQtyColumn(),
                dgtcFtrRate = new EntryDataGridTextColumn(),
                dgtcFtrGross = new EntryDataGridAmountColumn(),
                dgtcFtrNLC = new EntryDataGridTextColumn(),
                dgtcFtrNLCAmount = new EntryDataGridAmountColumn(),
                dgtcFtrDiscRate = new EntryDataGridTextColumn(),
                dgtcFtrDisc = new EntryDataGridAmountColumn(),
                dgtcFtrAddlDiscRate = new EntryDataGridAmountColumn(),
                dgtcFtrAddlDisc = new EntryDataGridAmountColumn(),
                dgtcFtrTotalDisc = new EntryDataGridAmountColumn(),
                dgtcFtrSCRate = new EntryDataGridRateColumn(),
                dgtcFtrSC = new EntryDataGridAmountColumn(),
                dgtcFtrSTRate = new EntryDataGridRateColumn(),
                dgtcFtrST = new EntryDataGridAmountColumn(),
                dgtcFtrEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrSHEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSHEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrVATRate = new EntryDataGridTextColumn(),
                dgtcFtrVAT = new EntryDataGridAmountColumn(),
                dgtcFtrCessRate = new EntryDataGridRateColumn(),
                dgtcFtrCess = new EntryDataGridAmountColumn(),
                dgtcFtrNet = new EntryDataGridAmountColumn());

            wpCustomRunBinding = new WrapPanel();
            AddChildren(wpCustomRunBinding,
                starUnit = new Label(),
                starKOTQty = new Label(),
                starCancelQty = new Label(),
                starGross = new Label(),
                starNLC = new Label(),
                starNLCAmount = new Label(),
                starDiscRate = new Label(),
                starDisc = new Label(),
                starAddlDiscRate = new Label(),
                starAddlDisc = new Label(),
                starTotalDisc = new Label(),
                starVATRate = new Label(),
                starVAT = new Label(),
                starTotalTaxes = new Label());
            AddRows(detailsGrid, dgBody1, dgBodyDetailedFooter, wpCustomRunBinding);

            splitTabItem = new CustomTabItem();
            splitGrid = new CustomGrid();
            splitTabItem.Content = splitGrid;
            detailTabControl.Items.Add(splitTabItem);

            dgBody2 = new EntryDataGrid();
            AddColumns(dgBody2,
                dgtcPersonNo = new EntryDataGridTemplateColumn(),
                dgtcSplitKOTNo = new EntryDataGridReadOnlyTextColumn(),
                dgtcSplitProduct = new EntryDataGridReadOnlyTextColumn(),
                dgtcSplitUnit = new EntryDataGridReadOnlyTextColumn(),
                dgtcSplitCF = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSplitCostCentre = new EntryDataGridReadOnlyTextColumn(),
                dgtcSplitNetQty = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSplitQtyInBase = new EntryDataGridReadOnlyQtyColumn(),
                dgtcSplitRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcSplitGross = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitDiscRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcSplitDisc = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitSCRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitSC = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitSTRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitST = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitSHEdCessRate = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitSHEdCess = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitVATRate = new EntryDataGridReadOnlyRateColumn(),
                dgtcSplitVAT = new EntryDataGridReadOnlyAmountColumn(),
                dgtcSplitNet = new EntryDataGridReadOnlyAmountColumn());

            dgBodySplitFooter = new EntryFooterDataGrid();
            AddColumns(dgBodySplitFooter,
                dgtcFtrPersonNo = new EntryDataGridTextColumn(),
                dgtcFtrSplitKOTNo = new EntryDataGridTextColumn(),
                dgtcFtrSplitProduct = new EntryDataGridTextColumn(),
                dgtcFtrSplitUnit = new EntryDataGridTextColumn(),
                dgtcFtrSplitCF = new EntryDataGridTextColumn(),
                dgtcFtrSplitCostCentre = new EntryDataGridTextColumn(),
                dgtcFtrSplitNetQty = new EntryDataGridQtyColumn(),
                dgtcFtrSplitQtyInBase = new EntryDataGridQtyColumn(),
                dgtcFtrSplitRate = new EntryDataGridTextColumn(),
                dgtcFtrSplitGross = new EntryDataGridAmountColumn(),
                dgtcFtrSplitDiscRate = new EntryDataGridTextColumn(),
                dgtcSplitFtrDisc = new EntryDataGridAmountColumn(),
                dgtcFtrSplitSCRate = new EntryDataGridRateColumn(),
                dgtcFtrSplitSC = new EntryDataGridAmountColumn(),
                dgtcFtrSplitSTRate = new EntryDataGridRateColumn(),
                dgtcFtrSplitST = new EntryDataGridAmountColumn(),
                dgtcFtrSplitEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSplitEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrSplitSHEdCessRate = new EntryDataGridRateColumn(),
                dgtcFtrSplitSHEdCess = new EntryDataGridAmountColumn(),
                dgtcFtrSplitVATRate = new EntryDataGridTextColumn(),
                dgtcFtrSplitVAT = new EntryDataGridAmountColumn(),
                dgtcFtrSplitNet = new EntryDataGridAmountColumn());

            wpCustomRunSplitBinding = new WrapPanel();
            AddChildren(wpCustomRunSplitBinding,
                starSplitUnit = new Label(),
                starSplitKOTQty = new Label(),
                starSplitCancelQty = new Label(),
                starSplitGross = new Label(),
                starSplitDiscRate = new Label(),
                starSplitDisc = new Label(),
                starSplitVATRate = new Label(),
                starSplitVAT = new Label(),
                starSplitTotalTaxes = new Label());
            AddRows(splitGrid, dgBody2, dgBodySplitFooter, wpCustomRunSplitBinding);

            buttonsGrid = new CustomGrid();
            svFtrButtons = new CustomScrollViewer();
            wpFtrButtons = new HorizontalWrapPanel();
            svFtrButtons.Content = wpFtrButtons;
            buttonsGrid.Children.Add(svFtrButtons);
            Grid.SetRow(buttonsGrid, 2);
            mainGridPanel.Children.Add(buttonsGrid);

            AddPanel(wpFtrButtons, spTableStatus = new HorizontalStackPanel(), btnTableStatus = new CustomButton());
            AddPanel(wpFtrButtons, spKOT = new HorizontalStackPanel(), btnKOT = new CustomButton());
            AddPanel(wpFtrButtons, spKOTCancellation = new HorizontalStackPanel(), btnKOTCancellation = new CustomButton());
            AddPanel(wpFtrButtons, spTableTransfer = new HorizontalStackPanel(), btnTableTransfer = new CustomButton());
            AddPanel(wpFtrButtons, spBillCollection = new HorizontalStackPanel(), btnBillCollection = new CustomButton());
            AddPanel(wpFtrButtons, spTakeAway = new HorizontalStackPanel(), btnTakeAway = new CustomButton());
            btnTableStatus.Click += new RoutedEventHandler(btnTableStatus_Click);
            btnKOT.Click += new RoutedEventHandler(btnKOT_Click);
            btnKOTCancellation.Click += new RoutedEventHandler(btnKOTCancellation_Click);
            btnTableTransfer.Click += new RoutedEventHandler(btnTableTransfer_Click);
            btnBillCollection.Click += new RoutedEventHandler(btnBillCollection_Click);
            btnTakeAway.Click += new RoutedEventHandler(btnTakeAway_Click);
        }

        /// <summary>
        /// Fills panel with the given children in order, then attaches panel to parent. With no
        /// children, the empty panel is still added. Left-to-right order inside a row is simply the
        /// argument order.
        /// </summary>
        private static void AddPanel(Panel parent, Panel panel, params UIElement[] children)
        {
            // Children go in before the panel joins the parent, so the row is complete when it
            // first enters the tree.
            AddChildren(panel, children);
            parent.Children.Add(panel);
        }

        /// <summary>
        /// Appends each element in array order. An empty params array adds nothing.
        /// </summary>
        private static void AddChildren(Panel panel, params UIElement[] children)
        {
            // UIElementCollection does not allow an element that already has a parent, so each
            // control created in InitializeComponent may be passed to these helpers only once.
            foreach (UIElement child in children)
                panel.Children.Add(child);
        }

        /// <summary>
        /// Appends columns in argument order, which is also their display order. The body and
        /// footer grids rely on calling this with equal-length lists in the same sequence.
        /// </summary>
        private static void AddColumns(DataGrid grid, params DataGridColumn[] columns)
        {
            foreach (DataGridColumn column in columns)
                grid.Columns.Add(column);
        }

        /// <summary>
        /// Stacks the given elements vertically, one new row per element. For summaryGrid with
        /// three elements, row 0 (dgBody) gets star height, and rows 1 (the footer grid) and 2 (the
        /// label panel) get auto height.
        /// </summary>
        private static void AddRows(Grid grid, params UIElement[] rows)
        {
            // Elements are placed top to bottom in argument order, so the first argument is the
            // one that stretches.
            foreach (UIElement row in rows)
            {
                // Only a row added while the grid has no rows gets star height. The grids passed
                // here are created just before with no rows added by this code, so their first
                // element fills the space.
                grid.RowDefinitions.Add(new RowDefinition
                {
                    Height = grid.RowDefinitions.Count == 0 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto
                });
                // Count minus one, read after the Add, is the index of the row just created.
                Grid.SetRow(row, grid.RowDefinitions.Count - 1);
                // The row index is set before the element joins the grid, so it lays out in the
                // right row from the start.
                grid.Children.Add(row);
            }
        }
    }
}
