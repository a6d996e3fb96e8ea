/*
 * Declares the controls of a production sales invoice screen and subscribes the event handlers
 * that give those controls their behaviour. The field types set out the layout. A header group
 * holds label-and-input rows. A summary group holds decimal totals. A Products tab has a line-item
 * grid and a footer grid. A BOM tab has a second grid with its own footer. Every field is internal
 * and has no initializer, so each one has to be assigned before AttachLayoutHandlers runs. That
 * method dereferences a selected subset of these fields.
 */
using System.Windows;
using System.Windows.Controls;
using TalleTor;
using PrivoLia;
using BrivaVio;
using GarlaRex;
using DevExpress.Xpf.Editors;
using TalleTor.Rules;
using ValdaVio;
using Factory = GarlaRex.ControlFactory;

namespace RalbeFen
{
    namespace Production
    {
        public partial class ProductionSalesInvoicesUC : UserControl, ITransaction
        {
            /// <summary>
            /// The fields are internal, so other code in the same assembly can reach them directly.
            /// Renaming one can therefore break callers outside this class as well as any markup
            /// that names it.
            /// </summary>
            internal Factory.CustomGrid mainGridPanel;
            internal RowDefinition hrd;
            internal RowDefinition brd;
            internal WrapPanel wpVoucherDisplay;
            internal Label lblEmpty;
            /// <summary>
            /// These three buttons and btnGSF and btnBrowse are the only buttons in this block that
            /// get Click handlers in AttachLayoutHandlers.
            /// </summary>
            internal Factory.CustomButton btnTaxableCharges;
            internal Factory.CustomButton btnPay;
            internal Factory.CustomButton btnBillsAdjustment;
            /// <summary>
            /// The checkboxes here are plain WPF CheckBox, not factory types. Of the six, only
            /// chbxManualTaxes, chbxImport and chbxCaptiveInvoice get Checked and Unchecked
            /// subscriptions below. The other three get no handler in this class.
            /// </summary>
            internal CheckBox chbxManualTaxes;
            internal CheckBox chbxInclusive;
            internal CheckBox chbxCForm;
            internal CheckBox chbxImport;
            internal Factory.CustomButton btnGSF;
            internal Factory.CustomButton btnBrowse;
            internal CheckBox chbxClearAss;
            internal CheckBox chbxCaptiveInvoice;

            /// <summary>
            /// The header group box holds a scroll viewer and a vertical wrap panel. The
            /// sp/lbl/input triples that follow are the rows it shows.
            /// </summary>
            internal Factory.CustomGrid headerGrid;
            internal Factory.CustomGroupBox gbSales;
            internal Factory.CustomScrollViewer svheaderSalesTransaction;
            internal Factory.VerticalWrapPanel wpHeader;

