/*
 * Shows a set of email settings in a data grid, one row per entry, with row headers numbered from
 * 1. UserEmailconfigData turns each incoming EMailData into a UserEMailData row and appends it to
 * the observable collection that the grid is bound to. The row checkboxes act as a single choice:
 * checking one clears Select on every other row in that same collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrivaVio;
using System.Data;

namespace ZendaVan.Tools
{
    public partial class UserEmailConfigurationDataUC : UserControl
    {
        /// <summary>
        /// The grid's item source. It is created once in the constructor and only ever appended to,
        /// so a second load adds its rows after the existing ones.
        /// </summary>
        public ObservableCollection<UserEMailData> _userEmailDataSource;
        public UserEmailConfigurationDataUC()
        {
            InitializeComponent();
            _userEmailDataSource = new ObservableCollection<UserEMailData>();
            this.dgEmailConfiguration.LoadingRow += dgEmailConfiguration_LoadingRow;
        }

        #region LINE NUMBER
        private void dgEmailConfiguration_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row gets the header "1" and the tenth gets
            // "10". Headers are set as each row loads and are not stored on the data.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        #endregion

        #region USER EMAIL CONFIGURATION
        public void UserEmailconfigData(List<EMailData> userEmailList)
        {
            List<UserEMailData> UserEMailDataList = new List<UserEMailData>();
            foreach (EMailData email in userEmailList)
            {
                UserEMailData userEMailData = new UserEMailData();
                // With a module set, the row label comes from Report.MenuItemName, so Report must
                // be non-null in that case. Without a module, the entry is labelled "All Reports"
                // and Report is copied as it is.
                if (!string.IsNullOrEmpty(email.Module))
                {
                    userEMailData.Module = email.Module;
                    userEMailData.Report = email.Report;
                    userEMailData.MailReport = email.Report.MenuItemName;
                }
                else
                {
                    userEMailData.Report = email.Report;
                    userEMailData.MailReport = "All Reports";
                }
                // Each optional field below is copied only when it is non-empty (strings) or
                // positive (PortNo, UserId). Otherwise the new row keeps its initial value; for
                // example, a PortNo of 0 is not copied.
                if (!string.IsNullOrEmpty(email.SMTP))
                {
                    userEMailData.SMTP = email.SMTP;
                }
                if (email.PortNo > 0)
                {
                    userEMailData.PortNo = email.PortNo;
                }
                if (!string.IsNullOrEmpty(email.From))
                {
                    userEMailData.From = email.From;
                }
                if (!string.IsNullOrEmpty(email.Password))
                {
                    userEMailData.Password = email.Password;
                }
                if (!string.IsNullOrEmpty(email.To))
                {
                    userEMailData.To = email.To;
                }
                if (!string.IsNullOrEmpty(email.Cc))
                {
                    userEMailData.Cc = email.Cc;
                }
                if (!string.IsNullOrEmpty(email.Bcc))
                {
                    userEMailData.Bcc = email.Bcc;
                }
                if (!string.IsNullOrEmpty(email.Subject))
                {
                    userEMailData.Subject = email.Subject;
                }
                if (!string.IsNullOrEmpty(email.Body))
                {
                    userEMailData.Body = email.Body;
                }
                if (email.UserId > 0)
                {
                    userEMailData.UserId = email.UserId;
                }
                userEMailData.IsBulkEmail = email.IsBulkEmail;
                UserEMailDataList.Add(userEMailData);
                _userEmailDataSource.Add(userEMailData);
            }
            // The same collection is assigned on every call, so the grid shows all rows added so
            // far.
            dgEmailConfiguration.ItemsSource = _userEmailDataSource;

        }
        #endregion

        private void select_Checked(object sender, RoutedEventArgs e)
        {
            var data = sender as CheckBox;
            if (data != null)
            {
                var checkedItem = data.DataContext as UserEMailData;
                if (checkedItem!=null)
                {
                    // Only acts when the bound item's Select is already true. Items are compared
                    // with Equals, so every row not equal to the checked one is set to false.
                    if (checkedItem.Select==true)
                    {
                        var DefaultLanguages = _userEmailDataSource.Where(x => !x.Equals(checkedItem)).ToList();
                        if (DefaultLanguages!=null && DefaultLanguages.Count>0)
                        {
                            foreach (var item in DefaultLanguages)
                            {
                                item.Select = false;
                            }
                        }
                    }
                }
            }
        }

    }
}
