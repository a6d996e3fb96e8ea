// FusilMenuItem is the menu bar item that the menu list is built from under its other name; its
// data is FusilMenuItemData, which is LandevelMenuItemData (one alias for the FUSIL assembly).
global using FusilMenuItem = GarlaRex.ControlFactory.LandevelMenuItem;
