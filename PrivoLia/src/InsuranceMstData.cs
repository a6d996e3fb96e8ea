using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;

namespace PrivoLia
{
    /// <summary>
    /// An insurance master: its base data, type and the account that the insurer pays through.
    /// </summary>
    public class InsuranceMstData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private CommonMstData baseData = new CommonMstData();
        public CommonMstData BaseData { get { return baseData; } set { baseData = value; FirePropertyChanged("BaseData"); } }

        private MstType insuranceType = new MstType();
        public MstType InsuranceType { get { return insuranceType; } set { insuranceType = value; FirePropertyChanged("InsuranceType"); } }

        private CommonMstData insuranceAccount = new CommonMstData();
        public CommonMstData InsuranceAccount { get { return insuranceAccount; } set { insuranceAccount = value; FirePropertyChanged("InsuranceAccount"); } }
    }
}
