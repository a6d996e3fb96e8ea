/*
 * Bindable container for an outlet's day-end totals. Each property setter stores its value and
 * then calls FirePropertyChanged, which raises PropertyChanged with that property's name. When
 * Cash, Card or CouponsAmount is set, FirePropertyChanged also recomputes BillValue as their sum.
 * BillValue's own setter then raises a second notification. All amounts start at zero and
 * Inclusive starts false.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PrivoLia
{
  public class OutletDayEndSummaryData: INotifyPropertyChanged
  {
    /// <summary>
    /// Public field holding the view model passed to the constructor, so code outside this class
    /// can read or replace it.
    /// </summary>
    public OutletDayEndViewModel _viewModel;
    private decimal openingBalance = 0;
    public decimal OpeningBalance
    {
      get { return openingBalance; }
      set { openingBalance = value; FirePropertyChanged("OpeningBalance"); }
    }

    private decimal stockIn = 0;
    public decimal StockIn
    {
      get { return stockIn; }
      set { stockIn = value; FirePropertyChanged("StockIn"); }
    }

    private decimal stockOut = 0;
    public decimal StockOut
    {
      get { return stockOut; }
      set { stockOut = value; FirePropertyChanged("StockOut"); }
    }

    private decimal wastageQty = 0;
    public decimal WastageQty
    {
      get { return wastageQty; }
      set { wastageQty = value; FirePropertyChanged("WastageQty"); }
    }

    private decimal internalConsumption = 0;
    public decimal InternalConsumption
    {
      get { return internalConsumption; }
      set { internalConsumption = value; FirePropertyChanged("InternalConsumption"); }
    }

    private decimal vat = 0;
    public decimal VAT
    {
      get { return vat; }
      set { vat = value; FirePropertyChanged("VAT"); }
    }

    private decimal cst = 0;
    public decimal CST
    {
      get { return cst; }
      set { cst = value; FirePropertyChanged("CST"); }
    }

    private decimal st = 0;
    public decimal ST
    {
      get { return st; }
      set { st = value; FirePropertyChanged("ST"); }
    }

    private decimal net = 0;
    public decimal Net
    {
      get { return net; }
      set { net = value; FirePropertyChanged("Net"); }
    }

    private decimal billValue = 0;
    public decimal BillValue
    {
      get { return billValue; }
      // Besides direct assignment, this setter runs whenever Cash, Card or CouponsAmount changes,
      // so a value set here directly is overwritten on the next change to any of those three.
      set { billValue = value; FirePropertyChanged("BillValue"); }
    }

    private decimal assVal = 0;
    public decimal AssVal
    {
      get { return assVal; }
      set { assVal = value; FirePropertyChanged("AssVal"); }
    }

    private decimal gross = 0;
    public decimal Gross
    {
      get { return gross; }
      set { gross = value; FirePropertyChanged("Gross"); }
    }

    private decimal disc = 0;
    public decimal Disc
    {
      get { return disc; }
      set { disc = value; FirePropertyChanged("Disc"); }
    }

    private decimal grossMinusDisc = 0;
    public decimal GrossMinusDisc
    {
      get { return grossMinusDisc; }
      set { grossMinusDisc = value; FirePropertyChanged("GrossMinusDisc"); }
    }

    private decimal cash = 0;
    public decimal Cash
    {
      get { return cash; }
      // Setting Cash recomputes BillValue through FirePropertyChanged; Card and CouponsAmount
      // behave the same way.
      set { cash = value;
        FirePropertyChanged("Cash");
      }
    }

    private decimal card = 0;
    public decimal Card
    {
      get { return card; }
      set { card = value; 
        FirePropertyChanged("Card");
      }
    }

    private decimal refund = 0;
    public decimal Refund
    {
      get { return refund; }
      set { refund = value; FirePropertyChanged("Refund"); }
    }

    private bool inclusive = false;
    public bool Inclusive
    {
      get { return inclusive; }
      set { inclusive = value; FirePropertyChanged("Inclusive"); }
    }

    private decimal balanceTotal = 0;
    public decimal BalanceTotal
    {
      get { return balanceTotal; }
      set { balanceTotal = value; FirePropertyChanged("BalanceTotal"); }
    }

    private decimal couponsAmount = 0;
    public decimal CouponsAmount
    {
      get { return couponsAmount; }
      set { couponsAmount = value;
        FirePropertyChanged("CouponsAmount");
      }
    }

    private decimal totalValue = 0;
    public decimal TotalValue
    {
      get { return totalValue; }
      set { totalValue = value; FirePropertyChanged("TotalValue"); }
    }

    private decimal balanceQty = 0;
    public decimal BalanceQty
    {
      get { return balanceQty; }
      set { balanceQty = value; FirePropertyChanged("BalanceQty"); }
    }

    private decimal cess = 0;
    public decimal Cess
    {
      get { return cess; }
      set { cess = value; FirePropertyChanged("Cess"); }
    }







    /// <summary>
    /// Starting with an empty delegate keeps the event non-null after subscribers are removed, so
    /// the null check in FirePropertyChanged passes and the BillValue recompute inside it still
    /// runs.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = delegate { };
    public OutletDayEndSummaryData(OutletDayEndViewModel viewModel)
    {
      _viewModel = viewModel;
    }
    /// <summary>
    /// An empty name raises nothing and recomputes nothing. A null name skips the event, but the
    /// Equals call that follows throws NullReferenceException.
    /// </summary>
    public void FirePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        if(!string.IsNullOrEmpty(propertyName))
          PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        // Subscribers are told about Cash, Card or CouponsAmount before BillValue is updated, so a
        // handler that reads BillValue at that moment still gets the old sum.
        if ((propertyName.Equals("Cash") || propertyName.Equals("Card")) || (propertyName.Equals("CouponsAmount")) )
        {
          // The sum reads the backing fields, so the value just stored is included. For example,
          // Cash 100, Card 50 and CouponsAmount 20 give a BillValue of 170. The resulting
          // "BillValue" notification matches none of the three names, so the recompute does not
          // repeat.
          BillValue = cash + card + couponsAmount;
        }


      }
    }

  }
}
