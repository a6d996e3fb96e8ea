/*
 * Keeps the jobwork view model's footer totals in step with its grids, checks header and body
 * input, and loads a saved voucher's XML back into the model for editing. Totals are rebuilt by
 * summing each body collection into its matching summary object, and the menu item id decides
 * where the pending quantities come from. The edit loader walks the XML's section elements, passes
 * each one to its filling routine, then recomputes the totals so the footer matches the rows just
 * loaded. Header checks require each needed lookup to be non-null with a positive Id, and body
 * checks look only at rows before the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalleTor;
using TalleTor.DataModel;
using System.Xml.Linq;
using System.Windows;
using PrivoLia.TransactionsModel;
using System.IO;


namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkViewModel
    {
        #region Procedures..

        #region Footer procedures..

        /// <summary>
        /// Recomputes every footer total from scratch rather than adjusting it, so it can be called
        /// after any change to any collection; an empty collection sums to 0. For example, body
        /// rows with Qty 5, 3 and 0 give a footer Qty of 8.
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
            //for Invoice Pending..
            _summaryDataForInvoicePending.Qty = _bodyDataSourceForInvoicePending.Sum(x => x.Qty);
            _summaryDataForInvoicePending.Weight = _bodyDataSourceForInvoicePending.Sum(x => x.Weight);
            //For BOM
            _summaryDataForBOMProducts.BOMQty = _bodyDataSourceForBOMProducts.Sum(x => x.BOMQty);
            _summaryDataForBOMProducts.BOMPercentage = _bodyDataSourceForBOMProducts.Sum(x => x.BOMPercentage);
            _summaryDataForBOMProducts.EffectiveQty = _bodyDataSourceForBOMProducts.Sum(x => x.EffectiveQty);
            _summaryDataForBOMProducts.ConsumedQty = _bodyDataSourceForBOMProducts.Sum(x => x.ConsumedQty);
            //for Scrap..
            _summaryDataForScrapProducts.SScrapQty = _bodyDataSourceForScrapProducts.Sum(x => x.SScrapQty);
            _summaryDataForScrapProducts.SDamagedQty = _bodyDataSourceForScrapProducts.Sum(x => x.SDamagedQty);
            _summaryDataForScrapProducts.ScrapProductQty = _bodyDataSourceForScrapProducts.Sum(x => x.ScrapProductQty);
            // for Recovery Materials..
            _summaryDataForBOMProducts.FGRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.FGRMQty);
            _summaryDataForBOMProducts.DRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.DRMQty);
            _summaryDataForBOMProducts.SRMQty = _bodyDataSourceForBOMProducts.Sum(x => x.SRMQty);
            // for Consumable products..
            _summaryData.ConsumedElUnits = _bodyDataSource.Sum(x => x.ConsumedElUnits);

            _summaryDataForAdhocProducts.WeightLoss = _bodyDataSourceForAdhocProducts.Sum(x => x.WeightLoss);
            _summaryDataForAdhocProducts.ConsumedWeight = _bodyDataSourceForAdhocProducts.Sum(x => x.ConsumedWeight);
            // These three main-summary totals are summed from the BOM products collection, not
            // from the main body rows.
            _summaryData.ConsumedQty = _bodyDataSourceForBOMProducts.Sum(x => x.ConsumedQty);
            _summaryData.NewQty = _bodyDataSourceForBOMProducts.Sum(x => x.NewQty);
            _summaryData.Lost = _bodyDataSourceForBOMProducts.Sum(x => x.Lost);
            // For the material receipts menu, the pending totals set from the main body above are
            // overwritten with BOM product sums. This block must stay after those earlier
            // assignments, or the body values would win.
            if (_menuItemId == Convert.ToInt32((int)LandevelEnums.MenuItemId.Jobwork_MaterialReceipts))
            {
                _summaryData.PendingQty = _bodyDataSourceForBOMProducts.Sum(x => x.PendingQty);
                _summaryData.PendingBalanceQty = _bodyDataSourceForBOMProducts.Sum(x => x.PendingBalanceQty);
            }
        }

        /// <summary>
        /// Charges and deductions totals are kept apart from UpdateFooterData and are refreshed
        /// after the ChargesDeductions section is loaded.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        #endregion

        #region Header and body Validations..

        /// <summary>
        /// Returns true only when a Branch is chosen and its Id is positive. A null Branch, or a
        /// Branch with Id 0, returns false.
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
        /// Uses the same Branch-only rule as DoHeaderValidation.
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
        /// Uses the same Branch-only rule, applied to the standard-rate assignment screen.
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
        /// All four null checks run before any Id is read, and &amp;&amp; short-circuits, so a
        /// missing lookup returns false instead of throwing. Each of the four Ids must also be
        /// above 0.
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
        /// Uses the material issue rule plus a destination storage bin, so five lookups must be set
        /// with positive Ids.
        /// </summary>
        public bool DoHeaderValidationForMaterialReturnToJobWork()
        {
            if (_headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.ToStorageBin != null && _headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ToStorageBin.Id > 0 && _headerData.Party.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        public bool DoHeaderValidationForDeliveries()
        {

            // When RT is 0, the four-lookup rule applies. Any other RT value also requires
            // ToStorageBin, so RT 1 with no ToStorageBin returns false.
            if (_headerData.RT == 0)
            {
                if (_headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null)
                {
                    if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0)
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (_headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null && _headerData.ToStorageBin != null)
                {
                    if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0 && _headerData.ToStorageBin.Id > 0)
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Always requires all five lookups, including ToStorageBin, whatever RT holds.
        /// </summary>
        public bool DoHeaderValidationForAgainestDeliveries()
        {
            if (_headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null && _headerData.ToStorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0 && _headerData.ToStorageBin.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks every row except the last, because a row is tested only while rowCount &lt;
        /// Count. Any checked row without a positive Product Id and Qty returns false at once. With
        /// 3 rows, rows 1 and 2 are tested. With 1 row or an empty list, nothing is tested and the
        /// result is false.
        /// </summary>
        public bool DoBodyValidation()
        {
            Boolean isBodyAvailable = false;

            Int32 rowCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkBodyData data in _bodyDataSource)
                {
                    rowCount++;
                    if (rowCount < _bodyDataSource.Count)
                    {
                        if (data.Product.Id > 0 && data.Qty > 0)
                        {
                            isBodyAvailable = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    ;
                }
            }



            return isBodyAvailable;
        }

        /// <summary>
        /// Uses the same walk as DoBodyValidation, but each row before the last needs Close &gt; 0
        /// instead of Qty &gt; 0.
        /// </summary>
        public bool DoBodyValidationForClosePO()
        {
            Boolean isBodyAvailable = false;

            Int32 rowCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkBodyData data in _bodyDataSource)
                {
                    rowCount++;
                    if (rowCount < _bodyDataSource.Count)
                    {
                        if (data.Product.Id > 0 && data.Close > 0)
                        {
                            isBodyAvailable = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    ;
                }
            }



            return isBodyAvailable;
        }

        #region Assign Standard Rates To Inventory In Production Validation..

        /// <summary>
        /// Uses the same walk, but only the Product Id must be positive. Quantities are not checked
        /// here.
        /// </summary>
        public bool DoBodyValidationForAssignStandardRatesToInventoryInProduction()
        {
            Boolean isBodyAvailable = false;

            Int32 rowCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionJobworkBodyData data in _bodyDataSource)
                {
                    rowCount++;
                    if (rowCount < _bodyDataSource.Count)
                    {
                        if (data.Product.Id > 0)
                        {
                            isBodyAvailable = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    ;
                }
            }



            return isBodyAvailable;
        }

        #endregion

        #endregion

        #region EditedValueFilling & Clearing..

        #region Fill values of the transaction for the Edited Voucher Number..

        /// <summary>
        /// Public entry point for loading a voucher opened for editing. It hands everything to
        /// FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        #region Filling values for Server..

        /// <summary>
        /// Visits the grandchildren of the root and treats each as a named section. requiredClear
        /// controls whether Header and AddToCostValues are loaded at all, and it is passed on for
        /// Products and Pendings. The Header test sits outside the else-if chain, but the names are
        /// distinct, so each section still matches at most one branch.
        /// </summary>
        private void FillingValuesForServer(XElement editedDataXEle, Boolean requiredClear, Boolean editMode)
        {
            foreach (XElement xelem in editedDataXEle.Elements())
            {
                foreach (XElement XEle in xelem.Elements())
                {
                    if (XEle.Name.ToString() == "Header")
                    {
                        if (requiredClear == true)
                        {
                            HeaderFillingValues(XEle, editMode);
                        }
                    }
                    if (XEle.Name.ToString() == "AddToCostValues")
                    {
                        if (requiredClear == true)
                        {
                            AddToCostValuesFilling(XEle);
                        }
                    }
                    else if (XEle.Name.ToString() == "Products")
                    {
                        // For the material receipts menu, Products sections are skipped and only
                        // BOMProducts fill the body. This matches UpdateFooterData, which takes
                        // pending totals from the BOM collection for that menu.
                        if (_menuItemId != Convert.ToInt32((int)LandevelEnums.MenuItemId.Jobwork_MaterialReceipts))
                        {
                            BodyFillingValues(XEle, requiredClear, LandevelEnums.PendingType.NonSpecified, false);
                            // Totals are recomputed after each section, so the footer reflects the
                            // rows loaded so far. A voucher with several sections recomputes more
                            // than once.
                            UpdateFooterData();
                        }
                    }
                    else if (XEle.Name.ToString() == "BOMProducts")
                    {
                        // BOMProducts always pass false where Products pass requiredClear,
                        // whatever the caller asked for.
                        BodyFillingValues(XEle, false, LandevelEnums.PendingType.NonSpecified, false);
                        UpdateFooterData();
                    }
                    else if (XEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(XEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (XEle.Name.ToString() == "Pendings")
                    {
                        InvoicePendingBodyFillingValues(XEle, requiredClear, LandevelEnums.PendingType.NonSpecified, false);
                        UpdateFooterData();
                    }
                    else if (XEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachment fields are cleared before filling. Without this, paths from a
                        // previously opened voucher would remain when the new voucher has fewer
                        // attachments.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(XEle);
                    }
                }
            }
        }

        // Document Attachment Clear Process ...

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

        /// <summary>
        /// Each child element must carry the DocumentPath1 to DocumentPath3 attributes, because
        /// .Value is read with no null check. If there are several children, a later child
        /// overwrites the slots filled by an earlier one.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xele in XEle.Elements())
            {
                // The full paths are rooted at the application's base directory. The directory is
                // created only when it does not already exist.
                String path = System.AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo myDir = new DirectoryInfo(path);
                if (!myDir.Exists) myDir.Create();

                // An empty attribute leaves that slot as cleared. DocPathN keeps the stored value,
                // and DocumentPathN joins the base directory and the stored value.
                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath1").Value))
                {
                   _documentAttachmentsData.DocPath1 = xele.Attribute("DocumentPath1").Value;
                   // When the value contains "Documents\", its first 10 characters are removed,
                   // which is the length of that prefix. For example, "Documents\a.pdf" becomes
                   // "a.pdf". The removal always starts at index 0, wherever the text actually
                   // appears.
                   if (_documentAttachmentsData.DocPath1.Contains("Documents\\")) _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                   _documentAttachmentsData.DocumentPath1 = path + xele.Attribute("DocumentPath1").Value;
                }

                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = xele.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\")) _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = path + xele.Attribute("DocumentPath2").Value;
                }

                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = xele.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\")) _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = path + xele.Attribute("DocumentPath3").Value;
                }

            }
        }

        #endregion Filling values for Server..

        #endregion Fill values of the transaction for the Edited Voucher Number..

        #region Filling values of BOM products..

        /// <summary>
        /// Reads only the Products sections of the XML and loads them through BOMBodyFillingValues.
        /// The footer is refreshed after each section.
        /// </summary>
        public void FillingValuesOfBOMProducts(XElement editedDataXEle, Boolean editMode)
        {
            foreach (XElement xelem in editedDataXEle.Elements())
            {
                foreach (XElement XEle in xelem.Elements())
                {
                    if (XEle.Name.ToString() == "Products")
                    {
                        BOMBodyFillingValues(XEle);
                        UpdateFooterData();
                    }


                }
            }
        }

        /// <summary>
        /// Uses the same walk as FillingValuesOfBOMProducts, but loads rows through
        /// BOMBodyFillingValuesForJW.
        /// </summary>
        public void FillingValuesOfBOMProductsForJW(XElement editedDataXEle, Boolean editMode)
        {
            foreach (XElement xelem in editedDataXEle.Elements())
            {
                foreach (XElement XEle in xelem.Elements())
                {
                    if (XEle.Name.ToString() == "Products")
                    {
                        BOMBodyFillingValuesForJW(XEle);
                        UpdateFooterData();
                    }


                }
            }
        }

        #endregion Filling values of BOM products..

        #endregion EditedValueFilling & Clearing..

        #endregion Procedures..
    }
}
