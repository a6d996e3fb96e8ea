// Jewellery (Jwl) helpers that stand in 019 (ZensaTro) under the SM name, with the same members:
// one alias each for the whole FUSIL assembly. These name classes whose files are still on
// build/pending.txt, so this file is on it too; a line moves to a GlobalUsings.cs when the file
// that declares its class comes into the build.
global using JwlModifyHelper = ZensaTro.Transactions.SMModifyHelper; // 019_ZensaTroTransactions/src/SMModifyHelper.cs
global using JwlManualBarcodeProcessUC = ZensaTro.Transactions.SMManualBarcodeProcessUC; // 019_ZensaTroTransactions/src/SMManualBarcodeProcessUC.cs
global using JwlDuplicateBarcodeDesign = ZensaTro.Transactions.SMDuplicateBarcodeDesign; // 019_ZensaTroTransactions/src/SMDuplicateBarcodesWin.cs
