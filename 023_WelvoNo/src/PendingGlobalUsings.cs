// Garment (CYRAREL/RGF) helpers and designs that stand in 019 (ZensaTro) under the SM name: one alias
// each for the whole FUSIL assembly. These name classes whose files are still on build/pending.txt,
// so this file is on it too; a line moves to GlobalUsings.cs when the file that declares its class
// comes into the build.
global using RGFSTDesign = ZensaTro.Transactions.SMSTDesign; // 019_ZensaTroTransactions/src/SMSTDesign.cs
global using RGFSRFBDesign = ZensaTro.Transactions.SMSRFBDesign; // 019_ZensaTroTransactions/src/SMSRFBDesign.cs
global using RGFSHDesign = ZensaTro.Transactions.SMSHDesign; // 019_ZensaTroTransactions/src/SMSHDesign.cs
global using RGFSTTBDesign = ZensaTro.Transactions.SMSTTBDesign; // 019_ZensaTroTransactions/src/SMSTTBDesign.cs
global using RGFPRDesign = ZensaTro.Transactions.SMPRDesign; // 019_ZensaTroTransactions/src/SMPRDesign.cs
global using RGFSRDesign = ZensaTro.Transactions.SMSRDesign; // 019_ZensaTroTransactions/src/SMSRDesign.cs
global using CYRARELOpeningStockUC = ZensaTro.Transactions.SMOpeningStockUC; // 019_ZensaTroTransactions/src/SMOpeningStockUC.cs
global using CYRARELShortagesUC = ZensaTro.Transactions.SMShortagesUC; // 019_ZensaTroTransactions/src/SMShortagesUC.cs
global using CYRARELStockTransferToBranchUC = ZensaTro.Transactions.SMStockTransferToBranchUC; // 019_ZensaTroTransactions/src/SMStockTransferToBranchUC.cs
global using CYRARELPurchaseOrdersUC = ZensaTro.Transactions.SMPurchaseOrdersUC; // 019_ZensaTroTransactions/src/SMPurchaseOrdersUC.cs
global using CYRARELPurchaseReturnsUC = ZensaTro.Transactions.SMPurchaseReturnsUC; // 019_ZensaTroTransactions/src/SMPurchaseReturnsUC.cs
global using CYRARELSalesInvoicesUC = ZensaTro.Transactions.SMSalesInvoicesUC; // 019_ZensaTroTransactions/src/SMSalesInvoicesUC.cs
global using CYRARELSalesReturnsUC = ZensaTro.Transactions.SMSalesReturnsUC; // 019_ZensaTroTransactions/src/SMSalesReturnsUC.xaml.cs
