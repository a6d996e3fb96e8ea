/*
 * Holds the editing state for a purchase C-form issue screen and turns it into XML, or fills it
 * from XML. The header, body rows and one shared summary row are created once in the constructor
 * and then changed in place. Loading goes through FillingValues: each child of the given element
 * updates the header, adds one body row, may refresh the document attachments, and recomputes the
 * summary totals. Saving goes the other way: the three Get…XElement methods each build a
 * fixed-shape element from the header fields, the current _transId and one body row. Those methods
 * read _headerData.Branch and _headerData.Party, so both must be set first, either by loading or
 * by ClearingHeaderValues.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Does not load or save anything itself; it only builds and reads XElement trees and reaches
    /// master data through ListHelper.
    /// </summary>
    public class PurchaseCFormIssuesViewModel
    {
        public PurchaseCFormIssuesHeaderData _headerData;
        /// <summary>
        /// Body rows for the grid. FillingValues appends to this collection without clearing it, so
        /// rows already present stay.
        /// </summary>
        public ObservableCollection<PurchaseCFormIssuesBodyData> _bodyDataSource;
        /// <summary>
        /// Holds exactly one item, _summaryData, which is added in the constructor. The grid sees
        /// the totals change because the same instance is updated in place.
        /// </summary>
        public ObservableCollection<PurchaseCFormIssuesSummaryData> _summaryDataSource;
        public PurchaseCFormIssuesSummaryData _summaryData;
        /// <summary>
        /// Only TransporterList has an initializer here. BranchList and PartyList get their lists
        /// in the constructor.
        /// </summary>
        public List<CommonMstData> BranchList, PartyList, TransporterList = new List<CommonMstData>();
        public DocumentAttachment _documentAttachmentsData;
        public ListHelper lh;
        int _menuItemId;
        /// <summary>
        /// Written into every XML element built here. FillingValues sets it from the data in edit
        /// mode and resets it to 0 otherwise.
        /// </summary>
        public long _transId;
        TrailVersionHelper tvh;

        public PurchaseCFormIssuesViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _documentAttachmentsData = new DocumentAttachment();
            _headerData = new PurchaseCFormIssuesHeaderData();
            _bodyDataSource = new ObservableCollection<PurchaseCFormIssuesBodyData>();
            _summaryDataSource = new ObservableCollection<PurchaseCFormIssuesSummaryData>();
            _summaryData = new PurchaseCFormIssuesSummaryData();
            // The summary row is added before any body rows exist, so its totals start at whatever
            // PurchaseCFormIssuesSummaryData holds by default until UpdateCFormSummaryDataSource
            // runs.
            _summaryDataSource.Add(_summaryData);
            BranchList = new List<CommonMstData>();
            PartyList = new List<CommonMstData>();

            // Transporters are the only master list filled when the object is built. Branch and
            // party lists start empty, and FillingValues checks loaded values against them.
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transport);
        }

        /// <summary>
        /// Builds a single Header/HeaderData element that mixes header fields with one value from
        /// the given row. The row's LineInfo is written to the Driver attribute. FillingValues
        /// reads the same attribute back into LineInfo.
        /// </summary>
        public XElement GetHeaderDataXElementForCForm(PurchaseCFormIssuesBodyData data)
        {
            XElement headerXEle = new XElement("Header");
            // Most ids are fixed constants rather than header values. DueDate is always today's
            // date at call time, in yyyy-MM-dd form, and BRSClearDate takes the session default
            // date. Branch.Id and Party.Id are dereferenced, so a null Branch or Party throws
            // here.
            XElement headerData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", 0),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 1),
                new XAttribute("CostCentreId", 0),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", data.LineInfo),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXEle.Add(headerData);
            return headerXEle;
        }

        /// <summary>
        /// Returns an empty PendingSetoff element when the row has no positive PendingId. Otherwise
        /// it holds exactly one PendingSetoffData child, whose RNo is always 1, since the counter
        /// is local and starts at 0 on every call.
        /// </summary>
        public XElement GetPendingSetoffDataXElement(PurchaseCFormIssuesBodyData data)
        {
            XElement XEle = new XElement("PendingSetoff");
            int rNo = 0;
            if (data.PendingId > 0)
            {
                rNo++;
                // PendingSetoffValue carries the row's PendingValue as loaded or edited, with no
                // recalculation.
                XElement nodeData = new XElement("PendingSetoffData",
                new XAttribute("PendingId", data.PendingId),
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", rNo),
                new XAttribute("PendingSetoffValue", data.PendingValue));
                XEle.Add(nodeData);
            }
            return XEle;
        }

        /// <summary>
        /// Stores the row's transport and reference details in a RoomCheckIn element by reusing
        /// that element's attribute slots. For example, PLRNo goes into Name, PRefBillNo into
        /// LastName, Broker into Address1, Info1 into Phone, and the reference and LR dates into
        /// CheckInDate and EffectiveCheckInDate. Whoever reads this element must use the same
        /// mapping.
        /// </summary>
        public XElement GetInfoDataXElement(PurchaseCFormIssuesBodyData data)
        {
            XElement infoXEle = new XElement("RoomCheckIn");
            // ExecutiveId takes data.PTransporter.Id, so the row's PTransporter must not be null.
            // Every amount and count not mapped from the row is written as zero or empty, and RNo
            // is fixed at 1.
            XElement infoData = new XElement("RoomCheckInData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", LoginUserSession._defaultDate),
                new XAttribute("BranchId", 0),
                new XAttribute("ExecutiveId", data.PTransporter.Id),
                new XAttribute("PriceListId", 0),
                new XAttribute("AgentId", 0),
                new XAttribute("Name", data.PLRNo),
                new XAttribute("LastName", data.PRefBillNo),
                new XAttribute("Age", 0),
                new XAttribute("GenderId", 0),
                new XAttribute("CompanyId", 0),
                new XAttribute("Address1", data.Broker),
                new XAttribute("Address2", data.Waybill),
                new XAttribute("City", data.Vehicle),
                new XAttribute("Pin", data.Driver),
                new XAttribute("Phone", data.Info1),
                new XAttribute("Mobile", data.Info2),
                new XAttribute("Email", data.Info3),
                new XAttribute("ComingFrom", data.Info4),
                new XAttribute("PurposeId", 0),
                new XAttribute("IdProofId", 0),
                new XAttribute("IdProofPath",string.Empty),
                new XAttribute("Gents", 0),
                new XAttribute("Ladies", 0),
                new XAttribute("Children", 0),
                new XAttribute("TotalNumbers", 0),
                new XAttribute("CheckInDate", data.PRefBillDateAsString),
                new XAttribute("CheckInTime", string.Empty),
                new XAttribute("Days", 0),
                new XAttribute("RoomId", 0),
                new XAttribute("RoomTypeId", 0),
                new XAttribute("SingleOccupancy", 0),
                new XAttribute("RoomRent", 0.0m),
                new XAttribute("DiscRate", 0.0m),
                new XAttribute("Disc", 0.0m),
                new XAttribute("GuestCharge", 0.0m),
                new XAttribute("TotalAmount", 0.0m),
                new XAttribute("AdvanceAccountId", 0),
                new XAttribute("AdvancePaid", 0.0m),
                new XAttribute("Balance", 0.0m),
                new XAttribute("ReservationNo", string.Empty),
                new XAttribute("Remarks", data.Remarks),
                new XAttribute("TaxClassId", 0),
                new XAttribute("VATRate", 0.0m),
                new XAttribute("VAT",0.0m),
                new XAttribute("STRate", 0.0m),
                new XAttribute("ST", 0.0m),
                new XAttribute("EffectiveCheckInDate", data.PLRDateAsString),
                new XAttribute("EffectiveCheckInTime", string.Empty),
                new XAttribute("RoomRentPerDay", 0.0m),
                new XAttribute("DiscPerDay", 0.0m),
                new XAttribute("VATPerDay", 0.0m),
                new XAttribute("STPerDay", 0.0m),
                new XAttribute("GuestChargePerDay", 0.0m),
                new XAttribute("TotalAmountPerDay", 0.0m),
                new XAttribute("LuxuryTaxRate", 0.0m),
                new XAttribute("LuxuryTaxPerDay", 0.0m),
                new XAttribute("LuxuryTax", 0.0m),
                new XAttribute("FinalDiscRate", 0.0m),
                new XAttribute("FinalDisc", 0.0m),
                new XAttribute("FinalDiscPerDay", 0.0m),
                new XAttribute("RNo", 1),
                new XAttribute("EffectiveDays", 0));
            infoXEle.Add(infoData);
            return infoXEle;
        }

        /// <summary>
        /// Every child element of headerXEle is treated as one record. Header attributes are copied
        /// into the shared _headerData, so when several children carry them the last child's values
        /// win. Each child also becomes a new body row. Missing attributes leave the earlier value
        /// untouched. Values that are present but malformed make Convert throw, which stops the
        /// load partway through.
        /// </summary>
        public void FillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement xEle in headerXEle.Elements())
            {
                // In edit mode the TransId and Date from the data are kept. Otherwise they are
                // reset on every child, so the loaded content becomes a new, unsaved document
                // dated now.
                if (editMode)
                {
                    if (xEle.Attribute("TransId") != null)
                        _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);

                    // Convert.ToDateTime parses with the current culture, so a date string must
                    // match that culture or a FormatException is thrown.
                    if (xEle.Attribute("Date") != null)
                        _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (xEle.Attribute("BranchId") != null)
                {
                    // The id is resolved against the database first, and then
                    // ValidateWithGivenIdAndList checks it against BranchList. That list is empty
                    // unless a caller has filled it.
                    CommonMstData masterRow = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(masterRow, BranchList);
                }

                if (xEle.Attribute("AccountId") != null)
                {
                    CommonMstData masterRow = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(masterRow, PartyList);
                }

                if (xEle.Attribute("RefBillNo") != null)
                    _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;

                if (xEle.Attribute("RefBillDate") != null)
                    _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);

                if (xEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = xEle.Attribute("LRNo").Value;
                }

                if (xEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(xEle.Attribute("LRDate").Value);
                }

                if (xEle.Attribute("Broker") != null)
                    _headerData.Broker = xEle.Attribute("Broker").Value;

                if (xEle.Attribute("Waybill") != null)
                    _headerData.Waybill = xEle.Attribute("Waybill").Value;

                if (xEle.Attribute("Vehicle") != null)
                    _headerData.Vehicle = xEle.Attribute("Vehicle").Value;

                if (xEle.Attribute("Remarks") != null)
                    _headerData.Remarks = xEle.Attribute("Remarks").Value;


                // A fresh row is built for every child, even one that carries only header
                // attributes, so the number of body rows always equals the number of child
                // elements.
                PurchaseCFormIssuesBodyData data = new PurchaseCFormIssuesBodyData();

                if (xEle.Attribute("PendingId") != null)
                    data.PendingId = Convert.ToInt64(xEle.Attribute("PendingId").Value);

                // The attribute names are spelled AgainestVoucherNo and AgainestVoucherDate. They
                // must match the incoming XML exactly, or the values are silently skipped.
                if (xEle.Attribute("AgainestVoucherNo") != null)
                    data.VoucherNo = xEle.Attribute("AgainestVoucherNo").Value;

                // The voucher date is kept as the raw string, not parsed, unlike the reference and
                // LR dates.
                if (xEle.Attribute("AgainestVoucherDate") != null)
                    data.Date = xEle.Attribute("AgainestVoucherDate").Value;

                if (xEle.Attribute("BillValue") != null)
                    data.BillValue = Convert.ToDecimal(xEle.Attribute("BillValue").Value);

                if (xEle.Attribute("AssVal") != null)
                    data.AssValue = Convert.ToDecimal(xEle.Attribute("AssVal").Value);

                if (xEle.Attribute("TotTaxes") != null)
                    data.TotTaxes = Convert.ToDecimal(xEle.Attribute("TotTaxes").Value);

                // Reads the Driver attribute into LineInfo, matching how
                // GetHeaderDataXElementForCForm writes it. The row's own Driver comes from PDriver
                // instead.
                if (xEle.Attribute("Driver") != null)
                    data.LineInfo = xEle.Attribute("Driver").Value;

                if (xEle.Attribute("PendingValue") != null)
                    data.PendingValue = Convert.ToDecimal(xEle.Attribute("PendingValue").Value);

                if (xEle.Attribute("Tin") != null)
                    data.Tin = xEle.Attribute("Tin").Value;

                if (xEle.Attribute("Division") != null)
                    data.Division = xEle.Attribute("Division").Value;

                if (xEle.Attribute("ProductGroup") != null)
                    data.ProductGroup = xEle.Attribute("ProductGroup").Value;

                if (xEle.Attribute("PBroker") != null)
                    data.Broker = xEle.Attribute("PBroker").Value;

                if (xEle.Attribute("PWaybill") != null)
                    data.Waybill = xEle.Attribute("PWaybill").Value;

                if (xEle.Attribute("PVehicle") != null)
                    data.Vehicle = xEle.Attribute("PVehicle").Value;

                if (xEle.Attribute("PDriver") != null)
                    data.Driver = xEle.Attribute("PDriver").Value;

                if (xEle.Attribute("Info1") != null)
                    data.Info1 = xEle.Attribute("Info1").Value;

                if (xEle.Attribute("Info2") != null)
                    data.Info2 = xEle.Attribute("Info2").Value;

                if (xEle.Attribute("Info3") != null)
                    data.Info3 = xEle.Attribute("Info3").Value;

                if (xEle.Attribute("Info4") != null)
                    data.Info4 = xEle.Attribute("Info4").Value;

                if (xEle.Attribute("PRemarks") != null)
                    data.Remarks = xEle.Attribute("PRemarks").Value;

                // The transporter is looked up by name within the transport master type, not by
                // id.
                if (xEle.Attribute("PTransporter") != null)
                    data.PTransporter = lh.GetMasterDataFromDataBaseUsingName(xEle.Attribute("PTransporter").Value, Convert.ToInt32(MstTypeId.Transport));

                if (xEle.Attribute("PRefBillNo") != null)
                    data.PRefBillNo = xEle.Attribute("PRefBillNo").Value;

                if (xEle.Attribute("PRefBillDate") != null)
                    data.PRefBillDate = Convert.ToDateTime(xEle.Attribute("PRefBillDate").Value);

                if (xEle.Attribute("PLRNo") != null)
                    data.PLRNo = xEle.Attribute("PLRNo").Value;

                if (xEle.Attribute("PLRDate") != null)
                    data.PLRDate = Convert.ToDateTime(xEle.Attribute("PLRDate").Value);

                // Only child elements named VoucherDocuments affect attachments. Each one first
                // wipes all twelve attachment paths, so when a record has several such children,
                // or several records have them, the last one processed decides the result.
                foreach (XElement Ele in xEle.Elements())
                {
                    if (Ele.Name.ToString() == "VoucherDocuments")
                    {
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(Ele);
                    }
                }

                // Every loaded row is marked selected.
                data.Select = 1;
                _bodyDataSource.Add(data);
                // Totals are recomputed after each row is added, so they are correct even if a
                // later child throws partway through.
                UpdateCFormSummaryDataSource();
            }
        }

        /// <summary>
        /// Resets the single shared attachment object so paths from an earlier load cannot survive
        /// into the next VoucherDocuments block.
        /// </summary>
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
        /// Each child of the VoucherDocuments element must carry DocumentPath1, DocumentPath2 and
        /// DocumentPath3 attributes. A missing one makes .Value throw a NullReferenceException. An
        /// empty value leaves that slot as cleared, and a later child overwrites an earlier one.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (XElement xEle in XEle.Elements())
            {

                // Stored paths are relative and are resolved against the application base
                // directory, which is created if it does not exist.
                string pth = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo dInfo = new DirectoryInfo(pth);
                if (!dInfo.Exists)
                    dInfo.Create();

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = xEle.Attribute("DocumentPath1").Value;
                    // "Documents\\" is 10 characters. When it appears, the first 10 characters are
                    // removed wherever the match occurs, so "Documents\a.pdf" becomes "a.pdf" in
                    // DocPath1.
                    if (_documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);

                    // DocumentPath1 keeps the full stored value appended to the base directory.
                    // For example, "Documents\a.pdf" becomes base directory + "Documents\a.pdf",
                    // while DocPath1 keeps only the short name.
                    _documentAttachmentsData.DocumentPath1 = pth +
                    xEle.Attribute("DocumentPath1").Value;
                }

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = xEle.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath2 = pth +
                    xEle.Attribute("DocumentPath2").Value;
                }

                if (!string.IsNullOrEmpty(xEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = xEle.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);

                    _documentAttachmentsData.DocumentPath3 = pth +
                    xEle.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Totals cover every row in _bodyDataSource, whether or not its Select flag is set. For
        /// example, rows with BillValue 100 and 250 give 350. With no rows, each total is 0.
        /// </summary>
        public void UpdateCFormSummaryDataSource()
        {
            _summaryData.BillValue = _bodyDataSource.Sum(x => x.BillValue);
            _summaryData.AssValue = _bodyDataSource.Sum(x => x.AssValue);
            _summaryData.TotTaxes = _bodyDataSource.Sum(x => x.TotTaxes);
        }

        /// <summary>
        /// Leaves Branch and Party as new empty CommonMstData objects rather than null, so
        /// GetHeaderDataXElementForCForm can still read their Id. Both dates reset to now, and
        /// _transId, the body rows and the attachments are not touched.
        /// </summary>
        public void ClearingHeaderValues()
        {
            _headerData.Branch = null;
            _headerData.Branch = new CommonMstData();
            _headerData.Party = null;
            _headerData.Party = new CommonMstData();
            _headerData.RefBillNo = string.Empty;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Remarks = string.Empty;
        }
    }
}
