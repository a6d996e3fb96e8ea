/*
 * Rebuilds a purchase-order screen's state from saved XML by writing into the shared _viewModel
 * that backs the grid. AddToCostValuesFilling copies the other-cost and charges/deduction
 * allocation flags from a header element. BodyFillingValues turns each "ProductsData" element into
 * a PurchaseVouchersBodyData row. It resolves master records through lh and merges
 * accepted/rejected quantities matched on RNo. BodyFillingMarginDetailsValues then overlays margin
 * figures onto rows already in _bodyDataSource, again matched on RNo, so it has an effect only
 * once the body has been filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using PrivoLia;
using DevExpress.Xpf.Grid;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using DevExpress.Xpf.Editors;
using GarlaRex.ControlFactory;
using System.Windows.Threading;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using TalleTor.Rules;
using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;
using DevExpress.XtraPrinting;
using RalbeFen;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using TalleTor;
using System.Text.RegularExpressions;
using RalbeFen.Reports;
using ValdaVio;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TaxType = TalleTor.LandevelEnums.TaxType;
namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersAdvanceUC.xaml
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        #region Other Cost Filling Methods
        /// <summary>
        /// Every child element writes the same four header flags, so when there are several
        /// children the last one's values win, and an element with no children leaves the flags
        /// unchanged. Each child must carry all four attributes as integer text: a missing one
        /// fails on .Value, and a non-numeric one makes Convert.ToInt32 throw.
        /// </summary>
        public void AddToCostValuesFilling(XElement headerXEle)
        {
            foreach (XElement allocatedCostDataXele in headerXEle.Elements())
            {
                _viewModel._otherCostsHeaderData.ByValue = Convert.ToInt32(allocatedCostDataXele.Attribute("OCByValue").Value);
                _viewModel._otherCostsHeaderData.ByQty = Convert.ToInt32(allocatedCostDataXele.Attribute("OCByQty").Value);
                _viewModel._chargesDeductionHeaderData.ByValue = Convert.ToInt32(allocatedCostDataXele.Attribute("CDByValue").Value);
                _viewModel._chargesDeductionHeaderData.ByQty = Convert.ToInt32(allocatedCostDataXele.Attribute("CDByQty").Value);
            }
        }
        #endregion
        #region Body Filling Methods

        /// <summary>
        /// Builds one grid row per "ProductsData" element. When clearingRequired is true the grid
        /// is rebuilt from scratch; otherwise the new rows are appended after the existing ones,
        /// minus the last row. pendingType is stamped on every row and decides how PAVPQty is
        /// derived. acceptedRejectedXele may be null or empty, in which case only the product
        /// element's own attributes set the accepted and rejected values.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {

            if (clearingRequired)
            {
                _viewModel._bodyDataSource.Clear();
            }
            else
            {
                // Drops the current last row before appending, which pairs with the single row
                // added by AddNewRowToTheDataGridWithHeaderMstValues at the end of each call. The
                // collection needs at least one row here, since an empty one gives an index of -1.
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            }
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                // Other sibling elements, such as "ProductMarginDetailsData", are skipped here;
                // they still count toward the PreviousQty sums below if they carry matching
                // attributes.
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(_viewModel);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);

                    // Builds the group from the product's ParentId and Group.Name and adds it to
                    // ProductGroupList only when no entry has that Id yet. Loading several
                    // products of the same group therefore adds that group once.
                    if (data.ProductsGroupMstType == null)
                    {
                        
                            MstType mstTypeData = new MstType();
                            mstTypeData.Id = data.Product.ParentId;
                            mstTypeData.Name = data.Product.Group.Name;
                            List<MstType> prodGrpList = new List<MstType>();
                            prodGrpList = _viewModel.ProductGroupList.Where(x => x.Id.Equals(mstTypeData.Id)).ToList();
                            if (prodGrpList != null && prodGrpList.Count == 0)
                            {
                                _viewModel.ProductGroupList.Add(mstTypeData);
                            }
                           
                            data.ProductsGroupMstType = mstTypeData;
                    }


                    // Both bins start from the same BinId. They can later be replaced by the
                    // accepted/rejected list and then by the explicit TransitBinId, StorageBinId,
                    // AcceptedBinId and RejectedBinId attributes, with the last assignment
                    // winning.
                    data.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    data.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    data.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    data.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    data.Location = lh.GetCommonMstData(productsDataXEle.Attribute("LocationId").Value);
                    // A LocationId that resolves to Id 0 means no line-level location, so the
                    // header location is used instead. TransferedLocation keeps the unresolved
                    // value.
                    if (data.Location.Id == 0)
                    {
                       data.Location = _viewModel._headerData.Location;
                    }

                    ItemAttributesData attributeData = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(data.Product.Id);
                    data.ProCategory = attributeData.Category;

                    if (productsDataXEle.Attribute("Narration3") != null)
                        data.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;

                    if (productsDataXEle.Attribute("Narration2") != null)
                        data.PartNo2 = productsDataXEle.Attribute("Narration2").Value;

                    // AreaId, BeatId and RouteId fill Brand, Category and SubCategory through
                    // lookups in the view model's own lists rather than a plain master fetch.
                    if (productsDataXEle.Attribute("AreaId") != null)
                        data.Brand = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("AreaId").Value, _viewModel.BrandList);

                    if (productsDataXEle.Attribute("BeatId") != null)
                        data.Category = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("BeatId").Value, _viewModel.CategoryList);

                    if (productsDataXEle.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("RouteId").Value, _viewModel.SubCategoryList);

                    if (productsDataXEle.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("ColorId").Value, _viewModel.ColorList);

                    if (productsDataXEle.Attribute("SizeId") != null)
                        data.Size = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("SizeId").Value, _viewModel.SizeList);
                 
                    // The contra account is fetched by id and then checked against
                    // ContraAccountList. If the result has Id 0, the header's contra account is
                    // used further down.
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    data.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, _viewModel.ContraAccountList);

                    // RMA-specific fields. MarginRate is read in the first branch only when margin
                    // follows the sales rate, ratio-wise calculation is off and neither garments
                    // nor footwear is enabled. In the garments/footwear branch it is read whenever
                    // present.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (productsDataXEle.Attribute("MarginRate") != null)
                                    data.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                            }
                        }
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            if (productsDataXEle.Attribute("TypeId") != null)
                                data.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                            if (productsDataXEle.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetCommonMstData(productsDataXEle.Attribute("SubTypeId").Value);
                            if (productsDataXEle.Attribute("StyleId") != null)
                                data.Style = lh.GetCommonMstData(productsDataXEle.Attribute("StyleId").Value);
                            if (productsDataXEle.Attribute("VariantId") != null)
                                data.Variant = lh.GetCommonMstData(productsDataXEle.Attribute("VariantId").Value);
                            if (productsDataXEle.Attribute("MarginRate") != null)
                                data.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                            if (productsDataXEle.Attribute("SDiscRate") != null)
                                data.SaleDiscPercentage = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);
                        }
                        else if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (productsDataXEle.Attribute("TypeId") != null)
                                data.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                        }
                        // Under RMA, ProfitCentreId and CostCentreId are required attributes,
                        // stored as ManualBarcode and IsUnique. IsUnique is later passed to
                        // GetRMAQty for each barcode entry.
                        data.ManualBarcode = Convert.ToInt32(productsDataXEle.Attribute("ProfitCentreId").Value);
                        data.IsUnique = Convert.ToInt32(productsDataXEle.Attribute("CostCentreId").Value);
                        if (productsDataXEle.Attribute("RackId") != null)
                            data.Rack = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("RackId").Value, _viewModel.RacksLIst);
                        if (productsDataXEle.Attribute("StyleNo") != null)
                            data.StyleNo = productsDataXEle.Attribute("StyleNo").Value;
                        if (productsDataXEle.Attribute("UPLUG") != null)
                            data.UPLUG = Convert.ToInt32(productsDataXEle.Attribute("UPLUG").Value);
                    }
                    // The same RouteId attribute that set SubCategory from the list is also
                    // resolved directly into Reason.
                    if (productsDataXEle.Attribute("RouteId") != null)
                    {
                        data.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    }
                    if (data.ContraAccount.Id == 0)
                    {
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    }

                    data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);

                    // Must be set before the ADVANCE check further down, which reads PendingTypeId
                    // rather than the parameter.
                    data.PendingTypeId = Convert.ToInt32(pendingType);
                    data.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value); ;
                    // Children are matched to this row by RNo, and every child needs an RNo
                    // attribute for the filter to run. If several match, the last one's quantities
                    // and bins stay.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        List<XElement> acceptedRejectedList = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        foreach (XElement acceptedRejectedXele2 in acceptedRejectedList)
                        {
                            data.AcceptedQty = Convert.ToDecimal(acceptedRejectedXele2.Attribute("AcceptedQty").Value);
                            data.RejectedQty = Convert.ToDecimal(acceptedRejectedXele2.Attribute("RejectedQty").Value);
                            data.StorageBin = lh.GetCommonMstData(acceptedRejectedXele2.Attribute("AcceptedBinId").Value);
                            data.TransitBin = lh.GetCommonMstData(acceptedRejectedXele2.Attribute("RejectedBinId").Value);
                        }
                    }
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }
                    if (productsDataXEle.Attribute("PendingVNoDate") != null)
                    {
                        data.PendingVDate = Convert.ToDateTime(productsDataXEle.Attribute("PendingVNoDate").Value);
                        data.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                    }
                    if (productsDataXEle.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                    }
                    if (productsDataXEle.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                    }
                    // CF is required and is the divisor for the pending quantities below, so it
                    // must be nonzero whenever those attributes exist. For example, PendingQty 24
                    // in base units with CF 12 gives 2.
                    data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / data.CF;
                    }

              
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / data.CF;
                    }

                    // The same PendingId value is stored both as PendingId and as AgainstRNo.
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        data.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }

                    // For advance pending rows, PAVPQty is the assessable amount per pending unit:
                    // AssVal 500 over PendingQty 2 gives 250. When PendingQty is not positive,
                    // PAVPQty keeps its default. Other pending types take AddlDutyRate as-is.
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.ADVANCE)))
                    {
                        if (productsDataXEle.Attribute("AssVal") != null)
                        {
                            decimal pAVPAmt = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                            if (data.PendingQty > 0)
                                data.PAVPQty = pAVPAmt / data.PendingQty;
                        }
                    }
                    else
                    {
                        if (productsDataXEle.Attribute("AddlDutyRate") != null)
                        {
                            data.PAVPQty = Convert.ToDecimal(productsDataXEle.Attribute("AddlDutyRate").Value);
                        }
                    }
                    // A positive pending balance takes precedence over the saved Qty, so the line
                    // reopens with only the outstanding amount. QtyInBase is that value times
                    // CF.
                    if (data.PendingBalanceQty > 0)
                    {
                        data.Qty = data.PendingBalanceQty;
                        data.QtyInBase = data.PendingBalanceQty * data.CF;
                    }
                    else
                    {
                        // With no positive balance, both quantities come straight from the saved
                        // attributes and QtyInBase is not recomputed from CF.
                        data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        data.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                    }
                    
                    
                    // Captures the quantity chosen above, pending balance or saved Qty, before any
                    // later edits.
                    data.PendingRaisedQty = data.Qty;
                    if (productsDataXEle.Attribute("FreeUnitId") != null)
                    {
                        data.FreeUnit = lh.GetCommonMstData(productsDataXEle.Attribute("FreeUnitId").Value);
                    }
                    if (productsDataXEle.Attribute("FreeCF") != null)
                    {
                        data.FreeCF = Convert.ToDecimal(productsDataXEle.Attribute("FreeCF").Value);
                    }
                    if (productsDataXEle.Attribute("FreeQty") != null)
                    {
                        data.FreeQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                    }
                    // Totals Qty plus FreeQty across all sibling elements, this one included, that
                    // share ProductId, ColorId and SizeId with this row. For example, two matching
                    // lines with Qty 5 and 3 and FreeQty 1 give 9 on both rows. An element without
                    // FreeQty still counts in the Qty sum.
                    data.PreviousQty = productsXEle.Elements().Where(x => 
                                                                    (x.Attribute("ProductId") != null) && 
                                                                    (x.Attribute("ColorId") != null) && 
                                                                    (x.Attribute("SizeId") != null) &&
                                                                    (x.Attribute("Qty") != null) &&
                                                                    (x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString())) && 
                                                                    (x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString())) && 
                                                                    (x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value)) +
                                            productsXEle.Elements().Where(x => 
                                                                        (x.Attribute("ProductId") != null) && 
                                                                        (x.Attribute("ColorId") != null) && 
                                                                        (x.Attribute("SizeId") != null) &&
                                                                        (x.Attribute("FreeQty") != null) &&
                                                                        (x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString())) && 
                                                                        (x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString())) && 
                                                                        (x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value));
                    if (productsDataXEle.Attribute("ProjectId") != null)
                    {
                        data.IsFQ = Convert.ToInt32(productsDataXEle.Attribute("ProjectId").Value);
                    }
                    // MRP and Rate are required attributes.
                    data.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    data.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
                        data.LTIContent = Math.Round(data.Rate, 2).ToString();
                    // PRate and SalesRate come only from the first child element of the product
                    // element, if it has any. Those same children are read as RMA barcodes further
                    // down.
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("PRate") != null)
                        data.PRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("PRate").Value);
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SalesRate") != null)
                        data.SalesRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SalesRate").Value);
                    // Uses Qty after the pending-balance choice, so a reopened line is valued at
                    // its outstanding quantity. For example, Qty 4 at Rate 25 gives Gross 100, and
                    // an exchange rate of 1.5 gives GrossInCC 150.
                    data.Gross = data.Qty * data.Rate;
                    data.GrossInCC = data.Gross * _viewModel._headerData.ExchangeRate;
                    data.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    data.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                    data.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                    data.DiscInCC = data.Disc * _viewModel._headerData.ExchangeRate;
                    data.DueDate = Convert.ToDateTime(productsDataXEle.Attribute("DueDate").Value);
                    if (productsDataXEle.Attribute("BEDRate") != null)
                    {
                        data.BEDRate = Convert.ToDecimal(productsDataXEle.Attribute("BEDRate").Value);
                    }
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    {
                        data.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                    }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        // The single EdCessRate attribute goes to CessRate when the row's tax type
                        // is Excise or IGST, and to EdCessRate otherwise.
                        if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.Excise)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.IGST)))
                            data.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        else
                            data.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("SHEdCessRate") != null)
                    {
                        data.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    }
                    // Converts whatever VAT the row holds at this point. NetInCC below does the
                    // same with Net.
                    data.VATInCC = data.VAT * _viewModel._headerData.ExchangeRate;
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                    }
                    data.NetInCC = data.Net * _viewModel._headerData.ExchangeRate;
                    // ExecutiveId is required, and an executive resolving to Id 0 falls back to
                    // the header executive.
                    data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    if (data.Executive.Id == 0)
                    {
                        data.Executive = _viewModel._headerData.Executive;
                    }

                    // LineInfo is required.
                    data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    if (productsDataXEle.Attribute("Narration1") != null)
                        data.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                    // These explicit attributes run after the accepted/rejected list, so on the
                    // same row they override the bins and quantities taken from that list.
                    // AcceptedBinId and RejectedBinId also override StorageBinId and TransitBinId.
                    if (productsDataXEle.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("TransitBinId").Value);
                    }
                    if (productsDataXEle.Attribute("StorageBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("StorageBinId").Value);
                    }
                    if (productsDataXEle.Attribute("TransferedLocationId") != null)
                    {
                        data.TransferedLocation = lh.GetCommonMstData(productsDataXEle.Attribute("TransferedLocationId").Value);
                    }
                    if (productsDataXEle.Attribute("AcceptedBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("AcceptedBinId").Value);
                    }
                    if (productsDataXEle.Attribute("RejectedBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("RejectedBinId").Value);
                    }
                    if (productsDataXEle.Attribute("AcceptedQty") != null)
                    {
                        data.AcceptedQty = Convert.ToDecimal(productsDataXEle.Attribute("AcceptedQty").Value);
                    }
                    if (productsDataXEle.Attribute("RejectedQty") != null)
                    {
                        data.RejectedQty = Convert.ToDecimal(productsDataXEle.Attribute("RejectedQty").Value);
                    }
                    // Date1 holds the expiry date.
                    if (productsDataXEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                    if (productsDataXEle.Attribute("Narration4") != null)
                        data.Narration4 = productsDataXEle.Attribute("Narration4").Value;
                    if (productsDataXEle.Attribute("Narration5") != null)
                        data.Narration5 = productsDataXEle.Attribute("Narration5").Value;
                    // Under RMA every child element of the product element becomes one barcode
                    // entry, and each must carry a Barcode attribute. The remaining attributes are
                    // optional.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            foreach (XElement rmaBarcodeXEle in productsDataXEle.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = rmaBarcodeXEle.Attribute("Barcode").Value;
                                if (rmaBarcodeXEle.Attribute("VoucherNo") != null)
                                    rmaData.VoucherNo = rmaBarcodeXEle.Attribute("VoucherNo").Value;
                                if (rmaBarcodeXEle.Attribute("Date") != null)
                                    rmaData.Date = rmaBarcodeXEle.Attribute("Date").Value;
                                if (rmaBarcodeXEle.Attribute("Details") != null)
                                    rmaData.Details = rmaBarcodeXEle.Attribute("Details").Value;
                                if (rmaBarcodeXEle.Attribute("AgainstTransId") != null)
                                    rmaData.AgainstTransId = Convert.ToInt64(rmaBarcodeXEle.Attribute("AgainstTransId").Value);
                                if (rmaBarcodeXEle.Attribute("AvailableQty") != null)
                                    rmaData.ValidAvailableQty = Convert.ToDecimal(rmaBarcodeXEle.Attribute("AvailableQty").Value);
                                // Each entry's PreviousQty comes from the view model, using the
                                // row's IsUnique flag, its paid-plus-free quantity and its
                                // product.
                                rmaData.PreviousQty = _viewModel.GetRMAQty(data.IsUnique, (data.Qty + data.FreeQty), data.Product);
                                data.RMADataSource.Add(rmaData);
                            }
                        }
                    }
                    // Available quantity is converted from base units by CF only when CF is
                    // positive: 36 with CF 12 gives 3. Otherwise ValidAvailableQty keeps its
                    // default.
                    if (productsDataXEle.Attribute("AvailableQty") != null)
                    {
                        if (data.CF > 0)
                            data.ValidAvailableQty = Convert.ToDecimal(productsDataXEle.Attribute("AvailableQty").Value) / data.CF;
                    }
                    // The row enters the grid only after all its fields are set.
                    _viewModel._bodyDataSource.Add(data);
                }
            }
            // Runs once per call, after all loaded rows, so the grid ends with the row this adds.
            // A later call without clearing removes that last row first.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

        }

        /// <summary>
        /// Overlays margin figures onto existing body rows, so the rows must already be loaded.
        /// Only "ProductMarginDetailsData" elements are read, each must carry an RNo, and only the
        /// first row with that RNo is updated. Elements whose RNo matches no row are ignored.
        /// </summary>
        private void BodyFillingMarginDetailsValues(XElement productsXEle)
        {
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductMarginDetailsData")
                {
                    if (_viewModel._bodyDataSource.Count > 0)
                    { 
                    List<PurchaseVouchersBodyData> bodyData = _viewModel._bodyDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).ToList();
                    if (bodyData.Count > 0)
                    {
                        if (productsDataXEle.Attribute("Rate") != null)
                            bodyData[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        if (productsDataXEle.Attribute("Add") != null)
                        {
                            bodyData[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                            // The editable ratio copies are seeded only when no allocated costs
                            // exist. With allocated costs present, they keep their current values
                            // while the base ratios are still updated.
                            if (_viewModel._allocatedCostsDataSource.Count() == 0)
                                bodyData[0].EditRatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                        }
                        if (productsDataXEle.Attribute("Less") != null)
                        {
                            bodyData[0].RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                            if (_viewModel._allocatedCostsDataSource.Count() == 0)
                                bodyData[0].EditRatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                        }
                        if (productsDataXEle.Attribute("Margin") != null)
                            bodyData[0].ProfitPerc = Convert.ToDecimal(productsDataXEle.Attribute("Margin").Value);
                        if (productsDataXEle.Attribute("SalesRate") != null)
                            bodyData[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                        // MarginAmt is stored in SalesRateInCC only when transaction-level product
                        // attributes are enabled.
                        if (LoginUserOptions.EnableTransactionLevelProductAttributes && productsDataXEle.Attribute("MarginAmt") != null)
                        {
                            bodyData[0].SalesRateInCC = Convert.ToDecimal(productsDataXEle.Attribute("MarginAmt").Value);
                        }
                    }
                    }
                }
            }
        }
        #endregion
    }
}
