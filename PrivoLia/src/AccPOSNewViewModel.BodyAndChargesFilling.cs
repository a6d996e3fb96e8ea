/*
 * Rebuilds the POS voucher view model from the XML of a saved transaction. Each method reads one
 * XML section and writes either into _headerData and _summaryData or into one of the row
 * collections: body, charges and deductions, credit vouchers, exchange items and bill adjustments.
 * FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo walks the sections and sends each one
 * to its filler by element name. Most fillers clear their collection first, so calling one again
 * replaces its rows; CreditVoucherDataFillingValues does not clear, so it appends. Order matters,
 * because several fillers read header or summary values that an earlier section sets, such as the
 * sales account, date, tax class, credit voucher amount and Inclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using PrivoLia;
using PrivoLia.TransactionsModel;
using System.Security.Cryptography.X509Certificates;
namespace PrivoLia
{
    #region AccountingPOSNewViewModel
    public partial class AccPOSNewViewModel
    {
        #region AccPOSNewViewModel_Methods

        #region BodyFillingValues
        /// <summary>
        /// Rebuilds _bodyDataSource from the "ProductsData" children and ignores every other child.
        /// The attributes ProductId, RNo, ContraAccountId, Qty, Rate, Gross, DiscRate, Disc,
        /// GrossMinusDisc, ColorId, SizeId and LineInfo are read without a null check, so if one is
        /// missing .Value throws a NullReferenceException. With notCopyVNo true, the pending
        /// quantity, tax rates and per-quantity bill discount are also restored; with false they
        /// keep the row's defaults.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, bool notCopyVNo)
        {
            _bodyDataSource.Clear();
            foreach (XElement rowXElement in productsXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // Each row is built with a reference to this view model.
                    AccPOSNewBodyData accPOSNewBodyData = new AccPOSNewBodyData(this);
                    accPOSNewBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    // The attribute and property names differ: CustomsDutyRate goes into MaxRate
                    // and CustomsDuty goes into NLC. Keep this mapping when editing either side.
                    if (rowXElement.Attribute("CustomsDutyRate") != null)
                    {
                        accPOSNewBodyData.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                    }
                    if (rowXElement.Attribute("CustomsDuty") != null)
                    {
                        accPOSNewBodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                    }
                    if (rowXElement.Attribute("UnitId") != null)
                    {
                        accPOSNewBodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    }
                    // RNo is required, and Convert.ToInt32 throws if it is not numeric.
                    accPOSNewBodyData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    accPOSNewBodyData.Description = accPOSNewBodyData.Product.Description;
                    // An executive is assigned only when the id is positive and also appears in
                    // ExecutiveList. An id of 0, or one not in the list, leaves the row's default
                    // executive. A non-numeric id throws in Convert.ToInt64.
                    if (rowXElement.Attribute("ExecutiveId") != null && Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                    {
                        List<CommonMstData> ExecutiveListLocal = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                        if (ExecutiveListLocal != null && ExecutiveListLocal.Count > 0)
                        {
                            accPOSNewBodyData.Executive = ExecutiveListLocal[0];
                        }
                    }
                    // If the account found for ContraAccountId has Id 0, the header's sales
                    // account takes its place. The header must therefore be filled before the
                    // body, or this fallback picks up an empty or stale account.
                    accPOSNewBodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    if (accPOSNewBodyData.SalesAccount.Id == 0)
                    {
                        accPOSNewBodyData.SalesAccount = _headerData.SalesAccount;
                    }
                    // Colour and size are first matched against ColorList and SizeList here. The
                    // lh lookups near the end of the loop assign them again.
                    if (rowXElement.Attribute("ColorId") != null && Convert.ToInt64(rowXElement.Attribute("ColorId").Value) > 0)
                    {
                        List<CommonMstData> ColorListLocal = ColorList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ColorId").Value))).ToList();
                        if (ColorListLocal != null && ColorListLocal.Count > 0)
                        {
                            accPOSNewBodyData.Color = ColorListLocal[0];
                        }
                    }
                    if (rowXElement.Attribute("SizeId") != null && Convert.ToInt64(rowXElement.Attribute("SizeId").Value) > 0)
                    {
                        List<CommonMstData> SizeListLocal = SizeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("SizeId").Value))).ToList();
                        if (SizeListLocal != null && SizeListLocal.Count > 0)
                        {
                            accPOSNewBodyData.Size = SizeListLocal[0];
                        }
                    }
                    // Qty is required, and its decimal value drives QtyInBase, the pending
                    // quantity and the per-quantity division below.
                    accPOSNewBodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);

                    // QtyInBase is the row quantity converted with the row's CF, read after
                    // Product and Unit are set. For example, Qty 3 with CF 12 gives 36.
                    accPOSNewBodyData.QtyInBase = accPOSNewBodyData.Qty * accPOSNewBodyData.CF;
                    if (notCopyVNo)
                    {
                        // When RMA is enabled and the barcode check on IsSerialNoProduct passes,
                        // the pending quantity is kept in entered units; otherwise it is kept in
                        // base units. For example, Qty 2 with CF 6 gives 2 in the first case and
                        // 12 in the second.
                        if (TalleTor.Constants.LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(accPOSNewBodyData.IsSerialNoProduct))
                        {
                            accPOSNewBodyData.PendingRaisedQty = accPOSNewBodyData.Qty;
                        }
                        else
                        {
                            accPOSNewBodyData.PendingRaisedQty = accPOSNewBodyData.QtyInBase;
                        }
                    }
                    // MRP and BEDRate are optional. BEDRate is stored in MinRate, and a missing
                    // attribute leaves the row's default.
                    if (rowXElement.Attribute("MRP") != null)
                    {
                        accPOSNewBodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    }
                    if (rowXElement.Attribute("BEDRate") != null)
                    {
                        accPOSNewBodyData.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    }
                    // These amounts are taken as stored and not recomputed here, so a later change
                    // to Qty or Rate on the row does not show in them until something else
                    // recalculates.
                    accPOSNewBodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    accPOSNewBodyData.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                    accPOSNewBodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    accPOSNewBodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    // The additional discount attributes are optional and keep the row's defaults
                    // when absent.
                    if (rowXElement.Attribute("AddlDiscRate") != null)
                        accPOSNewBodyData.AddlDiscRate = Convert.ToDecimal(rowXElement.Attribute("AddlDiscRate").Value);
                    if (rowXElement.Attribute("AddlDisc") != null)
                        accPOSNewBodyData.AddlDisc = Convert.ToDecimal(rowXElement.Attribute("AddlDisc").Value);
                    accPOSNewBodyData.GrossMinusDisc = Convert.ToDecimal(rowXElement.Attribute("GrossMinusDisc").Value);
                    // Tax rates are restored only when notCopyVNo is true. Within that path, a
                    // rate of zero or below is skipped, so the row's own default rate stays.
                    if (notCopyVNo)
                    {
                        if (rowXElement.Attribute("VATRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                            {
                                accPOSNewBodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("CSTRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                            {
                                accPOSNewBodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                            }
                        }
                        if (rowXElement.Attribute("ServiceTaxRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                            {
                                accPOSNewBodyData.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                            }
                        }
                        // The Qty > 0 guard avoids a decimal division by zero. A zero or negative
                        // quantity leaves BillDiscAfterNetPerQty unset.
                        if (accPOSNewBodyData.Qty > 0)
                        {
                            // The stored AddlDuty total becomes a per-unit value. For example,
                            // AddlDuty 50 with Qty 4 gives 12.5.
                            if (rowXElement.Attribute("AddlDuty") != null)
                                accPOSNewBodyData.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / accPOSNewBodyData.Qty;
                        }
                    }
                    // LineInfo and the narrations are optional here, but LineInfo is read again
                    // without a check when Barcode is set.
                    if (rowXElement.Attribute("LineInfo") != null)
                    {
                        accPOSNewBodyData.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                    }
                    if (rowXElement.Attribute("Narration1") != null)
                    {
                        accPOSNewBodyData.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                    }
                    if (rowXElement.Attribute("Narration4") != null)
                    {
                        accPOSNewBodyData.Narration4 = rowXElement.Attribute("Narration4").Value;
                    }
                    if (rowXElement.Attribute("Narration5") != null)
                    {
                        accPOSNewBodyData.Narration5 = rowXElement.Attribute("Narration5").Value;
                    }
                    // These lookups replace any Color and Size chosen from ColorList and SizeList
                    // above. ColorId and SizeId must be present even though the earlier checks let
                    // them be absent.
                    accPOSNewBodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    accPOSNewBodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    // PendingId, when present, is copied into both PendingId and AgainstRNo.
                    if (rowXElement.Attribute("PendingId") != null)
                    {
                        accPOSNewBodyData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                        accPOSNewBodyData.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                    }
                    // Where the EdCessRate value goes depends on the row's tax type. Rows taxed as
                    // EXCISE or EXCISEPERFECT store it in CessRate, and all other rows store it in
                    // EdCessRate. taxTypeId is read from the row after the product has been set.
                    if (rowXElement.Attribute("EdCessRate") != null)
                    {
                        if (accPOSNewBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.EXCISE)) || accPOSNewBodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.EXCISEPERFECT)))
                            accPOSNewBodyData.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        else
                            accPOSNewBodyData.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                    }
                    // The SHEdCess attribute is stored in AddlComm.
                    if (rowXElement.Attribute("SHEdCess") != null)
                        accPOSNewBodyData.AddlComm = Convert.ToDecimal(rowXElement.Attribute("SHEdCess").Value);
                    // Barcode is taken from the LineInfo attribute, so a row without LineInfo
                    // throws here.
                    accPOSNewBodyData.Barcode = rowXElement.Attribute("LineInfo").Value;
                    // The row is added only after all its fields are set, so a row that throws
                    // partway is never added; rows added before it stay in the collection.
                    _bodyDataSource.Add(accPOSNewBodyData);
                }
            }
        }
        #endregion

        #region CollectionValuesFillingProcessForPOS
        /// <summary>
        /// Copies payment and customer details into _headerData and _summaryData. Every child is
        /// processed whatever its name, and each one overwrites the same fields, so the last
        /// child's values win. Roundoff, AfterRoundoff, BillValue, Customer, MobileNo, Email, DOB,
        /// Card, Cash and Refund are required. DOB is parsed with Convert.ToDateTime, which uses
        /// the current culture.
        /// </summary>
        public void CollectionValuesFillingProcessForPOS(XElement headerXEle)
        {
            foreach (XElement collectionsXEle in headerXEle.Elements())
            {
                // Each account is looked up by id, then passed with its account list to
                // lh.ValidateWithGivenIdAndList, and that result is stored on the header.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(collectionsXEle.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(collectionsXEle.Attribute("CardAccountId").Value), CardAccountList);
                // CreditVoucherAmount and ExchangeAmount are optional, and an absent attribute
                // keeps the earlier value. SetCreditVoucherPendingIdForPOS later decides from
                // CreditVoucherAmount whether to load any credit vouchers.
                if (collectionsXEle.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(collectionsXEle.Attribute("CreditVoucherAmount").Value);
                }
                if (collectionsXEle.Attribute("ExchangeAmount") != null)
                {
                    _summaryData.ExchangeAmount = Convert.ToDecimal(collectionsXEle.Attribute("ExchangeAmount").Value);
                }
                _summaryData.Roundoff = Convert.ToDecimal(collectionsXEle.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(collectionsXEle.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(collectionsXEle.Attribute("BillValue").Value);
                _headerData.Customer = collectionsXEle.Attribute("Customer").Value;
                _headerData.MobileNo = collectionsXEle.Attribute("MobileNo").Value;
                _headerData.Email = collectionsXEle.Attribute("Email").Value;
                _headerData.DOB = Convert.ToDateTime(collectionsXEle.Attribute("DOB").Value);
                _summaryData.Card = Convert.ToDecimal(collectionsXEle.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(collectionsXEle.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(collectionsXEle.Attribute("Refund").Value);
            }
        }
        #endregion

        #region ChargesDeductionsFillingValues
        /// <summary>
        /// Rebuilds _chargesDeductionDataSource from the "ChargesDeductionsData" children. Each row
        /// is built with the header's Date and TaxClass, so the header must already be filled.
        /// AccountId, Charges, Deductions, ExecutiveId and LineInfo are required on every matching
        /// child.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData chargesDeductionData = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2");
                    chargesDeductionData.Account = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("AccountId").Value);
                    chargesDeductionData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    chargesDeductionData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    // The executive is looked up in LoginUserSession._LoginMstDataList, not in
                    // ExecutiveList as the body rows do. An id with no match leaves the row's
                    // default executive.
                    List<CommonMstData> MstListLocal = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                    if (MstListLocal != null)
                    {
                        if (MstListLocal.Count > 0)
                        {
                            chargesDeductionData.Executive = MstListLocal[0];
                        }
                    }
                    chargesDeductionData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesDeductionData);
                }
            }
            // A blank row is always appended after the loaded ones, so the collection holds at
            // least one entry even when the section has no matching children.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }
        #endregion

        #region ChargesDeductionsCollectionFillingProcess
        /// <summary>
        /// Reads the totals from each "SummaryData" child into _summaryData, and a later match
        /// overwrites an earlier one. Charges, Deductions and RoundoffTypeId are required;
        /// BillDiscRate, OtherCosts and Adjusted are optional and keep earlier values when absent.
        /// </summary>
        public void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
        {
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    _summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    _summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    if (rowXElement.Attribute("BillDiscRate") != null)
                    {
                        _summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
                    }
                    // The round-off type is matched by id against roundoffTypeList. An id with no
                    // match leaves the previous RoundoffType in place.
                    List<MstType> RoundOffTypeListLocal = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
                    if (RoundOffTypeListLocal != null)
                    {
                        if (RoundOffTypeListLocal.Count > 0)
                        {
                            _summaryData.RoundoffType = RoundOffTypeListLocal[0];
                        }
                    }
                    // The OtherCosts attribute is stored in TotalBillDisc.
                    if (rowXElement.Attribute("OtherCosts") != null)
                    {
                        _summaryData.TotalBillDisc = Convert.ToDecimal(rowXElement.Attribute("OtherCosts").Value);
                    }
                    if (rowXElement.Attribute("Adjusted") != null)
                    {
                        _summaryData.Adjusted = Convert.ToDecimal(rowXElement.Attribute("Adjusted").Value);
                    }
                }
            }
        }
        #endregion

        #region SetCreditVoucherPendingIdForPOS
        /// <summary>
        /// Loads the credit vouchers set off against this bill from every child of XEle. The
        /// collection is cleared first, and rows are loaded only when
        /// _summaryData.CreditVoucherAmount is above zero. The collections section must therefore
        /// run first; otherwise the list stays empty.
        /// </summary>
        private void SetCreditVoucherPendingIdForPOS(XElement XEle)
        {
            _creditVoucherDataSource.Clear();
            if (_summaryData.CreditVoucherAmount > 0)
            {
                foreach (var accpendingupEle in XEle.Elements())
                {
                    // PendingId and PendingSetoffValue are both optional. A missing one leaves
                    // that field at the model's default, but the row is still added.
                    var pendingupdatemodel = new AccountingCreditVoucherData();
                    if (accpendingupEle.Attribute("PendingId") != null)
                        pendingupdatemodel.PendingId = Convert.ToInt64(accpendingupEle.Attribute("PendingId").Value);
                    if (accpendingupEle.Attribute("PendingSetoffValue") != null)
                        pendingupdatemodel.CreditVoucherAmount = Convert.ToDecimal(accpendingupEle.Attribute("PendingSetoffValue").Value);
                    _creditVoucherDataSource.Add(pendingupdatemodel);
                }
            }
        }
        #endregion

        #region ExchangeProductsDataFilling
        /// <summary>
        /// Rebuilds _exchangebodyDataSource from every child of XEle, one exchange item per child.
        /// Many attributes are required, including Barcode, ProductId, ExecutiveId, ColorId,
        /// SizeId, Qty, CF, Rate, PRate, SalesRate, MRP, ExpiryDate, CurrencyId, ExchangeRate, the
        /// brand and category ids, ConsignmentNo, PartNo2, both VAT ratios, Gross, DiscRate, Disc,
        /// VATRate, CSTRate and AssVal.
        /// </summary>
        private void ExchangeProductsDataFilling(XElement XEle)
        {
            _exchangebodyDataSource.Clear();
            foreach (var accexchangebdupEle in XEle.Elements())
            {
                var accExabdavm = new AccountingExchangeData();
                // Inclusive is copied from the summary for every item, so the summary must be
                // filled before exchange items for this to match the loaded voucher.
                accExabdavm.Inclusive = Convert.ToInt32(_summaryData.Inclusive);
                if (accexchangebdupEle.Attribute("BillDate") != null) accExabdavm.BillDate = accexchangebdupEle.Attribute("BillDate").Value;
                // The names cross over here: ExchangeVoucherNo goes into VoucherNo, and VoucherNo
                // is parsed into TransId.
                if (accexchangebdupEle.Attribute("ExchangeVoucherNo") != null) accExabdavm.VoucherNo = accexchangebdupEle.Attribute("ExchangeVoucherNo").Value;
                // A VoucherNo that is not a valid long leaves TransId at its default instead of
                // throwing.
                if (accexchangebdupEle.Attribute("VoucherNo") != null) { long no = 0; if (long.TryParse(accexchangebdupEle.Attribute("VoucherNo").Value, out no)) { accExabdavm.TransId = no; } }
                accExabdavm.Barcode = accexchangebdupEle.Attribute("Barcode").Value;
                accExabdavm.Product = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("ProductId").Value);
                accExabdavm.Description = accExabdavm.Product.Description;
                accExabdavm.Executive = lh.GetCommonMstData(accexchangebdupEle.Attribute("ExecutiveId").Value);
                accExabdavm.Color = lh.GetCommonMstData(accexchangebdupEle.Attribute("ColorId").Value);
                accExabdavm.Size = lh.GetCommonMstData(accexchangebdupEle.Attribute("SizeId").Value);
                if (accexchangebdupEle.Attribute("IssuedQty") != null) accExabdavm.IssuedQty = Convert.ToDecimal(accexchangebdupEle.Attribute("IssuedQty").Value);
                if (accexchangebdupEle.Attribute("ReturnedQty") != null) accExabdavm.ReturnedQty = Convert.ToDecimal(accexchangebdupEle.Attribute("ReturnedQty").Value);
                accExabdavm.Qty = Convert.ToDecimal(accexchangebdupEle.Attribute("Qty").Value);
                // A negative stored quantity is made positive, so -2 becomes 2. PreviousQty and
                // the per-quantity division below both see the positive value.
                if (accExabdavm.Qty < 0)
                {
                    accExabdavm.Qty = -accExabdavm.Qty;
                }
                accExabdavm.CF = Convert.ToDecimal(accexchangebdupEle.Attribute("CF").Value);
                accExabdavm.Rate = Convert.ToDecimal(accexchangebdupEle.Attribute("Rate").Value);
                accExabdavm.PreviousQty = accExabdavm.Qty;
                accExabdavm.PRate = Convert.ToDecimal(accexchangebdupEle.Attribute("PRate").Value);
                // The SalesRate attribute is stored in SRate.
                accExabdavm.SRate = Convert.ToDecimal(accexchangebdupEle.Attribute("SalesRate").Value);
                accExabdavm.MRP = Convert.ToDecimal(accexchangebdupEle.Attribute("MRP").Value);
                // ExpiryDate is required and is parsed in the current culture.
                accExabdavm.ExpiryDate = Convert.ToDateTime(accexchangebdupEle.Attribute("ExpiryDate").Value);
                accExabdavm.CurrencyId = Convert.ToInt64(accexchangebdupEle.Attribute("CurrencyId").Value);
                accExabdavm.ExchangeRate = Convert.ToDecimal(accexchangebdupEle.Attribute("ExchangeRate").Value);
                accExabdavm.Brand = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("BrandId").Value);
                accExabdavm.Category = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("CategoryId").Value);
                accExabdavm.SubCategory = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("SubCategoryId").Value);
                if (accexchangebdupEle.Attribute("TypeId") != null) accExabdavm.Type = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("TypeId").Value);
                if (accexchangebdupEle.Attribute("SubTypeId") != null) accExabdavm.SubType = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("SubTypeId").Value);
                if (accexchangebdupEle.Attribute("StyleId") != null) accExabdavm.Style = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("StyleId").Value);
                if (accexchangebdupEle.Attribute("VariantId") != null) accExabdavm.Variant = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("VariantId").Value);
                // MarginRate goes into MarginPercentage and SDiscRate into SaleDiscPercentage.
                // Both are optional.
                if (accexchangebdupEle.Attribute("MarginRate") != null) accExabdavm.MarginPercentage = Convert.ToDecimal(accexchangebdupEle.Attribute("MarginRate").Value);
                if (accexchangebdupEle.Attribute("SDiscRate") != null) accExabdavm.SaleDiscPercentage = Convert.ToDecimal(accexchangebdupEle.Attribute("SDiscRate").Value);
                accExabdavm.ConsignmentNo = accexchangebdupEle.Attribute("ConsignmentNo").Value;
                accExabdavm.PartNo2 = accexchangebdupEle.Attribute("PartNo2").Value;
                accExabdavm.RatioWithVAT = Convert.ToDecimal(accexchangebdupEle.Attribute("RatioWithVAT").Value);
                accExabdavm.RatioWithoutVAT = Convert.ToDecimal(accexchangebdupEle.Attribute("RatioWithoutVAT").Value);
                accExabdavm.Gross = Convert.ToDecimal(accexchangebdupEle.Attribute("Gross").Value);
                accExabdavm.DiscRate = Convert.ToDecimal(accexchangebdupEle.Attribute("DiscRate").Value);
                accExabdavm.Disc = Convert.ToDecimal(accexchangebdupEle.Attribute("Disc").Value);
                accExabdavm.VATRate = Convert.ToDecimal(accexchangebdupEle.Attribute("VATRate").Value);
                accExabdavm.CSTRate = Convert.ToDecimal(accexchangebdupEle.Attribute("CSTRate").Value);
                if (accexchangebdupEle.Attribute("CessRate") != null) accExabdavm.CessRate = Convert.ToDecimal(accexchangebdupEle.Attribute("CessRate").Value);
                if (accexchangebdupEle.Attribute("ServiceTaxRate") != null) accExabdavm.STRate = Convert.ToDecimal(accexchangebdupEle.Attribute("ServiceTaxRate").Value);
                if (accexchangebdupEle.Attribute("RackId") != null) accExabdavm.Rack = lh.GetMasterDataFromDataBaseUsingMstId(accexchangebdupEle.Attribute("RackId").Value);
                if (accexchangebdupEle.Attribute("StyleNo") != null) accExabdavm.StyleNo = accexchangebdupEle.Attribute("StyleNo").Value;
                if (accexchangebdupEle.Attribute("UPLUG") != null) accExabdavm.UPLUG = Convert.ToInt32(accexchangebdupEle.Attribute("UPLUG").Value);
                // After the sign flip, only a zero quantity skips this step, which avoids dividing
                // by zero. Unlike body rows, exchange rows use GrossMinusDisc as the total to
                // divide. For example, 90 over Qty 3 gives 30.
                if (accExabdavm.Qty > 0)
                {
                    if (accexchangebdupEle.Attribute("GrossMinusDisc") != null) accExabdavm.BillDiscAfterNetPerQty = Convert.ToDecimal(accexchangebdupEle.Attribute("GrossMinusDisc").Value) / accExabdavm.Qty;
                }
                accExabdavm.AssVal = Convert.ToDecimal(accexchangebdupEle.Attribute("AssVal").Value);
                _exchangebodyDataSource.Add(accExabdavm);
            }
        }
        #endregion

        #region BillsAdjustmentFillingValues
        /// <summary>
        /// Rebuilds _billsAdjustmentsDataSource from children whose name is exactly
        /// "BillsAdjusmentData". Any other spelling is ignored. PendingId, Date, VoucherNo,
        /// AgainstTransId, PendingRaised, Balance and AmountAdjust are required.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            _billsAdjustmentsDataSource.Clear();
            foreach (XElement rowXElement in billsAdjustmentsXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row is given its own new BillsAdjustmentsViewModel, not one shared
                    // instance.
                    BillsAdjustmentsData billsAdjustmentsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    billsAdjustmentsData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                    billsAdjustmentsData.Date = rowXElement.Attribute("Date").Value;
                    billsAdjustmentsData.VoucherNo = rowXElement.Attribute("VoucherNo").Value;
                    billsAdjustmentsData.AgainstTransId = Convert.ToInt64(rowXElement.Attribute("AgainstTransId").Value);
                    if (rowXElement.Attribute("RefBillDate") != null) billsAdjustmentsData.RefBillDate = rowXElement.Attribute("RefBillDate").Value;
                    if (rowXElement.Attribute("RefBillNo") != null) billsAdjustmentsData.RefBillNo = rowXElement.Attribute("RefBillNo").Value;
                    billsAdjustmentsData.PendingRaised = Convert.ToDecimal(rowXElement.Attribute("PendingRaised").Value);
                    billsAdjustmentsData.Balance = Convert.ToDecimal(rowXElement.Attribute("Balance").Value);
                    // The AmountAdjust attribute is stored in Adjustments.
                    billsAdjustmentsData.Adjustments = Convert.ToDecimal(rowXElement.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(billsAdjustmentsData);
                }
            }
        }
        #endregion

        #region CreditVoucherDataFillingValues
        /// <summary>
        /// Adds one credit-voucher row per child and rebuilds _summaryData.CreditVoucherNo as a
        /// comma-separated list of voucher numbers. The collection is not cleared here, so rows are
        /// appended to any already present, while the number string starts over from empty.
        /// </summary>
        private void CreditVoucherDataFillingValues(XElement dataXEle)
        {
            int count = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            foreach (var vouchersXEle in dataXEle.Elements())
            {
                count = count + 1;
                var creditModelData = new AccountingCreditVoucherData();
                if (vouchersXEle.Attribute("CreditVoucher") != null) creditModelData.CreditVoucher = vouchersXEle.Attribute("CreditVoucher").Value;
                if (vouchersXEle.Attribute("PendingId") != null) creditModelData.PendingId = Convert.ToInt64(vouchersXEle.Attribute("PendingId").Value);
                if (vouchersXEle.Attribute("PendingSetoffValue") != null) creditModelData.CreditVoucherAmount = Convert.ToDecimal(vouchersXEle.Attribute("PendingSetoffValue").Value);
                // A comma follows every voucher except the last, which is found by comparing the
                // running count with the child count. For three vouchers A, B and C the result is
                // "A,B,C", and a single voucher gives just "A".
                if (count < dataXEle.Elements().Count())
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + creditModelData.CreditVoucher + ",";
                else
                    _summaryData.CreditVoucherNo = _summaryData.CreditVoucherNo + creditModelData.CreditVoucher;
                _creditVoucherDataSource.Add(creditModelData);
            }
        }
        #endregion

        #region FillingPendingIdForEdit
        /// <summary>
        /// Sets _summaryData.FooterPendingId from the pending entries. A null or empty element
        /// changes nothing. Every child must have PendingTypeId, and a matching child must also
        /// have PendingId.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement pendingXEle in pendingsXEle.Elements())
                {
                    // Only BILLS and CUSTOMERADVANCE entries count. When several match, each
                    // overwrites the last, so the final match's PendingId is kept.
                    if (Convert.ToInt32(PendingType.BILLS).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)) || Convert.ToInt32(PendingType.CUSTOMERADVANCE).Equals(Convert.ToInt32(pendingXEle.Attribute("PendingTypeId").Value)))
                    {
                        _summaryData.FooterPendingId = Convert.ToInt64(pendingXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }
        #endregion
        #region FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo
        /// <summary>
        /// Walks two levels, each report element and then its section children, and sends each
        /// section to its filler by name. Unknown names are skipped. The sections are handled in
        /// document order, which must put the header before the body and charges, and the summary
        /// before the exchange items, for the values read across sections to be current. editMode
        /// is passed only to the header filler.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForCopyVNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement reportXelement in editedDataXEle.Elements())
            {
                foreach (XElement rowElement in reportXelement.Elements())
                {
                    if (rowElement.Name.ToString() == "Header")
                    {
                        // The header is filled only while firstRow is 1 or less; once firstRow is
                        // above 1, later headers are skipped.
                        if (!(firstRow > 1))
                        {
                            HeaderFillingValuesForCopyVNo(rowElement, editMode);
                        }
                    }
                    else if (rowElement.Name.ToString() == "Products")
                    {
                        // When copying by available stock is enabled, the products section is
                        // skipped entirely. Otherwise the body is rebuilt with notCopyVNo false,
                        // which leaves pending quantities and tax rates at their defaults, and
                        // UpdateSummaryData is then called.
                        if (!TalleTor.Constants.LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                        {
                            BodyFillingValues(rowElement, false);
                            UpdateSummaryData();
                        }
                    }
                    else if (rowElement.Name.ToString() == "Collections")
                    {
                        // Collections here go to CollectionValuesFillingProcessForCustomerDetails,
                        // not to the POS filler in this file.
                        CollectionValuesFillingProcessForCustomerDetails(rowElement);
                    }
                    else if (rowElement.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(rowElement);
                    }
                    else if (rowElement.Name.ToString() == "Summary")
                    {
                        // The "Summary" section is read by
                        // ChargesDeductionsCollectionFillingProcess, which handles only its
                        // "SummaryData" children.
                        ChargesDeductionsCollectionFillingProcess(rowElement);
                    }
                    else if (rowElement.Name.ToString() == "PendingSetoff")
                    {
                        // PendingSetoff goes to SetCreditVoucherPendingId, not to
                        // SetCreditVoucherPendingIdForPOS.
                        SetCreditVoucherPendingId(rowElement);
                    }
                    else if (rowElement.Name.ToString() == "Exchange")
                    {
                        // Exchange items are rebuilt first and UpdateExchangeSummaryData is called
                        // after, so it sees the new rows.
                        ExchangeProductsDataFilling(rowElement);
                        UpdateExchangeSummaryData();
                    }
                }
            }
        }
        #endregion  
        #endregion
    }
    #endregion
}
