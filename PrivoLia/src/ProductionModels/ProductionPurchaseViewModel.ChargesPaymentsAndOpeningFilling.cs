/*
 * Loads a stored purchase or opening transaction, given as XML, into the view model's grids and
 * into its header and footer state. Each filler walks the direct children of the element it
 * receives and keeps only children with one expected name. It converts their attributes and writes
 * them into a shared collection or into _headerData or _footerData. The charges, other-costs and
 * payments fillers clear their collection first and end with one blank row. Several fillers read
 * header values (date, exchange rate, tax class, contra account, executive), so the header should
 * be filled before them, and the line-wise cost filler needs the body rows already loaded with RNo
 * values.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Windows;
using PrivoLia.TransactionsModel;
namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        #region Methods
        #region BodyFillingForPurchase
        /// <summary>
        ///  filling the value for the gridrow for Againest Purchase Quotation
        /// </summary>
        /// <param name="productsXEle"></param>
        /// <param name="clearingRequired"></param>
        /// <param name="pendingType"></param>
        public void BodyFillingValuesForAgainestPurchaseQuotation(XElement productsXEle, bool clearingRequired,
            PendingType pendingType)
        {
            // When clearingRequired is true the grid is emptied before loading. When it is false
            // the existing rows are kept and only the last one is removed, so the grid must hold
            // at least one row, and the new rows are appended after the kept ones.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            // Only direct children named ProductsData become rows; other children are skipped. An
            // element with no such children still reaches the call after the loop.
            foreach (XElement xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    ProductioPurchaseBodyData bodyData = new ProductioPurchaseBodyData(this);

                    // ProductId, UnitId and CF are read without a presence check, so each
                    // ProductsData element must carry them or the attribute access fails. The
                    // other attributes are optional and leave the row's defaults when absent.
                    bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);

                    if (xEle.Attribute("RNo") != null)
                    {
                        bodyData.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);
                    }

                    // The contra account is looked up by id, then passed through
                    // ValidateWithGivenIdAndList against ContraAccountList before it is stored on
                    // the row.
                    if (xEle.Attribute("ContraAccountId") != null)
                    {
                        CommonMstData cMstData = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                        bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(cMstData, ContraAccountList);
                    }

                    // If the account held by the row has Id 0 at this point, whether from the
                    // lookup or left as the row's default, the header's contra account is used
                    // instead.
                    if (bodyData.ContraAccount.Id == 0)
                    {
                        bodyData.ContraAccount = _headerData.ContraAccount;
                    }

                    bodyData.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);

                    if (xEle.Attribute("Narration1") != null)
                    {
                        bodyData.Thickness = xEle.Attribute("Narration1").Value;
                    }

                    if (xEle.Attribute("Narration2") != null)
                    {
                        bodyData.Width = xEle.Attribute("Narration2").Value;
                    }

                    if (xEle.Attribute("Date1") != null)
                    {
                        bodyData.DeliveryDate = Convert.ToDateTime(xEle.Attribute("Date1").Value);
                    }

                    // party delivery date

                    if (xEle.Attribute("Date3") != null)
                    {
                        bodyData.PartyDeliveryDate = Convert.ToDateTime(xEle.Attribute("Date3").Value);

                    }

                    //Pending Fields Are filling here.

                    bodyData.PendingTypeId = Convert.ToInt32(pendingType);

                    // PendingVNo and PendingVNoDate are stored as the row's EnquiryNo and
                    // EnquiryDate.
                    if (xEle.Attribute("PendingVNo") != null)
                    {
                        bodyData.EnquiryNo = xEle.Attribute("PendingVNo").Value;
                    }

                    if (xEle.Attribute("PendingVNoDate") != null)
                    {
                        bodyData.EnquiryDate = Convert.ToDateTime(xEle.Attribute("PendingVNoDate").Value);
                    }

                    if (xEle.Attribute("PendingQty") != null)
                    {
                        bodyData.PendingQty = Convert.ToDecimal(xEle.Attribute("PendingQty").Value);
                    }
                    if (xEle.Attribute("PendingBalanceQty") != null)
                    {
                        bodyData.PendingBalanceQty = Convert.ToDecimal(xEle.Attribute("PendingBalanceQty").Value);
                    }

                    if (xEle.Attribute("PendingId") != null)
                    {
                        bodyData.PendingId = Convert.ToInt64(xEle.Attribute("PendingId").Value);
                    }

                    bodyData.CF = Convert.ToDecimal(xEle.Attribute("CF").Value);

                    // A positive balance on the quotation takes priority. For example, PendingQty
                    // 100 with PendingBalanceQty 40 loads 40 as Qty, ignoring the saved Qty.
                    // QtyInBase is that quantity with the CF factor applied.
                    if (bodyData.PendingBalanceQty > 0)
                    {
                        bodyData.Qty = bodyData.PendingBalanceQty;
                        bodyData.QtyInBase = bodyData.PendingBalanceQty * bodyData.CF;
                    }
                    else
                    {
                        // When the pending balance is zero or less, both quantities come straight
                        // from the element. Qty and QtyInBase are then required, and QtyInBase is
                        // not recomputed from CF.
                        bodyData.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                        bodyData.QtyInBase = Convert.ToDecimal(xEle.Attribute("QtyInBase").Value);

                    }
                    // Pending Field are Filled here.

                    if (xEle.Attribute("MRP") != null)
                    {
                        bodyData.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                    }

                    // Without a Rate attribute the row keeps its default rate, and that rate feeds
                    // the gross below.
                    if (xEle.Attribute("Rate") != null)
                    {
                        bodyData.Rate = Convert.ToDecimal(xEle.Attribute("Rate").Value);
                    }

                    // Gross uses the quantity chosen above, and GrossInCC converts it with the
                    // header's exchange rate: Qty 40 at Rate 12.5 gives Gross 500, and with
                    // ExchangeRate 2 GrossInCC is 1000.
                    bodyData.Gross = bodyData.Qty * bodyData.Rate;
                    bodyData.GrossInCC = bodyData.Gross * _headerData.ExchangeRate;

                    if (xEle.Attribute("ExecutiveId") != null)
                    {
                        bodyData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    }

                    // This is the same fallback as for the contra account: an executive with Id 0,
                    // from the lookup or left as the default, is replaced by the header's
                    // executive.
                    if (bodyData.Executive.Id == 0)
                    {
                        bodyData.Executive = _headerData.Executive;
                    }

                    if (xEle.Attribute("LineInfo") != null)
                    {
                        bodyData.LineInfo = xEle.Attribute("LineInfo").Value;
                    }
                    // Rows are added in document order, so the grid follows the order of the
                    // ProductsData elements.
                    _bodyDataSource.Add(bodyData);
                }
            }
            // This is called once after the loop, so it runs even when no rows were added.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion
        #region Taxable and OtherAccounts Filling

        /// <summary>
        /// Rebuilds the charges and deductions grid from every ChargesDeductionsData child and
        /// discards earlier entries. AccountId, PreVAT, Charges, Deductions, ExecutiveId and
        /// LineInfo are required. The tax attributes are optional and leave the constructor's
        /// defaults when absent.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _taxableChargesDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each entry is built from the header's date, exchange rate and tax class, so
                    // those must be set before this runs.
                    TaxableChargesData taxableChargesData = new TaxableChargesData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");

                    taxableChargesData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    taxableChargesData.PreVAT = Convert.ToInt32(dataXele.Attribute("PreVAT").Value);
                    taxableChargesData.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    taxableChargesData.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);

                    if (dataXele.Attribute("Abeitment") != null)
                        taxableChargesData.Abeitment = Convert.ToInt32(dataXele.Attribute("Abeitment").Value);

                    if (dataXele.Attribute("ServiceTax") != null)
                        taxableChargesData.ST = Convert.ToDecimal(dataXele.Attribute("ServiceTax").Value);


                    if (dataXele.Attribute("EdCess") != null)
                        taxableChargesData.EdCess = Convert.ToDecimal(dataXele.Attribute("EdCess").Value);


                    if (dataXele.Attribute("SHEdCess") != null)
                        taxableChargesData.SHEdCess = Convert.ToDecimal(dataXele.Attribute("SHEdCess").Value);

                    if (dataXele.Attribute("VAT") != null)
                        taxableChargesData.VAT = Convert.ToDecimal(dataXele.Attribute("VAT").Value);

                    if (dataXele.Attribute("CST") != null)
                        taxableChargesData.CST = Convert.ToDecimal(dataXele.Attribute("CST").Value);

                    // The executive is matched by id against ExecutiveList rather than fetched
                    // from the database. With no match the entry keeps the executive it was
                    // constructed with; with several matches the first one wins.
                    List<CommonMstData> executiveList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();

                    if (executiveList != null && executiveList.Count > 0)
                    {
                        taxableChargesData.Executive = executiveList[0];
                    }

                    taxableChargesData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _taxableChargesDataSource.Add(taxableChargesData);

                }
            }
            // One empty entry, built from the same header values, is left at the end of the grid.
            _taxableChargesDataSource.Add(new TaxableChargesData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1"));
        }

        #endregion
        #region OtherCosts

        /// <summary>
        /// Rebuilds the other-costs grid with one entry per OtherCostsData child. AccountId,
        /// Amount, ExecutiveId and LineInfo must all be present.
        /// </summary>
        private void OtherCostsFillingValues(XElement headerXEle)
        {
            _otherCostsDataSource.Clear();
            foreach (XElement dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "OtherCostsData")
                {
                    OtherCostsData otherCostsData = new OtherCostsData();

                    otherCostsData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);

                    otherCostsData.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);


                    // The executive is resolved as in the charges filler: the first ExecutiveList
                    // entry with the same id, otherwise the default from the constructor.
                    List<CommonMstData> executiveList = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();

                    if (executiveList != null && executiveList.Count > 0)
                    {
                        otherCostsData.Executive = executiveList[0];
                    }

                    otherCostsData.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _otherCostsDataSource.Add(otherCostsData);
                }
            }
            // As with charges, one blank entry is appended after the loaded ones.
            _otherCostsDataSource.Add(new OtherCostsData());
        }




        #endregion
        #region ExtraBodyFill

        /// <summary>
        /// Sets footer fields from SummaryData children without resetting the footer first, so
        /// fields whose attributes are absent keep their earlier values. With several SummaryData
        /// elements, the last one wins for each attribute it carries.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    // RoundoffTypeId is required. It is matched against roundoffTypeList, and an
                    // id with no match leaves the footer's current round-off type in place.
                    List<MstType> roundoffTypeDataList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();

                    if (roundoffTypeDataList != null && roundoffTypeDataList.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffTypeDataList[0];
                    }

                    if (dataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    }

                    if (dataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    }
                    if (dataXEle.Attribute("TDS") != null)
                    {
                        _footerData.TDSAmounttoDeduct = Convert.ToDecimal(dataXEle.Attribute("TDS").Value);
                    }
                }
            }

        }
        #endregion
        #region PaymentDetailsFilling

        /// <summary>
        /// Rebuilds the payments grid with one row per AccountsData child, each constructed with
        /// the header's exchange rate. Every attribute read in the loop is required.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();

            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Name.ToString() == "AccountsData")
                {

                    PaymentsData paymentsData = new PaymentsData(_headerData.ExchangeRate);
                    // The account comes from ContraAccountId, looked up directly without the list
                    // validation that body rows receive.
                    paymentsData.Account = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                    paymentsData.Amount = Convert.ToDecimal(xEle.Attribute("Amount").Value);
                    paymentsData.InstrumentType = xEle.Attribute("InstrumentType").Value;
                    paymentsData.InstrumentNo = xEle.Attribute("InstrumentNo").Value;
                    paymentsData.InstrumentDate = Convert.ToDateTime(xEle.Attribute("InstrumentDate").Value);
                    paymentsData.InstrumentDetails = xEle.Attribute("InstrumentDetails").Value;
                    paymentsData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    paymentsData.LineInfo = xEle.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(paymentsData);
                }
            }

            // A blank row built with the current exchange rate closes the grid, as in the other
            // grids.
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));

        }

        /// <summary>
        /// Reads the same AccountsData elements as the payments filler but copies the instrument
        /// fields onto the header. Each element overwrites the previous one, so the last one's
        /// values remain; with no AccountsData the header is left unchanged.
        /// </summary>
        private void HeaderBankDataFillingProcess(XElement headerXEle)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Name.ToString() == "AccountsData")
                {
                    _headerData.InstrumentType = xEle.Attribute("InstrumentType").Value;
                    _headerData.InstrumentNo = xEle.Attribute("InstrumentNo").Value;
                    _headerData.InstrumentDate = Convert.ToDateTime(xEle.Attribute("InstrumentDate").Value);
                    _headerData.InstrumentDetails = xEle.Attribute("InstrumentDetails").Value;
                }
            }
        }
        #endregion
        #region BillsAdjustmentFilling

        /// <summary>
        /// Appends one adjustment per child named exactly BillsAdjusmentData. The collection is not
        /// cleared here, so rows already in it stay in front of the new ones.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {

            foreach (XElement xEle in billsAdjustmentsXEle.Elements())
            {
                if (xEle.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel.
                    BillsAdjustmentsData billsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    billsData.PendingId = Convert.ToInt64(xEle.Attribute("PendingId").Value);
                    // Date, VoucherNo, RefBillDate and RefBillNo are kept as the raw attribute
                    // strings, while ids and amounts are converted. RefBillDate and RefBillNo are
                    // the only optional attributes.
                    billsData.Date = xEle.Attribute("Date").Value;
                    billsData.VoucherNo = xEle.Attribute("VoucherNo").Value;
                    billsData.AgainstTransId = Convert.ToInt64(xEle.Attribute("AgainstTransId").Value);
                    if (xEle.Attribute("RefBillDate") != null) billsData.RefBillDate = xEle.Attribute("RefBillDate").Value;
                    if (xEle.Attribute("RefBillNo") != null) billsData.RefBillNo = xEle.Attribute("RefBillNo").Value;

                    billsData.PendingRaised = Convert.ToDecimal(xEle.Attribute("PendingRaised").Value);
                    billsData.Balance = Convert.ToDecimal(xEle.Attribute("Balance").Value);
                    // The AmountAdjust attribute becomes the row's Adjustments value.
                    billsData.Adjustments = Convert.ToDecimal(xEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(billsData);
                }
            }


        }
        #endregion

        /// <summary>
        /// Copies per-line cost figures from LineWiseOtherCostsData children onto the discount
        /// fields of the matching body rows.
        /// </summary>
        private void LinesWiseOtherCostsFillingValuesForAdditoinalDisc(XElement headerXEle)
        {
            int rNo = 0;
            foreach (XElement dataXele in headerXEle.Elements())
            {
                // rNo counts every child element, not only the matching ones, so a cost element
                // pairs with the body row whose RNo equals its 1-based position among all
                // children. For example, with children [SummaryData, LineWiseOtherCostsData,
                // LineWiseOtherCostsData] the two cost elements go to rows 2 and 3.
                rNo += 1;
                if (dataXele.Name.ToString() == "LineWiseOtherCostsData")
                {
                    // Only the first body row with that RNo is updated; if no row has it, the
                    // element is skipped.
                    List<ProductioPurchaseBodyData> bodyDataList = _bodyDataSource.Where(x => x.RNo.Equals(rNo)).ToList();

                    if (bodyDataList != null && bodyDataList.Count() > 0)
                    {
                        // Attributes map to row fields in the order listed, from AlcTaxes to
                        // QtyDisc through LCPerUnitInCC to OtherDisc. An absent attribute leaves
                        // its field untouched.
                        if (dataXele.Attribute("AlcTaxes") != null)
                            bodyDataList[0].QtyDisc = Convert.ToDecimal(dataXele.Attribute("AlcTaxes").Value);

                        if (dataXele.Attribute("AlcTaxesInCC") != null)
                            bodyDataList[0].MouQtrlyDisc = Convert.ToDecimal(dataXele.Attribute("AlcTaxesInCC").Value);

                        if (dataXele.Attribute("AlcCharges") != null)
                            bodyDataList[0].MouYearlyDisc = Convert.ToDecimal(dataXele.Attribute("AlcCharges").Value);

                        if (dataXele.Attribute("AlcChargesInCC") != null)
                            bodyDataList[0].ULBDisc = Convert.ToDecimal(dataXele.Attribute("AlcChargesInCC").Value);

                        if (dataXele.Attribute("AlcDeduction") != null)
                            bodyDataList[0].RegionalDisc = Convert.ToDecimal(dataXele.Attribute("AlcDeduction").Value);

                        if (dataXele.Attribute("AlcDeductionInCC") != null)
                            bodyDataList[0].SpecialDisc = Convert.ToDecimal(dataXele.Attribute("AlcDeductionInCC").Value);

                        if (dataXele.Attribute("AlcOtherCost") != null)
                            bodyDataList[0].MonthlyDisc = Convert.ToDecimal(dataXele.Attribute("AlcOtherCost").Value);

                        if (dataXele.Attribute("AlcOtherCostInCC") != null)
                            bodyDataList[0].QuaterlyDisc = Convert.ToDecimal(dataXele.Attribute("AlcOtherCostInCC").Value);

                        if (dataXele.Attribute("TotalValue") != null)
                            bodyDataList[0].YearlyDisc = Convert.ToDecimal(dataXele.Attribute("TotalValue").Value);

                        if (dataXele.Attribute("TotalValueInCC") != null)
                            bodyDataList[0].LoyaltyBonus = Convert.ToDecimal(dataXele.Attribute("TotalValueInCC").Value);

                        if (dataXele.Attribute("LCPerUnit") != null)
                            bodyDataList[0].AddTradeDisc = Convert.ToDecimal(dataXele.Attribute("LCPerUnit").Value);

                        if (dataXele.Attribute("LCPerUnitInCC") != null)
                            bodyDataList[0].OtherDisc = Convert.ToDecimal(dataXele.Attribute("LCPerUnitInCC").Value);
                    }
                }
            }
        }

        #endregion


        #region Edit Data Filling Methodss


        /// <summary>
        /// Fills all the Received values for the Edited voucher
        ///  for Opening
        /// </summary>
        /// <param name="editedDataXEle"></param>
        /// <param name="requiredClear"></param>
        /// <param name="editMode"></param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForOpening(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
                // Passes the same arguments on. With requiredClear false nothing is loaded, since
                // the worker acts on its elements only when the flag is true.
                FillingValuesForServerForOpening(editedDataXEle, requiredClear, editMode);
        }


        #region FillingValuesForServerForOpening


        /// <summary>
        /// Expects root &gt; wrapper &gt; Header/Collection and walks each child of the root, then
        /// that child's children. Elements with other names are ignored, and with requiredClear
        /// false neither section is read.
        /// </summary>
        private void FillingValuesForServerForOpening(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement element in xEle.Elements())
                {
                    if (element.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            // Header and Collection are handled in document order, so the header
                            // is filled first only if it comes first in the XML.
                            HeaderFillingValuesForOpening(element,editMode);
                        }

                    }
                    else if (element.Name.ToString() == "Collection")
                    {
                        if (requiredClear)
                        {
                            CollectionFillingValues(element);
                        }

                    }
                }
            }





        }

        #endregion


        /// <summary>
        /// Every child of the Header element is treated as one header record; with several, each
        /// overwrites _headerData and the last one wins.
        /// </summary>
        private void HeaderFillingValuesForOpening(XElement headerXEle,bool editMode)
        {
            foreach (XElement element in headerXEle.Elements())
            {
                // In edit mode the stored TransId and Date are kept. Otherwise the id is reset to
                // 0 and the date to the current time, which detaches the screen from the stored
                // TransId.
                if (editMode)
                {
                    _transId = Convert.ToInt64(element.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(element.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch id is looked up and validated against BranchList. BEDAccountId is
                // handled the same way against PartyList and stored as DiffermentAccount.
                if (element.Attribute("BranchId") != null)
                {
                    CommonMstData tempData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("BranchId").Value);
                   
                        _headerData.Branch = lh.ValidateWithGivenIdAndList(tempData, BranchList);
                    
                }

                if (element.Attribute("BEDAccountId") != null)
                {
                    CommonMstData tempData = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("BEDAccountId").Value);
                 

                        _headerData.DiffermentAccount = lh.ValidateWithGivenIdAndList(tempData, PartyList);
                    
                }

                // From here on, ExecutiveId, TaxClassId, VoucherTypeId, RefBillNo, RefBillDate,
                // CurrencyId, ExchangeRateTypeId, ExchangeRate and Remarks are required, while
                // Broker, Waybill, Vehicle and Driver are optional.
                _headerData.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                _headerData.TaxClass = lh.GetCommonMstData(element.Attribute("TaxClassId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(element.Attribute("VoucherTypeId").Value);
                _headerData.RefBillNo = element.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(element.Attribute("RefBillDate").Value);
                if (element.Attribute("Broker") != null)
                {
                    _headerData.Broker = element.Attribute("Broker").Value;
                }
                if (element.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = element.Attribute("Waybill").Value;
                }
                if (element.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = element.Attribute("Vehicle").Value;
                }
                if (element.Attribute("Driver") != null)
                {
                    _headerData.Driver = element.Attribute("Driver").Value;
                }
                _headerData.Currency= lh.GetCommonMstData(element.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType= lh.GetCommonMstData(element.Attribute("ExchangeRateTypeId").Value);
                // The charges, payments and body fillers read this exchange rate when they run
                // afterwards.
                _headerData.ExchangeRate = Convert.ToDecimal(element.Attribute("ExchangeRate").Value);

                _headerData.Remarks = element.Attribute("Remarks").Value;
            }

        }

        /// <summary>
        /// Maps each child's optional Cash, Card, Roundoff and AfterRoundoff attributes onto the
        /// header's BED, EdCess, SHEdCess and AddlDuty, in that order. Absent attributes leave
        /// their fields as they were, and a later child overwrites an earlier one.
        /// </summary>
        private void CollectionFillingValues(XElement headerXEle)
        {
            foreach (XElement element in headerXEle.Elements())
            {
                if (element.Attribute("Cash") != null)
                {
                    _headerData.BED = Convert.ToDecimal(element.Attribute("Cash").Value);
                }
                if (element.Attribute("Card") != null)
                {
                    _headerData.EdCess = Convert.ToDecimal(element.Attribute("Card").Value);
                }
                if (element.Attribute("Roundoff") != null)
                {
                    _headerData.SHEdCess = Convert.ToDecimal(element.Attribute("Roundoff").Value);
                }
                if (element.Attribute("AfterRoundoff") != null)
                {
                    _headerData.AddlDuty = Convert.ToDecimal(element.Attribute("AfterRoundoff").Value);

                }
            }
        }
        #endregion

        /// <summary>
        /// Recomputes the two footer totals over every body row, including any blank row. For
        /// example, rows with EDM 10, 15 and 0 give 25, and an empty grid gives 0.
        /// </summary>
        public void UpdateEDMFooterData()
        {
            _footerData.EDM = _bodyDataSource.Sum(x => x.EDM);
            _footerData.AVForED = _bodyDataSource.Sum(x => x.AVForED);

        }

        /// <summary>
        /// Fills the screen from a stored enquiry or quotation (root > wrapper > Header/Products):
        /// the header as in HeaderFillingValues, the rows as a pending enquiry or quotation is
        /// filled, then the footer totals.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement xEle in editedDataXEle.Elements())
            {
                foreach (XElement element in xEle.Elements())
                {
                    // The header is read only when requiredClear is set.
                    if (element.Name.ToString() == "Header" && requiredClear)
                        HeaderFillingValues(element, editMode);
                    else if (element.Name.ToString() == "Products")
                    {
                        // Products is loaded regardless of requiredClear, with PendingType.None.
                        // The flag is passed on to the body filler, and the footer totals are
                        // recomputed right after each Products element.
                        BodyFillingValuesForEnquriyAndQuotation(element, PendingType.None, requiredClear, false);
                        UpdateFooterData();
                    }
                }
            }
        }
    }
}
