/*
 * Builds XML filter elements for report and pending-voucher requests, and fills one summary row
 * for production power consumption reports. _summaryData is created in the constructor and added
 * to _summaryDataSource, so the totals written by SummaryData and UpdateSummaryData show up in
 * that list. Totals come from reflection over columns flagged in a body XML; formula-driven fields
 * are then handed to ListHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Reflection;
using TalleTor.DataModel;


namespace PrivoLia
{
	public class ProductionPowerConsumptionReportViewModel
	{

		public ProductionPowerConsumptionReportData _summaryData;
		public List<ProductionPowerConsumptionReportData> _reportDataSource;
		public List<ProductionPowerConsumptionReportData> _summaryDataSource;
		public List<PartyMstData> PartyList;
		public List<ReportSelectionCommonMstData> ComboCheckBoxPartyList;
		public List<PartyMstData> BranchList;
		ListHelper lh;
		TrailVersionHelper tvh;
		public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;



		/// <summary>
		/// Adding _summaryData to _summaryDataSource here means later changes to the summary object
		/// appear in that list without adding it again.
		/// </summary>
		public ProductionPowerConsumptionReportViewModel()
		{

			lh = new ListHelper();
			tvh = new TrailVersionHelper();
			_summaryData = new ProductionPowerConsumptionReportData();
			_reportDataSource = new List<ProductionPowerConsumptionReportData>();
			_summaryDataSource = new List<ProductionPowerConsumptionReportData>();
			_summaryDataSource.Add(_summaryData);

			BranchList = new List<PartyMstData>();

		}

		/// <summary>
		/// Produces &lt;ReportData&gt;&lt;Options MenuItemId PlanningMenuItemId FromDate
		/// ToDate/&gt;&lt;/ReportData&gt;; the dates are written exactly as given, not parsed.
		/// </summary>
		public XElement GetReportFilterXElement(int menuItemId, string fromDate, string toDate)
		{
			XElement options = new XElement("ReportData",
						new XElement("Options",
							new XAttribute("MenuItemId", menuItemId),
							new XAttribute("PlanningMenuItemId", Convert.ToInt32(MenuItemId.RootPlanning1)),
							new XAttribute("FromDate", fromDate),
							new XAttribute("ToDate", toDate))
						);

			return options;
		}


		/// <summary>
		/// Sets each _summaryData property named by a column that has Total="1" and a Binding to
		/// the sum of that property over every row. For example, Binding="Units" with rows 2.5 and
		/// 4 sets Units to 6.5. A non-integer Total value makes Convert.ToInt32 throw.
		/// </summary>
		public void SummaryData(List<ProductionPowerConsumptionReportData> list, XElement bodyXEle, XElement formulaXEle)
		{

			if (bodyXEle != null)
			{
				// Only grandchildren of bodyXEle are examined, such as column elements nested one
				// level under section elements.
				foreach (var f in bodyXEle.Elements().Elements())
				{
					if (f.Attribute("Total") != null)
					{
						int s = Convert.ToInt32(f.Attribute("Total").Value);
						if (s == 1)
						{
							if (f.Attribute("Binding") != null)
							{

								string a = f.Attribute("Binding").Value;
								PropertyInfo pinfo = _summaryData.GetType().GetProperty(a);
								if (pinfo != null)
								{
									_summaryData.GetType().GetProperty(a).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(a).GetValue(x, null))), null);

								}
							}
						}
					}
				}
			}
			// This runs even when bodyXEle is null, so formula fields are applied without column
			// totals.
			lh.GetSummaryDataForFormulaXEle(list,formulaXEle , _summaryData);
		}

		public XElement GetPendingReportFilterXElement(string fromDate, string toDate, int pendingTypeId, long menuItemId)
		{
			XElement options = new XElement("VoucherData",
						new XElement("PendingVouchersData",
							new XAttribute("FromDate", fromDate),
							new XAttribute("ToDate", toDate),

							new XAttribute("MenuItemId", menuItemId)
							)
						);

			options.Add(new XElement("PendingTypeData",
						new XAttribute("PendingTypeId", pendingTypeId)
						));

			return options;
		}


		/// <summary>
		/// Applies only the formula step and leaves earlier column totals in _summaryData
		/// unchanged.
		/// </summary>
		public void UpdateSummaryData(List<ProductionPowerConsumptionReportData> list, XElement formulaXEle)
		{

			lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);

		}
		/// <summary>
		/// Passing an int selects the menuItemId overload above, and passing a long selects this
		/// productId overload.
		/// </summary>
		public XElement GetReportFilterXElement(long productId, string fromDate, string toDate)
		{
			XElement options = new XElement("ReportData",
						new XElement("Options",
							new XAttribute("ProductId", productId),
							new XAttribute("FromDate", fromDate),
							new XAttribute("ToDate", toDate))
						);

			return options;
		}

	}
}
