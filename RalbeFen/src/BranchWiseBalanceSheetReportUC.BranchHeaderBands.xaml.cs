/*
 * Builds the band headers of the report grid so that each selected branch gets its own labelled
 * group of columns. It adds a read-only "Rno" column, lets ApplyingConfiguration run, and then
 * splits the grid's columns by position into eleven bands. The first band takes two columns, and
 * each later band takes four. The first band is always attached and pinned left. The other ten are
 * attached one per selected branch, in list order, and titled with that branch's name. Because
 * bands are matched to columns only by index, the column order that exists after
 * ApplyingConfiguration decides which figures land under which branch.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Rules;
using RalbeFen;
using System.IO.Compression;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for BranchWiseBalanceSheetReportUC.xaml
    /// </summary>
    public partial class BranchWiseBalanceSheetReportUC : UserControl, IReport
    {
        #region event functions

        /// <summary>
        /// Rebuilds the band layout from scratch on each call. It reads the branch selection from
        /// _viewModel.ComboCheckBoxBranchList, and only the Selected flags and Name values matter
        /// here. Columns are not cleared, so the index-based grouping below assumes the column
        /// collection already has the expected order when the bands are built.
        /// </summary>
        void GetBranches()
        {
            // Clears old bands first so that a second call does not stack new bands after stale
            // ones. The header indexing further down relies on b1 being the only band present
            // before the branch bands are added.
            dynamicReport.tableView1.Grid.Bands.Clear();
            // Unbound column: the grid does not read its value from a data source field by
            // binding, and the cell text is treated as a string.
            var ctr = new DevExpGridTextColumn();
            ctr.UnboundType = DevExpress.Data.UnboundColumnType.String;
            ctr.Visible = true;
            ctr.Width = 50;

            // If the grid had no columns before this call, this column becomes index 0 and so ends
            // up in the fixed first band.
            ctr.FieldName = "Rno";
            ctr.ReadOnly = true;
            dynamicReport.dgReport.Columns.Add(ctr);
            // Runs after the row-number column is added and before any band grouping. Every index
            // checked below refers to the column collection as it stands once this call returns.
            ApplyingConfiguration();

            // Band b1 holds columns 0 and 1, the leading columns that are not tied to any branch.
            var b1 = new GridControlBand();
            // Each Count() guard skips a missing column instead of indexing past the end. With
            // fewer columns, a band can end up partly filled or empty.
            if (dynamicReport.dgReport.Columns.Count() > 0)
                b1.Columns.Add(dynamicReport.dgReport.Columns[0]);
            if (dynamicReport.dgReport.Columns.Count() > 1)
                b1.Columns.Add(dynamicReport.dgReport.Columns[1]);
            // Pinned to the left so the leading columns stay in view while the branch bands scroll
            // horizontally.
            b1.Fixed = FixedStyle.Left;

            // Branch bands b2 to b11 follow one fixed pattern: band bk holds columns 4k-6 to 4k-3.
            // For example, b2 holds columns 2 to 5 and b11 holds columns 38 to 41.
            var b2 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 2)
                b2.Columns.Add(dynamicReport.dgReport.Columns[2]);
            if (dynamicReport.dgReport.Columns.Count() > 3)
                b2.Columns.Add(dynamicReport.dgReport.Columns[3]);
            if (dynamicReport.dgReport.Columns.Count() > 4)
                b2.Columns.Add(dynamicReport.dgReport.Columns[4]);
            if (dynamicReport.dgReport.Columns.Count() > 5)
                b2.Columns.Add(dynamicReport.dgReport.Columns[5]);
            // Each branch band starts hidden and is made visible only when a selected branch is
            // assigned to it in the loop below.
            b2.Visible = false;
            var b3 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 6)
                b3.Columns.Add(dynamicReport.dgReport.Columns[6]);
            if (dynamicReport.dgReport.Columns.Count() > 7)
                b3.Columns.Add(dynamicReport.dgReport.Columns[7]);
            if (dynamicReport.dgReport.Columns.Count() > 8)
                b3.Columns.Add(dynamicReport.dgReport.Columns[8]);
            if (dynamicReport.dgReport.Columns.Count() > 9)
                b3.Columns.Add(dynamicReport.dgReport.Columns[9]);
            b3.Visible = false;
            var b4 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 10)
                b4.Columns.Add(dynamicReport.dgReport.Columns[10]);
            if (dynamicReport.dgReport.Columns.Count() > 11)
                b4.Columns.Add(dynamicReport.dgReport.Columns[11]);
            if (dynamicReport.dgReport.Columns.Count() > 12)
                b4.Columns.Add(dynamicReport.dgReport.Columns[12]);
            if (dynamicReport.dgReport.Columns.Count() > 13)
                b4.Columns.Add(dynamicReport.dgReport.Columns[13]);
            b4.Visible = false;
            var b5 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 14)
                b5.Columns.Add(dynamicReport.dgReport.Columns[14]);
            if (dynamicReport.dgReport.Columns.Count() > 15)
                b5.Columns.Add(dynamicReport.dgReport.Columns[15]);
            if (dynamicReport.dgReport.Columns.Count() > 16)
                b5.Columns.Add(dynamicReport.dgReport.Columns[16]);
            if (dynamicReport.dgReport.Columns.Count() > 17)
                b5.Columns.Add(dynamicReport.dgReport.Columns[17]);
            b5.Visible = false;
            var b6 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 18)
                b6.Columns.Add(dynamicReport.dgReport.Columns[18]);
            if (dynamicReport.dgReport.Columns.Count() > 19)
                b6.Columns.Add(dynamicReport.dgReport.Columns[19]);
            if (dynamicReport.dgReport.Columns.Count() > 20)
                b6.Columns.Add(dynamicReport.dgReport.Columns[20]);
            if (dynamicReport.dgReport.Columns.Count() > 21)
                b6.Columns.Add(dynamicReport.dgReport.Columns[21]);
            b6.Visible = false;
            // Band b7 covers columns 22 to 25, which belong to the sixth selected branch.
            var b7 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 22)
                b7.Columns.Add(dynamicReport.dgReport.Columns[22]);
            if (dynamicReport.dgReport.Columns.Count() > 23)
                b7.Columns.Add(dynamicReport.dgReport.Columns[23]);
            if (dynamicReport.dgReport.Columns.Count() > 24)
                b7.Columns.Add(dynamicReport.dgReport.Columns[24]);
            if (dynamicReport.dgReport.Columns.Count() > 25)
                b7.Columns.Add(dynamicReport.dgReport.Columns[25]);
            b7.Visible = false;
            var b8 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 26)
                b8.Columns.Add(dynamicReport.dgReport.Columns[26]);
            if (dynamicReport.dgReport.Columns.Count() > 27)
                b8.Columns.Add(dynamicReport.dgReport.Columns[27]);
            if (dynamicReport.dgReport.Columns.Count() > 28)
                b8.Columns.Add(dynamicReport.dgReport.Columns[28]);
            if (dynamicReport.dgReport.Columns.Count() > 29)
                b8.Columns.Add(dynamicReport.dgReport.Columns[29]);
            b8.Visible = false;
            var b9 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 30)
                b9.Columns.Add(dynamicReport.dgReport.Columns[30]);
            if (dynamicReport.dgReport.Columns.Count() > 31)
                b9.Columns.Add(dynamicReport.dgReport.Columns[31]);
            if (dynamicReport.dgReport.Columns.Count() > 32)
                b9.Columns.Add(dynamicReport.dgReport.Columns[32]);
            if (dynamicReport.dgReport.Columns.Count() > 33)
                b9.Columns.Add(dynamicReport.dgReport.Columns[33]);
            b9.Visible = false;
            var b10 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 34)
                b10.Columns.Add(dynamicReport.dgReport.Columns[34]);
            if (dynamicReport.dgReport.Columns.Count() > 35)
                b10.Columns.Add(dynamicReport.dgReport.Columns[35]);
            if (dynamicReport.dgReport.Columns.Count() > 36)
                b10.Columns.Add(dynamicReport.dgReport.Columns[36]);
            if (dynamicReport.dgReport.Columns.Count() > 37)
                b10.Columns.Add(dynamicReport.dgReport.Columns[37]);
            b10.Visible = false;

            // Band b11 is the last one, covering columns 38 to 41. No band is built for any column
            // past index 41.
            var b11 = new GridControlBand();
            if (dynamicReport.dgReport.Columns.Count() > 38) b11.Columns.Add(dynamicReport.dgReport.Columns[38]);
            if (dynamicReport.dgReport.Columns.Count() > 39) b11.Columns.Add(dynamicReport.dgReport.Columns[39]);
            if (dynamicReport.dgReport.Columns.Count() > 40) b11.Columns.Add(dynamicReport.dgReport.Columns[40]);
            if (dynamicReport.dgReport.Columns.Count() > 41) b11.Columns.Add(dynamicReport.dgReport.Columns[41]);
            b11.Visible = false;

            // Counts selected branches processed so far. It also gives the position of the band
            // just added, because b1 sits at index 0.
            int bandColCounter = 0;
            // b1 is added whether or not any branch is selected. With nothing selected, the grid
            // shows only this band.
            dynamicReport.tableView1.Grid.Bands.Add(b1);

            // Keeps the list's own order, so the first checked branch gets the first branch band
            // (columns 2 to 5), the second gets the next band, and so on.
            var GetSelectedCombos = _viewModel.ComboCheckBoxBranchList.Where(x => x.Selected == true).ToList();
            // When the selection is empty, the whole block is skipped, including the AutoWidth
            // toggle at the end.
            if (GetSelectedCombos != null && GetSelectedCombos.Count() > 0)
            {
                foreach (var item in GetSelectedCombos)
                {
                    // Incremented before the checks, so the first selected branch is handled as 1.
                    // The eleventh and later selected branches match no branch below and get no
                    // band.
                    bandColCounter++;
                    if (bandColCounter == 1)
                    {
                        // Example with three selected branches: the loop adds b2, b3 and b4 at
                        // band indexes 1, 2 and 3, giving four bands in total.
                        b2.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b2);
                        // Right after an add, the band count is bandColCounter + 1, so this check
                        // passes, and the index points at the band that was just added, not at b1.
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            // The branch's Name becomes the band caption shown above that branch's
                            // four columns.
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            // Centres the caption across the band's full width, which spans all
                            // four of its columns.
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 2)
                    {
                        // The second selected branch shows band b3 (columns 6 to 9) and appends it
                        // at band index 2.
                        b3.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b3);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 3)
                    {
                        b4.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b4);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 4)
                    {
                        b5.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b5);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 5)
                    {
                        // The fifth selected branch shows band b6, which covers columns 18 to 21.
                        b6.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b6);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 6)
                    {
                        b7.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b7);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 7)
                    {
                        b8.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b8);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 8)
                    {
                        b9.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b9);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 9)
                    {
                        // The ninth selected branch shows band b10, which covers columns 34 to 37.
                        b10.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b10);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                    else if (bandColCounter == 10)
                    {
                        // The tenth selected branch, the last one that can get a band, shows b11
                        // (columns 38 to 41).
                        b11.Visible = true;
                        dynamicReport.tableView1.Grid.Bands.Add(b11);
                        if (dynamicReport.tableView1.Grid.Bands.Count() > bandColCounter)
                        {
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].Header = item.Name;
                            dynamicReport.tableView1.Grid.Bands[bandColCounter].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        }
                    }
                }
                // AutoWidth is switched on and then straight off after the bands are in place.
                // Because the final value is false, the grid is not left stretching its columns to
                // the view's width.
                dynamicReport.tableView1.AutoWidth = true;
                dynamicReport.tableView1.AutoWidth = false;
            }
        }
        #endregion
    }
}