            /// <summary>
            /// Each header row is a triple: a HorizontalStackPanel named sp*, a CustomLabel named
            /// lbl*, and an input control with the same suffix. Adding or removing a row means
            /// touching all three fields, plus any subscription in AttachLayoutHandlers that uses
            /// the input.
            /// </summary>
            internal Factory.HorizontalStackPanel spDate;
            internal Factory.CustomLabel lblDate;
            /// <summary>
            /// dpDate is one of four TransDatePicker fields. The others are dpDueDate,
            /// dpRefBillDate and dpLRDate.
            /// </summary>
            internal Factory.TransDatePicker dpDate;
            internal Factory.HorizontalStackPanel spBranch;
            internal Factory.CustomLabel lblBranch;
            /// <summary>
            /// comboBranch gets only a PreviewTextInput handler. Unlike comboParty, it gets no
            /// PreviewKeyDown handler.
            /// </summary>
            internal Factory.CustomComboBox comboBranch;
            internal Factory.HorizontalStackPanel spCurrency;
            internal Factory.CustomLabel lblCurrency;
            internal Factory.CustomComboBox comboCurrency;
            internal Factory.HorizontalStackPanel spExchangeRateType;
            internal Factory.CustomLabel lblExchangeRateType;
            internal Factory.CustomComboBox comboExchangeRateType;
            internal Factory.HorizontalStackPanel spExchangeRate;
            internal Factory.CustomLabel lblExchangeRate;
            /// <summary>
            /// txtExchangeRate, txtQty and txtRate are DecimalTextBox fields. Other header text
            /// inputs, such as txtCreditLimit, are CustomTextBox.
            /// </summary>
            internal Factory.DecimalTextBox txtExchangeRate;
            internal Factory.HorizontalStackPanel spLocation;
            internal Factory.CustomLabel lblLocation;
            internal Factory.CustomComboBox comboLocation;
            internal Factory.HorizontalStackPanel spStorageBin;
            internal Factory.CustomLabel lblStorageBin;
            internal Factory.CustomComboBox comboStorageBin;
            internal Factory.HorizontalStackPanel spRMStorageBin;
            internal Factory.CustomLabel lblRMStorageBin;
            internal Factory.CustomComboBox comboRMStorageBin;
            internal Factory.HorizontalStackPanel spParty;
            internal Factory.CustomLabel lblParty;
            /// <summary>
            /// comboParty is one of three combos wired to both PreviewTextInput and PreviewKeyDown.
            /// The other two are comboScrapGroup and comboContraAccount.
            /// </summary>
            internal Factory.CustomComboBox comboParty;
            internal Factory.HorizontalStackPanel spScrapGroup;
            internal Factory.CustomLabel lblScrapGroup;
            /// <summary>
            /// comboScrapGroup is wired to handlers named comboProductGroup_*. The subscription in
            /// AttachLayoutHandlers is the only link between this field and that code.
            /// </summary>
            internal Factory.CustomComboBox comboScrapGroup;
            internal Factory.HorizontalStackPanel spQty;
            internal Factory.CustomLabel lblQty;
            internal Factory.DecimalTextBox txtQty;
            internal Factory.HorizontalStackPanel spRate;
            internal Factory.CustomLabel lblRate;
            internal Factory.DecimalTextBox txtRate;
            internal Factory.HorizontalStackPanel spGetScrapProducts;
            internal Factory.CustomLabel lblGetScrapProducts;
            /// <summary>
            /// btnGetScrapProducts is subscribed to btnGet_Click. btnGetProducts is subscribed to
            /// btnGetProduct_Click. The handler names do not follow the button names, so trace them
            /// through AttachLayoutHandlers.
            /// </summary>
            internal Factory.CustomButton btnGetScrapProducts;
            internal Factory.HorizontalStackPanel spGetProducts;
            internal Factory.CustomLabel lblGetProducts;
            internal Factory.CustomButton btnGetProducts;
            internal Factory.HorizontalStackPanel spCreditLimit;
            internal Factory.CustomLabel lblCreditLimit;
            /// <summary>
            /// txtCreditLimit and txtPartyBalance are CustomTextBox, not DecimalTextBox. Whatever
            /// fills them works with the text form of the value.
            /// </summary>
            internal Factory.CustomTextBox txtCreditLimit;
            internal Factory.HorizontalStackPanel spPartyBalance;
            internal Factory.CustomLabel lblPartyBalance;
            internal Factory.CustomTextBox txtPartyBalance;
            internal Factory.HorizontalStackPanel spDescription;
            internal Factory.CustomLabel lblDescription;
            internal Factory.CustomTextBox txtDescription;
            internal Factory.HorizontalStackPanel spDueDate;
            internal Factory.CustomLabel lblDueDate;
            internal Factory.TransDatePicker dpDueDate;
            internal Factory.HorizontalStackPanel spPendingOrders;
            internal Factory.CustomLabel lblPendingOrders;
            /// <summary>
            /// btnPendingOrders starts a block of five pending-document buttons. Each one gets its
            /// own Click handler below.
            /// </summary>
            internal Factory.CustomButton btnPendingOrders;
            internal Factory.HorizontalStackPanel spPOsProductWise;
            internal Factory.CustomLabel lblPOsProductWise;
            /// <summary>
            /// btnPOsProductWise is subscribed to btnPendingOrdersProductWise_Click, not to a
            /// handler named after the button.
            /// </summary>
            internal Factory.CustomButton btnPOsProductWise;
            internal Factory.HorizontalStackPanel spPendingDeliveries;
            internal Factory.CustomLabel lblPendingDeliveries;
            internal Factory.CustomButton btnPendingDeliveries;
            internal Factory.HorizontalStackPanel spPendingMaterialIssues;
            internal Factory.CustomLabel lblPendingMaterialIssues;
            internal Factory.CustomButton btnPendingMaterialIssues;
            internal Factory.HorizontalStackPanel spPendingMaterialReceipts;
            internal Factory.CustomLabel lblPendingMaterialReceipts;
            internal Factory.CustomButton btnPendingMaterialReceipts;
            internal Factory.HorizontalStackPanel spContraAccount;
            internal Factory.CustomLabel lblContraAccount;
            /// <summary>
            /// comboContraAccount gets PreviewTextInput and PreviewKeyDown handlers, like
            /// comboParty.
            /// </summary>
            internal Factory.CustomComboBox comboContraAccount;
            internal Factory.HorizontalStackPanel spTaxClass;
            internal Factory.CustomLabel lblTaxClass;
            internal Factory.CustomComboBox comboTaxClass;
            internal Factory.HorizontalStackPanel spPriceList;
            internal Factory.CustomLabel lblPriceList;
            internal Factory.CustomComboBox comboPriceList;
            internal Factory.HorizontalStackPanel spVoucherType;
            internal Factory.CustomLabel lblVoucherType;
            internal Factory.CustomComboBox comboVoucherType;
            internal Factory.HorizontalStackPanel spAgent;
            internal Factory.CustomLabel lblAgent;
            internal Factory.CustomComboBox comboAgent;
            internal Factory.HorizontalStackPanel spTransporter;
            internal Factory.CustomLabel lblTransporter;
            internal Factory.CustomComboBox comboTransporter;
            internal Factory.HorizontalStackPanel spExecutive;
            internal Factory.CustomLabel lblExecutive;
            internal Factory.CustomComboBox comboExecutive;
            internal Factory.HorizontalStackPanel spTransType;
            internal Factory.CustomLabel lblTransType;
            internal Factory.CustomComboBox comboTransType;
            internal Factory.HorizontalStackPanel spCopyVNo;
            internal Factory.CustomLabel lblCopyVNo;
            /// <summary>
            /// txtCopyVNo is a TextBoxInStakePanel. Its companion btnCopyFill gets a Click handler
            /// in AttachLayoutHandlers.
            /// </summary>
            internal Factory.TextBoxInStakePanel txtCopyVNo;
            internal Factory.CustomButton btnCopyFill;
            internal Factory.HorizontalStackPanel spRemovelTime;
            internal Factory.CustomLabel lblRemovelTime;
            internal Factory.CustomTextBox txtRemovelTime;
            internal Factory.HorizontalStackPanel spRefBillNo;
            internal Factory.CustomLabel lblRefBillNo;
            internal Factory.CustomTextBox txtRefBillNo;
            internal Factory.HorizontalStackPanel spRefBillDate;
            internal Factory.CustomLabel lblRefBillDate;
            internal Factory.TransDatePicker dpRefBillDate;
            internal Factory.HorizontalStackPanel spLRNo;
            internal Factory.CustomLabel lblLRNo;
            internal Factory.CustomTextBox txtLRNo;
            internal Factory.HorizontalStackPanel spLRDate;
            internal Factory.CustomLabel lblLRDate;
            internal Factory.TransDatePicker dpLRDate;
            internal Factory.HorizontalStackPanel spBroker;
            internal Factory.CustomLabel lblBroker;
            internal Factory.CustomTextBox txtBroker;
            internal Factory.HorizontalStackPanel spWaybill;
            internal Factory.CustomLabel lblWaybill;
            internal Factory.CustomTextBox txtWaybill;
            internal Factory.HorizontalStackPanel spVehicle;
            internal Factory.CustomLabel lblVehicle;
            internal Factory.CustomTextBox txtVehicle;
            internal Factory.HorizontalStackPanel spDriver;
            internal Factory.CustomLabel lblDriver;
            internal Factory.CustomTextBox txtDriver;
            internal Factory.HorizontalStackPanel spRemarks;
            internal Factory.CustomLabel lblRemarks;
            internal Factory.CustomTextBox txtRemarks;
            /// <summary>
            /// These panels and labels declare no input of their own. They pair by suffix with the
            /// button and checkbox fields in the first block, for example spTaxableCharges with
            /// btnTaxableCharges.
            /// </summary>
            internal Factory.HorizontalStackPanel spTaxableCharges;
            internal Factory.CustomLabel lblTaxableCharges;
            internal Factory.HorizontalStackPanel spPay;
            internal Factory.CustomLabel lblPay;
            internal Factory.HorizontalStackPanel spBillsAdjustment;
            internal Factory.CustomLabel lblBillsAdjustment;
            internal Factory.HorizontalStackPanel spManualTaxes;
            internal Factory.CustomLabel lblManualTaxes;
            internal Factory.HorizontalStackPanel spInclusive;
            internal Factory.CustomLabel lblInclusive;
            internal Factory.HorizontalStackPanel spCForm;
            internal Factory.CustomLabel lblCForm;
            internal Factory.HorizontalStackPanel spImport;
            internal Factory.CustomLabel lblImport;
            internal Factory.HorizontalStackPanel spClearAss;
            internal Factory.CustomLabel lblClearAss;
            internal Factory.HorizontalStackPanel spCaptiveInvoice;
            internal Factory.CustomLabel lblCaptiveInvoice;

