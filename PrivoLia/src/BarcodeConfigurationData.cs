/*
 * Holds one row of barcode template settings for a bound view: a selection flag, a display name,
 * the template file and its name, and several text settings. Each notifying setter stores its
 * value and then calls FirePropertyChanges, which raises PropertyChanged only while a handler is
 * attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class BarcodeConfigurationData : INotifyPropertyChanged
    {
        #region Properties
        private bool select = false;
        private string name = string.Empty;
        private string fileName = string.Empty;
        /// <summary>
        /// Kept as object so that one field can hold either form described on FilePath, which means
        /// code reading it has to test the runtime type before casting.
        /// </summary>
        private object filePath;
        private string prn = string.Empty;
        private string qtyMode = string.Empty;
        private string barcodeMode = string.Empty;
        
        /// <summary>
        /// RNo is a plain auto-property, so changing it raises no PropertyChanged and a bound view
        /// shows a new row number only when it next reads the value.
        /// </summary>
        public int RNo { get; set; }
        public bool Select
        {
            get { return select; }
            set
            {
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

        /// <summary>
        /// The template file: a local path when picked, or the stored file bytes when loaded.
        /// </summary>
        public object FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                FirePropertyChanges("FilePath");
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

        
        #endregion Properties

        #region ProertyChange
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached or when the name is null or empty, so the
        /// setters stay silent until a view subscribes.
        /// </summary>
        void FirePropertyChanges(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        #endregion ProertyChange

    }
}
