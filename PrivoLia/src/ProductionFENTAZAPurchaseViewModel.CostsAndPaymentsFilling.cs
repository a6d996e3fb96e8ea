/*
 * Rebuilds the purchase view model's grid collections and footer from a saved XML element, and
 * recomputes footer and summary totals from those collections. Each filling method walks the
 * direct children of the element it is given and keeps only those with one specific name. It turns
 * their attributes into a row model, resolving account ids through lh and executive or round-off
 * ids against in-memory lists, and appends the row to a collection field. Several fill methods
 * read _headerData.Date, ExchangeRate or TaxClass, so the header must be loaded before they run.
 * The Update methods then total whatever rows the collections hold at the time they are called.
 */
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {

        #region ChargesDeductions
        /// <summary>
        /// Clears the charges and deductions rows, then rebuilds them from every
        /// "ChargesDeductionsData" child. AccountId, Charges, Deductions, ExecutiveId and LineInfo
        /// are required: a missing one makes .Value throw NullReferenceException, and non-numeric
        /// text makes Convert.ToDecimal or Convert.ToInt64 throw FormatException under the current
        /// culture.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ChargesDeductionsData")
                {
                    ChargesDeductionData chargesDedDataModel = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
                    chargesDedDataModel.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    chargesDedDataModel.Charges = Convert.ToDecimal(dataXele.Attribute("Charges").Value);
                    chargesDedDataModel.Deductions = Convert.ToDecimal(dataXele.Attribute("Deductions").Value);
                    // VATRate and CSTRate are optional; when absent the row keeps whatever value
                    // its constructor gave it.
                    if (dataXele.Attribute("VATRate") != null)
                        chargesDedDataModel.VATRate = Convert.ToDecimal(dataXele.Attribute("VATRate").Value);
                    if (dataXele.Attribute("CSTRate") != null)
                        chargesDedDataModel.CSTRate = Convert.ToDecimal(dataXele.Attribute("CSTRate").Value);
                    // ExecutiveId is parsed as Int64 and matched against ExecutiveList by Id. If
                    // nothing matches, Executive stays unset; if several match, the first wins.
                    var executive = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (executive != null && executive.Count > 0)
                    {
                        chargesDedDataModel.Executive = executive[0];
                    }
                    chargesDedDataModel.LineInfo = dataXele.Attribute("LineInfo").Value;
                    
                    _chargesDeductionDataSource.Add(chargesDedDataModel);
                }
            }
            // Appends one blank row built with the same header values, so the list holds at least
            // one item even when the XML has no matching children.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1"));
        }

        #endregion

        #region Other Costs
        /// <summary>
        /// Same clear, read and append-blank pattern as the charges grid for "OtherCostsData"
        /// children, with a parameterless row model and no tax rates. AccountId, Amount,
        /// ExecutiveId and LineInfo must all be present.
        /// </summary>
        private void OtherCostsFillingValues(XElement headerXEle)
        {
            _otherCostsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "OtherCostsData")
                {
                    TransactionsModel.OtherCostsData othercostsDataModel = new TransactionsModel.OtherCostsData();
                    othercostsDataModel.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    othercostsDataModel.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    var executive = ExecutiveList.Where(x => x.Id.Equals(Convert.ToInt64(dataXele.Attribute("ExecutiveId").Value))).ToList();
                    if (executive != null && executive.Count > 0)
                    {
                        othercostsDataModel.Executive = executive[0];
                    }
                    othercostsDataModel.LineInfo = dataXele.Attribute("LineInfo").Value;
                    _otherCostsDataSource.Add(othercostsDataModel);
                }
            }
            _otherCostsDataSource.Add(new TransactionsModel.OtherCostsData());
        }

        #endregion

        #region Allocated Costs
        /// <summary>
        /// Clears and reloads allocated cost rows from "AllocatedCostsData" children. IsVAT and
        /// IsBasis are kept as integers, and UpdateAllocatedCostsSummaryData later looks for the
        /// value 1 in them.
        /// </summary>
        private void AllocatedCostsFillingValues(XElement headerXEle )
        {
            _allocatedCostsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "AllocatedCostsData")
                {
                    AllocatedCostData allocatedCostDataModel = new AllocatedCostData();
                    allocatedCostDataModel.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    allocatedCostDataModel.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    // AmountInCC is not read from the XML but derived from the current header
                    // rate, for example 100 × 82.5 = 8250. The stored value does not follow later
                    // changes to the rate.
                    allocatedCostDataModel.AmountInCC = allocatedCostDataModel.Amount*_headerData.ExchangeRate;
                    allocatedCostDataModel.IsVAT = Convert.ToInt32(dataXele.Attribute("IsVAT").Value);
                    allocatedCostDataModel.IsBasis = Convert.ToInt32(dataXele.Attribute("IsBasis").Value);
                
                    _allocatedCostsDataSource.Add(allocatedCostDataModel);
                }
            }
            _allocatedCostsDataSource.Add(new AllocatedCostData());
        }
        #endregion

        #region Import Costs
        /// <summary>
        /// Clears and reloads import cost rows from "ImportCostsData" children. AmountInCC is
        /// computed as Amount times the header exchange rate, as for allocated costs.
        /// </summary>
        private void ImportCostsFillingValues(XElement headerXEle)
        {
            _importCostsDataSource.Clear();
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ImportCostsData")
                {
                    ImportCostData importCostDataModel = new ImportCostData();
                    importCostDataModel.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    // ContraAccount is resolved from the ExecutiveId attribute through the same
                    // master-data lookup used for AccountId.
                    importCostDataModel.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("ExecutiveId").Value);
                    importCostDataModel.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    importCostDataModel.AmountInCC = importCostDataModel.Amount*_headerData.ExchangeRate;
                    _importCostsDataSource.Add(importCostDataModel);
                }
            }
            _importCostsDataSource.Add(new ImportCostData());
        }
        /// <summary>
        /// Fills the allocated cost summary with totals and two ratios measured against the first
        /// basis row. Example: AmountInCC rows of 1000 (basis), 200 (VAT) and 300, plus a blank 0,
        /// give a total of 1500. That makes RatioWithVAT 1500 / 1000 = 1.5 and RatioWithoutVAT
        /// (1500 − 200) / 1000 = 1.3.
        /// </summary>
        public void UpdateAllocatedCostsSummaryData()
        {
            // Amount takes the sum of Amount and AmountInCC the sum of AmountInCC. The sum covers every row,
            // including the blank row added at the end of the list.
            _allocatedCostsSummaryData.Amount = _allocatedCostsDataSource.Sum(x => x.Amount);
            _allocatedCostsSummaryData.AmountInCC = _allocatedCostsDataSource.Sum(x => x.AmountInCC);
            // Only a flag equal to exactly 1 selects a row, and only the first VAT row and the
            // first basis row feed the ratios.
            var allocatedCostVAT = _allocatedCostsDataSource.Where(x => x.IsVAT.Equals(1)).ToList();
            var allocatedCostBasis = _allocatedCostsDataSource.Where(x => x.IsBasis.Equals(1)).ToList();
            // Both a VAT row and a basis row must exist, otherwise both ratios are zero. A basis
            // row whose AmountInCC is 0 makes the decimal division throw DivideByZeroException.
            if (allocatedCostVAT != null && allocatedCostVAT.Count > 0 && allocatedCostBasis != null && allocatedCostBasis.Count > 0)
            {
                _allocatedCostsSummaryData.RatioWithVAT = _allocatedCostsSummaryData.AmountInCC / allocatedCostBasis[0].AmountInCC;
                _allocatedCostsSummaryData.RatioWithoutVAT = (_allocatedCostsSummaryData.AmountInCC - allocatedCostVAT[0].AmountInCC) / allocatedCostBasis[0].AmountInCC;
            }
            else
            {
                _allocatedCostsSummaryData.RatioWithVAT = 0;
                _allocatedCostsSummaryData.RatioWithoutVAT = 0;
            }


        }

        #endregion

        #region ProductMarginDetails
        /// <summary>
        /// Reads "ProductMarginDetailsData" children into _allocatedCostsDataSource, the same
        /// collection AllocatedCostsFillingValues fills, without clearing it first and without
        /// setting AmountInCC. When both methods run, this method's rows and a second blank row
        /// follow the earlier ones.
        /// </summary>
        private void ProductMarginDetailsFillingValues(XElement headerXEle)
        {
            foreach (var dataXele in headerXEle.Elements())
            {
                if (dataXele.Name.ToString() == "ProductMarginDetailsData")
                {
                    AllocatedCostData allocatedCostDataModel = new AllocatedCostData();
                    allocatedCostDataModel.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXele.Attribute("AccountId").Value);
                    allocatedCostDataModel.Amount = Convert.ToDecimal(dataXele.Attribute("Amount").Value);
                    allocatedCostDataModel.IsVAT = Convert.ToInt32(dataXele.Attribute("IsVAT").Value);
                    allocatedCostDataModel.IsBasis = Convert.ToInt32(dataXele.Attribute("IsBasis").Value);
                    _allocatedCostsDataSource.Add(allocatedCostDataModel);
                }
            }
            _allocatedCostsDataSource.Add(new AllocatedCostData());
        }
        #endregion

        # region Footer
        /// <summary>
        /// Copies "SummaryData" attributes into the footer without resetting it first. Charges,
        /// Deductions and RoundoffTypeId are required, and every other attribute is optional and
        /// leaves the previous footer value in place when absent. With several SummaryData
        /// children, the last one's values win.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (var dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // RoundoffTypeId is matched against roundoffTypeList by Id, and with no match
                    // the footer keeps its previous round-off type.
                    var roundoffType = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    if (roundoffType != null && roundoffType.Count > 0)
                    {
                        _footerData.RoundoffType = roundoffType[0];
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
                    {
                        _footerData.Adjusted = Convert.ToDecimal(dataXEle.Attribute("Adjusted").Value);
                    }
                    if (dataXEle.Attribute("TDS") != null)
                    {
                        _footerData.TDSAmounttoDeduct = Convert.ToDecimal(dataXEle.Attribute("TDS").Value);
                    }
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }
                    if (dataXEle.Attribute("Balance") != null)
                    {
                        _footerData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    }
                }
            }
        }

        #endregion

        #region Payments
        /// <summary>
        /// Clears and rebuilds payment rows from "AccountsData" children, each row constructed with
        /// the header exchange rate. Every attribute read here is required. InstrumentDate goes
        /// through Convert.ToDateTime, so its text must parse under the current culture.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (var dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {
                    TransactionsModel.PaymentsData paymentData = new TransactionsModel.PaymentsData(_headerData.ExchangeRate);
                    // The payment account comes from ContraAccountId, not AccountId.
                    paymentData.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    paymentData.Amount = Convert.ToDecimal(dataXEle.Attribute("Amount").Value);
                    paymentData.InstrumentType = dataXEle.Attribute("InstrumentType").Value;
                    paymentData.InstrumentNo = dataXEle.Attribute("InstrumentNo").Value;
                    paymentData.InstrumentDate = Convert.ToDateTime(dataXEle.Attribute("InstrumentDate").Value);
                    paymentData.InstrumentDetails = dataXEle.Attribute("InstrumentDetails").Value;
                    // Unlike the other grids, the executive is looked up through GetCommonMstData
                    // instead of being matched in ExecutiveList.
                    paymentData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    paymentData.LineInfo = dataXEle.Attribute("LineInfo").Value;
                   
                    _paymentsDataSource.Add(paymentData);
                }
            }
            // Trailing blank payment row, which UpdatePaymentsSummary includes in its sum.
            _paymentsDataSource.Add(new TransactionsModel.PaymentsData(_headerData.ExchangeRate));
        }

        #endregion

        #region BillsAdjustment
        /// <summary>
        /// Appends bill adjustment rows without clearing _billsAdjustmentsDataSource and without
        /// adding a blank row, so calling it twice duplicates the rows. The element name is
        /// compared exactly, so the XML must use this same spelling. Dates stay as text, and
        /// Adjustments is read from the AmountAdjust attribute.
        /// </summary>
        private void BillsAdjustmentFillingValues( XElement billsAdjustmentsXEle)
        {
            foreach (var dataXele in billsAdjustmentsXEle.Elements()) {
                if (dataXele.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel instance.
                    BillsAdjustmentsData billsAdjustmentData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    billsAdjustmentData.PendingId = Convert.ToInt64(dataXele.Attribute("PendingId").Value);
                    billsAdjustmentData.Date = dataXele.Attribute("Date").Value;
                    billsAdjustmentData.VoucherNo = dataXele.Attribute("VoucherNo").Value;
                    billsAdjustmentData.AgainstTransId = Convert.ToInt64(dataXele.Attribute("AgainstTransId").Value);
                    // RefBillDate and RefBillNo are optional, while the other attributes read here
                    // are required.
                    if (dataXele.Attribute("RefBillDate") != null)
                        billsAdjustmentData.RefBillDate = dataXele.Attribute("RefBillDate").Value;
                    if (dataXele.Attribute("RefBillNo") != null)
                        billsAdjustmentData.RefBillNo = dataXele.Attribute("RefBillNo").Value;
                    billsAdjustmentData.PendingRaised = Convert.ToDecimal(dataXele.Attribute("PendingRaised").Value);
                    billsAdjustmentData.Balance = Convert.ToDecimal(dataXele.Attribute("Balance").Value);
                    billsAdjustmentData.Adjustments = Convert.ToDecimal(dataXele.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(billsAdjustmentData);
                }
            }
        }

        #endregion


        /// <summary>
        /// Sets each footer field to the sum of the matching column over every row of
        /// _bodyDataSource, so it must be called again after body rows change. Per-unit values such
        /// as LandedCostPerUnit and UnitWeight are summed across rows like the totals.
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
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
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
            // TotalQty takes the same sum as Qty above.
            _footerData.TotalQty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
        }

        /// <summary>
        /// Sums Amount over every payment row, including the blank one appended by
        /// PaymentsDataFillingProcess.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }
    }
}
