/*
 * Holds one display row for a tree view of the profit-and-loss report. It carries parent and child
 * type ids, an account label, and debit, credit and balance already formatted as strings,
 * alongside a numeric Total. The properties are pass-through accessors over private fields that
 * start at zero or empty, and nothing here keeps Total in step with the string columns.
 */
namespace PrivoLia.ReportsModel
{
    public class ProfitAndLossReportTreeViewData
    {
        /// <summary>
        /// parent and child are public fields rather than properties, and both are false on a new
        /// row; nothing here stops both being true at once.
        /// </summary>
        public bool parent = false;
        public bool child = false;

        public int ParentTypeId
        {
            get
            {
                return this.parentTypeId;
            }
            set
            {
                this.parentTypeId = value;
            }
        }
        public int ChildTypeId
        {
            get
            {
                return this.childTypeId;
            }
            set
            {
                this.childTypeId = value;
            }
        }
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
        public string Debit
        {
            get
            {
                return this.debit;
            }
            set
            {
                this.debit = value;
            }
        }
        public string Credit
        {
            get
            {
                return this.credit;
            }
            set
            {
                this.credit = value;
            }
        }
        public string Balance
        {
            get
            {
                return this.balance;
            }
            set
            {
                this.balance = value;
            }
        }
        public decimal Total
        {
            get
            {
                return this.total;
            }
            set
            {
                this.total = value;
            }
        }
        private int parentTypeId = 0;
        private int childTypeId = 0;
        private string account =  string.Empty;
        private string debit = string.Empty;
        private string credit = string.Empty;
        private string balance = string.Empty;
        private decimal total = 0;


    }


}
