/*
 * Holds the header of one service document as a flat set of field-backed properties, and most
 * setters store the value and then call FirePropertyChanged. After raising PropertyChanged, that
 * method reacts to a few property names. A new branch or customer pulls address, registration,
 * bank and credit data through the master-data helpers into the Branch* and Party* properties. A
 * new vehicle copies its details and its customer, which starts the customer fill in turn. The
 * kilometre fields derive DaysForNextService and then NextServiceDate. These reactions run only
 * while a handler is subscribed, so values set before binding trigger nothing.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia
{
    /// <summary>
    /// Setters do no validation and no equality check. Assigning the same value again still raises
    /// the event and reruns any lookups tied to that name, so reselecting a customer or branch
    /// queries the helpers again.
    /// </summary>
    public class AutoServiceHeaderData:INotifyPropertyChanged
    {
        /// <summary>
        /// Created once in the constructor and reused for the three branch lookups. The customer
        /// lookups instead build a fresh MasterPropertiesHelper on every call.
        /// </summary>
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Field initializers, including lh and every default selection object, run before this
        /// body, so _mph is the only member set here.
        /// </summary>
        public AutoServiceHeaderData()
        {
            this._mph = new MasterPropertiesHelper();
        }

        /// <summary>
        /// Starts at 0. JobcardTransId exposes it and notifies, but no reaction in
        /// FirePropertyChanged depends on it.
        /// </summary>
        long jobcardTransId = 0;

        /// <summary>
        /// Whether this has a subscriber decides more than notification: FirePropertyChanged skips
        /// all of its dependent updates while it is null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name and then, for selected names, fills dependent
        /// properties. Those properties are written through their own setters, so each fill
        /// re-enters this method. One fill can also start another: the vehicle sets the customer,
        /// the kilometre values set the day count, and the day count sets the next service date.
        /// Names not handled below only raise the event.
        /// </summary>
        void FirePropertyChanged(string propertyName)
        {
            // No subscriber means no event and no cascade. A header filled before a view binds to
            // it keeps only the values assigned directly, with no branch, customer or next-service
            // data derived.
            if (PropertyChanged != null)
            {
                // Every caller in this class passes a literal name, so this only guards against a
                // blank call.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // The event goes out before the dependent updates. A handler therefore sees
                    // the new value while the related fields still hold data from the previous
                    // selection; the later events report the updated ones.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // A new branch refreshes every Branch* address, registration and bank field
                    // from master data keyed by Branch.Id.
                    if (propertyName == "Branch")
                    {
                        // Assigning the placeholder re-enters the Branch setter, which runs the
                        // three lookups once for the placeholder. When control returns here, they
                        // run a second time with the same Id.
                        if (this.Branch == null)
                            this.Branch = new CommonMstData();
                        // All three results are passed on without a null check, and the SetBranch*
                        // methods read their members directly. Each lookup must therefore return
                        // an object for the given Id, or the fill throws partway through.
                        AccountAddressData ead = _mph.GetMstAddressDataByGivenId(this.Branch.Id);
                        AccountRegistrationInfoData rid = _mph.GetMstRegistrationInfoDataByGivenId(this.Branch.Id);
                        AccountBankInfoData bid = _mph.GetMstBankInfoDataByGivenId(this.Branch.Id);
                        // Each assignment inside these three methods raises its own event, so one
                        // branch change is followed by thirty further change notifications: 14
                        // address, 7 registration and 9 bank.
                        this.SetBranchAddressData(ead);
                        this.SetBranchRegistrationInfoData(rid);
                        this.SetBranchBankInfoData(bid);
                    }
                    else if (propertyName == "JobcardNo")
                    {
                        // A null jobcard number is replaced with an empty string through the
                        // setter, which raises JobcardNo a second time, so string consumers do not
                        // see null while a handler is attached.
                        if (this.JobcardNo == null)
                            this.JobcardNo = string.Empty;
                    }
                    else if (propertyName == "CashAccount")
                    {
                        // This branch and the similar selection branches below share one rule. A
                        // null CommonMstData is swapped for a new empty one through the setter, so
                        // bound code can read members of these properties without a null check, as
                        // long as a handler was attached when null was assigned.
                        if (CashAccount == null)
                            CashAccount = new CommonMstData();
                    }
                    else if (propertyName == "DocumentStructure")
                    {
                        if (DocumentStructure == null)
                            DocumentStructure = new CommonMstData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                            VoucherType = new CommonMstData();
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                            Executive = new CommonMstData();
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                            Reason = new CommonMstData();
                    }
                    else if (propertyName == "Customer")
                    {
                        // A customer selection fills balance, code, credit terms, both addresses
                        // and the registration numbers from master data keyed by Customer.Id. A
                        // null is first replaced by an empty CommonMstData. That re-entry runs the
                        // whole fill once for the placeholder before this call runs it again.
                        if (this.Customer == null)
                            this.Customer = new CommonMstData();
                        if (this.Customer != null)
                        {
                            // Credit and balance data come first, then the addresses. Both methods
                            // write Code and JbDescription from the same customer fields, so the
                            // second write leaves them unchanged.
                            AssigningValuesToCustomerFields();
                            this.SetPartyAddressAndRegistrationInfo();
                        }
                    }
                    else if (propertyName == "FuelStatus")
                    {
                        if (FuelStatus == null)
                            FuelStatus = new CommonMstData();
                    }
                    else if (propertyName == "ServiceExecutive")
                    {
                        // The main service executive only gets the null replacement. The option
                        // check applies to ServiceExecutive1 through ServiceExecutive5.
                        if (this.ServiceExecutive == null)
                            this.ServiceExecutive = new CommonMstData();
                    }
                    else if (propertyName == "ServiceExecutive1")
                    {
                        if (this.ServiceExecutive1 == null)
                            this.ServiceExecutive1 = new CommonMstData();
                        if (this.ServiceExecutive1 != null)
                        {
                            // LoginUserOptions is read at the moment of the change, so turning the
                            // option on later does not replay earlier executive selections.
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                this.UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(this.ServiceExecutive1);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive2")
                    {
                        if (this.ServiceExecutive2 == null)
                            this.ServiceExecutive2 = new CommonMstData();
                        if (this.ServiceExecutive2 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                this.UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(this.ServiceExecutive2);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive3")
                    {
                        if (this.ServiceExecutive3 == null)
                            this.ServiceExecutive3 = new CommonMstData();
                        if (this.ServiceExecutive3 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                this.UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(this.ServiceExecutive3);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive4")
                    {
                        if (this.ServiceExecutive4 == null)
                            this.ServiceExecutive4 = new CommonMstData();

                        if (this.ServiceExecutive4 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                this.UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(this.ServiceExecutive4);
                            }
                        }
                    }
                    else if (propertyName == "ServiceExecutive5")
                    {
                        if (this.ServiceExecutive5 == null)
                            this.ServiceExecutive5 = new CommonMstData();
                        if (this.ServiceExecutive5 != null)
                        {
                            if (LoginUserOptions.CategoryWiseServiceExecutiveRevenueManagement)
                            {
                                this.UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(this.ServiceExecutive5);
                            }
                        }
                    }
                    else if (propertyName == "Vehicle")
                    {
                        // Selecting a vehicle copies its stored details into this header,
                        // including its customer, so one vehicle change also runs the full
                        // customer fill.
                        if (this.Vehicle == null)
                            this.Vehicle = new CommonMstData();
                        if (this.Vehicle != null)
                        {
                            AssigningValuesToVehicleFields();
                        }
                    }
                    else if (propertyName == "VehicleType")
                    {
                        // VehicleType, Manufacturer and Model are also assigned by the vehicle
                        // fill. If the vehicle record holds a null for one of them, it becomes an
                        // empty selection here.
                        if (this.VehicleType == null)
                            this.VehicleType = new CommonMstData();
                    }
                    else if (propertyName == "Manufacturer")
                    {
                        if (this.Manufacturer == null)
                            this.Manufacturer = new CommonMstData();
                    }
                    else if (propertyName == "Model")
                    {
                        if (this.Model == null)
                            this.Model = new CommonMstData();
                    }
                    else if (propertyName == "ServiceType")
                    {
                        // ServiceType and FuelStatus only get the null-to-empty replacement; no
                        // other field is derived from them.
                        if (this.ServiceType == null)
                            this.ServiceType = new CommonMstData();
                    }
                    else if (propertyName == "Date")
                    {
                        if (this.date == null)
                            this.Date = DateTime.Now;
                    }
                    else if (propertyName.Equals("DaysForNextService"))
                    {
                        // The new date is computed from Date as it stands when the day count
                        // changes; changing Date afterwards does not move NextServiceDate. With
                        // daysForNextService at 75, NextServiceDate becomes Date plus 75 days,
                        // with the time of day kept.
                        this.NextServiceDate = date.AddDays(daysForNextService);
                    }
                    // This is a separate if, not part of the chain above, so it is checked for
                    // every name; only the two kilometre properties pass it.
                    if (propertyName.Equals("NextServiceKms") || propertyName.Equals("AvgKmsPerDay"))
                    {
                        // Convert.ToInt32 rounds the decimal to the nearest integer, and ties go
                        // to the even value. For example, 40.4 gives 40, 40.5 gives 40, 41.5 gives
                        // 42, and anything below 0.5 gives 0.
                        int f = Convert.ToInt32(this.avgKmsPerDay);
                        // A zero or negative rounded average skips the update. This avoids
                        // dividing by zero and leaves DaysForNextService and NextServiceDate at
                        // their previous values.
                        if (f > 0)
                        {
                            // Integer division drops the remainder: 3000 km at 40 per day gives 75
                            // days, and at 45 per day gives 66 days. Assigning through the
                            // property re-enters FirePropertyChanged, whose DaysForNextService
                            // branch then sets NextServiceDate.
                            this.DaysForNextService = this.nextServiceKms / f;
                        }
                    }   
                }
            }
        }
        #region Update Operational-Login User Options
        void UpdateCategoryWiseServiceExecutiveRevenueManagementByAdditionalServiceExecutiveChange(CommonMstData cmd)
        {
            int sampleCode = cmd.GroupId;
        }
        #endregion
        #region Assigning Values
        /// <summary>
        /// Looks up the full vehicle record by the selected vehicle's Id, passed as text, and
        /// copies it field by field through the setters. When the lookup returns null, nothing is
        /// copied, so every vehicle, insurance and nominee field keeps the values from the previous
        /// vehicle.
        /// </summary>
        void AssigningValuesToVehicleFields()
        {
            // A new ListHelper is created for this lookup, while the two group-name lookups below
            // use the lh field.
            VehicleData vd = new ListHelper().GetVehicleAndCRMInfoPropertiesBasedOnVehicleId(this.Vehicle.Id.ToString());
            if (vd != null)
            {
                // If the record's VehicleType, Model or Manufacturer is null, the setter's cascade
                // replaces it with an empty CommonMstData while a handler is attached.
                this.VehicleType = vd.VehicleType;
                this.EngNo = vd.EngNo;
                this.ChassisNo = vd.ChassisNo;
                // Group names are looked up by parent Id: the vehicle's from Vehicle.ParentId and
                // the customer's from vd.Customer.ParentId. The result's Name is read directly and
                // vd.Customer is dereferenced, so both lookups and the record's customer must be
                // present.
                this.VehicleGroup = lh.GetMasterDataFromDataBaseUsingMstId(this.Vehicle.ParentId.ToString()).Name;
                this.CustomerGroup = lh.GetMasterDataFromDataBaseUsingMstId(vd.Customer.ParentId.ToString()).Name;
                this.Model = vd.Model;
                this.Manufacturer = vd.Manufacturer;
                // Assigning Customer here starts the customer fill. Party address, balance and
                // credit fields are therefore replaced with those of the vehicle's customer before
                // the remaining vehicle fields are copied.
                this.Customer = vd.Customer;
                this.SubName = vd.SubName;
                // These text fields are copied as stored with no default applied, so a record
                // lacking a value overwrites the previous vehicle's value with whatever the record
                // holds.
                this.YearOfManufacture = vd.YearOfManufacture;
                this.DateOfRegistration = vd.DateOfRegistration;
                this.LocationOfRTA = vd.LocationOfRTA;
                // Only the colour's name is copied into the Colour text, and vd.Color must not be
                // null; the Color selection property is left as it was.
                this.Colour = vd.Color.Name;
                this.VehicleKey = vd.VehicleKey;
                this.Hypothecation = vd.Hypothecation;
                this.CubicCapacity = vd.CubicCapacity;
                this.FuelUsed = vd.FuelUsed;
                // The insurance and nominee blocks copy each value straight from the record, so a
                // vehicle without insurance data replaces the previous vehicle's insurance fields
                // with the record's values.
                this.InsuranceDueDate = vd.InsuranceDueDate;
                this.InsuranceType = vd.InsuranceType;
                this.InsuranceCompany = vd.InsuranceCompany;
                this.InsurancePolicyNo = vd.InsurancePolicyNo;
                this.InsuranceValue = vd.InsuranceValue;
                this.InsurancePremium = vd.InsurancePremium;
                this.InsuranceInfo1 = vd.InsuranceInfo1;
                this.InsuranceInfo2 = vd.InsuranceInfo2;
                this.NomineeName = vd.NomineeName;
                this.NomineeAge = vd.NomineeAge;
                this.NomineeRelation = vd.NomineeRelation;
            }
        }
        /// <summary>
        /// Pulls the balance and credit terms for the current customer. It reads both this.Customer
        /// and the customer field, which are the same object, so it must run after the customer has
        /// been assigned.
        /// </summary>
        void AssigningValuesToCustomerFields()
        {
            // The balance goes to Balance, not PartyBalance; PartyBalance changes only when
            // assigned directly.
            this.Balance = new MasterPropertiesHelper().GetAccountBalanceData(this.Customer.Id);
            this.Code = customer.Code;
            this.JbDescription = customer.Description;
            // A second helper instance is created for the preferences lookup; the two calls share
            // nothing.
            AccountPreferencesData apd = new MasterPropertiesHelper().GetMstAccountPreferencesDataByGivenId(this.Customer.Id);
            // With no preferences record, the three credit fields are left untouched. They keep
            // the previous customer's limit and days rather than resetting to zero.
            if (apd != null)
            {
                this.PartyCreditLimit = apd.CreditLimit;
                this.PartyLeadDays = apd.LeadDays;
                // The record's DueDays feeds PartyCreditDays, and its LeadDays feeds
                // PartyLeadDays.
                this.PartyCreditDays = apd.DueDays;
            }
        }
        /// <summary>
        /// Copies the customer's main address, delivery address and registration numbers into the
        /// Party* properties, using three separate lookups by Customer.Id. Each block is skipped on
        /// its own when its lookup returns null. A customer with no delivery address record, for
        /// example, leaves the previous PartySec* values in place.
        /// </summary>
        void SetPartyAddressAndRegistrationInfo()
        {
            // Each of the three lookups in this method uses a new MasterPropertiesHelper.
            AccountAddressData ead = new MasterPropertiesHelper().GetMstAddressDataByGivenId(this.Customer.Id);
            if (ead != null)
            {
                // Several values land in two properties: Address1 goes to Address and
                // PartyAddress1, OfficeNo to PhoneNo and PartyOfficeNo, Email to Email and
                // PartyEmail, and MobileNo to MobileNo and PartyMobileNo. Keep both targets in
                // step when changing either mapping.
                this.Address = ead.Address1;
                this.PhoneNo = ead.OfficeNo;
                this.Email = ead.Email;
                // Code and JbDescription are written here only inside the address check. They are
                // still set for a customer with no address record, because
                // AssigningValuesToCustomerFields writes them too.
                this.Code = customer.Code;
                this.JbDescription = customer.Description;
                this.MobileNo = ead.MobileNo;
                // PartyGroup comes from customer.Group.Name, so the customer's Group must be set;
                // the plain Group property is not touched.
                this.PartyGroup = customer.Group.Name;
                // Description receives the same text as JbDescription.
                this.Description = customer.Description;
                this.PartyName = customer.Name;
                this.PartyAddress1 = ead.Address1;
                this.PartyAddress2 = ead.Address2;
                this.PartyAddress3 = ead.Address3;
                this.PartyCity = ead.City;
                this.PartyState = ead.State;
                this.PartyCountry = ead.Country;
                this.PartyMobileNo = ead.MobileNo;
                this.PartyAltMobileNo = ead.AltMobileNo;
                this.PartyPIN = ead.PIN;
                this.PartyOfficeNo = ead.OfficeNo;
                this.PartyResidenceNo = ead.ResidenceNo;
                this.PartyContactPerson = ead.ContactPerson;
                this.PartyEmail = ead.Email;
                this.PartyAltEmail = ead.AltEmail;
            }
            // The delivery address fills the PartySec* set, mapping the fields one to one like the
            // main address block.
            AccountAddressData dad = new MasterPropertiesHelper().GetMstDeliveryAddressDataByGivenId(this.Customer.Id);
            if (dad != null)
            {
                this.PartySecAddress1 = dad.Address1;
                this.PartySecAddress2 = dad.Address2;
                this.PartySecAddress3 = dad.Address3;
                this.PartySecCity = dad.City;
                this.PartySecState = dad.State;
                this.PartySecCountry = dad.Country;
                this.PartySecMobileNo = dad.MobileNo;
                this.PartySecAltMobileNo = dad.AltMobileNo;
                this.PartySecPIN = dad.PIN;
                this.PartySecOfficeNo = dad.OfficeNo;
                this.PartySecResidenceNo = dad.ResidenceNo;
                this.PartySecContactPerson = dad.ContactPerson;
                this.PartySecEmail = dad.Email;
                this.PartySecAltEmail = dad.AltEmail;
            }
            // Registration numbers fill the Party* tax and licence fields; the branch uses the
            // same record type for its own copies.
            AccountRegistrationInfoData rid = new MasterPropertiesHelper().GetMstRegistrationInfoDataByGivenId(this.Customer.Id);
            if (rid != null)
            {
                this.PartyPAN = rid.PAN;
                this.PartyTIN = rid.TIN;
                this.PartyGST = rid.GST;
                this.PartyCST = rid.CST;
                this.PartyLicenceNo = rid.LicenceNo;
                this.PartyCENo = rid.CENo;
                this.PartyCEDivision = rid.CEDivision;
            }
        }
        /// <summary>
        /// Copies fourteen address values into the Branch* properties. The argument is read without
        /// a null check, so the caller must supply a record.
        /// </summary>
        void SetBranchAddressData(AccountAddressData addressData)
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
        /// Copies the seven registration values; a null argument throws before any of them is set.
        /// </summary>
        void SetBranchRegistrationInfoData(AccountRegistrationInfoData registrationInfoData)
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
        /// Copies the three numbered sets of account number, bank name and branch details, in that
        /// order; each assignment raises its own change event.
        /// </summary>
        void SetBranchBankInfoData(AccountBankInfoData bankInfoData)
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
        #endregion
        #region Jobcard
        //Jobcard
        public long JobcardTransId { get { return jobcardTransId; } set { jobcardTransId = value; FirePropertyChanged("JobcardTransId"); } }
        /// <summary>
        /// Shared helper for the group-name lookups in AssigningValuesToVehicleFields. It is
        /// created by the field initializer, so it exists before the constructor body runs.
        /// </summary>
        ListHelper lh = new ListHelper();
        /// <summary>
        /// Selection properties start as empty CommonMstData objects rather than null, so bindings
        /// and the lookups keyed by Id can read them before anything is chosen.
        /// </summary>
        CommonMstData reason = new CommonMstData();
        bool inclusive = false;
        /// <summary>
        /// Defaults to the moment of construction with the time of day included; the DateAs*
        /// strings drop the time.
        /// </summary>
        DateTime date = DateTime.Now;
        CommonMstData branch = new CommonMstData();
        /// <summary>
        /// Text fields start as empty strings, not null, so formatting and printing code can use
        /// them without checks until a lookup assigns something else.
        /// </summary>
        string branchAddress1 = string.Empty;
        string branchAddress2 = string.Empty;
        string branchAddress3 = string.Empty;
        string branchCity = string.Empty;
        string branchState = string.Empty;
        string branchCountry = string.Empty;
        string branchPIN = string.Empty;
        string branchMobileNo = string.Empty;
        string branchAltMobileNo = string.Empty;
        string branchOfficeNo = string.Empty;
        string branchResidenceNo = string.Empty;
        string branchContactPerson = string.Empty;
        string branchEmail = string.Empty;
        string branchAltEmail = string.Empty;
        string branchPAN = string.Empty;
        string branchTIN = string.Empty;
        string branchGST = string.Empty;
        string branchCST = string.Empty;
        string branchLicenceNo = string.Empty;
        string branchCENo = string.Empty;
        string branchCEDivision = string.Empty;
        string branchAccountNo1 = string.Empty;
        string branchBankName1 = string.Empty;
        string branchDetails1 = string.Empty;
        string branchAccountNo2 = string.Empty;
        string branchBankName2 = string.Empty;
        string branchDetails2 = string.Empty;
        string branchAccountNo3 = string.Empty;
        string branchBankName3 = string.Empty;
        string branchDetails3 = string.Empty;
        CommonMstData voucherType = new CommonMstData();
        CommonMstData executive = new CommonMstData();
        CommonMstData serviceExecutive = new CommonMstData();
        CommonMstData serviceExecutive1 = new CommonMstData();
        CommonMstData serviceExecutive2 = new CommonMstData();
        CommonMstData serviceExecutive3 = new CommonMstData();
        CommonMstData serviceExecutive4 = new CommonMstData();
        CommonMstData serviceExecutive5 = new CommonMstData();
        string refBillNo = string.Empty;
        string lastVNo = string.Empty;
        CommonMstData vehicleType = new CommonMstData();
        string jobcardNo = string.Empty;
        CommonMstData vehicle = new CommonMstData();
        string regNo = string.Empty;
        CommonMstData manufacturer = new CommonMstData();
        string insurancePolicyNo = string.Empty;
        string insuranceType = string.Empty;
        string insuranceCompany = string.Empty;
        string insuranceInfo1 = string.Empty;
        string insuranceInfo2 = string.Empty;
        CommonMstData model = new CommonMstData();
        string engNo = string.Empty;
        string chassisNo = string.Empty;
        /// <summary>
        /// These four kilometre fields drive the next-service calculation. NextServiceKms divided
        /// by the rounded AvgKmsPerDay gives DaysForNextService, and that gives NextServiceDate;
        /// currentKms is not part of it.
        /// </summary>
        int nextServiceKms = 0;
        decimal currentKms =0;
        decimal avgKmsPerDay = 0;
        int daysForNextService = 0;
        CommonMstData serviceType = new CommonMstData();
        string couponNo = string.Empty;
        string mileage = string.Empty;
        CommonMstData fuelStatus = new CommonMstData();
        string remarks = string.Empty;
        CommonMstData customer = new CommonMstData();
        string partyName = string.Empty;
        string partyAddress1 = string.Empty;
        string partyAddress2 = string.Empty;
        string partyAddress3 = string.Empty;
        string partyCity = string.Empty;
        string partyState = string.Empty;
        string partyCountry = string.Empty;
        string partyPIN = string.Empty;
        string partyMobileNo = string.Empty;
        string partyAltMobileNo = string.Empty;
        string partyOfficeNo = string.Empty;
        string partyResidenceNo = string.Empty;
        string partyContactPerson = string.Empty;
        string partyEmail = string.Empty;
        string partyAltEmail = string.Empty;
        string partySecAddress1 = string.Empty;
        string partySecAddress2 = string.Empty;
        string partySecAddress3 = string.Empty;
        string partySecCity = string.Empty;
        string partySecState = string.Empty;
        string partySecCountry = string.Empty;
        string partySecPIN = string.Empty;
        string partySecMobileNo = string.Empty;
        string partySecAltMobileNo = string.Empty;
        string partySecOfficeNo = string.Empty;
        string partySecResidenceNo = string.Empty;
        string partySecContactPerson = string.Empty;
        string partySecEmail = string.Empty;
        string partySecAltEmail = string.Empty;
        string partyPAN = string.Empty;
        string partyTIN = string.Empty;
        string partyGST = string.Empty;
        string partyCST = string.Empty;
        string partyLicenceNo = string.Empty;
        string partyCENo = string.Empty;
        string partyCEDivision = string.Empty;
        string partyGroup = string.Empty;
        decimal balance = 0;
        string mobileNo = string.Empty;
        string code = string.Empty;
        string jbDescription = string.Empty;
        string address = string.Empty;
        string phoneNo = string.Empty;
        string email = string.Empty;
        DateTime deliveryDate = DateTime.Now;
        string delDate = string.Empty;
        string deliveryTime = string.Empty;
        string claimVno = string.Empty;
        string barcode = string.Empty;
        int appointments = 0;
        int todayCount = 0;
        int appointmentCancel=0;
        long baseTransId=0;
        CommonMstData currency = new CommonMstData();
        /// <summary>
        /// Starts at LoginUserSession._defaultDate, which NextServiceDateForPrinting treats as no
        /// date and prints as empty.
        /// </summary>
        DateTime nextServiceDate = LoginUserSession._defaultDate;
        decimal advance = 0;
        /// <summary>
        /// Also starts at that default, but InsuranceDueDateAsyyyyMMdd formats it without checking
        /// for it.
        /// </summary>
        DateTime insuranceDueDate = LoginUserSession._defaultDate;
        string group=string.Empty;
        string description=string.Empty;
        decimal partyCreditLimit = 0;
        int partyCreditDays = 0;
        int partyLeadDays = 0;
        decimal partyBalance = 0;
        string broker = string.Empty;
        string wayBill = string.Empty;
        string driver = string.Empty;
        CommonMstData documentStructure = new CommonMstData();
        CommonMstData cashAccount = new CommonMstData();
        string transactedUser = string.Empty;
        int manualVoucher=0;
        decimal payment=0;
        string vehicleGroup = string.Empty;
        string customerGroup = string.Empty;
        int veh=0;
        int vehForConfiguration = 0;

        /// <summary>
        /// Formats refBillDate, declared further down. No event is raised under this name, so a
        /// binding to it does not refresh when RefBillDate changes.
        /// </summary>
        public string RefBillDateAsString { get { return refBillDate.ToString("yyyy-MM-dd"); } }
        public int PartyCreditDays { get { return partyCreditDays; } set { partyCreditDays = value; FirePropertyChanged("PartyCreditDays"); } }
        public int PartyLeadDays { get { return partyLeadDays; } set { partyLeadDays = value; FirePropertyChanged("PartyLeadDays"); } }
        public string Group { get { return group; } set { group = value; FirePropertyChanged("Group"); } }
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        /// <summary>
        /// Not filled by any lookup in this class; the customer fill writes Balance instead.
        /// </summary>
        public decimal PartyBalance { get { return partyBalance; } set { partyBalance = value; FirePropertyChanged("PartyBalance"); } }
        public decimal PartyCreditLimit { get { return partyCreditLimit; } set { partyCreditLimit = value; FirePropertyChanged("PartyCreditLimit"); } }
        public decimal Advance { get { return advance; } set { advance = value; FirePropertyChanged("Advance"); } }
        /// <summary>
        /// Either set directly or derived when DaysForNextService changes. Setting it by hand does
        /// not update DaysForNextService.
        /// </summary>
        public DateTime NextServiceDate { get { return nextServiceDate; } set { nextServiceDate = value; FirePropertyChanged("NextServiceDate"); } }
        /// <summary>
        /// Like the other formatted-date properties here, this is computed on read and has no
        /// change event of its own.
        /// </summary>
        public string NextServiceDateAsyyyyMMdd { get { return nextServiceDate.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Returns an empty string while the date still equals the session default. A header with
        /// no computed next service therefore prints a blank instead of the placeholder date.
        /// </summary>
        public string NextServiceDateForPrinting { get { if (nextServiceDate == LoginUserSession._defaultDate) return string.Empty; else return nextServiceDate.ToString("yyyy-MM-dd"); } }
        public string NextServiceDateAsddMMyyyy { get { return nextServiceDate.ToString("dd-MM-yyyy"); } }
        public CommonMstData Currency { get { return currency; } set { currency = value; FirePropertyChanged("Currency"); } }
        public long BaseTransId { get { return baseTransId; } set { baseTransId = value; FirePropertyChanged("BaseTransId"); } }
        public int AppointmentCancel { get { return appointmentCancel; } set { appointmentCancel = value; FirePropertyChanged("AppointmentCancel"); } }
        public CommonMstData StorageBin { get { return storageBin; } set { storageBin = value; FirePropertyChanged("StorageBin"); } }
        /// <summary>
        /// Unlike its neighbours, this setter raises no change event.
        /// </summary>
        public int TodayCount { get { return todayCount; } set { todayCount = value; } }
        public int Appointments { get { return appointments; } set { appointments = value; FirePropertyChanged("Appointments"); } }
        /// <summary>
        /// These three auto-properties raise no change event, so views bound to them do not refresh
        /// when they are assigned.
        /// </summary>
        public string VoucherSeries { get; set; }
        public int VoucherNo { get; set; }
        public string VoucherSeriesNo { get; set; }
        public bool Inclusive { get { return inclusive; } set { inclusive = value; FirePropertyChanged("Inclusive"); } }
        public CommonMstData Reason { get { return reason; } set { reason = value; FirePropertyChanged("Reason"); } }

        public string LastVNo { get { return lastVNo; } set { lastVNo = value; FirePropertyChanged("LastVNo"); } }
        public string ClaimVNo { get { return claimVno; } set { claimVno = value; FirePropertyChanged("ClaimVNo"); } }
        /// <summary>
        /// Changing the document date raises Date only. NextServiceDate keeps the value computed
        /// from the earlier date until DaysForNextService is set again.
        /// </summary>
        public DateTime Date { get { return date; } set { date = value; FirePropertyChanged("Date"); } }
        public DateTime InsuranceDueDate { get { return insuranceDueDate; } set { insuranceDueDate = value; FirePropertyChanged("InsuranceDueDate"); } }
        #region Properties
        /// <summary>
        /// The '-' in these format strings is copied literally, so the output keeps that shape
        /// whatever the culture's date separator is.
        /// </summary>
        public string InsuranceDueDateAsyyyyMMdd { get { return insuranceDueDate.ToString("yyyy-MM-dd"); } }
        public string DateAsyyyyMMdd { get { return date.ToString("yyyy-MM-dd"); } }
        public string DateAsddMMyyyy { get { return date.ToString("dd-MM-yyyy"); } }
        public string DateAsMMddyyyy { get { return date.ToString("MM-dd-yyyy"); } }
        /// <summary>
        /// Returns the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString { get { return date.ToString("yyyy-MM-dd"); } }
        /// <summary>
        /// Assigning a branch stores it and then, through FirePropertyChanged, refreshes every
        /// Branch* field below.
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
        /// This and the following Branch* address properties are normally written by
        /// SetBranchAddressData after a branch change. A manual edit lasts only until the next
        /// branch assignment.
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
        /// <summary>
        /// The tax and licence properties from here to BranchCEDivision are filled by
        /// SetBranchRegistrationInfoData.
        /// </summary>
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
        /// <summary>
        /// The bank properties come in three numbered sets of account number, bank name and
        /// details, all filled by SetBranchBankInfoData.
        /// </summary>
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
        /// VoucherType, Executive and ServiceExecutive only get the null-to-empty replacement in
        /// FirePropertyChanged.
        /// </summary>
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
        public CommonMstData ServiceExecutive
        {
            get { return serviceExecutive; }
            set
            {
                serviceExecutive = value;
                FirePropertyChanged("ServiceExecutive");
            }
        }
        /// <summary>
        /// ServiceExecutive1 through ServiceExecutive5 share one reaction. A null is replaced with
        /// an empty selection, and when CategoryWiseServiceExecutiveRevenueManagement is on, the
        /// assigned executive is passed to the revenue update.
        /// </summary>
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
        /// Plain text with no change event; nothing in this class derives it or copies it into
        /// another field.
        /// </summary>
        string pdate = string.Empty;
        public string Pdate { get { return pdate; } set { pdate = value; } }

        DateTime refBillDate = DateTime.Now;
        /// <summary>
        /// Raises RefBillDate only; RefBillDateAsString is recomputed on each read.
        /// </summary>
        public DateTime RefBillDate
        {
            get { return refBillDate; }
            set
            {
                refBillDate = value;
                FirePropertyChanged("RefBillDate");
            }
        }
        string refBillDates = string.Empty;
        #region Not Using
        public string RefBillDates
        {
            get { return refBillDates; }
            set
            {
                refBillDates = value;
                FirePropertyChanged("RefBillDates");
            }
        }
        #endregion
        /// <summary>
        /// A null assigned while a handler is attached becomes an empty string.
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
        /// Assigning a vehicle runs AssigningValuesToVehicleFields, which also replaces the
        /// customer. Assign the vehicle before any manual customer choice that should survive.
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
        public string InsurancePolicyNo
        {
            get { return insurancePolicyNo; }
            set
            {
                insurancePolicyNo = value;
                FirePropertyChanged("InsurancePolicyNo");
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
        public string InsuranceCompany
        {
            get { return insuranceCompany; }
            set
            {
                insuranceCompany = value;
                FirePropertyChanged("InsuranceCompany");
            }
        }
        public CommonMstData Model
        {
            get { return model; }
            set
            {
                model = value;
                FirePropertyChanged("Model");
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
        /// <summary>
        /// Not filled by the vehicle fill; it changes only when assigned directly.
        /// </summary>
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
        /// <summary>
        /// Free text that takes no part in the kilometre calculation.
        /// </summary>
        public string Mileage
        {
            get { return mileage; }
            set
            {
                mileage = value;
                FirePropertyChanged("Mileage");
            }
        }
        /// <summary>
        /// A null becomes an empty selection while a handler is attached; no other field depends on
        /// it.
        /// </summary>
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
        /// Assigning a customer starts both customer fills. It is also assigned indirectly whenever
        /// a vehicle is selected.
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
        /// PartyName and the Party* address fields below are refreshed by
        /// SetPartyAddressAndRegistrationInfo only when the customer has a main address record.
        /// PartyName itself is written inside that same check.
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
        /// The PartySec* properties hold the customer's delivery address and are overwritten only
        /// when a delivery address record exists.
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
        /// Party tax and licence numbers, each overwritten on a customer change only when a
        /// registration record exists.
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
        /// <summary>
        /// Set from the customer's group name during the address fill.
        /// </summary>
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
        /// Receives the selected customer's account balance from GetAccountBalanceData during the
        /// customer fill.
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
        /// Holds only the first main-address line, the same text as PartyAddress1.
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
        /// <summary>
        /// Written by both customer fills from the customer's Code.
        /// </summary>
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
        /// PendingType and PendingId raise no change events and take part in no derived update.
        /// </summary>
        public int PendingType { get { return pendingType; } set { pendingType = value; } }
        public long PendingId { get { return pendingId; } set { pendingId = value; } }
        /// <summary>
        /// Notifies but feeds no calculation here; only NextServiceKms and AvgKmsPerDay trigger the
        /// day count.
        /// </summary>
        public decimal CurrentKms { get { return currentKms; } set { currentKms = value; FirePropertyChanged("CurrentKms"); } }
        /// <summary>
        /// Setting this recalculates DaysForNextService when the rounded value is above zero. For
        /// example, NextServiceKms 1500 with AvgKmsPerDay 29.6 rounds to 30, giving 50 days.
        /// </summary>
        public decimal AvgKmsPerDay { get { return avgKmsPerDay; } set { avgKmsPerDay = value; FirePropertyChanged("AvgKmsPerDay"); } }
        
        /// <summary>
        /// Setting this moves NextServiceDate to Date plus this many days. The kilometre
        /// calculation also writes it, overwriting any manual value whenever either kilometre input
        /// changes to a usable value.
        /// </summary>
        public int DaysForNextService { get { return daysForNextService; } set { daysForNextService = value; FirePropertyChanged("DaysForNextService"); } }
        /// <summary>
        /// The distance to the next service; dividing it by the rounded daily average gives the day
        /// count.
        /// </summary>
        public int NextServiceKms { get { return nextServiceKms; } set { nextServiceKms = value; FirePropertyChanged("NextServiceKms"); } }
        
        /// <summary>
        /// DelDate is free text independent of DeliveryDate; neither updates the other.
        /// </summary>
        public string DelDate { get { return delDate; } set { delDate = value; FirePropertyChanged("DelDate"); } }
        public string AppointmentTime { get { return appointmentTime; } set { appointmentTime = value; FirePropertyChanged("AppointmentTime"); } }
        public string AppointmentDate { get { return appointmentDate; } set { appointmentDate = value; FirePropertyChanged("AppointmentDate"); } }
        /// <summary>
        /// Starts at construction time; its two formatted strings below are read-only and raise no
        /// events.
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
        public string DeliveryDateAsyyyyMMdd { get { return deliveryDate.ToString("yyyy-MM-dd"); } }
        public string DeliveryDateAsddMMyyyy { get { return deliveryDate.ToString("dd-MM-yyyy"); } }
        /// <summary>
        /// Kept as free text; it does not change the time part of DeliveryDate.
        /// </summary>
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
        /// Backing fields for the pending and appointment properties above; C# allows declaring
        /// them after their use.
        /// </summary>
        string appointmentDate = string.Empty;
        string appointmentTime = string.Empty;
        int pendingType = 0;
        long pendingId = 0;
        private bool select=false;

        /// <summary>
        /// Notifies like the other properties but triggers no derived update.
        /// </summary>
        public bool Select
        {
            get { return select; }
            set { select = value; FirePropertyChanged("Select"); }
        }
        #endregion
        #region Vehicle Properties
        /// <summary>
        /// Most of these vehicle fields are filled by AssigningValuesToVehicleFields. The
        /// exceptions are Color, RTARegisteredAt, the PUC and road tax dates, the wheel and tyre
        /// fields, EOChange, TOChange and the storage bin, which change only when assigned
        /// directly.
        /// </summary>
        string subName = string.Empty;
        string yearOfManufacture = string.Empty;
        /// <summary>
        /// Starts at construction time rather than the session default used by the insurance and
        /// next-service dates, so an unset registration date formats as the creation day.
        /// </summary>
        DateTime dateOfRegistration = DateTime.Now;
        string locationOfRTA = string.Empty;
        string vehicleKey = string.Empty;
        CommonMstData color = new CommonMstData();
        string rTARegisteredAt = string.Empty;
        string hypothecation = string.Empty;
        string cubicCapacity = string.Empty;
        string fuelUsed = string.Empty;
        DateTime pUCDueDate = DateTime.Now;
        DateTime roadTaxDueDate = DateTime.Now;
        string wheelAlignmentF = string.Empty;
        string wheelAlignmentB = string.Empty;
        string wheelBalancing = string.Empty;
        string tyreRotation = string.Empty;
        string eOChange = string.Empty;
        string tOChange = string.Empty;
        string nomineeName = string.Empty;
        int nomineeAge = 0;
        string nomineeRelation = string.Empty;
        decimal insuranceValue = 0;
        decimal insurancePremium = 0;
        string colour = string.Empty;
        /// <summary>
        /// Backs StorageBin, declared near the top; it gets no null replacement.
        /// </summary>
        CommonMstData storageBin = new CommonMstData();
        public string SubName { get { return subName; } set { subName = value; FirePropertyChanged("SubName"); } }
        public string YearOfManufacture { get { return yearOfManufacture; } set { yearOfManufacture = value; FirePropertyChanged("YearOfManufacture"); } }
        public DateTime DateOfRegistration { get { return dateOfRegistration; } set { dateOfRegistration = value; FirePropertyChanged("DateOfRegistration"); } }
        public string LocationOfRTA { get { return locationOfRTA; } set { locationOfRTA = value; FirePropertyChanged("LocationOfRTA"); } }
        public string VehicleKey { get { return vehicleKey; } set { vehicleKey = value; FirePropertyChanged("VehicleKey"); } }
        public CommonMstData Color { get { return color; } set { color = value; FirePropertyChanged("Color"); } }
        public string RTARegisteredAt { get { return rTARegisteredAt; } set { rTARegisteredAt = value; FirePropertyChanged("RTARegisteredAt"); } }
        public string Hypothecation { get { return hypothecation; } set { hypothecation = value; FirePropertyChanged("Hypothecation"); } }
        public string CubicCapacity { get { return cubicCapacity; } set { cubicCapacity = value; FirePropertyChanged("CubicCapacity"); } }
        public string FuelUsed { get { return fuelUsed; } set { fuelUsed = value; FirePropertyChanged("FuelUsed"); } }
        public DateTime PUCDueDate { get { return pUCDueDate; } set { pUCDueDate = value; FirePropertyChanged("PUCDueDate"); } }
        public DateTime RoadTaxDueDate { get { return roadTaxDueDate; } set { roadTaxDueDate = value; FirePropertyChanged("RoadTaxDueDate"); } }
        public string WheelAlignmentF { get { return wheelAlignmentF; } set { wheelAlignmentF = value; FirePropertyChanged("WheelAlignmentF"); } }
        public string WheelAlignmentB { get { return wheelAlignmentB; } set { wheelAlignmentB = value; FirePropertyChanged("WheelAlignmentB"); } }
        public string WheelBalancing { get { return wheelBalancing; } set { wheelBalancing = value; FirePropertyChanged("WheelBalancing"); } }
        public string TyreRotation { get { return tyreRotation; } set { tyreRotation = value; FirePropertyChanged("TyreRotation"); } }
        public string EOChange { get { return eOChange; } set { eOChange = value; FirePropertyChanged("EOChange"); } }
        public string TOChange { get { return tOChange; } set { tOChange = value; FirePropertyChanged("TOChange"); } }
        public string NomineeName { get { return nomineeName; } set { nomineeName = value; FirePropertyChanged("NomineeName"); } }
        public int NomineeAge { get { return nomineeAge; } set { nomineeAge = value; FirePropertyChanged("NomineeAge"); } }
        public string NomineeRelation { get { return nomineeRelation; } set { nomineeRelation = value; FirePropertyChanged("NomineeRelation"); } }
        /// <summary>
        /// Formats the registration date with the time dropped; no event is raised under this name.
        /// </summary>
        public string DateOfRegistrationAsyyyyMMdd { get { return dateOfRegistration.ToString("yyyy-MM-dd"); } }
        public decimal InsuranceValue { get { return insuranceValue; } set { insuranceValue = value; FirePropertyChanged("InsuranceValue"); } }
        public decimal InsurancePremium { get { return insurancePremium; } set { insurancePremium = value; FirePropertyChanged("InsurancePremium"); } }
        /// <summary>
        /// Text taken from the name of the vehicle record's colour. Color is the separate selection
        /// and is set only directly.
        /// </summary>
        public string Colour { get { return colour; } set { colour = value; FirePropertyChanged("Colour"); } }
        public int VehForConfiguration { get { return vehForConfiguration; } set { vehForConfiguration = value; FirePropertyChanged("VehForConfiguration"); } }
        public int Veh { get { return veh; } set { veh = value; FirePropertyChanged("Veh"); } }



        /// <summary>
        /// Both group names are looked up by parent Id during the vehicle fill and change only with
        /// a new vehicle or a direct assignment.
        /// </summary>
        public string VehicleGroup { get { return vehicleGroup; } set { vehicleGroup = value; FirePropertyChanged("VehicleGroup"); } }
        public string CustomerGroup { get { return customerGroup; } set { customerGroup = value; FirePropertyChanged("CustomerGroup"); } }

        #endregion
        #region Payments Properties
        /// <summary>
        /// These payment properties notify on change. Of them, only CashAccount and
        /// DocumentStructure have a reaction, the null-to-empty replacement.
        /// </summary>
        public decimal Payment { get { return payment; } set { payment = value; FirePropertyChanged("Payment"); } }
        public int ManualVoucher { get { return manualVoucher; } set { manualVoucher = value; FirePropertyChanged("ManualVoucher"); } }
        public string TransactedUser { get { return transactedUser; } set { transactedUser = value; FirePropertyChanged("TransactedUser"); } }
        public CommonMstData CashAccount { get { return cashAccount; } set { cashAccount = value; FirePropertyChanged("CashAccount"); } }
        public CommonMstData DocumentStructure { get { return documentStructure; } set { documentStructure = value; FirePropertyChanged("DocumentStructure"); } }
        public string Waybill { get { return wayBill; } set { wayBill = value; FirePropertyChanged("WayBill"); } }
        public string Broker { get { return broker; } set { broker = value; FirePropertyChanged("Broker"); } }
        public string Driver { get { return driver; } set { driver = value; FirePropertyChanged("Driver"); } }
        #endregion
        #endregion
    }
}
