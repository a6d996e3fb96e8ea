/*
 * Holds the editable header of a sales voucher that carries vehicle and financing details: branch,
 * party, accounts, dates, transport, booking, financier and customer fields. Each setter stores
 * its value and calls FirePropertyChanges, which raises PropertyChanged and then, for certain
 * names, runs a cascade. A cascade may replace a null with an empty master object, copy a branch's
 * or party's address and registration data into flat strings, or pick defaults from lists on the
 * owning ImportAutoSalesViewModel. The ContraAccount and Executive cascades also write onto every
 * body row. Because cascades assign other properties, one assignment can re-enter
 * FirePropertyChanges several times, and the order of steps decides what listeners see. The
 * nominee, insurance and chassis properties store nothing; they read through to the first chassis
 * of the first body row.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Setters here assign without comparing against the old value. Setting a property to the value
    /// it already holds still raises PropertyChanged and reruns any cascade tied to that name.
    /// </summary>
    public class ImportAutoSalesHeaderData : INotifyPropertyChanged
    {
        private bool inclusive = false;
        private string lastVNo = string.Empty;

        /// <summary>
        /// Date, DueDate and RefBillDate start at the moment the object is constructed, time of day
        /// included. The string forms derived from them show that moment until a value is assigned.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime dueDate = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;

        /// <summary>
        /// Branch starts as an empty PartyMstData rather than null. The branch cascade and the two
        /// Set...ofSelectedBranch methods dereference Branch.BaseData directly.
        /// </summary>
        private PartyMstData branch = new PartyMstData();
        /// <summary>
        /// The branch strings below are flat copies written by SetBranchAddressAndRegistrationInfo
        /// whenever Branch is assigned. Editing them does not write back to the branch object.
        /// </summary>
        private string branchAddress1 = string.Empty;
        private string branchAddress2 = string.Empty;
        private string branchCity = string.Empty;
        private string branchPIN = string.Empty;
        private string branchMobileNo = string.Empty;
        private string branchOfficeNo = string.Empty;
        private string branchResidenceNo = string.Empty;
        private string branchContactPerson = string.Empty;
        private string branchEmail = string.Empty;
        private string branchPAN = string.Empty;
        private string branchTIN = string.Empty;
        private string branchGST = string.Empty;
        private string branchCST = string.Empty;
        private string branchLicenceNo = string.Empty;
        private string branchCENo = string.Empty;
        private string branchCEDivision = string.Empty;
        private string branchAltEmail = string.Empty;
        private string branchAltMobileNo = string.Empty;
        private string branchCountry = string.Empty;
        private string branchState = string.Empty;
        private string branchAddress3 = string.Empty;

        private CommonMstData location = new CommonMstData();

        /// <summary>
        /// The Party cascade reads party.BaseData, party.PreferencesData and the executive, agent
        /// and transporter inside PreferencesData without null checks. Any party assigned must
        /// carry all of them.
        /// </summary>
        private PartyMstData party = new PartyMstData();
        /// <summary>
        /// The party strings below, including the Sec delivery-address set, are copies written from
        /// the selected Party by SetPartyAddressAndRegistrationInfo.
        /// </summary>
        private string partyName = string.Empty;
        private string partyAddress1 = string.Empty;
        private string partyAddress2 = string.Empty;
        private string partyAddress3 = string.Empty;
        private string partyCity = string.Empty;
        private string partyPIN = string.Empty;
        private string partyState = string.Empty;
        private string partyCountry = string.Empty;
        private string partyMobileNo = string.Empty;
        private string partyAltMobileNo = string.Empty;
        private string partyOfficeNo = string.Empty;
        private string partyResidenceNo = string.Empty;
        private string partyContactPerson = string.Empty;
        private string partyEmail = string.Empty;
        private string partyAltEmail = string.Empty;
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
        /// This is the header-level contra account. The ContraAccount cascade puts this same
        /// reference on every body row, so the rows share one object with the header.
        /// </summary>
        private PartyMstData contraAccount = new PartyMstData();

        private CommonMstData taxClass = new CommonMstData();
        private CommonMstData priceList = new CommonMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData voucherType = new CommonMstData();
        private CommonMstData executive = new CommonMstData();

        private string refBillNo = string.Empty;

        private string remarks = string.Empty;
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;

        /// <summary>
        /// Credit limit, credit days and lead days are copied from the selected party's preferences
        /// by the Party cascade, and only for a party with a positive Id. PartyBalance is set to
        /// zero only when a null Party is replaced.
        /// </summary>
        private decimal partyCreditLimit = 0;
        private int partyCreditDays = 0;
        private int partyLeadDays = 0;
        private decimal partyBalance = 0;
        private string description = string.Empty;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;

        private CommonMstData storageBin = new CommonMstData();
        private CommonMstData currency = new CommonMstData();
        private PartyMstData roundoffAccount = new PartyMstData();

        /// <summary>
        /// The booking fields are held as plain strings, unlike Date and RefBillDate. No date
        /// parsing or formatting is applied to them here.
        /// </summary>
        private string invNo = string.Empty;
        private string invRefBillDate = string.Empty;
        private string invDate = string.Empty;
        private string invRefBillNo = string.Empty;

        private int hypothecation = 0;
        private PartyMstData financerAccount = new PartyMstData();

        private MstType vehicleGroup = new MstType();
        /// <summary>
        /// FinancerAmount drives CustomerAmount. Its cascade sets CustomerAmount to the footer bill
        /// value minus this amount.
        /// </summary>
        private decimal financerAmount = 0;
        private decimal customerAmount = 0;
        /// <summary>
        /// This is the backing field for VehicleModel. The setter raises the property name
        /// "VehicleModel", not the field name.
        /// </summary>
        private string vehicelModel = string.Empty;
        private string vehicleType = string.Empty;
        private string color = string.Empty;
        private string vehicleCode = string.Empty;
        private string vehicleDescription = string.Empty;
        private decimal unladenWeight = 0;
        private string bodyType = string.Empty;
        private string frontA = string.Empty;
        private string rearA = string.Empty;
        private string otherAxle = string.Empty;
        private string tandemAxle = string.Empty;

        private int import = 0;
        private string transactedUser = string.Empty;
        private CommonMstData division = new CommonMstData();
        private CommonMstData reason = new CommonMstData();
        
        private CommonMstData costCentre = new CommonMstData();

        private PartyMstData account = new PartyMstData();
        private bool mvs = false;
        private MstType customerGroup = new MstType();
        /// <summary>
        /// These are fallback ids, used only when ListHelper finds no branch-specific sales account
        /// or customer group. A value of zero or less means there is no fallback, and the target is
        /// reset to an empty object.
        /// </summary>
        private long configSalesACId = 0;
        private long configCustGroupId = 0;

        private int cSTD = 0;
        private PartyMstData disbursementAccount = new PartyMstData();

        /// <summary>
        /// This customer contact block is set directly by callers. No cascade fills it from the
        /// selected party, and it does not feed the party fields above.
        /// </summary>
        private string mobileNo = string.Empty;
        private string name = string.Empty;
        private string lastName = string.Empty;
        private int age = 0;
        private string address1 = string.Empty;
        private string address2 = string.Empty;
        private string city = string.Empty;
        private string pIN = string.Empty;
        private string phone = string.Empty;
        private string email = string.Empty;
        private string comingFrom = string.Empty;
        private int manualVoucher = 0;

        /// <summary>
        /// The owning view model supplies what the cascades read and write: the executive, agent,
        /// transporter, contra-account and customer-group lists, the body rows, the footer bill
        /// value and the round-off account setter. The Branch, Party, ContraAccount, Executive and
        /// FinancerAmount cascades dereference it without a null check.
        /// </summary>
        private ImportAutoSalesViewModel _viewModel;

        private CommonMstData transporter = new CommonMstData();

        /// <summary>
        /// Starts with a no-op handler, so the delegate is non-null from construction. Outside code
        /// cannot remove that anonymous handler because it holds no reference to it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, g) => { };

        /// <summary>
        /// Each header object gets its own ListHelper, created in the constructor. It is used for
        /// the branch sales-account and customer-group ids, party loading and validation against
        /// the view model lists.
        /// </summary>
        private ListHelper lh;

        /// <summary>
        /// Field initializers have already set every default by the time this body runs. They write
        /// fields directly, so no cascade runs during construction. The view model must be the one
        /// whose lists and body rows the cascades should use, since the first Branch or Party
        /// assignment reads them.
        /// </summary>
        public ImportAutoSalesHeaderData(ImportAutoSalesViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// Raises PropertyChanged for the given name, then runs the side effects tied to that name.
        /// A listener therefore sees the raw assigned value first, possibly null, and then separate
        /// notifications for each property the cascade assigns. A null or empty name raises nothing
        /// and runs no cascade. Names with no branch below only raise the event.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event is raised first. For Branch, listeners receive the new branch
                    // before the contra account, customer group and address strings have been
                    // updated from it.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Branch cascade order: a null is swapped for an empty branch, then the sales
                    // account and customer group are resolved, then the address and registration
                    // strings are copied. The swap re-enters this method for "Branch", so the
                    // nested call runs the whole cascade for the empty branch before this outer
                    // call runs it again.
                    if (propertyName == "Branch")
                    {
                        // A null Branch produces two Branch notifications, the first carrying null
                        // and the second the empty replacement.
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                        if (Branch != null)
                        {
                            // Both methods read Branch.BaseData.Id. With an Id of zero or less
                            // they skip ListHelper and reset ContraAccount and CustomerGroup to
                            // empty objects.
                            SetSalesAccountofSelectedBranch();
                            SetCustomerGroupofSelectedBranch();
                        }
                        // The address and registration strings are copied last. By the time
                        // BranchAddress1 and the others raise their events, the contra account and
                        // customer group already reflect the new branch.
                        SetBranchAddressAndRegistrationInfo(branch);
                    }
                    else if (propertyName == "Location")
                    {
                        // Location, StorageBin, Currency, VehicleGroup, CustomerGroup,
                        // RoundoffAccount, FinancerAccount and Account only have a null replaced
                        // with an empty object. That replacement assignment re-enters this method
                        // and raises the same name a second time, now with a non-null value.
                        if (Location == null)
                        {
                            Location = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Currency"))
                    {
                        if (Currency == null)
                        {
                            Currency = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("VehicleGroup"))
                    {
                        if (VehicleGroup == null)
                        {
                            VehicleGroup = new MstType();
                        }
                    }
                    else if (propertyName.Equals("CustomerGroup"))
                    {
                        if (CustomerGroup == null)
                        {
                            CustomerGroup = new MstType();
                        }
                    }
                    else if (propertyName.Equals("RoundoffAccount"))
                    {
                        if (RoundoffAccount == null)
                        {
                            RoundoffAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("FinancerAccount"))
                    {
                        if (FinancerAccount == null)
                        {
                            FinancerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName.Equals("Account"))
                    {
                        if (Account == null)
                        {
                            Account = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Party")
                    {
                        // When Party is set to null, the empty PartyMstData assigned here
                        // re-enters this method, which runs the full Party cascade for it.
                        // Afterwards the outer call carries on: it copies the empty party's
                        // description, credit terms and group again, zeroes PartyBalance, and then
                        // runs the steps below a second time.
                        if (Party == null)
                        {
                            Party = new PartyMstData();
                            // These copy from the empty object now held in party, whatever its Id,
                            // unlike the Id-gated copy further down.
                            Description = party.BaseData.Description;
                            PartyCreditLimit = party.PreferencesData.CreditLimit;
                            PartyCreditDays = party.PreferencesData.DueDays;
                            PartyLeadDays = party.PreferencesData.LeadDays;
                            PartyGroup = party.BaseData.Group.Name;
                            // PartyBalance is zeroed only on this null path. Assigning a real
                            // party leaves the previous balance in place.
                            PartyBalance = 0;
                        }
                        if (Party != null)
                        {
                            // Address, delivery address and registration strings are copied for
                            // any non-null party, including one with Id zero. A blank selection
                            // therefore overwrites the flat party fields with whatever the empty
                            // record holds.
                            SetPartyAddressAndRegistrationInfo(party);
                            // Description, credit terms and group are copied only for a saved
                            // party with a positive Id. For Id zero or below, the previous values
                            // stay.
                            if (Party.BaseData.Id > 0)
                            {
                                Description = party.BaseData.Description;
                                PartyCreditLimit = party.PreferencesData.CreditLimit;
                                PartyCreditDays = party.PreferencesData.DueDays;
                                PartyLeadDays = party.PreferencesData.LeadDays;
                                PartyGroup = party.BaseData.Group.Name;
                            }
                        }
                        // DueDate is recomputed from the header Date on every Party assignment.
                        // Example: with Date at 10:00 on some day and DueDays 30, DueDate becomes
                        // 10:00 thirty days later. With zero or negative DueDays it equals Date.
                        // Changing Date later does not move DueDate, because the Date name has no
                        // cascade.
                        if (party.PreferencesData.DueDays > 0)
                        {
                            DueDate = date.AddDays(party.PreferencesData.DueDays);
                        }
                        else
                            DueDate = date;

                        // Finds the party's default executive in the view model list by Id.
                        // Where/ToList returns an empty list, not null, when nothing matches, and
                        // if the list holds duplicate Ids the first match wins.
                        List<CommonMstData> executiveNameListContainer = (_viewModel.ExecutiveList.Where(x => x.Id.Equals(party.PreferencesData.Executive.Id))).ToList();
                        if (executiveNameListContainer != null && executiveNameListContainer.Count > 0)
                        {
                            // Assigning Executive runs its own cascade, which puts this executive
                            // on every body row when its Id is positive.
                            Executive = executiveNameListContainer[0];
                        }
                        else
                        {
                            // The Executive cascade replaces this null with an empty CommonMstData
                            // and then sets each body row's Executive according to that object's
                            // Id.
                            Executive = null;
                        }
                        // The agent default follows the same lookup against AgentList. With no
                        // match, Agent ends as an empty object, because the Agent cascade replaces
                        // the null assigned below.
                        List<CommonMstData> agentdataListContainer = (_viewModel.AgentList.Where(x => x.Id.Equals(party.PreferencesData.Agent.Id))).ToList();
                        if (agentdataListContainer != null && agentdataListContainer.Count > 0)
                        {
                            Agent = agentdataListContainer[0];
                        }
                        else
                        {
                            Agent = null;
                        }
                        // The transporter default works the same way. A party whose preferred
                        // transporter is not in TransporterList ends with an empty Transporter,
                        // not null.
                        List<CommonMstData> transporterdataListContainer = (_viewModel.TransporterList.Where(x => x.Id.Equals(party.PreferencesData.Transporter.Id))).ToList();
                        if (transporterdataListContainer != null && transporterdataListContainer.Count > 0)
                        {
                            Transporter = transporterdataListContainer[0];
                        }
                        else
                        {
                            Transporter = null;
                        }
                    }
                    else if (propertyName == "ContraAccount")
                    {
                        // ContraAccount cascade: after replacing a null, it asks the view model to
                        // set the round-off account from the login session, then writes the header
                        // contra account onto every body row.
                        if (ContraAccount == null)
                        {
                            ContraAccount = new PartyMstData();
                        }
                        // Runs on every ContraAccount assignment. This includes the empty accounts
                        // assigned when a branch has no sales account, and both passes of a null
                        // replacement.
                        _viewModel.SetRoundoffAccountByLoginUserSession();
                        // _bodyDataSource must be non-null here, since Count is read without a
                        // guard.
                        if (_viewModel._bodyDataSource.Count > 0)
                        {
                            if (ContraAccount != null)
                            {
                                // Select is lazy; the trailing ToList forces it to run so each
                                // row's ContraAccount is actually assigned, and the returned list
                                // is discarded. Rows receive the field reference itself, so later
                                // changes to that object's members show on every row.
                                _viewModel._bodyDataSource.Select(x =>
                                {
                                    x.ContraAccount = contraAccount;
                                    return x;
                                }).ToList();
                            }
                        }
                    }
                    else if (propertyName.Equals("StorageBin"))
                    {
                        if (StorageBin == null)
                        {
                            StorageBin = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("TaxClass"))
                    {
                        // TaxClass, PriceList, Division, Reason, CostCentre, Agent, Transporter,
                        // DisbursementAccount and VoucherType likewise only substitute an empty
                        // object for null, raising their name twice in that case.
                        if (TaxClass == null)
                        {
                            TaxClass = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("PriceList"))
                    {
                        if (PriceList == null)
                        {
                            PriceList = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Agent")
                    {
                        if (Agent == null)
                        {
                            Agent = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Transporter")
                    {
                        if (Transporter == null)
                        {
                            Transporter = new CommonMstData();
                        }
                    }
                    else if (propertyName == "DisbursementAccount")
                    {
                        if (DisbursementAccount == null)
                        {
                            DisbursementAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        // Executive cascade: a null becomes an empty CommonMstData. Then a
                        // positive Id copies this executive onto every body row, and any other Id
                        // sets each row's Executive to null. This branch does not test the row
                        // count; an empty body just makes the per-row step do nothing, but
                        // _bodyDataSource itself must be non-null.
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                        if (Executive.Id > 0)
                        {
                            // ToList executes the lazy Select and so the per-row assignment.
                            // Without it, no row would change.
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = Executive;
                                return x;
                            }).ToList();
                        }
                        else
                        {
                            _viewModel._bodyDataSource.Select(x =>
                            {
                                x.Executive = null;
                                return x;
                            }).ToList();
                        }
                    }
                    else if (propertyName == "Inclusive")
                    {
                        if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                        {
                        }
                    }
                    else if (propertyName == "FinancerAmount")
                    {
                        // Example: with a footer BillValue of 500000 and FinancerAmount 350000,
                        // CustomerAmount becomes 150000. A FinancerAmount above the bill value
                        // gives a negative CustomerAmount. Nothing in this class recomputes
                        // CustomerAmount when only BillValue changes; FinancerAmount must be
                        // assigned again.
                        CustomerAmount = (_viewModel._footerData.BillValue - financerAmount);
                    }
                }
            }
        }

        #region account, branch address, registration information

        /// <summary>
        /// Chooses the header ContraAccount for the current Branch. For a positive branch Id,
        /// ListHelper is asked for a branch-specific sales account; if there is one, its
        /// PartyMstData is loaded and passed through ValidateWithGivenIdAndList against the view
        /// model's ContraAccountList. Without a branch account, ConfigSalesACId is used the same
        /// way, and without either, ContraAccount is reset to an empty PartyMstData. Every
        /// assignment here runs the ContraAccount cascade. The method is public, so it can be rerun
        /// after ConfigSalesACId is changed, since that property has no cascade of its own.
        /// </summary>
        public void SetSalesAccountofSelectedBranch()
        {
            // Reads Branch without a null check. The Branch cascade replaces a null before calling
            // this, but direct callers must do the same.
            if (Branch.BaseData.Id > 0)
            {
                long salesAccountId = lh.GetSalesAccountIdAccordingtoBranchId(Branch.BaseData.Id);
                if (salesAccountId > 0)
                {
                    // ListHelper takes the id as a string. If the lookup gives null or a record
                    // with Id zero or below, ContraAccount is left as it was rather than reset.
                    PartyMstData partyMst = lh.GetPartyMstData(salesAccountId.ToString());
                    if (partyMst != null && partyMst.BaseData.Id > 0)
                    {
                        // The header gets what ValidateWithGivenIdAndList returns for this account
                        // and the view model list, not partyMst itself.
                        ContraAccount = lh.ValidateWithGivenIdAndList(partyMst, _viewModel.ContraAccountList);
                    }
                }
                else
                {
                    // ConfigSalesACId is consulted only when ListHelper reports no branch account.
                    // A positive branch account id that fails to load does not fall back to it.
                    if (ConfigSalesACId > 0)
                    {
                        PartyMstData partyMst = lh.GetPartyMstData(ConfigSalesACId.ToString());
                        if (partyMst != null && partyMst.BaseData.Id > 0)
                        {
                            ContraAccount = lh.ValidateWithGivenIdAndList(partyMst, _viewModel.ContraAccountList);
                        }
                    }
                    else
                    {
                        // Assigning null first raises ContraAccount with null and lets the cascade
                        // swap in an empty account and run the round-off and body-row steps. The
                        // next line then installs another empty account and runs those steps
                        // again.
                        ContraAccount = null;
                        ContraAccount = new PartyMstData();
                    }
                }
            }
            else
            {
                // A branch with Id zero or less, such as the empty branch swapped in for null,
                // always ends with an empty contra account.
                ContraAccount = null;
                ContraAccount = new PartyMstData();
            }
        }

        /// <summary>
        /// Uses the same pattern as SetSalesAccountofSelectedBranch, applied to CustomerGroup:
        /// first the branch-specific group id from ListHelper, then ConfigCustGroupId, then an
        /// empty MstType. The id is resolved to an MstType from the view model's CustomerGroupList.
        /// The result is passed through ValidateWithGivenIdAndList against that same list before it
        /// is assigned. Branch must be non-null.
        /// </summary>
        public void SetCustomerGroupofSelectedBranch()
        {
            if (Branch.BaseData.Id > 0)
            {
                long customerGroupId = lh.GetCustomerGroupIdAccordingtoBranchId(Branch.BaseData.Id);
                if (customerGroupId > 0)
                {
                    // If the id does not resolve to an MstType with a positive Id, CustomerGroup
                    // is left unchanged. The config fallback is used only when ListHelper returns
                    // no positive id for the branch.
                    MstType mt = lh.GetMstTypeDataByGivenList(customerGroupId, _viewModel.CustomerGroupList);
                    if (mt != null && mt.Id > 0)
                    {
                        // Assigning CustomerGroup raises its name; its cascade only guards against
                        // null, so nothing else is recomputed from the new group here.
                        CustomerGroup = lh.ValidateWithGivenIdAndList(mt, _viewModel.CustomerGroupList);
                    }
                }
                else
                {
                    if (ConfigCustGroupId > 0)
                    {
                        MstType customergroupMt = lh.GetMstTypeDataByGivenList(ConfigCustGroupId, _viewModel.CustomerGroupList);
                        if (customergroupMt != null && customergroupMt.Id > 0)
                        {
                            CustomerGroup = lh.ValidateWithGivenIdAndList(customergroupMt, _viewModel.CustomerGroupList);
                        }
                    }
                    else
                    {
                        // Null first, then empty, as in the contra-account case. The CustomerGroup
                        // cascade turns the null into an empty MstType before the second
                        // assignment replaces it again.
                        CustomerGroup = null;
                        CustomerGroup = new MstType();
                    }
                }
            }
            else
            {
                // A branch with Id zero or less always ends with an empty customer group, which
                // overwrites any manual choice.
                CustomerGroup = null;
                CustomerGroup = new MstType();
            }
        }

        /// <summary>
        /// Copies the branch's contact and registration fields into the flat Branch string
        /// properties one by one, and each assignment raises its own event. A null argument leaves
        /// the previous strings in place. AddressData and RegistrationInfoData are read without
        /// null checks.
        /// </summary>
        private void SetBranchAddressAndRegistrationInfo(PartyMstData branchMst)
        {
            if (branchMst != null)
            {
                BranchAddress1 = branchMst.AddressData.Address1;
                BranchAddress2 = branchMst.AddressData.Address2;
                BranchAddress3 = branchMst.AddressData.Address3;
                BranchCity = branchMst.AddressData.City;
                BranchState = branchMst.AddressData.State;
                BranchCountry = branchMst.AddressData.Country;
                BranchMobileNo = branchMst.AddressData.MobileNo;
                BranchAltMobileNo = branchMst.AddressData.AltMobileNo;
                BranchPIN = branchMst.AddressData.PIN;
                BranchOfficeNo = branchMst.AddressData.OfficeNo;
                BranchResidenceNo = branchMst.AddressData.ResidenceNo;
                BranchContactPerson = branchMst.AddressData.ContactPerson;
                BranchEmail = branchMst.AddressData.Email;
                BranchAltEmail = branchMst.AddressData.AltEmail;

                // Registration numbers come from RegistrationInfoData, not from AddressData.
                BranchPAN = branchMst.RegistrationInfoData.PAN;
                BranchTIN = branchMst.RegistrationInfoData.TIN;
                BranchGST = branchMst.RegistrationInfoData.GST;
                BranchCST = branchMst.RegistrationInfoData.CST;
                BranchLicenceNo = branchMst.RegistrationInfoData.LicenceNo;
                BranchCENo = branchMst.RegistrationInfoData.CENo;
                BranchCEDivision = branchMst.RegistrationInfoData.CEDivision;
            }
        }

        public void SetBodyProductBalanceByChangeOfBranchOrLocation(long branchId, long locationId)
        {
            if (_viewModel._bodyDataSource != null)
            {
                if (branchId > 0 && locationId > 0 && StorageBin.Id > 0)
                {
                }
            }
        }

        /// <summary>
        /// Party counterpart of the branch copy, with a second block that copies the delivery
        /// address into the PartySec properties. Unlike the branch version it has no null check on
        /// its argument; its only caller here passes a non-null party.
        /// </summary>
        private void SetPartyAddressAndRegistrationInfo(PartyMstData partyMst)
        {
            PartyName = partyMst.BaseData.Name;
            PartyAddress1 = partyMst.AddressData.Address1;
            PartyAddress2 = partyMst.AddressData.Address2;
            PartyAddress3 = partyMst.AddressData.Address3;
            PartyCity = partyMst.AddressData.City;
            PartyState = partyMst.AddressData.State;
            PartyCountry = partyMst.AddressData.Country;
            PartyMobileNo = partyMst.AddressData.MobileNo;
            PartyAltMobileNo = partyMst.AddressData.AltMobileNo;
            PartyPIN = partyMst.AddressData.PIN;
            PartyOfficeNo = partyMst.AddressData.OfficeNo;
            PartyResidenceNo = partyMst.AddressData.ResidenceNo;
            PartyContactPerson = partyMst.AddressData.ContactPerson;
            PartyEmail = partyMst.AddressData.Email;
            PartyAltEmail = partyMst.AddressData.AltEmail;

            // DeliveryAddressData feeds the Sec properties, which keeps the billing and delivery
            // addresses separate on the header.
            PartySecAddress1 = partyMst.DeliveryAddressData.Address1;
            PartySecAddress2 = partyMst.DeliveryAddressData.Address2;
            PartySecAddress3 = partyMst.DeliveryAddressData.Address3;
            PartySecCity = partyMst.DeliveryAddressData.City;
            PartySecState = partyMst.DeliveryAddressData.State;
            PartySecCountry = partyMst.DeliveryAddressData.Country;
            PartySecMobileNo = partyMst.DeliveryAddressData.MobileNo;
            PartySecAltMobileNo = partyMst.DeliveryAddressData.AltMobileNo;
            PartySecPIN = partyMst.DeliveryAddressData.PIN;
            PartySecOfficeNo = partyMst.DeliveryAddressData.OfficeNo;
            PartySecResidenceNo = partyMst.DeliveryAddressData.ResidenceNo;
            PartySecContactPerson = partyMst.DeliveryAddressData.ContactPerson;
            PartySecEmail = partyMst.DeliveryAddressData.Email;
            PartySecAltEmail = partyMst.DeliveryAddressData.AltEmail;
            PartyPAN = partyMst.RegistrationInfoData.PAN;
            PartyTIN = partyMst.RegistrationInfoData.TIN;
            PartyGST = partyMst.RegistrationInfoData.GST;
            PartyCST = partyMst.RegistrationInfoData.CST;
            PartyLicenceNo = partyMst.RegistrationInfoData.LicenceNo;
            PartyCENo = partyMst.RegistrationInfoData.CENo;
            PartyCEDivision = partyMst.RegistrationInfoData.CEDivision;
        }

        #endregion account, branch address, registration information

        #region util
        /// <summary>
        /// Plain auto-properties: setting them raises no PropertyChanged, so bound views do not
        /// refresh when they change.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }

        #endregion

        #region header

        public bool Inclusive
        {
            get
            {
                return inclusive;
            }
            set
            {
                inclusive = value;
                FirePropertyChanges("Inclusive");
            }
        }

        public string LastVNo
        {
            get
            {
                return lastVNo;
            }
            set
            {
                lastVNo = value;
                FirePropertyChanges("LastVNo");
            }
        }

        /// <summary>
        /// Assigning Date raises only "Date". DueDate and the date-string properties get no
        /// notification, and DueDate is recomputed from Date only when Party is next assigned.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
                FirePropertyChanges("Date");
            }
        }

        /// <summary>
        /// Computed on each read from the date field with the custom pattern yyyy-MM-dd. Example:
        /// day 5 of month 3 of year Y reads Y-03-05. This property is not raised when Date changes.
        /// </summary>
        public string DateAsyyyyMMdd
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The same date with the day first. The dashes are literal characters in a custom pattern,
        /// so the output uses them in any culture.
        /// </summary>
        public string DateAsddMMyyyy
        {
            get
            {
                return date.ToString("dd-MM-yyyy");
            }
        }

        /// <summary>
        /// Month first. Because day and month are both two digits, a value such as 03-05 reads
        /// differently here than in DateAsddMMyyyy, so consumers must know which property they
        /// read.
        /// </summary>
        public string DateAsMMddyyyy
        {
            get
            {
                return date.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Produces exactly the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// The Party cascade sets this from Date plus the party's due days, but it can also be
        /// assigned freely. The next Party assignment overwrites a manual value.
        /// </summary>
        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
                FirePropertyChanges("DueDate");
            }
        }

        /// <summary>
        /// The DueDate string forms follow the Date ones, and likewise get no notification when
        /// DueDate changes.
        /// </summary>
        public string DueDateAsyyyyMMdd
        {
            get
            {
                return dueDate.ToString("yyyy-MM-dd");
            }
        }

        public string DueDateAsddMMyyyy
        {
            get
            {
                return dueDate.ToString("dd-MM-yyyy");
            }
        }

        public string DueDateAsMMddyyyy
        {
            get
            {
                return dueDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Assigning Branch rewrites the contra account, the customer group and all the Branch
        /// address and registration strings. A null is stored only until the cascade replaces it
        /// with an empty branch.
        /// </summary>
        public PartyMstData Branch
        {
            get
            {
                return branch;
            }
            set
            {
                branch = value;
                FirePropertyChanges("Branch");
            }
        }

        /// <summary>
        /// BranchAddress1 through BranchCEDivision are simple notifying properties.
        /// SetBranchAddressAndRegistrationInfo overwrites all of them on every Branch assignment,
        /// discarding manual edits.
        /// </summary>
        public string BranchAddress1
        {
            get
            {
                return branchAddress1;
            }
            set
            {
                branchAddress1 = value;
                FirePropertyChanges("BranchAddress1");
            }
        }

        public string BranchAddress2
        {
            get
            {
                return branchAddress2;
            }
            set
            {
                branchAddress2 = value;
                FirePropertyChanges("BranchAddress2");
            }
        }

        public string BranchAddress3
        {
            get
            {
                return branchAddress3;
            }
            set
            {
                branchAddress3 = value;
                FirePropertyChanges("BranchAddress3");
            }
        }

        public string BranchCity
        {
            get
            {
                return branchCity;
            }
            set
            {
                branchCity = value;
                FirePropertyChanges("BranchCity");
            }
        }

        public string BranchState
        {
            get
            {
                return branchState;
            }
            set
            {
                branchState = value;
                FirePropertyChanges("BranchState");
            }
        }

        public string BranchCountry
        {
            get
            {
                return branchCountry;
            }
            set
            {
                branchCountry = value;
                FirePropertyChanges("BranchCountry");
            }
        }

        public string BranchMobileNo
        {
            get
            {
                return branchMobileNo;
            }
            set
            {
                branchMobileNo = value;
                FirePropertyChanges("BranchMobileNo");
            }
        }

        public string BranchAltMobileNo
        {
            get
            {
                return branchAltMobileNo;
            }
            set
            {
                branchAltMobileNo = value;
                FirePropertyChanges("BranchAltMobileNo");
            }
        }

        public string BranchPIN
        {
            get
            {
                return branchPIN;
            }
            set
            {
                branchPIN = value;
                FirePropertyChanges("BranchPIN");
            }
        }

        public string BranchOfficeNo
        {
            get
            {
                return branchOfficeNo;
            }
            set
            {
                branchOfficeNo = value;
                FirePropertyChanges("BranchOfficeNo");
            }
        }

        public string BranchResidenceNo
        {
            get
            {
                return branchResidenceNo;
            }
            set
            {
                branchResidenceNo = value;
                FirePropertyChanges("BranchResidenceNo");
            }
        }

        public string BranchContactPerson
        {
            get
            {
                return branchContactPerson;
            }
            set
            {
                branchContactPerson = value;
                FirePropertyChanges("BranchContactPerson");
            }
        }

        public string BranchEmail
        {
            get
            {
                return branchEmail;
            }
            set
            {
                branchEmail = value;
                FirePropertyChanges("BranchEmail");
            }
        }

        public string BranchAltEmail
        {
            get
            {
                return branchAltEmail;
            }
            set
            {
                branchAltEmail = value;
                FirePropertyChanges("BranchAltEmail");
            }
        }

        public string BranchPAN
        {
            get
            {
                return branchPAN;
            }
            set
            {
                branchPAN = value;
                FirePropertyChanges("BranchPAN");
            }
        }

        public string BranchTIN
        {
            get
            {
                return branchTIN;
            }
            set
            {
                branchTIN = value;
                FirePropertyChanges("BranchTIN");
            }
        }

        public string BranchGST
        {
            get
            {
                return branchGST;
            }
            set
            {
                branchGST = value;
                FirePropertyChanges("BranchGST");
            }
        }

        public string BranchCST
        {
            get
            {
                return branchCST;
            }
            set
            {
                branchCST = value;
                FirePropertyChanges("BranchCST");
            }
        }

        public string BranchLicenceNo
        {
            get
            {
                return branchLicenceNo;
            }
            set
            {
                branchLicenceNo = value;
                FirePropertyChanges("BranchLicenceNo");
            }
        }

        public string BranchCENo
        {
            get
            {
                return branchCENo;
            }
            set
            {
                branchCENo = value;
                FirePropertyChanges("BranchCENo");
            }
        }

        public string BranchCEDivision
        {
            get
            {
                return branchCEDivision;
            }
            set
            {
                branchCEDivision = value;
                FirePropertyChanges("BranchCEDivision");
            }
        }

        public CommonMstData Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                FirePropertyChanges("Location");
            }
        }

        /// <summary>
        /// Assigning Party rewrites the party strings, description, credit terms, group, DueDate
        /// and the Executive, Agent and Transporter defaults. Through Executive it may also update
        /// every body row. All of this happens on every assignment, even of the same party.
        /// </summary>
        public PartyMstData Party
        {
            get
            {
                return party;
            }
            set
            {
                party = value;
                FirePropertyChanges("Party");
            }
        }

        /// <summary>
        /// PartyName through PartyCEDivision, including the PartySec delivery fields, are
        /// overwritten by SetPartyAddressAndRegistrationInfo on each Party assignment.
        /// </summary>
        public string PartyName
        {
            get
            {
                return partyName;
            }
            set
            {
                partyName = value;
                FirePropertyChanges("PartyName");
            }
        }

        public string PartyAddress1
        {
            get
            {
                return partyAddress1;
            }
            set
            {
                partyAddress1 = value;
                FirePropertyChanges("PartyAddress1");
            }
        }

        public string PartyAddress2
        {
            get
            {
                return partyAddress2;
            }
            set
            {
                partyAddress2 = value;
                FirePropertyChanges("PartyAddress2");
            }
        }

        public string PartyAddress3
        {
            get
            {
                return partyAddress3;
            }
            set
            {
                partyAddress3 = value;
                FirePropertyChanges("PartyAddress3");
            }
        }

        public string PartyCity
        {
            get
            {
                return partyCity;
            }
            set
            {
                partyCity = value;
                FirePropertyChanges("PartyCity");
            }
        }

        public string PartyMobileNo
        {
            get
            {
                return partyMobileNo;
            }
            set
            {
                partyMobileNo = value;
                FirePropertyChanges("PartyMobileNo");
            }
        }

        public string PartyPIN
        {
            get
            {
                return partyPIN;
            }
            set
            {
                partyPIN = value;
                FirePropertyChanges("PartyPIN");
            }
        }

        public string PartyState
        {
            get
            {
                return partyState;
            }
            set
            {
                partyState = value;
                FirePropertyChanges("PartyState");
            }
        }

        public string PartyCountry
        {
            get
            {
                return partyCountry;
            }
            set
            {
                partyCountry = value;
                FirePropertyChanges("PartyCountry");
            }
        }

        public string PartyAltMobileNo
        {
            get
            {
                return partyAltMobileNo;
            }
            set
            {
                partyAltMobileNo = value;
                FirePropertyChanges("PartyAltMobileNo");
            }
        }

        public string PartyOfficeNo
        {
            get
            {
                return partyOfficeNo;
            }
            set
            {
                partyOfficeNo = value;
                FirePropertyChanges("PartyOfficeNo");
            }
        }

        public string PartyResidenceNo
        {
            get
            {
                return partyResidenceNo;
            }
            set
            {
                partyResidenceNo = value;
                FirePropertyChanges("PartyResidenceNo");
            }
        }

        public string PartyContactPerson
        {
            get
            {
                return partyContactPerson;
            }
            set
            {
                partyContactPerson = value;
                FirePropertyChanges("PartyContactPerson");
            }
        }

        public string PartyEmail
        {
            get
            {
                return partyEmail;
            }
            set
            {
                partyEmail = value;
                FirePropertyChanges("PartyEmail");
            }
        }

        public string PartyAltEmail
        {
            get
            {
                return partyAltEmail;
            }
            set
            {
                partyAltEmail = value;
                FirePropertyChanges("PartyAltEmail");
            }
        }

        public string PartySecAddress1
        {
            get
            {
                return partySecAddress1;
            }
            set
            {
                partySecAddress1 = value;
                FirePropertyChanges("PartySecAddress1");
            }
        }

        public string PartySecAddress2
        {
            get
            {
                return partySecAddress2;
            }
            set
            {
                partySecAddress2 = value;
                FirePropertyChanges("PartySecAddress2");
            }
        }

        public string PartySecAddress3
        {
            get
            {
                return partySecAddress3;
            }
            set
            {
                partySecAddress3 = value;
                FirePropertyChanges("PartySecAddress3");
            }
        }

        public string PartySecCity
        {
            get
            {
                return partySecCity;
            }
            set
            {
                partySecCity = value;
                FirePropertyChanges("PartySecCity");
            }
        }

        public string PartySecState
        {
            get
            {
                return partySecState;
            }
            set
            {
                partySecState = value;
                FirePropertyChanges("PartySecState");
            }
        }

        public string PartySecCountry
        {
            get
            {
                return partySecCountry;
            }
            set
            {
                partySecCountry = value;
                FirePropertyChanges("PartySecCountry");
            }
        }

        public string PartySecMobileNo
        {
            get
            {
                return partySecMobileNo;
            }
            set
            {
                partySecMobileNo = value;
                FirePropertyChanges("PartySecMobileNo");
            }
        }

        public string PartySecAltMobileNo
        {
            get
            {
                return partySecAltMobileNo;
            }
            set
            {
                partySecAltMobileNo = value;
                FirePropertyChanges("PartySecAltMobileNo");
            }
        }

        public string PartySecPIN
        {
            get
            {
                return partySecPIN;
            }
            set
            {
                partySecPIN = value;
                FirePropertyChanges("PartySecPIN");
            }
        }

        public string PartySecOfficeNo
        {
            get
            {
                return partySecOfficeNo;
            }
            set
            {
                partySecOfficeNo = value;
                FirePropertyChanges("PartySecOfficeNo");
            }
        }

        public string PartySecResidenceNo
        {
            get
            {
                return partySecResidenceNo;
            }
            set
            {
                partySecResidenceNo = value;
                FirePropertyChanges("PartySecResidenceNo");
            }
        }

        public string PartySecContactPerson
        {
            get
            {
                return partySecContactPerson;
            }
            set
            {
                partySecContactPerson = value;
                FirePropertyChanges("PartySecContactPerson");
            }
        }

        public string PartySecEmail
        {
            get
            {
                return partySecEmail;
            }
            set
            {
                partySecEmail = value;
                FirePropertyChanges("PartySecEmail");
            }
        }

        public string PartySecAltEmail
        {
            get
            {
                return partySecAltEmail;
            }
            set
            {
                partySecAltEmail = value;
                FirePropertyChanges("PartySecAltEmail");
            }
        }

        public string PartyPAN
        {
            get
            {
                return partyPAN;
            }
            set
            {
                partyPAN = value;
                FirePropertyChanges("PartyPAN");
            }
        }

        public string PartyTIN
        {
            get
            {
                return partyTIN;
            }
            set
            {
                partyTIN = value;
                FirePropertyChanges("PartyTIN");
            }
        }

        public string PartyGST
        {
            get
            {
                return partyGST;
            }
            set
            {
                partyGST = value;
                FirePropertyChanges("PartyGST");
            }
        }

        public string PartyCST
        {
            get
            {
                return partyCST;
            }
            set
            {
                partyCST = value;
                FirePropertyChanges("PartyCST");
            }
        }

        public string PartyLicenceNo
        {
            get
            {
                return partyLicenceNo;
            }
            set
            {
                partyLicenceNo = value;
                FirePropertyChanges("PartyLicenceNo");
            }
        }

        public string PartyCENo
        {
            get
            {
                return partyCENo;
            }
            set
            {
                partyCENo = value;
                FirePropertyChanges("PartyCENo");
            }
        }

        public string PartyCEDivision
        {
            get
            {
                return partyCEDivision;
            }
            set
            {
                partyCEDivision = value;
                FirePropertyChanges("PartyCEDivision");
            }
        }

        /// <summary>
        /// Assigning ContraAccount also calls the view model's round-off account setter and stamps
        /// this account onto each body row. SetSalesAccountofSelectedBranch assigns it whenever
        /// Branch changes, overwriting a manual choice.
        /// </summary>
        public PartyMstData ContraAccount
        {
            get
            {
                return contraAccount;
            }
            set
            {
                contraAccount = value;
                FirePropertyChanges("ContraAccount");
            }
        }

        public CommonMstData TaxClass
        {
            get
            {
                return taxClass;
            }
            set
            {
                taxClass = value;
                FirePropertyChanges("TaxClass");
            }
        }

        public CommonMstData PriceList
        {
            get
            {
                return priceList;
            }
            set
            {
                priceList = value;
                FirePropertyChanges("PriceList");
            }
        }

        public CommonMstData Agent
        {
            get
            {
                return agent;
            }
            set
            {
                agent = value;
                FirePropertyChanges("Agent");
            }
        }

        public CommonMstData VoucherType
        {
            get
            {
                return voucherType;
            }
            set
            {
                voucherType = value;
                FirePropertyChanges("VoucherType");
            }
        }

        /// <summary>
        /// Assignment reaches the body rows: a positive Id sets each row's Executive to this
        /// object, and any other Id clears it. The Party cascade assigns this on every party
        /// change.
        /// </summary>
        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanges("Executive");
            }
        }

        public string RefBillNo
        {
            get
            {
                return refBillNo;
            }
            set
            {
                refBillNo = value;
                FirePropertyChanges("RefBillNo");
            }
        }

        /// <summary>
        /// Starts at construction time. RefBillDateAsString uses the same yyyy-MM-dd pattern as
        /// DateAsString and is not notified separately.
        /// </summary>
        public DateTime RefBillDate
        {
            get
            {
                return refBillDate;
            }
            set
            {
                refBillDate = value;
                FirePropertyChanges("RefBillDate");
            }
        }

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
            }
        }

        public string LRNo
        {
            get
            {
                return lrNo;
            }
            set
            {
                lrNo = value;
                FirePropertyChanges("LRNo");
            }
        }

        /// <summary>
        /// LRDateAsString below is derived on read and gets no notification when LRDate changes.
        /// </summary>
        public DateTime LRDate
        {
            get
            {
                return lrDate;
            }
            set
            {
                lrDate = value;
                FirePropertyChanges("LRDate");
            }
        }

        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }
            set
            {
                remarks = value;
                FirePropertyChanges("Remarks");
            }
        }
        #endregion
        #region footer

        /// <summary>
        /// These footer credit fields are filled from the party's preferences only when the
        /// selected party has a positive Id. Otherwise they keep their earlier values.
        /// </summary>
        public decimal PartyCreditLimit
        {
            get
            {
                return partyCreditLimit;
            }
            set
            {
                partyCreditLimit = value;
                FirePropertyChanges("PartyCreditLimit");
            }
        }

        public int PartyCreditDays
        {
            get
            {
                return partyCreditDays;
            }
            set
            {
                partyCreditDays = value;
                FirePropertyChanges("PartyCreditDays");
            }
        }

        public int PartyLeadDays
        {
            get
            {
                return partyLeadDays;
            }
            set
            {
                partyLeadDays = value;
                FirePropertyChanges("PartyLeadDays");
            }
        }

        /// <summary>
        /// The Party cascade sets this to zero only when a null Party is replaced. Nothing else in
        /// this class computes it.
        /// </summary>
        public decimal PartyBalance
        {
            get
            {
                return partyBalance;
            }
            set
            {
                partyBalance = value;
                FirePropertyChanges("PartyBalance");
            }
        }

        /// <summary>
        /// Defaulted from the party's preferred transporter on each Party assignment. A transporter
        /// not found in the view model list ends as an empty object.
        /// </summary>
        public CommonMstData Transporter
        {
            get
            {
                return transporter;
            }
            set
            {
                transporter = value;
                FirePropertyChanges("Transporter");
            }
        }

        public string Broker
        {
            get
            {
                return broker;
            }
            set
            {
                broker = value;
                FirePropertyChanges("Broker");
            }
        }

        public string Waybill
        {
            get
            {
                return waybill;
            }
            set
            {
                waybill = value;
                FirePropertyChanges("Waybill");
            }
        }

        public string Vehicle
        {
            get
            {
                return vehicle;
            }
            set
            {
                vehicle = value;
                FirePropertyChanges("Vehicle");
            }
        }

        public string Driver
        {
            get
            {
                return driver;
            }
            set
            {
                driver = value;
                FirePropertyChanges("Driver");
            }
        }

        /// <summary>
        /// Copied from the party's base description when a party with a positive Id is assigned,
        /// and also from the empty record when a null party is replaced.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                FirePropertyChanges("Description");
            }
        }
        #endregion
        #region aux

        public CommonMstData StorageBin
        {
            get
            {
                return storageBin;
            }
            set
            {
                storageBin = value;
                FirePropertyChanges("StorageBin");
            }
        }

        public CommonMstData Currency
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                FirePropertyChanges("Currency");
            }
        }

        /// <summary>
        /// Replaced with an empty object when set to null. The ContraAccount cascade calls the view
        /// model's SetRoundoffAccountByLoginUserSession on every contra-account assignment.
        /// </summary>
        public PartyMstData RoundoffAccount
        {
            get
            {
                return roundoffAccount;
            }
            set
            {
                roundoffAccount = value;
                FirePropertyChanges("RoundoffAccount");
            }
        }

        /// <summary>
        /// Taken from party.BaseData.Group.Name, so Group must be non-null on any party the cascade
        /// copies from.
        /// </summary>
        public string PartyGroup
        {
            get
            {
                return partyGroup;
            }
            set
            {
                partyGroup = value;
                FirePropertyChanges("PartyGroup");
            }
        }
        #endregion
        #region BookingInformation

        /// <summary>
        /// The booking fields are free text. InvDate and InvRefBillDate are strings and get no date
        /// validation here.
        /// </summary>
        public string InvNo
        {
            get
            {
                return invNo;
            }
            set
            {
                invNo = value;
                FirePropertyChanges("InvNo");
            }
        }

        public string InvDate
        {
            get
            {
                return invDate;
            }
            set
            {
                invDate = value;
                FirePropertyChanges("InvDate");
            }
        }

        public string InvRefBillNo
        {
            get
            {
                return invRefBillNo;
            }
            set
            {
                invRefBillNo = value;
                FirePropertyChanges("InvRefBillNo");
            }
        }

        public string InvRefBillDate
        {
            get
            {
                return invRefBillDate;
            }
            set
            {
                invRefBillDate = value;
                FirePropertyChanges("InvRefBillDate");
            }
        }
        #endregion
        #region FinancierInformation

        public int Hypothecation
        {
            get
            {
                return hypothecation;
            }
            set
            {
                hypothecation = value;
                FirePropertyChanges("Hypothecation");
            }
        }

        public PartyMstData FinancerAccount
        {
            get
            {
                return financerAccount;
            }
            set
            {
                financerAccount = value;
                FirePropertyChanges("FinancerAccount");
            }
        }

        public MstType VehicleGroup
        {
            get
            {
                return vehicleGroup;
            }
            set
            {
                vehicleGroup = value;
                FirePropertyChanges("VehicleGroup");
            }
        }

        /// <summary>
        /// Assigning this recomputes CustomerAmount as the footer bill value minus this amount.
        /// </summary>
        public decimal FinancerAmount
        {
            get
            {
                return financerAmount;
            }
            set
            {
                financerAmount = value;
                FirePropertyChanges("FinancerAmount");
            }
        }

        /// <summary>
        /// Normally derived from FinancerAmount, but it can be set directly. The next
        /// FinancerAmount assignment overwrites a manual value.
        /// </summary>
        public decimal CustomerAmount
        {
            get
            {
                return customerAmount;
            }
            set
            {
                customerAmount = value;
                FirePropertyChanges("CustomerAmount");
            }
        }

        public string VehicleModel
        {
            get
            {
                return vehicelModel;
            }
            set
            {
                vehicelModel = value;
                FirePropertyChanges("VehicleModel");
            }
        }

        public string VehicleType
        {
            get
            {
                return vehicleType;
            }
            set
            {
                vehicleType = value;
                FirePropertyChanges("VehicleType");
            }
        }

        public string Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                FirePropertyChanges("Color");
            }
        }

        public string VehicleCode
        {
            get
            {
                return vehicleCode;
            }
            set
            {
                vehicleCode = value;
                FirePropertyChanges("VehicleCode");
            }
        }

        public string VehicleDescription
        {
            get
            {
                return vehicleDescription;
            }
            set
            {
                vehicleDescription = value;
                FirePropertyChanges("VehicleDescription");
            }
        }

        public decimal UnladenWeight
        {
            get
            {
                return unladenWeight;
            }
            set
            {
                unladenWeight = value;
                FirePropertyChanges("UnladenWeight");
            }
        }

        public string BodyType
        {
            get
            {
                return bodyType;
            }
            set
            {
                bodyType = value;
                FirePropertyChanges("BodyType");
            }
        }

        public string FrontA
        {
            get
            {
                return frontA;
            }
            set
            {
                frontA = value;
                FirePropertyChanges("FrontA");
            }
        }

        public string RearA
        {
            get
            {
                return rearA;
            }
            set
            {
                rearA = value;
                FirePropertyChanges("RearA");
            }
        }

        public string OtherAxle
        {
            get
            {
                return otherAxle;
            }
            set
            {
                otherAxle = value;
                FirePropertyChanges("OtherAxle");
            }
        }

        public string TandemAxle
        {
            get
            {
                return tandemAxle;
            }
            set
            {
                tandemAxle = value;
                FirePropertyChanges("TandemAxle");
            }
        }

        /// <summary>
        /// Read-only pass-through to the CRM data of the first chassis of the first body row; other
        /// rows and chassis are ignored. Returns 0 when the view model, body list, chassis list or
        /// CRM data is missing or empty. None of these read-through properties raise
        /// PropertyChanged, so bindings see new values only when they read again.
        /// </summary>
        public int NomineeAge
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    // Each condition guards the next dereference. The && short-circuit stops
                    // before an empty chassis list is indexed.
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.NomineeAge;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Same lookup as NomineeAge, with empty text as the fallback.
        /// </summary>
        public string NomineeRelation
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.NomineeRelation;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string NomineeName
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.NomineeName;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string InsurancePolicyNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsurancePolicyNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string InsuranceInfo1
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceInfo1;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string InsuranceInfo2
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceInfo2;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Numeric insurance read-throughs fall back to 0, which cannot be told apart from a
        /// recorded value of zero.
        /// </summary>
        public decimal InsuranceValue
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceValue;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        public decimal InsurancePremium
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsurancePremium;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        public int AvgConsumptionPerDay
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.AvgConsumptionPerDay;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// Falls back to LoginUserSession._defaultDate when there is no CRM record. Callers can
        /// compare against that session default to detect missing data.
        /// </summary>
        public DateTime InsuranceDueDate
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceDueDate;
                    }
                    else
                        return LoginUserSession._defaultDate;
                }
                else
                    return LoginUserSession._defaultDate;
            }
        }

        /// <summary>
        /// String form of InsuranceDueDate, computed separately with the same guards and fallback
        /// and formatted as yyyy-MM-dd.
        /// </summary>
        public string InsuranceDueDateAsyyyyMMdd
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceDueDate.ToString("yyyy-MM-dd");
                    }
                    else
                        return LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
                }
                else
                    return LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            }
        }

        public string InsuranceType
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceType;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string InsuranceCompany
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0 &&
                        _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData != null)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].CRMData.InsuranceCompany;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// The chassis-level read-throughs from here on need only a non-empty chassis list, not
        /// CRMData. They return values even when the CRM block is absent.
        /// </summary>
        public string TemporaryRegNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].TemporaryRegNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string NewChassisNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].NewChassisNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first chassis entry's Disc value, or 0 when there is no chassis.
        /// </summary>
        public int VehicleDisc
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].Disc;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        public int AutoStart
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].AutoStart;
                    }
                    else
                        return 0;
                }
                else
                    return 0;
            }
        }

        public string KeyNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].KeyNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string WheelType
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].WheelType;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string BatteryNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].BatteryNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public string BatteryMake
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].BatteryMake;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Falls back to the session default date, as InsuranceDueDate does.
        /// </summary>
        public DateTime ManufacturingDate
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].ManufacturingDate;
                    }
                    else
                        return LoginUserSession._defaultDate;
                }
                else
                    return LoginUserSession._defaultDate;
            }
        }

        public string ManufacturingDateAsyyyyMMdd
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].ManufacturingDate.ToString("yyyy-MM-dd");
                    }
                    else
                        return LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
                }
                else
                    return LoginUserSession._defaultDate.ToString("yyyy-MM-dd");
            }
        }

        public string EngineNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].EngineNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// ChassisNo and NewChassisNo both come from the first chassis entry; this one returns its
        /// ChassisNo member.
        /// </summary>
        public string ChassisNo
        {
            get
            {
                if (_viewModel != null && _viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel._bodyDataSource[0].ChassisDataSource != null &&
                        _viewModel._bodyDataSource[0].ChassisDataSource.Count > 0)
                    {
                        return _viewModel._bodyDataSource[0].ChassisDataSource[0].ChassisNo;
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public bool MVS
        {
            get
            {
                return mvs;
            }
            set
            {
                mvs = value;
                FirePropertyChanges("MVS");
            }
        }

        public PartyMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanges("Account");
            }
        }

        /// <summary>
        /// SetCustomerGroupofSelectedBranch sets this whenever Branch is assigned, which overwrites
        /// a manual choice.
        /// </summary>
        public MstType CustomerGroup
        {
            get
            {
                return customerGroup;
            }
            set
            {
                customerGroup = value;
                FirePropertyChanges("CustomerGroup");
            }
        }

        public CommonMstData Division
        {
            get
            {
                return division;
            }
            set
            {
                division = value;
                FirePropertyChanges("Division");
            }
        }

        public CommonMstData Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
                FirePropertyChanges("Reason");
            }
        }

        public string TransactedUser
        {
            get
            {
                return transactedUser;
            }
            set
            {
                transactedUser = value;
                FirePropertyChanges("TransactedUser");
            }
        }

        public int Import
        {
            get
            {
                return import;
            }
            set
            {
                import = value;
                FirePropertyChanges("Import");
            }
        }

        public CommonMstData CostCentre
        {
            get
            {
                return costCentre;
            }
            set
            {
                costCentre = value;
                FirePropertyChanges("CostCentre");
            }
        }

        public string ComingFrom
        {
            get
            {
                return comingFrom;
            }
            set
            {
                comingFrom = value;
                FirePropertyChanges("ComingFrom");
            }
        }

        public int ManualVoucher
        {
            get
            {
                return manualVoucher;
            }
            set
            {
                manualVoucher = value;
                FirePropertyChanges("ManualVoucher");
            }
        }

        /// <summary>
        /// The contact properties from MobileNo to Email only store and notify. No cascade reads or
        /// fills them.
        /// </summary>
        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanges("MobileNo");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                FirePropertyChanges("Name");
            }
        }

        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
                FirePropertyChanges("LastName");
            }
        }

        public int Age
        {
            get
            {
                return age;
            }
            set
            {
                age = value;
                FirePropertyChanges("Age");
            }
        }

        public string Address1
        {
            get
            {
                return address1;
            }
            set
            {
                address1 = value;
                FirePropertyChanges("Address1");
            }
        }

        public string Address2
        {
            get
            {
                return address2;
            }
            set
            {
                address2 = value;
                FirePropertyChanges("Address2");
            }
        }

        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
                FirePropertyChanges("City");
            }
        }

        public string PIN
        {
            get
            {
                return pIN;
            }
            set
            {
                pIN = value;
                FirePropertyChanges("PIN");
            }
        }

        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
                FirePropertyChanges("Phone");
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                FirePropertyChanges("Email");
            }
        }
        #endregion

        public PartyMstData DisbursementAccount
        {
            get
            {
                return disbursementAccount;
            }
            set
            {
                disbursementAccount = value;
                FirePropertyChanges("DisbursementAccount");
            }
        }
        
        /// <summary>
        /// Changing this does not rerun the branch lookup. It takes effect at the next Branch
        /// assignment or a direct call to SetSalesAccountofSelectedBranch, and only for a branch
        /// with no sales account of its own.
        /// </summary>
        public long ConfigSalesACId
        {
            get
            {
                return configSalesACId;
            }
            set
            {
                configSalesACId = value;
                FirePropertyChanges("ConfigSalesACId");
            }
        }

        /// <summary>
        /// Fallback customer group id, applied the same way through
        /// SetCustomerGroupofSelectedBranch at the next Branch assignment.
        /// </summary>
        public long ConfigCustGroupId
        {
            get
            {
                return configCustGroupId;
            }
            set
            {
                configCustGroupId = value;
                FirePropertyChanges("ConfigCustGroupId");
            }
        }

        public int CSTD
        {
            get
            {
                return cSTD;
            }
            set
            {
                cSTD = value;
                FirePropertyChanges("CSTD");
            }
        }
    }
}
