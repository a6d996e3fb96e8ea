using System;
using System.ComponentModel;

namespace PrivoLia
{
    /// <summary>
    /// One line of a gate pass.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class GatePassBodyData : INotifyPropertyChanged
    {
        private GatePassViewModel _viewModel;

        private long againestTransId = 0;
        private CommonMstData agent = new CommonMstData();
        private decimal amount = decimal.Zero;
        private decimal assVal = decimal.Zero;
        private decimal bags = decimal.Zero;
        private decimal cF = decimal.Zero;
        private decimal cST = decimal.Zero;
        private long cSTAccountId = 0;
        private decimal cSTRate = decimal.Zero;
        private decimal cess = decimal.Zero;
        private long cessAccountId = 0;
        private decimal cessRate = decimal.Zero;
        private string errorLabel = string.Empty;
        private string from = string.Empty;
        private CommonMstData fromParty = new CommonMstData();
        private decimal gross = decimal.Zero;
        private decimal kM = decimal.Zero;
        private string lineInfo = string.Empty;
        private decimal mT = decimal.Zero;
        private string narration1 = string.Empty;
        private string particulers = string.Empty;
        private long pendingId = 0;
        private string pendingVNo = string.Empty;
        private DateTime pendingVNoDate = DateTime.Now;
        private string pendingVNoDateAsyyyyMMdd = string.Empty;
        private CommonMstData product = new CommonMstData();
        private CommonMstData productBrand = new CommonMstData();
        private int rNo = 0;
        private decimal rate = decimal.Zero;
        private decimal sT = decimal.Zero;
        private long sTAccountId = 0;
        private decimal sTRate = decimal.Zero;
        private string to = string.Empty;
        private CommonMstData toParty = new CommonMstData();
        private string toolTip = string.Empty;
        private CommonMstData transporter = new CommonMstData();
        private CommonMstData unit = new CommonMstData();
        private decimal vAT = decimal.Zero;
        private long vATAccountId = 0;
        private decimal vATRate = decimal.Zero;
        private string vehicle = string.Empty;

        public GatePassBodyData(GatePassViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public long AgainestTransId
        {
            get { return againestTransId; }
            set { againestTransId = value; FirePropertyChanged("AgainestTransId"); }
        }

        public CommonMstData Agent
        {
            get { return agent; }
            set { agent = value; FirePropertyChanged("Agent"); }
        }

        public decimal Amount
        {
            get { return amount; }
            set { amount = value; FirePropertyChanged("Amount"); }
        }

        public decimal AssVal
        {
            get { return assVal; }
            set { assVal = value; FirePropertyChanged("AssVal"); }
        }

        public decimal Bags
        {
            get { return bags; }
            set { bags = value; FirePropertyChanged("Bags"); }
        }

        public decimal CF
        {
            get { return cF; }
            set { cF = value; FirePropertyChanged("CF"); }
        }

        public decimal CST
        {
            get { return cST; }
            set { cST = value; FirePropertyChanged("CST"); }
        }

        public long CSTAccountId
        {
            get { return cSTAccountId; }
            set { cSTAccountId = value; FirePropertyChanged("CSTAccountId"); }
        }

        public decimal CSTRate
        {
            get { return cSTRate; }
            set { cSTRate = value; FirePropertyChanged("CSTRate"); }
        }

        public decimal Cess
        {
            get { return cess; }
            set { cess = value; FirePropertyChanged("Cess"); }
        }

        public long CessAccountId
        {
            get { return cessAccountId; }
            set { cessAccountId = value; FirePropertyChanged("CessAccountId"); }
        }

        public decimal CessRate
        {
            get { return cessRate; }
            set { cessRate = value; FirePropertyChanged("CessRate"); }
        }

        public string ErrorLabel
        {
            get { return errorLabel; }
            set { errorLabel = value; FirePropertyChanged("ErrorLabel"); }
        }

        public string From
        {
            get { return from; }
            set { from = value; FirePropertyChanged("From"); }
        }

        public CommonMstData FromParty
        {
            get { return fromParty; }
            set { fromParty = value; FirePropertyChanged("FromParty"); }
        }

        public decimal Gross
        {
            get { return gross; }
            set { gross = value; FirePropertyChanged("Gross"); }
        }

        public decimal KM
        {
            get { return kM; }
            set { kM = value; FirePropertyChanged("KM"); }
        }

        public string LineInfo
        {
            get { return lineInfo; }
            set { lineInfo = value; FirePropertyChanged("LineInfo"); }
        }

        public decimal MT
        {
            get { return mT; }
            set { mT = value; FirePropertyChanged("MT"); }
        }

        public string Narration1
        {
            get { return narration1; }
            set { narration1 = value; FirePropertyChanged("Narration1"); }
        }

        public string Particulers
        {
            get { return particulers; }
            set { particulers = value; FirePropertyChanged("Particulers"); }
        }

        public long PendingId
        {
            get { return pendingId; }
            set { pendingId = value; FirePropertyChanged("PendingId"); }
        }

        public string PendingVNo
        {
            get { return pendingVNo; }
            set { pendingVNo = value; FirePropertyChanged("PendingVNo"); }
        }

        public DateTime PendingVNoDate
        {
            get { return pendingVNoDate; }
            set { pendingVNoDate = value; FirePropertyChanged("PendingVNoDate"); }
        }

        public string PendingVNoDateAsyyyyMMdd
        {
            get { return pendingVNoDateAsyyyyMMdd; }
            set { pendingVNoDateAsyyyyMMdd = value; FirePropertyChanged("PendingVNoDateAsyyyyMMdd"); }
        }

        public CommonMstData Product
        {
            get { return product; }
            set { product = value; FirePropertyChanged("Product"); }
        }

        public CommonMstData ProductBrand
        {
            get { return productBrand; }
            set { productBrand = value; FirePropertyChanged("ProductBrand"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; FirePropertyChanged("Rate"); }
        }

        public decimal ST
        {
            get { return sT; }
            set { sT = value; FirePropertyChanged("ST"); }
        }

        public long STAccountId
        {
            get { return sTAccountId; }
            set { sTAccountId = value; FirePropertyChanged("STAccountId"); }
        }

        public decimal STRate
        {
            get { return sTRate; }
            set { sTRate = value; FirePropertyChanged("STRate"); }
        }

        public string To
        {
            get { return to; }
            set { to = value; FirePropertyChanged("To"); }
        }

        public CommonMstData ToParty
        {
            get { return toParty; }
            set { toParty = value; FirePropertyChanged("ToParty"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; FirePropertyChanged("ToolTip"); }
        }

        public CommonMstData Transporter
        {
            get { return transporter; }
            set { transporter = value; FirePropertyChanged("Transporter"); }
        }

        public CommonMstData Unit
        {
            get { return unit; }
            set { unit = value; FirePropertyChanged("Unit"); }
        }

        public decimal VAT
        {
            get { return vAT; }
            set { vAT = value; FirePropertyChanged("VAT"); }
        }

        public long VATAccountId
        {
            get { return vATAccountId; }
            set { vATAccountId = value; FirePropertyChanged("VATAccountId"); }
        }

        public decimal VATRate
        {
            get { return vATRate; }
            set { vATRate = value; FirePropertyChanged("VATRate"); }
        }

        public string Vehicle
        {
            get { return vehicle; }
            set { vehicle = value; FirePropertyChanged("Vehicle"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tax rates of the line for the header's tax class on the gate pass date (BodyRatesHelper);
        /// the line's gross counts as one unit for the GST slab.
        /// </summary>
        public void SetTaxRates()
        {
            Helpers.BodyTaxRates t = Helpers.BodyRatesHelper.GetTaxRates(new MasterPropertiesHelper(), Product, _viewModel._headerData.TaxClass, _viewModel._headerData.Date, gross, 1);
            VATRate = t.VATRate;
            CSTRate = t.CSTRate;
            STRate = t.STRate;
            CessRate = t.CessRate;
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
