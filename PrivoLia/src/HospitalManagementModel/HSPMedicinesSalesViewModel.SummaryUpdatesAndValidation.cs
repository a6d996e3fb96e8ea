/*
 * Handles the item grid, footer totals and pre-save checks of the medicine sales view model.
 * Scanned master products are merged into the body rows: a matching row gets its quantity raised,
 * or else the trailing blank row is filled and a new blank row is appended. Footer totals are
 * rebuilt by summing the body, charges, payments and bills-adjustment collections. The validation
 * methods read the same shared header, body and footer state, and several of them skip the final
 * row because it is the blank entry row. SetChargesValueBasedOnTotalQty reads the footer quantity,
 * so UpdateFooterData has to run first for it to see current totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows; 
using TalleTor.DataModel;
using TalleTor.Helpers; 
using TalleTor.Constants;
using PrivoLia.TransactionsModel;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        #region AddNew Product to DataGrid 
        /// <summary>
        /// Handles a scanned master product. A row matches when it has the header's MProduct and
        /// that product's base unit. A matching row gets one more unit; otherwise the trailing row
        /// takes the product and a fresh blank row is appended.
        /// </summary>
        public void AddNewMProductDatatoDataGrid()
        {
            // used to check whether product exists in datagrid or not
            // if exits, just update qty , getbalance 
            // if not existing, update existing last row and add new row.
            List<HSPMedicinesSalesBodyData> selectedProducts = _bodyDataSource
              .Where(x => x.MProduct.Id.Equals(_headerData.MProduct.Id))
              .Where(x => x.Unit.Id.Equals(new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.MProduct.Id).BaseUnit.Id))
              .ToList();
            if (selectedProducts != null && selectedProducts.Count > 0)
            {
                // Narcotic sales count scanned units in AcceptedQty; every other menu counts them
                // in Qty. Only the first matching row is changed, even when several rows match.
                if (_menuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.NarcoticMedicinesSales)))
                    selectedProducts[0].AcceptedQty = selectedProducts[0].AcceptedQty + 1;
                else
                    selectedProducts[0].Qty = selectedProducts[0].Qty + 1;

                // The balance is reloaded so the row shows current stock for the header's branch,
                // location and storage bin.
                selectedProducts[0].Balance = selectedProducts[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, selectedProducts[0].MProduct);
            }
            else
            {
                // The last row is treated as the blank entry row. It is filled only when its
                // MProduct object is already set, and that value is then replaced by the header
                // product.
                HSPMedicinesSalesBodyData lastAddedRow = _bodyDataSource[_bodyDataSource.Count - 1];
                if (lastAddedRow.MProduct != null)
                {
                    lastAddedRow.MProduct = _headerData.MProduct;

                    if (_menuItemId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.NarcoticMedicinesSales)))
                        lastAddedRow.AcceptedQty = lastAddedRow.AcceptedQty + 1;
                    else
                        lastAddedRow.Qty = 1;
                     
                    // The header flag FMIR == 1 marks the new row with RFM = 1. Otherwise RFM is
                    // left as it was.
                    if (_headerData.FMIR == 1)
                    { 
                        lastAddedRow.RFM = 1;
                    }
                    lastAddedRow.Balance = lastAddedRow.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, lastAddedRow.MProduct);

                    // Appending a new blank row keeps the grid in the shape the validations
                    // expect: filled rows followed by one empty row.
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
        }
        #endregion
        #region Set Rate And MRP By Change Of Product Or Unit
        /// <summary>
        /// Returns true when barcode-wise rates are switched off. Otherwise it returns false when
        /// bvh.ValidationForAllBarcodeTypes accepts the product's IsSerialNoProduct value, and true
        /// when it does not.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if (!LoginUserOptions.EnableBarcodeWiseRates)
            {
                return true;
            }
            MstBaseUnitData b = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);

            if (bvh.ValidationForAllBarcodeTypes(b.IsSerialNoProduct))
            {
                return false;
            }
            return true;
        }
        #endregion
        #region BodyData Validation For DataGrid
        #region Set Charges Value Based On Total Qty
        /// <summary>
        /// Sets every charge row's TotalQty from the footer quantity and recomputes
        /// percentage-based charges from it. For example, footer Qty 50 and Percentage 2 gives
        /// Charges 50 * (2 / 100) = 1.
        /// </summary>
        public void SetChargesValueBasedOnTotalQty()
        {
            try
            {
                foreach (ChargesDeductionData charges in _chargesDeductionDataSource)
                {
                    charges.TotalQty = _footerData.Qty;
                    // Rows with Percentage 0 or below keep whatever Charges value they already
                    // hold.
                    if (charges.Percentage > 0)
                        charges.Charges = (charges.TotalQty * (charges.Percentage / 100));
                }
            }
            catch
            {
            }
        }
        #endregion
        #region Document Attachment Clear Process
        /// <summary>
        /// Empties all twelve attachment path fields, covering the three slots of each of the four
        /// path kinds, so the next document starts with no attachments.
        /// </summary>
        public void DocumentAttachmentClearProcess()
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
        /// <summary>
        /// Returns false only when the expiry option is on, bvh.ValidationForAllBarcodeTypes
        /// accepts the product's barcode type, and the expiry falls before the server date. Other
        /// products are never blocked here.
        /// </summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            bool allowToAdd = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // The server date is used rather than the local clock, so the check does not
                // depend on the workstation's time settings.
                DateTime serverDate = lh.GetServerDate();
                MstBaseUnitData b = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(b.IsSerialNoProduct))
                {
                    // Only the date parts are compared, so stock that expires on the server's
                    // current day is still allowed.
                    if (expiryDate.Date < serverDate.Date)
                    {
                        allowToAdd = false;
                    }
                }
            }
            return allowToAdd;
        }
        #region Update Summary Values
        /// <summary>
        /// Refreshes only the adjustments, charges and payments totals. The body totals come from
        /// UpdateFooterData, which this method does not call.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }
        #endregion
        #region Update Footer Data
        /// <summary>
        /// Rebuilds every item-level footer total by summing the same field over all body rows. The
        /// blank trailing row is included and adds whatever values it holds.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.ConversionQty = _bodyDataSource.Sum(x => x.ConversionQty);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.WHT = _bodyDataSource.Sum(x => x.WHT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.WHTInCC = _bodyDataSource.Sum(x => x.WHTInCC);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
        }
        #endregion
        #region Update Payments Summary
        /// <summary>
        /// The footer payments total is the sum of Amount over all payment rows; with no rows it is
        /// 0.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }
        #endregion
        #region Update ChargedDeductions Summary
        /// <summary>
        /// Charges, their VAT and CST, and deductions are each summed over the same
        /// charges-and-deductions collection.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);

            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        #endregion
        #region Update Bills Adjustments Summary
        /// <summary>
        /// Adjusted is the sum of the Adjustments column, which AmountValidation compares against
        /// again.
        /// </summary>
        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }
        #endregion
        #region PartyDiscRateWithProductType
        /// <summary>
        /// Loads the product type ids linked to the header party through a stored procedure.
        /// Nothing happens when no party is selected, and productTypeList then keeps its previous
        /// contents.
        /// </summary>
        public void PartyDiscRateWithProductType()
        {
            if (_headerData.Party != null && _headerData.Party.Id > 0)
            {
                // The list is replaced before the query, so ids from an earlier party do not carry
                // over.
                productTypeList = new List<long>();
                // The request is a single Data element that holds the party id as an attribute.
                XElement xEleParty = new XElement("Data",
                                     new XAttribute("PartyId", _headerData.Party.Id)
                                     );
                // The procedure and transaction type names are taken from the enum member names,
                // so renaming those members changes what is sent to the database.
                string result = new DataConnHelper().GetResultFromDataBase(Enum.GetName(typeof(TalleTor.LandevelEnums.SPName), TalleTor.LandevelEnums.SPName.SPProductTypeXmlGet), xEleParty,
                                  Enum.GetName(typeof(TalleTor.LandevelEnums.TransType), TalleTor.LandevelEnums.TransType.SProductTypeShortXmlGet));
                // An empty or null result leaves productTypeList empty.
                if (!string.IsNullOrEmpty(result))
                {
                    XElement xdoc1 = XElement.Parse(result);
                    if (xdoc1 != null)
                    {
                        if (xdoc1.HasElements)
                        {
                            // productTypeId is declared outside the loop. A child element without
                            // the AcademicYearId attribute therefore adds the previous element's
                            // id, or 0 if it is the first element.
                            long productTypeId = 0;
                            foreach (XElement xEle in xdoc1.Elements())
                            {
                                if (xEle.Attribute("AcademicYearId") != null)
                                {
                                    // Convert.ToInt64 throws if the attribute text is not a whole
                                    // number.
                                    productTypeId = Convert.ToInt64(xEle.Attribute("AcademicYearId").Value);
                                }

                                productTypeList.Add(productTypeId);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region Do HeaderTransaction Validation
        /// <summary>
        /// Passes when branch, party, contra account, location and storage bin are all set with ids
        /// above 0 and the date string is not empty. A cash bill also needs a cash bill account
        /// with an id above 0.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    if (_headerData.IsCashBill == 0)
                    {
                        return true;
                    }
                    else if (_headerData.CashBillAccount != null && _headerData.CashBillAccount.Id > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        } 
        #endregion
        #region DoBodyTransactionValidation
        /// <summary>
        /// Checks every row except the last, then requires the last row to be empty. A grid with
        /// only one row returns false, because that row matches neither branch and Isproduct stays
        /// false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool Isproduct = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (HSPMedicinesSalesBodyData data in _bodyDataSource)
                {
                    i++;
                    // The counter i is 1-based, so i < Count is true for every row but the final
                    // one.
                    if (i < _bodyDataSource.Count)
                    {
                        // A filled row needs a product, a contra account and non-zero Qty,
                        // ConversionRate and ConversionQty. Any row missing one of these fails the
                        // whole grid at once.
                        if (data.Product.Id > 0 && data.ContraAccount.Id > 0 && (data.Qty != 0) && (data.ConversionRate != 0) && (data.ConversionQty != 0))
                        {
                            MstBaseUnitData b = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                            // The barcode checks apply only when RMA and a row-wise barcode option
                            // are on and bvh.ValidationForAllBarcodeTypes accepts the product's
                            // barcode type.
                            if ((LoginUserOptions.EnableRMA) && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(b.IsSerialNoProduct))
                            {
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(b.IsSerialNoProduct) && data.IsUnique.Equals(1))
                                {
                                    // Unique serial or manual barcodes need one RMA entry per
                                    // unit. For example, Qty 3 with FreeQty 1 needs exactly 4 RMA
                                    // entries.
                                    if ((data.Qty + data.FreeQty) == data.RMADataSource.Count)
                                    {
                                        Isproduct = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // For other barcode types the row must hold exactly one RMA
                                    // entry, whatever its quantity.
                                    if (data.RMADataSource.Count == 1)
                                    {
                                        Isproduct = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            Isproduct = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if ((_bodyDataSource.Count > 1) && (i == _bodyDataSource.Count))
                    {
                        if ((data.Product != null && data.Product.Id > 0) || data.Qty != 0)
                        {
                            return false;
                        }
                        else
                        {
                            Isproduct = true;
                        }
                    }
                }
            }
            return Isproduct;
        } 
        #endregion
        #region BillValueValidation
        /// <summary>
        /// With AFQZBV on, the bill passes if every row except the last is marked IsFQ, or if the
        /// bill value is positive. Without that flag only a positive bill value passes.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_headerData.AFQZBV)
            {
                if (_bodyDataSource != null)
                {
                    int count = _bodyDataSource.Count;
                    // Rows are compared to the last row by reference. For example, 3 rows where
                    // the first two have IsFQ 1 give 2 + 1 = 3, which equals count. A grid with
                    // only the blank row gives 0 + 1 = 1 and passes too.
                    if (count > 0 && count == _bodyDataSource.Where(x => x != _bodyDataSource[count - 1] && x.IsFQ == 1).ToList().Count + 1)
                    {
                        return true;
                    }
                    else if (_footerData.BillValue > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                if (_footerData.BillValue > 0)
                {
                    return true;
                }
            }
            return false;
        } 
        #endregion
        #region Amount Validation
        /// <summary>
        /// Passes when footer Balance plus Adjusted covers the summed adjustments. Once
        /// UpdateBillsAdjustmentsSummary has run, Adjusted equals that sum, so the check reduces to
        /// Balance &gt;= 0.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            return false;
        } 
        #endregion
        #region Do Not Allow Negative Stock Validation
        /// <summary>
        /// Collects products whose stock would not cover this sale, but only when a negative-stock
        /// option is on. An empty list means no shortage was found. The blank last row and
        /// bill-to-bill pending rows are skipped.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeStockProducts = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int i = 0;

                foreach (HSPMedicinesSalesBodyData data in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (!data.PendingTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.PendingType.BillToBill)))
                        {
                            // Unique barcode rows are checked per RMA serial and then skip the
                            // general balance check through the continue statement.
                            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct) && data.IsUnique.Equals(1))
                            {
                                foreach (RMAData item in data.RMADataSource)
                                {
                                    // For each serial, available stock plus the RMA quantity below
                                    // 1 means that unit is missing. A product is listed only once,
                                    // matched by its name.
                                    decimal balanceQty = GetBarcodeAvlQty(data, item.SerialNo);
                                    decimal pendQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);
                                    if (data.IsUnique.Equals(1))
                                    {
                                        if (((balanceQty + pendQty) < 1))
                                        {
                                            if (negativeStockProducts != null && negativeStockProducts.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                            {
                                                NegativeBalancesData negativeStktData = new NegativeBalancesData();
                                                negativeStktData.Product = data.Product.Name;
                                                negativeStktData.Description = data.Product.Description;
                                                negativeStockProducts.Add(negativeStktData);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (((balanceQty + pendQty) < data.Qty))
                                        {
                                            if (negativeStockProducts != null && negativeStockProducts.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                            {
                                                NegativeBalancesData negativeStktData = new NegativeBalancesData();
                                                negativeStktData.Product = data.Product.Name;
                                                negativeStktData.Description = data.Product.Description;
                                                negativeStockProducts.Add(negativeStktData);
                                            }
                                        }
                                    }
                                }
                                continue;
                            }

                            // The base balance comes from the header's branch, location and bin.
                            decimal b = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                            decimal qty = 0;
                            decimal pendingQty = 0;
                            // RMA barcode rows are compared with their own quantity. Other rows
                            // are compared with the total Qty of every row holding the same
                            // product, so split rows cannot each pass on their own.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                qty = data.Qty;
                                pendingQty = data.PendingRaisedQty;
                            }
                            else
                            {
                                qty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                pendingQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                            }
                            data.Balance = b;

                            // When the selected bin is the edit bin, pending raised quantity is
                            // added back to both the shown row balance and the compared balance.
                            if (_headerData.StorageBin != null && _headerData.StorageBin.Id == _headerData.EditBinId)
                            {
                                data.Balance = data.Balance + data.PendingRaisedQty;
                                b = b + pendingQty;
                            }

                            // With CRS on, the reserved quantity is reloaded and taken off the
                            // available stock.
                            if (_headerData.CRS == 1)
                                data.ResQty = data.GetResQtyByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                            // For example, b 10, ResQty 4 and PendingBalanceQty 0 leave 6. A row
                            // Qty of 8 is listed, because 6 < 8. This branch adds the product
                            // without checking whether it is already listed.
                            if (!data.IsNonInventory && (_headerData.CRS == 1) && ((b - data.ResQty + data.PendingBalanceQty) < 0 || (b - data.ResQty + data.PendingBalanceQty) < data.Qty))
                            {
                                NegativeBalancesData negativeStktData = new NegativeBalancesData();
                                negativeStktData.Product = data.Product.Name;
                                negativeStktData.Description = data.Product.Description;
                                negativeStockProducts.Add(negativeStktData);
                            }
                            else if (!data.IsNonInventory && ((b < 0) || (b < qty)))
                            {
                                if (negativeStockProducts != null && negativeStockProducts.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                {
                                    NegativeBalancesData negativeStktData = new NegativeBalancesData();
                                    negativeStktData.Product = data.Product.Name;
                                    negativeStktData.Description = data.Product.Description;
                                    negativeStockProducts.Add(negativeStktData);
                                }
                            }
                        }
                    }
                }
            }
            return negativeStockProducts;
        }
        #endregion
        #region DoNotAllowDuplicateProductsInSales
        /// <summary>
        /// Marks repeated products when duplicates are disallowed. The first row of each product
        /// stays clear, and later rows get an asterisk and a tooltip naming that first row's
        /// number. Returns false if any product appears more than once.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool allowToInsert = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int i = 0;
                foreach (HSPMedicinesSalesBodyData item in _bodyDataSource)
                {
                    i++;
                    // RNo is set as the loop walks the rows. The first occurrence of a product is
                    // reached before its repeats, so its RNo is set by the time the tooltip uses
                    // it.
                    item.RNo = i;
                    var countOfProduct = _bodyDataSource.Where(x => (x.Product.Id).Equals(item.Product.Id)).ToList();
                    if (countOfProduct != null && countOfProduct.Count() > 1)
                    {
                        for (int j = 0; j < countOfProduct.Count(); j++)
                        {
                            if (j == 0)
                            {
                                countOfProduct[j].ErrorLabel = string.Empty;
                                countOfProduct[j].ToolTip = string.Empty;
                                continue;
                            }
                            countOfProduct[j].ErrorLabel = "*";
                            countOfProduct[j].ToolTip = "This Product already given in rowNo " + countOfProduct[0].RNo;
                        }
                        allowToInsert = false;
                    }
                    else
                    {
                        // Rows with a unique product have old markers cleared, so fixing a
                        // duplicate removes its marker on the next run.
                        item.ErrorLabel = string.Empty;
                        item.ToolTip = string.Empty;
                    }
                }
            }
            return allowToInsert;
        }
        #endregion
        #region DoNotAllowDuplicateMProductsInSales
        /// <summary>
        /// Same duplicate marking as DoNotAllowDuplicateProductsInSales, but rows are grouped by
        /// MProduct id instead of Product id.
        /// </summary>
        public bool DoNotAllowDuplicateMProductsInSales()
        {
            bool allowToInsert = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int i = 0;
                foreach (HSPMedicinesSalesBodyData item in _bodyDataSource)
                {
                    i++;
                    item.RNo = i;
                    var countOfProduct = _bodyDataSource.Where(x => (x.MProduct.Id).Equals(item.MProduct.Id)).ToList();
                    if (countOfProduct != null && countOfProduct.Count() > 1)
                    {
                        for (int j = 0; j < countOfProduct.Count(); j++)
                        {
                            if (j == 0)
                            {
                                countOfProduct[j].ErrorLabel = string.Empty;
                                countOfProduct[j].ToolTip = string.Empty;
                                continue;
                            }
                            countOfProduct[j].ErrorLabel = "*";
                            countOfProduct[j].ToolTip = "This Product already given in rowNo " + countOfProduct[0].RNo;
                        }
                        allowToInsert = false;
                    }
                    else
                    {
                        item.ErrorLabel = string.Empty;
                        item.ToolTip = string.Empty;
                    }
                }
            }
            return allowToInsert;
        }
        #endregion
        #region DoNotAllowExpiryStockForSMProducts
        /// <summary>
        /// Reads ExpiryDate and ProductId from the given element and blocks stock that expired
        /// before the server date. Products whose barcode type is SerialNo are exempt. A missing
        /// attribute or text that cannot be converted throws.
        /// </summary>
        public bool DoNotAllowExpiryStockForSMProducts(XElement xEle)
        {
            bool allowToAdd = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime expiryDate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                DateTime serverDate = lh.GetServerDate();
                MstBaseUnitData b = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));
                if (!b.IsSerialNoProduct.Equals((long)Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNo)))
                {
                    // Only the date parts are compared, so stock that expires on the current
                    // server day is still allowed.
                    if (expiryDate.Date < serverDate.Date)
                    {
                        allowToAdd = false;
                    }
                }
            }
            return allowToAdd;
        }
        #endregion
        #endregion
    }
}
