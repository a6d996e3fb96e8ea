/*
 * Holds an investigation master with three editable grids (price-list rates, result definitions
 * and standard results) and serialises them for saving. SaveInvestigationMstDataXElement appends
 * Rates, Result, Result1 and Result2, in that order, inside the element ListHelper builds from
 * BaseData, all under a Mst root. Result and Result1 both come from the same result collection,
 * splitting each row's fields across two elements that share the same RNo. Every collection starts
 * with one seeded entry, ClearingValues resets each to one fresh entry, and each save loop leaves
 * out the last entry of its collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.MastersModel;
using TalleTor;
using TalleTor.DataModel;
using Newtonsoft.Json;

namespace PrivoLia
{
    public class InvestigationMstViewModel
    {
        public CommonMstData BaseData;
        public ProductRatesData _ratesData;
        public InvestigationResultData _resultData;
        public InvestigationStdResultData _stdresultData;
        public ObservableCollection<ProductRatesData> _ratesDataSource;
        public ObservableCollection<InvestigationResultData> _resultDataSource;
        public ObservableCollection<InvestigationStdResultData> _stdresultDataSource;
        public List<CommonMstData> PriceListList;
        public List<MstType> GroupList { get; set; }
        private readonly ListHelper lh;
        public InvestigationMstViewModel()
        {
            BaseData = new CommonMstData();
            lh = new ListHelper();
            PriceListList = new List<CommonMstData>();
            _ratesDataSource = new ObservableCollection<ProductRatesData>();
            _resultDataSource = new ObservableCollection<InvestigationResultData>();
            _stdresultDataSource = new ObservableCollection<InvestigationStdResultData>();
            _ratesData = new ProductRatesData();
            _resultData = new InvestigationResultData();
            _stdresultData = new InvestigationStdResultData();
            GroupList = new List<MstType>();
            // Because each save loop drops the last entry, a new model with only these seeded
            // entries saves no detail rows.
            _ratesDataSource.Add(_ratesData);
            _resultDataSource.Add(_resultData);
            _stdresultDataSource.Add(_stdresultData);
        }
        public XElement SaveInvestigationMstDataXElement()
        {
            var mst = new XElement("Mst");
            var basemastdata = lh.GetMasterDataXElement(BaseData);
            var ratesdata = SaveRatesDataXElement();
            basemastdata.Add(ratesdata);
            var resultdata = SaveResultDataXElement();
            basemastdata.Add(resultdata);
            // A second pass over the same result rows writes their method and other-info fields
            // into a separate block.
            var resultdata1 = SaveResultXElement();
            basemastdata.Add(resultdata1);
            var stdresultdata = SaveStdResultXElement();
            basemastdata.Add(stdresultdata);
            mst.Add(basemastdata);
            return mst;
        }
        private XElement SaveRatesDataXElement()
        {
            var e = new XElement("Rates");
            var i = 0;
            foreach (var rates in _ratesDataSource)
            {
                // i is tested after incrementing, so the final entry is skipped: 3 rows give RNo 1
                // and 2.
                i++;
                if (!(i < _ratesDataSource.Count)) continue;
                // PriceList must be non-null on each written row, and EffectiveFrom keeps only the
                // date as yyyy-MM-dd.
                var el = new XElement("RatesData",
                                new XAttribute("MenuItemId", BaseData.TypeId),
                                new XAttribute("TransId", BaseData.TypeId),
                                new XAttribute("MstId", BaseData.Id),
                                new XAttribute("RNo", i),
                                new XAttribute("PriceListId", rates.PriceList.Id),
                                new XAttribute("EffectiveFrom", rates.EffectiveFrom.ToString("yyyy-MM-dd")),
                                new XAttribute("UnitId", 0),
                                new XAttribute("Rate", rates.Rate),
                                new XAttribute("MinRate", rates.MinRate),
                                new XAttribute("MaxRate", rates.MaxRate),
                                new XAttribute("NLC", rates.NLC),
                                new XAttribute("MRP", rates.MRP),
                                new XAttribute("DiscRate", rates.DiscRate),
                                new XAttribute("Disc", rates.Disc));
                e.Add(el);
            }
            return e;
        }
        private XElement SaveResultDataXElement()
        {
            // The date is taken once, so every row in this block carries the same date string.
            var date = DateTime.Now;
            var fdate = date.ToString("yyyy-MM-dd");
            var e = new XElement("Result");
            var i = 0;
            foreach (var result in _resultDataSource)
            {
                // Testing before incrementing gives the same result as the rates loop. With 3
                // rows, i goes from 0 to 1 and from 1 to 2, writing RNo 1 and 2; then 2 >= 2 skips
                // the third row. With 1 row, nothing is written.
                if (i >= _resultDataSource.Count - 1) continue;
                i++;
                // Uses a general layout: ChitName is the test name, ChitNo the Select value,
                // MemberName the unit, MemberRec the from-range, Remarks the range and
                // ProcessingFee the to-range.
                var el = new XElement("ResultData",
                    new XAttribute("MenuItemId", BaseData.TypeId),
                    new XAttribute("TransId", BaseData.TypeId),
                    new XAttribute("Date", fdate),
                    new XAttribute("BranchId", 0),
                    new XAttribute("ChitName", result.TestName),
                    new XAttribute("ChitNo", result.Select),
                    new XAttribute("Raised", 0),
                    new XAttribute("RNo", i),
                    new XAttribute("MemberName", result.Unit),
                    new XAttribute("MemberRec", result.FromRange),
                    new XAttribute("Remarks", result.Range),
                    new XAttribute("ProcessingFee", result.ToRange),
                    new XAttribute("ChitNameId", 0),
                    new XAttribute("MstId", BaseData.Id));
                e.Add(el);
            }
            return e;
        }
        private XElement SaveResultXElement()
        {
            var e = new XElement("Result1");
            var i = 0;
            foreach (var result1 in _resultDataSource)
            {
                // Applies the same skip rule as SaveResultDataXElement over the same collection,
                // so RNo values line up row for row with ResultData.
                if (i >= _resultDataSource.Count - 1) continue;
                i++;
                // Qualification carries the method and University the other info; PassingYear,
                // Percentage and Specialisation are fixed.
                var el = new XElement("ResultData1",
                    new XAttribute("MenuItemId", BaseData.TypeId),
                    new XAttribute("TransId", BaseData.TypeId),
                    new XAttribute("Qualification", result1.Method),
                    new XAttribute("University", result1.OTHInfo),
                    new XAttribute("PassingYear", 0),
                    new XAttribute("Percentage", 0),
                    new XAttribute("RNo", i),
                    new XAttribute("Specialisation", string.Empty),
                    new XAttribute("MstId", BaseData.Id));
                e.Add(el);
            }
            return e;
        }
        private XElement SaveStdResultXElement()
        {
            var date = DateTime.Now;
            var fdate = date.ToString("yyyy-MM-dd");
            var e = new XElement("Result2");
            var i = 0;
            foreach (var sresult in _stdresultDataSource)
            {
                // Applies the same count rule as the result loops, here to the standard-result
                // collection.
                if (i >= _stdresultDataSource.Count - 1) continue;
                i++;
                // Relation carries the test name and FamilyMemberName the standard result. DOB
                // gets today's date, formatted once above.
                var el = new XElement("ResultData2",
                    new XAttribute("MenuItemId", BaseData.TypeId),
                    new XAttribute("TransId", BaseData.TypeId),
                    new XAttribute("Relation", sresult.TestName),
                    new XAttribute("FamilyMemberName", sresult.StdResult),
                    new XAttribute("RNo", i),
                    new XAttribute("BloodGroup", string.Empty),
                    new XAttribute("DOB", fdate),
                    new XAttribute("Dependent", 0),
                    new XAttribute("MstId", BaseData.Id));
                e.Add(el);
            }
            return e;
        }

        public void ClearingValues()
        {
            BaseData.Name = string.Empty;
            BaseData.Code = string.Empty;
            BaseData.Description = string.Empty;
            // Each collection is emptied and given one new entry, so the next save emits no detail
            // rows until more rows are added.
            _ratesDataSource.Clear();
            _ratesDataSource.Add(new ProductRatesData());
            _resultDataSource.Clear();
            _resultDataSource.Add(new InvestigationResultData());
            _stdresultDataSource.Clear();
            _stdresultDataSource.Add(new InvestigationStdResultData());
        }
    }
}
