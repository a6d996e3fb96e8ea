/*
 * Loads a saved retail voucher, given as XML, back into the view model's header, product rows,
 * collection amounts, charges and deductions and summary fields.
 * FillValuesOfTheTransactionForTheEditedVoucherNoForPOS walks the grandchildren of the root and
 * passes each section, chosen by element name, to a filler method. Some sections are followed by a
 * recalculation call. The fillers write into shared state (_transId, _headerData, _summaryData,
 * _bodyDataSource and _chargesDeductionDataSource), so later sections read what earlier ones set,
 * and product and charge rows depend on the Header section being earlier in the XML. The editMode
 * flag decides whether the stored transaction id and date are kept, or the voucher is loaded with
 * id 0, the current date and a link to the source transaction.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        #region For Transactions
        #region to fill the transaction data for transaction for the edited voucher no
        /// <summary>
        /// to fill the values for the edited voucher no
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(XElement editedDataXEle, bool editMode)
        {
            // The root's own attributes are never read. Only elements two levels down are
            // dispatched, so a section placed directly under the root is ignored. Sections run in
            // document order, and the order matters: product rows fall back to the header sales
            // account, and charge rows are built with the header date and tax class.
            foreach (XElement x1Ele in editedDataXEle.Elements())
            {
                // Each child is checked against every section name in turn. A name that matches
                // none is skipped silently, and a section that appears twice is filled twice, so
                // the later one wins or, for cleared lists, replaces the earlier rows.
                foreach (XElement rowXElement in x1Ele.Elements())
                {
                    #region to fill the header part
                    // The comparison uses XName.ToString, which is case-sensitive and includes any
                    // namespace as "{ns}name". A namespaced or differently cased element therefore
                    // never matches.
                    if (rowXElement.Name.ToString() == "Header")
                    {
                        // The editMode flag is passed only to the header and body fillers. The
                        // other sections load the same way in both modes.
                        HeaderFillingValues(rowXElement, editMode);
                    }
                    #endregion

                    #region to fill the body part
                    if (rowXElement.Name.ToString() == "Products")
                    {
                        BodyFillingValues(rowXElement, editMode);
                        // The summary recalculation runs right after the rows are rebuilt. It runs
                        // once per Products element, before any later section such as Collection
                        // or Summary overwrites individual summary fields.
                        UpdateSummaryData();
                    }
                    #endregion

                    #region to fill the collection part
                    if (rowXElement.Name.ToString() == "Collection")
                    {
                        // Collection fills payment accounts, customer details and tender amounts
                        // into _headerData and _summaryData.
                        CollectionValuesFillingProcessForPOS(rowXElement);
                    }
                    #endregion

                    #region to fill the charges and deductions part
                    if (rowXElement.Name.ToString() == "ChargesDeductions")
                    {
                        // The rows are rebuilt from scratch, and only then is the charges and
                        // deductions recalculation called, so that it sees the full new list.
                        ChargesDeductionsFillingValues(rowXElement);
                        UpdateChargesDeductionsData();
                    }
                    #endregion

                    #region to fill the Summary part
                    if (rowXElement.Name.ToString() == "Summary")
                    {
                        // The Summary section goes to ChargesDeductionsCollectionFillingProcess.
                        // It sets the charge and deduction totals, the bill discount rate and the
                        // round-off type directly on _summaryData.
                        ChargesDeductionsCollectionFillingProcess(rowXElement);
                    }
                    #endregion

                    #region to fill the credit voucher pending id values
                    if (rowXElement.Name.ToString() == "PendingSetoff")
                    {
                        // The remaining sections go to filler methods outside this file. Each
                        // receives the whole section element.
                        SetCreditVoucherPendingIdForPOS(rowXElement);
                    }
                    #endregion

                    #region to fill the exchange products datasource
                    if (rowXElement.Name.ToString() == "Exchange")
                    {
                        ExchangeProductsDataFilling(rowXElement);
                        // As with products and charges, the exchange recalculation is called only
                        // after the exchange rows are filled.
                        UpdateExchangeSummaryData();
                    }
                    #endregion

                    #region to fill the loyality points
                    if (rowXElement.Name.ToString() == "Loyality")
                    {
                        LoyalityPointsFilling(rowXElement);
                    }
                    #endregion

                    #region to fill the coupons datasource
                    if (rowXElement.Name.ToString() == "Coupons")
                    {
                        CouponsDataSourceFilling(rowXElement);
                    }
                    #endregion

                    #region to fill the copy voucher no transaction id
                    if (rowXElement.Name.ToString() == "CopyVNo")
                    {
                        CopyVNoFillingValues(rowXElement);
                    }
                    #endregion

                    #region to fill the gift voucher barcodes
                    if (rowXElement.Name.ToString() == "GiftVoucherBarcodes")
                    {
                        GiftVoucherBarcodesFillingValues(rowXElement);
                    }
                    #endregion

                    #region to fill the credit voucher data
                    if (rowXElement.Name.ToString() == "CreditVoucher")
                    {
                        CreditVoucherDataFillingValues(rowXElement);
                    }
                    #endregion

                    #region to fill the card data source
                    if (rowXElement.Name.ToString() == "Card")
                    {
                        CardDataSourceFilling(rowXElement);
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region to fill the header part
        /// <summary>
        /// to fill the header part
        /// </summary>
        /// <param name="headerXEle"></param>
        void HeaderFillingValues(XElement headerXEle, bool editMode)
        {

            // Every child of Header is processed, and each one overwrites the same _headerData
            // fields, so with several children the last one wins.
            foreach (XElement headXEle in headerXEle.Elements())
            {
                // In edit mode the stored id and date are kept, so the voucher stays tied to its
                // existing transaction. TransId and Date are read without a null check here, so
                // both attributes must be present.
                if (editMode)
                {
                    //transaction id
                    _transId = Convert.ToInt64(headXEle.Attribute("TransId").Value);

                    //getting the header columns values
                    //voucher date
                    _headerData.Date = Convert.ToDateTime(headXEle.Attribute("Date").Value);
                    // The edit-mode link to a copied voucher is read from AreaId, not TransId. If
                    // AreaId is absent, CopyVNoTransId keeps its previous value.
                    if (headXEle.Attribute("AreaId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(headXEle.Attribute("AreaId").Value);
                    }
                }
                else
                {
                    // Outside edit mode, the source TransId is stored as both the copy link and
                    // the held-against link, while _transId itself is reset below.
                    if (headXEle.Attribute("TransId") != null)
                    {
                        _headerData.CopyVNoTransId = Convert.ToInt64(headXEle.Attribute("TransId").Value);
                        _headerData.HoldedAgainstTransId = Convert.ToInt64(headXEle.Attribute("TransId").Value);
                    }

                    // Resetting to 0 and taking the current time means the loaded content is not
                    // tied to the source transaction's id or date.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // BranchId, LocationId and AccountId are read unconditionally, so a header element
                // without them throws NullReferenceException. The fetched branch is then passed
                // together with BranchList to ValidateWithGivenIdAndList.
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);

                _headerData.Location = lh.GetCommonMstData(headXEle.Attribute("LocationId").Value);
                // Both the bin and its id are recorded. EditBinId takes the Id of the object just
                // assigned, so these two lines must stay in this order.
                if (headXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headXEle.Attribute("BinId").Value);
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(party, PartyList);

                // A sales account is set only when ContraAccountId parses to a value above 0. For
                // "0", a negative value or an absent attribute, SalesAccount keeps its previous
                // value. Convert.ToInt64 throws FormatException on non-numeric text.
                if (headXEle.Attribute("ContraAccountId") != null)
                {
                    if (Convert.ToInt64(headXEle.Attribute("ContraAccountId").Value) > 0)
                    {
                        CommonMstData salesaccount = lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("ContraAccountId").Value);
                        _headerData.SalesAccount = lh.ValidateWithGivenIdAndList(salesaccount, SalesAccountList);
                    }
                }
                //cmbExecutive
                if (headXEle.Attribute("ExecutiveId") != null)
                    _headerData.Executive = lh.GetCommonMstDataByGivenList(headXEle.Attribute("ExecutiveId").Value, ExecutiveList);

                //cmbTaxClass
                if (headXEle.Attribute("TaxClassId") != null)
                {
                    // The tax class follows the same above-zero rule. The charges filler later
                    // reads TaxClass when it builds each row.
                    if (Convert.ToInt64(headXEle.Attribute("TaxClassId").Value) > 0)
                    {
                        _headerData.TaxClass = lh.GetCommonMstDataByGivenList(headXEle.Attribute("TaxClassId").Value, TaxClassList);
                    }
                }
                
                //cmbPriceList
                _headerData.PriceList = lh.GetCommonMstDataByGivenList(headXEle.Attribute("PriceListId").Value, PriceListList);
                //txtRemarks
                _headerData.Remarks = headXEle.Attribute("Remarks").Value;

                //ref bill no
                if (headXEle.Attribute("RefBillNo") != null)
                    _headerData.RefBillNo = headXEle.Attribute("RefBillNo").Value;

                //purchase bill date
                if (headXEle.Attribute("RefBillDate") != null)
                    _headerData.RefBillDate = Convert.ToDateTime(headXEle.Attribute("RefBillDate").Value);

                //socket no
                if (headXEle.Attribute("LRNo") != null)
                    _headerData.LRNo = headXEle.Attribute("LRNo").Value;

                //bill socket date
                if (headXEle.Attribute("LRDate") != null)
                    _headerData.LRDate = Convert.ToDateTime(headXEle.Attribute("LRDate").Value);

                //border agency
                if (headXEle.Attribute("Broker") != null)
                {
                    // Broker, Waybill, Vehicle and Driver are stored in Address1, Address2,
                    // Address3 and Email as the code shows. Email can be overwritten again by the
                    // Collection section if that section comes later.
                    _headerData.Address1 = headXEle.Attribute("Broker").Value;
                }

                //way bill
                _headerData.Address2 = headXEle.Attribute("Waybill").Value;

                //vehicle
                if (headXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Address3 = headXEle.Attribute("Vehicle").Value;
                }

                //driver
                if (headXEle.Attribute("Driver") != null)
                {
                    _headerData.Email = headXEle.Attribute("Driver").Value;
                }
                // OrderVNoId sets the inclusive flag on the summary. For example, "15" sets it
                // true and "0" sets it false, while an absent attribute leaves it unchanged.
                if (headXEle.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(headXEle.Attribute("OrderVNoId").Value) > 0)
                    {
                        //chkInclusiveofTax
                        _summaryData.Inclusive = true;
                    }
                    else
                    {
                        _summaryData.Inclusive = false;
                    }
                }
                // Currency, exchange-rate type and rate are each optional and are set
                // independently. A header can therefore carry a rate without a currency.
                if (headXEle.Attribute("CurrencyId") != null)
                    _headerData.Currency = lh.GetCommonMstData(headXEle.Attribute("CurrencyId").Value);

                if (headXEle.Attribute("ExchangeRateTypeId") != null)
                    _headerData.ExchangeRateType = lh.GetCommonMstData(headXEle.Attribute("ExchangeRateTypeId").Value);

                // Convert.ToDecimal parses with the current culture, so the decimal separator in
                // the stored text must match it.
                if (headXEle.Attribute("ExchangeRate") != null)
                    _headerData.ExchangeRate = Convert.ToDecimal(headXEle.Attribute("ExchangeRate").Value);

                // Agent, voucher type, division and transporter are looked up against their own
                // lists by id. If an attribute is absent, the existing value is left alone.
                if (headXEle.Attribute("AgentId") != null)
                    _headerData.Agent = lh.GetCommonMstDataByGivenList(headXEle.Attribute("AgentId").Value, AgentList);

                //voucher type
                if (headXEle.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstDataByGivenList(headXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
				
				//division
                if (headXEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstDataByGivenList(headXEle.Attribute("DivisionId").Value, DivisionList);


                if (headXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstDataByGivenList(headXEle.Attribute("TransporterId").Value, TransporterList);
                }
                // The BED account is fetched first and validated against SalesAccountList only
                // when a non-null result with Id above 0 comes back. Otherwise ExSalesAccount is
                // left as it was.
                if (headXEle.Attribute("BEDAccountId") != null)
                {
                    CommonMstData exSalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("BEDAccountId").Value);
                    if (exSalesAccount != null && exSalesAccount.Id > 0L)
                    {
                        _headerData.ExSalesAccount = lh.ValidateWithGivenIdAndList(exSalesAccount, SalesAccountList);
                    }
                }
            }
        }

        #endregion

        #region to fill the body part
        /// <summary>
        /// to fill the body part
        /// </summary>
        /// <param name="productsXEle"></param>
        void BodyFillingValues(XElement productsXEle, bool editMode)
        {
            //clearing the body datasource
            _bodyDataSource.Clear();

            // The body list was cleared just above, so a Products section replaces all existing
            // rows instead of adding to them. Only ProductsData children create rows, and they are
            // added in XML order.
            foreach (XElement rowXElement in productsXEle.Elements())
            {

                #region to get the body part of voucher
                if (rowXElement.Name.ToString() == "ProductsData")
                {
                    // A fresh row object is built for each ProductsData element. The row receives
                    // this view model in its constructor.
                    RetailPOSBodyData bodyData = new RetailPOSBodyData(this);
                    // The flag is held false while every property is assigned. It is switched to
                    // true only once the row is complete, just before it is added.
                    bodyData.isSchemeApply = false;
                    // Elements().Elements() looks two levels below ProductsData. Every
                    // ProductsBarcodesData found there is applied, so with several matches the
                    // last one's rates win.
                    foreach (XElement subEle in rowXElement.Elements().Elements())
                    {
                        if (subEle.Name.ToString() == "ProductsBarcodesData")
                        {
                            if (subEle.Attribute("PRate") != null)
                            {
                                bodyData.PRate = Convert.ToDecimal(subEle.Attribute("PRate").Value);
                            }
                            if (subEle.Attribute("SalesRate") != null)
                            {
                                bodyData.SalesRate = Convert.ToDecimal(subEle.Attribute("SalesRate").Value);
                            }
                            if (subEle.Attribute("RatioWithVAT") != null)
                            {
                                bodyData.RatioWithVAT = Convert.ToDecimal(subEle.Attribute("RatioWithVAT").Value);
                            }
                            if (subEle.Attribute("RatioWithoutVAT") != null)
                            {
                                bodyData.RatioWithoutVAT = Convert.ToDecimal(subEle.Attribute("RatioWithoutVAT").Value);
                            }
                            if (subEle.Attribute("CurrencyId") != null)
                            {
                                bodyData.Currency = lh.GetMasterDataFromDataBaseUsingMstId(subEle.Attribute("CurrencyId").Value);
                            }
                            if (subEle.Attribute("ExchangeRate") != null)
                            {
                                bodyData.ExchangeRate = Convert.ToDecimal(subEle.Attribute("ExchangeRate").Value);
                            }
                        }
                    }

                    // ProductId, RNo and ContraAccountId are read unconditionally and must be
                    // present. Description is copied from the product fetched here, so it has to
                    // follow this assignment.
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ProductId").Value);
                    if (rowXElement.Attribute("CustomsDutyRate") != null)
                    {
                        // CustomsDutyRate is stored in MaxRate and CustomsDuty in NLC, as the code
                        // maps them.
                        bodyData.MaxRate = Convert.ToDecimal(rowXElement.Attribute("CustomsDutyRate").Value);
                    }

                    if (rowXElement.Attribute("CustomsDuty") != null)
                    {
                        bodyData.NLC = Convert.ToDecimal(rowXElement.Attribute("CustomsDuty").Value);
                    }
                    if (rowXElement.Attribute("UnitId") != null)
                    {
                        bodyData.Unit = lh.GetCommonMstData(rowXElement.Attribute("UnitId").Value);
                    }
                    bodyData.RNo = Convert.ToInt32(rowXElement.Attribute("RNo").Value);
                    bodyData.Description = bodyData.Product.Description;
                    if (rowXElement.Attribute("ExecutiveId") != null)
                    {
                        // The executive is set only for an id above 0. It is looked up in
                        // ExecutiveList, the first match is taken, and no match leaves Executive
                        // unchanged.
                        if (Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value) > 0)
                        {
                            List<CommonMstData> executiveDataList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                            if (executiveDataList != null && executiveDataList.Count > 0)
                            {
                                bodyData.Executive = executiveDataList[0];
                            }
                        }
                    }


                    bodyData.SalesAccount = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("ContraAccountId").Value);
                    // An account with Id 0 falls back to the header's sales account. This is why
                    // the Header section must already have been filled for the fallback to carry a
                    // real value.
                    if (bodyData.SalesAccount.Id == 0)
                    {
                        bodyData.SalesAccount = _headerData.SalesAccount;
                    }
                    bodyData.Qty = Convert.ToDecimal(rowXElement.Attribute("Qty").Value);
                    // QtyInBase multiplies the stored quantity by whatever CF the row holds at
                    // this point, after Product and Unit are assigned. For example, Qty 3 and CF
                    // 12 give QtyInBase 36.
                    bodyData.QtyInBase = bodyData.Qty * bodyData.CF;
                    if (editMode)
                    {
                        // In edit mode the pending quantity is chosen from two values. When
                        // EnableRMA is on and the bvh check on IsSerialNoProduct passes, the raw
                        // Qty is used; otherwise QtyInBase is used. With Qty 2 and CF 6, that
                        // gives 2 in the first case and 12 in the second.
                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(bodyData.IsSerialNoProduct))
                        {
                            bodyData.PendingRaisedQty = bodyData.Qty;
                        }
                        else
                        {
                            bodyData.PendingRaisedQty = bodyData.QtyInBase;
                        }
                    }
                    if (rowXElement.Attribute("MRP") != null)
                    {
                        bodyData.MRP = Convert.ToDecimal(rowXElement.Attribute("MRP").Value);
                    }
                    if (rowXElement.Attribute("BEDRate") != null)
                    {
                        // BEDRate is stored in MinRate.
                        bodyData.MinRate = Convert.ToDecimal(rowXElement.Attribute("BEDRate").Value);
                    }

                    if (rowXElement.Attribute("Date1") != null)
                    {
                        // ExpiryDateString is read from ExpiryDateAsddMMyyyy only after ExpiryDate
                        // has been set, so the two lines must keep this order.
                        bodyData.ExpiryDate = Convert.ToDateTime(rowXElement.Attribute("Date1").Value);
                        bodyData.ExpiryDateString = bodyData.ExpiryDateAsddMMyyyy;
                    }
                    // Rate, Gross, DiscRate, Disc and GrossMinusDisc are required and are taken as
                    // stored, not recomputed.
                    bodyData.Rate = Convert.ToDecimal(rowXElement.Attribute("Rate").Value);
                    bodyData.Gross = Convert.ToDecimal(rowXElement.Attribute("Gross").Value);
                    bodyData.DiscRate = Convert.ToDecimal(rowXElement.Attribute("DiscRate").Value);
                    bodyData.Disc = Convert.ToDecimal(rowXElement.Attribute("Disc").Value);
                    bodyData.GrossMinusDisc = Convert.ToDecimal(rowXElement.Attribute("GrossMinusDisc").Value);

                    // Each tax rate is assigned only when it is above 0. A stored zero or negative
                    // value leaves the rate at whatever the new row object already holds.
                    if (rowXElement.Attribute("VATRate") != null)
                    {
                        if (Convert.ToDecimal(rowXElement.Attribute("VATRate").Value) > 0)
                        {
                            bodyData.VATRate = Convert.ToDecimal(rowXElement.Attribute("VATRate").Value);
                        }
                    }

                    if (rowXElement.Attribute("CSTRate") != null)
                    {
                        if (Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value) > 0)
                        {
                            bodyData.CSTRate = Convert.ToDecimal(rowXElement.Attribute("CSTRate").Value);
                        }
                    }

                    if (rowXElement.Attribute("ServiceTaxRate") != null)
                    {
                        if (Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value) > 0)
                        {
                            bodyData.STRate = Convert.ToDecimal(rowXElement.Attribute("ServiceTaxRate").Value);
                        }
                    }
                    // SHEdCessRate is read into CessRate only when EnableGhanaTaxCalculations is
                    // on, and only when the value is above 0. The EdCessRate step further down can
                    // overwrite it.
                    if (TalleTor.Constants.LoginUserOptions.EnableGhanaTaxCalculations)
                    {
                        if (rowXElement.Attribute("SHEdCessRate") != null)
                        {
                            if (Convert.ToDecimal(rowXElement.Attribute("SHEdCessRate").Value) > 0)
                            {
                                bodyData.CessRate = Convert.ToDecimal(rowXElement.Attribute("SHEdCessRate").Value);
                            }
                        }
                    }
                    



                    // The AddlDuty total is spread per unit, and the Qty > 0 guard avoids a
                    // decimal DivideByZeroException. For example, AddlDuty 30 with Qty 4 gives
                    // 7.5. For a zero or negative Qty, BillDiscAfterNetPerQty is not set.
                    if (bodyData.Qty > 0)
                    {
                        if (rowXElement.Attribute("AddlDuty") != null)
                            bodyData.BillDiscAfterNetPerQty = Convert.ToDecimal(rowXElement.Attribute("AddlDuty").Value) / bodyData.Qty;
                    }

                    if (rowXElement.Attribute("LineInfo") != null)
                    {
                        bodyData.LineInfo = Convert.ToString(rowXElement.Attribute("LineInfo").Value);
                    }
                    if (rowXElement.Attribute("Narration1") != null)
                    {
                        bodyData.Narration1 = Convert.ToString(rowXElement.Attribute("Narration1").Value);
                    }
                    // Narration3 goes to ConsignmentNo and Narration2 to PartNo2. Narration1,
                    // Narration4 and Narration5 keep their own names.
                    if (rowXElement.Attribute("Narration3") != null)
                    {
                        bodyData.ConsignmentNo = Convert.ToString(rowXElement.Attribute("Narration3").Value);
                    }
                    if (rowXElement.Attribute("Narration2") != null)
                    {
                        bodyData.PartNo2 = Convert.ToString(rowXElement.Attribute("Narration2").Value);
                    }
                    if (rowXElement.Attribute("Narration4") != null)
                    {
                        bodyData.Narration4 = rowXElement.Attribute("Narration4").Value;
                    }
                    if (rowXElement.Attribute("Narration5") != null)
                    {
                        bodyData.Narration5 = rowXElement.Attribute("Narration5").Value;
                    }
                    // ColorId, AreaId, SizeId, BeatId and RouteId are read without null checks and
                    // are required on every product row.
                    bodyData.Color = lh.GetCommonMstData(rowXElement.Attribute("ColorId").Value);
                    bodyData.Brand = lh.GetCommonMstData(rowXElement.Attribute("AreaId").Value); //For Brand If Enable
                    bodyData.Size = lh.GetCommonMstData(rowXElement.Attribute("SizeId").Value);
                    bodyData.Category = lh.GetCommonMstData(rowXElement.Attribute("BeatId").Value); //For Category
                    bodyData.SubCategory = lh.GetCommonMstData(rowXElement.Attribute("RouteId").Value); //For SubCategory
                    if (rowXElement.Attribute("TypeId") != null)
                        bodyData.Type = lh.GetCommonMstData(rowXElement.Attribute("TypeId").Value); //For Type
                    if (rowXElement.Attribute("SubTypeId") != null)
                        bodyData.SubType = lh.GetCommonMstData(rowXElement.Attribute("SubTypeId").Value); //For SubType
                    if (rowXElement.Attribute("StyleId") != null)
                        bodyData.Style = lh.GetCommonMstData(rowXElement.Attribute("StyleId").Value); //For Style
                    if (rowXElement.Attribute("VariantId") != null)
                        bodyData.Variant = lh.GetCommonMstData(rowXElement.Attribute("VariantId").Value); //For Variant

                    // These run after the ProductsBarcodesData step, so HoldPRate and HoldSRate,
                    // when present, overwrite the PRate and SalesRate taken from there.
                    if (rowXElement.Attribute("HoldPRate") != null) bodyData.PRate = Convert.ToDecimal(rowXElement.Attribute("HoldPRate").Value);
                    if (rowXElement.Attribute("HoldSRate") != null) bodyData.SalesRate = Convert.ToDecimal(rowXElement.Attribute("HoldSRate").Value);
                    if (rowXElement.Attribute("MarginRate") != null) bodyData.MarginPercentage = Convert.ToDecimal(rowXElement.Attribute("MarginRate").Value);
                    if (rowXElement.Attribute("SDiscRate") != null) bodyData.SaleDiscPercentage = Convert.ToDecimal(rowXElement.Attribute("SDiscRate").Value);

                    // The same PendingId value is stored both as PendingId and as AgainstRNo.
                    if (rowXElement.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);

                        //for holded items
                        bodyData.AgainstRNo = Convert.ToInt64(rowXElement.Attribute("PendingId").Value);
                    }


                    if (rowXElement.Attribute("EdCessRate") != null)
                    {
                        // Where EdCessRate lands depends on the row's taxTypeId. For Forward or
                        // ReverseCharge it goes to CessRate, replacing any value set from
                        // SHEdCessRate above; for any other type it goes to EdCessRate.
                        if (bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.Forward)) || bodyData.taxTypeId.Equals(Convert.ToInt32(TaxType.ReverseCharge)))
                            bodyData.CessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                        else
                            bodyData.EdCessRate = Convert.ToDecimal(rowXElement.Attribute("EdCessRate").Value);
                    }

                    // Barcode takes the same LineInfo text as LineInfo above. This read has no
                    // null check, so LineInfo must be present on every row.
                    bodyData.Barcode = rowXElement.Attribute("LineInfo").Value;

                    if (rowXElement.Attribute("RackId") != null) bodyData.Rack = lh.GetCommonMstData(rowXElement.Attribute("RackId").Value);
                    if (rowXElement.Attribute("StyleNo") != null) bodyData.StyleNo = rowXElement.Attribute("StyleNo").Value;
                    if (rowXElement.Attribute("UPLUG") != null) bodyData.UPLUG = Convert.ToInt32(rowXElement.Attribute("UPLUG").Value);
                    // DepartmentId is parsed as an integer and turned into FreeQtyGiven. "0" gives
                    // false and any other integer, such as "1" or "2", gives true; non-integer
                    // text throws FormatException.
                    if (rowXElement.Attribute("DepartmentId") != null) bodyData.FreeQtyGiven = Convert.ToBoolean(Convert.ToInt32(rowXElement.Attribute("DepartmentId").Value));
                    // ByProduct is fetched only for a WarehouseId above 0.
                    if (rowXElement.Attribute("WarehouseId") != null)
                        if (Convert.ToInt64(rowXElement.Attribute("WarehouseId").Value) > 0)
                            bodyData.ByProduct = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("WarehouseId").Value);
                    bodyData.isSchemeApply = true;
                    _bodyDataSource.Add(bodyData);

                }

                #endregion
            }
        }
        #endregion

        #region to fill the collection part
        /// <summary>
        /// to fill the collection part
        /// </summary>
        /// <param name="headerXEle"></param>
        void CollectionValuesFillingProcessForPOS(XElement headerXEle)
        {
            // Every child of Collection is applied, and each one overwrites the same header and
            // summary fields.
            foreach (XElement headXEle in headerXEle.Elements())
            {
                // The cash and card accounts are fetched by id and passed with their own lists to
                // ValidateWithGivenIdAndList. The loyalty account is stored as fetched, without
                // any list.
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("CashAccountId").Value), CashAccountList);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("CardAccountId").Value), CardAccountList);

                _headerData.LoyalityAccount = lh.GetMasterDataFromDataBaseUsingMstId(headXEle.Attribute("LoyalityAccId").Value);

                // RedimValue, Roundoff, AfterRoundoff, BillValue, Customer, MobileNo, Email, DOB,
                // Card, Cash and Refund are all read without null checks and are required.
                _summaryData.RedimValue = Convert.ToDecimal(headXEle.Attribute("RedimValue").Value);
                

                // The credit voucher, exchange and coupon fields are optional. When absent they
                // keep the values they had before this section.
                if (headXEle.Attribute("CreditVoucherAmount") != null)
                {
                    _summaryData.CreditVoucherAmount = Convert.ToDecimal(headXEle.Attribute("CreditVoucherAmount").Value);
                }
                if (headXEle.Attribute("ExchangeAmount") != null)
                {
                    _summaryData.ExchangeAmount = Convert.ToDecimal(headXEle.Attribute("ExchangeAmount").Value);
                }

                _summaryData.Roundoff = Convert.ToDecimal(headXEle.Attribute("Roundoff").Value);
                _summaryData.AfterRoundoff = Convert.ToDecimal(headXEle.Attribute("AfterRoundoff").Value);
                _summaryData.BillValue = Convert.ToDecimal(headXEle.Attribute("BillValue").Value);

                _headerData.Customer = headXEle.Attribute("Customer").Value;
                _headerData.MobileNo = headXEle.Attribute("MobileNo").Value;

                // This overwrites Email, which the header filler may have set from Driver, because
                // sections run in XML order.
                _headerData.Email = headXEle.Attribute("Email").Value;
                // DOB is parsed with the current culture, so the stored date text must match it.
                _headerData.DOB = Convert.ToDateTime(headXEle.Attribute("DOB").Value);

                if (headXEle.Attribute("CouponAccId") != null)
                {
                    _headerData.CouponAccount = lh.GetCommonMstDataByGivenList(headXEle.Attribute("CouponAccId").Value, CouponsAccountList);
                }

                if (headXEle.Attribute("CouponsAmount") != null)
                {
                    _summaryData.CouponsAmount = Convert.ToDecimal(headXEle.Attribute("CouponsAmount").Value);
                }
                _summaryData.Card = Convert.ToDecimal(headXEle.Attribute("Card").Value);
                _summaryData.Cash = Convert.ToDecimal(headXEle.Attribute("Cash").Value);
                _summaryData.Refund = Convert.ToDecimal(headXEle.Attribute("Refund").Value);
            }
        }
        #endregion

        #region to fill the charges and deductions grid rows
        /// <summary>
        /// to fill the charges and deductions grid rows
        /// </summary>
        /// <param name="headerXEle"></param>
        void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // The list is cleared so that a ChargesDeductions section replaces existing rows.
            _chargesDeductionDataSource.Clear();

            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each row is built from the header's current Date and TaxClass, so the Header
                    // section should be filled first. The 1 and "2" are passed exactly as given.
                    ChargesDeductionData chargesData = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2");

                    chargesData.Account = lh.GetMasterDataFromDataBaseUsingMstId(rowXElement.Attribute("AccountId").Value);
                    chargesData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    chargesData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);

                    // Unlike product rows, the executive here is looked up in
                    // LoginUserSession._LoginMstDataList. ExecutiveId is required, and the first
                    // match is taken.
                    List<CommonMstData> executiveDataList = LoginUserSession._LoginMstDataList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("ExecutiveId").Value))).ToList();
                    if (executiveDataList != null && executiveDataList.Count > 0)
                    {
                        chargesData.Executive = executiveDataList[0];
                    }

                    // AccountId, Charges, Deductions and LineInfo are required attributes on every
                    // charges row.
                    chargesData.LineInfo = rowXElement.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(chargesData);
                }
            }
            // One more row, built with the same constructor arguments and no account or amounts,
            // is always appended after the loop. Three stored rows therefore give four entries,
            // and an empty section gives one.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }
        #endregion

        #region to fill the charges and deductions collections
        /// <summary>
        /// to fill the charges and deductions collections
        /// </summary>
        /// <param name="headerXEle"></param>
        void ChargesDeductionsCollectionFillingProcess(XElement headerXEle)
        {
            // Only SummaryData children are read, and each one overwrites the same summary fields.
            foreach (XElement rowXElement in headerXEle.Elements())
            {
                if (rowXElement.Name.ToString() == "SummaryData")
                {
                    // Charges and Deductions are required here. BillDiscRate is optional and keeps
                    // its previous value when absent.
                    _summaryData.Charges = Convert.ToDecimal(rowXElement.Attribute("Charges").Value);
                    _summaryData.Deductions = Convert.ToDecimal(rowXElement.Attribute("Deductions").Value);
                    if (rowXElement.Attribute("BillDiscRate") != null)
                    {
                        _summaryData.BillDiscRate = Convert.ToDecimal(rowXElement.Attribute("BillDiscRate").Value);
                    }
                    // The round-off type is found in roundoffTypeList by the id in the required
                    // RoundoffTypeId attribute. The first match is used, and with no match
                    // RoundoffType is left unchanged.
                    List<MstType> mstType = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(rowXElement.Attribute("RoundoffTypeId").Value))).ToList();
                    if( mstType != null && mstType.Count > 0)
                    {
                        _summaryData.RoundoffType = mstType[0];
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
