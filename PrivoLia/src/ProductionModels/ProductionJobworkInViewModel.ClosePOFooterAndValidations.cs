/*
 * Loads and resets the body grids of the production jobwork-in screen, totals them and checks them
 * before a voucher is saved. Rows arrive as XML elements, either from a pending purchase-order
 * query or from a saved voucher being edited. Each one becomes a ProductionJobworkInBodyData and
 * goes into one of five row collections. Each collection keeps one blank entry row at its end: the
 * fill methods remove or clear it first and append it again last, and the body validations skip
 * that final row. UpdateFooterData recomputes the summary objects from the collections, so it is
 * called after each fill, as FillingValuesForServer does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkInViewModel
    {
        /// <summary>
        /// Builds one invoice-pending row per child element of productsXEle; each attribute is
        /// optional and only the ones present are copied onto the row. A null productsXEle adds no
        /// rows, but the blank entry row is still appended. Convert.ToDateTime, ToInt64 and
        /// ToDecimal read the text in the current culture and throw FormatException on text they
        /// cannot parse.
        /// </summary>
        public void InvoicePendingBodyFillingValues(XElement productsXEle, bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType, bool fromPendingsbtn)
        {

            // When ClearingRequired is false, the trailing blank entry row is removed before new
            // rows are appended; a blank entry row is appended again at the end.
            if (ClearingRequired)
                _bodyDataSourceForInvoicePending.Clear();
            else if (_bodyDataSourceForInvoicePending.Count > 0)
                _bodyDataSourceForInvoicePending.RemoveAt(_bodyDataSourceForInvoicePending.Count - 1);

            if (productsXEle != null)
            {
                foreach (var productEle in productsXEle.Elements())
                {
                    var row = new ProductionJobworkInBodyData(this);

                    if (productEle.Attribute("PendingVNo") != null)
                    {
                        row.PendingVNo = productEle.Attribute("PendingVNo").Value;
                    }
                    if (productEle.Attribute("PendingVNoDate") != null)
                    {
                        row.PendingVDate = Convert.ToDateTime(productEle.Attribute("PendingVNoDate").Value);
                    }
                    if (productEle.Attribute("AgainestTransId") != null)
                    {
                        row.AgainestTransId = Convert.ToInt64(productEle.Attribute("AgainestTransId").Value);
                    }

                    if (productEle.Attribute("PendingQty") != null)
                    {
                        row.PendingQty = Convert.ToDecimal(productEle.Attribute("PendingQty").Value);
                    }
                    if (productEle.Attribute("PendingBalanceQty") != null)
                    {
                        row.PendingBalanceQty = Convert.ToDecimal(productEle.Attribute("PendingBalanceQty").Value);
                    }
                    if (productEle.Attribute("PendingItemId") != null)
                    {
                        // PendingItemId and ProductId both set Product; when an element carries
                        // both, the ProductId lookup further down replaces this one.
                        row.Product = lh.GetMasterDataFromDataBaseUsingMstId(productEle.Attribute("PendingItemId").Value);
                    }
                    if (productEle.Attribute("PendingId") != null)
                    {
                        row.PendingId = Convert.ToInt64(productEle.Attribute("PendingId").Value);
                    }
                    if (productEle.Attribute("PendingValue") != null)
                    {
                        // PendingValue and Qty both write to row.Qty, so an element with both
                        // attributes ends up with the Qty value.
                        row.Qty = Convert.ToDecimal(productEle.Attribute("PendingValue").Value);
                    }
                    if (productEle.Attribute("ProductId") != null)
                    {
                        row.Product = lh.GetMasterDataFromDataBaseUsingMstId(productEle.Attribute("ProductId").Value);
                    }
                    if (productEle.Attribute("Qty") != null)
                    {
                        row.Qty = Convert.ToDecimal(productEle.Attribute("Qty").Value);
                    }
                    // Every parsed row is appended, whether the call comes from the pendings
                    // button or from loading an edited voucher.
                    _bodyDataSourceForInvoicePending.Add(row);
                }
            }
            AddNewRowToTheInvoicePendingDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Asks the database for the pending lines of a purchase order by voucher number and
        /// returns the parsed reply. Only the Purchase_Order pending type sends a query; any other
        /// type returns null, and so does an empty reply.
        /// </summary>
        private XElement GetPendingOrdersList(string voucherNo, TalleTor.LandevelEnums.PendingType pendingType)
        {

            XElement xEle = null;
            if (pendingType.Equals(TalleTor.LandevelEnums.PendingType.Purchase_Order))
            {
                // Request shape: a Voucher element holding one VoucherData element whose
                // attributes carry the voucher number and the PurchaseOrder menu item id as an
                // integer.
                XElement cmdEle = new XElement("Voucher");
                XElement cmdEleVoucherNo = new XElement("VoucherData",
                   new XAttribute("VoucherNo", voucherNo),
                    new XAttribute("MenuItemId", (Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.PurchaseOrder))));

                cmdEle.Add(cmdEleVoucherNo);

                DataConnHelper dataConnHelper = new DataConnHelper();
                // The stored procedure name and transaction type go over as the enum member names,
                // so renaming those enum members changes what is sent.
                string receivedFromServer = dataConnHelper.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.master_GetPendingPO.ToString(), cmdEle, TalleTor.LandevelEnums.TransType.NonTransaction.ToString());

                if (!String.IsNullOrEmpty(receivedFromServer))
                {
                    // XElement.Parse throws XmlException if the non-empty reply is not well-formed
                    // XML.
                    xEle = XElement.Parse(receivedFromServer);

                }
                else
                {
                    xEle = null;
                }
            }

            return xEle;

        }

        /// <summary>
        /// Fills the main body grid with rows for closing a purchase order. Only child elements
        /// named ProductsData become rows; other children are skipped. Unlike the invoice-pending
        /// fill, the non-clearing branch removes the last row without checking the count, so the
        /// grid is expected to hold at least its blank entry row when ClearingRequired is false.
        /// </summary>
        public void BodyFillingValuesForClosePO(XElement productsXEle, bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType)
        {
            if (ClearingRequired)
                _bodyDataSource.Clear();
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            int BOMId = 0;
            foreach (var productEle in productsXEle.Elements())
            {
                BOMId++;
                // BOMId is incremented for every child, including those skipped by this name
                // check.
                if (productEle.Name.ToString() == "ProductsData")
                {
                    var row = new ProductionJobworkInBodyData(this);
                    // ProductId is read without a null check, so each ProductsData element must
                    // carry it or this line throws.
                    row.Product = lh.GetMasterDataFromDataBaseUsingMstId(productEle.Attribute("ProductId").Value);
                    if(row.Product != null)
                    {
                        MstType MstTypeData = new MstType();
                        MstTypeData.Id = row.Product.ParentId;
                        MstTypeData.Name = row.Product.Group.Name;

                        List<MstType> MstList = new List<MstType>();
                        // Adds the product's group to ProductGroupList only when no entry with the
                        // same Id is there yet, so loading many products of one group leaves one
                        // entry for it. The row gets the new MstType object either way, even when
                        // an equal-Id entry was already in the list.
                        MstList = ProductGroupList.Where(x => x.Id.Equals(MstTypeData.Id)).ToList();
                        if (MstList != null && MstList.Count == 0)
                        {
                            ProductGroupList.Add(MstTypeData);
                        }
                        row.ProductsGroupMstType = MstTypeData;

                    }
                    if (productEle.Attribute("SizeId") != null) row.Grade = lh.GetCommonMstData(productEle.Attribute("SizeId").Value);
                    // Every row is stamped with the caller's pending type as an integer.
                    row.PendingTypeId = Convert.ToInt32(pendingType);
                    if (productEle.Attribute("CF") != null)
                        row.CF = Convert.ToDecimal(productEle.Attribute("CF").Value);
                    if (productEle.Attribute("PendingVNo") != null)
                        row.PendingVNo = productEle.Attribute("PendingVNo").Value;
                    if (productEle.Attribute("PendingVNoDate") != null)
                        row.PendingDate = productEle.Attribute("PendingVNoDate").Value;
                    if (productEle.Attribute("PendingQty") != null)
                    {
                        // Quantities from the server are divided by the conversion factor.
                        // Example: PendingQty 120 with CF 12 gives 10. When CF is missing or not
                        // positive the division is skipped and the row's quantity keeps its
                        // default.
                        if (row.CF > 0)
                        {
                            row.PendingQty = Convert.ToDecimal(productEle.Attribute("PendingQty").Value) / row.CF;
                        }

                    }
                    if (productEle.Attribute("PendingBalanceQty") != null)
                    {
                        if (row.CF > 0)
                        {
                            row.PendingBalanceQty = (Convert.ToDecimal(productEle.Attribute("PendingBalanceQty").Value)) / row.CF;
                        }
                    }
                    if (productEle.Attribute("PendingId") != null)
                        row.PendingId = Convert.ToInt64(productEle.Attribute("PendingId").Value);

                    _bodyDataSource.Add(row);
                }

            }
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Resets the header fields of a new voucher: both dates to the current time, the reference
        /// number and remarks to empty, the two quantities to zero, and the attachments. Body rows
        /// are left alone; ClearBody handles those.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.RefBillNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.FinishedProductQty = 0;
            _headerData.ElecUnits = 0;
            DocumentAttachmentClearProcess();
        }

        /// <summary>
        /// Empties all five row collections and gives each one fresh blank entry row, so every grid
        /// keeps its single trailing row that the body validations skip.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            _bodyDataSourceForBOMProducts.Clear();
            _bodyDataSourceForInvoicePending.Clear();
            _bodyDataSourceForScrapProducts.Clear();
            _bodyDataSourceForAdhocProducts.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            AddNewRowToTheBOMProductsGridWithHeaderMstValues();
            AddNewRowToTheScrapProductsGridWithHeaderMstValues();
            AddNewRowToTheAdhocProductsGridWithHeaderMstValues();
            AddNewRowToTheInvoicePendingDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// The blank entry row of the main grid starts with the header's contra account and
        /// executive, so a line typed into it inherits them. Cost totals are then recalculated,
        /// because every path that resets this grid ends here.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            var row = new ProductionJobworkInBodyData(this);
            row.ContraAccount = _headerData.ContraAccount;
            row.Executive = _headerData.Executive;
            _bodyDataSource.Add(row);
            GetTotalValuesOfTotalCostsAndLCostPerUnit();
        }

        /// <summary>
        /// The four blank-row helpers below differ from the main-grid one: they copy no header
        /// values and recalculate nothing.
        /// </summary>
        public void AddNewRowToTheInvoicePendingDataGridWithHeaderMstValues()
        {
            var row = new ProductionJobworkInBodyData(this);
            _bodyDataSourceForInvoicePending.Add(row);
        }

        public void AddNewRowToTheBOMProductsGridWithHeaderMstValues()
        {
            var row = new ProductionJobworkInBodyData(this);
            _bodyDataSourceForBOMProducts.Add(row);
        }

        public void AddNewRowToTheScrapProductsGridWithHeaderMstValues()
        {
            var row = new ProductionJobworkInBodyData(this);
            _bodyDataSourceForScrapProducts.Add(row);
        }
        public void AddNewRowToTheAdhocProductsGridWithHeaderMstValues()
        {
            var row = new ProductionJobworkInBodyData(this);
            _bodyDataSourceForAdhocProducts.Add(row);
        }

        /// <summary>
        /// Recomputes every footer total by summing one column of a row collection, blank entry
        /// rows included. Each summary object takes its sums from its own grid, except NewQty,
        /// ConsumedQty and Lost, which go into the main summary but are summed from the BOM
        /// products grid.
        /// </summary>
        public void UpdateFooterData()
        {
            _summaryData.BOMQty = _bodyDataSource.Sum(x => x.BOMQty);
            _summaryData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
            _summaryData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.DamagedQty = _bodyDataSource.Sum(x => x.DamagedQty);
            _summaryData.ScrapQty = _bodyDataSource.Sum(x => x.ScrapQty);
            _summaryData.FinishedProductQty = _bodyDataSource.Sum(x => x.FinishedProductQty);
            _summaryData.Weight = _bodyDataSource.Sum(x => x.Weight);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.TotalCost = _bodyDataSource.Sum(x => x.TotalCost);
            _summaryData.CostPerUnit = _bodyDataSource.Sum(x => x.CostPerUnit);
            _summaryData.AllocatedCharges = _bodyDataSource.Sum(x => x.AllocatedCharges);
            _summaryData.AllocatedDeduction = _bodyDataSource.Sum(x => x.AllocatedDeduction);
            _summaryData.FGCost = _bodyDataSource.Sum(x => x.FGCost);
            _summaryData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.InclDisc = _bodyDataSource.Sum(x => x.InclDisc);
            _summaryData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _summaryData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.BED = _bodyDataSource.Sum(x => x.BED);
            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);
            _summaryData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _summaryData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);

            _summaryDataForInvoicePending.Qty = _bodyDataSourceForInvoicePending.Sum(x => x.Qty);
            _summaryDataForInvoicePending.Weight = _bodyDataSourceForInvoicePending.Sum(x => x.Weight);

            _summaryDataForBOMProducts.BOMQty = _bodyDataSourceForBOMProducts.Sum(x => x.BOMQty);
            _summaryDataForBOMProducts.BOMPercentage = _bodyDataSourceForBOMProducts.Sum(x => x.BOMPercentage);
            _summaryDataForBOMProducts.EffectiveQty = _bodyDataSourceForBOMProducts.Sum(x => x.EffectiveQty);
            _summaryDataForBOMProducts.ConsumedQty = _bodyDataSourceForBOMProducts.Sum(x => x.ConsumedQty);

            _summaryDataForScrapProducts.SScrapQty = _bodyDataSourceForScrapProducts.Sum(x => x.SScrapQty);
            _summaryDataForScrapProducts.SDamagedQty = _bodyDataSourceForScrapProducts.Sum(x => x.SDamagedQty);
            _summaryDataForScrapProducts.ScrapProductQty = _bodyDataSourceForScrapProducts.Sum(x => x.ScrapProductQty);

            _summaryDataForBOMProducts.FGRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.FGRMQty);
            _summaryDataForBOMProducts.DRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.DRMQty);
            _summaryDataForBOMProducts.SRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.SRMQty);
            // ConsumedElUnits is summed from the main grid even though it sits among the BOM and
            // scrap totals.
            _summaryData.ConsumedElUnits = _bodyDataSource.Sum(x => x.ConsumedElUnits);

            _summaryDataForAdhocProducts.WeightLoss = _bodyDataSourceForAdhocProducts.Sum(x => x.WeightLoss);
            _summaryDataForAdhocProducts.ConsumedWeight = _bodyDataSourceForAdhocProducts.Sum(x => x.ConsumedWeight);

            _summaryData.NewQty = _bodyDataSourceForBOMProducts.Sum(x => x.NewQty);
            _summaryData.ConsumedQty = _bodyDataSourceForBOMProducts.Sum(x => x.ConsumedQty);
            _summaryData.Lost = _bodyDataSourceForBOMProducts.Sum(x => x.Lost);

            // On the ProductionPlanning menu the pending totals computed at the top from the main
            // grid are replaced by the BOM grid's pending totals. This check must stay after those
            // first assignments, or they would overwrite it.
            if (_menuItemId == Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionPlanning))
            {
                _summaryData.PendingQty = _bodyDataSourceForBOMProducts.Sum(x => x.PendingQty);
                _summaryData.PendingBalanceQty = _bodyDataSourceForBOMProducts.Sum(x => x.PendingBalanceQty);
            }

        }

        /// <summary>
        /// Totals charges and deductions separately from their own grid. Callers run it after the
        /// charges grid changes, as FillingValuesForServer does; it is not part of
        /// UpdateFooterData.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        #region validations
        /// <summary>
        /// Passes only when a branch is chosen with an Id above zero. A null branch or an Id of
        /// zero or below fails.
        /// </summary>
        public bool DoHeaderValidation()
        {
            if (_headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same branch-only rule as DoHeaderValidation, under a separate name for
        /// jobwork planning.
        /// </summary>
        public bool DoHeaderValidationForJobworkPlanning()
        {
            if (_headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same branch-only rule again, for assigning standard rates.
        /// </summary>
        public bool DoHeaderValidationForAssignStandardRatesToInventoryInProduction()
        {
            if (_headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Needs branch, location, storage bin and party all set, each with an Id above zero; if
        /// any one is missing or not positive, it fails.
        /// </summary>
        public bool DoHeaderValidationForMaterialIssueAndMaterialReceipts()
        {
            if (_headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns true only when every row except the last has a product Id above zero and a
        /// quantity above zero. The last row is the blank entry row and is never checked. Example:
        /// with three rows, rows one and two are checked and the first failure returns false. A
        /// grid holding only its blank row returns false, because isValid is never set.
        /// </summary>
        public bool DoBodyValidation()
        {
            bool isValid = false;
            int cntr = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var row in _bodyDataSource)
                {
                    cntr++;

                    if (cntr < _bodyDataSource.Count)
                    {
                        // Product is dereferenced without a null check, so a non-final row whose
                        // product is unset throws here instead of failing validation.
                        if (row.Product.Id > 0 && row.Qty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Same walk as DoBodyValidation, but each checked row needs a positive Close value instead
        /// of a positive Qty.
        /// </summary>
        public bool DoBodyValidationForClosePO()
        {
            bool isValid = false;
            int cntr = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var row in _bodyDataSource)
                {
                    cntr++;

                    if (cntr < _bodyDataSource.Count)
                    {
                        if (row.Product.Id > 0 && row.Close > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Same walk again, checking only that each non-final row has a product Id above zero;
        /// quantities are not looked at.
        /// </summary>
        public bool DoBodyValidationForAssignStandardRatesToInventoryInProduction()
        {
            bool isValid = false;
            int cntr = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var row in _bodyDataSource)
                {
                    cntr++;

                    if (cntr < _bodyDataSource.Count)
                    {
                        if (row.Product.Id > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return isValid;
        }
        #endregion

        /// <summary>
        /// Entry point for loading a saved voucher into the screen. It hands the XML straight to
        /// FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks the grandchildren of editedDataXEle and sends each section by element name to its
        /// filler. Sections are handled in document order, and footer totals are recomputed after
        /// each body section. When requiredClear is false the Header and AddToCostValues sections
        /// are skipped entirely, so existing header values stay in place.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (var editedDataEle in editedDataXEle.Elements())
            {
                foreach (var paramEle in editedDataEle.Elements())
                {
                    if (paramEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                            HeaderFillingValues(paramEle, editMode);
                    }

                    else if (paramEle.Name.ToString() == "AddToCostValues")
                    {
                        if (requiredClear)
                            AddToCostValuesFilling(paramEle);
                    }

                    else if (paramEle.Name.ToString() == "Products")
                    {
                        // The Products section is ignored on the ProductionPlanning menu. There
                        // the pending totals come from the BOM grid, as UpdateFooterData shows.
                        if (_menuItemId != Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.ProductionPlanning))
                        {
                            BodyFillingValues(paramEle, requiredClear, 0, false);
                            UpdateFooterData();
                        }
                    }
                    else if (paramEle.Name.ToString() == "BOMProducts")
                    {
                        // BOMProducts is always passed false for the clearing flag, whatever
                        // requiredClear is.
                        BodyFillingValues(paramEle, false, 0, false);
                        UpdateFooterData();
                    }

                    else if (paramEle.Name.ToString() == "ChargesDeductions")
                    {
                        // Charges and deductions use their own summary method; UpdateFooterData
                        // does not total them.
                        ChargesDeductionsFillingValues(paramEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (paramEle.Name.ToString() == "Pendings")
                    {
                        // Pending type zero is passed and the pendings-button flag is false; the
                        // parsed rows are still appended.
                        InvoicePendingBodyFillingValues(paramEle, requiredClear, 0, false);
                        UpdateFooterData();
                    }
                    else if (paramEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Existing attachments are cleared before the saved ones are loaded, so
                        // loading a voucher replaces the attachment list instead of adding to it.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(paramEle);
                    }
                }
            }
        }
    }
}
