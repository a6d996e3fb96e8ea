/*
 * Holds one editable line of a final bill (service, operation, doctor and medicine selections,
 * quantities, amounts, discounts and pending-item references) for binding to a view. Every
 * notifying setter stores its value and then calls FirePropertyChanged. That method raises
 * PropertyChanged and then reacts to certain property names. It replaces null master-data
 * selections with fresh CommonMstData objects, recomputes FinalNet when BillDiscAfterNet changes,
 * and asks the owning HSPFinalBillViewModel to refresh its other-services and operations-receipts
 * footers when Amount, Net or FinalNet change. The view model is the only shared state and comes
 * only through the one-argument constructor, so rows built without it still notify but refresh no
 * footers.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class HSPFinalBillOtherServicesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with an empty handler, so the event is never null and the check in
        /// FirePropertyChanged always passes. The name-based follow-up work therefore runs whether
        /// or not anything is bound.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        private MasterPropertiesHelper _mph;
        /// <summary>
        /// The owner whose footer totals are refreshed on Amount, Net and FinalNet changes. It
        /// stays null after the parameterless constructor, and each refresh is then skipped by a
        /// null check rather than failing.
        /// </summary>
        public HospitalManagementModel.HSPFinalBillViewModel _finalBillViewModel;

        #region Constructor

        /// <summary>
        /// Links the row to the view model that owns the footers, so later amount changes on this
        /// row reach its totals.
        /// </summary>
        public HSPFinalBillOtherServicesBodyData(HospitalManagementModel.HSPFinalBillViewModel viewmodel)
        {
            _finalBillViewModel = viewmodel;
            _mph = new MasterPropertiesHelper();
        }
        /// <summary>
        /// Leaves _finalBillViewModel and _mph null. Every other field keeps its initializer, so
        /// the row starts with quantity 1, empty CommonMstData selections, zero amounts, and the
        /// construction time as PendingDate and VisitDate.
        /// </summary>
        public HSPFinalBillOtherServicesBodyData()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises the event before any reaction. Subscribers therefore see the value just assigned,
        /// such as a null Services or an old FinalNet, before the replacement or recomputation
        /// below runs. Setters never compare old and new values, so assigning an unchanged value
        /// repeats the notification and the follow-up work.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null or empty name raises nothing and triggers no follow-up work.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // A null Services is replaced through the setter, which re-enters this method.
                    // The second pass finds a non-null value and stops, so subscribers get two
                    // Services notifications: first carrying null, then the new instance.
                    if (propertyName.Equals("Services"))
                    {
                        if (Services == null)
                        {
                            Services = new CommonMstData();
                        }
                    }

                    // Handled the same way as Services. Both checks sit outside the name chain
                    // below, so they run before and apart from the DiscRate exclusion.
                    if (propertyName == "Medicines")
                    {
                        if (Medicines == null)
                        {
                            Medicines = new CommonMstData();
                        }
                    }

                    // DiscRate stops here. The rate is only stored and announced, and no Disc, Net
                    // or footer value is derived from it in this class.
                    if (!propertyName.Equals("DiscRate"))
                    {
                        // Amount goes straight to the owner: the other-services footer is
                        // refreshed first, then the operations-receipts footer. Net and FinalNet
                        // are not derived from Amount here.
                        if (propertyName.Equals("Amount"))
                        {
                            if (_finalBillViewModel != null)
                            {
                                _finalBillViewModel.UpdateOtherServicesFooterData();
                                _finalBillViewModel.UpdateOperationsReceiptsFooterData();
                            }
                        }
                        else if (!propertyName.Equals("ServicesAddDiscount") && propertyName != "AddlDisc")
                        {
                            // ServicesAddDiscount and AddlDisc never get this far. A
                            // BillDiscAfterNet change sets FinalNet through its setter, which
                            // re-enters this method as FinalNet and so refreshes the footers. For
                            // example, Net 500 and BillDiscAfterNet 50 give FinalNet 450.
                            if (propertyName == "BillDiscAfterNet")
                            {
                                FinalNet = Net - BillDiscAfterNet;
                            }
                            else if (propertyName.Equals("Net") || propertyName.Equals("FinalNet"))
                            {
                                // Reached for Net and FinalNet alike. A Net change refreshes the
                                // footers but leaves FinalNet alone. If Net moves from 500 to 600
                                // with BillDiscAfterNet 50, FinalNet stays 450 until
                                // BillDiscAfterNet is assigned again.
                                if (_finalBillViewModel != null)
                                {
                                    _finalBillViewModel.UpdateOtherServicesFooterData();
                                    _finalBillViewModel.UpdateOperationsReceiptsFooterData();
                                }
                            }
                            else if (propertyName.Equals("Operations"))
                            {
                                // Null Operations and Doctors are replaced the same way as
                                // Services, producing a second notification that carries the new
                                // instance.
                                if (Operations == null)
                                {
                                    Operations = new CommonMstData();
                                }
                            }
                            else if (propertyName.Equals("Doctors"))
                            {
                                if (Doctors == null)
                                {
                                    Doctors = new CommonMstData();
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Class Level Declarations



        #region BODY

        /// <summary>
        /// Selections start as empty CommonMstData objects rather than null, the same state
        /// FirePropertyChanged restores when null is assigned.
        /// </summary>
        private CommonMstData services = new CommonMstData();

        private int rNo = 0;

        private int pendingTypeId = 0;

        private decimal amount = 0;

        private long pendingId = 0;

        private string errorLabel = string.Empty;

        private string toolTip = string.Empty;

        private long againstRNo = 0;

        private int menuItemId = 0;

        private string narration = string.Empty;

        private decimal net = 0;

        private decimal discRate = 0;

        private decimal disc = 0;

        private string voucherNo = string.Empty;

        private string code = string.Empty;

        private string description = string.Empty;

        private decimal pendingBalanceAmount = 0;

        /// <summary>
        /// Read once at construction, time of day included. VisitDate below is set the same way.
        /// </summary>
        private DateTime pendingDate = DateTime.Now;

        private decimal pendingAmount = 0;

        /// <summary>
        /// A new row counts as one unit until a caller changes it.
        /// </summary>
        private decimal qty = 1;

        private string narration1 = string.Empty;

        private string narration2 = string.Empty;

        /// <summary>
        /// The only input, besides net, to the FinalNet recomputation. Otherwise finalNet holds
        /// whatever a caller last assigned.
        /// </summary>
        private decimal billDiscAfterNet = 0;

        private decimal finalNet = 0;

        private long pendingBranchId = 0;

        private long pendingPartyId = 0;

        private long pendingSalesAccountId = 0;

        private long againestTransId = 0;

        #endregion

        #region OPERATIONS

        private CommonMstData operations = new CommonMstData();

        private CommonMstData doctors = new CommonMstData();

        private string operationDate = string.Empty;

        #endregion
        #region MEDICINE

        private CommonMstData medicines = new CommonMstData();

        private decimal medicineQty = 0;

        private string route = string.Empty;

        private string frequency = string.Empty;

        private string food = string.Empty;

        private string duration = string.Empty;

        private string lineInfo = string.Empty;

        #endregion

        #region DOCTORS VALID

        private DateTime visitDate = DateTime.Now;

        private string visitTime = string.Empty;

        #endregion

        #region OPERATIONS

        private string operationTime = string.Empty;

        #endregion

        #region TOTAL




        private decimal servicesAddDiscount = 0;

        private decimal totalAmount = 0;

        private decimal card = 0;

        private decimal cash = 0;

        private decimal balance = 0;



        #endregion

        #region FOOTER

        private decimal visitFee = 0;

        private decimal grossMinusDisc = 0;

        private decimal gross = 0;

        #endregion

        #endregion

        #region Properties

        #region BODY

        /// <summary>
        /// Gross, GrossMinusDisc and VisitFee are stored as assigned. Nothing in this class derives
        /// them from Amount, Disc or Net, and setting them triggers no footer refresh.
        /// </summary>
        public decimal Gross
        {
            get { return gross; }
            set
            {
                gross = value;
                FirePropertyChanged("Gross");
            }
        }



        public decimal GrossMinusDisc
        {
            get { return grossMinusDisc; }
            set
            {
                grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal VisitFee
        {
            get { return visitFee; }
            set
            {
                visitFee = value;
                FirePropertyChanged("VisitFee");

            }
        }



        #endregion



        #region DOCTORS VALID

        /// <summary>
        /// The payment fields are independent. Setting Card or Cash does not update Balance or
        /// TotalAmount here, and none of them reaches the owner's footers.
        /// </summary>
        public decimal TotalAmount
        {
            get { return totalAmount; }
            set
            {
                totalAmount = value;
                FirePropertyChanged("TotalAmount");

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


        public decimal Cash
        {
            get { return cash; }
            set
            {
                cash = value;
                FirePropertyChanged("Cash");

            }
        }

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
        /// Raises PropertyChanged but is excluded by name from any recomputation or footer refresh.
        /// </summary>
        public decimal ServicesAddDiscount
        {
            get { return servicesAddDiscount; }
            set
            {
                servicesAddDiscount = value;
                FirePropertyChanged("ServicesAddDiscount");

            }
        }

        public DateTime VisitDate
        {
            get { return visitDate; }
            set
            {
                visitDate = value;
                FirePropertyChanged("VisitDate");

            }
        }

        public string VisitTime
        {
            get { return visitTime; }
            set
            {
                visitTime = value;
                FirePropertyChanged("VisitTime");

            }
        }

        #endregion

        #region MEDICINE

        /// <summary>
        /// Null is not kept: FirePropertyChanged swaps in a new CommonMstData before this setter
        /// returns.
        /// </summary>
        public CommonMstData Medicines
        {
            get { return medicines; }
            set
            {
                medicines = value;
                FirePropertyChanged("Medicines");

            }
        }

        public decimal MedicineQty
        {
            get { return medicineQty; }
            set
            {
                medicineQty = value;
                FirePropertyChanged("MedicineQty");

            }
        }

        public string Route
        {
            get { return route; }
            set
            {
                route = value;
                FirePropertyChanged("Route");

            }
        }

        public string Frequency
        {
            get { return frequency; }
            set
            {
                frequency = value;
                FirePropertyChanged("Frequency");

            }
        }
        public string Food
        {
            get { return food; }
            set
            {
                food = value;
                FirePropertyChanged("Food");
            }
        }

        public string Duration
        {
            get { return duration; }
            set
            {
                duration = value;
                FirePropertyChanged("Duration");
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

        #endregion

        #region OPERATIONS

       /// <summary>
       /// Kept as text, unlike VisitDate and PendingDate, which are DateTime values.
       /// </summary>
       public string OperationDate
        {
            get { return operationDate; }
            set
            {
                operationDate = value;
                FirePropertyChanged("OperationDate");

            }
        }

        public string OperationTime
        {
            get { return operationTime; }
            set
            {
                operationTime = value;
                FirePropertyChanged("operationTime");

            }
        }

        /// <summary>
        /// Like Medicines, assigning null ends with a fresh CommonMstData and two notifications.
        /// </summary>
        public CommonMstData Doctors
        {
            get { return doctors; }
            set
            {
                doctors = value;
                FirePropertyChanged("Doctors");

            }
        }

        public long PendingBranchId
        {
            get { return pendingBranchId; }
            set
            {
                pendingBranchId = value;
                FirePropertyChanged("PendingBranchId");

            }
        }

        public long PendingPartyId
        {
            get { return pendingPartyId; }
            set
            {
                pendingPartyId = value;
                FirePropertyChanged("PendingPartyId");

            }
        }

        public long PendingSalesAccountId
        {
            get { return pendingSalesAccountId; }
            set
            {
                pendingSalesAccountId = value;
                FirePropertyChanged("PendingSalesAccountId");

            }
        }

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
        /// Each assignment, even of the same value, recomputes FinalNet as Net minus this value
        /// and, through FinalNet, refreshes the owner's footers.
        /// </summary>
        public decimal BillDiscAfterNet
        {
            get { return billDiscAfterNet; }
            set
            {
                billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");

            }
        }

        /// <summary>
        /// Can also be set directly, which refreshes the footers too. The next BillDiscAfterNet
        /// assignment overwrites it.
        /// </summary>
        public decimal FinalNet
        {
            get { return finalNet; }
            set
            {
                finalNet = value;
                FirePropertyChanged("FinalNet");

            }
        }

        #endregion

        #region BODY

        public string Narration1
        {
            get { return narration1; }
            set
            {
                narration1 = value;
                FirePropertyChanged("Narration1");

            }
        }

        public string Narration2
        {
            get { return narration2; }
            set
            {
                narration2 = value;
                FirePropertyChanged("Narration2");

            }
        }

        public decimal Qty
        {
            get { return qty; }
            set
            {
                qty = value;
                FirePropertyChanged("Qty");

            }
        }

        public decimal PendingAmount
        {
            get { return pendingAmount; }
            set
            {
                pendingAmount = value;
                FirePropertyChanged("PendingAmount");

            }
        }

        public DateTime PendingDate
        {
            get { return pendingDate; }
            set
            {
                pendingDate = value;
                FirePropertyChanged("PendingDate");

            }
        }

        public decimal PendingBalanceAmount
        {
            get { return pendingBalanceAmount; }
            set
            {
                pendingBalanceAmount = value;
                FirePropertyChanged("PendingBalanceAmount");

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

        public string Code
        {
            get { return code; }
            set
            {
                code = value;
                FirePropertyChanged("Code");

            }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");

            }
        }

        public decimal DiscRate
        {
            get { return discRate; }
            set
            {
                discRate = value;
                FirePropertyChanged("DiscRate");

            }
        }

        /// <summary>
        /// Stored and announced only. It is not subtracted from Amount or Net here, so callers must
        /// keep Net in step themselves.
        /// </summary>
        public decimal Disc
        {
            get { return disc; }
            set
            {
                disc = value;
                FirePropertyChanged("Disc");

            }
        }

        /// <summary>
        /// Each assignment refreshes the owner's footers but does not recompute FinalNet.
        /// </summary>
        public decimal Net
        {
            get { return net; }
            set
            {
                net = value;
                FirePropertyChanged("Net");

            }
        }

        public string Narration
        {
            get { return narration; }
            set
            {
                narration = value;
                FirePropertyChanged("Narration");

            }
        }


        public long AgainstRNo
        {
            get { return againstRNo; }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");

            }
        }

        /// <summary>
        /// Assigning null yields a fresh CommonMstData and a second notification.
        /// </summary>
        public CommonMstData Services
        {
            get { return services; }
            set
            {
                services = value;
                FirePropertyChanged("Services");

            }
        }


        public CommonMstData Operations
        {
            get { return operations; }
            set
            {
                operations = value;
                FirePropertyChanged("Operations");

            }
        }

        public int PendingTypeId
        {
            get { return pendingTypeId; }
            set
            {
                pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");

            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");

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

        public long PendingId
        {
            get { return pendingId; }
            set
            {
                pendingId = value;
                FirePropertyChanged("PendingId");

            }
        }

        /// <summary>
        /// With a view model attached, each assignment runs both footer refreshes, so loading many
        /// rows one by one refreshes the footers once per row.
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set
            {
                amount = value;
                FirePropertyChanged("Amount");

            }
        }


        /// <summary>
        /// RNo and MenuItemId raise no PropertyChanged, so views that rely on notifications do not
        /// refresh when these change.
        /// </summary>
        public int RNo
        {
            get { return rNo; }
            set { rNo = value; }
        }

        public int MenuItemId
        {
            get { return menuItemId; }
            set { menuItemId = value; }
        }
        #endregion

        #endregion
    }
}
