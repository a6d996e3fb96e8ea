/*
 * Holds the header of one vehicle-finance agreement as bindable properties for a form. Settable
 * properties store a value and call FirePropertyChanged, which raises PropertyChanged first and
 * then reacts to the property name. It swaps a null party or master object for an empty one. It
 * recomputes Interest and TotalAmount from amountGiven, installments, interestRate and
 * totalOtherCost. Read-only properties either format the stored dates or read through the three
 * public detail objects (other costs, vehicle, insurance) at the moment they are read. Subscribers
 * are kept in a delegate field that is updated with a lock-free compare-and-swap loop.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Header of a vehicle-finance agreement. Setting InstallMents, InterestRate, AmountGiven or
    /// TotalOtherCost recalculates Interest and TotalAmount in FirePropertyChanged.
    /// </summary>
    public class AutoFinanceAgreementsHeaderData : INotifyPropertyChanged
    {
        #region OtherCharges

        /// <summary>
        /// The fee, vehicle and insurance properties below pass through to OtherCostsData,
        /// VehicleDetailsData and InsuranceDetailsData. They return 0, an empty string or a new
        /// object when the source is null, and raise no change events of their own.
        /// </summary>
        public decimal AgreementFee 
        {
            // The value is read from OtherCostsData on every get, so it follows later edits to
            // that object or its replacement, although a binding is not told to read again.
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.AgreementFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal HypothecationFee
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.HypothecationFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal TransferFee
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.TransferFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal BankFee
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.BankFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal StaffFee
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.StaffFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal InsuranceFee
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.InsuranceFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal InspectionFee
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.InspectionFee;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal HPCharges
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.HPCharges;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal TOCharges
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.TOCharges;
                }
                else
                {
                    return 0;
                }
            }
        }
        public decimal OtherCharges
        {
            get
            {
                if (OtherCostsData != null)
                {
                    return OtherCostsData.OtherCharges;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region Vehicle
        public string VehicleNo
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.VehicleNo;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// A new empty CommonMstData is returned on every read when no model is set, so two reads
        /// never give the same object.
        /// </summary>
        public CommonMstData Model
        {
            get
            {
                // Both checks are needed: a present VehicleDetailsData with a null Model also
                // falls through to a fresh empty object.
                if ((VehicleDetailsData != null) && (VehicleDetailsData.Model != null))
                {
                    return VehicleDetailsData.Model;
                }
                else
                {
                    return new CommonMstData();
                }
            }
        }
        public CommonMstData Color
        {
            get
            {
                if ((VehicleDetailsData != null) && (VehicleDetailsData.Color != null))
                {
                    return VehicleDetailsData.Color;
                }
                else
                {
                    return new CommonMstData();
                }
            }
        }
        /// <summary>
        /// The date is formatted as yyyy-MM-dd, for example 2-Mar-2021 becomes "2021-03-02".
        /// </summary>
        public string MfgDate
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.MfgDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string ChassisNo
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.ChassisNo;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public string EngNo
        {
            get
            {
                if (VehicleDetailsData != null)
                {
                    return VehicleDetailsData.EngNo;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region InsuranceDetails
        public string InsuranceCompany
        {
            get
            {
                if (InsuranceDetailsData != null)
                {
                    return InsuranceDetailsData.InsuranceCompany;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        public decimal InsurancePremium
        {
            get
            {
                if (InsuranceDetailsData != null)
                {
                    return InsuranceDetailsData.InsurancePremium;
                }
                else
                {
                    return 0;
                }
            }
        }
        public string InsuranceExpiryDate 
        {
            get
            {
                if (InsuranceDetailsData != null)
                {
                    return InsuranceDetailsData.InsuranceExpiryDate.ToString("yyyy-MM-dd");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Changing this only re-adds TotalAmount in FirePropertyChanged; Interest is left as it
        /// is.
        /// </summary>
        private decimal totalOtherCost = 0.00M;
        public decimal TotalOtherCost
        {
            get { return totalOtherCost; }
            set
            {
                totalOtherCost = value;
                // The name passed must match the string tested in FirePropertyChanged, or the
                // TotalAmount update will not run.
                FirePropertyChanged("TotalOtherCost");
            }
        }

        /// <summary>
        /// Stored and announced only; nothing else in this class reads it.
        /// </summary>
        private int manualVoucher = 0;

        public int ManualVoucher
        {
            get { return manualVoucher; }
            set
            {
                manualVoucher = value;
                FirePropertyChanged("ManualVoucher");
            }
        }

        /// <summary>
        /// Assigning null here is undone in FirePropertyChanged, which puts a new PartyMstData back
        /// after the null has been announced.
        /// </summary>
        private PartyMstData hypothecatedCompany = new PartyMstData();
        public PartyMstData HypothecatedCompany
        {
            get { return hypothecatedCompany; }
            set
            {
                hypothecatedCompany = value;
                FirePropertyChanged("HypothecatedCompany");
            }
        }
        private decimal penality=0;

        public decimal Penality
        {
            get { return penality; }
            set
            {
                penality = value;
                FirePropertyChanged("Penality");
            }
        }
        /// <summary>
        /// The three formats of Date: for 2-Mar-2021 they give "2021-03-02", "02-03-2021" and
        /// "03-02-2021".
        /// </summary>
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
        private decimal extraAmount = 0;
        public decimal ExtraAmount
        {
            get { return extraAmount; }
            set 
            {
                extraAmount = value;
                FirePropertyChanged("ExtraAmount");
            }
        }
        private decimal hirerReceivable = 0;
        public decimal HirerReceivable
        {
            get { return hirerReceivable; }
            set
            {
                hirerReceivable = value;
                FirePropertyChanged("HirerReceivable");
            }
        }
        /// <summary>
        /// Calling ToString on the empty string gives the same empty string, so this starts as "".
        /// </summary>
        private string lastVNo = string.Empty.ToString();
        public string LastVNo
        {
            get { return lastVNo; }
            set 
            {
                lastVNo = value;
                FirePropertyChanged("LastVNo");
            }
        }
        private PartyMstData cashAccount = new PartyMstData();
        public PartyMstData CashAccount
        {
            get { return cashAccount; }
            set 
            {
                cashAccount = value;
                FirePropertyChanged("CashAccount");
            }
        }
        /// <summary>
        /// ImagePath raises no change event, so a binding shows a new path only when it reads the
        /// value again.
        /// </summary>
        private string imagePath = string.Empty;
        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }
        /// <summary>
        /// Date, Installmentdate, FinanceDate, FinanceDueDate and FinalPaymentDate all start as the
        /// moment the object is created, not as a bare date.
        /// </summary>
        private DateTime date = DateTime.Now;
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
        /// Reads through the Date property, so it gives the same text as DateAsyyyyMMdd.
        /// </summary>
        public string DateAsString
        {
            get { return Date.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Formats the installment date the same way, for example 15-Jan-2022 becomes "2022-01-15".
        /// </summary>
        public string InstallmentDateAsyyyyMMdd
        {
            get { return installmentdate.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Kept apart from FinanceDate: setting either one does not update the other.
        /// </summary>
        private string strFinanceDate = string.Empty;

        public string StrFinanceDate
        {
            get { return strFinanceDate; }
            set
            {
                strFinanceDate = value;
                FirePropertyChanged("StrFinanceDate");
            }
        }

        private string currentFinanceDate = string.Empty;

        public string CurrentFinanceDate
        {
            get { return currentFinanceDate; }
            set
            {
                currentFinanceDate = value;
                FirePropertyChanged("CurrentFinanceDate");
            }
        }
        
        /// <summary>
        /// Like StrFinanceDate, this string is not derived from FinanceDueDate and must be set on
        /// its own.
        /// </summary>
        private string strFinanceDueDate = string.Empty;

        public string StrFinanceDueDate
        {
            get { return strFinanceDueDate; }
            set
            {
                strFinanceDueDate = value;
                FirePropertyChanged("StrFinanceDueDate");
            }
        }
        private PartyMstData paymentAccount = new PartyMstData();

        public PartyMstData PaymentAccount 
        {
            get { return paymentAccount; }
            set
            {
                paymentAccount = value;
                FirePropertyChanged("PaymentAccount");
            }
        }

        private PartyMstData hirerAccount = new PartyMstData();

        public PartyMstData HirerAccount
        {
            get { return hirerAccount; }
            set
            {
                hirerAccount = value;
                FirePropertyChanged("HirerAccount");
            }
        }
        /// <summary>
        /// Only InstallmentDateAsyyyyMMdd reads this field; it plays no part in the interest
        /// calculation.
        /// </summary>
        private DateTime installmentdate = DateTime.Now;
        public DateTime Installmentdate
        {
            get { return installmentdate; }
            set
            {
                installmentdate = value;
                FirePropertyChanged("Installmentdate");
            }
        }
        
        private PartyMstData branch = new PartyMstData();
        public PartyMstData Branch
        {
            get { return branch; }
            set 
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }
        /// <summary>
        /// A null assigned to Executive is replaced by an empty CommonMstData in
        /// FirePropertyChanged.
        /// </summary>
        private CommonMstData executive = new CommonMstData();
        public CommonMstData Executive
        {
            get { return executive;  }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }
        private string agreementNo = string.Empty;
        public string AgreementNo
        {
            get { return agreementNo; }
            set
            {
                agreementNo = value;
                FirePropertyChanged("AgreementNo");
            }
        }

        private long againestTransId = 0;
        public long AgainestTransId
        {
            get { return againestTransId; }
            set
            {
                againestTransId = value;
                FirePropertyChanged("AgainestTransId");
            }
        }

        /// <summary>
        /// Agent, Member, FinanceType, InterestAccount and FinanceAccount have no null branch in
        /// FirePropertyChanged, so a null assigned to any of them stays null.
        /// </summary>
        private CommonMstData agent = new CommonMstData();
        public CommonMstData Agent
        {
            get { return agent; }
            set
            {
                agent = value;
                FirePropertyChanged("Agent");
            }
        }
        private PartyMstData interestAccount = new PartyMstData();
        public PartyMstData InterestAccount
        {
            get { return interestAccount; }
            set
            {
                interestAccount = value;
                FirePropertyChanged("InterestAccount");
            }
        }
        private CommonMstData member = new CommonMstData();
        public CommonMstData Member
        {
            get { return member; }
            set
            {
                member = value;
                FirePropertyChanged("Member");
            }
        }

        private CommonMstData financeType = new CommonMstData();
        public CommonMstData FinanceType
        {
            get { return financeType; }
            set
            {
                financeType = value;
                FirePropertyChanged("FinanceType");
            }
        }

        private CommonMstData hirerName = new CommonMstData(); 
        public CommonMstData HirerName
        {
            get { return hirerName; }
            set
            {
                hirerName = value;
                FirePropertyChanged("HirerName");
            }
        }

        private int age=0;
        public int Age
        {
            get { return age; }
            set
            {
                age = value;
                FirePropertyChanged("Age");
            }
        }
        private string fatherName=string.Empty;
        public string FatherName
        {
            get { return fatherName; }
            set 
            {
                fatherName = value;
                FirePropertyChanged("FatherName");
            }
        }
        private string firmName = string.Empty;
        public string FirmName
        {
            get { return firmName; }
            set
            {
                firmName = value;
                FirePropertyChanged("FirmName");
            }
        }
        private string address1 = string.Empty;
        public string Address1
        {
            get { return address1; }
            set
            {
                address1 = value;
                FirePropertyChanged("Address1");
            }
        }
        private string address2 = string.Empty;
        public string Address2
        {
            get { return address2; }
            set
            {
                address2 = value;
                FirePropertyChanged("Address2");
            }
        }
        private string address3 = string.Empty;
        public string Address3
        {
            get { return address3; }
            set
            {
                address3 = value;
                FirePropertyChanged("Address3");
            }
        }
        private string city = string.Empty;
        public string City
        {
            get { return city; }
            set 
            {
                city = value;
                FirePropertyChanged("City");
            }
        }
        private string pin = string.Empty;
        public string PIN
        {
            get { return pin; }
            set
            {
                pin = value;
                FirePropertyChanged("PIN");
            }
        }
        private string phone = string.Empty;
        public string Phone
        {
            get { return phone; }
            set
            {
                phone = value;
                FirePropertyChanged("Phone");
            }
        }
        private string mobile = string.Empty;
        public string Mobile
        {
            get { return mobile; }
            set
            {
                mobile = value;
                FirePropertyChanged("Mobile");
            }
        }
        private string businessType = string.Empty;
        public string BusinessType
        {
            get { return businessType; }
            set
            {
                businessType = value;
                FirePropertyChanged("BusinessType");
            }
        }
        private decimal principalAmount = new decimal(0);
        /// <summary>
        /// PrincipalAmount raises no change event and plays no part in the Interest or TotalAmount
        /// calculation.
        /// </summary>
        public decimal PrincipalAmount
        {
            get { return principalAmount; }
            set
            {
                principalAmount = value;
            }
        }

       /// <summary>
       /// Setting AmountGiven recomputes both Interest and TotalAmount. With installments or
       /// interestRate still 0, Interest comes out as 0: for example AmountGiven 100000 with
       /// nothing else set gives TotalAmount 100000.
       /// </summary>
       private decimal amountGiven = new decimal(0);
        public decimal AmountGiven
        {
            get { return amountGiven; }
            set
            {
                amountGiven = value;
                FirePropertyChanged("AmountGiven");
            }
        }
        
        private decimal balanceAmount = new decimal(0);
        public decimal BalanceAmount
        {
            get { return balanceAmount; }
            set
            {
                balanceAmount = value;
                FirePropertyChanged("BalanceAmount");
            }
        }
        /// <summary>
        /// The setter accepts any value, but the next change to AmountGiven, InterestRate,
        /// Installments or TotalOtherCost overwrites it with the computed sum.
        /// </summary>
        private decimal totalAmount = new decimal(0);
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");
            }
        }
         private decimal paidAmount = new decimal(0);

        public decimal PaidAmount
        {
            get { return paidAmount; }
            set
            {
                paidAmount = value;
                FirePropertyChanged("PaidAmount");
            }
        }
        private decimal payment = new decimal(0);
        public decimal Payment
        {
            get { return payment; }
            set
            {
                payment = value;
                FirePropertyChanged("Payment");
            }
        }
        private string altMobile = string.Empty;
        public string AltMobile
        {
            get { return altMobile; }
            set
            {
                altMobile = value;
                FirePropertyChanged("AltMobile");
            }
        }
        private decimal billValue = new decimal(0);

        public decimal BillValue
        {
            get { return billValue; }
            set
            {
                billValue = value;
                FirePropertyChanged("BillValue");
            }
        }

        private decimal totalAmountGiven = new decimal(0);

        public decimal TotalAmountGiven
        {
            get { return totalAmountGiven; }
            set
            {
                totalAmountGiven = value;
                FirePropertyChanged("TotalAmountGiven");
            }
        }
        /// <summary>
        /// A value assigned here directly does not move TotalAmount at once. A later TotalOtherCost
        /// change does use it, because that branch reads the Interest property rather than
        /// recomputing it.
        /// </summary>
        private decimal interest = new decimal(0);
        public decimal Interest
        {
            get { return interest; }
            set
            {
                interest = value;
                FirePropertyChanged("Interest");
            }
        }
        private decimal paidInterest = new decimal(0);
        public decimal PaidInterest
        {
            get { return paidInterest; }
            set
            {
                paidInterest = value;
                FirePropertyChanged("PaidInterest");
            }
        }
        private decimal totalInterest = new decimal(0);
        public decimal TotalInterest
        {
            get { return totalInterest; }
            set
            {
                totalInterest = value;
                FirePropertyChanged("TotalInterest");
            }
        }
        private decimal totalPaidInterest = new decimal(0);
        public decimal TotalPaidInterest
        {
            get { return totalPaidInterest; }
            set
            {
                totalPaidInterest = value;
                FirePropertyChanged("TotalPaidInterest");
            }
        }
        /// <summary>
        /// Each of AmountGiven, InterestRate and Installments triggers a full recompute. Whichever
        /// of the three is set last, the result is the same once all three hold their final values.
        /// </summary>
        private decimal interestRate = new decimal(0);

        public decimal InterestRate
        {
            get { return interestRate; }
            set
            {
                interestRate = value;
                FirePropertyChanged("InterestRate");
            }
        }
        /// <summary>
        /// Zero is allowed: it resets FinalPaymentDate to financeDate and makes Interest 0.
        /// </summary>
        private int installments = 0;

        public int Installments
        {
            get { return installments; }
            set
            {
                installments = value;
                FirePropertyChanged("Installments");
            }
        }
        private PartyMstData financeAccount=new PartyMstData();

        public PartyMstData FinanceAccount
        {
            get { return financeAccount; }
            set
            {
                financeAccount = value;
                FirePropertyChanged("FinanceAccount");
            }
        }

        /// <summary>
        /// When Installments is set to 0, FinalPaymentDate is copied from this field at that
        /// moment. A later change of FinanceDate does not move FinalPaymentDate.
        /// </summary>
        private DateTime financeDate = DateTime.Now;

        public DateTime FinanceDate
        {
            get { return financeDate; }
            set
            {
                financeDate = value;
                FirePropertyChanged("FinanceDate");
            }
        }

        private DateTime financeDueDate = DateTime.Now;

        public DateTime FinanceDueDate
        {
            get { return financeDueDate; }
            set
            {
                financeDueDate = value;
                FirePropertyChanged("FinanceDueDate");
            }
        }
        /// <summary>
        /// For 2-Mar-2021 this gives "2021-03-02". FinanceDueDateAsString and
        /// FinalPaymentDateAsString use the same pattern.
        /// </summary>
        public string FinanceDateAsString
        {
            get { return FinanceDate.ToString("yyyy-MM-dd"); }
        }
        public string FinanceDueDateAsString
        {
            get { return FinanceDueDate.ToString("yyyy-MM-dd"); }
        }

        private DateTime finalPaymentDate=DateTime.Now;

        public DateTime FinalPaymentDate
        {
            get { return finalPaymentDate; }
            set
            {
                finalPaymentDate = value;
                FirePropertyChanged("FinalPaymentDate");
            }
        }
        public string FinalPaymentDateAsString
        {
            get { return FinalPaymentDate.ToString("yyyy-MM-dd"); }
        }
        private string remarks=string.Empty;

        public string Remarks
        {
            get { return remarks; }
            set
            {
                remarks = value;
                FirePropertyChanged("Remarks");
            }
        }
        private string lineInfo= string.Empty;

        public string LineInfo
        {
            get { return lineInfo; }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }
        /// <summary>
        /// These are public fields replaced only by direct assignment; the pass-through properties
        /// above raise no change event when one is replaced.
        /// </summary>
        public AutoFinanceInsuranceDetailsData InsuranceDetailsData = new AutoFinanceInsuranceDetailsData();
        /// <summary>
        /// Replacing this object is picked up on the next read of AgreementFee and the other fee
        /// properties. That read still returns 0 per fee if the field is set to null.
        /// </summary>
        public AutoFinanceOtherCostsData OtherCostsData = new AutoFinanceOtherCostsData();
        /// <summary>
        /// VehicleNo, Model, Color, MfgDate, ChassisNo and EngNo all read this object. Set to null,
        /// they give empty strings or fresh empty objects.
        /// </summary>
        public AutoFinanceVehicleDetailsData VehicleDetailsData = new AutoFinanceVehicleDetailsData();

        #region VoucherNo
        
        /// <summary>
        /// The voucher properties raise no change events.
        /// </summary>
        string voucherSeries = string.Empty;
        public string VoucherSeries
        {
            get { return voucherSeries; }
            set { voucherSeries = value; }
        }


        /// <summary>
        /// VoucherNo is an int kept apart from VoucherSeriesNo. Nothing here combines VoucherSeries
        /// and VoucherNo into VoucherSeriesNo.
        /// </summary>
        int voucherNo = 0;
        public int VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; }
        }


        string voucherSeriesNo = string.Empty;
        public string VoucherSeriesNo
        {
            get { return voucherSeriesNo; }
            set { voucherSeriesNo = value; }
        }
        #endregion
        #endregion

        #region PropertyChanged

        /// <summary>
        /// The list starts with an empty handler, so it is never null and events are raised even
        /// with no real subscribers.
        /// </summary>
        PropertyChangedEventHandler PropertyChangedSubscribers = (o, e) =>
        {
        };
        /// <summary>
        /// A custom add and remove replace the field-like event so that the subscriber list can
        /// start with the empty handler and be changed without a lock.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Each pass builds a new combined delegate from a snapshot and publishes it only
                // if the field still holds that snapshot. Delegates are immutable, so the snapshot
                // cannot change under the loop.
                PropertyChangedEventHandler oldhandler;
                PropertyChangedEventHandler currenthandler = PropertyChangedSubscribers;
                do
                {
                    oldhandler = currenthandler;
                    PropertyChangedEventHandler combinedhandler = (PropertyChangedEventHandler)System.Delegate.Combine((System.Delegate)oldhandler, (System.Delegate)value);
                    // CompareExchange returns what the field held before the call. If that differs
                    // from oldhandler, another thread changed the list in between, so the loop
                    // retries with the newer list. The retry keeps a subscriber from being lost.
                    currenthandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref PropertyChangedSubscribers, combinedhandler, oldhandler);
                } while (currenthandler != oldhandler);
            }
            remove
            {
                PropertyChangedEventHandler oldhandler;
                PropertyChangedEventHandler currenthandler = PropertyChangedSubscribers;
                do
                {
                    oldhandler = currenthandler;
                    // Delegate.Remove returns the list unchanged when value is not in it, so
                    // removing an unknown handler swaps in the same list and ends the loop at
                    // once.
                    PropertyChangedEventHandler depriciatedhandler = (PropertyChangedEventHandler)System.Delegate.Remove((System.Delegate)oldhandler, (System.Delegate)value);
                    // The retry works as in add: a concurrent add or remove makes CompareExchange
                    // return a different list, and the removal is redone against it.
                    currenthandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref PropertyChangedSubscribers, depriciatedhandler, oldhandler);
                } while (currenthandler != oldhandler);
            }
        }

        /// <summary>
        /// Every notifying setter in this class calls this after storing its field. Handlers run
        /// before any dependent value is recomputed, so in a handler Interest and TotalAmount still
        /// hold their old values.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChangedSubscribers != null)
            {
                // A null or empty name raises nothing and runs none of the dependent updates
                // below.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Taking a local copy means the set of handlers invoked is the one read here,
                    // even if another thread subscribes or unsubscribes during the call.
                    System.ComponentModel.PropertyChangedEventHandler handler = PropertyChangedSubscribers;

                    // Handlers run on the caller's thread. An exception from a handler leaves this
                    // method before the null replacement or the recalculation below.
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // Each null reference property is replaced by an empty object after the null
                    // is announced; the nested setter call comes back here with a non-null value,
                    // so it stops after one round.
                    if (propertyName == "HirerName")
                    {
                        // For a null HirerName, subscribers get two HirerName events: one while it
                        // is null and one after the empty object is set.
                        if (HirerName == null)
                        {
                            HirerName = new CommonMstData();
                        }
                    }
                    if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    if (propertyName == "HypothecatedCompany")
                    {
                        if (HypothecatedCompany == null)
                        {
                            HypothecatedCompany = new PartyMstData();
                        }
                    }
                     // With zero installments the final payment date falls back to the finance
                     // date, and the interest comes out as 0.
                     if (propertyName == "Installments")
                    {
                        if (Installments == 0)
                        {
                            // This goes through the FinalPaymentDate setter, so a FinalPaymentDate
                            // event is raised before Interest is recomputed.
                            FinalPaymentDate = financeDate;
                        }
                        // Simple interest: the rate is yearly percent and installments are months,
                        // hence /1200. For 100000 over 12 at 12, the result is 100000*12*12/1200 =
                        // 12000. TotalAmount is then re-added with the new Interest.
                        Interest = (amountGiven * installments * interestRate) / 1200;
                        // Setting TotalAmount raises "TotalAmount", which has no branch here, so
                        // the chain ends after that event.
                        TotalAmount = amountGiven + Interest + totalOtherCost;
                    }
                    if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    if (propertyName == "CashAccount")
                    {
                        if (CashAccount == null)
                        {
                            CashAccount = new PartyMstData();
                        }
                    }
                    if (propertyName == "HirerAccount")
                    {
                        if (HirerAccount == null)
                        {
                            HirerAccount = new PartyMstData();
                        }
                    }
                    if (propertyName == "PaymentAccount")
                    {
                        if (PaymentAccount == null)
                        {
                            PaymentAccount = new PartyMstData();
                        }
                    }
                    // Setting Interest fires its own event before TotalAmount is worked out, so
                    // TotalAmount always uses the new Interest. For example, 100000 + 12000 + 1500
                    // other cost = 113500.
                    if ((propertyName == "InterestRate") || (propertyName == "AmountGiven"))
                    {
                        // The Interest setter raises "Interest", which matches no branch, so no
                        // loop follows. The result is not rounded: 10000 × 5 × 7 / 1200 gives
                        // 291.666… with many decimal places.
                        Interest = (amountGiven * installments * interestRate) / 1200;
                        // Reads the Interest property, which at this point holds the value just
                        // computed one line above.
                        TotalAmount = amountGiven + Interest + totalOtherCost;
                    }
                    // A change in other costs only re-adds the totals and keeps the current
                    // Interest.
                    if (propertyName == "TotalOtherCost")
                    {
                        // With Interest at 12000 and AmountGiven at 100000, raising TotalOtherCost
                        // from 1500 to 2500 moves TotalAmount from 113500 to 114500.
                        TotalAmount = amountGiven + Interest + totalOtherCost;
                    }
                  
                    
                }
            }
        }

        #endregion

    }
}
