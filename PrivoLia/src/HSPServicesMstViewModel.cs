/*
 * Holds a service master header and its price-list rate rows, and builds the XML saved for them.
 * The output is Mst containing the ListHelper master element, with a Rates block of one RatesData
 * per row nested inside it. The rate collection starts with one entry, and ClearingValues puts it
 * back to one fresh entry after blanking the header's name, code and description.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.DataModel;
using Newtonsoft.Json;

namespace PrivoLia
{
    public class HSPServicesMstViewModel
    {
        private ProductRatesData _ratesData;
        public ObservableCollection<ProductRatesData> _ratesDataSource;

        public CommonMstData _headerData;
        public List<CommonMstData> PriceListList;
        private readonly ListHelper lh;
        public HSPServicesMstViewModel()
        {
            lh = new ListHelper();
            _headerData = new CommonMstData();
            _ratesData = new ProductRatesData();
            // The seeded entry is the same object as _ratesData.
            _ratesDataSource = new ObservableCollection<ProductRatesData> { _ratesData };
            PriceListList = new List<CommonMstData>();
        }

        public void ClearingValues()
        {

            _headerData.Name = string.Empty;
            _headerData.Code = string.Empty;
            _headerData.Description = string.Empty;
            _ratesDataSource.Clear();
            _ratesDataSource.Add(new ProductRatesData());

        }
        /// <summary>
        /// Nests the Rates block inside the element GetMasterDataXElement returns for _headerData,
        /// then wraps the result in Mst.
        /// </summary>
        public XElement SaveInvestigationMstDataXElement()
        {
            var mst = new XElement("Mst");
            var basemastdata = lh.GetMasterDataXElement(_headerData);
            var ratesdata = SaveRatesDataXElement();
            basemastdata.Add(ratesdata);
            mst.Add(basemastdata);
            return mst;
        }
        private XElement SaveRatesDataXElement()
        {
            var e = new XElement("Rates");
            var i = 0;
            foreach (var rates in _ratesDataSource)
            {
                // i is a 1-based position tested after incrementing, so the final entry is never
                // written. With 2 rows, only row 1 goes out with RNo 1; with a single row the
                // Rates element stays empty.
                i++;
                if (!(i < _ratesDataSource.Count)) continue;
                // PriceList must be non-null on every written row. EffectiveFrom keeps only the
                // date part as yyyy-MM-dd, and UnitId is fixed at 0.
                var el = new XElement("RatesData",
                                new XAttribute("MenuItemId", _headerData.TypeId),
                                new XAttribute("TransId", _headerData.TypeId),
                                new XAttribute("MstId", _headerData.Id),
                                new XAttribute("RNo", i),
                                new XAttribute("PriceListId", rates.PriceList.Id),
                                new XAttribute("EffectiveFrom", rates.EffectiveFrom.ToString("yyyy-MM-dd")),
                                new XAttribute("UnitId", 0),
                                new XAttribute("Rate", rates.Rate),
                                new XAttribute("MinRate", rates.MinRate),
                                new XAttribute("MaxRate", rates.MaxRate),
                                new XAttribute("NLC",rates.NLC),
                                new XAttribute("MRP",rates.MRP),
                                new XAttribute("DiscRate", rates.DiscRate),
                                new XAttribute("Disc", rates.Disc));
                e.Add(el);
            }
            return e;
        }
    }
}
