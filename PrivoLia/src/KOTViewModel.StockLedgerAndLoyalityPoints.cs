/*
 * Builds the XML fragments that a KOT or take-away bill is saved with: bill summary, room-service
 * header and collection, product rows, stock-ledger rows, loyalty earn and redeem rows, new-card
 * rows and credit pendings. It also totals the ticket lines into the footer. Each builder returns
 * its wrapper element even when there is nothing to add, so callers always get a node.
 * Bill-collection and room methods read `_KOTBillCollectionSummaryData`, while the `ForTakeAway`
 * variants read `_summaryData`. Every fragment stamps `_menuItemId` and `_transId` as they stand
 * at call time, so these must hold the current transaction before any builder runs.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;

namespace PrivoLia
{
	public partial class KOTViewModel
	{
		#region StockAndDaybookKOT

		/// <summary>
		/// Produces a single `SummaryData` row under `Summary` from the bill-collection totals.
		/// Quantities, CST, AddlVAT, Charges, Deductions, Adjusted, Balance, BillDiscRate and
		/// OtherCosts are written as zero rather than read from any source.
		/// </summary>
		public XElement GetSummaryDataXElementForBillCollections()
		{
			XElement SummaryEle = new XElement("Summary");
			// GrossMinusDisc is computed here, not read: Gross 500, Disc 20 and AddlDisc 10 give
			// 470. Several attribute names carry fields with other names: BED holds
			// RowWiseServiceCharges, Payment holds Cheque, BillDisc holds ServiceCharges and TDS
			// holds NLCAmount. Keep this mapping in step with whatever reads the Summary node.
			XElement SummaryDataEle = new XElement("SummaryData",
								new XAttribute("MenuItemId", _menuItemId),
								new XAttribute("TransId", _transId),
								new XAttribute("Qty", decimal.Zero),
								new XAttribute("QtyInBase", decimal.Zero),
								new XAttribute("Gross", _KOTBillCollectionSummaryData.Gross),
								new XAttribute("Disc", _KOTBillCollectionSummaryData.Disc),
								new XAttribute("AddlDisc", _KOTBillCollectionSummaryData.AddlDisc),
								new XAttribute("GrossMinusDisc", _KOTBillCollectionSummaryData.Gross - (_KOTBillCollectionSummaryData.Disc + _KOTBillCollectionSummaryData.AddlDisc)),
								new XAttribute("AssVal", _KOTBillCollectionSummaryData.AssVal),
								new XAttribute("ServiceTax", _KOTBillCollectionSummaryData.ST),
								new XAttribute("BED", _KOTBillCollectionSummaryData.RowWiseServiceCharges),
								new XAttribute("EdCess", _KOTBillCollectionSummaryData.EdCess),
								new XAttribute("SHEdCess", _KOTBillCollectionSummaryData.SHEdCess),
								new XAttribute("CST", decimal.Zero),
								new XAttribute("VAT", _KOTBillCollectionSummaryData.VAT),
								new XAttribute("AddlVAT", decimal.Zero),
								new XAttribute("Net", _KOTBillCollectionSummaryData.Net),
								new XAttribute("Charges", decimal.Zero),
								new XAttribute("Deductions", decimal.Zero),
								new XAttribute("RoundoffTypeId", 0),
								new XAttribute("Roundoff", _KOTBillCollectionSummaryData.Roundoff),
								new XAttribute("BillValue", _KOTBillCollectionSummaryData.BillValue),
								new XAttribute("Adjusted", decimal.Zero),
								new XAttribute("Payment", _KOTBillCollectionSummaryData.Cheque),
								new XAttribute("Balance", decimal.Zero),
								new XAttribute("BillDiscRate", decimal.Zero),
								new XAttribute("BillDisc", _KOTBillCollectionSummaryData.ServiceCharges),
								new XAttribute("TDS", _KOTBillCollectionSummaryData.NLCAmount),
								new XAttribute("OtherCosts", decimal.Zero));

			SummaryEle.Add(SummaryDataEle);

			return SummaryEle;
		}

		/// <summary>
		/// The header's MenuItemId is fixed to the RoomServices enum value and its TransId comes
		/// from `data.ServiceTransId`, not `_menuItemId` or `_transId`. The row therefore belongs
		/// to the room-service transaction. KeyValue ties it to the room check-in via
		/// `_roomCheckInTransId`.
		/// </summary>
		public XElement GetRoomServicesHeaderDataXElement(KOTBodyData data)
		{
			XElement roomServicesHeaderEle = new XElement("RoomServicesHeader");
			XElement roomServicesHeaderDataEle = new XElement("RoomServicesHeaderData",
				new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RoomServices)),
				new XAttribute("TransId", data.ServiceTransId),
				new XAttribute("RoomId", _KOTBillCollectionSummaryData.Room.Id),
				new XAttribute("CustomerName", _serviceHeaderData.Name),
				new XAttribute("KeyValue", _roomCheckInTransId));

			roomServicesHeaderEle.Add(roomServicesHeaderDataEle);

			return roomServicesHeaderEle;
		}

		/// <summary>
		/// Reads the grandchildren of `dataXele`, so the input must be shaped root, then group
		/// elements, then row elements carrying the line attributes. Rows one level shallower are
		/// not visited.
		/// </summary>
		public XElement GetProductsDataXElementRowWise(XElement dataXele, KOTBodyData data)
		{
			XElement productsEle = new XElement("Products");
			int RNo = 0;
			foreach (var item in dataXele.Elements().Elements())
			{
				// RNo advances before the attribute check, so a row without attributes still uses
				// up a number. Rows [with, without, with] come out as RNo 1 and 3.
				RNo++;
				if (item != null)
				{
					if (item.HasAttributes)
					{
						// Copies product, unit, quantity, conversion factor, rate, discount and
						// tax amounts, ExecutiveId and LineInfo from the source row. Every other
						// dimension, free quantity and MRP is written as zero, and DueDate and
						// Date1 to Date3 are set to today as yyyy-MM-dd. If any of the copied
						// attributes is absent, `Attribute` returns null and reading `.Value`
						// throws. `Convert.ToDecimal` and `Convert.ToInt64` parse the text with
						// the current culture. ContraAccountId comes from the header's sales
						// account for every row.
						XElement productsDataEle = new XElement("ProductsData",
							new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RoomServices)),
							new XAttribute("TransId", data.ServiceTransId),
							new XAttribute("RNo", RNo),
							new XAttribute("PendingId", "0"),
							new XAttribute("ProductId", Convert.ToInt64(item.Attribute("ProductId").Value)),
							new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
							new XAttribute("UnitId", Convert.ToInt64(item.Attribute("UnitId").Value)),
							new XAttribute("Qty", Convert.ToDecimal(item.Attribute("Qty").Value)),
							new XAttribute("CF", Convert.ToDecimal(item.Attribute("CF").Value)),
							new XAttribute("FreeUnitId", 0),
							new XAttribute("FreeCF", 0),
							new XAttribute("FreeQty", 0),
							new XAttribute("MRP", 0),
							new XAttribute("MRPAmount", 0),
							new XAttribute("Rate", Convert.ToDecimal(item.Attribute("Rate").Value)),
							new XAttribute("Gross", Convert.ToDecimal(item.Attribute("Gross").Value)),
							new XAttribute("DiscRate", Convert.ToDecimal(item.Attribute("DiscRate").Value)),
							new XAttribute("Disc", Convert.ToDecimal(item.Attribute("Disc").Value)),
							new XAttribute("AddlDiscRate", Convert.ToDecimal(item.Attribute("AddlDiscRate").Value)),
							new XAttribute("AddlDisc", Convert.ToDecimal(item.Attribute("AddlDisc").Value)),
							new XAttribute("GrossMinusDisc", Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value)),
							new XAttribute("AssVal", Convert.ToDecimal(item.Attribute("AssVal").Value)),
							new XAttribute("ServiceTaxRate", Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value)),
							new XAttribute("ServiceTax", Convert.ToDecimal(item.Attribute("ServiceTax").Value)),
							new XAttribute("BEDRate", 0.0),
							new XAttribute("BED", 0.0),
							new XAttribute("EdCessRate", Convert.ToDecimal(item.Attribute("EdCessRate").Value)),
							new XAttribute("EdCess", Convert.ToDecimal(item.Attribute("EdCess").Value)),
							new XAttribute("SHEdCessRate", Convert.ToDecimal(item.Attribute("SHEdCessRate").Value)),
							new XAttribute("SHEdCess", Convert.ToDecimal(item.Attribute("SHEdCess").Value)),
							new XAttribute("CSTRate", Convert.ToDecimal(item.Attribute("CSTRate").Value)),
							new XAttribute("CST", Convert.ToDecimal(item.Attribute("CST").Value)),
							new XAttribute("VATRate", Convert.ToDecimal(item.Attribute("VATRate").Value)),
							new XAttribute("VAT", Convert.ToDecimal(item.Attribute("VAT").Value)),
							new XAttribute("Net", Convert.ToDecimal(item.Attribute("Net").Value)),
							new XAttribute("LocationId", 0),
							new XAttribute("WarehouseId", 0),
							new XAttribute("AgentId", 0),
							new XAttribute("TransporterId", 0),
							new XAttribute("ExecutiveId", Convert.ToInt64(item.Attribute("ExecutiveId").Value)),
							new XAttribute("DepartmentId", 0),
							new XAttribute("DivisionId", 0),
							new XAttribute("ProjectId", 0),
							new XAttribute("ProfitCentreId", 0),
							new XAttribute("CostCentreId", 0),
							new XAttribute("BinId", 0),
							new XAttribute("AreaId", 0),
							new XAttribute("BeatId", 0),
							new XAttribute("RouteId", 0),
							new XAttribute("LineInfo", item.Attribute("LineInfo").Value),
							new XAttribute("SizeId", 0),
							new XAttribute("ColorId", 0),
							new XAttribute("DueDate", string.Format("{0:yyyy-MM-dd}", DateTime.Now)),
							new XAttribute("Narration1", string.Empty),
							new XAttribute("Narration2", string.Empty),
							new XAttribute("Narration3", string.Empty),
							new XAttribute("Narration4", string.Empty),
							new XAttribute("Narration5", string.Empty),
							new XAttribute("Date1", string.Format("{0:yyyy-MM-dd}", DateTime.Now)),
							new XAttribute("Date2", string.Format("{0:yyyy-MM-dd}", DateTime.Now)),
							new XAttribute("Date3", string.Format("{0:yyyy-MM-dd}", DateTime.Now)),
							new XAttribute("CustomsDutyRate", decimal.Zero),
							new XAttribute("CustomsDuty", decimal.Zero),
							new XAttribute("AddlDutyRate", decimal.Zero),
							new XAttribute("AddlDuty", decimal.Zero),
							new XAttribute("TypeId", 0),
							new XAttribute("SubTypeId", 0),
							new XAttribute("StyleId", 0),
							new XAttribute("VariantId", 0),
							new XAttribute("MarginRate", decimal.Zero),
							new XAttribute("SDiscRate", decimal.Zero),
							new XAttribute("RackId", 0),
							new XAttribute("StyleNo", string.Empty),
							new XAttribute("UPLUG", 0));

						productsEle.Add(productsDataEle);
					}
				}
			}
			return productsEle;
		}

		/// <summary>
		/// Adds one stock-ledger row per line of `_kotSummaryBodyDataSource`, numbered from 1. Each
		/// row carries the product, QtyInBase, Gross and the line's cost centre, plus the header's
		/// date, branch, location and storage bin. Ingredient rows, if enabled, are appended after
		/// all product rows.
		/// </summary>
		public XElement GetStockLedgerDataXElementRowWiseForOutput()
		{
			XElement stockLedgerEle = new XElement("StockLedger");
			int rNo = 0;
			foreach (KOTBodyData bodyData in _kotSummaryBodyDataSource)
			{
				if (rNo < _kotSummaryBodyDataSource.Count)
				{
					rNo++;
					XElement stockLedgerDataEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
						bodyData.Product.Id, 0, 0, bodyData.QtyInBase, bodyData.Gross, 0, 0, _headerData.StorageBin.Id, bodyData.CostCentre.Id, string.Empty, 0);

					stockLedgerEle.Add(stockLedgerDataEle);
				}
			}

			// When BOM auto-reduction is on, a second pass walks `_bodyDataSource`, not the KOT
			// summary list, and adds that product's ingredient rows for each line.
			// `rNoAutoReduction` restarts at 1, so ingredient row numbers repeat the numbers
			// already used by product rows. All ingredients of one line share that line's number.
			if (LoginUserOptions.EnableAutoReductionOfBOM)
			{
				int rNoAutoReduction = 0;
				foreach (KOTBodyData bodyData in _bodyDataSource)
				{
					if (rNoAutoReduction < _bodyDataSource.Count)
					{
						rNoAutoReduction++;
						List<ItemIngradientsData> itemIngradientsDataSource = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(bodyData.Product.Id);
						foreach (ItemIngradientsData ingradientData in itemIngradientsDataSource)
						{
							// The ingredient's per-unit quantity is scaled by the line's base
							// quantity: 0.2 per unit on a line of 3 gives 0.6. The product stored
							// on the ingredient object returned by the helper is written back into
							// that object. Ingredient rows pass zero as their value argument.
							ingradientData.Qty = ingradientData.Qty * bodyData.QtyInBase;
							XElement stockLedgerDataEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNoAutoReduction, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
							ingradientData.Ingradient.Id, 0, 0, ingradientData.Qty, 0, 0, 0, _headerData.StorageBin.Id, bodyData.CostCentre.Id, string.Empty, 0);

							stockLedgerEle.Add(stockLedgerDataEle);
						}
					}
				}
			}


			return stockLedgerEle;
		}

		/// <summary>
		/// Builds the stock ledger for only the lines in `filterList`. Each product row is followed
		/// at once by its ingredient rows, and those ingredient rows reuse the product's rNo.
		/// Product rows pass cost centre 0, while ingredient rows pass the line's own cost centre.
		/// An empty list yields an empty StockLedger element.
		/// </summary>
		public XElement GetStockLedgerDataXElementRowWiseForOutputKOTBillSplit(List<KOTBodyData> filterList)
		{
			XElement stockLedgerEle = new XElement("StockLedger");
			int rNo = 0;
			foreach (KOTBodyData bodyData in filterList)
			{
				rNo++;
				XElement stockLedgerDataEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
					bodyData.Product.Id, 0, 0, bodyData.QtyInBase, bodyData.Gross, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

				stockLedgerEle.Add(stockLedgerDataEle);

				if (LoginUserOptions.EnableAutoReductionOfBOM)
				{
					List<ItemIngradientsData> itemIngradientsDataSource = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(bodyData.Product.Id);
					foreach (ItemIngradientsData ingradientData in itemIngradientsDataSource)
					{
						// Same scaling as the full KOT ledger: the ingredient's quantity becomes
						// its per-unit amount times the line's QtyInBase, stored back on the
						// fetched object.
						ingradientData.Qty = ingradientData.Qty * bodyData.QtyInBase;
						XElement stockLedgerDataEleAutoRed = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
						ingradientData.Ingradient.Id, 0, 0, ingradientData.Qty, 0, 0, 0, _headerData.StorageBin.Id, bodyData.CostCentre.Id, string.Empty, 0);


						stockLedgerEle.Add(stockLedgerDataEleAutoRed);
					}
				}
			}

			return stockLedgerEle;
		}


		/// <summary>
		/// Take-away stock ledger over `_bodyDataSource`, interleaving each product row with its
		/// ingredient rows under the same rNo. Both product and ingredient rows pass cost centre 0,
		/// unlike the KOT variants.
		/// </summary>
		public XElement GetStockLedgerDataXElementRowWiseForOutputForTakeAway()
		{
			XElement stockLedgerEle = new XElement("StockLedger");
			int rNo = 0;
			foreach (KOTBodyData bodyData in _bodyDataSource)
			{
				if (rNo < _bodyDataSource.Count)
				{
					rNo++;
					XElement stockLedgerDataEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
					bodyData.Product.Id, 0, 0, bodyData.QtyInBase, bodyData.Gross, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

					stockLedgerEle.Add(stockLedgerDataEle);
				}

				if (LoginUserOptions.EnableAutoReductionOfBOM)
				{
					List<ItemIngradientsData> itemIngradientsDataSource = new MasterPropertiesHelper().GetMstIngradientsDataByGivenId(bodyData.Product.Id);
					foreach (ItemIngradientsData ingradientData in itemIngradientsDataSource)
					{
						// An ingredient at 0.5 per unit on a line of 4 base units is deducted as
						// 2, with zero value.
						ingradientData.Qty = ingradientData.Qty * bodyData.QtyInBase;
						XElement stockLedgerDataEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
						ingradientData.Ingradient.Id, 0, 0, ingradientData.Qty, 0, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);

						stockLedgerEle.Add(stockLedgerDataEle);
					}
				}
			}

		

			return stockLedgerEle;
		}

		/// <summary>
		/// A single `RoomCollectionData` row, always RNo 1 and Status 0, posting `data.BillValue`
		/// against the room. BillValue comes from the passed line rather than the summary, and
		/// RoomTypeId and Name come from `_serviceHeaderData`.
		/// </summary>
		public XElement GetRoomCollectionXElement(KOTBodyData data)
		{
			XElement roomCollectionEle = new XElement("RoomCollection", new XElement("RoomCollectionData",
				new XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.RoomServices)),
				new XAttribute("TransId", data.ServiceTransId),
				new XAttribute("RNo", 1),
				new XAttribute("RoomId", _KOTBillCollectionSummaryData.Room.Id),
				new XAttribute("BillValue", data.BillValue),
				new XAttribute("Name", _serviceHeaderData.Name),
				new XAttribute("RoomTypeId", _serviceHeaderData.RoomType.Id),
				new XAttribute("KeyValue", _roomCheckInTransId),
				new XAttribute("Status", 0)));

			return roomCollectionEle;
		}

		/// <summary>
		/// Earned points are added only when a loyalty card number is present and the definition's
		/// AmountValue is positive. Without the positive check, the division below would divide by
		/// zero. Otherwise the wrapper is returned empty.
		/// </summary>
		public XElement GetLoyalityPointsXElement()
		{
			decimal pointsValue = 0;
			XElement loyalityPointsEle = new XElement("LoyalityPoints");
			if (!string.IsNullOrEmpty(_headerData.LCardNo) && _loyalityPointsDefData.AmountValue > 0)
			{
				// Points scale in proportion to the bill value, using decimal division with no
				// rounding. A bill of 1250 with a definition of 1 point per 100 earns 12.5.
				pointsValue = (_KOTBillCollectionSummaryData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;
				XElement loyalityPointsDataEle = new XElement("LoyalityPointsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("CustomerId", _headerData.Party.Id),
					new XAttribute("CardNo", _headerData.LCardNo),
					new XAttribute("Points", pointsValue),
					new XAttribute("Value", _KOTBillCollectionSummaryData.BillValue));

				loyalityPointsEle.Add(loyalityPointsDataEle);
			}
			return loyalityPointsEle;
		}

		/// <summary>
		/// Take-away version of the points calculation: the same card and AmountValue conditions,
		/// but the bill value comes from `_summaryData`. A bill of 480 at 2 points per 100 earns
		/// 9.6.
		/// </summary>
		public XElement GetLoyalityPointsXElementForTakeAway()
		{
			decimal pointsValue = 0;
			XElement loyalityPointsEle = new XElement("LoyalityPoints");
			if (!string.IsNullOrEmpty(_headerData.LCardNo) && _loyalityPointsDefData.AmountValue > 0)
			{
				pointsValue = (_summaryData.BillValue * _loyalityPointsDefData.Points) / _loyalityPointsDefData.AmountValue;
				XElement loyalityPointsDataEle = new XElement("LoyalityPointsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("CustomerId", _headerData.Party.Id),
					new XAttribute("CardNo", _headerData.LCardNo),
					new XAttribute("Points", pointsValue),
					new XAttribute("Value", _summaryData.BillValue));

				loyalityPointsEle.Add(loyalityPointsDataEle);
			}
			return loyalityPointsEle;
		}

		/// <summary>
		/// A receivable pending is produced only when `IsCreditBill` is exactly 1. It records the
		/// whole take-away bill value against the party in the header's branch, with RNo 1 and no
		/// item.
		/// </summary>
		public XElement GetPendingBalanceDataXElementForTakeAway()
		{
			XElement pendingsEle = new XElement("Pendings");
			if (_headerData.IsCreditBill == 1)
			{
				// `_pendingId` is a field and is bumped on every call that adds a row, so calling
				// this twice issues two different ids. If it stood at 4, the row gets 5 and the
				// next call gets 6.
				_pendingId++;
				XElement pendingsDataEle = new XElement("PendingsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("PendingId", _pendingId),
					new XAttribute("RNo", 1),
					new XAttribute("PendingTypeId", Convert.ToInt32(TalleTor.LandevelEnums.PendingType.AmtMstReceivable)),
					new XAttribute("PendingBranchId", _headerData.Branch.Id),
					new XAttribute("PendingBaseId", _headerData.Party.Id),
					new XAttribute("PendingItemId", 0),
					new XAttribute("PendingValue", _summaryData.BillValue),
					new XAttribute("PendingToBranchId", 0));

				pendingsEle.Add(pendingsDataEle);
			}
			return pendingsEle;
		}

		public void UpdateChargedDeductionsSummary()
		{
		}

		/// <summary>
		/// Sums the ticket lines into the footer; Net, ServiceCharges and TotalTaxes there
		/// recompute the rounded bill value.
		/// </summary>
		public void UpdateFooterData()
		{
			// Each total is a plain LINQ Sum over the current lines, so an empty list sets every
			// total to zero. The totals are overwritten rather than added to, so calling this
			// again after lines change gives fresh totals, not doubled ones. BillValue, Roundoff
			// and the loyalty fields are not touched here.
			_summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
			_summaryData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
			_summaryData.KOTQty = _bodyDataSource.Sum(x => x.KOTQty);
			_summaryData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
			_summaryData.CancelQty = _bodyDataSource.Sum(x => x.CancelQty);
			_summaryData.CancelQtyInBase = _bodyDataSource.Sum(x => x.CancelQtyInBase);
			_summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
			_summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
			_summaryData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
			_summaryData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
			_summaryData.NLCAmount = _bodyDataSource.Sum(x => x.NLCAmount);
			_summaryData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
			_summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
			_summaryData.ST = _bodyDataSource.Sum(x => x.ST);
			_summaryData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
			_summaryData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
			_summaryData.TotalST = _bodyDataSource.Sum(x => x.TotalST);
			_summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
			_summaryData.Cess = _bodyDataSource.Sum(x => x.Cess);
			_summaryData.TotalTaxes = _bodyDataSource.Sum(x => x.TotalTaxes);
			_summaryData.RowWiseServiceCharges = _bodyDataSource.Sum(x => x.RowWiseServiceCharges);
			_summaryData.ServiceCharges = _bodyDataSource.Sum(x => x.ServiceCharges);
			_summaryData.TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
			_summaryData.Net = _bodyDataSource.Sum(x => x.Net);
		}

		/// <summary>
		/// A redemption row is produced only when the bill-collection summary records a positive
		/// number of points to redeem. Zero or negative values return the empty wrapper. Points
		/// carries the balance available before redemption and RedimPoints the amount being
		/// redeemed.
		/// </summary>
		public XElement GetRedemptionLoyalityPointsXElement()
		{
			XElement lResult = new XElement("LoyalityRedemptionPoints");
			if (_KOTBillCollectionSummaryData.RedimLoyalityPoints > 0)
			{
				XElement lPointsEle = new XElement("LoyalityRedemptionPointsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("CustomerId", _headerData.Party.Id),
					new XAttribute("CardNo", _headerData.LCardNo),
					new XAttribute("Points", _KOTBillCollectionSummaryData.AvailableLoyalityPoints),
					new XAttribute("RedimPoints", _KOTBillCollectionSummaryData.RedimLoyalityPoints));
				lResult.Add(lPointsEle);
			}
			return lResult;
		}

		/// <summary>
		/// Take-away counterpart: the same positive-redemption condition and attributes, but the
		/// values are read from `_summaryData`.
		/// </summary>
		public XElement GetRedemptionLoyalityPointsXElementForTakeAway()
		{
			XElement lResult = new XElement("LoyalityRedemptionPoints");
			if (_summaryData.RedimLoyalityPoints > 0)
			{
				XElement lPointsEle = new XElement("LoyalityRedemptionPointsData",
					new XAttribute("MenuItemId", _menuItemId),
					new XAttribute("TransId", _transId),
					new XAttribute("CustomerId", _headerData.Party.Id),
					new XAttribute("CardNo", _headerData.LCardNo),
					new XAttribute("Points", _summaryData.AvailableLoyalityPoints),
					new XAttribute("RedimPoints", _summaryData.RedimLoyalityPoints));
				lResult.Add(lPointsEle);
			}
			return lResult;
		}

		/// <summary>
		/// With `newCard` false, the wrapper is returned empty. With true, a row links the header's
		/// party id to its card number, with no check here that the card number is non-empty.
		/// </summary>
		public XElement GetNewLoyalityCardXElement(bool newCard)
		{
			XElement lCardEle = new XElement("LoyalityCard");
			if (newCard)
			{
				XElement cardEle = new XElement("LoyalityCardData",
					new XAttribute("MstId", _headerData.Party.Id),
					new XAttribute("CardNo", _headerData.LCardNo));
				lCardEle.Add(cardEle);
			}
			return lCardEle;
		}
		#endregion
	}
}
