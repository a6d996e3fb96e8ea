/*
 * Holds one point-of-sale bill in memory, checks it before saving, turns it into XML sections for
 * storage, and rebuilds it from saved XML when a voucher is edited or copied. The header, summary,
 * body rows, exchange rows, charges and coupons sit in shared public fields, and the header, the
 * summary and the body rows built here each get a reference back to this view model. The Update
 * methods total the rows into the summary, the validation methods decide whether a save may go
 * ahead, and each Get...XElement writer emits one section stamped with _menuItemId and _transId.
 * GetProductsDataXElementRowWise renumbers the body rows, and the barcode writers read those
 * numbers after it runs. FillValuesOfTheTransactionForTheEditedVoucherNo sends each saved section
 * by name to a private filling method, and those methods read back the reused column names that
 * the writers use.
 */
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using CardWindowData = PrivoLia.SMCardWindowData;

namespace PrivoLia
{
	/// <summary>
	/// Every piece of bill state is a public field rather than a property, so other screen code
	/// reads and writes these objects directly. Methods here never take the bill as an argument;
	/// they all work on this shared state.
	/// </summary>
	public class AdvancedPOSViewModel
	{
		#region Data Sources

		/// <summary>
		/// Header masters such as branch, location, bin, party and the posting accounts. Almost
		/// every writer reads them, and the writers dereference their Id values without null
		/// checks, so each one must hold an object before any XML is built.
		/// </summary>
		public AdvancedPOSHeaderData _headerData;
		/// <summary>
		/// Totals and collection amounts. Body totals come from UpdateSummaryData. Cash, card,
		/// coupons and similar amounts are set on screen or by CollectionValuesFillingProcess when
		/// a voucher is reloaded.
		/// </summary>
		public AdvancedPOSSummaryData _summaryData;
		/// <summary>
		/// The sold rows in display order. That order sets RNo in the product, ledger, stock and
		/// tax-account writers, so reordering the collection renumbers every section. It is
		/// observable, so Clear and Add during a reload show up at once in any bound view.
		/// </summary>
		public ObservableCollection<AdvancedPOSBodyData> _bodyDataSource;
		/// <summary>
		/// Its Points and AmountValue fields set the loyalty earning ratio used by
		/// GetLoyalityPointsXElement.
		/// </summary>
		public LoyalityPointsData _loyalityPointsDefData;
		/// <summary>
		/// Coupon rows. GetCouponsDataXElement treats the last entry as the blank entry row and
		/// never writes it.
		/// </summary>
		public List<CouponsWindowData> _couponsDataSource;
		public List<CardWindowData> _cardsDataSource;
		/// <summary>
		/// Resolves saved id strings back into master objects during a reload, through
		/// GetMasterDataFromDataBaseUsingMstId or GetCommonMstData.
		/// </summary>
		ListHelper lh;
		MasterPropertiesHelper _mph;

		/// <summary>
		/// Charge and deduction rows. The last one is always a blank entry row, which the ledger
		/// and charges writers skip.
		/// </summary>
		public ObservableCollection<PrivoLia.TransactionsModel.ChargesDeductionData> _chargesDeductionDataSource;
		/// <summary>
		/// Returned items taken back against this bill. UpdateExchangeSummaryData sums their
		/// FinalNet into ExchangeAmount, and the ledger, stock and barcode writers post them in the
		/// reverse direction from sales.
		/// </summary>
		public ObservableCollection<AccountingExchangeData> _exchangebodyDataSource;

		#endregion Data Sources

		/// <summary>
		/// Zero for a new bill. HeaderFillingValues sets it to the saved id in edit mode and back
		/// to zero when copying. Every writer stamps it on its element.
		/// </summary>
		public long _transId = 0;
		/// <summary>
		/// Incremented by each GetPendingBalanceDataXElement call that writes a pending row, so it
		/// counts up across calls on the same instance.
		/// </summary>
		public long _pendingId = 0;
		/// <summary>
		/// The menu that opened this screen. It is written into every element, and
		/// HeaderFillingValues and BodyFillingValues use it to choose how delivery-note columns are
		/// read back.
		/// </summary>
		public int _menuItemId = 0;
		public bool _newCard = false;

		public PrivoLia.CommonMstData _configurationParty = new PrivoLia.CommonMstData();

		/// <summary>
		/// Round-off types that ChargesDeductionsCollectionFillingProcess searches by Id. If the
		/// list is empty, a reload leaves RoundoffType as it was.
		/// </summary>
		public List<PrivoLia.MstType> roundoffTypeList = new List<PrivoLia.MstType>();

		/// <summary>
		/// The credit voucher pending id found in a reloaded PendingSetoff section. It stays zero
		/// for a new bill.
		/// </summary>
		public long _cvEditedPendingId = 0;

		#region Constructor

		/// <summary>
		/// The header must be created before SetRoundoffAccountByLoginUserSession runs at the end,
		/// because that method writes into _headerData. At that point SalesAccount is whatever a
		/// fresh header holds, so the round-off account is resolved again before posting.
		/// </summary>
		public AdvancedPOSViewModel(int menuItemId)
		{
			lh = new ListHelper();
			_mph = new MasterPropertiesHelper();

			// Stored before the header and summary objects are built, because they receive this
			// instance and may read it.
			_menuItemId = menuItemId;

			// The header is built with a reference back to this view model, so it can reach the
			// summary and rows.
			_headerData = new AdvancedPOSHeaderData(this);
			_loyalityPointsDefData = new LoyalityPointsData();
			_chargesDeductionDataSource = new ObservableCollection<PrivoLia.TransactionsModel.ChargesDeductionData>();
			_exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>();

			// The body collection is created before the summary object, which also receives this
			// instance.
			_bodyDataSource = new ObservableCollection<AdvancedPOSBodyData>();
			_summaryData = new AdvancedPOSSummaryData(this);

			_couponsDataSource = new List<CouponsWindowData>();
			_cardsDataSource = new List<CardWindowData>();

			// The round-off account is resolved from the login session's general settings as the
			// last step, once _headerData exists.
			SetRoundoffAccountByLoginUserSession();
		}

		/// <summary>
		/// Called from the constructor and again in GetLedgerDataXElementRowWise just before the
		/// round-off line is posted. Each call overwrites _headerData.RoundoffAccount.
		/// </summary>
		public void SetRoundoffAccountByLoginUserSession()
		{
			// Read from the login session without a null check, so general settings must already
			// be loaded when a view model is created.
			PrivoLia.GeneralSettingsRoundoffSettingsData d = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
			// When DoNotPostToSaleAccount is 1, round-off posts to its own configured account.
			// Otherwise round-off is booked to the sales account. The value read at call time
			// wins, so a later change to SalesAccount is picked up only on the next call.
			if(d.DoNotPostToSaleAccount == 1)
			{
				// The account configured for round-off replaces whatever round-off account the
				// header held.
				_headerData.RoundoffAccount = d.SalesRoundoffAccount.BaseData;
			}
			else
			{
				// The header's current sales account is used, so when SalesAccount is null the
				// round-off account becomes null as well.
				_headerData.RoundoffAccount = _headerData.SalesAccount;
			}
		}

		#endregion Constructor

		//Transaction Validation
		public bool TransactionValidForSave()
		{
			// The null checks must come first, because the Id comparisons below would throw on a
			// null master. Eight header fields are required, and every master must have a positive
			// Id.
			if(!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null
				&& _headerData.Party != null && _headerData.SalesAccount != null && _headerData.CashAccount != null && _headerData.CardAccount != null)
			{
				// An Id of zero or less counts as not chosen. For example, a Party with Id 0 makes
				// the bill fail even though the Party object exists.
				if(_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0
				   && _headerData.Party.Id > 0 && _headerData.SalesAccount.Id > 0 && _headerData.CashAccount.Id > 0 && _headerData.CardAccount.Id > 0)
				{
					// Reached only when all eight fields are present and all seven masters have
					// positive Ids.
					return true;
				}
			}
			// A missing date, any null master or any nonpositive Id falls through to here.
			return false;
		}

		/// <summary>
		/// Only Product.Id and Qty are checked; rate, amounts and accounts are not. Each row's
		/// Product is dereferenced, so every row needs a product object.
		/// </summary>
		public bool BodyValidation()
		{
			// Starts false, so a body with no rows fails validation.
			bool _saveFlag = false;

			// An empty body returns false. The first row with no product or with a nonpositive
			// quantity also fails the whole check immediately.
			if(_bodyDataSource.Count > 0)
			{
				foreach(AdvancedPOSBodyData _dataRow in _bodyDataSource)
				{
					// For example, with rows of quantity 2 and quantity 0, the first row sets the
					// flag and the second returns false.
					if(_dataRow.Product.Id > 0 && _dataRow.Qty > 0)
					{
						_saveFlag = true;
					}
					else
					{
						return false;
					}
				}
			}
			// True only when there was at least one row and every row passed.
			return _saveFlag;
		}

		/// <summary>
		/// Refund and Charges do not enter this check; only the six collection amounts are compared
		/// against BillValue.
		/// </summary>
		public bool CollectionValidationForPOS()
		{
			// A credit bill (CreditBill nonzero) skips the payment check entirely. Otherwise cash,
			// card, exchange, credit voucher, loyalty redemption and coupons together must cover
			// BillValue. For example, 500 cash + 300 card + 200 exchange against a 1,000 bill
			// passes.
			if(_summaryData.CreditBill == 0)
			{
				// ExchangeAmount is the whole-unit figure set by UpdateExchangeSummaryData, or the
				// saved value restored on reload.
				if(_summaryData.Cash
					+ _summaryData.Card
					+ _summaryData.ExchangeAmount
					+ _summaryData.CreditVoucherAmount
					+ _summaryData.RedimValue
					+ _summaryData.CouponsAmount >= _summaryData.BillValue)
				{
					return true;
				}
				else
					return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Rebuilds every body total from scratch, so it is safe to call after any row change. An
		/// empty body gives zeros. Collection amounts, BillValue, charges and exchange totals are
		/// left alone.
		/// </summary>
		public void UpdateSummaryData()
		{
			// Qty here is summed in entry units, not base units. GetSummaryDataXElement writes
			// this same value to both Qty and QtyInBase.
			_summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
			_summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
			_summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
			_summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
			_summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
			_summaryData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
			// The summary field is named GMD while the row field is GrossMinusDisc.
			_summaryData.GMD = _bodyDataSource.Sum(x => x.GrossMinusDisc);
			_summaryData.GMDInCC = _bodyDataSource.Sum(x => x.GMDInCC);
			_summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
			_summaryData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);
			_summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
			_summaryData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
			_summaryData.CST = _bodyDataSource.Sum(x => x.CST);
			_summaryData.CSTInCC = _bodyDataSource.Sum(x => x.CSTInCC);
			// Net and NetInCC are summed row values. Bill-level discount, charges and round-off
			// are not applied here.
			_summaryData.Net = _bodyDataSource.Sum(x => x.Net);
			_summaryData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
		}

		/// <summary>
		/// FillValuesOfTheTransactionForTheEditedVoucherNo calls this right after reloading
		/// exchange rows. An empty exchange list gives 0.
		/// </summary>
		public void UpdateExchangeSummaryData()
		{
			// The exchange total is rounded to whole units, with halves rounded away from zero
			// (for example 1,249.5 becomes 1,250). This rounded figure is what counts toward
			// collection in CollectionValidationForPOS.
			_summaryData.ExchangeAmount = Math.Round(_exchangebodyDataSource.Sum(x => x.FinalNet), 0, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Sums every charges row, including the trailing blank entry row, which the writers skip.
		/// </summary>
		public void UpdateChargesDeductionsData()
		{
			// Charges and deductions are kept as separate totals and are never netted into one
			// figure here.
			_summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
			_summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
		}

		/// <summary>
		/// The product's barcode type is taken from a fresh MasterPropertiesHelper lookup by
		/// productId. The row's own IsSerialNoProduct is not consulted.
		/// </summary>
		public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
		{
			// Checked first, so no master lookup happens when barcode-wise rates are off.
			if(!TalleTor.Constants.LoginUserOptions.EnableBarcodeWiseRates)
			{
				return true;
			}
			else
			{
				// The lookup result is dereferenced without a null check, so productId must
				// resolve to a base-unit record.
				PrivoLia.MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
				// When barcode-wise rates are on, barcoded product types (non-serial, expiry,
				// batch) return false and all other types return true. When the option is off, the
				// result is always true.
				if(mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.NonSerial)
					|| mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.ExpiryProduct)
					|| mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.BatchProduct))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Returns the products that lack stock. An empty list means every inventory row is
		/// covered. The same list is produced whether warnings or blocking is on; this method does
		/// not tell the two apart.
		/// </summary>
		public List<TransactionsModel.NegativeBalancesData> DoNotAllowNegativeStockValidation()
		{
			// Created before the option check, so a disabled check returns an empty list rather
			// than null.
			List<TransactionsModel.NegativeBalancesData> neList = new List<TransactionsModel.NegativeBalancesData>();
			// The check runs only when either negative-stock option is on. Otherwise an empty list
			// is returned and the save is never blocked here.
			if(TalleTor.Constants.LoginUserOptions.EnableNegativeStockWarnings || TalleTor.Constants.LoginUserOptions.DoNotAllowNegativeStock)
			{
				// Header Branch, Location and StorageBin Ids are dereferenced for each row, so
				// they must be set before this runs.
				foreach(AdvancedPOSBodyData rowData in _bodyDataSource)
				{
					// Non-inventory rows skip both the balance lookup and the check.
					if(!rowData.IsNonInventory)
					{
						//Set Balance by Row Data
						decimal balance = rowData.GetBarcodeProductBalanceByBranchAndLocation(
							_headerData.Branch.Id,
							_headerData.Location.Id,
							_headerData.StorageBin.Id,
							rowData.Product);

						//Set Qty
						decimal issQty = 0, accQty = 0;
						// Under RMA, barcoded rows are checked one by one in entry units, against
						// their own PendingRaisedQty. This matches BodyFillingValues, which sets
						// PendingRaisedQty to Qty for these types.
						if(TalleTor.Constants.LoginUserOptions.EnableRMA &&
							(rowData.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.NonSerial)
								|| rowData.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.ExpiryProduct)
								|| rowData.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.BatchProduct)))
						{
							// accQty is the quantity requested on this row; issQty is what the
							// saved voucher already took for it.
							accQty = rowData.Qty;
							issQty = rowData.PendingRaisedQty;
						}
						else
						{
							// Outside RMA barcode handling, all rows for the same product are
							// pooled. Their base quantities are summed so that split lines are
							// checked against one balance. For example, two rows of 3 and 4
							// against a balance of 5 both report a shortfall.
							accQty = _bodyDataSource.Where(x => x.Product.Id.Equals(rowData.Product.Id)).Sum(x => x.QtyInBase);
							issQty = _bodyDataSource.Where(x => x.Product.Id.Equals(rowData.Product.Id)).Sum(x => x.PendingRaisedQty);
						}
						// Stores the raw balance on the row before any add-back.
						rowData.Balance = balance;
						// When the bin being edited is the voucher's own bin, the quantity this
						// voucher already took is added back. That way, re-saving unchanged
						// quantities does not count against stock twice.
						if(_headerData.StorageBin != null)
						{
							// EditBinId is compared with the current bin, so moving the bill to
							// another bin stops the saved quantity from being added back.
							if(_headerData.StorageBin.Id == _headerData.EditBinId)
							{
								// The row shows the balance including its own previously saved
								// quantity.
								rowData.Balance += rowData.PendingRaisedQty;
								// For example, a balance of 2 with 5 already issued by this
								// voucher gives 7, so a pooled request of 7 passes.
								balance = balance + issQty;
							}
						}
						// A negative balance is reported even when the requested quantity is zero
						// or less.
						if(!rowData.IsNonInventory && (balance < 0 || balance < accQty))
						{
							// Each product name is reported once, however many rows fall short.
							if(neList != null && neList.Where(x => x.Product.Equals(rowData.Product.Name)).Count() == 0)
							{
								// The report carries the product's name and description; row
								// numbers and quantities are not included.
								TransactionsModel.NegativeBalancesData nega = new TransactionsModel.NegativeBalancesData
								{
									Product = rowData.Product.Name,
									Description = rowData.Product.Description
								};
								neList.Add(nega);
							}
						}
					}
				}
			}
			// Product names appear in the order their first short row was met.
			return neList;
		}

