// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
global using ButtonNamesEnums = ZendaVan.BriroRen.Helpers.ButtonNamesEnums;
global using CYRARELQueries = ZendaVan.FusilDesigner.CYRARELQueries;
global using FToolMstData = ZendaVan.RenreZaldefen.Tool.FToolMstData;
global using JwlBarcodePolicyData = ZendaVan.FusilDesigner.JwlBarcodePolicyData;
global using LandevelMobileAppColors = ZendaVan.Tools.FusilMobileAppColors;
global using PrepareQueryHelper = ZendaVan.BriroRen.TransHelper.PrepareQueryHelper;
global using TypeOfInterface = ZendaVan.FusilDesigner.TypeOfInterface;
global using UserRightsTransactionsData = ZendaVan.DataModel.UserRightsTransactionsData;
