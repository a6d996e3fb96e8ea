/*
 * Clears and reloads the state of a partial view model and turns its rows and header back into
 * XML. ClearingTextFields resets header fields and document attachments. FillingProcessForAT walks
 * a saved voucher's XML, hands each named section to its own filling method, and refreshes that
 * section's summary at once. The Get methods go the other way. They build Products, PrimaryKey and
 * Header elements from _bodyDataSource and _headerData, stamped with the shared _menuItemId and
 * _transId. Every method here reads or writes the same instance fields, so the grid, the header
 * and the summaries stay in step.
 */
using System;
using System.Xml.Linq;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor;
using System.Windows;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesReturnsViewModel
    {
        #region public methods

        #region Data UI Bindings methods
        /// <summary>
        /// Updates the Buttom Summary Values
        /// </summary>
        public void UpdateSummaryValues()
        {
            //Updating the Bills Adjustments data
            UpdateBillsAdjustmentsSummary();

            //Updating Charges and Deductions Buttom Summary
            UpdateChargedDeductionsSummary();

            //Updating the payments data
            UpdatePaymentsSummary();
        }

        /// <summary>
        /// Clears the Text Fields
        /// </summary>
        public void ClearingTextFields()
        {
            #region Changing Property Values For Controls

            // Text header fields go back to empty strings rather than null, so any binding or XML
            // writer that reads them gets a usable value.
            _headerData.RefBillNo  = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;

            // LRNo is cleared alongside its date, which is reset further down.
            _headerData.LRNo = string.Empty;
            // FMIR is a numeric flag, so zero is its cleared state.
            _headerData.FMIR = 0;

            // Each header date is reset to the current local date and time, not to a blank value,
            // so date pickers always hold a valid date after clearing.
            _headerData.RefBillDate = DateTime.Now;
           _headerData.LRDate = DateTime.Now;
           _headerData.DueDate = DateTime.Now;
           _headerData.DeliveryDate = DateTime.Now;
           // AutoAdjust belongs to the bills-adjustments header, not to _headerData, so clearing
           // also resets the adjustment mode.
           _billsAdjustmentsHeaderData.AutoAdjust = 0;
           // Attachment paths are cleared here so that a new entry does not carry over documents
           // from the previous one.
           DocumentAttachmentClearProcess();

            // Manual voucher settings go back to zero and empty, so the voucher number is no
            // longer fixed by hand.
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = String.Empty;
            _headerData.VoucherNo = 0;

            // Import flag, discount rate and customer contact fields are reset for the next entry.
            _headerData.Import = 0;
            _headerData.DiscRate = 0;
            _headerData.Customer = String.Empty;
            _headerData.MobileNo = String.Empty;
            // FillBalance is not zeroed. It is restored from FillBalanceForConfiguration, so the
            // configured default survives a clear.
            _headerData.FillBalance = _headerData.FillBalanceForConfiguration;
            // SExecutive ends as a fresh, non-null CommonMstData, so code that reads SExecutive
            // members after a clear finds an object instead of null.
            _headerData.SExecutive = null;
            _headerData.SExecutive = new CommonMstData();
            #endregion
        }
        /// <summary>
        /// Resets the attachment record's four groups of three slots (DocumentPath,
        /// DestinationPath, ImagePath and DocPath, numbered 1 to 3) to empty strings;
        /// ClearingTextFields calls it and it can also be called on its own.
        /// </summary>
        public void DocumentAttachmentClearProcess()
        {
            // Source document paths for the three attachment slots.
            _documentAttachmentsData.DocumentPath1     = String.Empty;
            _documentAttachmentsData.DocumentPath2     = String.Empty;
            _documentAttachmentsData.DocumentPath3     = String.Empty;

            // Destination paths for the same three slots; a slot is only fully cleared when its
            // source and destination are both empty.
            _documentAttachmentsData.DestinationPath1 = String.Empty;
            _documentAttachmentsData.DestinationPath2 = String.Empty;
            _documentAttachmentsData.DestinationPath3 = String.Empty;

            // Image paths for the three slots.
            _documentAttachmentsData.ImagePath1 = String.Empty;
            _documentAttachmentsData.ImagePath2 = String.Empty;
            _documentAttachmentsData.ImagePath3 = String.Empty;

            // DocPath entries for the three slots, the last of the twelve fields reset here.
            _documentAttachmentsData.DocPath1 = String.Empty;
            _documentAttachmentsData.DocPath2 = String.Empty;
            _documentAttachmentsData.DocPath3 = String.Empty;
        }

        #region Filling The All Data Sources For EditMode
        /// <summary>
        /// Filling the Data Sources For EditMode
        /// </summary>
        /// <param name="editedVoucherNoDataXEle"></param>
        public void FillingProcessForAT(XElement editedVoucherNoDataXEle)
        {
            #region Filling Process For AT
            // The root's children are grouped sections, and the named data elements sit one level
            // below them, so two nested loops reach every section.
            foreach (var typeData in editedVoucherNoDataXEle.Elements())
            {
                // The sections are handled in the order they appear in the XML. Names that match
                // none of the cases below are skipped without error.
                foreach (var element in typeData.Elements())
                {

                    // Matching uses XName.ToString(), which returns only the local name when there
                    // is no namespace; a namespaced element would come out as "{ns}Header" and be
                    // skipped.
                    if (element.Name.ToString() == "Header")
                    {
                        // The second argument is true, so the header is filled in its edit-mode
                        // form.
                        HeaderFillingValues(element, true);
                    }
                    else if (element.Name.ToString() == "Products")
                    {
                        // The Products section replaces all grid rows, so the footer is
                        // recalculated right after to match the new rows.
                        BodyFillingValuesForAt(element);
                        UpdateFooterData();
                    }
                    else if (element.Name.ToString() == "ChargesDeductions")
                    {
                        // Charges and deductions are loaded, then their bottom summary is
                        // recomputed from the loaded values.
                        ChargesDeductionsFillingValues(element);
                        UpdateChargedDeductionsSummary();
                    }

                    else if (element.Name.ToString() == "Summary")
                    {
                        // Summary values are applied as stored; no recompute call follows this
                        // case.
                        SummaryFillingValues(element);
                    }
                    else if (element.Name.ToString() == "Accounts")
                    {
                        // Payment lines are loaded, then their summary is refreshed at once so
                        // later sections see current totals.
                        PaymentsDataFillingProcess(element);
                        UpdatePaymentsSummary();
                    }
                    else if (element.Name.ToString() == "BillsAdjusment")
                    {
                        // The element name must be matched exactly as "BillsAdjusment". The
                        // adjustments summary is recomputed after the values are filled.
                        BillsAdjustmentFillingValues(element);
                        UpdateBillsAdjustmentsSummary();
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Body Filling Values For AT
        /// <summary>
        /// Body Filling Values For AT
        /// </summary>
        /// <param name="productsXEle"></param>
        private void BodyFillingValuesForAt(XElement productsXEle)
        {
            // Clearing first means a second call replaces the rows instead of appending to them.
            _bodyDataSource.Clear();
            // Only ProductsData children become rows; other child elements are passed over.
            foreach (var element in productsXEle.Elements())
            {
                if (element.Name.ToString() == "ProductsData")
                {
                    // Each row is given this view model as its owner when it is constructed.
                    HSPMedicinesReturnsNewBodyData data = new HSPMedicinesReturnsNewBodyData(this);

                    // ProductId, ColorId, SizeId, ContraAccountId, UnitId, CF, MRP, Rate,
                    // DiscRate, AddlDiscRate, ExecutiveId and LineInfo are read with .Value and no
                    // null check. A missing one throws NullReferenceException and stops the load
                    // partway through. Description and group name are copied from the looked-up
                    // product.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ProductId").Value);
                    data.Description = data.Product.Description;
                    data.ProductGroup = data.Product.Group.Name;
                    data.Color = lh.GetCommonMstData(element.Attribute("ColorId").Value);
                    data.Size = lh.GetCommonMstData(element.Attribute("SizeId").Value);
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(element.Attribute("ContraAccountId").Value);
                    // The contra account from the XML is passed through with ContraAccountList,
                    // and the result is checked for Id 0 just below.
                    data.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                    // When the row's contra account comes back with Id 0, the header's contra
                    // account is used instead, so every row ends up with an account.
                    if (data.ContraAccount.Id == 0)
                    {
                        data.ContraAccount = _headerData.ContraAccount;
                    }
                    // The Pending* attributes are optional. When one is absent, its property keeps
                    // whatever value the new row started with.
                    if (element.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = element.Attribute("PendingVNo").Value;
                    }
                    if (element.Attribute("PendingQty") != null)
                    {
                        // Convert.ToDecimal(string) parses with the current culture, so the stored
                        // text must use that culture's decimal separator.
                        data.PendingQty = Convert.ToDecimal(element.Attribute("PendingQty").Value);
                    }
                    if (element.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(element.Attribute("PendingBalanceQty").Value);
                    }
                    if (element.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(element.Attribute("PendingId").Value);
                    }
                    // Unit and conversion factor CF are set before quantities.
                    data.Unit = lh.GetCommonMstData(element.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(element.Attribute("CF").Value);
                    // A positive pending balance overrides the stored quantities. Example:
                    // PendingBalanceQty 4 with Qty attribute 10 and QtyInBase 120 gives Qty 4 and
                    // QtyInBase 4.
                    if (data.PendingBalanceQty > 0)
                    {
                        data.Qty = data.PendingBalanceQty;
                        data.QtyInBase = data.PendingBalanceQty;
                    }
                    else
                    {
                        // With no positive pending balance (zero, negative or absent), Qty and
                        // QtyInBase come straight from their attributes.
                        data.Qty = Convert.ToDecimal(element.Attribute("Qty").Value);
                        data.QtyInBase = Convert.ToDecimal(element.Attribute("QtyInBase").Value);
                    }

                    // Price, discount rates, executive and line info finish the row before it is
                    // added to the grid source.
                    data.MRP = Convert.ToDecimal(element.Attribute("MRP").Value);
                    data.Rate = Convert.ToDecimal(element.Attribute("Rate").Value);
                    data.DiscRate = Convert.ToDecimal(element.Attribute("DiscRate").Value);
                    data.AddlDiscRate = Convert.ToDecimal(element.Attribute("AddlDiscRate").Value);
                    data.Executive = lh.GetCommonMstData(element.Attribute("ExecutiveId").Value);
                    data.LineInfo = element.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }


            }
            // Called once, after all loaded rows have been added to the grid source.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion
        #region AT Accepted Rejected  For AT
        /// <summary>
        /// Reads each AcceptedRejectedInfoData child and sets the header's StorageBin and
        /// RejectedBin from its AcceptedBinId and RejectedBinId attributes; if several such
        /// children exist, the last one's values remain.
        /// </summary>
        public void AcceptedRejectedInfoFillingValues(XElement XEle, bool editMode)
        {

            foreach (var element in XEle.Elements())
            {
                if (element.Name.ToString() == "AcceptedRejectedInfoData")
                {
                    // AcceptedBinId fills StorageBin, the same bin that the Products and Header
                    // XML later write as BinId.
                    _headerData.StorageBin = lh.GetCommonMstData(element.Attribute("AcceptedBinId").Value);
                    _headerData.RejectedBin = lh.GetCommonMstData(element.Attribute("RejectedBinId").Value);
                }
            }
        }
        #endregion
        #endregion

        #region Getting Methods

        #region Xml Element Getting For AT

        #region LadSheet for AT
        #region Products element Getting

        /// <summary>
        /// Builds a Products element with one ProductsData child per selected grid row.
        /// Header-level values such as location, agent, transporter, division and storage bin are
        /// copied onto every row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForLoadSheet()
        {
            XElement productDataXEle = new XElement("Products");
            // counter limits how many items are visited and rowNo numbers only the rows that are
            // written, so the two are kept separate.
            int counter = 0;
            int rowNo = 0;
            // Items are visited in collection order, so the row numbers follow the grid order.
            foreach (var bodyDataCollectoin in _bodyDataSource)
            {
                // The condition is true only for the first Count - 1 items, so the last item in
                // _bodyDataSource is never written. With 5 items, only the first 4 are considered.
                if (counter < _bodyDataSource.Count - 1)
                {
                    counter = counter + 1;
                    // Only rows with Select equal to 1 are written; the rest are skipped without
                    // using up a row number.
                    if (bodyDataCollectoin.Select == 1)
                    {
                        // Row numbers run without gaps over selected rows and are written back to
                        // RNo. Example: of the first four items, if items 1 and 3 are selected,
                        // they get RNo 1 and 2.
                        rowNo++;
                        bodyDataCollectoin.RNo = rowNo;
                        decimal cessRate = 0, cess = 0;
                        // For tax types None and APVAT, the row's CessRate and Cess fill the
                        // EdCessRate and EdCess attributes. Any other tax type uses EdCessRate and
                        // EdCess.
                        if (bodyDataCollectoin.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.None)) || bodyDataCollectoin.taxTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.TaxType.APVAT)))
                        {
                            cessRate = bodyDataCollectoin.CessRate;
                            cess = bodyDataCollectoin.Cess;
                        }
                        else
                        {
                            cessRate = bodyDataCollectoin.EdCessRate;
                            cess = bodyDataCollectoin.EdCess;
                        }
                        // Product, ContraAccount, Unit, Executive, Party, Size and Color must be
                        // non-null on each selected row, and Location, Agent, Transporter,
                        // Division and StorageBin on the header, or building this element throws.
                        // Numbers and decimals are written by XAttribute in XmlConvert's
                        // culture-invariant format. DueDate and Date1 to Date3 are today's date as
                        // yyyy-MM-dd. BeatId takes Sequence, RouteId takes Party.Id, and
                        // Narration2 to Narration4 carry PendingQty, PendingBalanceQty and
                        // PendingId. Fields with no row value are written as zero or empty.
                        XElement bodyDataCollectoinEle = new XElement("ProductsData", new XAttribute("MenuItemId", _menuItemId),
                                                                                      new XAttribute("TransId", _transId),
                                                                                      new XAttribute("RNo", rowNo),
                                                                                      new XAttribute("PendingId", bodyDataCollectoin.PendingId), //AT
                                                                                      new XAttribute("ProductId", bodyDataCollectoin.Product.Id),
                                                                                      new XAttribute("ContraAccountId", bodyDataCollectoin.ContraAccount.Id),
                                                                                      new XAttribute("UnitId", bodyDataCollectoin.Unit.Id),
                                                                                      new XAttribute("Qty", bodyDataCollectoin.Qty),
                                                                                      new XAttribute("CF", bodyDataCollectoin.CF),
                                                                                       new XAttribute("FreeUnitId", 0),
                                                                                      new XAttribute("FreeCF", 0),
                                                                                      new XAttribute("FreeQty", 0),
                                                                                      new XAttribute("MRP", bodyDataCollectoin.MRP),
                                                                                      new XAttribute("MRPAmount", bodyDataCollectoin.MRPAmount),
                                                                                      new XAttribute("Rate", (bodyDataCollectoin.Rate)),
                                                                                      new XAttribute("Gross", (bodyDataCollectoin.Gross)),
                                                                                      new XAttribute("DiscRate", (bodyDataCollectoin.DiscRate)),
                                                                                      new XAttribute("Disc", (bodyDataCollectoin.Disc)),
                                                                                      new XAttribute("AddlDiscRate", (bodyDataCollectoin.AddlDiscRate)),
                                                                                      new XAttribute("AddlDisc", (bodyDataCollectoin.AddlDisc)),
                                                                                      new XAttribute("GrossMinusDisc", (bodyDataCollectoin.GrossMinusDisc)),
                                                                                      new XAttribute("AssVal", (bodyDataCollectoin.AssVal)),
                                                                                      new XAttribute("ServiceTaxRate", (bodyDataCollectoin.STRate)),
                                                                                      new XAttribute("ServiceTax", (bodyDataCollectoin.ST)),
                                                                                      new XAttribute("BEDRate", 0.00),
                                                                                      new XAttribute("BED", 0.00),
                                                                                      new XAttribute("EdCessRate", cessRate),
                                                                                      new XAttribute("EdCess", cess),
                                                                                      new XAttribute("SHEdCessRate", bodyDataCollectoin.SHEdCessRate),
                                                                                      new XAttribute("SHEdCess", bodyDataCollectoin.SHEdCess),
                                                                                      new XAttribute("CSTRate", bodyDataCollectoin.CSTRate),
                                                                                      new XAttribute("CST", (bodyDataCollectoin.CST)),
                                                                                      new XAttribute("VATRate", bodyDataCollectoin.VATRate),
                                                                                      new XAttribute("VAT", bodyDataCollectoin.VAT),
                                                                                      new XAttribute("Net", (bodyDataCollectoin.Net)),
                                                                                      new XAttribute("LocationId", _headerData.Location.Id),
                                                                                      new XAttribute("WarehouseId", 0),
                                                                                      new XAttribute("AgentId", _headerData.Agent.Id),
                                                                                      new XAttribute("TransporterId", _headerData.Transporter.Id),
                                                                                      new XAttribute("ExecutiveId", bodyDataCollectoin.Executive.Id),
                                                                                      new XAttribute("DepartmentId", 0),
                                                                                      new XAttribute("DivisionId", _headerData.Division.Id),
                                                                                      new XAttribute("ProjectId", 0),
                                                                                      new XAttribute("ProfitCentreId", 0),
                                                                                      new XAttribute("CostCentreId", 0),
                                                                                      new XAttribute("BinId", _headerData.StorageBin.Id),
                                                                                      new XAttribute("AreaId", 0),
                                                                                      new XAttribute("BeatId", bodyDataCollectoin.Sequence),
                                                                                      new XAttribute("RouteId", bodyDataCollectoin.Party.Id),
                                                                                      new XAttribute("LineInfo", bodyDataCollectoin.LineInfo),
                                                                                      new XAttribute("SizeId", bodyDataCollectoin.Size.Id),
                                                                                      new XAttribute("ColorId", bodyDataCollectoin.Color.Id),
                                                                                      new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                                      new XAttribute("Narration1", bodyDataCollectoin.Narration1),
                                                                                      new XAttribute("Narration2", bodyDataCollectoin.PendingQty),
                                                                                      new XAttribute("Narration3", bodyDataCollectoin.PendingBalanceQty),
                                                                                      new XAttribute("Narration4", bodyDataCollectoin.PendingId),
                                                                                      new XAttribute("Narration5", string.Empty),
                                                                                      new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                                      new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                                      new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                                                                      new XAttribute("CustomsDutyRate", decimal.Zero),
                                                                                      new XAttribute("CustomsDuty", decimal.Zero),
                                                                                      new XAttribute("AddlDutyRate", decimal.Zero),
                                                                                      new XAttribute("AddlDuty", decimal.Zero),
                                                                                      new XAttribute("TypeId", 0),
                                                                                      new XAttribute("SubTypeId", 0),
                                                                                      new XAttribute("StyleId", 0),
                                                                                      new XAttribute("VariantId", 0),
                                                                                      new XAttribute("MarginRate", decimal.Zero),
                                                                                      new XAttribute("SDiscRate", decimal.Zero),
                                                                                      new XAttribute("RackId", 0),
                                                                                      new XAttribute("StyleNo", string.Empty),
                                                                                      new XAttribute("UPLUG", 0));
                        // Rows are appended in grid order, so document order matches RNo.
                        productDataXEle.Add(bodyDataCollectoinEle);
                    }
                }
            }
            // If no row qualifies, an empty Products element is returned rather than null.
            return productDataXEle;
        }

        #endregion

        #region PrimaryKeyVialationData Element Getting For AT

        /// <summary>
        /// Returns a PrimaryKey wrapper holding one PrimaryKeyData element for the load sheet.
        /// </summary>
        public XElement GetPrimaryKeyVialationDataXElementForLoadSheet()
        {
            #region Setting Primary Key For AT

            // TransId is written as 0 while the current _transId goes into ReferenceNo, so the key
            // links to this transaction by reference instead of by its own id.
            XElement primaryKeyXEle = new XElement("PrimaryKey",
                                                   new XElement("PrimaryKeyData",
                                                                new XAttribute("MenuItemId", _menuItemId),
                                                                new XAttribute("TransId", 0),
                                                                new XAttribute("ReferenceNo", _transId)));

            #endregion
            return primaryKeyXEle;
        }

        #endregion

        #endregion
        /// <summary>
        /// Builds a Header element for one imported row. Dates, party, agent, transporter, voucher
        /// type, executive, division and reference fields come from data. Branch, location,
        /// accounts, tax, price list, currency and bins come from the shared _headerData.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(HSPMedicinesReturnsNewBodyData data)
        {
            XElement headerDataXEle = new XElement("Header");

            // Every referenced object on both data and _headerData must be non-null, or the Id
            // access throws before anything is returned.
            XElement headerXEle = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId),
                                                                 new XAttribute("TransId", _transId),                                                                 
                                                                 new XAttribute("Date", data.DateAsyyyyMMdd),
                                                                 new XAttribute("DueDate", data.DueDateAsyyyyMMdd),
                                                                 new XAttribute("BranchId", _headerData.Branch.Id),
                                                                 new XAttribute("LocationId", _headerData.Location.Id),
                                                                 new XAttribute("WarehouseId", 0),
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
                                                                 new XAttribute("DepartmentId", 0),
                                                                 new XAttribute("DivisionId", data.Division.Id),
                                                                 new XAttribute("ProjectId", 0),
                                                                 new XAttribute("ProfitCentreId", 0),
                                                                 new XAttribute("CostCentreId", 0),
                                                                 new XAttribute("AreaId", 0),
                                                                 new XAttribute("BeatId", _headerData.DamagedBin.Id),
                                                                 new XAttribute("RouteId", _headerData.TransitBin.Id),
                                                                 new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                                 new XAttribute("MRVNoId", _headerData.CRS),
                                                                 new XAttribute("RefBillNo", data.RefBillNo),
                                                                 new XAttribute("RefBillDate", data.RefBillDateAsString),
                                                                 new XAttribute("LRNo", data.LRNo),
                                                                 new XAttribute("LRDate", data.LRDateAsString),
                                                                 new XAttribute("Remarks", data.Remarks),
                                                                 new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                                                                 new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                                 new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                                                                 new XAttribute("BEDAccountId", 0),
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
                                                                 new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The single HeaderData element is wrapped in a Header parent to match the section
            // layout that FillingProcessForAT reads.
            headerDataXEle.Add(headerXEle);
            return headerDataXEle;
        }
        #endregion
        #endregion
        #endregion
    }
}
