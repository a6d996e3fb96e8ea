/*
 * Builds the jewellery opening-stock grid rows from an XML products element. Each ProductsData
 * child becomes a JewelleryOpeningStockBodyData appended to _bodyDataSource. Master records are
 * resolved through lh, stock balance is computed against the header's branch, location and storage
 * bin, and quantity comes either from the pending balance or from the stored Qty. When the RMA
 * option is on, RMAData children supply classification, rates and serial-number rows, while
 * StoneData children become stone detail rows whether or not RMA is on. _headerData and
 * ContraAccountList must be populated before the call, because every row reads them.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using RalbeFen.Jewellery;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
	public partial class JewelleryOpeningStockViewModel
	{
        /// <summary>
        /// ClearingRequired chooses between a full reload and appending to the rows already
        /// present. pendingType is stamped on every row built. fillQty only matters when RMA is
        /// enabled and a pending balance exists.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType, bool fillQty)
        {

            // A full reload empties the grid source before any rows are added, so rows from an
            // earlier call never mix with the new ones.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Appending mode drops only the current last row before adding new ones. On an
                // empty source, Count - 1 is -1 and RemoveAt throws ArgumentOutOfRangeException,
                // so this mode needs at least one existing row.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            int rNo = 0;
            foreach (XElement item in productsXEle.Elements())
            {
                rNo += 1;
                // Only children named exactly ProductsData produce a row; any other child element
                // of productsXEle is passed over without error.
                if (item.Name.ToString() == "ProductsData")
                {
                    JewelleryOpeningStockBodyData newBodyData = new JewelleryOpeningStockBodyData(this);
                    // LineInfo is read without a null check, so a ProductsData element lacking it
                    // throws NullReferenceException here and stops the whole load.
                    newBodyData.LineInfo = item.Attribute("LineInfo").Value;

                    if (item.Attribute("Narration1") != null)
                        newBodyData.Narration1 = item.Attribute("Narration1").Value;

                    if (item.Attribute("Narration4") != null)
                        newBodyData.Narration4 = item.Attribute("Narration4").Value;
                    if (item.Attribute("Narration5") != null)
                        newBodyData.Narration5 = item.Attribute("Narration5").Value;

                    #region Data from RMA

                    // This first RMA pass copies classification, rate and serial fields from
                    // RMAData children. Several of these fields are assigned again later from
                    // item-level attributes, and those later assignments win whenever the
                    // attribute is present.
                    if (LoginUserOptions.EnableRMA == true)
                    {
                        if (item.HasElements)
                        {
                            // If an item has several RMAData children, each one overwrites the
                            // same properties, so the values from the last RMAData element are the
                            // ones kept.
                            foreach (XElement rma in item.Elements())
                            {
                                if (rma.Name.ToString() == "RMAData")
                                {
                                    if (rma.Attribute("ColorId") != null)
                                        newBodyData.Color = lh.GetCommonMstData(rma.Attribute("ColorId").Value);

                                    if (rma.Attribute("SizeId") != null)
                                        newBodyData.Size = lh.GetCommonMstData(rma.Attribute("SizeId").Value);

                                    if (rma.Attribute("BrandId") != null)
                                        newBodyData.Brand = lh.GetCommonMstData(rma.Attribute("BrandId").Value);

                                    if (rma.Attribute("CategoryId") != null)
                                        newBodyData.Category = lh.GetCommonMstData(rma.Attribute("CategoryId").Value);

                                    if (rma.Attribute("SubCategoryId") != null)
                                        newBodyData.SubCategory = lh.GetCommonMstData(rma.Attribute("SubCategoryId").Value);

                                    if (rma.Attribute("TypeId") != null)
                                        newBodyData.Type = lh.GetCommonMstData(rma.Attribute("TypeId").Value);

                                    if (rma.Attribute("SubTypeId") != null)
                                        newBodyData.SubType = lh.GetCommonMstData(rma.Attribute("SubTypeId").Value);

									if (rma.Attribute("StyleId") != null)
										newBodyData.Style = lh.GetCommonMstData(rma.Attribute("StyleId").Value);

									if (rma.Attribute("VariantId") != null)
										newBodyData.Variant = lh.GetCommonMstData(rma.Attribute("VariantId").Value);

									// Convert.ToDecimal on a string parses with the current thread
									// culture, so decimal separators in the XML must match that
									// culture, for example "1.5" versus "1,5".
									if (rma.Attribute("MarginRate") != null)
										newBodyData.MarginPercentage = Convert.ToDecimal(rma.Attribute("MarginRate").Value);

									if (rma.Attribute("SDiscRate") != null)
										newBodyData.SaleDiscPercentage = Convert.ToDecimal(rma.Attribute("SDiscRate").Value);

									if (rma.Attribute("ConsignmentNo") != null)
										newBodyData.ConsignmentNo = rma.Attribute("ConsignmentNo").Value;

									if (rma.Attribute("PartNo2") != null)
										newBodyData.PartNo2 = rma.Attribute("PartNo2").Value;

									if (rma.Attribute("PRate") != null)
									{
										newBodyData.PRate = Convert.ToDecimal(rma.Attribute("PRate").Value);
									}
									if (rma.Attribute("SalesRate") != null)
									{
										// SalesRate feeds both SalesRate and SRate, so the two
										// start out equal for RMA rows.
										newBodyData.SalesRate = Convert.ToDecimal(rma.Attribute("SalesRate").Value);
										newBodyData.SRate = Convert.ToDecimal(rma.Attribute("SalesRate").Value);
									}
									if (rma.Attribute("RatioWithVAT") != null)
									{
										newBodyData.RatioWithVAT = Convert.ToDecimal(rma.Attribute("RatioWithVAT").Value);
									}
									if (rma.Attribute("RatioWithoutVAT") != null)
									{
										newBodyData.RatioWithoutVAT = Convert.ToDecimal(rma.Attribute("RatioWithoutVAT").Value);
									}
									if (rma.Attribute("CurrencyId") != null)
									{
										newBodyData.CurrencyId = Convert.ToInt64(rma.Attribute("CurrencyId").Value);
									}
									if (rma.Attribute("ExchangeRate") != null)
									{
										newBodyData.ExchangeRate = Convert.ToDecimal(rma.Attribute("ExchangeRate").Value);
									}
									if (rma.Attribute("RackId") != null)
										newBodyData.Rack = lh.GetCommonMstData(rma.Attribute("RackId").Value);

									if (rma.Attribute("SchemeQty") != null)
										newBodyData.SchemeQty = Convert.ToDecimal(rma.Attribute("SchemeQty").Value);

									if (rma.Attribute("SchemeDiscRate") != null)
										newBodyData.BSchemeDiscRate = Convert.ToDecimal(rma.Attribute("SchemeDiscRate").Value);

								}
                            }
                        }
                    }

                    #endregion

                    // Product is resolved first because Description, Code and ProductGroup below
                    // read from it. A missing ProductId attribute, or a product without a Group,
                    // throws at this point or on the following lines.
                    newBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);

                    if (item.Attribute("RNo") != null)
                        newBodyData.RNo = Convert.ToInt32(item.Attribute("RNo").Value);
                    newBodyData.Description = newBodyData.Product.Description;
                    newBodyData.Code = newBodyData.Product.Code;
                    newBodyData.ProductGroup = newBodyData.Product.Group.Name;

                    //when editing voucher the balances need to fetch from transaction details with Branch, Location, Productand Balance need to recalculate
                    newBodyData.Balance = newBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, newBodyData.Product);

                    // ColorId, SizeId and AreaId are required attributes. These assignments
                    // replace whatever the RMA pass above set for Color, Size and Brand.
                    newBodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);
                    newBodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);
                    newBodyData.Brand = lh.GetCommonMstData(item.Attribute("AreaId").Value);
                    // BeatId and RouteId override Category and SubCategory only when present;
                    // otherwise the values from the RMA pass remain.
                    if (item.Attribute("BeatId") != null)
                    {
                        newBodyData.Category = lh.GetCommonMstData(item.Attribute("BeatId").Value);
                    }
                    if (item.Attribute("RouteId") != null)
                    {
                        newBodyData.SubCategory = lh.GetCommonMstData(item.Attribute("RouteId").Value);
                    }
                    // Narration3 and Narration2 take precedence over the RMA ConsignmentNo and
                    // PartNo2 when present.
                    if (item.Attribute("Narration3") != null)
                    {
                        newBodyData.ConsignmentNo = Convert.ToString(item.Attribute("Narration3").Value);
                    }
                    if (item.Attribute("Narration2") != null)
                    {
                        newBodyData.PartNo2 = Convert.ToString(item.Attribute("Narration2").Value);
                    }
                    if (item.Attribute("Date1") != null)
                    {
                        // Convert.ToDateTime uses the current culture, so a date string written
                        // under a different culture can fail or be read with day and month
                        // swapped.
                        newBodyData.ExpiryDate = Convert.ToDateTime(item.Attribute("Date1").Value);
                        // ExpiryDateString is read from ExpiryDateAsddMMyyyy only after ExpiryDate
                        // has been assigned on the line above.
                        newBodyData.ExpiryDateString = newBodyData.ExpiryDateAsddMMyyyy;
                    }
                    if (item.Attribute("Date2") != null)
                        newBodyData.DeliveryDate = Convert.ToDateTime(item.Attribute("Date2").Value);

                    // The contra account looked up by id is checked against ContraAccountList. A
                    // result with Id 0 is treated as not found and replaced by the header's contra
                    // account, so each row ends up with an account.
                    CommonMstData cmData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    newBodyData.ContraAccount = lh.ValidateWithGivenIdAndList(cmData, ContraAccountList);
                    if (newBodyData.ContraAccount.Id == 0)
                    {
                        newBodyData.ContraAccount = _headerData.ContraAccount;
                    }

                    newBodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    // CF must be set before the pending quantities below, because they are divided
                    // by it. A CF of 0 makes the decimal division throw DivideByZeroException
                    // whenever PendingQty or PendingBalanceQty is present.
                    newBodyData.CF = Convert.ToDecimal(item.Attribute("CF").Value);

                    if (item.Attribute("PendingVNo") != null)
                    {
                        newBodyData.PendingVNo = item.Attribute("PendingVNo").Value;
                    }
                    if (item.Attribute("PendingVNoDate") != null)
                    {
                        newBodyData.PendingDate = item.Attribute("PendingVNoDate").Value;
                    }
                    if (item.Attribute("RefBillNo") != null)
                    {
                        newBodyData.PendingRefBillNo = item.Attribute("RefBillNo").Value;
                    }
                    if (item.Attribute("RefBillDate") != null)
                    {
                        newBodyData.PendingRefBillDate = item.Attribute("RefBillDate").Value;
                    }
                    if (item.Attribute("PendingQty") != null)
                    {
                        // Pending quantities arrive in base units and are converted to the row's
                        // unit by dividing by CF. For example, a PendingQty of 24 with a CF of 12
                        // gives 2.
                        newBodyData.PendingQty = Convert.ToDecimal(item.Attribute("PendingQty").Value) / newBodyData.CF;
                    }
                    if (item.Attribute("PendingBalanceQty") != null)
                    {
                        newBodyData.PendingBalanceQty = Convert.ToDecimal(item.Attribute("PendingBalanceQty").Value) / newBodyData.CF;
                    }
                    if (item.Attribute("PendingId") != null)
                    {
                        newBodyData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                        newBodyData.AgainstRNo = Convert.ToInt64(item.Attribute("PendingId").Value);
                    }
                    // An item-level RackId replaces any rack set from RMAData.
                    if (item.Attribute("RackId") != null)
                    {
                        newBodyData.Rack = lh.GetCommonMstData(item.Attribute("RackId").Value);
                    }

                    newBodyData.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);

                    // A positive pending balance takes precedence over the stored Qty. A zero or
                    // missing balance falls through to the Qty and QtyInBase attributes, which are
                    // then required.
                    if (newBodyData.PendingBalanceQty > 0)
                    {
                        // With RMA enabled and fillQty false, pending rows start with zero
                        // quantity instead of the balance.
                        if (LoginUserOptions.EnableRMA == true && fillQty == false)
                        {
                            newBodyData.Qty = 0;
                            newBodyData.QtyInBase = 0;
                        }
                        else
                        {
                            // Example: a PendingBalanceQty of 2 (already divided by CF) with a CF
                            // of 12 gives Qty 2 and QtyInBase 24, which restores the original base
                            // figure.
                            newBodyData.Qty = newBodyData.PendingBalanceQty;
                            // QtyInBase is Qty converted back to the base unit with the CF factor.
                            newBodyData.QtyInBase = (newBodyData.PendingBalanceQty * newBodyData.CF);
                        }
                    }
                    else
                    {
                        newBodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                        newBodyData.QtyInBase = Convert.ToDecimal(item.Attribute("QtyInBase").Value);
                    }
					#region Jewellery Manual Barcode
					// The jewellery values below are read from attributes whose names differ from
					// the properties they fill. These pairings are the only mapping between the
					// two in this method, so renaming either side breaks the load. ProfitCentreId,
					// CostCentreId, MRP, MRPAmount, Rate, Gross, GrossMinusDisc and AssVal are
					// read without null checks, so each must be present.
					newBodyData.ManualBarcode = Convert.ToInt32(item.Attribute("ProfitCentreId").Value);
					#endregion
					#region Jewellery Is Unique
					newBodyData.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);
					#endregion
					#region Jewellery Gross Weight
					newBodyData.RawWeight = Convert.ToDecimal(item.Attribute("MRP").Value);
                    #endregion
                    #region Jewellery WastageBeforeMrp
                    newBodyData.GrossWeight = Convert.ToDecimal(item.Attribute("MRPAmount").Value);
					#endregion
					#region MC%
					if (item.Attribute("BEDRate") != null)
					{
						newBodyData.MakingCharges = Convert.ToDecimal(item.Attribute("BEDRate").Value);
					}
					#endregion
					#region GrossPlusWst%
					if (item.Attribute("CustomsDutyRate") != null)
					{
						newBodyData.GrossPlusWstWeight = Convert.ToDecimal(item.Attribute("CustomsDutyRate").Value);
					}
					#endregion
					#region % Given
					if (item.Attribute("AddlDutyRate") != null)
					{
						newBodyData.GivenPercentage = Convert.ToDecimal(item.Attribute("AddlDutyRate").Value);
					}
					#endregion
					#region Actual
					// At item level, SDiscRate fills ActualWeight, whereas on an RMAData child the
					// same attribute name fills SaleDiscPercentage.
					if (item.Attribute("SDiscRate") != null)
					{
						newBodyData.ActualWeight = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
					}
					#endregion
					#region Total
					if (item.Attribute("CustomsDuty") != null)
					{
						newBodyData.TotalWeight = Convert.ToDecimal(item.Attribute("CustomsDuty").Value);
					}
					#endregion
					#region Gold
					newBodyData.Gold = Convert.ToDecimal(item.Attribute("Rate").Value);
                    #endregion
                    #region GoldAmount
                    newBodyData.GoldAmount = Convert.ToDecimal(item.Attribute("Gross").Value);
					#endregion
					#region WAST%
					if (item.Attribute("AddlDiscRate") != null)
						newBodyData.WastagePercentage = Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);
					#endregion
					#region WAST
					if (item.Attribute("AddlDisc") != null)
						newBodyData.WastageGrams = Convert.ToDecimal(item.Attribute("AddlDisc").Value);
					#endregion
					#region Wastage Amount
					newBodyData.WastageAmount = Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value);
					#endregion
					#region MC
					// At item level, MarginRate fills AmountPlusWastageAmount, whereas on an
					// RMAData child it fills MarginPercentage.
					if (item.Attribute("MarginRate") != null)
						newBodyData.AmountPlusWastageAmount = Convert.ToDecimal(item.Attribute("MarginRate").Value);
					#endregion
					#region Amount
					newBodyData.AssVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                    #endregion

                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        newBodyData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        // This method does not set taxTypeId, so the branch depends on the value
                        // the row already holds. For local GST purchase or sales, the EdCessRate
                        // attribute is stored as CessRate; for any other tax type it is stored as
                        // EdCessRate.
                        if (newBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.LocalPurchase_GST)) || newBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.LocalSales_GST)))
                            newBodyData.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                        else
                            newBodyData.EdCessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
					#region Stone QTY
					if (item.Attribute("FreeQty") != null)
						newBodyData.StoneCarat = Convert.ToDecimal(item.Attribute("FreeQty").Value);
					#endregion
					#region Stone CF
					if (item.Attribute("FreeCF") != null)
						newBodyData.StoneCF = Convert.ToDecimal(item.Attribute("FreeCF").Value);
					#endregion
					#region Stone%
					if (item.Attribute("SHEdCessRate") != null)
						newBodyData.StonesCharges = Convert.ToDecimal(item.Attribute("SHEdCessRate").Value);
					#endregion
					#region "Stone Weight"
					if (item.Attribute("SHEdCess") != null)
						newBodyData.StonesWeight = Convert.ToDecimal(item.Attribute("SHEdCess").Value);
					#endregion

					if (item.Attribute("VATRate") != null)
                    {
                        newBodyData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    }
                    if (item.Attribute("CSTRate") != null)
                    {
                        newBodyData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    if (item.Attribute("AddlDuty") != null)
                    {
                        newBodyData.TotalAmount = Convert.ToDecimal(item.Attribute("AddlDuty").Value);
                    }
                    // ExecutiveId is required; Net is optional and keeps the row's default when
                    // absent.
                    newBodyData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    if (item.Attribute("Net") != null)
                        newBodyData.Net = Convert.ToDecimal(item.Attribute("Net").Value);

                    // The row joins the grid source before its stone and RMA collections are
                    // filled. Those collections are then populated on the same object that is
                    // already in _bodyDataSource.
                    _bodyDataSource.Add(newBodyData);

                    #region Jewellery Stone Details

                    if (item.HasElements)
                    {
                        // Existing stone rows are cleared first, so the row's stones match only
                        // the StoneData children of this item.
                        newBodyData.StonesDataSource.Clear();
                        //stones
                        foreach (XElement itemInError in item.Elements())
                        {
                            if (itemInError.Name.ToString() == "StoneData")
                            {
                                StoneDeatilsData errorBodyDataTemp = new StoneDeatilsData();
                                // Every StoneData child must carry Item, NetWeight, CurrentRate,
                                // Weight, EligibleAmount and AmountGiven; a missing one throws
                                // NullReferenceException.
                                errorBodyDataTemp.Stone = lh.GetMasterDataFromDataBaseUsingMstId(itemInError.Attribute("Item").Value);
                                errorBodyDataTemp.StoneCarat = Convert.ToDecimal(itemInError.Attribute("NetWeight").Value);
                                errorBodyDataTemp.StoneCF = Convert.ToDecimal(itemInError.Attribute("CurrentRate").Value);
                                errorBodyDataTemp.StoneWeight = Convert.ToDecimal(itemInError.Attribute("Weight").Value);
                                errorBodyDataTemp.StoneCharge = Convert.ToDecimal(itemInError.Attribute("EligibleAmount").Value);
                                errorBodyDataTemp.TotalValue = Convert.ToDecimal(itemInError.Attribute("AmountGiven").Value);
                                newBodyData.StonesDataSource.Add(errorBodyDataTemp);
                            }
                        }
                        // A blank StoneDeatilsData is appended only when at least one stone was
                        // loaded, so an item without stones gets no trailing empty stone row.
                        if (newBodyData.StonesDataSource != null && newBodyData.StonesDataSource.Count > 0)
                        {
                            newBodyData.StonesDataSource.Add(new StoneDeatilsData());
                        }
                    }

                    #endregion

                    #region Data from RMA

                    List<Int32> RMARNoAlreadyExisted = new List<int>();
                    if (LoginUserOptions.EnableRMA == true)
                    {
                        // With RMA enabled, IsUnique is read again from CostCentreId when it is
                        // present, giving the same value as the earlier unconditional read.
                        if (item.Attribute("CostCentreId") != null)
                            newBodyData.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);
                        if (item.HasElements)
                        {
                            foreach (XElement rma in item.Elements())
                            {
                                if (rma.Name.ToString() == "RMAData")
                                {
                                    // Each RMAData child must carry RNo and Barcode, which are
                                    // read without null checks.
                                    RMARNoAlreadyExisted.Add(Convert.ToInt32(rma.Attribute("RNo").Value));
                                    RMAData newRMAData = new RMAData();
                                    newRMAData.SerialNo = rma.Attribute("Barcode").Value;
                                    if (rma.Attribute("AvailableQty") != null)
                                        newRMAData.ValidAvailableQty = Convert.ToDecimal(rma.Attribute("AvailableQty").Value);
                                    // PreviousQty depends on IsUnique and Qty, so it relies on the
                                    // quantity branch above having already run for this row.
                                    newRMAData.PreviousQty = GetRMAQty(newBodyData.IsUnique, newBodyData.Qty, newBodyData.Product);
                                    ExistedRMAsData newExistedRMAData = new ExistedRMAsData();
                                    newExistedRMAData.ProductId = newBodyData.Product.Id;
                                    newExistedRMAData.Barcode = newRMAData.SerialNo;
                                    // A unique item counts as 1 per barcode; a non-unique item
                                    // uses the row's full Qty.
                                    if (newBodyData.IsUnique == 1)
                                        newExistedRMAData.Qty = 1;
                                    else
                                        newExistedRMAData.Qty = newBodyData.Qty;
                                    newBodyData.RMADataSource.Add(newRMAData);
                                }
                            }
                        }
                    }
                    #endregion

                }
            }

            // This call runs once after the loop, even when productsXEle contained no ProductsData
            // elements.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
    }
}