		/// <summary>
		/// Returns false when any product appears on more than one row, and marks the repeated
		/// rows. When the option is off, true is returned and rows are neither renumbered nor
		/// marked.
		/// </summary>
		public Boolean DoNotAllowDuplicateProductsInSales()
		{
			bool _saveFlag = true;
			// Rows are renumbered from 1 as they are scanned. The first occurrence of a product
			// stays clean, and later occurrences are flagged with a tooltip naming the first row's
			// number. Any duplicate makes the result false.
			if(TalleTor.Constants.LoginUserOptions.DoNotAllowDuplicateProductInSales)
			{
				// Row numbers restart at 1 on every call, so they always follow the current
				// display order.
				int RowNo = 0;
				foreach(AdvancedPOSBodyData rowData in _bodyDataSource)
				{
					RowNo = RowNo + 1;
					// This RNo is rewritten later by GetProductsDataXElementRowWise using the same
					// order.
					rowData.RNo = RowNo;
					// Later rows are compared against RNo values that may not yet be set in this
					// pass. A duplicate's tooltip relies on prodList[0] having been numbered
					// earlier in the loop.
					List<AdvancedPOSBodyData> prodList = _bodyDataSource
						.Where(x => x.Product.Id.Equals(rowData.Product.Id)).ToList();
					// prodList always includes rowData itself, so a count above 1 means at least
					// one other row has the same product Id.
					if(prodList != null && prodList.Count() > 1)
					{
						// Every occurrence of the product is visited each time one of them is
						// scanned. With three copies, the marks are rewritten three times and end
						// up the same.
						for(int i = 0; i < prodList.Count(); i++)
						{
							if(i == 0)
							{
								// The first occurrence in collection order stays unmarked, even if
								// an earlier pass had marked it.
								prodList[i].ErrorLabel = string.Empty;
								prodList[i].ToolTip = string.Empty;
							}
							else
							{
								// For example, with rows A, B, A, the third row gets "*" and a
								// tooltip naming row 1.
								prodList[i].ErrorLabel = "*";
								prodList[i].ToolTip = "This Product already given in rowNo " + prodList[0].RNo.ToString();
							}
						}
						// Stays false for the rest of the pass, so the loop still marks every
						// duplicate before returning.
						_saveFlag = false;
					}
					else
					{
						// A row that is no longer duplicated loses marks left by an earlier call.
						rowData.ErrorLabel = string.Empty;
						rowData.ToolTip = string.Empty;
					}
				}
				// Both branches return the flag, which is true unless a duplicate was found.
				return _saveFlag;
			}
			else
				return _saveFlag;
		}

		//Clearing the Values
		public void ClearingTheTransactionValues()
		{
			// Summary is cleared first, then header, then charges. The charges reset reads
			// _headerData.Date and TaxClass, which ClearingHeaderValues leaves unchanged, so the
			// new blank row takes the current date and tax class.
			ClearingSummaryValues();
			ClearingHeaderValues();
			ClearingChargesDeductionsValues();
			// CardChecked is reset here rather than in ClearingSummaryValues.
			_summaryData.CardChecked = false;
			// Body totals in the summary keep their old values until UpdateSummaryData runs over
			// the emptied body.
			_bodyDataSource.Clear();
			_exchangebodyDataSource.Clear();
			// Coupons are emptied with no blank entry row added, while CouponsDataSourceFilling
			// always appends one.
			_couponsDataSource.Clear();
		}

		/// <summary>
		/// Resets collection, loyalty, credit and bill-discount figures. Body totals, PendingId,
		/// RoundoffType and Inclusive are not touched.
		/// </summary>
		private void ClearingSummaryValues()
		{
			// Card is reset here, but the CardChecked flag is reset by the caller.
			_summaryData.Card = 0;
			_summaryData.Charges = 0;
			_summaryData.Deductions = 0;
			_summaryData.CreditVoucherAmount = 0;

			_summaryData.Roundoff = 0;
			_summaryData.AfterRoundoff = 0;
			_summaryData.BillValue = 0;
			_summaryData.Refund = 0;
			_summaryData.ExchangeAmount = 0;
			_summaryData.CreditBill = 0;
			_summaryData.CreditVoucherNo = string.Empty;
			_summaryData.Cash = 0;
			_summaryData.RedimLoyalityPoints = 0;
			_summaryData.AvailableLoyalityPoints = 0;
			_summaryData.RedimValue = 0;
			_summaryData.CouponsAmount = 0;

			// Bill-level discount settings are cleared as well, so the next bill starts with no
			// total-bill discount applied.
			_summaryData.ApplyTotalBillDisc = 0;
			_summaryData.TotalBillDisc = 0;
			_summaryData.BillDiscAfterNet = 0;
			_summaryData.BillDiscAfterNetInCC = 0;
			_summaryData.BillDiscRate = 0;
			_summaryData.BillDisc = 0;
			_summaryData.FinalNet = 0;
			_summaryData.FinalNetInCC = 0;
		}

		/// <summary>
		/// Clears only the customer and delivery text fields. Branch, location, party, accounts and
		/// the voucher date remain, so the next bill reuses them.
		/// </summary>
		private void ClearingHeaderValues()
		{
			// Customer contact fields are written again by GetHeaderDataXElement and
			// GetCollectionDataXElement, so these empty strings are what a new bill saves unless
			// they are re-entered.
			_headerData.Customer = string.Empty;
			_headerData.MobileNo = string.Empty;
			_headerData.Address1 = string.Empty;
			_headerData.Address2 = string.Empty;
			_headerData.Address3 = string.Empty;
			_headerData.Email = string.Empty;
			// Dates are reset to the current moment rather than left empty.
			_headerData.DOB = DateTime.Now;
			_headerData.Remarks = string.Empty;
			_headerData.InvDate = string.Empty;
			_headerData.InvRefBillDate = string.Empty;
			_headerData.InvRefBillNo = string.Empty;
			_headerData.LRNo = string.Empty;
			// LRDate follows the same rule as DOB.
			_headerData.LRDate = DateTime.Now;
			_headerData.Waybill = string.Empty;
			_headerData.Driver = string.Empty;
			_headerData.Waybill = string.Empty;
			_headerData.Broker = string.Empty;
		}

		/// <summary>
		/// Rebuilds the charges list as exactly one blank entry row.
		/// </summary>
		private void ClearingChargesDeductionsValues()
		{
			// Saved charge rows are dropped before the blank row is added.
			_chargesDeductionDataSource.Clear();
			// Charges always start with one blank row. The charges writers skip the last row, so
			// this row is never saved.
			_chargesDeductionDataSource.Add(new PrivoLia.TransactionsModel.ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
		}

		#region GetXmlData

		/// <summary>
		/// Every master referenced here is dereferenced for its Id, so PriceList, Agent,
		/// Transporter, VoucherType, Executive, Division, Scheme, CSTAccount, TaxClass,
		/// DiscStructure, LoyalityAccount, Currency, ExchangeRateType and StorageBin must all hold
		/// objects.
		/// </summary>
		public XElement GetHeaderDataXElement()
		{
			// The single HeaderData child carries all header, collection and delivery fields.
			// DueDate is always today's date, booleans are written as 0 or 1, and several unused
			// ids are fixed at "0".
			XElement xHeader = new XElement("Header");

			// Several generic column names carry POS values: AreaId is the copy source TransId,
			// BeatId is ApplyTotalBillDisc, RouteId is the hold TransId, OrderVNoId is the
			// Inclusive flag, MRVNoId is the card flag, EdCessAccountId is CreditBill, and
			// SHEdCessAccountId is the discount structure. HeaderFillingValues reads them back
			// under the same names, so both sides must change together.
			XElement xHeaderData = new XElement("HeaderData",

				new XAttribute("MenuItemId", _menuItemId),
				new XAttribute("TransId", _transId),
				new XAttribute("Date", _headerData.DateAsString),
				new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
				new XAttribute("BranchId", _headerData.Branch.Id),
				new XAttribute("LocationId", _headerData.Location.Id),
				new XAttribute("WarehouseId", "0"),
				new XAttribute("AccountId", _headerData.Party.Id),
				new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
				new XAttribute("VATAccountId", _headerData.VATAccount.Id),
				new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
				new XAttribute("CashAccountId", _headerData.CashAccount.Id),
				new XAttribute("CardAccountId", _headerData.CardAccount.Id),

				new XAttribute("Cash", _summaryData.Cash),
				new XAttribute("Card", _summaryData.Card),
				new XAttribute("Roundoff", _summaryData.Roundoff),
				new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
				new XAttribute("BillDiscount", _summaryData.BillDisc),
				new XAttribute("BillValue", _summaryData.BillValue),
				new XAttribute("Refund", _summaryData.Refund),

				new XAttribute("TaxTypeId", "0"),
				new XAttribute("PriceListId", _headerData.PriceList.Id),
				new XAttribute("AgentId", _headerData.Agent.Id),
				new XAttribute("TransporterId", _headerData.Transporter.Id),
				new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
				new XAttribute("ExecutiveId", _headerData.Executive.Id),
				new XAttribute("DepartmentId", "0"),
				new XAttribute("DivisionId", _headerData.Division.Id),

				new XAttribute("ProjectId", _headerData.Scheme.Id),
				new XAttribute("ProfitCentreId", "0"),
				new XAttribute("CostCentreId", "0"),

				new XAttribute("AreaId", _headerData.CopyVNoTransId),
				new XAttribute("BeatId", _summaryData.ApplyTotalBillDisc),
				new XAttribute("RouteId", _headerData.HoldedAgainstTransId),

				new XAttribute("OrderVNoId", Convert.ToInt32(_summaryData.Inclusive)),
				new XAttribute("MRVNoId", Convert.ToInt32(_summaryData.CardChecked)),

				new XAttribute("RefBillNo", _headerData.RefBillNo),
				new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
				new XAttribute("LRNo", _headerData.LRNo),
				new XAttribute("LRDate", _headerData.LRDateAsString),
				new XAttribute("Customer", _headerData.Customer),
				new XAttribute("MobileNo", _headerData.MobileNo),
				new XAttribute("Email", _headerData.Email),
				new XAttribute("DOB", _headerData.DOBAsString),
				new XAttribute("Remarks", _headerData.Remarks),
				new XAttribute("BillNo", string.Empty),
				new XAttribute("InstrumentNo", _headerData.InstNo),
				new XAttribute("InstrumentDetails", _headerData.InstDetails),
				new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
				new XAttribute("TaxClassId", _headerData.TaxClass.Id),
				new XAttribute("ServiceTaxAccountId", "0"),
				new XAttribute("BEDAccountId", "0"),
				new XAttribute("EdCessAccountId", _summaryData.CreditBill),
				new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),

				new XAttribute("Broker", _headerData.Broker),
				new XAttribute("Waybill", _headerData.Waybill),
				new XAttribute("Vehicle", _headerData.Vehicle),
				new XAttribute("Driver", _headerData.Driver),

				new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),

				new XAttribute("RedimValue", _summaryData.RedimValue),
				new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
				new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),

				new XAttribute("CurrencyId", _headerData.Currency.Id),
				new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
				new XAttribute("ExchangeRate", _headerData.ExchangeRate),

				new XAttribute("BinId", _headerData.StorageBin.Id),

