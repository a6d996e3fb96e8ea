using System;
using System.ComponentModel;

namespace PrivoLia.HospitalManagementModel
{
    /// <summary>
    /// One medicine line of a medicines request: the medicine, unit, quantity, rate, discount and
    /// narrations, and the pending record it settles. Qty, Rate and DiscRate recompute Gross, Disc
    /// and Net, and each of those refreshes the request's footer. Written from its callers.
    /// </summary>
    public class HSPMedicinesBodyData : INotifyPropertyChanged
    {
        private HSPMedicinesRequestViewModel _viewModel;
        public HSPMedicinesBodyData(HSPMedicinesRequestViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        private CommonMstData medicines = new CommonMstData();
        public CommonMstData Medicines { get { return medicines; } set { medicines = value; FirePropertyChanged("Medicines"); } }
        private string code = string.Empty;
        public string Code { get { return code; } set { code = value; FirePropertyChanged("Code"); } }
        private string description = string.Empty;
        public string Description { get { return description; } set { description = value; FirePropertyChanged("Description"); } }
        private CommonMstData unit = new CommonMstData();
        public CommonMstData Unit { get { return unit; } set { unit = value; FirePropertyChanged("Unit"); } }
        private decimal cF = 1;
        public decimal CF { get { return cF; } set { cF = value; FirePropertyChanged("CF"); } }
        private decimal qty;
        public decimal Qty { get { return qty; } set { qty = value; FirePropertyChanged("Qty"); } }
        private decimal rate;
        public decimal Rate { get { return rate; } set { rate = value; FirePropertyChanged("Rate"); } }
        private decimal gross;
        public decimal Gross { get { return gross; } set { gross = value; FirePropertyChanged("Gross"); } }
        private decimal discRate;
        public decimal DiscRate { get { return discRate; } set { discRate = value; FirePropertyChanged("DiscRate"); } }
        private decimal disc;
        public decimal Disc { get { return disc; } set { disc = value; FirePropertyChanged("Disc"); } }
        private decimal net;
        public decimal Net { get { return net; } set { net = value; FirePropertyChanged("Net"); } }
        private string narration = string.Empty;
        public string Narration { get { return narration; } set { narration = value; FirePropertyChanged("Narration"); } }
        private string narration1 = string.Empty;
        public string Narration1 { get { return narration1; } set { narration1 = value; FirePropertyChanged("Narration1"); } }
        private string narration2 = string.Empty;
        public string Narration2 { get { return narration2; } set { narration2 = value; FirePropertyChanged("Narration2"); } }
        public long PendingId { get; set; }
        public int PendingTypeId { get; set; }
        public int RNo { get; set; }

        /// <summary>
        /// Rate and DiscRate of the medicine from the latest entry of the request's price list for
        /// this line's unit, effective on the request date; zero when there is none.
        /// </summary>
        public void SetRateMRPAndDiscRateByChangeOfProductOrUnitForMedicines()
        {
            ItemRatesData rd = PrivoLia.Helpers.BodyRatesHelper.GetPriceListRate(new MasterPropertiesHelper(), Medicines.Id, unit.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.Date);
            Rate = rd != null ? rd.Rate : 0;
            DiscRate = rd != null ? rd.DiscRate : 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if (propertyName == "Medicines")
                {
                    if (Medicines == null)
                        Medicines = new CommonMstData();
                }
                else if (propertyName == "Qty" || propertyName == "Rate")
                    Gross = qty * rate;
                else if (propertyName == "Gross" || propertyName == "DiscRate")
                    Disc = Math.Round(gross * discRate / 100, 2);
                else if (propertyName == "Disc")
                    Net = gross - disc;
                else if (propertyName == "Net" && _viewModel != null)
                    _viewModel.UpdateFooterData();
            }
        }
    }
}