            /// <summary>
            /// The summary group uses the same sp/lbl/input triple pattern as the header. Every
            /// input in it is a DecimalTextBox except comboRoundoffType.
            /// </summary>
            internal Factory.CustomGroupBox gbSummary;
            internal Factory.CustomScrollViewer svSummarySalesTransaction;
            internal Factory.VerticalWrapPanel wpSummary;
            internal Factory.HorizontalStackPanel spCharges;
            internal Factory.CustomLabel lblCharges;
            internal Factory.DecimalTextBox txtCharges;
            internal Factory.HorizontalStackPanel spDeductions;
            internal Factory.CustomLabel lblDeductions;
            internal Factory.DecimalTextBox txtDeductions;
            internal Factory.HorizontalStackPanel spBillDiscRate;
            internal Factory.CustomLabel lblBillDiscRate;
            internal Factory.DecimalTextBox txtBillDiscRate;
            internal Factory.HorizontalStackPanel spBillDisc;
            internal Factory.CustomLabel lblBillDisc;
            internal Factory.DecimalTextBox txtBillDisc;
            internal Factory.HorizontalStackPanel spRoundoffType;
            internal Factory.CustomLabel lblRoundoffType;
            /// <summary>
            /// comboRoundoffType is the only combo in the summary. No handler is attached to it in
            /// this class.
            /// </summary>
            internal Factory.CustomComboBox comboRoundoffType;
            internal Factory.HorizontalStackPanel spRoundoff;
            internal Factory.CustomLabel lblRoundoff;
            internal Factory.DecimalTextBox txtRoundoff;
            internal Factory.HorizontalStackPanel spBillValue;
            internal Factory.CustomLabel lblBillValue;
            internal Factory.DecimalTextBox txtBillValue;
            internal Factory.HorizontalStackPanel spAdjusted;
            internal Factory.CustomLabel lblAdjusted;
            internal Factory.DecimalTextBox txtAdjusted;
            internal Factory.HorizontalStackPanel spPayments;
            internal Factory.CustomLabel lblPayments;
            internal Factory.DecimalTextBox txtPayments;
            internal Factory.HorizontalStackPanel spBalance;
            internal Factory.CustomLabel lblBalance;
            internal Factory.DecimalTextBox txtBalance;

