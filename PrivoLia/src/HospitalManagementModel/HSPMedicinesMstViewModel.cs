/*
 * Holds the editable state of a medicine master record, its base data and a list of rate rows, and
 * serializes it to XML for saving. The constructor seeds one empty rate row and loads the price
 * list and unit choices from ListHelper. GetMasterXElementData joins the base-data element with
 * the Rates element built by PrepareRatesDataXElement. ClearingValues resets the form back to the
 * constructor's single blank row.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia.HospitalManagementModel
{
    public class HSPMedicinesMstViewModel
    {
        public CommonMstData BaseData;
        public ProductRatesData _ratesData;
        public ObservableCollection<ProductRatesData> ratesDataSource;
        private ListHelper lh;
        public List<MstType> GroupList { get; set; }
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> UnitList;
        public HSPMedicinesMstViewModel()
        {
            BaseData = new CommonMstData();
            _ratesData = new ProductRatesData();
            ratesDataSource = new ObservableCollection<ProductRatesData>();
            ratesDataSource.Add(_ratesData);
            lh = new ListHelper();
            PriceListList = new List<CommonMstData>();
            UnitList = new List<CommonMstData>();
            GroupList = new List<MstType>();
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            UnitList = lh.GetCommonMstDataList(MstTypeId.UnitBase);
        }
        /// <summary>
        /// Only Name, Group, Code and Description are reset; Id and TypeId keep their values. The
        /// rates go back to one new blank row.
        /// </summary>
        public void ClearingValues()
        {
            BaseData.Name = string.Empty;
            BaseData.Group = null;
            BaseData.Code = string.Empty;
            BaseData.Description = string.Empty;

            ratesDataSource.Clear();
            ratesDataSource.Add(new ProductRatesData());
        }
        public XElement GetMasterXElementData()
        {
            // The result has the base-data element first and Rates second.
            XElement MstElement = new XElement("Mst");
            ListHelper Lh = new ListHelper();
            XElement baseData = Lh.GetMasterDataXElement(this.BaseData);
            MstElement.Add(baseData);
            XElement masterData = PrepareRatesDataXElement();
            MstElement.Add(masterData);
            return MstElement;
        }

        /// <summary>
        /// Numbers rows from 1 in collection order and writes every row except the last. With only
        /// the seeded row, Count is 1 and rNo 1 fails 1 &lt; 1, so Rates is empty. With three rows,
        /// RNo 1 and 2 are written.
        /// </summary>
        public XElement PrepareRatesDataXElement()
        {
            XElement MasterDataXele = new XElement("Rates");
            int rNo = 0;

            foreach (var item in ratesDataSource)
            {
                rNo = rNo + 1;
                if (rNo < ratesDataSource.Count)
                {
                    // PriceList and Unit must be set on each written row, because their Id is read
                    // directly. A null there throws NullReferenceException and no XML is returned.
                    XElement rateDataXele = new XElement("RatesData",
                        new XAttribute("MenuItemId", this.BaseData.TypeId),
                        new XAttribute("TransId", this.BaseData.TypeId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("MstId", this.BaseData.Id),
                        new XAttribute("PriceListId", item.PriceList.Id),
                        new XAttribute("EffectiveFrom", item.DateAsyyyyMMdd),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Rate", item.Rate),
                        new XAttribute("MinRate", item.MinRate),
                        new XAttribute("MaxRate", item.MaxRate),
                        new XAttribute("NLC", item.NLC),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("DiscRate", item.DiscRate),
                        new XAttribute("Disc", item.Disc));
                    MasterDataXele.Add(rateDataXele);
                }
            }
            return MasterDataXele;
        }
    }
}
