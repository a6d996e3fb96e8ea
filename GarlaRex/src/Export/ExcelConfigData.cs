/*
 * Holds the settings of an Excel export and the per-account amounts it fills in. ExcelConfigData
 * carries a selected account menu, option keys and values, a list of selection entries and a date
 * range. Each of its settable properties stores its value and then raises PropertyChanged with its
 * own name, so bound views refresh. ExcelBalanceData holds opening, period and closing amounts for
 * one account at a row and column position. Both classes raise events through a private
 * FirePropertyChanged that does nothing when no handler is attached.
 */
namespace GarlaRex.Export
{
    using TalleTor.DataModel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Every field starts non-null: empty strings, a new MstTypeAccountsData, zero, an empty list
    /// and the time the object is built. Until a setter assigns null, readers can use the values
    /// without null checks.
    /// </summary>
    public class ExcelConfigData : INotifyPropertyChanged
    {
        private string errorLabel = String.Empty;
        public string ErrorLabel
        {
            get
            {
                return errorLabel;                
            }
            set
            {
                errorLabel = value;
                FirePropertyChanged("ErrorLabel");
            }
        }

        private string toolTip = String.Empty;
        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
                FirePropertyChanged("ToolTip");
            }
        }

        /// <summary>
        /// Assigning null is turned back into a new MstTypeAccountsData by FirePropertyChanged, but
        /// only while a PropertyChanged handler is attached. With no handler, Menu stays null.
        /// </summary>
        private MstTypeAccountsData menu = new MstTypeAccountsData();
        public MstTypeAccountsData Menu
        {
            get
            {
                return menu;
            }
            set
            {
                menu = value;
                FirePropertyChanged("Menu");
            }
        }

        private int isMaster = 0;
        public int IsMaster
        {
            get
            {
                return isMaster;
            }
            set
            {
                isMaster = value;
                FirePropertyChanged("IsMaster");
            }
        }

        private String optionKey = String.Empty;
        public String OptionKey
        {
            get
            {
                return optionKey;
            }
            set
            {
                optionKey = value;
                FirePropertyChanged("OptionKey");
            }
        }

        private String optionColumnKey = String.Empty;
        public string OptionColumnKey
        {
            get
            {
                return optionColumnKey;
            }
            set
            {
                optionColumnKey = value;
                FirePropertyChanged("OptionColumnKey");
            }
        }

        private String optionType = String.Empty;
        public String OptionType
        {
            get
            {
                return optionType;
            }
            set
            {
                optionType = value;
                FirePropertyChanged("OptionType");
            }
        }

        private String pOptionValue = String.Empty;
        public String POptionValue
        {
            get
            {
                return pOptionValue;
            }
            set
            {
                pOptionValue = value;
                FirePropertyChanged("POptionValue");
            }
        }

        /// <summary>
        /// A public field, not a property, so adding to the list or replacing it raises no
        /// PropertyChanged.
        /// </summary>
        public List<ReportSelectionCommonMstData> ValueList = new List<ReportSelectionCommonMstData>();

        /// <summary>
        /// Computed from FromDate on each read and never announced itself, so a view bound to this
        /// text is not told when FromDate changes. The same holds for ToDateAsyyyyMMdd.
        /// </summary>
        public string FromDateAsyyyyMMdd
        {            
            get
            {
                return FromDate.ToString("yyyy-MM-dd");
            }
        }

        public string ToDateAsyyyyMMdd
        {            
            get
            {
                return ToDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// fromDate backs FromDate and toDate backs ToDate, although each field is declared beside
        /// the other property. Keep that pairing in mind when editing either one.
        /// </summary>
        private DateTime fromDate = DateTime.Now;
        public System.DateTime ToDate
        {
            get
            {
                return toDate;
            }
            set
            {
                toDate = value;
                FirePropertyChanged("ToDate");
            }
        }

        private DateTime toDate = DateTime.Now;
        public System.DateTime FromDate
        {
            get
            {
                return fromDate;
            }
            set
            {
                fromDate = value;
                FirePropertyChanged("FromDate");
            }
        }

        public ExcelConfigData()
        { }

        /// <summary>
        /// Raises the event only when at least one handler is attached and the name is neither null
        /// nor empty. After "Menu" is raised, a null Menu is replaced through the setter, which
        /// raises "Menu" a second time. That second pass finds Menu set and stops, so the recursion
        /// is one level deep.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    if (propertyName.Equals("Menu"))
                    {
                        if (this.Menu == null)
                        {
                            this.Menu = new MstTypeAccountsData();
                        }
                    }
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// Amounts default to 0M and positions to 0. Account, ColumnAccount and AccountId set their
    /// fields without raising PropertyChanged, so a bound view sees their changes only when it
    /// rereads them. The amount and position properties do notify.
    /// </summary>
    public class ExcelBalanceData : INotifyPropertyChanged
    {
        private string account = string.Empty;
        public string Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.account = value;
            }
        }

        private string columnAccount = string.Empty;
        public string ColumnAccount
        {
            get
            {
                return this.columnAccount;
            }
            set
            {
                this.columnAccount = value;
            }
        }

        private long accountId = 0;
        public long AccountId
        {
            get
            {
                return this.accountId;
            }
            set
            {
                this.accountId = value;
            }
        }

        private decimal obDebit = 0M;
        public decimal OBDebit
        {
            get
            {
                return obDebit;
            }
            set
            {
                this.obDebit = value;
                FirePropertyChanged("OBDebit");
            }
        }

        private decimal obCredit = 0M;
        public decimal OBCredit
        {
            get
            {
                return obCredit;
            }
            set
            {
                this.obCredit = value;
                FirePropertyChanged("OBCredit");
            }
        }

        private decimal debit = 0M;
        public decimal Debit
        {
            get
            {
                return debit;
            }
            set
            {
                this.debit = value;
                FirePropertyChanged("Debit");
            }
        }

        private decimal credit = 0M;
        public decimal Credit
        {
            get
            {
                return credit;
            }
            set
            {
                this.credit = value;
                FirePropertyChanged("Credit");
            }
        }

        private decimal balance = 0M;
        public decimal Balance
        {
            get
            {
                return balance;
            }
            set
            {
                this.balance = value;
                FirePropertyChanged("Balance");
            }
        }

        private int rowNo = 0;
        public int RowNo
        {
            get
            {
                return rowNo;
            }
            set
            {
                this.rowNo = value;
                FirePropertyChanged("RowNo");
            }
        }

        private int columnNo = 0;
        public int ColumnNo
        {
            get
            {
                return columnNo;
            }
            set
            {
                this.columnNo = value;
                FirePropertyChanged("ColumnNo");
            }
        }

        public ExcelBalanceData()
        { }

        /// <summary>
        /// Same guard as in ExcelConfigData, without the special handling of Menu.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                if (!string.IsNullOrEmpty(propertyName))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

}
