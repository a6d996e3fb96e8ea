#region

using GarlaRex.ControlFactory;
using TalleTor.Rules;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace RalbeFen.Transactions
{
    #region Class Structure

    public partial class OpeningStockAdvanceUC : UserControl, ITransaction, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.mainGridPanel = ((CustomGrid)(target));
            return;
            case 2:
            this.hrd = ((RowDefinition)(target));
            return;
            case 3:
            this.brd = ((RowDefinition)(target));
            return;
            case 4:
            this.wpVoucherDisplay = ((WrapPanel)(target));
            return;
            case 5:
            this.lblEmpty = ((Label)(target));
            return;
            case 6:
            this.btnBarcode = ((CustomButton)(target));
            this.btnBarcode.Click += new System.Windows.RoutedEventHandler(this.btnBarcode_Click);
            return;
            case 7:
            this.btnDocumentAttchment = ((CustomButton)(target));
            this.btnDocumentAttchment.Click += new System.Windows.RoutedEventHandler(this.btnDocumentAttchment_Click);
            return;
            case 8:
            this.chbxDNIP = ((CheckBox)(target));
            return;
            case 9:
            this.chbxImport = ((CheckBox)(target));
            this.chbxImport.Checked += new System.Windows.RoutedEventHandler(this.chbxImport_Checked);
            this.chbxImport.Unchecked += new System.Windows.RoutedEventHandler(this.chbxImport_Unchecked);
            return;
            case 10:
            this.btnGSF = ((CustomButton)(target));
            this.btnGSF.Click += new System.Windows.RoutedEventHandler(this.btnGSF_Click);
            return;
            case 11:
            this.btnBrowse = ((CustomButton)(target));
            this.btnBrowse.Click += new System.Windows.RoutedEventHandler(this.btnBrowse_Click);
            return;
            case 12:
            this.chbxAMLTSR = ((CheckBox)(target));
            return;
            case 13:
            this.chbxSMU = ((CheckBox)(target));
            return;
            case 14:
            this.chbxFetchMRP = ((CheckBox)(target));
            this.chbxFetchMRP.Checked += new System.Windows.RoutedEventHandler(this.chbxFetchMRP_Checked);
            this.chbxFetchMRP.Unchecked += new System.Windows.RoutedEventHandler(this.chbxFetchMRP_Unchecked);
            return;
            case 15:
            this.chbxFillSchemeRates = ((CheckBox)(target));
            this.chbxFillSchemeRates.Checked += new System.Windows.RoutedEventHandler(this.chbxFillSchemeRates_Checked);
            this.chbxFillSchemeRates.Unchecked += new System.Windows.RoutedEventHandler(this.chbxFillSchemeRates_Unchecked);
            return;
            case 16:
            this.headerGrid = ((CustomGrid)(target));
            return;
            case 17:
            this.gbInventory = ((CustomGroupBox)(target));
            return;
            case 18:
            this.svOpeningStock = ((CustomScrollViewer)(target));
            return;
            case 19:
            this.wpHeader = ((VerticalWrapPanel)(target));
            return;
            case 20:
            this.spAsAtDate = ((HorizontalStackPanel)(target));
            return;
            case 21:
            this.lblAsAtDate = ((CustomLabel)(target));
            return;
            case 22:
            this.dpAsAtDate = ((TransDatePicker)(target));
            return;
            case 23:
            this.spDate = ((HorizontalStackPanel)(target));
            return;
            case 24:
            this.lblDate = ((CustomLabel)(target));
            return;
            case 25:
            this.dpDate = ((TransDatePicker)(target));
            return;
            case 26:
            this.spBranch = ((HorizontalStackPanel)(target));
            return;
            case 27:
            this.lblBranch = ((CustomLabel)(target));
            return;
            case 28:
            this.comboBranch = ((CustomComboBox)(target));
            this.comboBranch.PreviewTextInput += new TextCompositionEventHandler(this.comboBranch_PreviewTextInput);
            this.comboBranch.PreviewKeyDown += new KeyEventHandler(this.comboBranch_PreviewKeyDown);
            return;
            case 29:
            this.spCurrency = ((HorizontalStackPanel)(target));
            return;
            case 30:
            this.lblCurrency = ((CustomLabel)(target));
            return;
            case 31:
            this.comboCurrency = ((CustomComboBox)(target));
            return;
            case 32:
            this.spExchangeRateType = ((HorizontalStackPanel)(target));
            return;
            case 33:
            this.lblExchangeRateType = ((CustomLabel)(target));
            return;
            case 34:
            this.comboExchangeRateType = ((CustomComboBox)(target));
            return;
            case 35:
            this.spExchangeRate = ((HorizontalStackPanel)(target));
            return;
            case 36:
            this.lblExchangeRate = ((CustomLabel)(target));
            return;
            case 37:
            this.txtExchangeRate = ((DecimalTextBox)(target));
            return;
            case 38:
            this.spLocation = ((HorizontalStackPanel)(target));
            return;
            case 39:
            this.lblLocation = ((CustomLabel)(target));
            return;
            case 40:
            this.comboLocation = ((CustomComboBox)(target));
            return;
            case 41:
            this.spStorageBin = ((HorizontalStackPanel)(target));
            return;
            case 42:
            this.lblStorageBin = ((CustomLabel)(target));
            return;
            case 43:
            this.comboStorageBin = ((CustomComboBox)(target));
            return;
            case 44:
            this.spAccount = ((HorizontalStackPanel)(target));
            return;
            case 45:
            this.lblAccount = ((CustomLabel)(target));
            return;
            case 46:
            this.comboAccount = ((CustomComboBox)(target));
            this.comboAccount.PreviewTextInput += new TextCompositionEventHandler(this.comboAccount_PreviewTextInput);
            this.comboAccount.PreviewKeyDown += new KeyEventHandler(this.comboAccount_PreviewKeyDown);
            this.comboAccount.PreviewKeyUp += new KeyEventHandler(this.comboAccount_PreviewKeyUp);
            return;
            case 47:
            this.spContraAccount = ((HorizontalStackPanel)(target));
            return;
            case 48:
            this.lblContraAccount = ((CustomLabel)(target));
            return;
            case 49:
            this.comboContraAccount = ((CustomComboBox)(target));
            this.comboContraAccount.PreviewTextInput += new TextCompositionEventHandler(this.comboContraAccount_PreviewTextInput);
            this.comboContraAccount.PreviewKeyUp += new KeyEventHandler(this.comboContraAccount_PreviewKeyUp);
            this.comboContraAccount.PreviewKeyDown += new KeyEventHandler(this.comboContraAccount_PreviewKeyDown);
            return;
            case 50:
            this.spPriceList = ((HorizontalStackPanel)(target));
            return;
            case 51:
            this.lblPriceList = ((CustomLabel)(target));
            return;
            case 52:
            this.comboPriceList = ((CustomComboBox)(target));
            return;
            case 53:
            this.spBarcodePolicy = ((HorizontalStackPanel)(target));
            return;
            case 54:
            this.lblBarcodePolicy = ((CustomLabel)(target));
            return;
            case 55:
            this.comboBarcodePolicy = ((CustomComboBox)(target));
            return;
            case 56:
            this.spVoucherType = ((HorizontalStackPanel)(target));
            return;
            case 57:
            this.lblVoucherType = ((CustomLabel)(target));
            return;
            case 58:
            this.comboVoucherType = ((CustomComboBox)(target));
            return;
            case 59:
            this.spExecutive = ((HorizontalStackPanel)(target));
            return;
            case 60:
            this.lblExecutive = ((CustomLabel)(target));
            return;
            case 61:
            this.comboExecutive = ((CustomComboBox)(target));
            return;
            case 62:
            this.spCostCentre = ((HorizontalStackPanel)(target));
            return;
            case 63:
            this.lblCostCentre = ((CustomLabel)(target));
            return;
            case 64:
            this.comboCostCentre = ((CustomComboBox)(target));
            return;
            case 65:
            this.spRefBillNo = ((HorizontalStackPanel)(target));
            return;
            case 66:
            this.lblRefBillNo = ((CustomLabel)(target));
            return;
            case 67:
            this.txtRefBillNo = ((CustomTextBox)(target));
            return;
            case 68:
            this.spRefBillDate = ((HorizontalStackPanel)(target));
            return;
            case 69:
            this.lblRefBillDate = ((CustomLabel)(target));
            return;
            case 70:
            this.dpRefBillDate = ((TransDatePicker)(target));
            return;
            case 71:
            this.spCopyVNo = ((HorizontalStackPanel)(target));
            return;
            case 72:
            this.lblCopyVNo = ((CustomLabel)(target));
            return;
            case 73:
            this.txtCopyVNo = ((TextBoxInStakePanel)(target));
            return;
            case 74:
            this.btnFill = ((CustomButton)(target));
            this.btnFill.Click += new System.Windows.RoutedEventHandler(this.btnFill_Click);
            return;
            case 75:
            this.spBroker = ((HorizontalStackPanel)(target));
            return;
            case 76:
            this.lblBroker = ((CustomLabel)(target));
            return;
            case 77:
            this.txtBroker = ((CustomTextBox)(target));
            return;
            case 78:
            this.spWaybill = ((HorizontalStackPanel)(target));
            return;
            case 79:
            this.lblWaybill = ((CustomLabel)(target));
            return;
            case 80:
            this.txtWaybill = ((CustomTextBox)(target));
            return;
            case 81:
            this.spVehicle = ((HorizontalStackPanel)(target));
            return;
            case 82:
            this.lblVehicle = ((CustomLabel)(target));
            return;
            case 83:
            this.txtVehicle = ((CustomTextBox)(target));
            return;
            case 84:
            this.spDriver = ((HorizontalStackPanel)(target));
            return;
            case 85:
            this.lblDriver = ((CustomLabel)(target));
            return;
            case 86:
            this.txtDriver = ((CustomTextBox)(target));
            return;
            case 87:
            this.wpConsignmentNoFill = ((VerticalWrapPanel)(target));
            return;
            case 88:
            this.spConsignmentNo = ((HorizontalStackPanel)(target));
            return;
            case 89:
            this.lblConsignmentNo = ((CustomLabel)(target));
            return;
            case 90:
            this.txtConsignmentNo = ((CustomTextBox)(target));
            return;
            case 91:
            this.spRatioWithVAT = ((HorizontalStackPanel)(target));
            return;
            case 92:
            this.lblRWVAT = ((CustomLabel)(target));
            return;
            case 93:
            this.txtRWVAT = ((DecimalTextBox)(target));
            return;
            case 94:
            this.spRatioWithoutVAT = ((HorizontalStackPanel)(target));
            return;
            case 95:
            this.lblRWOVAT = ((CustomLabel)(target));
            return;
            case 96:
            this.txtRWOVAT = ((DecimalTextBox)(target));
            return;
            case 97:
            this.spRack = ((HorizontalStackPanel)(target));
            return;
            case 98:
            this.lblRack = ((CustomLabel)(target));
            return;
            case 99:
            this.comboRack = ((CustomComboBox)(target));
            return;
            case 100:
            this.spStyleNumber = ((HorizontalStackPanel)(target));
            return;
            case 101:
            this.lblStyleNumber = ((CustomLabel)(target));
            return;
            case 102:
            this.txtStyleNumber = ((CustomTextBox)(target));
            return;
            case 103:
            this.btnConsignmentNoFill = ((CustomButton)(target));
            this.btnConsignmentNoFill.Click += new System.Windows.RoutedEventHandler(this.btnConsignmentNoFill_Click);
            return;
            case 104:
            this.spExpiryDate = ((HorizontalStackPanel)(target));
            return;
            case 105:
            this.lblExpiryDate = ((CustomLabel)(target));
            return;
            case 106:
            this.dpExpiryDate = ((TransDefaultDatePicker)(target));
            return;
            case 107:
            this.btnExpiryDateFill = ((CustomButton)(target));
            this.btnExpiryDateFill.Click += new System.Windows.RoutedEventHandler(this.btnExpiryDateFill_Click);
            return;
            case 108:
            this.spRemarks = ((HorizontalStackPanel)(target));
            return;
            case 109:
            this.lblRemarks = ((CustomLabel)(target));
            return;
            case 110:
            this.txtRemarks = ((CustomTextBox)(target));
            return;
            case 111:
            this.spBarcode = ((HorizontalStackPanel)(target));
            return;
            case 112:
            this.lblBarcode = ((CustomLabel)(target));
            return;
            case 113:
            this.spDocumentAttchment = ((HorizontalStackPanel)(target));
            return;
            case 114:
            this.lblDocumentAttchment = ((CustomLabel)(target));
            return;
            case 115:
            this.spImport = ((HorizontalStackPanel)(target));
            return;
            case 116:
            this.lblImport = ((CustomLabel)(target));
            return;
            case 117:
            this.spDNIP = ((HorizontalStackPanel)(target));
            return;
            case 118:
            this.lblDNIP = ((CustomLabel)(target));
            return;
            case 119:
            this.spAMLTSR = ((HorizontalStackPanel)(target));
            return;
            case 120:
            this.lblAMLTSR = ((CustomLabel)(target));
            return;
            case 121:
            this.spSMU = ((HorizontalStackPanel)(target));
            return;
            case 122:
            this.lblSMU = ((CustomLabel)(target));
            return;
            case 123:
            this.spFetchMRP = ((HorizontalStackPanel)(target));
            return;
            case 124:
            this.lblFetchMRP = ((CustomLabel)(target));
            return;
            case 125:
            this.spFillSchemeRate = ((HorizontalStackPanel)(target));
            return;
            case 126:
            this.lblFillSchemeRate = ((CustomLabel)(target));
            return;
            case 127:
            this.gbSerialNo = ((CustomGroupBox)(target));
            return;
            case 128:
            this.svheaderSerialNo = ((CustomScrollViewer)(target));
            return;
            case 129:
            this.wpSerialNo = ((VerticalWrapPanel)(target));
            return;
            case 130:
            this.spSerialNo = ((HorizontalStackPanel)(target));
            return;
            case 131:
            this.lblSerialNo = ((CustomLabel)(target));
            return;
            case 132:
            this.txtSerialNo = ((CustomTextBox)(target));
            this.txtSerialNo.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(this.txtBarcode_KeyDown));
            return;
            case 133:
            this.spOR = ((HorizontalStackPanel)(target));
            return;
            case 134:
            this.lblor = ((CustomLabel)(target));
            return;
            case 135:
            this.spWSProduct = ((HorizontalStackPanel)(target));
            return;
            case 136:
            this.lblWSProduct = ((CustomLabel)(target));
            return;
            case 137:
            this.comboWSProduct = ((CustomComboBox)(target));
            this.comboWSProduct.AddHandler(Keyboard.KeyDownEvent, new KeyEventHandler(this.comboWSProduct_KeyDown));
            this.comboWSProduct.Loaded += new System.Windows.RoutedEventHandler(this.comboWSProduct_Loaded);
            this.comboWSProduct.PreviewTextInput += new TextCompositionEventHandler(this.comboWSProduct_PreviewTextInput);
            this.comboWSProduct.PreviewKeyDown += new KeyEventHandler(this.comboWSProduct_PreviewKeyDown);
            this.comboWSProduct.PreviewKeyUp += new KeyEventHandler(this.comboWSProduct_PreviewKeyUp);
            return;
            case 138:
            this.spAdd = ((HorizontalStackPanel)(target));
            return;
            case 139:
            this.lblAdd = ((CustomLabel)(target));
            return;
            case 140:
            this.btnAdd = ((CustomButton)(target));
            this.btnAdd.Click += new System.Windows.RoutedEventHandler(this.btnAdd_Click);
            return;
            case 141:
            this.gbProductsDetails = ((CustomGroupBox)(target));
            return;
            case 142:
            this.svProductsDetails = ((CustomScrollViewer)(target));
            return;
            case 143:
            this.wpProductsDetails = ((VerticalWrapPanel)(target));
            return;
            case 144:
            this.spFWIsMB = ((HorizontalStackPanel)(target));
            return;
            case 145:
            this.lblFWIsMB = ((CustomLabel)(target));
            return;
            case 146:
            this.chbxFWIsMB = ((CustomCheckBox)(target));
            this.chbxFWIsMB.Checked += new System.Windows.RoutedEventHandler(this.chbxFWIsMB_Checked);
            this.chbxFWIsMB.Unchecked += new System.Windows.RoutedEventHandler(this.chbxFWIsMB_Unchecked);
            return;
            case 147:
            this.spProduct = ((HorizontalStackPanel)(target));
            return;
            case 148:
            this.lblProduct = ((CustomLabel)(target));
            return;
            case 149:
            this.comboProduct = ((CustomComboBox)(target));
            this.comboProduct.PreviewTextInput += new TextCompositionEventHandler(this.comboProduct_PreviewTextInput);
            this.comboProduct.PreviewKeyDown += new KeyEventHandler(this.comboProduct_PreviewKeyDown);
            return;
            case 150:
            this.spIsMB = ((HorizontalStackPanel)(target));
            return;
            case 151:
            this.lblIsMB = ((CustomLabel)(target));
            return;
            case 152:
            this.chbxIsMB = ((CustomCheckBox)(target));
            this.chbxIsMB.Checked += new System.Windows.RoutedEventHandler(this.chbxIsMB_Checked);
            this.chbxIsMB.Unchecked += new System.Windows.RoutedEventHandler(this.chbxIsMB_Unchecked);
            return;
            case 153:
            this.spBrand = ((HorizontalStackPanel)(target));
            return;
            case 154:
            this.lblBrand = ((CustomLabel)(target));
            return;
            case 155:
            this.comboBrand = ((CustomComboBox)(target));
            return;
            case 156:
            this.spCategory = ((HorizontalStackPanel)(target));
            return;
            case 157:
            this.lblCategory = ((CustomLabel)(target));
            return;
            case 158:
            this.comboCategory = ((CustomComboBox)(target));
            return;
            case 159:
            this.spSubCategory = ((HorizontalStackPanel)(target));
            return;
            case 160:
            this.lblSubCategory = ((CustomLabel)(target));
            return;
            case 161:
            this.comboSubCategory = ((CustomComboBox)(target));
            return;
            case 162:
            this.spType = ((HorizontalStackPanel)(target));
            return;
            case 163:
            this.lblType = ((CustomLabel)(target));
            return;
            case 164:
            this.comboType = ((CustomComboBox)(target));
            return;
            case 165:
            this.spSubType = ((HorizontalStackPanel)(target));
            return;
            case 166:
            this.lblSubType = ((CustomLabel)(target));
            return;
            case 167:
            this.comboSubType = ((CustomComboBox)(target));
            return;
            case 168:
            this.spVariant = ((HorizontalStackPanel)(target));
            return;
            case 169:
            this.lblVariant = ((CustomLabel)(target));
            return;
            case 170:
            this.comboVariant = ((CustomComboBox)(target));
            return;
            case 171:
            this.spStyle = ((HorizontalStackPanel)(target));
            return;
            case 172:
            this.lblStyle = ((CustomLabel)(target));
            return;
            case 173:
            this.comboStyle = ((CustomComboBox)(target));
            return;
            case 174:
            this.spStyleNo = ((HorizontalStackPanel)(target));
            return;
            case 175:
            this.lblStyleNo = ((CustomLabel)(target));
            return;
            case 176:
            this.txtStyleNo = ((CustomTextBox)(target));
            return;
            case 177:
            this.spPartNo2 = ((HorizontalStackPanel)(target));
            return;
            case 178:
            this.lblPartNo2 = ((CustomLabel)(target));
            return;
            case 179:
            this.txtPertNo2 = ((CustomTextBox)(target));
            return;
            case 180:
            this.spColor = ((HorizontalStackPanel)(target));
            return;
            case 181:
            this.lblColor = ((CustomLabel)(target));
            return;
            case 182:
            this.comboColor = ((CustomComboBox)(target));
            return;
            case 183:
            this.spFromSize = ((HorizontalStackPanel)(target));
            return;
            case 184:
            this.lblFromSize = ((CustomLabel)(target));
            return;
            case 185:
            this.comboFromSize = ((CustomComboBox)(target));
            return;
            case 186:
            this.spToSize = ((HorizontalStackPanel)(target));
            return;
            case 187:
            this.lblToSize = ((CustomLabel)(target));
            return;
            case 188:
            this.comboToSize = ((CustomComboBox)(target));
            return;
            case 189:
            this.spTotalQty = ((HorizontalStackPanel)(target));
            return;
            case 190:
            this.lblTotalQty = ((CustomLabel)(target));
            return;
            case 191:
            this.txtTotalQty = ((DecimalTextBox)(target));
            return;
            case 192:
            this.spImage = ((HorizontalStackPanel)(target));
            return;
            case 193:
            this.lblImage = ((CustomLabel)(target));
            return;
            case 194:
            this.btnBrowse1 = ((CustomButton)(target));
            return;
            case 195:
            this.btnClear = ((CustomButton)(target));
            return;
            case 196:
            this.spAddProducts = ((HorizontalStackPanel)(target));
            return;
            case 197:
            this.lblAddProducts = ((CustomLabel)(target));
            return;
            case 198:
            this.btnAddProducts = ((CustomButton)(target));
            this.btnAddProducts.Click += new System.Windows.RoutedEventHandler(this.btnAddProducts_Click);
            return;
            case 199:
            this.svDataGrid = ((CustomScrollViewer)(target));
            return;
            case 200:
            this.bodyGrid = ((CustomGrid)(target));
            return;
            case 201:
            this.dgBody = ((EntryDataGrid)(target));
            return;
            case 210:
            this.dgtmpProduct = ((EntryDataGridTemplateColumn)(target));
            return;
            case 212:
            this.dgtcImage = ((EntryDataGridTemplateColumn)(target));
            return;
            case 213:
            this.dgtcCode = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 214:
            this.dgtcDescription = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 215:
            this.dgtcHSN = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 216:
            this.dgtcBalance = ((EntryDataGridReadOnlyQtyColumn)(target));
            return;
            case 217:
            this.dgtcGroup = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 218:
            this.dgtcWeight = ((EntryDataGridReadOnlyAmountColumn)(target));
            return;
            case 219:
            this.dgtcConsignmentNo = ((EntryDataGridTextColumn)(target));
            return;
            case 220:
            this.dgBrand = ((EntryDataGridTemplateColumn)(target));
            return;
            case 222:
            this.dgCategory = ((EntryDataGridTemplateColumn)(target));
            return;
            case 224:
            this.dgSubCategory = ((EntryDataGridTemplateColumn)(target));
            return;
            case 226:
            this.dgType = ((EntryDataGridTemplateColumn)(target));
            return;
            case 228:
            this.dgSubType = ((EntryDataGridTemplateColumn)(target));
            return;
            case 230:
            this.dgStyle = ((EntryDataGridTemplateColumn)(target));
            return;
            case 232:
            this.dgVariant = ((EntryDataGridTemplateColumn)(target));
            return;
            case 234:
            this.dgtcBrand = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 235:
            this.dgtcCategory = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 236:
            this.dgtcSubCategory = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 237:
            this.dgtcType = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 238:
            this.dgtcSubType = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 239:
            this.dgtcStyle = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 240:
            this.dgtcVariant = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 241:
            this.dgtcPartNo2 = ((EntryDataGridTextColumn)(target));
            return;
            case 242:
            this.dgColor = ((EntryDataGridTemplateColumn)(target));
            return;
            case 244:
            this.dgSize = ((EntryDataGridTemplateColumn)(target));
            return;
            case 246:
            this.dgRack = ((EntryDataGridTemplateColumn)(target));
            return;
            case 248:
            this.dgtcStyleNo = ((EntryDataGridTextColumn)(target));
            return;
            case 249:
            this.dgSupplier = ((EntryDataGridTemplateColumn)(target));
            return;
            case 251:
            this.dgtcBaseUnit = ((EntryDataGridReadOnlyTextColumn)(target));
            return;
            case 252:
            this.dgUnit = ((EntryDataGridTemplateColumn)(target));
            return;
            case 254:
            this.dgtcCF = ((EntryDataGridReadOnlyQtyColumn)(target));
            return;
            case 255:
            this.dgtcExpiryDate = ((EntryDataGridTemplateColumn)(target));
            return;
            case 257:
            this.dgtcQty = ((EntryDataGridQtyColumn)(target));
            return;
            case 258:
            this.dgtcQtyInBase = ((EntryDataGridReadOnlyQtyColumn)(target));
            return;
            case 259:
            this.dgtcQtyToPrint = ((EntryDataGridQtyColumn)(target));
            return;
            case 260:
            this.dgtcNarration4 = ((EntryDataGridTextColumn)(target));
            return;
            case 261:
            this.dgtcTotalWeight = ((EntryDataGridReadOnlyAmountColumn)(target));
            return;
            case 262:
            this.dgckbManualBarcode = ((EntryDataGridCheckBoxColumn)(target));
            return;
            case 263:
            this.dgckbIsUnique = ((EntryDataGridCheckBoxColumn)(target));
            return;
            case 264:
            this.dgtmpRMA = ((EntryDataGridTemplateColumn)(target));
            return;
            case 266:
            this.dgtcRate = ((EntryDataGridRateColumn)(target));
            return;
            case 267:
            this.dgtcMRP = ((EntryDataGridDependentRateColumn)(target));
            return;
            case 268:
            this.dgtcMRPAmount = ((EntryDataGridReadOnlyAmountColumn)(target));
            return;
            case 269:
            this.dgtcPRate = ((EntryDataGridRateColumn)(target));
            return;
            case 270:
            this.dgtcRatioWithVAT = ((EntryDataGridRateColumn)(target));
            return;
            case 271:
            this.dgtcRatioWithoutVAT = ((EntryDataGridRateColumn)(target));
            return;
            case 272:
            this.dgtcMarginPercentage = ((EntryDataGridRateColumn)(target));
            return;
            case 273:
            this.dgtcSalesRate = ((EntryDataGridRateColumn)(target));
            return;
            case 274:
            this.dgtcSalesRateInCC = ((EntryDataGridRateColumn)(target));
            return;
            case 275:
            this.dgtcSaleDiscPercentage = ((EntryDataGridRateColumn)(target));
            return;
            case 276:
            this.dgtcSaleDiscAmount = ((EntryDataGridRateColumn)(target));
            return;
            case 277:
            this.dgtcNetSaleRate = ((EntryDataGridReadOnlyAmountColumn)(target));
            return;
            case 278:
            this.dgtcSchemeQty = ((EntryDataGridQtyColumn)(target));
            return;
            case 279:
            this.dgtcSchemeDisc = ((EntryDataGridRateColumn)(target));
            return;
            case 280:
            this.dgtcGross = ((EntryDataGridReadOnlyAmountColumn)(target));
            return;
            case 281:
            this.dgtcGrossInCC = ((EntryDataGridReadOnlyAmountColumn)(target));
            return;
            case 282:
            this.dgComboExecutive = ((EntryDataGridComboBoxColumn)(target));
            return;
            case 283:
            this.dgtcLineInfo = ((EntryDataGridTextColumn)(target));
            return;
            case 284:
            this.dgtcNarration1 = ((EntryDataGridTextColumn)(target));
            return;
            case 285:
            this.dgtcNarration5 = ((EntryDataGridTextColumn)(target));
            return;
            case 286:
            this.dgtcBCPrint = ((EntryDataGridTemplateColumn)(target));
            return;
            case 288:
            this.dgFooter = ((EntryFooterDataGrid)(target));
            return;
            case 289:
            this.dgtcFtrProduct = ((EntryDataGridTextColumn)(target));
            return;
            case 290:
            this.dgtcFtrImage = ((EntryDataGridTextColumn)(target));
            return;
            case 291:
            this.dgtcFtrCode = ((EntryDataGridTextColumn)(target));
            return;
            case 292:
            this.dgtcFtrDescription = ((EntryDataGridTextColumn)(target));
            return;
            case 293:
            this.dgtcFtrHSN = ((EntryDataGridTextColumn)(target));
            return;
            case 294:
            this.dgtcFtrBalance = ((EntryDataGridTextColumn)(target));
            return;
            case 295:
            this.dgtcFtrGroup = ((EntryDataGridTextColumn)(target));
            return;
            case 296:
            this.dgtcFtrWeight = ((EntryDataGridAmountColumn)(target));
            return;
            case 297:
            this.dgtcFtrConsignmentNo = ((EntryDataGridTextColumn)(target));
            return;
            case 298:
            this.dgtcFtrTBrand = ((EntryDataGridTextColumn)(target));
            return;
            case 299:
            this.dgtcFtrTCategory = ((EntryDataGridTextColumn)(target));
            return;
            case 300:
            this.dgtcFtrTSubCategory = ((EntryDataGridTextColumn)(target));
            return;
            case 301:
            this.dgtcFtrTType = ((EntryDataGridTextColumn)(target));
            return;
            case 302:
            this.dgtcFtrTSubType = ((EntryDataGridTextColumn)(target));
            return;
            case 303:
            this.dgtcFtrTStyle = ((EntryDataGridTextColumn)(target));
            return;
            case 304:
            this.dgtcFtrTVariant = ((EntryDataGridTextColumn)(target));
            return;
            case 305:
            this.dgtcFtrBrand = ((EntryDataGridTextColumn)(target));
            return;
            case 306:
            this.dgtcFtrCategory = ((EntryDataGridTextColumn)(target));
            return;
            case 307:
            this.dgtcFtrSubCategory = ((EntryDataGridTextColumn)(target));
            return;
            case 308:
            this.dgtcFtrType = ((EntryDataGridTextColumn)(target));
            return;
            case 309:
            this.dgtcFtrSubType = ((EntryDataGridTextColumn)(target));
            return;
            case 310:
            this.dgtcFtrStyle = ((EntryDataGridTextColumn)(target));
            return;
            case 311:
            this.dgtcFtrVariant = ((EntryDataGridTextColumn)(target));
            return;
            case 312:
            this.dgtcFtrPartNo2 = ((EntryDataGridTextColumn)(target));
            return;
            case 313:
            this.dgtcFtrColor = ((EntryDataGridTextColumn)(target));
            return;
            case 314:
            this.dgtcFtrSize = ((EntryDataGridTextColumn)(target));
            return;
            case 315:
            this.dgtcFtrRack = ((EntryDataGridTextColumn)(target));
            return;
            case 316:
            this.dgtcFtrStyleNo = ((EntryDataGridTextColumn)(target));
            return;
            case 317:
            this.dgtcFtrSupplier = ((EntryDataGridTextColumn)(target));
            return;
            case 318:
            this.dgtcFtrBaseUnit = ((EntryDataGridTextColumn)(target));
            return;
            case 319:
            this.dgtcFtrUnit = ((EntryDataGridTextColumn)(target));
            return;
            case 320:
            this.dgtcFtrCF = ((EntryDataGridTextColumn)(target));
            return;
            case 321:
            this.dgtcFtrExpiryDate = ((EntryDataGridTextColumn)(target));
            return;
            case 322:
            this.dgtcFtrQty = ((EntryDataGridAmountColumn)(target));
            return;
            case 323:
            this.dgtcFtrQtyInBase = ((EntryDataGridTextColumn)(target));
            return;
            case 324:
            this.dgtcFtrQtyToPrint = ((EntryDataGridQtyColumn)(target));
            return;
            case 325:
            this.dgtcFtrNarration4 = ((EntryDataGridTextColumn)(target));
            return;
            case 326:
            this.dgtcFtrTotalWeight = ((EntryDataGridAmountColumn)(target));
            return;
            case 327:
            this.dgtcFtrManualBarcode = ((EntryDataGridTextColumn)(target));
            return;
            case 328:
            this.dgtcFtrIsUnique = ((EntryDataGridTextColumn)(target));
            return;
            case 329:
            this.dgtmpFtrRMA = ((EntryDataGridTextColumn)(target));
            return;
            case 330:
            this.dgtcFtrRate = ((EntryDataGridTextColumn)(target));
            return;
            case 331:
            this.dgtcFtrMRP = ((EntryDataGridAmountColumn)(target));
            return;
            case 332:
            this.dgtcFtrMRPAmount = ((EntryDataGridAmountColumn)(target));
            return;
            case 333:
            this.dgtcFtrPRate = ((EntryDataGridTextColumn)(target));
            return;
            case 334:
            this.dgtcFtrRatioWithVAT = ((EntryDataGridAmountColumn)(target));
            return;
            case 335:
            this.dgtcFtrRatioWithoutVAT = ((EntryDataGridAmountColumn)(target));
            return;
            case 336:
            this.dgtcFtrMarginPercentage = ((EntryDataGridTextColumn)(target));
            return;
            case 337:
            this.dgtcFtrSalesRate = ((EntryDataGridTextColumn)(target));
            return;
            case 338:
            this.dgtcFtrSalesRateInCC = ((EntryDataGridRateColumn)(target));
            return;
            case 339:
            this.dgtcFtrSaleDiscPercentage = ((EntryDataGridTextColumn)(target));
            return;
            case 340:
            this.dgtcFtrSaleDiscAmount = ((EntryDataGridTextColumn)(target));
            return;
            case 341:
            this.dgtcFtrNetsaleRate = ((EntryDataGridQtyColumn)(target));
            return;
            case 342:
            this.dgtcFtrSchemeQty = ((EntryDataGridQtyColumn)(target));
            return;
            case 343:
            this.dgtcFtrSchemeDisc = ((EntryDataGridTextColumn)(target));
            return;
            case 344:
            this.dgtcFtrGross = ((EntryDataGridAmountColumn)(target));
            return;
            case 345:
            this.dgtcFtrGrossInCC = ((EntryDataGridAmountColumn)(target));
            return;
            case 346:
            this.dgtcFtrExecutive = ((EntryDataGridTextColumn)(target));
            return;
            case 347:
            this.dgtcFtrLineInfo = ((EntryDataGridTextColumn)(target));
            return;
            case 348:
            this.dgtcFtrNarration1 = ((EntryDataGridTextColumn)(target));
            return;
            case 349:
            this.dgtcFtrNarration5 = ((EntryDataGridTextColumn)(target));
            return;
            case 350:
            this.dgtcFtrBCPrint = ((EntryDataGridTextColumn)(target));
            return;
            case 351:
            this.wpCustomRunBinding = ((WrapPanel)(target));
            return;
            case 352:
            this.starConsignmentNo = ((Label)(target));
            return;
            case 353:
            this.starPartNo2 = ((Label)(target));
            return;
            case 354:
            this.starBrand = ((Label)(target));
            return;
            case 355:
            this.starCategory = ((Label)(target));
            return;
            case 356:
            this.starSubCategory = ((Label)(target));
            return;
            case 357:
            this.starColor = ((Label)(target));
            return;
            case 358:
            this.starSize = ((Label)(target));
            return;
            case 359:
            this.starStyleNo = ((Label)(target));
            return;
            case 360:
            this.starManualBarcode = ((Label)(target));
            return;
            case 361:
            this.starIsUnique = ((Label)(target));
            return;
            case 362:
            this.starExpiryDate = ((Label)(target));
            return;
            case 363:
            this.starRate = ((Label)(target));
            return;
            case 364:
            this.starMRP = ((Label)(target));
            return;
            case 365:
            this.starMRPAmount = ((Label)(target));
            return;
            case 366:
            this.starExecutive = ((Label)(target));
            return;
            case 367:
            this.starSupplier = ((Label)(target));
            return;
            case 368:
            this.starLineInfo = ((Label)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }

    #endregion
}
