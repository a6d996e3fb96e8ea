// Code across the parts names the controls as ControlFactory.X under `using GarlaRex;`.
global using ControlFactory = GarlaRex.ControlFactory;
// The report design data and its helper stand under two names; the Landevel ones are built.
global using FusilUserReportData = GarlaRex.UserReports.LandevelUserReportData;
global using FusilUserReportsHelper = GarlaRex.UserReports.LandevelUserReportsHelper;
// The report screens open the pivot grid as DevExpressPivotGridControlNew.
global using DevExpressPivotGridControlNew = GarlaRex.ControlFactory.DevExpressPivotGridControl;