            /// <summary>
            /// The scroll viewer and tab control hold two tabs: ProductsTabItem, with dgBody and
            /// dgFooter, and BOMTabItem, with dgBody1 and dgFooter1.
            /// </summary>
            internal Factory.CustomScrollViewer svDataGrid;
            internal Factory.CustomTabControl propertiesTabControl;
            internal Factory.CustomTabItem ProductsTabItem;
            internal Factory.CustomGrid bodyGrid;
            /// <summary>
            /// The dgBody columns come in three kinds. Some are editable: template, combo, qty,
            /// rate, amount and percentage columns. Others are ReadOnly* columns. Which kind a
            /// field has decides whether the grid accepts input in that column.
            /// </summary>
            internal Factory.EntryDataGrid dgBody;
            internal Factory.EntryDataGridTemplateColumn dgtmpProductsGroup;
            internal Factory.EntryDataGridTemplateColumn dgtmpProduct;
            internal Factory.EntryDataGridTemplateColumn dgtmpGrade;
            /// <summary>
            /// dgtcImage is a template column despite its dgtc prefix. The prefix does not reliably
            /// tell you the column type.
            /// </summary>
            internal Factory.EntryDataGridTemplateColumn dgtcImage;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcDescription;
            internal Factory.EntryDataGridReadOnlyQtyColumn dgtcBalance;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcGroup;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcBrand;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcCategory;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcSubCategory;
            /// <summary>
            /// dgComboColor and dgComboExecutive are the only combo-box columns in the line grid.
            /// </summary>
            internal Factory.EntryDataGridComboBoxColumn dgComboColor;
            internal Factory.EntryDataGridTemplateColumn dgSalesAcc;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingVNo;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingDate;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcOrderType;
            internal Factory.EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
            internal Factory.EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
            internal Factory.EntryDataGridTemplateColumn dgUnit;
            internal Factory.EntryDataGridReadOnlyQtyColumn dgtcCF;
            /// <summary>
            /// dgtcQty is editable, while dgtcQtyInBase and dgtcCF next to it are read-only qty
            /// columns.
            /// </summary>
            internal Factory.EntryDataGridQtyColumn dgtcQty;
            internal Factory.EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
            internal Factory.EntryDataGridRateColumn dgtcMRP;
            internal Factory.EntryDataGridRateColumn dgtcRate;
            internal Factory.EntryDataGridAmountColumn dgtcEDMRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcEDM;
            internal Factory.EntryDataGridReadOnlyRateColumn dgtcMRPMinusRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcMRPAmount;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcGross;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcMRPAmountMinusGross;
            /// <summary>
            /// The discount columns alternate between an editable percentage column and an editable
            /// amount column. Examples are dgtcDiscRate with dgtcDisc, and dgtcAddlDiscRate with
            /// dgtcAddlDisc. dgtcTotalDisc is read-only.
            /// </summary>
            internal Factory.EntryDataGridPercentageColumn dgtcDiscRate;
            internal Factory.EntryDataGridAmountColumn dgtcDisc;
            internal Factory.EntryDataGridPercentageColumn dgtcAddlDiscRate;
            internal Factory.EntryDataGridAmountColumn dgtcAddlDisc;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcTotalDisc;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc;
            /// <summary>
            /// From dgtcAssVal to dgtcNet, every column is read-only. Some are typed as rate
            /// columns and others as amount columns.
            /// </summary>
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcAssVal;
            internal Factory.EntryDataGridReadOnlyRateColumn dgtcCustomsDutyRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCustomsDuty;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcAVForED;
            internal Factory.EntryDataGridReadOnlyRateColumn dgtcBEDRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcBED;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcEdCess;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcAddlDutyRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcAddlDuty;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcTotalDuties;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcAVForVAT;
            internal Factory.EntryDataGridReadOnlyRateColumn dgtcVATRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcVAT;
            internal Factory.EntryDataGridReadOnlyRateColumn dgtcCSTRate;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcCST;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcTotalTaxes;
            internal Factory.EntryDataGridReadOnlyAmountColumn dgtcNet;
            internal Factory.EntryDataGridComboBoxColumn dgComboExecutive;
            internal Factory.EntryDataGridTextColumn dgtcLineInfo;

