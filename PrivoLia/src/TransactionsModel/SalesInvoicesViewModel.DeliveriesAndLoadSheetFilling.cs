/*
 * Builds sales-invoice grid rows and the charges-and-deductions list from XML elements. Three
 * public methods walk the ProductsData children of an element, resolve product, colour, size,
 * unit, executive and account ids through lh, fill quantities, prices, discounts and taxes from
 * attributes, and add each row to _bodyDataSource. The load-sheet method skips PendingIds already
 * in the grid. Each public method first clears that list or drops its last row, and calls
 * AddNewRowToTheDataGridWithHeaderMstValues once at the end. Rows read branch, location, storage
 * bin and the fallback contra account from _headerData, so the header must be filled before any of
 * these run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {

        /// <summary>
        /// Builds one row for each ProductsData child of productsXEle. Pending quantities are
        /// converted from base units through CF, and AcceptedQty and RejectedQty are copied from
        /// acceptedRejectedXele when it has entries. ClearingRequired true empties the grid first.
        /// False keeps the existing rows and drops only the last one, so the list must not be empty
        /// then, because RemoveAt(Count - 1) on an empty list throws. pendingType is stored on each
        /// row as its integer value.
        /// </summary>
        public void BodyFillingValuesForDeliveries(XElement productsXEle, XElement acceptedRejectedXele,
            bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            if (ClearingRequired) { _bodyDataSource.Clear(); }
            else { _bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1); }
            // Children with other names are ignored. Each ProductsData element must carry
            // ProductId, ColorId, SizeId, ContraAccountId, CF, UnitId, MRP, Rate, the four
            // discount fields, GrossMinusDisc, AssVal, VATRate, ExecutiveId and LineInfo, since
            // reading .Value of a missing attribute throws NullReferenceException.
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    SalesInvoicesBodyData bodyData = new SalesInvoicesBodyData(this);

                    // The product must resolve to an object with a Group, since Description and
                    // Group.Name are read straight off it on the next lines.
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    bodyData.Description = bodyData.Product.Description;
                    bodyData.ProductGroup = bodyData.Product.Group.Name;
                    // The stock balance comes from the header's branch, location and storage bin
                    // plus the resolved product, not from the XML, so Product has to be assigned
                    // before this call.
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, 
                        _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);

                    var cmd = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    // The looked-up account is checked against ContraAccountList, and a result
                    // with Id 0 makes the row fall back to the header's contra account.
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(cmd, ContraAccountList);
                    if (bodyData.ContraAccount.Id == 0) { bodyData.ContraAccount = _headerData.ContraAccount; }

                    bodyData.PendingTypeId = System.Convert.ToInt32(pendingType);
                    // CF must be read before the pending quantities below, because they divide by
                    // it. A CF of 0 makes those divisions throw DivideByZeroException whenever
                    // PendingQty or PendingBalanceQty is present.
                    bodyData.CF = System.Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    // PendingVNo and PendingVNoDate are optional text fields, and absent ones
                    // leave the row's values as the constructor set them.
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    { bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value; }
                    if (productsDataXEle.Attribute("PendingVNoDate") != null)
                    { bodyData.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value; }
                    // Reference bill number and date are read only on this path; neither
                    // load-sheet method looks at them.
                    if (productsDataXEle.Attribute("RefBillNo") != null) { bodyData.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value; }
                    if (productsDataXEle.Attribute("RefBillDate") != null) { bodyData.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value; }
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        // Example: PendingQty 24 with CF 12 is stored as 2.
                        bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / bodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        // Both PendingId and AgainstRNo take the same id, and without the
                        // attribute both keep the values the new row started with.
                        bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        bodyData.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }
                    if (productsDataXEle.Attribute("RouteId") != null)
                    { bodyData.Reason = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value); }
                    bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);

                    // A positive outstanding balance wins over the Qty and QtyInBase attributes:
                    // Qty takes the balance and QtyInBase the balance times CF. When the balance is
                    // zero or missing, both come from the XML, and those attributes must then be
                    // present.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        // Example: PendingBalanceQty read as 24 with CF 12 became 2 above, so Qty
                        // is 2 and QtyInBase is 2 × 12 = 24, the figure from the XML.
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                    }
                    // Every child of acceptedRejectedXele must carry an RNo attribute, because the
                    // filter reads it before comparing. It is compared with this row's RNo, which
                    // this method never assigns, so the match uses whatever value the new row
                    // starts with.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        var chq = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value)
                            .Equals(bodyData.RNo)).ToList();
                        // If several entries match, each one overwrites the previous, so the last
                        // match wins. With no match, the accepted and rejected quantities are left
                        // untouched.
                        foreach (var acceptedItem in chq)
                        {
                            bodyData.AcceptedQty = Convert.ToDecimal(acceptedItem.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(acceptedItem.Attribute("RejectedQty").Value);
                        }
                    }

                    bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    // Example: Qty 2 and MRP 50 give MRPAmount 100, and with Rate 45 MRPMinusRate
                    // is 5. Gross is not assigned in this method, so MRPAmountMinusGross uses
                    // whatever Gross returns at this point.
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                    bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;

                    // Discount amounts and GrossMinusDisc are taken from the XML as given and are
                    // not recomputed from the rates here.
                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    bodyData.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                    bodyData.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                    bodyData.GrossMinusDisc = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);

                    // AssVal and VATRate are required. The service-tax, education-cess,
                    // higher-education-cess and CST fields are set only when their attributes
                    // exist, and otherwise keep the new row's values.
                    bodyData.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    { bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value); }
                    if (productsDataXEle.Attribute("ServiceTax") != null)
                    { bodyData.ST = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTax").Value); }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    { bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value); }
                    if (productsDataXEle.Attribute("EdCess") != null)
                    { bodyData.EdCess = Convert.ToDecimal(productsDataXEle.Attribute("EdCess").Value); }
                    if (productsDataXEle.Attribute("SHEdCessRate") != null)
                    { bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value); }
                    if (productsDataXEle.Attribute("SHEdCess") != null)
                    { bodyData.SHEdCess = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value); }
                    bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    { bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value); }
                    if (productsDataXEle.Attribute("CST") != null)
                    { bodyData.CST = Convert.ToDecimal(productsDataXEle.Attribute("CST").Value); }

                    bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    // RMA detail is loaded only when the logged-in user's EnableRMA option is on.
                    // Every child element of the product, whatever its name, becomes one RMAData
                    // and must carry SerialNo, VoucherNo, Date, Details and AgainstTransId.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            foreach (XElement chargesElem in productsDataXEle.Elements())
                            {
                                RMAData mdata = new RMAData();
                                mdata.SerialNo = chargesElem.Attribute("SerialNo").Value;
                                mdata.VoucherNo = chargesElem.Attribute("VoucherNo").Value;
                                mdata.Date = chargesElem.Attribute("Date").Value;
                                mdata.Details = chargesElem.Attribute("Details").Value;
                                mdata.AgainstTransId = System.Convert.ToInt64(chargesElem.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(mdata);
                            }
                        }
                    }

                    // The row is added only after every field is filled. An exception part-way
                    // therefore leaves earlier rows in place, keeps this row out, and stops the
                    // closing call below from running.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // Called once after the loop, even when no ProductsData element was found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Fills rows from a load sheet much like the deliveries path, with these differences.
        /// PendingQty and PendingBalanceQty are taken as given with no division by CF. AddlDiscRate
        /// and AddlDisc are optional. No accepted/rejected or reference-bill data is read. Any
        /// element whose PendingId is already in the grid is skipped.
        /// </summary>
        public void BodyFillingValuesForLoadSheet(XElement productsXEle,
            bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            // With ClearingRequired false, the remaining rows take part in the PendingId check
            // below, so pending lines already on the grid are not added a second time.
            if (ClearingRequired) { _bodyDataSource.Clear(); }
            else { _bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1); }
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // The match compares text: the row's PendingId as a string against the
                    // attribute's raw value, so "7" matches a row with PendingId 7 but "07" does
                    // not. Rows added earlier in this loop are already in _bodyDataSource, so a
                    // PendingId repeated within one XML yields only one row. The attribute must
                    // exist, since its Value is read here before the null check further down.
                    List<SalesInvoicesBodyData> list = _bodyDataSource
                        .Where(x => x.PendingId.ToString().Equals(productsDataXEle.Attribute("PendingId").Value)).ToList();
                    if (list.Count == 0)
                    {
                        SalesInvoicesBodyData bodyData = new SalesInvoicesBodyData(this);

                        if (productsDataXEle.Attribute("Account") != null)
                        {
                            var vlze = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("Account").Value);
                            bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(vlze, PartyList);
                        }
                        // Sequence is set only when the attribute exists; otherwise it keeps the
                        // new row's value.
                        if (productsDataXEle.Attribute("Sequence") != null)
                        bodyData.Sequence = Convert.ToInt32(productsDataXEle.Attribute("Sequence").Value);

                        // Product, colour, size and contra account are resolved as on the
                        // deliveries path, including the fallback to the header's contra account
                        // when validation returns Id 0.
                        bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        bodyData.Description = bodyData.Product.Description;
                        bodyData.ProductGroup = bodyData.Product.Group.Name;
                        bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id,
                            _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                        bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);

                        var cmd = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(cmd, ContraAccountList);
                        if (bodyData.ContraAccount.Id == 0) { bodyData.ContraAccount = _headerData.ContraAccount; }
                        bodyData.PendingTypeId = System.Convert.ToInt32(pendingType);
                        if (productsDataXEle.Attribute("PendingVNo") != null)
                        { bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value; }
                        // Pending quantities are stored as read, and CF is only read afterwards,
                        // so no unit conversion happens on this path.
                        if (productsDataXEle.Attribute("PendingQty") != null)
                        { bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value); }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        { bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value); }
                        if (productsDataXEle.Attribute("PendingId") != null)
                        { bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value); }

                        bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                        bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                        // A positive balance replaces both Qty and QtyInBase here.
                        if (bodyData.PendingBalanceQty > 0)
                        {
                            // Example: PendingBalanceQty 5 with CF 12 gives Qty 5 and QtyInBase 5,
                            // because CF is not applied here.
                            bodyData.Qty = bodyData.PendingBalanceQty;
                            bodyData.QtyInBase = bodyData.PendingBalanceQty;
                        }
                        else
                        {
                            // When the balance is zero or absent, both QtyInBase and Qty must be
                            // present in the XML.
                            bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                            bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        }

                        bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                        bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                        bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                        bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;

                        bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                        bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                        // AddlDiscRate and AddlDisc are optional here, while the deliveries and
                        // edited load-sheet paths require them.
                        if (productsDataXEle.Attribute("AddlDiscRate") != null)
                        { bodyData.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value); }
                        if (productsDataXEle.Attribute("AddlDisc") != null)
                        { bodyData.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value); }
                        bodyData.GrossMinusDisc = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);

                        bodyData.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        { bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value); }
                        if (productsDataXEle.Attribute("ServiceTax") != null)
                        { bodyData.ST = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTax").Value); }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        { bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value); }
                        if (productsDataXEle.Attribute("EdCess") != null)
                        { bodyData.EdCess = Convert.ToDecimal(productsDataXEle.Attribute("EdCess").Value); }
                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        { bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value); }
                        if (productsDataXEle.Attribute("SHEdCess") != null)
                        { bodyData.SHEdCess = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value); }
                        bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        if (productsDataXEle.Attribute("CSTRate") != null)
                        { bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value); }
                        if (productsDataXEle.Attribute("CST") != null)
                        { bodyData.CST = Convert.ToDecimal(productsDataXEle.Attribute("CST").Value); }

                        bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                        // As on the deliveries path, each child element becomes one RMAData entry
                        // when EnableRMA is on, and all five attributes are required.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (productsDataXEle.HasElements)
                            {
                                foreach (XElement chargesElem in productsDataXEle.Elements())
                                {
                                    RMAData mdata = new RMAData();
                                    mdata.SerialNo = chargesElem.Attribute("SerialNo").Value;
                                    mdata.VoucherNo = chargesElem.Attribute("VoucherNo").Value;
                                    mdata.Date = chargesElem.Attribute("Date").Value;
                                    mdata.Details = chargesElem.Attribute("Details").Value;
                                    mdata.AgainstTransId = System.Convert.ToInt64(chargesElem.Attribute("AgainstTransId").Value);
                                    bodyData.RMADataSource.Add(mdata);
                                }
                            }
                        }

                        // Only elements that passed the PendingId check reach this point. Skipped
                        // ones leave no row and raise no error.
                        _bodyDataSource.Add(bodyData);
                    }
                }
            }
            // Called even when every element was skipped as a duplicate.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// This rebuilds grid lines from an edited load sheet. Unlike
        /// BodyFillingValuesForLoadSheet, it performs no PendingId duplicate check.
        /// </summary>
        public void BodyFillingValuesEditedForLoadSheet(XElement productsXEle,
            bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            // Same clearing rule as the other fill methods: true empties the grid, and false drops
            // only the last row, which needs at least one row to be present.
            if (ClearingRequired) { _bodyDataSource.Clear(); }
            else { _bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1); }
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    SalesInvoicesBodyData bodyData = new SalesInvoicesBodyData(this);
                    // A row is pre-selected with Select 1 only when _menuItemId equals the LPT
                    // menu item; otherwise Select keeps the new row's value.
                    if (_menuItemId == System.Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.LPT))
                    { bodyData.Select = 1; }
                    if (productsDataXEle.Attribute("RouteId") != null)
                    {
                        var vlze = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("RouteId").Value);
                        bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(vlze, PartyList);
                    }
                    // On this path Sequence is taken from the BeatId attribute, while the plain
                    // load-sheet path reads a Sequence attribute.
                    if (productsDataXEle.Attribute("BeatId") != null)
                        bodyData.Sequence = Convert.ToInt32(productsDataXEle.Attribute("BeatId").Value);

                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    bodyData.Description = bodyData.Product.Description;
                    bodyData.ProductGroup = bodyData.Product.Group.Name;
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, 
                        _headerData.Location.Id, _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);

                    var cmd = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(cmd, ContraAccountList);
                    if (bodyData.ContraAccount.Id == 0) { bodyData.ContraAccount = _headerData.ContraAccount; }
                    bodyData.PendingTypeId = System.Convert.ToInt32(pendingType);
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    { bodyData.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value; }
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    { bodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value); }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    { bodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value); }
                    if (productsDataXEle.Attribute("PendingId") != null)
                    { bodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value); }
                    bodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    // CF is read but applied to neither quantity. Example: a balance of 3 with CF
                    // 6 gives Qty 3 and QtyInBase 3.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                    }
                    
                    bodyData.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                    bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;

                    bodyData.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                    // Unlike the plain load-sheet path, AddlDiscRate and AddlDisc are required
                    // here.
                    bodyData.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                    bodyData.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                    bodyData.GrossMinusDisc = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);

                    bodyData.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    { bodyData.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value); }
                    if (productsDataXEle.Attribute("ServiceTax") != null)
                    { bodyData.ST = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTax").Value); }
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        // The row's tax type decides where the EdCessRate attribute goes: GST and
                        // IGST rows store it as CessRate, and all other tax types as EdCessRate.
                        // taxTypeId is read from the row, not the XML, so it holds whatever the
                        // new row carries at this point.
                        if (bodyData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.GST))
                             || bodyData.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.IGST)))
                            bodyData.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        else
                            bodyData.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }
                    if (productsDataXEle.Attribute("SHEdCessRate") != null)
                    { bodyData.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value); }
                    if (productsDataXEle.Attribute("SHEdCess") != null)
                    { bodyData.SHEdCess = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value); }
                    bodyData.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    { bodyData.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value); }
                    if (productsDataXEle.Attribute("CST") != null)
                    { bodyData.CST = Convert.ToDecimal(productsDataXEle.Attribute("CST").Value); }

                    bodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    bodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            foreach (XElement chargesElem in productsDataXEle.Elements())
                            {
                                RMAData mdata = new RMAData();
                                mdata.SerialNo = chargesElem.Attribute("SerialNo").Value;
                                mdata.VoucherNo = chargesElem.Attribute("VoucherNo").Value;
                                mdata.Date = chargesElem.Attribute("Date").Value;
                                mdata.Details = chargesElem.Attribute("Details").Value;
                                mdata.AgainstTransId = System.Convert.ToInt64(chargesElem.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(mdata);
                            }
                        }
                    }

                    _bodyDataSource.Add(bodyData);
                }
            }
            // Called once at the end, as in the other two fill methods.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Rebuilds _chargesDeductionDataSource from the ChargesDeductionsData children of
        /// headerXEle and always discards the previous entries first. Each entry is built with the
        /// header's date, exchange rate and tax class, so _headerData must be filled before this
        /// runs.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            // Other child names are skipped. Each matching element must carry AccountId, Charges,
            // Deductions, ChargesInCC, DeductionsInCC, ExecutiveId and LineInfo, or reading .Value
            // throws.
            foreach (XElement productsDataXEle in headerXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ChargesDeductionsData")
                {
                    // The constructor gets "2" as given for every entry, including the trailing
                    // one added after the loop.
                    ChargesDeductionData cd1 = new ChargesDeductionData(this._headerData.Date, this._headerData.ExchangeRate, this._headerData.TaxClass, "2");
                    cd1.Account = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("AccountId").Value);
                    // Convert.ToDecimal parses with the current culture, so the decimal separator
                    // in the XML must match it. Text that does not parse throws FormatException,
                    // and entries already added stay in the list.
                    cd1.Charges = Convert.ToDecimal(productsDataXEle.Attribute("Charges").Value);
                    cd1.Deductions = Convert.ToDecimal(productsDataXEle.Attribute("Deductions").Value);
                    cd1.ChargesInCC = Convert.ToDecimal(productsDataXEle.Attribute("ChargesInCC").Value);
                    cd1.DeductionsInCC = Convert.ToDecimal(productsDataXEle.Attribute("DeductionsInCC").Value);
                    if (productsDataXEle.Attribute("VATRate") != null)
                    { cd1.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value); }
                    if (productsDataXEle.Attribute("CSTRate") != null)
                    { cd1.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value); }
                    // The EdCessRate attribute feeds CessRate. VAT, CST and cess rates keep the
                    // entry's initial values when their attributes are absent.
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    { cd1.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value); }
                    cd1.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    cd1.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(cd1);
                }
            }
            // One extra entry with no account or amounts is always appended. The list therefore
            // holds one more entry than there are ChargesDeductionsData elements, and exactly one
            // when there are none.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(this._headerData.Date, this._headerData.ExchangeRate, this._headerData.TaxClass, "2"));
        }
    }
}
