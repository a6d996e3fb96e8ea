// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
global using BarcodeTypeId = PrivoLia.BarcodeTypeId;
global using DiscStructureMstData = PrivoLia.DiscStructureMstData;
global using MstTypeAccountsData = PrivoLia.MstTypeAccountsData;
global using PrintingDataObjects = PrivoLia.PrintingDataObjects;
global using ReportConfigConditionsData = PrivoLia.ReportConfigConditionsData;
global using TaxClassGstData = PrivoLia.TaxClassGstData;
global using UserRequiredBranchesData = PrivoLia.UserRequiredBranchesData;
