using System;
using System.ComponentModel;

namespace PrivoLia.ProductionModels
{
    /// <summary>
    /// One row of the production stock and duty registers.
    /// Each setter stores the value and raises PropertyChanged; nothing is recalculated here.
    /// </summary>
    public class ProductionStockReportsData : INotifyPropertyChanged
    {
        private string account = string.Empty;
        private string accountAddress = string.Empty;
        private string accountDetails = string.Empty;
        private decimal addlDutyBal = decimal.Zero;
        private decimal addlDutyCr = decimal.Zero;
        private decimal addlDutyDr = decimal.Zero;
        private decimal afterRoundoff = decimal.Zero;
        private decimal assValue = decimal.Zero;
        private decimal bED = decimal.Zero;
        private decimal bEDBal = decimal.Zero;
        private decimal bEDCr = decimal.Zero;
        private decimal bEDDr = decimal.Zero;
        private string cEDivision = string.Empty;
        private string cERange = string.Empty;
        private decimal cGBED = decimal.Zero;
        private decimal cGEdCess = decimal.Zero;
        private decimal cGSHEdCess = decimal.Zero;
        private decimal card = decimal.Zero;
        private decimal cash = decimal.Zero;
        private decimal closeQty = decimal.Zero;
        private decimal closeQtyKgs = decimal.Zero;
        private decimal credit = decimal.Zero;
        private string date = string.Empty;
        private DateTime dateTime = DateTime.Now;
        private decimal debit = decimal.Zero;
        private string description = string.Empty;
        private CommonMstData differmentAC = new CommonMstData();
        private decimal eUBQty = decimal.Zero;
        private decimal eUBValue = decimal.Zero;
        private decimal eUCQty = decimal.Zero;
        private decimal eUCValue = decimal.Zero;
        private decimal edCess = decimal.Zero;
        private decimal edCessBal = decimal.Zero;
        private decimal edCessCr = decimal.Zero;
        private decimal edCessDr = decimal.Zero;
        private DateTime fromDate = DateTime.Now;
        private string fromDateAsyyyyMMdd = string.Empty;
        private decimal hCQty = decimal.Zero;
        private decimal hCValue = decimal.Zero;
        private decimal mFGQty = decimal.Zero;
        private decimal mFGQtyKgs = decimal.Zero;
        private string mRDate = string.Empty;
        private string mRRefDate = string.Empty;
        private string mRRefNo = string.Empty;
        private string mRRefNoDate = string.Empty;
        private CommonMstData month = new CommonMstData();
        private bool monthAndYear = false;
        private decimal oFQty = decimal.Zero;
        private decimal oFValue = decimal.Zero;
        private decimal oWQty = decimal.Zero;
        private decimal openAddlDuty = decimal.Zero;
        private decimal openBED = decimal.Zero;
        private decimal openEdCess = decimal.Zero;
        private decimal openQty = decimal.Zero;
        private decimal openQtyKgs = decimal.Zero;
        private decimal openSHEdCess = decimal.Zero;
        private decimal otherDuties = decimal.Zero;
        private decimal others = decimal.Zero;
        private decimal proQty = decimal.Zero;
        private string proVNo = string.Empty;
        private string proVNoDate = string.Empty;
        private string productGroup = string.Empty;
        private CommonMstData productsGroup = new CommonMstData();
        private decimal purAddlDuty = decimal.Zero;
        private decimal purBED = decimal.Zero;
        private decimal purEdCess = decimal.Zero;
        private decimal purQty = decimal.Zero;
        private decimal purSHEdCess = decimal.Zero;
        private string purVNo = string.Empty;
        private string purVNoDate = string.Empty;
        private decimal qty = decimal.Zero;
        private int rNo = 0;
        private string refBillDate = string.Empty;
        private string refBillNo = string.Empty;
        private string refBillNoDate = string.Empty;
        private string remarks = string.Empty;
        private decimal roundoff = decimal.Zero;
        private decimal sHEdCess = decimal.Zero;
        private decimal sHEdCessBal = decimal.Zero;
        private decimal sHEdCessCr = decimal.Zero;
        private decimal sHEdCessDr = decimal.Zero;
        private decimal sTBED = decimal.Zero;
        private decimal sTEdCess = decimal.Zero;
        private decimal sTSHEdCess = decimal.Zero;
        private decimal salAddlDuty = decimal.Zero;
        private decimal salBED = decimal.Zero;
        private decimal salCGAddlDuty = decimal.Zero;
        private decimal salCGBED = decimal.Zero;
        private decimal salCGEdCess = decimal.Zero;
        private decimal salCGSHEdCess = decimal.Zero;
        private decimal salEdCess = decimal.Zero;
        private decimal salQty = decimal.Zero;
        private decimal salQtyKgs = decimal.Zero;
        private decimal salSHEdCess = decimal.Zero;
        private string salVNo = string.Empty;
        private string salVNoDate = string.Empty;
        private decimal scrapQty = decimal.Zero;
        private DateTime toDate = DateTime.Now;
        private string toDateAsyyyyMMdd = string.Empty;
        private decimal totAddlDuty = decimal.Zero;
        private decimal totBED = decimal.Zero;
        private decimal totEdCess = decimal.Zero;
        private decimal totSHEdCess = decimal.Zero;
        private decimal totalAmount = decimal.Zero;
        private decimal totalDuty = decimal.Zero;
        private decimal totalQty = decimal.Zero;
        private long transTypeId = 0;
        private string transTypeName = string.Empty;
        private string year = string.Empty;

