/*
 * Validates and saves purchase returns that are imported or edited on this control, and saves a
 * return after generating an e-way bill for it. On the import path, ImportValidation checks the
 * header, the body rows and duplicate products. ImportSaveProcess then trims the trailing grid
 * rows, groups body rows into vouchers and passes each group to SavingTransactionsProcess, which
 * builds the "Trans" XML through GetXElementForSave and calls the insert procedure. Edits go
 * through TransUpdateProcess and UpdateMechanism. The e-way bill path fills the e-invoice header
 * fields and inserts the voucher only after the bill request succeeds. All paths share the view
 * model's data sources, voucherNo, _voucherSeries and _fmData, and these carry the last saved
 * voucher number between calls.
 */
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Masters;
using RalbeFen.Reports;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
	public partial class PurchaseReturnsUC : UserControl, ITransaction, ITransEInv, IComponentConnector, IStyleConnector
	{
		/// <summary>
		/// Checks stock for the serials of barcoded rows and returns false when any serial is
		/// missing or short. It makes two passes over the body: the first collects every serial
		/// into one XML request, and the second matches each serial against the database reply.
		/// </summary>
		private bool OnSaveBarcodeValidationForMultipleBarcodes()
		{
			long autoEnableSerialNo;
			List<CheckBarcodeExistsData> list = new List<CheckBarcodeExistsData>();
			// The root gets one BarcodeData child for every RMA serial of every qualifying row, so
			// one database call covers the whole body.
			XElement xElement = new XElement("Barcode");
			foreach (PurchaseVouchersBodyData bodyDataSource in _viewModel._bodyDataSource)
			{
				autoEnableSerialNo = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyDataSource.Product.Id).IsSerialNoProduct;
				// A row qualifies only when it has LineInfo, its product's serial setting passes
				// ValidationForAllBarcodeTypes, and it has at least one RMA entry. The second pass
				// uses the same test, so both passes visit the same serials.
				if (!string.IsNullOrEmpty(bodyDataSource.LineInfo) && _viewModel.bvh.ValidationForAllBarcodeTypes(autoEnableSerialNo) && bodyDataSource.RMADataSource != null && bodyDataSource.RMADataSource.Count > 0)
				{
					foreach (RMAData rMADatum in bodyDataSource.RMADataSource)
					{
						XElement xpurRetElement = new XElement("BarcodeData", new object[] {
							new XAttribute("Barcode", rMADatum.SerialNo),
							new XAttribute("ColorId", bodyDataSource.Color.Id),
							new XAttribute("SizeId", bodyDataSource.Size.Id),
							new XAttribute("PRate", bodyDataSource.PRate),
							new XAttribute("SalesRate", bodyDataSource.SalesRate),
							new XAttribute("MRP", bodyDataSource.MRP),
							new XAttribute("MarginRate", bodyDataSource.MarginPercentage),
							new XAttribute("SDiscRate", bodyDataSource.SaleDiscPercentage),
							new XAttribute("BinId", _viewModel._headerData.StorageBin.Id),
							new XAttribute("ExpiryDate", bodyDataSource.ExpiryDateAsyyyyMMdd),
							new XAttribute("StyleNo", bodyDataSource.StyleNo),
							new XAttribute("ProductId", bodyDataSource.Product.Id)
						});
						xElement.Add(xpurRetElement);
					}
				}
			}
			// If no row qualified, there is nothing to check and the method returns true without
			// calling the database.
			if (xElement.HasElements)
			{
				// The reply is parsed as XML whose child elements carry the request attributes
				// plus an available Qty.
				string xresult = dch.GetResultFromDataBase(SPName.CheckBarcodeExistsForPurchaseReturns.ToString(), xElement, TransType.ProfitAndLossAccount.ToString());
				if (!string.IsNullOrEmpty(xresult))
				{
					XElement xResultPurchaseReturnsElement = XElement.Parse(xresult);
					// An empty reply, or a reply with no child elements, means no serial was found
					// at all. In that case the save is blocked with a single message instead of
					// the per-row window.
					if (xResultPurchaseReturnsElement != null && xResultPurchaseReturnsElement.HasElements)
					{
						using (IEnumerator<PurchaseVouchersBodyData> enumerator = _viewModel._bodyDataSource.GetEnumerator())
						{
							while (enumerator.MoveNext())
							{
								PurchaseVouchersBodyData current = enumerator.Current;
								autoEnableSerialNo = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(current.Product.Id).IsSerialNoProduct;
								if (!string.IsNullOrEmpty(current.LineInfo) && _viewModel.bvh.ValidationForAllBarcodeTypes(autoEnableSerialNo) && current.RMADataSource != null && current.RMADataSource.Count > 0)
								{
									using (IEnumerator<RMAData> enumerator1 = current.RMADataSource.GetEnumerator())
									{
										while (enumerator1.MoveNext())
										{
											RMAData rMAData = enumerator1.Current;
											List<XElement> listElement = new List<XElement>();
											// Under the SM, garments or footwear options, a stock
											// entry must also match purchase rate, sales rate, MRP
											// and expiry date. Otherwise it only has to match
											// barcode, product, colour, size and bin. The barcode
											// match ignores case in both modes.
											if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
											{
												listElement = xResultPurchaseReturnsElement.Elements().Where((XElement x) => {
													if (x.Attribute("Barcode").Value.ToLower().Equals(rMAData.SerialNo.ToLower()) && x.Attribute("ProductId").Value.Equals(current.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(current.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(current.Size.Id.ToString()) && x.Attribute("BinId").Value.Equals(_viewModel._headerData.StorageBin.Id.ToString()) && Convert.ToDecimal(x.Attribute("PRate").Value).Equals(current.PRate) && Convert.ToDecimal(x.Attribute("SalesRate").Value).Equals(current.SalesRate) && Convert.ToDecimal(x.Attribute("MRP").Value).Equals(current.MRP))
													{
														return Convert.ToDateTime(x.Attribute("ExpiryDate").Value).Date.Equals(current.ExpiryDate.Date);
													}
													else
													{
														return false;
													}
												}).ToList();
											}
											else
											{
												listElement = xResultPurchaseReturnsElement.Elements().Where((XElement x) => {
													if (!(x.Attribute("Barcode").Value.ToLower().Equals(rMAData.SerialNo.ToLower()) && x.Attribute("ProductId").Value.Equals(current.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(current.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(current.Size.Id.ToString())))
													{
														return false;
													}
													else
													{
														return x.Attribute("BinId").Value.Equals(_viewModel._headerData.StorageBin.Id.ToString());
													}
												}).ToList();
											}
											// The matched Qty values are summed for each serial.
											// For a unique row a total of 1 or more is enough. For
											// any other row the total must reach the row Qty. For
											// example, a row with Qty 5 whose matches hold 2 and 2
											// gets a shortage record with AvailQty 4.
											if (listElement != null && listElement.Count > 0)
											{
												if (current.IsUnique.Equals(1))
												{
													// A unique row with enough stock skips to the next
													// serial without adding a record.
													if (listElement.Sum<XElement>((XElement x) => Convert.ToDecimal(x.Attribute("Qty").Value)) >= Decimal.One)
													{
														continue;
													}
													CheckBarcodeExistsData checkBarcodeExistsData = new CheckBarcodeExistsData()
													{
														Product = current.Product.Name,
														Barcode = current.LineInfo,
														Qty = current.Qty,
														AvailQty = listElement.Sum<XElement>((XElement x) => Convert.ToDecimal(x.Attribute("Qty").Value))
													};
													list.Add(checkBarcodeExistsData);
												}
												else if (listElement.Sum<XElement>((XElement x) => Convert.ToDecimal(x.Attribute("Qty").Value)) < current.Qty)
												{
													CheckBarcodeExistsData checkBarcodeExistsData1 = new CheckBarcodeExistsData()
													{
														Product = current.Product.Name,
														Barcode = current.LineInfo,
														Qty = current.Qty,
														AvailQty = listElement.Sum<XElement>((XElement x) => Convert.ToDecimal(x.Attribute("Qty").Value))
													};
													list.Add(checkBarcodeExistsData1);
												}
											}
											else
											{
												// When no stock entry matches the serial, the record
												// is added with only product, barcode and Qty, and
												// AvailQty is left unset.
												CheckBarcodeExistsData checkBarcodeExistsData2 = new CheckBarcodeExistsData()
												{
													Product = current.Product.Name,
													Barcode = current.LineInfo,
													Qty = current.Qty
												};
												list.Add(checkBarcodeExistsData2);
											}
										}
									}
								}
							}
						}
					}
					else
					{
						msh.MessageBox(MessageType.Error, "Given all barcodes are sold or qty exceeded.");
						return false;
					}
				}
				else
				{
					msh.MessageBox(MessageType.Error, "Given all barcodes are sold or qty exceeded.");
					return false;
				}
			}
			else
			{
				return true;
			}
			// All shortages are collected first and shown together in one barcode validation
			// window, and any entry in that window blocks the save.
			if (list.Count > 0)
			{
				ch.BarcodeValidationWindow(list);
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Runs the checks in order (header, body, then duplicate products) and stops at the first
		/// failure. Only header and duplicate failures show a message here, because
		/// ImportBodyValidation shows its own.
		/// </summary>
		private bool ImportValidation()
		{
			if (ImportHeaderValidation())
			{
				if (ImportBodyValidation())
				{
					if (_viewModel.DoNotAllowDuplicateProducts())
					{
						return true;
					}
					else
					{
						msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else
			{
				msh.MessageBox(MessageType.Information, "Please enter required fields in Header.");
				return false;
			}
		}

		/// <summary>
		/// Checks every body row except the last, which is the same row ImportSaveProcess removes
		/// before saving. A count of 1 or less therefore means there is no real row.
		/// </summary>
		private bool ImportBodyValidation()
		{
			long autoEnableSerialNo;
			bool flag = false;
			if (_viewModel._bodyDataSource.Count <= 1)
			{
				msh.MessageBox(MessageType.Information, "Please enter at least one row in body.");
				return false;
			}
			else
			{
				int count = 0;
				foreach (PurchaseVouchersBodyData bodyDataSource in _viewModel._bodyDataSource)
				{
					// The counter is 1-based, so the row where count reaches the collection size
					// is the last row, and it is skipped.
					count = count + 1;
					if (count >= _viewModel._bodyDataSource.Count)
					{
						continue;
					}
					// Each row needs a party, a product and a contra account with positive ids,
					// and a quantity above zero.
					if (bodyDataSource.Party.Id <= 0L || bodyDataSource.Product.Id <= 0L || bodyDataSource.ContraAccount.Id <= 0L || !(bodyDataSource.Qty > Decimal.Zero))
					{
						msh.MessageBox(MessageType.Information, "Please enter required fields in body.");
						return false;
					}
					else
					{
						autoEnableSerialNo = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodyDataSource.Product.Id).IsSerialNoProduct;
						if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(autoEnableSerialNo))
						{
							// For serial or manual barcode types on a unique row, the number of
							// RMA entries must equal Qty. For example, Qty 3 needs three entries.
							// Every other barcoded row must carry exactly one RMA entry.
							if (!_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(autoEnableSerialNo) || !bodyDataSource.IsUnique.Equals(1))
							{
								if (bodyDataSource.RMADataSource.Count == 1)
								{
									flag = true;
								}
								else
								{
									msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
									return false;
								}
							}
							else if (bodyDataSource.Qty == bodyDataSource.RMADataSource.Count)
							{
								flag = true;
							}
							else
							{
								msh.MessageBox(MessageType.Information, "Please enter the required fields in Body or fixe the errors in Body");
								return false;
							}
						}
						// Any row that passes sets the flag. With two or more rows the first row
						// is always checked, so reaching the end returns true.
						flag = true;
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// Requires a branch object plus positive ids for the branch, location and storage bin.
		/// </summary>
		private bool ImportHeaderValidation()
		{
			if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0L && _viewModel._headerData.Location.Id > 0L && _viewModel._headerData.StorageBin.Id > 0L)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Saves imported rows as one voucher for each distinct combination of date, party, ref
		/// bill no, remarks, voucher type, ref bill date and executive. The method stops at the
		/// first group that fails to save.
		/// </summary>
		private bool ImportSaveProcess(bool printMode)
		{
			bool flag = false;
			// The last body row is always removed, but the charges and payments rows are removed
			// only when more than one row exists.
			_viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
			if (_viewModel._chargesDeductionDataSource.Count > 1)
			{
				_viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
			}
			if (_viewModel._paymentsDataSource.Count > 1)
			{
				_viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
			}
			// Each group key is turned into a template row whose party, voucher type and executive
			// are reloaded from masters by id. These template rows are only used to select
			// matching body rows below.
			IEnumerable<PurchaseVouchersBodyData> purchaseVouchersBodyData = _viewModel._bodyDataSource.GroupBy((PurchaseVouchersBodyData t) => new { date = t.DateAsString, party = t.Party.Id, refBillNo = t.RefBillNo, remarks = t.Remarks, voucherType = t.VoucherType.Id, refBillDate = t.RefBillDateAsString, executive = t.Executive.Id }).Select((grp) => new PurchaseVouchersBodyData(_viewModel)
			{
				Date = Convert.ToDateTime(grp.Key.date),
				Party = lh.GetMasterDataFromDataBaseUsingMstId(grp.Key.party.ToString()),
				RefBillNo = grp.Key.refBillNo,
				Remarks = grp.Key.remarks,
				VoucherType = lh.GetCommonMstData(grp.Key.voucherType),
				RefBillDate = Convert.ToDateTime(grp.Key.refBillDate),
				Executive = lh.GetCommonMstData(grp.Key.executive)
			});
			List<PurchaseVouchersBodyData> list = purchaseVouchersBodyData.ToList<PurchaseVouchersBodyData>();
			if (list != null && list.Count > 0)
			{
				foreach (PurchaseVouchersBodyData purchaseVouchersBodyDatum in list)
				{
					// Dates are compared by day, and the other key fields are compared by value,
					// to collect the rows that make up one voucher.
					List<PurchaseVouchersBodyData> list1 = _viewModel._bodyDataSource.Where<PurchaseVouchersBodyData>((PurchaseVouchersBodyData x) => {
						if (x.Date.Date.Equals(Convert.ToDateTime(purchaseVouchersBodyDatum.Date).Date) && x.Party.Id.Equals(purchaseVouchersBodyDatum.Party.Id) && x.RefBillNo.Equals(purchaseVouchersBodyDatum.RefBillNo) && x.Remarks.Equals(purchaseVouchersBodyDatum.Remarks) && x.VoucherType.Id.Equals(purchaseVouchersBodyDatum.VoucherType.Id) && x.RefBillDate.Date.Equals(Convert.ToDateTime(purchaseVouchersBodyDatum.RefBillDate).Date))
						{
							return x.Executive.Id.Equals(purchaseVouchersBodyDatum.Executive.Id);
						}
						else
						{
							return false;
						}
					}).ToList<PurchaseVouchersBodyData>();
					if (list1 != null && list1.Count > 0)
					{
						flag = SavingTransactionsProcess(list1);
						if (!flag)
						{
							return false;
						}
					}
				}
				// Attachments are saved once, after all groups have been saved, and only when at
				// least one group existed.
				if (_viewModel._documentAttachmentsData != null)
				{
					(new ConfigHelperForTrans()).DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
				}
			}
			// The result reflects the last group saved. If there were no groups, the method
			// returns false.
			return flag;
		}

		/// <summary>
		/// Saves one voucher group. It reserves the next transaction id for the branch, builds the
		/// XML and calls the insert procedure, which returns the new voucher number as text.
		/// </summary>
		private bool SavingTransactionsProcess(List<PurchaseVouchersBodyData> filterList)
		{
			bool flag = false;
			if (validationForImporting(filterList))
			{
				_viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
				// The new transaction id is the branch's current id plus one.
				_viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1L;
				XElement xmlForTransEle = GetXElementForSave(filterList);
				string str = dch.GetResultFromDataBase(SPName.InsertIntoPurchaseReturns.ToString(), xmlForTransEle, TransType.CreditNoteAndDebitNote.ToString());
				// The parsed number is written into the shared voucherNo field. The last-voucher
				// fields change only when the number is positive, and a parse failure shows an
				// error message.
				flag = int.TryParse(str, out voucherNo);
				if (flag && voucherNo > 0)
				{
					_viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
					_fmData.LastVoucherSeries = _voucherSeries;
					_fmData.LastVoucherNo = voucherNo;
				}
				else if (!flag)
				{
					msh.MessageBox(MessageType.Error, "Please check the entered values.");
				}
			}
			return flag;
		}

		/// <summary>
		/// The barcode stock check runs only when the header's NegativeStock flag is set. Otherwise
		/// every group passes.
		/// </summary>
		private bool validationForImporting(List<PurchaseVouchersBodyData> filterList)
		{
			if (!_viewModel._headerData.NegativeStock)
			{
				return true;
			}
			else if (OnSaveBarcodeValidation(filterList))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Builds the "Trans" element for one group. Date, party, executive, voucher type and
		/// RefBillNo are read from filterList[0], so the list must not be empty.
		/// </summary>
		private XElement GetXElementForSave(List<PurchaseVouchersBodyData> filterList)
		{
			XElement xEle = new XElement("Trans");
			if (!editMode)
			{
				_viewModel._headerData.TransactedUser = LoginUserSession._userName;
			}
			// The voucher series is recalculated for each group from its date and masters, plus
			// the header's branch, contra account and manual setting. The current series is passed
			// in as well.
			_voucherSeries = (new VoucherHelper()).GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
			XElement voucherDataXElement = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
			XElement xele = _viewModel.GetHeaderDataXElementForImportSave(filterList[0]);
			XElement xele1 = _viewModel.GetAcceptedRejectedInfoDataXElementForImportSave(filterList);
			XElement xele2 = _viewModel.GetProductsDataXElementRowWiseForImportSave(filterList);
			XElement xele3 = _viewModel.GetPendingBalanceDataXElementPurchaseReturnsForImport(filterList);
			XElement xele4 = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
			// Charges and payments are assigned to a voucher by matching the group's RefBillNo.
			List<ChargesDeductionData> list = _viewModel._chargesDeductionDataSource.Where<ChargesDeductionData>((ChargesDeductionData x) => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList<ChargesDeductionData>();
			List<PaymentsData> list1 = _viewModel._paymentsDataSource.Where<PaymentsData>((PaymentsData x) => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList<PaymentsData>();
			XElement xele5 = _viewModel.GetLedgerDataXElementRowWiseForPurchaseReturnsForImport(filterList, list, list1);
			XElement xele6 = _viewModel.GetStockLedgerDataXElementRowWiseForOutputForImport(filterList);
			XElement xele7 = _viewModel.GetStockValuationDataXElementRowWiseForOutputForImport(filterList);
			XElement xele8 = _viewModel.GetSummaryDataXElementForImportSave(filterList);
			XElement xele9 = _viewModel.GetBillsAdjustmentDataXElement();
			XElement xele10 = _viewModel.GetBodyTaxAccountsDataXElementForImportSave(filterList);
			if (!editMode)
			{
				// New vouchers add the voucher data element first, followed by the
				// accepted/rejected info ahead of the header. Edits leave out the voucher element
				// and start with the header.
				xEle.Add(new object[] { voucherDataXElement, xele1, xele, xele2, xele3, xele4, list, list1, xele5, xele6, xele7, xele8, xele9, xele10 });
			}
			else
			{
				xEle.Add(new object[] { xele, xele1, xele2, xele3, xele4, list, list1, xele5, xele6, xele7, xele8, xele9, xele10 });
			}
			// When RMA is enabled, one barcode element is appended. The multi-barcode builder is
			// used when either row-wise barcode option is on, and the other builder is used
			// otherwise.
			if (LoginUserOptions.EnableRMA)
			{
				if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
				{
					XElement xele11 = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(filterList);
					xEle.Add(xele11);
				}
				else
				{
					XElement xele12 = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseImportSave(filterList);
					xEle.Add(xele12);
				}
			}
			return xEle;
		}

		/// <summary>
		/// Commits the pending grid row edit first, so that its values are included. The boolean
		/// result of the update becomes 1 or 0.
		/// </summary>
		private int TransUpdateProcess(bool printMode)
		{
			dgBodyRowEditEndingProcess(dgBody, null);
			int transResult = Convert.ToInt32(UpdateMechanism(printMode));
			if (transResult > 0)
			{
				SetColorToTheLastVoucherNo();
				RefreshTransaction();
			}
			return transResult;
		}

		/// <summary>
		/// Sends the edited voucher to the update procedure. An empty result string counts as
		/// success.
		/// </summary>
		private bool UpdateMechanism(bool printMode)
		{
			bool result = false;
			if (ValidTransaction())
			{
				// The edited series and number are registered before the XML is built.
				ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.UpdVoucherNoInPurchaseReturns.ToString());
				XElement transXmlEle = GetXElementForSave();
				string resultStr = dch.GetResultFromDataBase(SPName.UpdatePurchaseReturns.ToString(), transXmlEle, TransType.PurchaseReturns.ToString());
				if (string.IsNullOrEmpty(resultStr))
				{
					// In print mode, the shared series and number are switched back to the edited
					// voucher, so later reads of these fields see that voucher.
					if (printMode)
					{
						_voucherSeries = editedVoucherSeries;
						voucherNo = editedVoucherNo;
					}
					// The BRS details are removed while _transId still holds the edited id, and
					// only then is the id reset to 0.
					ch.RemoveBRSTransactionDetails(_viewModel._transId);
					result = true;
					_viewModel._transId = 0L;
					msh.MessageBox(MessageType.Information, string.Concat("Transaction '", vsnd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo), "' updated successfully."));
					if (sendSMS)
					{
						(new SMSHelper()).SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds LastVNo from the series and number stored in _fmData and passes it to the
		/// voucher display.
		/// </summary>
		private void SetColorToTheLastVoucherNo()
		{
			_viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
			vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
		}

		/// <summary>
		/// Runs the e-way bill save only for a new, non-imported transaction. In edit mode, or when
		/// Import is not 0, it returns 0 and leaves the form unchanged.
		/// </summary>
		private async Task<int> SaveTransactionProcessForEWayBill()
		{
			_viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
			int lastVoucherNoResult = 0;
			if (!editMode)
			{
				dgBodyRowEditEndingProcess(dgBody, null);
				if (_viewModel._headerData.Import == 0)
				{
					bool resultbool = await SaveMechanismForEWayBill();
					lastVoucherNoResult = Convert.ToInt32(resultbool);
				}
			}
			// After a successful save, the form is cleared and reset to a fresh entry, which
			// includes turning off edit mode.
			if (lastVoucherNoResult > 0)
			{
				ClearingTheTransactionValues();
				SetConfigurationDefaultValues();
				_viewModel.UpdateFooterData();
				_viewModel.UpdateSummaryValues();
				_viewModel._transId = 0L;
				editMode = false;
			}
			return lastVoucherNoResult;
		}

		/// <summary>
		/// Runs several checks in turn: transaction, e-invoice, buyer and seller, then barcode
		/// stock. It then builds the save XML, requests the e-way bill and inserts the voucher only
		/// when that request succeeds.
		/// </summary>
		private async Task<bool> SaveMechanismForEWayBill()
		{
			bool saveResult = false;
			if (ValidTransaction() && ValidationForEInvoice())
			{
				CompanyData compData = new CompanyDetailsHelper().GetCompanyDetails();
				if (ValidationForEInvoiceBuyerAndSellerDetails(compData))
				{
					if (OnSaveBarcodeValidation())
					{
						_viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1L;
						XElement xEle = GetXElementForSave();
						// The voucher number is read from the VN attribute of the first child
						// under Voucher. This gives the e-way bill document number before the
						// database assigns the final number.
						foreach (XElement current in xEle.Elements("Voucher").Elements())
						{
							voucherNo = Convert.ToInt32(current.Attribute("VN").Value);
							break;
						}
						_viewModel._headerData.EInvCategory = "B2B";
						_viewModel._headerData.EInvRegRev = "N";
						_viewModel._headerData.EInvDocType = "OTH";
						_viewModel._headerData.EInvIGSTOnINTRA = "N";
						// IGST-on-intra defaults to "N", but it takes the first character of the
						// tax class description when a tax class with a description is set.
						if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0L && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
						{
							_viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
						}
						// The document number joins series and number with a hyphen, so series PR
						// and number 15 give "PR-15". The date always uses day/month/year with the
						// invariant culture.
						_viewModel._headerData.EInvDocNo = _voucherSeries + "-" + voucherNo.ToString();
						_viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
						EWBGenerationHelper einvoiceGenHelper = new EWBGenerationHelper();
						bool resultIRN = await einvoiceGenHelper.GenerateEWBForPR(compData, _viewModel, "PurRet");
						if (resultIRN)
						{
							// The insert uses the XML built before the e-invoice fields were set.
							// A failed e-way bill request stores nothing.
							string result = dch.GetResultFromDataBase(SPName.InsertIntoPurchaseReturns.ToString(), xEle, TransType.CreditNoteAndDebitNote.ToString());
							// voucherNo is overwritten with the number returned by the insert
							// procedure.
							saveResult = int.TryParse(result, out voucherNo);
							if (saveResult && voucherNo > 0)
							{
								_viewModel._headerData.LastVNo = vsnd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
								msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
								TransAuthHelper transAuthHelper = new TransAuthHelper();
								int menuItemId = _fmData.MenuItemId;
								long entryId = _viewModel._transId;
								decimal billValue = _viewModel._footerData.BillValue;
								decimal qty = _viewModel._footerData.Qty;
								// The authorization status is recorded against the new transaction
								// id with the footer's bill value and quantity.
								transAuthHelper.SetAuthorizationStatus(menuItemId, entryId, billValue, qty);
								vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
								_fmData.LastVoucherSeries = _voucherSeries;
								_fmData.LastVoucherNo = voucherNo;
								if (sendSMS)
								{
									(new SMSHelper()).SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
								}
							}
							else if (!saveResult)
							{
								msh.MessageBox(MessageType.Error, "Please check the entered values.");
							}
						}
					}
				}
			}
			return saveResult;
		}
	}
}
