/*
 * Holds one editable customer account and vehicle row for import, raising a change notification on
 * each property set. Setting Account re-checks that it is not empty and fills ErrorLabel and
 * ToolTip, and the notification helper swaps a null Model, Color or Varient for a fresh
 * CommonMstData.
 */
using System;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia.ImportModel
{
    public class ImportCustomerAccountVehicleData : INotifyPropertyChanged
    {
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
        public string Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
                // Runs after the Account notification, so listeners see the new account before the
                // error text changes; only null or empty is rejected, so an all-space account
                // counts as filled.
                IsValid(account);
            }
        }
        private decimal creditLimit = 0;
        private String account = string.Empty;
        private CommonMstData model;
        private CommonMstData color;
        private CommonMstData varient;
        private int creditDays;
        /// <summary>
        /// Both start empty, so a new row shows no error until Account is first assigned, even
        /// though account itself starts empty.
        /// </summary>
        private String errorLabel = string.Empty, toolTip = string.Empty;

        /// <summary>
        /// Creates the three lookups up front so bindings to their members meet no null on a fresh
        /// row.
        /// </summary>
        public ImportCustomerAccountVehicleData()
        {
            model = new CommonMstData();
            color = new CommonMstData();
            varient = new CommonMstData();
        }

        public CommonMstData Model { get => model; set { model = value; FirePropertyChanged("Model"); } }
        public CommonMstData Color { get => color; set { color = value; FirePropertyChanged("Color"); } }
        public CommonMstData Varient { get => varient; set { varient = value; FirePropertyChanged("Varient"); } }
        public decimal CreditLimit { get => creditLimit; set { creditLimit = value; FirePropertyChanged("CreditLimit"); } }
        public int CreditDays { get => creditDays; set { creditDays = value; FirePropertyChanged("CreditDays"); } }



        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event, then for Model, Color or Varient replaces null with a new
        /// CommonMstData through the setter, which notifies again and stops because the value is no
        /// longer null. With no handler attached all of this is skipped, and a null set stays null.
        /// </summary>
        private void FirePropertyChanged(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "Model")
                    {
                        if (this.Model == null)
                        {
                            this.Model = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Color")
                    {
                        if (this.Color == null)
                        {
                            this.Color = new CommonMstData();
                        }
                    }
                    else if (propertyName == "Varient")
                    {
                        if (this.Varient == null)
                        {
                            this.Varient = new CommonMstData();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Receives the account text; e.g. null or "" gives ErrorLabel "*" with the empty-account
        /// message, while "A1" clears both.
        /// </summary>
        private void IsValid(string fieldname)
        {
            if (string.IsNullOrEmpty(fieldname))
            {
                ErrorLabel = "*";
                ToolTip = "Account Should not be Empty";
            }
            else
            {
                ErrorLabel = "";
                ToolTip = "";
            }
        }

    }

}
