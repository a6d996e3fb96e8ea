// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
global using EditCatogery = TalleTor.LandevelEnums.EditCatogery;
global using FOtherTabs = TalleTor.LandevelEnums.FOtherTabs;
global using MenuItemId = TalleTor.LandevelEnums.MenuItemId;
global using MstTypeId = TalleTor.LandevelEnums.MstTypeId;
global using SPName = TalleTor.LandevelEnums.SPName;
