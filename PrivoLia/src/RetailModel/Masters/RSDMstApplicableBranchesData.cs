/*
 * Keeps one PartyMstData branch and raises PropertyChanged when Branch is assigned; while any
 * handler is attached, a null branch is replaced by a new PartyMstData just after being reported.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TalleTor.Constants;

namespace PrivoLia.RetailModel.Masters
{
    public class RSDMstApplicableBranchesData : INotifyPropertyChanged
    {
        public PartyMstData Branch
        {
            get { return branch; }
            set
            {
                branch = value;
                FirePropertyChanged("Branch");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        PartyMstData branch = new PartyMstData();

        /// <summary>
        /// Acts only when a handler exists and the name is non-empty; assigning the default
        /// re-enters this method, so listeners see null first and then the new object, and with no
        /// handler null stays.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (string.IsNullOrEmpty(propertyName) != true)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    switch (propertyName)
                    {
                        case "Branch":
                            if (Branch == null)
                            {
                                Branch = new PartyMstData();
                            }
                            break;

                    }
                }
            }
        }
    }
}
