/*
 * Holds the data a service tax payments report binds to: a report row list that starts empty, a
 * summary list wrapping a single summary row, and the year and period choice lists. The
 * constructor builds every list, so all of them are ready once the object exists. This class adds
 * no report rows itself.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net.NetworkInformation;


using System.Data.SqlClient;
using System.Drawing.Imaging;
using TalleTor.Helpers;


namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// To be used for all report data
    /// </summary>
    public class ServiceTaxPaymentsReportViewModel
    {
        #region Properties

        public ServiceTaxPaymentsReportData _summaryData;
        public List<ServiceTaxPaymentsReportData> _reportDataSource;
        public List<ServiceTaxPaymentsReportData> _summaryDataSource;

        TalleTor.Helpers.ListHelper lh;
        PrivoLia.TrailVersionHelper tvh;

        public List<string> YearsList;
        /// <summary>
        /// This initial empty list is replaced in the constructor by the result of PeriodsList.
        /// </summary>
        public List<string> PeriodList = new List<string>();
        #endregion

        #region Constructor

        public ServiceTaxPaymentsReportViewModel()
        {
            lh = new TalleTor.Helpers.ListHelper();
            tvh = new PrivoLia.TrailVersionHelper();

            _summaryData = new ServiceTaxPaymentsReportData();
            _reportDataSource = new List<ServiceTaxPaymentsReportData>();
            _summaryDataSource = new List<ServiceTaxPaymentsReportData>();

            // The summary list holds the same instance as _summaryData, so changes made through
            // _summaryData also show in _summaryDataSource.
            _summaryDataSource.Add(_summaryData);

            // Years are computed only once, at construction, from the local clock.
            YearsList = GetYearsData();
            PeriodList = PeriodsList();
        }

        #endregion

        #region Methods

        public List<string> GetYearsData()
        {
            List<string> yearlist = new List<string>();
            // A clock year of Y gives "Y-1", "Y", "Y+1" as strings, in that order.
            int year = DateTime.Now.Year;
            yearlist.Add((year - 1).ToString());
            yearlist.Add((year).ToString());
            yearlist.Add((year + 1).ToString());
            return yearlist;
        }

        List<string> PeriodsList()
        {
            // Twelve months run from April through March, followed by four three-month ranges in
            // the same April-first order, sixteen entries in all.
            var _periodList = new List<string>();
            _periodList.Add("April");
            _periodList.Add("May");
            _periodList.Add("June");
            _periodList.Add("July");
            _periodList.Add("August");
            _periodList.Add("September");
            _periodList.Add("October");
            _periodList.Add("November");
            _periodList.Add("December");
            _periodList.Add("January");
            _periodList.Add("February");
            _periodList.Add("March");
            _periodList.Add("April-June");
            _periodList.Add("July-September");
            _periodList.Add("October-December");
            _periodList.Add("January-March");
            return _periodList;
        }
        #endregion
    }

}
