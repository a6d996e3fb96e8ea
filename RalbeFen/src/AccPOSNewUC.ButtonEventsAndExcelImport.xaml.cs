/*
 * Handles the button and menu events of the accounting POS screen: exporting a sample workbook,
 * importing sale lines, charges/deductions and exchange rows from Excel, and opening dialogs for
 * charges, credit vouchers, exchange items, customer search, bills adjustment and narration. Each
 * dialog or import writes its result into a collection on _viewModel, and the matching Update...
 * method is then called so the totals follow the new rows. Excel import opens the workbook through
 * COM and sends each sheet to a filler method chosen by the sheet's name. Holding a sale fills in
 * the voucher series and number, runs a chain of validations, builds a Trans XML element and
 * passes it to an insert stored procedure; on success the screen is cleared and edit mode is
 * turned off.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using VoucherDataHelper = PrivoLia.Helpers.VoucherDataHelper;

namespace RalbeFen
{
	public partial class AccPOSNewUC : UserControl, ITransaction
	{
		#region Button Events

		/// <summary>
		/// Collects three grids in a fixed order: the main sale grid, then a charges/deductions
		/// grid, then an exchange grid. The last two come from new instances built by the helpers
		/// below, so each of those grids carries the extra "Ref Bill No" column.
		/// </summary>
		private void btnGSF_Click(object sender, RoutedEventArgs e)
		{
			var newUC = GetChargesDeductionsUC();
			var exchangeUC = GetExchangingUC();
			var GenerateSampleFile = new GenerateSampleFile();
			var dgs = new List<DataGrid>();
			dgs.Add(dgBody);
			dgs.Add(newUC.dgBody);
			dgs.Add(exchangeUC.dgBody);

			GenerateSampleFile.GenerateSampleFileForTransactionsWithTabsAccountingPOS(dgs, "POS Sample File");
		}

		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			ImportFromExcelProcess();
		}


		#region UserControl

		/// <summary>
		/// Builds an exchange control with an extra "Ref Bill No" column, 100 units wide and bound
		/// two-way to RefBillNo. The sample export and the import both use this grid layout.
		/// GetChargesDeductionsUC below does the same for the charges/deductions control.
		/// </summary>
		private AccountingExchangeUC GetExchangingUC()
		{
			var uc = new AccountingExchangeUC(true);
			DataGridTextColumn refBillColumn = new DataGridTextColumn();

			refBillColumn.Header = "Ref Bill No";
			refBillColumn.Width = 100;
			var refBillNoBinding = new Binding("RefBillNo");
			refBillNoBinding.Mode = BindingMode.TwoWay;
			// PropertyChanged pushes every edit to the bound row at once, not only when the cell
			// loses focus.
			refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			refBillColumn.Binding = refBillNoBinding;

			uc.dgBody.Columns.Add(refBillColumn);
			return uc;
		}
		private ChargesDeductionsUC GetChargesDeductionsUC()
		{
			var uc = new ChargesDeductionsUC(true);
			DataGridTextColumn refBillColumn = new DataGridTextColumn();

			refBillColumn.Header = "Ref Bill No";
			refBillColumn.Width = 100;
			var refBillNoBinding = new Binding("RefBillNo");
			refBillNoBinding.Mode = BindingMode.TwoWay;
			refBillNoBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			refBillColumn.Binding = refBillNoBinding;

			uc.dgBody.Columns.Add(refBillColumn);
			return uc;
		}
		#endregion

		#region Import From Excel To UI
		/// <summary>
		/// A null or empty path from the file dialog ends the import without opening Excel. Any
		/// exception thrown during the import is shown to the user as an error message.
		/// </summary>
		private void ImportFromExcelProcess()
		{
			try
			{
				var path = ih.OpenDialogBox();
				if (!String.IsNullOrEmpty(path))
				{
					//Create COM Objects for Excel
					Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
					Workbook workbook = excel.Workbooks.Open(path);
					var excelClosed = false;

					// Sheets are handled in workbook order. Every sheet is visited; one whose name is
					// neither the main grid's name nor "dgBody1" nor "dgBody2" is skipped.
					foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in workbook.Worksheets)
					{
						if (sheet.Name == dgBody.Name.ToString())
						{
							// The sheet is looked up again by name, and its UsedRange is handed to
							// the filler, so only the cells that hold data are read.
							Microsoft.Office.Interop.Excel.Worksheet dgBodyExcelWorksheet = (Worksheet)workbook.Sheets[dgBody.Name.ToString()];
							Microsoft.Office.Interop.Excel.Range dgBodyRange = dgBodyExcelWorksheet.UsedRange;

							FillingValuesToBody(dgBodyRange, path, sheet.Name);
						}
						else if (sheet.Name == "dgBody1")
						{
							Microsoft.Office.Interop.Excel.Worksheet dgBodyExcelWorksheet = (Worksheet)workbook.Sheets["dgBody1"];
							Microsoft.Office.Interop.Excel.Range dgBodyRange = dgBodyExcelWorksheet.UsedRange;

							FillingValuesToChargesDeductionsBody(dgBodyRange, path, sheet.Name);
						}
						else if (sheet.Name == "dgBody2")
						{
							Microsoft.Office.Interop.Excel.Worksheet dgBodyExcelWorksheet = (Worksheet)workbook.Sheets["dgBody2"];
							Microsoft.Office.Interop.Excel.Range dgBodyRange = dgBodyExcelWorksheet.UsedRange;

							FillingValuesToPaymentsBody(dgBodyRange, path, sheet.Name);
						}
					}
					if (!excelClosed)
					{
						// Passing true as the first argument saves the workbook on close. Quit
						// then ends the Excel instance created above.
						workbook.Close(true, Type.Missing, Type.Missing);
						excel.Quit();
					}
				}
			}
			catch (System.Exception ex)
			{
				msh.MessageBox(MessageType.Error, ex.Message);
			}
		}

		/// <summary>
		/// Clears the current sale lines first, so an import replaces the grid instead of adding to
		/// it. If the sheet gives no valid rows, the grid is left empty.
		/// </summary>
		public void FillingValuesToBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
		{
			_viewModel._bodyDataSource.Clear();

			object[] valueForAccPosBody = { _viewModel };
			var data = new List<AccPOSNewBodyData>();
			// Sale lines are read branch-wise with customer types when ShowOnlyCustomersInSales is
			// on, and read directly from the sheet otherwise.
			if (LoginUserOptions.ShowOnlyCustomersInSales)
			{
				// This branch passes the header branch and the Customers and POSCustomers type ids
				// to the branch-wise reader. The other branch reads the sheet with no branch or
				// type arguments.
				data = ih.GetDataFromExcelBranchWise(fileName, range, dgBody, new AccPOSNewBodyData(_viewModel), (object[])valueForAccPosBody, sheetName,
			   _viewModel._headerData.Branch,
			   Convert.ToInt32(MstTypeId.Customers),
			   Convert.ToInt32(MstTypeId.POSCustomers)).Cast<AccPOSNewBodyData>().ToList();
			}
			else
			{
				data = ih.GetDataFromExcel(fileName, range, dgBody, new AccPOSNewBodyData(_viewModel), (object[])valueForAccPosBody, sheetName).Cast<AccPOSNewBodyData>().ToList();
			}

			if (data != null && data.Count > 0)
			{
				// A row is kept only if it has a product with Id above 0 and a quantity above 0.
				// For example, a row with product Id 5 and Qty 0 is dropped.
				var validData = data.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0).ToList();
				if (validData != null && validData.Count > 0)
				{
					_viewModel._bodyDataSource = new ObservableCollection<AccPOSNewBodyData>(validData);
				}
			}
			if (!LoginUserOptions.EnableProductWiseSalesAccounts)
			{
				// Every line's SalesAccount is overwritten with the header's sales account. The
				// trailing ToList is what runs the lazy Select, so the assignments happen only
				// because of it.
				_viewModel._bodyDataSource.ToList().Select(x => { x.SalesAccount = _viewModel._headerData.SalesAccount; return x; }).ToList();
			}
			else
			{
				foreach (var item in _viewModel._bodyDataSource)
				{
					var productData = _viewModel._mph.GetMstPreferencesDataByGivenId(item.Product.Id);
				}
			}
			// ItemsSource is set to null first so the grid rebinds even when _bodyDataSource is
			// still the same object. The summary is then recomputed from the imported lines.
			dgBody.ItemsSource = null;
			dgBody.ItemsSource = _viewModel._bodyDataSource;
			_viewModel.UpdateSummaryData();
		}

		private void FillingValuesToChargesDeductionsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
		{
			// Replaces the charges/deductions rows with the sheet's contents. The grid of a new
			// control instance supplies the column layout, and the template row is built from the
			// header's date, exchange rate and tax class with transaction type "2".
			_viewModel._chargesDeductionDataSource.Clear();
			var UC = GetChargesDeductionsUC();
			object[] valueForChargesDeductionsBody = { DateTime.Now, decimal.Zero, new CommonMstData(), string.Empty };
			var data = ih.GetDataFromExcel(fileName, range, UC.dgBody, new ChargesDeductionData(_viewModel._headerData.Date,
				_viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, Convert.ToString(2)), valueForChargesDeductionsBody,
				sheetName).Cast<ChargesDeductionData>().ToList();

			if (data != null && data.Count > 0)
			{
				// Each imported row has its exchange rate, date, tax class and transaction type
				// overwritten from the header, so the sheet cannot change them. The ToList runs
				// the Select for its side effects.
				data.Select(x =>
				{
					x.ExchangeRate = _viewModel._headerData.ExchangeRate;
					x.Date = _viewModel._headerData.Date;
					x.TaxClass = _viewModel._headerData.TaxClass;
					x.TransactionType = Convert.ToString(2);
					return x;
				}).ToList();

				// A row is kept when its account Id is above 0 and either its charge or its
				// deduction is positive. For example, account 12 with Charges 0 and Deductions 50
				// is kept, and account 12 with both at 0 is dropped.
				_viewModel._chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>(data.Where(x => x.Account.Id > 0 && (x.Charges > 0 || x.Deductions > 0)).ToList());
			}
			// A blank row built from the header values is always added at the end, even after an
			// empty import, so the grid keeps an empty line for entry.
			_viewModel._chargesDeductionDataSource.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, Convert.ToString(2)));
			_viewModel.UpdateChargesDeductionsData();
		}

		/// <summary>
		/// Replaces the exchange rows with the sheet's rows that have a non-empty barcode and a
		/// quantity above 0, then adds one blank row at the end and recomputes the exchange
		/// summary.
		/// </summary>
		private void FillingValuesToPaymentsBody(Microsoft.Office.Interop.Excel.Range range, string fileName, string sheetName)
		{
			_viewModel._exchangebodyDataSource.Clear();
			var UC = GetExchangingUC();
			var data = ih.GetDataFromExcel(fileName, range, UC.dgBody, new AccountingExchangeData(), null, sheetName).Cast<AccountingExchangeData>().ToList();

			if (data != null && data.Count > 0)
			{
				_viewModel._exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>(data.Where(x => !string.IsNullOrEmpty(x.Barcode) && x.Qty > 0).ToList());
			}
			_viewModel._exchangebodyDataSource.Add(new AccountingExchangeData());
			_viewModel.UpdateExchangeSummaryData();
		}
		#endregion

		private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
		{
			// The dialog gets the header's exchange rate, date and tax class with transaction type
			// "2". When rows already exist, it is given the view model's own collection object
			// rather than a copy.
			ChargesDeductionsUC uc = new ChargesDeductionsUC(this._viewModel._headerData.ExchangeRate, this._viewModel._headerData.Date, this._viewModel._headerData.TaxClass, Convert.ToString(2));
			CustomWindow customWindow = new CustomWindow((UserControl)uc, "Ok", "Close", "Charges Deductions");
			customWindow.Width = 900.0;
			customWindow.Height = 400.0;
			if (this._viewModel._chargesDeductionDataSource.Count > 0)
			{
				uc._chargesDeductionDataSource = this._viewModel._chargesDeductionDataSource;
				uc.dgBody.ItemsSource = uc._chargesDeductionDataSource;
			}
			customWindow.ShowDialog();
			// Closing without OK leaves the view model as it was. After OK, the collection is
			// taken back only if the dialog's Validation passes, but the charges/deductions totals
			// are recomputed either way.
			if (!customWindow.OKClicked)
				return;
			if (uc.Validation())
				this._viewModel._chargesDeductionDataSource = uc._chargesDeductionDataSource;
			this._viewModel.UpdateChargesDeductionsData();
		}

		private void btnCreditVouchers_Click(object sender, RoutedEventArgs e)
		{
			MultpleCreditVouchersBtnClickProcess();
		}
		/// <summary>
		/// After OK, a non-empty result replaces the credit vouchers and fills the summary fields.
		/// An empty or null result clears the list and resets the voucher number to empty and the
		/// amount to 0. Cancel changes nothing.
		/// </summary>
		private void MultpleCreditVouchersBtnClickProcess()
		{
			var uc = new AccCreditVouchersNewUC(Convert.ToInt32(MenuItemId.AccCreditVouchers),
									editMode, _viewModel._creditVoucherDataSource);
			uc.txtCreditVoucher.Focus();
			uc._cwin.ShowDialog();
			if (uc._cwin.OKClicked)
			{
				if (uc._bodyDataSource != null && uc._bodyDataSource.Count > 0)
				{
					_viewModel._creditVoucherDataSource = uc._bodyDataSource;
					_viewModel.AssignCreditVoucherAndAmountToSummaryField();
				}
				else
				{
					_viewModel._creditVoucherDataSource.Clear();
					_viewModel._summaryData.CreditVoucherNo = string.Empty;
					_viewModel._summaryData.CreditVoucherAmount = 0;
				}
			}
		}

		/// <summary>
		/// After OK, the exchange rows are replaced and any rows the dialog reports as edited are
		/// added to beforeEditingExchangeList, which keeps growing across repeated opens. The
		/// exchange summary is updated before the overall summary.
		/// </summary>
		private void btnExchange_Click(object sender, RoutedEventArgs e)
		{
			AccountingExchangeUC uc = new AccountingExchangeUC(this._viewModel._exchangebodyDataSource, this._viewModel._headerData.Date, this._viewModel._headerData.StorageBin.Id, true, this.editMode, this._viewModel._headerData.Date, this._viewModel._headerData.TaxClass);
			uc.txtBarcode.Focus();
			uc._cwin.ShowDialog();
			if (!uc._cwin.OKClicked)
				return;
			this._viewModel._exchangebodyDataSource = uc._bodyDataSource;
			if (uc._editedExchangeList != null && uc._editedExchangeList.Count > 0)
				this._viewModel.beforeEditingExchangeList.AddRange((IEnumerable<AccountingExchangeData>)uc._editedExchangeList);
			this._viewModel.UpdateExchangeSummaryData();
			this._viewModel.UpdateSummaryData();
		}

		private void btnCS_Click(object sender, RoutedEventArgs e)
		{
			CustomerSearch();
		}
		void CustomerSearch()
		{
			var uc = new CustomerSearchUC();
			var window = new CustomWindow(uc, "Add", "Close", "Customer Search") { Width = 990, Height = 500 };
			window.ShowDialog();
			if (window.OKClicked)
			{
				// Only results with a customer Id above 0 are used. Every row marked Add == 1 sets
				// the header party, so when several rows are marked, the last one wins.
				var customerData = uc._customerSearchList.Where(x => x.Customer.Id > 0).ToList();

				if (customerData != null && customerData.Count > 0)
				{
					foreach (var item in customerData)
					{
						var uieListItem = new AccountingPOSCustomerSearchData();
						uieListItem.Customer = lh.GetMasterDataFromDataBaseUsingMstId(item.Customer.Id + "");
						uieListItem.CustGroup = item.CustGroup;
						uieListItem.Code = item.Code;
						uieListItem.Description = item.Description;
						uieListItem.MobileNo = item.MobileNo;
						uieListItem.Email = item.Email;
						uieListItem.Add = item.Add;

						if (uieListItem.Add == 1)
						{
							_viewModel._headerData.Party = null;
							CommonMstData partyData = lh.GetMasterDataFromDataBaseUsingMstId(item.Customer.Id + "");

							// The party read from the master data is passed through
							// ValidateWithGivenIdAndList against PartyList before it becomes the
							// header party.
							_viewModel._headerData.Party = lh.ValidateWithGivenIdAndList((CommonMstData)partyData, _viewModel.PartyList);
						}
					}
					uc.dgBody.ItemsSource = null;
				}
			}
			// Focus goes back to the header controls whether or not the dialog was confirmed.
			ch.ControlFocusApplying(wpHeader);
		}

		private void btnHold_Click(object sender, RoutedEventArgs e)
		{
			// A party is required before holding, because its VoucherSeriesText is part of the
			// voucher series built next.
			if (_viewModel._headerData.Party == null)
			{
				msh.MessageBox(MessageType.Imformation, "Please enter the required Fields in Header.");
				return;
			}
			_viewModel._headerData.VoucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.AccountingPOSNew), _viewModel._headerData.Date,
			  _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
			  _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, this._voucherSeries);

			// The hold dialog runs under the HoldAccountingPOSNew menu id. Its returned series and
			// number are copied to the header whenever save was clicked.
			HoldedTransactionsData data = new HoldHelper().HoldedVoucherProcess(Convert.ToInt32(MenuItemId.HoldAccountingPOSNew), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo, _viewModel);
			if (data.saveClicked)
			{
				_viewModel._headerData.VoucherSeries = data.VoucherSeries;
				_viewModel._headerData.VoucherNo = data.VoucherNo;
				if (!string.IsNullOrEmpty(data.VoucherSeries) && data.VoucherNo > 0)
				{
					if (data.saveClicked)
					{
						// Convert.ToInt32 turns the bool result into 1 for success and 0 for
						// failure. Only 1 clears the screen, resets the voucher series, voucher
						// number and transaction id, and leaves edit mode.
						int result = Convert.ToInt32(SaveHoldedTransaction());
						if (result > 0)
						{
							ClearTransaction();
							_viewModel._headerData.VoucherSeries = String.Empty;
							_viewModel._headerData.VoucherNo = 0;
							_viewModel.UpdateSummaryData();
							_viewModel.UpdateBillsAdjustmentsSummary();
							_viewModel._transId = 0;
							editMode = false;

						}
					}
				}
			}
		}
		bool SaveHoldedTransaction()
		{
			bool result = false;
			if (HoldedTransactionValidation())
			{
				// The new transaction id is the value returned for the header branch plus one.
				_viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

				var xEle = GetXElementForSaveForHoldedTransaction();

				var voucherNoString = dch.GetResultFromDataBase(Convert.ToString(SPName.sp_AccountingPOS_INSERT), xEle, Convert.ToString(TransType.Transaction));

				// Success requires the stored procedure's result to parse as an integer above 0,
				// and the parsed value is stored in the voucherNo field. A result such as "0" or
				// "abc" shows the error message and returns false.
				result = int.TryParse(voucherNoString, out voucherNo) && voucherNo > 0;

				if (result && voucherNo > 0)
				{
					// The success message shows the header's series and number, not the number
					// returned by the stored procedure.
					var resultVT = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo);
					msh.MessageBox(MessageType.Imformation, "Transaction saved successfully with VoucherNo " + resultVT);
				}
				else
				{
					msh.MessageBox(MessageType.Error, "Please check the entered values.");
				}
			}
			return result;
		}
		private XElement GetXElementForSaveForHoldedTransaction()
		{
			// Builds a Trans element that holds the ids element followed by the header and product
			// elements.
			var accSalesPOS = new XElement("Trans");
			// TransactedUser is set to the logged-in user only for new transactions, so an edited
			// one keeps the user it already had.
			if (!editMode)
				_viewModel._headerData.TransactedUser = LoginUserSession._userName;

			_voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(Convert.ToInt32(MenuItemId.HoldAccountingPOSNew), _viewModel._headerData.Date,
			   _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText,
			   _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, this._voucherSeries);

			// The ids element uses the header voucher series and number set by the hold dialog,
			// along with editedVoucherNo, editMode and the transaction id assigned in
			// SaveHoldedTransaction.
			var xEleIds = ch.GetAdvancedVoucherDataXElement(Convert.ToInt32(MenuItemId.HoldAccountingPOSNew), _viewModel._headerData.VoucherSeries, _viewModel._headerData.VoucherNo,
										editedVoucherNo, editMode, _viewModel._transId, 1);

			var xEleHeader = _viewModel.GetHeaderDataXElementForHoldTransaction();
			var xEleProducts = _viewModel.GetProductsDataXElementRowWiseForHoldTransaction();

			accSalesPOS.Add(xEleIds, xEleHeader, xEleProducts);
			return accSalesPOS;
		}
		/// <summary>
		/// Runs the checks in order: transaction-level rules, user-defined required fields,
		/// required header controls, body rules, required body cells, then the credit voucher and
		/// exchange rules. The first failure shows its own message and returns false.
		/// </summary>
		private bool HoldedTransactionValidation()
		{
			if (_viewModel.TransactionValidForSaveInAccountingPOS())
			{
				if (_viewModel.DoUserDefinedRequiredValidation())
				{
					if (ch.DoUserRequiredHeaderValidation(wpHeader))
					{
						if (_viewModel.BodyValidation())
						{
							if (ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict))
							{
								// A sale can be held only with no credit voucher amount, no
								// exchange amount and no exchange rows with a barcode.
								if (_viewModel._summaryData.CreditVoucherAmount == 0 && _viewModel._summaryData.ExchangeAmount == 0)
								{
									if (!_viewModel._exchangebodyDataSource.Any(x => !string.IsNullOrEmpty(x.Barcode)))
										return true;
									msh.MessageBox(MessageType.Imformation, "Please Remove Exchanged Items.");
									return false;
								}
								else
								{
									msh.MessageBox(MessageType.Imformation, "Credit Voucher Amount and Exchange Amount Should be Zero.");
									return false;
								}
							}
							else
							{
								msh.MessageBox(MessageType.Imformation, "Please enter required fields in Body.");
								return false;
							}
						}
						else
						{
							msh.MessageBox(MessageType.Imformation, "Please enter required fields in Body or fix the errors in Body");
							return false;
						}
					}
					else
					{
						msh.MessageBox(MessageType.Imformation, "Please enter the required Fields in Header.");
						return false;
					}
				}
				else
				{
					msh.MessageBox(MessageType.Imformation, "Please enter the required Fields.");
					return false;
				}
			}
			else
			{
				msh.MessageBox(MessageType.Imformation, "Please enter the required Fields in Header.");
				return false;
			}
		}
		private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
		{
			DoBillsAdjustmentProcess();
		}

		/// <summary>
		/// Branch, party and currency must each have an Id above 0, checked in that order, and the
		/// first one missing shows its own prompt.
		/// </summary>
		private void DoBillsAdjustmentProcess()
		{
			if (_viewModel._headerData.Branch.Id > 0)
			{
				if (_viewModel._headerData.Party.Id > 0)
				{
					if (_viewModel._headerData.Currency.Id > 0)
					{
						var billsAdjInputsElWithMST = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, PendingType.SalesAgainstSalesInvoice, _viewModel._headerData.Currency, false);

						// The amount offered for adjustment is BalanceTotal plus Adjusted. For
						// example, a balance of 300 with 200 already adjusted offers 500. The
						// dialog also receives the current adjustment rows and the AutoAdjust
						// flag.
						BillsAdjustment uc = new BillsAdjustment((XElement)billsAdjInputsElWithMST, this._viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted, this.editMode, false,
							this._viewModel._billsAdjustmentsDataSource, true, Convert.ToInt32(MenuItemId.AccountingPOSNew));
						uc._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;
						uc.cwin.ShowDialog();
						if (!uc.cwin.OKClicked)
							return;
						// After OK, the AutoAdjust flag and the adjustment rows are copied back,
						// and the screen's bills-adjustment summary is recomputed.
						_viewModel._billsAdjustmentsHeaderData.AutoAdjust = uc._viewModel._headerData.AutoAdjust;
						this._viewModel._billsAdjustmentsDataSource = uc._viewModel._billsAdjustmentsDataSource;
						uc._viewModel.UpdateSummaryData();
						_viewModel.UpdateBillsAdjustmentsSummary();
					}
					else
						msh.MessageBox(MessageType.Imformation, "Please Select Currency.");
				}
				else
					msh.MessageBox(MessageType.Imformation, "Please Select Party.");
			}
			else
				msh.MessageBox(MessageType.Imformation, "Please Select Branch.");
		}
		#endregion

		#region MenuItem Events

		private void miNotepad_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// If the current cell's item is not an AccPOSNewBodyData, the cast yields null and
				// no narration dialog opens.
				var row = dgBody.CurrentCell.Item as AccPOSNewBodyData;
				NotepadCallingProcess(row);
			}
			catch (Exception ex)
			{
				msh.MessageBox(MessageType.Error, ex.Message);
			}
		}

		public void NotePadCallingforKeyUp(object sender)
		{
			try
			{
				// The key-up path takes the row from the TextBox's DataContext instead of from the
				// grid's current cell.
				var textBox = sender as TextBox;
				if (textBox != null)
				{
					var data = textBox.DataContext as AccPOSNewBodyData;
					NotepadCallingProcess(data);
				}
			}
			catch (Exception ex)
			{
				msh.MessageBox(MessageType.Error, ex.Message);
			}
		}
		private void NotepadCallingProcess(AccPOSNewBodyData data)
		{
			try
			{
				if (data != null)
				{
					var narrationUC = new NarrationShortCutKeyForBodyUC(data.Narration1, "Narration");
					// OKClicked is read right after the control is constructed, and Narration1 is
					// copied back to the row only when it is true.
					if (narrationUC.win.OKClicked)
					{
						data.Narration1 = narrationUC._narrationData.Narration1;
					}
				}
			}
			catch (Exception ex)
			{
				msh.MessageBox(MessageType.Error, ex.Message);
			}
		}

		private void btnAdd_Click(object sender, RoutedEventArgs e)
		{
			AddingProductsDataToBody(true);
		}

		#endregion

	}
}
