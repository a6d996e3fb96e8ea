/*
 * Holds one voucher type selection with its error label and tool tip text, and each setter raises
 * PropertyChanged. Subscriptions live in a private delegate that the custom add and remove
 * accessors update without locks. The notification helper reads that delegate and puts an empty
 * CommonMstData back when VoucherType is set to null.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class ApplicableVoucherTypeData : INotifyPropertyChanged
    {
        private CommonMstData voucherType = new CommonMstData();
        private string errorLabel = string.Empty;
        private string toolTip = string.Empty;
        /// <summary>
        /// Backing delegate for PropertyChanged; it stays null until a handler is added, and
        /// FirePropertyChanged uses that null to skip all work.
        /// </summary>
        private event PropertyChangedEventHandler change;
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
            get { return toolTip; }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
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
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Compare-and-swap loop: the combined delegate is stored only if the field still holds
            // the snapshot it was built from, otherwise it retries with the newer value, so
            // concurrent adds are not lost.
            add
            {
                PropertyChangedEventHandler handler = change;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    //Addition
                    PropertyChangedEventHandler handlerToAdd = (PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref change, handlerToAdd, newHandler);
                }

                while (handler != newHandler);
            }

            remove
            {
                PropertyChangedEventHandler handler = change;
                PropertyChangedEventHandler newHandler;
                do
                {
                    newHandler = handler;
                    //Removal

                    PropertyChangedEventHandler handlerToRemove = (PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref change, handlerToRemove, newHandler);
                }

                while (handler != newHandler);
            }
        }
        private void FirePropertyChanged(string propertyName)
        {
            if (change != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    change(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "VoucherType")
                    {
                        // Runs only with subscribers, after they have seen the null; the new
                        // instance goes back through the setter, giving a second notification with
                        // a non-null value.
                        if (VoucherType == null)
                        {
                            VoucherType = new CommonMstData();
                        }
                    }

                }
            }
        }
        #endregion
    }

}
