/*
 * Loads a saved sales invoice from XML into the view model and keeps the footer totals in step
 * with the grid collections. The two entry points walk grandchild elements, choose a filling
 * method by element name, and then call the matching Update*Summary method so footer totals match
 * the rows just loaded. The fill methods share state in _headerData, _footerData and the body,
 * payments, charges/deductions and bills-adjustment collections. Element order matters: a Summary
 * section that follows ChargesDeductions overwrites the Charges and Deductions totals computed
 * from rows. The remaining methods reset the body, header fields and attachment paths, and
 * recompute totals on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor;
using TalleTor.LandevelEnums;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        #region ViewDataFillingProcess

        /// <summary>
        /// Copies footer values from every SummaryData child; if there are several, the last one
        /// wins. Charges, Deductions and RoundoffTypeId must be present, or reading .Value throws.
        /// The other four attributes are optional, and an absent one leaves the current footer
        /// value in place.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    // These values replace any Charges/Deductions that
                    // UpdateChargedDeductionsSummary already summed from the charges grid.
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // The attribute is parsed to a long for each entry in roundoffTypeList, and
                    // only the first matching entry is used.
                    List<MstType> mstTypeList = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    // When no round-off type has that id, the footer keeps its previous
                    // RoundoffType.
                    if (mstTypeList != null && mstTypeList.Count > 0)
                    {
                        _footerData.RoundoffType = mstTypeList[0];
                    }
                    if (dataXEle.Attribute("BillDiscRate") != null) _footerData.BillDiscRate = Convert.ToDecimal(dataXEle.Attribute("BillDiscRate").Value);
                    if (dataXEle.Attribute("BillDisc") != null) _footerData.BillDisc = Convert.ToDecimal(dataXEle.Attribute("BillDisc").Value);
                    if (dataXEle.Attribute("Adjusted") != null) _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    if (dataXEle.Attribute("Roundoff") != null) _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                }
            }
        }

        /// <summary>
        /// Rebuilds the payments collection from scratch, with one row per AccountsData child, and
        /// every attribute read here is required. Each row is created with the ExchangeRate that
        /// _headerData holds at this moment, so a Header section handled earlier in the same XML
        /// affects it.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {
                    PaymentsData payment = new PaymentsData(_headerData.ExchangeRate);
                    // Account and Executive are resolved from their ids through lh, not taken from
                    // the XML text.
                    payment.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    payment.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);
                    payment.AmountInCC = Convert.ToDecimal(dataXEle.Attribute("AmountInCC").Value);
                    payment.InstrumentType = dataXEle.Attribute("InstrumentType").Value;
                    payment.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;
                    payment.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);
                    payment.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;
                    payment.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    payment.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _paymentsDataSource.Add(payment);
                }
            }
            // A blank row is appended even when there are no AccountsData children, so the
            // collection always ends with at least one entry for new input.
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }

        /// <summary>
        /// Appends one row per BillsAdjusmentData child, with the element name matched exactly as
        /// spelled. The collection is not cleared first, so calling this twice without ClearBody
        /// duplicates rows.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement dataXEle in billsAdjustmentsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel instance.
                    BillsAdjustmentsData billsAdjustment = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    billsAdjustment.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    // Date is kept as the raw attribute string and not parsed.
                    billsAdjustment.Date = dataXEle.Attribute("Date").Value;
                    billsAdjustment.VoucherNo = dataXEle.Attribute("VoucherNo").Value;
                    billsAdjustment.AgainstTransId = Convert.ToInt64(dataXEle.Attribute("AgainstTransId").Value);
                    if (dataXEle.Attribute("RefBillDate") != null) billsAdjustment.RefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    if (dataXEle.Attribute("RefBillNo") != null) billsAdjustment.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    billsAdjustment.PendingRaised = Convert.ToDecimal(dataXEle.Attribute("PendingRaised").Value);
                    billsAdjustment.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    // The XML attribute is AmountAdjust, and it maps to the Adjustments property
                    // that UpdateBillsAdjustmentsSummary totals.
                    billsAdjustment.Adjustments = Convert.ToDecimal(dataXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(billsAdjustment);
                }
            }
        }

        /// <summary>
        /// Links saved pending ids back to loaded rows when editing. A null element, or one with no
        /// children, changes nothing. Each child is matched to a body row by product id and RNo. If
        /// no row matches and the pending type is footer tax or footer cost, its id goes to the
        /// footer instead.
        /// </summary>
        private void FillingPendingIdForEdit(XElement pendingsXEle)
        {
            if (pendingsXEle != null && pendingsXEle.HasElements)
            {
                foreach (XElement dataXEle in pendingsXEle.Elements())
                {
                    // Example: PendingItemId 15 with RNo 2 matches the row whose Product.Id is 15
                    // and RNo is 2. If several rows match, only the first one is updated.
                    List<SalesInvoicesBodyData> list = _bodyDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(dataXEle.Attribute("PendingItemId").Value)) && x.RNo.Equals(Convert.ToInt32(dataXEle.Attribute("RNo").Value))).ToList();
                    if (list != null && list.Count > 0)
                    {
                        list[0].BodyPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    else
                    {
                        // The enum members are compared as integers with the PendingTypeId
                        // attribute. Any other unmatched pending type is ignored.
                        if (Convert.ToInt32(PendingType.FOOTER_TAX.GetHashCode()).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value)) || Convert.ToInt32(PendingType.FOOTER_COST.GetHashCode()).Equals(Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value))) _footerData.FooterPendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                }
            }
        }

        /// <summary>
        /// Walks each grandchild element and handles it by name. Unknown names are skipped.
        /// requiredClear controls whether the Header is loaded at all, and it is passed on to the
        /// body loader. editMode is only forwarded to the header loader.
        /// </summary>
        public void FillingValuesForLoadSheet(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement kindofXEle in editedDataXEle.Elements())
            {
                foreach (XElement dataXEle in kindofXEle.Elements())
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
                        // Body rows are loaded with PendingType.None as the pending context.
                        BodyFillingValuesEditedForLoadSheet(dataXEle, requiredClear, TalleTor.LandevelEnums.PendingType.None);
                        // Footer quantity and amount totals are recomputed immediately so they
                        // match the rows just loaded.
                        UpdateFooterData();
                    }
                    else if (dataXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(dataXEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (dataXEle.Name.ToString() == "Summary")
                    {
                        // Summary has no follow-up update, because its values are read straight
                        // into the footer.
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
                        UpdateBillsAdjustmentsSummary();

                    }
                    else if (dataXEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Clearing first keeps paths from a previously loaded voucher from
                        // remaining in any slot the new data does not set.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(dataXEle);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Empties all four grids. The body immediately gets one fresh row carrying the header
        /// defaults, so the product grid is never left empty. Footer totals are not recomputed
        /// here, so call UpdateFooterData and UpdateSummaryValues afterwards if they must reflect
        /// the cleared state.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            //----Bill Adjustments
            _billsAdjustmentsDataSource.Clear();
            //----ChargesDeduction.
            _chargesDeductionDataSource.Clear();
            //----Accounts.
            _paymentsDataSource.Clear();
        }

        /// <summary>
        /// The new row takes the header's current ContraAccount and Executive as defaults, and it
        /// receives this view model as its owner.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            SalesInvoicesBodyData salesInvoicesBodyData = new SalesInvoicesBodyData(this)
            {
                ContraAccount = _headerData.ContraAccount,
                Executive = _headerData.Executive
            };
            _bodyDataSource.Add(salesInvoicesBodyData);
        }
        
        /// <summary>
        /// Each footer figure is a plain sum over every body row, including the trailing blank row.
        /// An empty collection gives 0. Example: two rows with Qty 3 and 5 give a footer Qty of 8.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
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
            _footerData.MAssVal = _bodyDataSource.Sum(x => x.MAssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.AssValForVAT = _bodyDataSource.Sum(x => x.AssValForVAT);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.MVAT = _bodyDataSource.Sum(x => x.MVAT);
            _footerData.FinalAssVal = _bodyDataSource.Sum(x => x.FinalAssVal);
            _footerData.FinalVAT = _bodyDataSource.Sum(x => x.FinalVAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            // Row-level BillDisc goes into RowBillDiscSum, kept separate from the footer's
            // BillDisc that SummaryFillingValues reads from XML.
            _footerData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
        }

        public void UpdatePaymentsSummary()
        {
            // The sum includes the trailing blank row that PaymentsDataFillingProcess always
            // appends.
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        public void UpdateChargedDeductionsSummary()
        {
            // Charges are summed from each row's TotalCharges, not from a field named Charges.
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public void UpdateBillsAdjustmentsSummary()
        {
            // Adjusted totals the Adjustments column, and the pending value and pending balance
            // total PendingRaised and Balance respectively.
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }

        /// <summary>
        /// Recomputes only the three collection-based summaries; body totals need a separate call
        /// to UpdateFooterData.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        /// <summary>
        /// Resets the header's free-text fields to empty, its numeric flags to 0 and its dates to
        /// the current time, and clears the attachment paths. Contra account, executive and the
        /// body rows are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = String.Empty;
            _headerData.Broker = String.Empty;
            _headerData.Waybill = String.Empty;
            _headerData.Vehicle = String.Empty;
            _headerData.Driver = String.Empty;
            _headerData.Remarks = String.Empty;
            _headerData.LRNo = String.Empty;
            _headerData.FMIR = 0;
            // DateTime.Now is read separately for each date, so the four values can differ by a
            // few ticks.
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            _headerData.DeliveryDate = DateTime.Now;
            _billsAdjustmentsHeaderData.AutoAdjust = 0;
            DocumentAttachmentClearProcess();
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = String.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.DiscRate = 0;
            _headerData.Customer = String.Empty;
            _headerData.MobileNo = String.Empty;
            // FillBalance returns to its configured default instead of being zeroed.
            _headerData.FillBalance = _headerData.FillBalanceForConfiguration;
            _headerData.SExecutive = null;
            // SExecutive is replaced with a new empty CommonMstData instead of being left null.
            _headerData.SExecutive = new CommonMstData();
        }

        #region DocumentAttachments

        /// <summary>
        /// Blanks all twelve path properties: three slots each for document, destination, image and
        /// doc paths.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;
            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;
            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }
        #endregion

        #region Finacial Transaction
        /// <summary>
        /// Uses the same dispatch as FillingValuesForLoadSheet, but the header is always loaded
        /// with editMode true and the body goes through BodyFillingValuesForAt. There is no
        /// VoucherDocuments branch, so attachment paths are not changed here.
        /// </summary>
        public void FillingProcessForAT(XElement editedVoucherNoDataXEle)
        {
            foreach (XElement kindofXEle in editedVoucherNoDataXEle.Elements())
            {
                foreach (XElement dataXEle in kindofXEle.Elements())
                {
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(dataXEle, true);
                    }
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        BodyFillingValuesForAt(dataXEle);
                        UpdateFooterData();
                    }
                    else if (dataXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(dataXEle);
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
                        UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the product grid from ProductsData children and ends with a blank entry row.
        /// Pending quantities take priority over the saved quantities.
        /// </summary>
        private void BodyFillingValuesForAt(XElement productsXEle)
        {
            _bodyDataSource.Clear();
            foreach (XElement dataXEle in productsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "ProductsData")
                {
                    SalesInvoicesBodyData salesInvoiceBodyData = new SalesInvoicesBodyData(this);
                    // Description and ProductGroup are copied from the product master record, not
                    // from the XML.
                    salesInvoiceBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    salesInvoiceBodyData.Description = salesInvoiceBodyData.Product.Description;
                    salesInvoiceBodyData.ProductGroup = salesInvoiceBodyData.Product.Group.Name;
                    salesInvoiceBodyData.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                    salesInvoiceBodyData.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                    CommonMstData commonMstData = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    // The account from the XML is checked against ContraAccountList. A result with
                    // Id 0 counts as no valid account and falls back to the header's contra
                    // account.
                    salesInvoiceBodyData.ContraAccount = lh.ValidateWithGivenIdAndList(commonMstData, ContraAccountList);
                    //------Update the ContraAccount with HeaderContraAccount Values.
                    if (salesInvoiceBodyData.ContraAccount.Id == 0)
                    {
                        salesInvoiceBodyData.ContraAccount = _headerData.ContraAccount;
                    }
                    // PendingVNo, PendingQty, PendingBalanceQty and PendingId are optional, and
                    // each is set only when present.
                    if (dataXEle.Attribute("PendingVNo") != null)
                    {
                        salesInvoiceBodyData.PendingVNo = dataXEle.Attribute("PendingVNo").Value;
                    }
                    if (dataXEle.Attribute("PendingQty") != null) salesInvoiceBodyData.PendingQty = Convert.ToDecimal(dataXEle.Attribute("PendingQty").Value);
                    if (dataXEle.Attribute("PendingBalanceQty") != null) salesInvoiceBodyData.PendingBalanceQty = Convert.ToDecimal(dataXEle.Attribute("PendingBalanceQty").Value);
                    if (dataXEle.Attribute("PendingId") != null)
                    {
                        salesInvoiceBodyData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    salesInvoiceBodyData.Unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                    salesInvoiceBodyData.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                    // Example: a PendingBalanceQty of 4 sets both Qty and QtyInBase to 4, whatever
                    // Qty and QtyInBase the XML holds. A balance of 0 or less, or a missing one,
                    // uses the saved values instead.
                    if (salesInvoiceBodyData.PendingBalanceQty > 0)
                    {
                        salesInvoiceBodyData.Qty = salesInvoiceBodyData.PendingBalanceQty;
                        salesInvoiceBodyData.QtyInBase = salesInvoiceBodyData.PendingBalanceQty;
                    }
                    else
                    {
                        salesInvoiceBodyData.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                        salesInvoiceBodyData.QtyInBase = Convert.ToDecimal(dataXEle.Attribute("QtyInBase").Value);
                    }
                    salesInvoiceBodyData.MRP = Convert.ToDecimal(dataXEle.Attribute("MRP").Value);
                    salesInvoiceBodyData.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                    salesInvoiceBodyData.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
                    salesInvoiceBodyData.AddlDiscRate = Convert.ToDecimal(dataXEle.Attribute("AddlDiscRate").Value);
                    salesInvoiceBodyData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    salesInvoiceBodyData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(salesInvoiceBodyData);
                }
            }
            // Appending a header-default row after the loop leaves an empty line for new entry, as
            // ClearBody does.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Sets the header's storage bin and rejected bin from each AcceptedRejectedInfoData child.
        /// If there are several, the last one wins, and other child names are ignored.
        /// </summary>
        private void AcceptedRejectedInfoFillingValues(XElement XEle, bool editMode)
        {
            foreach (XElement dataXEle in XEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AcceptedRejectedInfoData")
                {
                    _headerData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("AcceptedBinId").Value);
                    _headerData.RejectedBin = lh.GetCommonMstData(dataXEle.Attribute("RejectedBinId").Value);
                }
            }
        }
        #endregion
    }
}