				new XAttribute("BRSStatus", string.Empty),
				new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate));

			// The wrapper Header element holds exactly one HeaderData child.
			xHeader.Add(xHeaderData);
			return xHeader;
		}

		/// <summary>
		/// Writes one ProductsData element per body row, in display order. Each row's Product,
		/// SalesAccount, Unit, Scheme, Executive, SchemeType, Brand, Category, SubCategory, Size,
		/// Color, Type, SubType, Style and Variant are dereferenced, so all of them must be set.
		/// </summary>
		public XElement GetProductsDataXElementRowWise()
		{
			XElement xProducts = new XElement("Products");

			// _rno becomes the saved row number and, through row.RNo, also the RefRowNo attribute.
			int _rno = 0;
			int trno = 0;
			// Rows are numbered by enumeration order, so the saved RNo can differ from the RNo the
			// row had when it was loaded.
			foreach(AdvancedPOSBodyData row in _bodyDataSource)
			{
				// Holds for every row, because _rno counts only the rows already written.
				if(_rno < _bodyDataSource.Count)
				{
					// One-based, so the first row is saved as RNo 1.
					_rno = _rno + 1;
					trno = trno + 1;
					// Row numbers are reassigned here in display order. The barcode writers that
					// run later use row.RNo, so this method must run before them.
					row.RNo = _rno;
					// Reused columns in each product row: BEDRate/BED hold MinRate and BillDisc,
					// AgentId holds RefProductRNo (the scheme link), TransporterId/ProjectId hold
					// Scheme and SchemeType, Area/Beat/Route hold Brand/Category/SubCategory,
					// CustomsDuty holds MaxRate/NLC, and AddlDuty holds BillDiscAfterNet.
					XElement xProductsData = new XElement("ProductsData",
						new XAttribute("MenuItemId", _menuItemId),
						new XAttribute("TransId", _transId),
						new XAttribute("RNo", _rno),
						new XAttribute("PendingId", "0"),
						new XAttribute("ProductId", row.Product.Id),
						new XAttribute("ContraAccountId", row.SalesAccount.Id),
						new XAttribute("UnitId", row.Unit.Id),
						new XAttribute("CF", row.CF),
						new XAttribute("Qty", row.Qty),
						new XAttribute("FreeUnitId", "0"),
						new XAttribute("FreeCF", "0"),
						new XAttribute("FreeQty", "0"),
						new XAttribute("MRP", row.MRP),
						new XAttribute("MRPAmount", row.MRPAmount),
						new XAttribute("Rate", row.Rate),
						new XAttribute("Gross", row.Gross),
						new XAttribute("DiscRate", row.DiscRate),
						new XAttribute("Disc", row.Disc),
						new XAttribute("AddlDiscRate", row.AddlDiscRate),
						new XAttribute("AddlDisc", row.AddlDisc),
						new XAttribute("GrossMinusDisc", row.GrossMinusDisc),
						new XAttribute("AssVal", row.AssVal),
						new XAttribute("ServiceTaxRate", "0"),
						new XAttribute("ServiceTax", "0"),
						new XAttribute("BEDRate", row.MinRate),
						new XAttribute("BED", row.BillDisc),
						new XAttribute("EdCessRate", "0"),
						new XAttribute("EdCess", "0"),
						new XAttribute("SHEdCessRate", "0"),
						new XAttribute("SHEdCess", "0"),
						new XAttribute("CSTRate", row.CSTRate),
						new XAttribute("CST", row.CST),
						new XAttribute("VATRate", row.VATRate),
						new XAttribute("VAT", row.VAT),
						new XAttribute("Net", row.Net),
						new XAttribute("LocationId", _headerData.Location.Id),
						new XAttribute("WarehouseId", "0"),
						new XAttribute("AgentId", row.RefProductRNo),
						new XAttribute("TransporterId", row.Scheme.Id),
						new XAttribute("ExecutiveId", row.Executive.Id),
						new XAttribute("DepartmentId", "0"),
						new XAttribute("DivisionId", "0"),
						new XAttribute("ProjectId", row.SchemeType.Id),
						new XAttribute("ProfitCentreId", "0"),
						new XAttribute("CostCentreId", "0"),
						new XAttribute("BinId", _headerData.StorageBin.Id),
						new XAttribute("AreaId", row.Brand.Id),
						new XAttribute("BeatId", row.Category.Id),
						new XAttribute("RouteId", row.SubCategory.Id),
						new XAttribute("LineInfo", row.Barcode),
						new XAttribute("Barcode", row.Barcode),
						new XAttribute("BatchId", "0"),
						new XAttribute("SizeId", row.Size.Id),
						new XAttribute("ColorId", row.Color.Id),
						new XAttribute("BrandId", row.Brand.Id),
						new XAttribute("CategoryId", row.Category.Id),
						new XAttribute("SubCategoryId", row.SubCategory.Id),
						new XAttribute("StyleNo", string.Empty),
						new XAttribute("RefRowNo", row.RNo),
						new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
						new XAttribute("Narration1", row.Narration1),
						new XAttribute("Narration2", row.PartNo2),
						new XAttribute("Narration3", row.ConsignmentNo),
						new XAttribute("Narration4", string.Empty),
						new XAttribute("Narration5", string.Empty),
						new XAttribute("Date1", row.ExpiryDateAsString),
						new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
						new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
						new XAttribute("CustomsDutyRate", row.MaxRate),
						new XAttribute("CustomsDuty", row.NLC),
						new XAttribute("AddlDutyRate", row.AddlCommissionRate),
						new XAttribute("AddlDuty", row.BillDiscAfterNet),
						new XAttribute("TypeId", row.Type.Id),
						new XAttribute("SubTypeId", row.SubType.Id),
						new XAttribute("StyleId", row.Style.Id),
						new XAttribute("VariantId", row.Variant.Id),
						new XAttribute("MarginRate", row.MarginPercentage),
						new XAttribute("SDiscRate", row.SaleDiscPercentage),
						new XAttribute("RackId", "0"),
						new XAttribute("UPLUG", "0"));

					// RefRowNo repeats RNo because row.RNo was set to _rno just above.
					xProducts.Add(xProductsData);
				}
			}
			// An empty body gives a Products element with no children.
			return xProducts;
		}

		/// <summary>
		/// Writes at most one PendingData row. Its PendingValue is the summary's TotalValue, not
		/// BillValue.
		/// </summary>
		public XElement GetPendingBalanceDataXElement()
		{
			// Returned even when empty, so the caller always gets a Pending section.
			XElement xPendings = new XElement("Pending");

			// Only a credit bill creates a pending balance. _pendingId is increased on every call,
			// so calling this twice in one save produces two different ids.
			if(_summaryData.CreditBill == 1)
			{
				// For example, with _pendingId at 0 the row gets PendingId 1, and a second call on
				// the same instance would give 2.
				_pendingId = _pendingId + 1;
				// RNo is fixed at 1, and the pending type is SalesOrder.
				XElement xPendingData = new XElement("PendingData",

					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("PendingId", _pendingId),
					new XAttribute("RNo", "1"),
					new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.SalesOrder)),
					new XAttribute("PendingBranchId", _headerData.Branch.Id),
					new XAttribute("PendingBaseId", _headerData.Party.Id),
					new XAttribute("PendingItemId", "0"),
					new XAttribute("PendingValue", _summaryData.TotalValue),
					new XAttribute("PendingToBranchId", "0"));

				// Because validation treats any nonzero CreditBill as credit while this check
				// needs exactly 1, other nonzero values pass validation but write no pending row.
				xPendings.Add(xPendingData);
			}
			return xPendings;
		}

		/// <summary>
		/// Links the bill to a credit voucher chosen for settlement, using the summary's PendingId
		/// and CreditVoucherAmount.
		/// </summary>
		public XElement GetPendingSetoffDataXElement()
		{
			// The wrapper carries MenuItemId and TransId itself, unlike most other section
			// wrappers.
			XElement xPendings = new XElement("PendingSetoff",
				new XAttribute("MenuItemId", _menuItemId),
				new XAttribute("TransId", _transId));

			// A credit voucher is set off only when one was chosen (PendingId > 0). Otherwise the
			// element carries only its identifying attributes.
			if(_summaryData.PendingId > 0)
			{
				// RNo is fixed at 1, so at most one credit voucher is set off per bill.
				XElement xCreditVoucher = new XElement("PendingSetoffData",
					new XAttribute("PendingId", _summaryData.PendingId),
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("RNo", "1"),

					new XAttribute("PendingSetoffValue", _summaryData.CreditVoucherAmount));

				// On reload, SetCreditVoucherPendingId reads PendingId back from this child.
				xPendings.Add(xCreditVoucher);
			}
			return xPendings;
		}

		/// <summary>
		/// Builds every accounting line. Each body row produces a sales line plus at most one tax
		/// line, followed by bill discount, cash, card, refund, loyalty, coupons, round-off,
		/// charges and exchange lines. The body, charges and exchange sections each number from 1,
		/// and the single summary lines use RNo 0, so RNo values repeat across sections.
		/// </summary>
		public XElement GetLedgerDataXElementRowWise()
		{
			XElement xLedger = new XElement("Ledger");

			// Numbers body rows in the same order as the product writer, so ledger RNo matches
			// product RNo.
			int _rno = 0;

			//Products
			foreach(AdvancedPOSBodyData row in _bodyDataSource)
			{
				// Holds for every row, because _rno counts the rows already posted.
				if(_rno < _bodyDataSource.Count)
				{
					_rno = _rno + 1;
					// One helper serves both the sales line and the tax line of this row.
					VoucherDataHelper vdh = new VoucherDataHelper();

					// The row's AssVal goes in the first amount slot with its stored AssValInCC,
					// and the party is carried as the counter-account.
					vdh.AddLedgerDataXElement(xLedger, _menuItemId, _transId, _rno, _headerData.DateAsString,
						_headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, row.AssVal, 0,
						string.Empty, 0, row.AssValInCC, 0);

					// Only one tax line is written per row. When VAT is nonzero it takes
					// precedence and CST is ignored, even if both are set. When the row has no tax
					// account, the tax falls back to the sales account.
					if(row.VAT != 0 || row.CST != 0)
					{
						// Tax amount, its company-currency value and its account are chosen below;
						// zero means none chosen yet.
						decimal vatcst = 0;
						decimal vatInCC = 0;
						long account = 0;


						// VAT wins whenever it is nonzero. A row that carries both VAT and CST
						// posts only the VAT.
						if(row.VAT != 0)
						{
							// A row-level VAT account overrides the header; zero or less falls
							// back to the sales account.
							if(row.VATAccountId > 0)
							{
								account = row.VATAccountId;
							}
							else
							{
								// With no VAT account on the row, VAT is posted to the same sales
								// account as the row's value.
								account = _headerData.SalesAccount.Id;
							}

							// Both positive and negative VAT amounts are posted, since the guard
							// checks only for nonzero.
							vatcst = row.VAT;
							// Amounts in the company currency are calculated as the value times
							// the header exchange rate. For example, VAT 18 at rate 1.0 gives 18.
							// Product rows use row.AssValInCC as carried on the row instead.
							vatInCC = row.VAT * _headerData.ExchangeRate;
						}
						else
						{
							// The CST account follows the same fallback rule as VAT.
							if(row.CSTAccountId > 0)
							{
								account = row.CSTAccountId;
							}
							else
							{
								account = _headerData.SalesAccount.Id;
							}
							// Reached only when VAT is zero and CST is nonzero.
							vatcst = row.CST;
							// For example, CST 12 at exchange rate 2 gives 24 in company currency.
							vatInCC = row.CST * _headerData.ExchangeRate;
						}

						// The tax line uses the same RNo as its sales line, so both share one row
						// number.
						vdh.AddLedgerDataXElement(xLedger, _menuItemId, _transId, _rno, _headerData.DateAsString,
							_headerData.Branch.Id, _headerData.Party.Id, account, vatcst, 0,
							string.Empty, 0, vatInCC, 0);
					}
				}
			}

			//Bill Disc
			if(_summaryData.BillDisc != 0)
			{
				// For example, a BillDisc of 50 at exchange rate 1 gives 50 in company currency.
				decimal billDiscInCC = _summaryData.BillDisc * _headerData.ExchangeRate;
				// The bill discount line uses RNo 0 and the yyyyMMdd date form, while the other
				// lines use DateAsString.
				new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd,
					_headerData.Branch.Id, _headerData.Party.Id, _headerData.SalesAccount.Id, 0, _summaryData.BillDisc,
					string.Empty, 0, 0, billDiscInCC);
			}

			//Cash
			if(_summaryData.Cash > 0)
			{
				// Computed before the party-type check, so it goes unused when the party is a
				// cash, bank or ledger account.
				decimal cashDrInCC = _summaryData.Cash * _headerData.ExchangeRate;
				// Cash is posted only when the party is not itself a cash, bank or general-ledger
				// account. For such parties no separate cash line is written.
				if(_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash)
							&& _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Bank)
							&& _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GeneralLedger))
				{
					new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsString,
						_headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, _summaryData.Cash,
						string.Empty, 0, 0, cashDrInCC);
				}
			}

			//Card
			if(_summaryData.Card > 0)
			{
				// Card goes to the header card account in the second amount slot, as cash does.
				decimal cardDrInCC = _summaryData.Card * _headerData.ExchangeRate;
				// The card line follows the same party-type rule as cash.
				if(_headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Cash)
							&& _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Bank)
							&& _headerData.Party.TypeId != Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.GeneralLedger))
				{
					// Card amounts on the card account are written only for customer-type parties,
					// as with cash.
					new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsString,
						_headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id, 0, _summaryData.Card,
						string.Empty, 0, 0, cardDrInCC);
				}
			}

			//Refund
			if(_summaryData.Refund > 0)
			{
				// Refund goes in the first amount slot, the opposite side from cash, and is posted
				// to the cash account with no party-type check.
				decimal refundCrInCC = _summaryData.Refund * _headerData.ExchangeRate;
				// Unlike cash and card, refund is posted even when the party is a cash, bank or
				// ledger account.
				new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsString,
					_headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, _summaryData.Refund, 0,
					string.Empty, 0, refundCrInCC, 0);
			}

			//Redeem Points
			if(_summaryData.RedimValue > 0)
			{
				// Loyalty redemption goes to the header loyalty account, in the same slot as cash.
				decimal redimValueDrInCC = _summaryData.RedimValue * _headerData.ExchangeRate;
				// LoyalityAccount is dereferenced here, so it must be set whenever RedimValue is
				// positive.
				new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsString,
					_headerData.Branch.Id, _headerData.Party.Id, _headerData.LoyalityAccount.Id, 0, _summaryData.RedimValue,
					string.Empty, 0, 0, redimValueDrInCC);
			}

			//Coupons
			if(_summaryData.CouponsAmount > 0)
			{
				// Coupons follow the loyalty pattern and post to the header coupon account.
				decimal couponsValueDrInCC = _summaryData.CouponsAmount * _headerData.ExchangeRate;
				// CouponAccount must be set whenever CouponsAmount is positive.
				new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsString,
					_headerData.Branch.Id, _headerData.Party.Id, _headerData.CouponAccount.Id, 0, _summaryData.CouponsAmount,
					string.Empty, 0, 0, couponsValueDrInCC);
			}

			//Roundoff
			if(_summaryData.Roundoff != 0)
			{
				// Exactly one of the two amount pairs becomes nonzero below, according to the sign
				// of Roundoff.
				decimal _roundOffBalance = 0, _afterRoundoffBalance = 0;
				decimal _roundOffBalanceCC = 0, _afterRoundoffBalanceCC = 0;
				// A negative round-off is posted as a debit-side amount (its absolute value in the
				// second amount argument). A positive one goes to the first amount argument. For
				// example, Roundoff -0.40 posts 0.40 in the second slot and 0 in the first.
				if(_summaryData.Roundoff < 0)
				{
					// For example, a Roundoff of -0.40 gives 0.40 here.
					_roundOffBalance = Math.Abs(_summaryData.Roundoff);
					_roundOffBalanceCC = Math.Abs(_roundOffBalance * _headerData.ExchangeRate);
				}
				else
				{
					// A positive Roundoff such as 0.60 goes to the first amount slot unchanged.
					_afterRoundoffBalance = _summaryData.Roundoff;
					_afterRoundoffBalanceCC = Math.Abs(_afterRoundoffBalance * _headerData.ExchangeRate);
				}
				// The round-off account is resolved again just before posting, so it follows the
				// sales account currently on the header rather than the value copied in the
				// constructor.
				SetRoundoffAccountByLoginUserSession();
				// This call changes _headerData.RoundoffAccount as a side effect. Header or
				// collection XML built before the ledger may carry a different round-off account.
				new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, 0, _headerData.DateAsString,
					 _headerData.Branch.Id, _headerData.Party.Id, _headerData.RoundoffAccount.Id,
					 _afterRoundoffBalance, _roundOffBalance, string.Empty, 0,
					 _afterRoundoffBalanceCC, _roundOffBalanceCC);
			}

			//Charges Deductions
			if(_summaryData.Charges != 0 || _summaryData.Deductions != 0)
			{
				// Charges rows get their own numbering from 1, so their RNo can equal a body row's
				// RNo.
				int _cdRno = 0;
				foreach(PrivoLia.TransactionsModel.ChargesDeductionData row in this._chargesDeductionDataSource)
				{
					// Counts every row, including the trailing blank row that the guard below
					// skips.
					_cdRno = _cdRno + 1;
					// The charges list always ends in a blank row (ClearingChargesDeductionsValues
					// and ChargesDeductionsFillingValues both append one), so the last row is
					// skipped. With 3 rows only rows 1 and 2 are posted.
					if(_cdRno < this._chargesDeductionDataSource.Count)
					{
						// Each charges line carries both Charges and Deductions in the two amount
						// slots, and passes 1 where every other line here passes 0.
						new VoucherDataHelper().AddLedgerDataXElement(xLedger, _menuItemId, _transId, _cdRno, _headerData.DateAsString,
							_headerData.Branch.Id, _headerData.Party.Id, row.Account.Id, row.Charges, row.Deductions,
							string.Empty, 1, row.ChargesInCC, row.DeductionsInCC);
					}
				}
			}

			//Exchange
			int tRNo = 0;
			// Exchange rows are posted whatever the charges totals are, numbered from 1 on their
			// own.
			foreach(AccountingExchangeData erow in _exchangebodyDataSource)
			{
				// Holds for every exchange row, because tRNo counts the rows already posted.
				if(tRNo < _exchangebodyDataSource.Count)
				{
					tRNo = tRNo + 1;
					// One helper serves both the value line and the tax line of this exchange row.
					VoucherDataHelper vdh = new VoucherDataHelper();

					// Exchange rows reverse the sale. The assessable value goes to the opposite
					// amount column from sales rows, and the same value is passed in the currency
					// column with no exchange-rate conversion applied.
					vdh.AddLedgerDataXElement(xLedger, _menuItemId, _transId, tRNo, _headerData.DateAsString, _headerData.Branch.Id,
						_headerData.Party.Id, _headerData.SalesAccount.Id,
						0,
						erow.AssVal, string.Empty, 0, 0, erow.AssVal);

					// The same VAT-over-CST rule as for sales rows applies.
					if(erow.VAT != 0 || erow.CST != 0)
					{
						decimal vatcst = 0;
						long account = 0;

						// VAT wins when nonzero; CST is used only when VAT is zero.
						if(erow.VAT != 0)
						{
							// A row-level account is used when positive; otherwise the header
							// sales account is used.
							if(erow.VATAccountId > 0)
							{
								account = erow.VATAccountId;
							}
							else
							{
								account = _headerData.SalesAccount.Id;
							}
							// The exchange tax line passes the unconverted amount in the currency
							// slot, as the value line does.
							vatcst = erow.VAT;
						}
						else
						{
							// CST follows the same account fallback as VAT.
							if(erow.CSTAccountId > 0)
							{
								account = erow.CSTAccountId;
							}
							else
							{
								account = _headerData.SalesAccount.Id;
							}
							// Reached only when VAT is zero and CST is nonzero.
							vatcst = erow.CST;
						}

						// The tax amount sits in the second amount slot, mirroring the exchange
						// value line and opposite to sales tax.
						vdh.AddLedgerDataXElement(xLedger, _menuItemId, _transId, tRNo, _headerData.DateAsString, _headerData.Branch.Id,
							_headerData.Party.Id, account,
							0,
							vatcst, string.Empty, 0, 0, vatcst);

					}
				}
			}

			// Lines appear in section order, with no balancing line added here.
			return xLedger;
		}

		/// <summary>
		/// Sales rows pass QtyInBase and AssVal in the later quantity and value pair. Exchange rows
		/// pass Qty and AssVal in the earlier pair with a trailing flag of 1, so the two move stock
		/// in opposite directions.
		/// </summary>
		public XElement GetStockLedgerDataXElementRowWise()
		{
			// One StockLedger element holds both the sales and exchange entries.
			XElement xStockLedger = new XElement("StockLedger");

			// Numbering follows the body order, as in the product writer.
			int _rno = 0;

			foreach(AdvancedPOSBodyData row in _bodyDataSource)
			{
				// Holds for every row, because _rno counts the entries already written.
				if(_rno < _bodyDataSource.Count)
				{
					_rno = _rno + 1;
					// Non-inventory rows are written here too; this writer does not check
					// IsNonInventory.
					XElement xStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, _rno, _headerData.DateAsString,
						_headerData.Branch.Id, _headerData.Location.Id, row.Product.Id, 0, 0, row.QtyInBase, row.AssVal,
						row.Size.Id, row.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 0);

					// Each entry records header branch, location and bin, so all rows move stock
					// in one place.
					xStockLedger.Add(xStockLedgerData);
				}
			}

			// Exchange entries restart at 1, so their RNo can equal a sales entry's RNo.
			int iRNo = 0;

			// The exchange quantity is Qty as entered, not converted to base units.
			foreach(AccountingExchangeData erow in _exchangebodyDataSource)
			{
				if(iRNo < _exchangebodyDataSource.Count)
				{
					iRNo = iRNo + 1;
					// The trailing argument is 1 here and 0 for sales rows.
					XElement xStockLedgerData = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, iRNo, _headerData.DateAsString,
						_headerData.Branch.Id, _headerData.Location.Id,
						erow.Product.Id, erow.Qty, erow.AssVal, 0, 0,
						erow.Size.Id, erow.Color.Id, _headerData.StorageBin.Id, 0, string.Empty, 1);

					// Appended after all sales entries.
					xStockLedger.Add(xStockLedgerData);
				}
			}

			// An empty body and exchange list give an empty StockLedger element.
			return xStockLedger;
		}

		/// <summary>
		/// Sales rows pass QtyInBase and AssVal in a later slot group with their company-currency
		/// value. Exchange rows use the earlier slots. For example, AssVal 100 at exchange rate 1.5
		/// gives 150.
		/// </summary>
		public XElement GetStockValuationDataXElementRowWise()
		{
			XElement xStockValuation = new XElement("StockValuation");

			int _rno = 0;

			foreach(AdvancedPOSBodyData row in _bodyDataSource)
			{
				if(_rno < _bodyDataSource.Count)
				{
					_rno = _rno + 1;
					// Values are placed only by StorageBin; branch and location are not passed to
					// this helper.
					XElement xStockValuationData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, _rno, _headerData.DateAsString,
						_headerData.StorageBin.Id, row.Product.Id, 0, 0, 0, row.QtyInBase, row.AssVal,
						(row.AssVal * _headerData.ExchangeRate), _headerData.Currency.Id, _headerData.ExchangeRate, 0);

					xStockValuation.Add(xStockValuationData);
				}
			}
			// Exchange rows are numbered again from 1.
			int iRNo = 0;

			foreach(AccountingExchangeData erow in _exchangebodyDataSource)
			{
				if(iRNo < _exchangebodyDataSource.Count)
				{
					iRNo = iRNo + 1;
					// The exchange quantity is Qty, not converted through CF.
					XElement xStockValuationData = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, iRNo, _headerData.DateAsString,
						_headerData.StorageBin.Id, erow.Product.Id, erow.Qty, erow.AssVal, (erow.AssVal * _headerData.ExchangeRate), 0, 0, 0,
						_headerData.Currency.Id, _headerData.ExchangeRate, 0);

					xStockValuation.Add(xStockValuationData);
				}
			}

			// Sales entries come first, then exchange entries.
			return xStockValuation;
		}

		/// <summary>
		/// Works on the list it is given, not on the field of the same name. The field is an
		/// ObservableCollection, so callers pass a List built from it, along with the menu and
		/// transaction ids to stamp.
		/// </summary>
		public XElement GetChargesDeductionXElement(int menuItemId, long transId, List<PrivoLia.TransactionsModel.ChargesDeductionData> _chargesDeductionDataSource)
		{
			// Returned even when empty, so the caller always gets a ChargesDeduction section.
			XElement xChargesDeduction = new XElement("ChargesDeduction");

			// A null or empty list gives an element with no children.
			if(_chargesDeductionDataSource != null && _chargesDeductionDataSource.Count > 0)
			{
				int _rno = 0;
				// Rows are numbered from 1 in list order, matching the charges lines in the
				// ledger.
				foreach(PrivoLia.TransactionsModel.ChargesDeductionData row in _chargesDeductionDataSource)
				{
					_rno = _rno + 1;
					// As in the ledger, the last charges row is the blank entry row and is not
					// written. A list with a single row therefore writes no ChargesDeductionData
					// at all.
					if(_rno < _chargesDeductionDataSource.Count)
					{
						// Each row's Account and Executive are dereferenced, so both must be set.
						// The excise, cess, service tax and PreVAT columns are written as zero.
						XElement xChargesDeductionData = new XElement("ChargesDeductionData",
							new XAttribute("MenuItemId", menuItemId),
							new XAttribute("TransId", transId),
							new XAttribute("RNo", _rno),
							new XAttribute("AccountId", row.Account.Id),
							new XAttribute("Charges", row.Charges),
							new XAttribute("Deductions", row.Deductions),
							new XAttribute("ChargesInCC", row.ChargesInCC),
							new XAttribute("DeductionsInCC", row.DeductionsInCC),
							new XAttribute("ExecutiveId", row.Executive.Id),
							new XAttribute("LineInfo", row.LineInfo),
							new XAttribute("PreVAT", 0),
							new XAttribute("ServiceTaxRate", 0),
							new XAttribute("ServiceTax", 0),
							new XAttribute("EdCessRate", 0),
							new XAttribute("EdCess", 0),
							new XAttribute("SHEdCessRate", 0),
							new XAttribute("SHEdCess", 0),
							new XAttribute("VATRate", row.VATRate),
							new XAttribute("VAT", row.VAT),
							new XAttribute("CSTRate", row.CSTRate),
							new XAttribute("CST", row.CST),
							new XAttribute("TotalCharges", row.TotalCharges),
							new XAttribute("Abeitment", 0));

						// Only rows before the last one reach this point.
						xChargesDeduction.Add(xChargesDeductionData);
					}
				}
			}
			// With two rows, one ChargesDeductionData is written.
			return xChargesDeduction;
		}

		/// <summary>
		/// QtyInBase is written from Qty. Payment is Cash plus Card only, and Balance is BillValue
		/// minus that payment. For example, BillValue 1,000 with 600 cash and 300 card gives
		/// Payment 900 and Balance 100, even if exchange or coupons cover the rest.
		/// </summary>
		public XElement GetSummaryDataXElement()
		{
			XElement xSummary = new XElement("Summary");

			// OtherCosts carries TotalBillDisc, and ChargesDeductionsCollectionFillingProcess
			// reads it back from there.
			XElement xSummaryData = new XElement("SummaryData",
				new XAttribute("MenuItemId", _menuItemId),
				new XAttribute("TransId", _transId),
				new XAttribute("Qty", _summaryData.Qty),
				new XAttribute("QtyInBase", _summaryData.Qty),
				new XAttribute("Gross", _summaryData.Gross),
				new XAttribute("Disc", _summaryData.Disc),
				new XAttribute("AddlDisc", 0),
				new XAttribute("GrossMinusDisc", 0),
				new XAttribute("AssVal", 0),
				new XAttribute("ServiceTax", 0),
				new XAttribute("BED", 0),
				new XAttribute("EdCess", 0),
				new XAttribute("SHEdCess", 0),
				new XAttribute("CST", _summaryData.CST),
				new XAttribute("VAT", _summaryData.VAT),
				new XAttribute("AddlVAT", 0),
				new XAttribute("Net", _summaryData.Net),
				new XAttribute("Charges", _summaryData.Charges),
				new XAttribute("Deductions", _summaryData.Deductions),
				new XAttribute("RoundoffTypeId", _summaryData.RoundoffType.Id),
				new XAttribute("Roundoff", _summaryData.Roundoff),
				new XAttribute("BillValue", _summaryData.BillValue),
				new XAttribute("Adjusted", 0),
				new XAttribute("Payment", _summaryData.Cash + _summaryData.Card),
				new XAttribute("Balance", (_summaryData.BillValue - (_summaryData.Cash + _summaryData.Card))),
				new XAttribute("BillDiscRate", _summaryData.BillDiscRate),
				new XAttribute("BillDisc", _summaryData.BillDisc),
				new XAttribute("TDS", 0),
				new XAttribute("OtherCosts", _summaryData.TotalBillDisc));

			// The Summary wrapper holds exactly one SummaryData child.
			xSummary.Add(xSummaryData);

			return xSummary;
		}

		/// <summary>
		/// Repeats the collection figures and customer contact fields from the header element.
		/// CollectionValuesFillingProcess reads this section on reload.
		/// </summary>
		public XElement GetCollectionDataXElement()
		{
			XElement xCollection = new XElement("Collection");

			// CashAccount, CardAccount, VATAccount, RoundoffAccount, LoyalityAccount and
			// CouponAccount are all dereferenced, so they must be set even when their amounts are
			// zero.
			XElement xCollectionData = new XElement("CollectionData",
				new XAttribute("MenuItemId", _menuItemId),
				new XAttribute("TransId", _transId),
				new XAttribute("CashAccountId", _headerData.CashAccount.Id),
				new XAttribute("CardAccountId", _headerData.CardAccount.Id),
				new XAttribute("VATAccountId", _headerData.VATAccount.Id),
				new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
				new XAttribute("Cash", _summaryData.Cash),
				new XAttribute("Card", _summaryData.Card),
				new XAttribute("Roundoff", _summaryData.Roundoff),
				new XAttribute("AfterRoundoff", _summaryData.AfterRoundoff),
				new XAttribute("BillDiscount", _summaryData.BillDisc),
				new XAttribute("BillValue", _summaryData.BillValue),
				new XAttribute("Refund", _summaryData.Refund),
				new XAttribute("Customer", _headerData.Customer),
				new XAttribute("MobileNo", _headerData.MobileNo),
				new XAttribute("Email", _headerData.Email),
				new XAttribute("DOB", _headerData.DOBAsString),
				new XAttribute("Remarks", _headerData.Remarks),
				new XAttribute("BillNo", string.Empty),
				new XAttribute("InstrumentNo", _headerData.InstNo),
				new XAttribute("InstrumentDetails", _headerData.InstDetails),
				new XAttribute("CreditVoucherAmount", _summaryData.CreditVoucherAmount),
				new XAttribute("LoyalityAccId", _headerData.LoyalityAccount.Id),
				new XAttribute("RedimValue", _summaryData.RedimValue),
				new XAttribute("ExchangeAmount", _summaryData.ExchangeAmount),
				new XAttribute("CouponsAmount", _summaryData.CouponsAmount),
				new XAttribute("CouponAccId", _headerData.CouponAccount.Id)
				);
			// One CollectionData child per bill.
			xCollection.Add(xCollectionData);
			return xCollection;
		}

		/// <summary>
		/// Writes every exchange row, with no blank trailing row skipped. GrossMinusDisc carries
		/// BillDiscAfterNet and VoucherNo carries the row's TransId; ExchangeProductsDataFilling
		/// reads both back.
		/// </summary>
		public XElement GetExchangeXElementData()
		{
			XElement xExchange = new XElement("ExchangeProducts");
			int _rno = 0;
			// Rows are numbered from 1 in list order.
			foreach(AccountingExchangeData erow in this._exchangebodyDataSource)
			{
				_rno = _rno + 1;
				// CF is always written as 1, and SalesRate and SDiscRate repeat Rate and DiscRate.
				XElement xExchangeData = new XElement("ExchangeProductsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("RNo", _rno),
					new XAttribute("ProductId", erow.Product.Id),
					new XAttribute("UnitId", erow.Unit.Id),
					new XAttribute("CF", 1),
					new XAttribute("Qty", erow.Qty),
					new XAttribute("Rate", erow.Rate),
					new XAttribute("Gross", erow.Gross),
					new XAttribute("DiscRate", erow.DiscRate),
					new XAttribute("Disc", erow.Disc),
					new XAttribute("GrossMinusDisc", erow.BillDiscAfterNet),
					new XAttribute("AssVal", erow.AssVal),
					new XAttribute("CSTRate", erow.CSTRate),
					new XAttribute("CST", erow.CST),
					new XAttribute("VATRate", erow.VATRate),
					new XAttribute("VAT", erow.VAT),
					new XAttribute("Net", erow.Net),
					new XAttribute("ExecutiveId", erow.Executive.Id),
					new XAttribute("LineInfo", erow.Barcode),
					new XAttribute("Barcode", erow.Barcode),
					new XAttribute("SizeId", erow.Size.Id),
					new XAttribute("ColorId", erow.Color.Id),
					new XAttribute("BrandId", erow.Brand.Id),
					new XAttribute("CategoryId", erow.Category.Id),
					new XAttribute("SubCategoryId", erow.SubCategory.Id),
					new XAttribute("TypeId", erow.Type.Id),
					new XAttribute("SubTypeId", erow.SubType.Id),
					new XAttribute("StyleId", erow.Style.Id),
					new XAttribute("VariantId", erow.Variant.Id),
					new XAttribute("StyleNo", erow.StyleNo),
					new XAttribute("SalesRate", erow.Rate),
					new XAttribute("Margin", erow.Margin),
					new XAttribute("SDiscRate", erow.DiscRate),
					new XAttribute("LocationId", _headerData.Location.Id),
					new XAttribute("VoucherNo", erow.TransId),
					new XAttribute("ServiceTaxRate", erow.STRate),
					new XAttribute("ServiceTax", erow.ST),
					new XAttribute("CessRate", erow.CessRate),
					new XAttribute("Cess", erow.Cess)
					);
				// An empty exchange list gives an ExchangeProducts element with no children.
				xExchange.Add(xExchangeData);
			}
			return xExchange;
		}

		/// <summary>
		/// Writes one tax-account row per body row in the same order as the product writer, so RNo
		/// values line up with ProductsData.
		/// </summary>
		public XElement GetBodyTaxAccountsDataXElement()
		{
			XElement xBodyTaxAccounts = new XElement("BodyTaxAccounts");
			int _rno = 0;
			foreach(AdvancedPOSBodyData row in this._bodyDataSource)
			{
				_rno = _rno + 1;
				// Only the row's VAT and CST accounts are carried; the other tax account ids are
				// fixed at "0".
				XElement xBodyTaxAccountsData = new XElement("BodyTaxAccountsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("RNo", _rno),
					new XAttribute("VATAccountId", row.VATAccountId),
					new XAttribute("CSTAccountId", row.CSTAccountId),
					new XAttribute("STAccountId", "0"),
					new XAttribute("BEDAccountId", "0"),
					new XAttribute("EdCessAccountId", "0"),
					new XAttribute("SHEdCessAccountId", "0")
					);
				xBodyTaxAccounts.Add(xBodyTaxAccountsData);
			}
			return xBodyTaxAccounts;
		}

		/// <summary>
		/// Earns points on the whole BillValue for the header card number and the party.
		/// </summary>
		public XElement GetLoyalityPointsXElement()
		{
			decimal _calLoyalityPoints = 0;
			XElement xLoyalityPoints = new XElement("LoyalityPoints");
			// Points are earned only when a card number is present. Without one, an empty
			// LoyalityPoints element is returned.
			if(!string.IsNullOrEmpty(_headerData.CardNo))
			{
				if(_loyalityPointsDefData.AmountValue > 0)
				{
					// Points are earned in proportion to the bill. For example, with Points 1 per
					// AmountValue 100, a BillValue of 2,350 earns 23.5 points. The AmountValue > 0
					// check above prevents division by zero, and no element is written when it is
					// zero or when there is no card number.
					_calLoyalityPoints = _summaryData.BillValue * _loyalityPointsDefData.Points / _loyalityPointsDefData.AmountValue;

					// Value records the BillValue the points were earned on.
					XElement xLoyalityPointsData = new XElement("LoyalityPointsData",
						new XAttribute("MenuItemId", _menuItemId),
						new XAttribute("TransId", _transId),
						new XAttribute("CustomerId", _headerData.Party.Id),
						new XAttribute("CardNo", _headerData.CardNo),
						new XAttribute("Points", _calLoyalityPoints),
						new XAttribute("Value", _summaryData.BillValue)
						);
					xLoyalityPoints.Add(xLoyalityPointsData);
				}
			}
			return xLoyalityPoints;
		}

		/// <summary>
		/// Written only when points are being redeemed. Points carries the balance available before
		/// redemption, and RedimPoints carries the amount used.
		/// </summary>
		public XElement GetRedemptionLoyalityPointsXElement()
		{
			XElement xRedemptionLoyalityPoints = new XElement("LoyalityRedemptionPoints");
			// Zero or negative redemption gives an empty element.
			if(_summaryData.RedimLoyalityPoints > 0)
			{
				// CardNo comes from the header and is written even when empty.
				XElement xRedemptionLoyalityPointsData = new XElement("LoyalityRedemptionPointsData",
										new XAttribute("MenuItemId", _menuItemId),
										new XAttribute("TransId", _transId),
										new XAttribute("CustomerId", _headerData.Party.Id),
										new XAttribute("CardNo", _headerData.CardNo),
										new XAttribute("Points", _summaryData.AvailableLoyalityPoints),
										new XAttribute("RedimPoints", _summaryData.RedimLoyalityPoints)
										);
				xRedemptionLoyalityPoints.Add(xRedemptionLoyalityPointsData);
			}
			return xRedemptionLoyalityPoints;
		}

		/// <summary>
		/// The caller decides whether a new card is issued; this method reads the parameter, not
		/// the _newCard field.
		/// </summary>
		public XElement GetNewLoyalityCardXElement(bool newCard)
		{
			XElement xNewLoyalityCard = new XElement("LoyalityCard");
			// When newCard is false, an empty LoyalityCard element is returned.
			if(newCard)
			{
				// Links the header party to the header card number.
				XElement xNewLoyalityCardData = new XElement("LoyalityCardData",
					new XAttribute("MstId", this._headerData.Party.Id),
					new XAttribute("CardNo", this._headerData.CardNo)
					);
				xNewLoyalityCard.Add(xNewLoyalityCardData);
			}
			return xNewLoyalityCard;
		}

		/// <summary>
		/// Numbering runs from 1 to Count - 1.
		/// </summary>
		public XElement GetCouponsDataXElement()
		{
			XElement xCoupons = new XElement("Coupons");
			int _rno = 0;
			// A null list gives an empty Coupons element.
			if(_couponsDataSource != null)
			{
				// A list with one entry writes nothing, because that entry is taken as the blank
				// row.
				if(_couponsDataSource.Count > 0)
				{
					foreach(CouponsWindowData row in _couponsDataSource)
					{
						// Only the first Count - 1 coupons are written. With 4 entries, rows 1 to
						// 3 are emitted and the last, the blank row, is skipped.
						if(_rno < this._couponsDataSource.Count - 1)
						{
							_rno = _rno + 1;
							// Each written row's Coupons master is dereferenced, so it must be
							// set.
							XElement xCouponsData = new VoucherDataHelper().GetCouponsDataXElement(_menuItemId, _transId, _rno, row.Coupons.Id, row.Qty, row.Denomination, row.Total, row.Narration);
							xCoupons.Add(xCouponsData);
						}
					}
				}
			}
			return xCoupons;
		}

		/// <summary>
		/// Writes barcode rows for ordinary products whose master barcode type is non-serial,
		/// expiry or batch. RNo is used as both row numbers, so it must already hold the numbering
		/// from GetProductsDataXElementRowWise.
		/// </summary>
		public XElement GetProductsBarcodeSalesDataXElementRowWise()
		{
			VoucherDataHelper _vdh = new VoucherDataHelper();

			// One element collects every qualifying row; rows of other barcode types are not
			// written.
			XElement xBarcodes = new XElement("AccountingBarcodes");

			foreach(AdvancedPOSBodyData row in _bodyDataSource)
			{
				// Rows with RefProductRNo below 1 are ordinary products. Scheme rows, which point
				// to a parent row, are written by
				// GetSchemeProductsBarcodeSalesDataXElementRowWise.
				if(row.RefProductRNo < 1)
				{
					// Each row triggers a fresh master lookup, and the result is dereferenced
					// without a null check.
					PrivoLia.MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
					// The type comes from the product master, not from the row's
					// IsSerialNoProduct.
					if(mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.NonSerial)
					   || mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.ExpiryProduct)
					   || mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.BatchProduct))
					{
						// The sold quantity goes in the later quantity argument, with zeros before
						// it.
						XElement xBarcodeTransactions =
							 _vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId,
								 row.RNo, row.RNo, _headerData.Branch.Id,
									 _headerData.Location.Id, _headerData.StorageBin.Id, row.Barcode,
									 row.Product.Id, row.Color.Id, row.Size.Id,
									 row.Brand.Id, row.Category.Id, row.SubCategory.Id, 0, 0, row.Qty, row.Rate,
									 row.ConsignmentNo, row.PartNo2, row.PRate, row.RatioWithVAT, row.RatioWithoutVAT,
									 row.SalesRate, row.CurrencyId, row.ExchangeRate, row.ExpiryDateAsString,
									 row.MRP, row.Type.Id, row.SubType.Id, row.Style.Id, row.Variant.Id,
									 row.MarginPercentage, row.SaleDiscPercentage, 0, string.Empty, 0, 0, 0);
						xBarcodes.Add(xBarcodeTransactions);
					}
				}
			}
			return xBarcodes;
		}

		/// <summary>
		/// Writes scheme rows, those with RefProductRNo above 0. The arguments and type filter
		/// match the ordinary barcode writer.
		/// </summary>
		public XElement GetSchemeProductsBarcodeSalesDataXElementRowWise()
		{
			VoucherDataHelper _vdh = new VoucherDataHelper();

			XElement xBarcodes = new XElement("AccountingSchemeBarcodes");

			foreach(AdvancedPOSBodyData row in _bodyDataSource)
			{
				// The two barcode writers split the body between them, so each qualifying row is
				// written once.
				if(row.RefProductRNo > 0)
				{
					// The master lookup result is dereferenced without a null check here too.
					PrivoLia.MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
					if(mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.NonSerial)
					   || mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.ExpiryProduct)
					   || mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.BatchProduct))
					{
						// As with ordinary rows, RNo serves as both row numbers.
						XElement xBarcodeTransactions =
							 _vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId,
								 row.RNo, row.RNo, _headerData.Branch.Id,
									 _headerData.Location.Id, _headerData.StorageBin.Id, row.Barcode,
									 row.Product.Id, row.Color.Id, row.Size.Id,
									 row.Brand.Id, row.Category.Id, row.SubCategory.Id, 0, 0, row.Qty, row.Rate,
									 row.ConsignmentNo, row.PartNo2, row.PRate, row.RatioWithVAT, row.RatioWithoutVAT,
									 row.SalesRate, row.CurrencyId, row.ExchangeRate, row.ExpiryDateAsString,
									 row.MRP, row.Type.Id, row.SubType.Id, row.Style.Id, row.Variant.Id,
									 row.MarginPercentage, row.SaleDiscPercentage, 0, string.Empty, 0, 0, 0);
						xBarcodes.Add(xBarcodeTransactions);
					}
				}
			}
			return xBarcodes;
		}

		/// <summary>
		/// Writes barcode rows for returned items. _trno counts the rows written, and _rno is the
		/// position in the exchange list. For example, exchange rows that are barcoded, plain,
		/// barcoded give the pairs (1,1) and (2,3).
		/// </summary>
		public XElement GetExchangeProductsBarcodeSalesDataXElementRowWise()
		{
			VoucherDataHelper _vdh = new VoucherDataHelper();

			XElement xBarcodes = new XElement("AccountingExchangeBarcodes");

			// Advances for every exchange row, whether or not it is written.
			int _rno = 0;
			// Advances only when a barcode row is emitted.
			int _trno = 0;
			foreach(AccountingExchangeData row in _exchangebodyDataSource)
			{
				_rno = _rno + 1;
				// Looked up for every exchange row, including rows that end up skipped.
				PrivoLia.MstBaseUnitData mbu = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
				// The exchange writer checks mbu for null, while the sale writers do not. The
				// quantity goes to the opposite quantity argument from sales because these items
				// are coming back in.
				if(mbu != null &&
					(mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.NonSerial)
					|| mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.ExpiryProduct)
					|| mbu.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.BatchProduct)))
				{
					// Barcode rows stay numbered 1, 2, 3 even when plain rows sit between them.
					_trno = _trno + 1;
					// The quantity is in the earlier quantity argument, and the rate argument uses
					// SRate rather than SalesRate.
					XElement xBarcodeTransactions =
						  _vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId,
							  _trno, _rno, _headerData.Branch.Id,
								  _headerData.Location.Id, _headerData.StorageBin.Id, row.Barcode,
								  row.Product.Id, row.Color.Id, row.Size.Id,
								  row.Brand.Id, row.Category.Id, row.SubCategory.Id, 0, row.Qty, 0, row.Rate,
								  row.ConsignmentNo, row.PartNo2, row.PRate, row.RatioWithVAT, row.RatioWithoutVAT,
								  row.SRate, row.CurrencyId, row.ExchangeRate, row.ExpiryDateAsString,
								  row.MRP, row.Type.Id, row.SubType.Id, row.Style.Id, row.Variant.Id,
								  row.MarginPercentage, row.SaleDiscPercentage, 0, string.Empty, 0, 0, 0);
					xBarcodes.Add(xBarcodeTransactions);
				}
			}
			return xBarcodes;
		}

		#endregion GetXmlData

		#region FillingTheValuesForEditVoucherNo

		/// <summary>
		/// Each child of the root is walked, and its sections are dispatched by name. Products and
		/// barcodes recompute totals immediately after loading. Sections with unknown names are
		/// ignored.
		/// </summary>
		public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
		{
			// Sections are handled in document order. BodyFillingValues reads the header branch,
			// location, bin and ApplyTotalBillDisc, and charges rows take the header date and tax
			// class, so Header should come before Products and ChargesDeductions.
			foreach(XElement element in editedDataXEle.Elements())
			{
				// Sections sit one level below each child of the root, not directly under the
				// root.
				foreach(XElement innerElements in element.Elements())
				{
					if(innerElements.Name.ToString() == "Header")
					{
						// editMode decides whether the saved TransId is kept or reset for a copy.
						HeaderFillingValues(innerElements, editMode);
					}
					else if(innerElements.Name.ToString() == "Products")
					{
						// editMode is passed as notCopyVNo, which controls whether pending
						// quantity and tax rates are restored.
						BodyFillingValues(innerElements, editMode);
						UpdateSummaryData();
					}
					else if(innerElements.Name.ToString() == "ProductBarcodes")
					{
						// Barcode rows are added without clearing the body, so a document with
						// both Products and ProductBarcodes ends up with both sets of rows.
						ProductBarcodesFillingValues(innerElements);
						UpdateSummaryData();
					}
					else if(innerElements.Name.ToString() == "Collection")
					{
						// Restores collection amounts and accounts but does not recompute
						// BillValue; the saved figure is used.
						CollectionValuesFillingProcess(innerElements);
					}
					else if(innerElements.Name.ToString() == "ChargesDeductions")
					{
						// The charges list is rebuilt and ends with a blank entry row.
						ChargesDeductionsFillingValues(innerElements);
					}
					else if(innerElements.Name.ToString() == "Summary")
					{
						// The Summary section supplies the charges and deductions totals,
						// round-off type and bill discount rate.
						ChargesDeductionsCollectionFillingProcess(innerElements);
					}
					else if(innerElements.Name.ToString() == "PendingSetoff")
					{
						// Sets the summary PendingId so the next save sets off the same credit
						// voucher.
						SetCreditVoucherPendingId(innerElements);
					}
					else if(innerElements.Name.ToString() == "Exchange")
					{
						// ExchangeAmount is recomputed from the reloaded rows rather than taken
						// from the Collection section, so it depends on which section comes later.
						ExchangeProductsDataFilling(innerElements);
						UpdateExchangeSummaryData();
					}
					else if(innerElements.Name.ToString() == "Loyality")
					{
						// Restores the card number and redemption points.
						LoyalityPointsFilling(innerElements);
					}
					else if(innerElements.Name.ToString() == "Coupons")
					{
						// Coupons are appended to the current list, which is not cleared first.
						CouponsDataSourceFilling(innerElements);
					}
				}
			}
		}

		/// <summary>
		/// Reads each HeaderData child; with several children, the last one's values win. BranchId,
		/// LocationId, AccountId, PriceListId and Remarks are read without null checks, so those
		/// attributes must be present.
		/// </summary>
		private void HeaderFillingValues(XElement headerXEle, bool editMode)
		{
			// Optional attributes are checked for null, and missing ones leave the current header
			// value in place.
			foreach(XElement row in headerXEle.Elements())
			{
				// In edit mode the saved TransId and date are kept. When copying, the source
				// TransId is recorded as both the copy and hold reference, TransId is reset to 0
				// so the save creates a new voucher, and the date becomes today.
				if(editMode)
				{
					// TransId and Date are required in edit mode and converted without checks.
					_transId = Convert.ToInt64(row.Attribute("TransId").Value);
					_headerData.Date = Convert.ToDateTime(row.Attribute("Date").Value);
					if(row.Attribute("AreaId") != null)
					{
						// AreaId carries the copy source TransId, matching how
						// GetHeaderDataXElement writes it.
						_headerData.CopyVNoTransId = Convert.ToInt64(row.Attribute("AreaId").Value);
					}
				}
				else
				{
					// When copying, a missing TransId leaves the copy and hold references
					// unchanged.
					if(row.Attribute("TransId") != null)
					{
						_headerData.CopyVNoTransId = Convert.ToInt64(row.Attribute("TransId").Value);
						_headerData.HoldedAgainstTransId = Convert.ToInt64(row.Attribute("TransId").Value);
					}
					// A zero TransId makes every writer stamp 0, so the next save creates a new
					// voucher.
					_transId = 0;

					// The copy takes the current date and time, not the saved date.
					_headerData.Date = DateTime.Now;
				}
				// Branch and Location are looked up without a null check on the attribute.
				_headerData.Branch = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("BranchId").Value);
				_headerData.Location = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("LocationId").Value);
				// Without BinId, the current StorageBin is kept.
				if(row.Attribute("BinId") != null)
				{
					_headerData.StorageBin = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("BinId").Value);
				}
				if(row.Attribute("TransactedUser") != null)
				{
					_headerData.TransactedUser = row.Attribute("TransactedUser").Value;
				}
				if(row.Attribute("ProjectId") != null)
				{
					_headerData.Scheme = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ProjectId").Value);
				}

				// The party is replaced on every reload.
				_headerData.Party = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("AccountId").Value);

				// A ContraAccountId of 0 or less keeps the current sales account.
				if(row.Attribute("ContraAccountId") != null && Convert.ToInt64(row.Attribute("ContraAccountId").Value) > 0)
				{
					_headerData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ContraAccountId").Value);
				}

				if(row.Attribute("ExecutiveId") != null)
					_headerData.Executive = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ExecutiveId").Value);

				// A TaxClassId of 0 or less keeps the current tax class.
				if(row.Attribute("TaxClassId") != null)
				{
					if(Convert.ToInt64(row.Attribute("TaxClassId").Value) > 0)
					{
						_headerData.TaxClass = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("TaxClassId").Value);
					}
				}
				// The price list is always replaced, so PriceListId must be present.
				_headerData.PriceList = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("PriceListId").Value);

				if(row.Attribute("SHEdCessAccountId") != null)
					_headerData.DiscStructure = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("SHEdCessAccountId").Value);

				// Remarks is required and read without a null check.
				_headerData.Remarks = row.Attribute("Remarks").Value;

				// The card flag text is stored as-is on the header as well as converted below.
				if(row.Attribute("MRVNoId") != null)
				{
					_headerData.MrVNo = row.Attribute("MRVNoId").Value;
				}

				if(row.Attribute("MRVNoId") != null)
				{
					// Any nonzero number gives true; for example "1" sets CardChecked and "0"
					// clears it. Text that is not a number throws.
					_summaryData.CardChecked = Convert.ToBoolean(Convert.ToInt64(row.Attribute("MRVNoId").Value));
				}

				if(row.Attribute("RefBillNo") != null)
					_headerData.RefBillNo = row.Attribute("RefBillNo").Value;
				if(row.Attribute("RefBillDate") != null)
					_headerData.RefBillDate = Convert.ToDateTime(row.Attribute("RefBillDate").Value);
				if(row.Attribute("LRNo") != null)
					_headerData.LRNo = row.Attribute("LRNo").Value;
				if(row.Attribute("LRDate") != null)
					_headerData.LRDate = Convert.ToDateTime(row.Attribute("LRDate").Value);
				// Broker, Waybill and Vehicle go into address lines for temporary delivery notes,
				// and into their own fields for delivery notes. For other menus they are not
				// loaded.
				if(row.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.TemporaryDeliveryNote))
				{
					_headerData.Address1 = row.Attribute("Broker").Value;
				}
				if(row.Attribute("Broker") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DeliveryNote))
				{
					_headerData.Broker = row.Attribute("Broker").Value;
				}
				if(row.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.TemporaryDeliveryNote))
				{
					_headerData.Address2 = row.Attribute("Waybill").Value;
				}
				if(row.Attribute("Waybill") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DeliveryNote))
				{
					_headerData.Waybill = row.Attribute("Waybill").Value;
				}
				if(row.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.TemporaryDeliveryNote))
				{
					_headerData.Address3 = row.Attribute("Vehicle").Value;
				}
				if(row.Attribute("Vehicle") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DeliveryNote))
				{
					_headerData.Vehicle = row.Attribute("Vehicle").Value;
				}
				if(row.Attribute("Driver") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DeliveryNote))
				{
					_headerData.Driver = row.Attribute("Driver").Value;
				}
				// CreditBill is restored only when a Driver attribute is also present, because of
				// the nested condition. TryParse leaves it at 0 when the text is not a number.
				if(row.Attribute("Driver") != null)
					if(row.Attribute("EdCessAccountId") != null)
					{
						int tempInt = 0;
						Int32.TryParse(row.Attribute("EdCessAccountId").Value, out tempInt);
						_summaryData.CreditBill = tempInt;
					}

				// Any positive value sets Inclusive, and zero or a negative value clears it.
				if(row.Attribute("OrderVNoId") != null)
				{
					if(Convert.ToInt64(row.Attribute("OrderVNoId").Value) > 0)
					{
						this._summaryData.Inclusive = true;
					}
					else
					{
						this._summaryData.Inclusive = false;
					}
				}

				// Currency, rate type, agent, voucher type and division use GetCommonMstData
				// rather than the database lookup used above.
				if(row.Attribute("CurrencyId") != null)
					_headerData.Currency = lh.GetCommonMstData(row.Attribute("CurrencyId").Value);
				if(row.Attribute("ExchangeRateTypeId") != null)
					_headerData.ExchangeRateType = lh.GetCommonMstData(row.Attribute("ExchangeRateTypeId").Value);
				// The saved rate is used instead of any rate the header currently holds.
				if(row.Attribute("ExchangeRate") != null)
					_headerData.ExchangeRate = Convert.ToDecimal(row.Attribute("ExchangeRate").Value);
				if(row.Attribute("AgentId") != null)
					_headerData.Agent = lh.GetCommonMstData(row.Attribute("AgentId").Value);
				if(row.Attribute("VoucherTypeId") != null)
					_headerData.VoucherType = lh.GetCommonMstData(row.Attribute("VoucherTypeId").Value);

				if(row.Attribute("DivisionId") != null)
					_headerData.Division = lh.GetCommonMstData(row.Attribute("DivisionId").Value);

				// A positive TransporterId fills the transporter only for temporary delivery
				// notes. For every other menu it is loaded as the cash account.
				if(row.Attribute("TransporterId") != null)
				{
					if(Convert.ToInt64(row.Attribute("TransporterId").Value) > 0)
					{
						if(_menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.TemporaryDeliveryNote))
						{
							_headerData.Transporter = lh.GetCommonMstData(row.Attribute("TransporterId").Value);
						}
						else
						{
							_headerData.CashAccount = lh.GetCommonMstData(row.Attribute("TransporterId").Value);
						}
					}
				}
				// BeatId carries ApplyTotalBillDisc, matching the header writer.
				if(row.Attribute("BeatId") != null)
				{
					int tempApplyTotalBillDisc = 0;
					// When the text does not parse, ApplyTotalBillDisc keeps its current value.
					if(Int32.TryParse(row.Attribute("BeatId").Value, out tempApplyTotalBillDisc))
						_summaryData.ApplyTotalBillDisc = tempApplyTotalBillDisc;
				}
			}
		}

		/// <summary>
		/// The body is cleared before loading. The notCopyVNo flag is the edit-mode flag passed in
		/// by the caller. When it is false, the pending quantity, tax rates and per-quantity bill
		/// discount are not restored, so a copied voucher recomputes them.
		/// </summary>
		private void BodyFillingValues(XElement productsXEle, bool notCopyVNo)
		{
			// Existing rows are dropped, so the Products section replaces the body rather than
			// adding to it.
			_bodyDataSource.Clear();

			// Only ProductsData children become rows; other children are ignored.
			foreach(XElement row in productsXEle.Elements())
			{
				if(row.Name.ToString() == "ProductsData")
				{
					// Each row is built with a reference back to this view model, like rows
					// created on screen.
					AdvancedPOSBodyData _bodyData = new AdvancedPOSBodyData(this);

					// Barcode rate data sits two levels below the product element. It is read
					// first, so the RMA branches below can overwrite the same fields.
					foreach(XElement innerElements in row.Elements().Elements())
					{
						if(innerElements.Name.ToString() == "ProductsBarcodesData")
						{
							if(innerElements.Attribute("PRate") != null)
							{
								_bodyData.PRate = Convert.ToDecimal(innerElements.Attribute("PRate").Value);
							}
							if(innerElements.Attribute("SalesRate") != null)
							{
								_bodyData.SalesRate = Convert.ToDecimal(innerElements.Attribute("SalesRate").Value);
							}
							if(innerElements.Attribute("RatioWithVAT") != null)
							{
								_bodyData.RatioWithVAT = Convert.ToDecimal(innerElements.Attribute("RatioWithVAT").Value);
							}
							if(innerElements.Attribute("RatioWithoutVAT") != null)
							{
								_bodyData.RatioWithoutVAT = Convert.ToDecimal(innerElements.Attribute("RatioWithoutVAT").Value);
							}
							if(innerElements.Attribute("CurrencyId") != null)
							{
								_bodyData.CurrencyId = Convert.ToInt64(innerElements.Attribute("CurrencyId").Value);
							}
							if(innerElements.Attribute("ExchangeRate") != null)
							{
								_bodyData.ExchangeRate = Convert.ToDecimal(innerElements.Attribute("ExchangeRate").Value);
							}
						}
					}

					// ProductId is required. The product must be set before the balance lookup at
					// the end of this row.
					_bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ProductId").Value);
					// The barcode-related values (rates, currency, exchange rate) are read from
					// different columns depending on the source document type: an issue memo under
					// RMA, a delivery note under RMA, or neither.
					if(TalleTor.Constants.LoginUserOptions.EnableRMA
						&& TalleTor.Constants.LoginUserOptions.EnableTransactionLevelProductAttributes
						&& row.Attribute("MenuItemId") != null
						&& new VoucherDataHelper().IsValidMenu(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.IssueMemo),
						 Convert.ToInt32(row.Attribute("MenuItemId").Value)))
					{
						if(row.Attribute("FreeQty") != null)
						{
							_bodyData.ExchangeRate = Convert.ToDecimal(row.Attribute("FreeQty").Value);
						}
						if(row.Attribute("ProjectId") != null)
						{
							_bodyData.CurrencyId = Convert.ToInt64(row.Attribute("ProjectId").Value);
						}
						if(row.Attribute("BED") != null)
						{
							_bodyData.PRate = Convert.ToDecimal(row.Attribute("BED").Value);
						}
						// The per-row bill discount is restored from BED only for temporary
						// delivery notes, and only when the header set ApplyTotalBillDisc.
						if(row.Attribute("BED") != null && _menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.TemporaryDeliveryNote))
						{
							// This relies on ApplyTotalBillDisc having been restored from the
							// Header section earlier.
							if(_summaryData.ApplyTotalBillDisc != 0)
								_bodyData.BillDisc = Convert.ToDecimal(row.Attribute("BED").Value);
						}
						if(row.Attribute("CustomsDuty") != null)
						{
							_bodyData.SalesRate = Convert.ToDecimal(row.Attribute("CustomsDuty").Value);
						}
						if(row.Attribute("CustomsDutyRate") != null)
						{
							_bodyData.RatioWithVAT = Convert.ToDecimal(row.Attribute("CustomsDutyRate").Value);
						}
						if(row.Attribute("AddlDuty") != null)
						{
							_bodyData.RatioWithoutVAT = Convert.ToDecimal(row.Attribute("AddlDuty").Value);
						}
					}
					else if(TalleTor.Constants.LoginUserOptions.EnableRMA
						&& row.Attribute("MenuItemId") != null
						&& Convert.ToInt32(row.Attribute("MenuItemId").Value) == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.DeliveryNote))
					{
						if(row.Attribute("CustomsDuty") != null)
						{
							_bodyData.PRate = Convert.ToDecimal(row.Attribute("CustomsDuty").Value);
						}
						if(row.Attribute("CustomsDutyRate") != null)
						{
							_bodyData.RatioWithVAT = Convert.ToDecimal(row.Attribute("CustomsDutyRate").Value);
						}
						if(row.Attribute("AddlDutyRate") != null)
						{
							_bodyData.RatioWithoutVAT = Convert.ToDecimal(row.Attribute("AddlDutyRate").Value);
						}
						if(row.Attribute("AddlDuty") != null)
						{
							_bodyData.SalesRate = Convert.ToDecimal(row.Attribute("AddlDuty").Value);
						}
						if(row.Attribute("FreeUnitId") != null)
						{
							_bodyData.CurrencyId = Convert.ToInt64(row.Attribute("FreeUnitId").Value);
						}
						if(row.Attribute("BEDRate") != null)
						{
							_bodyData.ExchangeRate = Convert.ToDecimal(row.Attribute("BEDRate").Value);
						}
					}
					else
					{
						// Without RMA, the CustomsDuty pair maps back to MaxRate and NLC,
						// mirroring the product writer.
						if(row.Attribute("CustomsDutyRate") != null)
						{
							_bodyData.MaxRate = Convert.ToDecimal(row.Attribute("CustomsDutyRate").Value);
						}
						if(row.Attribute("CustomsDuty") != null)
						{
							_bodyData.NLC = Convert.ToDecimal(row.Attribute("CustomsDuty").Value);
						}
					}

					// Without UnitId, the row keeps its default unit.
					if(row.Attribute("UnitId") != null)
					{
						_bodyData.Unit = lh.GetCommonMstData(row.Attribute("UnitId").Value);
					}

					// RNo is required here. GetProductsDataXElementRowWise renumbers rows on the
					// next save.
					_bodyData.RNo = Convert.ToInt32(row.Attribute("RNo").Value);
					// AgentId carries the parent row of a scheme item. When it does not parse, the
					// row stays at 0 and is treated as an ordinary product by the barcode writers.
					if(row.Attribute("AgentId") != null)
					{
						int tempRefRNo = 0;
						Int32.TryParse(row.Attribute("AgentId").Value, out tempRefRNo);
						_bodyData.RefProductRNo = tempRefRNo;
					}

					// Description comes from the product master, not from the saved row.
					_bodyData.Description = _bodyData.Product.Description;

					// An ExecutiveId of 0 or less keeps the row's default executive.
					if(row.Attribute("ExecutiveId") != null && Convert.ToInt64(row.Attribute("ExecutiveId").Value) > 0)
					{
						_bodyData.Executive = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ExecutiveId").Value);
					}

					// ContraAccountId is required for every product row.
					_bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ContraAccountId").Value);

					if(row.Attribute("ColorId") != null && Convert.ToInt64(row.Attribute("ColorId").Value) > 0)
					{
						_bodyData.Color = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ColorId").Value);
					}
					if(row.Attribute("SizeId") != null && Convert.ToInt64(row.Attribute("SizeId").Value) > 0)
					{
						_bodyData.Size = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("SizeId").Value);
					}

					// Qty is required and drives QtyInBase, PendingRaisedQty and AvailableQty
					// below.
					_bodyData.Qty = Convert.ToDecimal(row.Attribute("Qty").Value);
					// QtyInBase uses the CF already on the new row, because CF is not read from
					// the XML here. For example, Qty 5 with CF 12 gives 60.
					_bodyData.QtyInBase = _bodyData.Qty * _bodyData.CF;
					// Only in edit mode is the saved quantity remembered as already raised, so
					// DoNotAllowNegativeStockValidation can add it back.
					if(notCopyVNo)
					{
						if(TalleTor.Constants.LoginUserOptions.EnableRMA &&
							(_bodyData.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.NonSerial)
								|| _bodyData.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.ExpiryProduct)
								|| _bodyData.IsSerialNoProduct.Equals((long) PrivoLia.BarcodeTypeId.BatchProduct)))
						{
							// RMA barcoded rows keep this in entry units, matching the per-row
							// check in DoNotAllowNegativeStockValidation.
							_bodyData.PendingRaisedQty = _bodyData.Qty;
						}
						else
						{
							// All other rows keep this in base units, matching the pooled
							// QtyInBase check.
							_bodyData.PendingRaisedQty = _bodyData.QtyInBase;
						}
					}

					// TransporterId carries the row's scheme, as written by the product writer.
					if(row.Attribute("TransporterId") != null)
					{
						_bodyData.Scheme = lh.GetCommonMstData(row.Attribute("TransporterId").Value);
					}

					if(row.Attribute("MRP") != null)
					{
						_bodyData.MRP = Convert.ToDecimal(row.Attribute("MRP").Value);
					}
					if(row.Attribute("BEDRate") != null)
					{
						_bodyData.MinRate = Convert.ToDecimal(row.Attribute("BEDRate").Value);
					}
					if(row.Attribute("Date1") != null)
					{
						_bodyData.ExpiryDate = Convert.ToDateTime(row.Attribute("Date1").Value);
						_bodyData.ExpiryDateString = _bodyData.ExpiryDateAsddMMyyyy;
					}

					// Rate, Gross, DiscRate, Disc and GrossMinusDisc are required attributes.
					_bodyData.Rate = Convert.ToDecimal(row.Attribute("Rate").Value);

					_bodyData.Gross = Convert.ToDecimal(row.Attribute("Gross").Value);
					_bodyData.DiscRate = Convert.ToDecimal(row.Attribute("DiscRate").Value);
					_bodyData.Disc = Convert.ToDecimal(row.Attribute("Disc").Value);
					if(row.Attribute("AddlDiscRate") != null)
						_bodyData.AddlDiscRate = Convert.ToDecimal(row.Attribute("AddlDiscRate").Value);
					if(row.Attribute("AddlDisc") != null)
						_bodyData.AddlDisc = Convert.ToDecimal(row.Attribute("AddlDisc").Value);
					_bodyData.GrossMinusDisc = Convert.ToDecimal(row.Attribute("GrossMinusDisc").Value);

					// When copying, tax rates and the per-quantity bill discount keep the values a
					// new row starts with.
					if(notCopyVNo)
					{
						if(row.Attribute("VATRate") != null)
						{
							// A zero or negative rate keeps the row's current VATRate.
							if(Convert.ToDecimal(row.Attribute("VATRate").Value) > 0)
							{
								_bodyData.VATRate = Convert.ToDecimal(row.Attribute("VATRate").Value);
							}
						}
						if(row.Attribute("CSTRate") != null)
						{
							if(Convert.ToDecimal(row.Attribute("CSTRate").Value) > 0)
							{
								_bodyData.CSTRate = Convert.ToDecimal(row.Attribute("CSTRate").Value);
							}
						}

						// For example, an AddlDuty of 30 on Qty 3 gives 10 per quantity. The Qty
						// check avoids division by zero.
						if(_bodyData.Qty > 0)
						{
							// AddlDuty carries the row's BillDiscAfterNet as written by the
							// product writer.
							if(row.Attribute("AddlDuty") != null)
								_bodyData.BillDiscAfterNetPerQty = Convert.ToDecimal(row.Attribute("AddlDuty").Value) / _bodyData.Qty;
						}
					}

					if(row.Attribute("LineInfo") != null)
					{
						_bodyData.LineInfo = Convert.ToString(row.Attribute("LineInfo").Value);
					}
					if(row.Attribute("Narration1") != null)
					{
						_bodyData.Narration1 = Convert.ToString(row.Attribute("Narration1").Value);
					}
					if(row.Attribute("Narration3") != null)
					{
						_bodyData.ConsignmentNo = Convert.ToString(row.Attribute("Narration3").Value);
					}
					if(row.Attribute("Narration2") != null)
					{
						_bodyData.PartNo2 = Convert.ToString(row.Attribute("Narration2").Value);
					}

					// Color and Size are loaded again here without the positivity checks above.
					// These lines therefore overwrite the earlier master lookups and require both
					// attributes to be present.
					_bodyData.Color = lh.GetCommonMstData(row.Attribute("ColorId").Value);
					// AreaId, BeatId and RouteId carry Brand, Category and SubCategory, mirroring
					// the product writer, and all three are required.
					_bodyData.Brand = lh.GetCommonMstData(row.Attribute("AreaId").Value);
					_bodyData.Size = lh.GetCommonMstData(row.Attribute("SizeId").Value);
					_bodyData.Category = lh.GetCommonMstData(row.Attribute("BeatId").Value);
					_bodyData.SubCategory = lh.GetCommonMstData(row.Attribute("RouteId").Value);

					if(row.Attribute("TypeId") != null)
						_bodyData.Type = lh.GetCommonMstData(row.Attribute("TypeId").Value);

					if(row.Attribute("SubTypeId") != null)
						_bodyData.SubType = lh.GetCommonMstData(row.Attribute("SubTypeId").Value);

					if(row.Attribute("StyleId") != null)
						_bodyData.Style = lh.GetCommonMstData(row.Attribute("StyleId").Value);

					if(row.Attribute("VariantId") != null)
						_bodyData.Variant = lh.GetCommonMstData(row.Attribute("VariantId").Value);

					if(row.Attribute("MarginRate") != null)
						_bodyData.MarginPercentage = Convert.ToDecimal(row.Attribute("MarginRate").Value);

					if(row.Attribute("SDiscRate") != null)
						_bodyData.SaleDiscPercentage = Convert.ToDecimal(row.Attribute("SDiscRate").Value);

					if(row.Attribute("PendingId") != null)
					{
						_bodyData.PendingId = Convert.ToInt64(row.Attribute("PendingId").Value);
					}

					// LineInfo is required here, because the product writer puts the barcode in
					// both LineInfo and Barcode.
					_bodyData.Barcode = row.Attribute("LineInfo").Value;

					if(TalleTor.Constants.LoginUserOptions.EnableRMA)
					{
						if(row.HasElements)
						{
							if(Convert.ToInt32(row.Attribute("FreeUnitId").Value) == 1)
							{
								foreach(XElement rmaRow in row.Elements())
								{
									if(rmaRow.Name.ToString() == "RMAData")
									{
									}
								}
							}
						}
					}
					// The available quantity adds this row's own quantity back onto the current
					// balance. The stock already taken by the saved voucher therefore counts as
					// available while editing.
					_bodyData.AvailableQty = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.Product) + _bodyData.Qty;   //added for checking Qty availability

					// The row is added only after every field, including AvailableQty, has been
					// set.
					_bodyDataSource.Add(_bodyData);
				}
			}
		}

		/// <summary>
		/// Builds one body row from each ProductsBarcodesData child. Unit and amounts come from a
		/// ProductsData element nested two levels down; QtyInBase, RNo and SalesAccount are not set
		/// here.
		/// </summary>
		private void ProductBarcodesFillingValues(XElement headerXEle)
		{
			foreach(XElement row in headerXEle.Elements())
			{
				if(row.Name.ToString() == "ProductsBarcodesData")
				{
					// Each barcode row becomes its own body row, even when several share a
					// product.
					AdvancedPOSBodyData _bodyData = new AdvancedPOSBodyData(this);
					_bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("ProductId").Value);
					_bodyData.Barcode = row.Attribute("Barcode").Value;
					_bodyData.Color = lh.GetCommonMstData(row.Attribute("ColorId").Value);
					_bodyData.Size = lh.GetCommonMstData(row.Attribute("SizeId").Value);
					// ProductId, Barcode, ColorId, SizeId, Qty and Rate are required on the
					// barcode element.
					_bodyData.Qty = Convert.ToDecimal(row.Attribute("Qty").Value);
					_bodyData.Rate = Convert.ToDecimal(row.Attribute("Rate").Value);
					if(row.Attribute("PRate") != null)
					{
						_bodyData.PRate = Convert.ToDecimal(row.Attribute("PRate").Value);
					}
					if(row.Attribute("SalesRate") != null)
					{
						_bodyData.SalesRate = Convert.ToDecimal(row.Attribute("SalesRate").Value);
					}
					if(row.Attribute("RatioWithVAT") != null)
					{
						_bodyData.RatioWithVAT = Convert.ToDecimal(row.Attribute("RatioWithVAT").Value);
					}
					if(row.Attribute("RatioWithoutVAT") != null)
					{
						_bodyData.RatioWithoutVAT = Convert.ToDecimal(row.Attribute("RatioWithoutVAT").Value);
					}
					// When no nested ProductsData exists, the row keeps default unit and zero
					// amounts.
					foreach(XElement innerElements in row.Elements().Elements())
					{
						if(innerElements.Name.ToString() == "ProductsData")
						{
							// All six amount attributes are required on the nested element.
							_bodyData.Unit = lh.GetCommonMstData(innerElements.Attribute("UnitId").Value);
							_bodyData.Gross = Convert.ToDecimal(innerElements.Attribute("Gross").Value);
							_bodyData.DiscRate = Convert.ToDecimal(innerElements.Attribute("DiscRate").Value);
							_bodyData.Disc = Convert.ToDecimal(innerElements.Attribute("Disc").Value);
							_bodyData.VATRate = Convert.ToDecimal(innerElements.Attribute("VATRate").Value);
							_bodyData.VAT = Convert.ToDecimal(innerElements.Attribute("VAT").Value);

							_bodyData.Net = Convert.ToDecimal(innerElements.Attribute("Net").Value);
						}
					}
					// Rows are appended to the body, which this method does not clear.
					_bodyDataSource.Add(_bodyData);
				}
			}
		}

		/// <summary>
		/// Restores collection amounts, payment accounts and customer contact fields. With several
		/// children, the last one wins.
		/// </summary>
		private void CollectionValuesFillingProcess(XElement headerXEle)
		{
			foreach(XElement row in headerXEle.Elements())
			{
				// Cash, card and loyalty accounts are looked up without attribute null checks, so
				// all three ids must be present.
				_headerData.CashAccount = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("CashAccountId").Value);
				_headerData.CardAccount = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("CardAccountId").Value);
				_headerData.LoyalityAccount = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("LoyalityAccId").Value);
				_summaryData.RedimValue = Convert.ToDecimal(row.Attribute("RedimValue").Value);
				if(row.Attribute("CreditVoucherAmount") != null)
				{
					_summaryData.CreditVoucherAmount = Convert.ToDecimal(row.Attribute("CreditVoucherAmount").Value);
				}
				if(row.Attribute("ExchangeAmount") != null)
				{
					_summaryData.ExchangeAmount = Convert.ToDecimal(row.Attribute("ExchangeAmount").Value);
				}
				// Roundoff, AfterRoundoff and BillValue are restored as saved, not recalculated.
				_summaryData.Roundoff = Convert.ToDecimal(row.Attribute("Roundoff").Value);
				_summaryData.AfterRoundoff = Convert.ToDecimal(row.Attribute("AfterRoundoff").Value);
				_summaryData.BillValue = Convert.ToDecimal(row.Attribute("BillValue").Value);
				_headerData.Customer = row.Attribute("Customer").Value;
				_headerData.MobileNo = row.Attribute("MobileNo").Value;
				_headerData.Email = row.Attribute("Email").Value;
				_headerData.DOB = Convert.ToDateTime(row.Attribute("DOB").Value);
				if(row.Attribute("CouponAccId") != null)
				{
					_headerData.CouponAccount = lh.GetCommonMstData(row.Attribute("CouponAccId").Value);
				}
				if(row.Attribute("CouponsAmount") != null)
				{
					_summaryData.CouponsAmount = Convert.ToDecimal(row.Attribute("CouponsAmount").Value);
				}

				// Card, Cash and Refund are required attributes.
				_summaryData.Card = Convert.ToDecimal(row.Attribute("Card").Value);
				_summaryData.Cash = Convert.ToDecimal(row.Attribute("Cash").Value);
				_summaryData.Refund = Convert.ToDecimal(row.Attribute("Refund").Value);
				if(row.Attribute("InstrumentNo") != null)
				{
					_headerData.InstNo = row.Attribute("InstrumentNo").Value;
				}
				if(row.Attribute("InstrumentDetails") != null)
				{
					_headerData.InstDetails = row.Attribute("InstrumentDetails").Value;
				}
			}
		}

		/// <summary>
		/// Rebuilds the charges list from saved rows. Any earlier rows, including the blank one,
		/// are removed first.
		/// </summary>
		private void ChargesDeductionsFillingValues(XElement headerXEle)
		{
			// Cleared before loading, so the section replaces the list.
			_chargesDeductionDataSource.Clear();
			foreach(XElement rowXElement in headerXEle.Elements())
			{
				if(rowXElement.Name.ToString() == "ChargesDeductionsData")
				{
					// Each saved charge/deduction row is rebuilt with the same constructor
					// arguments as the blank row, so it starts with the current voucher date and
					// tax class before its account and amounts are set.
					PrivoLia.TransactionsModel.ChargesDeductionData ChargesDeductionRow = new PrivoLia.TransactionsModel.ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2");
					// AccountId, Charges, Deductions, ExecutiveId and LineInfo are required on
					// each row.
					ChargesDeductionRow.Account = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("AccountId").Value);
					ChargesDeductionRow.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
					ChargesDeductionRow.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
					// The executive is matched by Id in the login session's master list, not
					// looked up in the database.
					List<PrivoLia.CommonMstData> el = TalleTor.Constants.LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
					// With no match, the row keeps the executive its constructor gave it.
					if(el != null && el.Count > 0)
					{
						ChargesDeductionRow.Executive = el[0];
					}
					ChargesDeductionRow.LineInfo = rowXElement.Attribute("LineInfo").Value;
					// Only ChargesDeductionsData children are loaded; other children are ignored.
					_chargesDeductionDataSource.Add(ChargesDeductionRow);
				}
			}
			// A blank trailing row is always appended after the saved rows. The writers skip the
			// last row (they stop at Count - 1), so it is never saved, and removing it would drop
			// a real charge row on the next save.
			_chargesDeductionDataSource.Add(new PrivoLia.TransactionsModel.ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
		}

		/// <summary>
		/// Restores saved totals and settings from SummaryData rather than recalculating them from
		/// rows.
		/// </summary>
		private void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
		{
			foreach(XElement rowXElement in headerXEle.Elements())
			{
				if(rowXElement.Name.ToString() == "SummaryData")
				{
					// Charges and Deductions are taken as saved, so they can differ from
					// UpdateChargesDeductionsData run over the reloaded rows.
					_summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
					_summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
					if(rowXElement.Attribute("BillDiscRate") != null)
					{
						_summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
					}
					// RoundoffTypeId is required. A type missing from roundoffTypeList leaves
					// RoundoffType unchanged.
					List<PrivoLia.MstType> roundoffType = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
					// The first matching type is used.
					if(roundoffType != null && roundoffType.Count > 0)
					{
						_summaryData.RoundoffType = roundoffType[0];
					}
					if(rowXElement.Attribute("OtherCosts") != null)
					{
						_summaryData.TotalBillDisc = Convert.ToDecimal(rowXElement.Attribute("OtherCosts").Value);
					}
				}
			}
		}

		/// <summary>
		/// Only the PendingId attribute is read; the saved setoff amount comes from the Collection
		/// section.
		/// </summary>
		private void SetCreditVoucherPendingId(XElement XEle)
		{
			foreach(XElement xeCollection in XEle.Elements())
			{
				// When several setoff rows exist, the last one's PendingId is kept. It is also
				// remembered as the edited credit voucher id.
				_summaryData.PendingId = Convert.ToInt64(xeCollection.Attribute("PendingId").Value);
				_cvEditedPendingId = _summaryData.PendingId;
			}
		}

		/// <summary>
		/// Rebuilds the exchange rows from saved data, replacing the current list. ExchangeAmount
		/// is recomputed by the caller afterward.
		/// </summary>
		private void ExchangeProductsDataFilling(XElement XEle)
		{
			// Cleared first, so the section replaces the list.
			_exchangebodyDataSource.Clear();
			foreach(XElement erow in XEle.Elements())
			{
				AccountingExchangeData _exchangebodydata = new AccountingExchangeData();
				// BillDate and ExchangeVoucherNo are optional and stay at their defaults when
				// absent.
				if(erow.Attribute("BillDate") != null)
					_exchangebodydata.BillDate = erow.Attribute("BillDate").Value;

				if(erow.Attribute("ExchangeVoucherNo") != null)
					_exchangebodydata.VoucherNo = erow.Attribute("ExchangeVoucherNo").Value;

				// VoucherNo carries the row's TransId, as written by GetExchangeXElementData.
				if(erow.Attribute("VoucherNo") != null)
				{
					long numericValue = 0;
					// Text that is not a number leaves TransId at its default.
					if(Int64.TryParse(erow.Attribute("VoucherNo").Value, out numericValue))
					{
						_exchangebodydata.TransId = numericValue;
					}
				}

				// Barcode, ProductId, ExecutiveId, ColorId and SizeId are required.
				_exchangebodydata.Barcode = erow.Attribute("Barcode").Value;
				_exchangebodydata.Product = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("ProductId").Value);
				_exchangebodydata.Description = _exchangebodydata.Product.Description;
				_exchangebodydata.Executive = lh.GetCommonMstData(erow.Attribute("ExecutiveId").Value);
				_exchangebodydata.Color = lh.GetCommonMstData(erow.Attribute("ColorId").Value);
				_exchangebodydata.Size = lh.GetCommonMstData(erow.Attribute("SizeId").Value);
				if(erow.Attribute("IssuedQty") != null)
					_exchangebodydata.IssuedQty = Convert.ToDecimal(erow.Attribute("IssuedQty").Value);
				if(erow.Attribute("ReturnedQty") != null)
					_exchangebodydata.ReturnedQty = Convert.ToDecimal(erow.Attribute("ReturnedQty").Value);
				// Qty is required. Its sign is removed below before it is used.
				_exchangebodydata.Qty = Convert.ToDecimal(erow.Attribute("Qty").Value);
				// Saved exchange quantities may be stored negative, and they are made positive
				// here. PreviousQty is captured after this step.
				if(_exchangebodydata.Qty < 0)
				{
					_exchangebodydata.Qty = -(_exchangebodydata.Qty);
				}
				// CF is read here, although the exchange writer always saves 1.
				_exchangebodydata.CF = Convert.ToDecimal(erow.Attribute("CF").Value);
				_exchangebodydata.Rate = Convert.ToDecimal(erow.Attribute("Rate").Value);
				// For example, a saved Qty of -2 becomes 2, and PreviousQty is 2.
				_exchangebodydata.PreviousQty = _exchangebodydata.Qty;
				_exchangebodydata.PRate = Convert.ToDecimal(erow.Attribute("PRate").Value);
				_exchangebodydata.SRate = Convert.ToDecimal(erow.Attribute("SalesRate").Value);
				_exchangebodydata.MRP = Convert.ToDecimal(erow.Attribute("MRP").Value);
				_exchangebodydata.ExpiryDate = Convert.ToDateTime(erow.Attribute("ExpiryDate").Value);
				_exchangebodydata.CurrencyId = Convert.ToInt64(erow.Attribute("CurrencyId").Value);
				_exchangebodydata.ExchangeRate = Convert.ToDecimal(erow.Attribute("ExchangeRate").Value);
				// Brand, Category and SubCategory are required and looked up in the database.
				_exchangebodydata.Brand = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("BrandId").Value);
				_exchangebodydata.Category = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("CategoryId").Value);
				_exchangebodydata.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("SubCategoryId").Value);
				if(erow.Attribute("TypeId") != null)
					_exchangebodydata.Type = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("TypeId").Value);
				if(erow.Attribute("SubTypeId") != null)
					_exchangebodydata.SubType = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("SubTypeId").Value);
				if(erow.Attribute("StyleId") != null)
					_exchangebodydata.Style = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("StyleId").Value);
				if(erow.Attribute("VariantId") != null)
					_exchangebodydata.Variant = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("VariantId").Value);
				if(erow.Attribute("MarginRate") != null)
					_exchangebodydata.MarginPercentage = Convert.ToDecimal(erow.Attribute("MarginRate").Value);
				if(erow.Attribute("SDiscRate") != null)
					_exchangebodydata.SaleDiscPercentage = Convert.ToDecimal(erow.Attribute("SDiscRate").Value);
				_exchangebodydata.ConsignmentNo = erow.Attribute("ConsignmentNo").Value;
				_exchangebodydata.PartNo2 = erow.Attribute("PartNo2").Value;
				_exchangebodydata.RatioWithVAT = Convert.ToDecimal(erow.Attribute("RatioWithVAT").Value);
				_exchangebodydata.RatioWithoutVAT = Convert.ToDecimal(erow.Attribute("RatioWithoutVAT").Value);
				_exchangebodydata.Gross = Convert.ToDecimal(erow.Attribute("Gross").Value);
				_exchangebodydata.DiscRate = Convert.ToDecimal(erow.Attribute("DiscRate").Value);
				_exchangebodydata.Disc = Convert.ToDecimal(erow.Attribute("Disc").Value);
				_exchangebodydata.VATRate = Convert.ToDecimal(erow.Attribute("VATRate").Value);
				_exchangebodydata.VAT = Convert.ToDecimal(erow.Attribute("VAT").Value);
				_exchangebodydata.CSTRate = Convert.ToDecimal(erow.Attribute("CSTRate").Value);
				_exchangebodydata.CST = Convert.ToDecimal(erow.Attribute("CST").Value);
				_exchangebodydata.Net = Convert.ToDecimal(erow.Attribute("Net").Value);
				// The Qty check avoids division by zero.
				if(_exchangebodydata.Qty > 0)
				{
					// GrossMinusDisc carries BillDiscAfterNet, so for example 50 on Qty 2 gives 25
					// per quantity.
					if(erow.Attribute("GrossMinusDisc") != null)
						_exchangebodydata.BillDiscAfterNetPerQty = Convert.ToDecimal(erow.Attribute("GrossMinusDisc").Value) / _exchangebodydata.Qty;
				}
				// AssVal is required and feeds the exchange ledger and stock lines on the next
				// save.
				_exchangebodydata.AssVal = Convert.ToDecimal(erow.Attribute("AssVal").Value);

				// Rows are added in saved order, which becomes the exchange RNo order on the next
				// save.
				this._exchangebodyDataSource.Add(_exchangebodydata);
			}
		}

		/// <summary>
		/// Reads LCardNo, RedimPoints and AvailablePoints; with several children, the last one
		/// wins.
		/// </summary>
		private void LoyalityPointsFilling(XElement XEle)
		{
			foreach(XElement erow in XEle.Elements())
			{
				// The card number is replaced even when the saved one is empty.
				_headerData.CardNo = erow.Attribute("LCardNo").Value;
				_summaryData.RedimLoyalityPoints = Convert.ToDecimal(erow.Attribute("RedimPoints").Value);
				_summaryData.AvailableLoyalityPoints = Convert.ToDecimal(erow.Attribute("AvailablePoints").Value);
			}
		}

		/// <summary>
		/// Appends saved coupons to the current list, then adds a blank entry row. Each missing
		/// attribute leaves that field at its default.
		/// </summary>
		private void CouponsDataSourceFilling(XElement XEle)
		{
			foreach(XElement erow in XEle.Elements())
			{
				// Every child becomes a coupon row, whatever its name.
				CouponsWindowData _coupondata = new CouponsWindowData();
				if(erow.Attribute("CouponId") != null)
					_coupondata.Coupons = lh.GetMasterDataFromDataBaseUsingMstId(erow.Attribute("CouponId").Value);
				if(erow.Attribute("Qty") != null)
					_coupondata.Qty = Convert.ToDecimal(erow.Attribute("Qty").Value);
				if(erow.Attribute("Denomination") != null)
					_coupondata.Denomination = Convert.ToDecimal(erow.Attribute("Denomination").Value);
				if(erow.Attribute("Total") != null)
					_coupondata.Total = Convert.ToDecimal(erow.Attribute("Total").Value);
				if(erow.Attribute("Narration") != null)
					_coupondata.Narration = erow.Attribute("Narration").Value;
				// Rows keep their saved order, and the coupon writer numbers them from 1 in that
				// order.
				this._couponsDataSource.Add(_coupondata);
			}

			// A blank trailing coupon row is added after the loaded rows. GetCouponsDataXElement
			// writes only Count - 1 rows, so this blank row is the one it leaves out.
			this._couponsDataSource.Add(new CouponsWindowData());
		}

		#endregion FillingTheValuesForEditVoucherNo
	}
}
