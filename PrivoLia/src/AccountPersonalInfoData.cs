using System;
using System.ComponentModel;


namespace PrivoLia
{
	/// <summary>
	/// Provides accounts personal details
	/// </summary>
    public class AccountPersonalInfoData : INotifyPropertyChanged
    {
		private long mstId;
		/// <summary>
		/// Both dates start as the current date and time, so an unset date reads as today.
		/// </summary>
		private DateTime dob = DateTime.Now;
		private DateTime dom = DateTime.Now;

		#region Event

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Fires a property changed event.
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		private void FirePropertyChanged(String propertyName)
		{
			// The event is null when nothing has subscribed, so raising is skipped; empty names
			// are never raised.
			if (PropertyChanged != null)
			{
				if (!String.IsNullOrEmpty(propertyName))
				{
					// Raise the event.
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Masters ID of Account
		/// </summary>
		public long MstId
		{
			get { return mstId; }
			set
			{
				mstId = value;
				// Raised on every set, even when the value is unchanged.
				FirePropertyChanged("MstId");
			}
		}

		/// <summary>
		/// Date of Birth
		/// </summary>
		public DateTime DOB
		{
			get
			{
				return this.dob;
			}

			set
			{
				this.dob = value;
				this.FirePropertyChanged("DOB");
			}
		}

		/// <summary>
		/// Getting DOB by = yyyy-MM-dd
		/// </summary>
		public string DOBAsyyyyMMdd
		{
			get
			{
				// The time part is dropped: 5 March 1990 14:30 gives "1990-03-05".
				return dob.ToString("yyyy-MM-dd");
			}
		}

		/// <summary>
		/// Date of Marriage
		/// </summary>
		public DateTime DOM
		{
			get
			{
				return this.dom;
			}

			set
			{
				this.dom = value;
				this.FirePropertyChanged("DOM");
			}
		}

		/// <summary>
		/// Getting DOM by = yyyy-MM-dd
		/// </summary>
		public string DOMAsyyyyMMdd
		{
			get
			{
				return dom.ToString("yyyy-MM-dd");
			}
		}

        #endregion
    }
}
