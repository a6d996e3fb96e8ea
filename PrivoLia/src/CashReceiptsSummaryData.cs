using SQL = System;
using System.ComponentModel;

using TalleTor;

namespace PrivoLia
{
#region Auto Generated Code DO NOT EDIT

public class CashReceiptsSummaryData : INotifyPropertyChanged
{
    public long FooterPendingIdForAuth
    {
        get { return footerPendingIdForAuth; }
        set
        {
            footerPendingIdForAuth = value;
            this.FirePropertyChanges("FooterPendingIdForAuth");
        }
    }
    public long FooterPendingId
    {
        get { return footerPendingId; }
        set { footerPendingId = value; this.FirePropertyChanges("FooterPendingId"); }
    }
    public PrivoLia.MstType RoundoffType
    {
        get { return roundoffType; }
        set { roundoffType = value; this.FirePropertyChanges("RoundoffType"); }
    }
    public SQL.Decimal Roundoff
    {
        get { return roundoff; }
        set { roundoff = value; this.FirePropertyChanges("Roundoff"); }
    }
    public SQL.Decimal BillValue
    {
        get { return billValue; }
        set { billValue = value; this.FirePropertyChanges("BillValue"); }
    }
    public SQL.Decimal Cess
    {
        get { return cess; }
        set { cess = value; this.FirePropertyChanges("Cess"); }
    }
    public SQL.Decimal CST
    {
        get { return cst; }
        set { cst = value; this.FirePropertyChanges("CST"); }
    }
    public SQL.Decimal ST
    {
        get { return st; }
        set { st =value; this.FirePropertyChanges("ST"); }
    }
    public SQL.Decimal Formula1
    {
        get { return formula1; }
        set { formula1 = value; this.FirePropertyChanges("Formula1"); }
    }
    public SQL.Decimal Formula2
    {
        get { return formula2; }
        set { formula2 = value; this.FirePropertyChanges("Formula2"); }
    }
    public SQL.Decimal Formula3
    {
        get { return formula3; }
        set { formula3 = value; this.FirePropertyChanges("Formula3"); }
    }
    public SQL.Decimal Adjusted
    {
        get { return adjusted; }
        set { adjusted = value; this.FirePropertyChanges("Adjusted"); }
    }
    public SQL.Decimal BAPendingValue
    {
        get { return baPendingValue; }
        set { baPendingValue = value; this.FirePropertyChanges("BAPendingValue"); }
    }
    public SQL.Decimal BAPendingBalalnce
    {
        get { return baPendingBalalnce; }
        set { baPendingBalalnce = value; this.FirePropertyChanges("BAPendingBalalnce"); }
    }
    public SQL.Decimal Debit
    {
        get { return debit; }
        set { debit = value; this.FirePropertyChanges("Debit"); }
    }
    public SQL.Decimal Credit
    {
        get { return credit; }
        set { credit = value; this.FirePropertyChanges("Credit"); }
    }
    public int RowCount
    {
        get { return rowCount; }
        set { rowCount = value; this.FirePropertyChanges("RowCount"); }
    }
    public SQL.Decimal AmountInCC
    {
        get { return amountInCC; }
        set { amountInCC = value; this.FirePropertyChanges("AmountInCC"); }
    }
    public SQL.Decimal Amount
    {
        get { return this.amount; }
        set
        {
            amount = value;
            this.FirePropertyChanges("Amount");
        }
    }

    public SQL.Decimal Disc
    {
        get { return this.disc; }
        set
        {
            disc = value;
            this.FirePropertyChanges("Disc");
        }
    }

    public SQL.Decimal AssVal
    {
        get { return this.assVal; }
        set
        {
            assVal = value;
            this.FirePropertyChanges("AssVal");
        }
    }

    public SQL.Decimal VAT
    {
        get { return this.vat; }
        set
        {
            vat = value;
            this.FirePropertyChanges("VAT");
        }
    }

    public SQL.Decimal Net
    {
        get { return this.net; }
        set
        {
            net = value;
            this.FirePropertyChanges("Net");
        }
    }

    #endregion // AUTO GENERATED CODE (DO NOT EDIT)

    #region Member Variables

    private SQL.Decimal amount = 0;
    private SQL.Decimal disc = 0;
    private SQL.Decimal assVal = 0;
    private SQL.Decimal vat = 0;
    private SQL.Decimal net = 0;
    private SQL.String lastVNo = string.Empty;
    private SQL.Decimal amountInCC = 0;
    private SQL.Int32 rowCount = 0;
    private SQL.Decimal debit = 0;
    private SQL.Decimal credit = 0;
    private SQL.Decimal baPendingValue = 0;
    private SQL.Decimal baPendingBalalnce = 0;
    private SQL.Decimal adjusted = 0;
    private SQL.Decimal formula1 = 0;
    private SQL.Decimal formula2 = 0;
    private SQL.Decimal formula3 = 0;
    private SQL.Decimal st = 0;
    private SQL.Decimal cst = 0;
    private SQL.Decimal cess = 0;
    private PrivoLia.MstType roundoffType = new PrivoLia.MstType();
    private SQL.Decimal roundoff = 0;
    private SQL.Decimal billValue = 0;
    private long footerPendingIdForAuth = 0L;
    private long footerPendingId = 0L;

    #endregion // Member Variables

    #region ------- Property Changed Notification -------
    public event PropertyChangedEventHandler PropertyChanged = delegate { };
    private void FirePropertyChanges(string propertyName)
    {
        if (this.PropertyChanged != null)
            if (!string.IsNullOrEmpty(propertyName))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if(propertyName == "Net")
                {
                    this.RoundoffCalculationUsingRoundoffType();
                }
                else if(propertyName == "RoundoffType")
                {
                    if (this.RoundoffType == null)
                        this.RoundoffType = new PrivoLia.MstType();
                    if (this.RoundoffType != null)
                        this.RoundoffCalculationUsingRoundoffType();
                }
            }
    }
    #endregion

    #region Construction/Destruction

    public CashReceiptsSummaryData()
    {
    }

    private void RoundoffCalculationUsingRoundoffType()
    {
        if(this.RoundoffType.Name == "Nearest Rupee")
        {
            this.BillValue = SQL.Math.Round(this.net, 0, SQL.MidpointRounding.AwayFromZero);
            this.Roundoff = this.billValue - this.net;
        }
        else if(this.RoundoffType.Name == "Nearest Next Rupee")
        {
            this.BillValue = SQL.Math.Ceiling(this.net);
            this.Roundoff= this.billValue - this.net;
        }
        else if(this.RoundoffType.Name == "Lowest Rupee")
        {
            this.BillValue = SQL.Math.Floor(this.net);
            this.Roundoff = this.billValue - this.net;
        }
        else if(this.RoundoffType.Name == "None")
        {
            this.BillValue = this.net;
            this.Roundoff = 0;
        }
        else
        {
            this.BillValue = SQL.Math.Round(this.net, 0, SQL.MidpointRounding.AwayFromZero);
            this.Roundoff = this.billValue - this.net;
        }
    }
};

#endregion
}
