// Code across the parts names the controls as ControlFactory.X under `using GarlaRex;`.
global using ControlFactory = GarlaRex.ControlFactory;
// The report design data stands under two names; LandevelUserReportData is the class built.
global using FusilUserReportData = GarlaRex.UserReports.LandevelUserReportData;
// The report screens open the pivot grid as DevExpressPivotGridControlNew.
global using DevExpressPivotGridControlNew = GarlaRex.ControlFactory.DevExpressPivotGridControl;
