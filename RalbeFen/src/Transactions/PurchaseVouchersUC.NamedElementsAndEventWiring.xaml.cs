/*
 * Holds a reference to each named element of the purchase voucher control and subscribes the
 * control's handlers to their events. The fields cover several sections: header inputs, summary
 * totals, the serial-number and product-detail entry panels, the body and footer grid columns, and
 * a row of star labels. AttachEventHandlers wires buttons to Click and paired check boxes to
 * Checked and Unchecked. It routes most header inputs to one shared key handler, dpDate_KeyDown,
 * and gives the party, contra-account and product pickers their own preview handlers. The method
 * reads these fields, so it can only run once they hold their elements, and it is meant to run
 * once per instance.
 */
#region Using Directives
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using PrivoLia;
using TalleTor;
using TalleTor.Rules;
using ValdaVio;
using FensaLia;
using System.Net.Http.Headers;
using DevExpress.Xpf.Grid;
using BrivaVio;
using System.Data.SqlClient;
using DevExpress.Xpf.Bars;
using FenlaTra;
using Newtonsoft.Json;

using DevExpress.Xpf.Printing;
using GarlaRex.ControlFactory;
using ZendaVan;
#endregion

namespace RalbeFen.Transactions
{
    #region PurchaseVouchersUC
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl, ITransaction
    {
        #region Named Elements
        /// <summary>
        /// The element fields are internal, so any code in the assembly can reach them as well as
        /// this class. Each field is null until it is assigned. Every field that
        /// AttachEventHandlers dereferences must be set before that method runs; otherwise the
        /// first null one throws a NullReferenceException, and the subscriptions listed after it
        /// are never made.
        /// </summary>
        internal CustomGrid mainGridPanel;
        /// <summary>
        /// hrd and brd are RowDefinition objects, so code holding them can read or set each row's
        /// Height directly rather than going through the grid's RowDefinitions collection.
        /// </summary>
        internal System.Windows.Controls.RowDefinition hrd;
        internal System.Windows.Controls.RowDefinition brd;
        /// <summary>
        /// wpVoucherDisplay and lblEmpty are plain WPF WrapPanel and Label types rather than the
        /// Custom* controls used for most other elements, and AttachEventHandlers subscribes to
        /// neither.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpVoucherDisplay;
        internal System.Windows.Controls.Label lblEmpty;
        /// <summary>
        /// Each CustomButton from here down to btnBrowse gets a Click handler in
        /// AttachEventHandlers. These are btnChargesDeductions, btnPay, btnBillsAdjustment,
        /// btnAllocatedCosts, btnImportCosts, btnHSNSummary, btnBarcode, btnSearchPanel,
        /// btnDocumentAttchment, btnGSF and btnBrowse, so a click on any of them reaches code in
        /// this class.
        /// </summary>
        internal CustomButton btnChargesDeductions;
        internal CustomButton btnPay;
        internal CustomButton btnBillsAdjustment;
        internal CustomButton btnAllocatedCosts;
        internal CustomButton btnImportCosts;
        internal CustomButton btnHSNSummary;
        /// <summary>
        /// Fourteen plain WPF check boxes are declared in this block. Only chbxImport,
        /// chbxNonInventory, chbxBSD and chbxMT get Checked and Unchecked handlers in
        /// AttachEventHandlers. chbxQtyPopUp, chbxAllowFQWithZeroBillValue, chbxInclusive,
        /// chbxDNIP, chbxCOTQ, chbxCForm, chbxAMLTSR, chbxRC, chbxSMU and chbxFQWDA get none there,
        /// so a toggle on these ten raises nothing handled by that method; their IsChecked value
        /// can still be read at any time.
        /// </summary>
        internal System.Windows.Controls.CheckBox chbxQtyPopUp;
        internal System.Windows.Controls.CheckBox chbxAllowFQWithZeroBillValue;
        internal System.Windows.Controls.CheckBox chbxInclusive;
        internal System.Windows.Controls.CheckBox chbxDNIP;
        internal CustomButton btnBarcode;
        internal CustomButton btnSearchPanel;
        internal CustomButton btnDocumentAttchment;
        internal System.Windows.Controls.CheckBox chbxImport;
        internal CustomButton btnGSF;
        internal CustomButton btnBrowse;
        internal System.Windows.Controls.CheckBox chbxNonInventory;
        internal System.Windows.Controls.CheckBox chbxCOTQ;
        internal System.Windows.Controls.CheckBox chbxCForm;
        internal System.Windows.Controls.CheckBox chbxBSD;
        internal System.Windows.Controls.CheckBox chbxAMLTSR;
        internal System.Windows.Controls.CheckBox chbxRC;
        internal System.Windows.Controls.CheckBox chbxSMU;
        internal System.Windows.Controls.CheckBox chbxFQWDA;
        internal System.Windows.Controls.CheckBox chbxMT;
        /// <summary>
        /// Most header entries follow one naming pattern: a HorizontalStackPanel named sp, a
        /// CustomLabel named lbl and an input, all sharing a stem (spBranch, lblBranch,
        /// comboBranch). Keep the pattern when adding a header field so that the three stay easy to
        /// match.
        /// </summary>
        internal CustomGrid headerGrid;
        internal CustomGroupBox gbPurchase;
        internal CustomScrollViewer svHeader;
        internal VerticalWrapPanel wpHeader;
        internal HorizontalStackPanel spDate;
        internal CustomLabel lblDate;
        /// <summary>
        /// dpDate is the only HeaderDatePicker. dpDueDate, dpRefBillDate and dpLRDate are
        /// TransDatePicker, and dpExpiryDate is TransDefaultDatePicker. The first four get
        /// dpDate_KeyDown on PreviewKeyUp, while dpExpiryDate gets no key handler in
        /// AttachEventHandlers.
        /// </summary>
        internal HeaderDatePicker dpDate;
        internal HorizontalStackPanel spBranch;
        internal CustomLabel lblBranch;
        /// <summary>
        /// comboBranch, comboCurrency, comboExchangeRateType, comboLocation, comboStorageBin and
        /// comboTransitBin all route KeyDown to the shared dpDate_KeyDown. Only comboBranch also
        /// has its own PreviewTextInput and PreviewKeyDown handlers.
        /// </summary>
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
        internal HorizontalStackPanel spCostingExRate;
        internal CustomLabel lblCostingExRate;
        internal DecimalTextBox txtCostingExRate;
        internal HorizontalStackPanel spLocation;
        internal CustomLabel lblLocation;
        internal CustomComboBox comboLocation;
        internal HorizontalStackPanel spStorageBin;
        internal CustomLabel lblStorageBin;
        internal CustomComboBox comboStorageBin;
        internal HorizontalStackPanel spTransitBin;
        internal CustomLabel lblTransitBin;
        internal CustomComboBox comboTransitBin;
        internal HorizontalStackPanel spPartyAlias;
        internal CustomLabel lblPartyAlias;
        /// <summary>
        /// All three party pickers are CustomPartyComboBox. In AttachEventHandlers each gets
        /// PreviewTextInput and PreviewKeyDown handlers, but only comboParty also gets a
        /// PreviewKeyUp handler and the shared dpDate_KeyDown. Keys typed in the alias and
        /// alias-code boxes therefore reach only their own preview handlers.
        /// </summary>
        internal CustomPartyComboBox comboPartyAlias;
        internal HorizontalStackPanel spPartyAliasCode;
        internal CustomLabel lblPartyAliasCode;
        internal CustomPartyComboBox comboPartyAliasCode;
        internal HorizontalStackPanel spParty;
        internal CustomLabel lblParty;
        internal CustomPartyComboBox comboParty;
        internal HorizontalStackPanel spGroup;
        internal CustomLabel lblGroup;
        /// <summary>
        /// Of the text boxes from txtGroup to txtPartyBalance, AttachEventHandlers subscribes only
        /// txtCreditDays, and only to GotFocus. The others get no handler there, so keys typed in
        /// them never reach dpDate_KeyDown.
        /// </summary>
        internal CustomTextBox txtGroup;
        internal HorizontalStackPanel spDescription;
        internal CustomLabel lblDescription;
        internal CustomTextBox txtDescription;
        internal HorizontalStackPanel spCreditLimit;
        internal CustomLabel lblCreditLimit;
        internal CustomTextBox txtCreditLimit;
        internal HorizontalStackPanel spCreditDays;
        internal CustomLabel lblCreditDays;
        internal CustomTextBox txtCreditDays;
        internal HorizontalStackPanel spLeadDays;
        internal CustomLabel lblLeadDays;
        internal CustomTextBox txtLeadDays;
        internal HorizontalStackPanel spPartyBalance;
        internal CustomLabel lblPartyBalance;
        internal CustomTextBox txtPartyBalance;
        internal HorizontalStackPanel spDueDate;
        internal CustomLabel lblDueDate;
        internal TransDatePicker dpDueDate;
        internal HorizontalStackPanel spPendingOrders;
        internal CustomLabel lblPendingOrders;
        /// <summary>
        /// Each of the four pending-document buttons (btnPendingOrders, btnPendingReceipts,
        /// btnPendingOrdersAdv, btnDMSPendings) has its own Click handler. Their labels and panels
        /// take no events.
        /// </summary>
        internal CustomButton btnPendingOrders;
        internal HorizontalStackPanel spPendingReceipts;
        internal CustomLabel lblPendingReceipts;
        internal CustomButton btnPendingReceipts;
        internal HorizontalStackPanel spPendingOrdersAdv;
        internal CustomLabel lblPendingOrdersAdv;
        internal CustomButton btnPendingOrdersAdv;
        internal HorizontalStackPanel spDMSPendings;
        internal CustomLabel lblDMSPendings;
        internal CustomButton btnDMSPendings;
        internal HorizontalStackPanel spContraAccount;
        internal CustomLabel lblContraAccount;
        /// <summary>
        /// Of the header combo boxes from comboContraAccount to comboCostCentre, every one receives
        /// dpDate_KeyDown on KeyDown except comboTCSAccount. comboTCSAccount gets no handler in
        /// AttachEventHandlers, and comboContraAccount additionally gets its own three preview
        /// handlers.
        /// </summary>
        internal CustomComboBox comboContraAccount;
        internal HorizontalStackPanel spTCSAccount;
        internal CustomLabel lblTCSAccount;
        internal CustomComboBox comboTCSAccount;
        internal HorizontalStackPanel spTaxClass;
        internal CustomLabel lblTaxClass;
        internal CustomComboBox comboTaxClass;
        internal HorizontalStackPanel spPriceList;
        internal CustomLabel lblPriceList;
        internal CustomComboBox comboPriceList;
        internal HorizontalStackPanel spRRPPriceList;
        internal CustomLabel lblRRPPriceList;
        internal CustomComboBox comboRRPPriceList;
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
        internal HorizontalStackPanel spCopyVNo;
        internal CustomLabel lblCopyVNo;
        /// <summary>
        /// txtCopyVNo is a TextBoxInStakePanel, not a CustomTextBox. It still takes dpDate_KeyDown
        /// through AddHandler, and btnCopyFill beside it is wired to Click.
        /// </summary>
        internal TextBoxInStakePanel txtCopyVNo;
        internal CustomButton btnCopyFill;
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
        internal HorizontalStackPanel spDiscRate;
        internal CustomLabel lblDiscRate;
        /// <summary>
        /// Neither txtDiscRate nor txtAddlDiscRate gets a handler in AttachEventHandlers. The only
        /// events wired in this pair of rows are the Click handlers of btnDiscUpdate and btnUpdate.
        /// </summary>
        internal DecimalTextBox txtDiscRate;
        internal CustomButton btnDiscUpdate;
        internal HorizontalStackPanel spAddlDiscRate;
        internal CustomLabel lblAddlDiscRate;
        internal DecimalTextBox txtAddlDiscRate;
        internal CustomButton btnUpdate;
        /// <summary>
        /// In the block headed by wpConsignmentNoFill, only btnConsignmentNoFill and
        /// btnExpiryDateFill get handlers, both Click. Inputs such as txtConsignmentNo, txtRWVAT,
        /// comboRack, txtMarginPercentage and dpExpiryDate are not subscribed in
        /// AttachEventHandlers.
        /// </summary>
        internal VerticalWrapPanel wpConsignmentNoFill;
        internal HorizontalStackPanel spConsignmentNo;
        internal CustomLabel lblConsignmentNo;
        internal CustomTextBox txtConsignmentNo;
        internal HorizontalStackPanel spRatioWithVAT;
        internal CustomLabel lblRWVAT;
        internal DecimalTextBox txtRWVAT;
        internal HorizontalStackPanel spRatioWithoutVAT;
        internal CustomLabel lblRWOVAT;
        internal DecimalTextBox txtRWOVAT;
        internal HorizontalStackPanel spRack;
        internal CustomLabel lblRack;
        internal CustomComboBox comboRack;
        internal HorizontalStackPanel spStyleNumber;
        internal CustomLabel lblStyleNumber;
        internal CustomTextBox txtStyleNumber;
        internal HorizontalStackPanel spDiscAmount;
        internal CustomLabel lblDiscAmount;
        internal DecimalTextBox txtDiscAmount;
        internal HorizontalStackPanel spMarginPercentage;
        internal CustomLabel lblMarginPercentage;
        internal DecimalTextBox txtMarginPercentage;
        internal HorizontalStackPanel spSalesDiscPercentage;
        internal CustomLabel lblSalesDiscPercentage;
        internal DecimalTextBox txtSalesDiscPercentage;
        internal CustomButton btnConsignmentNoFill;
        internal HorizontalStackPanel spExpiryDate;
        internal CustomLabel lblExpiryDate;
        internal TransDefaultDatePicker dpExpiryDate;
        internal CustomButton btnExpiryDateFill;
        /// <summary>
        /// txtInfo1 to txtInfo4 and txtRemarks each receive dpDate_KeyDown on KeyDown, like the
        /// other header text boxes wired in AttachEventHandlers.
        /// </summary>
        internal HorizontalStackPanel spInfo1;
        internal CustomLabel lblInfo1;
        internal CustomTextBox txtInfo1;
        internal HorizontalStackPanel spInfo2;
        internal CustomLabel lblInfo2;
        internal CustomTextBox txtInfo2;
        internal HorizontalStackPanel spInfo3;
        internal CustomLabel lblInfo3;
        internal CustomTextBox txtInfo3;
        internal HorizontalStackPanel spInfo4;
        internal CustomLabel lblInfo4;
        internal CustomTextBox txtInfo4;
        internal HorizontalStackPanel spRemarks;
        internal CustomLabel lblRemarks;
        internal CustomTextBox txtRemarks;
        /// <summary>
        /// These panel and label fields reuse the stems of the buttons and check boxes declared
        /// near the top, for example spChargesDeductions and lblChargesDeductions beside
        /// btnChargesDeductions. Only the inputs are wired to events.
        /// </summary>
        internal HorizontalStackPanel spChargesDeductions;
        internal CustomLabel lblChargesDeductions;
        internal HorizontalStackPanel spPay;
        internal CustomLabel lblPay;
        internal HorizontalStackPanel spBillsAdjustment;
        internal CustomLabel lblBillsAdjustment;
        internal HorizontalStackPanel spAllocatedCosts;
        internal CustomLabel lblAllocatedCosts;
        internal HorizontalStackPanel spImportCosts;
        internal CustomLabel lblImportCosts;
        internal HorizontalStackPanel spHSNSummary;
        internal CustomLabel lblHSNSummary;
        internal HorizontalStackPanel spInclusive;
        internal CustomLabel lblInclusive;
        internal HorizontalStackPanel spBarcode;
        internal CustomLabel lblBarcode;
        internal HorizontalStackPanel spDocumentAttchment;
        internal CustomLabel lblDocumentAttchment;
        internal HorizontalStackPanel spImport;
        internal CustomLabel lblImport;
        internal HorizontalStackPanel spDNIP;
        internal CustomLabel lblDNIP;
        internal HorizontalStackPanel spQtyPopUp;
        internal CustomLabel lblQtyPopUp;
        internal HorizontalStackPanel spAFQZBV;
        internal CustomLabel lblAFQZBV;
        internal HorizontalStackPanel spNI;
        internal CustomLabel lblNI;
        internal HorizontalStackPanel spCOTQ;
        internal CustomLabel lblCOTQ;
        internal HorizontalStackPanel spCForm;
        internal CustomLabel lblCForm;
        internal HorizontalStackPanel spBSD;
        internal CustomLabel lblBSD;
        internal HorizontalStackPanel spAMLTSR;
        internal CustomLabel lblAMLTSR;
        internal HorizontalStackPanel spRC;
        internal CustomLabel lblRC;
        internal HorizontalStackPanel spSMU;
        internal CustomLabel lblSMU;
        internal HorizontalStackPanel spFQWDA;
        internal CustomLabel lblFQWDA;
        internal HorizontalStackPanel spMT;
        internal CustomLabel lblMT;
        internal HorizontalStackPanel spSearchPanel;
        internal CustomLabel lblSearchPanel;
        /// <summary>
        /// No summary field gets a handler in AttachEventHandlers, including comboRoundoffType.
        /// txtRoundoff is the only DecimalTextBoxWithNegativeValue among them; every other summary
        /// amount box is a DecimalTextBox.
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
        internal HorizontalStackPanel spBVBeforeTCS;
        internal CustomLabel lblBVBeforeTCS;
        internal DecimalTextBox txtBVBeforeTCS;
        internal HorizontalStackPanel spTCSAmt;
        internal CustomLabel lblTCSAmt;
        internal DecimalTextBox txtTCSAmt;
        internal HorizontalStackPanel spRoundoffType;
        internal CustomLabel lblRoundoffType;
        internal CustomComboBox comboRoundoffType;
        internal HorizontalStackPanel spRoundoff;
        internal CustomLabel lblRoundoff;
        internal DecimalTextBoxWithNegativeValue txtRoundoff;
        internal HorizontalStackPanel spBillValue;
        internal CustomLabel lblBillValue;
        internal DecimalTextBox txtBillValue;
        internal HorizontalStackPanel spICValue;
        internal CustomLabel lblICValue;
        internal DecimalTextBox txtICValue;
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
        /// The serial-number group wires three inputs. txtSerialNo sends KeyDown to
        /// txtBarcode_KeyDown, comboWSProduct gets five separate subscriptions, and btnAdd gets
        /// Click. spOR and lblor take no events.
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
        /// In the product-details group, AttachEventHandlers wires chbxFWIsMB and chbxIsMB (both
        /// CustomCheckBox) to Checked and Unchecked, comboProduct to two preview handlers, and
        /// btnAddProducts to Click. The brand, category, type, variant, style, color and size
        /// combos, the text boxes, btnBrowse1 and btnClear get nothing there.
        /// </summary>
        internal CustomGroupBox gbProductsDetails;
        internal CustomScrollViewer svProductsDetails;
        internal VerticalWrapPanel wpProductsDetails;
        internal HorizontalStackPanel spFWIsMB;
        internal CustomLabel lblFWIsMB;
        internal CustomCheckBox chbxFWIsMB;
        internal HorizontalStackPanel spProduct;
        internal CustomLabel lblProduct;
        internal CustomComboBox comboProduct;
        internal HorizontalStackPanel spIsMB;
        internal CustomLabel lblIsMB;
        internal CustomCheckBox chbxIsMB;
        internal HorizontalStackPanel spBrand;
        internal CustomLabel lblBrand;
        internal CustomComboBox comboBrand;
        internal HorizontalStackPanel spCategory;
        internal CustomLabel lblCategory;
        internal CustomComboBox comboCategory;
        internal HorizontalStackPanel spSubCategory;
        internal CustomLabel lblSubCategory;
        internal CustomComboBox comboSubCategory;
        internal HorizontalStackPanel spType;
        internal CustomLabel lblType;
        internal CustomComboBox comboType;
        internal HorizontalStackPanel spSubType;
        internal CustomLabel lblSubType;
        internal CustomComboBox comboSubType;
        internal HorizontalStackPanel spVariant;
        internal CustomLabel lblVariant;
        internal CustomComboBox comboVariant;
        internal HorizontalStackPanel spStyle;
        internal CustomLabel lblStyle;
        internal CustomComboBox comboStyle;
        internal HorizontalStackPanel spStyleNo;
        internal CustomLabel lblStyleNo;
        internal CustomTextBox txtStyleNo;
        internal HorizontalStackPanel spPartNo2;
        internal CustomLabel lblPartNo2;
        internal CustomTextBox txtPertNo2;
        internal HorizontalStackPanel spColor;
        internal CustomLabel lblColor;
        internal CustomComboBox comboColor;
        internal HorizontalStackPanel spFromSize;
        internal CustomLabel lblFromSize;
        internal CustomComboBox comboFromSize;
        internal HorizontalStackPanel spToSize;
        internal CustomLabel lblToSize;
        internal CustomComboBox comboToSize;
        internal HorizontalStackPanel spTotalQty;
        internal CustomLabel lblTotalQty;
        /// <summary>
        /// txtTotalQty is a DecimalTextBox and gets no handler in AttachEventHandlers.
        /// </summary>
        internal DecimalTextBox txtTotalQty;
        internal HorizontalStackPanel spImage;
        internal CustomLabel lblImage;
        internal CustomButton btnBrowse1;
        internal CustomButton btnClear;
        internal HorizontalStackPanel spAddProducts;
        internal CustomLabel lblAddProducts;
        internal CustomButton btnAddProducts;
        internal CustomScrollViewer svDataGrid;
        internal CustomGrid bodyGrid;
        /// <summary>
        /// dgBody and every one of its 125 column fields, dgtcIsFQ to dgtcBCPrint, are left out of
        /// AttachEventHandlers. Each column's declared type pairs an editability with a value kind;
        /// for example, dgtcQty is EntryDataGridQtyColumn while dgtcQtyInBase is
        /// EntryDataGridReadOnlyQtyColumn.
        /// </summary>
        internal EntryDataGrid dgBody;
        internal EntryDataGridTemplateColumn dgtcIsFQ;
        internal EntryDataGridTemplateColumn dgtmpProductAlias;
        internal EntryDataGridTemplateColumn dgtmpProduct;
        internal EntryDataGridTemplateColumn dgtcImage;
        internal EntryDataGridReadOnlyTextColumn dgtcCode;
        internal EntryDataGridReadOnlyTextColumn dgtcDescription;
        internal EntryDataGridReadOnlyTextColumn dgtcHSN;
        internal EntryDataGridReadOnlyQtyColumn dgtcBalance;
        internal EntryDataGridReadOnlyTextColumn dgtcGroup;
        internal EntryDataGridReadOnlyAmountColumn dgtcWeight;
        internal EntryDataGridTemplateColumn dgtmpLTI;
        internal EntryDataGridTextColumn dgtcConsignmentNo;
        internal EntryDataGridTemplateColumn dgBrand;
        internal EntryDataGridTemplateColumn dgCategory;
        internal EntryDataGridTemplateColumn dgSubCategory;
        internal EntryDataGridTemplateColumn dgType;
        internal EntryDataGridTemplateColumn dgSubType;
        internal EntryDataGridTemplateColumn dgStyle;
        internal EntryDataGridTemplateColumn dgVariant;
        internal EntryDataGridReadOnlyTextColumn dgtcBrand;
        internal EntryDataGridReadOnlyTextColumn dgtcCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcSubCategory;
        internal EntryDataGridReadOnlyTextColumn dgtcType;
        internal EntryDataGridReadOnlyTextColumn dgtcSubType;
        internal EntryDataGridReadOnlyTextColumn dgtcStyle;
        internal EntryDataGridReadOnlyTextColumn dgtcVariant;
        internal EntryDataGridTextColumn dgtcPartNo2;
        internal EntryDataGridTemplateColumn dgtcHistory;
        internal EntryDataGridTemplateColumn dgColor;
        internal EntryDataGridTemplateColumn dgSize;
        internal EntryDataGridTemplateColumn dgRack;
        internal EntryDataGridTextColumn dgtcStyleNo;
        internal EntryDataGridTemplateColumn dgPurchaseAcc;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingVNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingDate;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillNo;
        internal EntryDataGridReadOnlyTextColumn dgtcPendingRefBillDate;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcPendingBalanceQty;
        internal EntryDataGridTemplateColumn dgUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcCF;
        internal EntryDataGridTemplateColumn dgtcExpiryDate;
        internal EntryDataGridQtyColumn dgtcQty;
        internal EntryDataGridReadOnlyQtyColumn dgtcQtyInBase;
        internal EntryDataGridQtyColumn dgtcQtyToPrint;
        internal EntryDataGridTemplateColumn dgtmpBSD;
        internal EntryDataGridTextColumn dgtcNarration4;
        internal EntryDataGridReadOnlyTextColumn dgtcFreeUnit;
        internal EntryDataGridReadOnlyQtyColumn dgtcFreeCF;
        internal EntryDataGridQtyColumn dgtcFreeQty;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalWeight;
        /// <summary>
        /// dgckbManualBarcode and dgckbIsUnique are the only check-box columns in the body grid.
        /// </summary>
        internal EntryDataGridCheckBoxColumn dgckbManualBarcode;
        internal EntryDataGridCheckBoxColumn dgckbIsUnique;
        internal EntryDataGridTemplateColumn dgtmpRMA;
        internal EntryDataGridTextColumn dgtcRateConverter;
        internal EntryDataGridRateColumn dgtcRate;
        internal EntryDataGridRateColumn dgtcRRP;
        internal EntryDataGridReadOnlyRateColumn dgtcLCPQ;
        internal EntryDataGridDependentRateColumn dgtcMRP;
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPMarginPercentage;
        internal EntryDataGridReadOnlyAmountColumn dgtcMRPAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclRate;
        internal EntryDataGridRateColumn dgtcPRate;
        internal EntryDataGridAmountColumn dgtcEditRatioWithVAT;
        internal EntryDataGridAmountColumn dgtcEditRatioWithoutVAT;
        internal EntryDataGridReadOnlyRateColumn dgtcRatioWithVAT;
        internal EntryDataGridReadOnlyRateColumn dgtcRatioWithoutVAT;
        internal EntryDataGridDependentAmountColumn dgtcProfitPerc;
        internal EntryDataGridRateColumn dgtcMarginPercentage;
        internal EntryDataGridDependentRateColumn dgtcSalesRate;
        internal EntryDataGridRateColumn dgtcSalesRateInCC;
        internal EntryDataGridRateColumn dgtcSaleDiscPercentage;
        internal EntryDataGridRateColumn dgtcSaleDiscAmount;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetSaleRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSRateGross;
        internal EntryDataGridReadOnlyAmountColumn dgtcSRateAssVal;
        internal EntryDataGridReadOnlyAmountColumn dgtcSRateMarginPercentage;
        internal EntryDataGridQtyColumn dgtcSchemeQty;
        internal EntryDataGridRateColumn dgtcSchemeDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcGross;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclGross;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossInCC;
        /// <summary>
        /// dgtcDiscRate is the only EntryDataGridDependencyPercentageColumn in the body grid;
        /// dgtcAddlDiscRate uses the plain EntryDataGridPercentageColumn.
        /// </summary>
        internal EntryDataGridDependencyPercentageColumn dgtcDiscRate;
        internal EntryDataGridAmountColumn dgtcDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcDiscInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcAddlDiscBase;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclAddlDiscBase;
        internal EntryDataGridPercentageColumn dgtcAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclAddlDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcInclTotalDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcGrossMinusDisc;
        internal EntryDataGridReadOnlyAmountColumn dgtcAssVal;
        internal EntryDataGridReadOnlyAmountColumn dgtcNLC;
        internal EntryDataGridReadOnlyAmountColumn dgtcNLCInCC;
        internal EntryDataGridReadOnlyRateColumn dgtcBEDRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcBED;
        internal EntryDataGridReadOnlyAmountColumn dgtcSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcST;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcEdCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcSHEdCess;
        internal EntryDataGridReadOnlyRateColumn dgtcVATRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcVAT;
        internal EntryDataGridReadOnlyAmountColumn dgtcVATInCC;
        internal EntryDataGridReadOnlyRateColumn dgtcCSTRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCST;
        internal EntryDataGridReadOnlyAmountColumn dgtcCessRate;
        internal EntryDataGridReadOnlyAmountColumn dgtcCess;
        internal EntryDataGridReadOnlyAmountColumn dgtcNet;
        internal EntryDataGridReadOnlyAmountColumn dgtcNetInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcLWC;
        internal EntryDataGridReadOnlyAmountColumn dgtcLWCInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcLC;
        internal EntryDataGridReadOnlyAmountColumn dgtcLCInCC;
        internal EntryDataGridReadOnlyAmountColumn dgtcLCPU;
        internal EntryDataGridReadOnlyAmountColumn dgtcLCPUInCC;
        /// <summary>
        /// dgComboExecutive is the only EntryDataGridComboBoxColumn in the body grid; the other
        /// selectable columns such as dgUnit and dgColor are template columns.
        /// </summary>
        internal EntryDataGridComboBoxColumn dgComboExecutive;
        internal EntryDataGridTextColumn dgtcLineInfo;
        internal EntryDataGridTextColumn dgtcNarration1;
        internal EntryDataGridTextColumn dgtcNarration5;
        internal EntryDataGridTemplateColumn dgtcBCPrint;
        /// <summary>
        /// dgFooter also declares 125 column fields. They follow the body columns position by
        /// position, each with Ftr in its name; for example, dgtcRate is the 56th body column and
        /// dgtcFtrRate the 56th footer column. Keep both lists in the same order when adding or
        /// moving a column.
        /// </summary>
        internal EntryFooterDataGrid dgFooter;
        internal EntryDataGridTextColumn dgtmpFtrIsFQ;
        internal EntryDataGridTextColumn dgtcFtrProductAlias;
        internal EntryDataGridTextColumn dgtmpFtrProduct;
        internal EntryDataGridTextColumn dgtcFtrImage;
        internal EntryDataGridTextColumn dgtcFtrCode;
        internal EntryDataGridTextColumn dgtcFtrDescription;
        internal EntryDataGridTextColumn dgtcFtrHSN;
        internal EntryDataGridTextColumn dgtcFtrBalance;
        internal EntryDataGridTextColumn dgtcFtrGroup;
        internal EntryDataGridAmountColumn dgtcFtrWeight;
        internal EntryDataGridTextColumn dgtcFtrLTI;
        internal EntryDataGridTextColumn dgtcFtrConsignmentNo;
        internal EntryDataGridTextColumn dgtcFtrTBrand;
        internal EntryDataGridTextColumn dgtcFtrTCategory;
        internal EntryDataGridTextColumn dgtcFtrTSubCategory;
        internal EntryDataGridTextColumn dgtcFtrTType;
        internal EntryDataGridTextColumn dgtcFtrTSubType;
        internal EntryDataGridTextColumn dgtcFtrTStyle;
        internal EntryDataGridTextColumn dgtcFtrTVariant;
        internal EntryDataGridTextColumn dgtcFtrBrand;
        internal EntryDataGridTextColumn dgtcFtrCategory;
        internal EntryDataGridTextColumn dgtcFtrSubCategory;
        internal EntryDataGridTextColumn dgtcFtrType;
        internal EntryDataGridTextColumn dgtcFtrSubType;
        internal EntryDataGridTextColumn dgtcFtrStyle;
        internal EntryDataGridTextColumn dgtcFtrVariant;
        internal EntryDataGridTextColumn dgtcFtrPartNo2;
        internal EntryDataGridTextColumn dgtcFtrHistory;
        internal EntryDataGridTextColumn dgtcFtrColor;
        internal EntryDataGridTextColumn dgtcFtrSize;
        internal EntryDataGridTextColumn dgtcFtrRack;
        internal EntryDataGridTextColumn dgtcFtrStyleNo;
        internal EntryDataGridTextColumn dgtmpFtrPurchaseAcc;
        internal EntryDataGridTextColumn dgtcFtrPendingVNo;
        internal EntryDataGridTextColumn dgtcFtrPendingDate;
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillNo;
        internal EntryDataGridTextColumn dgtcFtrPendingRefBillDate;
        internal EntryDataGridTextColumn dgtcFtrPendingQty;
        internal EntryDataGridTextColumn dgtcFtrPendingBalanceQty;
        internal EntryDataGridTextColumn dgtmpFtrUnit;
        internal EntryDataGridTextColumn dgtcFtrCF;
        internal EntryDataGridTextColumn dgtcFtrExpiryDate;
        /// <summary>
        /// Footer column types do not copy the body's read-only types. dgtcFtrQty, dgtcFtrQtyInBase
        /// and dgtcFtrQtyToPrint are all EntryDataGridQtyColumn, although the body's dgtcQtyInBase
        /// is read-only.
        /// </summary>
        internal EntryDataGridQtyColumn dgtcFtrQty;
        internal EntryDataGridQtyColumn dgtcFtrQtyInBase;
        internal EntryDataGridQtyColumn dgtcFtrQtyToPrint;
        internal EntryDataGridTextColumn dgtmpFtrBSD;
        internal EntryDataGridTextColumn dgtcFtrNarration4;
        internal EntryDataGridTextColumn dgtcFtrFreeUnit;
        internal EntryDataGridTextColumn dgtcFtrFreeCF;
        internal EntryDataGridQtyColumn dgtcFtrFreeQty;
        internal EntryDataGridAmountColumn dgtcFtrTotalWeight;
        internal EntryDataGridTextColumn dgtcFtrManualBarcode;
        internal EntryDataGridTextColumn dgtcFtrIsUnique;
        internal EntryDataGridTextColumn dgtmpFtrRMA;
        internal EntryDataGridTextColumn dgtcFtrRateConverter;
        internal EntryDataGridRateColumn dgtcFtrRate;
        internal EntryDataGridRateColumn dgtcFtrRRP;
        internal EntryDataGridRateColumn dgtcFtrLCPQ;
        internal EntryDataGridAmountColumn dgtcFtrMRP;
        internal EntryDataGridAmountColumn dgtcFtrMRPMarginPercentage;
        internal EntryDataGridAmountColumn dgtcFtrMRPAmount;
        internal EntryDataGridTextColumn dgtcFtrInclRate;
        internal EntryDataGridRateColumn dgtcFtrPRate;
        internal EntryDataGridRateColumn dgtcFtrEditableRatioWithVAT;
        internal EntryDataGridRateColumn dgtcFtrEditableRatioWithoutVAT;
        internal EntryDataGridRateColumn dgtcFtrRatioWithVAT;
        internal EntryDataGridRateColumn dgtcFtrRatioWithoutVAT;
        internal EntryDataGridRateColumn dgtcFtrProfitPerc;
        internal EntryDataGridTextColumn dgtcFtrMarginPercentage;
        internal EntryDataGridRateColumn dgtcFtrSRate;
        internal EntryDataGridRateColumn dgtcFtrSRateInCC;
        internal EntryDataGridTextColumn dgtcFtrSaleDiscPercentage;
        internal EntryDataGridAmountColumn dgtcFtrSaleDiscAmount;
        internal EntryDataGridQtyColumn dgtcFtrNetsaleRate;
        internal EntryDataGridRateColumn dgtcFtrSRateGross;
        internal EntryDataGridRateColumn dgtcFtrSRateAssValue;
        internal EntryDataGridRateColumn dgtcFtrSRateProfitPercentage;
        internal EntryDataGridQtyColumn dgtcFtrSchemeQty;
        internal EntryDataGridTextColumn dgtcFtrSchemeDisc;
        internal EntryDataGridAmountColumn dgtcFtrGross;
        internal EntryDataGridAmountColumn dgtcFtrInclGross;
        internal EntryDataGridAmountColumn dgtcFtrGrossInCC;
        internal EntryDataGridRateColumn dgtcFtrDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrDisc;
        internal EntryDataGridAmountColumn dgtcFtrInclDisc;
        internal EntryDataGridAmountColumn dgtcFtrDiscInCC;
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscBase;
        internal EntryDataGridAmountColumn dgtcFtrInclAddlDiscBase;
        internal EntryDataGridAmountColumn dgtcFtrAddlDiscRate;
        internal EntryDataGridAmountColumn dgtcFtrAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrInclAddlDisc;
        internal EntryDataGridAmountColumn dgtcFtrTotalDisc;
        internal EntryDataGridAmountColumn dgtcFtrInclTotalDisc;
        internal EntryDataGridAmountColumn dgtcFtrGMD;
        internal EntryDataGridAmountColumn dgtcFtrAssVal;
        internal EntryDataGridAmountColumn dgtcFtrNLC;
        internal EntryDataGridAmountColumn dgtcFtrNLCInCC;
        internal EntryDataGridRateColumn dgtcFtrBEDRate;
        internal EntryDataGridAmountColumn dgtcFtrBED;
        internal EntryDataGridRateColumn dgtcFtrSTRate;
        internal EntryDataGridAmountColumn dgtcFtrST;
        internal EntryDataGridRateColumn dgtcFtrEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrEdCess;
        internal EntryDataGridRateColumn dgtcFtrSHEdCessRate;
        internal EntryDataGridAmountColumn dgtcFtrSHEdCess;
        internal EntryDataGridRateColumn dgtcFtrVATRate;
        internal EntryDataGridAmountColumn dgtcFtrVAT;
        internal EntryDataGridAmountColumn dgtcFtrVATInCC;
        internal EntryDataGridRateColumn dgtcFtrCSTRate;
        internal EntryDataGridAmountColumn dgtcFtrCST;
        internal EntryDataGridRateColumn dgtcFtrCessRate;
        internal EntryDataGridAmountColumn dgtcFtrCess;
        internal EntryDataGridAmountColumn dgtcFtrNet;
        internal EntryDataGridAmountColumn dgtcFtrNetInCC;
        internal EntryDataGridRateColumn dgtcFtrLWC;
        internal EntryDataGridAmountColumn dgtcFtrLWCInCC;
        internal EntryDataGridRateColumn dgtcFtrLC;
        internal EntryDataGridAmountColumn dgtcFtrLCInCC;
        internal EntryDataGridRateColumn dgtcFtrLCPU;
        internal EntryDataGridAmountColumn dgtcFtrLCPUInCC;
        internal EntryDataGridTextColumn dgtmpFtrExecutive;
        internal EntryDataGridTextColumn dgtcFtrLineInfo;
        internal EntryDataGridTextColumn dgtcFtrNarration1;
        internal EntryDataGridTextColumn dgtcFtrNarration5;
        internal EntryDataGridTextColumn dgtcFtrBCPrint;
        /// <summary>
        /// wpCustomRunBinding is a plain WrapPanel followed by 36 plain Label fields. Each label is
        /// named star plus a stem that also appears in a body column field, such as starRate with
        /// dgtcRate and starExecutive with dgComboExecutive.
        /// </summary>
        internal System.Windows.Controls.WrapPanel wpCustomRunBinding;
        internal System.Windows.Controls.Label starProductAlias;
        internal System.Windows.Controls.Label starConsignmentNo;
        internal System.Windows.Controls.Label starPartNo2;
        internal System.Windows.Controls.Label starBrand;
        internal System.Windows.Controls.Label starCategory;
        internal System.Windows.Controls.Label starSubCategory;
        internal System.Windows.Controls.Label starColor;
        internal System.Windows.Controls.Label starSize;
        internal System.Windows.Controls.Label starRack;
        internal System.Windows.Controls.Label starStyleNo;
        internal System.Windows.Controls.Label starManualBarcode;
        internal System.Windows.Controls.Label starIsUnique;
        internal System.Windows.Controls.Label starExpiryDate;
        internal System.Windows.Controls.Label starRate;
        internal System.Windows.Controls.Label starRRP;
        internal System.Windows.Controls.Label starMRP;
        internal System.Windows.Controls.Label starMRPAmount;
        internal System.Windows.Controls.Label starEditRatioWithoutVAT;
        internal System.Windows.Controls.Label starEditRatioWithVAT;
        internal System.Windows.Controls.Label starGross;
        internal System.Windows.Controls.Label starGrossInCC;
        internal System.Windows.Controls.Label starSalesRate;
        internal System.Windows.Controls.Label starDiscRate;
        internal System.Windows.Controls.Label starDisc;
        internal System.Windows.Controls.Label starDiscInCC;
        internal System.Windows.Controls.Label starAddlDiscRate;
        internal System.Windows.Controls.Label starAddlDisc;
        internal System.Windows.Controls.Label starVATRate;
        internal System.Windows.Controls.Label starVAT;
        internal System.Windows.Controls.Label starVATInCC;
        internal System.Windows.Controls.Label starCSTRate;
        internal System.Windows.Controls.Label starCST;
        internal System.Windows.Controls.Label starNet;
        internal System.Windows.Controls.Label starNetInCC;
        internal System.Windows.Controls.Label starExecutive;
        /// <summary>
        /// starLineInfo is the last element field; none of the star labels take an event in
        /// AttachEventHandlers.
        /// </summary>
        internal System.Windows.Controls.Label starLineInfo;
        #endregion

        #region Event Wiring
        /// <summary>
        /// Subscribes handlers of this class to events of its named elements; nothing in this
        /// method removes them. Each += and AddHandler call adds one more subscription, so calling
        /// the method twice makes every handler run twice per event. The event sources are the
        /// control's own elements, so the subscriptions link the control only to its children.
        /// </summary>
        private void AttachEventHandlers()
        {
            // Buttons are wired first. Their order here has no effect at run time, because each
            // Click is raised only by its own button.
            btnChargesDeductions.Click += btnChargesDeductions_Click;
            btnPay.Click += btnPay_Click;
            btnBillsAdjustment.Click += btnBillsAdjustment_Click;
            btnAllocatedCosts.Click += btnAllocatedCosts_Click;
            btnImportCosts.Click += btnImportsCosts_Click;
            btnHSNSummary.Click += btnHSNSummary_Click;
            btnBarcode.Click += btnBarcode_Click;
            btnSearchPanel.Click += btnSearchPanel_Click;
            btnDocumentAttchment.Click += btnDocumentAttchment_Click;
            // Checked and Unchecked are raised whenever IsChecked changes to true or to false,
            // whether by a user click or by code setting IsChecked. A change to null raises
            // Indeterminate instead, which is not subscribed here.
            chbxImport.Checked += chbxImport_Checked;
            chbxImport.Unchecked += chbxImport_Unchecked;
            btnGSF.Click += btnGSF_Click;
            btnBrowse.Click += btnBrowse_Click;
            chbxNonInventory.Checked += chbxNonInventory_Checked;
            chbxNonInventory.Unchecked += chbxNonInventory_Unchecked;
            chbxBSD.Checked += chbxBSD_Checked;
            chbxBSD.Unchecked += chbxBSD_Unchecked;
            chbxMT.Checked += chbxMT_Checked;
            chbxMT.Unchecked += chbxMT_Unchecked;

            // Keyboard.PreviewKeyUpEvent tunnels from the root toward the focused element, so the
            // handler runs when the key is released, before elements inside the picker see that
            // release. The other inputs get the same handler on the bubbling KeyDownEvent instead.
            // For a single press, a date picker therefore reaches dpDate_KeyDown on release, while
            // a combo or text box reaches it on press.
            dpDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            // PreviewKeyDown tunnels before the bubbling KeyDown, so comboBranch_PreviewKeyDown
            // always runs before dpDate_KeyDown for the same key. The two events share one Handled
            // flag. If the preview handler sets Handled to true, the AddHandler registration
            // below, made without handledEventsToo, is skipped and dpDate_KeyDown does not run.
            comboBranch.PreviewTextInput += comboBranch_PreviewTextInput;
            comboBranch.PreviewKeyDown += comboBranch_PreviewKeyDown;
            // AddHandler on the combo itself also catches KeyDown bubbling up from elements inside
            // the combo's template, such as an editable text part. Because handledEventsToo is not
            // passed, it is false, and a KeyDown already marked handled by an inner element never
            // reaches dpDate_KeyDown.
            comboBranch.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboCurrency.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExchangeRateType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboLocation.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboStorageBin.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransitBin.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // Only the two preview handlers are attached to the alias and alias-code pickers. A
            // key press there stays out of dpDate_KeyDown unless it bubbles on to an ancestor that
            // is subscribed.
            comboPartyAlias.PreviewTextInput += comboPartyAlias_PreviewTextInput;
            comboPartyAlias.PreviewKeyDown += comboPartyAlias_PreviewKeyDown;
            comboPartyAliasCode.PreviewTextInput += comboPartyAliasCode_PreviewTextInput;
            comboPartyAliasCode.PreviewKeyDown += comboPartyAliasCode_PreviewKeyDown;
            // comboParty gets four key handlers. On a character key they run as PreviewKeyDown,
            // then KeyDown (dpDate_KeyDown), then PreviewTextInput, and PreviewKeyUp on release,
            // whatever their order of registration here. A Handled set in PreviewKeyDown stops
            // dpDate_KeyDown, but text input is a separate event and still arrives.
            comboParty.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboParty.PreviewTextInput += comboParty_PreviewTextInput;
            comboParty.PreviewKeyDown += comboParty_PreviewKeyDown;
            comboParty.PreviewKeyUp += comboParty_PreviewKeyUp;
            // GotFocus is raised when txtCreditDays gains logical focus, whether by mouse, Tab or
            // a Focus call in code. It is raised again on every return of focus, not just the
            // first time.
            txtCreditDays.GotFocus += txtCreditDays_GotFocus;
            // dpDueDate uses key up like dpDate, so dpDate_KeyDown sees its key release rather
            // than its key press.
            dpDueDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            btnPendingOrders.Click += btnPendingOrders_Click;
            btnPendingReceipts.Click += btnPendingReceipts_Click;
            btnPendingOrdersAdv.Click += btnPendingOrdersAdv_Click;
            btnDMSPendings.Click += btnDMSPendings_Click;
            // comboContraAccount gets the same set as comboParty: PreviewTextInput,
            // PreviewKeyDown, PreviewKeyUp and the shared KeyDown. The Handled rule therefore
            // applies in the same way, and its own PreviewKeyDown can keep a key from reaching
            // dpDate_KeyDown.
            comboContraAccount.PreviewTextInput += comboContraAccount_PreviewTextInput;
            comboContraAccount.PreviewKeyDown += comboContraAccount_PreviewKeyDown;
            comboContraAccount.PreviewKeyUp += comboContraAccount_PreviewKeyUp;
            comboContraAccount.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // From comboTaxClass to comboExecutive, each header combo routes KeyDown to
            // dpDate_KeyDown and has no other key handler, so every key press in them reaches that
            // shared handler unless an inner element marks it handled first.
            comboTaxClass.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboPriceList.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboRRPPriceList.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboBarcodePolicy.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboAgent.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboTransporter.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboVoucherType.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            comboExecutive.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // txtCopyVNo takes the shared handler through AddHandler, so KeyDown bubbling from
            // inside the TextBoxInStakePanel is caught too. btnCopyFill beside it has its own
            // Click handler.
            txtCopyVNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            btnCopyFill.Click += btnCopyFill_Click;
            txtRefBillNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // Both dpRefBillDate and dpLRDate use PreviewKeyUpEvent, matching dpDate and
            // dpDueDate. The text boxes between them use KeyDownEvent.
            dpRefBillDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            txtLRNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            dpLRDate.AddHandler(Keyboard.PreviewKeyUpEvent, new KeyEventHandler(dpDate_KeyDown));
            txtBroker.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtWaybill.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtVehicle.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtDriver.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            // These four Click handlers belong to buttons inside the header panel; their
            // neighbouring rate, consignment and expiry inputs are not subscribed.
            btnDiscUpdate.Click += btnDiscUpdate_Click;
            btnUpdate.Click += btnUpdate_Click;
            btnConsignmentNoFill.Click += btnConsignmentNoFill_Click;
            btnExpiryDateFill.Click += btnExpiryDateFill_Click;
            // The last header inputs to take the shared handler are txtInfo1 to txtInfo4 and
            // txtRemarks. A new header input that should act like the others needs the same
            // AddHandler call.
            txtInfo1.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtInfo2.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtInfo3.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtInfo4.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));
            txtRemarks.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(dpDate_KeyDown));

            // txtSerialNo's key presses go to txtBarcode_KeyDown on the bubbling KeyDown, not to
            // dpDate_KeyDown. Keys it marks handled are not passed on to the header's shared
            // handler.
            txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(txtBarcode_KeyDown));
            // comboWSProduct gets its own KeyDown handler via AddHandler, so it also sees KeyDown
            // bubbling up from its template parts, but only while the event is not yet handled.
            comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(comboWSProduct_KeyDown));
            // Loaded is raised when the combo joins a loaded element tree. If this method runs
            // after that has happened, comboWSProduct_Loaded waits for the next load and does not
            // run for the current one.
            comboWSProduct.Loaded += comboWSProduct_Loaded;
            // The preview handlers run before the KeyDown handler added above. A Handled set in
            // comboWSProduct_PreviewKeyDown keeps comboWSProduct_KeyDown from running for that
            // key.
            comboWSProduct.PreviewTextInput += comboWSProduct_PreviewTextInput;
            comboWSProduct.PreviewKeyDown += comboWSProduct_PreviewKeyDown;
            comboWSProduct.PreviewKeyUp += comboWSProduct_PreviewKeyUp;
            // btnAdd's Click is the only button event in the serial-number group.
            btnAdd.Click += btnAdd_Click;

            // Both multi-check boxes in the product-details group get Checked and Unchecked
            // handlers, so a change to either true or false reaches this class. A change to null
            // reaches neither.
            chbxFWIsMB.Checked += chbxFWIsMB_Checked;
            chbxFWIsMB.Unchecked += chbxFWIsMB_Unchecked;
            // comboProduct gets only preview handlers and no KeyDown subscription, unlike
            // comboWSProduct, so its key presses do not reach a KeyDown handler attached by this
            // method.
            comboProduct.PreviewTextInput += comboProduct_PreviewTextInput;
            comboProduct.PreviewKeyDown += comboProduct_PreviewKeyDown;
            chbxIsMB.Checked += chbxIsMB_Checked;
            chbxIsMB.Unchecked += chbxIsMB_Unchecked;
            // btnAddProducts is the last subscription; the product-details inputs above it have no
            // handlers here.
            btnAddProducts.Click += btnAddProducts_Click;
        }
        #endregion
    }
    #endregion
}