            /// <summary>
            /// dgFooter declares one dgtcFtr* column for each dgBody column, in the same
            /// declaration order, 59 of each. Adding a body column without a matching footer field
            /// breaks that one-to-one pairing.
            /// </summary>
            internal Factory.EntryFooterDataGrid dgFooter;
            internal Factory.EntryDataGridTextColumn dgtcFtrProductGroup;
            internal Factory.EntryDataGridTextColumn dgtcFtrProduct;
            internal Factory.EntryDataGridTextColumn dgtcFtrGrade;
            internal Factory.EntryDataGridTextColumn dgtcFtrImage;
            internal Factory.EntryDataGridTextColumn dgtcFtrDescription;
            internal Factory.EntryDataGridTextColumn dgtcFtrBalance;
            internal Factory.EntryDataGridTextColumn dgtcFtrGroup;
            internal Factory.EntryDataGridTextColumn dgtcFtrBrand;
            internal Factory.EntryDataGridTextColumn dgtcFtrCategory;
            internal Factory.EntryDataGridTextColumn dgtcFtrSubCategory;
            internal Factory.EntryDataGridTextColumn dgtcFtrColor;
            internal Factory.EntryDataGridTextColumn dgtcFtrSalesAcc;
            internal Factory.EntryDataGridTextColumn dgtcFtrPendingVNo;
            internal Factory.EntryDataGridTextColumn dgtcFtrPendingDate;
            internal Factory.EntryDataGridTextColumn dgtcFtrPendingRefBillNo;
            internal Factory.EntryDataGridTextColumn dgtcFtrPendingRefBillDate;
            internal Factory.EntryDataGridTextColumn dgtcFtrOrderType;
            internal Factory.EntryDataGridTextColumn dgtcFtrPendingQty;
            internal Factory.EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
            internal Factory.EntryDataGridTextColumn dgtcFtrUnit;
            internal Factory.EntryDataGridTextColumn dgtcFtrCF;
            /// <summary>
            /// dgtcFtrQty and dgtcFtrQtyInBase are amount columns, while most descriptive footer
            /// columns are text columns. The footer types differ from the body types for the same
            /// position.
            /// </summary>
            internal Factory.EntryDataGridAmountColumn dgtcFtrQty;
            internal Factory.EntryDataGridAmountColumn dgtcFtrQtyInBase;
            internal Factory.EntryDataGridTextColumn dgtcFtrMRP;
            internal Factory.EntryDataGridTextColumn dgtcFtrRate;
            internal Factory.EntryDataGridRateColumn dgtcFtrEDMRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrEDM;
            internal Factory.EntryDataGridTextColumn dgtcFtrMRPMinusRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrMRPAmount;
            internal Factory.EntryDataGridAmountColumn dgtcFtrGross;
            internal Factory.EntryDataGridAmountColumn dgtcFtrMRPAmountMinusGross;
            internal Factory.EntryDataGridTextColumn dgtcFtrDiscRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrDisc;
            internal Factory.EntryDataGridTextColumn dgtcFtrAddlDiscRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrAddlDisc;
            internal Factory.EntryDataGridAmountColumn dgtcFtrTotalDisc;
            /// <summary>
            /// dgtcFtrGMD is the footer partner of dgtcGrossMinusDisc. It is the one footer field
            /// whose suffix is not the body suffix.
            /// </summary>
            internal Factory.EntryDataGridAmountColumn dgtcFtrGMD;
            internal Factory.EntryDataGridAmountColumn dgtcFtrAssVal;
            internal Factory.EntryDataGridRateColumn dgtcFtrCustomsDutyRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrCustomsDuty;
            internal Factory.EntryDataGridAmountColumn dgtcFtrAVForED;
            internal Factory.EntryDataGridRateColumn dgtcFtrBEDRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrBED;
            internal Factory.EntryDataGridRateColumn dgtcFtrEdCessRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrEdCess;
            internal Factory.EntryDataGridRateColumn dgtcFtrSHEdCessRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrSHEdCess;
            internal Factory.EntryDataGridRateColumn dgtcFtrAddlDutyRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrAddlDuty;
            internal Factory.EntryDataGridAmountColumn dgtcFtrTotalDuties;
            internal Factory.EntryDataGridAmountColumn dgtcFtrAVForVAT;
            internal Factory.EntryDataGridTextColumn dgtcFtrVATRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrVAT;
            internal Factory.EntryDataGridRateColumn dgtcFtrCSTRate;
            internal Factory.EntryDataGridAmountColumn dgtcFtrCST;
            internal Factory.EntryDataGridAmountColumn dgtcFtrTotalTaxes;
            internal Factory.EntryDataGridAmountColumn dgtcFtrNet;
            internal Factory.EntryDataGridTextColumn dgtcFtrExecutive;
            internal Factory.EntryDataGridTextColumn dgtcFtrLineInfo;

