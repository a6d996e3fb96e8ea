/*
 * Reads bill adjustment rows from XML into the bills adjustments collection and recomputes footer
 * totals by summing columns of the body, payments, charges/deductions, other costs, allocated
 * costs and import costs collections into _footerData. It also resets the voucher: clearing the
 * body and side collections, seeding one fresh row from header values and resetting header fields.
 * Finally, it folds body quantities into one product balance per product for the header's storage
 * bin. The summary methods only read the collections and write _footerData, so after any
 * collection changes the matching Update method must be run again; nothing here recomputes totals
 * on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using TalleTor.Helpers;
using TalleTor.DataModel;


using System.Xml.Linq;


namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region Core

        #region TableBodyManagement

        /// <summary>
        /// Only child elements whose name matches "BillsAdjusmentData" exactly are read, with that
        /// spelling as it stands; any other child is skipped. PendingId, Date, VoucherNo,
        /// AgainstTransId, PendingRaised, Balance and AmountAdjust are read without a null check,
        /// so a missing one throws NullReferenceException and a non-numeric value makes Convert
        /// throw FormatException. Rows are appended to _billsAdjustmentsDataSource without clearing
        /// it first, so loading the same XML twice duplicates every row.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement element in billsAdjustmentsXEle.Elements())
            {
                // XName.ToString() includes any namespace in braces, so an element in a namespace
                // does not match this plain name.
                if (element.Name.ToString() == "BillsAdjusmentData")
                {
                    BillsAdjustmentsData obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    obj.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                    obj.Date = element.Attribute("Date").Value;
                    obj.VoucherNo = element.Attribute("VoucherNo").Value;
                    obj.AgainstTransId = Convert.ToInt64(element.Attribute("AgainstTransId").Value);
                    // RefBillDate and RefBillNo are optional; when absent the object keeps
                    // whatever its constructor set.
                    if (element.Attribute("RefBillDate") != null)
                        obj.RefBillDate = element.Attribute("RefBillDate").Value;
                    if (element.Attribute("RefBillNo") != null)
                        obj.RefBillNo = element.Attribute("RefBillNo").Value;
                    obj.PendingRaised = Convert.ToDecimal(element.Attribute("PendingRaised").Value);
                    obj.Balance = Convert.ToDecimal(element.Attribute("Balance").Value);
                    // The XML's AmountAdjust becomes Adjustments, which
                    // UpdateBillsAdjustmentsSummary totals into the footer's Adjusted.
                    obj.Adjustments = Convert.ToDecimal(element.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(obj);
                }
            }
        }



        #endregion

        #region Footer-SummaryValues

        /// <summary>
        /// Each footer field is the plain sum of the same-named column over every body row, and an
        /// empty body gives zeros. Per-unit columns such as UnitWeight and LandedCostPerUnit are
        /// summed too, not averaged. For example, rows with Qty 3 and 5 give Qty 8.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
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
            _footerData.BED = _bodyDataSource.Sum(x => x.BED);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.AssValForVAT = _bodyDataSource.Sum(x => x.AssValForVAT);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.NLC = _bodyDataSource.Sum(x => x.NLC);
            _footerData.NLCInCC = _bodyDataSource.Sum(x => x.NLCInCC);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.AllocatedCharges = _bodyDataSource.Sum(x => x.AllocatedCharges);
            _footerData.AllocatedChargesInCC = _bodyDataSource.Sum(x => x.AllocatedChargesInCC);
            _footerData.AllocatedTaxes = _bodyDataSource.Sum(x => x.AllocatedTaxes);
            _footerData.AllocatedTaxesInCC = _bodyDataSource.Sum(x => x.AllocatedTaxesInCC);
            _footerData.AllocatedOtherCost = _bodyDataSource.Sum(x => x.AllocatedOtherCost);
            _footerData.AllocatedOtherCostInCC = _bodyDataSource.Sum(x => x.AllocatedOtherCostInCC);
            _footerData.TotalValue = _bodyDataSource.Sum(x => x.TotalValue);
            _footerData.TotalValueInCC = _bodyDataSource.Sum(x => x.TotalValueInCC);
            _footerData.AllocatedDeduction = _bodyDataSource.Sum(x => x.AllocatedDeduction);
            _footerData.AllocatedDeductionInCC = _bodyDataSource.Sum(x => x.AllocatedDeductionInCC);
            _footerData.LandedCostPerUnit = _bodyDataSource.Sum(x => x.LandedCostPerUnit);
            _footerData.LandedCostPerUnitInCC = _bodyDataSource.Sum(x => x.LandedCostPerUnitInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            // TotalQty sums Qty again, so it always equals the footer Qty set above.
            _footerData.TotalQty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.SalesDiscAmount = _bodyDataSource.Sum(x => x.SalesDiscAmount);
            _footerData.SRateGross = _bodyDataSource.Sum(x => x.SRateGross);
            _footerData.SRateAssVal = _bodyDataSource.Sum(x => x.SRateAssVal);
        }

        /// <summary>
        /// Recomputes only CST, Net and NetInCC; every other footer field keeps the value from the
        /// last UpdateFooterData call.
        /// </summary>
        public void UpdateCSTRate()
        {

            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
        }



        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        public void UpdateChargedDeductionsSummary()
        {
            // All five totals come from the same charges/deductions rows, so they stay consistent
            // with each other after any edit to that collection.
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public void UpdateLandedCostSummary()
        {
            // The landed cost totals are kept apart from UpdateFooterData; callers must run this
            // method separately to refresh them.
            _footerData.LWC = _bodyDataSource.Sum(x => x.LWC);
            _footerData.LWCInCC = _bodyDataSource.Sum(x => x.LWCInCC);
            _footerData.LWIC = _bodyDataSource.Sum(x => x.LWIC);
            _footerData.LWICInCC = _bodyDataSource.Sum(x => x.LWICInCC);
            _footerData.LC = _bodyDataSource.Sum(x => x.LC);
            _footerData.LCInCC = _bodyDataSource.Sum(x => x.LCInCC);
            _footerData.LCPU = _bodyDataSource.Sum(x => x.LCPU);
            _footerData.LCPUInCC = _bodyDataSource.Sum(x => x.LCPUInCC);
        }

        public void UpdateOtherCostsSummary()
        {
            _footerData.OtherCosts = _otherCostsDataSource.Sum(x => x.Amount);
        }

        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }

        /// <summary>
        /// Besides totalling Amount, this sets the VAT ratios of every body row. When any allocated
        /// cost rows exist, each row takes the summary-level ratios and its edit ratios are zeroed.
        /// When there are none, each row's ratios are restored from its edit ratios. For example,
        /// with a summary RatioWithVAT of 0.25, every row gets 0.25 and EditRatioWithVAT 0. If the
        /// allocated costs are then emptied, RatioWithVAT becomes 0, not the value the row had
        /// before.
        /// </summary>
        public void UpdateAllocatedCostsSummary()
        {
            _footerData.AllocatedCosts = _allocatedCostsDataSource.Sum(x => x.Amount);

            if (_allocatedCostsDataSource.Count() > 0)
            {
                foreach (PurchaseVouchersBodyData obj in _bodyDataSource)
                {
                    obj.RatioWithVAT = _allocatedCostsSummaryData.RatioWithVAT;
                    obj.RatioWithoutVAT = _allocatedCostsSummaryData.RatioWithoutVAT;
                    obj.EditRatioWithVAT = 0;
                    obj.EditRatioWithoutVAT = 0;
                }
            }
            else
            {
                foreach (PurchaseVouchersBodyData obj in _bodyDataSource)
                {
                    obj.RatioWithVAT = obj.EditRatioWithVAT;
                    obj.RatioWithoutVAT = obj.EditRatioWithoutVAT;
                }
            }
        }

        public void UpdateImportCostsSummary()
        {
            // ICValue totals the TotalCharges of the import cost rows, not an Amount column.
            _footerData.ICValue = _importCostsDataSource.Sum(x => x.TotalCharges);
        }

        /// <summary>
        /// Refreshes only bill adjustments, charges/deductions and payments. Body, landed cost,
        /// other cost, allocated cost and import cost totals need their own calls.
        /// </summary>
        public void UpdateSummaryValues()
        {

            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();

        }

        #endregion

        #region AddingFreshRowToDataGrid

        /// <summary>
        /// The body and the edited-rows list are emptied before the fresh row is added, so
        /// afterwards the body holds only the new row. Footer totals are not recomputed here and
        /// still show the old values until the Update methods run.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            _editedBodyDataList.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _paymentsDataSource.Clear();
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // The row is built with this view model as its owner. Its contra account is reloaded
            // from the database by the header's ContraAccount Id, so that header value must not be
            // null.
            PurchaseVouchersBodyData NewDataRow = new PurchaseVouchersBodyData(this);
            NewDataRow.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
            NewDataRow.Executive = (_headerData.Executive);
            NewDataRow.Location = (_headerData.Location);
            // Runs before the new row joins _bodyDataSource.
            GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
            _bodyDataSource.Add(NewDataRow);

        }

        #endregion

        #region ClearingAllHeaderValues

        /// <summary>
        /// Dates are reset to the current time rather than cleared. PartyCreditDays goes back to
        /// PartyActualCreditDays rather than zero. Header values not listed here, such as
        /// ContraAccount, Location, Branch and StorageBin, keep their current values.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = System.DateTime.Now;
            _headerData.RefBillDate = System.DateTime.Now;
            _headerData.DueDate = System.DateTime.Now;

            // Document attachments are cleared between the text and numeric resets.
            DocumentAttachmentClearProcess();

            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.NonInventory = 0;
            _headerData.COTQ = 0;
            _headerData.FCForm = 0;
            _headerData.Info1 = string.Empty;
            _headerData.Info2 = string.Empty;
            _headerData.Info3 = string.Empty;
            _headerData.Info4 = string.Empty;
            _headerData.ConsignmentNo = string.Empty;
            _headerData.RatioWithVAT = 0;
            _headerData.RatioWithoutVAT = 0;
            _headerData.Rack = null;
            _headerData.StyleNo = string.Empty;
            _headerData.DiscAmount = 0;
            _headerData.MarginPercentage = 0;
            _headerData.SalesDiscPercentage = 0;
            _headerData.PartyCreditDays = _headerData.PartyActualCreditDays;
        }

        #endregion

        #region PO/SO/IN-Updation

        /// <summary>
        /// Builds one balance per product for the header's storage bin, adding up Qty across body
        /// rows. A row is skipped when it has no product, its product Id is not positive or its Qty
        /// is zero, and everything is skipped when the header storage bin Id is not positive, which
        /// yields an empty list. Negative quantities are kept. For example, rows for product A with
        /// Qty 4 and -1 and product B with Qty 2 give A 3 and B 2.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyList()
        {
            List<ProductBalancesData> productBalancesDataList = new List<ProductBalancesData>();
            List<ProductBalancesData> filteredProductBalanceList;
            ProductBalancesData newProductBalanceData;

            foreach (PurchaseVouchersBodyData data in _bodyDataSource)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    // The bin in the match is always the header's, so entries are in effect
                    // grouped by product Id alone.
                    filteredProductBalanceList = productBalancesDataList.Where(x =>
                        x.Product.BaseData.Id.Equals(data.Product.Id) &&
                        x.StorageBin.Id.Equals(_headerData.StorageBin.Id)).ToList();

                    // ToList never returns null, so only the count matters; zero means this
                    // product has not been seen yet.
                    if (filteredProductBalanceList != null && filteredProductBalanceList.Count == 0)
                    {
                        newProductBalanceData = new ProductBalancesData();
                        // The product and branch are loaded from the database by Id and stored in
                        // the Product and Branch objects the new instance holds. StorageBin and
                        // Location are taken directly from the header.
                        newProductBalanceData.Product.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                        newProductBalanceData.Qty = data.Qty;
                        newProductBalanceData.StorageBin = _headerData.StorageBin;
                        newProductBalanceData.Location = _headerData.Location;
                        newProductBalanceData.Branch.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Branch.Id.ToString());
                        productBalancesDataList.Add(newProductBalanceData);
                    }
                    else
                    {
                        // For a product already seen, the row's Qty is added to the existing entry
                        // instead of creating a duplicate.
                        filteredProductBalanceList[0].Qty = filteredProductBalanceList[0].Qty + data.Qty;
                    }
                }

            }

            return productBalancesDataList;

        }

        #endregion

        #endregion
    }
}
