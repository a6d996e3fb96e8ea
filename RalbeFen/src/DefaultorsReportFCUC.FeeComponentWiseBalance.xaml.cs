/*
 * Builds the fee-component-wise balance view of the defaulters report on a DevExpress grid.
 * GetReportValuesWhenViewClickByGC fetches rows from a stored procedure, gives each row a Balance,
 * narrows the rows with conditionsList and the keysList/valuesList grouping, and keeps the result
 * in classList. It then rebuilds the grid through clearingBands and AddGridControlBandsByGC and
 * binds finalList, one summary row per admission number built by feeComponentWiseBalanceListByGC.
 * feeComponentWiseBalanceList is a second pivot that places fee components into F1 to F12 slots by
 * the order of the grid's headed bands, so the bands must already exist when it runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    ///     Interaction logic for DefaultorsReportFCUC.xaml
    /// </summary>
    public partial class DefaultorsReportFCUC : UserControl, IReportWithSMS
    {
         /// <summary>
         /// Runs the fetch, filter, group and bind sequence for this view. It reads conditionsList,
         /// keysList and valuesList as they stand on the control, and it leaves classList and
         /// finalList holding the latest result.
         /// </summary>
         private void GetReportValuesWhenViewClickByGC()
        {
            var ReportXelement = GetReportXelement();
            // Queries under the Select transaction type with the criteria element built just
            // above. Every returned object is cast to EduMgmtFeeManagementReportData, so an object
            // of any other type would throw an InvalidCastException here.
            var defaultorsConfigData =
                (dch.GetReportDataList(SPName.USP_MBRGetEduMgmtFeeManagementReport.ToString(),
                    ReportXelement, TransType.Select.ToString(), new EduMgmtFeeManagementReportData())).Cast
                    <EduMgmtFeeManagementReportData>().ToList();
            classList = defaultorsConfigData;
            if (defaultorsConfigData != null && defaultorsConfigData.Count>0)
            {
                // The lambda sets Balance on each row it visits. ToList only forces it to run, and
                // the list it builds is not kept. Example: FeeAmount 1000, LateFeeAmount 50,
                // ReceivedAmount 700, Disc 100 and CancelledAmount 0 give 1050 - 800 = 250.
                defaultorsConfigData.Select(x =>
                        {
                            x.Balance = x.FeeAmount + x.LateFeeAmount -
                                        (x.ReceivedAmount + x.Disc + x.CancelledAmount);
                            return x;
                        }).ToList();
                // Filtering runs before grouping, so the grouping step sees only the rows that
                // passed the conditions.
                if (conditionsList.Count > 0)
                {
                    defaultorsConfigData = ((List<object>) gbh.GetConditionsDataList(defaultorsConfigData, conditionsList)).Cast
                        <EduMgmtFeeManagementReportData>().ToList();
                }
                // Grouping is skipped when either list is null or valuesList is empty, and the
                // filtered rows then pass through unchanged.
                if (keysList != null && valuesList != null)
                {
                    if (valuesList.Count > 0)
                        defaultorsConfigData =
                            ((List<object>) gbh.GroupingTheGivenListByUsingKeysAndValues(defaultorsConfigData, keysList,
                                valuesList, new EduMgmtFeeManagementReportData())).Cast
                                <EduMgmtFeeManagementReportData>().ToList();
                }

                // classList already holds the query result when the query returns no rows. Here
                // it takes the filtered and grouped rows.
                classList = defaultorsConfigData;

                // When conditions or grouping remove every row, this reset runs. ClearReportData
                // below then runs as well, because classList is empty at that point.
                if (classList.Count == 0)
                {
                    ClearandAddNewRowForReportDataGrid();
                }

            }
            if (classList != null && classList.Count > 0)
            {
                // The grid is rebuilt in a fixed order: bands and columns are cleared, new bands
                // are added, and then the rows are pivoted and bound. An exception at any step is
                // caught and dropped, so the grid stays as far as that step got.
                try
                {
                    clearingBands();
                    AddGridControlBandsByGC();
                    finalList = feeComponentWiseBalanceListByGC(classList);
                    // ItemsSource is set to null first so the grid lets go of the previous rows
                    // before the new list is bound.
                    dynamicReport.dgReport.ItemsSource = null;
                    dynamicReport.dgReport.ItemsSource = finalList;

                }
                catch
                {
                    // ignored
                }
            }
            else
            {
                ClearReportData();
            }

        }
        
        #region feeComponentWiseBalanceList Method
        /// <summary>
        /// Pivots the rows into one summary row per admission number, with one group of F-slots for
        /// each headed grid band, and leaves out students whose total Balance is zero.
        /// </summary>
        private List<EduMgmtFeeManagementReportData> feeComponentWiseBalanceList(
            List<EduMgmtFeeManagementReportData> filterList)
        {
            var admissionNoList = filterList.Select(x => x.AdmissionNo).Distinct().ToList();

            var finalList = new List<EduMgmtFeeManagementReportData>();

            foreach (var admissionNo in admissionNoList)
            {
                var filtList = filterList.Where(x => x.AdmissionNo.Equals(admissionNo)).ToList();

                var data = new EduMgmtFeeManagementReportData();
                // i counts the headed bands seen so far and picks the F-slot. j counts the matched
                // rows across all bands for this student, so the identity fields are copied only
                // from the first match. If no row matches any band header, the identity fields,
                // AdmissionNo included, keep their defaults while the totals are still filled in.
                int i = 0, j = 0;
                foreach (var item in dynamicReport.tableView1.Grid.Bands)
                {
                    // Bands with a null header are skipped and do not advance i. So the third
                    // headed band fills F3 even when an unheaded band comes before it.
                    if (item.Header!=null)
                    {
                        i = i + 1;
                                      
                        foreach (var h in filtList)
                        {
                            // A row matches when its FeeComponent equals the header text exactly.
                            // If several rows of one student match the same band, each one
                            // overwrites the slot, and the last row in filtList wins.
                            if (h.FeeComponent == item.Header.ToString())
                            {
                                j = j + 1;

                                if (j == 1)
                                {
                                    data.Date = h.Date;
                                    data.Branch = h.Branch;
                                    data.AcademicYear = h.AcademicYear;
                                    data.AdmissionNo = h.AdmissionNo;
                                    data.RollNo = h.RollNo;
                                    data.Student = h.Student;
                                    data.Father = h.Father;
                                    data.StdClass = h.StdClass;
                                    data.Section = h.Section;
                                    data.MobileNo = h.MobileNo;
                                    
                                }
                                // Only the first twelve headed bands have slots. From the
                                // thirteenth band on, matching rows fill no slot but still count
                                // in the totals below.
                                switch (i)
                                {
                                    case 1:
                                        data.F1DueDate = h.DueDate;
                                        data.F1FeeAmount = h.FeeAmount;
                                        data.F1LateFee = h.LateFeeAmount;
                                        data.F1ReceivedAmount = h.ReceivedAmount;
                                        data.F1Disc = h.Disc;
                                        data.F1CancelledAmount = h.CancelledAmount;
                                        data.F1Balance = h.Balance;
                                        break;
                                    case 2:
                                        data.F2DueDate = h.DueDate;
                                        data.F2FeeAmount = h.FeeAmount;
                                        data.F2LateFee = h.LateFeeAmount;
                                        data.F2ReceivedAmount = h.ReceivedAmount;
                                        data.F2Disc = h.Disc;
                                        data.F2CancelledAmount = h.CancelledAmount;
                                        data.F2Balance = h.Balance;
                                        break;
                                    case 3:
                                        data.F3DueDate = h.DueDate;
                                        data.F3FeeAmount = h.FeeAmount;
                                        data.F3LateFee = h.LateFeeAmount;
                                        data.F3ReceivedAmount = h.ReceivedAmount;
                                        data.F3Disc = h.Disc;
                                        data.F3CancelledAmount = h.CancelledAmount;
                                        data.F3Balance = h.Balance;
                                        break;
                                    case 4:
                                        data.F4DueDate = h.DueDate;
                                        data.F4FeeAmount = h.FeeAmount;
                                        data.F4LateFee = h.LateFeeAmount;
                                        data.F4ReceivedAmount = h.ReceivedAmount;
                                        data.F4Disc = h.Disc;
                                        data.F4CancelledAmount = h.CancelledAmount;
                                        data.F4Balance = h.Balance;
                                        break;
                                    case 5:
                                        data.F5DueDate = h.DueDate;
                                        data.F5FeeAmount = h.FeeAmount;
                                        data.F5LateFee = h.LateFeeAmount;
                                        data.F5ReceivedAmount = h.ReceivedAmount;
                                        data.F5Disc = h.Disc;
                                        data.F5CancelledAmount = h.CancelledAmount;
                                        data.F5Balance = h.Balance;
                                        break;
                                    case 6:
                                        data.F6DueDate = h.DueDate;
                                        data.F6FeeAmount = h.FeeAmount;
                                        data.F6LateFee = h.LateFeeAmount;
                                        data.F6ReceivedAmount = h.ReceivedAmount;
                                        data.F6Disc = h.Disc;
                                        data.F6CancelledAmount = h.CancelledAmount;
                                        data.F6Balance = h.Balance;
                                        break;
                                    case 7:
                                        data.F7DueDate = h.DueDate;
                                        data.F7FeeAmount = h.FeeAmount;
                                        data.F7LateFee = h.LateFeeAmount;
                                        data.F7ReceivedAmount = h.ReceivedAmount;
                                        data.F7Disc = h.Disc;
                                        data.F7CancelledAmount = h.CancelledAmount;
                                        data.F7Balance = h.Balance;
                                        break;
                                    case 8:
                                        data.F8DueDate = h.DueDate;
                                        data.F8FeeAmount = h.FeeAmount;
                                        data.F8LateFee = h.LateFeeAmount;
                                        data.F8ReceivedAmount = h.ReceivedAmount;
                                        data.F8Disc = h.Disc;
                                        data.F8CancelledAmount = h.CancelledAmount;
                                        data.F8Balance = h.Balance;
                                        break;
                                    case 9:
                                        data.F9DueDate = h.DueDate;
                                        data.F9FeeAmount = h.FeeAmount;
                                        data.F9LateFee = h.LateFeeAmount;
                                        data.F9ReceivedAmount = h.ReceivedAmount;
                                        data.F9Disc = h.Disc;
                                        data.F9CancelledAmount = h.CancelledAmount;
                                        data.F9Balance = h.Balance;
                                        break;
                                    case 10:
                                        data.F10DueDate = h.DueDate;
                                        data.F10FeeAmount = h.FeeAmount;
                                        data.F10LateFee = h.LateFeeAmount;
                                        data.F10ReceivedAmount = h.ReceivedAmount;
                                        data.F10Disc = h.Disc;
                                        data.F10CancelledAmount = h.CancelledAmount;
                                        data.F10Balance = h.Balance;
                                        break;
                                    case 11:
                                        data.F11DueDate = h.DueDate;
                                        data.F11FeeAmount = h.FeeAmount;
                                        data.F11LateFee = h.LateFeeAmount;
                                        data.F11ReceivedAmount = h.ReceivedAmount;
                                        data.F11Disc = h.Disc;
                                        data.F11CancelledAmount = h.CancelledAmount;
                                        data.F11Balance = h.Balance;
                                        break;
                                    case 12:
                                        data.F12DueDate = h.DueDate;
                                        data.F12FeeAmount = h.FeeAmount;
                                        data.F12LateFee = h.LateFeeAmount;
                                        data.F12ReceivedAmount = h.ReceivedAmount;
                                        data.F12Disc = h.Disc;
                                        data.F12CancelledAmount = h.CancelledAmount;
                                        data.F12Balance = h.Balance;
                                        break;

                                }
                            }

                        }
                    }
                }
                
                    // The totals add up every row of the student, including rows whose component
                    // matched no band.
                    data.FeeAmount = filtList.Sum(x => x.FeeAmount);
                    data.LateFeeAmount = filtList.Sum(x => x.LateFeeAmount);
                    data.ReceivedAmount = filtList.Sum(x => x.ReceivedAmount);
                    data.Disc = filtList.Sum(x => x.Disc);
                    data.CancelledAmount = filtList.Sum(x => x.CancelledAmount);
                    // This formula does not subtract LateFeeAmount from the total, unlike the
                    // per-row Balance set in GetReportValuesWhenViewClickByGC. Example: FeeAmount
                    // 1000, ReceivedAmount 600, Disc 100 and CancelledAmount 0 give 300, and any
                    // LateFeeAmount leaves that 300 unchanged.
                    data.Balance = data.FeeAmount - (data.ReceivedAmount + data.Disc + data.CancelledAmount);

                    // Students with a positive or negative balance are kept, and a balance of
                    // exactly zero drops the student.
                    if (data.Balance!=0)
                    finalList.Add(data);
            }
            return finalList;
        }
        #endregion

        #region feeComponentWiseBalanceListByGC Method
        /// <summary>
        /// Builds one summary row per admission number, split into two groups by
        /// IsTransportationFee. Unlike feeComponentWiseBalanceList, it reads no grid bands and
        /// keeps every student, including those with a zero balance.
        /// </summary>
        private List<EduMgmtFeeManagementReportData> feeComponentWiseBalanceListByGC(
            List<EduMgmtFeeManagementReportData> filterList)
        {
            var finalList = new List<EduMgmtFeeManagementReportData>();
            var admissionNoList = filterList.Select(x => x.AdmissionNo).Distinct().ToList();
            foreach (var admissionNo in admissionNoList)
            {
                var filtList = filterList.Where(x => x.AdmissionNo.Equals(admissionNo)).ToList();
                if (filtList != null && filtList.Count > 0)
                {
                var data = new EduMgmtFeeManagementReportData();
                  // The identity fields come only from the student's first row. Differing values
                  // on later rows with the same admission number are not shown.
                  data.Date = filtList[0].Date;
                    data.Branch = filtList[0].Branch;
                    data.AcademicYear = filtList[0].AcademicYear;
                    data.AdmissionNo = filtList[0].AdmissionNo;
                    data.RollNo = filtList[0].RollNo;
                    data.Student = filtList[0].Student;
                    data.Father = filtList[0].Father;
                    data.StdClass = filtList[0].StdClass;
                    data.Section = filtList[0].Section;
                    data.MobileNo = filtList[0].MobileNo;
                    // The F1 fields add up only the rows whose IsTransportationFee equals 0.
                    // Example: two such rows with FeeAmount 1000 and 500 give F1FeeAmount 1500.
                    data.F1FeeAmount = filtList.Where(x => x.IsTransportationFee.Equals(0)).Sum(x => x.FeeAmount);
                    data.F1LateFee = filtList.Where(x => x.IsTransportationFee.Equals(0)).Sum(x => x.LateFeeAmount);
                    data.F1ReceivedAmount = filtList.Where(x => x.IsTransportationFee.Equals(0)).Sum(x => x.ReceivedAmount);
                    data.F1Disc = filtList.Where(x => x.IsTransportationFee.Equals(0)).Sum(x => x.Disc);
                    data.F1CancelledAmount = filtList.Where(x => x.IsTransportationFee.Equals(0)).Sum(x => x.CancelledAmount);
                    data.F1Balance =
                        filtList.Where(x => x.IsTransportationFee.Equals(0)).Sum(x => x.Balance);
                   // The F2 fields add up only the rows whose IsTransportationFee equals 1. Rows
                   // with any other value count in the overall totals below but in neither F1 nor
                   // F2.
                   data.F2FeeAmount = filtList.Where(x => x.IsTransportationFee.Equals(1)).Sum(x => x.FeeAmount);
                    data.F2LateFee = filtList.Where(x => x.IsTransportationFee.Equals(1)).Sum(x => x.LateFeeAmount);
                    data.F2ReceivedAmount =filtList.Where(x => x.IsTransportationFee.Equals(1)).Sum(x => x.ReceivedAmount);
                    data.F2Disc = filtList.Where(x => x.IsTransportationFee.Equals(1)).Sum(x => x.Disc);
                    data.F2CancelledAmount = filtList.Where(x => x.IsTransportationFee.Equals(1)).Sum(x => x.CancelledAmount);
                    data.F2Balance =
                      filtList.Where(x => x.IsTransportationFee.Equals(1)).Sum(x => x.Balance);
                    data.FeeAmount = filtList.Sum(x => x.FeeAmount);
                    data.LateFeeAmount = filtList.Sum(x => x.LateFeeAmount);
                    data.ReceivedAmount = filtList.Sum(x => x.ReceivedAmount);
                    data.Disc = filtList.Sum(x => x.Disc);
                    data.CancelledAmount = filtList.Sum(x => x.CancelledAmount);
                    // Balance is the sum of the per-row Balance values, which include late fees.
                    // Example: row A with FeeAmount 1000, LateFeeAmount 50 and ReceivedAmount 800
                    // has Balance 250, and row B with FeeAmount 300 and ReceivedAmount 300 has
                    // Balance 0, so the total Balance is 250 even though FeeAmount minus the other
                    // totals gives 200.
                    data.Balance =filtList.Sum(x => x.Balance);

                    finalList.Add(data);
            }

            }
            return finalList;
        }
        #endregion


        
        #region clearingBands
        /// <summary>
        /// Empties the grid layout before bands are added again. Bands, columns and total summaries
        /// are all cleared, and a single Rno column is put back before ApplyingConfiguration runs.
        /// </summary>
        private void clearingBands()
        {
            dynamicReport.tableView1.Grid.Bands.Clear();
            dynamicReport.dgReport.Columns.Clear();
            // Rno is an unbound string column, so its values are not read from a property of the
            // row objects. It is fixed at width 50, is read-only and wraps its text.
            var textColumn = new DevExpGridTextColumn
            {
                UnboundType = DevExpress.Data.UnboundColumnType.String,
                Visible = true,
                Width = 50,
                FieldName = "Rno",
                ReadOnly = true,
                EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                {
                    TextWrapping = TextWrapping.Wrap
                },
            };
            dynamicReport.dgReport.Columns.Add(textColumn);


            // Total summaries are cleared as well, and ApplyingConfiguration runs only after the
            // grid has been emptied and the Rno column added.
            dynamicReport.dgReport.TotalSummary.Clear();
            ApplyingConfiguration();
        }

        #endregion clearingBands
    }
}
