// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
// These name classes whose files are still on build/pending.txt, so this file is on it too; a line
// moves to GlobalUsings.cs when the file that declares its class comes into the build.
global using AccERPSIGetProductsUC = ZendaVan.LandevelDesigner.AccERPSIGetProductsUC; // 004_LandevelQuaveNiaTransactions/src/ZendaVan/LandevelDesigner/AccERPSIGetProductsUC.cs
global using BAAdjust = ZendaVan.LandevelDesigner.BAAdjust; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using BAAdjustments = ZendaVan.LandevelDesigner.BAAdjustments; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using BAAutoAdjust = ZendaVan.LandevelDesigner.BAAutoAdjust; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using BCGenerate = ZendaVan.LandevelDesigner.BCGenerate; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using BCROTotalQty = ZendaVan.LandevelDesigner.BCROTotalQty; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using BCTotalQty = ZendaVan.LandevelDesigner.BCTotalQty; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using BillsAdjustment = ZendaVan.BriroRen.Tool.BillsAdjustment; // 021_ZendaVan/src/BriroRen/Tool/BillsAdjustment.cs
global using CVAmount = ZendaVan.LandevelDesigner.CVAmount; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using CYRARELBarcodeAttUpdateHelper = ZendaVan.LandevelDesigner.CYRARELBarcodeAttUpdateHelper; // 021_ZendaVan/src/LandevelDesigner/CYRARELBarcodeAttUpdateHelper.cs
global using CYRARELStockLederBarcodeQuery = ZendaVan.LandevelDesigner.CYRARELStockLederBarcodeQuery; // 021_ZendaVan/src/LandevelDesigner/CYRARELStockLederBarcodeQuery.cs
global using FApplyScreenConfigHelper = ZendaVan.LandevelDesigner.FApplyScreenConfigHelper; // 021_ZendaVan/src/LandevelDesigner/FApplyScreenConfigHelper.cs
global using FBADesign = ZendaVan.FusilDesigner.FBADesign; // 021_ZendaVan/src/FusilDesigner/FBADesign.cs
global using FBillsAdjustments = ZendaVan.FusilDesigner.FBillsAdjustments; // 021_ZendaVan/src/FusilDesigner/FBillsAdjustments.cs
global using FBuyBackDesign = ZendaVan.LandevelDesigner.FBuyBackDesign; // 021_ZendaVan/src/LandevelDesigner/FBuyBackDesign.cs
global using FCCDesign = ZendaVan.LandevelDesigner.FCCDesign; // 021_ZendaVan/src/LandevelDesigner/FCCDesign.cs
global using FChargesDeductionsDesign = ZendaVan.LandevelDesigner.FChargesDeductionsDesign; // 021_ZendaVan/src/LandevelDesigner/FChargesDeductionsDesign.cs
global using FChargesDeductionsUC = ZendaVan.LandevelDesigner.FChargesDeductionsUC; // 021_ZendaVan/src/LandevelDesigner/FChargesDeductionsUC.cs
global using FCustomPendingGettingDesign = ZendaVan.LandevelDesigner.FCustomPendingGettingDesign; // 021_ZendaVan/src/LandevelDesigner/FCustomPendingGettingDesign.cs
global using FCustomerCreation = ZendaVan.LandevelDesigner.FCustomerCreation; // 021_ZendaVan/src/LandevelDesigner/FCustomerCreation.cs
global using FCustomerSearch = ZendaVan.LandevelDesigner.LandevelOtherTabs.FCustomerSearch; // 021_ZendaVan/src/LandevelDesigner/LandevelOtherTabs/FCustomerSearch.cs
global using FIAccountingStockLederQuery = ZendaVan.LandevelDesigner.FIAccountingStockLederQuery; // 021_ZendaVan/src/LandevelDesigner/FIAccountingStockLederQuery.cs
global using FInfinityPayments = ZendaVan.LandevelDesigner.FInfinityPayments; // 021_ZendaVan/src/LandevelDesigner/FInfinityPayments.cs
global using FPayments = ZendaVan.LandevelDesigner.FPayments; // 021_ZendaVan/src/LandevelDesigner/FPayments.cs
global using FPaymentsDesign = ZendaVan.LandevelDesigner.FPaymentsDesign; // 021_ZendaVan/src/LandevelDesigner/FPayments.cs
global using FTransDeleteHelper = ZendaVan.LandevelDesigner.FTransDeleteHelper; // 021_ZendaVan/src/LandevelDesigner/FTransDeleteHelper.cs
global using FTransViewModel = ZendaVan.LandevelDesigner.FTransViewModel; // 021_ZendaVan/src/LandevelDesigner/FTransViewModel.cs
global using ILandevelImport = ZendaVan.BriroRen.Views.IFusilImport; // 021_ZendaVan/src/BriroRen/Views/Common.cs
global using JwlStockLederBarcodeQuery = ZendaVan.LandevelDesigner.JwlStockLederBarcodeQuery; // 021_ZendaVan/src/LandevelDesigner/JwlStockLederBarcodeQuery.cs
global using PayAccount = ZendaVan.LandevelDesigner.PayAccount; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using PayAmount = ZendaVan.LandevelDesigner.PayAmount; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using PayInstrumentDate = ZendaVan.LandevelDesigner.PayInstrumentDate; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using PayInstrumentDetails = ZendaVan.LandevelDesigner.PayInstrumentDetails; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using PayInstrumentNo = ZendaVan.LandevelDesigner.PayInstrumentNo; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using PayInstrumentType = ZendaVan.LandevelDesigner.PayInstrumentType; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using PayNarration = ZendaVan.LandevelDesigner.PayNarration; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using ProductVariant = ZendaVan.LandevelDesigner.ProductVariant; // 021_ZendaVan/src/LandevelDesigner/CTControls.cs
global using TransHelper = ZendaVan.BriroRen.TransHelper.TransHelper; // 021_ZendaVan/src/BriroRen/TransHelper/TransHelper.cs
