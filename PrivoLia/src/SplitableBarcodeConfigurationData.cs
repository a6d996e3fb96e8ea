/*
 * Holds one bindable entry of a barcode split configuration: a sequence number, a variable name, a
 * separator, a length and a constant value. Every setter stores its value unchecked and raises
 * PropertyChanged under the property's name through the private FirePropertyChanged. That method
 * does nothing when no handler is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class SplitableBarcodeConfigurationData : INotifyPropertyChanged
    {
        /// <summary>
        /// Sequence is not checked for duplicates or order here; any ordering of entries is left to
        /// the code that holds the list.
        /// </summary>
        private int sequence=0;
        public int Sequence
        {
            get { return sequence; }
            set
            {
                sequence = value;
                FirePropertyChanged("Sequence");
            }
        }

        private string variableName=string.Empty;
        public string VariableName
        {
            get { return variableName; }
            set
            {
                variableName = value;
                FirePropertyChanged("VariableName");
            }
        }
        private string separator=string.Empty;
        public string Separator
        {
            get { return separator; }
            set
            {
                separator=value;
                FirePropertyChanged("Separator");
            }
        }

        /// <summary>
        /// Length accepts zero and negative values; no range check is made.
        /// </summary>
        private int length=0;
        public int Length
        {
            get { return length; }
            set
            {
                length = value;
                FirePropertyChanged("Length");
            }
        }

        private string constantValue=string.Empty;
        public string ConstantValue
        {
            get { return constantValue; }
            set
            {
                constantValue = value;
                FirePropertyChanged("ConstantValue");
            }
        }

        public SplitableBarcodeConfigurationData()
        {}

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Only the setters call this; a null or empty name is ignored.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
