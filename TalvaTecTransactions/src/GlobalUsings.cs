// Jewellery (Jwl) helpers that stand in 019 (ZensaTro) under the SM name, with the same members:
// one alias each for the whole FUSIL assembly.
global using JwlModifyHelper = ZensaTro.Transactions.SMModifyHelper;
global using JwlManualBarcodeProcessUC = ZensaTro.Transactions.SMManualBarcodeProcessUC;
global using JwlDuplicateBarcodeDesign = ZensaTro.Transactions.SMDuplicateBarcodeDesign;
