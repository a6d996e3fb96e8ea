/*
 * Represents one row of a tax report grid: month and year choices, a date range with yyyy-MM-dd
 * views, a table number and text, five tax amounts plus a total, and a few integer flags and a
 * bold flag. Each settable property stores its value and raises PropertyChanged with its own name
 * through one private helper. The decimal amounts and their AsString forms are separate fields
 * that nothing here keeps in step, so a caller setting one must set the other. Month and Year are
 * replaced with a new CommonMstData when set to null while a listener is attached.
 */
using TalleTor.Constants;
using System;
using System.ComponentModel;

namespace PrivoLia
{
    public class GSTR3BReportData : INotifyPropertyChanged
    {
        /// <summary>
        /// Month and Year start as new instances, so bindings that read their members find an
        /// object on a fresh row.
        /// </summary>
        CommonMstData month = new CommonMstData();
        CommonMstData year = new CommonMstData();
        string tableNo = string.Empty;
        string particulars = string.Empty;
        /// <summary>
        /// All six amounts start at zero and all six string forms start empty, so an unfilled row
        /// computes as 0 but shows blank text.
        /// </summary>
        decimal taxableValue = 0;
        decimal integratedTaxAmount = 0;
        decimal centralTaxAmount = 0;
        decimal stateTaxAmount = 0;
        decimal cessAmount = 0;
        decimal taxAmount = 0;
        /// <summary>
        /// These are stored values, not computed from the decimals. For example, setting
        /// TaxableValue to 1500 leaves TaxableValueAsString empty until it is set as well.
        /// </summary>
        string taxableValueAsString = string.Empty;
        string integratedTaxAmountAsString = string.Empty;
        string centralTaxAmountAsString = string.Empty;
        string stateTaxAmountAsString = string.Empty;
        string cessAmountAsString = string.Empty;
        string taxAmountAsString = string.Empty;
        /// <summary>
        /// A direct write to this public field changes what IsBold returns but raises no
        /// PropertyChanged. Bound views refresh only when the IsBold setter is used.
        /// </summary>
        public bool isBold = false;
        /// <summary>
        /// These three ints are stored and notified exactly as given. Nothing here limits them to
        /// particular values.
        /// </summary>
        int hSNdesc = 0;
        int isZRR = 0;
        int isRS = 0;
        /// <summary>
        /// Built on each read from FromDate with a fixed pattern, so month 3 and day 5 come out as
        /// 03 and 05. The FromDate setter raises no change for this name, so a binding on it does
        /// not refresh on its own.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {
            get { return FromDate.ToString("yyyy-MM-dd"); }
        }
        public string ToDateAsyyyyMMdd
        {
            get { return ToDate.ToString("yyyy-MM-dd"); }

        }
        /// <summary>
        /// Both dates take the clock reading when the row is constructed, time of day included. The
        /// yyyy-MM-dd views drop the time part.
        /// </summary>
        DateTime toDate = DateTime.Now;
        DateTime fromDate = DateTime.Now;
        public DateTime ToDate
        {
            get { return toDate; }
            set
            {
                toDate = value;
                FireProperyChanged("ToDate");
            }
        }
        public DateTime FromDate
        {

            get { return fromDate; }
            set
            {
                fromDate = value;
                FireProperyChanged("FromDate");
            }
        }
        public int IsRS
        {
            get { return isRS; }
            set
            {
                isRS = value;
                FireProperyChanged("IsRS");
            }
        }
        public int IsZRR
        {
            get { return isZRR; }
            set
            {
                isZRR = value;
                FireProperyChanged("IsZRR");
            }
        }
        public int HSNdesc
        {
            get { return hSNdesc; }
            set
            {
                hSNdesc = value;
                FireProperyChanged("HSNdesc");
            }
        }

