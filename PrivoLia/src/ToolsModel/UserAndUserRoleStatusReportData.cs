/*
 * Holds one row of a user and user role status report. The row covers the user name, role, voucher
 * series text, a code, a description, a maximum discount rate, applicable branches, user and role
 * status, five formula strings and a password. Each setter stores its value and then raises
 * PropertyChanged for that property through FirePropertyChanged. Every string starts as empty and
 * the discount rate starts at 0M.
 */
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
    public class UserAndUserRoleStatusReportData : INotifyPropertyChanged
    {
        private string username=string.Empty;
        private string userRole = string.Empty;
        private string voucherSeriesText = string.Empty;
        private string code = string.Empty;
        private string description = string.Empty;
        /// <summary>
        /// Any decimal is stored as given. No range or sign check is made here.
        /// </summary>
        private decimal maxDiscountRate = 0M;
        /// <summary>
        /// Branches are kept as a single string. Any splitting into separate branches is left to
        /// the reader of this value.
        /// </summary>
        private string applicableBranches = string.Empty;
        private string userStatus = string.Empty;
        private string userRoleStatus = string.Empty;
        /// <summary>
        /// Formula1 to Formula5 are independent free-text strings. None is evaluated or validated
        /// in this class.
        /// </summary>
        private string formula1=string.Empty;
        private string formula2=string.Empty;
        private string formula3=string.Empty;
        private string formula4=string.Empty;
        private string formula5=string.Empty;
        /// <summary>
        /// Held and raised like the other strings, so listeners receive a change notice naming
        /// Password on each assignment.
        /// </summary>
        private string password= string.Empty;

        public string Password
        {
            get { return password; }
            set { password = value; FirePropertyChanged("Password"); }
        }

        public string Formula1
        {
            get { return formula1; }
            set { formula1 = value; FirePropertyChanged("Formula1"); }
        }
        public string Formula2
        {
            get { return formula2; }
            set { formula2 = value; FirePropertyChanged("Formula2"); }
        }
        public string Formula3
        {
            get { return formula3; }
            set { formula3 = value; FirePropertyChanged("Formula3"); }
        }

        public string Formula4
        {
            get { return formula4; }
            set { formula4 = value; FirePropertyChanged("Formula4"); }
        }

        public string Formula5
        {
            get { return formula5; }
            set { formula5 = value; FirePropertyChanged("Formula5"); }
        }

        /// <summary>
        /// The event carries "UserName", which matches the property name rather than the field
        /// username. Listeners that look properties up by name depend on this match.
        /// </summary>
        public string UserName
        {
            get { return username; }
            set { username = value; FirePropertyChanged("UserName"); }
        }

        public string UserRole
        {
            get { return userRole; }
            set { userRole = value; FirePropertyChanged("UserRole"); }
        }

        public string VoucherSeriesText
        {
            get { return voucherSeriesText; }
            set { voucherSeriesText = value; FirePropertyChanged("VoucherSeriesText"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; FirePropertyChanged("Code"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        /// <summary>
        /// Setting the same rate again still raises a change event, because setters never compare
        /// the old and new values.
        /// </summary>
        public decimal MaxDiscountRate
        {
            get { return maxDiscountRate; }
            set { maxDiscountRate = value; FirePropertyChanged("MaxDiscountRate"); }
        }

        public string ApplicableBranches
        {
            get { return applicableBranches; }
            set { applicableBranches = value; FirePropertyChanged("ApplicableBranches"); }
        }

        public string UserStatus
        {
            get { return userStatus; }
            set { userStatus = value; FirePropertyChanged("UserStatus"); }
        }

        public string UserRoleStatus
        {
            get { return userRoleStatus; }
            set { userRoleStatus = value; FirePropertyChanged("UserRoleStatus"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached or the name is null or empty. Otherwise it
        /// raises the event synchronously with this object as sender.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            // Guards against invoking a null delegate when nothing has subscribed.
            if (this.PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) == false)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
