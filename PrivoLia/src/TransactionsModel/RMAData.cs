/*
 * Holds one row of serial, voucher and stock details as a bindable object. Each setter stores its
 * value and raises PropertyChanged through FirePropertyChanged. The only reaction is that a null
 * CMDSerialNo is replaced by a new CommonMstData. That replacement, like the notification itself,
 * happens only while a handler is subscribed. No property validates or adjusts another, so
 * quantities, flags and text fields hold exactly what callers assign.
 */
using System;
using System.ComponentModel;
using PrivoLia;

namespace PrivoLia.TransactionsModel
{
    public class RMAData : INotifyPropertyChanged
    {
        string serialNo = string.Empty;
        string voucherNo = string.Empty;
        /// <summary>
        /// The date is held as text and is never parsed here, so any string, including an empty
        /// one, is accepted.
        /// </summary>
        string date = string.Empty;
        string details = string.Empty;
        long againstTransId = 0;

        string engineNo = string.Empty;
        /// <summary>
        /// Set to the local current time when the object is created, so a fresh row starts with
        /// that moment rather than the default DateTime.
        /// </summary>
        DateTime manufacturingDate = DateTime.Now;
        /// <summary>
        /// These three are ints used like flags; nothing here limits them to 0 or 1.
        /// </summary>
        int autoIncrement = 0;
        int manualBarcode = 0;
        int isUnique = 0;
        /// <summary>
        /// No relation between the current, previous and valid quantities is enforced; each is set
        /// independently.
        /// </summary>
        decimal validAvailableQty = 0;
        decimal previousValidAvailableQty = 0;
        decimal previousQty = 0;
        string status = string.Empty;
        /// <summary>
        /// Starts as a new object, so readers of CMDSerialNo get a non-null value unless null is
        /// assigned while nobody is subscribed.
        /// </summary>
        CommonMstData cmdSerialNo = new CommonMstData();

        /// <summary>
        /// Stock and issue quantities are kept as strings; any conversion to numbers happens
        /// outside this class.
        /// </summary>
        string getStock = string.Empty;
        string issueQty = string.Empty;

        public CommonMstData CMDSerialNo
        {
            get { return cmdSerialNo; }
            set
            {
                cmdSerialNo = value;
                FirePropertyChanged("CMDSerialNo");
            }
        }

        public string Status
        {
            get { return status; }
            set
            {
                status = value;
                FirePropertyChanged("Status");
            }
        }

        public decimal PreviousQty
        {
            get { return previousQty; }
            set
            {
                previousQty = value;
                FirePropertyChanged("PreviousQty");
            }
        }

        public decimal ValidAvailableQty
        {
            get { return validAvailableQty; }
            set
            {
                validAvailableQty = value;
                FirePropertyChanged("ValidAvailableQty");
            }
        }

        public decimal PreviousValidAvailableQty
        {
            get { return previousValidAvailableQty; }
            // Behaves like the other setters, written on one line.
            set { previousValidAvailableQty = value; FirePropertyChanged("PreviousValidAvailableQty"); }
        }


        public DateTime ManufacturingDate
        {
            get { return manufacturingDate; }
            set
            {
                manufacturingDate = value;
                FirePropertyChanged("ManufacturingDate");
            }
        }

        public string EngineNo
        {
            get { return engineNo; }
            set
            {
                engineNo = value;
                FirePropertyChanged("EngineNo");
            }
        }


        public string SerialNo
        {
            get { return serialNo; } 
            set
            {
                serialNo = value;
                FirePropertyChanged("SerialNo");
            }
        }

        public string VoucherNo
        {
            get{ return voucherNo;}
            set
            {
                voucherNo = value;
                FirePropertyChanged("VoucherNo");
            }
        }
        public string Date
        {
            get { return date; }
            set
            {
                date = value;
                FirePropertyChanged("Date");
            }
        }

        public string Details
        {
            get{return details;}
            set
            {
                details = value;
                FirePropertyChanged("Details");
            }
        }

        public long AgainstTransId
        {
            get{ return againstTransId;}
            set
            {
                againstTransId = value;
                FirePropertyChanged("AgainstTransId");
            }
        }
        public int AutoIncrement
        {
            get { return autoIncrement; }
            set
            {
                autoIncrement = value;
                FirePropertyChanged("AutoIncrement");
            }
        }
        public int ManualBarcode
        {
            get { return manualBarcode; }
            set
            {
                manualBarcode = value;
                FirePropertyChanged("ManualBarcode");
            }
        }
        public int IsUnique
        {
            get { return isUnique; }
            set
            {
                isUnique = value;
                FirePropertyChanged("IsUnique");
            }
        }
        public string GetStock
        {
            get { return getStock; }
            set
            {
                getStock = value;
                FirePropertyChanged("GetStock");
            }
        }
        public string IssueQty
        {
            get { return issueQty; }
            set
            {
                issueQty = value;
                FirePropertyChanged("IssueQty");
            }
        }

        /// <summary>
        /// Skipped entirely when PropertyChanged is null, so a null CMDSerialNo assigned before
        /// anyone subscribes stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    // Fire change event
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                    // Assigning the new object re-enters this method under the same name, raises a
                    // second notification and stops because the value is then non-null.
                    if (propertyName.Equals("CMDSerialNo"))
                    {
                        if (CMDSerialNo == null)
                        {
                            CMDSerialNo = new CommonMstData();
                        }                       
                    }

                }
            }
        }

        /// <summary>
        /// Has no initializer, so it stays null until the first handler is added.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

}
