/*
 * Rebuilds the body rows of a medicines-returns screen from XML. BodyFillingValues walks the
 * product elements and builds one HSPMedicinesReturnsNewBodyData row for each "ProductsData"
 * element. It fills the row from attributes and from master lookups through ListHelper, using
 * _headerData for stock balance and defaults, and derives quantities and MRP figures. It then
 * appends the row to _bodyDataSource unless validBarcodesList filters it out. When RMA with
 * row-wise barcodes is on, each child element becomes an RMAData entry whose available quantity
 * GetBarcodeAvlQty reads from the database. The method ends by calling
 * AddNewRowToTheDataGridWithHeaderMstValues.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using PrivoLia.TransactionsModel;


namespace PrivoLia.HospitalManagementModel
{
    // The screen hands the row its pending type as TalleTor's (the copy PrivoLia's would hide here).
    using PendingType = TalleTor.LandevelEnums.PendingType;

    public partial class HSPMedicinesReturnsViewModel
    {
        #region MemberVariables
        /// <summary>
        /// Header values read while filling rows: branch, location, storage bin, CRS, contra
        /// account and AgainstTransId. It must be set, with those members non-null, before
        /// BodyFillingValues runs.
        /// </summary>
        public HSPMedicinesReturnsNewHeaderData _headerData;
        /// <summary>
        /// Rows built by BodyFillingValues are appended here, after it has first cleared the
        /// collection or removed its last row.
        /// </summary>
        public ObservableCollection<HSPMedicinesReturnsNewBodyData> _bodyDataSource;
        /// <summary>
        /// When non-null and non-empty, only products whose LineInfo exactly equals an entry are
        /// added. When null or empty, no filtering happens.
        /// </summary>
        public List<string> validBarcodesList;
        /// <summary>
        /// List that a row's contra account is validated against; a row whose account is not found
        /// falls back to the header's contra account.
        /// </summary>
        public List<CommonMstData> ContraAccountList;
        /// <summary>
        /// Helper that turns id strings from the XML into master records.
        /// </summary>
        ListHelper lh = new ListHelper();
        /// <summary>
        /// When true, AcceptedQty starts as the row's Qty and the BED attribute is not copied into
        /// BillDisc.
        /// </summary>
        public bool IsCopyVNoFilling = false;
        #endregion

        #region BodyFillingValues
        /// <summary>
        /// productsXEle supplies the rows, acceptedRejectedXele optionally overrides accepted and
        /// rejected quantities by position, pendingType is stored on every row, and fillQty decides
        /// whether RMA rows with a pending balance get that balance as Qty. Numbers and dates are
        /// parsed with Convert, so they follow the current culture.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType, bool fillQty)
        {
            // Clearing rebuilds the grid from scratch; otherwise existing rows stay and only the
            // last row is dropped before appending.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Count must be at least one here, because RemoveAt(-1) on an empty collection
                // throws ArgumentOutOfRangeException.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // RNo counts every child element, including ones not named ProductsData, so it is
            // positional. If the second child is something else, the third child still gets 3. It
            // is used only to match acceptedRejectedXele rows and is separate from data.RNo, which
            // is read from the attribute.
            int RNo = 0;
            foreach (var product in productsXEle.Elements())
            {
                RNo++;
                if (product.Name.ToString() == "ProductsData")
                {
                    HSPMedicinesReturnsNewBodyData data = new HSPMedicinesReturnsNewBodyData(this);
                    // LineInfo is required; if the attribute is missing, .Value on null throws
                    // NullReferenceException.
                    data.LineInfo = product.Attribute("LineInfo").Value;
                    if (product.Attribute("Narration1") != null)
                        data.Narration1 = product.Attribute("Narration1").Value;
                    if (product.Attribute("Narration4") != null)
                        data.Narration4 = product.Attribute("Narration4").Value;
                    if (product.Attribute("Narration5") != null)
                        data.Narration5 = product.Attribute("Narration5").Value;
                    // Each child element overwrites the same fields, so when there are several
                    // children the last one holding an attribute wins. Color, Size, Brand,
                    // Category, SubCategory, ConsignmentNo and PartNo2 set here are overwritten
                    // further down when the matching product attributes exist; Color, Size and
                    // Brand always are.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (product.HasElements)
                        {
                            foreach (var rma in product.Elements())
                            {
                                if (rma.Attribute("ColorId") != null)
                                    data.Color = lh.GetCommonMstData(rma.Attribute("ColorId").Value);
                                if (rma.Attribute("SizeId") != null)
                                    data.Size = lh.GetCommonMstData(rma.Attribute("SizeId").Value);
                                if (rma.Attribute("BrandId") != null)
                                    data.Brand = lh.GetCommonMstData(rma.Attribute("BrandId").Value);
                                if (rma.Attribute("CategoryId") != null)
                                    data.Category = lh.GetCommonMstData(rma.Attribute("CategoryId").Value);
                                if (rma.Attribute("SubCategoryId") != null)
                                    data.SubCategory = lh.GetCommonMstData(rma.Attribute("SubCategoryId").Value);
                                if (rma.Attribute("TypeId") != null)
                                    data.Type = lh.GetCommonMstData(rma.Attribute("TypeId").Value);
                                if (rma.Attribute("SubTypeId") != null)
                                    data.SubType = lh.GetCommonMstData(rma.Attribute("SubTypeId").Value);
                                if (rma.Attribute("StyleId") != null)
                                    data.Style = lh.GetCommonMstData(rma.Attribute("StyleId").Value);
                                if (rma.Attribute("VariantId") != null)
                                    data.Variant = lh.GetCommonMstData(rma.Attribute("VariantId").Value);
                                if (rma.Attribute("MarginRate") != null)
                                    data.MarginPercentage = Convert.ToDecimal(rma.Attribute("MarginRate").Value);
                                if (rma.Attribute("SDiscRate") != null)
                                    data.SaleDiscPercentage = Convert.ToDecimal(rma.Attribute("SDiscRate").Value);
                                if (rma.Attribute("ConsignmentNo") != null)
                                    data.ConsignmentNo = rma.Attribute("ConsignmentNo").Value;
                                if (rma.Attribute("PartNo2") != null)
                                    data.PartNo2 = rma.Attribute("PartNo2").Value;
                                if (rma.Attribute("PRate") != null)
                                    data.PRate = Convert.ToDecimal(rma.Attribute("PRate").Value);
                                if (rma.Attribute("SalesRate") != null)
                                {
                                    // One SalesRate attribute feeds both SalesRate and SRate.
                                    data.SalesRate = Convert.ToDecimal(rma.Attribute("SalesRate").Value);
                                    data.SRate = Convert.ToDecimal(rma.Attribute("SalesRate").Value);
                                }
                                if (rma.Attribute("RatioWithVAT") != null)
                                    data.RatioWithVAT = Convert.ToDecimal(rma.Attribute("RatioWithVAT").Value);
                                if (rma.Attribute("RatioWithoutVAT") != null)
                                    data.RatioWithoutVAT = Convert.ToDecimal(rma.Attribute("RatioWithoutVAT").Value);
                                if (rma.Attribute("CurrencyId") != null)
                                    data.CurrencyId = Convert.ToInt64(rma.Attribute("CurrencyId").Value);
                                if (rma.Attribute("ExchangeRate") != null)
                                    data.ExchangeRate = Convert.ToDecimal(rma.Attribute("ExchangeRate").Value);
                                if (rma.Attribute("SchemeQty") != null)
                                    data.SchemeQty = Convert.ToDecimal(rma.Attribute("SchemeQty").Value);
                                if (rma.Attribute("SchemeDiscRate") != null)
                                    data.BSchemeDiscRate = Convert.ToDecimal(rma.Attribute("SchemeDiscRate").Value);
                            }
                        }
                    }
                    // ProductId is required, and later steps read Description, Group and Id from
                    // the returned product.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(product.Attribute("ProductId").Value);
                    if (product.Attribute("RNo") != null)
                        data.RNo = Convert.ToInt32(product.Attribute("RNo").Value);
                    {
                        // The if above guards only the RNo assignment; this block runs for every
                        // product.
                        data.Description = data.Product.Description;
                        data.ProductGroup = data.Product.Group.Name;

                        // Balance is taken for the header's branch, location and storage bin, so
                        // all three must be non-null.
                        data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id,
                            _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                        // Reserved quantity is looked up only when the header's CRS is 1;
                        // otherwise ResQty keeps its default.
                        if (_headerData.CRS == 1)
                            data.ResQty = data.GetResQtyByBranchAndLocation(_headerData.Branch.Id,
                                _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                        // ColorId, SizeId and AreaId are required attributes; AreaId fills Brand.
                        data.Color = lh.GetCommonMstData(product.Attribute("ColorId").Value);
                        data.Size = lh.GetCommonMstData(product.Attribute("SizeId").Value);
                        data.Brand = lh.GetCommonMstData(product.Attribute("AreaId").Value);
                        if (product.Attribute("BeatId") != null)
                        {
                            data.Category = lh.GetCommonMstData(product.Attribute("BeatId").Value);
                        }
                        if (product.Attribute("RouteId") != null)
                        {
                            // RouteId also feeds Reason further down, so one id sets both
                            // SubCategory and Reason.
                            data.SubCategory = lh.GetCommonMstData(product.Attribute("RouteId").Value);
                        }
                        if (product.Attribute("Narration3") != null)
                        {
                            // Narration3 fills ConsignmentNo and Narration2 fills PartNo2,
                            // replacing any RMA child values.
                            data.ConsignmentNo = Convert.ToString(product.Attribute("Narration3").Value);
                        }
                        if (product.Attribute("Narration2") != null)
                        {
                            data.PartNo2 = Convert.ToString(product.Attribute("Narration2").Value);
                        }
                        if (product.Attribute("Date1") != null)
                        {
                            // ExpiryDateString is taken from ExpiryDateAsddMMyyyy right after
                            // ExpiryDate is set, so it reflects the parsed Date1.
                            data.ExpiryDate = Convert.ToDateTime(product.Attribute("Date1").Value);
                            data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                        }
                        if (product.Attribute("Date2") != null)
                            data.DeliveryDate = Convert.ToDateTime(
                                                   product.Attribute("Date2").Value);

                        // ContraAccountId is required. The looked-up account is matched against
                        // ContraAccountList, and an Id of 0 means it was not accepted.
                        var cRef = lh.GetMasterDataFromDataBaseUsingMstId(product.Attribute("ContraAccountId").Value);
                        data.ContraAccount = lh.ValidateWithGivenIdAndList(cRef, ContraAccountList);
                        if (data.ContraAccount.Id == 0)
                        {
                            data.ContraAccount = _headerData.ContraAccount; //To Avoid Invalid Issues from Data base
                        }

                        data.PendingTypeId = Convert.ToInt32(pendingType);
                        // CF is required and drives the unit conversions below.
                        data.CF = Convert.ToDecimal(product.Attribute("CF").Value);

                        // The attribute name is read as spelled, "AgainestTransId".
                        if (product.Attribute("AgainestTransId") != null)
                            data.AgainstTransId = Convert.ToInt64(product.Attribute("AgainestTransId").Value);
                        if (product.Attribute("PendingVNo") != null)
                            data.PendingVNo = product.Attribute("PendingVNo").Value;
                        if (product.Attribute("PendingVNoDate") != null)
                            data.PendingDate = product.Attribute("PendingVNoDate").Value;
                        if (product.Attribute("RefBillNo") != null)
                            data.PendingRefBillNo = product.Attribute("RefBillNo").Value;
                        if (product.Attribute("RefBillDate") != null)
                            data.PendingRefBillDate = product.Attribute("RefBillDate").Value;
                        if (product.Attribute("PendingQty") != null)
                        {
                            if (data.CF > 0)
                            {
                                // PendingQty arrives in base units and is divided by CF into line
                                // units: 24 with CF 12 gives 2. With CF at zero or below,
                                // PendingQty is left unset.
                                data.PendingQty = (Convert.ToDecimal(product.Attribute("PendingQty").Value) / data.CF);
                            }
                        }
                        if (product.Attribute("PendingBalanceQty") != null)
                        {
                            if (data.CF > 0)
                            {
                                // Same conversion as PendingQty; with CF at zero or below
                                // PendingBalanceQty stays at its default, so the Qty branch below
                                // reads Qty from the XML instead.
                                data.PendingBalanceQty = (Convert.ToDecimal(product.Attribute("PendingBalanceQty").Value) / data.CF);
                            }
                        }
                        if (product.Attribute("PendingId") != null)
                        {
                            // PendingId is stored both as PendingId and as AgainstRNo.
                            data.PendingId = Convert.ToInt64(product.Attribute("PendingId").Value);
                            data.AgainstRNo = Convert.ToInt64(product.Attribute("PendingId").Value);
                        }
                        if (product.Attribute("RouteId") != null)
                        {
                            data.Reason = lh.GetCommonMstData(product.Attribute("RouteId").Value);
                        }
                        // UnitId is required.
                        data.Unit = lh.GetCommonMstData(
                                                   product.Attribute("UnitId").Value);

                        // With a pending balance, quantity comes from that balance and not from
                        // the stored Qty. When RMA is on and fillQty is false, it starts at zero
                        // so serial numbers can be scanned in. QtyInBase is set to that line-unit
                        // figure multiplied by CF.
                        if (data.PendingBalanceQty > 0)
                        {
                            if (LoginUserOptions.EnableRMA && !fillQty)
                            {
                                data.Qty = 0;
                                data.QtyInBase = 0;
                            }
                            else
                            {
                                // Example: PendingBalanceQty 24 in base units with CF 12 became 2
                                // above, so Qty is 2 and QtyInBase is 24.
                                data.Qty = data.PendingBalanceQty;

                                data.QtyInBase = data.PendingBalanceQty * data.CF;
                            }
                        }
                        else
                        {
                            // Without a pending balance, Qty and QtyInBase are both required
                            // attributes and are taken as stored.
                            data.Qty = Convert.ToDecimal(product.Attribute("Qty").Value);

                            data.QtyInBase = Convert.ToDecimal(product.Attribute("QtyInBase").Value);
                        }

                        //Set Raised Qty to Pending Raised Qty
                        data.PendingRaisedQty = data.Qty;

                        if (IsCopyVNoFilling)
                        {
                            // This default is replaced below if acceptedRejectedXele has a row at
                            // the same position.
                            data.AcceptedQty = data.Qty;
                        }

                        if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                        {
                            // Every element in acceptedRejectedXele must carry RNo. Matching is
                            // against the positional counter, and if several match, the last one's
                            // quantities remain.
                            var lstProducts = acceptedRejectedXele.Elements().Where(x =>
                            Convert.ToInt32(x.Attribute("RNo").Value).Equals(RNo)).ToList();
                            foreach (var prod in lstProducts)
                            {
                                data.AcceptedQty = Convert.ToDecimal(prod.Attribute("AcceptedQty").Value);
                                data.RejectedQty = Convert.ToDecimal(prod.Attribute("RejectedQty").Value);
                            }
                        }

                        //FreeUnit
                        if (product.Attribute("FreeUnitId") != null)
                        {
                            data.FreeUnit = lh.GetCommonMstData(
                                                    product.Attribute("FreeUnitId").Value);
                        }
                        if (product.Attribute("FreeCF") != null)
                        {
                            // ConversionQty takes FreeCF here but is overwritten by FreeQty when
                            // both attributes are present.
                            data.FreeCF = Convert.ToDecimal(product.Attribute("FreeCF").Value);
                            data.ConversionQty = Convert.ToDecimal(product.Attribute("FreeCF").Value);
                        }
                        if (product.Attribute("FreeQty") != null)
                        {
                            data.FreeQty = Convert.ToDecimal(product.Attribute("FreeQty").Value);
                            data.ConversionQty = Convert.ToDecimal(product.Attribute("FreeQty").Value);
                        }
                        // MRP is required and feeds the MRP figures below.
                        data.MRP = Convert.ToDecimal(product.Attribute("MRP").Value);
                        if (product.Attribute("BEDRate") != null)
                        {
                            // BEDRate fills MinRate, CustomsDutyRate fills MaxRate and CustomsDuty
                            // fills NLC.
                            data.MinRate = Convert.ToDecimal(product.Attribute("BEDRate").Value);
                        }
                        if (product.Attribute("CustomsDutyRate") != null)
                        {
                            data.MaxRate = Convert.ToDecimal(product.Attribute("CustomsDutyRate").Value);
                        }
                        if (product.Attribute("CustomsDuty") != null)
                        {
                            data.NLC = Convert.ToDecimal(product.Attribute("CustomsDuty").Value);
                        }
                        data.PendingRaisedQty = data.Qty;
                        data.Rate = Convert.ToDecimal(product.Attribute("Rate").Value);
                        // Example: Qty 2 and MRP 50 give MRPAmount 100; with Rate 40, MRPMinusRate
                        // is 10.
                        data.MRPAmount = data.Qty * data.MRP;
                        data.MRPMinusRate = data.MRP - data.Rate;
                        // Gross is never assigned in this method, so this uses whatever the row
                        // reports for Gross at this point.
                        data.MRPAmountMinusGross = data.MRPAmount - data.Gross;
                        // DiscRate, Disc, GrossMinusDisc and AssVal are required attributes.
                        data.DiscRate = Convert.ToDecimal(product.Attribute("DiscRate").Value);
                        data.Disc = Convert.ToDecimal(product.Attribute("Disc").Value);
                        if (product.Attribute("AddlDiscRate") != null)
                            data.AddlDiscRate = Convert.ToDecimal(product.Attribute("AddlDiscRate").Value);
                        if (product.Attribute("AddlDisc") != null)
                            data.AddlDisc = Convert.ToDecimal(product.Attribute("AddlDisc").Value);
                        data.GrossMinusDisc = Convert.ToDecimal(product.Attribute("GrossMinusDisc").Value);
                        data.AssVal = Convert.ToDecimal(product.Attribute("AssVal").Value);
                        if (product.Attribute("ServiceTaxRate") != null)
                        {
                            data.STRate = Convert.ToDecimal(product.Attribute("ServiceTaxRate").Value);
                        }
                        if (product.Attribute("EdCessRate") != null)
                        {
                            // The single EdCessRate attribute goes to CessRate for the two GST tax
                            // types and to EdCessRate otherwise, based on the taxTypeId the row
                            // already holds.
                            if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.GoodsAndServiceTaxIntra)) ||
                                data.taxTypeId.Equals(Convert.ToInt32(TaxType.GoodsAndServiceTaxInter)))
                                data.CessRate = Convert.ToDecimal(product.Attribute("EdCessRate").Value);
                            else
                                data.EdCessRate = Convert.ToDecimal(product.Attribute("EdCessRate").Value);
                        }
                        if (product.Attribute("SHEdCessRate") != null)
                        {
                            data.SHEdCessRate = Convert.ToDecimal(product.Attribute("SHEdCessRate").Value);
                        }
                        if (product.Attribute("VATRate") != null)
                        {
                            data.VATRate = Convert.ToDecimal(product.Attribute("VATRate").Value);
                        }
                        if (product.Attribute("CSTRate") != null)
                        {
                            data.CSTRate = Convert.ToDecimal(product.Attribute("CSTRate").Value);
                        }
                        // When copying a voucher, BillDisc is not taken from BED.
                        if (product.Attribute("BED") != null && !IsCopyVNoFilling)
                        {
                            data.BillDisc = Convert.ToDecimal(product.Attribute("BED").Value);
                        }

                        // ExecutiveId is required.
                        data.Executive = lh.GetCommonMstData(
                                                    product.Attribute("ExecutiveId").Value);

                        if (product.Attribute("RackId") != null)
                            data.Rack = lh.GetCommonMstData(
                                                product.Attribute("RackId").Value);

                        if (product.Attribute("StyleNo") != null)
                            data.StyleNo = product.Attribute("StyleNo").Value;

                        if (product.Attribute("UPLUG") != null)
                            data.UPLUG = Convert.ToInt32(product.Attribute("UPLUG").Value);

                        // When filtering is active, a row is added only if its current LineInfo is
                        // in the list, and this check runs before LineInfo is rebuilt from serials
                        // below.
                        if (validBarcodesList != null && validBarcodesList.Count > 0)
                        {
                            var lst = validBarcodesList.Where(x => x.Equals(data.LineInfo)).ToList();
                            if (lst != null && lst.Count > 0)
                            {
                                // A row that fails the filter is still built, and the steps after
                                // this block still change it, but it never reaches the grid.
                                _bodyDataSource.Add(data);
                            }
                        }
                        else
                        {
                            _bodyDataSource.Add(data);
                        }
                    }

                    // A non-zero header AgainstTransId overrides any row-level value read from the
                    // XML.
                    if (_headerData.AgainstTransId != 0)
                        data.AgainstTransId = _headerData.AgainstTransId;

                    if (LoginUserOptions.EnableRMA &&
                        (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode))
                    {
                        // CostCentreId is read into IsUnique, which is then passed to GetRMAQty
                        // for every serial.
                        if (product.Attribute("CostCentreId") != null)
                            data.IsUnique = Convert.ToInt32(product.Attribute("CostCentreId").Value);
                        if (product.HasElements)
                        {
                            // The same child elements read in the RMA loop above are read again
                            // here, and each must carry a Barcode attribute.
                            data.RMADataSource.Clear();
                            foreach (var rma in product.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = rma.Attribute("Barcode").Value;
                                // One database query runs for each serial through
                                // GetBarcodeAvlQty.
                                rmaData.ValidAvailableQty = GetBarcodeAvlQty(data, rmaData.SerialNo);
                                // PreviousQty uses the same arguments for every serial of the row,
                                // so all entries get the same value.
                                rmaData.PreviousQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);
                                data.RMADataSource.Add(rmaData);
                            }
                            // Joins serials with ", " and no trailing separator: A1, A2, A3
                            // becomes "A1, A2, A3", replacing the LineInfo read from the XML.
                            int i = 0;
                            data.LineInfo = string.Empty;
                            foreach (var rma in data.RMADataSource)
                            {
                                i++;
                                if (i < data.RMADataSource.Count)
                                {
                                    data.LineInfo = data.LineInfo + rma.SerialNo + ", ";
                                }
                                else
                                {
                                    data.LineInfo = data.LineInfo + rma.SerialNo;
                                }
                            }
                        }
                    }
                }
            }
            // Runs once after all products, also when productsXEle has no children; this pairs
            // with the row removed at the start when clearing is off.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Asks the database for the available quantity of one barcode in the header's storage bin
        /// for the row's product. It sends a BarcodeData element with bin, product and barcode
        /// through the USP_GetResultFromDataBase procedure with transaction type BarcodeBalQty.
        /// </summary>
        private decimal GetBarcodeAvlQty(HSPMedicinesReturnsNewBodyData data, string barcodeStr)
        {
            decimal qty = default(decimal);
            XElement stockXelement = new XElement("BarcodeData",
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("Barcode", barcodeStr));
            var result = new DataConnHelper().GetResultFromDataBase(SPName.USP_GetResultFromDataBase.ToString(), stockXelement, TransType.BarcodeBalQty.ToString());
            // A null or empty result returns the default decimal, 0.
            if (!string.IsNullOrEmpty(result))
            {
                // The result is parsed with decimal.TryParse in the current culture; text that
                // does not parse gives 0.
                if (decimal.TryParse(result, out qty))
                {
                    return qty;
                }
                else
                    return 0;
            }
            else
                return qty;
        }
        #endregion
    }
}
