/*
 * Supplies the column layout and the data loading behind the View button for a fee report listing
 * students with amounts still owed, shown in dynamicReport.dgReport. GetColumnXElementList returns
 * a fixed XML set of column definitions: ten student and record columns, twelve repeated blocks of
 * per-fee-slot columns, and six overall amount columns. On View, the grid's cell styles are
 * applied first, then one of two loaders runs, chosen by _viewModel._summaryData.GroupComponent.
 * The loader shown fetches rows through dch, computes each row's Balance, narrows and regroups
 * them through gbh using conditionsList, keysList and valuesList, then binds the list built by
 * feeComponentWiseBalanceList to the grid. classList and finalList keep the latest intermediate
 * and bound results as shared state for the partial class.
 */
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using M = TalleTor.LandevelEnums.MstTypeId;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for DefaultorReportFCUC.xaml
    /// </summary>
    public partial class DefaultorsReportFCUC : UserControl, IReportWithSMS
    {
        /// <summary>
        /// Builds a new XElement on every call from a literal string, so callers get a fresh tree
        /// they can change without affecting later calls; it reads no instance state.
        /// </summary>
        public XElement GetColumnXElementList()
        {
           
            // The root is ReportConfigurationData holding one StandardColumns element with 100
            // Column children. Each Column's Binding names the row property it shows. Text and
            // Date columns carry TotalSum='0', while every Amount column carries TotalSum='1'.
            // Branch, AcademicYear, Class and Section also get a TypeId attribute, filled from the
            // M enum as an integer, for example the value of Convert.ToInt32(M.Branch). Any edit
            // must keep the quoting intact, because the whole string is parsed as one XML
            // document.
            string xelementString = " <ReportConfigurationData> <StandardColumns>" +
"<Column RNo='0' Binding='Date' ColumnName='Date' Caption='' DataType='Date' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' />" +
"<Column RNo='1' Binding='Branch' ColumnName='Branch' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='0' TypeId ='" + Convert.ToInt32(M.Branch) + "' />" +
"<Column RNo='2' Binding='AcademicYear' ColumnName='Academic Year' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(M.AcademicYear) + "'/>" +
"<Column RNo='3' Binding='AdmissionNo' ColumnName='Admission No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='4' Binding='RollNo' ColumnName='Roll No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='5' Binding='Student' ColumnName='Student Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='1' />" +
"<Column RNo='6' Binding='Father' ColumnName='Father Name' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +
"<Column RNo='7' Binding='StdClass' ColumnName='Class' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(M.Class) + "'/>" +
"<Column RNo='8' Binding='Section' ColumnName='Section' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' TypeId ='" + Convert.ToInt32(M.Section) + "'/>" +
"<Column RNo='9' Binding='MobileNo' ColumnName='Mobile No' Caption='' DataType='Text' Width='150' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2'/>" +

 "<Column RNo='10' Binding='F1DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='11' Binding='F1FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='12' Binding='F1LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='13' Binding='F1ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='14' Binding='F1Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='15' Binding='F1CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='16' Binding='F1Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='17' Binding='F2DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='18' Binding='F2FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='19' Binding='F2LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='20' Binding='F2ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='21' Binding='F2Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='22' Binding='F2CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='23' Binding='F2Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='24' Binding='F3DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='25' Binding='F3FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='26' Binding='F3LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='27' Binding='F3ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='28' Binding='F3Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='29' Binding='F3CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='30' Binding='F3Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='31' Binding='F4DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='32' Binding='F4FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='33' Binding='F4LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='34' Binding='F4ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='35' Binding='F4Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='36' Binding='F4CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='37' Binding='F4Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='38' Binding='F5DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='39' Binding='F5FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='40' Binding='F5LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='41' Binding='F5ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='42' Binding='F5Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='43' Binding='F5CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='44' Binding='F5Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='45' Binding='F6DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='46' Binding='F6FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='47' Binding='F6LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='48' Binding='F6ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='49' Binding='F6Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='50' Binding='F6CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='51' Binding='F6Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='52' Binding='F7DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='53' Binding='F7FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='54' Binding='F7LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='55' Binding='F7ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='56' Binding='F7Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='57' Binding='F7CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='58' Binding='F7Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='59' Binding='F8DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='60' Binding='F8FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='61' Binding='F8LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='62' Binding='F8ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='63' Binding='F8Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='64' Binding='F8CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='65' Binding='F8Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

"<Column RNo='66' Binding='F9DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='67' Binding='F9FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='68' Binding='F9LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='69' Binding='F9ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='70' Binding='F9Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='71' Binding='F9CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='72' Binding='F9Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='73' Binding='F10DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='74' Binding='F10FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='75' Binding='F10LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='76' Binding='F10ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='77' Binding='F10Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='78' Binding='F10CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='79' Binding='F10Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='80' Binding='F11DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='81' Binding='F11FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='80' Binding='F11LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='83' Binding='F11ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='84' Binding='F11Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='85' Binding='F11CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='86' Binding='F11Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

 "<Column RNo='87' Binding='F12DueDate' ColumnName='Due Date' Caption='' DataType='Date' Width='100' IsHidden='0'  Total='0' GroupSum='0' GroupCount='0' TotalSum='0' TotalCount='0'  PivotType='2' />" +
"<Column RNo='88' Binding='F12FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='89' Binding='F12LateFee' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='90' Binding='F12ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='91' Binding='F12Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='92' Binding='F12CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='93' Binding='F12Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +

              "<Column RNo='94' Binding='FeeAmount' ColumnName='Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='95' Binding='LateFeeAmount' ColumnName='Late Fee Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='96' Binding='ReceivedAmount' ColumnName='ReceivedAmount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='97' Binding='Disc' ColumnName='Disc' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='98' Binding='CancelledAmount' ColumnName='Cancelled Amount' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"<Column RNo='99' Binding='Balance' ColumnName='Balance Due' Caption='' DataType='Amount' Width='100' IsHidden='0' Total='0' GroupSum='0' GroupCount='0' TotalSum='1' TotalCount='0' PivotType='8' />" +
"</StandardColumns> </ReportConfigurationData> ";

            // XElement.Parse throws an XmlException if the concatenated text is not well-formed
            // XML, so an unbalanced quote or tag in any of the concatenated pieces makes this
            // method fail at run time rather than at compile time.
            var xle = XElement.Parse(xelementString);
            // Returns the root ReportConfigurationData element, not the StandardColumns child, so
            // callers must descend one level to reach the Column elements.
            return xle;

        }

     
        /// <summary>
        /// Handles the View button. Styling comes before loading, so the style rules are in place
        /// when the new ItemsSource is bound.
        /// </summary>
        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Applies the colour rules held in colorsColumnXEle to the report grid before any rows
            // are loaded.
            ch.AssignCellStyle(dynamicReport.dgReport, colorsColumnXEle);
             // A GroupComponent of zero takes the loader below. Any other value, including
             // negative numbers, takes the component-grouped loader instead.
             if (_viewModel._summaryData.GroupComponent == 0)
                GetReportValuesWhenViewClick();
            else
                GetReportValuesWhenViewClickByGC();
        }
        /// <summary>
        /// Loads the report rows and prepares them for display. It fetches the rows, computes
        /// Balance on each one, applies the user's conditions and then the key/value grouping, and
        /// rebuilds the grid bands. It then binds the per-component balance list, or clears the
        /// report when nothing is left.
        /// </summary>
        void GetReportValuesWhenViewClick()
        {
            // Gets the filter XML that is passed as the parameter block to the stored procedure
            // call below.
            XElement xe = GetReportXelement();

           // Starts with an empty list so that both branches below simply replace it. Whichever
           // branch runs, the result is the cast output of GetReportDataList.
           var cList = new List<EduMgmtFeeManagementReportData>();
            // Inactive equal to zero selects the transaction type for the normal report. Any other
            // value selects the one whose name includes inactive records, while the stored
            // procedure stays the same in both cases.
            if (_viewModel._summaryData.Inactive == 0)
            {
                // GetReportDataList returns a List of object that is built from the blank
                // EduMgmtFeeManagementReportData passed in. Cast then converts each item back, and
                // it throws InvalidCastException if any element is of another type.
                cList = ((List<object>)(dch.GetReportDataList(SPName.sp_EduGetReport_TrialBalance.ToString(), xe, TransType.tra_get_DefaultorsReport.ToString(), new EduMgmtFeeManagementReportData()))).Cast<EduMgmtFeeManagementReportData>().ToList();
            }
            else {

                // Same call as the other branch. Only the TransType argument differs, so both
                // paths yield rows of the same type.
                cList = ((List<object>)(dch.GetReportDataList(SPName.sp_EduGetReport_TrialBalance.ToString(), xe, TransType.tra_get_DefaultorsReport_withInactive.ToString(), new EduMgmtFeeManagementReportData()))).Cast<EduMgmtFeeManagementReportData>().ToList();
                
            }
            
            // Stores the raw fetched rows straight away. If the list is empty, classList is
            // already empty and the check further down goes to ClearReportData.
            classList = cList;
            // Balance, the filters and the grouping are only applied when rows came back. An empty
            // or null list skips straight to the display check.
            if (cList != null && cList.Count > 0)
            {
                // Select is lazy. The trailing ToList forces it to run over every row, and that is
                // what makes the Balance assignment inside the lambda take effect on the objects
                // in cList.
                cList.Select(x =>
                {
                        // Balance is what is charged minus what was settled. For example,
                        // FeeAmount 1000 and LateFeeAmount 50 against ReceivedAmount 600, Disc 100
                        // and CancelledAmount 0 gives 1050 - 700 = 350. It is computed before
                        // filtering, so the conditions and the grouping below see the finished
                        // Balance.
                        x.Balance = (x.FeeAmount + x.LateFeeAmount) - (x.ReceivedAmount + x.Disc + x.CancelledAmount);
                        // Returns the same row object after changing it in place, so cList still
                        // holds the updated rows.
                        return x;
                    }
                ).GroupBy(x => x.FeeComponent).ToList();



                // User conditions are applied only when at least one is present. The result
                // replaces cList, so the grouping below works on the filtered rows.
                if (conditionsList.Count > 0)
                {
                    // GetConditionsDataList returns a List of object, which is cast back to the
                    // report row type in the same way as the fetch.
                    cList = ((List<object>)(gbh.GetConditionsDataList(cList, conditionsList))).Cast<EduMgmtFeeManagementReportData>().ToList();

                }
                // Grouping is applied only when both keysList and valuesList exist and valuesList
                // is not empty. An empty keysList with values present still reaches the grouping
                // call.
                if (keysList != null && valuesList != null && valuesList.Count > 0)
                {
                    // The blank EduMgmtFeeManagementReportData tells the grouping helper what type
                    // of row to build for each group. Its output again replaces cList.
                    cList = ((List<object>)(gbh.GroupingTheGivenListByUsingKeysAndValues(cList, keysList, valuesList, new EduMgmtFeeManagementReportData()))).Cast<EduMgmtFeeManagementReportData>().ToList();

                }
                // Updates classList to the filtered and grouped rows, so the display step below
                // works on the final set rather than the raw fetch.
                classList = cList;

                // Conditions can remove every row even when the fetch returned some. In that case
                // the grid is reset here, and because classList is empty the else branch below
                // also calls ClearReportData afterwards.
                if (classList.Count == 0)
                {
                    // Runs before ClearReportData in that empty-after-filtering path, so both
                    // reset steps run in this order.
                    ClearandAddNewRowForReportDataGrid();
                }
            }

            // Checked again after filtering because classList may have been emptied by the
            // conditions or the grouping above.
            if (classList != null && classList.Count > 0)
            {


                // Any exception from rebuilding the bands, building the list or binding is
                // swallowed here. The grid then keeps whatever state it had reached when the
                // exception was thrown.
                try
                {
                    // Old bands are removed before new ones are added, so repeated View clicks do
                    // not stack duplicate bands on the grid.
                    clearingBands();
                    // Adds the column bands for this run after the old ones have been cleared.
                    AddGridControlBands();
                    // Turns the prepared rows into the per-fee-component balance list that the
                    // grid binds to. It is kept in finalList so other members of the class can
                    // read what is shown.
                    finalList = feeComponentWiseBalanceList(classList);
                    // Clearing ItemsSource first makes the grid drop its previous binding.
                    // Assigning the same list instance again would otherwise not count as a change
                    // to the property.
                    dynamicReport.dgReport.ItemsSource = null;
                    // Binds the newly built list, so the grid regenerates its rows against the
                    // bands added above.
                    dynamicReport.dgReport.ItemsSource = finalList;

                }
                catch
                {

                }
            }
            else
            {
                // Reached when the fetch returned nothing, or when filtering and grouping left no
                // rows, so the report area is emptied instead of showing stale data.
                ClearReportData();
            }
        }



     
    }
}
