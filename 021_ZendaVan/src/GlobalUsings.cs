// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared); also the
// Fusil* or Landevel* name of a class that stands under the other name.
global using ButtonNamesEnums = ZendaVan.BriroRen.Helpers.ButtonNamesEnums;
global using CYRARELQueries = ZendaVan.FusilDesigner.CYRARELQueries;
global using FToolMstData = ZendaVan.RenreZaldefen.Tool.FToolMstData;
global using FusilCustomFillingData = GarlaRex.Helpers.LandevelCustomFillingData;
global using FusilCustomPendingsSetoffData = GarlaRex.Helpers.LandevelCustomPendingsSetoffData;
global using FusilTransExtViewData = GarlaRex.Helpers.LandevelTransExtViewData;
global using JwlBarcodePolicyData = ZendaVan.FusilDesigner.JwlBarcodePolicyData;
global using LandevelMobileAppColors = ZendaVan.Tools.FusilMobileAppColors;
global using LandevelTransDataTypes = ZendaVan.BriroRen.Helpers.FusilTransDataTypes;
global using PrepareQueryHelper = ZendaVan.BriroRen.TransHelper.PrepareQueryHelper;
global using TypeOfInterface = ZendaVan.FusilDesigner.TypeOfInterface;
global using UserRightsTransactionsData = ZendaVan.DataModel.UserRightsTransactionsData;
