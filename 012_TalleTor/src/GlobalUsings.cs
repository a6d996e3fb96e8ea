// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
global using CYRARELQueriesEnum = TalleTor.LandevelEnums.CYRARELQueriesEnum;
global using EditCatogery = TalleTor.LandevelEnums.EditCatogery;
global using FCols = TalleTor.LandevelEnums.FCols;
global using FDataTypes = TalleTor.LandevelEnums.FDataTypes;
global using FEventTypes = TalleTor.LandevelEnums.FEventTypes;
global using FIPaymentMode = TalleTor.LandevelEnums.FIPaymentMode;
global using FMstTypeId = TalleTor.LandevelEnums.FMstTypeId;
global using FOtherTabs = TalleTor.LandevelEnums.FOtherTabs;
global using FRoundoffBarcodeRates = TalleTor.LandevelEnums.FRoundoffBarcodeRates;
global using FRoundoffType = TalleTor.LandevelEnums.FRoundoffType;
global using FusilDataTypes = TalleTor.LandevelEnums.FusilDataTypes;
global using FusilMenuItemData = TalleTor.Constants.LandevelMenuItemData;
global using GSPModeOfTransportation = TalleTor.LandevelEnums.GSPModeOfTransportation;
global using GSPVehicleType = TalleTor.LandevelEnums.GSPVehicleType;
global using InvoiceModes = TalleTor.LandevelEnums.InvoiceModes;
global using LandevelMenuItemData = TalleTor.Constants.LandevelMenuItemData;
global using MRPTypeModifierList = TalleTor.LandevelEnums.MRPTypeModifierList;
global using MenuItemId = TalleTor.LandevelEnums.MenuItemId;
global using MstRoleId = TalleTor.LandevelEnums.MstRoleId;
global using MstTypeGroupId = TalleTor.LandevelEnums.MstTypeGroupId;
global using MstTypeGroups = TalleTor.LandevelEnums.MstTypeGroups;
global using MstTypeId = TalleTor.LandevelEnums.MstTypeId;
global using RoundoffTypeForSetPrices = TalleTor.LandevelEnums.RoundoffTypeForSetPrices;
global using SPName = TalleTor.LandevelEnums.SPName;
global using SaleType = TalleTor.LandevelEnums.SaleType;
global using UnitRateTypeModifierList = TalleTor.LandevelEnums.UnitRateTypeModifierList;
