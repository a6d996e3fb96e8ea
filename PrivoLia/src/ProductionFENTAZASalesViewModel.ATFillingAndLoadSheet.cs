/*
 * Recomputes footer totals by summing the grid collections, resets header fields for a new entry,
 * reloads the view model from saved voucher XML and builds XML for saving a load sheet.
 * FillingProcessForAT walks each section of the saved voucher, hands it to the matching filler and
 * then refreshes the footer totals that section feeds. The totals therefore always follow the rows
 * that were just loaded. _bodyDataSource, _headerData and _footerData are shared by every method
 * here. GetProductsDataXElementRowWiseForLoadSheet serializes only selected rows before the last
 * one and renumbers them as it goes.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Linq;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Each footer field is the plain sum of the same field over every row in _bodyDataSource,
        /// including the row appended after loading. On an empty collection each Sum returns 0.
        /// UnitWeight is totalled like the other columns rather than averaged. For example, two
        /// rows with Net 100 and 250 give a footer Net of 350.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.AcceptedQty = _bodyDataSource.Sum(x => x.AcceptedQty);
            _footerData.RejectedQty = _bodyDataSource.Sum(x => x.RejectedQty);
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _footerData.MRPMinusRate = _bodyDataSource.Sum(x => x.MRPMinusRate);
            _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _footerData.InclGross = _bodyDataSource.Sum(x => x.InclGross);
            _footerData.MRPAmountMinusGross = _bodyDataSource.Sum(x => x.MRPAmountMinusGross);
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.InclDisc = _bodyDataSource.Sum(x => x.InclDisc);
            _footerData.AddlDiscBase = _bodyDataSource.Sum(x => x.AddlDiscBase);
            _footerData.InclAddlDiscBase = _bodyDataSource.Sum(x => x.InclAddlDiscBase);
            _footerData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
            _footerData.InclAddlDisc = _bodyDataSource.Sum(x => x.InclAddlDisc);
            _footerData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            _footerData.InclTotalDisc = _bodyDataSource.Sum(x => x.InclTotalDisc);
            _footerData.GrossMinusDisc = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.SHEdCess = _bodyDataSource.Sum(x => x.SHEdCess);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
        }

        /// <summary>
        /// Footer Payments is the sum of Amount over every payments row, or 0 when there are none.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Charges, charge VAT, charge CST, total charges and deductions are each summed over every
        /// charges/deductions row. Each footer field comes from one source column.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// The footer field is named Adjusted, but it is filled from the Adjustments column of the
        /// bills-adjustment rows.
        /// </summary>
        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }

        /// <summary>
        /// The three summaries write separate footer fields, so their order does not change the
        /// result. Body totals are not recomputed here, so call UpdateFooterData separately when
        /// product rows change.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        /// <summary>
        /// Resets text fields to empty, dates to the current time and numeric flags to 0. Grid
        /// collections and footer totals are left unchanged.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            // Each date reads DateTime.Now on its own call, so the four values can differ by a few
            // ticks.
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            _billsAdjustmentsHeaderData.AutoAdjust = 0;
            // Attachment paths are cleared together with the header, so a new entry does not keep
            // the previous entry's files.
            DocumentAttachmentClearProcess();
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        /// <summary>
        /// Clears all three attachment path slots to empty strings.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
        }

        /// <summary>
        /// Expects a root whose children are documents, each holding named section elements. Names
        /// are matched exactly and case-sensitively, and "BillsAdjusment" is matched as spelled.
        /// Sections with any other name are ignored. Each section that has totals is refreshed
        /// right after its rows load. The Summary section has no refresh step after it.
        /// </summary>
        public void FillingProcessForAT(System.Xml.Linq.XElement editedVoucherNoDataXEle)
        {
            foreach (var documentXEle in editedVoucherNoDataXEle.Elements())
            {
                foreach (var itemXEle in documentXEle.Elements())
                {
                    // XName.ToString puts a namespace in braces before the local name, so a
                    // namespaced element would match none of these branches.
                    if (itemXEle.Name.ToString() == "Header")
                    {
                        // The header is filled before the body only if Header comes first in the
                        // XML. The body filler falls back to _headerData.ContraAccount, so that
                        // order matters.
                        HeaderFillingValues(itemXEle, true);
                    }
                    else if (itemXEle.Name.ToString() == "Products")
                    {
                        // BodyFillingValuesForAt ends by appending a grid row. That row is already
                        // in _bodyDataSource when the totals are summed.
                        BodyFillingValuesForAt(itemXEle);
                        UpdateFooterData();
                    }
                    else if (itemXEle.Name.ToString() == "ChargesDeductions")
                    {
                        ChargesDeductionsFillingValues(itemXEle);
                        UpdateChargedDeductionsSummary();
                    }
                    else if (itemXEle.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(itemXEle);
                    }
                    else if (itemXEle.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(itemXEle);
                        UpdatePaymentsSummary();
                    }
                    else if (itemXEle.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(itemXEle);
                        UpdateBillsAdjustmentsSummary();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all body rows with one row per ProductsData child. Other child names are
        /// skipped. Required attributes are read through .Value, so a missing one throws
        /// NullReferenceException. Only the four Pending* attributes are optional.
        /// Convert.ToDecimal and Convert.ToInt64 parse with the current culture.
        /// </summary>
        private void BodyFillingValuesForAt(System.Xml.Linq.XElement productsXEle)
        {
            _bodyDataSource.Clear();
            foreach (var xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    // The row is given this view model, so it can reach the view model's state.
                    ProductionFENTAZASalesBodyData _bodyData = new ProductionFENTAZASalesBodyData(this);
                    _bodyData.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);
                    _bodyData.Description = _bodyData.Product.Description;
                    _bodyData.ProductGroup = _bodyData.Product.Group.Name;
                    _bodyData.Color = lh.GetCommonMstData(xEle.Attribute("ColorId").Value);
                    _bodyData.Size = lh.GetCommonMstData(xEle.Attribute("SizeId").Value);
                    var _ContraAccounts = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                    // The contra account read from the XML is checked against ContraAccountList. A
                    // result with Id 0 is treated as not found.
                    _bodyData.ContraAccount = lh.ValidateWithGivenIdAndList(_ContraAccounts, ContraAccountList);
                    if(_bodyData.ContraAccount.Id == 0)
                    {
                        // Falls back to the header's contra account. If the header has not been
                        // filled yet, this is whatever _headerData currently holds.
                        _bodyData.ContraAccount = _headerData.ContraAccount;
                    }
                    if (xEle.Attribute("PendingVNo") != null)
                    {
                        _bodyData.PendingVNo = xEle.Attribute("PendingVNo").Value;
                    }
                    if (xEle.Attribute("PendingQty") != null)
                    {
                        _bodyData.PendingQty = Convert.ToDecimal(xEle.Attribute("PendingQty").Value);
                    }
                    if (xEle.Attribute("PendingBalanceQty") != null)
                    {
                        _bodyData.PendingBalanceQty = Convert.ToDecimal(xEle.Attribute("PendingBalanceQty").Value);
                    }
                    if (xEle.Attribute("PendingId") != null)
                    {
                        _bodyData.PendingId = Convert.ToInt64(xEle.Attribute("PendingId").Value);
                    }
                    _bodyData.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);
                    _bodyData.CF = Convert.ToDecimal(xEle.Attribute("CF").Value);
                    // A positive pending balance overrides the saved quantities and sets both Qty
                    // and QtyInBase to it, without applying CF. For example, PendingBalanceQty 5
                    // with a saved Qty of 8 and CF 12 gives Qty 5 and QtyInBase 5. A zero,
                    // negative or absent balance uses the Qty and QtyInBase attributes instead.
                    if (_bodyData.PendingBalanceQty > 0)
                    {
                        _bodyData.Qty = _bodyData.PendingBalanceQty;
                        _bodyData.QtyInBase = _bodyData.PendingBalanceQty;
                    }
                    else
                    {
                        _bodyData.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                        _bodyData.QtyInBase = Convert.ToDecimal(xEle.Attribute("QtyInBase").Value);
                    }
                    _bodyData.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                    _bodyData.Rate = Convert.ToDecimal(xEle.Attribute("Rate").Value);
                    _bodyData.DiscRate = Convert.ToDecimal(xEle.Attribute("DiscRate").Value);
                    _bodyData.AddlDiscRate = Convert.ToDecimal(xEle.Attribute("AddlDiscRate").Value);
                    _bodyData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                    _bodyData.LineInfo = xEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(_bodyData);
                }
            }

            // Appends one more row after the loaded ones. The load-sheet serializer skips the last
            // row of _bodyDataSource.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Each matching child overwrites StorageBin and RejectedBin, so when several
        /// AcceptedRejectedInfoData elements exist, the last one wins. Both bin attributes are
        /// required.
        /// </summary>
        private void AcceptedRejectedInfoFillingValues(System.Xml.Linq.XElement XEle, bool editMode)
        {
            foreach (var xEle in XEle.Elements())
            {
                if (xEle.Name.ToString() == "AcceptedRejectedInfoData")
                {
                    _headerData.StorageBin = lh.GetCommonMstData(xEle.Attribute("AcceptedBinId").Value);
                    _headerData.RejectedBin = lh.GetCommonMstData(xEle.Attribute("RejectedBinId").Value);
                }
            }
        }

        /// <summary>
        /// Builds a Products element with one ProductsData child per selected row. The last row of
        /// the collection is always excluded.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsDataXElementRowWiseForLoadSheet()
        {
            System.Xml.Linq.XElement productsDataXEle = new System.Xml.Linq.XElement("Products");
            int _rowCount = 0;
            int _lineCounter = 0;
            foreach (var _item in _bodyDataSource)
            {
                // Only the first Count-1 rows pass. With 4 rows, the first three are considered
                // and the fourth never is. With an empty collection the bound is -1, so nothing is
                // written and an empty Products element is returned.
                if (_rowCount < (_bodyDataSource.Count - 1))
                {
                    _rowCount++;
                    // Only rows whose Select is exactly 1 are written. Their RNo is renumbered
                    // from 1 as a side effect on the row itself. For example, if rows 1 and 3 of
                    // four are selected, they become RNo 1 and 2, and unselected rows keep their
                    // old RNo.
                    if (_item.Select == 1)
                    {
                        _lineCounter++;
                        _item.RNo = _lineCounter;
                        // Location, agent, transporter, division and storage bin are taken from
                        // the header and repeated on every row. Free quantity, BED, duties and
                        // most dimension IDs are written as fixed zeros. BeatId carries Sequence,
                        // and RouteId carries Party.Id. Narration2 to Narration4 carry the pending
                        // quantity, pending balance and pending ID. DueDate and Date1 to Date3 are
                        // always today in yyyy-MM-dd form. Decimal attribute values are formatted
                        // by XAttribute independently of culture.
                        System.Xml.Linq.XElement productsDataXEle1 = new System.Xml.Linq.XElement("ProductsData",
                        new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                        new System.Xml.Linq.XAttribute("TransId", _transId),
                        new System.Xml.Linq.XAttribute("RNo", _lineCounter),
                        new System.Xml.Linq.XAttribute("PendingId", _item.PendingId),
                        new System.Xml.Linq.XAttribute("ProductId", _item.Product.Id),
                        new System.Xml.Linq.XAttribute("ContraAccountId", _item.ContraAccount.Id),
                        new System.Xml.Linq.XAttribute("UnitId", _item.Unit.Id),
                        new System.Xml.Linq.XAttribute("Qty", _item.Qty),
                        new System.Xml.Linq.XAttribute("CF", _item.CF),
                        new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                        new System.Xml.Linq.XAttribute("FreeCF", 0),
                        new System.Xml.Linq.XAttribute("FreeQty", 0),
                        new System.Xml.Linq.XAttribute("MRP", _item.MRP),
                        new System.Xml.Linq.XAttribute("MRPAmount", _item.MRPAmount),
                        new System.Xml.Linq.XAttribute("Rate", _item.Rate),
                        new System.Xml.Linq.XAttribute("Gross", _item.Gross),
                        new System.Xml.Linq.XAttribute("DiscRate", _item.DiscRate),
                        new System.Xml.Linq.XAttribute("Disc", _item.Disc),
                        new System.Xml.Linq.XAttribute("AddlDiscRate", _item.AddlDiscRate),
                        new System.Xml.Linq.XAttribute("AddlDisc", _item.AddlDisc),
                        new System.Xml.Linq.XAttribute("GrossMinusDisc", _item.GrossMinusDisc),
                        new System.Xml.Linq.XAttribute("AssVal", _item.AssVal),
                        new System.Xml.Linq.XAttribute("ServiceTaxRate", _item.STRate),
                        new System.Xml.Linq.XAttribute("ServiceTax", _item.ST),
                        new System.Xml.Linq.XAttribute("BEDRate", 0.00),
                        new System.Xml.Linq.XAttribute("BED", 0.00),
                        new System.Xml.Linq.XAttribute("EdCessRate", _item.EdCessRate),
                        new System.Xml.Linq.XAttribute("EdCess", _item.EdCess),
                        new System.Xml.Linq.XAttribute("SHEdCessRate", _item.SHEdCessRate),
                        new System.Xml.Linq.XAttribute("SHEdCess", _item.SHEdCess),
                        new System.Xml.Linq.XAttribute("CSTRate", _item.CSTRate),
                        new System.Xml.Linq.XAttribute("CST", _item.CST),
                        new System.Xml.Linq.XAttribute("VATRate", _item.VATRate),
                        new System.Xml.Linq.XAttribute("VAT", _item.VAT),
                        new System.Xml.Linq.XAttribute("Net", _item.Net),
                        new System.Xml.Linq.XAttribute("LocationId", _headerData.Location.Id),
                        new System.Xml.Linq.XAttribute("WarehouseId", 0),
                        new System.Xml.Linq.XAttribute("AgentId", _headerData.Agent.Id),
                        new System.Xml.Linq.XAttribute("TransporterId", _headerData.Transporter.Id),
                        new System.Xml.Linq.XAttribute("ExecutiveId", _item.Executive.Id),
                        new System.Xml.Linq.XAttribute("DepartmentId", 0),
                        new System.Xml.Linq.XAttribute("DivisionId", _headerData.Division.Id),
                        new System.Xml.Linq.XAttribute("ProjectId", 0),
                        new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                        new System.Xml.Linq.XAttribute("CostCentreId", 0),
                        new System.Xml.Linq.XAttribute("BinId", _headerData.StorageBin.Id),
                        new System.Xml.Linq.XAttribute("AreaId", 0),
                        new System.Xml.Linq.XAttribute("BeatId", _item.Sequence),
                        new System.Xml.Linq.XAttribute("RouteId", _item.Party.Id),
                        new System.Xml.Linq.XAttribute("LineInfo", _item.LineInfo),
                        new System.Xml.Linq.XAttribute("SizeId", _item.Size.Id),
                        new System.Xml.Linq.XAttribute("ColorId", _item.Color.Id),
                        new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("Narration1", _item.Narration1),
                        new System.Xml.Linq.XAttribute("Narration2", _item.PendingQty),
                        new System.Xml.Linq.XAttribute("Narration3", _item.PendingBalanceQty),
                        new System.Xml.Linq.XAttribute("Narration4", _item.PendingId),
                        new System.Xml.Linq.XAttribute("Narration5", string.Empty),
                        new System.Xml.Linq.XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new System.Xml.Linq.XAttribute("CustomsDutyRate", 0.00m),
                        new System.Xml.Linq.XAttribute("CustomsDuty", 0.00m),
                        new System.Xml.Linq.XAttribute("AddlDutyRate", 0.00m),
                        new System.Xml.Linq.XAttribute("AddlDuty", 0.00m),
                        new System.Xml.Linq.XAttribute("TypeId", 0),
                        new System.Xml.Linq.XAttribute("SubTypeId", 0),
                        new System.Xml.Linq.XAttribute("StyleId", 0),
                        new System.Xml.Linq.XAttribute("VariantId", 0),
                        new System.Xml.Linq.XAttribute("MarginRate", 0.00m),
                        new System.Xml.Linq.XAttribute("SDiscRate", 0.00m),
                        new System.Xml.Linq.XAttribute("RackId", 0),
                        new System.Xml.Linq.XAttribute("StyleNo", string.Empty),
                        new System.Xml.Linq.XAttribute("UPLUG", 0)
                     );
                        // The row element is added only when the row passed both checks, so the
                        // children appear in grid order.
                        productsDataXEle.Add(productsDataXEle1);
                    }
                }
            }

            return productsDataXEle;
        }

        /// <summary>
        /// Returns a PrimaryKey element holding one PrimaryKeyData entry. TransId is always 0, and
        /// the current _transId goes into ReferenceNo instead.
        /// </summary>
        public System.Xml.Linq.XElement GetPrimaryKeyVialationDataXElementForLoadSheet()
        {
            System.Xml.Linq.XElement primaryKeyVialationDataXEle = new System.Xml.Linq.XElement("PrimaryKey",
                new System.Xml.Linq.XElement("PrimaryKeyData",
                new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                new System.Xml.Linq.XAttribute("TransId", 0),
                new System.Xml.Linq.XAttribute("ReferenceNo", _transId)
                ));
            return primaryKeyVialationDataXEle;
        }
    }
}