        public string Account
        {
            get { return account; }
            set { account = value; FirePropertyChanged("Account"); }
        }

        public string AccountAddress
        {
            get { return accountAddress; }
            set { accountAddress = value; FirePropertyChanged("AccountAddress"); }
        }

        public string AccountDetails
        {
            get { return accountDetails; }
            set { accountDetails = value; FirePropertyChanged("AccountDetails"); }
        }

        public decimal AddlDutyBal
        {
            get { return addlDutyBal; }
            set { addlDutyBal = value; FirePropertyChanged("AddlDutyBal"); }
        }

        public decimal AddlDutyCr
        {
            get { return addlDutyCr; }
            set { addlDutyCr = value; FirePropertyChanged("AddlDutyCr"); }
        }

        public decimal AddlDutyDr
        {
            get { return addlDutyDr; }
            set { addlDutyDr = value; FirePropertyChanged("AddlDutyDr"); }
        }

        public decimal AfterRoundoff
        {
            get { return afterRoundoff; }
            set { afterRoundoff = value; FirePropertyChanged("AfterRoundoff"); }
        }

        public decimal AssValue
        {
            get { return assValue; }
            set { assValue = value; FirePropertyChanged("AssValue"); }
        }

        public decimal BED
        {
            get { return bED; }
            set { bED = value; FirePropertyChanged("BED"); }
        }

        public decimal BEDBal
        {
            get { return bEDBal; }
            set { bEDBal = value; FirePropertyChanged("BEDBal"); }
        }

        public decimal BEDCr
        {
            get { return bEDCr; }
            set { bEDCr = value; FirePropertyChanged("BEDCr"); }
        }

        public decimal BEDDr
        {
            get { return bEDDr; }
            set { bEDDr = value; FirePropertyChanged("BEDDr"); }
        }

        public string CEDivision
        {
            get { return cEDivision; }
            set { cEDivision = value; FirePropertyChanged("CEDivision"); }
        }

        public string CERange
        {
            get { return cERange; }
            set { cERange = value; FirePropertyChanged("CERange"); }
        }

        public decimal CGBED
        {
            get { return cGBED; }
            set { cGBED = value; FirePropertyChanged("CGBED"); }
        }

        public decimal CGEdCess
        {
            get { return cGEdCess; }
            set { cGEdCess = value; FirePropertyChanged("CGEdCess"); }
        }

        public decimal CGSHEdCess
        {
            get { return cGSHEdCess; }
            set { cGSHEdCess = value; FirePropertyChanged("CGSHEdCess"); }
        }

        public decimal Card
        {
            get { return card; }
            set { card = value; FirePropertyChanged("Card"); }
        }

        public decimal Cash
        {
            get { return cash; }
            set { cash = value; FirePropertyChanged("Cash"); }
        }

        public decimal CloseQty
        {
            get { return closeQty; }
            set { closeQty = value; FirePropertyChanged("CloseQty"); }
        }

        public decimal CloseQtyKgs
        {
            get { return closeQtyKgs; }
            set { closeQtyKgs = value; FirePropertyChanged("CloseQtyKgs"); }
        }

