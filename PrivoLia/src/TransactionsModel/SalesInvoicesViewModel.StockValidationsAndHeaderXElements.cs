/*
 * Validates sales invoice body rows and builds the XML header and collection fragments for the
 * transaction. The two body validators return one pass or fail flag. The three negative-stock
 * checks walk the rows, look up current stock per product, write that figure back onto each row's
 * Balance or ReturnBalance, and return the products whose stock would go short. All of them read
 * the shared _bodyDataSource rows, the _headerData selection and the LoginUserOptions switches, so
 * the header branch, location and storage bin must be set before they run. The XElement builders
 * flatten _headerData, _menuItemId and _transId into fixed-name attributes on a single child
 * element.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class SalesInvoicesViewModel
    {
        /// <summary>
        /// Returns true only when at least one selected row passes and no selected row fails; the
        /// first failing selected row returns false at once. Rows whose Select is not 1 are
        /// ignored, and the last row of _bodyDataSource is never examined. Example: with three
        /// rows, row 1 selected with Qty 4 and PendingBalanceQty 5, row 2 unselected, and row 3
        /// selected with Qty 0, the result is true because row 3 is the last row.
        /// </summary>
        public bool DoBodyTransactionValidationForLoadSheet()
        {
            // Starts false so that a list with no checkable selected row reports failure rather
            // than success.
            bool isValidated = false;
            int tempCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                // Used only as an existence test: when no row is selected the loop is skipped and
                // the method returns false.
                List<SalesInvoicesBodyData> source = _bodyDataSource.Where(x => x.Select.Equals(Convert.ToInt32(1))).ToList();
                if (source.Count > 0)
                {
                    // Iterates the full list, not the filtered source, so tempCount counts
                    // unselected rows too when locating the last row.
                    foreach (SalesInvoicesBodyData data in _bodyDataSource)
                    {
                        tempCount++;
                        // tempCount is 1-based, so this test is false only for the final row,
                        // which is left out of the check.
                        if (tempCount < _bodyDataSource.Count)
                        {
                            if (data.Select == 1)
                            {
                                // Rows linked to a pending document (PendingId above zero) also
                                // must not exceed the quantity still open on that document.
                                if (data.PendingId > 0)
                                {
                                    // Qty is only required to be non-zero, so a negative quantity
                                    // passes. Example: Qty 6 against PendingBalanceQty 5 fails,
                                    // while Qty 5 against 5 passes.
                                    if (data.Party.Id > 0 && data.Product.Id > 0 && data.Qty != decimal.Zero && data.PendingBalanceQty >= data.Qty)
                                    {
                                        isValidated = true;
                                    }
                                    else
                                    {
                                        // One failing selected row rejects the whole body; later
                                        // rows are not visited.
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Rows without a pending link need only a party, a product and
                                    // a non-zero quantity.
                                    if (data.Party.Id > 0 && data.Product.Id > 0 && data.Qty != decimal.Zero)
                                    {
                                        isValidated = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Still false when the list is empty, when nothing is selected, or when the only
            // selected row is the last one.
            return isValidated;
        }
        /// <summary>
        /// Unlike the load-sheet check, every row is tested, including the last one, and neither
        /// Select nor Party is read. Each row needs a product with Id above zero and a non-zero
        /// Qty. One bad row makes the whole result false, and an empty list also gives false.
        /// </summary>
        public bool DoBodyTransactionValidationForSOC()
        {
            bool isValidated = false;
            int tempCount = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SalesInvoicesBodyData data in _bodyDataSource)
                {
                    tempCount++;
                    {
                        // A negative quantity satisfies this test; only zero is rejected.
                        if (data.Product.Id > 0 && data.Qty != decimal.Zero)
                        {
                            isValidated = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            // True only when the list had at least one row and every row passed.
            return isValidated;
        }
        /// <summary>
        /// Collects products whose stock at the header's branch, location and bin cannot cover the
        /// quantities on the body rows. It also writes the looked-up stock onto each row's Balance,
        /// and onto ResQty when CRS is 1. The last row is skipped, as are non-inventory rows. The
        /// returned list is empty when no shortage is found or when neither negative-stock option
        /// is on.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            // Built fresh on every call, so entries from an earlier run never carry over.
            List<NegativeBalancesData> _negativeDataList = new List<NegativeBalancesData>();
            // When neither stock option is on, no lookups are made and an empty list comes back,
            // the same result as no shortage.
            if ((LoginUserOptions.EnableNegativeStockWarnings == true) || (LoginUserOptions.DoNotAllowNegativeStock == true))
            {
                int tempCount = 0;
                foreach (SalesInvoicesBodyData data in _bodyDataSource)
                {
                    tempCount++;
                    // tempCount is 1-based, so the final row of the list is never checked or
                    // updated.
                    if (tempCount < _bodyDataSource.Count)
                    {
                        // Non-inventory rows carry no stock, so they get no Balance update and are
                        // never flagged.
                        if (data.IsNonInventory == false)
                        {
                            // Current stock for this product in the header's branch, location and
                            // storage bin. The same value is copied to data.Balance below.
                            decimal _productBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                            decimal _productPendingBalance = 0;
                            // Holds the demand that the stock must cover: either this row's Qty or
                            // the total for the product.
                            decimal _tempProductBalance = 0;

                            // With RMA enabled and a product that passes the barcode-type check,
                            // each row is weighed on its own quantity. Otherwise all rows for the
                            // same product Id are summed, so split lines cannot each pass alone.
                            // Example: with stock of 10, two rows of product A with Qty 6 and 5
                            // give a demand of 11, and A is flagged even though each row alone
                            // would fit.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                _tempProductBalance = data.Qty;
                                _productPendingBalance = data.PendingRaisedQty;
                            }
                            else
                            {
                                // The sums run over every row, including the last row and
                                // non-inventory rows that share the product Id.
                                _tempProductBalance = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                _productPendingBalance = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                            }
                            // Set before the edit-bin adjustment, so the row first shows the raw
                            // stock figure.
                            data.Balance = _productBalance;

                            // When the selected bin equals EditBinId, the quantities this document
                            // has already raised are added back to the stock. Continuing the
                            // example, a PendingRaisedQty of 3 on each row lifts the stock to 16,
                            // which covers the demand of 11. The row's Balance gets only its own
                            // pending quantity, while the comparison figure gets the product
                            // total.
                            if (_headerData.StorageBin != null && (_headerData.StorageBin.Id == _headerData.EditBinId))
                            {
                                data.Balance += data.PendingRaisedQty;
                                _productBalance += _productPendingBalance;
                            }

                            // Reserved quantity is looked up only when CRS is 1; otherwise ResQty
                            // keeps whatever the row already held.
                            if (_headerData.CRS == 1)
                                data.ResQty = data.GetResQtyByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                            // With CRS on, the reservation test applies: stock minus reserved plus
                            // PendingBalanceQty must cover this row's Qty alone. Example: stock
                            // 10, ResQty 4, PendingBalanceQty 0 and Qty 7 give 6, which is less
                            // than 7, so the product is flagged. This branch does no duplicate
                            // check, so a product can appear once per failing row.
                            if (data.IsNonInventory == false && _headerData.CRS == 1 && ((_productBalance - data.ResQty + data.PendingBalanceQty) < decimal.Zero || (_productBalance - data.ResQty + data.PendingBalanceQty) < data.Qty))
                            {
                                // Only the product name and description are recorded; the
                                // shortfall amount is not.
                                NegativeBalancesData _newData = new NegativeBalancesData
                                {
                                    Product = data.Product.Name,
                                    Description = data.Product.Description,
                                };
                                _negativeDataList.Add(_newData);
                            }
                            else
                            {
                                // Reached when CRS is off or the reservation test passed. The
                                // product is then flagged if its stock is negative or below the
                                // demand worked out above.
                                if (data.IsNonInventory == false && (_productBalance < decimal.Zero || _productBalance < _tempProductBalance))
                                {
                                    // Entries are matched by product Name, so this branch adds a
                                    // product only if no entry with that name exists yet.
                                    if (_negativeDataList != null && (_negativeDataList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0))
                                    {
                                        NegativeBalancesData _newData = new NegativeBalancesData
                                        {
                                            Product = data.Product.Name,
                                            Description = data.Product.Description,
                                        };
                                        _negativeDataList.Add(_newData);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A non-empty list means at least one product would go short; the caller decides
            // whether that is a warning or a block.
            return _negativeDataList;
        }
        /// <summary>
        /// Follows the same row walk and demand rules as DoNotAllowNegativeStockValidation, but
        /// takes stock from the return-balance lookup and writes it to ReturnBalance. There is no
        /// CRS reservation step, and each flagged entry carries IsReturnsValidation = true.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidationForReturns()
        {
            List<NegativeBalancesData> _negativeDataList = new List<NegativeBalancesData>();
            // With both stock options off, the method returns an empty list without any lookups.
            if ((LoginUserOptions.EnableNegativeStockWarnings == true) || (LoginUserOptions.DoNotAllowNegativeStock == true))
            {
                int tempCount = 0;
                foreach (SalesInvoicesBodyData data in _bodyDataSource)
                {
                    tempCount++;
                    // As in the sales check, the final row of the list is skipped.
                    if (tempCount < _bodyDataSource.Count)
                    {
                        if (data.IsNonInventory == false)
                        {
                            // The return balance is keyed on the storage bin and product only; the
                            // header's branch and location are not passed.
                            decimal _productBalance = data.GetBarcodeProductReturnBalanceByBranchAndLocation(_headerData.StorageBin.Id, data.Product);
                            decimal _productPendingBalance = 0;
                            decimal _tempProductBalance = 0;

                            // The RMA and barcode-type switch chooses between per-row Qty and the
                            // per-product sum, exactly as in the sales check.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                _tempProductBalance = data.Qty;
                                _productPendingBalance = data.PendingRaisedQty;
                            }
                            else
                            {
                                _tempProductBalance = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                _productPendingBalance = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                            }
                            // Recorded on ReturnBalance, so the row's sales Balance is left
                            // untouched by this check.
                            data.ReturnBalance = _productBalance;

                            // This is the same edit-bin add-back as in the sales check.
                            // ReturnBalance gets this row's pending quantity, and the comparison
                            // figure gets the product's summed pending quantity.
                            if (_headerData.StorageBin != null && (_headerData.StorageBin.Id == _headerData.EditBinId))
                            {
                                data.ReturnBalance += data.PendingRaisedQty;
                                _productBalance += _productPendingBalance;
                            }

                            // The product is flagged when the return balance is negative or
                            // smaller than the demand, with at most one entry per product name.
                            if (_productBalance < decimal.Zero || _productBalance < _tempProductBalance)
                            {
                                if (_negativeDataList != null && (_negativeDataList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0))
                                {
                                    NegativeBalancesData _newData = new NegativeBalancesData
                                    {
                                        Product = data.Product.Name,
                                        Description = data.Product.Description,
                                        IsReturnsValidation = true,
                                    };
                                    _negativeDataList.Add(_newData);
                                }
                            }
                        }
                    }
                }
            }
            // Empty when the options are off or every checked product is covered.
            return _negativeDataList;
        }
        /// <summary>
        /// Identical to DoNotAllowNegativeStockValidationForReturns except that stock comes from
        /// the delivery-returns balance lookup. Entries are likewise marked IsReturnsValidation,
        /// and ReturnBalance is written on each checked row.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidationForDeliveryReturns()
        {
            List<NegativeBalancesData> _negativeDataList = new List<NegativeBalancesData>();
            if ((LoginUserOptions.EnableNegativeStockWarnings == true) || (LoginUserOptions.DoNotAllowNegativeStock == true))
            {
                int tempCount = 0;
                foreach (SalesInvoicesBodyData data in _bodyDataSource)
                {
                    tempCount++;
                    if (tempCount < _bodyDataSource.Count)
                    {
                        if (data.IsNonInventory == false)
                        {
                            // Only this lookup differs from the returns check; it is keyed on bin
                            // and product in the same way.
                            decimal _productBalance = data.GetBarcodeProductReturnBalanceByBranchAndLocationForDeliveryReturns(_headerData.StorageBin.Id, data.Product);
                            decimal _productPendingBalance = 0;
                            decimal _tempProductBalance = 0;

                            // The demand is the row's own Qty under RMA with a passing barcode
                            // type; otherwise it is the sum over all rows with the product's Id.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                            {
                                _tempProductBalance = data.Qty;
                                _productPendingBalance = data.PendingRaisedQty;
                            }
                            else
                            {
                                _tempProductBalance = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                _productPendingBalance = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                            }
                            data.ReturnBalance = _productBalance;

                            // The edit-bin add-back again adds the row's pending quantity to
                            // ReturnBalance and the product total to the comparison figure.
                            if (_headerData.StorageBin != null && (_headerData.StorageBin.Id == _headerData.EditBinId))
                            {
                                data.ReturnBalance += data.PendingRaisedQty;
                                _productBalance += _productPendingBalance;
                            }

                            // With stock of 4 and two rows of 3 for the same product, the demand
                            // is 6, so the product is flagged once.
                            if (_productBalance < decimal.Zero || _productBalance < _tempProductBalance)
                            {
                                if (_negativeDataList != null && (_negativeDataList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0))
                                {
                                    NegativeBalancesData _newData = new NegativeBalancesData
                                    {
                                        Product = data.Product.Name,
                                        Description = data.Product.Description,
                                        IsReturnsValidation = true,
                                    };
                                    _negativeDataList.Add(_newData);
                                }
                            }
                        }
                    }
                }
            }
            // Returned even when empty; callers test its count.
            return _negativeDataList;
        }
        /// <summary>
        /// Builds a Header element holding one HeaderData element whose attributes carry the header
        /// fields in a fixed layout. The attribute names are slots read by the receiver, and
        /// several hold values unrelated to their names, such as DNPS in DepartmentId,
        /// ReserveBin.Id in ProjectId and DamagedBin.Id in BeatId. This variant differs from
        /// GetHeaderDataXElement in two slots: RouteId carries IsEWaybill instead of TransitBin.Id,
        /// and BEDAccountId carries IsEInvoice instead of RB.
        /// </summary>
        public XElement GetHeaderDataXElementForSR()
        {
            XElement _headerDataXElement = new XElement("Header");
            // XAttribute throws on a null value, so string fields such as RefBillNo, LRNo,
            // Remarks, Broker, Waybill, Vehicle and Driver must not be null. Every referenced
            // sub-object, down to BarcodePolicyData.BaseData, must also be set or a
            // NullReferenceException follows. AVDB and Inclusive pass through Convert.ToInt32 so
            // their slots hold integer text. WarehouseId and ProfitCentreId are always 0,
            // BRSStatus is always empty, and BRSClearDate carries the delivery date.
            XElement _headerDataRowXElement = new XElement("HeaderData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                            new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                                                            new XAttribute("BranchId", _headerData.Branch.Id),

                                                            new XAttribute("LocationId", _headerData.Location.Id),
                                                            new XAttribute("WarehouseId", 0),
                                                            new XAttribute("AccountId", _headerData.Party.Id),
                                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                                            new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),

                                                            new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                            new XAttribute("DepartmentId", (_headerData.DNPS)),
                                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                                            new XAttribute("ProjectId", _headerData.ReserveBin.Id),
                                                            new XAttribute("ProfitCentreId", 0),
                                                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                                            new XAttribute("AreaId", Convert.ToInt32(_headerData.AVDB)),
                                                            new XAttribute("BeatId", _headerData.DamagedBin.Id),
                                                            new XAttribute("RouteId", _headerData.IsEWaybill),
                                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                            new XAttribute("MRVNoId", _headerData.CRS),
                                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                            new XAttribute("LRNo", _headerData.LRNo),
                                                            new XAttribute("LRDate", _headerData.LRDateAsString),
                                                            new XAttribute("Remarks", _headerData.Remarks),
                                                            new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                            new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                                            new XAttribute("BEDAccountId", _headerData.IsEInvoice),
                                                            new XAttribute("EdCessAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                                                            new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                                                            new XAttribute("Broker", _headerData.Broker),
                                                            new XAttribute("Waybill", _headerData.Waybill),
                                                            new XAttribute("Vehicle", _headerData.Vehicle),
                                                            new XAttribute("Driver", _headerData.Driver),
                                                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                                                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                                            new XAttribute("BRSStatus", string.Empty),
                                                            new XAttribute("BRSClearDate", _headerData.DeliveryDateAsyyyyMMdd)
                                                            );
            // The wrapper holds exactly one HeaderData child, so the receiver reads a single
            // header row.
            _headerDataXElement.Add(_headerDataRowXElement);
            return _headerDataXElement;
        }
        /// <summary>
        /// Builds the header layout used when the SR variant is not called for. It has the same
        /// slots and the same null rules, but RouteId comes from TransitBin.Id and BEDAccountId
        /// from RB. Any slot change here must be mirrored in GetHeaderDataXElementForSR if both
        /// layouts are to stay aligned.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement _headerDataXElement = new XElement("Header");
            // The slot order and names match the SR variant attribute for attribute; only the
            // RouteId and BEDAccountId sources differ.
            XElement _headerDataRowXElement = new XElement("HeaderData",
                                                            new XAttribute("MenuItemId", _menuItemId),
                                                            new XAttribute("TransId", _transId),
                                                            new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                            new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                                                            new XAttribute("BranchId", _headerData.Branch.Id),

                                                            new XAttribute("LocationId", _headerData.Location.Id),
                                                            new XAttribute("WarehouseId", 0),
                                                            new XAttribute("AccountId", _headerData.Party.Id),
                                                            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                                                            new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),

                                                            new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                                                            new XAttribute("AgentId", _headerData.Agent.Id),
                                                            new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                            new XAttribute("DepartmentId", _headerData.DNPS),
                                                            new XAttribute("DivisionId", _headerData.Division.Id),
                                                            new XAttribute("ProjectId", _headerData.ReserveBin.Id),
                                                            new XAttribute("ProfitCentreId", 0),
                                                            new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                                            new XAttribute("AreaId", Convert.ToInt32(_headerData.AVDB)),
                                                            new XAttribute("BeatId", _headerData.DamagedBin.Id),
                                                            new XAttribute("RouteId", _headerData.TransitBin.Id),
                                                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                            new XAttribute("MRVNoId", _headerData.CRS),
                                                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                                                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                            new XAttribute("LRNo", _headerData.LRNo),
                                                            new XAttribute("LRDate", _headerData.LRDateAsString),
                                                            new XAttribute("Remarks", _headerData.Remarks),
                                                            new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                            new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                                            new XAttribute("BEDAccountId", _headerData.RB),
                                                            new XAttribute("EdCessAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                                                            new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                                                            new XAttribute("Broker", _headerData.Broker),
                                                            new XAttribute("Waybill", _headerData.Waybill),
                                                            new XAttribute("Vehicle", _headerData.Vehicle),
                                                            new XAttribute("Driver", _headerData.Driver),
                                                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                                                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                                            new XAttribute("BinId", _headerData.StorageBin.Id),
                                                            new XAttribute("BRSStatus", string.Empty),
                                                            new XAttribute("BRSClearDate", _headerData.DeliveryDateAsyyyyMMdd)
                                                            );
            _headerDataXElement.Add(_headerDataRowXElement);
            return _headerDataXElement;
        }
        /// <summary>
        /// Builds a Collection element with one CollectionData row. Every payment amount and
        /// account id is zero and the free-text fields are empty. Only Customer and MobileNo from
        /// the header, the session default date in DOB, and RedimValue carry data.
        /// </summary>
        public XElement GetCollectionDataXElement()
        {
            XElement _collectionDataXElement = new XElement("Collection");
            // RedimValue is the negated RevRedeemValue from the footer, so 25 is written as -25.
            // Customer and MobileNo must not be null, because XAttribute rejects null values.
            XElement _collectionDataRowXElement = new XElement("CollectionData",
                                                                        new XAttribute("MenuItemId", _menuItemId),
                                                                        new XAttribute("TransId", _transId),
                                                                        new XAttribute("CashAccountId", 0),
                                                                        new XAttribute("CardAccountId", 0),
                                                                        new XAttribute("VATAccountId", 0),
                                                                        new XAttribute("RoundoffAccountId", 0),
                                                                        new XAttribute("Cash", decimal.Zero),
                                                                        new XAttribute("Card", decimal.Zero),
                                                                        new XAttribute("Roundoff", decimal.Zero),
                                                                        new XAttribute("AfterRoundoff", decimal.Zero),
                                                                        new XAttribute("BillDiscount", decimal.Zero),
                                                                        new XAttribute("BillValue", decimal.Zero),
                                                                        new XAttribute("Refund", decimal.Zero),
                                                                        new XAttribute("Customer", _headerData.Customer),
                                                                        new XAttribute("MobileNo", _headerData.MobileNo),
                                                                        new XAttribute("Email", string.Empty),
                                                                        new XAttribute("DOB", LoginUserSession._defaultDate),
                                                                        new XAttribute("Remarks", string.Empty),
                                                                        new XAttribute("BillNo", string.Empty),
                                                                        new XAttribute("InstrumentNo", string.Empty),
                                                                        new XAttribute("InstrumentDetails", string.Empty),
                                                                        new XAttribute("CreditVoucherAmount", decimal.Zero),
                                                                        new XAttribute("LoyalityAccId", 0),
                                                                        new XAttribute("RedimValue", -_footerData.RevRedeemValue),
                                                                        new XAttribute("ExchangeAmount", decimal.Zero),
                                                                        new XAttribute("CouponsAmount", decimal.Zero),
                                                                        new XAttribute("CouponAccId", 0)
                                                            );
            // As with the header, the wrapper carries exactly one row element.
            _collectionDataXElement.Add(_collectionDataRowXElement);
            return _collectionDataXElement;
        }
    }
}
