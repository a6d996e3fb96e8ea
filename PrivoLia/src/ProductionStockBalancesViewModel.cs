/*
 * Turns stock-balance XML rows into report objects, with balance calculated as received minus
 * issued. It keeps a summary object that is shared with summaryDataSource. The constructor seeds
 * reportDataSource with one empty row. Totals can be taken either from fixed quantity fields
 * (UpdateSummaryData) or from columns flagged in a body XML (SummaryData). Both methods then pass
 * the summary object to ListHelper for formula fields. UpdateBalances separately replaces each
 * row's balance with a running balance.
 */
using PrivoLia.ProductionModels;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
	public class ProductionStockBalancesViewModel
	{
		public List<ProductionStockBalancesReportData> reportDataSource;
		public ProductionStockBalancesReportData _summaryData;
		public List<ProductionStockBalancesReportData> summaryDataSource;
		ListHelper lh;
		TrailVersionHelper tvh;
		public List<ReportSelectionCommonMstData> ComboCheckBoxBranchList;
		public List<CommonMstData> ProductsList;

		public List<CommonMstData> BranchList;

		public ProductionStockBalancesViewModel()
		{
			reportDataSource = new List<ProductionStockBalancesReportData>();
			_summaryData = new ProductionStockBalancesReportData();
			summaryDataSource = new List<ProductionStockBalancesReportData>();
			summaryDataSource.Add(_summaryData);
			reportDataSource.Add(new ProductionStockBalancesReportData());
			ProductsList = new List<CommonMstData>();
			lh = new ListHelper();
			tvh = new TrailVersionHelper();
			BranchList = new List<CommonMstData>();
		}

		/// <summary>
		/// Puts an "All" entry with Id 0 first, then adds one entry per BranchList item in order.
		/// An empty BranchList returns only "All".
		/// </summary>
		public List<ReportSelectionCommonMstData> GetComboCheckBoxBranchList()
		{
			List<ReportSelectionCommonMstData> CheckBoxList = new List<ReportSelectionCommonMstData>();
			ReportSelectionCommonMstData allbr = new ReportSelectionCommonMstData(0, "All");
			CheckBoxList.Add(allbr);

			foreach (CommonMstData branch in this.BranchList)
			{
				ReportSelectionCommonMstData br = new ReportSelectionCommonMstData(branch.Id, branch.Name);
				CheckBoxList.Add(br);

			}
			return CheckBoxList;

		}

		/// <summary>
		/// Creates one report object per direct child of reportDataXEle, in document order.
		/// </summary>
		public List<ProductionStockBalancesReportData> GetStockBalancesSummaryReportDataList(XElement reportDataXEle, XElement formulaXEle)
		{
			List<ProductionStockBalancesReportData> ptReportDataList = new List<ProductionStockBalancesReportData>();
			foreach (XElement xele in reportDataXEle.Elements())
			{
				ProductionStockBalancesReportData pt = GetStockBalancesSummaryData(xele, formulaXEle);

				ptReportDataList.Add(pt);
			}
			return ptReportDataList;
		}
		/// <summary>
		/// Product, BaseUnit, RecQty and IssQty must be present, because a missing one makes .Value
		/// throw; Description is optional. For example, RecQty="10" IssQty="3" gives BalanceQty 7.
		/// </summary>
		ProductionStockBalancesReportData GetStockBalancesSummaryData(XElement xele, XElement formulaXEle)
		{
			ProductionStockBalancesReportData ptData = new ProductionStockBalancesReportData();

			ptData.Product = xele.Attribute("Product").Value;
			ptData.BaseUnit = xele.Attribute("BaseUnit").Value;
			if (xele.Attribute("Description") != null)
			{
				ptData.Description = xele.Attribute("Description").Value;
			}

			ptData.ReceivedQty = Convert.ToDecimal(xele.Attribute("RecQty").Value);
			ptData.IssuedQty = Convert.ToDecimal(xele.Attribute("IssQty").Value);
			ptData.BalanceQty = ptData.ReceivedQty - ptData.IssuedQty;

			return ptData;
		}

		/// <summary>
		/// The summary balance comes from the two totals rather than from adding up row balances.
		/// Rows (10,3) and (5,4) give totals 15 and 7, so the balance is 8. The formula step runs
		/// after this.
		/// </summary>
		public void UpdateSummaryData(List<ProductionStockBalancesReportData> list, XElement formulaXEle)
		{
			_summaryData.ReceivedQty = list.Sum(x => x.ReceivedQty);
			_summaryData.IssuedQty = list.Sum(x => x.IssuedQty);
			_summaryData.BalanceQty = _summaryData.ReceivedQty - _summaryData.IssuedQty;

			lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
		}


		/// <summary>
		/// Rewrites BalanceQty as a cumulative balance and changes the rows in place. Rows (10,3)
		/// then (5,4) become 7 then 8. The same list instance is returned.
		/// </summary>
		public List<ProductionStockBalancesReportData> UpdateBalances(List<ProductionStockBalancesReportData> list)
		{
			decimal totalRecQty = 0;
			decimal totalIssQty = 0;

			foreach (ProductionStockBalancesReportData s in list)
			{
				totalRecQty = totalRecQty + s.ReceivedQty;
				totalIssQty = totalIssQty + s.IssuedQty;

				decimal balQty = totalRecQty - totalIssQty;
				s.BalanceQty = balQty;
			}
			return list;
		}


		/// <summary>
		/// Sums each property named by a Binding on columns with Total="1". If BalanceQty is bound,
		/// the sum uses whatever the rows currently hold, including running balances set by
		/// UpdateBalances.
		/// </summary>
		public void SummaryData(List<ProductionStockBalancesReportData> list, XElement bodyXEle, XElement formulaXEle)
		{

			if (bodyXEle != null)
			{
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
								System.Reflection.PropertyInfo pinfo = _summaryData.GetType().GetProperty(a);
								if (pinfo != null)
								{
									_summaryData.GetType().GetProperty(a).SetValue(_summaryData, list.Sum(x => Convert.ToDecimal(x.GetType().GetProperty(a).GetValue(x, null))), null);

								}
							}
						}
					}
				}
			}
			// This runs whether or not bodyXEle is null.
			lh.GetSummaryDataForFormulaXEle(list, formulaXEle, _summaryData);
		}
	}
}
