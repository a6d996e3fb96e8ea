/*
 * Fills bill-adjustment rows from XML, recomputes the voucher footer totals by summing the grid
 * collections, resets body and header state for the next voucher, and builds per-product stock
 * quantities for the header storage bin. Every summary method writes into the shared _footerData
 * from one collection, and none of them runs on its own when a collection changes, so callers must
 * invoke the right Update method after editing. ClearingAccountsBodyValues adds its fresh body
 * row, seeded from the header, before it clears the adjustments, charges and payments collections.
 */
#region Using Directives

using System;
using System.Windows;
using System.Data;
using System.Windows.Controls;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;

#endregion

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        #region Func Defs

        #region Tag Filling Funcs

        /// <summary>
        /// Reads only child elements named exactly "BillsAdjusmentData" (spelled as in the code)
        /// and skips any others. Rows are appended to _billsAdjustmentsDataSource without clearing
        /// it first, so running this twice on the same XML gives duplicate rows. PendingId, Date,
        /// VoucherNo, AgainstTransId, PendingRaised, Balance and AmountAdjust must all be present:
        /// a missing one makes Attribute return null and .Value throw, and non-numeric text makes
        /// Convert throw.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement billsAdjustmentXEle in billsAdjustmentsXEle.Elements())
            {
                if (billsAdjustmentXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each adjustment row gets its own new BillsAdjustmentsViewModel rather than a
                    // shared one.
                    BillsAdjustmentsData billsAdjustmentsData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());

                    billsAdjustmentsData.PendingId = Convert.ToInt64(billsAdjustmentXEle.Attribute("PendingId").Value);
                    billsAdjustmentsData.Date = billsAdjustmentXEle.Attribute("Date").Value;
                    billsAdjustmentsData.VoucherNo = billsAdjustmentXEle.Attribute("VoucherNo").Value;
                    billsAdjustmentsData.AgainstTransId = Convert.ToInt64(billsAdjustmentXEle.Attribute("AgainstTransId").Value);

                    // RefBillDate and RefBillNo are optional and keep the row's default values
                    // when the attribute is absent.
                    if (billsAdjustmentXEle.Attribute("RefBillDate") != null)
                        billsAdjustmentsData.RefBillDate = billsAdjustmentXEle.Attribute("RefBillDate").Value;

                    if (billsAdjustmentXEle.Attribute("RefBillNo") != null)
                        billsAdjustmentsData.RefBillNo = billsAdjustmentXEle.Attribute("RefBillNo").Value;

                    billsAdjustmentsData.PendingRaised = Convert.ToDecimal(billsAdjustmentXEle.Attribute("PendingRaised").Value);
                    billsAdjustmentsData.Balance = Convert.ToDecimal(billsAdjustmentXEle.Attribute("Balance").Value);
                    // The XML attribute AmountAdjust feeds the Adjustments property, which
                    // UpdateBillsAdjustmentsSummary later sums into Adjusted.
                    billsAdjustmentsData.Adjustments = Convert.ToDecimal(billsAdjustmentXEle.Attribute("AmountAdjust").Value);

                    // Footer totals are not refreshed here; UpdateBillsAdjustmentsSummary has to
                    // be called afterwards.
                    _billsAdjustmentsDataSource.Add(billsAdjustmentsData);
                }
            }
        }

        #endregion

        #region Other Funcs

        /// <summary>
        /// Each footer column is the plain sum of that column over every body row, including the
        /// blank row added by AddNewRowToTheDataGridWithHeaderMstValues, and an empty grid gives
        /// zero. Per-unit values such as LandedCostPerUnit are summed too, not averaged: rows at 10
        /// and 12 give 22.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.ConversionQty = _bodyDataSource.Sum(x => x.ConversionQty);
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
            // TotalQty is filled from the same Qty sum as the Qty footer column.
            _footerData.TotalQty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
            _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _footerData.SalesDiscAmount = _bodyDataSource.Sum(x => x.SalesDiscAmount);
        }

        public void UpdatePaymentsSummary()
        {
            // Payments total; an empty payments grid gives zero.
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        public void UpdateChargedDeductionsSummary()
        {
            // Charges, their VAT and CST, total charges and deductions are each summed from the
            // same charges-and-deductions rows.
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public void UpdateOtherCostsSummary()
        {
            _footerData.OtherCosts = _otherCostsDataSource.Sum(x => x.Amount);
        }

        public void UpdateBillsAdjustmentsSummary()
        {
            // The footer property name BAPendingBalalnce is used exactly as spelled.
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }

        /// <summary>
        /// Besides totalling allocated costs, this decides where each body row's ratios come from.
        /// If any allocated-cost row exists, every body row takes the summary ratios and its own
        /// edited ratios are set to zero. Otherwise each row's ratios are restored from its edited
        /// values. For example, with one cost row and a summary RatioWithVAT of 0.25, every row
        /// gets 0.25 and EditRatioWithVAT 0.
        /// </summary>
        public void UpdateAllocatedCostsSummary()
        {
            _footerData.AllocatedCosts = _allocatedCostsDataSource.Sum(x => x.Amount);

            if (_allocatedCostsDataSource.Count() > 0)
            {
                foreach (MedicinesPurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    bodyData.RatioWithVAT = _allocatedCostsSummaryData.RatioWithVAT;
                    bodyData.RatioWithoutVAT = _allocatedCostsSummaryData.RatioWithoutVAT;

                    // Zeroing the edited ratios means any manual per-row ratio is lost once
                    // allocated costs exist, so removing all cost rows afterwards restores zeros,
                    // not the old values.
                    bodyData.EditRatioWithVAT = decimal.Zero;
                    bodyData.EditRatioWithoutVAT = decimal.Zero;
                }
            }
            else
            {
                foreach (MedicinesPurchaseVouchersBodyData bodyData in _bodyDataSource)
                {
                    bodyData.RatioWithVAT = bodyData.EditRatioWithVAT;
                    bodyData.RatioWithoutVAT = bodyData.EditRatioWithoutVAT;
                }
            }
        }

        public void UpdateImportCostsSummary()
        {
            // The import-cost footer value is taken from the TotalCharges column of the
            // import-cost rows.
            _footerData.ICValue = _importCostsDataSource.Sum(x => x.TotalCharges);
        }

        /// <summary>
        /// Refreshes only adjustments, charges/deductions and payments; body totals, other costs,
        /// allocated costs and import costs each need their own Update call.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        /// <summary>
        /// The body list and edited-row list are emptied before the fresh row is added, so the grid
        /// is left with exactly one new row. The other three collections are still filled when that
        /// row's setup runs GetTotalValuesOfOtherCostsAndLandedCostPerUnit. No footer totals are
        /// recomputed here.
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

        /// <summary>
        /// The new row copies executive and location from the header and reloads the contra account
        /// from master data by the header's contra id, so _headerData.ContraAccount must be set.
        /// GetTotalValuesOfOtherCostsAndLandedCostPerUnit runs before the row is added, so the new
        /// row is not yet in _bodyDataSource at that point.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            MedicinesPurchaseVouchersBodyData MedicinesPurchaseVouchersBodyData = new MedicinesPurchaseVouchersBodyData(this);
            MedicinesPurchaseVouchersBodyData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
            MedicinesPurchaseVouchersBodyData.Executive = _headerData.Executive;
            MedicinesPurchaseVouchersBodyData.Location = _headerData.Location;

            GetTotalValuesOfOtherCostsAndLandedCostPerUnit();

            _bodyDataSource.Add(MedicinesPurchaseVouchersBodyData);
        }

        /// <summary>
        /// Resets the header's free-text, numbering, flag and rate fields for the next entry, and
        /// sets the three dates to the current time. Party, contra account, storage bin, branch,
        /// location and executive are left as they are.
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

            // Document attachments are cleared along with the header text fields.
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
            _headerData.RatioWithVAT = decimal.Zero;
            _headerData.RatioWithoutVAT = decimal.Zero;
            _headerData.Rack = null;
            _headerData.StyleNo = string.Empty;
            _headerData.DiscRate = decimal.Zero;
            _headerData.DiscAmount = decimal.Zero;
            _headerData.MarginPercentage = decimal.Zero;
            _headerData.SalesDiscPercentage = decimal.Zero;
            // Credit days go back to the party's actual credit days instead of zero.
            _headerData.PartyCreditDays = _headerData.PartyActualCreditDays;
        }

        /// <summary>
        /// Builds one balance entry per product for the header storage bin, adding up the
        /// quantities of rows that share a product. Rows without a product, with a product id of
        /// zero or less, or with zero quantity are skipped, and nothing is returned when the header
        /// bin id is zero or less. For example, two rows of product 7 with quantities 5 and 3 give
        /// one entry with quantity 8. Negative quantities are included in the sum.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyList()
        {
            List<ProductBalancesData> productBalancesDataList = new List<ProductBalancesData>();

            foreach (MedicinesPurchaseVouchersBodyData bodyData in _bodyDataSource)
            {
                if (bodyData.Product != null && bodyData.Product.Id > 0 && bodyData.Qty != decimal.Zero && _headerData.StorageBin.Id > 0)
                {
                    // Matches on product id and bin id; because every entry uses the header bin,
                    // this in effect groups by product.
                    List<ProductBalancesData> tempPBDList = productBalancesDataList
                                                              .Where(x => x.Product.BaseData.Id.Equals(bodyData.Product.Id) && x.StorageBin.Id.Equals(_headerData.StorageBin.Id))
                                                              .ToList();

                    // ToList never returns null, so a count of zero marks the first row seen for
                    // this product.
                    if (tempPBDList != null && tempPBDList.Count == 0)
                    {
                        ProductBalancesData pbd = new ProductBalancesData();

                        // Product and branch are reloaded from master data by id instead of
                        // reusing the row and header objects.
                        pbd.Product.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(bodyData.Product.Id.ToString());
                        pbd.Qty = bodyData.Qty;
                        pbd.StorageBin = _headerData.StorageBin;
                        pbd.Location = _headerData.Location;
                        pbd.Branch.BaseData = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Branch.Id.ToString());

                        productBalancesDataList.Add(pbd);
                    }
                    else
                    {
                        // Later rows for the same product add their quantity to the first matching
                        // entry.
                        tempPBDList[0].Qty += bodyData.Qty;
                    }
                }
            }

            return productBalancesDataList;
        }

        #endregion

        #endregion
    }
}
