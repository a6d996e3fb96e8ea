/*
 * Recomputes the summary figures of a defaulters report control from the rows that currently pass
 * its filter. The one method here, updateSummary, asks filterList for the rows and then writes one
 * total per summary field into the _summaryData object held by _viewModel. The view model
 * therefore ends up carrying column totals for whatever the filter lets through. Totals are
 * assigned, not added to, so each call replaces the figures left by the previous one, and the
 * method has to run again after the rows or the filter change for the summary to follow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using GarlaRex;
using TalleTor;
using PrivoLia;
using BrivaVio;
using System.Windows.Threading;
using ValdaVio;
using TalleTor.Rules;
using System.Windows.Media.Effects;

using System.Security.Cryptography;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;


namespace RalbeFen
{
    public partial class DefaultorsReportFCUC : UserControl, IReportWithSMS
    {

        /// <summary>
        /// Builds 78 totals: six measures (fee amount, late fee, received, discount, cancelled and
        /// balance) for each of the twelve numbered groups F1 to F12, plus the same six for the
        /// unprefixed fields at the end. Each total is the plain sum of the same-named property
        /// across the filtered rows.
        /// </summary>
        private void updateSummary()
        {


            // filterList is called once and its result is reused by every Sum below, so all 78
            // totals describe the same set of rows; each Sum walks the list separately. An empty
            // list makes every total zero, while a null list would make the first Sum throw
            // ArgumentNullException before any field is written.
            List <EduMgmtFeeManagementReportData> finalList = filterList();

            // Example: two filtered rows with F1FeeAmount 500 and 300 give a summary F1FeeAmount
            // of 800, overwriting whatever value the field held before.
            _viewModel._summaryData.F1FeeAmount = finalList.Sum(x => x.F1FeeAmount);
            _viewModel._summaryData.F1LateFee = finalList.Sum(x => x.F1LateFee);
            _viewModel._summaryData.F1ReceivedAmount = finalList.Sum(x => x.F1ReceivedAmount);
            _viewModel._summaryData.F1Disc = finalList.Sum(x => x.F1Disc);

            // Cancelled amount and balance are summed per row like the other measures, not derived
            // here from fee, received and discount, so any relation between them comes only from
            // the row data.
            _viewModel._summaryData.F1CancelledAmount = finalList.Sum(x => x.F1CancelledAmount);
            _viewModel._summaryData.F1Balance = finalList.Sum(x => x.F1Balance);




            // Each later group repeats the F1 pattern with its own prefix. A group left without
            // one of its six assignments would keep that field's value from an earlier call,
            // because nothing here resets the summary first.
            _viewModel._summaryData.F2FeeAmount = finalList.Sum(x => x.F2FeeAmount);
            _viewModel._summaryData.F2LateFee = finalList.Sum(x => x.F2LateFee);
            _viewModel._summaryData.F2ReceivedAmount = finalList.Sum(x => x.F2ReceivedAmount);
            _viewModel._summaryData.F2Disc = finalList.Sum(x => x.F2Disc);

            _viewModel._summaryData.F2CancelledAmount = finalList.Sum(x => x.F2CancelledAmount);
            _viewModel._summaryData.F2Balance = finalList.Sum(x => x.F2Balance);


            _viewModel._summaryData.F3FeeAmount = finalList.Sum(x => x.F3FeeAmount);
            _viewModel._summaryData.F3LateFee = finalList.Sum(x => x.F3LateFee);
            _viewModel._summaryData.F3ReceivedAmount = finalList.Sum(x => x.F3ReceivedAmount);
            _viewModel._summaryData.F3Disc = finalList.Sum(x => x.F3Disc);

            _viewModel._summaryData.F3CancelledAmount = finalList.Sum(x => x.F3CancelledAmount);
            _viewModel._summaryData.F3Balance = finalList.Sum(x => x.F3Balance);


            _viewModel._summaryData.F4FeeAmount = finalList.Sum(x => x.F4FeeAmount);
            _viewModel._summaryData.F4LateFee = finalList.Sum(x => x.F4LateFee);
            _viewModel._summaryData.F4ReceivedAmount = finalList.Sum(x => x.F4ReceivedAmount);
            _viewModel._summaryData.F4Disc = finalList.Sum(x => x.F4Disc);

            _viewModel._summaryData.F4CancelledAmount = finalList.Sum(x => x.F4CancelledAmount);
            _viewModel._summaryData.F4Balance = finalList.Sum(x => x.F4Balance);



            _viewModel._summaryData.F5FeeAmount = finalList.Sum(x => x.F5FeeAmount);
            _viewModel._summaryData.F5LateFee = finalList.Sum(x => x.F5LateFee);
            _viewModel._summaryData.F5ReceivedAmount = finalList.Sum(x => x.F5ReceivedAmount);
            _viewModel._summaryData.F5Disc = finalList.Sum(x => x.F5Disc);

            _viewModel._summaryData.F5CancelledAmount = finalList.Sum(x => x.F5CancelledAmount);
            _viewModel._summaryData.F5Balance = finalList.Sum(x => x.F5Balance);



            _viewModel._summaryData.F6FeeAmount = finalList.Sum(x => x.F6FeeAmount);
            _viewModel._summaryData.F6LateFee = finalList.Sum(x => x.F6LateFee);
            _viewModel._summaryData.F6ReceivedAmount = finalList.Sum(x => x.F6ReceivedAmount);
            _viewModel._summaryData.F6Disc = finalList.Sum(x => x.F6Disc);

            _viewModel._summaryData.F6CancelledAmount = finalList.Sum(x => x.F6CancelledAmount);
            _viewModel._summaryData.F6Balance = finalList.Sum(x => x.F6Balance);




            _viewModel._summaryData.F7FeeAmount = finalList.Sum(x => x.F7FeeAmount);
            _viewModel._summaryData.F7LateFee = finalList.Sum(x => x.F7LateFee);
            _viewModel._summaryData.F7ReceivedAmount = finalList.Sum(x => x.F7ReceivedAmount);
            _viewModel._summaryData.F7Disc = finalList.Sum(x => x.F7Disc);

            _viewModel._summaryData.F7CancelledAmount = finalList.Sum(x => x.F7CancelledAmount);
            _viewModel._summaryData.F7Balance = finalList.Sum(x => x.F7Balance);


            _viewModel._summaryData.F8FeeAmount = finalList.Sum(x => x.F8FeeAmount);
            _viewModel._summaryData.F8LateFee = finalList.Sum(x => x.F8LateFee);
            _viewModel._summaryData.F8ReceivedAmount = finalList.Sum(x => x.F8ReceivedAmount);
            _viewModel._summaryData.F8Disc = finalList.Sum(x => x.F8Disc);

            _viewModel._summaryData.F8CancelledAmount = finalList.Sum(x => x.F8CancelledAmount);
            _viewModel._summaryData.F8Balance = finalList.Sum(x => x.F8Balance);





            _viewModel._summaryData.F9FeeAmount = finalList.Sum(x => x.F9FeeAmount);
            _viewModel._summaryData.F9LateFee = finalList.Sum(x => x.F9LateFee);
            _viewModel._summaryData.F9ReceivedAmount = finalList.Sum(x => x.F9ReceivedAmount);
            _viewModel._summaryData.F9Disc = finalList.Sum(x => x.F9Disc);

            _viewModel._summaryData.F9CancelledAmount = finalList.Sum(x => x.F9CancelledAmount);
            _viewModel._summaryData.F9Balance = finalList.Sum(x => x.F9Balance);


            _viewModel._summaryData.F10FeeAmount = finalList.Sum(x => x.F10FeeAmount);
            _viewModel._summaryData.F10LateFee = finalList.Sum(x => x.F10LateFee);
            _viewModel._summaryData.F10ReceivedAmount = finalList.Sum(x => x.F10ReceivedAmount);
            _viewModel._summaryData.F10Disc = finalList.Sum(x => x.F10Disc);

            _viewModel._summaryData.F10CancelledAmount = finalList.Sum(x => x.F10CancelledAmount);
            _viewModel._summaryData.F10Balance = finalList.Sum(x => x.F10Balance);




            _viewModel._summaryData.F11FeeAmount = finalList.Sum(x => x.F11FeeAmount);
            _viewModel._summaryData.F11LateFee = finalList.Sum(x => x.F11LateFee);
            _viewModel._summaryData.F11ReceivedAmount = finalList.Sum(x => x.F11ReceivedAmount);
            _viewModel._summaryData.F11Disc = finalList.Sum(x => x.F11Disc);

            _viewModel._summaryData.F11CancelledAmount = finalList.Sum(x => x.F11CancelledAmount);
            _viewModel._summaryData.F11Balance = finalList.Sum(x => x.F11Balance);



            _viewModel._summaryData.F12FeeAmount = finalList.Sum(x => x.F12FeeAmount);
            _viewModel._summaryData.F12LateFee = finalList.Sum(x => x.F12LateFee);
            _viewModel._summaryData.F12ReceivedAmount = finalList.Sum(x => x.F12ReceivedAmount);
            _viewModel._summaryData.F12Disc = finalList.Sum(x => x.F12Disc);

            _viewModel._summaryData.F12CancelledAmount = finalList.Sum(x => x.F12CancelledAmount);
            _viewModel._summaryData.F12Balance = finalList.Sum(x => x.F12Balance);


            // These six totals read the rows' unprefixed properties directly instead of adding up
            // the F1 to F12 sums above, so whether they match those group totals depends entirely
            // on how each row fills its fields.
            _viewModel._summaryData.FeeAmount = finalList.Sum(x => x.FeeAmount);
            _viewModel._summaryData.LateFeeAmount = finalList.Sum(x => x.LateFeeAmount);
            _viewModel._summaryData.ReceivedAmount = finalList.Sum(x => x.ReceivedAmount);
            _viewModel._summaryData.Disc = finalList.Sum(x => x.Disc);
            _viewModel._summaryData.CancelledAmount = finalList.Sum(x => x.CancelledAmount);
            _viewModel._summaryData.Balance = finalList.Sum(x => x.Balance);
        }
    }
}
