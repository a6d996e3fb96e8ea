/*
 * Holds the state behind a pay-location master form and turns it into XML for saving. The
 * constructor creates an empty record and fills four lookup lists through ListHelper.
 * ClearingValues resets the record between entries. PrepareXelementData reads the base data and
 * the selected branch, pay-location type, business type and holiday entry, then nests a
 * PayLocation element and a HolidayList element under the base-data element inside a Mst root.
 */
namespace PrivoLia
{
	#region Namespaces...
	using TalleTor;
	using TalleTor.Helpers;
	using System.Collections.Generic;
	using System.Windows;
	using System.Xml.Serialization;
	using TalleTor.Constants;
	using System.Xml.Linq;
	using System.Windows.Controls;
	#endregion
	public class PayLocationsMstViewModel
	{
		#region Constructors...

		public List<MstType> GroupList { get; set; }
		/// <summary>
		/// The one record the form edits, read by PrepareXelementData and reset by ClearingValues.
		/// </summary>
		public PayLocationsMstData _payLocationMstData;
		private ListHelper lh;
		public List<CommonMstData> _payLocationTypeList = new List<CommonMstData>();
		public List<PartyMstData> _branchList = new List<PartyMstData>();
		public List<CommonMstData> _businessTypeList = new List<CommonMstData>();
		public List<CommonMstData> _holidaysList = new List<CommonMstData>();

		public PayLocationsMstViewModel()
		{
			this._payLocationMstData = new PayLocationsMstData();
			this.lh = new ListHelper();
			GroupList = new List<MstType>();
			// Lookups load only here, so the lists stay as they are until a new view model is
			// created.
			AssignList();
		}
		#endregion
		private void AssignList()
		{

			// Branches are party records, while the other three lists are common master data
			// chosen by type id.
			this._branchList = this.lh.GetTop50PartyMstDataList(TalleTor.LandevelEnums.MstTypeId.Parties);
			this._payLocationTypeList = this.lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PayLocationType);
			this._businessTypeList = this.lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.BusinessType);
			this._holidaysList = this.lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Holiday);
		}
		#region [ClearingValues]
		/// <summary>
		/// Resets the form fields; the selections become the empty objects of a new record, as
		/// PrepareXelementData reads their ids.
		/// </summary>
		public void ClearingValues()
		{
			this._payLocationMstData.BaseData.Name = string.Empty;
			this._payLocationMstData.BaseData.Code = string.Empty;
			this._payLocationMstData.BaseData.Description = string.Empty;
			this._payLocationMstData.Branch = new PartyMstData();
			this._payLocationMstData.PayLocationType = new CommonMstData();
			this._payLocationMstData.HolidaysList = new CommonMstData();
		}
		#endregion


		#region PrepareXelementPayLocationMstData...
		public XElement PrepareXelementData()
		{
			XElement MstNode = new XElement("Mst");

			// The helper's base-data element is the parent that both child elements are added to,
			// and MstNode only wraps it.
			XElement BaseData = new ListHelper().GetMasterDataXElement(this._payLocationMstData.BaseData);

			// Branch, PayLocationType and BussinessType are dereferenced here, so none may be null.
			XElement PayLocationData = new XElement(new XElement("PayLocation",
							(new XElement("PayLocationData",
							new XAttribute("MenuItemId", this._payLocationMstData.BaseData.TypeId),
							new XAttribute("TransId", this._payLocationMstData.BaseData.TypeId),
							new XAttribute("MstId", this._payLocationMstData.BaseData.Id),
							new XAttribute("BranchId", this._payLocationMstData.Branch.BaseData.Id),
							new XAttribute("PayRollLocationTypeId", this._payLocationMstData.PayLocationType.Id),
							new XAttribute("BusinessTypeId", this._payLocationMstData.BussinessType.Id)

							))));

			BaseData.Add(PayLocationData);

			// The selected holiday entry's id goes out as AcademicYearId, and TypeId fills both
			// MenuItemId and TransId, as in the pay-location element.
			XElement HolidayList = new XElement(new XElement("HolidayList",
							(new XElement("HolidayListData",
							new XAttribute("MenuItemId", this._payLocationMstData.BaseData.TypeId),
							new XAttribute("TransId", this._payLocationMstData.BaseData.TypeId),
							new XAttribute("MstId", this._payLocationMstData.BaseData.Id),
							new XAttribute("AcademicYearId", this._payLocationMstData.HolidaysList.Id)

							))));

			BaseData.Add(HolidayList);

			MstNode.Add(BaseData);

			return MstNode;

		}
		#endregion
	}
}
