/*
 * Bindable row model for day-end reports. It holds a field/value pair, a date range, type, section
 * and five formula strings, plus a month and year choice, per-day cash figures and closing-report
 * lines. The backed properties raise PropertyChanged through FireProperyChanged when set. The
 * auto-properties at the end raise nothing, so a binding does not see later changes to them.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.SuperMarketModel
{
	public class DayEndReportData : INotifyPropertyChanged
	{
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises only when a handler is attached and the name is non-empty. No follow-up rules are
		/// applied here.
		/// </summary>
		void FireProperyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!string.IsNullOrEmpty(propertyName))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
		private string field = string.Empty;

		public string Field
		{
			get { return field; }
			set { field = value; FireProperyChanged("Field"); }
		}
		/// <summary>
		/// Shares its name with the setter's implicit parameter, so the property reads and writes
		/// the field through this.value.
		/// </summary>
		private string value = string.Empty;

		public string Value
		{
			get { return this.value; }
			set { this.value = value; FireProperyChanged("Value"); }
		}
		private DateTime fromDate = DateTime.Now;

		public DateTime FromDate
		{
			get { return fromDate; }
			set { fromDate = value; FireProperyChanged("FromDate"); }
		}
		private DateTime toDate = DateTime.Now;

		public DateTime ToDate
		{
			get { return toDate; }
			set { toDate = value; FireProperyChanged("ToDate"); }
		}
		private string type = string.Empty;

		public string Type
		{
			get { return type; }
			set { type = value; FireProperyChanged("Type"); }
		}
		private string section = string.Empty;

		public string Section
		{
			get { return section; }
			set { section = value; FireProperyChanged("Section"); }
		}
		private string formula1 = string.Empty;

		public string Formula1
		{
			get { return formula1; }
			set { formula1 = value; FireProperyChanged("Formula1"); }
		}
		private string formula2 = string.Empty;

		public string Formula2
		{
			get { return formula2; }
			set { formula2 = value; FireProperyChanged("Formula2"); }
		}
		private string formula3 = string.Empty;

		public string Formula3
		{
			get { return formula3; }
			set { formula3 = value; FireProperyChanged("Formula3"); }
		}
		private string formula4 = string.Empty;

		public string Formula4
		{
			get { return formula4; }
			set { formula4 = value; FireProperyChanged("Formula4"); }
		}
		private string formula5 = string.Empty;

		public string Formula5
		{
			get { return formula5; }
			set { formula5 = value; FireProperyChanged("Formula5"); }
		}
		/// <summary>
		/// Formats as a four-digit year, two-digit month and two-digit day joined by hyphens,
		/// dropping the time of day. Changing FromDate raises only "FromDate", so a binding on this
		/// string is not told to refresh.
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

		// The monthly cash difference report: the month and year picked, and per day the cash
		// found over (excess) or under (shortages) the expected amount.
		private CommonMstData month, year;
		/// <summary>
		/// Unlike the other backing fields, month and year start as null, so readers must handle no
		/// selection until one is set.
		/// </summary>
		public CommonMstData Month
		{
			get { return month; }
			set { month = value; FireProperyChanged("Month"); }
		}
		public CommonMstData Year
		{
			get { return year; }
			set { year = value; FireProperyChanged("Year"); }
		}
		public string Date { get; set; } = string.Empty;
		public decimal CashExcess { get; set; }
		public decimal CashShortages { get; set; }
		// The day-end closing report's rows (SMDayEndClosingReportUC): a caption, a detail and an amount per line.
		public string Particulars { get; set; } = string.Empty;
		public string Detail { get; set; } = string.Empty;
		public decimal Amount { get; set; }
		public string AmountAsString { get; set; } = string.Empty;
		public int IsCoupon { get; set; }
		public int IsCard { get; set; }
		public long UserId { get; set; }
		public bool IsBold { get; set; }


	}
}
