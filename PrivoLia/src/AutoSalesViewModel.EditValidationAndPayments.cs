using System;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using PendingType = TalleTor.LandevelEnums.PendingType;

namespace PrivoLia
{
    /// <summary>
    /// The vehicle sales invoice's edit load, clearing, validation, payments and bills adjustment
    /// XML and summaries, written as the import auto sales and sales invoice view models do them.
    /// </summary>
    public partial class AutoSalesViewModel
    {
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement MainSettingsXEle in editedDataXEle.Elements())
            {
                foreach (XElement SubSettingsXEle in MainSettingsXEle.Elements())
                {
                    string name = SubSettingsXEle.Name.ToString();
                    if (name == "Header" && requiredClear)
                        HeaderFillingValues(SubSettingsXEle, editMode);
                    else if (name == "Products")
                    {
                        BodyFillingValues(SubSettingsXEle, requiredClear, PendingType.None);
                        UpdateFooterData();
                    }
                    else if (name == "AutoProducts")
                    {
                        ProductBodyFillingValues(SubSettingsXEle, requiredClear, PendingType.None);
                        UpdateFooterDataForProductsGrid();
                    }
                    else if (name == "ChargesDeductions")
                        ChargesDeductionsFillingValues(SubSettingsXEle);
                    else if (name == "Summary")
                    {
                        SummaryFillingValues(SubSettingsXEle);
                        UpdateFooterData();
                    }
                    else if (name == "BillsAdjusment")
                        BillsAdjustmentFillingValues(SubSettingsXEle);
                }
            }
        }

        public void SetPartyBalance()
        {
            if (_headerData.Party != null && _headerData.Party.BaseData.Id > 0)
                _headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_headerData.Party.BaseData.Id);
        }

        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.ContraAccount != null && _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0 && _headerData.Party.BaseData.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.ContraAccount.BaseData.Id > 0)
                    return true;
            }
            return false;
        }

        public bool AmountValidation()
        {
            return _footerData.Balance + _footerData.Adjusted >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
        }

        public void ClearBody()
        {
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new AutoSalesBodyData(this));
        }

        public void ClearingTextFields()
        {
            _footerData.Charges = 0;
            _footerData.Deductions = 0;
            _footerData.Payments = 0;
            _footerData.Balance = 0;
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            _headerData.Import = 0;
        }

        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public XElement GetPaymentsDataXElement()
        {
            XElement xEleAccounts = new XElement("Accounts");
            int rNo = 0;
            foreach (PaymentsData paymentsData in _paymentsDataSource)
            {
                // The last row is the grid's empty entry row.
                if (rNo < _paymentsDataSource.Count - 1)
                {
                    rNo += 1;
                    xEleAccounts.Add(vdh.GetAccountsDataXElement(_menuItemId, _transId, rNo,
                        _headerData.Party.BaseData.Id, paymentsData.Account.Id, paymentsData.Amount, 0, 0, 0, 0, paymentsData.Amount, paymentsData.Executive.Id, 0,
                        _headerData.Division.Id, 0, 0, 0, 0, 0, 0, 0, 0, paymentsData.LineInfo, string.Empty, 0, paymentsData.InstrumentType,
                        paymentsData.InstrumentNo, paymentsData.InstrumentDate, paymentsData.InstrumentDetails, 0, 0, paymentsData.AmountInCC, 0, 0));
                }
            }
            return xEleAccounts;
        }

        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement xEleAccounts = new XElement("BillsAdjusment");
            int rNo = 0;
            foreach (BillsAdjustmentsData billsAdjustmentsData in _billsAdjustmentsDataSource)
            {
                if (billsAdjustmentsData.Adjustments > 0)
                {
                    rNo += 1;
                    xEleAccounts.Add(new XElement("BillsAdjusmentData",
                        new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo), new XAttribute("PendingSetoffValue", billsAdjustmentsData.Adjustments),
                        new XAttribute("PendingId", billsAdjustmentsData.PendingId),
                        new XAttribute("Date", billsAdjustmentsData.Date),
                        new XAttribute("VoucherNo", billsAdjustmentsData.VoucherNo),
                        new XAttribute("AgainstTransId", billsAdjustmentsData.AgainstTransId),
                        new XAttribute("PendingRaised", billsAdjustmentsData.PendingRaised),
                        new XAttribute("Balance", billsAdjustmentsData.Balance),
                        new XAttribute("AmountAdjust", billsAdjustmentsData.Adjustments),
                        new XAttribute("TabId", 0)));
                }
            }
            return xEleAccounts;
        }
    }
}