            /// <summary>
            /// The star labels are plain WPF Label fields. Their 20 suffixes match a subset of
            /// line-grid columns, from Color through LineInfo, including GMD.
            /// </summary>
            internal WrapPanel wpCustomRunBinding;
            internal Label starColor;
            internal Label starMRP;
            internal Label starRate;
            internal Label starMRPMinusRate;
            internal Label starMRPAmount;
            internal Label starGross;
            internal Label starMRPAmountMinusGross;
            internal Label starDiscRate;
            internal Label starDisc;
            internal Label starGMD;
            internal Label starAddlDiscRate;
            internal Label starAddlDisc;
            internal Label starAssVal;
            internal Label starVATRate;
            internal Label starVAT;
            internal Label starCSTRate;
            internal Label starCST;
            internal Label starNet;
            internal Label starExecutive;
            internal Label starLineInfo;

            /// <summary>
            /// The BOM tab has its own grid and footer. dgBody1 declares five columns and dgFooter1
            /// declares five footer columns in matching order.
            /// </summary>
            internal Factory.CustomTabItem BOMTabItem;
            internal Factory.CustomGrid BOMProductsbodyGrid;
            internal Factory.EntryDataGrid dgBody1;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcFinishedProduct;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcBOMProduct;
            internal Factory.EntryDataGridReadOnlyTextColumn dgtcBOMProductsGroup;
            internal Factory.EntryDataGridTemplateColumn dgtmpBOMGrade;
            /// <summary>
            /// dgtcScrapQty is the only quantity column in dgBody1, and it is read-only.
            /// </summary>
            internal Factory.EntryDataGridReadOnlyQtyColumn dgtcScrapQty;
            internal Factory.EntryFooterDataGrid dgFooter1;
            internal Factory.EntryDataGridTextColumn dgtcFtrFinishedProduct;
            internal Factory.EntryDataGridTextColumn dgtcFtrBOMProduct;
            internal Factory.EntryDataGridTextColumn dgtcFtrBOMProductsGroup;
            internal Factory.EntryDataGridTextColumn dgtcFtrBOMGrade;
            /// <summary>
            /// dgtcFtrSRMQty is the footer partner of dgtcScrapQty. Unlike the other BOM footer
            /// columns, it is a qty column rather than a text column.
            /// </summary>
            internal Factory.EntryDataGridQtyColumn dgtcFtrSRMQty;

