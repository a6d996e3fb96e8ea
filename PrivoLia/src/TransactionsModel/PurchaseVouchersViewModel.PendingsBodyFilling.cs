/*
 * Loads pending lines from XML into the purchase voucher grid rows and turns those rows back into
 * barcode XML. BodyFillingValuesForPendings first clears _bodyDataSource or drops its last row. It
 * then builds one PurchaseVouchersBodyData per ProductsData child, resolving ids through lh, _mph,
 * the view model's lookup lists and _headerData, and ends by calling
 * AddNewRowToTheDataGridWithHeaderMstValues. The two barcode methods have identical bodies. Each
 * walks _bodyDataSource in order, numbers rows from 1 and hands header and row values to
 * VoucherDataHelper, one AccountingBarcodes child per row.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Rows keep the order of the XML. Many attributes are read without a null check:
        /// ProductId, RNo, ContraAccountId, UnitId, DueDate, CF, MRP, Rate, DiscRate, AddlDiscRate,
        /// AddlDisc, ExecutiveId and LineInfo, plus ProfitCentreId and CostCentreId when EnableRMA
        /// is on. A ProductsData element missing any of them throws a NullReferenceException
        /// partway through, leaving the rows added so far in _bodyDataSource.
        /// </summary>
        public void BodyFillingValuesForPendings(XElement productsXEle, bool clearingRequired, LandevelEnums.PendingType pendingType)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Drops whatever row is last before new rows are appended. With an empty
                // _bodyDataSource the index is -1 and RemoveAt throws ArgumentOutOfRangeException,
                // so a false clearingRequired needs at least one row present.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Only direct children named ProductsData become rows; any other child element is
            // skipped here, though the PreviousQty sum further down still counts it.
            foreach (var item in productsXEle.Elements())
            {
                if (item.Name.ToString() == "ProductsData")
                {
                    PurchaseVouchersBodyData _bodyData = new PurchaseVouchersBodyData(this);
                    // The product is fetched from the database by the raw ProductId string. Its
                    // ParentId and Group.Name feed the group entry built below.
                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    // The group is built from the product when ProductsGroupMstType is still
                    // unset. It is then added to ProductGroupList if no entry has the
                    // same Id, so the list holds no duplicate Ids.
                    if (_bodyData.ProductsGroupMstType == null)
                    {
                        PrivoLia.MstType _mstTypeData = new PrivoLia.MstType();
                        _mstTypeData.Id = _bodyData.Product.ParentId;
                        _mstTypeData.Name = _bodyData.Product.Group.Name;
                        List<PrivoLia.MstType> mstType = new List<PrivoLia.MstType>();
                        mstType = ProductGroupList.Where(x => x.Id.Equals(_mstTypeData.Id)).ToList();
                        if (mstType != null && mstType.Count == 0)
                        {
                            ProductGroupList.Add(_mstTypeData);
                        }
                        _bodyData.ProductsGroupMstType = _mstTypeData;
                    }
                    _bodyData.RNo = Convert.ToInt32(item.Attribute("RNo").Value);
                    // The attributes record is looked up by the resolved product's Id, and only
                    // its Category is kept, as ProCategory.
                    ItemAttributesData _ItemAttributesData = _mph.GetMstAttributesDataByGivenId(_bodyData.Product.Id);
                    _bodyData.ProCategory = _ItemAttributesData.Category;
                    if (item.Attribute("Narration3") != null)
                        _bodyData.ConsignmentNo = item.Attribute("Narration3").Value;
                    if (item.Attribute("Narration2") != null)
                        _bodyData.PartNo2 = item.Attribute("Narration2").Value;
                    // The attribute names do not match the fields they fill: AreaId fills Brand,
                    // BeatId fills Category and RouteId fills SubCategory. Each is resolved
                    // against its own list. RouteId is read again further down to fill Reason
                    // through a lookup that uses no list.
                    if (item.Attribute("AreaId") != null)
                        _bodyData.Brand = lh.GetCommonMstDataByGivenList(item.Attribute("AreaId").Value, BrandList);
                    if (item.Attribute("BeatId") != null)
                        _bodyData.Category = lh.GetCommonMstDataByGivenList(item.Attribute("BeatId").Value, CategoryList);
                    if (item.Attribute("RouteId") != null)
                        _bodyData.SubCategory = lh.GetCommonMstDataByGivenList(item.Attribute("RouteId").Value, SubCategoryList);
                    if (item.Attribute("ColorId") != null)
                        _bodyData.Color = lh.GetCommonMstDataByGivenList(item.Attribute("ColorId").Value, ColorList);
                    if (item.Attribute("SizeId") != null)
                        _bodyData.Size = lh.GetCommonMstDataByGivenList(item.Attribute("SizeId").Value, SizeList);
                    // The contra account is loaded by id and then checked against
                    // ContraAccountList. If the result has Id 0, the header's contra account
                    // replaces it further down.
                    var _contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    _bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(_contraAccount, ContraAccountList);
                    if (LoginUserOptions.EnableRMA)
                    {
                        // Inside EnableRMA, MarginRate is read on two paths that cannot both run.
                        // Here it needs per-sales-rate margins on, ratio-wise calculations off,
                        // and neither garments nor footwear. The next block needs garments or
                        // footwear, whatever the other two flags are.
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (item.Attribute("MarginRate") != null)
                                    _bodyData.MarginPercentage = Convert.ToDecimal(item.Attribute("MarginRate").Value);
                            }
                        }
                        if (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                        {
                            if (item.Attribute("MarginRate") != null)
                                _bodyData.MarginPercentage = Convert.ToDecimal(item.Attribute("MarginRate").Value);
                            if (item.Attribute("SDiscRate") != null)
                                _bodyData.SaleDiscPercentage = Convert.ToDecimal(item.Attribute("SDiscRate").Value);
                        }
                        // Type, SubType, Style and Variant come from the first child element of
                        // the line, whatever that child is named. The list is rebuilt for every
                        // check, and nothing is set when the line has no children.
                        if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("TypeId") != null)
                            _bodyData.Type = lh.GetCommonMstData(item.Elements().ToList()[0].Attribute("TypeId").Value);
                        if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("SubTypeId") != null)
                            _bodyData.SubType = lh.GetCommonMstData(item.Elements().ToList()[0].Attribute("SubTypeId").Value);
                        if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("StyleId") != null)
                            _bodyData.Style = lh.GetCommonMstData(item.Elements().ToList()[0].Attribute("StyleId").Value);
                        if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("VariantId") != null)
                            _bodyData.Variant = lh.GetCommonMstData(item.Elements().ToList()[0].Attribute("VariantId").Value);
                        // ProfitCentreId fills ManualBarcode and CostCentreId fills IsUnique. Both
                        // are required under EnableRMA, and IsUnique is later passed to GetRMAQty
                        // for each RMA entry.
                        _bodyData.ManualBarcode = Convert.ToInt32(item.Attribute("ProfitCentreId").Value);
                        _bodyData.IsUnique = Convert.ToInt32(item.Attribute("CostCentreId").Value);
                        if (item.Attribute("RackId") != null)
                            _bodyData.Rack = lh.GetCommonMstDataByGivenList(item.Attribute("RackId").Value, RacksLIst);
                        if (item.Attribute("StyleNo") != null)
                            _bodyData.StyleNo = item.Attribute("StyleNo").Value;
                        if (item.Attribute("UPLUG") != null)
                            _bodyData.UPLUG = Convert.ToInt32(item.Attribute("UPLUG").Value);
                    }
                    // Reason is filled from RouteId whether or not EnableRMA is on, so one
                    // attribute sets both SubCategory and Reason.
                    if (item.Attribute("RouteId") != null)
                    {
                        _bodyData.Reason = lh.GetCommonMstData(item.Attribute("RouteId").Value);
                    }
                    if (_bodyData.ContraAccount.Id == 0L)
                    {
                        _bodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }
                    _bodyData.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);
                    // The enum is stored as an int, and the branch below compares against
                    // PendingPurchaseOrder in the same form.
                    _bodyData.PendingTypeId = Convert.ToInt32(pendingType);
                    // DueDate is parsed here and again from the same attribute further down; the
                    // second assignment gives the same value.
                    _bodyData.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                    if (item.Attribute("PendingVNo") != null)
                    {
                        _bodyData.PendingVNo = item.Attribute("PendingVNo").Value;
                    }
                    if (item.Attribute("PendingVNoDate") != null)
                    {
                        // The pending voucher date is kept twice, as a parsed DateTime and as the
                        // raw attribute text.
                        _bodyData.PendingVDate = Convert.ToDateTime(item.Attribute("PendingVNoDate").Value);
                        _bodyData.PendingDate = item.Attribute("PendingVNoDate").Value;
                    }
                    if (item.Attribute("RefBillNo") != null)
                    {
                        _bodyData.PendingRefBillNo = item.Attribute("RefBillNo").Value;
                    }
                    if (item.Attribute("RefBillDate") != null)
                    {
                        _bodyData.PendingRefBillDate = item.Attribute("RefBillDate").Value;
                    }
                    // CF is the divisor for the pending quantities below. A CF of 0 with
                    // PendingQty or PendingBalanceQty present throws DivideByZeroException. For
                    // example, PendingQty 24 with CF 12 gives 2.
                    _bodyData.CF = Convert.ToDecimal(item.Attribute("CF").Value);
                    if (item.Attribute("PendingQty") != null)
                    {
                        _bodyData.PendingQty = Convert.ToDecimal(item.Attribute("PendingQty").Value) / _bodyData.CF;
                    }
                    if (item.Attribute("PendingBalanceQty") != null)
                    {
                        _bodyData.PendingBalanceQty = Convert.ToDecimal(item.Attribute("PendingBalanceQty").Value) / _bodyData.CF;
                    }
                    if (item.Attribute("PendingId") != null)
                    {
                        _bodyData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                        _bodyData.AgainstRNo = Convert.ToInt64(item.Attribute("PendingId").Value);
                    }
                    // For pending purchase orders, AssVal is spread over the pending quantity:
                    // AssVal 500 with PendingQty 2 gives PAVPQty 250. The zero check leaves
                    // PAVPQty unset rather than dividing by zero. Other pending types copy
                    // AddlDutyRate into PAVPQty as is.
                    if (_bodyData.PendingTypeId.Equals(Convert.ToInt32(LandevelEnums.PendingType.PendingPurchaseOrder)))
                    {
                        if (item.Attribute("AssVal") != null)
                        {
                            decimal AVPQty = Convert.ToDecimal(item.Attribute("AssVal").Value);
                            if (_bodyData.PendingQty > 0)
                                _bodyData.PAVPQty = AVPQty / _bodyData.PendingQty;
                        }
                    }
                    else
                    {
                        if (item.Attribute("AddlDutyRate") != null)
                        {
                            _bodyData.PAVPQty = Convert.ToDecimal(item.Attribute("AddlDutyRate").Value);
                        }
                    }
                    // A positive balance wins over the stored quantities. Qty is then set to the
                    // CF-divided balance, and QtyInBase to that times CF.
                    if (_bodyData.PendingBalanceQty > 0)
                    {
                        _bodyData.Qty = _bodyData.PendingBalanceQty;
                        _bodyData.QtyInBase = _bodyData.PendingBalanceQty * _bodyData.CF;
                    }
                    else
                    {
                        // Without a positive balance, Qty and QtyInBase are taken as stored with
                        // no CF division, so both attributes must then be present.
                        _bodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                        _bodyData.QtyInBase = Convert.ToDecimal(item.Attribute("QtyInBase").Value);
                    }
                    // PendingRaisedQty records the quantity the row starts with, after the
                    // balance-or-stored choice above.
                    _bodyData.PendingRaisedQty = _bodyData.Qty;
                    if (item.Attribute("FreeUnitId") != null)
                    {
                        _bodyData.FreeUnit = lh.GetCommonMstData(item.Attribute("FreeUnitId").Value);
                    }
                    if (item.Attribute("FreeCF") != null)
                    {
                        _bodyData.FreeCF = Convert.ToDecimal(item.Attribute("FreeCF").Value);
                    }
                    if (item.Attribute("FreeQty") != null)
                    {
                        _bodyData.FreeQty = Convert.ToDecimal(item.Attribute("FreeQty").Value);
                    }
                    // Sums Qty plus FreeQty over every child of productsXEle, the current line
                    // included, that carries ProductId, ColorId and SizeId matching this row.
                    // Lines lacking ColorId or SizeId are left out. Raw values are used with no CF
                    // division. For example, matching lines with Qty 5 and 3 and one FreeQty 1
                    // give 9.
                    _bodyData.PreviousQty = (productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("Qty") != null && x.Attribute("ProductId").Value.Equals(_bodyData.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(_bodyData.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(_bodyData.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value))) + (productsXEle.Elements().Where(x => x.Attribute("ProductId") != null && x.Attribute("ColorId") != null && x.Attribute("SizeId") != null && x.Attribute("FreeQty") != null && x.Attribute("ProductId").Value.Equals(_bodyData.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(_bodyData.Color.Id.ToString()) && x.Attribute("SizeId").Value.Equals(_bodyData.Size.Id.ToString())).Sum(x => Convert.ToDecimal(x.Attribute("FreeQty").Value)));
                    if (item.Attribute("ProjectId") != null)
                    {
                        // ProjectId fills IsFQ.
                        _bodyData.IsFQ = Convert.ToInt32(item.Attribute("ProjectId").Value);
                    }
                    _bodyData.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                    _bodyData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    if (LoginUserOptions.ShowLastFivePurchaseRatesForProducts)
                        _bodyData.LTIContent = Math.Round(_bodyData.Rate, 2).ToString();
                    // PRate, the two VAT ratios and SalesRate are also read from the first child
                    // element only, and are left unset when it lacks them.
                    if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("PRate") != null)
                        _bodyData.PRate = Convert.ToDecimal(item.Elements().ToList()[0].Attribute("PRate").Value);
                    if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("RatioWithVAT") != null)
                        _bodyData.RatioWithVAT = Convert.ToDecimal(item.Elements().ToList()[0].Attribute("RatioWithVAT").Value);
                    if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("RatioWithoutVAT") != null)
                        _bodyData.RatioWithoutVAT = Convert.ToDecimal(item.Elements().ToList()[0].Attribute("RatioWithoutVAT").Value);
                    if (item.Elements().ToList() != null && item.Elements().ToList().Count > 0 && item.Elements().ToList()[0].Attribute("SalesRate") != null)
                        _bodyData.SalesRate = Convert.ToDecimal(item.Elements().ToList()[0].Attribute("SalesRate").Value);
                    _bodyData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    _bodyData.AddlDiscRate = Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);
                    _bodyData.AddlDisc = Convert.ToDecimal(item.Attribute("AddlDisc").Value);
                    // Disc is not read from the XML in this method. DiscInCC scales whatever Disc
                    // holds after the rate fields above by the header exchange rate; Disc 10 at
                    // rate 2 gives 20.
                    _bodyData.DiscInCC = _bodyData.Disc * _headerData.ExchangeRate;
                    _bodyData.DueDate = Convert.ToDateTime(item.Attribute("DueDate").Value);
                    if (item.Attribute("BEDRate") != null)
                    {
                        _bodyData.BEDRate = Convert.ToDecimal(item.Attribute("BEDRate").Value);
                    }
                    // A line whose executive resolves to Id 0 inherits the header's executive.
                    _bodyData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    if (_bodyData.Executive.Id == 0L)
                    {
                        _bodyData.Executive = _headerData.Executive;
                    }
                    _bodyData.LineInfo = item.Attribute("LineInfo").Value;
                    if (item.Attribute("Narration1") != null)
                        _bodyData.Narration1 = item.Attribute("Narration1").Value;
                    // Date1 becomes ExpiryDate, which the barcode methods below send as
                    // ExpiryDateAsyyyyMMdd.
                    if (item.Attribute("Date1") != null)
                        _bodyData.ExpiryDate = Convert.ToDateTime(item.Attribute("Date1").Value);
                    if (item.Attribute("Narration4") != null)
                        _bodyData.Narration4 = item.Attribute("Narration4").Value;
                    if (item.Attribute("Narration5") != null)
                        _bodyData.Narration5 = item.Attribute("Narration5").Value;
                    
                        // Under EnableRMA, each child named RMAData adds one entry to
                        // RMADataSource, and Barcode is required on each. PreviousQty is computed
                        // by GetRMAQty from IsUnique, Qty + FreeQty and the product, so every
                        // entry of one line gets the same inputs, with one call per entry.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (item.HasElements)
                            {
                                foreach (var child in item.Elements())
                                {
                                    if (child.Name.ToString() == "RMAData")
                                    {
                                        RMAData _rMAData = new RMAData();
                                        _rMAData.SerialNo = child.Attribute("Barcode").Value;
                                        if (child.Attribute("VoucherNo") != null)
                                            _rMAData.VoucherNo = child.Attribute("VoucherNo").Value;
                                        if (child.Attribute("Date") != null)
                                            _rMAData.Date = child.Attribute("Date").Value;
                                        if (child.Attribute("Details") != null)
                                            _rMAData.Details = child.Attribute("Details").Value;
                                        if (child.Attribute("AgainstTransId") != null)
                                            _rMAData.AgainstTransId = Convert.ToInt64(child.Attribute("AgainstTransId").Value);
                                        if (child.Attribute("AvailableQty") != null)
                                            _rMAData.ValidAvailableQty = Convert.ToDecimal(child.Attribute("AvailableQty").Value);
                                        _rMAData.PreviousQty = GetRMAQty(_bodyData.IsUnique, _bodyData.Qty + _bodyData.FreeQty, _bodyData.Product);
                                        _bodyData.RMADataSource.Add(_rMAData);
                                    }
                                }

                            }

                        }
                    
                    // AvailableQty is divided by CF only when CF is positive. Otherwise
                    // ValidAvailableQty keeps its initial value.
                    if (item.Attribute("AvailableQty") != null)
                    {
                        if (_bodyData.CF > 0)
                            _bodyData.ValidAvailableQty = Convert.ToDecimal(item.Attribute("AvailableQty").Value) / _bodyData.CF;
                    }
                    _bodyDataSource.Add(_bodyData);
                }
            }
            // Runs once after all pending lines are added, so the new row lands after them.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Emits one AccountingBarcodes child per row, the grid's last row included, with the
        /// 1-based position passed as both serial arguments. Each row's Product, Color, Size,
        /// Brand, Category, SubCategory, Type, SubType, Style, Variant and Rack must be set, since
        /// their Ids are read unconditionally.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            VoucherDataHelper _voucherDataHelper = new VoucherDataHelper();

            XElement _xEle = new XElement("AccountingBarcodes");
            int _sNo = 0;
            foreach (var _bodyData in _bodyDataSource)
            {
                _sNo++;
                // The quantity sent is Qty + FreeQty, so a row with Qty 10 and FreeQty 2 is
                // recorded as 12. Rate, MRP and the ratios go as stored on the row. Currency and
                // exchange rate come from the header for every row.
                XElement _xAccountingBarcodes = _voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, _sNo, _sNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.LineInfo, _bodyData.Product.Id, _bodyData.Color.Id, _bodyData.Size.Id, _bodyData.Brand.Id, _bodyData.Category.Id, _bodyData.SubCategory.Id, 0, _bodyData.Qty + _bodyData.FreeQty, 0, _bodyData.Rate, _bodyData.ConsignmentNo, _bodyData.PartNo2, _bodyData.PRate, _bodyData.RatioWithVAT, _bodyData.RatioWithoutVAT, _bodyData.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, _bodyData.ExpiryDateAsyyyyMMdd, _bodyData.MRP, _bodyData.Type.Id, _bodyData.SubType.Id, _bodyData.Style.Id, _bodyData.Variant.Id, _bodyData.MarginPercentage, _bodyData.SaleDiscPercentage, _bodyData.Rack.Id, _bodyData.StyleNo, 0, _bodyData.SchemeQty, _bodyData.SchemeDiscRate);
                _xEle.Add(_xAccountingBarcodes);
            }
            return _xEle;
        }

        /// <summary>
        /// Same body as the non-edit method. A change to one should be made to the other too if
        /// both are to keep producing the same XML.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            VoucherDataHelper _voucherDataHelper = new VoucherDataHelper();

            XElement _xEle = new XElement("AccountingBarcodes");
            int _sNo = 0;
            foreach (var _bodyData in _bodyDataSource)
            {
                _sNo++;
                XElement _xAccountingBarcodes = _voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, _sNo, _sNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.LineInfo, _bodyData.Product.Id, _bodyData.Color.Id, _bodyData.Size.Id, _bodyData.Brand.Id, _bodyData.Category.Id, _bodyData.SubCategory.Id, 0, _bodyData.Qty + _bodyData.FreeQty, 0, _bodyData.Rate, _bodyData.ConsignmentNo, _bodyData.PartNo2, _bodyData.PRate, _bodyData.RatioWithVAT, _bodyData.RatioWithoutVAT, _bodyData.SalesRate, _headerData.Currency.Id, _headerData.ExchangeRate, _bodyData.ExpiryDateAsyyyyMMdd, _bodyData.MRP, _bodyData.Type.Id, _bodyData.SubType.Id, _bodyData.Style.Id, _bodyData.Variant.Id, _bodyData.MarginPercentage, _bodyData.SaleDiscPercentage, _bodyData.Rack.Id, _bodyData.StyleNo, 0, _bodyData.SchemeQty, _bodyData.SchemeDiscRate);
                _xEle.Add(_xAccountingBarcodes);
            }
            return _xEle;
        }
    }
}
