/*
 * Turns the voucher's in-memory state into LINQ to XML fragments, each a wrapper element holding
 * data children whose attributes are read from the shared fields _menuItemId, _transId,
 * _headerData, _documentAttachmentsData and _bodyDataSource. The four header builders emit the
 * same HeaderData attribute names in the same order and differ only in which header property, or a
 * literal 0, fills certain slots, so the choice of builder decides those slots. Every data element
 * carries MenuItemId and TransId, which ties the fragments to one voucher. The methods only read
 * state, so they can run in any order once that state is populated.
 */
using PrivoLia.TransactionsModel;
using TalleTor;
using System;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        /// <summary>
        /// Builds the Header fragment whose single HeaderData row fills WarehouseId from COTQ,
        /// DepartmentId from FCForm, ProfitCentreId from NonInventory, BeatId from IsBSD and
        /// MRVNoId from MrVNo, while RouteId stays 0 and BinId comes from TransitBin. Each nested
        /// object read here, such as Branch, Party or BarcodePolicyData.BaseData, must be non-null,
        /// because its Id is dereferenced while the element is built.
        /// </summary>
        public XElement GetHeaderDataXElementPOA()
        {
            // Outer wrapper only; exactly one HeaderData child is added to it below.
            XElement hDataXele = new XElement("Header");

            // XAttribute throws ArgumentNullException for a null value, so string properties such
            // as Remarks, RefBillNo, LRNo, Broker, Waybill, Vehicle and Driver must not be null
            // when this runs. Convert.ToInt32 turns IsBSD and Inclusive into integers before they
            // reach BeatId and OrderVNoId; for a bool, true becomes 1 and false becomes 0.
            XElement hdataele = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", _headerData.COTQ),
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
                new XAttribute("DepartmentId", _headerData.FCForm),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.NonInventory),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", Convert.ToInt32(_headerData.IsBSD)),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.MrVNo),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.TransitBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            // Nesting the row under Header gives the two-level Header/HeaderData shape that all
            // four header builders return.
            hDataXele.Add(hdataele);

            // A new element is built on each call, so repeated calls reflect the current
            // _headerData values.
            return hDataXele;
        }
        #region Info Data XElement Related

        /// <summary>
        /// Packs header fields Info1 to Info4 into the Name and Address1 to Address3 slots of one
        /// AutoFinanceGuarantor2InfoData row, leaves City, PIN, Phone, MobileNo and Email empty,
        /// and puts CostingExchangeRate, turned to text by Convert.ToString, into Occupation.
        /// </summary>
        public XElement GetInfoDataXElement()
        {
            // Wrapper element; exactly one data row goes inside it.
            XElement InfoDataXele = new XElement("AutoFinanceGuarantor2Info");

            // Info1 to Info4 are passed straight to XAttribute, so a null in any of them throws
            // ArgumentNullException at this point.
            XElement autoFinanceGuarantor2Infoele = new XElement("AutoFinanceGuarantor2InfoData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("Name", _headerData.Info1),
               new XAttribute("Address1", _headerData.Info2),
               new XAttribute("Address2", _headerData.Info3),
               new XAttribute("Address3", _headerData.Info4),
               new XAttribute("City", string.Empty),
               new XAttribute("PIN", string.Empty),
               new XAttribute("Phone", string.Empty),
               new XAttribute("MobileNo", string.Empty),
               new XAttribute("Email", string.Empty),
               new XAttribute("Occupation", Convert.ToString(_headerData.CostingExchangeRate))
               );

            InfoDataXele.Add(autoFinanceGuarantor2Infoele);

            // The wrapper always holds the one row, whatever the header values are.
            return InfoDataXele;
        }

        #endregion Info Data XElement Related


        #region Side Panel Data XElement Related

        /// <summary>
        /// Header variant that writes 0 for WarehouseId, DepartmentId, ProfitCentreId, BeatId and
        /// MRVNoId, moves TransitBin.Id into RouteId, and takes BinId from AcceptedBin instead of
        /// TransitBin; CostCentreId and BEDAccountId are still filled from the header as in
        /// GetHeaderDataXElementForPOA.
        /// </summary>
        public XElement GetHeaderDataXElementForMR()
        {
            XElement hDataXele = new XElement("Header");

            // Apart from the slots named above, every attribute is read exactly as in
            // GetHeaderDataXElementPOA, so a change to a shared slot has to be repeated in all
            // four builders to keep their output aligned.
            XElement hdataele = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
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
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.AcceptedBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hDataXele.Add(hdataele);

            return hDataXele;
        }

        /// <summary>
        /// Builds VoucherDocuments with at most one VoucherDocumentsData row, and only when at
        /// least one of DocumentPath1 to DocumentPath3 is non-empty; when all three are null or
        /// empty, the wrapper is returned with no children.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement mainXele = new XElement("VoucherDocuments");

            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) ||
                !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) ||
                !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Only the length of the application's base directory is used below, as the number
                // of leading characters to cut from each stored path.
                var ApplicationPath = AppDomain.CurrentDomain.BaseDirectory;
                // A slot whose source path is empty keeps this empty value and is still written to
                // the row, as an empty attribute.
                string DocumentPath1 = string.Empty, DocumentPath2 = string.Empty, DocumentPath3 = string.Empty;

                // Remove(0, n) drops the first n characters without checking that they match the
                // base directory; e.g. a base of C:\App\ (7 characters) and a path of
                // C:\App\Docs\a.pdf give Docs\a.pdf. A path shorter than the base directory makes
                // Remove throw ArgumentOutOfRangeException.
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    DocumentPath1 =
                        _documentAttachmentsData.DocumentPath1.Remove(0, ApplicationPath.Length);
                }

                // The second path gets the same cut, independently of whether the first one was
                // set.
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    DocumentPath2 =
                        _documentAttachmentsData.DocumentPath2.Remove(0, ApplicationPath.Length);
                }

                // The third path is handled the same way, so any mix of filled and empty slots is
                // allowed.
                if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    DocumentPath3 =
                        _documentAttachmentsData.DocumentPath3.Remove(0, ApplicationPath.Length);
                }

                // DocumentPhoto1 to DocumentPhoto3 are always written as empty strings; only the
                // shortened paths carry data.
                XElement subXEle = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("DocumentPath1", DocumentPath1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", DocumentPath2),
                    new XAttribute("DocumentPhoto2", ""),
                    new XAttribute("DocumentPath3", DocumentPath3),
                    new XAttribute("DocumentPhoto3", "")
                );

                // At most one data row is added, since this sits outside any loop.
                mainXele.Add(subXEle);
            }

            // An element is returned in every case, never null, and it is empty when there are no
            // attachments.
            return mainXele;
        }
        /// <summary>
        /// Header variant that puts ToBranch.Id in the TaxTypeId slot, TransitBin.Id in RouteId and
        /// StorageBin.Id in BinId, and writes 0 for CostCentreId and BEDAccountId in addition to
        /// the slots already zeroed in GetHeaderDataXElementForMR.
        /// </summary>
        public XElement GetHeaderDataXElementForRSHO()
        {
            XElement hDataXele = new XElement("Header");

            // TaxType, CostCentre and BarcodePolicyData are not read here, so those header objects
            // may be null for this builder without causing an exception.
            XElement hdataele = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.ToBranch.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hDataXele.Add(hdataele);

            // Returns the same Header/HeaderData shape as the other builders, so the output is
            // interchangeable with theirs apart from the slot values.
            return hDataXele;
        }


        /// <summary>
        /// Counterpart of GetHeaderDataXElementForRSHO that reads FromBranch.Id into TaxTypeId and
        /// writes RouteId as 0 instead of TransitBin.Id; BinId still comes from StorageBin, and
        /// CostCentreId and BEDAccountId stay 0.
        /// </summary>
        public XElement GetHeaderDataXElementForRSRB()
        {
            XElement hDataXele = new XElement("Header");

            // TransitBin is not read here at all, whereas each of the other three header builders
            // reads it in either RouteId or BinId.
            XElement hdataele = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.FromBranch.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
            );

            hDataXele.Add(hdataele);

            // Like the other builders, this returns a fresh wrapper holding exactly one HeaderData
            // row.
            return hDataXele;
        }

        #endregion Side Panel Data XElement Related

        #region Accepted Rejected Info Data XElement

        /// <summary>
        /// Emits one AcceptedRejectedInfoData row for every body row except the last one in
        /// _bodyDataSource, pairing each row's RNo, AcceptedQty and RejectedQty with the
        /// header-level AcceptedBin and RejectedBin ids.
        /// </summary>
        public XElement GetAcceptedRejectedInfoDataXElement(bool editMode)
        {
            // Wrapper that collects the per-row elements; it is returned even when nothing is
            // added.
            XElement AcceptedRejectedInfoDataXele = new XElement("AcceptedRejectedInfo");

            // count holds the 1-based position of the current row in the enumeration and is
            // compared with the collection size below.
            int count = 0;
            foreach (MedicinesPurchaseVouchersBodyData bd in _bodyDataSource)
            {
                // Incrementing before the test makes the last row reach count == Count and fail
                // it; e.g. with 3 rows, rows 1 and 2 are written and row 3 is not. With 0 or 1
                // rows, the wrapper comes back empty.
                count++;
                if (count < _bodyDataSource.Count)
                {
                    // The bin ids are read from _headerData on every pass, so each row carries the
                    // same AcceptedBinId and RejectedBinId; only RNo and the two quantities vary
                    // by row.
                    XElement RAcceptedRejectedInfoDataEle = new XElement("AcceptedRejectedInfoData",
                       new XAttribute("MenuItemId", _menuItemId),
                       new XAttribute("TransId", _transId),
                       new XAttribute("RNo", bd.RNo),
                       new XAttribute("AcceptedBinId", _headerData.AcceptedBin.Id),
                       new XAttribute("RejectedBinId", _headerData.RejectedBin.Id),
                       new XAttribute("AcceptedQty", bd.AcceptedQty),
                       new XAttribute("RejectedQty", bd.RejectedQty)
                       );

                    AcceptedRejectedInfoDataXele.Add(RAcceptedRejectedInfoDataEle);
                }
            }
            // Rows appear in the order in which _bodyDataSource enumerates them.
            return AcceptedRejectedInfoDataXele;
        }
        #endregion Accepted Rejected Info Data XElement

    }
}
