/*
 * Holds a name plus product and account master data for data binding, raising PropertyChanged from
 * each property setter. Setters store the value first, then notify through one shared helper,
 * which also swaps a null Product or Account for a new CommonMstData.
 */
#region USING DIRECTIVES

using TalleTor;
using TalleTor.Constants;
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Ionic.Zip;
using System.Windows.Threading;
using System.IO.Compression;
#endregion USING DIRECTIVES
#pragma warning disable 1591
namespace GarlaRex
{
    public class MastersCreationData : System.ComponentModel.INotifyPropertyChanged
    {
        #region Variables
        /// <summary>
        /// Both start non-null so bound controls can read their members before any assignment.
        /// </summary>
        private CommonMstData product = new CommonMstData();
        private CommonMstData account = new CommonMstData();
        private string name = string.Empty;
        #endregion

        #region Property

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                FirePropertyChanged("Name");
            }
        }

        public CommonMstData Account
        {
            get { return account; }
            set
            {
                account = value;
                FirePropertyChanged("Account");
            }
        }
        public CommonMstData Product
        {
            get { return product; }
            set
            {
                product = value;
                FirePropertyChanged("Product");
            }
        }
        #endregion

        #region Function

        /// <summary>
        /// Does nothing without a subscriber or a name, so a null Product or Account assigned while
        /// nobody listens stays null.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

                    // Setting Product to null first notifies with null, then the re-entrant setter
                    // assigns a new instance and notifies again; that second pass sees non-null
                    // and stops.
                    if (propertyName == "Product")
                    {
                        if (Product == null)
                            Product = new CommonMstData();
                    }

                    if (propertyName == "Account")
                    {
                        if (Account == null)
                            Account = new CommonMstData();
                    }
                }
            }
        }
        #endregion
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
#pragma warning restore 1591
