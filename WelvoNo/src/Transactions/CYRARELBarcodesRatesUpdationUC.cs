/*
 * Shows a dialog for setting new barcode rates, either for one report row or for a list of rows,
 * and writes those rates to the database. Each constructor builds the column layout, designs the
 * header and body grid, loads the stored rates, fills the header with the latest rates, and then
 * opens the window. When the user presses OK, the matching handler validates the header and builds
 * one update query for each barcode. It runs all of them in a single database call. If the call
 * succeeds, it copies the new values back into the caller's row objects, so the calling report
 * shows them without reloading.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
	public class CYRARELBarcodesRatesUpdationUC : IDisposable
	{
		/// <summary>
		/// Designer bound to this instance; it lays out the header and body grid from _configData.
		/// </summary>
		FusilTransDesigner _dh;
		/// <summary>
		/// This is a common custom grid part of the transaction process for Header, body, grid and total amount.
		/// </summary>
		CustomGrid mainGrid;
		/// <summary>
		/// thIS _configData best available for assigning pre defined values for the Main Tables of the Transaction. 
		/// This will help to reduce the source object Rule Set.
		/// </summary>
		public FTransFeaturesData _configData;
		/// <summary>
		/// This is main window where will render our user control for further work.
		/// </summary>
		public FICustomWindow cwin;
		/// <summary>
		/// The row being edited in single mode; it stays null when the list constructor is used.
		/// </summary>
		DynamicReportDataObject _rowData;
		/// <summary>
		/// The rows being edited in multiple mode; it stays null when the single-row constructor is
		/// used.
		/// </summary>
		List<DynamicReportDataObject> _source;
		PrepareQueryHelper _pqh;
		FIDevExpHelper _dexph;
		public CYRARELBarcodesRatesUpdationUC(DynamicReportDataObject rowData)
		{
			_rowData = rowData;
			_dh = new FusilTransDesigner(this);
			mainGrid = new CustomGrid();
			// The configuration has to exist before the design calls below, because they lay out
			// the grid from its header and body column lists.
			_configData = GetBarcodeRatesUpdationCols(false);
			var userDesign = new FusilTransProcess().MainGridProcess(mainGrid);
			_dh.GetHeaderDesignProcess(_configData, mainGrid);
			mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
			var BarcodeId = _rowData.GetIntResultOfMember(FCols.BarcodeId.ToString());
			// Data is loaded only after the body has been designed, because loading fills the body
			// source and the header fields that design created.
			GetBodyDataSource(BarcodeId.ToString());
			AssignBarcodeRatesToWindow(BarcodeId.ToString());
			cwin = new FICustomWindow(userDesign, "Update", "Close", "Barcode Rates Updation", false);
			cwin.Height = 500;
			cwin.Width = 500;
			// The handler is attached before ShowDialog, so that pressing Update while the dialog
			// is open runs the single-row update.
			cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent;
			cwin.ShowDialog();
		}
		/// <summary>
		/// Turns a comma-separated id string into a list that holds only numeric ids. Each part is
		/// trimmed, and any part that does not parse as a long is dropped. For example, "12, x,34"
		/// becomes "12,34". Null or empty input gives an empty string, and so does input with no
		/// numeric parts.
		/// </summary>
		private static string ToIdList(string barcodeId)
		{
			if (string.IsNullOrEmpty(barcodeId))
				return string.Empty;
			var ids = new List<string>();
			foreach (var part in barcodeId.Split(','))
			{
				long id;
				if (long.TryParse(part.Trim(), out id))
					ids.Add(id.ToString());
			}
			return string.Join(",", ids);
		}
		private void GetBodyDataSource(string barcodeId)
		{
			// The cleaned list is pasted straight into the IN clause. If it is empty, no query
			// runs and the grid stays empty.
			barcodeId = ToIdList(barcodeId);
			if (!string.IsNullOrEmpty(barcodeId))
			{
				var BFD = new FusilDesignerHelper().GetBFD(FTabs.BarcodeRates.ToString(), _configData);
				// Style 105 makes SQL Server return EFD as text in the form dd-mm-yyyy, which
				// matches the EFDStr text column in the body grid.
				var SelectQry = " select dbo.GetBarcodeName(BarcodeId) as Barcodes,BarcodeId," +
					" CONVERT(VARCHAR(10), EFD, 105) AS EFD, " +
					" MRP, RSP,RSPDiscRate,RSPDisc,PRate,PDiscRate,PDisc,PDiscPerQty,PCost from dbo.FBRates where BarcodeId in(" + barcodeId + ")";
				var dt = new GetDataBaseResultHelper().GetDataTableByQuery(SelectQry);
				if (dt != null && dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						// Each database row starts from the body's default dictionary, and every
						// returned column is then copied into it by column name.
						var uItem = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(BFD)));
						for (int k = 0; k < dt.Columns.Count; k++)
						{
							uItem.AssignKeyValue(dt.Columns[k].ColumnName, dt.Rows[i][dt.Columns[k]]);
						}
						_dexph.AddItemsToSource(BFD, uItem);
					}
				}
			}
		}
		private void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
		{
			// Nothing is written unless header validation passes.
			if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
			{
				BarcodeRatesUpdationProcess();
			}
		}
		private void AssignBarcodeRatesToWindow(string barcodeId)
		{
			barcodeId = ToIdList(barcodeId);
			if (!string.IsNullOrEmpty(barcodeId))
			{
				// top(1) with order by EFD desc picks the single rate row with the latest
				// effective date among all the given barcodes. As a result, the loop below runs at
				// most once.
				var SelectQry = " select top(1) dbo.GetBarcodeName(BarcodeId) as Barcodes,BarcodeId," +
					" CONVERT(VARCHAR(10), EFD, 105) AS EFD, " +
					" MRP, RSP,RSPDiscRate,RSPDisc,PRate,PDiscRate,PDisc,PDiscPerQty,PCost from dbo.FBRates a where BarcodeId in(" + barcodeId + ") order by a.EFD desc";
				var dt = new GetDataBaseResultHelper().GetDataTableByQuery(SelectQry);
				if (dt != null && dt.Rows.Count > 0)
				{
					for (int i = 0; i < dt.Rows.Count; i++)
					{
						for (int k = 0; k < dt.Columns.Count; k++)
						{
							// Column names from the query become header keys, so the Update form
							// opens showing the latest stored rates.
							_configData._headerData.AssignKeyValue(dt.Columns[k].ColumnName, dt.Rows[i][dt.Columns[k]]);
						}
					}
				}
			}
		}
		private void BarcodeRatesUpdationProcess()
		{
			// The effective date is formatted as yyyy-MM-dd before it is passed into the update
			// query.
			var EFD = _configData._headerData.GetDateTimeTValue(CYRARELColNames.EFD.ToString());
			var efdStr = EFD.ToString("yyyy-MM-dd");
			var MRP = _configData._headerData.GetDecimalTValue(FCols.MRP.ToString());
			var RSP = _configData._headerData.GetDecimalTValue(FCols.RSP.ToString());
			var RSPDiscRate = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString());
			var RSPDisc = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString());
			var BarcodeId = _rowData.GetIntResultOfMember(FCols.BarcodeId.ToString());
			StringBuilder queryBuilder = new StringBuilder();
			// Only the date, MRP, RSP and the RSP discount fields come from the form. The five
			// trailing arguments are always passed as zero.
			queryBuilder.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBRatesUpdationProcess(BarcodeId.ToString(),
				efdStr, MRP, RSP, RSPDiscRate, RSPDisc, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
			var result = new GetDataBaseResultHelper().GetResultFromDB(queryBuilder.ToString());
			// An empty result from the database call is treated as success. Any other result
			// leaves the window open and nothing is written back to the row.
			if (string.IsNullOrEmpty(result))
			{
				new CustomMessageBox(MessageType.Info, "Barcode Rates updated successfully.").ShowDialog();
				// The row is refreshed only when the new date is on or after the row's RSPEFD. For
				// example, an EFD of the 10th against an RSPEFD of the 8th updates the row, but
				// against the 12th it does not. Amounts of zero or less leave the old values in
				// place.
				if (EFD.Date >= _rowData.GetDateTimeResultOfMember(CYRARELColNames.RSPEFD.ToString()).Date)
				{
					_rowData.AssignKeyValue(CYRARELColNames.TokenEFD.ToString(), efdStr);
					if (MRP > decimal.Zero)
						_rowData.AssignKeyValue(FCols.MRP.ToString(), MRP);
					if (RSP > decimal.Zero)
						_rowData.AssignKeyValue(FCols.RSP.ToString(), RSP);
					if (RSPDiscRate > decimal.Zero)
						_rowData.AssignKeyValue(CYRARELColNames.RSPDiscRate.ToString(), RSPDiscRate);
				}
				cwin.Close();
			}
		}

		//Multiple Barcode Rates Updation
		public CYRARELBarcodesRatesUpdationUC(List<DynamicReportDataObject> source)
		{
			// The list constructor lays out the form the same way, but it puts a label in the
			// header instead of the barcode field.
			_source = source;
			_dh = new FusilTransDesigner(this);
			mainGrid = new CustomGrid();
			_configData = GetBarcodeRatesUpdationCols(true);
			var userDesign = new FusilTransProcess().MainGridProcess(mainGrid);
			_dh.GetHeaderDesignProcess(_configData, mainGrid);
			mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
			var BarcodesId = string.Empty;
			// Every id except the last is followed by a comma. For example, rows with ids 5, 7 and
			// 9 give "5,7,9". ToIdList later drops any empty or non-numeric parts.
			for (int i = 0; i < _source.Count; i++)
			{
				if (_source.Count > i + 1)
					BarcodesId += _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString()) + ",";
				else
					BarcodesId += _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString());
			}
			GetBodyDataSource(BarcodesId);
			AssignBarcodeRatesToWindow(BarcodesId);
			cwin = new FICustomWindow(userDesign, "Update", "Close", "Barcode Rates Updation", false);
			cwin.Height = 500;
			cwin.Width = 500;
			cwin._ButtonOkClickEvent += cwin__ButtonOkClickEvent1;
			cwin.ShowDialog();
		}
		private void cwin__ButtonOkClickEvent1(object sender, RoutedEventArgs e)
		{
			if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
			{
				var EFD = _configData._headerData.GetDateTimeTValue(CYRARELColNames.EFD.ToString());
				var efdStr = EFD.ToString("yyyy-MM-dd");
				var MRP = _configData._headerData.GetDecimalTValue(FCols.MRP.ToString());
				var RSP = _configData._headerData.GetDecimalTValue(FCols.RSP.ToString());
				var RSPDiscRate = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDiscRate.ToString());
				var RSPDisc = _configData._headerData.GetDecimalTValue(CYRARELColNames.RSPDisc.ToString());
				StringBuilder queryBuilder = new StringBuilder();
				// One update statement is appended per source row, each on its own line. All of
				// them are sent together in the single call below.
				for (int i = 0; i < _source.Count; i++)
				{
					var BarcodeId = _source[i].GetStringResultOfMember(FCols.BarcodeId.ToString());
					queryBuilder.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBRatesUpdationProcess(BarcodeId,
					efdStr, MRP, RSP, RSPDiscRate, RSPDisc, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero));
				}
				var result = new GetDataBaseResultHelper().GetResultFromDB(queryBuilder.ToString());
				if (string.IsNullOrEmpty(result))
				{
					new CustomMessageBox(MessageType.Info, "Barcode Rates updated successfully.").ShowDialog();
					for (int i = 0; i < _source.Count; i++)
					{
						// Each row is checked against its own RSPEFD, so within one batch some
						// rows may be refreshed while others are not.
						if (EFD.Date >= _source[i].GetDateTimeResultOfMember(CYRARELColNames.RSPEFD.ToString()).Date)
						{
							_source[i].AssignKeyValue(CYRARELColNames.TokenEFD.ToString(), efdStr);
							if (MRP > decimal.Zero)
								_source[i].AssignKeyValue("MRP", MRP);
							if (RSP > decimal.Zero)
								_source[i].AssignKeyValue("RSP", RSP);
							if (RSPDiscRate > decimal.Zero)
								_source[i].AssignKeyValue("RSPDiscRate", RSPDiscRate);
						}
					}
					cwin.Close();
				}
			}
		}
		/// <summary>
		/// Builds the layout for both modes. The flag chooses only the first header column. Header
		/// positions come from the running list count, so the eleven header columns get positions 0
		/// to 10. The purchase-side columns pass an extra true argument. Body columns use
		/// ++position, which gives them positions 1 to 6.
		/// </summary>
		private FTransFeaturesData GetBarcodeRatesUpdationCols(bool isMultipe)
		{
			FTransFeaturesData _confgData = new FTransFeaturesData(0);
			HFD hFD = new HFD(0);
			hFD.MaxHeaderHeight = 500;
			hFD.GridLength = 100;
			hFD.GBName = "Barcode Rates Updation";
			hFD.address = FTabs.Header.ToString();
			hFD.RowDefinitions = 0;
			hFD.ColumnDefinitions = 0;
			if (!isMultipe)
				_confgData.HeaderColsList.Add(new CYRARELBarcodes(_confgData.HeaderColsList.Count(), hFD.address, true, true).colData);
			else
				_confgData.HeaderColsList.Add(GetLabel(_confgData.HeaderColsList.Count(), hFD.address));

			_confgData.HeaderColsList.Add(new RGFEFD(_confgData.HeaderColsList.Count(), hFD.address, false).colData);
			_confgData.HeaderColsList.Add(new RGFMRP(_confgData.HeaderColsList.Count(), hFD.address, false).colData);
			_confgData.HeaderColsList.Add(new RGFRSP(_confgData.HeaderColsList.Count(), hFD.address, false).colData);
			_confgData.HeaderColsList.Add(new RGFRSPDiscRate(_confgData.HeaderColsList.Count(), hFD.address, false).colData);
			_confgData.HeaderColsList.Add(new RGFRSPDisc(_confgData.HeaderColsList.Count(), hFD.address, false).colData);
			_confgData.HeaderColsList.Add(new RGFPRate(_confgData.HeaderColsList.Count(), hFD.address, false, true).colData);
			_confgData.HeaderColsList.Add(new RGFPDiscRate(_confgData.HeaderColsList.Count(), hFD.address, false, true).colData);
			_confgData.HeaderColsList.Add(new RGFPDisc(_confgData.HeaderColsList.Count(), hFD.address, false, true).colData);
			_confgData.HeaderColsList.Add(new RGFPDiscPerQty(_confgData.HeaderColsList.Count(), hFD.address, false, true).colData);
			_confgData.HeaderColsList.Add(new RGFPCost(_confgData.HeaderColsList.Count(), hFD.address, false, true).colData);

			_confgData.HfdList.Add(hFD);
			BFD _bfd = new BFD(1);
			_bfd.TabName = "Barcode Rates";
			_bfd.address = FTabs.BarcodeRates.ToString();
			// The body grid gets no default empty row, so it shows only the rows loaded by
			// GetBodyDataSource.
			_bfd.DontRequiredDefaultRow = 1;
			int position = 0;

			_bfd.bodyColsList.Add(new CYRARELBarcodes(++position, _bfd.address, true, false).colData);

			_bfd.bodyColsList.Add(new RGFEFDStr(++position, _bfd.address, true).colData);

			_bfd.bodyColsList.Add(new RGFMRP(++position, _bfd.address, true).colData);
			_bfd.bodyColsList.Add(new RGFRSP(++position, _bfd.address, true).colData);
			_bfd.bodyColsList.Add(new RGFRSPDiscRate(++position, _bfd.address, true).colData);
			_bfd.bodyColsList.Add(new RGFRSPDisc(++position, _bfd.address, true).colData);
			_confgData.BfdList.Add(_bfd);
			return _confgData;
		}

		/// <summary>
		/// Builds the read-only text column that takes the barcode field's place when many rows are
		/// updated at once.
		/// </summary>
		public TransColumnPropertiesData GetLabel(int position, string address)
		{
			TransColumnPropertiesData codeCOl = new TransColumnPropertiesData()
			{
				ColumnName = "Text",
				Caption = "Rates updation access on the given Source of Report.",
				DataType = FDataTypes.Label.ToString(),
				Position = position,
				Address = address,
				Width = 350,
				Height = 50
			};
			return codeCOl;
		}

		/// <summary>
		/// Nothing is released here.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
