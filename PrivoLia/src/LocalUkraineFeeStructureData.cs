using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// A fee structure master with its joining year, university, course and fee components.
    /// </summary>
    public class LocalUkraineFeeStructureData : INotifyPropertyChanged
    {
        private ObservableCollection<UkraineFeeStructureFeeComponentData> _feeStructureFeeComponentDataSource = new ObservableCollection<UkraineFeeStructureFeeComponentData>();
        private CommonMstData _baseData = new CommonMstData();
        private UkraineFeeStructureJUCData _jUCData = new UkraineFeeStructureJUCData();

        public ObservableCollection<UkraineFeeStructureFeeComponentData> FeeStructureFeeComponentDataSource { get { return _feeStructureFeeComponentDataSource; } set { _feeStructureFeeComponentDataSource = value; FirePropertyChanged("FeeStructureFeeComponentDataSource"); } }
        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public UkraineFeeStructureJUCData JUCData { get { return _jUCData; } set { _jUCData = value; FirePropertyChanged("JUCData"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
