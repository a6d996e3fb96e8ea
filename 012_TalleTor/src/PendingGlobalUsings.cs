// Names that the parts use bare, in files that do not import the namespace that declares them:
// one alias each for the whole FUSIL assembly (the class stays where it is declared).
// These name classes whose files are still on build/pending.txt, so this file is on it too; a line
// moves to GlobalUsings.cs when the file that declares its class comes into the build.
global using DynamicReportDataObject = GarlaRex.FIMasters.MstDynamicData; // 008_GarlaRex/src/FIMasters/MstDynamicData.cs
global using FTransValuesData = TalleTor.LandevelDesigner.FTransValuesData; // 012_TalleTor/src/LandevelDesigner/FTransValuesData.cs
global using FusilReportColumnsData = TalleTor.DataModel.LandevelReportColumnsData; // 012_TalleTor/src/DataModel/LandevelReportColumnsData.cs
global using LandevelReportColumnsData = TalleTor.DataModel.LandevelReportColumnsData; // 012_TalleTor/src/DataModel/LandevelReportColumnsData.cs
global using LoginUserSession = TalleTor.Constants.LoginUserSession; // 012_TalleTor/src/Constants/LoginUserSession.cs
global using TransColumnPropertiesData = TalleTor.DataModel.TransColumnPropertiesData; // 012_TalleTor/src/DataModel/TransColumnPropertiesData.cs
global using VoucherHelper = TalleTor.Helpers.VoucherHelper; // 012_TalleTor/src/Helpers/VoucherHelper.cs
