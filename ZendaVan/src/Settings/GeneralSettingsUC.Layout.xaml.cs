/*
 * Builds the whole settings screen in code. Each field creates one control when the instance is
 * constructed, and InitializeComponent nests those controls into rows, wrap panels, scroll
 * viewers, grids and tab items. It then places sixteen tabs under one tab control with a save
 * button docked above it. Label-and-editor rows are filled through AddChildren, data grids get
 * their columns through AddColumns, and each finished section becomes the Content of its tab item.
 * Event handlers are attached only after the tree exists. InitializeComponent must run once per
 * instance, because it reuses these same field objects and never creates new ones.
 */
using GarlaRex.ControlFactory;
using BrivaVio;
using TalleTor;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZendaVan.Settings
{
    public partial class GeneralSettingsUC : UserControl
    {
        /// <summary>
        /// Created by a field initializer, like every control below, so it already exists before
        /// any constructor body or InitializeComponent runs. Its cast to ButtonBase in
        /// InitializeComponent, where Click is wired, requires that CustomButton derives from
        /// ButtonBase.
        /// </summary>
        internal CustomButton btnSave = new CustomButton();
        /// <summary>
        /// Top-level tab control. InitializeComponent adds the sixteen section tabs in a fixed
        /// order, which is the order they appear. It is the last child of the root DockPanel, so
        /// with the default LastChildFill it takes all the space below the save button.
        /// </summary>
        internal CustomTabControl tabControlOptions = new CustomTabControl();

        /// <summary>
        /// General section. Each sp row is a HorizontalStackPanel that holds a label followed by
        /// its editor. This only compiles because HorizontalStackPanel and VerticalWrapPanel derive
        /// from Panel, which AddChildren requires. The rows are added to wpGeneral in field order,
        /// and the nested day-end tab control goes last.
        /// </summary>
        internal CustomTabItem tabItemGeneral = new CustomTabItem();
        internal VerticalWrapPanel wpGeneral = new VerticalWrapPanel();
        internal HorizontalStackPanel spNoofDaystoSaveandEdit = new HorizontalStackPanel();
        internal CustomLabel lblNoofDaystoSaveandEdit = new CustomLabel();
        internal IntTextBox txtNoofDaystoSaveandEdit = new IntTextBox();
        internal HorizontalStackPanel spPreferedNIProduct = new HorizontalStackPanel();
        internal CustomLabel lblPreferedNIProduct = new CustomLabel();
        internal CustomComboBox comboPreferedNIProduct = new CustomComboBox();
        internal HorizontalStackPanel spSoftCopyFormat = new HorizontalStackPanel();
        internal CustomLabel lblSoftCopyFormat = new CustomLabel();
        internal CustomComboBox comboSoftCopyFormat = new CustomComboBox();
        internal HorizontalStackPanel spBarcodePanelType = new HorizontalStackPanel();
        internal CustomLabel lblBarcodePanelType = new CustomLabel();
        internal CustomComboBox comboBarcodePanelType = new CustomComboBox();
        internal HorizontalStackPanel spCostCentre = new HorizontalStackPanel();
        internal CustomLabel lblCostCentre = new CustomLabel();
        internal CustomComboBox comboCostCentre = new CustomComboBox();
        internal HorizontalStackPanel spPPGFCakeOrders = new HorizontalStackPanel();
        internal CustomLabel lblPPGFCakeOrders = new CustomLabel();
        /// <summary>
        /// Uses CustomComboCheckBox, a different type from the CustomComboBox editors in the rows
        /// above it.
        /// </summary>
        internal CustomComboCheckBox comboPPGFCakeOrders = new CustomComboCheckBox();
        /// <summary>
        /// A nested tab control with a single tab. The chain dgGeneralDayEnd → svdgGeneralDayEnd →
        /// tabGridGeneralDayEnd → tabItemGeneralDayEnd → tabGeneralDayEnd is built inside out, so
        /// each inner element is complete before it is attached to its parent.
        /// </summary>
        internal CustomTabControl tabGeneralDayEnd = new CustomTabControl();
        internal CustomTabItem tabItemGeneralDayEnd = new CustomTabItem();
        internal CustomGrid tabGridGeneralDayEnd = new CustomGrid();
        internal CustomScrollViewer svdgGeneralDayEnd = new CustomScrollViewer();
        /// <summary>
        /// Its cast to Selector for SelectionChanged requires that EntryDataGrid derives from
        /// Selector. It also has to be a DataGrid so that AddColumns accepts it.
        /// </summary>
        internal EntryDataGrid dgGeneralDayEnd = new EntryDataGrid();
        internal EntryDataGridTextColumn dgtcGeneralDayEnd = new EntryDataGridTextColumn();
        internal EntryDataGridTextColumn dgtcGDECaption = new EntryDataGridTextColumn();
        /// <summary>
        /// The third column, after the two text columns. AddColumns appends columns in argument
        /// order, so this order is the left-to-right display order.
        /// </summary>
        internal EntryDataGridTemplateColumn dgcheckGeneralDayEnd = new EntryDataGridTemplateColumn();

        /// <summary>
        /// Round-off section. In wpRoundoffAccount each check box sits directly before the account
        /// row it pairs with: sales check box, sales row, purchase check box, purchase row.
        /// </summary>
        internal CustomTabItem tabItemRoundoffSettings = new CustomTabItem();
        internal VerticalWrapPanel wpRoundoffAccount = new VerticalWrapPanel();
        /// <summary>
        /// A bare CheckBox placed straight into the wrap panel, not inside an sp row, so it has no
        /// CustomLabel beside it.
        /// </summary>
        internal CheckBox chbxDoNotPostToSaleAccount = new CheckBox();
        internal HorizontalStackPanel spSalesRoundoffAccount = new HorizontalStackPanel();
        internal CustomLabel lblRoundoffAccount = new CustomLabel();
        internal CustomComboBox comboSalesRoundoffAccount = new CustomComboBox();
        internal CheckBox chbxDoNotPostToPurchaseAccount = new CheckBox();
        internal HorizontalStackPanel spPurchaseRoundoffAccount = new HorizontalStackPanel();
        internal CustomLabel lblPurchaseRoundoffAccount = new CustomLabel();
        internal CustomComboBox comboPurchaseRoundoffAccount = new CustomComboBox();

        /// <summary>
        /// Post-dated cheque section: two label-and-combo rows. InitializeComponent routes text
        /// input from both combos to the same handler, comboPDCAccount_PreviewTextInput.
        /// </summary>
        internal CustomTabItem tabItemPDC = new CustomTabItem();
        internal VerticalWrapPanel wpPDC = new VerticalWrapPanel();
        internal HorizontalStackPanel spPDCAccount = new HorizontalStackPanel();
        internal CustomLabel lblPDCAccount = new CustomLabel();
        internal CustomComboBox comboPDCAccount = new CustomComboBox();
        internal HorizontalStackPanel spPersonalLedgerAccount = new HorizontalStackPanel();
        internal CustomLabel lblPersonalLedgerAccount = new CustomLabel();
        internal CustomComboBox comboPersonalLedgerAccount = new CustomComboBox();

        /// <summary>
        /// Print section. The two rows each hold a single CheckBox and no separate editor.
        /// </summary>
        internal CustomTabItem tabItemPrintSettings = new CustomTabItem();
        internal VerticalWrapPanel wpPrintSettings = new VerticalWrapPanel();
        internal HorizontalStackPanel spPrintOriginalCopyByReprintForAdministrator = new HorizontalStackPanel();
        /// <summary>
        /// Despite the lbl prefix this is a CheckBox. It is the only child of its row panel.
        /// </summary>
        internal CheckBox lblPrintOriginalCopyByReprintForAdministrator = new CheckBox();
        internal HorizontalStackPanel spNoOfCopiesShouldBeReadOnly = new HorizontalStackPanel();
        internal CheckBox lblNoOfCopiesShouldBeReadOnly = new CheckBox();

        /// <summary>
        /// Retail section. The three simple rows come first in wpRetailSettings, then the group box
        /// header, then the grid body, in that vertical order.
        /// </summary>
        internal CustomTabItem tabItemRetailSettings = new CustomTabItem();
        internal VerticalWrapPanel wpRetailSettings = new VerticalWrapPanel();
        internal HorizontalStackPanel spExchangeDays = new HorizontalStackPanel();
        internal CustomLabel lblExchangeDays = new CustomLabel();
        internal IntTextBox txtExchangeDays = new IntTextBox();
        internal HorizontalStackPanel spFromTimeRetail = new HorizontalStackPanel();
        internal CustomLabel lblFromTimeRetail = new CustomLabel();
        internal CustomTextBox txtFromTimeRetail = new CustomTextBox();
        internal HorizontalStackPanel spToTimeRetail = new HorizontalStackPanel();
        internal CustomLabel lblToTimeRetail = new CustomLabel();
        internal CustomTextBox txtToTimeRetail = new CustomTextBox();
        /// <summary>
        /// Group box whose content is the scroll viewer svHeader, which in turn wraps wpRetail. The
        /// branch, days and add rows therefore scroll inside the box, not with the whole tab.
        /// </summary>
        internal CustomGroupBox gbRetail = new CustomGroupBox();
        internal CustomScrollViewer svHeader = new CustomScrollViewer();
        internal VerticalWrapPanel wpRetail = new VerticalWrapPanel();
        internal HorizontalStackPanel spBranchRetail = new HorizontalStackPanel();
        internal CustomLabel lblBranch = new CustomLabel();
        internal CustomComboBox comboBranch = new CustomComboBox();
        internal HorizontalStackPanel spRetailDays = new HorizontalStackPanel();
        internal CustomLabel lblRetailDay = new CustomLabel();
        /// <summary>
        /// A CustomComboWithCheckBox, a different type from the CustomComboCheckBox fields
        /// elsewhere. In spRetailDays it sits between two labels: lblRetailDay before it and
        /// lblRetailDays after it.
        /// </summary>
        internal CustomComboWithCheckBox comboDaysRetail = new CustomComboWithCheckBox();
        internal CustomLabel lblRetailDays = new CustomLabel();
        internal HorizontalStackPanel spAdd = new HorizontalStackPanel();
        internal CustomLabel lblAdd = new CustomLabel();
        internal CustomButton btnAdd = new CustomButton();
        /// <summary>
        /// Body grid. It is the last item in wpRetailSettings and holds the scroll viewer around
        /// dgRetailSetting.
        /// </summary>
        internal CustomGrid bodyRetailSetting = new CustomGrid();
        internal CustomScrollViewer svdgRetailSetting = new CustomScrollViewer();
        internal EntryDataGrid dgRetailSetting = new EntryDataGrid();
        /// <summary>
        /// dgBranch and dgDays are the only two columns added to dgRetailSetting, in that order.
        /// </summary>
        internal EntryDataGridTemplateColumn dgBranch = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgDays = new EntryDataGridTemplateColumn();

        /// <summary>
        /// Hotel section: three label-and-editor rows, followed by tabHotelSettings, which is added
        /// last to wpHotelSettings.
        /// </summary>
        internal CustomTabItem tabItemHotelSettings = new CustomTabItem();
        internal VerticalWrapPanel wpHotelSettings = new VerticalWrapPanel();
        internal HorizontalStackPanel spRoomCheckOutIndicationMins = new HorizontalStackPanel();
        internal CustomLabel lblRoomCheckOutIndicationMins = new CustomLabel();
        internal IntTextBox txtRoomCheckOutIndicationMins = new IntTextBox();
        internal HorizontalStackPanel spFromTime = new HorizontalStackPanel();
        internal CustomLabel lblFromTime = new CustomLabel();
        internal CustomTextBox txtFromTime = new CustomTextBox();
        internal HorizontalStackPanel spToTime = new HorizontalStackPanel();
        internal CustomLabel lblToTime = new CustomLabel();
        internal CustomTextBox txtToTime = new CustomTextBox();
        /// <summary>
        /// Nested tab control with three tabs added in this order: tabItemEP, tabItemEB,
        /// tabItemDayEnd. Each tab follows the same chain of grid inside scroll viewer inside
        /// CustomGrid.
        /// </summary>
        internal CustomTabControl tabHotelSettings = new CustomTabControl();
        internal CustomTabItem tabItemEP = new CustomTabItem();
        internal CustomGrid tabGridEP = new CustomGrid();
        internal CustomScrollViewer svdgHotelEP = new CustomScrollViewer();
        internal EntryDataGrid dgHotelEP = new EntryDataGrid();
        /// <summary>
        /// Person-count column of dgHotelEP, paired with the charge column dgtcCharges. dgHotelEB
        /// repeats the same pattern with beds.
        /// </summary>
        internal EntryDataGridIntColumn dgtcPersons = new EntryDataGridIntColumn();
        internal EntryDataGridRateColumn dgtcCharges = new EntryDataGridRateColumn();
        internal CustomTabItem tabItemEB = new CustomTabItem();
        internal CustomGrid tabGridEB = new CustomGrid();
        internal CustomScrollViewer svdgHotelEB = new CustomScrollViewer();
        internal EntryDataGrid dgHotelEB = new EntryDataGrid();
        internal EntryDataGridIntColumn dgtcBeds = new EntryDataGridIntColumn();
        internal EntryDataGridRateColumn dgtcBedCharges = new EntryDataGridRateColumn();
        internal CustomTabItem tabItemDayEnd = new CustomTabItem();
        internal CustomGrid tabGridDayEnd = new CustomGrid();
        internal CustomScrollViewer svdgHotelDayEnd = new CustomScrollViewer();
        internal EntryDataGrid dgHotelDayEnd = new EntryDataGrid();
        internal EntryDataGridTextColumn dgtcDayEnd = new EntryDataGridTextColumn();
        /// <summary>
        /// Day-end check column. The hotel day-end grid has one text column and this template
        /// column, with no caption column, unlike the general day-end grid.
        /// </summary>
        internal EntryDataGridTemplateColumn dgcheckDayEnd = new EntryDataGridTemplateColumn();

        /// <summary>
        /// Production section. The tab item's content is svTabItemProduction, not the wrap panel
        /// itself, so the fourteen account rows scroll as a whole.
        /// </summary>
        internal CustomTabItem tabItemProduction = new CustomTabItem();
        /// <summary>
        /// Wraps wpProduction and is set directly as tabItemProduction.Content.
        /// </summary>
        internal CustomScrollViewer svTabItemProduction = new CustomScrollViewer();
        internal VerticalWrapPanel wpProduction = new VerticalWrapPanel();
        internal HorizontalStackPanel spProductionPersonalLedgerAccount = new HorizontalStackPanel();
        internal CustomLabel lblProductionPersonalLedgerAccount = new CustomLabel();
        /// <summary>
        /// The only plain CustomComboBox in this section. Its text input shares
        /// comboPDCAccount_PreviewTextInput with the two PDC combos.
        /// </summary>
        internal CustomComboBox comboProductionPersonalLedgerAccount = new CustomComboBox();
        internal HorizontalStackPanel spBEDAccount = new HorizontalStackPanel();
        internal CustomLabel lblBEDAccount = new CustomLabel();
        /// <summary>
        /// From here down to comboDiffermentAccount, every account editor is a CustomComboCheckBox,
        /// each in its own label row. All fourteen rows go into wpProduction in field order.
        /// </summary>
        internal CustomComboCheckBox comboBEDAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spEdCessAccount = new HorizontalStackPanel();
        internal CustomLabel lblEdCessAccount = new CustomLabel();
        internal CustomComboCheckBox comboEdCessAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spSHEdCessAccount = new HorizontalStackPanel();
        internal CustomLabel lblSHEdCessAccount = new CustomLabel();
        internal CustomComboCheckBox comboSHEdCessAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spAddlDutyAccount = new HorizontalStackPanel();
        internal CustomLabel lblAddlDutyAccount = new CustomLabel();
        internal CustomComboCheckBox comboAddlDutyAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spSTBEDAccount = new HorizontalStackPanel();
        internal CustomLabel lblSTBEDAccount = new CustomLabel();
        internal CustomComboCheckBox comboSTBEDAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spSTEdCessAccount = new HorizontalStackPanel();
        internal CustomLabel lblSTEdCessAccount = new CustomLabel();
        internal CustomComboCheckBox comboSTEdCessAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spSTSHEdCessAccount = new HorizontalStackPanel();
        internal CustomLabel lblSTSHEdCessAccount = new CustomLabel();
        internal CustomComboCheckBox comboSTSHEdCessAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spVATAccount = new HorizontalStackPanel();
        internal CustomLabel lblVATAccount = new CustomLabel();
        internal CustomComboCheckBox comboVATAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spCSTAccount = new HorizontalStackPanel();
        internal CustomLabel lblCSTAccount = new CustomLabel();
        internal CustomComboCheckBox comboCSTAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spCGBEDAccount = new HorizontalStackPanel();
        internal CustomLabel lblCGBEDAccount = new CustomLabel();
        internal CustomComboCheckBox comboCGBEDAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spCGEdCessAccount = new HorizontalStackPanel();
        internal CustomLabel lblCGEdCessAccount = new CustomLabel();
        internal CustomComboCheckBox comboCGEdCessAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spCGSHEdCessAccount = new HorizontalStackPanel();
        internal CustomLabel lblCGSHEdCessAccount = new CustomLabel();
        internal CustomComboCheckBox comboCGSHEdCessAccount = new CustomComboCheckBox();
        internal HorizontalStackPanel spDiffermentAccount = new HorizontalStackPanel();
        internal CustomLabel lblDiffermentAccount = new CustomLabel();
        internal CustomComboCheckBox comboDiffermentAccount = new CustomComboCheckBox();

        /// <summary>
        /// Payroll section. Its content is tabPayrollOptions, which holds the NAPSA tab first and
        /// the PAYE tab second.
        /// </summary>
        internal CustomTabItem tabItemPayRoll = new CustomTabItem();
        /// <summary>
        /// Nested tab control, filled only after both of its tab items have their content.
        /// </summary>
        internal CustomTabControl tabPayrollOptions = new CustomTabControl();
        internal CustomTabItem tabItemNAPSA = new CustomTabItem();
        internal VerticalWrapPanel wpNAPSA = new VerticalWrapPanel();
        internal HorizontalStackPanel spPayComponent = new HorizontalStackPanel();
        internal CustomLabel lblPayComponent = new CustomLabel();
        internal CustomComboBox comboPayComponent = new CustomComboBox();
        internal HorizontalStackPanel spMaxValue = new HorizontalStackPanel();
        internal CustomLabel lblMaxValue = new CustomLabel();
        /// <summary>
        /// txtMaxValue is a DecimalTextBox, while txtNAPSAPercentage is a PercentageTextBox.
        /// </summary>
        internal DecimalTextBox txtMaxValue = new DecimalTextBox();
        internal HorizontalStackPanel spNAPSAPercentage = new HorizontalStackPanel();
        internal CustomLabel lblNAPSAPercentage = new CustomLabel();
        internal PercentageTextBox txtNAPSAPercentage = new PercentageTextBox();
        /// <summary>
        /// This label and its check box are placed directly in wpNAPSA, not inside an sp row, so
        /// they wrap as two separate items. The same applies to lblCalOnBaseDays and
        /// chbxCalOnBaseDays.
        /// </summary>
        internal CustomLabel lblRequiredRoundOffForNAPSA = new CustomLabel();
        internal CheckBox chbxRequiredRoundOffForNAPSA = new CheckBox();
        internal CustomLabel lblCalOnBaseDays = new CustomLabel();
        /// <summary>
        /// Both Checked and Unchecked are wired, to chbxCalOnBaseDays_Checked and
        /// chbxCalOnBaseDays_Unchecked, so every change of state reaches a handler.
        /// </summary>
        internal CheckBox chbxCalOnBaseDays = new CheckBox();
        internal HorizontalStackPanel spBaseDays = new HorizontalStackPanel();
        internal CustomLabel lblBaseDays = new CustomLabel();
        internal IntTextBox txtBaseDays = new IntTextBox();
        /// <summary>
        /// PAYE tab. Its content is nested three levels deep: productGrid holds dataGroupGrid,
        /// which holds wpPAYE and tabGrid, in that order.
        /// </summary>
        internal CustomTabItem tabItemPAYE = new CustomTabItem();
        /// <summary>
        /// Outer grid of the PAYE tab. dataGroupGrid is its only child.
        /// </summary>
        internal CustomGrid productGrid = new CustomGrid();
        internal CustomGrid dataGroupGrid = new CustomGrid();
        internal VerticalWrapPanel wpPAYE = new VerticalWrapPanel();
        internal HorizontalStackPanel spPAYEPayComponent = new HorizontalStackPanel();
        internal CustomLabel lblPAYEPayComponent = new CustomLabel();
        /// <summary>
        /// Its text input goes to comboPayComponent_PreviewTextInput, the same handler used by the
        /// NAPSA comboPayComponent.
        /// </summary>
        internal CustomComboBox comboPayePayComponent = new CustomComboBox();
        internal HorizontalStackPanel spTemporaryPAYEPercentage = new HorizontalStackPanel();
        internal CustomLabel lblTemporaryPAYEPercentage = new CustomLabel();
        internal PercentageTextBox txtTemporaryPAYEPercentage = new PercentageTextBox();
        internal CustomLabel lblRequiredRoundOffForPAYE = new CustomLabel();
        internal CheckBox chbxRequiredRoundOffForPAYE = new CheckBox();
        /// <summary>
        /// Holds the scroll viewer around dgPayRoll. It is the second child of dataGroupGrid, added
        /// after wpPAYE.
        /// </summary>
        internal CustomGrid tabGrid = new CustomGrid();
        internal CustomScrollViewer svdgPayRoll = new CustomScrollViewer();
        internal EntryDataGrid dgPayRoll = new EntryDataGrid();
        internal EntryDataGridAmountColumn dgtcFromAmount = new EntryDataGridAmountColumn();
        internal EntryDataGridAmountColumn dgtcToAmount = new EntryDataGridAmountColumn();
        /// <summary>
        /// Third column of dgPayRoll, after the from-amount and to-amount columns.
        /// </summary>
        internal EntryDataGridRateColumn dgtcTaxRate = new EntryDataGridRateColumn();

        /// <summary>
        /// Colour section: tabColorSettings → ColorSettings → grColorSettings → svdgColorSettings →
        /// dgColorSettings. dgColorSettings shares dgPayRoll_PreviewMouseWheel with dgPayRoll.
        /// </summary>
        internal CustomTabItem tabColorSettings = new CustomTabItem();
        internal CustomGrid ColorSettings = new CustomGrid();
        internal CustomGrid grColorSettings = new CustomGrid();
        internal CustomScrollViewer svdgColorSettings = new CustomScrollViewer();
        internal EntryDataGrid dgColorSettings = new EntryDataGrid();
        internal EntryDataGridTextColumn dgtcType = new EntryDataGridTextColumn();
        /// <summary>
        /// Plain WPF DataGridTemplateColumn, not an EntryDataGrid column type. AddColumns still
        /// accepts it because its parameter is typed as DataGridColumn.
        /// </summary>
        internal DataGridTemplateColumn dgtcColor = new DataGridTemplateColumn();
        internal DataGridTemplateColumn dgtcHColor = new DataGridTemplateColumn();

        /// <summary>
        /// Employee code section. svdgEmpCodeSettings wraps a wrap panel of settings, not a data
        /// grid, and is nested in two grids under the tab item.
        /// </summary>
        internal CustomTabItem tabEmpCodeSettings = new CustomTabItem();
        internal CustomGrid EmpCodeSettings = new CustomGrid();
        internal CustomGrid grEmpCodeSettings = new CustomGrid();
        internal CustomScrollViewer svdgEmpCodeSettings = new CustomScrollViewer();
        /// <summary>
        /// Holds the check box pair lblEmpCodeAG and chbxEmpCodeAG directly, followed by the
        /// series, starting-number, branch and separator rows. chbxEmpCodeAG has both Checked and
        /// Unchecked handlers.
        /// </summary>
        internal VerticalWrapPanel wpCodeSettings = new VerticalWrapPanel();
        internal CustomLabel lblEmpCodeAG = new CustomLabel();
        internal CheckBox chbxEmpCodeAG = new CheckBox();
        internal HorizontalStackPanel spSeries = new HorizontalStackPanel();
        internal CustomLabel lblSeries = new CustomLabel();
        internal CustomTextBox txtSeries = new CustomTextBox();
        internal HorizontalStackPanel spStartingNo = new HorizontalStackPanel();
        internal CustomLabel lblStartingNo = new CustomLabel();
        internal IntTextBox txtStartingNo = new IntTextBox();
        internal HorizontalStackPanel spBranch = new HorizontalStackPanel();
        internal CustomLabel lblPayBranch = new CustomLabel();
        internal CheckBox chbxBranch = new CheckBox();
        internal HorizontalStackPanel spSeperator = new HorizontalStackPanel();
        internal CustomLabel lblSeperator = new CustomLabel();
        internal CustomComboBox comboSeperator = new CustomComboBox();

        /// <summary>
        /// Finance section. Its content is tabControlFinance, with the cash denomination tab first
        /// and the chit funds tab second.
        /// </summary>
        internal CustomTabItem tabFinance = new CustomTabItem();
        internal CustomTabControl tabControlFinance = new CustomTabControl();
        /// <summary>
        /// Content chain: financeGrid → tabGridFinance → svdgFinance → dgFinance. Its two columns
        /// are the currency-note text column and the amount column.
        /// </summary>
        internal CustomTabItem tabItemCashDenomination = new CustomTabItem();
        internal CustomGrid financeGrid = new CustomGrid();
        internal CustomGrid tabGridFinance = new CustomGrid();
        internal CustomScrollViewer svdgFinance = new CustomScrollViewer();
        internal EntryDataGrid dgFinance = new EntryDataGrid();
        internal EntryDataGridTextColumn dgtcCurrencyNote = new EntryDataGridTextColumn();
        internal EntryDataGridAmountColumn dgtcAmount = new EntryDataGridAmountColumn();
        /// <summary>
        /// Chit funds tab: one label-and-combo row inside wpChitFunds.
        /// </summary>
        internal CustomTabItem tabItemChitFunds = new CustomTabItem();
        internal VerticalWrapPanel wpChitFunds = new VerticalWrapPanel();
        internal HorizontalStackPanel spChitFundsAccount = new HorizontalStackPanel();
        internal CustomLabel lblChitFundsAccount = new CustomLabel();
        internal CustomComboBox comboChitFundsAccount = new CustomComboBox();

        /// <summary>
        /// Super market section: three discount rows, then tabSMDayEnd, which is added last to
        /// wpSuperMarket.
        /// </summary>
        internal CustomTabItem tabItemSuperMarket = new CustomTabItem();
        internal VerticalWrapPanel wpSuperMarket = new VerticalWrapPanel();
        internal HorizontalStackPanel spDiscount = new HorizontalStackPanel();
        internal CustomLabel lblDiscount = new CustomLabel();
        internal CustomComboBox comboDiscRate = new CustomComboBox();
        internal HorizontalStackPanel spDisc1Per = new HorizontalStackPanel();
        internal CustomLabel lblDisc1Per = new CustomLabel();
        internal CustomComboBox comboDisc1Per = new CustomComboBox();
        internal HorizontalStackPanel spDisc2Per = new HorizontalStackPanel();
        internal CustomLabel lblDisc2Per = new CustomLabel();
        internal CustomComboBox comboDisc2Per = new CustomComboBox();
        /// <summary>
        /// Single-tab nested control around dgSMDayEnd. The grid has one text column and one
        /// template check column.
        /// </summary>
        internal CustomTabControl tabSMDayEnd = new CustomTabControl();
        internal CustomTabItem tabItemSMDayEnd = new CustomTabItem();
        internal CustomGrid tabGridSMDayEnd = new CustomGrid();
        internal CustomScrollViewer svdgSMDayEnd = new CustomScrollViewer();
        internal EntryDataGrid dgSMDayEnd = new EntryDataGrid();
        internal EntryDataGridTextColumn dgtcSMDayEnd = new EntryDataGridTextColumn();
        internal EntryDataGridTemplateColumn dgcheckSMDayEnd = new EntryDataGridTemplateColumn();

        /// <summary>
        /// Rate conversion tab: the grid sits in a scroll viewer, which sits in
        /// tabGridRateConversion, and that grid is the tab's content directly.
        /// </summary>
        internal CustomTabItem tabRateConversion = new CustomTabItem();
        internal CustomGrid tabGridRateConversion = new CustomGrid();
        internal CustomScrollViewer svdgRateConversion = new CustomScrollViewer();
        internal EntryDataGrid dgRateConversion = new EntryDataGrid();
        internal EntryDataGridTextColumn dgtcKey = new EntryDataGridTextColumn();
        /// <summary>
        /// Second and last column of dgRateConversion, appended after dgtcKey.
        /// </summary>
        internal EntryDataGridTextColumn dgtcc = new EntryDataGridTextColumn();

        /// <summary>
        /// Education section. wpEduSettings contains only tabOptionalSubjects, whose single tab
        /// holds the two-column optional subject grid.
        /// </summary>
        internal CustomTabItem tabItemEduSettings = new CustomTabItem();
        internal VerticalWrapPanel wpEduSettings = new VerticalWrapPanel();
        internal CustomTabControl tabOptionalSubjects = new CustomTabControl();
        internal CustomTabItem tabItemOptionalSubjects = new CustomTabItem();
        internal CustomGrid tabGridOptionalSubjects = new CustomGrid();
        internal CustomScrollViewer svdgOptionalSubjects = new CustomScrollViewer();
        internal EntryDataGrid dgOptionalSubjects = new EntryDataGrid();
        internal EntryDataGridTemplateColumn dgtmpSub1 = new EntryDataGridTemplateColumn();
        internal EntryDataGridTemplateColumn dgtmpSub2 = new EntryDataGridTemplateColumn();

        /// <summary>
        /// Collection currency tab. dgCollectionCurrency is given exactly one column.
        /// </summary>
        internal CustomTabItem tabCollectionCurrency = new CustomTabItem();
        internal CustomGrid tabGridGeneralCollectionCurrency = new CustomGrid();
        internal CustomScrollViewer svdgGeneralCollectionCurrency = new CustomScrollViewer();
        internal EntryDataGrid dgCollectionCurrency = new EntryDataGrid();
        internal EntryDataGridTemplateColumn dgtmpCollectionCurrency = new EntryDataGridTemplateColumn();

        /// <summary>
        /// TCS section. tabItemTCS shows wpETCS, which holds chbxEnableTCS first and the nested
        /// wpTCS with all other TCS controls second.
        /// </summary>
        internal CustomTabItem tabItemTCS = new CustomTabItem();
        internal VerticalWrapPanel wpETCS = new VerticalWrapPanel();
        /// <summary>
        /// Sits outside wpTCS as its sibling, so it is not among the controls nested inside wpTCS.
        /// Both Checked and Unchecked are wired, to handlers suffixed _1.
        /// </summary>
        internal CheckBox chbxEnableTCS = new CheckBox();
        internal VerticalWrapPanel wpTCS = new VerticalWrapPanel();
        /// <summary>
        /// First child of wpTCS, ahead of the turnover and account rows. Its Click goes to
        /// btnClear_Click.
        /// </summary>
        internal CustomButton btnClear = new CustomButton();
        internal HorizontalStackPanel spLastYearTurnover = new HorizontalStackPanel();
        internal CustomLabel lblLastYearTurnover = new CustomLabel();
        internal DecimalTextBox txtLastYearTurnover = new DecimalTextBox();
        internal HorizontalStackPanel spPartyTurnoverLimit = new HorizontalStackPanel();
        internal CustomLabel lblPartyTurnoverLimit = new CustomLabel();
        internal DecimalTextBox txtPartyTurnoverLimit = new DecimalTextBox();
        internal HorizontalStackPanel spTCSRecAcc = new HorizontalStackPanel();
        internal CustomLabel lblTCSRecAcc = new CustomLabel();
        internal CustomComboBox comboTCSRecAcc = new CustomComboBox();
        internal HorizontalStackPanel spTCSPayAcc = new HorizontalStackPanel();
        internal CustomLabel lblTCSPayAcc = new CustomLabel();
        internal CustomComboBox comboTCSPayAcc = new CustomComboBox();
        /// <summary>
        /// This and chbxCalTCSonRcpts are bare check boxes in wpTCS, placed after the account rows
        /// and before tabTCSRates. Each has both Checked and Unchecked handlers.
        /// </summary>
        internal CheckBox chbxEnableBranchWise = new CheckBox();
        internal CheckBox chbxCalTCSonRcpts = new CheckBox();
        /// <summary>
        /// Single-tab control holding the rates grid. dgEnableTCS has an effective-from template
        /// column followed by two percentage columns.
        /// </summary>
        internal CustomTabControl tabTCSRates = new CustomTabControl();
        internal CustomTabItem tabItemTCSRates = new CustomTabItem();
        internal CustomGrid tabGridTCSRates = new CustomGrid();
        internal CustomScrollViewer svdgEnableTCS = new CustomScrollViewer();
        internal EntryDataGrid dgEnableTCS = new EntryDataGrid();
        internal EntryDataGridTemplateColumn dgtcEffectiveFrom = new EntryDataGridTemplateColumn();
        internal EntryDataGridPercentageColumn dgtcWOPANORAAD = new EntryDataGridPercentageColumn();
        internal EntryDataGridPercentageColumn dgtcWPANORAAD = new EntryDataGridPercentageColumn();

        /// <summary>
        /// Builds the tree section by section, always inside out: rows are filled, rows go into a
        /// panel, the panel goes into any scroll viewer or grid, and that becomes a tab item's
        /// Content. The sixteen tabs, the DockPanel root and the event handlers follow, in that
        /// order. WPF lets an element have only one parent, and every element here is a field that
        /// exists once. A second call would therefore try to add already-parented elements again
        /// and throw. Some handlers are shared: three combos use comboPDCAccount_PreviewTextInput,
        /// two use comboPayComponent_PreviewTextInput, and two grids use
        /// dgPayRoll_PreviewMouseWheel.
        /// </summary>
        public void InitializeComponent()
        {
            // General
            AddChildren(spNoofDaystoSaveandEdit, lblNoofDaystoSaveandEdit, txtNoofDaystoSaveandEdit);
            AddChildren(spPreferedNIProduct, lblPreferedNIProduct, comboPreferedNIProduct);
            AddChildren(spSoftCopyFormat, lblSoftCopyFormat, comboSoftCopyFormat);
            AddChildren(spBarcodePanelType, lblBarcodePanelType, comboBarcodePanelType);
            AddChildren(spCostCentre, lblCostCentre, comboCostCentre);
            AddChildren(spPPGFCakeOrders, lblPPGFCakeOrders, comboPPGFCakeOrders);
            AddColumns(dgGeneralDayEnd, dgtcGeneralDayEnd, dgtcGDECaption, dgcheckGeneralDayEnd);
            svdgGeneralDayEnd.Content = dgGeneralDayEnd;
            AddChildren(tabGridGeneralDayEnd, svdgGeneralDayEnd);
            tabItemGeneralDayEnd.Content = tabGridGeneralDayEnd;
            tabGeneralDayEnd.Items.Add(tabItemGeneralDayEnd);
            AddChildren(wpGeneral, spNoofDaystoSaveandEdit, spPreferedNIProduct, spSoftCopyFormat, spBarcodePanelType, spCostCentre, spPPGFCakeOrders, tabGeneralDayEnd);
            tabItemGeneral.Content = wpGeneral;

            // Round off
            AddChildren(spSalesRoundoffAccount, lblRoundoffAccount, comboSalesRoundoffAccount);
            AddChildren(spPurchaseRoundoffAccount, lblPurchaseRoundoffAccount, comboPurchaseRoundoffAccount);
            AddChildren(wpRoundoffAccount, chbxDoNotPostToSaleAccount, spSalesRoundoffAccount, chbxDoNotPostToPurchaseAccount, spPurchaseRoundoffAccount);
            tabItemRoundoffSettings.Content = wpRoundoffAccount;

            // PDC
            AddChildren(spPDCAccount, lblPDCAccount, comboPDCAccount);
            AddChildren(spPersonalLedgerAccount, lblPersonalLedgerAccount, comboPersonalLedgerAccount);
            AddChildren(wpPDC, spPDCAccount, spPersonalLedgerAccount);
            tabItemPDC.Content = wpPDC;

            // Print
            AddChildren(spPrintOriginalCopyByReprintForAdministrator, lblPrintOriginalCopyByReprintForAdministrator);
            AddChildren(spNoOfCopiesShouldBeReadOnly, lblNoOfCopiesShouldBeReadOnly);
            AddChildren(wpPrintSettings, spPrintOriginalCopyByReprintForAdministrator, spNoOfCopiesShouldBeReadOnly);
            tabItemPrintSettings.Content = wpPrintSettings;

            // Retail
            AddChildren(spExchangeDays, lblExchangeDays, txtExchangeDays);
            AddChildren(spFromTimeRetail, lblFromTimeRetail, txtFromTimeRetail);
            AddChildren(spToTimeRetail, lblToTimeRetail, txtToTimeRetail);
            AddChildren(spBranchRetail, lblBranch, comboBranch);
            AddChildren(spRetailDays, lblRetailDay, comboDaysRetail, lblRetailDays);
            AddChildren(spAdd, lblAdd, btnAdd);
            AddChildren(wpRetail, spBranchRetail, spRetailDays, spAdd);
            svHeader.Content = wpRetail;
            gbRetail.Content = svHeader;
            AddColumns(dgRetailSetting, dgBranch, dgDays);
            svdgRetailSetting.Content = dgRetailSetting;
            AddChildren(bodyRetailSetting, svdgRetailSetting);
            AddChildren(wpRetailSettings, spExchangeDays, spFromTimeRetail, spToTimeRetail, gbRetail, bodyRetailSetting);
            tabItemRetailSettings.Content = wpRetailSettings;

            // Hotel
            AddChildren(spRoomCheckOutIndicationMins, lblRoomCheckOutIndicationMins, txtRoomCheckOutIndicationMins);
            AddChildren(spFromTime, lblFromTime, txtFromTime);
            AddChildren(spToTime, lblToTime, txtToTime);
            AddColumns(dgHotelEP, dgtcPersons, dgtcCharges);
            svdgHotelEP.Content = dgHotelEP;
            AddChildren(tabGridEP, svdgHotelEP);
            tabItemEP.Content = tabGridEP;
            AddColumns(dgHotelEB, dgtcBeds, dgtcBedCharges);
            svdgHotelEB.Content = dgHotelEB;
            AddChildren(tabGridEB, svdgHotelEB);
            tabItemEB.Content = tabGridEB;
            AddColumns(dgHotelDayEnd, dgtcDayEnd, dgcheckDayEnd);
            svdgHotelDayEnd.Content = dgHotelDayEnd;
            AddChildren(tabGridDayEnd, svdgHotelDayEnd);
            tabItemDayEnd.Content = tabGridDayEnd;
            tabHotelSettings.Items.Add(tabItemEP);
            tabHotelSettings.Items.Add(tabItemEB);
            tabHotelSettings.Items.Add(tabItemDayEnd);
            AddChildren(wpHotelSettings, spRoomCheckOutIndicationMins, spFromTime, spToTime, tabHotelSettings);
            tabItemHotelSettings.Content = wpHotelSettings;

            // Production
            AddChildren(spProductionPersonalLedgerAccount, lblProductionPersonalLedgerAccount, comboProductionPersonalLedgerAccount);
            AddChildren(spBEDAccount, lblBEDAccount, comboBEDAccount);
            AddChildren(spEdCessAccount, lblEdCessAccount, comboEdCessAccount);
            AddChildren(spSHEdCessAccount, lblSHEdCessAccount, comboSHEdCessAccount);
            AddChildren(spAddlDutyAccount, lblAddlDutyAccount, comboAddlDutyAccount);
            AddChildren(spSTBEDAccount, lblSTBEDAccount, comboSTBEDAccount);
            AddChildren(spSTEdCessAccount, lblSTEdCessAccount, comboSTEdCessAccount);
            AddChildren(spSTSHEdCessAccount, lblSTSHEdCessAccount, comboSTSHEdCessAccount);
            AddChildren(spVATAccount, lblVATAccount, comboVATAccount);
            AddChildren(spCSTAccount, lblCSTAccount, comboCSTAccount);
            AddChildren(spCGBEDAccount, lblCGBEDAccount, comboCGBEDAccount);
            AddChildren(spCGEdCessAccount, lblCGEdCessAccount, comboCGEdCessAccount);
            AddChildren(spCGSHEdCessAccount, lblCGSHEdCessAccount, comboCGSHEdCessAccount);
            AddChildren(spDiffermentAccount, lblDiffermentAccount, comboDiffermentAccount);
            AddChildren(wpProduction, spProductionPersonalLedgerAccount, spBEDAccount, spEdCessAccount, spSHEdCessAccount,
                spAddlDutyAccount, spSTBEDAccount, spSTEdCessAccount, spSTSHEdCessAccount, spVATAccount, spCSTAccount,
                spCGBEDAccount, spCGEdCessAccount, spCGSHEdCessAccount, spDiffermentAccount);
            svTabItemProduction.Content = wpProduction;
            tabItemProduction.Content = svTabItemProduction;

            // Payroll
            AddChildren(spPayComponent, lblPayComponent, comboPayComponent);
            AddChildren(spMaxValue, lblMaxValue, txtMaxValue);
            AddChildren(spNAPSAPercentage, lblNAPSAPercentage, txtNAPSAPercentage);
            AddChildren(spBaseDays, lblBaseDays, txtBaseDays);
            AddChildren(wpNAPSA, spPayComponent, spMaxValue, spNAPSAPercentage, lblRequiredRoundOffForNAPSA, chbxRequiredRoundOffForNAPSA,
                lblCalOnBaseDays, chbxCalOnBaseDays, spBaseDays);
            tabItemNAPSA.Content = wpNAPSA;
            AddChildren(spPAYEPayComponent, lblPAYEPayComponent, comboPayePayComponent);
            AddChildren(spTemporaryPAYEPercentage, lblTemporaryPAYEPercentage, txtTemporaryPAYEPercentage);
            AddChildren(wpPAYE, spPAYEPayComponent, spTemporaryPAYEPercentage, lblRequiredRoundOffForPAYE, chbxRequiredRoundOffForPAYE);
            AddColumns(dgPayRoll, dgtcFromAmount, dgtcToAmount, dgtcTaxRate);
            svdgPayRoll.Content = dgPayRoll;
            AddChildren(tabGrid, svdgPayRoll);
            AddChildren(dataGroupGrid, wpPAYE, tabGrid);
            AddChildren(productGrid, dataGroupGrid);
            tabItemPAYE.Content = productGrid;
            tabPayrollOptions.Items.Add(tabItemNAPSA);
            tabPayrollOptions.Items.Add(tabItemPAYE);
            tabItemPayRoll.Content = tabPayrollOptions;

            // Colours
            AddColumns(dgColorSettings, dgtcType, dgtcColor, dgtcHColor);
            svdgColorSettings.Content = dgColorSettings;
            AddChildren(grColorSettings, svdgColorSettings);
            AddChildren(ColorSettings, grColorSettings);
            tabColorSettings.Content = ColorSettings;

            // Employee code
            AddChildren(spSeries, lblSeries, txtSeries);
            AddChildren(spStartingNo, lblStartingNo, txtStartingNo);
            AddChildren(spBranch, lblPayBranch, chbxBranch);
            AddChildren(spSeperator, lblSeperator, comboSeperator);
            AddChildren(wpCodeSettings, lblEmpCodeAG, chbxEmpCodeAG, spSeries, spStartingNo, spBranch, spSeperator);
            svdgEmpCodeSettings.Content = wpCodeSettings;
            AddChildren(grEmpCodeSettings, svdgEmpCodeSettings);
            AddChildren(EmpCodeSettings, grEmpCodeSettings);
            tabEmpCodeSettings.Content = EmpCodeSettings;

            // Finance
            AddColumns(dgFinance, dgtcCurrencyNote, dgtcAmount);
            svdgFinance.Content = dgFinance;
            AddChildren(tabGridFinance, svdgFinance);
            AddChildren(financeGrid, tabGridFinance);
            tabItemCashDenomination.Content = financeGrid;
            AddChildren(spChitFundsAccount, lblChitFundsAccount, comboChitFundsAccount);
            AddChildren(wpChitFunds, spChitFundsAccount);
            tabItemChitFunds.Content = wpChitFunds;
            tabControlFinance.Items.Add(tabItemCashDenomination);
            tabControlFinance.Items.Add(tabItemChitFunds);
            tabFinance.Content = tabControlFinance;

            // Super market
            AddChildren(spDiscount, lblDiscount, comboDiscRate);
            AddChildren(spDisc1Per, lblDisc1Per, comboDisc1Per);
            AddChildren(spDisc2Per, lblDisc2Per, comboDisc2Per);
            AddColumns(dgSMDayEnd, dgtcSMDayEnd, dgcheckSMDayEnd);
            svdgSMDayEnd.Content = dgSMDayEnd;
            AddChildren(tabGridSMDayEnd, svdgSMDayEnd);
            tabItemSMDayEnd.Content = tabGridSMDayEnd;
            tabSMDayEnd.Items.Add(tabItemSMDayEnd);
            AddChildren(wpSuperMarket, spDiscount, spDisc1Per, spDisc2Per, tabSMDayEnd);
            tabItemSuperMarket.Content = wpSuperMarket;

            // Rate conversion
            AddColumns(dgRateConversion, dgtcKey, dgtcc);
            svdgRateConversion.Content = dgRateConversion;
            AddChildren(tabGridRateConversion, svdgRateConversion);
            tabRateConversion.Content = tabGridRateConversion;

            // Education
            AddColumns(dgOptionalSubjects, dgtmpSub1, dgtmpSub2);
            svdgOptionalSubjects.Content = dgOptionalSubjects;
            AddChildren(tabGridOptionalSubjects, svdgOptionalSubjects);
            tabItemOptionalSubjects.Content = tabGridOptionalSubjects;
            tabOptionalSubjects.Items.Add(tabItemOptionalSubjects);
            AddChildren(wpEduSettings, tabOptionalSubjects);
            tabItemEduSettings.Content = wpEduSettings;

            // Collection currency
            AddColumns(dgCollectionCurrency, dgtmpCollectionCurrency);
            svdgGeneralCollectionCurrency.Content = dgCollectionCurrency;
            AddChildren(tabGridGeneralCollectionCurrency, svdgGeneralCollectionCurrency);
            tabCollectionCurrency.Content = tabGridGeneralCollectionCurrency;

            // TCS
            AddChildren(spLastYearTurnover, lblLastYearTurnover, txtLastYearTurnover);
            AddChildren(spPartyTurnoverLimit, lblPartyTurnoverLimit, txtPartyTurnoverLimit);
            AddChildren(spTCSRecAcc, lblTCSRecAcc, comboTCSRecAcc);
            AddChildren(spTCSPayAcc, lblTCSPayAcc, comboTCSPayAcc);
            AddColumns(dgEnableTCS, dgtcEffectiveFrom, dgtcWOPANORAAD, dgtcWPANORAAD);
            svdgEnableTCS.Content = dgEnableTCS;
            AddChildren(tabGridTCSRates, svdgEnableTCS);
            tabItemTCSRates.Content = tabGridTCSRates;
            tabTCSRates.Items.Add(tabItemTCSRates);
            AddChildren(wpTCS, btnClear, spLastYearTurnover, spPartyTurnoverLimit, spTCSRecAcc, spTCSPayAcc,
                chbxEnableBranchWise, chbxCalTCSonRcpts, tabTCSRates);
            AddChildren(wpETCS, chbxEnableTCS, wpTCS);
            tabItemTCS.Content = wpETCS;

            tabControlOptions.Items.Add(tabItemGeneral);
            tabControlOptions.Items.Add(tabItemRoundoffSettings);
            tabControlOptions.Items.Add(tabItemPDC);
            tabControlOptions.Items.Add(tabItemPrintSettings);
            tabControlOptions.Items.Add(tabItemRetailSettings);
            tabControlOptions.Items.Add(tabItemHotelSettings);
            tabControlOptions.Items.Add(tabItemProduction);
            tabControlOptions.Items.Add(tabItemPayRoll);
            tabControlOptions.Items.Add(tabColorSettings);
            tabControlOptions.Items.Add(tabEmpCodeSettings);
            tabControlOptions.Items.Add(tabFinance);
            tabControlOptions.Items.Add(tabItemSuperMarket);
            tabControlOptions.Items.Add(tabRateConversion);
            tabControlOptions.Items.Add(tabItemEduSettings);
            tabControlOptions.Items.Add(tabCollectionCurrency);
            tabControlOptions.Items.Add(tabItemTCS);

            DockPanel root = new DockPanel();
            DockPanel.SetDock(btnSave, Dock.Top);
            root.Children.Add(btnSave);
            root.Children.Add(tabControlOptions);
            Content = root;

            ((ButtonBase)btnSave).Click += btnSave_Click;
            ((UIElement)comboPreferedNIProduct).PreviewTextInput += comboPreferedNIProduct_PreviewTextInput;
            ((UIElement)comboPreferedNIProduct).PreviewKeyDown += comboPreferedNIProduct_PreviewKeyDown;
            ((Selector)dgGeneralDayEnd).SelectionChanged += dgGeneralDayEnd_SelectionChanged;
            ((UIElement)comboSalesRoundoffAccount).PreviewTextInput += comboSalesRoundoffAccount_PreviewTextInput;
            ((UIElement)comboPurchaseRoundoffAccount).PreviewTextInput += comboPurchaseRoundoffAccount_PreviewTextInput;
            ((UIElement)comboPDCAccount).PreviewTextInput += comboPDCAccount_PreviewTextInput;
            ((UIElement)comboPersonalLedgerAccount).PreviewTextInput += comboPDCAccount_PreviewTextInput;
            ((UIElement)comboBranch).PreviewTextInput += comboBranch_PreviewTextInput;
            ((UIElement)comboBranch).PreviewKeyDown += comboBranch_PreviewKeyDown;
            ((UIElement)dgHotelEP).PreviewMouseWheel += dgHotelEP_PreviewMouseWheel;
            ((UIElement)dgHotelEB).PreviewMouseWheel += dgHotelEB_PreviewMouseWheel;
            ((UIElement)comboProductionPersonalLedgerAccount).PreviewTextInput += comboPDCAccount_PreviewTextInput;
            ((UIElement)comboPayComponent).PreviewTextInput += comboPayComponent_PreviewTextInput;
            chbxCalOnBaseDays.Checked += chbxCalOnBaseDays_Checked;
            chbxCalOnBaseDays.Unchecked += chbxCalOnBaseDays_Unchecked;
            ((UIElement)comboPayePayComponent).PreviewTextInput += comboPayComponent_PreviewTextInput;
            ((UIElement)dgPayRoll).PreviewMouseWheel += dgPayRoll_PreviewMouseWheel;
            ((UIElement)dgColorSettings).PreviewMouseWheel += dgPayRoll_PreviewMouseWheel;
            chbxEmpCodeAG.Checked += chbxEmpCodeAG_Checked;
            chbxEmpCodeAG.Unchecked += chbxEmpCodeAG_Unchecked;
            ((UIElement)dgFinance).PreviewMouseWheel += dgFinance_PreviewMouseWheel;
            ((UIElement)comboChitFundsAccount).PreviewTextInput += comboChitFundsAccount_PreviewTextInput;
            ((UIElement)dgRateConversion).PreviewMouseWheel += dgRateConversion_PreviewMouseWheel;
            ((UIElement)dgCollectionCurrency).PreviewMouseWheel += dgCollectionCurrency_PreviewMouseWheel;
            chbxEnableTCS.Checked += chbxEnableTCS_Checked_1;
            chbxEnableTCS.Unchecked += chbxEnableTCS_Unchecked_1;
            ((ButtonBase)btnClear).Click += btnClear_Click;
            chbxEnableBranchWise.Checked += chbxEnableBranchWise_Checked;
            chbxEnableBranchWise.Unchecked += chbxEnableBranchWise_Unchecked;
            chbxCalTCSonRcpts.Checked += chbxCalTCSonRcpts_Checked;
            chbxCalTCSonRcpts.Unchecked += chbxCalTCSonRcpts_Unchecked;
        }

        /// <summary>
        /// Appends each child to panel.Children in argument order, which fixes the display order.
        /// For example, AddChildren(spCostCentre, lblCostCentre, comboCostCentre) puts the label at
        /// index 0 and the combo at index 1. With no children after the panel, params gives an
        /// empty array and nothing is added.
        /// </summary>
        private static void AddChildren(Panel panel, params UIElement[] children)
        {
            // Adding an element that already has a parent panel throws in WPF. Because of that,
            // each control may appear in exactly one AddChildren call across the whole layout.
            foreach (UIElement child in children)
                panel.Children.Add(child);
        }

        /// <summary>
        /// Same pattern as AddChildren, but for data grid columns. Taking DataGrid and
        /// DataGridColumn lets plain and EntryDataGrid column types be mixed in one call, as
        /// dgColorSettings does.
        /// </summary>
        private static void AddColumns(DataGrid grid, params DataGridColumn[] columns)
        {
            // Columns are appended after any already present. Calling this twice on the same grid
            // would add the same column objects again, and DataGrid rejects a column that is
            // already in a Columns collection.
            foreach (DataGridColumn column in columns)
                grid.Columns.Add(column);
        }
    }
}
