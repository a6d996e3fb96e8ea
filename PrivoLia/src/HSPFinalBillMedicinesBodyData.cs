/*
 * Holds one medicine row of a final bill and keeps its discount, net and final net in step through
 * property-change notifications. Every notifying setter stores its value and calls
 * FirePropertyChanged, which raises PropertyChanged and then acts by property name. It recomputes
 * Disc and Net from Gross and the discount rate, resets a Disc above Gross to 0, sets FinalNet
 * from Net and BillDiscAfterNet, replaces a null Medicines or Unit with an empty CommonMstData,
 * and passes each Net change to the owning view model's medicines footer. Derived values go
 * through their own setters, so one change runs nested passes, such as Qty to Disc to Net to
 * footer. Gross is taken as given, and the tax, conversion and unit values are only stored and
 * announced.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System.ComponentModel;
using System;

namespace PrivoLia
{
    /// <summary>
    /// One medicine line. Qty, Rate, DiscRate and Disc changes derive Disc and Net from Gross. A
    /// Net change refreshes the medicines footer, and BillDiscAfterNet derives FinalNet.
    /// </summary>
    public class HSPFinalBillMedicinesBodyData : INotifyPropertyChanged
    {
        /// <summary>
        /// Null when the parameterless constructor is used. Setting Qty, Rate, DiscRate, Disc or
        /// Net on such an instance skips the footer update that each of these ends in through a
        /// Net change.
        /// </summary>
        public HospitalManagementModel.HSPFinalBillViewModel _finalBillViewModel;
        /// <summary>
        /// Created only by the constructor that takes a view model; the parameterless constructor
        /// leaves it null.
        /// </summary>
        PrivoLia.MasterPropertiesHelper _mph;
        CommonMstData medicines = new CommonMstData();
        decimal net = 0;
        decimal discRate = 0;
        decimal disc = 0;
        string narration = string.Empty;
        decimal rate = 0;
        /// <summary>
        /// Starts at 0, whereas an investigation line starts at 1.
        /// </summary>
        decimal qty = 0;
        decimal gross = 0;
        int rNo = 0;
        int pendingTypeId = 0;
        long pendingId = 0;
        long againstRNo = 0;
        /// <summary>
        /// Nothing in this class assigns ErrorLabel; it changes only when a caller sets it.
        /// </summary>
        string errorLabel = string.Empty;
        string voucherNo = string.Empty;
        string code = string.Empty;
        string description = string.Empty;
        decimal pendingBalanceAmount = 0;
        /// <summary>
        /// Kept as text here, whereas an investigation row keeps its pending date as a DateTime.
        /// </summary>
        string pendingDate = string.Empty;
        decimal pendingAmount = 0;
        string narration1 = string.Empty;
        string narration2 = string.Empty;
        CommonMstData unit = new CommonMstData();
        decimal conversionRate = 0;
        decimal conversionQty = 0;
        /// <summary>
        /// These tax values, like the conversion values above, are stored and announced only. None
        /// of them enters Disc, Net or FinalNet in this class.
        /// </summary>
        decimal vatRate = 0;
        decimal vat = 0;
        decimal cstRate = 0;
        decimal cst = 0;
        decimal stRate = 0;
        decimal st = 0;
        decimal cessRate = 0;
        decimal cess = 0;
        decimal vatInCC = 0;
        decimal grossMinusDisc = 0;
        decimal billDiscAfterNet = 0;
        decimal finalNet = 0;


        /// <summary>
        /// The setter does not compare values, so assigning the same bill discount again recomputes
        /// FinalNet from the current net. This is how FinalNet catches up after Net has changed.
        /// </summary>
        public decimal BillDiscAfterNet
        {
            get
            {
                return this.billDiscAfterNet;
            }
            set
            {
                this.billDiscAfterNet = value;
                FirePropertyChanged("BillDiscAfterNet");
            }
        }

        /// <summary>
        /// A directly assigned value is kept until BillDiscAfterNet is set again. The FinalNet
        /// notification re-enters FirePropertyChanged but matches no branch.
        /// </summary>
        public decimal FinalNet
        {
            get
            {
                return this.finalNet;
            }
            set
            {
                this.finalNet = value;
                FirePropertyChanged("FinalNet");
            }
        }

        /// <summary>
        /// Only stored and announced; nothing here derives it from Gross and Disc.
        /// </summary>
        public decimal GrossMinusDisc
        {
            get
            {
                return this.grossMinusDisc;
            }
            set
            {
                this.grossMinusDisc = value;
                FirePropertyChanged("GrossMinusDisc");
            }
        }

        public decimal VATInCC
        {
            get
            {
                return this.vatInCC;
            }
            set
            {
                this.vatInCC = value;
                FirePropertyChanged("VATInCC");
            }
        }

        public decimal VATRate
        {
            get
            {
                return vatRate;
            }
            set
            {
                vatRate = value;
                FirePropertyChanged("VATRate");
            }
        }
        public decimal VAT
        {
            get
            {
                return vat;
            }
            set
            {
                vat = value;
                FirePropertyChanged("VAT");
            }
        }

        public decimal CSTRate
        {
            get
            {
                return cstRate;
            }
            set
            {
                cstRate = value;
                FirePropertyChanged("CSTRate");
            }
        }
        public decimal CST
        {
            get
            {
                return cst;
            }
            set
            {
                cst = value;
                FirePropertyChanged("CST");
            }
        }

        public decimal STRate
        {
            get
            {
                return stRate;
            }
            set
            {
                stRate = value;
                FirePropertyChanged("STRate");
            }
        }

        public decimal ST
        {
            get
            {
                return st;
            }
            set
            {
                st = value;
                FirePropertyChanged("ST");
            }
        }

        public decimal CessRate
        {
            get
            {
                return this.cessRate;
            }
            set
            {
                cessRate = value;
                FirePropertyChanged("CessRate");
            }
        }
        public decimal Cess
        {
            get
            {
                return cess;
            }
            set
            {
                cess = value;
                FirePropertyChanged("Cess");
            }
        }

        public decimal ConversionQty
        {
            get
            {
                return this.conversionQty;
            }
            set
            {
                this.conversionQty = value;
                FirePropertyChanged("ConversionQty");
            }
        }
        public decimal ConversionRate
        {
            get
            {
                return conversionRate;
            }
            set
            {
                conversionRate = value;
                FirePropertyChanged("ConversionRate");
            }
        }

        public CommonMstData Unit
        {
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
                FirePropertyChanged("Unit");
            }
        }

        public string Narration1
        {
            get
            {
                return this.narration1;
            }
            set
            {
                this.narration1 = value;
                FirePropertyChanged("Narration1");
            }
        }

        public string Narration2
        {
            get
            {
                return this.narration2;
            }
            set
            {
                this.narration2 = value;
                FirePropertyChanged("Narration2");
            }
        }

        public decimal PendingAmount
        {
            get
            {
                return this.pendingAmount;
            }
            set
            {
                this.pendingAmount = value;
                FirePropertyChanged("PendingAmount");
            }
        }
        public string PendingDate
        {
            get
            {
                return this.pendingDate;
            }
            set
            {
                this.pendingDate = value;
                FirePropertyChanged("PendingDate");
            }
        }
        public decimal PendingBalanceAmount
        {
            get
            {
                return this.pendingBalanceAmount;
            }
            set
            {
                this.pendingBalanceAmount = value;
                FirePropertyChanged("PendingBalanceAmount");
            }
        }
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                FirePropertyChanged("Description");
            }
        }
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
                FirePropertyChanged("Code");
            }
        }
        public string VoucherNo
        {
            get
            {
                return this.voucherNo;
            }
            set
            {
                this.voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }

        public string ErrorLabel
        {
            get
            {
                return errorLabel;
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        public long AgainstRNo
        {
            get
            {
                return againstRNo;
            }
            set
            {
                againstRNo = value;
                FirePropertyChanged("AgainstRNo");
            }
        }
        /// <summary>
        /// Unlike the investigation row, this RNo raises PropertyChanged.
        /// </summary>
        public int RNo
        {
            get
            {
                return this.rNo;
            }
            set
            {
                this.rNo = value;
                FirePropertyChanged("RNo");
            }
        }
        public int PendingTypeId
        {
            get
            {
                return this.pendingTypeId;
            }
            set
            {
                this.pendingTypeId = value;
                FirePropertyChanged("PendingTypeId");
            }
        }

        public long PendingId
        {
            get
            {
                return this.pendingId;
            }
            set
            {
                this.pendingId = value;
                FirePropertyChanged("PendingId");
            }
        }

        /// <summary>
        /// Setting Gross recomputes nothing. Set it before Qty, Rate or DiscRate so that those
        /// changes see the new amount.
        /// </summary>
        public decimal Gross
        {
            get
            {
                return this.gross;
            }
            set
            {
                this.gross = value;
                FirePropertyChanged("Gross");
            }
        }
        /// <summary>
        /// Changing Qty re-applies the stored discount rate to Gross and discards any Disc entered
        /// directly. Example: Gross 500, DiscRate 10 and Disc set by hand to 80 give Net 420;
        /// setting Qty then resets Disc to 50 and Net to 450.
        /// </summary>
        public decimal Qty
        {
            get
            {
                return this.qty;
            }
            set
            {
                this.qty = value;
                FirePropertyChanged("Qty");
            }
        }
        public decimal Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
                FirePropertyChanged("Rate");
            }
        }
        public string Narration
        {
            get
            {
                return this.narration;
            }
            set
            {
                this.narration = value;
                FirePropertyChanged("Narration");
            }
        }

        /// <summary>
        /// Assigning the current rate again still re-runs the discount and refreshes the footer,
        /// because the setter never compares values.
        /// </summary>
        public decimal DiscRate
        {
            get
            {
                return discRate;
            }
            set
            {
                this.discRate = value;
                FirePropertyChanged("DiscRate");
            }
        }
        /// <summary>
        /// A Disc set here does not change DiscRate, so the two can disagree until DiscRate, Qty or
        /// Rate is set again.
        /// </summary>
        public decimal Disc
        {
            get
            {
                return disc;
            }
            set
            {
                this.disc = value;
                FirePropertyChanged("Disc");
            }
        }

        /// <summary>
        /// A Net assigned directly reaches the footer, but the next Qty, Rate, DiscRate or Disc
        /// change overwrites it.
        /// </summary>
        public decimal Net
        {
            get
            {
                return net;
            }
            set
            {
                this.net = value;
                FirePropertyChanged("Net");
            }
        }

        public CommonMstData Medicines
        {
            get
            {
                return this.medicines;
            }
            set
            {
                this.medicines = value;
                FirePropertyChanged("Medicines");
            }
        }

        /// <summary>
        /// The empty delegate keeps the event non-null, so the recalculations below always run,
        /// even with no subscriber.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Rows built here send Net changes to this view model's medicines footer. The field is
        /// public, so assigning it later redirects those updates.
        /// </summary>
        public HSPFinalBillMedicinesBodyData(HospitalManagementModel.HSPFinalBillViewModel viewmodel)
        {
            _finalBillViewModel = viewmodel;
            _mph = new MasterPropertiesHelper();
        }

        public HSPFinalBillMedicinesBodyData(){ }

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Raised before the recalculation below, so a Qty handler still sees the old
                    // Disc and Net. The nested Disc and Net notifications follow from the inner
                    // passes.
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    if (propertyName == "Medicines")
                    {
                        if (Medicines == null)
                        {
                            // A null Medicines is first announced as null; the replacement then
                            // re-enters once more, finds a non-null value and stops.
                            Medicines = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Unit")
                    {
                        if (Unit == null)
                        {
                            // Same pattern as Medicines: a null Unit is announced once as null,
                            // then replaced and announced again.
                            Unit = new CommonMstData();
                        }
                    }
                   
                    else if (propertyName.Equals("Qty") || propertyName.Equals("Rate"))
                    {
                        // Gross is not computed from Qty and Rate here; the current Gross and
                        // discount rate are used. Example: Gross 500 at rate 10 gives Disc 50 and
                        // Net 450. Setting Disc re-enters this method and sets Net, so Net and the
                        // footer are updated twice.
                        this.Disc = ((this.Gross * this.discRate) / 100);
                        this.Net = (this.Gross - this.Disc);

                    }
                    else if (propertyName.Equals("DiscRate"))
                    {
                        // Example: Gross 500 at DiscRate 10 gives v 450, Disc 50 and Net 450. The
                        // Disc assignment already sets Net through the Disc branch, so the next
                        // line sets it again.
                        decimal v = this.Gross - ((this.Gross * this.DiscRate) / 100);
                        // Gross minus v is algebraically Gross * DiscRate / 100, the same discount
                        // the Qty and Rate branch computes.
                        this.Disc = (this.Gross - v);
                        this.Net = (this.Gross - this.Disc);   
                    }
                    else if (propertyName.Equals("Disc"))
                    {
                        // Net is set before the check, so a discount above Gross first shows as a
                        // negative Net in the footer. Example: Gross 100 with Disc 150 gives Net
                        // -50. Disc then resets to 0, which re-enters this method and sets Net
                        // back to 100.
                        this.Net = (this.Gross - this.Disc);
                        if (this.Disc > this.Gross)
                            this.Disc = 0;                        
                    }
                    else if (propertyName.Equals("Net"))
                    {
                        // Every Net assignment reaches the footer, including repeated ones with an
                        // unchanged value.
                        if (_finalBillViewModel != null)
                            _finalBillViewModel.UpdateMedicinesFooterData();
                    }
                    else if (propertyName == "BillDiscAfterNet")
                    {
                        // Uses the current net, and a later Net change does not refresh FinalNet.
                        // Example: Net 450 with a bill discount of 20 gives FinalNet 430.
                        FinalNet = net - billDiscAfterNet;
                    }
                }
            }
        }


    }
}
