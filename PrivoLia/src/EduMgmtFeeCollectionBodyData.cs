/*
 * Holds one fee line of a fee-collection entry as a bindable object. Each property setter stores
 * its value and calls FirePropertyChanged, which raises PropertyChanged and then runs side effects
 * chosen by the property name. Those side effects replace nulls in many object and list properties
 * with fresh empty instances, and look up ProductType when FeeComponent changes. They also keep
 * PayableAmount, AmountPaid, Discount and BalanceDue consistent with each other, then call back
 * into the owning EducationManagementViewModel to refresh paid amounts and summary totals. Because
 * setters call back into FirePropertyChanged, updates nest, and the isDiscountHit flag stops the
 * AmountPaid and Discount handlers from re-entering each other.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrivoLia
{
  public class EduMgmtFeeCollectionBodyData : INotifyPropertyChanged
  {
    /// <summary>
    /// Owner that is called after amount recalculations; it must be non-null before FeeAmount,
    /// ReceivedAmount, LateFeeAmount, AlreadyGivenDisc, AmountPaid or Discount is set, or those
    /// calls throw NullReferenceException.
    /// </summary>
    private EducationManagementViewModel _viewModel;
    /// <summary>
    /// Object fields start as empty instances, string fields as empty strings and dates as the
    /// construction time, so a new line exposes no null until something assigns one.
    /// </summary>
    private CommonMstData feeComponent = new CommonMstData();
    private PartyMstData feeAccount = new PartyMstData();
    private CommonMstData academicPeriod = new CommonMstData();
    private CommonMstData feeStructure = new CommonMstData();
    private CommonMstData stdClass = new CommonMstData();
    private DateTime dueDate = DateTime.Now;
    private decimal feeAmount = 0;
    private decimal lateFeeAmount = 0;
    private decimal payableAmount = 0;
    private decimal amountPaid = 0;
    private decimal discount = 0;
    private decimal balanceDue = 0;
    private CommonMstData reason = new CommonMstData();
    private decimal receivedAmount = 0;
    private string lineInfo = string.Empty;    
    private decimal alreadyGivenDisc = 0;
    private int isExaminationFee = 0;
    private int isTransportationFee = 0;
    private int status = 0;
    private string lastVNo = string.Empty;
    private int select = 0;
    private int lateDays = 0;
    private decimal lateFeeAmountfromDB = 0;
    private decimal ppd = 0;
    private PartyMstData penaltyAccount = new PartyMstData();
    private decimal amounttobePaid = 0;
    private decimal card = 0;
    private decimal cash = 0;
    private CommonMstData bankName = new CommonMstData();
    private string instrumentNo = string.Empty;
    private string instrumentDetails = string.Empty;
    private string instrumentType = string.Empty;
    private DateTime chequeDate = DateTime.Now;
    private DateTime date = DateTime.Now;
    private CommonMstData student = new CommonMstData();
    private string admissionNo = string.Empty;
    private CommonMstData section = new CommonMstData();
    private string refBillNo = string.Empty;
    private DateTime refBillDate = DateTime.Now;
    private CommonMstData voucherType = new CommonMstData();
    private CommonMstData executive = new CommonMstData();
    private string hallTicketNo = string.Empty;
    private int month = 0;
    private string mobile = string.Empty;
    private decimal alreadyReceivedAmount = 0;
    private PartyMstData incomeAccount = new PartyMstData();
    private PartyMstData cashCardAccount = new PartyMstData();
    private string voucherSeries = string.Empty;
    private int voucherNo = 0;
    private string productType = string.Empty;
    private long feeRec_TransId = 0;
    private long feeRecTransId = 0;
    private List<CommonMstData> subjectList = new List<CommonMstData>();
    private List<CommonMstData> feeComponentList = new List<CommonMstData>();
    private string remarks = string.Empty;
    private string subjectName = string.Empty;
    private CommonMstData subject = new CommonMstData();
    /// <summary>
    /// Re-entrancy guard that is true only while the Discount handler runs. While it is set, the
    /// AmountPaid and Discount assignments that handler makes just store and notify, without
    /// running their own recalculation branches.
    /// </summary>
    private bool isDiscountHit = false;
    /// <summary>
    /// The amount last entered into AmountPaid outside discount handling. The Discount handler
    /// derives AmountPaid from it, so each discount change starts again from this gross figure
    /// rather than from the already reduced AmountPaid.
    /// </summary>
    private decimal dummyAmtPaid = 0;
    /// <summary>
    /// Initialised with an empty delegate, so the event is never null and the null check in
    /// FirePropertyChanged always passes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };

    public EduMgmtFeeCollectionBodyData(EducationManagementViewModel viewModel)
    {
      _viewModel = viewModel;
    }

    /// <summary>
    /// Raises PropertyChanged before any side effect, so listeners see the new value first,
    /// including a transient null. Setters have no equality check, so assigning an unchanged value
    /// reruns the whole branch; a null or empty name raises nothing.
    /// </summary>
    private void FirePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        if (!String.IsNullOrEmpty(propertyName))
        {
          PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
          if (propertyName == "FeeComponent")
          {
            MasterPropertiesHelper masterPropertiesHelper = new MasterPropertiesHelper();
            if (this.FeeComponent == null)
            {
              // Assigning through the property re-enters this method with the empty instance, so
              // listeners get a second FeeComponent notification and the nested call also runs the
              // Id check below.
              this.FeeComponent = new CommonMstData();
            }
            // Only a positive Id is looked up; otherwise ProductType keeps its previous value, so
            // clearing the component does not clear ProductType.
            if (this.FeeComponent != null && FeeComponent.Id > 0)
            {
              // A new helper is created on each change; it reads the component's attribute record,
              // whose Type name becomes ProductType.
              ItemAttributesData itemAttributesData = masterPropertiesHelper.GetMstAttributesDataByGivenId(FeeComponent.Id);
              this.ProductType = itemAttributesData.Type.Name;
            }
          }
          else if (propertyName == "FeeAccount")
          {
            if (this.FeeAccount == null)
            {
              // Same null replacement as FeeComponent, repeated in the branches below: each one
              // raises that property's notification a second time with the empty instance.
              this.FeeAccount = new PartyMstData();
            }
          }
          else if (propertyName == "SubjectList")
          {
            if (this.SubjectList == null)
            {
              this.SubjectList = new List<CommonMstData>();
            }
          }
          else if (propertyName == "FeeComponentList")
          {
            if (this.FeeComponentList == null)
            {
              this.FeeComponentList = new List<CommonMstData>();
            }
          }
          else if (propertyName == "Class")
          {
            if (this.Class == null)
            {
              this.Class = new CommonMstData();
            }
          }
          else if (propertyName == "FeeStructure")
          {
            if (this.FeeStructure == null)
            {
              this.FeeStructure = new CommonMstData();
            }
          }
          else if (propertyName == "Reason")
          {
            if (this.Reason == null)
            {
              this.Reason = new CommonMstData();
            }
          }
          else if (propertyName == "PenaltyAccount")
          {
            if (this.PenaltyAccount == null)
            {
              this.PenaltyAccount = new PartyMstData();
            }
          }
          else if (propertyName == "BankName")
          {
            if (this.BankName == null)
            {
              this.BankName = new CommonMstData();
            }
          }
          else if (propertyName == "Student")
          {
            if (this.Student == null)
            {
              this.Student = new CommonMstData();
            }
          }
          else if (propertyName == "Section")
          {
            if (this.Section == null)
            {
              this.Section = new CommonMstData();
            }
          }
          else if (propertyName == "Executive")
          {
            if (this.Executive == null)
            {
              this.Executive = new CommonMstData();
            }
          }
          else if (propertyName == "VoucherType")
          {
            if (this.VoucherType == null)
            {
              this.VoucherType = new CommonMstData();
            }
          }
          else if (propertyName == "LateFeeAmount" || propertyName == "ReceivedAmount" || propertyName == "AlreadyGivenDisc")
          {
            // Example: fee 1000, received 300, earlier discount 100 and late fee 50 give 1000 -
            // 300 - 100 + 50 = 650. Setting PayableAmount triggers no branch, so BalanceDue is not
            // recomputed here; only the AmountPaid and Discount handlers change it.
            this.PayableAmount = (this.feeAmount - this.receivedAmount - this.alreadyGivenDisc) + this.lateFeeAmount;
            // Runs after the new payable is stored, so the summary refresh happens with this
            // line's updated value in place.
            _viewModel.UpdateSummaryDataforFeeCollection();
          }
          else if (propertyName == "AmountPaid")
          {
            // Skipped while the Discount handler is assigning AmountPaid itself.
            if (!this.isDiscountHit)
            {
              // Records the entered amount as the gross payment that any later discount is carved
              // out of.
              this.dummyAmtPaid = this.amountPaid;
              // Setting Discount runs the Discount branch synchronously before control returns
              // here. With dummyAmtPaid above 0, that branch reassigns AmountPaid from
              // dummyAmtPaid, computes BalanceDue and calls both view-model updates, which then
              // run again below.
              this.Discount = 0;
              // Example: payable 650 with 500 paid leaves 650 - (500 + 0) = 150.
              this.BalanceDue = this.payableAmount - (this.amountPaid + this.discount);
              _viewModel.UpdateAmountPaidInBodyForFeeCollection();
              // A line with nothing paid shows a zero balance rather than its payable amount. This
              // override is applied after UpdateAmountPaidInBodyForFeeCollection has already run.
              if (this.AmountPaid == 0)
              {
                this.BalanceDue = 0;
              }
              _viewModel.UpdateSummaryDataforFeeCollection();
            }
          }
          else if (propertyName == "FeeAmount")
          {
            // Same formula as above, so received amount and earlier discount are subtracted here
            // too.
            this.PayableAmount = (this.feeAmount - this.receivedAmount - this.alreadyGivenDisc) + this.lateFeeAmount;
            // Same ordering as the branch above: the summary refresh follows the new
            // PayableAmount.
            _viewModel.UpdateSummaryDataforFeeCollection();
          }
          else if (propertyName == "Discount")
          {
            if (!this.isDiscountHit)
            {
              // Set before any assignment below, so the nested AmountPaid and Discount setters
              // only store and notify.
              this.isDiscountHit = true;

              // No discount is accepted until an amount has been paid on the line. With a negative
              // dummyAmtPaid, neither sub-branch runs and AmountPaid is left unchanged.
              if (this.dummyAmtPaid == 0)
              {
                // Raises Discount again, but the guard skips this branch.
                this.Discount = 0;
              }
              else if (dummyAmtPaid > 0)
              {
                // Zero, or exactly 0.01 when compared as a double, restores AmountPaid to the full
                // entered amount. A 0.01 discount itself is kept, so it still lowers BalanceDue by
                // 0.01.
                if (this.discount == 0 || Convert.ToDouble(this.discount) == 0.01)
                {
                  // Because isDiscountHit is set, this assignment neither clears Discount nor
                  // records a new dummyAmtPaid.
                  this.AmountPaid = this.dummyAmtPaid;
                }
                else if (this.Discount > this.dummyAmtPaid)
                {
                  // A discount larger than the amount paid is rejected: Discount goes back to 0
                  // and AmountPaid to the gross figure.
                  this.Discount = 0;
                  this.AmountPaid = this.dummyAmtPaid;
                }
                else
                {
                  // The discount comes out of the payment. Example: dummyAmtPaid 500 and discount
                  // 100 give AmountPaid 400; with payable 650, BalanceDue is 650 - (400 + 100) =
                  // 150, the same as without the discount.
                  this.AmountPaid = this.dummyAmtPaid - this.discount;
                }
              }
              // When dummyAmtPaid is positive, amountPaid + discount equals dummyAmtPaid in every
              // case except the 0.01 one, so the balance depends on the gross payment, not on how
              // it is split.
              this.BalanceDue = this.payableAmount - (this.amountPaid + this.discount);

              // Cleared before the view-model calls, so any AmountPaid or Discount change made
              // during those calls runs the handlers normally.
              this.isDiscountHit = false;
              // Both updates run here even when this branch was entered from the AmountPaid
              // handler, which calls them again afterwards.
              _viewModel.UpdateAmountPaidInBodyForFeeCollection();
              _viewModel.UpdateSummaryDataforFeeCollection();
            }
          }
          else if (propertyName == "IncomeAccount")
          {
            if (this.IncomeAccount == null)
            {
              this.IncomeAccount = new PartyMstData();
            }
          }
          else if (propertyName == "CashCardAccount")
          {
            if (this.CashCardAccount == null)
            {
              this.CashCardAccount = new PartyMstData();
            }
          }
        }
      }
    }

    public List<CommonMstData> FeeComponentList
    {
      get { return feeComponentList; }
      set
      {
        feeComponentList = value;
        FirePropertyChanged("FeeComponentList");
      }
    }

    public List<CommonMstData> SubjectList
    {
      get { return subjectList; }
      set
      {
        subjectList = value;
        FirePropertyChanged("SubjectList");
      }
    }

    public long FeeRec_TransId
    {
      get { return feeRec_TransId; }
      set
      {
        feeRec_TransId = value;
        FirePropertyChanged("FeeRec_TransId");
      }
    }

    public long FeeRecTransId
    {
      get { return feeRecTransId; }
      set
      {
        feeRecTransId = value;
        FirePropertyChanged("FeeRecTransId");
      }
    }

    public string ProductType
    {
      get { return productType; }
      set
      {
        productType = value;
        FirePropertyChanged("ProductType");
      }
    }

    public string VoucherSeries
    {
      get { return voucherSeries; }
      set
      {
        voucherSeries = value;
        FirePropertyChanged("VoucherSeries");
      }
    }

    public int VoucherNo
    {
      get { return voucherNo; }
      set
      {
        voucherNo = value;
        FirePropertyChanged("VoucherNo");
      }
    }

    public decimal AlreadyReceivedAmount
    {
      get { return alreadyReceivedAmount; }
      set
      {
        alreadyReceivedAmount = value;
        FirePropertyChanged("AlreadyReceivedAmount");
      }
    }

    public string Mobile
    {
      get { return mobile; }
      set
      {
        mobile = value;
        FirePropertyChanged("Mobile");
      }
    }

    public int Month
    {
      get { return month; }
      set
      {
        month = value;
        FirePropertyChanged("Month");
      }
    }

    public string HallTicketNo
    {
      get { return hallTicketNo; }
      set
      {
        hallTicketNo = value;
        FirePropertyChanged("HallTicketNo");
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

    public DateTime RefBillDate
    {
      get { return refBillDate; }
      set
      {
        refBillDate = value;
        FirePropertyChanged("RefBillDate");
      }
    }

    /// <summary>
    /// RefBillDateAsString and RefBillDateAsyyyyMMdd return the same yyyy-MM-dd text. Setting
    /// RefBillDate raises only "RefBillDate", not any of these derived names.
    /// </summary>
    public string RefBillDateAsString
    {
      get { return refBillDate.ToString("yyyy-MM-dd"); }
    }

    public string RefBillDateAsyyyyMMdd
    {
      get { return refBillDate.ToString("yyyy-MM-dd"); }
    }

    public string RefBillDateAsddMMyyyy
    {
      get { return refBillDate.ToString("dd-MM-yyyy"); }
    }

    public string RefBillDateAsMMddyyyy
    {
      get { return refBillDate.ToString("MM-dd-yyyy"); }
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

    public CommonMstData Section
    {
      get { return section; }
      set
      {
        section = value;
        FirePropertyChanged("Section");
      }
    }

    public string AdmissionNo
    {
      get { return admissionNo; }
      set
      {
        admissionNo = value;
        FirePropertyChanged("AdmissionNo");
      }
    }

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
    /// Derived from Date; setting Date raises only "Date", not this name.
    /// </summary>
    public string DateAsyyyyMMdd
    {
      get { return date.ToString("yyyy-MM-dd"); }
    }

    public CommonMstData Student
    {
      get { return student; }
      set
      {
        student = value;
        FirePropertyChanged("Student");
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

    public DateTime ChequeDate
    {
      get { return chequeDate; }
      set
      {
        chequeDate = value;
        FirePropertyChanged("ChequeDate");
      }
    }

    public string InstrumentNo
    {
      get { return instrumentNo; }
      set
      {
        instrumentNo = value;
        FirePropertyChanged("InstrumentNo");
      }
    }

    public string InstrumentType
    {
      get { return instrumentType; }
      set
      {
        instrumentType = value;
        FirePropertyChanged("InstrumentType");
      }
    }

    public string InstrumentDetails
    {
      get { return instrumentDetails; }
      set
      {
        instrumentDetails = value;
        FirePropertyChanged("InstrumentDetails");
      }
    }

    public CommonMstData BankName
    {
      get { return bankName; }
      set
      {
        bankName = value;
        FirePropertyChanged("BankName");
      }
    }

    public decimal Cash
    {
      get { return cash; }
      set
      {
        cash = value;
        FirePropertyChanged("Cash");
      }
    }

    public decimal Card
    {
      get { return card; }
      set
      {
        card = value;
        FirePropertyChanged("Card");
      }
    }

    public decimal AmounttobePaid
    {
      get { return amounttobePaid; }
      set
      {
        amounttobePaid = value;
        FirePropertyChanged("AmounttobePaid");
      }
    }

    public PartyMstData PenaltyAccount
    {
      get { return penaltyAccount; }
      set
      {
        penaltyAccount = value;
        FirePropertyChanged("PenaltyAccount");
      }
    }

    public decimal PPD
    {
      get { return ppd; }
      set
      {
        ppd = value;
        FirePropertyChanged("PPD");
      }
    }

    public decimal LateFeeAmountfromDB
    {
      get { return lateFeeAmountfromDB; }
      set
      {
        lateFeeAmountfromDB = value;
        FirePropertyChanged("LateFeeAmountfromDB");
      }
    }

    public int LateDays
    {
      get { return lateDays; }
      set
      {
        lateDays = value;
        FirePropertyChanged("LateDays");
      }
    }

    public int Select
    {
      get { return select; }
      set
      {
        select = value;
        FirePropertyChanged("Select");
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

    /// <summary>
    /// Auto-property: unlike the other properties here, setting it raises no PropertyChanged.
    /// </summary>
    public int RNo { get; set; }

    /// <summary>
    /// Setting this recomputes PayableAmount and refreshes the summary.
    /// </summary>
    public decimal AlreadyGivenDisc
    {
      get { return alreadyGivenDisc; }
      set
      {
        alreadyGivenDisc = value;
        FirePropertyChanged("AlreadyGivenDisc");
      }
    }

    public int Status
    {
      get { return status; }
      set
      {
        status = value;
        FirePropertyChanged("Status");
      }
    }

    public int IsExaminationFee
    {
      get { return isExaminationFee; }
      set
      {
        isExaminationFee = value;
        FirePropertyChanged("IsExaminationFee");
      }
    }

    public int IsTransportationFee
    {
      get { return isTransportationFee; }
      set
      {
        isTransportationFee = value;
        FirePropertyChanged("IsTransportationFee");
      }
    }

    /// <summary>
    /// Unlike most object properties here, a null AcademicPeriod is kept rather than replaced; the
    /// same holds for Subject.
    /// </summary>
    public CommonMstData AcademicPeriod
    {
      get { return academicPeriod; }
      set
      {
        academicPeriod = value;
        FirePropertyChanged("AcademicPeriod");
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

    public string SubjectName
    {
      get { return subjectName; }
      set
      {
        subjectName = value;
        FirePropertyChanged("SubjectName");
      }
    }

    public CommonMstData Subject
    {
      get { return subject; }
      set
      {
        subject = value;
        FirePropertyChanged("Subject");
      }
    }

    public CommonMstData Class
    {
      get { return stdClass; }
      set
      {
        stdClass = value;
        FirePropertyChanged("Class");
      }
    }

    public CommonMstData FeeStructure
    {
      get { return feeStructure; }
      set
      {
        feeStructure = value;
        FirePropertyChanged("FeeStructure");
      }
    }

    /// <summary>
    /// A component with a positive Id also sets ProductType from its attributes; null is replaced
    /// by an empty CommonMstData.
    /// </summary>
    public CommonMstData FeeComponent
    {
      get { return feeComponent; }
      set
      {
        feeComponent = value;
        FirePropertyChanged("FeeComponent");
      }
    }

    public PartyMstData FeeAccount
    {
      get { return feeAccount; }
      set
      {
        feeAccount = value;
        FirePropertyChanged("FeeAccount");
      }
    }

    public string LineInfo
    {
      get { return lineInfo; }
      set
      {
        lineInfo = value;
        FirePropertyChanged("LineInfo");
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

    /// <summary>
    /// DueDateAsString and DueDateAsyyyyMMdd give the same yyyy-MM-dd text. Setting DueDate raises
    /// only "DueDate", not these derived names.
    /// </summary>
    public string DueDateAsString
    {
      get { return dueDate.ToString("yyyy-MM-dd"); }
    }

    public string DueDateAsyyyyMMdd
    {
      get { return dueDate.ToString("yyyy-MM-dd"); }
    }

    public string DueDateAsddMMyyyy
    {
      get { return dueDate.ToString("dd-MM-yyyy"); }
    }

    public string DueDateAsMMddyyyy
    {
      get { return dueDate.ToString("MM-dd-yyyy"); }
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

    /// <summary>
    /// Setting this recomputes PayableAmount, but not AmountPaid or BalanceDue.
    /// </summary>
    public decimal FeeAmount
    {
      get { return feeAmount; }
      set
      {
        feeAmount = value;
        FirePropertyChanged("FeeAmount");
      }
    }

    public decimal ReceivedAmount
    {
      get { return receivedAmount; }
      set
      {
        receivedAmount = value;
        FirePropertyChanged("ReceivedAmount");
      }
    }

    /// <summary>
    /// Outside the AmountPaid handler, setting this rederives AmountPaid from dummyAmtPaid, and the
    /// handler may reset the stored value to 0.
    /// </summary>
    public decimal Discount
    {
      get { return discount; }
      set
      {
        discount = value;
        FirePropertyChanged("Discount");
      }
    }

    /// <summary>
    /// Has no side effect of its own; it is written by the AmountPaid and Discount handlers.
    /// </summary>
    public decimal BalanceDue
    {
      get { return balanceDue; }
      set
      {
        balanceDue = value;
        FirePropertyChanged("BalanceDue");
      }
    }

    /// <summary>
    /// Derived from FeeAmount, ReceivedAmount, AlreadyGivenDisc and LateFeeAmount whenever any of
    /// those is set. A direct assignment is overwritten by the next such change.
    /// </summary>
    public decimal PayableAmount
    {
      get { return payableAmount; }
      set
      {
        payableAmount = value;
        FirePropertyChanged("PayableAmount");
      }
    }

    /// <summary>
    /// Setting this records it as the gross payment, resets Discount to 0 and recomputes
    /// BalanceDue.
    /// </summary>
    public decimal AmountPaid
    {
      get { return amountPaid; }
      set
      {
        amountPaid = value;
        FirePropertyChanged("AmountPaid");
      }
    }

    public decimal LateFeeAmount
    {
      get { return lateFeeAmount; }
      set
      {
        lateFeeAmount = value;
        FirePropertyChanged("LateFeeAmount");
      }
    }

    public PartyMstData IncomeAccount
    {
      get { return incomeAccount; }
      set
      {
        incomeAccount = value;
        FirePropertyChanged("IncomeAccount");
      }
    }

    public PartyMstData CashCardAccount
    {
      get { return cashCardAccount; }
      set
      {
        cashCardAccount = value;
        FirePropertyChanged("CashCardAccount");
      }
    }

  }
}
