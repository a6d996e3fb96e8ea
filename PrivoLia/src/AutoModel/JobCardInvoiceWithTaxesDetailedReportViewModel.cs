/*
 * Holds the criteria and results for a detailed sales-with-taxes report and turns the criteria
 * into XML filter elements. Date range and per-slot tax rates are read from _summaryData when a
 * filter method is called, so those values must be set first. The GST filter sends SGST and CGST
 * rates, the IGST filter sends IGST rates, and both tag the request with the same menu item id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using PrivoLia.ReportsModel;

namespace PrivoLia.AutoModel
{
    public class JobCardInvoiceWithTaxesDetailedReportViewModel
    {
        /// <summary>
        /// Source of the dates and rates read by both filter builders.
        /// </summary>
        public SalesBookWithTaxesDetailedReportData _summaryData;
        public List<SalesBookWithTaxesDetailedReportData> _reportDataSource;
        /// <summary>
        /// Always starts with _summaryData as its only element, added by the constructor.
        /// </summary>
        public List<SalesBookWithTaxesDetailedReportData> _summaryDataSource;
        
        public JobCardInvoiceWithTaxesDetailedReportViewModel()
        {
            _summaryData = new SalesBookWithTaxesDetailedReportData();
            _reportDataSource = new List<SalesBookWithTaxesDetailedReportData>();
            _summaryDataSource = new List<SalesBookWithTaxesDetailedReportData>();

			// Puts the summary object into the list used as the summary data source.
			_summaryDataSource.Add(this._summaryData);
        }

        /// <summary>
        /// Builds ReportData with an Options element and an OptionsData element holding the menu
        /// item id converted to int.
        /// </summary>
        public XElement GetReportFilterXElementForJobCardIdsForGST()
        {
            XElement reportFilterData = new XElement(
                        "ReportData",
                        new XElement(
                            "Options",
                            new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
                            new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
							new XAttribute("UserId", LoginUserSession._userId),
							new XAttribute("NONERate0", 0m),
							new XAttribute("SGSTRate1", this._summaryData.SGST1),
							new XAttribute("SGSTRate2", this._summaryData.SGST2),
							new XAttribute("SGSTRate3", this._summaryData.SGST3),
							new XAttribute("SGSTRate4", this._summaryData.SGST4),
							new XAttribute("SGSTRate5", this._summaryData.SGST5),
							new XAttribute("SGSTRate6", this._summaryData.SGST6),
							new XAttribute("CGSTRate1", this._summaryData.CGST1),
							new XAttribute("CGSTRate2", this._summaryData.CGST2),
							new XAttribute("CGSTRate3", this._summaryData.CGST3),
							new XAttribute("CGSTRate4", this._summaryData.CGST4),
							new XAttribute("CGSTRate5", this._summaryData.CGST5),
							new XAttribute("CGSTRate6", this._summaryData.CGST6)
							),
                    new XElement(
                        "OptionsData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesBookWithTaxesDetailedReport))
                        )
                    );

            return reportFilterData;
        }

		/// <summary>
		/// Same layout as the GST filter, but Options carries IGST slots 1 to 6 in place of the
		/// SGST and CGST pairs.
		/// </summary>
		public XElement GetReportFilterXElementForMultipleIdsForIGST()
		{
			XElement reportFilterData = new XElement(
						"ReportData",
						new XElement(
							"Options",
							new XAttribute("FromDate", _summaryData.FromDateAsyyyyMMdd),
							new XAttribute("ToDate", _summaryData.ToDateAsyyyyMMdd),
							new XAttribute("UserId", LoginUserSession._userId),
							new XAttribute("NONERate0", 0m),
							new XAttribute("IGSTRate1", this._summaryData.IGST1),
							new XAttribute("IGSTRate2", this._summaryData.IGST2),
							new XAttribute("IGSTRate3", this._summaryData.IGST3),
							new XAttribute("IGSTRate4", this._summaryData.IGST4),
							new XAttribute("IGSTRate5", this._summaryData.IGST5),
							new XAttribute("IGSTRate6", this._summaryData.IGST6)
							),
					new XElement(
						"OptionsData",
						new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesBookWithTaxesDetailedReport))
						)
					);

			return reportFilterData;
		}

		/// <summary>
		/// Wraps a single TaxData element whose TypeId is MstTypeId.Tax converted to int.
		/// </summary>
		public XElement GetTaxXElementData()
		{
			XElement xmlElem = new XElement(
					"Tax",
						new XElement(
							"TaxData",
							new XAttribute("TypeId", Convert.ToInt32(MstTypeId.Tax))
							)
					);

			return xmlElem;
		}

	}
}
