/*
 * Holds the state behind a pay-period master form and turns it into XML for saving. The
 * constructor loads no lookups, so the periodicity list starts empty. ClearingValues resets the
 * record. PrepareXelementData nests one PayPeriod element under the base-data element inside a Mst
 * root; that element carries the periodicity, the date range and the day counts.
 */
namespace PrivoLia
{
	#region Namespaces...
	using TalleTor;
	using TalleTor.Helpers;
	using System.Collections.Generic;
	using System.Windows;
	using System;
	using System.Xml.Serialization;
	using TalleTor.Constants;
	using System.Xml.Linq;
	using System.Windows.Controls;
	#endregion
	public class PayPeriodMstViewModel
	{
		public List<MstType> GroupList {get;set;}
		public PayPeriodMstData _payPeriodMstData;
		private ListHelper lh;
		public List<CommonMstData> _periodicityList = new List<CommonMstData>();
		
		#region Constructors...

		public PayPeriodMstViewModel()
		{
			this._payPeriodMstData = new PayPeriodMstData();
			this.lh = new ListHelper();
			GroupList = new List<MstType>();
		}
		#endregion
		
		#region [ClearingValues]
		public void ClearingValues()
		{
			this._payPeriodMstData.BaseData.Name = string.Empty;
			this._payPeriodMstData.BaseData.Code = string.Empty;
			this._payPeriodMstData.BaseData.Description = string.Empty;
			this._payPeriodMstData.Periodicity = default(CommonMstData);
			// Both dates reset to the current moment, so a cleared form shows a zero-length range
			// that starts now.
			this._payPeriodMstData.FromDate = DateTime.Now;
			this._payPeriodMstData.ToDate = DateTime.Now;
			// BaseDays and ResetBaseDays are written out later as the Days and Select attributes.
			this._payPeriodMstData.BaseDays = 0;
			this._payPeriodMstData.ResetBaseDays = 0;
		}
		#endregion
		#region PrepareXelementPayPeriodMstData...
		public XElement PrepareXelementData()
		{
			XElement MstNode = new XElement("Mst");

			XElement BaseData = new ListHelper().GetMasterDataXElement(this._payPeriodMstData.BaseData);

			// BaseData.Id fills both MstId and PayPeriodId, and RNo is fixed at 1. The dates go
			// out through the yyyyMMdd-formatted properties rather than as DateTime values.
			XElement PayPeriodData = new XElement(new XElement("PayPeriod",
							(new XElement("PayPeriodData",
							new XAttribute("MenuItemId", this._payPeriodMstData.BaseData.TypeId),
							new XAttribute("TransId", this._payPeriodMstData.BaseData.TypeId),
							new XAttribute("MstId", this._payPeriodMstData.BaseData.Id),
							new XAttribute("RNo", 1),
							new XAttribute("PayPeriodId", this._payPeriodMstData.BaseData.Id),
							new XAttribute("PeriodicityId", this._payPeriodMstData.Periodicity.Id),
							new XAttribute("FromDate", this._payPeriodMstData.FromDateAsyyyyMMdd),
							new XAttribute("ToDate", this._payPeriodMstData.ToDateAsyyyyMMdd),
							new XAttribute("Select", this._payPeriodMstData.ResetBaseDays),
							new XAttribute("Days", this._payPeriodMstData.BaseDays),
							new XAttribute("Comments",string.Empty)

							))));

			BaseData.Add(PayPeriodData);
			 
			MstNode.Add(BaseData);

			return MstNode;

		}
		#endregion

	}
}
