// Names that RalbeFen's screens use for a class that stands under another name: one alias each
// for the whole FUSIL assembly (the class stays where it is declared).
// The serial/RMA entry window: same constructor (product, qty, RMA rows, body rows, is-unique,
// edit mode), _dataSource and BarcodeGenerationUC_Loaded handler.
global using BarcodeGenerationUC = RalbeFen.Helpers.StockConvertionBarcodeGenerationUC; // RalbeFen/src/Helpers/StockConvertionBarcodeGenerationUC.xaml.cs
// The e-invoice cancellation report's helper: EWBGenerationHelper holds its EInvcancelByGivenIRN
// (same signature) and GetEInvStatus.
global using EInvCancelHelper = FensaLia.EWBGenerationHelper; // FensaLia/src/EWBGenerationHelper.cs
global using EInvHelper = ZendaVan.EInvoiceReports.EInvHelper; // ZendaVan/src/EInvoiceReports/EInvHelper.cs
global using RetailPOSHoldVouchersUC = RalbeFen.HoldedVouchersUC; // RalbeFen/src/HoldedVouchersUC.xaml.cs
// The party-wise invoice's route-order pendings window: same constructor (pendings, title),
// cwin and SelectedVouchersList.
global using RootSalesPendingsWinsowUC = RalbeFen.Transactions.PendingsWindow; // RalbeFen/src/Transactions/PendingsWindow.cs
// The bulk payslip's manual-voucher flag: the same False 0 / True 1 as BoolEnum.
global using FusilBooleanType = WelvoNo.Transactions.BoolEnum; // WelvoNo/src/Transactions/CYRARELFlags.cs
