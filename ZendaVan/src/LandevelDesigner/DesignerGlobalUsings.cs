// The transaction designer classes stand under two names, Landevel* and Fusil*, as the menu item
// data does (FusilMenuItemData = LandevelMenuItemData): one alias each for the whole FUSIL
// assembly points the other name at the class that is written. These name classes whose files are
// still on build/pending.txt, so this file is on it too.
global using FusilBaseTrans = ZendaVan.LandevelDesigner.LandevelBaseTrans;
global using FusilTransDesigner = ZendaVan.LandevelDesigner.LandevelTransDesigner;
global using FusilTransPrintProcess = ZendaVan.LandevelDesigner.LandevelTransPrintProcess;
global using FusilDesignerHelper = TalleTor.LandevelDesigner.LandevelDesignerHelper;
global using LandevelImportProcess = ZendaVan.FusilDesigner.FusilImportProcess;
global using LandevelTransEditProcess = ZendaVan.FusilDesigner.FusilTransEditProcess;
global using LandevelTransViewProcess = ZendaVan.FusilDesigner.FusilTransViewProcess;
global using LandevelTransValidationHelper = ZendaVan.FusilDesigner.FusilTransValidationHelper;
global using LandevelDesignerOthersHelper = ZendaVan.FusilDesigner.FusilDesignerOthersHelper;
global using FusilTransProcess = ZendaVan.LandevelDesigner.LandevelTransProcess;
global using FusilTransHelper = ZendaVan.BriroRen.TransHelper.LandevelTransHelper;
global using FusilFormulaAndFunctionProcess = GarlaRex.Helpers.LandevelFormulaAndFunctionProcess;
global using GetFusilQueiresHelper = ZendaVan.LandevelDesigner.GetLandevelQueiresHelper;
global using LandevelCopyVoucherNoFillProcess = ZendaVan.FusilDesigner.FusilCopyVoucherNoFillProcess;
global using LandevelBarcodeHelper = ZendaVan.BriroRen.Views.FusilBarcodeHelper;
global using LandevelQueryHelper = ZendaVan.FusilDesigner.FusilQueryHelper;
