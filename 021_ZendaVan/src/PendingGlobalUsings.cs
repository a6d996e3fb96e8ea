// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
// These name classes whose files are still on build/pending.txt, so this file is on it too; a line
// moves to GlobalUsings.cs when the file that declares its class comes into the build.
global using AccERPSIGetProductsUC = ZendaVan.LandevelDesigner.AccERPSIGetProductsUC; // 004_LandevelQuaveNiaTransactions/src/ZendaVan/LandevelDesigner/AccERPSIGetProductsUC.cs
global using FBillsAdjustments = ZendaVan.FusilDesigner.FBillsAdjustments; // 021_ZendaVan/src/FusilDesigner/FBillsAdjustments.cs
global using FCCDesign = ZendaVan.LandevelDesigner.FCCDesign; // 021_ZendaVan/src/LandevelDesigner/FCCDesign.cs
global using FChargesDeductionsUC = ZendaVan.LandevelDesigner.FChargesDeductionsUC; // 021_ZendaVan/src/LandevelDesigner/FChargesDeductionsUC.cs
global using FCustomerCreation = ZendaVan.LandevelDesigner.FCustomerCreation; // 021_ZendaVan/src/LandevelDesigner/FCustomerCreation.cs
global using FCustomerSearch = ZendaVan.LandevelDesigner.LandevelOtherTabs.FCustomerSearch; // 021_ZendaVan/src/LandevelDesigner/LandevelOtherTabs/FCustomerSearch.cs
global using FInfinityPayments = ZendaVan.LandevelDesigner.FInfinityPayments; // 021_ZendaVan/src/LandevelDesigner/FInfinityPayments.cs
global using FPayments = ZendaVan.LandevelDesigner.FPayments; // 021_ZendaVan/src/LandevelDesigner/FPayments.cs
global using FPaymentsDesign = ZendaVan.LandevelDesigner.FPaymentsDesign; // 021_ZendaVan/src/LandevelDesigner/FPayments.cs
global using FusilPopupButtonActionUC = ZendaVan.BriroRen.Tool.LandevelPopupButtonActionUC; // 021_ZendaVan/src/BriroRen/Tool/LandevelPopupButtonActionUC.xaml.cs
global using FApplyScreenConfigHelper = ZendaVan.LandevelDesigner.FApplyScreenConfigHelper; // 021_ZendaVan/src/LandevelDesigner/FApplyScreenConfigHelper.cs
global using FTransViewModel = ZendaVan.LandevelDesigner.FTransViewModel; // 021_ZendaVan/src/LandevelDesigner/FTransViewModel.cs
global using FusilTransImportColumnsUC = ZendaVan.LandevelDesigner.LandevelTransImportColumnsUC; // 021_ZendaVan/src/LandevelDesigner/LandevelTransImportColumnsUC.cs
global using TransHelper = ZendaVan.BriroRen.TransHelper.TransHelper; // 021_ZendaVan/src/BriroRen/TransHelper/TransHelper.cs
global using FCustomPendingGettingDesign = ZendaVan.LandevelDesigner.FCustomPendingGettingDesign; // 021_ZendaVan/src/LandevelDesigner/FCustomPendingGettingDesign.cs
global using FIAccountingStockLederQuery = ZendaVan.LandevelDesigner.FIAccountingStockLederQuery; // 021_ZendaVan/src/LandevelDesigner/FIAccountingStockLederQuery.cs
global using FTransDeleteHelper = ZendaVan.LandevelDesigner.FTransDeleteHelper; // 021_ZendaVan/src/LandevelDesigner/FTransDeleteHelper.cs
global using JwlStockLederBarcodeQuery = ZendaVan.LandevelDesigner.JwlStockLederBarcodeQuery; // 021_ZendaVan/src/LandevelDesigner/JwlStockLederBarcodeQuery.cs
global using LandevelButtonActionProcess = ZendaVan.FusilDesigner.FusilButtonActionProcess; // 021_ZendaVan/src/FusilDesigner/FusilButtonActionProcess.cs
global using CYRARELBarcodeAttUpdateHelper = ZendaVan.LandevelDesigner.CYRARELBarcodeAttUpdateHelper; // 021_ZendaVan/src/LandevelDesigner/CYRARELBarcodeAttUpdateHelper.cs
global using CYRARELStockLederBarcodeQuery = ZendaVan.LandevelDesigner.CYRARELStockLederBarcodeQuery; // 021_ZendaVan/src/LandevelDesigner/CYRARELStockLederBarcodeQuery.cs
global using BillsAdjustment = ZendaVan.BriroRen.Tool.BillsAdjustment; // 021_ZendaVan/src/BriroRen/Tool/BillsAdjustment.cs
global using FusilAssignDependencyColumnUC = ZendaVan.BriroRen.Tool.LandevelAssignDependencyColumnUC; // 021_ZendaVan/src/BriroRen/Tool/LandevelAssignDependencyColumnUC.xaml.cs
