// Garment (CYRAREL/RGF) helpers and designs that stand in 019 (ZensaTro) under the SM name: one alias
// each for the whole FUSIL assembly. These name classes whose files are still on build/pending.txt,
// so this file is on it too; a line moves to GlobalUsings.cs when the file that declares its class
// comes into the build.
global using CYRARELTransHelper = ZensaTro.Transactions.SMTransHelper; // 019_ZensaTroTransactions/src/SMTransHelper.cs
global using CYRARELModifyHelper = ZensaTro.Transactions.SMModifyHelper; // 019_ZensaTroTransactions/src/SMModifyHelper.cs
global using RGFSTDesign = ZensaTro.Transactions.SMSTDesign; // 019_ZensaTroTransactions/src/SMSTDesign.cs
global using RGFSRFBDesign = ZensaTro.Transactions.SMSRFBDesign; // 019_ZensaTroTransactions/src/SMSRFBDesign.cs