        /// <summary>
        /// Assigning null here while a listener is attached ends with a new empty instance rather
        /// than null; see FireProperyChanged.
        /// </summary>
        public CommonMstData Month
        {
            get
            {
                return month;
            }
            set
            {
                month = value;
                FireProperyChanged("Month");
            }
        }
        /// <summary>
        /// Same null handling as Month: with a subscriber present, a null Year is immediately
        /// replaced by a new CommonMstData.
        /// </summary>
        public CommonMstData Year
        {
            get
            {
                return year;
            }
            set
            {
                year = value;
                FireProperyChanged("Year");
            }
        }

        public string TableNo
        {
            get
            {
                return tableNo;
            }
            set
            {
                tableNo = value;
                FireProperyChanged("TableNo");
            }
        }
        public string Particulars
        {
            get
            {
                return particulars;
            }
            set
            {
                particulars = value;
                FireProperyChanged("Particulars");
            }
        }
        public decimal TaxableValue
        {
            get
            {
                return taxableValue;
            }
            set
            {
                taxableValue = value;
                FireProperyChanged("TaxableValue");
            }
        }
        public decimal IntegratedTaxAmount
        {
            get
            {
                return integratedTaxAmount;
            }
            set
            {
                integratedTaxAmount = value;
                FireProperyChanged("IntegratedTaxAmount");
            }
        }
        public decimal CentralTaxAmount
        {
            get
            {
                return centralTaxAmount;
            }
            set
            {
                centralTaxAmount = value;
                FireProperyChanged("CentralTaxAmount");
            }
        }
        public decimal StateTaxAmount
        {
            get
            {
                return stateTaxAmount;
            }
            set
            {
                stateTaxAmount = value;
                FireProperyChanged("StateTaxAmount");
            }
        }
        public decimal CessAmount
        {
            get
            {
                return cessAmount;
            }
            set
            {
                cessAmount = value;
                FireProperyChanged("CessAmount");
            }
        }
        public decimal TaxAmount
        {
            get
            {
                return taxAmount;
            }
            set
            {
                taxAmount = value;
                FireProperyChanged("TaxAmount");
            }
        }
        public string TaxableValueAsString
        {
            get
            {
                return taxableValueAsString;
            }
            set
            {
                taxableValueAsString = value;
                FireProperyChanged("TaxableValueAsString");
            }
        }
        public string IntegratedTaxAmountAsString
        {
            get
            {
                return integratedTaxAmountAsString;
            }
            set
            {
                integratedTaxAmountAsString = value;
                FireProperyChanged("IntegratedTaxAmountAsString");
            }
        }
        public string CentralTaxAmountAsString
        {
            get
            {
                return centralTaxAmountAsString;
            }
            set
            {
                centralTaxAmountAsString = value;
                FireProperyChanged("CentralTaxAmountAsString");
            }
        }
        public string StateTaxAmountAsString
        {
            get
            {
                return stateTaxAmountAsString;
            }
            set
            {
                stateTaxAmountAsString = value;
                FireProperyChanged("StateTaxAmountAsString");
            }
        }
        public string CessAmountAsString
        {
            get
            {
                return cessAmountAsString;
            }
            set
            {
                cessAmountAsString = value;
                FireProperyChanged("CessAmountAsString");
            }
        }
        public string TaxAmountAsString
        {
            get
            {
                return taxAmountAsString;
            }
            set
            {
                taxAmountAsString = value;
                FireProperyChanged("TaxAmountAsString");
            }
        }
        public bool IsBold
        {
            get { return isBold; }
            set
            {
                isBold = value;
                FireProperyChanged("IsBold");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter calls this private helper. It raises the event first, then checks the
        /// stored value for Month or Year. If that value is null, it assigns a new CommonMstData
        /// through the setter, which re-enters this method once and stops because the value is no
        /// longer null. With no listener, nothing is raised and a null stays. Equals here is a
        /// case-sensitive ordinal comparison, so only the exact names match.
        /// </summary>
        private void FireProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Month"))
                    {
                        if (Month == null)
                        {
                            Month = new CommonMstData();
                        }
                    }
                    else if (propertyName.Equals("Year"))
                    {
                        if (Year == null)
                        {
                            Year = new CommonMstData();
                        }
                    }
                }
            }

        }

    }

}
