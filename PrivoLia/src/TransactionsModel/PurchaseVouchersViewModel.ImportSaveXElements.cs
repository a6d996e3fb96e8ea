/*
 * Builds the XML fragments that a purchase voucher import save hands on: a header, an info block,
 * product rows, pending and pending-setoff entries, accepted and rejected quantities, stock ledger
 * and stock valuation entries, and line-wise other costs. Each method creates one named parent
 * element and adds one child per row, or a single child for the header and info blocks. The
 * attributes come from the given row, the shared _headerData, and the _menuItemId and _transId
 * fields. Row numbers are counted locally in each method, and some methods let skipped rows use up
 * a number while others do not. The products builder writes RNo back onto each row object and the
 * pending builder advances the shared _pendingId counter, so the order of calls changes those
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

using TalleTor;
using TalleTor.Helpers;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region Process methods for Import

        /// <summary>
        /// Gets the header data x element for import save.
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForImportSave(PurchaseVouchersBodyData data)
        {
            // The caller's row supplies the voucher-wide dates, party, agent, transporter, voucher
            // type, executive and reference fields, while branch, location, accounts, tax settings
            // and currency come from _headerData. Every navigation such as data.Party.Id or
            // _headerData.ContraAccount.Id is dereferenced unconditionally, so each of those
            // objects must be non-null or a NullReferenceException is thrown before anything is
            // built.
            XElement xelementParent = new XElement("Header");
            // XAttribute rejects a null value with ArgumentNullException, so string fields such as
            // Remarks, Broker, LRNo or Driver must be at least empty. Numeric values are formatted
            // by XAttribute through XmlConvert, so a decimal ExchangeRate of 3.5 is written as
            // "3.5" whatever the culture. DivisionId, ProjectId and OrderVNoId pass header values
            // through Convert.ToInt32, which throws if a value cannot become an int. The zero
            // attributes such as ProfitCentreId or MRVNoId are fixed and never read from the row.
            XElement xelement = new XElement("HeaderData",

                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("Date", data.DateAsString),
                               new XAttribute("DueDate", data.DueDateAsString),
                               new XAttribute("BranchId", _headerData.Branch.Id),
                               new XAttribute("LocationId", _headerData.Location.Id),
                               new XAttribute("WarehouseId", _headerData.COTQ),
                               new XAttribute("AccountId", data.Party.Id),
                               new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                               new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                               new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                               new XAttribute("PriceListId", _headerData.PriceList.Id),
                               new XAttribute("AgentId", data.Agent.Id),
                               new XAttribute("TransporterId", data.Transporter.Id),
                               new XAttribute("VoucherTypeId", data.VoucherType.Id),
                               new XAttribute("ExecutiveId", data.Executive.Id),
                               new XAttribute("DepartmentId", _headerData.FCForm),
                               new XAttribute("DivisionId", System.Convert.ToInt32(_headerData.AMLTSR)),
                               new XAttribute("ProjectId", System.Convert.ToInt32(_headerData.SMarkUp)),
                               new XAttribute("ProfitCentreId", 0),
                               new XAttribute("CostCentreId", 0),
                               new XAttribute("AreaId", 0),
                               new XAttribute("BeatId", 0),
                               new XAttribute("RouteId", _headerData.TransitBin.Id),
                               new XAttribute("OrderVNoId", System.Convert.ToInt32(_headerData.Inclusive)),
                               new XAttribute("MRVNoId", 0),
                               new XAttribute("RefBillNo", data.RefBillNo),
                               new XAttribute("RefBillDate", data.RefBillDateAsString),
                               new XAttribute("LRNo", data.LRNo),
                               new XAttribute("LRDate", data.LRDateAsString),
                               new XAttribute("Remarks", data.Remarks),
                               new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                               new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                               new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                               new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                               new XAttribute("EdCessAccountId", 0),
                               new XAttribute("SHEdCessAccountId", 0),
                               new XAttribute("Broker", data.Broker),
                               new XAttribute("Waybill", data.Waybill),
                               new XAttribute("Vehicle", data.Vehicle),
                               new XAttribute("Driver", data.Driver),
                               new XAttribute("CurrencyId", _headerData.Currency.Id),
                               new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                               new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                               new XAttribute("BinId", _headerData.StorageBin.Id),
                               new XAttribute("BRSStatus", string.Empty),
                               new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                                   );
            // The child is added only after all its attributes have been evaluated, so an
            // exception from any value propagates and no half-built element is returned.
            xelementParent.Add(xelement);

            // The wrapper is new and has no parent, so XContainer.Add attaches it to a larger
            // document directly instead of cloning it.
            return xelementParent;
        }

        /// <summary>
        /// Gets the info data x element for import.
        /// </summary>
        /// <returns></returns>
        public XElement GetInfoDataXElementForImport(PurchaseVouchersBodyData data)
        {
            // The shape is the same as the header: one wrapper holding a single data child. Only
            // MenuItemId, TransId, the four Info fields and Occupation carry data, and the contact
            // attributes are always empty strings.
            XElement xelementParent = new XElement("AutoFinanceGuarantor2Info");
            // Info1 to Info4 map in order to Name, Address1, Address2 and Address3, and a null in
            // any of them throws ArgumentNullException. Occupation is made with Convert.ToString,
            // which formats with the current thread culture, unlike the numeric attributes that
            // XAttribute writes invariantly. A value of 1.25 can therefore become "1,25" under a
            // culture that uses comma separators.
            XElement xelement = new XElement("AutoFinanceGuarantor2InfoData",

                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("Name", data.Info1),
                               new XAttribute("Address1", data.Info2),
                               new XAttribute("Address2", data.Info3),
                               new XAttribute("Address3", data.Info4),
                               new XAttribute("City", string.Empty),
                               new XAttribute("PIN", string.Empty),
                               new XAttribute("Phone", string.Empty),
                               new XAttribute("MobileNo", string.Empty),
                               new XAttribute("Email", string.Empty),
                               new XAttribute("Occupation", System.Convert.ToString(_headerData.CostingExchangeRate))
                                   );
            xelementParent.Add(xelement);

            return xelementParent;
        }

        /// <summary>
        /// Gets the products data x element from grid data.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            // One ProductsData element is written per entry in filterList, in list order, and
            // nothing is filtered here, so the caller must already have removed blank rows. An
            // empty list gives an empty Products element.
            XElement xelementParent = new XElement("Products");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                rNo++;
                // RNo starts at 1 and counts every row. Writing it back onto data changes the
                // caller's row objects, so each row keeps the same RNo as its emitted element
                // after this returns. For example, a three-row list gets 1, 2 and 3 whatever the
                // rows held before.
                data.RNo = rNo;

                decimal cess, cessRate;
                cess = 0;
                cessRate = 0;
                // The EdCessRate and EdCess attributes carry either the row's cess or its
                // education cess, chosen by taxTypeId. For Cess or SalesCess, CessRate and Cess
                // are used, and any other tax type uses EdCessRate and EdCess. For example, a Cess
                // row with CessRate 2 and Cess 40 writes EdCessRate="2" and EdCess="40" whatever
                // its EdCess fields hold. The zero initialisation above is overwritten on both
                // paths.
                if (data.taxTypeId.Equals(System.Convert.ToInt32(LandevelEnums.TaxType.Cess)) || data.taxTypeId.Equals(System.Convert.ToInt32(LandevelEnums.TaxType.SalesCess)))
                {
                    cessRate = data.CessRate;
                    cess = data.Cess;
                }
                else
                {
                    cessRate = data.EdCessRate;
                    cess = data.EdCess;
                }

                // Several attributes carry row fields under other names: Narration2 comes from
                // PartNo2 and Narration3 from ConsignmentNo; AreaId, BeatId and RouteId come from
                // Brand, Category and SubCategory; DivisionId, ProfitCentreId and CostCentreId
                // come from NewProduct, ManualBarcode and IsUnique; and AddlDuty comes from
                // SalesRate. Agent, transporter, location and bin come from _headerData, while
                // ExecutiveId comes from the row. Date2 and Date3 are stamped with the local
                // current date as yyyy-MM-dd, so rebuilding on another day changes them.
                XElement xelement = new XElement("ProductsData",
                             new XAttribute("MenuItemId", _menuItemId),
                             new XAttribute("TransId", _transId),
                             new XAttribute("RNo", rNo),
                             new XAttribute("PendingId", data.PendingId),
                             new XAttribute("ProductId", data.Product.Id),
                             new XAttribute("ContraAccountId", data.ContraAccount.Id),
                             new XAttribute("UnitId", data.Unit.Id),
                             new XAttribute("Qty", data.Qty),
                             new XAttribute("CF", data.CF),
                             new XAttribute("FreeUnitId", 0),
                             new XAttribute("FreeQty", 0),
                             new XAttribute("FreeCF", 0),
                             new XAttribute("MRP", data.MRP),
                             new XAttribute("MRPAmount", data.MRPAmount),
                             new XAttribute("Rate", data.Rate),
                             new XAttribute("Gross", data.Gross),
                             new XAttribute("DiscRate", data.DiscRate),
                             new XAttribute("Disc", data.Disc),
                             new XAttribute("AddlDiscRate", 0),
                             new XAttribute("AddlDisc", 0),
                             new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                             new XAttribute("AssVal", data.AssVal),
                             new XAttribute("ServiceTaxRate", data.STRate),
                             new XAttribute("ServiceTax", data.ST),
                             new XAttribute("BEDRate", 0),
                             new XAttribute("BED", 0),
                             new XAttribute("EdCessRate", cessRate),
                             new XAttribute("EdCess", cess),
                             new XAttribute("SHEdCessRate", data.SHEdCessRate),
                             new XAttribute("SHEdCess", data.SHEdCess),
                             new XAttribute("CSTRate", data.CSTRate),
                             new XAttribute("CST", data.CST),
                             new XAttribute("VATRate", data.VATRate),
                             new XAttribute("VAT", data.VAT),
                             new XAttribute("Net", data.Net),
                             new XAttribute("LocationId", _headerData.Location.Id),
                             new XAttribute("WarehouseId", 0),
                             new XAttribute("AgentId", _headerData.Agent.Id),
                             new XAttribute("TransporterId", _headerData.Transporter.Id),
                             new XAttribute("ExecutiveId", data.Executive.Id),
                             new XAttribute("DepartmentId", 0),
                             new XAttribute("DivisionId", data.NewProduct),
                             new XAttribute("ProjectId", 0),
                             new XAttribute("ProfitCentreId", data.ManualBarcode),
                             new XAttribute("CostCentreId", data.IsUnique),
                             new XAttribute("BinId", _headerData.StorageBin.Id),
                             new XAttribute("AreaId", data.Brand.Id),
                             new XAttribute("BeatId", data.Category.Id),
                             new XAttribute("RouteId", data.SubCategory.Id),
                             new XAttribute("LineInfo", data.LineInfo),
                             new XAttribute("SizeId", data.Size.Id),
                             new XAttribute("DueDate", data.DueDateAsString),
                             new XAttribute("ColorId", data.Color.Id),
                             new XAttribute("Narration1", data.Narration1),
                             new XAttribute("Narration2", data.PartNo2),
                             new XAttribute("Narration3", data.ConsignmentNo),
                             new XAttribute("Narration4", data.Narration4),
                             new XAttribute("Narration5", data.Narration5),
                             new XAttribute("Date1", data.ExpiryDateAsString),
                             new XAttribute("Date2", System.DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("Date3", System.DateTime.Now.ToString("yyyy-MM-dd")),
                             new XAttribute("CustomsDutyRate", data.LWC),
                             new XAttribute("CustomsDuty", 0),
                             new XAttribute("AddlDutyRate", 0),
                             new XAttribute("AddlDuty", data.SalesRate),
                             new XAttribute("TypeId", data.Type.Id),
                             new XAttribute("SubTypeId", data.SubType.Id),
                             new XAttribute("StyleId", data.Style.Id),
                             new XAttribute("VariantId", data.Variant.Id),
                             new XAttribute("MarginRate", data.MarginPercentage),
                             new XAttribute("SDiscRate", data.SaleDiscPercentage),
                             new XAttribute("RackId", data.Rack.Id),
                             new XAttribute("StyleNo", data.StyleNo),
                             new XAttribute("UPLUG", 0)
                                   );
                // Elements are appended in loop order, so document order follows list order and
                // RNo ascends.
                xelementParent.Add(xelement);
            }

            return xelementParent;
        }

        /// <summary>
        /// Gets the pending data x element for import save.
        /// </summary>
        /// <param name="pendingType">Type of the pending.</param>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetPendingDataXElementForImportSave(LandevelEnums.PendingType pendingType
                                                                , List<PurchaseVouchersBodyData> filterList)
        {
            // One PendingData element is written per row with no filtering, each taking a fresh id
            // from _pendingId. pendingType is written as its integer value in PendingTypeId.
            XElement xelementParent = new XElement("Pending");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                rNo++;
                // _pendingId is a field, not a local, so it keeps growing across calls. If it
                // holds 10 before a two-row list, the rows get 11 and 12 and the field is left at
                // 12, so a later call continues from 13. The new id is not written back onto
                // data.PendingId.
                _pendingId++;

                // PendingBaseId is the row's party and PendingValue its quantity in base units.
                // The branch is the header branch and PendingToBranchId is the header's
                // FromBranch. RNo counts every row, as the products builder does for the same
                // list.
                XElement xelement = new XElement("PendingData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("PendingId", _pendingId),
                                   new XAttribute("RNo", rNo),
                                   new XAttribute("PendingTypeId", System.Convert.ToInt32(pendingType)),
                                   new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                   new XAttribute("PendingBaseId", data.Party.Id),
                                   new XAttribute("PendingItemId", data.Product.Id),
                                   new XAttribute("PendingValue", data.QtyInBase),
                                new XAttribute("PendingToBranchId", _headerData.FromBranch.Id)
                                   );
                xelementParent.Add(xelement);
            }

            return xelementParent;
        }

        /// <summary>
        /// Gets the pending setoff data x element for import save.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetPendingSetoffDataXElementForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            // Only rows with a positive PendingId and a positive QtyInBase produce a setoff, and
            // the rest are skipped silently. A list with no such rows yields an empty
            // PendingSetoff element.
            XElement xelementParent = new XElement("PendingSetoff");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                if (data.PendingId > 0 && data.QtyInBase > 0)
                {
                    // rNo advances only for emitted rows, so it does not follow product row
                    // numbers. With rows whose PendingId is 0, 5 and 7, setoffs are written for 5
                    // and 7 with RNo 1 and 2, though those rows are products 2 and 3.
                    // PendingSetoffValue is QtyInBase, the same figure the pending builder writes
                    // as PendingValue.
                    rNo++;
                    XElement xelement = new XElement("PendingSetoffData",
                                       new XAttribute("PendingId", data.PendingId),
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("RNo", rNo),
                                       new XAttribute("PendingSetoffValue", data.QtyInBase)
                                   );
                    xelementParent.Add(xelement);
                }
            }

            return xelementParent;
        }

        /// <summary>
        /// Gets the accepted rejected info data x element for import save.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetAcceptedRejectedInfoDataXElementForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            // One AcceptedRejectedInfoData element is written per row with no filtering, and RNo
            // counts every row. Every row gets the same two header bins, only the quantities vary,
            // and zero quantities are written as they are.
            XElement xelementParent = new XElement("AcceptedRejectedInfo");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                rNo++;
                XElement xelement = new XElement("AcceptedRejectedInfoData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", rNo),
                                   new XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                                   new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                                   new XAttribute("AcceptedQty", data.AcceptedQty),
                                   new XAttribute("RejectedQty", data.RejectedQty)
                                   );
                xelementParent.Add(xelement);
            }

            return xelementParent;
        }

        /// <summary>
        /// Gets the stock ledger data x element row wise for input for material receipts for import save.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptsForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            XElement xelementParent = new XElement("StockLedger");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                // Rows are numbered before the pending-challan check, so rows of type
                // PendingChallans still use up a number and the other entries keep the row's
                // position. If the second of three rows is a pending challan, entries are written
                // for RNo 1 and 3. The valuation builder counts the same way, so their numbers
                // line up.
                rNo++;

                if (data.PendingTypeId != System.Convert.ToInt32(LandevelEnums.PendingType.PendingChallans))
                {
                    // The accepted entry is written for every non-challan row, even when
                    // AcceptedQty is 0. It passes the row's own date, the header branch and
                    // location, AcceptedQty and AssVal, and the header's accepted bin, with the
                    // remaining arguments fixed at zero or empty.
                    XElement xelement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId
                                                                , rNo, data.DateAsString, _headerData.Branch.Id
                                                                , _headerData.Location.Id, data.Product.Id
                                                                , data.AcceptedQty, data.AssVal, 0, 0
                                                                , data.Size.Id, data.Color.Id
                                                                , _headerData.AcceptedBin.Id, 0, string.Empty, 0);
                    xelementParent.Add(xelement);

                    // A second entry is added only for a positive RejectedQty. It goes to the
                    // rejected bin with 0 in place of AssVal and carries the same RNo, so one row
                    // can produce two StockLedger children. For example, AcceptedQty 8 with
                    // RejectedQty 2 gives two elements under one RNo, with quantities 8 and 2.
                    if (data.RejectedQty > 0)
                    {
                        xelement = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId
                                                                , rNo, data.DateAsString, _headerData.Branch.Id
                                                                , _headerData.Location.Id, data.Product.Id
                                                                , data.RejectedQty, 0, 0, 0
                                                                , data.Size.Id, data.Color.Id
                                                                , _headerData.RejectedBin.Id, 0, string.Empty, 0);
                        xelementParent.Add(xelement);
                    }
                }
            }

            return xelementParent;
        }

        /// <summary>
        /// Gets the stock valuation data x element row wise for input for mr for import save.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetStockValuationDataXElementRowWiseForInputForMRForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            // This follows the ledger builder: the same PendingChallans filter, the same numbering
            // that counts skipped rows, an accepted entry for every other row, and a rejected
            // entry only for a positive RejectedQty.
            XElement xelementParent = new XElement("StockValuation");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                rNo++;

                if (data.PendingTypeId != System.Convert.ToInt32(LandevelEnums.PendingType.PendingChallans))
                {
                    // The date comes from the row, as in the stock ledger.
                    // The second value is AssVal multiplied by the header exchange rate. For
                    // example, an AssVal of 100 at a rate of 3.5 gives 350.
                    XElement xelement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId
                                                                , rNo, data.DateAsString, _headerData.AcceptedBin.Id
                                                                , data.Product.Id, data.AcceptedQty, data.AssVal, (data.AssVal * _headerData.ExchangeRate)
                                                                , 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                    xelementParent.Add(xelement);

                    if (data.RejectedQty > 0)
                    {
                        // The rejected entry passes quantity only, with zero for both value
                        // arguments, and the same header currency and exchange rate. A row with
                        // AcceptedQty 8, AssVal 100 and RejectedQty 2 therefore gives two
                        // StockValuationData children under one RNo, and only the first carries a
                        // value.
                        xelement = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId
                                                                , rNo, data.DateAsString, _headerData.RejectedBin.Id
                                                                , data.Product.Id, data.RejectedQty, 0, 0, 0, 0, 0
                                                                , _headerData.Currency.Id, _headerData.ExchangeRate, 0);
                        xelementParent.Add(xelement);
                    }
                }
            }

            return xelementParent;
        }

        /// <summary>
        /// Gets the linewise other costs data x element for import save.
        /// </summary>
        /// <param name="filterList">The filter list.</param>
        /// <returns></returns>
        public XElement GetLinewiseOtherCostsDataXEleForImportSave(List<PurchaseVouchersBodyData> filterList)
        {
            // This method filters its own input: rows with no product, a product Id of 0 or less,
            // or a Qty of 0 or less are skipped. rNo counts only the kept rows, so for a list
            // already cleared of such rows the numbering matches the products builder.
            XElement xelementParent = new XElement("LineWiseOtherCosts");

            int rNo = 0;
            foreach (PurchaseVouchersBodyData data in filterList)
            {
                if (data.Product != null && data.Product.Id > 0 && data.Qty > 0)
                {
                    rNo++;

                    // Each allocated amount appears twice, as stored on the row and in its InCC
                    // counterpart. Both are copied straight from the row and nothing is converted
                    // here. LCPerUnit comes from LandedCostPerUnit.
                    XElement xelement = new XElement("LineWiseOtherCostsData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("RNo", rNo),
                                       new XAttribute("AlcTaxes", data.AllocatedTaxes),
                                       new XAttribute("AlcTaxesInCC", data.AllocatedTaxesInCC),
                                       new XAttribute("AlcCharges", data.AllocatedCharges),
                                       new XAttribute("AlcChargesInCC", data.AllocatedChargesInCC),
                                       new XAttribute("AlcDeduction", data.AllocatedDeduction),
                                       new XAttribute("AlcDeductionInCC", data.AllocatedDeductionInCC),
                                       new XAttribute("AlcOtherCost", data.AllocatedOtherCost),
                                       new XAttribute("AlcOtherCostInCC", data.AllocatedOtherCostInCC),
                                       new XAttribute("TotalValue", data.TotalValue),
                                       new XAttribute("TotalValueInCC", data.TotalValueInCC),
                                       new XAttribute("LCPerUnit", data.LandedCostPerUnit),
                                       new XAttribute("LCPerUnitInCC", data.LandedCostPerUnitInCC)
                       );
                    xelementParent.Add(xelement);
                }
            }

            return xelementParent;
        }

        #endregion

        /// <summary>The material receipt's rows (product and quantity given) into the accepted and rejected bins, as the import save posts them.</summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForMaterialReceipts(bool editMode)
        {
            // Rows need a non-null product with Id above 0 and a Qty above 0. ToList takes a
            // snapshot, so the ledger builder numbers positions in the filtered list, not in
            // _bodyDataSource. If the second source row has no product, the third row gets RNo 2,
            // and the ledger builder then drops PendingChallans rows on top of this.
            return GetStockLedgerDataXElementRowWiseForInputForMaterialReceiptsForImportSave(_bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0).ToList());
        }

        /// <summary>
        /// This uses the same filter and snapshot as the ledger wrapper, so when both are built
        /// from the same _bodyDataSource state each row's valuation entries carry the same RNo as
        /// its ledger entries.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForMR()
        {
            return GetStockValuationDataXElementRowWiseForInputForMRForImportSave(_bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0).ToList());
        }

        /// <summary>The barcodes of the material receipt's rows, as the import save writes them; an edited voucher writes the same.</summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForMaterialReceipts()
        {
            // The barcode builder gets the same filtered snapshot, so it sees exactly the rows
            // that the ledger and valuation wrappers pass on.
            return GetAccountingBarcodesDataXElementRowWiseForMRImportSave(_bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0 && x.Qty > 0).ToList());
        }

        public XElement GetAccountingBarcodesDataXElementRowWiseForMaterialReceiptsForEditMode()
        {
            return GetAccountingBarcodesDataXElementRowWiseForMaterialReceipts();
        }
    }
}
