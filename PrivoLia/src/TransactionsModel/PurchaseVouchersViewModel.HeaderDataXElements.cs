/*
 * Builds the XML fragments for saving a purchase voucher from the view model's fields.
 * `_menuItemId` and `_transId` tag every record, `_headerData` supplies the header and info
 * values, `_documentAttachmentsData` supplies up to three file paths, and `_bodyDataSource`
 * supplies the grid rows. Four header builders, one per window, write the same
 * `HeaderTag`/`HeaderDataTag` element with the same attribute names in the same order; they differ
 * only in which header property, or a literal 0, fills some slots. The other builders write an
 * info record, an optional attachments record and one accepted/rejected record per grid row. The
 * methods do not call one another and assign no fields, so they can run in any order, each reading
 * `_headerData` as it stands at that moment.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        #region Methods

        /// <summary>
        /// This method is used to gets header data in xml format for Purchase Order window
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementPOA()
        {
            // The wrapper uses the shared `HeaderTag` name, the same one the MR, RSHO and RSRB
            // builders use, so element names alone don't show which window built it; only
            // `MenuItemId` and the filled slots do.
            XElement xDataList = new XElement(XmlConstantsAndUtilities.HeaderTag);
            // Purchase Order layout, in which several slots are filled from header properties with
            // other names. `WarehouseId` takes `COTQ`, `DepartmentId` takes `FCForm` and
            // `ProfitCentreId` takes `NonInventory`. `BeatId` takes `IsBSD` and `OrderVNoId` takes
            // `Inclusive`, both as 1 or 0 through `Convert.ToInt32` (true gives 1). `MRVNoId`
            // takes `MrVNo`, `BEDAccountId` takes `BarcodePolicyData.BaseData.Id` and `BinId`
            // takes `TransitBin.Id`. Each object read for an `Id` must be non-null, and
            // `XAttribute` throws `ArgumentNullException` on a null string value such as `Remarks`
            // or `LRNo`.
            XElement xDataItem = new XElement(XmlConstantsAndUtilities.HeaderDataTag,
                                               new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                               new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                               new XAttribute(XmlConstantsAndUtilities.Date, this._headerData.DateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.DueDate, this._headerData.DueDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.BranchId, this._headerData.Branch.Id),
                                               new XAttribute(XmlConstantsAndUtilities.LocationId, this._headerData.Location.Id),
                                               new XAttribute(XmlConstantsAndUtilities.WarehouseId, this._headerData.COTQ),
                                               new XAttribute(XmlConstantsAndUtilities.AccountId, this._headerData.Party.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ContraAccountId, this._headerData.ContraAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.VATAccountId, this._headerData.VATAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.RoundoffAccountId, this._headerData.RoundoffAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TaxTypeId, this._headerData.TaxType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.PriceListId, this._headerData.PriceList.Id),
                                               new XAttribute(XmlConstantsAndUtilities.AgentId, this._headerData.Agent.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TransporterId, this._headerData.Transporter.Id),
                                               new XAttribute(XmlConstantsAndUtilities.VoucherTypeId, this._headerData.VoucherType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExecutiveId, this._headerData.Executive.Id),
                                               new XAttribute(XmlConstantsAndUtilities.DepartmentId, this._headerData.FCForm),
                                               new XAttribute(XmlConstantsAndUtilities.DivisionId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.ProjectId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.ProfitCentreId, this._headerData.NonInventory),
                                               new XAttribute(XmlConstantsAndUtilities.CostCentreId, this._headerData.CostCentre.Id),
                                               new XAttribute(XmlConstantsAndUtilities.AreaId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.BeatId, Convert.ToInt32(this._headerData.IsBSD)),
                                               new XAttribute(XmlConstantsAndUtilities.RouteId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.OrderVNoId, Convert.ToInt32(this._headerData.Inclusive)),
                                               new XAttribute(XmlConstantsAndUtilities.MRVNoId, this._headerData.MrVNo),
                                               new XAttribute(XmlConstantsAndUtilities.RefBillNo, this._headerData.RefBillNo),
                                               new XAttribute(XmlConstantsAndUtilities.RefBillDate, this._headerData.RefBillDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.LRNo, this._headerData.LRNo),
                                               new XAttribute(XmlConstantsAndUtilities.LRDate, this._headerData.LRDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.Remarks, this._headerData.Remarks),
                                               new XAttribute(XmlConstantsAndUtilities.CSTAccountId, this._headerData.CSTAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TaxClassId, this._headerData.TaxClass.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ServiceTaxAccountId, this._headerData.STAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.BEDAccountId, this._headerData.BarcodePolicyData.BaseData.Id),
                                               new XAttribute(XmlConstantsAndUtilities.EdCessAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.SHEdCessAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.Broker, this._headerData.Broker),
                                               new XAttribute(XmlConstantsAndUtilities.Waybill, this._headerData.Waybill),
                                               new XAttribute(XmlConstantsAndUtilities.Vehicle, this._headerData.Vehicle),
                                               new XAttribute(XmlConstantsAndUtilities.Driver, this._headerData.Driver),
                                               new XAttribute(XmlConstantsAndUtilities.CurrencyId, this._headerData.Currency.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExchangeRateTypeId, this._headerData.ExchangeRateType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExchangeRate, this._headerData.ExchangeRate),
                                               new XAttribute(XmlConstantsAndUtilities.BinId, this._headerData.TransitBin.Id),
                                               new XAttribute(XmlConstantsAndUtilities.BRSStatus, string.Empty),
                                               new XAttribute(XmlConstantsAndUtilities.BRSClearDate, LoginUserSession._defaultDate));

            // Exactly one data element is added, so the returned wrapper always holds a single
            // header record.
            xDataList.Add(xDataItem);
            // Each `XAttribute` turns its value into text when it is built, so later edits to
            // `_headerData` do not change an element this method has already returned; call it
            // again to pick them up.
            return xDataList;
        }

        /// <summary>
        /// This method is used to gets info data in xml format
        /// </summary>
        /// <returns></returns>
        public XElement GetInfoDataXElement()
        {
            // The root and child names here are literal strings, not entries from
            // `XmlConstantsAndUtilities`, so renaming them means editing this method itself.
            XElement xDataList = new XElement("AutoFinanceGuarantor2Info");
            // Attribute names and header values are paired by position: `Name`, `Address1`,
            // `Address2` and `Address3` carry `Info1` to `Info4` in that order. `City`, `PIN`,
            // `Phone`, `MobileNo` and `Email` are always written empty. `Occupation` carries
            // `CostingExchangeRate` as text from `Convert.ToString`. `Info1` to `Info4` must be
            // non-null, or the `XAttribute` constructor throws before anything is added.
            XElement xDataItem = new XElement("AutoFinanceGuarantor2InfoData",
                                                new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                                new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                                new XAttribute(XmlConstantsAndUtilities.Name, this._headerData.Info1),
                                                new XAttribute(XmlConstantsAndUtilities.Address1, this._headerData.Info2),
                                                new XAttribute(XmlConstantsAndUtilities.Address2, this._headerData.Info3),
                                                new XAttribute(XmlConstantsAndUtilities.Address3, this._headerData.Info4),
                                                new XAttribute(XmlConstantsAndUtilities.City, string.Empty),
                                                new XAttribute(XmlConstantsAndUtilities.PIN, string.Empty),
                                                new XAttribute(XmlConstantsAndUtilities.Phone, string.Empty),
                                                new XAttribute(XmlConstantsAndUtilities.MobileNo, string.Empty),
                                                new XAttribute(XmlConstantsAndUtilities.Email, string.Empty),
                                                new XAttribute(XmlConstantsAndUtilities.Occupation, Convert.ToString(this._headerData.CostingExchangeRate)));

            // As with the header builders, exactly one child is added, so the info wrapper never
            // comes back empty.
            xDataList.Add(xDataItem);
            // The result shares no nodes with any header element; only the matching `MenuItemId`
            // and `TransId` values tie the info record to its header.
            return xDataList;
        }

        /// <summary>
        /// This method is used to gets header data in xml format for MR window
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForMR()
        {
            // No parameter selects the variant; the method alone decides which header properties
            // fill which slots, so the caller must pick the builder that matches the window.
            XElement xDataList = new XElement(XmlConstantsAndUtilities.HeaderTag);
            // MR layout, compared with the Purchase Order builder above. `WarehouseId`,
            // `DepartmentId`, `ProfitCentreId`, `BeatId` and `MRVNoId` are fixed at 0. `RouteId`
            // takes `TransitBin.Id` instead of 0, and `BinId` takes `AcceptedBin.Id` instead of
            // `TransitBin.Id`. `CostCentreId`, `TaxTypeId` and `BEDAccountId` are filled as in the
            // Purchase Order version, and `OrderVNoId` still carries `Inclusive` as 1 or 0.
            XElement xDataItem = new XElement(XmlConstantsAndUtilities.HeaderDataTag,
                                              new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                              new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                              new XAttribute(XmlConstantsAndUtilities.Date, this._headerData.DateAsString),
                                              new XAttribute(XmlConstantsAndUtilities.DueDate, this._headerData.DueDateAsString),
                                              new XAttribute(XmlConstantsAndUtilities.BranchId, this._headerData.Branch.Id),
                                              new XAttribute(XmlConstantsAndUtilities.LocationId, this._headerData.Location.Id),
                                              new XAttribute(XmlConstantsAndUtilities.WarehouseId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.AccountId, this._headerData.Party.Id),
                                              new XAttribute(XmlConstantsAndUtilities.ContraAccountId, this._headerData.ContraAccount.Id),
                                              new XAttribute(XmlConstantsAndUtilities.VATAccountId, this._headerData.VATAccount.Id),
                                              new XAttribute(XmlConstantsAndUtilities.RoundoffAccountId, this._headerData.RoundoffAccount.Id),
                                              new XAttribute(XmlConstantsAndUtilities.TaxTypeId, this._headerData.TaxType.Id),
                                              new XAttribute(XmlConstantsAndUtilities.PriceListId, this._headerData.PriceList.Id),
                                              new XAttribute(XmlConstantsAndUtilities.AgentId, this._headerData.Agent.Id),
                                              new XAttribute(XmlConstantsAndUtilities.TransporterId, this._headerData.Transporter.Id),
                                              new XAttribute(XmlConstantsAndUtilities.VoucherTypeId, this._headerData.VoucherType.Id),
                                              new XAttribute(XmlConstantsAndUtilities.ExecutiveId, this._headerData.Executive.Id),
                                              new XAttribute(XmlConstantsAndUtilities.DepartmentId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.DivisionId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.ProjectId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.ProfitCentreId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.CostCentreId, this._headerData.CostCentre.Id),
                                              new XAttribute(XmlConstantsAndUtilities.AreaId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.BeatId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.RouteId, this._headerData.TransitBin.Id),
                                              new XAttribute(XmlConstantsAndUtilities.OrderVNoId, Convert.ToInt32(this._headerData.Inclusive)),
                                              new XAttribute(XmlConstantsAndUtilities.MRVNoId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.RefBillNo, this._headerData.RefBillNo),
                                              new XAttribute(XmlConstantsAndUtilities.RefBillDate, this._headerData.RefBillDateAsString),
                                              new XAttribute(XmlConstantsAndUtilities.LRNo, this._headerData.LRNo),
                                              new XAttribute(XmlConstantsAndUtilities.LRDate, this._headerData.LRDateAsString),
                                              new XAttribute(XmlConstantsAndUtilities.Remarks, this._headerData.Remarks),
                                              new XAttribute(XmlConstantsAndUtilities.CSTAccountId, this._headerData.CSTAccount.Id),
                                              new XAttribute(XmlConstantsAndUtilities.TaxClassId, this._headerData.TaxClass.Id),
                                              new XAttribute(XmlConstantsAndUtilities.ServiceTaxAccountId, this._headerData.STAccount.Id),
                                              new XAttribute(XmlConstantsAndUtilities.BEDAccountId, this._headerData.BarcodePolicyData.BaseData.Id),
                                              new XAttribute(XmlConstantsAndUtilities.EdCessAccountId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.SHEdCessAccountId, 0),
                                              new XAttribute(XmlConstantsAndUtilities.Broker, this._headerData.Broker),
                                              new XAttribute(XmlConstantsAndUtilities.Waybill, this._headerData.Waybill),
                                              new XAttribute(XmlConstantsAndUtilities.Vehicle, this._headerData.Vehicle),
                                              new XAttribute(XmlConstantsAndUtilities.Driver, this._headerData.Driver),
                                              new XAttribute(XmlConstantsAndUtilities.CurrencyId, this._headerData.Currency.Id),
                                              new XAttribute(XmlConstantsAndUtilities.ExchangeRateTypeId, this._headerData.ExchangeRateType.Id),
                                              new XAttribute(XmlConstantsAndUtilities.ExchangeRate, this._headerData.ExchangeRate),
                                              new XAttribute(XmlConstantsAndUtilities.BinId, this._headerData.AcceptedBin.Id),
                                              new XAttribute(XmlConstantsAndUtilities.BRSStatus, string.Empty),
                                              new XAttribute(XmlConstantsAndUtilities.BRSClearDate, LoginUserSession._defaultDate));

            xDataList.Add(xDataItem);
            // This builder and the accepted/rejected builder below both read `AcceptedBin.Id`.
            // With the same header state, the header's `BinId` therefore equals the
            // `AcceptedBinId` on every row record.
            return xDataList;
        }

        /// <summary>
        /// This method is used to get document attachments data in xml format for Purchase Vouchers window
        /// </summary>
        /// <returns></returns>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            // Initializing XML tag.
            XElement xDataList = new XElement("VoucherDocuments");

            // Validating atleast one of the document exists in collection.
            if (!(string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1) &&
                string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2)) ||
                !string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
            {
                // To get base directory path.
                string appPath = AppDomain.CurrentDomain.BaseDirectory;
                // DocumentPath1
                var docPath1 = string.Empty;
                // The outer test, `!(empty1 && empty2) || !empty3`, reduces by De Morgan's law to
                // "at least one path is non-empty". When all three are empty, this whole block is
                // skipped. Each path is then handled on its own, so a missing path becomes an
                // empty attribute rather than being left out.
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1))
                {
                    // Cuts off the base directory by length only: the first `appPath.Length`
                    // characters are dropped whatever they contain, so the stored path must start
                    // with the application base directory for the result to be relative. Example:
                    // a base of `C:\App\` (7 characters) and a path of `C:\App\Docs\a.pdf` give
                    // `Docs\a.pdf`. A path shorter than the base makes `String.Remove` throw
                    // `ArgumentOutOfRangeException`.
                    docPath1 = this._documentAttachmentsData.DocumentPath1.Remove(0, appPath.Length);
                }
                // DocumentPath2
                var docPath2 = string.Empty;
                // The second path is checked on its own, so an empty second path leaves `docPath2`
                // as an empty string even when the first or third path is set.
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2))
                {
                    // Same length-based cut as the first path: the path must be at least as long
                    // as the base directory, and its leading characters are dropped without being
                    // compared.
                    docPath2 = this._documentAttachmentsData.DocumentPath2.Remove(0, appPath.Length);
                }
                // DocumentPath3
                var docPath3 = string.Empty;
                // The third path counts in the outer test alone, so it by itself is enough to make
                // the attachments record be written.
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
                {
                    // Same cut as the other two paths. If this path was stored relative rather
                    // than absolute, its own leading characters are removed instead of the base
                    // directory.
                    docPath3 = this._documentAttachmentsData.DocumentPath3.Remove(0, appPath.Length);
                }


                // Initializing XML data tag.
                XElement xDataItem = new XElement("VoucherDocumentsData",
                                                    new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                                    new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                                    new XAttribute(XmlConstantsAndUtilities.DocumentPath1, docPath1),
                                                    new XAttribute(XmlConstantsAndUtilities.DocumentPhoto1, ""),
                                                    new XAttribute(XmlConstantsAndUtilities.DocumentPath2, docPath2),
                                                    new XAttribute(XmlConstantsAndUtilities.DocumentPhoto2, ""),
                                                    new XAttribute(XmlConstantsAndUtilities.DocumentPath3, docPath3),
                                                    new XAttribute(XmlConstantsAndUtilities.DocumentPhoto3, ""));
                // Adding data in XML tag.
                xDataList.Add(xDataItem);
            }

            // When every path was empty, the root comes back with no children rather than null, so
            // callers always get a `VoucherDocuments` element. The `DocumentPhoto` attributes are
            // always empty strings; only the three paths carry data.
            return xDataList;
        }

        /// <summary>
        /// This method is used to gets header data in xml format for Recieve Stock From HO window
        /// </summary>
        public XElement GetHeaderDataXElementForRSHO()
        {
            // Another header wrapper with the shared name. Every `.Id` read below dereferences its
            // object, so `_headerData` must be fully filled before this call.
            XElement xDataList = new XElement(XmlConstantsAndUtilities.HeaderTag);
            // RSHO layout, compared with the MR builder. `TaxTypeId` takes `ToBranch.Id` instead
            // of `TaxType.Id`, `CostCentreId` and `BEDAccountId` are fixed at 0, and `BinId` takes
            // `StorageBin.Id` instead of `AcceptedBin.Id`. `RouteId` still carries
            // `TransitBin.Id`, and `OrderVNoId` carries `Inclusive` as 1 or 0. All other slots
            // match the other header builders one for one.
            XElement xDataItem = new XElement(XmlConstantsAndUtilities.HeaderDataTag,
                                               new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                               new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                               new XAttribute(XmlConstantsAndUtilities.Date, this._headerData.DateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.DueDate, this._headerData.DueDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.BranchId, this._headerData.Branch.Id),
                                               new XAttribute(XmlConstantsAndUtilities.LocationId, this._headerData.Location.Id),
                                               new XAttribute(XmlConstantsAndUtilities.WarehouseId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.AccountId, this._headerData.Party.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ContraAccountId, this._headerData.ContraAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.VATAccountId, this._headerData.VATAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.RoundoffAccountId, this._headerData.RoundoffAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TaxTypeId, this._headerData.ToBranch.Id),
                                               new XAttribute(XmlConstantsAndUtilities.PriceListId, this._headerData.PriceList.Id),
                                               new XAttribute(XmlConstantsAndUtilities.AgentId, this._headerData.Agent.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TransporterId, this._headerData.Transporter.Id),
                                               new XAttribute(XmlConstantsAndUtilities.VoucherTypeId, this._headerData.VoucherType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExecutiveId, this._headerData.Executive.Id),
                                               new XAttribute(XmlConstantsAndUtilities.DepartmentId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.DivisionId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.ProjectId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.ProfitCentreId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.CostCentreId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.AreaId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.BeatId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.RouteId,  this._headerData.TransitBin.Id),
                                               new XAttribute(XmlConstantsAndUtilities.OrderVNoId, Convert.ToInt32(this._headerData.Inclusive)),
                                               new XAttribute(XmlConstantsAndUtilities.MRVNoId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.RefBillNo, this._headerData.RefBillNo),
                                               new XAttribute(XmlConstantsAndUtilities.RefBillDate, this._headerData.RefBillDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.LRNo, this._headerData.LRNo),
                                               new XAttribute(XmlConstantsAndUtilities.LRDate, this._headerData.LRDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.Remarks, this._headerData.Remarks),
                                               new XAttribute(XmlConstantsAndUtilities.CSTAccountId, this._headerData.CSTAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TaxClassId, this._headerData.TaxClass.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ServiceTaxAccountId, this._headerData.STAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.BEDAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.EdCessAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.SHEdCessAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.Broker, this._headerData.Broker),
                                               new XAttribute(XmlConstantsAndUtilities.Waybill, this._headerData.Waybill),
                                               new XAttribute(XmlConstantsAndUtilities.Vehicle, this._headerData.Vehicle),
                                               new XAttribute(XmlConstantsAndUtilities.Driver, this._headerData.Driver),
                                               new XAttribute(XmlConstantsAndUtilities.CurrencyId, this._headerData.Currency.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExchangeRateTypeId, this._headerData.ExchangeRateType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExchangeRate, this._headerData.ExchangeRate),
                                               new XAttribute(XmlConstantsAndUtilities.BinId, this._headerData.StorageBin.Id),
                                               new XAttribute(XmlConstantsAndUtilities.BRSStatus, string.Empty),
                                               new XAttribute(XmlConstantsAndUtilities.BRSClearDate, LoginUserSession._defaultDate));
            // As in every header builder, one data element is attached to the wrapper.
            xDataList.Add(xDataItem);
            // `StorageBin.Id` fills `BinId` both here and in the RB builder, so any change to how
            // `StorageBin` is set affects both outputs alike.
            return xDataList;
        }

        /// <summary>
        /// This method is used to gets header data in xml format for Recieve Stock From RB window
        /// </summary>
        public XElement GetHeaderDataXElementForRSRB()
        {
            // Like the HO builder, it takes no arguments and reads only the current view model
            // state.
            XElement xDataList = new XElement(XmlConstantsAndUtilities.HeaderTag);
            // RB layout, which differs from the HO builder in exactly two slots: `TaxTypeId` takes
            // `FromBranch.Id` rather than `ToBranch.Id`, and `RouteId` is fixed at 0 rather than
            // `TransitBin.Id`. Everything else is identical, including `BinId` from
            // `StorageBin.Id` and the zeroed `CostCentreId` and `BEDAccountId`.
            XElement xDataItem = new XElement(XmlConstantsAndUtilities.HeaderDataTag,
                                               new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                               new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                               new XAttribute(XmlConstantsAndUtilities.Date, this._headerData.DateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.DueDate, this._headerData.DueDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.BranchId, this._headerData.Branch.Id),
                                               new XAttribute(XmlConstantsAndUtilities.LocationId, this._headerData.Location.Id),
                                               new XAttribute(XmlConstantsAndUtilities.WarehouseId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.AccountId, this._headerData.Party.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ContraAccountId, this._headerData.ContraAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.VATAccountId, this._headerData.VATAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.RoundoffAccountId, this._headerData.RoundoffAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TaxTypeId, this._headerData.FromBranch.Id),
                                               new XAttribute(XmlConstantsAndUtilities.PriceListId, this._headerData.PriceList.Id),
                                               new XAttribute(XmlConstantsAndUtilities.AgentId, this._headerData.Agent.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TransporterId, this._headerData.Transporter.Id),
                                               new XAttribute(XmlConstantsAndUtilities.VoucherTypeId, this._headerData.VoucherType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExecutiveId, this._headerData.Executive.Id),
                                               new XAttribute(XmlConstantsAndUtilities.DepartmentId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.DivisionId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.ProjectId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.ProfitCentreId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.CostCentreId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.AreaId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.BeatId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.RouteId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.OrderVNoId, Convert.ToInt32(this._headerData.Inclusive)),
                                               new XAttribute(XmlConstantsAndUtilities.MRVNoId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.RefBillNo, this._headerData.RefBillNo),
                                               new XAttribute(XmlConstantsAndUtilities.RefBillDate, this._headerData.RefBillDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.LRNo, this._headerData.LRNo),
                                               new XAttribute(XmlConstantsAndUtilities.LRDate, this._headerData.LRDateAsString),
                                               new XAttribute(XmlConstantsAndUtilities.Remarks, this._headerData.Remarks),
                                               new XAttribute(XmlConstantsAndUtilities.CSTAccountId, this._headerData.CSTAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.TaxClassId, this._headerData.TaxClass.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ServiceTaxAccountId, this._headerData.STAccount.Id),
                                               new XAttribute(XmlConstantsAndUtilities.BEDAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.EdCessAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.SHEdCessAccountId, 0),
                                               new XAttribute(XmlConstantsAndUtilities.Broker, this._headerData.Broker),
                                               new XAttribute(XmlConstantsAndUtilities.Waybill, this._headerData.Waybill),
                                               new XAttribute(XmlConstantsAndUtilities.Vehicle, this._headerData.Vehicle),
                                               new XAttribute(XmlConstantsAndUtilities.Driver, this._headerData.Driver),
                                               new XAttribute(XmlConstantsAndUtilities.CurrencyId, this._headerData.Currency.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExchangeRateTypeId, this._headerData.ExchangeRateType.Id),
                                               new XAttribute(XmlConstantsAndUtilities.ExchangeRate, this._headerData.ExchangeRate),
                                               new XAttribute(XmlConstantsAndUtilities.BinId, this._headerData.StorageBin.Id),
                                               new XAttribute(XmlConstantsAndUtilities.BRSStatus, string.Empty),
                                               new XAttribute(XmlConstantsAndUtilities.BRSClearDate, LoginUserSession._defaultDate));
            xDataList.Add(xDataItem);
            return xDataList;
        }

        /// <summary>
        /// This method is used to Accepted or Rejected Info Data on Save Events for Purchase on MR / PUI 
        /// </summary>
        /// <returns></returns>
        public XElement GetAcceptedRejectedInfoDataXElement(bool editMode)
        {
            // Instantiating line XML tag.
            XElement xDataList = new XElement("AcceptedRejectedInfo");
            // To get count of each record.
            var countId = 0;
            // Looping to add all item detail grid data in XML.
            foreach (var item in this._bodyDataSource)
            {
                // After this increment, `countId` is 1-based, so the test below writes rows 1 to
                // Count−1 and drops the last one. Example: with 3 rows, rows 1 and 2 are written
                // and row 3 is skipped; with one row nothing is written; with none the loop never
                // runs. The skip goes by position only, so a last row is dropped whatever it
                // holds.
                countId += 1;
                // Condition to skip the last row of the grid.
                if (countId < this._bodyDataSource.Count)
                { 
                // Instantiating line XML data tag.
                XElement xDataItem = new XElement("AcceptedRejectedInfoData",
                                                    new XAttribute(XmlConstantsAndUtilities.MenuItemId, this._menuItemId),
                                                    new XAttribute(XmlConstantsAndUtilities.TransId, this._transId),
                                                    new XAttribute(XmlConstantsAndUtilities.RNo, item.RNo),
                                                    new XAttribute(XmlConstantsAndUtilities.AcceptedBinId, this._headerData.AcceptedBin.Id),
                                                    new XAttribute(XmlConstantsAndUtilities.RejectedBinId, this._headerData.RejectedBin.Id),
                                                    new XAttribute(XmlConstantsAndUtilities.AcceptedQty, item.AcceptedQty),
                                                    new XAttribute(XmlConstantsAndUtilities.RejectedQty, item.RejectedQty));
                // Adding items in XML.
                xDataList.Add(xDataItem);
                    }
            }
            // Every written row repeats the header's `AcceptedBin.Id` and `RejectedBin.Id`, so row
            // records differ only in `RNo`, `AcceptedQty` and `RejectedQty`. The root is returned
            // even when it has no children.
            return xDataList;
        }

        #endregion Methods
    }
}
