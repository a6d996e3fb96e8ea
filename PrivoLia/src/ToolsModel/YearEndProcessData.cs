/*
 * Bindable settings for a data-transfer process. They cover six boolean transfer choices, the
 * server instance, company and database names, an admin password with its confirmation, an as-at
 * date, a date range and a path. Each setter stores its value and raises PropertyChanged through
 * FireProperyChanged. That method also copies a new company name into DataBaseName, but only while
 * a handler is attached.
 */
using System;
using System.ComponentModel;

namespace PrivoLia.ToolsModel
{
	public  class YearEndProcessData : INotifyPropertyChanged
	{
		/// <summary>
		/// The transfer flags all default to false, so no transfer is selected until one is set.
		/// </summary>
		private bool financeDataTransfer = false;

		public bool FinanceDataTransfer
		{
			get { return financeDataTransfer; }
			set {
				financeDataTransfer = value; FireProperyChanged("FinanceDataTransfer");
			}
		}
		private bool inventoryDataTransfer = false;

		public bool InventoryDataTransfer
		{
			get { return inventoryDataTransfer; }
			set { inventoryDataTransfer = value; FireProperyChanged("InventoryDataTransfer"); }
		}
		private bool printFormatDataTransfer = false;

		public bool PrintFormatDataTransfer
		{
			get { return printFormatDataTransfer; }
			set { printFormatDataTransfer = value; FireProperyChanged("PrintFormatDataTransfer"); }
		}
		private bool userDefinedReportsDataTransfer = false;

		public bool UserDefinedReportsDataTransfer
		{
			get { return userDefinedReportsDataTransfer; }
			set { userDefinedReportsDataTransfer = value; FireProperyChanged("UserDefinedReportsDataTransfer"); }
		}
		private bool userDefinedTransactionsDataTransfer = false;

		public bool UserDefinedTransactionsDataTransfer
		{
			get { return userDefinedTransactionsDataTransfer; }
			set { userDefinedTransactionsDataTransfer = value; FireProperyChanged("UserDefinedTransactionsDataTransfer"); }
		}
		private bool transferPandLBalances = false;

		public bool TransferPandLBalances
		{
			get { return transferPandLBalances; }
			set { transferPandLBalances = value; FireProperyChanged("TransferPandLBalances"); }
		}
		private string sqlInstances = string.Empty;

		public string SQLInstances
		{
			get { return sqlInstances; }
			set { sqlInstances = value; FireProperyChanged("SQLInstances"); }
		}
		private string companyName = string.Empty;

		public string CompanyName
		{
			get { return companyName; }
			set { companyName = value; FireProperyChanged("CompanyName"); }
		}
		private string adminPassword = string.Empty;

		public string AdminPassword
		{
			get { return adminPassword; }
			set { adminPassword = value; FireProperyChanged("AdminPassword"); }
		}
		private string confirmPassword = string.Empty;

		public string ConfirmPassword
		{
			get { return confirmPassword; }
			set { confirmPassword = value; FireProperyChanged("ConfirmPassword"); }
		}

		/// <summary>
		/// The three dates each default to the moment of construction, so a fresh object has a
		/// zero-length period ending at its as-at date.
		/// </summary>
		private DateTime asAtDate = DateTime.Now;

		public DateTime AsAtDate
		{
			get { return asAtDate; }
			set { asAtDate = value; FireProperyChanged("AsAtDate"); }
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

		private string path = string.Empty;

		public string Path
		{
			get { return path; }
			set { path = value; FireProperyChanged("Path"); }
		}

		private string dataBaseName = string.Empty;

		public string DataBaseName
		{
			get { return dataBaseName; }
			set { dataBaseName = value; FireProperyChanged("DataBaseName"); }
		}
		
		#region Constructor

		public YearEndProcessData()
		{
        }
		/// <summary>
		/// Raises the change notification for the given property
		/// </summary>
		void FireProperyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				if (!string.IsNullOrEmpty(propertyName))
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

					// The database name follows the company name on each CompanyName change,
					// overwriting any DataBaseName set earlier. This sits inside the null check,
					// so without a handler the two names are not kept in step.
					if (propertyName.Equals("CompanyName"))
					{
						// Assigning the backing field's value through the property raises
						// "DataBaseName", which matches no rule here, so the chain ends there.
						DataBaseName = companyName;
					}
				}
			}
		}

        #endregion Constructor

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
