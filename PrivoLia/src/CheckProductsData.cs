using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// One row of the product check import; Status "New Product" marks a product to be created.
    /// </summary>
    public class CheckProductsData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private long mstId = 0;
        public long MstId { get { return mstId; } set { mstId = value; FirePropertyChanged("MstId"); } }

        private string product = string.Empty;
        public string Product { get { return product; } set { product = value; FirePropertyChanged("Product"); } }

        private string status = string.Empty;
        public string Status { get { return status; } set { status = value; FirePropertyChanged("Status"); } }

        private MstType group = new MstType();
        public MstType Group { get { return group; } set { group = value; FirePropertyChanged("Group"); } }

        private CommonMstData baseUnit = new CommonMstData();
        public CommonMstData BaseUnit { get { return baseUnit; } set { baseUnit = value; FirePropertyChanged("BaseUnit"); } }

        private string errorLabel = string.Empty;
        public string ErrorLabel { get { return errorLabel; } set { errorLabel = value; FirePropertyChanged("ErrorLabel"); } }

        private string toolTip = string.Empty;
        public string ToolTip { get { return toolTip; } set { toolTip = value; FirePropertyChanged("ToolTip"); } }
    }
}
