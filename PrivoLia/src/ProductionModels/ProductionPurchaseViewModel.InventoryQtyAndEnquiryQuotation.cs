/*
 * Manages the body rows of a production purchase screen: it resets header and body state, rebuilds
 * rows from enquiry or quotation XML, recomputes per-row landed costs, and turns the rows into
 * stock-movement lists and XML payloads. These methods share the _bodyDataSource collection and
 * the _headerData values, so results depend on what the grid currently holds. The last grid row is
 * the blank entry row that AddNewRowToTheDataGridWithHeaderMstValues appends; the loader and the
 * set-off validation both account for it. The inventory builders total quantities per product and
 * bin using the header's bins. The XML builders number only the rows they emit, with a running
 * RNo.
 */
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        /// <summary>
        /// Empties the body and then immediately adds one blank entry row, so the grid is never
        /// left without a row to type into. The bill adjustment, taxable charge and payment
        /// collections are cleared after that row is added.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _taxableChargesDataSource.Clear();
            _paymentsDataSource.Clear();
            _bodyDataSourceForPayments.Clear();
        }

        /// <summary>
        /// Builds the blank entry row and seeds it with the header's contra account, executive and
        /// location, so each new line starts with the header defaults.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ProductioPurchaseBodyData productioPurchaseBodyData = new ProductioPurchaseBodyData(this);
            productioPurchaseBodyData.ContraAccount = _headerData.ContraAccount;
            productioPurchaseBodyData.Executive = _headerData.Executive;
            productioPurchaseBodyData.Location = _headerData.Location;
            // The balance is looked up only when a storage bin with a positive Id is set; the
            // product passed in is whatever the fresh row holds.
            if (_headerData.StorageBin!=null && _headerData.StorageBin.Id>0)
            {
                productioPurchaseBodyData.Balance= productioPurchaseBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id,_headerData.Location.Id,_headerData.StorageBin.Id, productioPurchaseBodyData.Product);
            }
            // This check runs after the storage-bin one, so when both bins are set, the accepted
            // bin's balance overwrites the storage bin's.
            if (_headerData.AcceptedBin != null && _headerData.AcceptedBin.Id > 0)
            {
                productioPurchaseBodyData.Balance = productioPurchaseBodyData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id, productioPurchaseBodyData.Product);
            }
            // Costs are recomputed before the new row is added, so this pass covers only the
            // existing rows and the blank row is not part of it.
            GetTotalValuesOfOtherCostsAndLandedCostPerUnit();
            _bodyDataSource.Add(productioPurchaseBodyData);
        }

        /// <summary>
        /// Resets the header's editable fields for a new entry: every date is set to the current
        /// time, the text fields are emptied, the duty and manual-tax amounts are set to zero and
        /// both flags are set to false; the attachment paths are then cleared as well.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = System.DateTime.Now;
            _headerData.RefBillDate = System.DateTime.Now;
            _headerData.DueDate = System.DateTime.Now;
            _headerData.LRDate = System.DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.ManualTaxes = 0;
            _headerData.Inclusive = false;
            _headerData.FCForm = false;
            _headerData.BED = 0;
            _headerData.EdCess = 0;
            _headerData.SHEdCess = 0;
            _headerData.AddlDuty = 0;
            _headerData.InstrumentType = string.Empty;
            _headerData.InstrumentDetails = string.Empty;
            _headerData.InstrumentNo = string.Empty;
            _headerData.InstrumentDate = System.DateTime.Now;
            DocumentAttachmentClearProcess();
        }

        /// <summary>
        /// Blanks all three attachment path slots; the attachment object itself is kept.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
        }

        /// <summary>
        /// Builds the stock-in movements for the header storage bin, with one entry per product.
        /// For example, two rows of product 7 with Qty 3 and 2 and bin 5 give a single entry for
        /// product 7 in bin 5 with Qty 5.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyList()
        {
            List<ProductBalancesData> inventoryInputList = new List<ProductBalancesData>();
            foreach (var data in _bodyDataSource)
            {
                // Rows with no product, a product Id of 0 or a zero Qty are skipped, and so is
                // every row when the header bin Id is not positive. The header's StorageBin is
                // read directly here, so it must not be null.
                if (data.Product!=null && data.Product.Id > 0 && data.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    // Looks for an entry already collected for the same product and bin; since
                    // every entry here uses the header bin, this in effect groups by product.
                    List<ProductBalancesData> inventoryInputTempList = inventoryInputList.Where(x => x.Product.BaseData.Id.Equals(data.Product.Id)
                    && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)).ToList();
                    if (inventoryInputTempList != null && inventoryInputTempList.Count == 0)
                    {
                        ProductBalancesData productBalancesData = new ProductBalancesData();
                        productBalancesData.Product.BaseData = data.Product;
                        productBalancesData.Qty = data.Qty;
                        productBalancesData.StorageBin = _headerData.StorageBin; ;
                        productBalancesData.Location = _headerData.Location;
                        productBalancesData.Branch.BaseData = _headerData.Branch;
                        inventoryInputList.Add(productBalancesData);
                    }
                    else
                    {
                        // A match already exists, so the row's Qty is added to the first matched
                        // entry instead of creating a duplicate.
                        inventoryInputTempList[0].Qty = inventoryInputTempList[0].Qty + data.Qty;
                    }
                }
            }
            return inventoryInputList;
        }

        /// <summary>
        /// Same grouping as the storage-bin version, but it targets the header's accepted bin and
        /// totals each row's AcceptedQty.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyListForMaterialReceiptsAcceptedBin()
        {
            List<ProductBalancesData> inventoryInputList = new List<ProductBalancesData>();
            foreach (var data in _bodyDataSource)
            {
                // The row filter still tests Qty, not AcceptedQty, so a row with a nonzero Qty and
                // a zero AcceptedQty creates an entry with a quantity of 0.
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.AcceptedBin.Id > 0)
                {
                    List<ProductBalancesData> inventoryInputTempList = inventoryInputList.Where(x => x.Product.BaseData.Id.Equals(data.Product.Id)
                    && x.StorageBin.Id.Equals(_headerData.AcceptedBin.Id)).ToList();
                    if (inventoryInputTempList != null && inventoryInputTempList.Count == 0)
                    {
                        ProductBalancesData productBalancesData = new ProductBalancesData();
                        productBalancesData.Product.BaseData = data.Product;
                        // The first row for a product starts the total at its AcceptedQty; later
                        // rows for that product add to it.
                        productBalancesData.Qty = data.AcceptedQty;
                        productBalancesData.StorageBin = _headerData.AcceptedBin; ;
                        productBalancesData.Location = _headerData.Location;
                        productBalancesData.Branch.BaseData = _headerData.Branch;
                        inventoryInputList.Add(productBalancesData);
                    }
                    else
                    {
                        inventoryInputTempList[0].Qty = inventoryInputTempList[0].Qty + data.AcceptedQty;
                    }
                }
            }
            return inventoryInputList;
        }

        /// <summary>
        /// Same grouping again, this time for the header's rejected bin, totalling each row's
        /// RejectedQty; the header's RejectedBin must not be null.
        /// </summary>
        public List<ProductBalancesData> GetInventoryInputProductQtyListForMaterialReceiptsRejectedBin()
        {
            List<ProductBalancesData> inventoryInputList = new List<ProductBalancesData>();
            foreach (var data in _bodyDataSource)
            {
                // As in the accepted-bin version, rows are filtered on Qty while the total is
                // built from RejectedQty.
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.RejectedBin.Id > 0)
                {
                    List<ProductBalancesData> inventoryInputTempList = inventoryInputList.Where(x => x.Product.BaseData.Id.Equals(data.Product.Id)
                    && x.StorageBin.Id.Equals(_headerData.RejectedBin.Id)).ToList();
                    if (inventoryInputTempList != null && inventoryInputTempList.Count == 0)
                    {
                        ProductBalancesData productBalancesData = new ProductBalancesData();
                        productBalancesData.Product.BaseData = data.Product;
                        productBalancesData.Qty = data.RejectedQty;
                        productBalancesData.StorageBin = _headerData.RejectedBin; ;
                        productBalancesData.Location = _headerData.Location;
                        productBalancesData.Branch.BaseData = _headerData.Branch;
                        inventoryInputList.Add(productBalancesData);
                    }
                    else
                    {
                        inventoryInputTempList[0].Qty = inventoryInputTempList[0].Qty + data.RejectedQty;
                    }
                }
            }
            return inventoryInputList;
        }

        /// <summary>
        /// Builds stock-out movements for the header storage bin, so the quantities are negated.
        /// For example, rows of product 7 with Qty 3 and 2 give one entry with Qty -5.
        /// </summary>
        public List<ProductBalancesData> GetInventoryOutputProductQtyList()
        {
            List<ProductBalancesData> inventoryInputList = new List<ProductBalancesData>();
            foreach (var data in _bodyDataSource)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0 && _headerData.StorageBin.Id > 0)
                {
                    List<ProductBalancesData> inventoryInputTempList = inventoryInputList.Where(x => x.Product.BaseData.Id.Equals(data.Product.Id)
                    && x.StorageBin.Id.Equals(_headerData.StorageBin.Id)).ToList();
                    if (inventoryInputTempList != null && inventoryInputTempList.Count == 0)
                    {
                        ProductBalancesData productBalancesData = new ProductBalancesData();
                        productBalancesData.Product.BaseData = data.Product;
                        // A new entry starts at the negated Qty, and later matching rows subtract
                        // theirs, so the total stays negative for positive quantities.
                        productBalancesData.Qty = -data.Qty;
                        productBalancesData.StorageBin = _headerData.StorageBin;;
                        productBalancesData.Location = _headerData.Location;
                        productBalancesData.Branch.BaseData = _headerData.Branch;
                        inventoryInputList.Add(productBalancesData);
                    }
                    else
                    {
                        inventoryInputTempList[0].Qty = inventoryInputTempList[0].Qty - data.Qty;
                    }
                }
            }
            return inventoryInputList;
        }

        /// <summary>
        /// Totals Qty per product Id across all body rows, ignoring bins. For example, rows of
        /// product 4 with Qty 2 and 5 and product 9 with Qty 1 give {4: 7, 9: 1}.
        /// </summary>
        public Dictionary<long, decimal> GetInventoryInputProductQtyDictionary()
        {
            Dictionary<long, decimal> lines1 = new Dictionary<long, decimal>();
            foreach (ProductioPurchaseBodyData data in _bodyDataSource)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty != 0)
                {
                    // The first row for a product adds the key; later rows add to the stored
                    // total, so no key is ever added twice.
                    if (!lines1.Keys.Contains(data.Product.Id))
                    {
                        lines1.Add(data.Product.Id, data.Qty);
                    }
                    else
                    {
                        lines1[data.Product.Id] = lines1[data.Product.Id] + data.Qty;
                    }
                }
            }
            return lines1;
        }

        /// <summary>
        /// Builds the set-off XML for a quotation: one PendingSetoffData element per row with a
        /// positive Qty, carrying the row's PendingId, this screen's menu item and transaction ids,
        /// and the Qty as the set-off value.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPurchaseQuotation()
        {
            XElement pendingSetoffDataXEle = new XElement("PendingSetoff");
            // RNo counts emitted elements only. For example, rows with Qty 4, 0 and 6 produce RNo
            // 1 and 2.
            int serialNo = 0;
            foreach (ProductioPurchaseBodyData data in _bodyDataSource)
            {
                // Rows with zero or negative Qty, including a blank entry row, produce no element.
                if (data.Qty > 0 )
                {
                    serialNo = serialNo + 1;
                    XElement pendingSetoffDataEle = new XElement("PendingSetoffData",
                                                               new XAttribute("PendingId", data.PendingId),
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("RNo", serialNo),
                                                               new XAttribute("PendingSetoffValue", data.Qty)
                                                               );
                    pendingSetoffDataXEle.Add(pendingSetoffDataEle);
                }
            }
            return pendingSetoffDataXEle;
        }

        /// <summary>
        /// Builds the set-off XML for an enquiry cancellation. Only rows flagged Cancel are
        /// emitted, and each one sets off its full Qty.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPurchaseEnquiryCancellation()
        {
            XElement pendingSetoffDataXEle = new XElement("PendingSetoff");
            int serialNo = 0;
            foreach (ProductioPurchaseBodyData data in _bodyDataSource)
            {
                //canceling for the current line item
                if (data.Cancel)
                {
                    serialNo = serialNo + 1;
                    XElement pendingSetoffDataEle = new XElement("PendingSetoffData",
                                                               new XAttribute("PendingId", data.PendingId),
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("RNo", serialNo),
                                                               new XAttribute("PendingSetoffValue", data.Qty)
                                                               );
                    pendingSetoffDataXEle.Add(pendingSetoffDataEle);
                }
            }
            return pendingSetoffDataXEle;
        }

        /// <summary>
        /// Builds the set-off XML for a quotation cancellation, emitting the row's CancelQty rather
        /// than its Qty as the set-off value.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForPurchaseQuotationCancellation()
        {
            XElement pendingSetoffDataXEle = new XElement("PendingSetoff");
            int serialNo = 0;
            foreach (ProductioPurchaseBodyData data in _bodyDataSource)
            {
                // Only rows with a positive CancelQty are emitted, so RNo numbers just the
                // cancelled rows.
                if (data.CancelQty>0)
                {
                    serialNo = serialNo + 1;
                    XElement pendingSetoffDataEle = new XElement("PendingSetoffData",
                                                               new XAttribute("PendingId", data.PendingId),
                                                               new XAttribute("MenuItemId", _menuItemId),
                                                               new XAttribute("TransId", _transId),
                                                               new XAttribute("RNo", serialNo),
                                                               new XAttribute("PendingSetoffValue", data.CancelQty)
                                                               );
                    pendingSetoffDataXEle.Add(pendingSetoffDataEle);
                }
            }
            return pendingSetoffDataXEle;
        }

        /// <summary>
        /// Builds the per-line other-cost XML. AlcCharges carries the row's LWC and AlcChargesInCC
        /// carries its LWAC, TotalValue carries LandedCost and LCPerUnit carries LandedCostPerUnit;
        /// every other allocation attribute is written as 0.
        /// </summary>
        public XElement GetLinewiseOtherCostsDataXEle()
        {
            XElement lineWiseOtherCostsDataXEle = new XElement("LineWiseOtherCosts");
            int serialNo = 0;
            foreach (ProductioPurchaseBodyData data in _bodyDataSource)
            {
                // Only product rows with a positive Qty are emitted, which matches the rows that
                // GetTotalValuesOfOtherCostsAndLandedCostPerUnit gives a nonzero landed cost.
                if (data.Product != null && data.Product.Id > 0 && data.Qty > 0)
                {
                    serialNo = serialNo + 1;
                    XElement lineWiseOtherCostsDataEle = new XElement("LineWiseOtherCostsData",
                                                                  new XAttribute("MenuItemId", _menuItemId),
                                                                  new XAttribute("TransId", _transId),
                                                                  new XAttribute("RNo", serialNo),
                                                                  new XAttribute("AlcTaxes", 0),
                                                                  new XAttribute("AlcTaxesInCC", 0),
                                                                  new XAttribute("AlcCharges", data.LWC),
                                                                  new XAttribute("AlcChargesInCC", data.LWAC),
                                                                  new XAttribute("AlcDeduction", 0),
                                                                  new XAttribute("AlcDeductionInCC", 0),
                                                                  new XAttribute("AlcOtherCost", 0),
                                                                  new XAttribute("AlcOtherCostInCC", 0),
                                                                  new XAttribute("TotalValue", data.LandedCost),
                                                                  new XAttribute("TotalValueInCC", 0),
                                                                  new XAttribute("LCPerUnit", data.LandedCostPerUnit),
                                                                  new XAttribute("LCPerUnitInCC", 0)
                                                                  );
                    lineWiseOtherCostsDataXEle.Add(lineWiseOtherCostsDataEle);
                }
            }
            return lineWiseOtherCostsDataXEle;
        }

        /// <summary>
        /// Always returns exactly one AddToCostValuesData element, whose CDByValue is the
        /// taxable-charges header's PreVAT and whose other cost fields are 0.
        /// </summary>
        public XElement GetAddToCostValuesDataXEle()
        {
            XElement addToCostValuesDataXEle = new XElement("AddToCostValues");
            XElement addToCostValuesDataEle = new XElement("AddToCostValuesData",
                                                          new XAttribute("MenuItemId", _menuItemId),
                                                          new XAttribute("TransId", _transId),
                                                          new XAttribute("CDByValue", _taxableChargesHeaderData.PreVAT),
                                                          new XAttribute("CDByQty", 0),
                                                          new XAttribute("OCByValue", 0),
                                                          new XAttribute("OCByQty", 0)
                                                          );
            addToCostValuesDataXEle.Add(addToCostValuesDataEle);
            return addToCostValuesDataXEle;
        }

        /// <summary>
        /// Recomputes the totals and landed cost of every body row in place, then calls
        /// UpdateFooterData once, after all rows are done.
        /// </summary>
        public void GetTotalValuesOfOtherCostsAndLandedCostPerUnit()
        {
            foreach (ProductioPurchaseBodyData eachBodyData in _bodyDataSource)
            {
                // For example, AssVal 100, charges 10, deduction 5, other cost 2 and taxes 3 give
                // 110; with an ExchangeRate of 2, TotalValueInCC is 220.
                eachBodyData.TotalValue = eachBodyData.AssVal + eachBodyData.AllocatedCharges - eachBodyData.AllocatedDeduction + eachBodyData.AllocatedOtherCost + eachBodyData.AllocatedTaxes;
                eachBodyData.TotalValueInCC = _headerData.ExchangeRate * eachBodyData.TotalValue;
                // Landed cost per unit divides by Qty, so rows with zero or negative Qty get all
                // three landed-cost fields set to 0 instead of a division by zero. For example,
                // Net 110, LWAC 4, LWC 6 and Qty 4 give LandedCost 120 and 30 per unit.
                if (eachBodyData.Qty > 0)
                {
                    eachBodyData.LandedCost = eachBodyData.Net + eachBodyData.LWAC + eachBodyData.LWC;
                    eachBodyData.LandedCostPerUnit = eachBodyData.LandedCost / eachBodyData.Qty;
                    eachBodyData.LandedCostPerUnitInCC = _headerData.ExchangeRate * eachBodyData.LandedCostPerUnit;
                }
                else
                { 
                    eachBodyData.LandedCost = 0;
                    eachBodyData.LandedCostPerUnit = 0;
                    eachBodyData.LandedCostPerUnitInCC = 0;
                }
            }
            // This runs after every row is updated, so the footer is refreshed from the new row
            // values.
            UpdateFooterData();
        }

        /// <summary>
        /// Loads body rows from a products XML element, for an enquiry or quotation. It either
        /// replaces all rows or appends after dropping the blank entry row, then adds a fresh blank
        /// row at the end. When fromPendingsbtn is true, only rows with a positive pending balance
        /// are kept.
        /// </summary>
        public void BodyFillingValuesForEnquriyAndQuotation(XElement productsXEle, PendingType pendingType,bool ClearingRequired, bool fromPendingsbtn)
        {
            // When not clearing, only the last row is removed, since it is the blank entry row;
            // the earlier rows stay, and the loaded rows are appended after them.
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // An empty body has no entry row to drop.
                if (_bodyDataSource.Count > 0)
                {
                    _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
                }
            }
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    ProductioPurchaseBodyData productioPurchaseBodyData = new ProductioPurchaseBodyData(this);
                    // Only child elements named ProductsData become rows. ProductId, CF, UnitId
                    // and LineInfo are read without null checks, so each ProductsData element must
                    // carry these attributes.
                    productioPurchaseBodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    if (productioPurchaseBodyData.Location.Id == 0)
                    {
                        productioPurchaseBodyData.Location = _headerData.Location;
                    }
                    // CF is the unit conversion factor used to turn base quantities into row
                    // units; a CF of 0 makes the divisions below throw.
                    productioPurchaseBodyData.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        productioPurchaseBodyData.EnquiryNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }
                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        // Pending quantities come in base units and are divided by CF. For
                        // example, a PendingQty of 24 with a CF of 12 gives 2.
                        productioPurchaseBodyData.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value)/ productioPurchaseBodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        productioPurchaseBodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value)/ productioPurchaseBodyData.CF;
                    }
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        productioPurchaseBodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }
                    // Unlike Qty, the unit is read without a null check, so a missing UnitId
                    // attribute throws.
                    productioPurchaseBodyData.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    //if balance is there then, the qty will be loaded of pending balance qty.
                    if (productioPurchaseBodyData.PendingBalanceQty > 0)
                    {
                        // A positive pending balance takes priority over the Qty and QtyInBase
                        // attributes. Qty is then set to the balance and QtyInBase to it times CF.
                        productioPurchaseBodyData.Qty = productioPurchaseBodyData.PendingBalanceQty;
                        productioPurchaseBodyData.QtyInBase = productioPurchaseBodyData.PendingBalanceQty * productioPurchaseBodyData.CF;
                    }
                    else
                    {
                        // With no positive pending balance, Qty and QtyInBase are read as given,
                        // and both attributes must then be present.
                        productioPurchaseBodyData.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                        productioPurchaseBodyData.QtyInBase = Convert.ToDecimal(productsDataXEle.Attribute("QtyInBase").Value);
                    }
                    if (productsDataXEle.Attribute("Narration1")!=null)
                    {
                        productioPurchaseBodyData.Thickness = productsDataXEle.Attribute("Narration1").Value;
                    }
                    if(productsDataXEle.Attribute("Narration2")!=null)
                    {
                        productioPurchaseBodyData.Width = productsDataXEle.Attribute("Narration2").Value;
                    }
                    // An EnquiryNo attribute overrides any number taken from PendingVNo above.
                    if (productsDataXEle.Attribute("EnquiryNo")!=null)
                    {
                        productioPurchaseBodyData.EnquiryNo = productsDataXEle.Attribute("EnquiryNo").Value;
                    }
                    if (productsDataXEle.Attribute("EnquiryDate") != null)
                    {
                        productioPurchaseBodyData.EnquiryDate = Convert.ToDateTime(productsDataXEle.Attribute("EnquiryDate").Value);
                    }
                    // For enquiry rows on the purchase invoice screen, the enquiry number and date
                    // are replaced by those of the matching pending purchase order line, when one
                    // is found.
                    if (pendingType.Equals(PendingType.PurchaseEnquiry))
                    {
                        if (_menuItemId == Convert.ToInt32(MenuItemId.PurchaseInvoice))
                        {
                            XElement pendingOrdersList = GetPendingOrdersList(productioPurchaseBodyData.EnquiryNo, pendingType);
                            if (pendingOrdersList != null)
                            {
                                // The order line is matched by RNo, and the first match wins;
                                // every element in the pending list must have an RNo attribute.
                                List<XElement> filteredData = pendingOrdersList.Elements().Where(x => x.Attribute("RNo").Value.Equals(productsDataXEle.Attribute("RNo").Value)).ToList();
                                if (filteredData != null && filteredData.Count > 0)
                                {
                                    if (filteredData[0].Attribute("PendingVNo") != null)
                                    {
                                        productioPurchaseBodyData.EnquiryNo = filteredData[0].Attribute("PendingVNo").Value;
                                    }
                                    if (filteredData[0].Attribute("PendingVNoDate") != null)
                                    {
                                        productioPurchaseBodyData.EnquiryDate = Convert.ToDateTime(filteredData[0].Attribute("PendingVNoDate").Value);
                                    }
                                }
                            }
                        }
                    }
                    if (productsDataXEle.Attribute("Agent") != null)
                    {
                        productioPurchaseBodyData.TransportType = lh.GetCommonMstData(productsDataXEle.Attribute("Agent").Value);
                    }
                    if (productsDataXEle.Attribute("Date1") != null)
                    {
                        productioPurchaseBodyData.DeliveryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                        productioPurchaseBodyData.PartyDeliveryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                    }
                    if (productsDataXEle.Attribute("ExecutiveId") != null)
                    {
                        productioPurchaseBodyData.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);
                    }
                    if (productsDataXEle.Attribute("PartyAccountId") != null)
                    {
                        productioPurchaseBodyData.PartyAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("PartyAccountId").Value);
                    }
                    // LineInfo is required; a missing attribute throws before the row is added.
                    productioPurchaseBodyData.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    // When loading from the pendings button, fully set-off lines (balance 0 or
                    // less) are dropped; otherwise every parsed row is added.
                    if (fromPendingsbtn)
                    {
                        if (productioPurchaseBodyData.PendingBalanceQty > 0)
                        {
                            _bodyDataSource.Add(productioPurchaseBodyData);
                        }
                    }
                    else
                    {
                        _bodyDataSource.Add(productioPurchaseBodyData);
                    }
                }
            }
            // Restores the blank entry row at the end, which also recomputes landed costs for the
            // loaded rows.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Fetches the pending purchase order lines for a voucher number. It returns null for any
        /// pending type other than PurchaseEnquiry or when the database returns an empty result.
        /// </summary>
        private XElement GetPendingOrdersList(string voucherNo, PendingType pendingType)
        {
            XElement pendingOrdersList = null;
            if (pendingType.Equals(PendingType.PurchaseEnquiry))
            {
                XElement voucherXEle = new XElement("Voucher");
                XElement voucherDataXEle = new XElement("VoucherData",
                                                     new XAttribute("VoucherNo", voucherNo),
                                                     new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.PurchaseOrder))
                                                     );
                voucherXEle.Add(voucherDataXEle);
                DataConnHelper dataConnHelper = new DataConnHelper();
                // The request is a Voucher/VoucherData element carrying the voucher number and the
                // purchase order menu id, sent to the GetPendingVoucherList procedure as a select;
                // a non-empty result is parsed as XML.
                string result = dataConnHelper.GetResultFromDataBase(SPName.GetPendingVoucherList.ToString(), voucherXEle, TransType.Select.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    pendingOrdersList = XElement.Parse(result);
                }
                else
                {
                    pendingOrdersList = null;
                }
            }
            return pendingOrdersList;
        }

        /// <summary>
        /// Collects each ProductsData element's PendingId and PendingBalanceQty into sampleList
        /// rather than the grid. A null input adds nothing, and the balance is stored as given with
        /// no CF division.
        /// </summary>
        public void BodyFillingValuesForPEofCQ(XElement purchaseEnquiryXEle)
        {
            if (purchaseEnquiryXEle != null)
            {
                foreach (XElement productsDataXEle in purchaseEnquiryXEle.Elements())
                {
                    ProductioPurchaseBodyData productioPurchaseBodyData = new ProductioPurchaseBodyData(this);
                    if (productsDataXEle.Name.ToString() == "ProductsData")
                    {
                        if (productsDataXEle.Attribute("PendingId") != null)
                        {
                            productioPurchaseBodyData.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        }
                        if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                        {
                            productioPurchaseBodyData.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value);
                        }
                        // Only ProductsData elements are collected; other children are skipped, so
                        // the row built for them is never used.
                        sampleList.Add(productioPurchaseBodyData);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the products whose row Qty is below the quantity already set off against them
        /// (PVPendingSetOffQty), for reporting to the user. An empty list means every row passes.
        /// </summary>
        public List<TransactionsModel.NegativeBalancesData> DoNotAllowQtyLessThanThePendingSetOffQtyValidation()
        {
            List<TransactionsModel.NegativeBalancesData> negativeBalancesDatasList = new List<TransactionsModel.NegativeBalancesData>();
            int serialNo = 0;
            foreach (ProductioPurchaseBodyData eachBodyData in _bodyDataSource)
            {
                serialNo = serialNo + 1;
                //the last row is the empty entry row and is not taken into consideration.
                if (serialNo < _bodyDataSource.Count)
                {
                    // For example, a row with Qty 3 and PVPendingSetOffQty 5 is reported with its
                    // product name and description, while a row with Qty 5 and PVPendingSetOffQty
                    // 5 passes.
                    if (eachBodyData.Qty < eachBodyData.PVPendingSetOffQty)
                    {
                        TransactionsModel.NegativeBalancesData negativeBalancesData = new TransactionsModel.NegativeBalancesData();
                        negativeBalancesData.Product = eachBodyData.Product.Name;
                        negativeBalancesData.Description = eachBodyData.Product.Description;
                        negativeBalancesDatasList.Add(negativeBalancesData);
                    }
                }
            }
            return negativeBalancesDatasList;
        }
    }
}
