/*
 * Loads a saved medicines-return voucher from XML into this view model's collections and footer,
 * and recomputes footer totals from those collections. FillingValuesForLoadSheet walks the
 * grandchildren of the given element, sends each section to its filler by element name, and then
 * calls the matching Update...Summary method. _footerData is shared by all of them. Summary sets
 * Charges, Deductions and Adjusted, and the charges and bills-adjustment summaries overwrite those
 * same fields, so the order of the sections in the XML decides which values remain.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        #region ********DataFilling********

        /// <summary>
        /// Reads only "SummaryData" children, and a later element overwrites an earlier one.
        /// Charges, Deductions and RoundoffTypeId must be present, because calling .Value on a
        /// missing attribute throws. The four optional attributes leave their footer fields
        /// unchanged when absent.
        /// </summary>
        public void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // RoundoffTypeId is parsed again for each list item. If no roundoff type has
                    // that Id, RoundoffType keeps its previous value.
                    var selRoundTypeList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (selRoundTypeList != null && selRoundTypeList.Count > 0)
                    {
                        _footerData.RoundoffType = selRoundTypeList[0];
                    }

                    if (dataXEle.Attribute("BillDiscRate") != null)
                        _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);

                    if (dataXEle.Attribute("BillDisc") != null)
                        _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);

                    if (dataXEle.Attribute("Adjusted") != null)
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);

                    if (dataXEle.Attribute("Roundoff") != null)
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);

                }
            }
        }

        public void PaymentsDataFillingProcess(XElement headerXEle)
        {
            // Clearing first makes a reload replace the payment rows instead of appending to them.
            _paymentsDataSource.Clear();

            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {

                    // Each row takes whatever ExchangeRate _headerData holds at this point, so a
                    // Header section that comes later does not update rows already built.
                    PaymentsData paymentsData = new PaymentsData(_headerData.ExchangeRate);

                    // The account and executive are looked up through lh by the id strings stored
                    // in the XML.
                    paymentsData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    paymentsData.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);
                    paymentsData.AmountInCC = Convert.ToDecimal(dataXEle.Attribute("AmountInCC").Value);
                    paymentsData.InstrumentType = dataXEle.Attribute("InstrumentType").Value;
                    paymentsData.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;
                    // Convert.ToDateTime parses with the current culture, so the stored date text
                    // must match that format.
                    paymentsData.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);
                    paymentsData.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;
                    paymentsData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    paymentsData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(paymentsData);

                }
            }
            // A blank PaymentsData is always appended after the loaded rows, so even an Accounts
            // section with no AccountsData ends with one row.
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }
        /// <summary>
        /// Unlike the payments filler, this does not clear the collection first, so repeated calls
        /// append rows. ClearBody is what empties it. Only children named "BillsAdjusmentData",
        /// spelled exactly so, are read.
        /// </summary>
        public void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement dataXEle in billsAdjustmentsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel instance.
                    BillsAdjustmentsData billsAdjustmentsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    billsAdjustmentsData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    billsAdjustmentsData.Date = dataXEle.Attribute("Date").Value;
                    billsAdjustmentsData.VoucherNo = dataXEle.Attribute("VoucherNo").Value;
                    billsAdjustmentsData.AgainstTransId = Convert.ToInt64(dataXEle.Attribute("AgainstTransId").Value);
                    // RefBillDate and RefBillNo are optional. Every other attribute read here is
                    // required.
                    if (dataXEle.Attribute("RefBillDate") != null) billsAdjustmentsData.RefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    if (dataXEle.Attribute("RefBillNo") != null) billsAdjustmentsData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    billsAdjustmentsData.PendingRaised = Convert.ToDecimal(dataXEle.Attribute("PendingRaised").Value);
                    billsAdjustmentsData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    // The XML attribute AmountAdjust feeds Adjustments, which
                    // UpdateBillsAdjustmentsSummary totals into _footerData.Adjusted.
                    billsAdjustmentsData.Adjustments = Convert.ToDecimal(dataXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(billsAdjustmentsData);
                }
            }
        }
        /// <summary>
        /// Links stored pending ids back to body rows for editing. A null element or one with no
        /// children does nothing.
        /// </summary>
        public void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement dataXEle in pendingsXEle.Elements())
                {

                    // A row matches when both its product id and its RNo equal the entry's values.
                    // For example, PendingItemId 42 with RNo 3 selects the row holding product 42
                    // at RNo 3. If several rows match, only the first gets the id.
                    var selItemList = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value)) && x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                    if (selItemList != null && selItemList.Count > 0)
                    {
                        selItemList[0].BodyPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    else
                    {
                        // An entry that matches no row is kept only when its PendingTypeId is TDS
                        // receivable or TDS payable, and it then becomes the footer's pending id.
                        // Other unmatched entries are ignored, and a later TDS entry overwrites an
                        // earlier one.
                        if (Convert.ToInt32((int)PendingType.TDSReceivablePending).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value))
                            || Convert.ToInt32((int)PendingType.TDSPayablePending).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)))
                            _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }


        /// <summary>
        /// The sections sit two levels below editedDataXEle. requiredClear decides whether the
        /// header is refilled and is also passed to the body filler. editMode is used only by
        /// HeaderFillingValues.
        /// </summary>
        public void FillingValuesForLoadSheet(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            #region ***DataAssigning***
            foreach (XElement tagXEle in editedDataXEle.Elements())
            {
                foreach (XElement dataXEle in tagXEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(dataXEle, editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        // PendingType.None is passed, so body rows are loaded without tying them
                        // to a pending type.
                        BodyFillingValuesEditedForLoadSheet(dataXEle, requiredClear, TalleTor.LandevelEnums.PendingType.None);
                        // Footer totals are recomputed immediately, so they reflect the rows just
                        // loaded.
                        UpdateFooterData();
                    }
                    else if (dataXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(dataXEle);
                        // This overwrites any Charges and Deductions set earlier by a Summary
                        // section. A Summary section that comes later overwrites them in turn.
                        UpdateChargedDeductionsSummary();
                    }
                    else if (dataXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(dataXEle);
                    }
                    else if (dataXEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(dataXEle);
                        UpdatePaymentsSummary();
                    }
                    else if (dataXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(dataXEle);
                        // This overwrites any Adjusted value set earlier from SummaryData.
                        UpdateBillsAdjustmentsSummary();
                    }
                    else if (dataXEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachments are cleared before filling, so a reload replaces them
                        // instead of adding to them.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(dataXEle);
                    }
                }
            }
            #endregion
        }

        #endregion

        #region ********HelperMethods********

        /// <summary>
        /// Leaves the body with exactly one fresh row and empties the bills-adjustment, charges and
        /// payments collections. Footer totals are not reset here.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            // The new row copies ContraAccount and Executive from _headerData, so the header
            // should be set before this call.
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _paymentsDataSource.Clear();
        }
        /// <summary>
        /// Creates a body row bound to this view model and pre-filled from the current header.
        /// Later changes to the header do not reach rows already added.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            var newRow = new HSPMedicinesReturnsNewBodyData(this);
            newRow.ContraAccount = this._headerData.ContraAccount;
            newRow.Executive = _headerData.Executive;
            this._bodyDataSource.Add(newRow);
        }

        /// <summary>
        /// Each footer total is the sum of one field over every body row, including any blank row.
        /// Every listed field is overwritten on each call, and an empty body gives zeros.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
            _footerData.CQty = _bodyDataSource.Sum(x => x.ConversionQty);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);

            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = _bodyDataSource.Sum(x => x.MRPMinusRate);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _footerData.MRPAmountMinusGross = _bodyDataSource.Sum(x => x.MRPAmountMinusGross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.InclDisc = _bodyDataSource.Sum(x => x.InclDisc);
            _footerData.AddlDiscBase = _bodyDataSource.Sum(x => x.AddlDiscBase);
            _footerData.InclAddlDiscBase = _bodyDataSource.Sum(x => x.InclAddlDiscBase);
            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _footerData.InclAddlDisc = _bodyDataSource.Sum(x => x.InclAddlDisc);
            _footerData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _footerData.InclTotalDisc = _bodyDataSource.Sum(x => x.InclTotalDisc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.AssValForVAT = _bodyDataSource.Sum(x => x.AssValForVAT);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            // This collects the per-row BillDisc into RowBillDiscSum, which is separate from the
            // footer BillDisc that SummaryFillingValues sets.
            _footerData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);

        }

        public void UpdatePaymentsSummary()
        {
            // Sums Amount, not AmountInCC, over every payment row, including the trailing blank
            // one.
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        public void UpdateChargedDeductionsSummary()
        {
            // The footer Charges come from each row's TotalCharges. Deductions are summed
            // directly.
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        public void UpdateBillsAdjustmentsSummary()
        {
            // The three bills-adjustment totals come from Adjustments, PendingRaised and Balance
            // in that order, and BAPendingBalalnce is used as it stands.
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }
        #endregion

    }
}
