/*
 * Builds the rows of a medicines-returns screen from XML. Three body-filling methods turn each
 * ProductsData child element into an HSPMedicinesReturnsNewBodyData row in _bodyDataSource. Each
 * one first clears the collection or drops its last row, fills every field through lh lookups and
 * attribute parsing, and finally calls AddNewRowToTheDataGridWithHeaderMstValues. The methods
 * differ in how they treat duplicates, CF scaling and which attributes are optional. Every row
 * reads the Branch, Location, StorageBin and ContraAccount of _headerData, so the header must be
 * filled before any body method runs. ChargesDeductionsFillingValues separately rebuilds
 * _chargesDeductionDataSource from ChargesDeductionsData elements.
 */
namespace PrivoLia.HospitalManagementModel
{
    using PrivoLia.TransactionsModel;
    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Xml.Linq;
    using TalleTor.LandevelEnums;
    
    public partial class HSPMedicinesReturnsViewModel
    {
        #region "Body Filling Values from Deliveries"

        /// <summary>
        /// Appends one row per ProductsData element, with no check for duplicates. PendingQty and
        /// PendingBalanceQty are divided by CF. The pending voucher date and reference bill fields,
        /// AgainstRNo and Reason are filled here. When acceptedRejectedXele has children, the
        /// accepted and rejected quantities are copied onto matching rows.
        /// </summary>
        public void BodyFillingValuesForDeliveries(XElement productsXEle, XElement acceptedRejectedXele, Boolean ClearingRequired, PendingType pendingType)
        {
            // When ClearingRequired is false, existing rows are kept and only the last one is
            // removed, so at least one row must exist. New rows are appended after the kept rows.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            // Children with any other name are ignored. Each ProductsData child becomes exactly
            // one new row.
            foreach (var item in productsXEle.Elements())
            {
                if (item.Name.ToString() == "ProductsData")
                {
                    HSPMedicinesReturnsNewBodyData bodyData = new HSPMedicinesReturnsNewBodyData(this);
                    // Description and ProductGroup are read straight from the looked-up product,
                    // so the lookup must return a product whose Group is not null.
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    bodyData.Description = bodyData.Product.Description;
                    bodyData.ProductGroup = bodyData.Product.Group.Name;
                    // Uses the header's branch, location and storage bin ids, so _headerData must
                    // already hold all three.
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                            _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);
                    // The contra account is looked up by ContraAccountId and then checked against
                    // ContraAccountList. When the checked result has Id 0, the header's contra
                    // account is used instead.
                    CommonMstData partyAccountToCheck = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);
                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(partyAccountToCheck, ContraAccountList);
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }
                    // The PendingType enum is stored as its integer value on every row.
                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);

                    // CF is parsed before the pending quantities because both of them are divided
                    // by it. A CF of 0 makes that division throw DivideByZeroException whenever
                    // either attribute is present.
                    bodyData.CF = Convert.ToDecimal(item.Attribute("CF").Value);

                    if (item.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = item.Attribute("PendingVNo").Value;
                    }
                    if (item.Attribute("PendingVNoDate") != null)
                    {
                        bodyData.PendingDate = item.Attribute("PendingVNoDate").Value;
                    }
                    if (item.Attribute("RefBillNo") != null)
                    {
                        bodyData.PendingRefBillNo = item.Attribute("RefBillNo").Value;
                    }
                    if (item.Attribute("RefBillDate") != null)
                    {
                        bodyData.PendingRefBillDate = item.Attribute("RefBillDate").Value;
                    }

                    if (item.Attribute("PendingQty") != null)
                    {
                        // Converts to the row's unit. For example, PendingQty "24" with CF 12
                        // gives 2.
                        bodyData.PendingQty = Convert.ToDecimal(item.Attribute("PendingQty").Value) / bodyData.CF;
                    }
                  

                    if (item.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(item.Attribute("PendingBalanceQty").Value) / bodyData.CF;
                    }

                    if (item.Attribute("PendingId") != null)
                    {
                        // The same parsed id is stored both as PendingId and as AgainstRNo.
                        bodyData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                        bodyData.AgainstRNo = Convert.ToInt64(item.Attribute("PendingId").Value);
                    }

