using System.Collections.Generic;
using System.Collections.ObjectModel;
using PrivoLia.TransactionsModel;
using TalleTor.DataModel;
using VoucherDataHelper = TalleTor.Helpers.VoucherDataHelper;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// The fields of the medicines returns view model that its other pieces use and none holds:
    /// the voucher ids, footer, payments, charges, bill adjustments, the return and damaged lines,
    /// the master lists and the scheme definitions.
    /// </summary>
    public partial class HSPMedicinesReturnsViewModel
    {
        public int _menuItemId;
        public long _transId;
        public long _pendingId = 0;
        public bool isAT = false;

        public HSPMedicinesReturnsSummaryData _footerData;
        public DocumentAttachment _documentAttachmentsData = new DocumentAttachment();
        public ObservableCollection<PaymentsData> _paymentsDataSource = new ObservableCollection<PaymentsData>();
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
        public ObservableCollection<HSPMedicinesReturnsNewBodyData> _returnDataSource = new ObservableCollection<HSPMedicinesReturnsNewBodyData>();
        public ObservableCollection<HSPMedicinesReturnsNewBodyData> _damagedDataSource = new ObservableCollection<HSPMedicinesReturnsNewBodyData>();
        public ObservableCollection<HSPMedicinesReturnsNewBodyData> _salesInvoiceMultipleSummaryBodyDataSource = new ObservableCollection<HSPMedicinesReturnsNewBodyData>();

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> DiscStructureList;
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();

        // Scheme definitions (XML) of the quantity-based discount, discount and combo schemes.
        public string qtyBaseDiscSchemeData = string.Empty;
        public string discSchemeData = string.Empty;
        public string comboSchemeDataNew = string.Empty;

        public BarcodesValidationHelper bvh = new BarcodesValidationHelper();
        private VoucherDataHelper vdh = new VoucherDataHelper();
    }
}
