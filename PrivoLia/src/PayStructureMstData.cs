/*
 * Holds one pay structure for binding: a CommonMstData base record, an MstType group, gross
 * earnings, salary and deduction totals, and an observable list of PayStructureComponentsData
 * lines. Setting any property raises PropertyChanged, including replacing the list. A null
 * BaseData or GroupData is swapped for an empty object, which raises the event a second time. The
 * totals are stored as given and are not summed from the lines here.
 */
using TalleTor.Constants;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PrivoLia
{
    public class PayStructureMstData : INotifyPropertyChanged
    {
        private GeneratePaySlipViewModel _viewModel;
        private MstType groupData = new MstType();
        /// <summary>
        /// This stays null when the view-model constructor is used. Only the parameterless
        /// constructor fills it.
        /// </summary>
        private CommonMstData baseData;
        private decimal grossEarnings = 0;
        private decimal grossSalary = 0;
        private decimal grossDeductions = 0;
        /// <summary>
        /// Swapping this collection raises a notice, unlike the payroll year list. Assigning the
        /// public field below skips that notice.
        /// </summary>
        public ObservableCollection<PayStructureComponentsData> PayStructureComponentsDataSource
        {
            set
            {
                payStructureComponentsDataSource = value;
                FirePropertyChanged("PayStructureComponentsDataSource");
            }
            get
            {
                return payStructureComponentsDataSource;
            }
        }

        public decimal GrossDeductions
        {
            set
            {
                grossDeductions = value;
                FirePropertyChanged("GrossDeductions");
            }
            get
            {
                return grossDeductions;
            }
        }

        public decimal GrossSalary
        {
            set
            {
                grossSalary = value;
                FirePropertyChanged("GrossSalary");
            }
            get
            {
                return grossSalary;
            }
        }

        public decimal GrossEarnings
        {
            set
            {
                grossEarnings = value;
                FirePropertyChanged("GrossEarnings");
            }
            get
            {
                return grossEarnings;
            }
        }
        public CommonMstData BaseData
        {
            get
            {
                return baseData;
            }
            set
            {
                baseData = value;
                FirePropertyChanged("BaseData");
            }
        }
        public MstType GroupData
        {
            get { return groupData; }
            set
            {
                groupData = value;
                FirePropertyChanged("GroupData");
            }
        }
        public ObservableCollection<PayStructureComponentsData> payStructureComponentsDataSource = new ObservableCollection<PayStructureComponentsData>();
        public PayStructureMstData()
        {
            baseData = new CommonMstData();
        }
        /// <summary>
        /// baseData is not created here, so BaseData reads null until it is assigned. groupData and
        /// the list still come from their field initializers.
        /// </summary>
        public PayStructureMstData( GeneratePaySlipViewModel viewModel)
        {            
            _viewModel = viewModel;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers there is no event and no null replacement, so a null BaseData or
            // GroupData stays null.
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName == "BaseData")
                    {
                        if (BaseData == null)
                        {
                            BaseData = new CommonMstData();
                        }
                    }
                    else if (propertyName == "GroupData")
                    {
                        if (GroupData == null)
                        {
                            GroupData = new MstType();
                        }
                    }
                }
            }
        }
    }
}
