/*
 * Holds the header of a jobcard invoice for a data-bound screen and turns property changes into
 * follow-on updates. Each notifying setter stores its value and calls FirePropertyChanged. That
 * method raises PropertyChanged and then acts on the property name: it replaces a null selection
 * with an empty CommonMstData or PartyMstData, copies master data for a chosen branch, customer or
 * vehicle into the flat fields, and pushes new price list, tax class, contra account, storage bin,
 * inclusive or executive choices into the line collections held by the AutoServiceViewModel. This
 * follow-on work runs only while PropertyChanged has at least one subscriber, and most of it reads
 * the view model passed to the second constructor. Setters called from inside the handler re-enter
 * it, so one change can cascade, for example from Vehicle to Customer to the party address fields.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.AutoModel;

using System;
using System.Linq;
using System.ComponentModel;

namespace PrivoLia
{
    #region Jobcard Header Invoice Data Model Class

    /// <summary>
    /// Implements INotifyPropertyChanged so bindings see each setter. The class holds no line
    /// collections of its own; all invoice and labour lines and the footer totals are reached
    /// through _viewModel.
    /// </summary>
    public class JobcardInvoiceHeaderData : INotifyPropertyChanged
    {
        private long jobcardTransId = 0;
        private int todayCount = 0;
        /// <summary>
        /// Selection fields start as empty instances rather than null. Handler code that reads .Id,
        /// such as Branch.Id, Location.Id or StorageBin.Id, therefore has an object to read before
        /// the user picks anything.
        /// </summary>
        private CommonMstData reason = new CommonMstData();
        private bool inclusive = false;
        /// <summary>
        /// Both dates take the clock time at construction. DaysForNextService counts forward from
        /// date, and a change to Date re-rates and re-taxes existing lines.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime jbDate = DateTime.Now;
        /// <summary>
        /// The branch selection drives every branch* string field below; they are overwritten from
        /// master data each time Branch is raised.
        /// </summary>
        private CommonMstData branch = new CommonMstData();
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchAddress3 = string.Empty;
        private string branchCity = string.Empty;
        private string branchState = string.Empty;
        private string branchCountry = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchAltEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;
        private string branchAccountNo1 = string.Empty;
        private string branchBankName1 = string.Empty;
        private string branchDetails1 = string.Empty;
        private string branchAccountNo2 = string.Empty;
        private string branchBankName2 = string.Empty;
        private string branchDetails2 = string.Empty;
        private string branchAccountNo3 = string.Empty;
        private string branchBankName3 = string.Empty;
        private string branchDetails3 = string.Empty;
        private CommonMstData location = new CommonMstData();
        private CommonMstData contraAccount = new CommonMstData();
        /// <summary>
        /// The labour contra account only gets the null guard in the handler; unlike contraAccount,
        /// it is not pushed into any line collection by this class.
        /// </summary>
        private CommonMstData labourContraAccount = new CommonMstData();        
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();      
        private CommonMstData taxclass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData serviceExecutive = new CommonMstData();
        /// <summary>
        /// ServiceExecutive1 to ServiceExecutive5 are matched by their ParentId against a product
        /// category when category-wise executive assignment is on; serviceExecutive is the fallback
        /// for unmatched lines.
        /// </summary>
        private CommonMstData serviceExecutive1 = new CommonMstData();
        private CommonMstData serviceExecutive2 = new CommonMstData();
        private CommonMstData serviceExecutive3 = new CommonMstData();
        private CommonMstData serviceExecutive4 = new CommonMstData();
        private CommonMstData serviceExecutive5 = new CommonMstData();
        private string refBillNo = string.Empty;
        private string lastVNo = string.Empty;
        private CommonMstData vehicleType = new CommonMstData();
        private string jobcardNo = string.Empty;
        private CommonMstData vehicle = new CommonMstData();
        private string regNo = string.Empty;
        private CommonMstData manufacturer = new CommonMstData();
        private CommonMstData vehicleColor = new CommonMstData();
        private CommonMstData model = new CommonMstData();
        private string engNo = string.Empty;
        private string chassisNo = string.Empty;
        /// <summary>
        /// Kilometre target for the next service. Together with avgKmsPerDay it yields
        /// daysForNextService through integer division in the handler.
        /// </summary>
        private int nextServiceKms = 0;
        /// <summary>
        /// Kept as decimal, but the handler rounds avgKmsPerDay to a whole number before dividing,
        /// so fractional averages only matter through that rounding.
        /// </summary>
        private decimal currentKms = 0.0M;
        private decimal avgKmsPerDay = 0.0M;
        private int daysForNextService = 0;
        private CommonMstData serviceType = new CommonMstData();
        private string couponNo = string.Empty;
        private string mileage = string.Empty;
        private CommonMstData fuelStatus = new CommonMstData();
        private string remarks = string.Empty;
        /// <summary>
        /// These two accounts are PartyMstData rather than CommonMstData, so their null guard
        /// creates a PartyMstData.
        /// </summary>
        private PartyMstData vatAccount = new PartyMstData();
        private PartyMstData roundoffAccount = new PartyMstData();
        /// <summary>
        /// Changing the customer refills code, description, balance, group, credit terms and both
        /// address blocks from master data.
        /// </summary>
        private CommonMstData customer = new CommonMstData();
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry = string.Empty;
        private string partyPIN = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;
        /// <summary>
        /// The PartySec* fields hold the delivery address, filled by SetPartyDeliveryAddressData,
        /// separate from the main party address.
        /// </summary>
        private string partySecAddress1 = string.Empty;
        private string partySecAddress2 = string.Empty;
        private string partySecAddress3 = string.Empty;
        private string partySecCity = string.Empty;
        private string partySecState = string.Empty;
        private string partySecCountry = string.Empty;
        private string partySecPIN = string.Empty;
        private string partySecMobileNo = string.Empty;
        private string partySecAltMobileNo = string.Empty;
        private string partySecOfficeNo = string.Empty;
        private string partySecResidenceNo = string.Empty;
        private string partySecContactPerson = string.Empty;
        private string partySecEmail = string.Empty;
        private string partySecAltEmail = string.Empty;
        private string partyPAN = string.Empty;
        private string partyTIN = string.Empty;
        private string partyGST = string.Empty;
        private string partyCST = string.Empty;
        private string partyLicenceNo = string.Empty;
        private string partyCENo = string.Empty;
        private string partyCEDivision = string.Empty;
        private string partyGroup = string.Empty;
        /// <summary>
        /// Filled from GetAccountBalanceData when Customer is raised and then copied into
        /// partyBalance, so the two hold the same figure right after a customer change.
        /// </summary>
        private decimal balance = 0.0M;
        private string mobileNo = string.Empty;
        private string code = string.Empty;
        private string jbDescription = string.Empty;
        private string address = string.Empty;
        private string phoneNo = string.Empty;
        private string email = string.Empty;
        /// <summary>
        /// deliveryDate is a DateTime, while delDate and deliveryTime are separate strings; nothing
        /// in this class derives one from the other.
        /// </summary>
        private DateTime deliveryDate = DateTime.Now;
        private string delDate = string.Empty;
        private string deliveryTime = string.Empty;
        private string claimVno = string.Empty;
        private string barcode = string.Empty;
        private int appointments = 0;
        private int appointmentCancel = 0;
        private long baseTransId = 0;
        private CommonMstData currency = new CommonMstData();
        /// <summary>
        /// LoginUserSession._defaultDate serves as the "not set" value. NextServiceDateForPrinting
        /// compares against it to print an empty string instead.
        /// </summary>
        private DateTime nextServiceDate = LoginUserSession._defaultDate;
        private decimal advance = 0.0M;
        private DateTime insuranceDueDate = LoginUserSession._defaultDate;

        /// <summary>
        /// Set only by the second constructor. It gives access to _invoiceBodyDataSource,
        /// _labourBodyDataSource, _footerData, _headerData and PriceListList.
        /// </summary>
        private AutoServiceViewModel _viewModel;

        private string group = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Credit limit, credit days and lead days come from the customer's account preferences in
        /// the Customer branch of the handler.
        /// </summary>
        private decimal partyCreditLimit = 0.0M;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0.0M;

        private string broker = string.Empty;
        private string wayBill = string.Empty;
        private string driver = string.Empty;
        private CommonMstData documentStructure = new CommonMstData();

        private string insuranceType = string.Empty;
        private string insuranceCompany = string.Empty;
        private string insurancePolicyNo = string.Empty;
        private string insuranceInfo1 = string.Empty;
        private string insuranceInfo2 = string.Empty;
        private decimal insuranceValue = 0.0M;
        private decimal insurancePremium = 0.0M;
        private decimal estimatedAmount = 0.0M;
        /// <summary>
        /// The insurance company share is entered through InsuranceCompanyAmount; the customer
        /// share is derived from it.
        /// </summary>
        private CommonMstData insuranceCompanyAccount = new CommonMstData();
        private decimal insuranceCompanyAmount = 0.0M;
        private decimal customerAmount = 0.0M;
        private CommonMstData cashAccount = new CommonMstData();
        private decimal addlDiscRate = 0.0M;
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private string transactedUser = string.Empty;
        private CommonMstData costCentre = new CommonMstData();
        private string vehicles = string.Empty;
        private int manualVoucher = 0;
        private long againstTransId = 0;
        private string jiVoucherNo = string.Empty;
        private string jiDate = string.Empty;
        private CommonMstData storageBin = new CommonMstData();

        /// <summary>
        /// Shared helper for the branch, customer and model master lookups. One instance is created
        /// per header object.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// With this constructor _viewModel stays null. The StorageBin, ContraAccount, Inclusive,
        /// InsuranceCompanyAmount, JobcardNo and service executive branches of the handler reach
        /// into _viewModel without checking it, so they expect the other constructor.
        /// </summary>
        public JobcardInvoiceHeaderData()
        {
            _mph = new MasterPropertiesHelper();
        }
        /// <summary>
        /// Use this constructor when the header must keep line items and footer totals in step with
        /// its own changes.
        /// </summary>
        public JobcardInvoiceHeaderData(AutoServiceViewModel viewModel)
        {
            _viewModel = viewModel;
            _mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// pdate, pendingType, pendingId and select are declared after the constructors but are
        /// ordinary instance fields initialised before either constructor body runs.
        /// </summary>
        private string pdate = string.Empty;
        private DateTime refBillDate = DateTime.Now;
        private string refBillDates = string.Empty;
        private string appointmentDate = string.Empty;
        private string appointmentTime = string.Empty;
        /// <summary>
        /// pendingType and pendingId have plain setters that raise no notification.
        /// </summary>
        private int pendingType = 0;
        private long pendingId = 0;
        private bool select = false;

        /// <summary>
        /// All dependent logic hangs off this event. If no one subscribes, FirePropertyChanged
        /// returns at once and no derived fields or line items are updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Central change handler. It raises the event first, then runs one branch chosen by
        /// propertyName in a single else-if chain. After the chain, a separate check handles the
        /// kilometre fields. Property names are compared as literal strings, so a setter that
        /// passes a different spelling skips its branch.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Without a subscriber, none of the cascades below run. An object filled before
            // binding therefore does not get branch, customer or vehicle details looked up.
            if (PropertyChanged != null)
            {
                // An empty name raises nothing and triggers no branch.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Listeners receive the notification before any dependent fields are
                    // refreshed. Each dependent setter called below raises its own notification
                    // later.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Branch changes pull address, registration and bank details of the chosen
                    // branch from master data into the flat branch fields used for display and
                    // printing.
                    if (propertyName == "Branch")
                    {
                        if (Branch == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            // Assigning here re-enters FirePropertyChanged with "Branch".
                            // Listeners get Branch twice, and the three lookups below run once
                            // inside the inner call and again when this outer call resumes.
                            Branch = new CommonMstData();
                        }
                        // All three lookups use Branch.Id. For an empty branch that Id is whatever
                        // a new CommonMstData holds, and the lookups' results are copied field by
                        // field.
                        SetBranchAddressData(_mph.GetMstAddressDataByGivenId(this.Branch.Id));
                        SetBranchRegistrationInfoData(_mph.GetMstRegistrationInfoDataByGivenId(this.Branch.Id));
                        SetBranchBankInfoData(_mph.GetMstBankInfoDataByGivenId(this.Branch.Id));
                    }
                    else if (propertyName == "JobcardNo")
                    {
                        if (JobcardNo == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            // Re-enters with "JobcardNo". GetJBDatebyJBNo then runs once in the
                            // inner call and once here.
                            JobcardNo = string.Empty;
                        }
                        // Refreshes the jobcard date held by the view model's header from the
                        // database for the current jobcard number.
                        GetJBDatebyJBNo();
                    }
                    else if (propertyName == "Division")
                    {
                        // Division, Agent, Transporter, CostCentre, LabourContraAccount,
                        // CashAccount, InsuranceCompanyAccount, DocumentStructure and the other
                        // guard-only branches below only swap null for an empty object; nothing
                        // else depends on them here.
                        if (Division == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (this.CostCentre == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            this.CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "StorageBin")
                    {
                        // Storage bin changes recompute the stock balance shown on every inventory
                        // line for the current branch, location and bin.
                        if (StorageBin == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            StorageBin = new CommonMstData();
                        }
                        // Runs only when the view model has at least one inventory line; an empty
                        // or missing collection is left alone.
                        if (_viewModel._invoiceBodyDataSource != null && _viewModel._invoiceBodyDataSource.Count > 0)
                        {
                            // Both Branch.Id and Location.Id must be positive. StorageBin.Id is
                            // passed as is and may be that of an empty bin.
                            if (this.Branch != null && this.Location != null && this.Branch.Id > 0 && this.Location.Id > 0)
                                _viewModel._invoiceBodyDataSource.Select(x => x).Select(x =>
                                {
                                    // The Select projection exists only for this assignment;
                                    // ToList forces it to run over every line, and the resulting
                                    // list is discarded.
                                    x.Balance = x.GetBalanceByBranchAndLocation(this.Branch.Id, this.Location.Id, this.StorageBin.Id, x.Product);
                                    return x;
                                }).ToList();
                            else
                                _viewModel._invoiceBodyDataSource.Select(x => x).Select(x =>
                                {
                                    // Without a valid branch and location, each line's balance is
                                    // reset to 0 rather than left with a figure from an earlier
                                    // choice.
                                    x.Balance = 0;
                                    return x;
                                }).ToList();
                        }
                    }
                    else if (propertyName == "LabourContraAccount")
                    {
                        if (this.LabourContraAccount == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            this.LabourContraAccount = new CommonMstData();
                        }
                    }                    
                    else if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            CashAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "InsuranceCompanyAccount")
                    {
                        if (InsuranceCompanyAccount == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            InsuranceCompanyAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DocumentStructure")
                    {
                        if (DocumentStructure == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            DocumentStructure = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // Contra account changes are pushed to the inventory lines. Depending on a
                        // login option, each line either recomputes its own sales account or takes
                        // the header's account directly.
                        if (this.ContraAccount == null)  // If no change, then it will return default data
                        {
                            this.ContraAccount = new CommonMstData();
                        }
                        // Reads Count directly, so _invoiceBodyDataSource must exist here; nothing
                        // happens when it has no lines.
                        if (_viewModel._invoiceBodyDataSource.Count > 0)
                        {
                            if (this.ContraAccount != null)
                            {
                                // With product-wise sales accounts enabled, each line works out
                                // its account from its product, and the header choice is not
                                // copied.
                                if (LoginUserOptions.EnableProductWiseSalesAccounts)
                                {
                                    foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                                    {
                                        item.SetSalesAccountWhenProductChanged();
                                    }
                                }
                                else
                                {
                                    foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                                    {
                                        // Each line receives the header's own contraAccount
                                        // object, so all lines refer to the same instance.
                                        item.ContraAccount = contraAccount;
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "VATAccount")
                    {
                        if (this.VATAccount == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.VATAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "RoundoffAccount")
                    {
                        if (this.RoundoffAccount == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (this.VoucherType == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Location")
                    {
                        if (this.Location == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Location = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (this.Executive == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (this.Reason == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Customer")
                    {
                        // Customer changes copy code, description, balance, group and credit terms
                        // from master data, then fill the party address, delivery address and
                        // registration blocks. Vehicle changes also reach this branch, because
                        // AssigningValuesToVehicleFields sets Customer.
                        if (this.Customer == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Customer = new CommonMstData();
                        }
                        // Always true after the guard above. The block reads Customer.Id,
                        // Customer.Code, Customer.Description and Customer.Group.Name, so Group
                        // must be non-null.
                        if (this.Customer != null)
                        {
                            // Account preferences supply credit limit, due days and lead days; the
                            // returned object is read without a null check.
                            AccountPreferencesData bal = _mph.GetMstAccountPreferencesDataByGivenId(this.Customer.Id);

                            Code = this.Customer.Code;
                            JbDescription = this.Customer.Description;
                            // Balance is set first and then copied to PartyBalance, so both show
                            // the same figure.
                            Balance = _mph.GetAccountBalanceData(this.Customer.Id);
                            PartyGroup = this.Customer.Group.Name;
                            PartyBalance = Balance;
                            PartyCreditLimit = bal.CreditLimit;
                            PartyCreditDays = bal.DueDays;
                            PartyLeadDays = bal.LeadDays;

                            // Order matters only for display: SetPartyAddressData also sets
                            // PartyName from Customer.Name and the summary Address, MobileNo,
                            // PhoneNo and Email fields.
                            SetPartyAddressData(_mph.GetMstAddressDataByGivenId(this.Customer.Id));
                            SetPartyDeliveryAddressData(_mph.GetMstDeliveryAddressDataByGivenId(this.Customer.Id));
                            SetPartyRegistrationInfoData(_mph.GetMstRegistrationInfoDataByGivenId(this.Customer.Id));
                        }
                    }
                    else if (propertyName == "Date")
                    {
                        // A new invoice date can change rates under a dated price list, so lines
                        // with a product are re-rated, but only when a real price list (Id above
                        // 0) is chosen.
                        if (this.PriceList != null && this.PriceList.Id > 0 && _viewModel != null && _viewModel._invoiceBodyDataSource != null)
                        {
                            foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                            {
                                // Product is read without a null check here, unlike the tax loop
                                // below, so each line must carry a product object.
                                if (item.Product.Id > 0)
                                {
                                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                        // Tax rates are refreshed for the new date only when a tax class with a
                        // positive Id is set, and only for lines with a product.
                        if (this.TaxClass != null && this.TaxClass.Id > 0 && _viewModel != null && _viewModel._invoiceBodyDataSource != null)
                        {
                            foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                            {
                                if (item.Product != null && item.Product.Id > 0)
                                {
                                    item.SetTaxRates();
                                }
                            }
                        }
                    }
                    else if (propertyName == "PriceList")
                    {
                        // Price list changes re-rate inventory lines and recompute labour line
                        // amounts.
                        if (this.PriceList == null)
                        {
                            this.PriceList = new CommonMstData();
                        }
                        // Unlike the Date branch, this runs even when the price list is empty (Id
                        // 0). A null assignment therefore re-rates all lines twice: once in the
                        // re-entered call and once here.
                        if (this.PriceList != null && _viewModel != null && _viewModel._invoiceBodyDataSource != null)
                        {
                            foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                            {
                                if (item.Product.Id > 0)
                                {
                                    item.SetRateMRPAndDiscRateByChangeOfProductOrUnit();
                                }
                            }
                        }
                        if (this.PriceList != null && _viewModel != null && _viewModel._labourBodyDataSource != null)
                        {
                            foreach (JobcardInvoiceNonInventoryProductsBodyData item in _viewModel._labourBodyDataSource)
                            {
                                // Labour lines identify their product through Product.BaseData.Id
                                // rather than Product.Id.
                                if (item.Product.BaseData.Id > 0)
                                {
                                    item.SetAmountByChangeOfProduct();
                                }
                            }
                        }
                    }
                    else if (propertyName == "TaxClass")
                    {
                        // Tax class changes refresh tax rates on both inventory and labour lines
                        // that have a product with a positive Id.
                        if (this.TaxClass == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.TaxClass = new CommonMstData();
                        }
                        if (this.TaxClass != null && _viewModel != null)
                        {
                            if (_viewModel._invoiceBodyDataSource != null)
                            {
                                foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                                {
                                    if (item.Product != null && item.Product.Id > 0)
                                    {
                                        item.SetTaxRates();
                                    }
                                }
                            }
                            if (_viewModel._labourBodyDataSource != null)
                            {
                                foreach (JobcardInvoiceNonInventoryProductsBodyData item in _viewModel._labourBodyDataSource)
                                {
                                    if (item.Product != null && item.Product.BaseData.Id > 0)
                                    {
                                        item.SetTaxRates();
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyName == "FuelStatus")
                    {
                        if (this.FuelStatus == null)
                        {
                            this.FuelStatus = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ServiceExecutive")
                    {
                        // The six service executive branches behave the same way. Each guards
                        // against null and, when category-wise executive management is on,
                        // reassigns every inventory line's executive using all six header choices.
                        if (this.ServiceExecutive == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.ServiceExecutive = new CommonMstData();
                        }
                        if (this.ServiceExecutive != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive1")
                    {
                        if (this.ServiceExecutive1 == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.ServiceExecutive1 = new CommonMstData();
                        }
                        if (this.ServiceExecutive1 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive2")
                    {
                        if (this.ServiceExecutive2 == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.ServiceExecutive2 = new CommonMstData();
                        }
                        if (this.ServiceExecutive2 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive3")
                    {
                        if (this.ServiceExecutive3 == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.ServiceExecutive3 = new CommonMstData();
                        }
                        if (this.ServiceExecutive3 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive4")
                    {
                        if (this.ServiceExecutive4 == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.ServiceExecutive4 = new CommonMstData();
                        }
                        if (this.ServiceExecutive4 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive5")
                    {
                        if (this.ServiceExecutive5 == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.ServiceExecutive5 = new CommonMstData();
                        }
                        if (this.ServiceExecutive5 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange();
                            }
                        }
                    }
                    else if (propertyName == "Vehicle")
                    {
                        // Vehicle changes copy type, engine, chassis, model, colour, manufacturer
                        // and owner from the vehicle master. They may also switch the price list.
                        if (this.Vehicle == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Vehicle = new CommonMstData();
                        }
                        if (this.Vehicle != null)
                        {
                            // Always reached after the guard above. The copy sets Customer and
                            // possibly PriceList, each of which runs its own branch in turn.
                            AssigningValuesToVehicleFields();
                        }
                    }
                    else if (propertyName == "VehicleType")
                    {
                        if (this.VehicleType == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.VehicleType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Manufacturer")
                    {
                        if (this.Manufacturer == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Manufacturer = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Model")
                    {
                        if (this.Model == null)  // If no change, then it will return default comobox value i.e. Null
                        {
                            this.Model = new CommonMstData();
                        }
                    }
                    else if (propertyName == "VehicleColor")
                    {
                        if (VehicleColor == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            VehicleColor = new CommonMstData();
                        }
                    }
                    else if (propertyName == "ServiceType")
                    {
                        if (ServiceType == null) // If no change, then it will return default comobox value i.e. Null
                        {
                            ServiceType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        // Switching tax-inclusive pricing recalculates every inventory line with a
                        // product. For each line it calls SetTaxRates, then SetInclFields, then
                        // UpdateLCGross, in that order.
                        if (_viewModel._invoiceBodyDataSource != null && _viewModel._invoiceBodyDataSource.Count > 0)
                        {
                            foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                            {
                                if (item.Product != null && item.Product.Id > 0)
                                {
                                    item.SetTaxRates();
                                    item.SetInclFields();
                                    item.UpdateLCGross();
                                }
                            }
                        }
                    }
                    else if (propertyName == "InsuranceCompanyAmount")
                    {
                        // The customer share is the bill value minus the insurer's share. For
                        // example, BillValue 10000 and an insurer amount of 8000 give
                        // CustomerAmount 2000.
                        CustomerAmount = _viewModel._footerData.BillValue - insuranceCompanyAmount;
                        // The footer balance is reduced by advance, adjusted amount, payments and
                        // the insurer share. For example, 10000 - 1000 - 0 - 2000 - 8000 gives
                        // -1000.
                        decimal tmpDec = _viewModel._footerData.BillValue - _viewModel._footerData.Advance - _viewModel._footerData.Adjusted - _viewModel._footerData.Payments - insuranceCompanyAmount;
                        // A negative result never shows as a balance; in the example above Balance
                        // becomes 0.
                        if (tmpDec > 0)
                            _viewModel._footerData.Balance = tmpDec;
                        else
                            _viewModel._footerData.Balance = 0;
                        // With refunds enabled, the overpaid amount is shown as a refund: -1000
                        // becomes Refund 1000, and any non-negative result clears the refund to 0.
                        // With refunds disabled, Refund is not touched.
                        if (LoginUserOptions.EnableRefundFunctionalityInJobcardInvoice)
                        {
                            if (tmpDec < 0)
                                _viewModel._footerData.Refund = -tmpDec;
                            else
                                _viewModel._footerData.Refund = 0;
                        }
                    }
                    else if (propertyName.Equals(nameof(DaysForNextService)))
                    {
                        // NextServiceDate counts from the invoice Date field. For example, 73 days
                        // added to Date gives the date shown for the next service.
                        NextServiceDate = date.AddDays(daysForNextService);
                    }
                    // This check stands outside the else-if chain. Neither name appears in the
                    // chain, so a change to either kilometre field reaches it after the chain
                    // finds no match.
                    if (propertyName.Equals(nameof(NextServiceKms)) || propertyName.Equals(nameof(AvgKmsPerDay)))
                    {
                        // The average is rounded to a whole number first. For example, 40.6
                        // becomes 41, and an average below 0.5 becomes 0, which skips the update
                        // and leaves DaysForNextService unchanged.
                        int tmpKms = Convert.ToInt32(this.avgKmsPerDay);
                        if (tmpKms > 0)
                        {
                            // Integer division drops the remainder. For example, 3000 km at 41 km
                            // a day gives 73, and setting it raises DaysForNextService, which
                            // moves NextServiceDate.
                            DaysForNextService = nextServiceKms / tmpKms;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reassigns the executive on each inventory line from its product's category. The first of
        /// ServiceExecutive1 to ServiceExecutive5 whose ParentId equals that category wins;
        /// otherwise the line gets ServiceExecutive.
        /// </summary>
        private void UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange()
        {
            // Reads Count directly, so the inventory collection must exist; with no lines nothing
            // changes.
            if (_viewModel._invoiceBodyDataSource.Count > 0)
            {
                foreach (JobcardInvoiceBodyData item in _viewModel._invoiceBodyDataSource)
                {
                    // A fresh helper is created for each line to look up the product's attributes.
                    // Lines whose lookup returns null keep their current executive.
                    var tmpAttributes = new MasterPropertiesHelper().GetMstAttributesDataByGivenId(item.Product.Id);
                    if (tmpAttributes != null)
                    {
                        // The Category.Id > 0 test keeps uncategorised products from matching an
                        // executive whose ParentId is also 0. Example: category 7 with
                        // ServiceExecutive1.ParentId 3 and ServiceExecutive2.ParentId 7 assigns
                        // ServiceExecutive2, and if two executives share a ParentId the
                        // lower-numbered one wins.
                        if (tmpAttributes.Category.Id == this.serviceExecutive1.ParentId && tmpAttributes.Category.Id > 0)
                        {
                            item.Executive = this.serviceExecutive1;
                        }
                        else if (tmpAttributes.Category.Id == this.serviceExecutive2.ParentId && tmpAttributes.Category.Id > 0)
                        {
                            item.Executive = this.serviceExecutive2;
                        }
                        else if (tmpAttributes.Category.Id == this.serviceExecutive3.ParentId && tmpAttributes.Category.Id > 0)
                        {
                            item.Executive = this.serviceExecutive3;
                        }
                        else if (tmpAttributes.Category.Id == this.serviceExecutive4.ParentId && tmpAttributes.Category.Id > 0)
                        {
                            item.Executive = this.serviceExecutive4;
                        }
                        else if (tmpAttributes.Category.Id == this.serviceExecutive5.ParentId && tmpAttributes.Category.Id > 0)
                        {
                            item.Executive = this.serviceExecutive5;
                        }
                        else
                        {
                            // Any categorised product with no matching executive, and any product
                            // with category 0, falls back to the main service executive.
                            item.Executive = this.serviceExecutive;
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// Fills vehicle-related header fields from the vehicle master. When model-wise price lists
        /// are enabled, it also picks the model's default price list.
        /// </summary>
        private void AssigningValuesToVehicleFields()
        {
            // The vehicle Id is passed as a string. A null result skips the copy but not the price
            // list step below, which then uses whatever Model already holds.
            VehicleData tmpVehicleData = new ListHelper().GetVehicleVinfoPropetiesBasedOnVehicleId(Vehicle.Id.ToString());
            if (tmpVehicleData != null)
            {   
                // Each assignment goes through its setter and raises its own notification. Setting
                // Customer last triggers the full customer load of party, balance and address
                // data.
                this.VehicleType = tmpVehicleData.VehicleType;
                this.EngNo = tmpVehicleData.EngNo;
                this.ChassisNo = tmpVehicleData.ChassisNo;
                this.Model = tmpVehicleData.Model;
                this.VehicleColor = tmpVehicleData.Color;
                this.Manufacturer = tmpVehicleData.Manufacturer;
                this.Customer = tmpVehicleData.Customer;
            }
            // Only models with a positive Id are looked up. The model's account preferences name
            // the price list to use.
            if (LoginUserOptions.EnableVehicleModelWisePriceList)
            {
                if (Model != null && Model.Id > 0)
                {
                    AccountPreferencesData preferencesData = _mph.GetMstAccountPreferencesDataByGivenId(Model.Id);
                    // The match is searched in the view model's PriceListList by Id, so only price
                    // lists already loaded there can be selected.
                    var lst = _viewModel.PriceListList.Where(x => x.Id.Equals(preferencesData.PriceList.Id)).ToList();
                    if (lst != null && lst.Count > 0)
                    {
                        // The first match is used, and setting PriceList re-rates inventory and
                        // labour lines.
                        PriceList = lst[0];
                    }
                    else
                    {
                        // Null here is turned into an empty CommonMstData by the PriceList branch,
                        // which then still re-rates the lines.
                        PriceList = null;
                    }
                }
            }            
        }
        
        /// <summary>
        /// Copies the customer's primary address into both the short summary fields and the full
        /// Party* block used for the invoice.
        /// </summary>
        private void SetPartyAddressData(AccountAddressData addressData)
        {
            // The summary fields map PhoneNo to the office number, not the residence number.
            Address = addressData.Address1;
            MobileNo = addressData.MobileNo;
            PhoneNo = addressData.OfficeNo;
            Email = addressData.Email;

            // PartyName comes from the selected customer, not from the address record.
            this.PartyName = Customer.Name;
            this.PartyAddress1 = addressData.Address1;
            this.PartyAddress2 = addressData.Address2;
            this.PartyAddress3 = addressData.Address3;
            this.PartyCity = addressData.City;
            this.PartyState = addressData.State;
            this.PartyCountry = addressData.Country;
            this.PartyMobileNo = addressData.MobileNo;
            this.PartyAltMobileNo = addressData.AltMobileNo;
            this.PartyPIN = addressData.PIN;
            this.PartyOfficeNo = addressData.OfficeNo;
            this.PartyResidenceNo = addressData.ResidenceNo;
            this.PartyContactPerson = addressData.ContactPerson;
            this.PartyEmail = addressData.Email;
            this.PartyAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Copies the customer's delivery address into the PartySec* fields, one setter and
        /// notification per field.
        /// </summary>
        private void SetPartyDeliveryAddressData(AccountAddressData addressData) 
        {   
            this.PartySecAddress1 = addressData.Address1;
            this.PartySecAddress2 = addressData.Address2;
            this.PartySecAddress3 = addressData.Address3;
            this.PartySecCity = addressData.City;
            this.PartySecState = addressData.State;
            this.PartySecCountry = addressData.Country;
            this.PartySecMobileNo = addressData.MobileNo;
            this.PartySecAltMobileNo = addressData.AltMobileNo;
            this.PartySecPIN = addressData.PIN;
            this.PartySecOfficeNo = addressData.OfficeNo;
            this.PartySecResidenceNo = addressData.ResidenceNo;
            this.PartySecContactPerson = addressData.ContactPerson;
            this.PartySecEmail = addressData.Email;
            this.PartySecAltEmail = addressData.AltEmail;
        }

        /// <summary>
        /// Looks up the jobcard date for the current jobcard number through a database call. It
        /// writes into the header object held by the view model.
        /// </summary>
        private void GetJBDatebyJBNo()
        {
            // Reset to the current time first, so an empty jobcard number or an empty database
            // answer leaves JBDate as now rather than a stale date.
            _viewModel._headerData.JBDate = DateTime.Now;
            if (!string.IsNullOrEmpty(this.JobcardNo))
            {
                // The request carries the jobcard invoice menu id and the jobcard number read from
                // the view model's header.
                System.Xml.Linq.XElement tmpXML = new System.Xml.Linq.XElement("JBData",
                    new System.Xml.Linq.XAttribute("MenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JobCardInvoice)),
                    new System.Xml.Linq.XAttribute("JobCardNo", this._viewModel._headerData.JobcardNo));
                // Calls the stored procedure named by SPName.SIMasters with the JBDate transaction
                // type and returns its result as a string.
                string tmpStr = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SIMasters.ToString(), tmpXML, TalleTor.LandevelEnums.TransType.JBDate.ToString());
                if (!string.IsNullOrEmpty(tmpStr))
                {
                    // Convert.ToDateTime parses with the current culture, so the returned text
                    // must be in a form that culture reads.
                    this._viewModel._headerData.JBDate = Convert.ToDateTime(tmpStr);
                }
            }
        }
        /// <summary>
        /// Copies the customer's tax and licence registration numbers into the Party* registration
        /// fields.
        /// </summary>
        private void SetPartyRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {   
            this.PartyPAN = registrationInfoData.PAN;
            this.PartyTIN = registrationInfoData.TIN;
            this.PartyGST = registrationInfoData.GST;
            this.PartyCST = registrationInfoData.CST;
            this.PartyLicenceNo = registrationInfoData.LicenceNo;
            this.PartyCENo = registrationInfoData.CENo;
            this.PartyCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies the branch's address and contact details. Any manual edits to these fields are
        /// replaced the next time Branch is raised.
        /// </summary>
        private void SetBranchAddressData(AccountAddressData addressData)
        {
            this.BranchAddress1 = addressData.Address1;
            this.BranchAddress2 = addressData.Address2;
            this.BranchAddress3 = addressData.Address3;
            this.BranchCity = addressData.City;
            this.BranchState = addressData.State;
            this.BranchCountry = addressData.Country;
            this.BranchMobileNo = addressData.MobileNo;
            this.BranchAltMobileNo = addressData.AltMobileNo;
            this.BranchPIN = addressData.PIN;
            this.BranchOfficeNo = addressData.OfficeNo;
            this.BranchResidenceNo = addressData.ResidenceNo;
            this.BranchContactPerson = addressData.ContactPerson;
            this.BranchEmail = addressData.Email;
            this.BranchAltEmail = addressData.AltEmail;
        }
        /// <summary>
        /// Copies the branch's tax and licence registration numbers.
        /// </summary>
        private void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
        {
            this.BranchPAN = registrationInfoData.PAN;
            this.BranchTIN = registrationInfoData.TIN;
            this.BranchGST = registrationInfoData.GST;
            this.BranchCST = registrationInfoData.CST;
            this.BranchLicenceNo = registrationInfoData.LicenceNo;
            this.BranchCENo = registrationInfoData.CENo;
            this.BranchCEDivision = registrationInfoData.CEDivision;
        }
        /// <summary>
        /// Copies up to three bank accounts of the branch. The branch details of each bank go into
        /// BranchDetails1 to BranchDetails3.
        /// </summary>
        private void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
        {
            this.BranchAccountNo1 = bankInfoData.AccountNo1;
            this.BranchAccountNo2 = bankInfoData.AccountNo2;
            this.BranchAccountNo3 = bankInfoData.AccountNo3;
            this.BranchBankName1 = bankInfoData.BankName1;
            this.BranchBankName2 = bankInfoData.BankName2;
            this.BranchBankName3 = bankInfoData.BankName3;
            this.BranchDetails1 = bankInfoData.BranchDetails1;
            this.BranchDetails2 = bankInfoData.BranchDetails2;
            this.BranchDetails3 = bankInfoData.BranchDetails3;
        }
        #region Properties

        /// <summary>
        /// Most properties below follow one shape: store the field, then call FirePropertyChanged
        /// with the property's name, which runs any matching branch of the handler. Computed string
        /// properties raise nothing themselves, and a few plain properties raise no notification at
        /// all.
        /// </summary>
        public string JIVoucherNo
        {
            get { return jiVoucherNo; }
            set {
                jiVoucherNo = value;
                FirePropertyChanged("JIVoucherNo");
            }
        }
        public string JIDate
        {
            get { return jiDate; }
            set {
                jiDate = value;
                FirePropertyChanged("JIDate");
            }
        }
        public long AgainstTransId
        {
            get { return againstTransId; }
            set {
                againstTransId = value;
                FirePropertyChanged("AgainstTransId");
            }
        }
        public int ManualVoucher
        {
            get { return manualVoucher; }
            set {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }
        public string Vehicles
        {
            get { return vehicles; }
            set {
                vehicles = value;
                FirePropertyChanged("Vehicles");
            }
        }
        /// <summary>
        /// Setting null is allowed; the handler replaces it with an empty CommonMstData.
        /// </summary>
        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }
        public string TransactedUser
        {
            get { return transactedUser; }
            set {
                transactedUser = value;
                FirePropertyChanged("TransactedUser");
            }
        }
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }
        public CommonMstData Transporter
        {
            get { return transporter; }
            set
            {
                transporter = value;
                FirePropertyChanged("Transporter");
            }
        }
        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }
        public decimal AddlDiscRate
        {
            get { return addlDiscRate; }
            set
            {
                addlDiscRate = value;
                FirePropertyChanged("AddlDiscRate");
            }
        }
        public CommonMstData CashAccount
        {
            get { return cashAccount; }
            set
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        public CommonMstData InsuranceCompanyAccount
        {
            get { return insuranceCompanyAccount; }
            set
            {
                insuranceCompanyAccount = value;
                FirePropertyChanged("InsuranceCompanyAccount");
            }
        }
        /// <summary>
        /// Setting this recomputes CustomerAmount and the footer Balance and Refund from the footer
        /// totals; it needs the view model.
        /// </summary>
        public decimal InsuranceCompanyAmount
        {
            get { return insuranceCompanyAmount; }
            set
            {
                insuranceCompanyAmount = value;
                FirePropertyChanged("InsuranceCompanyAmount");
            }
        }
        /// <summary>
        /// Normally written by the InsuranceCompanyAmount branch. A direct assignment is
        /// overwritten on the next insurer amount change.
        /// </summary>
        public decimal CustomerAmount
        {
            get { return customerAmount; }
            set
            {
                customerAmount = value;
                FirePropertyChanged("CustomerAmount");
            }
        }
        public decimal EstimatedAmount
        {
            get { return estimatedAmount; }
            set
            {
                estimatedAmount = value;
                FirePropertyChanged("EstimatedAmount");
            }
        }
        public string InsuranceType
        {
            get { return insuranceType; }
            set
            {
                insuranceType = value;
                FirePropertyChanged("InsuranceType");
            }
        }
        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set
            {
                insuranceCompany = value;
                FirePropertyChanged("InsuranceCompany");
            }
        }
        public string InsurancePolicyNo
        {
            get { return insurancePolicyNo; }
            set
            {
                insurancePolicyNo = value;
                FirePropertyChanged("InsurancePolicyNo");
            }
        }
        public string InsuranceInfo1
        {
            get { return insuranceInfo1; }
            set
            {
                insuranceInfo1 = value;
                FirePropertyChanged("InsuranceInfo1");
            }
        }
        public string InsuranceInfo2
        {
            get { return insuranceInfo2; }
            set
            {
                insuranceInfo2 = value;
                FirePropertyChanged("InsuranceInfo2");
            }
        }
        public decimal InsuranceValue
        {
            get { return insuranceValue; }
            set
            {
                insuranceValue = value;
                FirePropertyChanged("InsuranceValue");
            }
        }
        public decimal InsurancePremium
        {
            get { return insurancePremium; }
            set
            {
                insurancePremium = value;
                FirePropertyChanged("InsurancePremium");
            }
        }
        public CommonMstData DocumentStructure
        {
            get { return documentStructure; }
            set
            {
                documentStructure = value;
                FirePropertyChanged("DocumentStructure");
            }
        }
        /// <summary>
        /// The notification name passed here is "WayBill", which differs in case from the property
        /// name Waybill; listeners that compare names see "WayBill".
        /// </summary>
        public string Waybill
        {
            get { return wayBill; }
            set
            {
                wayBill = value;
                FirePropertyChanged("WayBill");
            }
        }
        public string Broker
        {
            get { return broker; }
            set
            {
                broker = value;
                FirePropertyChanged("Broker");
            }
        }
        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }
        /// <summary>
        /// Read-only view of refBillDate in year-month-day form. It raises no notification of its
        /// own when RefBillDate changes.
        /// </summary>
        public string RefBillDateAsString
        {
            get { return refBillDate.ToString("yyyy-MM-dd"); }
        }
        public int PartyCreditDays
        {
            get { return partyCreditDays; }
            set
            {
                partyCreditDays = value;
                FirePropertyChanged("PartyCreditDays");
            }
        }
        public int PartyLeadDays
        {
            get { return partyLeadDays; }
            set
            {
                partyLeadDays = value;
                FirePropertyChanged("PartyLeadDays");
            }
        }
        public string Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                FirePropertyChanged("Description");
            }
        }
        public decimal PartyBalance
        {
            get { return partyBalance; }
            set
            {
                partyBalance = value;
                FirePropertyChanged("PartyBalance");
            }
        }
        public decimal PartyCreditLimit
        {
            get { return partyCreditLimit; }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanged("PartyCreditLimit");
            }
        }
        /// <summary>
        /// This header Advance is separate from the footer Advance that the InsuranceCompanyAmount
        /// branch subtracts.
        /// </summary>
        public decimal Advance
        {
            get { return advance; }
            set
            {
                advance = value;
                FirePropertyChanged("Advance");
            }
        }
        /// <summary>
        /// Usually set by the DaysForNextService branch as Date plus that many days, but it can
        /// also be assigned directly.
        /// </summary>
        public DateTime NextServiceDate
        {
            get { return nextServiceDate; }
            set
            {
                nextServiceDate = value;
                FirePropertyChanged("NextServiceDate");
            }
        }
        /// <summary>
        /// The formatted views below raise no notification of their own, so bindings to them
        /// refresh only when something else re-reads them.
        /// </summary>
        public string NextServiceDateAsyyyyMMdd
        {
            get { return nextServiceDate.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Returns an empty string while the date still holds the LoginUserSession._defaultDate
        /// sentinel, so unset dates print blank.
        /// </summary>
        public string NextServiceDateForPrinting
        {
            get {
                if (nextServiceDate == LoginUserSession._defaultDate)
                    return string.Empty;
                else
                    return nextServiceDate.ToString("yyyy-MM-dd"); 
            }
        }
        public string NextServiceDateAsddMMyyyy
        {
            get { return nextServiceDate.ToString("dd-MM-yyyy"); }
        }
        public CommonMstData Currency
        {
            get { return currency; }
            set
            {
                currency = value;
                FirePropertyChanged("Currency");
            }
        }
        public long BaseTransId
        {
            get { return baseTransId; }
            set
            {
                baseTransId = value;
                FirePropertyChanged("BaseTransId");
            }
        }
        public int AppointmentCancel
        {
            get { return appointmentCancel; }
            set
            {
                appointmentCancel = value;
                FirePropertyChanged("AppointmentCancel");
            }
        }
        public CommonMstData StorageBin
        {
            get { return storageBin; }
            set
            {
                storageBin = value;
                FirePropertyChanged("StorageBin");
            }
        }
        
        /// <summary>
        /// The setter raises no notification, so a bound control is not told when TodayCount
        /// changes.
        /// </summary>
        public int TodayCount
        {
            get { return todayCount; }
            set
            {
                todayCount = value;
            }
        }
        public int Appointments
        {
            get { return appointments; }
            set
            {
                appointments = value;
                FirePropertyChanged("Appointments");
            }
        }
        /// <summary>
        /// The three voucher properties are auto-properties with no notification and no default, so
        /// VoucherSeries and VoucherSeriesNo start as null.
        /// </summary>
        public string VoucherSeries
        {
            get;
            set;
        }
        public int VoucherNo
        {
            get;
            set;
        }
        public string VoucherSeriesNo
        {
            get;
            set;
        }
        /// <summary>
        /// Changing this recalculates tax-inclusive fields on every inventory line with a product;
        /// it needs the view model.
        /// </summary>
        public bool Inclusive
        {
            get { return inclusive; }
            set
            {
                inclusive = value;
                FirePropertyChanged("Inclusive");
            }
        }
        public CommonMstData Reason
        {
            get { return reason; }
            set
            {
                reason = value;
                FirePropertyChanged("Reason");
            }
        }
        public long JobcardTransId
        {
            get { return jobcardTransId; }
            set
            {
                jobcardTransId = value;
                FirePropertyChanged("JobcardTransId");
            }
        }
        public string LastVNo
        {
            get { return lastVNo; }
            set
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        public string ClaimVNo
        {
            get { return claimVno; }
            set
            {
                claimVno = value;
                FirePropertyChanged("ClaimVNo");
            }
        }
        /// <summary>
        /// Changing the invoice date re-rates lines under a chosen price list and refreshes tax
        /// under a chosen tax class. DaysForNextService is not recomputed here; the next service
        /// date only moves when DaysForNextService is set again.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }
        /// <summary>
        /// Written by GetJBDatebyJBNo through the view model's header whenever JobcardNo is raised.
        /// </summary>
        public DateTime JBDate
        {
            get { return jbDate; }
            set
            {
                jbDate = value;
                FirePropertyChanged("JBDate");
            }
        }
        /// <summary>
        /// Starts at the sentinel default date until assigned.
        /// </summary>
        public DateTime InsuranceDueDate
        {
            get { return insuranceDueDate; }
            set
            {
                insuranceDueDate = value;
                FirePropertyChanged("InsuranceDueDate");
            }
        }
        public string InsuranceDueDateAsyyyyMMdd
        {
            get { return insuranceDueDate.ToString("yyyy-MM-dd"); }
        }
        public string DateAsyyyyMMdd
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        public string DateAsddMMyyyy
        {
            get { return date.ToString("dd-MM-yyyy"); }
        }
        public string DateAsMMddyyyy
        {
            get { return date.ToString("MM-dd-yyyy"); }
        }
        /// <summary>
        /// Returns the same year-month-day text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get { return date.ToString("yyyy-MM-dd"); }
        }
        /// <summary>
        /// Raising Branch triggers the branch address, registration and bank lookups, so setting it
        /// costs three master data reads, or six when null is assigned.
        /// </summary>
        public CommonMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// The BranchAddress1 to BranchDetails3 properties are filled by the branch setters. Their
        /// own setters only notify and trigger nothing else.
        /// </summary>
        public string BranchAddress1
        {
            get { return branchAddress1; }
            set
            {
                branchAddress1 = value;
                FirePropertyChanged("BranchAddress1");
            }
        }
        public string BranchAddress2
        {
            get { return branchAddress2; }
            set
            {
                branchAddress2 = value;
                FirePropertyChanged("BranchAddress2");
            }
        }
        public string BranchAddress3
        {
            get { return branchAddress3; }
            set
            {
                branchAddress3 = value;
                FirePropertyChanged("BranchAddress3");
            }
        }
        public string BranchCity
        {
            get { return branchCity; }
            set
            {
                branchCity = value;
                FirePropertyChanged("BranchCity");
            }
        }
        public string BranchState
        {
            get { return branchState; }
            set
            {
                branchState = value;
                FirePropertyChanged("BranchState");
            }
        }
        public string BranchCountry
        {
            get { return branchCountry; }
            set
            {
                branchCountry = value;
                FirePropertyChanged("BranchCountry");
            }
        }
        public string BranchMobileNo
        {
            get { return branchMobileNo; }
            set
            {
                branchMobileNo = value;
                FirePropertyChanged("BranchMobileNo");
            }
        }
        public string BranchAltMobileNo
        {
            get { return branchAltMobileNo; }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanged("BranchAltMobileNo");
            }
        }
        public string BranchPIN
        {
            get { return branchPIN; }
            set
            {
                branchPIN = value;
                FirePropertyChanged("BranchPIN");
            }
        }
        public string BranchOfficeNo
        {
            get { return branchOfficeNo; }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanged("BranchOfficeNo");
            }
        }
        public string BranchResidenceNo
        {
            get { return branchResidenceNo; }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanged("BranchResidenceNo");
            }
        }
        public string BranchContactPerson
        {
            get { return branchContactPerson; }
            set
            {
                branchContactPerson = value;
                FirePropertyChanged("BranchContactPerson");
            }
        }
        public string BranchEmail
        {
            get { return branchEmail; }
            set
            {
                branchEmail = value;
                FirePropertyChanged("BranchEmail");
            }
        }
        public string BranchAltEmail
        {
            get { return branchAltEmail; }
            set
            {
                branchAltEmail = value;
                FirePropertyChanged("BranchAltEmail");
            }
        }
        public string BranchPAN
        {
            get { return branchPAN; }
            set
            {
                branchPAN = value;
                FirePropertyChanged("BranchPAN");
            }
        }
        public string BranchTIN
        {
            get { return branchTIN; }
            set
            {
                branchTIN = value;
                FirePropertyChanged("BranchTIN");
            }
        }
        public string BranchGST
        {
            get { return branchGST; }
            set
            {
                branchGST = value;
                FirePropertyChanged("BranchGST");
            }
        }
        public string BranchCST
        {
            get { return branchCST; }
            set
            {
                branchCST = value;
                FirePropertyChanged("BranchCST");
            }
        }
        public string BranchLicenceNo
        {
            get { return branchLicenceNo; }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanged("BranchLicenceNo");
            }
        }
        public string BranchCENo
        {
            get { return branchCENo; }
            set
            {
                branchCENo = value;
                FirePropertyChanged("BranchCENo");
            }
        }
        public string BranchCEDivision
        {
            get { return branchCEDivision; }
            set
            {
                branchCEDivision = value;
                FirePropertyChanged("BranchCEDivision");
            }
        }
        public string BranchAccountNo1
        {
            get { return branchAccountNo1; }
            set
            {
                branchAccountNo1 = value;
                FirePropertyChanged("BranchAccountNo1");
            }
        }
        public string BranchBankName1
        {
            get { return branchBankName1; }
            set
            {
                branchBankName1 = value;
                FirePropertyChanged("BranchBankName1");
            }
        }
        public string BranchDetails1
        {
            get { return branchDetails1; }
            set
            {
                branchDetails1 = value;
                FirePropertyChanged("BranchDetails1");
            }
        }
        public string BranchAccountNo2
        {
            get { return branchAccountNo2; }
            set
            {
                branchAccountNo2 = value;
                FirePropertyChanged("BranchAccountNo2");
            }
        }
        public string BranchBankName2
        {
            get { return branchBankName2; }
            set
            {
                branchBankName2 = value;
                FirePropertyChanged("BranchBankName2");
            }
        }
        public string BranchDetails2
        {
            get { return branchDetails2; }
            set
            {
                branchDetails2 = value;
                FirePropertyChanged("BranchDetails2");
            }
        }
        public string BranchAccountNo3
        {
            get { return branchAccountNo3; }
            set
            {
                branchAccountNo3 = value;
                FirePropertyChanged("BranchAccountNo3");
            }
        }
        public string BranchBankName3
        {
            get { return branchBankName3; }
            set
            {
                branchBankName3 = value;
                FirePropertyChanged("BranchBankName3");
            }
        }
        public string BranchDetails3
        {
            get { return branchDetails3; }
            set
            {
                branchDetails3 = value;
                FirePropertyChanged("BranchDetails3");
            }
        }
        /// <summary>
        /// Assigning this pushes the account to every inventory line, or makes each line recompute
        /// its own, depending on the product-wise sales account option.
        /// </summary>
        public CommonMstData ContraAccount
        {
            get { return contraAccount; }
            set
            {
                contraAccount = value;
                FirePropertyChanged("ContraAccount");
            }
        }
        /// <summary>
        /// Only guarded against null; labour lines are not updated from it here.
        /// </summary>
        public CommonMstData LabourContraAccount
        {
            get { return labourContraAccount; }
            set
            {
                labourContraAccount = value;
                FirePropertyChanged("LabourContraAccount");
            }
        }
        /// <summary>
        /// VATAccount and RoundoffAccount hold PartyMstData, and their null guard creates a
        /// PartyMstData.
        /// </summary>
        public PartyMstData VATAccount
        {
            get { return vatAccount; }
            set
            {
                vatAccount = value;
                FirePropertyChanged("VATAccount");
            }
        }
        public PartyMstData RoundoffAccount
        {
            get { return roundoffAccount; }
            set
            {
                roundoffAccount = value;
                FirePropertyChanged("RoundoffAccount");
            }
        }
        /// <summary>
        /// Location is read by the StorageBin branch, but changing Location alone does not
        /// recompute line balances.
        /// </summary>
        public CommonMstData Location
        {
            get { return location; }
            set
            {
                location = value;
                FirePropertyChanged("Location");
            }
        }
        public CommonMstData VoucherType
        {
            get { return voucherType; }
            set
            {
                voucherType = value;
                FirePropertyChanged("VoucherType");
            }
        }
        public CommonMstData Executive
        {
            get { return executive; }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        /// <summary>
        /// Assigning this, even null, re-rates inventory lines and recomputes labour amounts.
        /// AssigningValuesToVehicleFields may set it indirectly.
        /// </summary>
        public CommonMstData PriceList
        {
            get { return priceList; }
            set
            {
                priceList = value;
                FirePropertyChanged("PriceList");
            }
        }
        /// <summary>
        /// When category-wise executive management is on, changing this or any ServiceExecutive1 to
        /// ServiceExecutive5 reassigns executives on all inventory lines.
        /// </summary>
        public CommonMstData ServiceExecutive
        {
            get { return serviceExecutive; }
            set
            {
                serviceExecutive = value;
                FirePropertyChanged("ServiceExecutive");
            }
        }
        public CommonMstData ServiceExecutive1
        {
            get { return serviceExecutive1; }
            set
            {
                serviceExecutive1 = value;
                FirePropertyChanged("ServiceExecutive1");
            }
        }
        public CommonMstData ServiceExecutive2
        {
            get { return serviceExecutive2; }
            set
            {
                serviceExecutive2 = value;
                FirePropertyChanged("ServiceExecutive2");
            }
        }
        public CommonMstData ServiceExecutive3
        {
            get { return serviceExecutive3; }
            set
            {
                serviceExecutive3 = value;
                FirePropertyChanged("ServiceExecutive3");
            }
        }
        public CommonMstData ServiceExecutive4
        {
            get { return serviceExecutive4; }
            set
            {
                serviceExecutive4 = value;
                FirePropertyChanged("ServiceExecutive4");
            }
        }
        public CommonMstData ServiceExecutive5
        {
            get { return serviceExecutive5; }
            set
            {
                serviceExecutive5 = value;
                FirePropertyChanged("ServiceExecutive5");
            }
        }
        /// <summary>
        /// Assigning this refreshes tax rates on inventory and labour lines that carry a product.
        /// </summary>
        public CommonMstData TaxClass
        {
            get { return taxclass; }
            set
            {
                taxclass = value;
                FirePropertyChanged("TaxClass");
            }
        }
        public string RefBillNo
        {
            get { return refBillNo; }
            set
            {
                refBillNo = value;
                FirePropertyChanged("RefBillNo");
            }
        }
        /// <summary>
        /// Plain property with no notification; nothing in this class reads it.
        /// </summary>
        public string Pdate
        {
            get { return pdate; }
            set {
                pdate = value;
            }
        }
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        public string RefBillDates
        {
            get { return refBillDates; }
            set
            {
                refBillDates = value;
                FirePropertyChanged("RefBillDates");
            }
        }
        /// <summary>
        /// Each assignment triggers a database lookup of the jobcard date. Null is turned into an
        /// empty string, and an empty number only resets JBDate to now.
        /// </summary>
        public string JobcardNo
        {
            get { return jobcardNo; }
            set
            {
                jobcardNo = value;
                FirePropertyChanged("JobcardNo");
            }
        }
        /// <summary>
        /// Assigning a vehicle pulls its details and owner from master data, which cascades into
        /// the customer and possibly the price list.
        /// </summary>
        public CommonMstData Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }
        public CommonMstData Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                FirePropertyChanged("Manufacturer");
            }
        }
        /// <summary>
        /// Model is set during vehicle assignment and decides the price list when model-wise price
        /// lists are enabled; setting it directly does not change the price list.
        /// </summary>
        public CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
            }
        }
        public CommonMstData VehicleColor
        {
            get { return vehicleColor; }
            set
            {
                vehicleColor = value;
                FirePropertyChanged("VehicleColor");
            }
        }
        public CommonMstData VehicleType
        {
            get { return vehicleType; }
            set
            {
                vehicleType = value;
                FirePropertyChanged("VehicleType");
            }
        }
        public string RegNo
        {
            get { return regNo; }
            set
            {
                regNo = value;
                FirePropertyChanged("RegNo");
            }
        }
        public string EngNo
        {
            get { return engNo; }
            set
            {
                engNo = value;
                FirePropertyChanged("EngNo");
            }
        }
        public string ChassisNo
        {
            get { return chassisNo; }
            set
            {
                chassisNo = value;
                FirePropertyChanged("ChassisNo");
            }
        }
        public CommonMstData ServiceType
        {
            get { return serviceType; }
            set
            {
                serviceType = value;
                FirePropertyChanged("ServiceType");
            }
        }
        public string CouponNo
        {
            get { return couponNo; }
            set
            {
                couponNo = value;
                FirePropertyChanged("CouponNo");
            }
        }
        public string Mileage
        {
            get { return mileage; }
            set
            {
                mileage = value;
                FirePropertyChanged("Mileage");
            }
        }
        public CommonMstData FuelStatus
        {
            get { return fuelStatus; }
            set
            {
                fuelStatus = value;
                FirePropertyChanged("FuelStatus");
            }
        }
        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        /// <summary>
        /// Assigning a customer reloads party details, balances and credit terms. Setting it
        /// directly or through Vehicle has the same effect.
        /// </summary>
        public CommonMstData Customer
        {
            get { return customer; }
            set
            {
                customer = value;
                FirePropertyChanged("Customer");
            }
        }
        /// <summary>
        /// PartyName and the Party* address fields are overwritten on each Customer change; their
        /// own setters only notify.
        /// </summary>
        public string PartyName
        {
            get { return partyName; }
            set
            {
                partyName = value;
                FirePropertyChanged("PartyName");
            }
        }
        public string PartyAddress1
        {
            get { return partyAddress1; }
            set
            {
                partyAddress1 = value;
                FirePropertyChanged("PartyAddress1");
            }
        }
        public string PartyAddress2
        {
            get { return partyAddress2; }
            set
            {
                partyAddress2 = value;
                FirePropertyChanged("PartyAddress2");
            }
        }
        public string PartyAddress3
        {
            get { return partyAddress3; }
            set
            {
                partyAddress3 = value;
                FirePropertyChanged("PartyAddress3");
            }
        }
        public string PartyCity
        {
            get { return partyCity; }
            set
            {
                partyCity = value;
                FirePropertyChanged("PartyCity");
            }
        }
        public string PartyState
        {
            get { return partyState; }
            set
            {
                partyState = value;
                FirePropertyChanged("PartyState");
            }
        }
        public string PartyCountry
        {
            get { return partyCountry; }
            set
            {
                partyCountry = value;
                FirePropertyChanged("PartyCountry");
            }
        }
        public string PartyMobileNo
        {
            get { return partyMobileNo; }
            set
            {
                partyMobileNo = value;
                FirePropertyChanged("PartyMobileNo");
            }
        }
        public string PartyAltMobileNo
        {
            get { return partyAltMobileNo; }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanged("PartyAltMobileNo");
            }
        }
        public string PartyPIN
        {
            get { return partyPIN; }
            set
            {
                partyPIN = value;
                FirePropertyChanged("PartyPIN");
            }
        }
        public string PartyOfficeNo
        {
            get { return partyOfficeNo; }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanged("PartyOfficeNo");
            }
        }
        public string PartyResidenceNo
        {
            get { return partyResidenceNo; }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanged("PartyResidenceNo");
            }
        }
        public string PartyContactPerson
        {
            get { return partyContactPerson; }
            set
            {
                partyContactPerson = value;
                FirePropertyChanged("PartyContactPerson");
            }
        }
        public string PartyEmail
        {
            get { return partyEmail; }
            set
            {
                partyEmail = value;
                FirePropertyChanged("PartyEmail");
            }
        }
        public string PartyAltEmail
        {
            get { return partyAltEmail; }
            set
            {
                partyAltEmail = value;
                FirePropertyChanged("PartyAltEmail");
            }
        }
        /// <summary>
        /// Delivery address fields, overwritten from the customer's delivery address on each
        /// Customer change.
        /// </summary>
        public string PartySecAddress1
        {
            get { return partySecAddress1; }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanged("PartySecAddress1");
            }
        }
        public string PartySecAddress2
        {
            get { return partySecAddress2; }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanged("PartySecAddress2");
            }
        }
        public string PartySecAddress3
        {
            get { return partySecAddress3; }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanged("PartySecAddress3");
            }
        }
        public string PartySecCity
        {
            get { return partySecCity; }
            set
            {
                partySecCity = value;
                FirePropertyChanged("PartySecCity");
            }
        }
        public string PartySecState
        {
            get { return partySecState; }
            set
            {
                partySecState = value;
                FirePropertyChanged("PartySecState");
            }
        }
        public string PartySecCountry
        {
            get { return partySecCountry; }
            set
            {
                partySecCountry = value;
                FirePropertyChanged("PartySecCountry");
            }
        }
        public string PartySecMobileNo
        {
            get { return partySecMobileNo; }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanged("PartySecMobileNo");
            }
        }
        public string PartySecAltMobileNo
        {
            get { return partySecAltMobileNo; }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanged("PartySecAltMobileNo");
            }
        }
        public string PartySecPIN
        {
            get { return partySecPIN; }
            set
            {
                partySecPIN = value;
                FirePropertyChanged("PartySecPIN");
            }
        }
        public string PartySecOfficeNo
        {
            get { return partySecOfficeNo; }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanged("PartySecOfficeNo");
            }
        }
        public string PartySecResidenceNo
        {
            get { return partySecResidenceNo; }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanged("PartySecResidenceNo");
            }
        }
        public string PartySecContactPerson
        {
            get { return partySecContactPerson; }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanged("PartySecContactPerson");
            }
        }
        public string PartySecEmail
        {
            get { return partySecEmail; }
            set
            {
                partySecEmail = value;
                FirePropertyChanged("PartySecEmail");
            }
        }
        public string PartySecAltEmail
        {
            get { return partySecAltEmail; }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanged("PartySecAltEmail");
            }
        }
        /// <summary>
        /// Registration fields, overwritten from the customer's registration data on each Customer
        /// change.
        /// </summary>
        public string PartyPAN
        {
            get { return partyPAN; }
            set
            {
                partyPAN = value;
                FirePropertyChanged("PartyPAN");
            }
        }
        public string PartyTIN
        {
            get { return partyTIN; }
            set
            {
                partyTIN = value;
                FirePropertyChanged("PartyTIN");
            }
        }
        public string PartyGST
        {
            get { return partyGST; }
            set
            {
                partyGST = value;
                FirePropertyChanged("PartyGST");
            }
        }
        public string PartyCST
        {
            get { return partyCST; }
            set
            {
                partyCST = value;
                FirePropertyChanged("PartyCST");
            }
        }
        public string PartyLicenceNo
        {
            get { return partyLicenceNo; }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanged("PartyLicenceNo");
            }
        }
        public string PartyCENo
        {
            get { return partyCENo; }
            set
            {
                partyCENo = value;
                FirePropertyChanged("PartyCENo");
            }
        }
        public string PartyCEDivision
        {
            get { return partyCEDivision; }
            set
            {
                partyCEDivision = value;
                FirePropertyChanged("PartyCEDivision");
            }
        }
        public string PartyGroup
        {
            get { return partyGroup; }
            set
            {
                partyGroup = value;
                FirePropertyChanged("PartyGroup");
            }
        }
        /// <summary>
        /// Set from the account balance lookup on customer change; PartyBalance is copied from this
        /// value at that moment only.
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set
            {
                balance = value;
                FirePropertyChanged("Balance");
            }
        }
        /// <summary>
        /// Address, MobileNo, PhoneNo and Email are the short contact fields filled from the
        /// customer's primary address.
        /// </summary>
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                FirePropertyChanged("Address");
            }
        }
        public string MobileNo
        {
            get { return mobileNo; }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }
        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");
            }
        }
        public string JbDescription
        {
            get { return jbDescription; }
            set
            {
                jbDescription = value;
                FirePropertyChanged("JbDescription");
            }
        }
        public string PhoneNo
        {
            get { return phoneNo; }
            set
            {
                phoneNo = value;
                FirePropertyChanged("PhoneNo");
            }
        }
        public string Email
        {
            get { return email; }
            set
            {
                email = value;
                FirePropertyChanged("Email");
            }
        }                
        /// <summary>
        /// No handler branch depends on CurrentKms, so changing it triggers nothing beyond its own
        /// notification.
        /// </summary>
        public decimal CurrentKms
        {
            get { return currentKms; }
            set
            {
                currentKms = value;
                FirePropertyChanged("CurrentKms");
            }
        }
        /// <summary>
        /// Changing this recomputes DaysForNextService when the rounded average is at least 1.
        /// </summary>
        public decimal AvgKmsPerDay
        {
            get { return avgKmsPerDay; }
            set
            {
                avgKmsPerDay = value;
                FirePropertyChanged("AvgKmsPerDay");
            }
        }
        /// <summary>
        /// Setting this moves NextServiceDate to Date plus this many days. It is also set by the
        /// kilometre branch.
        /// </summary>
        public int DaysForNextService
        {
            get { return daysForNextService; }
            set
            {
                daysForNextService = value;
                FirePropertyChanged("DaysForNextService");
            }
        }
        /// <summary>
        /// Changing this recomputes DaysForNextService from the rounded average kilometres per day,
        /// and through it NextServiceDate.
        /// </summary>
        public int NextServiceKms
        {
            get { return nextServiceKms; }
            set
            {
                nextServiceKms = value;
                FirePropertyChanged("NextServiceKms");
            }
        }
        /// <summary>
        /// Free text kept separately from DeliveryDate.
        /// </summary>
        public string DelDate
        {
            get { return delDate; }
            set
            {
                delDate = value;
                FirePropertyChanged("DelDate");
            }
        }
        /// <summary>
        /// Appointment date and time are kept as strings with no parsing or validation here.
        /// </summary>
        public string AppointmentTime
        {
            get { return appointmentTime; }
            set {
                appointmentTime = value;FirePropertyChanged("AppointmentTime");
            }
        }
        public string AppointmentDate
        {
            get { return appointmentDate; }
            set { appointmentDate = value; FirePropertyChanged("AppointmentDate"); }
        }
        /// <summary>
        /// The two formatted views below do not raise their own notifications when this changes.
        /// </summary>
        public DateTime DeliveryDate
        {
            get { return deliveryDate; }
            set
            {
                deliveryDate = value;
                FirePropertyChanged("DeliveryDate");
            }
        }
        public string DeliveryDateAsyyyyMMdd
        {
            get { return deliveryDate.ToString("yyyy-MM-dd"); }
        }
        public string DeliveryDateAsddMMyyyy
        {
            get { return deliveryDate.ToString("dd-MM-yyyy"); }
        }
        public string DeliveryTime
        {
            get { return deliveryTime; }
            set
            {
                deliveryTime = value;
                FirePropertyChanged("DeliveryTime");
            }
        }
        public string Barcode
        {
            get { return barcode; }
            set
            {
                barcode = value;
                FirePropertyChanged("Barcode");
            }
        }
        /// <summary>
        /// PendingType and PendingId have plain setters and raise no notification.
        /// </summary>
        public int PendingType
        {
            get { return pendingType; }
            set { pendingType = value; }

        }
        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; }
        }
        /// <summary>
        /// Selection flag with notification; no handler branch reacts to it.
        /// </summary>
        public bool Select
        {
            get { return select; }
            set
            {
                select = value;
                FirePropertyChanged("Select");
            }
        }
        #endregion
    }
    #endregion
}
