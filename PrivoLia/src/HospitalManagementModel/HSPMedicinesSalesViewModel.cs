/*
 * Holds the state behind a medicines sales voucher screen and turns it into XML for saving. The
 * constructor builds one header object, a body grid that starts with a single blank row, and a
 * one-item footer collection, then loads the master lookup lists that the header and rows choose
 * from. GetHeaderDataXElement turns the header into a single HeaderData element.
 * GetProductsDataXElementRowWise turns every body row except the last into a ProductsData element.
 * Both methods write into a fixed set of attribute names, so several attributes carry values that
 * their names do not describe, such as flags, totals or linked transaction ids.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesSalesViewModel
    {
        /// <summary>
        /// Single header object for the voucher; it is created with a reference back to this view
        /// model, and both XML builders read their header-level values from it.
        /// </summary>
        public HSPMedicinesSalesHeaderData _headerData;
        public HSPMedicinesSalesBodyData _bodyData;
        /// <summary>
        /// Rows bound to the product grid. The last row is treated as the open entry row, so the
        /// XML builder leaves it out and ClearingBodyDataSource always puts a fresh one back.
        /// </summary>
        public ObservableCollection<HSPMedicinesSalesBodyData> _bodyDataSource;
        /// <summary>
        /// The constructor adds this same instance as the only item of _footerDataSource, so
        /// changes made through this field show in the bound footer collection.
        /// </summary>
        public MedicinesSummaryData _footerData;
        public ObservableCollection<MedicinesSummaryData> _footerDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public DocumentAttachment _documentAttachmentsData;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public AccountingPOSSearchPanelData _searchPanelData;
        public List<AccountingSalesBodyData> _searchPanelList;

        public long _pendingId = 0;

        public int _menuItemId;
        public long _transId;

        public int _baseMenuItemId;

        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> DiscStructureList;
        public List<CommonMstData> DoctorsList;
        public List<CommonMstData> RefDoctorsList;
        TrailVersionHelper tvH;
        /// <summary>
        /// Starts empty in the constructor; nothing in this file adds to it.
        /// </summary>
        public List<string> validBarcodesList;
        public List<CommonMstData> CostCentresList;

        VoucherDataHelper vdh;


        public ObservableCollection<MultipleCopyVNoBodyData> _copyVNoDataSource;

        public List<long> productTypeList;

        public ObservableCollection<HSPMedicinesSalesExchangeBodyData> _exchangebodyDataSource;
        public List<HSPMedicinesSalesExchangeBodyData> beforeEditingExchangeList;

        /// <summary>
        /// These lookup lists start empty here, and FillHeaderMasterDataByLoginSession replaces
        /// most of them with data loaded from the database.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> ExSalesAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> WSMProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> CashBillAccountsList = new List<CommonMstData>();
        public List<CommonMstData> CashAccountList = new List<CommonMstData>();
        public List<CommonMstData> CardAccountList = new List<CommonMstData>();
        public List<String> _userDefinedRequiredList = new List<String>();

        public List<MstType> roundoffTypeList = new List<MstType>();

        ListHelper lh = new ListHelper();

        public bool isAT = false;
        public bool isAuth = false;
        public List<XElement> FormulaEle = new List<XElement>();
        public List<ColumnTypeConverter> ColumnTypeList = new List<ColumnTypeConverter>();

        /// <summary>
        /// The steps run in a fixed order: _headerData must exist before
        /// FillHeaderMasterDataByLoginSession runs, because that method reads _headerData.Branch
        /// when branch-wise financial accounts are enabled.
        /// </summary>
        public HSPMedicinesSalesViewModel(int menuitemId)
        {
            _menuItemId = menuitemId;

            tvH = new TrailVersionHelper();
            // The constructor also assigns dch and bvh, which are declared in another part of this
            // partial class.
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();
            bvh = new BarcodesValidationHelper();

            _headerData = new HSPMedicinesSalesHeaderData(this);
            _bodyData = new HSPMedicinesSalesBodyData(this);
            _bodyDataSource = new ObservableCollection<HSPMedicinesSalesBodyData>();
            // Seeds the grid with one blank row, which becomes the trailing entry row that
            // GetProductsDataXElementRowWise skips.
            _bodyDataSource.Add(new HSPMedicinesSalesBodyData(this));

            _footerData = new MedicinesSummaryData(this);
            _footerDataSource = new ObservableCollection<MedicinesSummaryData>();
            // The footer collection holds exactly one summary item, the same object as
            // _footerData.
            _footerDataSource.Add(_footerData);

            // Called after the header object exists and before the remaining collections are
            // created, so the branch read inside it comes from the new header.
            FillHeaderMasterDataByLoginSession();

            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();

            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();

            _documentAttachmentsData = new DocumentAttachment();

            // Sets a default exchange rate of 1, which is later written unchanged to the header
            // XML unless the header changes it.
            _headerData.ExchangeRate = 1;
            validBarcodesList = new List<string>();
            _searchPanelData = new AccountingPOSSearchPanelData();

            _searchPanelList = new List<AccountingSalesBodyData>();

            _copyVNoDataSource = new ObservableCollection<MultipleCopyVNoBodyData>();

            _exchangebodyDataSource = new ObservableCollection<HSPMedicinesSalesExchangeBodyData>();
            beforeEditingExchangeList = new List<HSPMedicinesSalesExchangeBodyData>();
        }

        /// <summary>
        /// Resets the grid to the same shape the constructor gives it: the rows are cleared, one
        /// new row is added through AddNewRowToTheDataGridWithHeaderMstValues, and then
        /// UpdateFooterData runs so the footer matches the emptied grid.
        /// </summary>
        public void ClearingBodyDataSource()
        {
            _bodyDataSource.Clear();
            // Without this step the grid would have no trailing entry row, and the XML builder,
            // which drops the last row, would then drop a real row instead.
            AddNewRowToTheDataGridWithHeaderMstValues();
            UpdateFooterData();
        }

        /// <summary>
        /// Replaces the lookup lists with fresh data. Party, Location, Product and StorageBin are
        /// reset to empty lists rather than loaded.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            PartyList = new List<CommonMstData>();

            // With branch-wise accounts enabled, the list is the party list with cash and bank
            // accounts for the header's current branch; otherwise it is the first 50 party masters
            // returned by the database.
            ContraAccountList = LoginUserOptions.EnableBranchWiseFinancialAccounts ?
                lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Party, MasterType.Party, _headerData.Branch)
                : lh.GetTop50MastersFromDataBase(MstTypeId.Party, MasterType.Party);

            // Runs the same query as the contra account list as a separate call, so the two lists
            // are filled independently.
            ExSalesAccountList = LoginUserOptions.EnableBranchWiseFinancialAccounts ?
                lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Party, MasterType.Party, _headerData.Branch)
                : lh.GetTop50MastersFromDataBase(MstTypeId.Party, MasterType.Party);

            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);

            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);

            LocationList = new List<CommonMstData>();

            AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);

            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);

            DivisionList = lh.GetCommonMstDataList(MstTypeId.Division);

            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);

            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);

            ColorList = lh.GetCommonMstDataList(MstTypeId.Color);

            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);

            ProductList = new List<CommonMstData>();

            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);

            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypes);

            StorageBinList = new List<CommonMstData>();

            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DiscStructure);

            CostCentresList = lh.GetCommonMstDataList(MstTypeId.FinancialCostCentre);

        }

        /// <summary>
        /// Returns a Header element that wraps exactly one HeaderData child with all header values
        /// as attributes.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerEle = new XElement("Header");

            long voucherTypeId = 0;

            // The voucher type comes from BaseData when its Id is positive; otherwise
            // OutBaseData's Id is used, which also covers an Id of 0 or less.
            if (_headerData.BaseData.Id > 0) { voucherTypeId = _headerData.BaseData.Id; } else { voucherTypeId = _headerData.OutBaseData.Id; }

            // Attribute names are fixed slots. For example, DepartmentId holds IsCreditBill and
            // OrderVNoId holds Inclusive, each converted to 0 or 1, while AreaId, BeatId and
            // RouteId hold the copy, in-patient and held-against transaction ids. BRSClearDate
            // holds the delivery date, and BRSStatus is always an empty string.
            XElement eachEle = new XElement("HeaderData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                    new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                    new XAttribute("BranchId", _headerData.Branch.Id),
                    new XAttribute("LocationId", _headerData.Location.Id),
                    new XAttribute("WarehouseId", _headerData.COTQ),
                    new XAttribute("AccountId", _headerData.Party.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("VATAccountId", 0),
                    new XAttribute("RoundoffAccountId", 0),
                    new XAttribute("TaxTypeId", _headerData.ExSalesAccount.Id),
                    new XAttribute("PriceListId", _headerData.PriceList.Id),
                    new XAttribute("AgentId", _headerData.Agent.Id),
                    new XAttribute("TransporterId", _headerData.Transporter.Id),
                    new XAttribute("VoucherTypeId", voucherTypeId),
                    new XAttribute("ExecutiveId", _headerData.Executive.Id),
                    new XAttribute("DepartmentId", Convert.ToInt32(_headerData.IsCreditBill)),
                    new XAttribute("DivisionId", _headerData.Division.Id),
                    new XAttribute("ProjectId", _headerData.CashBillAccount.Id),
                    new XAttribute("ProfitCentreId", _headerData.NonInventory),
                    new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                    new XAttribute("AreaId", _headerData.CopyVNoTransId),
                    new XAttribute("BeatId", _headerData.InPatientTransId),
                    new XAttribute("RouteId", _headerData.HoldedAgainstTransId),
                    new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                    new XAttribute("MRVNoId", _headerData.CardChecked),
                    new XAttribute("RefBillNo", _headerData.RefBillNo),
                    new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                    new XAttribute("LRNo", _headerData.LRNo),
                    new XAttribute("LRDate", _headerData.LRDateAsString),
                    new XAttribute("Remarks", _headerData.Remarks),
                    new XAttribute("CSTAccountId", 0),
                    new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                    new XAttribute("ServiceTaxAccountId", 0),
                    new XAttribute("BEDAccountId", _headerData.TotalPay),
                    new XAttribute("EdCessAccountId", 0),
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
            headerEle.Add(eachEle);
            return headerEle;
        }

        /// <summary>
        /// Builds a Products element with one ProductsData child per grid row, skipping the final
        /// row.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement rowsEle = new XElement("Products");

            // j counts the rows that are emitted, so the row numbers start at 1 and have no gaps.
            int j = 0;
            foreach (HSPMedicinesSalesBodyData val in _bodyDataSource)
            {
                // The last row is skipped. With 3 rows, j runs 0→1 and 1→2 for the first two rows,
                // and the third fails the check 2 < 2. An empty grid gives Count - 1 = -1, so no
                // rows are written and an empty Products element is returned.
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;
                    // Writes the row number back onto the row object itself, so the grid rows are
                    // renumbered each time the XML is built.
                    val.RNo = j;


                    // These variables decide what goes into the EdCessRate and EdCess attributes
                    // for this row.
                    decimal cessExRate = 0, cessExAmount = 0;

                    // For either cess tax type (excluding or including cess), the cess rate and
                    // amount fill the EdCess slots. For any other tax type, the row's EdCess rate
                    // and amount are used instead.
                    if ((val.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxExcludingCess))) || (val.taxTypeId.Equals(Convert.ToInt32(TaxType.TaxIncludingCess))))
                    {
                        cessExRate = val.CessRate;
                        cessExAmount = val.Cess;
                    }
                    else
                    {
                        cessExRate = val.EdCessRate;
                        cessExAmount = val.EdCess;
                    }


                    // Header-level ids (location, agent, transporter, division, bin) are repeated
                    // on every row. DueDate and Date3 take the machine's current date as
                    // yyyy-MM-dd at the moment the XML is built, not a stored value. As in the
                    // header, several slots hold values their names do not describe, for example
                    // ProjectId holds IsFQ and CostCentreId holds IsUnique.
                    XElement eachRowEle = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", j),
                                new XAttribute("PendingId", val.PendingId),
                                new XAttribute("ProductId", val.Product.Id),
                                new XAttribute("ContraAccountId", val.ContraAccount.Id),
                                new XAttribute("UnitId", val.Unit.Id),
                                new XAttribute("Qty", val.Qty),
                                new XAttribute("CF", val.CF),
                                new XAttribute("FreeUnitId", val.FreeUnit.Id),
                                new XAttribute("FreeCF", val.FreeCF),
                                new XAttribute("FreeQty", val.FreeQty),
                                new XAttribute("MRP", val.MRP),
                                new XAttribute("MRPAmount", val.MRPAmount),
                                new XAttribute("Rate", val.Rate),
                                new XAttribute("Gross", val.Gross),
                                new XAttribute("DiscRate", val.DiscRate),
                                new XAttribute("Disc", val.Disc),
                                new XAttribute("AddlDiscRate", val.AddlDiscRate),
                                new XAttribute("AddlDisc", val.AddlDisc),
                                new XAttribute("GrossMinusDisc", val.GrossMinusDisc),
                                new XAttribute("AssVal", val.AssVal),
                                new XAttribute("ServiceTaxRate", val.STRate),
                                new XAttribute("ServiceTax", val.ST),
                                new XAttribute("BEDRate", val.MinRate),
                                new XAttribute("BED", val.BillDisc),
                                new XAttribute("EdCessRate", cessExRate),
                                new XAttribute("EdCess", cessExAmount),
                                new XAttribute("SHEdCessRate", val.WHTRate),
                                new XAttribute("SHEdCess", val.WHT),
                                new XAttribute("CSTRate", val.CSTRate),
                                new XAttribute("CST", val.CST),
                                new XAttribute("VATRate", val.VATRate),
                                new XAttribute("VAT", val.VAT),
                                new XAttribute("Net", val.Net),
                                new XAttribute("LocationId", _headerData.Location.Id),
                                new XAttribute("WarehouseId", 0),
                                new XAttribute("AgentId", _headerData.Agent.Id),
                                new XAttribute("TransporterId", _headerData.Transporter.Id),
                                new XAttribute("ExecutiveId", val.Executive.Id),
                                new XAttribute("DepartmentId", 0),
                                new XAttribute("DivisionId", _headerData.Division.Id),
                                new XAttribute("ProjectId", val.IsFQ),
                                new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", val.IsUnique),
                                new XAttribute("BinId", _headerData.StorageBin.Id),
                                new XAttribute("AreaId", val.Brand.Id),
                                new XAttribute("BeatId", val.Category.Id),
                                new XAttribute("RouteId", val.SubCategory.Id),
                                new XAttribute("LineInfo", val.LineInfo),
                                new XAttribute("SizeId", val.Size.Id),
                                new XAttribute("ColorId", val.Color.Id),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Narration1", val.Narration1),
                                new XAttribute("Narration2", val.PartNo2),
                                new XAttribute("Narration3", val.ConsignmentNo),
                                new XAttribute("Narration4", val.Narration4),
                                new XAttribute("Narration5", val.Narration5),
                                new XAttribute("Date1", val.ExpiryDateAsString),
                                new XAttribute("Date2", val.DeliveryDateAsyyyyMMdd),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", val.MaxRate),
                                new XAttribute("CustomsDuty", val.NLC),
                                new XAttribute("AddlDutyRate", val.AddlCommissionRate),
                                new XAttribute("AddlDuty", val.PAVPQty),
                                 new XAttribute("TypeId", val.Type.Id),
                                new XAttribute("SubTypeId", val.SubType.Id),
                                new XAttribute("StyleId", val.Style.Id),
                                new XAttribute("VariantId", val.Variant.Id),
                                new XAttribute("MarginRate", val.MarginPercentage),
                                new XAttribute("SDiscRate", val.SaleDiscPercentage),
                                new XAttribute("RackId", val.Rack.Id),
                                new XAttribute("StyleNo", val.StyleNo),
                                new XAttribute("UPLUG", val.UPLUG)
                                        );

                    // Rows are appended in grid order, so the document order matches the RNo
                    // sequence.
                    rowsEle.Add(eachRowEle);

                }
            }

            // Returns the element even when no rows were written.
            return rowsEle;
        }
    }
}
