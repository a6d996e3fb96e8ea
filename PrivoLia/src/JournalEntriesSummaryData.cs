/*
 * Holds a set of summary totals (debit, credit, their CC counterparts, two balances and a row
 * count) as bindable properties. Each setter stores the new value and then raises PropertyChanged
 * with that property's own name. Listeners therefore hear about every assignment, even one that
 * repeats the current value. Nothing here derives one total from another, so callers must set each
 * value themselves.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data.SqlClient;

namespace PrivoLia
{
    namespace TransactionsModel
    {
        public class JournalEntriesSummaryData : INotifyPropertyChanged
        {
            string lastVNo = string.Empty;
            decimal debit = 0;
            decimal credit = 0;
            decimal debitInCC = 0;
            decimal creditInCC = 0;
            int rowCount = 0;
            decimal balance = 0;
            decimal balanceInCC = 0;

            public decimal BalanceInCC { get { return balanceInCC; } set { balanceInCC = value; FirePropertyChanges("BalanceInCC"); } }
            public decimal Balance { get { return balance; } set { balance = value; FirePropertyChanges("Balance"); } }
            public int RowCount { get { return rowCount; } set { rowCount = value; FirePropertyChanges("RowCount"); } }
            public decimal DebitInCC { get { return debitInCC; } set { debitInCC = value; FirePropertyChanges("DebitInCC"); } }
            public decimal CreditInCC { get { return creditInCC; } set { creditInCC = value; FirePropertyChanges("CreditInCC"); } }

            public decimal Debit { get { return debit; } set { debit = value; FirePropertyChanges("Debit"); } }
            public decimal Credit { get { return credit; } set { credit = value; FirePropertyChanges("Credit"); } }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises PropertyChanged only when a handler is attached and the name is non-empty.
            /// The null check keeps an event with no subscribers from being invoked.
            /// </summary>
            private void FirePropertyChanges(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    if (!String.IsNullOrEmpty(propertyName))
                        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
