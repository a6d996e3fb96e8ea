/*
 * Holds one row of imported party-receipt data as bindable properties whose setters report changes
 * through FirePropertyChanged. That method raises PropertyChanged and then acts on some names. It
 * swaps a null object value for a new empty one, recomputes AmountInCC and ChargesInCC as amount
 * or charges times exchangeRate, and asks the optional view model to refresh footer totals. A
 * PayMode with a positive Id looks up Account through ListHelper, the view model's header branch
 * and its ContraAccountList, and any other Id resets Account. The constructor chosen fixes the
 * view model and the starting rate. Master-record fields and text forms of the dates are carried
 * along as well.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// Each public setter below stores its value and calls FirePropertyChanged with the property's
    /// own name, and none of them compares against the old value. Assigning an equal value
    /// therefore still notifies listeners and reruns any side effect tied to that name, such as the
    /// PayMode account lookup or a footer refresh.
    /// </summary>
    public class ImportPartyReceiptsBodyData : INotifyPropertyChanged
    {

        /// <summary>
        /// Set only by the constructors that take it, and left null by the other two. Every use
        /// further down checks for null first, so rows without it still compute converted values
        /// but never call UpdateFooterData or run the PayMode account lookup.
        /// </summary>
        ImportPartyReceiptsViewModel _viewModel;

        /// <summary>
        /// Starting the event with an empty handler keeps it non-null, because code outside the
        /// class can only add or remove handlers and cannot remove this anonymous one. Raising it
        /// therefore works even when nothing has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Created by every constructor and used only by the PayMode branch of FirePropertyChanged,
        /// which calls it three times in a row to find an id, load the record for that id and check
        /// the record against the view model's list.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// No view model and a rate of 0. Converted values stay 0, footer totals are not refreshed,
        /// and a positive PayMode skips the view model lookup.
        /// </summary>
        public ImportPartyReceiptsBodyData()
        {
            lh = new ListHelper();
        }

        /// <summary>
        /// Stores the rate in the field directly, bypassing the ExchangeRate setter, so no
        /// conversion or notification runs here. AmountInCC and ChargesInCC stay 0 until Amount,
        /// Charges or ExchangeRate is set, which agrees with amount and charges both starting at 0.
        /// </summary>
        public ImportPartyReceiptsBodyData(decimal exchangeRate)
        {
            this.exchangeRate = exchangeRate;
            lh = new ListHelper();
        }

        /// <summary>
        /// The only constructor that enables every side effect. Converted values use the given
        /// rate, Amount and Charges changes refresh the view model's footer, and a positive PayMode
        /// fills Account from the view model's data.
        /// </summary>
        public ImportPartyReceiptsBodyData(ImportPartyReceiptsViewModel viewModel, decimal exchangeRate)
        {
            this.exchangeRate = exchangeRate;
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        /// <summary>
        /// Footer refresh and the PayMode lookup are active, but the rate starts at 0. Amount
        /// changes still refresh the footer while AmountInCC and ChargesInCC compute to 0 until
        /// ExchangeRate is assigned.
        /// </summary>
        public ImportPartyReceiptsBodyData(ImportPartyReceiptsViewModel viewModel)
        {
            _viewModel = viewModel;
            lh = new ListHelper();
        }

        #region Fields
        /// <summary>
        /// A rate of 0 makes every converted value 0. A negative rate is accepted and gives
        /// negative converted values, and a product beyond the decimal range throws
        /// OverflowException from the multiplication.
        /// </summary>
        private decimal exchangeRate = 0;
        /// <summary>
        /// All of the CommonMstData, PartyMstData and MstType fields start as empty instances.
        /// FirePropertyChanged swaps a null assignment to any of their properties for a new empty
        /// instance, so code reading their members after an assignment finds an object.
        /// </summary>
        private CommonMstData account = new CommonMstData();
        private decimal amount = 0;
        /// <summary>
        /// String fields start empty, but their setters accept null and, unlike the object-valued
        /// fields, nothing below replaces it.
        /// </summary>
        private string instrumentType = string.Empty;
        private string instrumentNo = string.Empty;
        /// <summary>
        /// Unlike the other date fields, which take the current local date and time when the row is
        /// created, this one starts from LoginUserSession._defaultDate.
        /// </summary>
        private DateTime instrumentDate = LoginUserSession._defaultDate;
        private string instrumentDetails = string.Empty;
        private CommonMstData executive = new CommonMstData();
        private string lineInfo = string.Empty;

        /// <summary>
        /// Taken at construction, so rows built at different moments start with different times.
        /// The AsString properties below drop the time of day.
        /// </summary>
        private DateTime date = DateTime.Now;
        private DateTime refBillDate = DateTime.Now;
        private CommonMstData voucherType = new CommonMstData();
        private string lrNo = string.Empty;
        private DateTime lrDate = DateTime.Now;
        private string broker = string.Empty;
        private string waybill = string.Empty;
        private string vehicle = string.Empty;
        private string driver = string.Empty;
        private string remarks = string.Empty;
        private PartyMstData party = new PartyMstData();
        private CommonMstData agent = new CommonMstData();
        private CommonMstData transporter = new CommonMstData();
        private string refBillNo = string.Empty;
        private DateTime dueDate = DateTime.Now;
        private string narration1 = string.Empty;
        private CommonMstData chargesAccount = new CommonMstData();
        private decimal charges = 0;
        private PartyMstData branch = new PartyMstData();
        private CommonMstData reason = new CommonMstData();
        private CommonMstData division = new CommonMstData();
        private CommonMstData costCentre = new CommonMstData();
        private PartyMstData financerAccount = new PartyMstData();
        private CommonMstData payMode = new CommonMstData();

        /// <summary>
        /// Free-text slots whose setters only store and notify. FirePropertyChanged has no branch
        /// for their names.
        /// </summary>
        private string variable1 = string.Empty;
        private string variable2 = string.Empty;
        private string variable3 = string.Empty;
        private string variable4 = string.Empty;
        private string variable5 = string.Empty;

        private string errorLabel = string.Empty;

        /// <summary>
        /// The master-record block from here to mstLoginPassword has plain store-and-notify
        /// setters, except customerGroup and group, whose properties get a null value replaced by a
        /// new MstType.
        /// </summary>
        private long mstId = 0;
        private MstType customerGroup = new MstType();
        private bool isMasterCreate = false;
        private string mstName = string.Empty;
        private int typeId = 0;
        private string typeName = string.Empty;
        private long parentId = 0;
        private string mobileNo = string.Empty;
        private string mstCode = string.Empty;
        private string mstDescription = string.Empty;
        private int inactive = 0;
        private MstType group = new MstType();
        private int groupId = 0;
        private int roleId = 0;
        private string voucherSeriesText = string.Empty;
        private string mstAddress1 = string.Empty;
        private string mstAddress2 = string.Empty;
        private string mstAddress3 = string.Empty;
        private string mstCity = string.Empty;
        private string mstState = string.Empty;
        private string mstCountry = string.Empty;
        private string mstPin = string.Empty;
        private string mstMobileNo = string.Empty;
        private string mstAltMobileNo = string.Empty;
        private string mstOfficeNo = string.Empty;
        private string mstResidenceNo = string.Empty;
        private string mstContactPerson = string.Empty;
        private string mstEmail = string.Empty;
        private string mstAltEmail = string.Empty;
        private string mstSecAddress1 = string.Empty;
        private string mstSecAddress2 = string.Empty;
        private string mstSecAddress3 = string.Empty;
        private string mstSecCity = string.Empty;
        private string mstSecState = string.Empty;
        private string mstSecCountry = string.Empty;
        private string mstSecPin = string.Empty;
        private string mstSecMobileNo = string.Empty;
        private string mstSecAltMobileNo = string.Empty;
        private string mstSecOfficeNo = string.Empty;
        private string mstSecResidenceNo = string.Empty;
        private string mstSecContactPerson = string.Empty;
        private string mstSecEmail = string.Empty;
        private string mstSecAltEmail = string.Empty;
        /// <summary>
        /// Numeric master values start at 0, and their setters take any value, including negatives.
        /// </summary>
        private int mstDueDays = 0;
        private decimal mstCreditLimit = 0;
        private int mstLeadDays = 0;
        private string mstPan = string.Empty;
        private string mstTin = string.Empty;
        private string mstGst = string.Empty;
        private string mstCst = string.Empty;
        private string mstLicenceNo = string.Empty;
        private string mstCeNo = string.Empty;
        private string mstCeDivision = string.Empty;
        private string mstLoginName = string.Empty;
        private string mstLoginPassword = string.Empty;


        private string toolTip = string.Empty;
        /// <summary>
        /// Written by FirePropertyChanged on Amount and Charges changes, by the ExchangeRate
        /// setter, or by direct assignment.
        /// </summary>
        private decimal amountInCC = 0;
        /// <summary>
        /// Set from charges times exchangeRate by the Charges branch of FirePropertyChanged and by
        /// the ExchangeRate setter. A direct assignment lasts only until either of those runs
        /// again.
        /// </summary>
        private decimal chargesInCC = 0;
        #endregion

        #region Properties
        public bool IsMasterCreate
        {
            get { return isMasterCreate; }
            set
            {
                isMasterCreate = value;
                FirePropertyChanged("IsMasterCreate");
            }
        }

        /// <summary>
        /// Assigning null raises CustomerGroup twice: once while the value is still null, then
        /// again after FirePropertyChanged substitutes a new MstType. A read after the assignment
        /// therefore never returns null.
        /// </summary>
        public MstType CustomerGroup
        {
            get { return customerGroup; }
            set
            {
                customerGroup = value;
                FirePropertyChanged("CustomerGroup");
            }
        }

        /// <summary>
        /// Keeps its value during the PayMode lookup, which uses a local variable of the same name
        /// rather than this property.
        /// </summary>
        public long MstId
        {
            get
            {
                return mstId;
            }
            set
            {
                mstId = value;
                FirePropertyChanged("MstId");
            }
        }

        public string MstName
        {
            get
            {
                return mstName;
            }
            set
            {
                mstName = value;
                FirePropertyChanged("MstName");
            }
        }

        public int TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
                FirePropertyChanged("TypeId");
            }
        }

        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
                FirePropertyChanged("TypeName");
            }
        }

        public long ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
                FirePropertyChanged("ParentId");
            }
        }

        public string MobileNo
        {
            get
            {
                return mobileNo;
            }
            set
            {
                mobileNo = value;
                FirePropertyChanged("MobileNo");
            }
        }

        public string MstCode
        {
            get
            {
                return mstCode;
            }
            set
            {
                mstCode = value;
                FirePropertyChanged("MstCode");
            }
        }

        public string MstDescription
        {
            get
            {
                return mstDescription;
            }
            set
            {
                mstDescription = value;
                FirePropertyChanged("MstDescription");
            }
        }

        public int Inactive
        {
            get
            {
                return inactive;
            }
            set
            {
                inactive = value;
                FirePropertyChanged("Inactive");
            }
        }

        /// <summary>
        /// Behaves like CustomerGroup: a null assignment ends as a new MstType after two
        /// notifications.
        /// </summary>
        public MstType Group
        {
            get { return group; }
            set
            {
                group = value;
                FirePropertyChanged("Group");
            }
        }

        /// <summary>
        /// Stored independently of Group, so setting one leaves the other unchanged.
        /// </summary>
        public int GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
                FirePropertyChanged("GroupId");
            }
        }

        public int RoleId
        {
            get
            {
                return roleId;
            }
            set
            {
                roleId = value;
                FirePropertyChanged("RoleId");
            }
        }

        public string VoucherSeriesText
        {
            get
            {
                return voucherSeriesText;
            }
            set
            {
                voucherSeriesText = value;
                FirePropertyChanged("VoucherSeriesText");
            }
        }

        public string MstAddress1
        {
            get
            {
                return mstAddress1;
            }
            set
            {
                mstAddress1 = value;
                FirePropertyChanged("MstAddress1");
            }
        }

        public string MstAddress2
        {
            get
            {
                return mstAddress2;
            }
            set
            {
                mstAddress2 = value;
                FirePropertyChanged("MstAddress2");
            }
        }

        public string MstAddress3
        {
            get
            {
                return mstAddress3;
            }
            set
            {
                mstAddress3 = value;
                FirePropertyChanged("MstAddress3");
            }
        }
        public string MstCity
        {
            get
            {
                return mstCity;
            }
            set
            {
                mstCity = value;
                FirePropertyChanged("MstCity");
            }
        }

        public string MstState
        {
            get
            {
                return mstState;
            }
            set
            {
                mstState = value;
                FirePropertyChanged("MstState");
            }
        }

        public string MstCountry
        {
            get
            {
                return mstCountry;
            }
            set
            {
                mstCountry = value;
                FirePropertyChanged("MstCountry");
            }
        }

        public string MstPin
        {
            get
            {
                return mstPin;
            }
            set
            {
                mstPin = value;
                FirePropertyChanged("MstPin");
            }
        }

        public string MstMobileNo
        {
            get
            {
                return mstMobileNo;
            }
            set
            {
                mstMobileNo = value;
                FirePropertyChanged("MstMobileNo");
            }
        }

        public string MstAltMobileNo
        {
            get
            {
                return mstAltMobileNo;
            }
            set
            {
                mstAltMobileNo = value;
                FirePropertyChanged("MstAltMobileNo");
            }
        }

        public string MstOfficeNo
        {
            get
            {
                return mstOfficeNo;
            }
            set
            {
                mstOfficeNo = value;
                FirePropertyChanged("MstOfficeNo");
            }
        }

        public string MstResidenceNo
        {
            get
            {
                return mstResidenceNo;
            }
            set
            {
                mstResidenceNo = value;
                FirePropertyChanged("MstResidenceNo");
            }
        }

        public string MstContactPerson
        {
            get
            {
                return mstContactPerson;
            }
            set
            {
                mstContactPerson = value;
                FirePropertyChanged("MstContactPerson");
            }
        }


        public string MstEmail
        {
            get
            {
                return mstEmail;
            }
            set
            {
                mstEmail = value;
                FirePropertyChanged("MstEmail");
            }
        }

        public string MstAltEmail
        {
            get
            {
                return mstAltEmail;
            }
            set
            {
                mstAltEmail = value;
                FirePropertyChanged("MstAltEmail");
            }
        }

        public string MstSecAddress1
        {
            get
            {
                return mstSecAddress1;
            }
            set
            {
                mstSecAddress1 = value;
                FirePropertyChanged("MstSecAddress1");
            }
        }

        public string MstSecAddress2
        {
            get
            {
                return mstSecAddress2;
            }
            set
            {
                mstSecAddress2 = value;
                FirePropertyChanged("MstSecAddress2");
            }
        }

        public string MstSecAddress3
        {
            get
            {
                return mstSecAddress3;
            }
            set
            {
                mstSecAddress3 = value;
                FirePropertyChanged("MstSecAddress3");
            }
        }

        public string MstSecCity
        {
            get
            {
                return mstSecCity;
            }
            set
            {
                mstSecCity = value;
                FirePropertyChanged("MstSecCity");
            }
        }

        public string MstSecState
        {
            get
            {
                return mstSecState;
            }
            set
            {
                mstSecState = value;
                FirePropertyChanged("MstSecState");
            }
        }

        public string MstSecCountry
        {
            get
            {
                return mstSecCountry;
            }
            set
            {
                mstSecCountry = value;
                FirePropertyChanged("MstSecCountry");
            }
        }

        public string MstSecPin
        {
            get
            {
                return mstSecPin;
            }
            set
            {
                mstSecPin = value;
                FirePropertyChanged("MstSecPin");
            }
        }

        public string MstSecMobileNo
        {
            get
            {
                return mstSecMobileNo;
            }
            set
            {
                mstSecMobileNo = value;
                FirePropertyChanged("MstSecMobileNo");
            }
        }

        public string MstSecAltMobileNo
        {
            get
            {
                return mstSecAltMobileNo;
            }
            set
            {
                mstSecAltMobileNo = value;
                FirePropertyChanged("MstSecAltMobileNo");
            }
        }

        public string MstSecOfficeNo
        {
            get
            {
                return mstSecOfficeNo;
            }
            set
            {
                mstSecOfficeNo = value;
                FirePropertyChanged("MstSecOfficeNo");
            }
        }

        public string MstSecResidenceNo
        {
            get
            {
                return mstSecResidenceNo;
            }
            set
            {
                mstSecResidenceNo = value;
                FirePropertyChanged("MstSecResidenceNo");
            }
        }

        public string MstSecContactPerson
        {
            get
            {
                return mstSecContactPerson;
            }
            set
            {
                mstSecContactPerson = value;
                FirePropertyChanged("MstSecContactPerson");
            }
        }


        public string MstSecEmail
        {
            get
            {
                return mstSecEmail;
            }
            set
            {
                mstSecEmail = value;
                FirePropertyChanged("MstSecEmail");
            }
        }

        public string MstSecAltEmail
        {
            get
            {
                return mstSecAltEmail;
            }
            set
            {
                mstSecAltEmail = value;
                FirePropertyChanged("MstSecAltEmail");
            }
        }

        public int MstDueDays
        {
            get
            {
                return mstDueDays;
            }
            set
            {
                mstDueDays = value;
                FirePropertyChanged("MstDueDays");
            }
        }

        public decimal MstCreditLimit
        {
            get
            {
                return mstCreditLimit;
            }
            set
            {
                mstCreditLimit = value;
                FirePropertyChanged("MstCreditLimit");
            }
        }

        public int MstLeadDays
        {
            get
            {
                return mstLeadDays;
            }
            set
            {
                mstLeadDays = value;
                FirePropertyChanged("MstLeadDays");
            }
        }

        public string MstPan
        {
            get
            {
                return mstPan;
            }
            set
            {
                mstPan = value;
                FirePropertyChanged("MstPan");
            }
        }

        public string MstTin
        {
            get
            {
                return mstTin;
            }
            set
            {
                mstTin = value;
                FirePropertyChanged("MstTin");
            }
        }

        public string MstGst
        {
            get
            {
                return mstGst;
            }
            set
            {
                mstGst = value;
                FirePropertyChanged("MstGst");
            }
        }

        public string MstCst
        {
            get
            {
                return mstCst;
            }
            set
            {
                mstCst = value;
                FirePropertyChanged("MstCst");
            }
        }

        public string MstLicenceNo
        {
            get
            {
                return mstLicenceNo;
            }
            set
            {
                mstLicenceNo = value;
                FirePropertyChanged("MstLicenceNo");
            }
        }

        public string MstCeNo
        {
            get
            {
                return mstCeNo;
            }
            set
            {
                mstCeNo = value;
                FirePropertyChanged("MstCeNo");
            }
        }

        public string MstCeDivision
        {
            get
            {
                return mstCeDivision;
            }
            set
            {
                mstCeDivision = value;
                FirePropertyChanged("MstCeDivision");
            }
        }

        public string MstLoginName
        {
            get
            {
                return mstLoginName;
            }
            set
            {
                mstLoginName = value;
                FirePropertyChanged("MstLoginName");
            }
        }

        public string MstLoginPassword
        {
            get
            {
                return mstLoginPassword;
            }
            set
            {
                mstLoginPassword = value;
                FirePropertyChanged("MstLoginPassword");
            }
        }


        public string ErrorLabel
        {
            get { return errorLabel; }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        public string Variable1
        {
            get { return variable1; }
            set
            {
                variable1 = value;
                FirePropertyChanged("Variable1");
            }
        }

        public string Variable2
        {
            get { return variable2; }
            set
            {
                variable2 = value;
                FirePropertyChanged("Variable2");
            }
        }

        public string Variable3
        {
            get { return variable3; }
            set
            {
                variable3 = value;
                FirePropertyChanged("Variable3");
            }
        }

        public string Variable4
        {
            get { return variable4; }
            set
            {
                variable4 = value;
                FirePropertyChanged("Variable4");
            }
        }

        public string Variable5
        {
            get { return variable5; }
            set
            {
                variable5 = value;
                FirePropertyChanged("Variable5");
            }
        }

        /// <summary>
        /// Setting this can replace Account through FirePropertyChanged. With a positive Id and a
        /// view model, Account becomes the looked-up record, and with an Id of 0 or less Account is
        /// reset to an empty instance, with or without a view model. Assigning PayMode after
        /// Account can overwrite the Account just set, while assigning Account afterwards keeps it.
        /// </summary>
        public CommonMstData PayMode
        {
            get { return payMode; }
            set
            {
                payMode = value;
                FirePropertyChanged("PayMode");
            }
        }

        /// <summary>
        /// A null assignment ends as a new PartyMstData. Unlike PayMode, changing it has no effect
        /// on Account.
        /// </summary>
        public PartyMstData FinancerAccount
        {
            get { return financerAccount; }
            set
            {
                financerAccount = value;
                FirePropertyChanged("FinancerAccount");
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

        public CommonMstData Division
        {
            get { return division; }
            set
            {
                division = value;
                FirePropertyChanged("Division");
            }
        }

        public CommonMstData CostCentre
        {
            get { return costCentre; }
            set
            {
                costCentre = value;
                FirePropertyChanged("CostCentre");
            }
        }

        /// <summary>
        /// A null assignment ends as a new PartyMstData after two Branch notifications.
        /// </summary>
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public CommonMstData ChargesAccount
        {
            get { return chargesAccount; }
            set
            {
                chargesAccount = value;
                FirePropertyChanged("ChargesAccount");
            }
        }

        /// <summary>
        /// After Charges is notified, FirePropertyChanged sets ChargesInCC to charges times
        /// exchangeRate and refreshes the footer when a view model is present. For example, charges
        /// 12 at rate 0.5 gives ChargesInCC 6.
        /// </summary>
        public decimal Charges
        {
            get { return charges; }
            set
            {
                charges = value;
                FirePropertyChanged("Charges");
            }
        }

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        public DateTime DueDate
        {
            get { return dueDate; }
            set
            {
                dueDate = value;
                FirePropertyChanged("DueDate");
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

        public string Driver
        {
            get { return driver; }
            set
            {
                driver = value;
                FirePropertyChanged("Driver");
            }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set
            {
                vehicle = value;
                FirePropertyChanged("Vehicle");
            }
        }

        public string Waybill
        {
            get { return waybill; }
            set
            {
                waybill = value;
                FirePropertyChanged("Waybill");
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

        /// <summary>
        /// Only LRDate is notified. The derived LRDateAsString raises nothing of its own, so a
        /// binding to the text form is not told when this changes.
        /// </summary>
        public DateTime LRDate
        {
            get { return lrDate; }
            set
            {
                lrDate = value;
                FirePropertyChanged("LRDate");
            }
        }

        /// <summary>
        /// Formats as a four-digit year, then a two-digit month and day, joined by hyphens, with
        /// the time of day discarded. It is computed fresh on each read.
        /// </summary>
        public string LRDateAsString
        {
            get
            {
                return lrDate.ToString("yyyy-MM-dd");
            }
        }

        public string LRNo
        {
            get { return lrNo; }
            set
            {
                lrNo = value;
                FirePropertyChanged("LRNo");
            }
        }

        /// <summary>
        /// A null assignment ends as a new CommonMstData after two VoucherType notifications.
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

        /// <summary>
        /// As with LRDate, only Date is notified, not DateAsString.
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
        /// Same yyyy-MM-dd text form as LRDateAsString, read from the date field on each access.
        /// </summary>
        public string DateAsString
        {
            get
            {
                return date.ToString("yyyy-MM-dd");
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

        public string RefBillDateAsString
        {
            get
            {
                return refBillDate.ToString("yyyy-MM-dd");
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

        public PartyMstData Party
        {
            get { return party; }
            set
            {
                party = value;
                FirePropertyChanged("Party");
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

        /// <summary>
        /// Unlike Amount and Charges, whose side effects live in FirePropertyChanged, the rate does
        /// its recomputation inside its own setter, because FirePropertyChanged has no ExchangeRate
        /// branch.
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                // Changing the rate recomputes AmountInCC and ChargesInCC and refreshes the
                // footer totals when a view model is present.
                exchangeRate = value;
                // Listeners get ExchangeRate before the converted values change, so a handler
                // reading AmountInCC during this notification still sees the value computed from
                // the old rate.
                FirePropertyChanged("ExchangeRate");
                // Uses the fields. For example, amount 200, charges 10 and rate 2.5 give
                // AmountInCC 500 and ChargesInCC 25, and each assignment raises its own
                // notification.
                AmountInCC = amount * exchangeRate;
                ChargesInCC = charges * exchangeRate;
                // Refreshes once, after both products are updated. The AmountInCC and ChargesInCC
                // setters do not refresh the footer themselves.
                if (_viewModel != null)
                    _viewModel.UpdateFooterData();
            }
        }

        /// <summary>
        /// Assigning this directly notifies only AmountInCC. It neither refreshes the footer nor
        /// changes Amount, and the next Amount or ExchangeRate change overwrites it.
        /// </summary>
        public decimal AmountInCC
        {
            get
            {
                return amountInCC;
            }
            set
            {
                amountInCC = value;
                FirePropertyChanged("AmountInCC");
            }
        }

        public decimal ChargesInCC
        {
            get
            {
                return chargesInCC;
            }
            set
            {
                chargesInCC = value;
                FirePropertyChanged("ChargesInCC");
            }
        }

        /// <summary>
        /// Auto-property without change notification, so bindings are not told when it changes.
        /// </summary>
        public int RNo { get; set; }

        /// <summary>
        /// Written from outside, by the PayMode branch, or by its own null replacement. Each route
        /// re-enters FirePropertyChanged with Account, which turns a null into a new CommonMstData.
        /// </summary>
        public CommonMstData Account
        {
            get
            {
                return account;
            }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }

        /// <summary>
        /// Changing it updates AmountInCC and asks the view model to refresh footers, through the
        /// Amount branch of FirePropertyChanged rather than this setter. For example, amount 250 at
        /// rate 1.5 gives AmountInCC 375.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");
            }
        }

        public string InstrumentType
        {
            get
            {
                return instrumentType;
            }
            set
            {
                instrumentType = value;
                FirePropertyChanged("InstrumentType");
            }
        }

        public string InstrumentNo
        {
            get
            {
                return instrumentNo;
            }
            set
            {
                instrumentNo = value;
                FirePropertyChanged("InstrumentNo");
            }
        }

        /// <summary>
        /// Only InstrumentDate is notified. None of the four text forms below raise a change when
        /// the date moves.
        /// </summary>
        public DateTime InstrumentDate
        {
            get
            {
                return instrumentDate;
            }
            set
            {
                instrumentDate = value;
                FirePropertyChanged("InstrumentDate");

            }
        }


        public string InstrumentDateAsString
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Day first, then month and four-digit year, hyphen-separated, with the time of day
        /// dropped.
        /// </summary>
        public string InstrumentDateAsddMMyyyy
        {
            get
            {
                return instrumentDate.ToString("dd-MM-yyyy");
            }
        }

        public string InstrumentDateAsMMddyyyy
        {
            get
            {
                return instrumentDate.ToString("MM-dd-yyyy");
            }
        }

        /// <summary>
        /// Yields the same text as InstrumentDateAsString, since both use yyyy-MM-dd.
        /// </summary>
        public string InstrumentDateAsyyyyMMdd
        {
            get
            {
                return instrumentDate.ToString("yyyy-MM-dd");
            }
        }

        public string InstrumentDetails
        {
            get
            {
                return instrumentDetails;
            }
            set
            {
                instrumentDetails = value;
                FirePropertyChanged("InstrumentDetails");
            }
        }

        public CommonMstData Executive
        {
            get
            {
                return executive;
            }
            set
            {
                executive = value;
                FirePropertyChanged("Executive");
            }
        }

        public string LineInfo
        {
            get
            {
                return lineInfo;
            }
            set
            {
                lineInfo = value;
                FirePropertyChanged("LineInfo");
            }
        }

        #endregion

        #region Field Checking Methods

        /// <summary>
        /// Public, so callers can invoke it with any name to rerun a side effect without changing a
        /// value. For example, FirePropertyChanged("Amount") recomputes AmountInCC and refreshes
        /// the footer. It raises PropertyChanged first and then runs at most one branch, chosen by
        /// exact case-sensitive name, and names without a branch only notify.
        /// </summary>
        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and runs no branch.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // Listeners are notified before the branch below runs. During this
                    // notification a null object value is still visible, and converted values
                    // still reflect the old amount or charges.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    // Setters called from the branches re-enter this method with their own names.
                    // The recursion stops because the second pass finds a non-null object, or, for
                    // AmountInCC and ChargesInCC, finds no branch.
                    if (propertyName == "Account")
                    {
                        // Assigning through the property rather than the field is what raises the
                        // second Account notification carrying the new empty instance.
                        if (Account == null)
                        {
                            Account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Executive")
                    {
                        if (Executive == null)
                        {
                            Executive = new CommonMstData();
                        }
                    }
                    else if (propertyName == "CustomerGroup")
                    {
                        if (CustomerGroup == null)
                        {
                            CustomerGroup = new MstType();
                        }
                    }
                    else if (propertyName == "Amount")
                    {
                        // Uses the fields, so the result reflects the amount just stored and
                        // whatever rate is currently held, including 0.
                        AmountInCC = amount * exchangeRate;

                        // Called only after AmountInCC has been updated.
                        if (_viewModel != null)
                            _viewModel.UpdateFooterData();
                    }
                    else if (propertyName == "VoucherType")
                    {
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Party"))
                    {
                        if (Party == null)
                        {
                            Party = new PartyMstData();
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
                    else if (propertyName == "Branch")
                    {
                        if (Branch == null)
                        {
                            Branch = new PartyMstData();
                        }
                    }
                    else if (propertyName == "ChargesAccount")
                    {
                        if (ChargesAccount == null)
                        {
                            ChargesAccount = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Reason")
                    {
                        if (Reason == null)
                        {
                            Reason = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Division")
                    {
                        if (Division == null)
                        {
                            Division = new CommonMstData();
                        }
                    }
                    else if (propertyName == "FinancerAccount")
                    {
                        if (FinancerAccount == null)
                        {
                            FinancerAccount = new PartyMstData();
                        }
                    }
                    else if (propertyName == "Group")
                    {
                        if (Group == null)
                        {
                            Group = new MstType();
                        }
                    }
                    else if (propertyName == "CostCentre")
                    {
                        if (CostCentre == null)
                        {
                            CostCentre = new CommonMstData();
                        }
                    }
                    else if (propertyName == "PayMode")
                    {
                        // A null PayMode is replaced first, and that replacement re-enters this
                        // branch for the fresh instance. The Id test below therefore runs in both
                        // passes.
                        if (PayMode == null)
                        {
                            PayMode = new CommonMstData();
                        }
                        // An Id of 0 or less goes to the else branch and clears Account even
                        // without a view model. Only a positive Id together with a view model
                        // looks up a new Account.
                        if (PayMode.Id > 0)
                        {
                            // The receipt account is looked up from the pay mode and the branch in
                            // the view model's header data, not from this row's Branch. Rows built
                            // without a view model skip the lookup and keep their Account.
                            if (_viewModel != null)
                            {
                                // This local shadows the mstId field, so the lookup never changes
                                // MstId.
                                long mstId = lh.GetMasterMstIdUsingBranchAndPayModeForAuto(PayMode.Id, _viewModel._headerData.Branch.BaseData.Id);
                                // The id is turned into text by concatenation, so 42 becomes "42",
                                // before the record is fetched.
                                CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId("" + mstId);
                                // The result goes through the Account setter. If the check returns
                                // null, the Account branch replaces it with a new CommonMstData,
                                // so Account does not stay null.
                                Account = lh.ValidateWithGivenIdAndList(mstData, _viewModel.ContraAccountList);
                            }
                        }
                        else
                        {
                            // Setting null first raises Account while it is null, then the Account
                            // branch installs an empty instance, and the next line installs
                            // another. Listeners get three Account notifications, ending with an
                            // empty object.
                            Account = null;
                            Account = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Charges")
                    {
                        // Mirrors the Amount branch for charges. For example, charges 40 at rate
                        // 0.25 gives ChargesInCC 10, followed by a footer refresh when a view
                        // model is present.
                        ChargesInCC = charges * exchangeRate;

                        if (_viewModel != null)
                            _viewModel.UpdateFooterData();
                    }
                }
            }
        }


        #endregion
    }
}
