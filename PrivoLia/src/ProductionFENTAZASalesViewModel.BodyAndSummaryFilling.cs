/*
 * Rebuilds the sales voucher's grids and footer from a saved voucher's XML.
 * FillValuesOfTheTransactionForTheEditedVoucherNo first runs FillingValuesForLoadSheet. That
 * method walks the sections under each root child and sends the header, charges and deductions,
 * summary, accounts, bills adjustment and document sections to their fillers. It then fills the
 * product grid from each Products section through BodyFillingValues, where product elements
 * sharing a BeatId collapse into one body row with summed quantities and one size line per
 * element. The body, charges and payments lists end with a blank row used for entry, and
 * BodyFillingValues needs that row when it does not clear.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Turns the product elements into body rows, one per distinct BeatId. Branch, location,
        /// storage bin and contra account are read from _headerData, so the header must be filled
        /// before this runs.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle,XElement acceptedRejectedXele,bool ClearingRequired,TalleTor.LandevelEnums.PendingType pendingType)
        {
            // With clearing off, the grid is expected to end with the blank row added by
            // AddNewRowToTheDataGridWithHeaderMstValues. That row is removed so new rows go before
            // it and a fresh blank row is appended at the end; an empty list here makes
            // RemoveAt(-1) throw.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // remove the extra emptyrow which was added already , to control the grid edit mode 
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // group by beat products and get the SR_ID------->Reference RowNo
            var billData_Products = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null).Select(x =>
               x.Attribute("BeatId").Value).Distinct().ToList();
            // Elements without a BeatId are skipped entirely. Each distinct value makes one row,
            // so elements with BeatId 7, 7 and 9 give two rows.
            if (billData_Products != null && billData_Products.Count > 0)
            {
                foreach (var rowData in billData_Products)
                {
                    // The first element of the group supplies the single-valued fields below,
                    // while the whole group feeds the sums and the size lines.
                    var SameBeatAndProduct_ProductList = productsXEle.Elements().Where(x => x.Attribute("BeatId") != null && x.Attribute("BeatId").Value.Equals(rowData)).ToList();
                    if (SameBeatAndProduct_ProductList != null && SameBeatAndProduct_ProductList.Count > 0)
                    {
                        ProductionFENTAZASalesBodyData BodyData = new ProductionFENTAZASalesBodyData(this);
                        // Brand assigning process
                        ItemAttributesData attData = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(Convert.ToInt64(SameBeatAndProduct_ProductList[0].Attribute("ProductId").Value));
                        // The brand is taken from BrandList by Id so the row holds the list's own
                        // entry, and the attribute data's brand object is used when the Id is not
                        // listed. With no attribute data, Brand stays unset.
                        if (attData != null)
                        {
                            var br = BrandList.Where(x => x.Id.Equals(attData.Brand.Id)).ToList();
                            if (br != null && br.Count > 0)
                            {
                                BodyData.Brand = br[0];
                            }
                            else
                            {
                                BodyData.Brand = attData.Brand;
                            }
                        }
                        // end
                        BodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(SameBeatAndProduct_ProductList[0].Attribute("ProductId").Value);
                        // RefRowNo carries the BeatId group key, so BeatId must parse as a whole
                        // number.
                        BodyData.RefRowNo = Convert.ToInt64(rowData);
                        // Description and ProductGroup are read through the looked-up product and
                        // its Group with no null checks.
                        BodyData.Description = BodyData.Product.Description;
                        BodyData.ProductGroup = BodyData.Product.Group.Name;
                        // Stock balance is looked up for the header's branch, location and storage
                        // bin, which is why the header has to be filled first.
                        BodyData.Balance = BodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id,_headerData.Location.Id,_headerData.StorageBin.Id,BodyData.Product);
                        // ColorId and SizeId are read without a null check, as are ProductId,
                        // ContraAccountId, CF, UnitId, Rate, DiscRate, ExecutiveId and LineInfo
                        // further down. A first element lacking any of them throws.
                        BodyData.Color = lh.GetCommonMstData(SameBeatAndProduct_ProductList[0].Attribute("ColorId").Value);
                        BodyData.Size = lh.GetCommonMstData(SameBeatAndProduct_ProductList[0].Attribute("SizeId").Value);
                        // format : 2019-04-28T00:00:00+05:30                        
                        if (SameBeatAndProduct_ProductList[0].Attribute("DueDate") != null)
                        {
                            // Convert.ToDateTime parses the offset form shown above and converts
                            // it to the machine's local time.
                            BodyData.DeliveryDate = Convert.ToDateTime(SameBeatAndProduct_ProductList[0].Attribute("DueDate").Value);
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("RouteId") != null)
                        {
                            // RouteId fills SizeSet through the same common master lookup used for
                            // color and size.
                            BodyData.SizeSet = lh.GetCommonMstData(SameBeatAndProduct_ProductList[0].Attribute("RouteId").Value);
                        }
                        // Narration 3 is mapping with consignment No process
                        if (SameBeatAndProduct_ProductList[0].Attribute("Narration3") != null)
                        {
                            BodyData.ConsignmentNo = Convert.ToString(SameBeatAndProduct_ProductList[0].Attribute("Narration3").Value);
                        }
                        // Narration 2 is mapping with partno2 process
                        if (SameBeatAndProduct_ProductList[0].Attribute("Narration2") != null)
                        {
                            BodyData.PartNo2 = Convert.ToString(SameBeatAndProduct_ProductList[0].Attribute("Narration2").Value);
                        }
                        var contraAcc = lh.GetMasterDataFromDataBaseUsingMstId(SameBeatAndProduct_ProductList[0].Attribute("ContraAccountId").Value);
                        // The looked-up contra account is matched against ContraAccountList. An Id
                        // of 0 afterwards means no usable match, and the row falls back to the
                        // header's contra account.
                        BodyData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAcc,ContraAccountList);
                        // validate with list when Transaction is saved after modifying
                        if (BodyData.ContraAccount.Id == 0)
                        {
                            BodyData.ContraAccount = _headerData.ContraAccount;
                        }
                        // The caller's pending type is stored as its integer value.
                        BodyData.PendingTypeId = Convert.ToInt32(pendingType);
                        // CF divides the summed pending quantities and multiplies the pending
                        // balance below. Where PendingQty or PendingBalanceQty exist it must be
                        // non-zero, since decimal division by zero throws.
                        BodyData.CF = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("CF").Value);
                        // pending voucher no
                        if (SameBeatAndProduct_ProductList[0].Attribute("PendingVNo") != null)
                        {
                            // The pending voucher and reference bill fields are copied as raw
                            // strings, dates included, and only when the first element carries
                            // them.
                            BodyData.PendingVNo = SameBeatAndProduct_ProductList[0].Attribute("PendingVNo").Value;
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("PendingVNoDate") != null)
                        {
                            BodyData.PendingDate = SameBeatAndProduct_ProductList[0].Attribute("PendingVNoDate").Value;
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("RefBillNo") != null)
                        {
                            BodyData.PendingRefBillNo = SameBeatAndProduct_ProductList[0].Attribute("RefBillNo").Value;
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("RefBillDate") != null)
                        {
                            BodyData.PendingRefBillDate = SameBeatAndProduct_ProductList[0].Attribute("RefBillDate").Value;
                        }

                        // in planning section --> Original Pending QTY
                        if (SameBeatAndProduct_ProductList[0].Attribute("PendingQty") != null)
                        {
                            // The presence test looks only at the first element, but the sum
                            // covers every element in the group that has the attribute and is
                            // divided once by CF. For example, PendingQty 24 and 36 with CF 12
                            // gives (24+36)/12 = 5.
                            BodyData.PendingQty = SameBeatAndProduct_ProductList.Where(x => x.Attribute("PendingQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("PendingQty").Value))/BodyData.CF;
                        }
                        // in planning Section --> Balance QTY
                        if (SameBeatAndProduct_ProductList[0].Attribute("PendingBalanceQty") != null)
                        {
                            // The balance follows the same pattern: 18 and 6 with CF 12 gives 2.
                            BodyData.PendingBalanceQty = SameBeatAndProduct_ProductList.Where(x => x.Attribute("PendingBalanceQty") != null).Sum(x => Convert.ToDecimal(x.Attribute("PendingBalanceQty").Value))/BodyData.CF;
                        }

                        BodyData.Unit = lh.GetCommonMstData(SameBeatAndProduct_ProductList[0].Attribute("UnitId").Value);
                        if (SameBeatAndProduct_ProductList[0].Attribute("BEDRate") != null)
                        {
                            // BEDRate is stored in NoofPacks, and a missing BEDRate leaves the
                            // row's default.
                            BodyData.NoofPacks = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("BEDRate").Value);
                        }

                        // new concept --> if created from planning then --> record card is updating with balance qty 
                        // if editted from purchase bill then --> record card is updating with Actual qty
                        if (BodyData.PendingBalanceQty > 0)
                        {
                            // A positive pending balance wins over the stored quantities, so
                            // balance 2 with CF 12 gives Qty 2 and QtyInBase 24.
                            BodyData.Qty = BodyData.PendingBalanceQty;
                            BodyData.QtyInBase = BodyData.PendingBalanceQty * BodyData.CF;
                        }
                        else
                        {
                            // A zero or missing balance sums the group's Qty and QtyInBase
                            // attributes as stored, so QtyInBase is not recomputed from Qty and CF
                            // here.
                            BodyData.Qty = SameBeatAndProduct_ProductList.Where(x => x.Attribute("Qty") != null).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));
                            BodyData.QtyInBase = SameBeatAndProduct_ProductList.Where(x => x.Attribute("QtyInBase") != null).Sum(x => Convert.ToDecimal(x.Attribute("QtyInBase").Value));
                        }

                        // Free Unit
                        if (SameBeatAndProduct_ProductList[0].Attribute("FreeUnitId") != null)
                        {
                            // The free unit, free CF and free quantity come from the first element
                            // only and are not summed across the group, unlike Qty.
                            BodyData.FreeUnit = lh.GetCommonMstData(SameBeatAndProduct_ProductList[0].Attribute("FreeUnitId").Value);
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("FreeCF") != null)
                        {
                            BodyData.FreeCF = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("FreeCF").Value);
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("FreeQty") != null)
                        {
                            BodyData.FreeQty = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("FreeQty").Value);
                        }

                        // Rate and DiscRate come from the first element, while Disc,
                        // GrossMinusDisc and AssVal are summed over the group. Differing rates
                        // within one group are therefore lost beyond the first element.
                        BodyData.Rate = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("Rate").Value);
                        // The Discounts AssVal,Amount,Dis,NetAmt
                        BodyData.DiscRate = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("DiscRate").Value);
                        BodyData.Disc = SameBeatAndProduct_ProductList.Where(x => x.Attribute("Disc") != null).Sum(x => Convert.ToDecimal(x.Attribute("Disc").Value));
                        BodyData.GrossMinusDisc = SameBeatAndProduct_ProductList.Where(x => x.Attribute("GrossMinusDisc") != null).Sum(x => Convert.ToDecimal(x.Attribute("GrossMinusDisc").Value));
                        BodyData.AssVal = SameBeatAndProduct_ProductList.Where(x => x.Attribute("AssVal") != null).Sum(x => Convert.ToDecimal(x.Attribute("AssVal").Value));

                        // Tax info
                        if (SameBeatAndProduct_ProductList[0].Attribute("VATRate") != null)
                        {
                            // The tax rates are optional, and a missing one leaves the row's
                            // default value.
                            BodyData.VATRate = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("VATRate").Value);
                        }
                        if (SameBeatAndProduct_ProductList[0].Attribute("CSTRate") != null)
                        {
                            BodyData.CSTRate = Convert.ToDecimal(SameBeatAndProduct_ProductList[0].Attribute("CSTRate").Value);
                        }
                        BodyData.Executive = lh.GetCommonMstData(SameBeatAndProduct_ProductList[0].Attribute("ExecutiveId").Value);
                        BodyData.LineInfo = SameBeatAndProduct_ProductList[0].Attribute("LineInfo").Value;
                        // if it has the required Tags then fill otherwise dafault values so it will not impact the Save/Load/Edit  process
                        if (SameBeatAndProduct_ProductList[0].Attribute("Narration1") != null)
                            BodyData.Narration1 = SameBeatAndProduct_ProductList[0].Attribute("Narration1").Value;
                        // Any size lines the new row already holds are cleared, so the loop below
                        // leaves exactly one line per group element.
                        if (BodyData.SizesDataSource != null && BodyData.SizesDataSource.Count > 0)
                            BodyData.SizesDataSource.Clear();
                        foreach (var twhDataXEle in SameBeatAndProduct_ProductList)
                        {
                            // One size line is made per element, even when two elements share a
                            // SizeId.
                            ProductsSizeWiseQtyData pSizeVM = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                            pSizeVM.Size = lh.GetCommonMstData(twhDataXEle.Attribute("SizeId").Value);
                            // PendingId and RNO are same acts as identifiers
                            if (twhDataXEle.Attribute("PendingId") != null)
                            {
                                // rank wise hold the RNO
                                pSizeVM.PendingId=Convert.ToInt64(twhDataXEle.Attribute("PendingId").Value);
                                // PendingId is written to both PendingId and AgainstRNo with the
                                // same value.
                                pSizeVM.AgainstRNo = Convert.ToInt64(twhDataXEle.Attribute("PendingId").Value);
                            }
                            // Rank wise held the PlanningId/ProfitCentreId_ID
                            if (twhDataXEle.Attribute("ProfitCentreId") != null)
                            {
                                // ProfitCentreId goes into PlanningPendingId when present.
                                pSizeVM.PlanningPendingId = Convert.ToInt64(twhDataXEle.Attribute("ProfitCentreId").Value);
                            }
                            // if planning then pending Qty, Pending Balance Qty otherwise Qty
                            if (twhDataXEle.Attribute("PendingQty") != null)
                                pSizeVM.PendingQty = Convert.ToDecimal(twhDataXEle.Attribute("PendingQty").Value);
                            if (twhDataXEle.Attribute("PendingBalanceQty") != null)
                                pSizeVM.PendingBalQty = Convert.ToDecimal(twhDataXEle.Attribute("PendingBalanceQty").Value);

                            // The row's rule applies here too: a positive pending balance becomes
                            // the line's quantity. Otherwise the element's Qty attribute is used,
                            // and it must then be present.
                            if (pSizeVM.PendingBalQty>0)
                            {
                                pSizeVM.Qty = pSizeVM.PendingBalQty;
                            }
                            else
                            {
                                pSizeVM.Qty = Convert.ToDecimal(twhDataXEle.Attribute("Qty").Value);
                            }
                            BodyData.SizesDataSource.Add(pSizeVM);
                        }
                        // The row is appended only after all its size lines are built.
                        _bodyDataSource.Add(BodyData);
                    }
                }
            }
            // empty data 
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Replaces the charges and deductions grid with one entry per ChargesDeductionsData child,
        /// each built from the header's date, exchange rate and tax class. Only direct children are
        /// scanned, and other element names are ignored.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData data = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2");
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("AccountId").Value);
                    // Charges, Deductions, their InCC counterparts, AccountId, ExecutiveId and
                    // LineInfo are required, while VATRate and CSTRate are optional.
                    data.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    data.ChargesInCC = Convert.ToDecimal(dataXEle.Attribute("ChargesInCC").Value);
                    data.DeductionsInCC = Convert.ToDecimal(dataXEle.Attribute("DeductionsInCC").Value);
                    if (dataXEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                    if (dataXEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(dataXEle.Attribute("CSTRate").Value);
                    data.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(data);
                }
            }
            // The trailing blank entry is added even when no child matched, so the grid holds at
            // least one row after this call.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "2"));
        }
        // Bill Discount processing
        private void SummaryFillingValues(XElement headerXEle)
        {
            // Values are written straight into _footerData without resetting it first, so fields
            // whose attributes are absent keep their earlier values. With several SummaryData
            // children, the last one wins.
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // The stored RoundoffTypeId is looked up in roundoffTypeList, and an Id not in
                    // the list leaves the footer's current round-off type unchanged.
                    var roundoff_Type = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (roundoff_Type != null && roundoff_Type.Count > 0)
                    {
                        _footerData.RoundoffType = roundoff_Type[0];
                    }
                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }
                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                    if (dataXEle.Attribute("Adjusted") != null)
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    if (dataXEle.Attribute("Roundoff") != null)
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                }
            }
        }
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            // Replaces the payments grid so each AccountsData child becomes one payment line, and
            // a blank line is appended afterwards for input.
            _paymentsDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {
                    TransactionsModel.PaymentsData data = new TransactionsModel.PaymentsData(_headerData.ExchangeRate);
                    // Every attribute read here is required, including InstrumentDate, which
                    // Convert.ToDateTime must be able to parse.
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    data.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);
                    data.AmountInCC = Convert.ToDecimal(dataXEle.Attribute("AmountInCC").Value);
                    data.InstrumentType = dataXEle.Attribute("InstrumentType").Value;
                    data.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;
                    data.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);
                    data.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;
                    data.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(data);
                }
            }
            _paymentsDataSource.Add(new TransactionsModel.PaymentsData(_headerData.ExchangeRate));
        }

        // Party Bills Adjustment Filling Values
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            // Unlike the charges and payments fillers, this appends to the existing bills
            // adjustment list without clearing it and adds no blank row. ClearBody is the method
            // in this class that empties that list.
            foreach (XElement dataXEle in billsAdjustmentsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    BillsAdjustmentsData data = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    // PendingId, Date, VoucherNo, AgainstTransId, PendingRaised, Balance and
                    // AmountAdjust are required, and the stored AmountAdjust value goes into
                    // Adjustments.
                    data.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    data.Date = dataXEle.Attribute("Date").Value;
                    data.VoucherNo = dataXEle.Attribute("VoucherNo").Value;
                    data.AgainstTransId = Convert.ToInt64(dataXEle.Attribute("AgainstTransId").Value);
                    if (dataXEle.Attribute("RefBillDate") != null)
                        data.RefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    if (dataXEle.Attribute("RefBillNo") != null)
                        data.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    data.PendingRaised = Convert.ToDecimal(dataXEle.Attribute("PendingRaised").Value);
                    data.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    data.Adjustments = Convert.ToDecimal(dataXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(data);
                }
            }
        }
        /// <summary>
        /// Walks two levels, first each child of the root and then each of its children, choosing a
        /// filler by element name. Sections run in document order, so the header values that later
        /// fillers copy depend on a Header section coming first; names matching no branch are
        /// ignored.
        /// </summary>
        public void FillingValuesForLoadSheet(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement rootXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in rootXEle.Elements())
                {
                    if (headerXEle.Name.ToString() == "Header")
                    {
                        // The header is refilled only when clearing is requested; otherwise the
                        // current header values stay as they are.
                        if (requiredClear)
                        {
                            HeaderFillingValues(headerXEle, editMode);
                        }
                    }
                    else if (headerXEle.Name.ToString() == "Products")
                    {
                        // footer refreshing process
                        UpdateFooterData();
                    }
                    else if (headerXEle.Name.ToString() == "ChargesDeductions")
                    {
                        // Each grid filler is followed by its summary refresh, so totals reflect
                        // the rows just loaded.
                        ChargesDeductionsFillingValues(headerXEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (headerXEle.Name.ToString() == "Summary")
                    {
                        // Summary values are set directly, with no refresh step after them.
                        SummaryFillingValues(headerXEle);
                    }
                    else if (headerXEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(headerXEle);
                        UpdatePaymentsSummary();
                    }
                    else if (headerXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(headerXEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (headerXEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Existing attachments are cleared before the section's documents are
                        // added, so a reload does not duplicate them.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(headerXEle);
                    }
                }
            }
        }
        /// <summary>
        /// After clearing, the body gets its blank entry row straight away, while the bills,
        /// charges and payments lists are left fully empty.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _paymentsDataSource.Clear();
        }

        // when tab out the required Mst from ComboBox needed to set to the newly added body row data
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // The blank row takes the header's current contra account and executive, so a row
            // added after header changes picks up the new values.
            ProductionFENTAZASalesBodyData data = new ProductionFENTAZASalesBodyData(this);
            data.ContraAccount = _headerData.ContraAccount;
            data.Executive = _headerData.Executive;
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// A saved voucher read back for edit, view or reprint: as FillingValuesForLoadSheet, with
        /// the body rows filled from its Products section (a FENTAZA sale's rows).
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // The load sheet pass runs first so the header is filled before BodyFillingValues
            // reads branch, location, storage bin and contra account from it. Its Products branch
            // only refreshes the footer, and the body is filled in the loop below.
            FillingValuesForLoadSheet(editedDataXEle, requiredClear, editMode);
            // Products sections are found at the same depth the load sheet walks. With
            // requiredClear false each call removes the trailing blank row before adding, and with
            // it true each call clears the body, so with several Products sections only the last
            // one's rows remain.
            foreach (XElement productsXEle in editedDataXEle.Elements().SelectMany(x => x.Elements()).Where(x => x.Name.ToString() == "Products"))
            {
                // No accepted/rejected element is passed, and the pending type is
                // DirectFENTAZASales converted through its integer value into the TalleTor enum.
                BodyFillingValues(productsXEle, null, requiredClear, (TalleTor.LandevelEnums.PendingType)(int)PrivoLia.PendingType.DirectFENTAZASales);
                UpdateFooterData();
            }
        }
    }
}