        public decimal Credit
        {
            get { return credit; }
            set { credit = value; FirePropertyChanged("Credit"); }
        }

        public string Date
        {
            get { return date; }
            set { date = value; FirePropertyChanged("Date"); }
        }

        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; FirePropertyChanged("DateTime"); }
        }

        public decimal Debit
        {
            get { return debit; }
            set { debit = value; FirePropertyChanged("Debit"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; FirePropertyChanged("Description"); }
        }

        public CommonMstData DiffermentAC
        {
            get { return differmentAC; }
            set { differmentAC = value; FirePropertyChanged("DiffermentAC"); }
        }

        public decimal EUBQty
        {
            get { return eUBQty; }
            set { eUBQty = value; FirePropertyChanged("EUBQty"); }
        }

        public decimal EUBValue
        {
            get { return eUBValue; }
            set { eUBValue = value; FirePropertyChanged("EUBValue"); }
        }

        public decimal EUCQty
        {
            get { return eUCQty; }
            set { eUCQty = value; FirePropertyChanged("EUCQty"); }
        }

        public decimal EUCValue
        {
            get { return eUCValue; }
            set { eUCValue = value; FirePropertyChanged("EUCValue"); }
        }

        public decimal EdCess
        {
            get { return edCess; }
            set { edCess = value; FirePropertyChanged("EdCess"); }
        }

        public decimal EdCessBal
        {
            get { return edCessBal; }
            set { edCessBal = value; FirePropertyChanged("EdCessBal"); }
        }

        public decimal EdCessCr
        {
            get { return edCessCr; }
            set { edCessCr = value; FirePropertyChanged("EdCessCr"); }
        }

        public decimal EdCessDr
        {
            get { return edCessDr; }
            set { edCessDr = value; FirePropertyChanged("EdCessDr"); }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; FirePropertyChanged("FromDate"); }
        }

        public string FromDateAsyyyyMMdd
        {
            get { return fromDateAsyyyyMMdd; }
            set { fromDateAsyyyyMMdd = value; FirePropertyChanged("FromDateAsyyyyMMdd"); }
        }

        public decimal HCQty
        {
            get { return hCQty; }
            set { hCQty = value; FirePropertyChanged("HCQty"); }
        }

        public decimal HCValue
        {
            get { return hCValue; }
            set { hCValue = value; FirePropertyChanged("HCValue"); }
        }

        public decimal MFGQty
        {
            get { return mFGQty; }
            set { mFGQty = value; FirePropertyChanged("MFGQty"); }
        }

        public decimal MFGQtyKgs
        {
            get { return mFGQtyKgs; }
            set { mFGQtyKgs = value; FirePropertyChanged("MFGQtyKgs"); }
        }

        public string MRDate
        {
            get { return mRDate; }
            set { mRDate = value; FirePropertyChanged("MRDate"); }
        }

        public string MRRefDate
        {
            get { return mRRefDate; }
            set { mRRefDate = value; FirePropertyChanged("MRRefDate"); }
        }

        public string MRRefNo
        {
            get { return mRRefNo; }
            set { mRRefNo = value; FirePropertyChanged("MRRefNo"); }
        }

        public string MRRefNoDate
        {
            get { return mRRefNoDate; }
            set { mRRefNoDate = value; FirePropertyChanged("MRRefNoDate"); }
        }

        public CommonMstData Month
        {
            get { return month; }
            set { month = value; FirePropertyChanged("Month"); }
        }

        public bool MonthAndYear
        {
            get { return monthAndYear; }
            set { monthAndYear = value; FirePropertyChanged("MonthAndYear"); }
        }

        public decimal OFQty
        {
            get { return oFQty; }
            set { oFQty = value; FirePropertyChanged("OFQty"); }
        }

        public decimal OFValue
        {
            get { return oFValue; }
            set { oFValue = value; FirePropertyChanged("OFValue"); }
        }

        public decimal OWQty
        {
            get { return oWQty; }
            set { oWQty = value; FirePropertyChanged("OWQty"); }
        }

        public decimal OpenAddlDuty
        {
            get { return openAddlDuty; }
            set { openAddlDuty = value; FirePropertyChanged("OpenAddlDuty"); }
        }

        public decimal OpenBED
        {
            get { return openBED; }
            set { openBED = value; FirePropertyChanged("OpenBED"); }
        }

        public decimal OpenEdCess
        {
            get { return openEdCess; }
            set { openEdCess = value; FirePropertyChanged("OpenEdCess"); }
        }

        public decimal OpenQty
        {
            get { return openQty; }
            set { openQty = value; FirePropertyChanged("OpenQty"); }
        }

        public decimal OpenQtyKgs
        {
            get { return openQtyKgs; }
            set { openQtyKgs = value; FirePropertyChanged("OpenQtyKgs"); }
        }

        public decimal OpenSHEdCess
        {
            get { return openSHEdCess; }
            set { openSHEdCess = value; FirePropertyChanged("OpenSHEdCess"); }
        }

        public decimal OtherDuties
        {
            get { return otherDuties; }
            set { otherDuties = value; FirePropertyChanged("OtherDuties"); }
        }

        public decimal Others
        {
            get { return others; }
            set { others = value; FirePropertyChanged("Others"); }
        }

        public decimal ProQty
        {
            get { return proQty; }
            set { proQty = value; FirePropertyChanged("ProQty"); }
        }

        public string ProVNo
        {
            get { return proVNo; }
            set { proVNo = value; FirePropertyChanged("ProVNo"); }
        }

        public string ProVNoDate
        {
            get { return proVNoDate; }
            set { proVNoDate = value; FirePropertyChanged("ProVNoDate"); }
        }

        public string ProductGroup
        {
            get { return productGroup; }
            set { productGroup = value; FirePropertyChanged("ProductGroup"); }
        }

        public CommonMstData ProductsGroup
        {
            get { return productsGroup; }
            set { productsGroup = value; FirePropertyChanged("ProductsGroup"); }
        }

        public decimal PurAddlDuty
        {
            get { return purAddlDuty; }
            set { purAddlDuty = value; FirePropertyChanged("PurAddlDuty"); }
        }

        public decimal PurBED
        {
            get { return purBED; }
            set { purBED = value; FirePropertyChanged("PurBED"); }
        }

        public decimal PurEdCess
        {
            get { return purEdCess; }
            set { purEdCess = value; FirePropertyChanged("PurEdCess"); }
        }

        public decimal PurQty
        {
            get { return purQty; }
            set { purQty = value; FirePropertyChanged("PurQty"); }
        }

        public decimal PurSHEdCess
        {
            get { return purSHEdCess; }
            set { purSHEdCess = value; FirePropertyChanged("PurSHEdCess"); }
        }

        public string PurVNo
        {
            get { return purVNo; }
            set { purVNo = value; FirePropertyChanged("PurVNo"); }
        }

        public string PurVNoDate
        {
            get { return purVNoDate; }
            set { purVNoDate = value; FirePropertyChanged("PurVNoDate"); }
        }

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; FirePropertyChanged("Qty"); }
        }

        public int RNo
        {
            get { return rNo; }
            set { rNo = value; FirePropertyChanged("RNo"); }
        }

        public string RefBillDate
        {
            get { return refBillDate; }
            set { refBillDate = value; FirePropertyChanged("RefBillDate"); }
        }

        public string RefBillNo
        {
            get { return refBillNo; }
            set { refBillNo = value; FirePropertyChanged("RefBillNo"); }
        }

        public string RefBillNoDate
        {
            get { return refBillNoDate; }
            set { refBillNoDate = value; FirePropertyChanged("RefBillNoDate"); }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; FirePropertyChanged("Remarks"); }
        }

        public decimal Roundoff
        {
            get { return roundoff; }
            set { roundoff = value; FirePropertyChanged("Roundoff"); }
        }

        public decimal SHEdCess
        {
            get { return sHEdCess; }
            set { sHEdCess = value; FirePropertyChanged("SHEdCess"); }
        }

        public decimal SHEdCessBal
        {
            get { return sHEdCessBal; }
            set { sHEdCessBal = value; FirePropertyChanged("SHEdCessBal"); }
        }

        public decimal SHEdCessCr
        {
            get { return sHEdCessCr; }
            set { sHEdCessCr = value; FirePropertyChanged("SHEdCessCr"); }
        }

        public decimal SHEdCessDr
        {
            get { return sHEdCessDr; }
            set { sHEdCessDr = value; FirePropertyChanged("SHEdCessDr"); }
        }

        public decimal STBED
        {
            get { return sTBED; }
            set { sTBED = value; FirePropertyChanged("STBED"); }
        }

        public decimal STEdCess
        {
            get { return sTEdCess; }
            set { sTEdCess = value; FirePropertyChanged("STEdCess"); }
        }

        public decimal STSHEdCess
        {
            get { return sTSHEdCess; }
            set { sTSHEdCess = value; FirePropertyChanged("STSHEdCess"); }
        }

        public decimal SalAddlDuty
        {
            get { return salAddlDuty; }
            set { salAddlDuty = value; FirePropertyChanged("SalAddlDuty"); }
        }

        public decimal SalBED
        {
            get { return salBED; }
            set { salBED = value; FirePropertyChanged("SalBED"); }
        }

        public decimal SalCGAddlDuty
        {
            get { return salCGAddlDuty; }
            set { salCGAddlDuty = value; FirePropertyChanged("SalCGAddlDuty"); }
        }

        public decimal SalCGBED
        {
            get { return salCGBED; }
            set { salCGBED = value; FirePropertyChanged("SalCGBED"); }
        }

        public decimal SalCGEdCess
        {
            get { return salCGEdCess; }
            set { salCGEdCess = value; FirePropertyChanged("SalCGEdCess"); }
        }

        public decimal SalCGSHEdCess
        {
            get { return salCGSHEdCess; }
            set { salCGSHEdCess = value; FirePropertyChanged("SalCGSHEdCess"); }
        }

        public decimal SalEdCess
        {
            get { return salEdCess; }
            set { salEdCess = value; FirePropertyChanged("SalEdCess"); }
        }

        public decimal SalQty
        {
            get { return salQty; }
            set { salQty = value; FirePropertyChanged("SalQty"); }
        }

        public decimal SalQtyKgs
        {
            get { return salQtyKgs; }
            set { salQtyKgs = value; FirePropertyChanged("SalQtyKgs"); }
        }

        public decimal SalSHEdCess
        {
            get { return salSHEdCess; }
            set { salSHEdCess = value; FirePropertyChanged("SalSHEdCess"); }
        }

        public string SalVNo
        {
            get { return salVNo; }
            set { salVNo = value; FirePropertyChanged("SalVNo"); }
        }

        public string SalVNoDate
        {
            get { return salVNoDate; }
            set { salVNoDate = value; FirePropertyChanged("SalVNoDate"); }
        }

        public decimal ScrapQty
        {
            get { return scrapQty; }
            set { scrapQty = value; FirePropertyChanged("ScrapQty"); }
        }

        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; FirePropertyChanged("ToDate"); }
        }

        public string ToDateAsyyyyMMdd
        {
            get { return toDateAsyyyyMMdd; }
            set { toDateAsyyyyMMdd = value; FirePropertyChanged("ToDateAsyyyyMMdd"); }
        }

        public decimal TotAddlDuty
        {
            get { return totAddlDuty; }
            set { totAddlDuty = value; FirePropertyChanged("TotAddlDuty"); }
        }

        public decimal TotBED
        {
            get { return totBED; }
            set { totBED = value; FirePropertyChanged("TotBED"); }
        }

        public decimal TotEdCess
        {
            get { return totEdCess; }
            set { totEdCess = value; FirePropertyChanged("TotEdCess"); }
        }

        public decimal TotSHEdCess
        {
            get { return totSHEdCess; }
            set { totSHEdCess = value; FirePropertyChanged("TotSHEdCess"); }
        }

        public decimal TotalAmount
        {
            get { return totalAmount; }
            set { totalAmount = value; FirePropertyChanged("TotalAmount"); }
        }

        public decimal TotalDuty
        {
            get { return totalDuty; }
            set { totalDuty = value; FirePropertyChanged("TotalDuty"); }
        }

        public decimal TotalQty
        {
            get { return totalQty; }
            set { totalQty = value; FirePropertyChanged("TotalQty"); }
        }

        public long TransTypeId
        {
            get { return transTypeId; }
            set { transTypeId = value; FirePropertyChanged("TransTypeId"); }
        }

        public string TransTypeName
        {
            get { return transTypeName; }
            set { transTypeName = value; FirePropertyChanged("TransTypeName"); }
        }

        public string Year
        {
            get { return year; }
            set { year = value; FirePropertyChanged("Year"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
