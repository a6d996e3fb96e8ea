using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// The medicines returns view model's construction, lists, validations and header XML that
    /// its screen (RalbeFen.HSPMedicinesNewReturnsUC) calls and no piece holds, as the sales
    /// invoices view model does them for the sales return. The header XML carries each field
    /// under the attribute HeaderFillingValues reads it back from.
    /// </summary>
    public partial class HSPMedicinesReturnsViewModel
    {
        public bool isInvoice = false;
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> CashAccountList = new List<CommonMstData>();
        public List<SalesInvoicesBodyData> PrintableBCList = new List<SalesInvoicesBodyData>();

        public HSPMedicinesReturnsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new HSPMedicinesReturnsNewHeaderData(this);
            _bodyDataSource = new ObservableCollection<HSPMedicinesReturnsNewBodyData>();
            // The grid starts with one blank entry row, which the validations leave out.
            _bodyDataSource.Add(new HSPMedicinesReturnsNewBodyData(this));
            _footerData = new HSPMedicinesReturnsSummaryData(this);
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _returnDataSource.Add(new HSPMedicinesReturnsNewBodyData(this));
            _damagedDataSource.Add(new HSPMedicinesReturnsNewBodyData(this));
            validBarcodesList = new List<string>();
            ContraAccountList = new List<CommonMstData>();
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceLists);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypes);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporters);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClasses);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypes);
            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DiscountStructures);
            // As the sales return: the round-off goes to the sales round-off account when sales
            // are not posted to the sale account, else to the contra account.
            var globalOptions = LoginUserSession._getGeneralSettingsData;
            _headerData.RoundoffAccount = globalOptions.DoNotPostToSaleAccount == 1 ? globalOptions.SalesRoundoffAccount.BaseData : _headerData.ContraAccount;
            _headerData.ExchangeRate = 1;
        }

        #region Validations
        /// <summary>A date and positive ids for branch, party, contra account, location and storage bin.</summary>
        public bool DoHeaderTransactionValidation()
        {
            return _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null && _headerData.Location != null && _headerData.StorageBin != null
                && !string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0
                && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0;
        }

        /// <summary>
        /// Every row but the last needs a product, a contra account, a quantity and its barcodes;
        /// the last (the entry row) must be empty. A grid holding only the entry row fails.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            if (_bodyDataSource.Count < 2)
                return false;
            HSPMedicinesReturnsNewBodyData last = _bodyDataSource[_bodyDataSource.Count - 1];
            if ((last.Product != null && last.Product.Id > 0) || last.Qty != 0)
                return false;
            return _bodyDataSource.Take(_bodyDataSource.Count - 1).All(x => x.Product.Id > 0 && x.ContraAccount.Id > 0 && x.Qty != 0 && RMABodyValidation(x, true));
        }

        /// <summary>
        /// Against an invoice: each filled row (but those of the add-products window) keeps within
        /// the invoice's balance, invoiced less returned; in edit mode a product and a quantity do.
        /// </summary>
        public bool DoBodyTransactionValidationForAgainstInvoiceForSalesReturn(bool editMode)
        {
            List<HSPMedicinesReturnsNewBodyData> rows = _bodyDataSource.Take(_bodyDataSource.Count - 1).ToList();
            if (rows.Count == 0)
                return false;
            if (editMode)
                return rows.All(x => x.Product.Id > 0 && x.Qty > 0);
            return rows.Where(x => !x.FromAddProductsWindow && x.Product.Id > 0 && x.ContraAccount.Id > 0 && x.Qty != 0)
                .All(x => RMABodyValidation(x, true) && x.InvQty - x.ReturnQty >= x.Qty);
        }

        /// <summary>The rows of the add-products window need a product, a quantity and their barcodes.</summary>
        public bool DoBodyBarcodeGenrationValidation()
        {
            return _bodyDataSource.Where(x => x.FromAddProductsWindow && x.Product != null).All(x => x.Product.Id > 0 && x.Qty != 0 && RMABodyValidation(x, false));
        }

        /// <summary>
        /// With RMA on (and, for the body, row-wise barcodes), a serial or manual barcode product
        /// on a unique row needs one barcode per unit, any other barcode product exactly one.
        /// </summary>
        private bool RMABodyValidation(HSPMedicinesReturnsNewBodyData row, bool rowWiseOnly)
        {
            if (!LoginUserOptions.EnableRMA || (rowWiseOnly && !LoginUserOptions.EnableRowWiseMultipleBarcodes && !LoginUserOptions.EnableRowWiseSingleBarcode))
                return true;
            MstBaseUnitData baseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
            if (!bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                return true;
            if (bvh.ValidationForSerialAndManualBarcodeTypes(baseUnit.IsSerialNoProduct) && row.IsUnique.Equals(1))
                return row.Qty == row.RMADataSource.Count;
            return row.RMADataSource.Count == 1;
        }

        public bool BillValueValidation()
        {
            return _footerData.BillValue > 0;
        }

        /// <summary>The balance and what is already adjusted must cover the bills adjustments.</summary>
        public bool AmountValidation()
        {
            return _footerData.Balance + _footerData.Adjusted >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }
        #endregion

        /// <summary>
        /// The voucher's header, each field under the attribute HeaderFillingValues reads it from
        /// (the patient in VoucherTypeId, against-invoice in AreaId, the in-patient transaction in
        /// BeatId, the amount return in ProfitCentreId, the invoice in MRVNoId and WarehouseId).
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            return new XElement("Header", new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", _headerData.AgainstTransId),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.BaseData.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", _headerData.DNPS),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", _headerData.ReserveBin.Id),
                new XAttribute("ProfitCentreId", _footerData.AmountReturn),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", Convert.ToInt32(_headerData.AgainstInvNo)),
                new XAttribute("BeatId", _headerData.InPatientTransId),
                new XAttribute("RouteId", _headerData.TransitBin.Id),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.CRS),
                new XAttribute("RefBillNo", _headerData.RefBillNo ?? string.Empty),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo ?? string.Empty),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks ?? string.Empty),
                new XAttribute("BEDAccountId", _headerData.RB),
                new XAttribute("EdCessAccountId", _headerData.BarcodePolicyData == null ? 0 : _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", _headerData.Broker ?? string.Empty),
                new XAttribute("Waybill", _headerData.Waybill ?? string.Empty),
                new XAttribute("Vehicle", _headerData.Vehicle ?? string.Empty),
                new XAttribute("Driver", _headerData.Driver ?? string.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("TransactedUser", _headerData.TransactedUser ?? string.Empty),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)));
        }
    }
}
