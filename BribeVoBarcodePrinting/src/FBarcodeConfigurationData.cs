/*
 * Holds one configuration row (a selection flag, name, file name, PRN text and two mode strings)
 * and raises PropertyChanged each time one of those six properties is assigned, so a bound view
 * can refresh.
 */
using System.ComponentModel;

namespace BribeVo.BarcodePrinting
{
    public class FBarcodeConfigurationData : INotifyPropertyChanged
    {
        bool select = false;
        string name = string.Empty;
        string fileName = string.Empty;
        string prn = string.Empty;
        string qtyMode = string.Empty;
        string barcodeMode = string.Empty;
        /// <summary>
        /// RNo is an auto-property, so setting it raises no PropertyChanged event.
        /// </summary>
        public int RNo { get; set; }
        public bool Select
        {
            get { return select; }
            set
            {
                // The event fires on every assignment, even when the new value equals the old one.
                select = value;
                FirePropertyChanges("Select");
            }
        }
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanges("Name");
            }
        }
        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                FirePropertyChanges("FileName");
            }
        }
        public string PRN
        {
            get { return prn; }
            set
            {
                prn = value;
                FirePropertyChanges("PRN");
            }
        }

        public string QtyMode
        {
            get { return qtyMode; }
            set
            {
                qtyMode = value;
                FirePropertyChanges("QtyMode");
            }
        }
        public string BarcodeMode
        {
            get { return barcodeMode; }
            set
            {
                barcodeMode = value;
                FirePropertyChanges("BarcodeMode");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached and the name is non-empty; the
        /// null check keeps an instance with no subscribers from throwing.
        /// </summary>
        private void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if ((!string.IsNullOrEmpty(propertyName)))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