                    if (item.Attribute("RouteId") != null)
                    {
                        // When present, RouteId is resolved through GetCommonMstData and stored as
                        // Reason.
                        bodyData.Reason = lh.GetCommonMstData(item.Attribute("RouteId").Value);
                    }

                    bodyData.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);

                    // A positive pending balance takes precedence over the Qty and QtyInBase
                    // attributes: Qty gets the balance and QtyInBase the balance times CF. Those
                    // attributes are read only when the balance is zero or negative, so they must
                    // then be present.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        // Worked case: a PendingBalanceQty attribute of 36 with CF 12 gives a
                        // balance of 3, so Qty is 3 and QtyInBase is 36.
                        bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(item.Attribute("QtyInBase").Value);
                    }

                    // Accepted and rejected quantities are copied only when that element exists
                    // and has children; otherwise the row keeps its defaults.
                    if (acceptedRejectedXele != null && acceptedRejectedXele.HasElements)
                    {
                        // Every child of acceptedRejectedXele must carry a parsable RNo, because
                        // the filter reads it on each child. Matching uses bodyData.RNo as it
                        // stands on the new row, since this method never sets it.
                        List<XElement> acceptedRejected = acceptedRejectedXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(bodyData.RNo)).ToList();
                        foreach (var accRejItem in acceptedRejected)
                        {
                            // When several children match, each one overwrites the previous
                            // values, so the last match wins.
                            bodyData.AcceptedQty = Convert.ToDecimal(accRejItem.Attribute("AcceptedQty").Value);
                            bodyData.RejectedQty = Convert.ToDecimal(accRejItem.Attribute("RejectedQty").Value);
                        }
                    }

                    bodyData.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    // For example, Qty 3 and MRP 50 give an MRPAmount of 150. With Rate 42,
                    // MRPMinusRate is 8.
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                    // Gross is read as bodyData holds it after the Qty, MRP and Rate assignments
                    // above; this method never sets it.
                    bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;
                    // DiscRate through AssVal, VATRate, ExecutiveId and LineInfo have no null
                    // check. A missing attribute makes .Value throw NullReferenceException.
                    bodyData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    bodyData.AddlDiscRate = Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);
                    bodyData.AddlDisc = Convert.ToDecimal(item.Attribute("AddlDisc").Value);
                    bodyData.GrossMinusDisc = Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value);
                    bodyData.AssVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                    
                    // The service tax, cess and CST attributes are optional. When one is absent,
                    // the row keeps whatever value it already holds for that field.
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        bodyData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("ServiceTax") != null)
                    {
                        bodyData.ST = Convert.ToDecimal(item.Attribute("ServiceTax").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        bodyData.EdCessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
                    if (item.Attribute("EdCess") != null)
                    {
                        bodyData.EdCess = Convert.ToDecimal(item.Attribute("EdCess").Value);
                    }
                    if (item.Attribute("SHEdCessRate") != null)
                    {
                        bodyData.SHEdCessRate = Convert.ToDecimal(item.Attribute("SHEdCessRate").Value);
                    }
                    if (item.Attribute("SHEdCess") != null)
                    {
                        bodyData.SHEdCess = Convert.ToDecimal(item.Attribute("SHEdCess").Value);
                    }
                    bodyData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    if (item.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    if (item.Attribute("CST") != null)
                    {
                        bodyData.CST = Convert.ToDecimal(item.Attribute("CST").Value);
                    }
                    
                    // ExecutiveId is required and is resolved through GetCommonMstData, like
                    // Color, Size and Unit.
                    bodyData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    bodyData.LineInfo = item.Attribute("LineInfo").Value;

                    // With RMA enabled, every child element of the product becomes an RMAData
                    // entry. Each child must carry SerialNo, VoucherNo, Date, Details and a
                    // parsable AgainstTransId.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (item.HasElements)
                        {
                            foreach (XElement xele in item.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = xele.Attribute("SerialNo").Value;
                                rmaData.VoucherNo = xele.Attribute("VoucherNo").Value;
                                rmaData.Date = xele.Attribute("Date").Value;
                                rmaData.Details = xele.Attribute("Details").Value;
                                rmaData.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(rmaData);
                            }
                        }
                    }

                    // The row is added only after all fields are set. Any exception above leaves
                    // earlier rows in place, but this row is not added.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // Runs once after the loop, even when no ProductsData elements were found.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }


        #endregion

        #region "Body Filling Values from LoadSheet"

        /// <summary>
        /// Like the deliveries fill, but it skips any element whose PendingId already matches a
        /// row. Pending quantities are taken without dividing by CF, and QtyInBase is not
        /// multiplied by CF. AddlDiscRate and AddlDisc are optional here. Reason, AgainstRNo, the
        /// reference bill fields and accepted or rejected quantities are not filled.
        /// </summary>
        public void BodyFillingValuesForLoadSheet(XElement productsXEle, Boolean ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Compares each row's PendingId, as a string, with the element's PendingId
                    // text. For example, a row holding 15 matches an attribute of "15", and that
                    // element is then skipped. Rows added earlier in this same loop are in
                    // _bodyDataSource too, so a repeated PendingId within one XML is also skipped.
                    List<HSPMedicinesReturnsNewBodyData> bodyData = _bodyDataSource.Where(x => x.PendingId.ToString().Equals(productsDataXEle.Attribute("PendingId").Value)).ToList();

                    // When a match exists, nothing from the element is used. The existing row
                    // keeps its values and no new row is created.
                    if (bodyData.Count == 0)
                    {
                        HSPMedicinesReturnsNewBodyData bodyData1 = new HSPMedicinesReturnsNewBodyData(this);

                        if (productsDataXEle.Attribute("Account") != null)
                        {

                            CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("Account").Value);
                            bodyData1.ContraAccount = lh.ValidateWithGivenIdAndList(aData, PartyList);
                        }
                        // Only the assignment depends on the check; a missing Sequence leaves the
                        // row's default.
                        if (productsDataXEle.Attribute("Sequence") != null)
                            bodyData1.Sequence = Convert.ToInt32(productsDataXEle.Attribute("Sequence").Value);

                        bodyData1.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                        bodyData1.Description = bodyData1.Product.Description;
                        bodyData1.ProductGroup = bodyData1.Product.Group.Name;
                        bodyData1.Balance = bodyData1.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, bodyData1.Product);
                        bodyData1.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                        bodyData1.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);
                        CommonMstData partyAccountToCheck = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);

                        bodyData1.ContraAccount = lh.ValidateWithGivenIdAndList(partyAccountToCheck, ContraAccountList);
                        if (bodyData1.ContraAccount.Id == 0)
                        {
                            bodyData1.ContraAccount = _headerData.ContraAccount;
                        }
                        bodyData1.PendingTypeId = Convert.ToInt32(pendingType);

                        if (productsDataXEle.Attribute("PendingVNo") != null)
                        {
                            bodyData1.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                        }
                        if (productsDataXEle.Attribute("PendingQty") != null)
                        {
                            // Kept as given, with no division by CF. For this reason CF can be
                            // parsed later, at the UnitId step.
                            bodyData1.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value);
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            bodyData1.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                        }
                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            bodyData1.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }

                        bodyData1.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                        // In this path CF is stored but used in none of the calculations below.
                        bodyData1.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                        // Qty and QtyInBase are both set from the pending balance when it is
                        // positive, and otherwise from the Qty and QtyInBase attributes, so
                        // MRPAmount below is computed from that quantity.
                        if (bodyData1.PendingBalanceQty > 0)
                        {
                            bodyData1.Qty = bodyData1.PendingBalanceQty;
                            // Both quantities take the balance unchanged. For example, a balance
                            // of 5 with CF 12 gives Qty 5 and QtyInBase 5.
                            bodyData1.QtyInBase = bodyData1.PendingBalanceQty;
                        }
                        else
                        {
                            bodyData1.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                            bodyData1.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        }

                        bodyData1.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                        bodyData1.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                        bodyData1.MRPAmount = bodyData1.Qty * bodyData1.MRP;
                        bodyData1.MRPMinusRate = bodyData1.MRP - bodyData1.Rate;
                        bodyData1.MRPAmountMinusGross = bodyData1.MRPAmount - bodyData1.Gross;
                        bodyData1.DiscRate = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);
                        bodyData1.Disc = Convert.ToDecimal(productsDataXEle.Attribute("Disc").Value);
                        // Unlike the deliveries path, both additional discount attributes are
                        // optional here.
                        if (productsDataXEle.Attribute("AddlDiscRate") != null)
                        {
                            bodyData1.AddlDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("AddlDiscRate").Value);
                        }
                        if (productsDataXEle.Attribute("AddlDisc") != null)
                        {
                            bodyData1.AddlDisc = Convert.ToDecimal(productsDataXEle.Attribute("AddlDisc").Value);
                        }
                        bodyData1.GrossMinusDisc = Convert.ToDecimal(productsDataXEle.Attribute("GrossMinusDisc").Value);
                        bodyData1.AssVal = Convert.ToDecimal(productsDataXEle.Attribute("AssVal").Value);
                        if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                        {
                            bodyData1.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                        }
                        if (productsDataXEle.Attribute("ServiceTax") != null)
                        {
                            bodyData1.ST = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTax").Value);
                        }
                        if (productsDataXEle.Attribute("EdCessRate") != null)
                        {
                            bodyData1.EdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("EdCess") != null)
                        {
                            bodyData1.EdCess = Convert.ToDecimal(productsDataXEle.Attribute("EdCess").Value);
                        }
                        if (productsDataXEle.Attribute("SHEdCessRate") != null)
                        {
                            bodyData1.SHEdCessRate = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCessRate").Value);
                        }
                        if (productsDataXEle.Attribute("SHEdCess") != null)
                        {
                            bodyData1.SHEdCess = Convert.ToDecimal(productsDataXEle.Attribute("SHEdCess").Value);
                        }
                        // VATRate, GrossMinusDisc, AssVal, DiscRate, Disc, MRP and Rate are still
                        // required; a missing one throws NullReferenceException.
                        bodyData1.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                        if (productsDataXEle.Attribute("CSTRate") != null)
                        {
                            bodyData1.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                        }
                        if (productsDataXEle.Attribute("CST") != null)
                        {
                            bodyData1.CST = Convert.ToDecimal(productsDataXEle.Attribute("CST").Value);
                        }

                        bodyData1.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                        bodyData1.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                        // RMA children are read the same way as in the deliveries fill. Each one
                        // needs all five attributes.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (productsDataXEle.HasElements)
                            {
                                foreach (XElement xele in productsDataXEle.Elements())
                                {
                                    RMAData rmaData = new RMAData();
                                    rmaData.SerialNo = xele.Attribute("SerialNo").Value;
                                    rmaData.VoucherNo = xele.Attribute("VoucherNo").Value;
                                    rmaData.Date = xele.Attribute("Date").Value;
                                    rmaData.Details = xele.Attribute("Details").Value;
                                    rmaData.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
                                    bodyData1.RMADataSource.Add(rmaData);
                                }
                            }
                        }

                        // Once added, this row's PendingId is matched by the filter for later
                        // elements in the same XML.
                        _bodyDataSource.Add(bodyData1);
                    }
                }
            }
            // Called after the loop even if every element was skipped as a duplicate.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Builds one new row for every ProductsData element, with no duplicate check. Quantities
        /// are handled as in the load-sheet fill. The row is preselected for the RMA-of-product
        /// menu, BeatId fills Sequence, and the EdCessRate attribute is sent to CessRate or
        /// EdCessRate by tax type. The EdCess amount attribute is not read here.
        /// </summary>
        public void BodyFillingValuesEditedForLoadSheet(XElement productsXEle, Boolean ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (var item in productsXEle.Elements())
            {
                if (item.Name.ToString() == "ProductsData")
                {
                    HSPMedicinesReturnsNewBodyData bodyData = new HSPMedicinesReturnsNewBodyData(this);
                    // Select is set to 1 only when the screen's _menuItemId equals
                    // MenuItemId.RMAofProduct.
                    if (_menuItemId == Convert.ToInt32(MenuItemId.RMAofProduct))
                    {
                        bodyData.Select = 1;
                    }
                    // A RouteId, when present, is looked up and checked against PartyList rather
                    // than ContraAccountList.
                    if (item.Attribute("RouteId") != null)
                    {
                        CommonMstData aData = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("RouteId").Value);
                        bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(aData, PartyList);
                    }
                    // BeatId, when present, is parsed as an integer into Sequence.
                    if (item.Attribute("BeatId") != null)
                        bodyData.Sequence = Convert.ToInt32(item.Attribute("BeatId").Value);
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ProductId").Value);
                    bodyData.Description = bodyData.Product.Description;
                    bodyData.ProductGroup = bodyData.Product.Group.Name;
                    bodyData.Balance = bodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id,
                        _headerData.StorageBin.Id, bodyData.Product);
                    bodyData.Color = lh.GetCommonMstData(item.Attribute("ColorId").Value);
                    bodyData.Size = lh.GetCommonMstData(item.Attribute("SizeId").Value);
                    CommonMstData partyAccountToCheck = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("ContraAccountId").Value);

                    bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(partyAccountToCheck, ContraAccountList);
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }
                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);

                    if (item.Attribute("PendingVNo") != null)
                    {
                        bodyData.PendingVNo = item.Attribute("PendingVNo").Value;
                    }
                    if (item.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(item.Attribute("PendingQty").Value);

                    }
                    if (item.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(item.Attribute("PendingBalanceQty").Value);
                    }
                    if (item.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                    }

                    bodyData.Unit = lh.GetCommonMstData(item.Attribute("UnitId").Value);
                    bodyData.CF = Convert.ToDecimal(item.Attribute("CF").Value);

                    if (bodyData.PendingBalanceQty > 0)
                    {
                        // As in the load-sheet fill, a positive balance sets both quantities
                        // without CF. For example, a balance of 4 gives Qty 4 and QtyInBase 4.
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        bodyData.Qty = Convert.ToDecimal(item.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(item.Attribute("QtyInBase").Value);
                    }
                    

                    bodyData.MRP = Convert.ToDecimal(item.Attribute("MRP").Value);
                    bodyData.Rate = Convert.ToDecimal(item.Attribute("Rate").Value);
                    bodyData.MRPAmount = bodyData.Qty * bodyData.MRP;
                    bodyData.MRPMinusRate = bodyData.MRP - bodyData.Rate;
                    bodyData.MRPAmountMinusGross = bodyData.MRPAmount - bodyData.Gross;
                    bodyData.DiscRate = Convert.ToDecimal(item.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(item.Attribute("Disc").Value);
                    // Here AddlDiscRate and AddlDisc have no null check and must be present.
                    bodyData.AddlDiscRate = Convert.ToDecimal(item.Attribute("AddlDiscRate").Value);
                    bodyData.AddlDisc = Convert.ToDecimal(item.Attribute("AddlDisc").Value);
                    bodyData.GrossMinusDisc = Convert.ToDecimal(item.Attribute("GrossMinusDisc").Value);
                    bodyData.AssVal = Convert.ToDecimal(item.Attribute("AssVal").Value);
                    if (item.Attribute("ServiceTaxRate") != null)
                    {
                        bodyData.STRate = Convert.ToDecimal(item.Attribute("ServiceTaxRate").Value);
                    }
                    if (item.Attribute("ServiceTax") != null)
                    {
                        bodyData.ST = Convert.ToDecimal(item.Attribute("ServiceTax").Value);
                    }
                    if (item.Attribute("EdCessRate") != null)
                    {
                        // Uses taxTypeId as it stands on the row after the assignments above. For
                        // SwatchBharatTax or KrishiKalyanTax the rate is stored in CessRate; for
                        // every other tax type it goes to EdCessRate.
                        if (bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.SwatchBharatTax))
                            || bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.KrishiKalyanTax)))
                            bodyData.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                        else
                            bodyData.EdCessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);
                    }
                    if (item.Attribute("SHEdCessRate") != null)
                    {
                        bodyData.SHEdCessRate = Convert.ToDecimal(item.Attribute("SHEdCessRate").Value);
                    }
                    if (item.Attribute("SHEdCess") != null)
                    {
                        bodyData.SHEdCess = Convert.ToDecimal(item.Attribute("SHEdCess").Value);
                    }
                    bodyData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    if (item.Attribute("CSTRate") != null)
                    {
                        bodyData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    }
                    if (item.Attribute("CST") != null)
                    {
                        bodyData.CST = Convert.ToDecimal(item.Attribute("CST").Value);
                    }

                    bodyData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    bodyData.LineInfo = item.Attribute("LineInfo").Value;

                    // Same RMA child handling as the other two fills. Each child needs SerialNo,
                    // VoucherNo, Date, Details and AgainstTransId.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (item.HasElements)
                        {
                            foreach (XElement xele in item.Elements())
                            {
                                RMAData rmaData = new RMAData();
                                rmaData.SerialNo = xele.Attribute("SerialNo").Value;
                                rmaData.VoucherNo = xele.Attribute("VoucherNo").Value;
                                rmaData.Date = xele.Attribute("Date").Value;
                                rmaData.Details = xele.Attribute("Details").Value;
                                rmaData.AgainstTransId = Convert.ToInt64(xele.Attribute("AgainstTransId").Value);
                                bodyData.RMADataSource.Add(rmaData);
                            }
                        }
                    }

                    _bodyDataSource.Add(bodyData);
                }
            }
            // Called once after all elements, just as in the other body fills.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        #endregion        

        /// <summary>
        /// Rebuilds the charges and deductions list from ChargesDeductionsData children of
        /// headerXEle. The header's date, exchange rate and tax class are passed into each entry,
        /// so _headerData must be filled first.
        /// </summary>
        public void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // Always clears the whole list. Unlike the body fills, there is no option to keep
            // existing entries.
            _chargesDeductionDataSource.Clear();

            foreach (var item in headerXEle.Elements())
            {
                if (item.Name.ToString() == "ChargesDeductionsData")
                {
                    // Every entry, including the trailing one added at the end, is built with the
                    // same header values and the same "2" argument.
                    ChargesDeductionData chargesDeductionsData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2");

                    chargesDeductionsData.Account = lh.GetMasterDataFromDataBaseUsingMstId(item.Attribute("AccountId").Value);
                    // AccountId, Charges, Deductions, ChargesInCC, DeductionsInCC, ExecutiveId and
                    // LineInfo are required; a missing one throws NullReferenceException.
                    chargesDeductionsData.Charges = Convert.ToDecimal(item.Attribute("Charges").Value);
                    chargesDeductionsData.Deductions = Convert.ToDecimal(item.Attribute("Deductions").Value);
                    chargesDeductionsData.ChargesInCC = Convert.ToDecimal(item.Attribute("ChargesInCC").Value);
                    chargesDeductionsData.DeductionsInCC = Convert.ToDecimal(item.Attribute("DeductionsInCC").Value);

                    // The VAT, CST and cess rates are optional. Without braces, each check guards
                    // only its own assignment.
                    if (item.Attribute("VATRate") != null)
                        chargesDeductionsData.VATRate = Convert.ToDecimal(item.Attribute("VATRate").Value);
                    if (item.Attribute("CSTRate") != null)
                        chargesDeductionsData.CSTRate = Convert.ToDecimal(item.Attribute("CSTRate").Value);
                    // The EdCessRate attribute is stored in CessRate for every charge entry,
                    // whatever the tax type.
                    if (item.Attribute("EdCessRate") != null)
                        chargesDeductionsData.CessRate = Convert.ToDecimal(item.Attribute("EdCessRate").Value);

                    chargesDeductionsData.Executive = lh.GetCommonMstData(item.Attribute("ExecutiveId").Value);
                    chargesDeductionsData.LineInfo = item.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(chargesDeductionsData);
                }
            }

            // Appends one more entry that has only the header values set, so the list always ends
            // with it. For example, two ChargesDeductionsData elements give three entries, and
            // none gives exactly one.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2"));
        }
        
    }
}
