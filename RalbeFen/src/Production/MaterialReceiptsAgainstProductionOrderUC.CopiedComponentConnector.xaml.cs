/*
 * Binds each element that the WPF XAML loader builds for MaterialReceiptsAgainstProductionOrderUC
 * to a field of this partial class, and subscribes the control's handlers on a few of those
 * elements. For each connection ID, the loader passes Connect the object it created for that ID.
 * The switch casts that object to the field's type, stores it, attaches any handler and returns.
 * IDs 1 to 71 cover the outer layout, a few buttons, a check box and the header fields; IDs 72 to
 * 243 cover seven tabs, each with a body EntryDataGrid, an EntryFooterDataGrid and their columns.
 * Code that reads these fields depends on Connect having been called for their IDs, and an ID with
 * no case skips every assignment and reaches the final line instead.
 */
using TalleTor.Rules;

namespace RalbeFen.Production
{
    public partial class MaterialReceiptsAgainstProductionOrderUC : System.Windows.Controls.UserControl, ITransaction, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over this method by default, and
        /// EditorBrowsable(Never) keeps it out of code-completion lists. To watch elements being
        /// bound, a breakpoint must be set inside this method explicitly.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Each case uses a direct cast. The cast succeeds when target is the named type or
            // derives from it; otherwise it throws InvalidCastException and loading stops. For
            // example, a Label passed with ID 14 fails because case 14 expects a
            // HorizontalStackPanel. A matched case stores the reference and returns immediately,
            // so no two cases ever run for one call.
            switch (connectionId)
            {
                // ID 1 yields mainGridPanel, a GarlaRex CustomGrid. Almost every case casts to a
                // GarlaRex.ControlFactory type. IDs 2 to 5 and 7 instead cast to standard
                // System.Windows.Controls types, so those elements must be stock WPF classes or
                // subclasses of them.
                case 1:
                    this.mainGridPanel = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                // hrd and brd receive two RowDefinition objects. Keeping them as fields lets other
                // members of the class reach those rows after loading, for instance to read or set
                // a Height.
                case 2:
                    this.hrd = ((System.Windows.Controls.RowDefinition)(target));
                    return;
                case 3:
                    this.brd = ((System.Windows.Controls.RowDefinition)(target));
                    return;
                case 4:
                    this.wpVoucherDisplay = ((System.Windows.Controls.WrapPanel)(target));
                    return;
                case 5:
                    this.lblEmpty = ((System.Windows.Controls.Label)(target));
                    return;
                // Cases 6, 7, 8, 9, 19 and 49 are the only ones that subscribe handlers. Each uses
                // +=, which adds a delegate rather than replacing one, so a second Connect call
                // with the same ID would make that handler run twice per event. Each handler name
                // must exist on this class with the matching delegate signature, here (object,
                // RoutedEventArgs), or the class does not compile.
                case 6:
                    this.btnChargesDeductions = ((GarlaRex.ControlFactory.CustomButton)(target));
                    this.btnChargesDeductions.Click += new System.Windows.RoutedEventHandler(this.btnChargesDeductions_Click);
                    return;
                // chbxImport gets a pair of handlers. Checked fires when IsChecked turns true and
                // Unchecked when it turns false, whether the change comes from a click or from
                // code assigning IsChecked. A three-state box moving to null raises Indeterminate
                // instead, which neither handler receives.
                case 7:
                    this.chbxImport = ((System.Windows.Controls.CheckBox)(target));
                    this.chbxImport.Checked += new System.Windows.RoutedEventHandler(this.chbxImport_Checked);
                    this.chbxImport.Unchecked += new System.Windows.RoutedEventHandler(this.chbxImport_Unchecked);
                    return;
                // btnGSF here and btnBrowse at ID 9 follow the same steps as case 6: store the
                // CustomButton, then attach its Click handler through the stored field.
                case 8:
                    this.btnGSF = ((GarlaRex.ControlFactory.CustomButton)(target));
                    this.btnGSF.Click += new System.Windows.RoutedEventHandler(this.btnGSF_Click);
                    return;
                case 9:
                    this.btnBrowse = ((GarlaRex.ControlFactory.CustomButton)(target));
                    this.btnBrowse.Click += new System.Windows.RoutedEventHandler(this.btnBrowse_Click);
                    return;
                // IDs 10 to 13 bind the header containers in connection order. These are
                // headerGrid, the group box gbMaterialReceiptsAgainstProductionOrder, the scroll
                // viewer svMaterialReceiptsAgainstProductionOrder and the VerticalWrapPanel
                // wpHeader.
                case 10:
                    this.headerGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 11:
                    this.gbMaterialReceiptsAgainstProductionOrder = ((GarlaRex.ControlFactory.CustomGroupBox)(target));
                    return;
                case 12:
                    this.svMaterialReceiptsAgainstProductionOrder = ((GarlaRex.ControlFactory.CustomScrollViewer)(target));
                    return;
                case 13:
                    this.wpHeader = ((GarlaRex.ControlFactory.VerticalWrapPanel)(target));
                    return;
                // From ID 14 to ID 67 the header fields come in triples: a HorizontalStackPanel
                // named sp..., a CustomLabel named lbl..., then the input control. For example,
                // IDs 14, 15 and 16 give spDate, lblDate and dpDate, and IDs 17, 18 and 19 give
                // spBranch, lblBranch and comboBranch. Adding a header field means adding three
                // consecutive cases that keep this shape.
                case 14:
                    this.spDate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 15:
                    this.lblDate = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                // dpDate is a HeaderDatePicker, while dpRefBillDate at ID 64 is a TransDatePicker.
                // Because the two cases cast to different types, swapping these controls in markup
                // also requires changing both casts and the field types.
                case 16:
                    this.dpDate = ((GarlaRex.ControlFactory.HeaderDatePicker)(target));
                    return;
                case 17:
                    this.spBranch = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 18:
                    this.lblBranch = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                // Of the header combo boxes, only comboBranch gets a handler in this method, on
                // PreviewTextInput. This is a tunnelling event raised before typed text reaches
                // the control. The handler receives TextCompositionEventArgs and can set Handled
                // to keep the text from being entered.
                case 19:
                    this.comboBranch = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    this.comboBranch.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.comboBranch_PreviewTextInput);
                    return;
                case 20:
                    this.spCurrency = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 21:
                    this.lblCurrency = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                // comboCurrency here and comboExchangeRateType at ID 25 are combo boxes with no
                // handler attached in this method. The rate itself, at ID 28, is a DecimalTextBox,
                // a separate GarlaRex numeric input type.
                case 22:
                    this.comboCurrency = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 23:
                    this.spExchangeRateType = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 24:
                    this.lblExchangeRateType = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 25:
                    this.comboExchangeRateType = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 26:
                    this.spExchangeRate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 27:
                    this.lblExchangeRate = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 28:
                    this.txtExchangeRate = ((GarlaRex.ControlFactory.DecimalTextBox)(target));
                    return;
                case 29:
                    this.spLocation = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 30:
                    this.lblLocation = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                // IDs 29 to 43 bind five combo-box triples in a row: comboLocation,
                // comboRMStorageBin, comboStorageBin, comboScrapBin and comboAdhocBin, each
                // preceded by its panel and label. comboPlant follows at IDs 44 to 46 in the same
                // shape.
                case 31:
                    this.comboLocation = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 32:
                    this.spRMStorageBin = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 33:
                    this.lblRMStorageBin = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 34:
                    this.comboRMStorageBin = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 35:
                    this.spStorageBin = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 36:
                    this.lblStorageBin = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 37:
                    this.comboStorageBin = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 38:
                    this.spScrapBin = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 39:
                    this.lblScrapBin = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 40:
                    this.comboScrapBin = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 41:
                    this.spAdhocBin = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 42:
                    this.lblAdhocBin = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 43:
                    this.comboAdhocBin = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 44:
                    this.spPlant = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 45:
                    this.lblPlant = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 46:
                    this.comboPlant = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                // In the triple at IDs 47 to 49, the third element is a CustomButton rather than
                // an input. Case 49 attaches btnGetProductionPlanning_Click to that button's Click
                // event.
                case 47:
                    this.spGetProductionPlanning = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 48:
                    this.lblGetProductionPlanning = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 49:
                    this.btnGetProductionPlanning = ((GarlaRex.ControlFactory.CustomButton)(target));
                    this.btnGetProductionPlanning.Click += new System.Windows.RoutedEventHandler(this.btnGetProductionPlanning_Click);
                    return;
                // txtElecUnits at ID 52 is an IntTextBox, unlike the DecimalTextBox at ID 28. The
                // cast here must keep naming IntTextBox, or a base class of whatever the markup
                // places at this ID.
                case 50:
                    this.spElecUnits = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 51:
                    this.lblElecUnits = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 52:
                    this.txtElecUnits = ((GarlaRex.ControlFactory.IntTextBox)(target));
                    return;
                case 53:
                    this.spVoucherType = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 54:
                    this.lblVoucherType = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 55:
                    this.comboVoucherType = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                case 56:
                    this.spExecutive = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 57:
                    this.lblExecutive = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                // The field assigned here is comboExecutiv, while its panel and label are
                // spExecutive and lblExecutive. Code elsewhere in the class must refer to the
                // field by exactly this name.
                case 58:
                    this.comboExecutiv = ((GarlaRex.ControlFactory.CustomComboBox)(target));
                    return;
                // IDs 59 to 67 bind the reference bill number, reference bill date and remarks
                // triples. txtRefBillNo and txtRemarks are CustomTextBox fields with no handler
                // attached in this method.
                case 59:
                    this.spRefBillNo = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 60:
                    this.lblRefBillNo = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 61:
                    this.txtRefBillNo = ((GarlaRex.ControlFactory.CustomTextBox)(target));
                    return;
                case 62:
                    this.spRefBillDate = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 63:
                    this.lblRefBillDate = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 64:
                    this.dpRefBillDate = ((GarlaRex.ControlFactory.TransDatePicker)(target));
                    return;
                case 65:
                    this.spRemarks = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 66:
                    this.lblRemarks = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 67:
                    this.txtRemarks = ((GarlaRex.ControlFactory.CustomTextBox)(target));
                    return;
                // IDs 68 to 71 carry only a panel and a label each, for the charges-and-deductions
                // and import rows. The button and check box for these rows, btnChargesDeductions
                // and chbxImport, were already bound with their handlers at IDs 6 and 7.
                case 68:
                    this.spChargesDeductions = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 69:
                    this.lblChargesDeductions = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                case 70:
                    this.spImport = ((GarlaRex.ControlFactory.HorizontalStackPanel)(target));
                    return;
                case 71:
                    this.lblImport = ((GarlaRex.ControlFactory.CustomLabel)(target));
                    return;
                // From ID 72 on, the entry area is bound: svDataGrid, then propertiesTabControl.
                // After that, each tab contributes, in order, a CustomTabItem, a CustomGrid, a
                // body EntryDataGrid followed by its columns, and an EntryFooterDataGrid followed
                // by its columns.
                case 72:
                    this.svDataGrid = ((GarlaRex.ControlFactory.CustomScrollViewer)(target));
                    return;
                case 73:
                    this.propertiesTabControl = ((GarlaRex.ControlFactory.CustomTabControl)(target));
                    return;
                case 74:
                    // FinishedGoodsTabItem is the first of seven CustomTabItem fields bound after
                    // propertiesTabControl. The others arrive at IDs 121, 148, 164, 178, 194 and
                    // 214.
                    this.FinishedGoodsTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 75:
                    this.bodyGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 76:
                    // dgBody, the first tab's body grid, gets 21 columns from ID 78 to ID 98.
                    // Fifteen of them use ReadOnly column types. The other six are dgtcQty,
                    // dgtcDamagedQty and dgtcScrapQty (qty columns), dgComboMachine (a combo-box
                    // column), dgtcRate (a rate column) and dgtcLineInfo (a text column).
                    this.dgBody = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                // ID 77 has no case. It and the other absent IDs, namely 128, 181, 183, 185, 187,
                // 197, 200, 217 and 222, leave every field untouched and fall through to the line
                // after the switch.
                case 78:
                    this.dgtcProductsGroup = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 79:
                    this.dgtcProduct = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 80:
                    this.dgtcPGrade = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 81:
                    this.dgtcScrapProduct = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 82:
                    this.dgtcPVno = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 83:
                    this.dgtcPDate = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 84:
                    this.dgtcPQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 85:
                    this.dgtcPBalQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 86:
                    this.dgtcUnit = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 87:
                    this.dgtcWeight = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 88:
                    this.dgtcQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 89:
                    this.dgtcDamagedQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 90:
                    this.dgtcScrapQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 91:
                    this.dgComboMachine = ((GarlaRex.ControlFactory.EntryDataGridComboBoxColumn)(target));
                    return;
                case 92:
                    this.dgtcConsumedElUnits = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 93:
                    this.dgtcRate = ((GarlaRex.ControlFactory.EntryDataGridRateColumn)(target));
                    return;
                case 94:
                    this.dgtcGross = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyAmountColumn)(target));
                    return;
                case 95:
                    this.dgtcAddCost = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyAmountColumn)(target));
                    return;
                case 96:
                    this.dgtcTotalCost = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyAmountColumn)(target));
                    return;
                case 97:
                    this.dgtcCostPerUnit = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyAmountColumn)(target));
                    return;
                case 98:
                    this.dgtcLineInfo = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 99:
                    // dgFooter's 21 columns, IDs 100 to 120, pair one for one and in the same
                    // order with the body columns 78 to 98. For example, dgtcFtrQty at 110 pairs
                    // with dgtcQty at 88, and dgtcFtrMachine at 113 with the combo column at 91.
                    // Every footer column in this method uses a non-ReadOnly type, here and in all
                    // six later footers.
                    this.dgFooter = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 100:
                    this.dgtcFtrProductsGroup = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 101:
                    this.dgtcFtrProduct = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 102:
                    this.dgtcFtrPGrade = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 103:
                    this.dgtcFtrScrap = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 104:
                    this.dgtcFtrPVNo = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 105:
                    this.dgtcFtrPDate = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 106:
                    this.dgtcFtrPQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 107:
                    this.dgtcFtrPBalQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 108:
                    this.dgtcFtrUnit = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 109:
                    this.dgtcFtrWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 110:
                    this.dgtcFtrQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 111:
                    this.dgtcFtrDamagedQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 112:
                    this.dgtcFtrScrapQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 113:
                    this.dgtcFtrMachine = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 114:
                    this.dgtcFtrConsumedElUnits = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 115:
                    this.dgtcFtrRate = ((GarlaRex.ControlFactory.EntryDataGridRateColumn)(target));
                    return;
                case 116:
                    this.dgtcFtrGross = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 117:
                    this.dgtcFtrAddCost = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 118:
                    this.dgtcFtrTotalCost = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 119:
                    this.dgtcFtrCostPerUnit = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 120:
                    this.dgtcFtrLineInfo = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 121:
                    // The BOM tab: dgBody1 gets 11 columns at IDs 124 to 127 and 129 to 135. All
                    // of them are ReadOnly types except dgtmpBOMGrade, which is a template column.
                    this.BOMTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 122:
                    this.BOMProductsbodyGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 123:
                    this.dgBody1 = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                case 124:
                    this.dgtcFinishedProduct = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 125:
                    this.dgtcBOMProduct = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 126:
                    this.dgtcBOMProductsGroup = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 127:
                    this.dgtmpBOMGrade = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
                    return;
                case 129:
                    this.dgtcBalance = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 130:
                    this.dgtcBOMQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 131:
                    this.dgtcBOMPercentage = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 132:
                    this.dgtcFGRMQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 133:
                    this.dgtcDRMQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 134:
                    this.dgtcSRMQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 135:
                    this.dgtcConsumedQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 136:
                    // dgFooter1's 11 columns, IDs 137 to 147, follow the same order as dgBody1's.
                    // The footer binds the grade as a text column, dgtcFtrBOMGrade, where the body
                    // uses the template column.
                    this.dgFooter1 = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 137:
                    this.dgtcFtrFinishedProduct = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 138:
                    this.dgtcFtrBOMProduct = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 139:
                    this.dgtcFtrBOMProductsGroup = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 140:
                    this.dgtcFtrBOMGrade = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 141:
                    this.dgtcFtrBalance = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 142:
                    this.dgtcFtrBOMQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 143:
                    this.dgtcFtrBOMPercentage = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 144:
                    this.dgtcFtrFGRMQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 145:
                    this.dgtcFtrDRMQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 146:
                    this.dgtcFtrSRMQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 147:
                    this.dgtcFtrConsumedQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 148:
                    // The scrap tab: dgBody2 gets six ReadOnly columns at IDs 151 to 156, and
                    // dgFooter2 gets six footer columns at IDs 158 to 163.
                    this.ScrapTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 149:
                    this.ScrapProductsbodyGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 150:
                    this.dgBody2 = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                case 151:
                    this.dgtcFinishedGood = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 152:
                    this.dgtcScrapProducts = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 153:
                    this.dgtcScrapUnit = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 154:
                    this.dgtcScrapScrapQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 155:
                    this.dgtcScrapDamagedQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 156:
                    this.dgtcScrapProductQty = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 157:
                    this.dgFooter2 = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 158:
                    this.dgtcFtrFinishedGood = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 159:
                    this.dgtcFtrScrapProducts = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 160:
                    this.dgtcFtrScrapUnit = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 161:
                    this.dgtcFtrScrapScrapQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 162:
                    this.dgtcFtrScrapDamagedQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 163:
                    this.dgtcFtrScrapEffectiveQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 164:
                    // The adhoc tab: dgBody3 gets five ReadOnly columns at IDs 167 to 171. These
                    // are two text columns followed by three qty columns, and dgFooter3 mirrors
                    // them at IDs 173 to 177.
                    this.AdhocTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 165:
                    this.AdhocProductsbodyGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 166:
                    this.dgBody3 = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                case 167:
                    this.dgtcFGProduct = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 168:
                    this.dgtcComponent = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyTextColumn)(target));
                    return;
                case 169:
                    this.dgtcComponentBalance = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 170:
                    this.dgtcWeightLoss = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 171:
                    this.dgtcConsumedWeight = ((GarlaRex.ControlFactory.EntryDataGridReadOnlyQtyColumn)(target));
                    return;
                case 172:
                    this.dgFooter3 = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 173:
                    this.dgtcFtrFGProduct = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 174:
                    this.dgtcFtrComponent = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 175:
                    this.dgtcFtrComponentBalance = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 176:
                    this.dgtcFtrWeightLoss = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 177:
                    this.dgtcFtrConsumedWeight = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 178:
                    // The invoice-pending tab: dgBody4 has three template columns, at IDs 182, 184
                    // and 186, then the qty column dgtcInvoicePendingQty at 188. The IDs between
                    // them (181, 183, 185 and 187) have no case here. dgFooter4 has four columns
                    // at IDs 190 to 193.
                    this.InvoicePendingTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 179:
                    this.InvoicePendingGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 180:
                    this.dgBody4 = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                case 182:
                    this.dgtmpProductsGroup = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
                    return;
                case 184:
                    this.dgtmpInvoicePendingProduct = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
                    return;
                case 186:
                    this.dgtmpGrade = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
                    return;
                case 188:
                    this.dgtcInvoicePendingQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 189:
                    this.dgFooter4 = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 190:
                    this.dgtcFtrProductGroup = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 191:
                    this.dgtcFtrInvoicePendingProduct = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 192:
                    this.dgtcFtrGrade = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 193:
                    this.dgtcFtrInvoicePendingQty = ((GarlaRex.ControlFactory.EntryDataGridQtyColumn)(target));
                    return;
                case 194:
                    // The power-consumption tab: dgBody5 has seven columns at IDs 198, 199 and 201
                    // to 205. These are a machine combo column, a product template column, four
                    // amount columns and a narration text column. dgFooter5 has seven columns at
                    // IDs 207 to 213.
                    this.powerConsumptionTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 195:
                    this.PowerConsumptionGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 196:
                    this.dgBody5 = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                case 198:
                    this.dgComboMachine5 = ((GarlaRex.ControlFactory.EntryDataGridComboBoxColumn)(target));
                    return;
                case 199:
                    this.dgtmpProduct5 = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
                    return;
                case 201:
                    this.dgtcUnitsConsumed = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 202:
                    this.dgtcKWH = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 203:
                    this.dgtcKVAH = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 204:
                    this.dgtcKVA = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 205:
                    this.dgtcNarration5 = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 206:
                    this.dgFooter5 = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 207:
                    this.dgtcFtrMachine5 = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 208:
                    this.dgtcFtrProduct5 = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 209:
                    this.dgtcFtrUnitsConsumed = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 210:
                    this.dgtcFtrKWH = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 211:
                    this.dgtcFtrKVAH = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 212:
                    this.dgtcFtrKVA = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 213:
                    this.dgtcFtrNarration5 = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 214:
                    // The log-sheet tab, the last one: dgBody6 has 12 columns. These are two time
                    // text columns at 218 and 219, a machine combo at 220, a product template at
                    // 221, seven amount columns from 223 to 229 and a narration text column at
                    // 230.
                    this.logSheetTabItem = ((GarlaRex.ControlFactory.CustomTabItem)(target));
                    return;
                case 215:
                    this.LogSheetGrid = ((GarlaRex.ControlFactory.CustomGrid)(target));
                    return;
                case 216:
                    this.dgBody6 = ((GarlaRex.ControlFactory.EntryDataGrid)(target));
                    return;
                case 218:
                    this.dgtcFromTime = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 219:
                    this.dgtcToTime = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 220:
                    this.dgComboMachine6 = ((GarlaRex.ControlFactory.EntryDataGridComboBoxColumn)(target));
                    return;
                case 221:
                    this.dgtmpProduct6 = ((GarlaRex.ControlFactory.EntryDataGridTemplateColumn)(target));
                    return;
                case 223:
                    this.dgtcQty6 = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 224:
                    this.dgtcAvgWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 225:
                    this.dgtcTotalRawMaterialUsed = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 226:
                    this.dgtcAcceptedQty = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 227:
                    this.dgtcAcceptedWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 228:
                    this.dgtcRejectedQty = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 229:
                    this.dgtcRejectedWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 230:
                    this.dgtcNarration6 = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 231:
                    // dgFooter6's 12 columns, IDs 232 to 243, follow dgBody6's order, from the
                    // from-time and to-time columns through to the narration column. ID 243 is the
                    // highest ID with a case.
                    this.dgFooter6 = ((GarlaRex.ControlFactory.EntryFooterDataGrid)(target));
                    return;
                case 232:
                    this.dgtcFtrFromTime = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 233:
                    this.dgtcFtrToTime = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 234:
                    this.dgtcFtrMachine6 = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 235:
                    this.dgtcFtrProduct6 = ((GarlaRex.ControlFactory.EntryDataGridTextColumn)(target));
                    return;
                case 236:
                    this.dgtcFtrQty6 = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 237:
                    this.dgtcFtrAvgWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 238:
                    this.dgtcFtrTotalRawMaterialsUsed = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 239:
                    this.dgtcFtrAcceptedQty = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 240:
                    this.dgtcFtrAcceptedWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 241:
                    this.dgtcFtrRejectedQty = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 242:
                    this.dgtcFtrRejectedWeight = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
                case 243:
                    this.dgtcFtrNarration6 = ((GarlaRex.ControlFactory.EntryDataGridAmountColumn)(target));
                    return;
            }
            // Every case above ends in return, so this assignment runs only when connectionId
            // matches no case, for example ID 77 or any value above 243. A call with a matched ID
            // leaves _contentLoaded as it was.
            this._contentLoaded = true;
        }
    }
}