            /// <summary>
            /// Subscribes event handlers to the controls declared above. Every control it touches
            /// must already be assigned, or the first += on a null field throws
            /// NullReferenceException. Because += adds a delegate each time, calling this a second
            /// time makes every handler run twice per event. It should run exactly once per
            /// instance.
            /// </summary>
            private void AttachLayoutHandlers()
            {
                // Button Click fires on mouse and keyboard activation of the button alike, so
                // these handlers run for both.
                btnTaxableCharges.Click += btnTaxableCharges_Click;
                btnPay.Click += btnPay_Click;
                btnBillsAdjustment.Click += btnBillsAdjustment_Click;
                // Checked and Unchecked are subscribed as pairs so both transitions are handled.
                // In WPF, setting IsChecked from code also raises these events. Example: setting
                // chbxImport.IsChecked = true runs chbxImport_Checked, the same as a user click
                // would.
                chbxManualTaxes.Checked += chbxManualTaxes_Checked;
                chbxManualTaxes.Unchecked += chbxManualTaxes_Unchecked;
                chbxImport.Checked += chbxImport_Checked;
                chbxImport.Unchecked += chbxImport_Unchecked;
                btnGSF.Click += btnGSF_Click;
                btnBrowse.Click += btnBrowse_Click;
                chbxCaptiveInvoice.Checked += chbxCaptiveInvoice_Checked;
                chbxCaptiveInvoice.Unchecked += chbxCaptiveInvoice_Unchecked;
                // PreviewTextInput and PreviewKeyDown are tunnelling events. They reach these
                // handlers before the combo box processes the keystroke, so a handler that sets
                // e.Handled stops the combo from seeing that input.
                comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
                comboParty.PreviewTextInput += comboParty_PreviewTextInput;
                // PreviewKeyDown reports keys that produce no text, such as navigation keys.
                // PreviewTextInput does not report them, which is why both are attached here.
                comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
                // The scrap-group combo reuses the comboProductGroup_* handlers. Any change to
                // those handlers affects comboScrapGroup.
                comboScrapGroup.PreviewTextInput += comboProductGroup_PreviewTextInput;
                comboScrapGroup.PreviewKeyDown += comboProductGroup_PreviewKeyDown;
                // The two get buttons go to differently named handlers, btnGet_Click and
                // btnGetProduct_Click. Swapping these two lines would swap what the buttons do.
                btnGetScrapProducts.Click += btnGet_Click;
                btnGetProducts.Click += btnGetProduct_Click;
                // Each pending-document button has its own handler. None of them share a delegate.
                btnPendingOrders.Click += btnPendingOrders_Click;
                btnPOsProductWise.Click += btnPendingOrdersProductWise_Click;
                btnPendingDeliveries.Click += btnPendingDeliveries_Click;
                btnPendingMaterialIssues.Click += btnPendingMaterialIssues_Click;
                btnPendingMaterialReceipts.Click += btnPendingMaterialReceipts_Click;
                // comboContraAccount gets the same pair of preview subscriptions as comboParty,
                // each pointing to its own comboContraAccount_* handler.
                comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
                comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
                // btnCopyFill is the last control wired here.
                btnCopyFill.Click += btnCopyFill_Click;
            }
        }
    }
}
