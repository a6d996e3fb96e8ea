// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
// These name classes whose files are still on build/pending.txt, so this file is on it too; a line
// moves to GlobalUsings.cs when the file that declares its class comes into the build.
global using SalesInvoicesViewModel = PrivoLia.TransactionsModel.SalesInvoicesViewModel; // 007_PrivoLia/src/TransactionsModel/SalesInvoicesViewModel.16.cs
