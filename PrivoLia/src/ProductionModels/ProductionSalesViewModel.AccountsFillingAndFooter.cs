/*
 * Loads a saved production sales voucher from XML into the view model's bound lists (body rows,
 * charges and deductions, taxable charges, payments, bill adjustments) and into the footer, then
 * recomputes footer totals from those lists. Each fill method scans only the direct children of
 * the element it is given, picks those with one element name, and maps their attributes onto new
 * row objects, turning ids into master records through lh calls. The body, charges, taxable
 * charges and payments fill methods each end by appending one blank row, so the grid keeps an
 * empty entry line at the bottom. The footer totals are plain sums over whatever rows the lists
 * hold when an Update method runs. The file also builds per-product inventory quantity lists for
 * the header storage bin and the pending-setoff XML for a single body row.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionSalesViewModel
    {
        /// <summary>
        /// Loads body rows from pending material issues or receipts. When ClearingRequired is true
        /// the body is emptied first. When it is false the last row, normally the blank entry row,
        /// is removed and the loaded rows are appended after the existing ones, so the body must
        /// hold at least one row or RemoveAt(-1) throws.
        /// </summary>
        public void BodyFillingValuesOfPendingMaterialIssueAndMaterialReceipts(XElement productsXEle, bool ClearingRequired, PendingType pendingType)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // Dropping the trailing blank row keeps it from ending up between the old rows and
                // the new ones; a fresh blank row is added again at the end of the method.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement dataXEle in productsXEle.Elements())
            {
                // Children with any other name are skipped, so extra elements under productsXEle
                // are harmless.
                if (dataXEle.Name.ToString() == "ProductsData")
                {
                    ProductionSalesBodyData data = new ProductionSalesBodyData(this);
                    // ProductId is read without a null check, so a ProductsData element without it
                    // throws a NullReferenceException and leaves the body partly filled.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    if (dataXEle.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                    if (dataXEle.Attribute("SizeId") != null)
                        data.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                    if (dataXEle.Attribute("ContraAccountId") != null)
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    // An Id of 0 after the optional lookup makes the row use the header's contra
                    // account.
                    if(data.ContraAccount.Id == 0)
                    {
                        data.ContraAccount = _headerData.ContraAccount;
                    }
                    // Every row loaded in this call gets the same pending type, stored as the
                    // enum's integer value.
                    data.PendingTypeId = Convert.ToInt32(pendingType);
                    if (dataXEle.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = dataXEle.Attribute("PendingVNo").Value;
                    }
                    if (dataXEle.Attribute("PendingVNoDate") != null)
                    {
                        data.PendingDate = dataXEle.Attribute("PendingVNoDate").Value;
                    }
                    if (dataXEle.Attribute("PRefBillNo") != null)
                    {
                        data.PendingRefBillNo = dataXEle.Attribute("PRefBillNo").Value;
                    }
                    if (dataXEle.Attribute("PRefBillDate") != null)
                    {
                        data.PendingRefBillDate = dataXEle.Attribute("PRefBillDate").Value;
                    }
                    if (dataXEle.Attribute("PendingQty") != null)
                    {
                        // Convert.ToDecimal parses with the current culture, so the decimal
                        // separator in the XML must match it.
                        data.PendingQty = Convert.ToDecimal(dataXEle.Attribute("PendingQty").Value);
                    }
                    if (dataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(dataXEle.Attribute("PendingBalanceQty").Value);
                    }
                    if (dataXEle.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    }
                    // Only a positive balance pre-fills the quantity. For example, with PendingQty
                    // 10 and PendingBalanceQty 4, both Qty and QtyInBase become 4 with no unit
                    // conversion. A zero or negative balance leaves the quantities as the
                    // constructor set them.
                    if (data.PendingBalanceQty > 0)
                    {
                        data.Qty = data.PendingBalanceQty;
                        data.QtyInBase = data.PendingBalanceQty;
                    }
                    _bodyDataSource.Add(data);
                }
            }
            // Restores the blank entry row at the bottom, seeded with the header contra account.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Rebuilds the charges and deductions from ChargesDeductionsData children. Each such
        /// element yields two rows from the same attributes: a ChargesDeductionData row and a
        /// TaxableChargesData row, and only the taxable row also carries PreVAT and Abeitment. Only
        /// the charges-deduction list is cleared before loading. AccountId, PreVAT, Charges,
        /// Deductions, ExecutiveId and LineInfo must be present or the call throws.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            _chargesDeductionDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "ChargesDeductionsData")
                {
                    // Both rows are built from the header's current date, exchange rate and tax
                    // class, so the header must be loaded before this method runs.
                    TaxableChargesData taxableChargesdata = new TaxableChargesData(_headerData.Date, _headerData.ExchangeRate,
                        _headerData.TaxClass, "2");

                    ChargesDeductionData chargesDeductiondata = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate,
                        _headerData.TaxClass, "2");

                    taxableChargesdata.TaxClass = _headerData.TaxClass;
                    taxableChargesdata.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("AccountId").Value);
                    taxableChargesdata.PreVAT = Convert.ToInt32(dataXEle.Attribute("PreVAT").Value);
                    taxableChargesdata.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    taxableChargesdata.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    if (dataXEle.Attribute("Abeitment") != null)
                        taxableChargesdata.Abeitment = Convert.ToInt32(dataXEle.Attribute("Abeitment").Value);
                    taxableChargesdata.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    taxableChargesdata.LineInfo = dataXEle.Attribute("LineInfo").Value;

                    chargesDeductiondata.TaxClass = _headerData.TaxClass;
                    chargesDeductiondata.Account = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("AccountId").Value);
                    chargesDeductiondata.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    chargesDeductiondata.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    chargesDeductiondata.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    chargesDeductiondata.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    // Both rows are appended together, so rows loaded here share the same position
                    // in both lists.
                    _chargesDeductionDataSource.Add(chargesDeductiondata);
                    _taxableChargesDataSource.Add(taxableChargesdata);
                }
            }
            // Adds a blank trailing row to each list, matching the entry-row pattern of the other
            // grids.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate,
                        _headerData.TaxClass, "2"));

            _taxableChargesDataSource.Add(new TaxableChargesData(_headerData.Date, _headerData.ExchangeRate,
                        _headerData.TaxClass, "2"));
        }

        /// <summary>
        /// Copies the saved summary onto the footer. If several SummaryData elements exist, the
        /// last one wins. The optional attributes leave their footer fields unchanged when absent,
        /// and so does a RoundoffTypeId that matches no entry in roundoffTypeList.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle)
        {
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    _footerData.Charges = Convert.ToDecimal(dataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(dataXEle.Attribute("Deductions").Value);
                    // RoundoffTypeId is required. It is parsed inside the where clause, so it is
                    // converted once for each candidate in roundoffTypeList.
                    List<MstType> SelectedRoundoffType = (from x in roundoffTypeList
                                                          where x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))
                                                          select x).ToList();
                    if (SelectedRoundoffType != null && SelectedRoundoffType.Count > 0)
                    {
                        // If several round-off types share the Id, the first in list order is
                        // used.
                        _footerData.RoundoffType = SelectedRoundoffType[0];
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
                }
            }
        }

        /// <summary>
        /// Rebuilds the payments grid from AccountsData children. The payment's account comes from
        /// the ContraAccountId attribute. Every listed attribute is required. InstrumentDate is
        /// parsed by Convert.ToDateTime under the current culture. A blank trailing row is appended
        /// after the loaded rows.
        /// </summary>
        private void PaymentsDataFillingProcess(XElement headerXEle)
        {
            _paymentsDataSource.Clear();
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "AccountsData")
                {
                    // The header exchange rate is passed in at construction, so the header must be
                    // loaded before the payments.
                    PaymentsData data = new PaymentsData(_headerData.ExchangeRate);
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
            _paymentsDataSource.Add(new PaymentsData(_headerData.ExchangeRate));
        }

        /// <summary>
        /// Appends bill adjustment rows without clearing the list first, so calling it twice
        /// doubles the rows unless ClearBody or some other clear ran in between. The element name
        /// must match "BillsAdjusmentData" exactly as spelled.
        /// </summary>
        private void BillsAdjustmentFillingValues(XElement billsAdjustmentsXEle)
        {
            foreach (XElement dataXEle in billsAdjustmentsXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "BillsAdjusmentData")
                {
                    // Each row gets its own new BillsAdjustmentsViewModel instance.
                    BillsAdjustmentsData adjData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
                    adjData.PendingId = Convert.ToInt64(dataXEle.Attribute("PendingId").Value);
                    adjData.Date = dataXEle.Attribute("Date").Value;
                    adjData.VoucherNo = dataXEle.Attribute("VoucherNo").Value;
                    adjData.AgainstTransId = Convert.ToInt64(dataXEle.Attribute("AgainstTransId").Value);
                    if (dataXEle.Attribute("RefBillDate") != null) adjData.RefBillDate = dataXEle.Attribute("RefBillDate").Value;
                    if (dataXEle.Attribute("RefBillNo") != null) adjData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                    adjData.PendingRaised = Convert.ToDecimal(dataXEle.Attribute("PendingRaised").Value);
                    adjData.Balance = Convert.ToDecimal(dataXEle.Attribute("Balance").Value);
                    // The saved AmountAdjust attribute feeds Adjustments, and
                    // UpdateBillsAdjustmentsSummary later sums that property into the footer.
                    adjData.Adjustments = Convert.ToDecimal(dataXEle.Attribute("AmountAdjust").Value);
                    _billsAdjustmentsDataSource.Add(adjData);
                }
            }
        }

        /// <summary>
        /// Checks every child regardless of its element name. For each one that has a MobileNo
        /// attribute, the value is copied into the header's RemovelTime, so the last such child
        /// wins.
        /// </summary>
        public void CollectionDataFillingValues(XElement collectionXEle)
        {
            foreach (XElement dataXEle in collectionXEle.Elements())
            {
                if (dataXEle.Attribute("MobileNo") != null)
                    _headerData.RemovelTime = dataXEle.Attribute("MobileNo").Value;
            }
        }


        /// <summary>
        /// Resets all line grids for a new voucher. The body is left with one blank entry row. The
        /// adjustment, charges, taxable charges and payments lists are left fully empty, without
        /// the trailing blank row that their fill methods add.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            // Runs after Clear so the body ends with exactly one row, which
            // BodyFillingValuesOfPendingMaterialIssueAndMaterialReceipts can then remove when
            // ClearingRequired is false.
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _taxableChargesDataSource.Clear();
            _paymentsDataSource.Clear();
        }

        /// <summary>
        /// The new row's contra account defaults to the header's, so it should be called after the
        /// header contra account is set.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ProductionSalesBodyData data = new ProductionSalesBodyData(this);
            data.ContraAccount = _headerData.ContraAccount;
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// Recomputes just the EDM and AVForED totals, a subset of what UpdateFooterData does.
        /// </summary>
        public void UpdateEDMFooterData()
        {
            _footerData.EDM = _bodyDataSource.Sum(x => x.EDM);
            _footerData.AVForED = _bodyDataSource.Sum(x => x.AVForED);
        }

        /// <summary>
        /// Sets every footer total to the sum of that property across all body rows, including the
        /// blank entry row. A change to any row therefore needs this call before the footer is
        /// correct again.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.EDM = _bodyDataSource.Sum(x => x.EDM);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = _bodyDataSource.Sum(x => x.MRPMinusRate);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.MRPAmountMinusGross = _bodyDataSource.Sum(x => x.MRPAmountMinusGross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _footerData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.CustomsDuty = _bodyDataSource.Sum(x => x.CustomsDuty);
            _footerData.AVForED = _bodyDataSource.Sum(x => x.AVForED);
            _footerData.BED = _bodyDataSource.Sum(x => x.BED);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.AddlDuty = _bodyDataSource.Sum(x => x.AddlDuty);
            _footerData.TotalExcise = _bodyDataSource.Sum(x => x.TotalExcise);
            _footerData.AVForVAT = _bodyDataSource.Sum(x => x.AVForVAT);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.TotalTaxes = _bodyDataSource.Sum(x => x.TotalTaxes);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
            _footerData.DifferAmount = _bodyDataSource.Sum(x => x.DifferAmount);
            // The raw-material quantity is summed from the BOM product rows into the BOM summary
            // object, not into _footerData.
            _summaryDataForBOMProducts.RMQty = _bodyDataSourceForBOMProducts.Sum(x => x.RMQty);
        }

        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Picks the source list for the footer charges by menu item. The two furniture sales
        /// vouchers sum Charges and Deductions from the plain charges-deduction list. Every other
        /// voucher sums Deductions and TotalCharges from the taxable list, so a taxable row's
        /// TotalCharges value, not its Charges, is what reaches the footer.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            if (_menuItemId.Equals(Convert.ToInt32(MenuItemId.FurnitureSalesVoucher)) || _menuItemId.Equals(Convert.ToInt32(MenuItemId.FurnitureSalesWithoutTaxVoucher)))
            {
                _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
                _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
            }
            else
            {
                _footerData.Deductions = _taxableChargesDataSource.Sum(x => x.Deductions);
                _footerData.Charges = _taxableChargesDataSource.Sum(x => x.TotalCharges);
            }
        }

        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }
        /// <summary>
        /// Each call writes a different footer field (Adjusted, Charges and Deductions, Payments),
        /// so the order of the three calls does not change the result.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        /// <summary>
        /// Resets the header entry fields for a new voucher. The dates become the current date and
        /// time, and RemovelTime becomes the current time in 24-hour HH:mm:ss form, for example
        /// 14:05:09. It also zeroes the bill-adjustment AutoAdjust flag. Header fields not set
        /// here, such as the contra account, storage bin and branch, keep their values.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _billsAdjustmentsHeaderData.AutoAdjust = 0;
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.Qty = 0;
            _headerData.Rate = 0;
            _headerData.RemovelTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            _headerData.ManualTaxes = 0;
            _headerData.Inclusive = false;
            _headerData.FCForm = false;
            _headerData.CA = false;
            _headerData.CI = false;
        }


        /// <summary>
        /// Builds inventory increases: one entry per product, holding the summed body Qty at the
        /// header storage bin, location and branch. Rows are skipped when the product is missing or
        /// has Id 0 or below, when Qty is 0, or when the header storage bin Id is not positive. For
        /// example, rows A 5, A 3 and B 2 give A 8 and B 2.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyList()
        {
            List<ProductBalancesData> productsData = new List<ProductBalancesData>();
            foreach (var data in _bodyDataSource)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    // Every entry uses the header storage bin, so this match is effectively on
                    // product Id alone and finds at most one entry.
                    List<ProductBalancesData> existedProductsData = (from x in productsData
                                                                     where x.Product.BaseData.Id.Equals(data.Product.Id) && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)
                                                                     select x).ToList();
                    if (existedProductsData != null && existedProductsData.Count == 0)
                    {
                        ProductBalancesData productsDataObj = new ProductBalancesData();
                        productsDataObj.Product.BaseData = data.Product;
                        productsDataObj.Qty = data.Qty;
                        productsDataObj.StorageBin = _headerData.StorageBin;
                        productsDataObj.Location = _headerData.Location;
                        productsDataObj.Branch.BaseData = _headerData.Branch;
                        productsData.Add(productsDataObj);
                    }
                    else
                    {
                        // A later row for the same product adds its Qty to the entry already
                        // built, so entries stay unique per product.
                        existedProductsData[0].Qty = existedProductsData[0].Qty + data.Qty;
                    }
                }
            }
            return productsData;

        }
        /// <summary>
        /// Builds inventory decreases using the same rules as GetInventoryInputProductQtyList, but
        /// with quantities negated. For example, rows A 5 and A 3 give A -8.
        /// </summary>
        public List<ProductBalancesData> GetInventoryOutputProductQtyList()
        {
            List<ProductBalancesData> productsData = new List<ProductBalancesData>();
            foreach (var data in _bodyDataSource)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    List<ProductBalancesData> existedProductsData = (from x in productsData
                                                                     where x.Product.BaseData.Id.Equals(data.Product.Id) && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)
                                                                     select x).ToList();
                    if (existedProductsData != null && existedProductsData.Count == 0)
                    {
                        ProductBalancesData productsDataObj = new ProductBalancesData();
                        productsDataObj.Product.BaseData = data.Product;
                        // The first row for a product is stored negated, and later rows subtract
                        // from it. The entry therefore always holds minus the summed Qty.
                        productsDataObj.Qty = -data.Qty;
                        productsDataObj.StorageBin = _headerData.StorageBin;
                        productsDataObj.Location = _headerData.Location;
                        productsDataObj.Branch.BaseData = _headerData.Branch;
                        productsData.Add(productsDataObj);
                    }
                    else
                    {
                        existedProductsData[0].Qty = existedProductsData[0].Qty - data.Qty;
                    }
                }
            }
            return productsData;

        }

        /// <summary>
        /// Builds a PendingSetoff element for one body row. It gets a single PendingSetoffData
        /// child only when the row has a pending type above 0 and a positive QtyInBase; otherwise
        /// the element is returned empty.
        /// </summary>
        public XElement GetPendingSetoffDataXElement(ProductionSalesBodyData data)
        {
            XElement sdXEle = new XElement("PendingSetoff");
            int index = 1;
            if (data.PendingTypeId > 0 && data.QtyInBase > 0)
            {
                // The set-off value is the row's QtyInBase, tied to its PendingId and to this
                // voucher's menu item and transaction id. RNo is always 1 because index is never
                // incremented.
                XElement sdXEleObj = new XElement("PendingSetoffData", new XAttribute("PendingId", data.PendingId),
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                 new XAttribute("RNo", index),
                 new XAttribute("PendingSetoffValue", data.QtyInBase));
                sdXEle.Add(sdXEleObj);
            }
            return sdXEle;
        }


    }
}
