/*
 * Rebuilds the purchase voucher grid rows from an XML list of saved product lines, turning each
 * ProductsData element into a PurchaseVouchersBodyData row and appending it to _bodyDataSource.
 * Each row resolves its ids into master records, reads quantities, rates, discounts and taxes from
 * attributes, and falls back to header values (location, contra account, executive) where an id
 * resolves to 0. Accepted and rejected quantities and bins can come from a second XML block that
 * is matched to each line by RNo. Login options and the current menu item decide which extra
 * attributes are read. After the loop, one more row is added through
 * AddNewRowToTheDataGridWithHeaderMstValues.
 */
#region NameSpaces

using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

#endregion NameSpaces

namespace PrivoLia.TransactionsModel
{
	public partial class PurchaseVouchersViewModel
	{
		/// <summary>
		/// productsXEle holds the line elements and acceptedRejectedXele may be null or empty;
		/// pendingType is stored on every row created in this call.
		/// </summary>
		public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
		{
			// Clearing replaces the whole grid; otherwise the existing rows are kept and only the
			// last one is dropped, and the final call re-adds a row after the new lines.
			if (clearingRequired)
			{
				_bodyDataSource.Clear();
			}
			else
			{
				// This path requires at least one row to be present, because RemoveAt with index
				// -1 throws ArgumentOutOfRangeException on an empty list.
				_bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
			}
			foreach (var product in productsXEle.Elements())
			{
				// Only children named ProductsData become rows; any other child element is
				// skipped.
				if(product.Name.ToString()== "ProductsData")
				{
				var ProductsData = new PurchaseVouchersBodyData(this);
				ProductsData.Product = lh.GetMasterDataFromDataBaseUsingMstId(product.Attribute("ProductId").Value);
				// When the row has no group after the product is set, a group entry is built from
				// the product's parent id and group name.
				if (ProductsData.ProductsGroupMstType == null)
				{
					MstType mstTypeData = new MstType();
					mstTypeData.Id = ProductsData.Product.ParentId;
					mstTypeData.Name = ProductsData.Product.Group.Name;
					List<MstType> list = new List<MstType>();
					list = ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
					// The group is added to ProductGroupList only when no entry with the same id
					// exists, so loading several lines of one group adds it once.
					if (list != null && list.Count == 0)
					{
						ProductGroupList.Add(mstTypeData);
					}
					ProductsData.ProductsGroupMstType = mstTypeData;
				}
				// Both bins start from BinId; the accepted/rejected block and the later bin
				// attributes can overwrite them, and the last assignment wins.
				ProductsData.TransitBin = lh.GetCommonMstData(product.Attribute("BinId").Value);
				ProductsData.StorageBin = lh.GetCommonMstData(product.Attribute("BinId").Value);
				ProductsData.RNo = Convert.ToInt32(product.Attribute("RNo").Value);
				ProductsData.Location = lh.GetCommonMstData(product.Attribute("LocationId").Value);
				ProductsData.TransferedLocation = lh.GetCommonMstData(product.Attribute("LocationId").Value);
				// A location id of 0 means none was stored for the line, so the header's location
				// is used instead; TransferedLocation keeps the value from the attribute.
				if (ProductsData.Location.Id == 0)
				{
					ProductsData.Location = _headerData.Location;
				}
				var mstData = _mph.GetMstAttributesDataByGivenId(ProductsData.Product.Id);
				ProductsData.ProCategory = mstData.Category;
                if (product.Attribute("Narration3") != null) ProductsData.ConsignmentNo = product.Attribute("Narration3").Value;
                if (product.Attribute("Narration2") != null) ProductsData.PartNo2 = product.Attribute("Narration2").Value;
                // The optional AreaId, BeatId, RouteId, ColorId and SizeId are each resolved
                // against their own lookup list and are left unset when the attribute is absent.
                if (product.Attribute("AreaId") != null)
					ProductsData.Brand = lh.GetCommonMstDataByGivenList(product.Attribute("AreaId").Value,BrandList);
				if (product.Attribute("BeatId") != null)
					ProductsData.Category = lh.GetCommonMstDataByGivenList(product.Attribute("BeatId").Value, CategoryList);
				if (product.Attribute("RouteId") != null)
					ProductsData.SubCategory = lh.GetCommonMstDataByGivenList(product.Attribute("RouteId").Value, SubCategoryList);
				if (product.Attribute("ColorId") != null)
					ProductsData.Color = lh.GetCommonMstDataByGivenList(product.Attribute("ColorId").Value, ColorList);
				if (product.Attribute("SizeId") != null)
					ProductsData.Size = lh.GetCommonMstDataByGivenList(product.Attribute("SizeId").Value, SizeList);

				// ContraAccountId is required, because reading .Value on a missing attribute
				// throws NullReferenceException.
				var acMstData = lh.GetMasterDataFromDataBaseUsingMstId(product.Attribute("ContraAccountId").Value);
				ProductsData.ContraAccount = lh.ValidateWithGivenIdAndList(acMstData, ContraAccountList);
				if (LoginUserOptions.EnableRMA)
				{
					// MarginRate is read here only when margin is per sales rate, ratio-wise
					// calculation is off, and neither garments nor footwear is enabled.
					if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
					{
						if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
						{
							if (product.Attribute("MarginRate") != null)
								ProductsData.MarginPercentage = Convert.ToDecimal(product.Attribute("MarginRate").Value);
						}
					}
					// Garments or footwear load Type, SubType, Style and Variant; otherwise
					// transaction-level attributes load only Type.
					if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
					{
						if (product.Attribute("TypeId") != null)
							ProductsData.Type = lh.GetCommonMstData(product.Attribute("TypeId").Value);
						if (product.Attribute("SubTypeId") != null)
							ProductsData.SubType = lh.GetCommonMstData(product.Attribute("SubTypeId").Value);
						if (product.Attribute("StyleId") != null)
							ProductsData.Style = lh.GetCommonMstData(product.Attribute("StyleId").Value);
						if (product.Attribute("VariantId") != null)
							ProductsData.Variant = lh.GetCommonMstData(product.Attribute("VariantId").Value);
					}
					else if (LoginUserOptions.EnableTransactionLevelProductAttributes)
					{
						if (product.Attribute("TypeId") != null)
							ProductsData.Type = lh.GetCommonMstData(product.Attribute("TypeId").Value);
					}
                    // When the header has SMarkUp set, this overrides any margin taken from the
                    // earlier branch.
                    if (product.Attribute("MarginRate") != null && _headerData.SMarkUp)
                        ProductsData.MarginPercentage = Convert.ToDecimal(product.Attribute("MarginRate").Value);
                    if (product.Attribute("SDiscRate") != null)
                        ProductsData.SaleDiscPercentage = Convert.ToDecimal(product.Attribute("SDiscRate").Value);
					// Under EnableRMA, ProfitCentreId and CostCentreId must both be present; their
					// integers become ManualBarcode and IsUnique, and IsUnique is passed to
					// GetRMAQty further down.
					ProductsData.ManualBarcode = Convert.ToInt32(product.Attribute("ProfitCentreId").Value);
					ProductsData.IsUnique = Convert.ToInt32(product.Attribute("CostCentreId").Value);
					if (product.Attribute("RackId") != null)
					{
						ProductsData.Rack = lh.GetCommonMstDataByGivenList(product.Attribute("RackId").Value, RacksLIst);
					}
					if (product.Attribute("StyleNo") != null)
					{
						ProductsData.StyleNo = product.Attribute("StyleNo").Value;
					}
					if (product.Attribute("UPLUG") != null)
					{
						ProductsData.UPLUG = Convert.ToInt32(product.Attribute("UPLUG").Value);
					}

				}
				// RouteId is read a second time here as the Reason, whatever the RMA setting, in
				// addition to its earlier use as SubCategory.
				if (product.Attribute("RouteId") != null)
				{
					ProductsData.Reason = lh.GetCommonMstData(product.Attribute("RouteId").Value);
				}

				// A contra account that resolves to id 0 is replaced by reloading the header's
				// contra account by id.
				if (ProductsData.ContraAccount.Id == 0)
				{
					ProductsData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
				}
				ProductsData.Unit = lh.GetCommonMstData(product.Attribute("UnitId").Value);
				ProductsData.PendingTypeId = Convert.ToInt32(pendingType);
				ProductsData.DueDate=Convert.ToDateTime(product.Attribute("DueDate").Value);
				// Every accepted/rejected element with the same RNo as this line is applied in
				// order, so when several match, the last one decides the quantities and bins.
				if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
				{
					var acceptedRejectedList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(ProductsData.RNo)).ToList();
					foreach (var item in acceptedRejectedList)
					{
						ProductsData.AcceptedQty = Convert.ToDecimal(item.Attribute("AcceptedQty").Value);
						ProductsData.RejectedQty = Convert.ToDecimal(item.Attribute("RejectedQty").Value);
						ProductsData.StorageBin = lh.GetCommonMstData(item.Attribute("AcceptedBinId").Value);
						ProductsData.TransitBin = lh.GetCommonMstData(item.Attribute("RejectedBinId").Value);
					}
				}
				if (product.Attribute("PendingVNo") != null)
				{
					ProductsData.PendingVNo = product.Attribute("PendingVNo").Value;
				}
				if (product.Attribute("PendingVNoDate") != null)
				{
					ProductsData.PendingVDate = Convert.ToDateTime(product.Attribute("PendingVNoDate").Value);
					ProductsData.PendingDate = product.Attribute("PendingVNoDate").Value;
				}
				if (product.Attribute("RefBillNo") != null)
				{
					ProductsData.PendingRefBillNo = product.Attribute("RefBillNo").Value;
				}
				if (product.Attribute("RefBillDate") != null)
				{
					ProductsData.PendingRefBillDate = product.Attribute("RefBillDate").Value;
				}
				// CF must be set before the pending quantities, which are divided by it, and
				// before QtyInBase, which is multiplied by it.
				ProductsData.CF = Convert.ToDecimal(product.Attribute("CF").Value);
				
				if (product.Attribute("PendingQty") != null)
				{
					// Pending quantities are stored in base units and converted to line units,
					// e.g. PendingQty 24 with CF 12 gives 2. A CF of 0 or less leaves the value
					// unset, so there is no division by zero.
					if (ProductsData.CF > 0)
					{
						ProductsData.PendingQty = Convert.ToDecimal(product.Attribute("PendingQty").Value) / ProductsData.CF;
					}
				}
				if (product.Attribute("PendingBalanceQty") != null)
				{ 
					if(ProductsData.CF > 0)
					{
						ProductsData.PendingBalanceQty = Convert.ToDecimal(product.Attribute("PendingBalanceQty").Value) / ProductsData.CF;
					}
					
				}
				// The same PendingId becomes both PendingId and AgainstRNo.
				if (product.Attribute("PendingId") != null)
				{
					ProductsData.PendingId = Convert.ToInt64(product.Attribute("PendingId").Value);
					ProductsData.AgainstRNo= Convert.ToInt64(product.Attribute("PendingId").Value);
				}
				// For purchase order pending lines, PAVPQty is the assessable value per pending
				// unit, e.g. AssVal 500 over PendingQty 2 gives 250; it stays unset when
				// PendingQty is 0. For other pending types, AddlDutyRate is copied directly.
				if (ProductsData.PendingTypeId.Equals(Convert.ToInt32(PendingType.PO)))
				{
					if (product.Attribute("AssVal") != null)
					{
						Decimal ass = Convert.ToDecimal(product.Attribute("AssVal").Value);
						if (ProductsData.PendingQty > 0)
							ProductsData.PAVPQty = ass / ProductsData.PendingQty;

					}
				}
				else
				{
					if (product.Attribute("AddlDutyRate") != null)
					{
						ProductsData.PAVPQty = Convert.ToDecimal(product.Attribute("AddlDutyRate").Value);
					}
				}
				// For the POC menu, or a menu based on it, the duty attributes are read as VAT
				// ratios and the sales rate; SalesRate can still be overwritten by the first child
				// element below.
				if (fmdata.MenuItemId== Convert.ToInt32(MenuItemId.POC) || fmdata.BaseMenuItemId == Convert.ToInt32(MenuItemId.POC))
				{
					if (product.Attribute("CustomsDutyRate") != null)
					{
						ProductsData.RatioWithVAT = Convert.ToDecimal(product.Attribute("CustomsDutyRate").Value);
					}
					if (product.Attribute("AddlDutyRate") != null)
					{
						ProductsData.RatioWithoutVAT = Convert.ToDecimal(product.Attribute("AddlDutyRate").Value);
					}
					if (product.Attribute("AddlDuty") != null)
					{
						ProductsData.SalesRate = Convert.ToDecimal(product.Attribute("AddlDuty").Value);
					}
				}
				if (product.Attribute("CustomsDuty") != null)
				{
					ProductsData.NLC = Convert.ToDecimal(product.Attribute("CustomsDuty").Value);
				}
				// Company-currency amounts multiply by the header exchange rate, e.g. NLC 100 at
				// rate 3.5 gives 350.
				ProductsData.NLCInCC = ProductsData.NLC * _headerData.ExchangeRate;
				// A positive pending balance takes priority over the stored quantity, e.g. balance
				// 2 with CF 12 gives Qty 2 and QtyInBase 24. Otherwise both values come from the
				// Qty and QtyInBase attributes, which must then be present.
				if (ProductsData.PendingBalanceQty > 0)
				{
					ProductsData.Qty = ProductsData.PendingBalanceQty;
					ProductsData.QtyInBase = ProductsData.PendingBalanceQty * ProductsData.CF;
				}
				else
				{ 
					
					ProductsData.Qty = Convert.ToDecimal(product.Attribute("Qty").Value);
					ProductsData.QtyInBase = Convert.ToDecimal(product.Attribute("QtyInBase").Value);
				}

				// PendingRaisedQty records the quantity the row was loaded with, taken after Qty
				// is settled.
				ProductsData.PendingRaisedQty = ProductsData.Qty;
				if (product.Attribute("FreeUnitId") != null)
				{
					ProductsData.FreeUnit = lh.GetCommonMstData(product.Attribute("FreeUnitId").Value);
				}
				if (product.Attribute("FreeCF") != null)
				{
					ProductsData.FreeCF = Convert.ToDecimal(product.Attribute("FreeCF").Value);
				}
				if (product.Attribute("FreeQty") != null)
				{
					ProductsData.FreeQty = Convert.ToDecimal(product.Attribute("FreeQty").Value);
				}

				// PreviousQty sums Qty plus FreeQty over every line in productsXEle with the same
				// product, color and size ids, this line included. For example, two lines of Qty 3
				// and 2 with FreeQty 1 each give 7. Elements that lack ProductId, ColorId, SizeId
				// or the summed attribute are ignored.
				ProductsData.PreviousQty = productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null &&x.Attribute("SizeId") != null && x.Attribute("Qty")!=null && x.Attribute("ProductId").Value.Equals(ProductsData.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(ProductsData.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(ProductsData.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value))
				+ productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("FreeQty") != null && x.Attribute("ProductId").Value.Equals(ProductsData.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(ProductsData.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(ProductsData.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));
				if (product.Attribute("ProjectId") != null)
				{
					ProductsData.IsFQ = Convert.ToInt32(product.Attribute("ProjectId").Value);
				}
				ProductsData.MRP = Convert.ToDecimal(product.Attribute("MRP").Value);
				ProductsData.Rate = Convert.ToDecimal(product.Attribute("Rate").Value);
				// The rate is shown rounded to two decimals, e.g. 12.347 becomes "12.35".
				if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
				{
					ProductsData.LTIContent = Math.Round(ProductsData.Rate,2).ToString();
				}
				// PRate, SalesRate, SchemeQty and SchemeDiscRate come only from the first child
				// element, and only when that child carries the attribute.
				if (product.Elements().ToList() != null && product.Elements().ToList().Count > 0 && product.Elements().ToList()[0].Attribute("PRate") != null)
					ProductsData.PRate = Convert.ToDecimal(product.Elements().ToList()[0].Attribute("PRate").Value);
				if (product.Elements().ToList() != null && product.Elements().ToList().Count > 0 && product.Elements().ToList()[0].Attribute("SalesRate") != null)
					ProductsData.SalesRate = Convert.ToDecimal(product.Elements().ToList()[0].Attribute("SalesRate").Value);
				if (product.Elements().ToList() != null && product.Elements().ToList().Count > 0 && product.Elements().ToList()[0].Attribute("SchemeQty") != null)
					ProductsData.SchemeQty = Convert.ToDecimal(product.Elements().ToList()[0].Attribute("SchemeQty").Value);
				if (product.Elements().ToList() != null && product.Elements().ToList().Count > 0 && product.Elements().ToList()[0].Attribute("SchemeDiscRate") != null)
					ProductsData.SchemeDiscRate = Convert.ToDecimal(product.Elements().ToList()[0].Attribute("SchemeDiscRate").Value);

				// Gross uses the quantity chosen above, e.g. Qty 3 at Rate 40 gives 120.
				ProductsData.Gross = ProductsData.Qty * ProductsData.Rate;
				ProductsData.GrossInCC = ProductsData.Gross * _headerData.ExchangeRate;
				ProductsData.DiscRate = Convert.ToDecimal(product.Attribute("DiscRate").Value);
				ProductsData.Disc = Convert.ToDecimal(product.Attribute("Disc").Value);
				ProductsData.AddlDiscRate = Convert.ToDecimal(product.Attribute("AddlDiscRate").Value);
				ProductsData.AddlDisc = Convert.ToDecimal(product.Attribute("AddlDisc").Value);
				ProductsData.DiscInCC = ProductsData.Disc * _headerData.ExchangeRate;
				
				ProductsData.DueDate = Convert.ToDateTime(product.Attribute("DueDate").Value);
				if (product.Attribute("BEDRate") != null)
				{
					ProductsData.BEDRate = Convert.ToDecimal(product.Attribute("BEDRate").Value);
				}
				if (product.Attribute("ServiceTaxRate") != null)
				{
					ProductsData.STRate = Convert.ToDecimal(product.Attribute("ServiceTaxRate").Value);
				}
				if (product.Attribute("EdCessRate") != null)
				{
					// For zero-rated or exempted tax types, the EdCessRate attribute fills
					// CessRate; for every other tax type it fills EdCessRate.
					if (ProductsData.taxTypeId.Equals(Convert.ToInt32(TaxType.Zero_Rated_Sales)) || ProductsData.taxTypeId.Equals(Convert.ToInt32(TaxType.Exempted_Sales)))
						ProductsData.CessRate = Convert.ToDecimal(product.Attribute("EdCessRate").Value);
					else
						ProductsData.EdCessRate = Convert.ToDecimal(product.Attribute("EdCessRate").Value);
				}
				if (product.Attribute("SHEdCessRate") != null)
				{
					ProductsData.SHEdCessRate = Convert.ToDecimal(product.Attribute("SHEdCessRate").Value);
				}
				if (product.Attribute("VATRate") != null)
				{
					ProductsData.VATRate = Convert.ToDecimal(product.Attribute("VATRate").Value);
				}
				// VATInCC and NetInCC convert whatever VAT and Net the row holds at this point,
				// using the header exchange rate.
				ProductsData.VATInCC = ProductsData.VAT * _headerData.ExchangeRate;
				if (product.Attribute("CSTRate") != null)
				{
					ProductsData.CSTRate = Convert.ToDecimal(product.Attribute("CSTRate").Value);
				}
				if (product.Attribute("CST") != null)
				{
					ProductsData.CST = Convert.ToDecimal(product.Attribute("CST").Value);
				}
				ProductsData.NetInCC = ProductsData.Net * _headerData.ExchangeRate;
				ProductsData.Executive = lh.GetCommonMstData(product.Attribute("ExecutiveId").Value);
				// An executive id of 0 falls back to the header's executive.
				if (ProductsData.Executive.Id == 0)
				{
					ProductsData.Executive = _headerData.Executive;
				}
				ProductsData.LineInfo = product.Attribute("LineInfo").Value;

                if (product.Attribute("Narration1") != null)
                    ProductsData.Narration1 = product.Attribute("Narration1").Value;
                // Explicit bin, location and accepted/rejected attributes on the line itself run
                // after the matched block, so they override values set from acceptedRejectedXele.
                if (product.Attribute("TransitBinId") != null)
				{
					ProductsData.TransitBin = lh.GetCommonMstData(product.Attribute("TransitBinId").Value);
				}
				if (product.Attribute("StorageBinId") != null)
				{
					ProductsData.StorageBin = lh.GetCommonMstData(product.Attribute("StorageBinId").Value);
				}
				if (product.Attribute("TransferedLocationId") != null)
				{
					ProductsData.TransferedLocation = lh.GetCommonMstData(product.Attribute("TransferedLocationId").Value);
				}
				if (product.Attribute("AcceptedBinId") != null)
				{
					ProductsData.StorageBin = lh.GetCommonMstData(product.Attribute("AcceptedBinId").Value);
				}
				if (product.Attribute("RejectedBinId") != null)
				{
					ProductsData.TransitBin = lh.GetCommonMstData(product.Attribute("RejectedBinId").Value);
				}
				if (product.Attribute("AcceptedQty") != null)
				{
					ProductsData.AcceptedQty = Convert.ToDecimal(product.Attribute("AcceptedQty").Value);
				}
				if (product.Attribute("RejectedQty") != null)
				{
					ProductsData.RejectedQty = Convert.ToDecimal(product.Attribute("RejectedQty").Value);
				}
				if (product.Attribute("Date1") != null) ProductsData.ExpiryDate = Convert.ToDateTime(product.Attribute("Date1").Value);
                if (product.Attribute("Narration4") != null) ProductsData.Narration4 = product.Attribute("Narration4").Value;
                if (product.Attribute("Narration5") != null) ProductsData.Narration5 = product.Attribute("Narration5").Value;
				// Under EnableRMA, each child element becomes one RMAData entry, and each child
				// must carry a Barcode attribute.
				if (LoginUserOptions.EnableRMA)
					if (product.HasElements)
					{
						foreach (var item in product.Elements())
						{
							var rmaData = new RMAData();
							rmaData.SerialNo = item.Attribute("Barcode").Value;
							if (item.Attribute("VoucherNo") != null)
								rmaData.VoucherNo = item.Attribute("VoucherNo").Value;
							if (item.Attribute("Date") != null)
								rmaData.Date = item.Attribute("Date").Value;
							if (item.Attribute("Details") != null)
								rmaData.Details = item.Attribute("Details").Value;
							if (item.Attribute("AgainstTransId") != null)
								rmaData.AgainstTransId = Convert.ToInt64(item.Attribute("AgainstTransId").Value);
							if (item.Attribute("AvailableQty") != null)
								rmaData.ValidAvailableQty = Convert.ToDecimal(item.Attribute("AvailableQty").Value);
							// Qty and FreeQty are both final here, so GetRMAQty receives the
							// line's total quantity, and the current available quantity is kept as
							// the previous value.
							rmaData.PreviousQty =	GetRMAQty(ProductsData.IsUnique,ProductsData.Qty+ProductsData.FreeQty,ProductsData.Product);
							rmaData.PreviousValidAvailableQty = rmaData.ValidAvailableQty;
							ProductsData.RMADataSource.Add(rmaData);
						}
					}

				if (product.Attribute("DivisionId") != null)
				{
					ProductsData.NewProduct = Convert.ToInt32(product.Attribute("DivisionId").Value);
				}
				// AvailableQty is converted from base units with CF in the same way as the pending
				// quantities, and is skipped when CF is 0 or less.
				if (product.Attribute("AvailableQty") != null)
				{
					if (ProductsData.CF > 0)
						ProductsData.ValidAvailableQty = Convert.ToDecimal(product.Attribute("AvailableQty").Value)/ ProductsData.CF;
				}
				_bodyDataSource.Add(ProductsData);
				}
			}
			// Runs once after every line has been appended, on both the clearing and the
			// non-clearing path.
			AddNewRowToTheDataGridWithHeaderMstValues();
		}

	}
}
