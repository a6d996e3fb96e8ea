/*
 * Holds fee-collection totals as a bindable object: the same amount fields as a fee line (fee,
 * received, discount, balance, payable, paid, late fee and earlier discount), plus Payments. It
 * computes nothing; each setter stores its value and raises PropertyChanged with the property's
 * name. There is no equality check, so every assignment notifies.
 */
using System;
using System.ComponentModel;

namespace PrivoLia
{
  public class EduMgmtFeeCollectionSummaryData : INotifyPropertyChanged
  {
    private decimal feeAmount = 0;
    private decimal receivedAmount = 0;
    private decimal discount = 0;
    private decimal balanceDue = 0;
    private decimal payableAmount = 0;
    private decimal amountPaid = 0;
    private decimal lateFeeAmount = 0;
    private decimal alreadyGivenDisc = 0;
    private decimal payments = 0;

    /// <summary>
    /// Not initialised, so it stays null until a handler subscribes; FirePropertyChanged checks for
    /// that before raising.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Ignores a null or empty name. Unlike the fee-line class, it runs no recalculation or null
    /// replacement after raising.
    /// </summary>
    private void FirePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        if (!String.IsNullOrEmpty(propertyName))
        {
          PropertyChanged(this,
          new PropertyChangedEventArgs(propertyName));
        }
      }
    }

    public decimal FeeAmount
    {
      get { return feeAmount; }
      set
      {
        feeAmount = value;
        FirePropertyChanged("FeeAmount");
      }
    }

    public decimal ReceivedAmount
    {
      get { return receivedAmount; }
      set
      {
        receivedAmount = value;
        FirePropertyChanged("ReceivedAmount");
      }
    }

    public decimal Discount
    {
      get { return discount; }
      set
      {
        discount = value;
        FirePropertyChanged("Discount");
      }
    }

    public decimal BalanceDue
    {
      get { return balanceDue; }
      set
      {
        balanceDue = value;
        FirePropertyChanged("BalanceDue");
      }
    }

    public decimal PayableAmount
    {
      get { return payableAmount; }
      set
      {
        payableAmount = value;
        FirePropertyChanged("PayableAmount");
      }
    }

    public decimal AmountPaid
    {
      get { return amountPaid; }
      set
      {
        amountPaid = value;
        FirePropertyChanged("AmountPaid");
      }
    }

    public decimal LateFeeAmount
    {
      get { return lateFeeAmount; }
      set
      {
        lateFeeAmount = value;
        FirePropertyChanged("LateFeeAmount");
      }
    }

    public decimal AlreadyGivenDisc
    {
      get { return alreadyGivenDisc; }
      set
      {
        alreadyGivenDisc = value;
        FirePropertyChanged("AlreadyGivenDisc");
      }
    }

    /// <summary>
    /// Payments has no counterpart among the fee-line amounts.
    /// </summary>
    public decimal Payments
    {
      get { return payments; }
      set
      {
        payments = value;
        FirePropertyChanged("Payments");
      }
    }
  }
}
