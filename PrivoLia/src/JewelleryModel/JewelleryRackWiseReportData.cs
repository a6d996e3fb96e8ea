/*
 * Holds one row of a rack-wise jewellery report: the date, the rack as a CommonMstData object, the
 * voucher identifiers, the product, input and output quantities, and five formula text columns.
 * Most setters notify through FirePropertyChanged. That method also puts a new empty CommonMstData
 * back into Rack when Rack is set to null while a handler is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia.JewelleryModel
{
    public class JewelleryRackWiseReportData: INotifyPropertyChanged
    {
        
        private string date = string.Empty;
        /// <summary>
        /// Starts as a new instance, so Rack is not null until something assigns null.
        /// </summary>
        private CommonMstData rack = new CommonMstData();
        /// <summary>
        /// Set to the current local date and time when the instance is created.
        /// </summary>
        private DateTime asAtDate = DateTime.Now;

        public string Date
        {
            get
            {
                return date;
            }

            set
            {
                date = value;

                FirePropertyChanged("Date");
            }
        }
        public CommonMstData Rack
        {
            get { return rack; }
            // A null value is stored first; FirePropertyChanged then replaces it, but only when
            // PropertyChanged has a subscriber.
            set { rack = value; FirePropertyChanged("Rack"); }
        }
        public DateTime AsAtDate
        {
            get
            {
                return asAtDate;
            }

            set
            {
                asAtDate = value;

                FirePropertyChanged("AsAtDate");
            }
        }
        public string VS
        {
            get { return vS; }
            set { vS = value; FirePropertyChanged("VS"); }
        }

        public string VN
        {
            get { return vN; }
            set { vN = value; FirePropertyChanged("VN"); }
        }

        public string VoucherNo
        {
            get { return voucherNo; }
            set { voucherNo = value; FirePropertyChanged("VoucherNo"); }
        }

        public string TranscationName
        {
            get { return transcationName; }
            set { transcationName = value; FirePropertyChanged("TranscationName"); }
        }

        public string Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public decimal InputQty
        {
            get { return inputQty; }
            set { inputQty = value; FirePropertyChanged("InputQty"); }
        }

        public decimal OutputQty
        {
            get { return outputQty; }
            set { outputQty = value; FirePropertyChanged("OutputQty"); }
        }

        /// <summary>
        /// The formula setters do not notify, unlike the other setters in this class.
        /// </summary>
        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; }
        }
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; }
        }
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; }
        }
        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; }
        }
        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Trace: with a handler attached, setting Rack to null raises "Rack" with
                    // null. The code then sees null and assigns a new CommonMstData, which raises
                    // "Rack" a second time. This time Rack is not null, so it stops. With no
                    // handler, the outer check skips all of this and Rack stays null.
                    if(propertyName == "Rack")
                    {
                        if (Rack is null)
                        {
                            Rack = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// These backing fields are declared after the method. Member order does not matter in C#,
        /// and their initializers still run when the object is constructed.
        /// </summary>
        private string vS = string.Empty;
        private string vN = string.Empty;
        private string voucherNo = string.Empty;
        private string transcationName = string.Empty;
        private string product = string.Empty;
        private decimal inputQty = 0M;
        private decimal outputQty = 0.0M;
        private string formula1 = string.Empty;
        private string formula2 = string.Empty;
        private string formula3 = string.Empty;
        private string formula4 = string.Empty;
        private string formula5 = string.Empty;
    }
}
