/*
 * Holds a barcode policy being edited and turns it into XML for saving. The constructor creates
 * empty data objects and fills fixed choice lists: incremental lengths 2 through 10 and a set of
 * separator symbols. SaveSizeMstDataXElement wraps the element returned by ListHelper in a "Mst"
 * root. It appends a BarcodePolicyDetails section only when detail rows exist, and a
 * BarcodeIncremental section only when some incremental setting is not at its default. After
 * ClearingValues the detail list is empty and every incremental setting is zero or false, so a
 * following save writes neither optional section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace PrivoLia
{
    public class BarcodePolicyViewModel
    {
        public BarcodePolicyMstData BarcodePolicyData;
        public PolicyDetailData policyDetailData;
        public List<MstType> GroupList;
        public List<int> IncrementalLengthList;
        public List<string> OptionsList;
        public List<string> SeparatorList;

        public BarcodePolicyViewModel()
        {
            BarcodePolicyData = new BarcodePolicyMstData();
            policyDetailData = new PolicyDetailData();
            GroupList = new List<MstType>();
            OptionsList = new List<string>();
            SeparatorList = new List<string>();
            // Nine choices, the integers 2 through 10 inclusive, in ascending order.
            IncrementalLengthList = GetIncrementalLengthList();
            SeparatorList = GetSeparatorsList();

        }
        private List<int> GetIncrementalLengthList()
        {
            List<int> tList = new List<int>();
            tList.Add(2);
            tList.Add(3);
            tList.Add(4);
            tList.Add(5);
            tList.Add(6);
            tList.Add(7);
            tList.Add(8);
            tList.Add(9);
            tList.Add(10);
            return tList;

        }
        private List<string> GetSeparatorsList()
        {
            List<string> tList = new List<string>();
            tList.Add("*");
            tList.Add("/");
            tList.Add("#");
            tList.Add("-");
            // "None" is stored as a literal entry beside the symbols, so a selected value can be
            // this word rather than a separator character.
            tList.Add("None");
            return tList;

        }
        public XElement SaveSizeMstDataXElement()
        {
            XElement XElementOB = new XElement("Mst");
            ListHelper tListHelper = new ListHelper();
            XElement MstDataXElement = tListHelper.GetMasterDataXElement(BarcodePolicyData.BaseData);
            // With no detail rows, the BarcodePolicyDetails element is left out entirely rather
            // than written empty.
            if (BarcodePolicyData.PolicyDetailDataSource.Count() > 0)
            {
                XElement BarcodePolicyDetailsXElement = SaveBarcodePolicyDetailsXElement();
                MstDataXElement.Add(BarcodePolicyDetailsXElement);

            }
            // Any one condition is enough to write the section. For example, if everything is zero
            // or false except DoubleDesignPanel, the section is written with zeros for the other
            // values. IncrementalDigit passes on any non-zero value, including a negative one,
            // while StartsWith and BarcodeLength must be greater than zero.
            if ((BarcodePolicyData.IncrementalDigit) != 0 || (BarcodePolicyData.StartsWith) > 0 || (BarcodePolicyData.IsUnique) != false || (BarcodePolicyData.BarcodeLength) > 0 || BarcodePolicyData.DoubleDesignPanel)
            {

                XElement BarcodeIncrementalDataXElement = SaveBarcodeIncrementalDataXElement();
                MstDataXElement.Add(BarcodeIncrementalDataXElement);

            }

            XElementOB.Add(MstDataXElement);

            return XElementOB;
        }

        private XElement SaveMasterDataXElement()
        {
            XElement XEMstData = new XElement("MstData",
                 new XAttribute("MstId", BarcodePolicyData.BaseData.Id),
                 new XAttribute("Name", BarcodePolicyData.BaseData.Name.Trim()),
                 new XAttribute("TypeId", BarcodePolicyData.BaseData.TypeId),
                 new XAttribute("ParentId", BarcodePolicyData.BaseData.ParentId),
                 new XAttribute("Code", BarcodePolicyData.BaseData.Code.Trim()),
                 new XAttribute("Description", BarcodePolicyData.BaseData.Description.Trim()),
                 new XAttribute("Inactive", BarcodePolicyData.BaseData.Inactive),
                 new XAttribute("GroupId", BarcodePolicyData.BaseData.GroupId));

            return XEMstData;
        }
        private XElement SaveBarcodePolicyDetailsXElement()
        {
            XElement tParentXE = new XElement("BarcodePolicyDetails");
            // The row number restarts at zero on each call and is incremented before use, so three
            // rows are numbered 1, 2 and 3 in the list's enumeration order. This is independent of
            // each row's own Sequence value.
            int tRNO = 0;
            foreach (PolicyDetailData item in BarcodePolicyData.PolicyDetailDataSource)
            {
                tRNO = tRNO + 1;
                XElement tChildXE = new XElement("BarcodePolicyDetailsData",
                                                    new XAttribute("MenuItemId", BarcodePolicyData.BaseData.TypeId),
                                                    new XAttribute("TransId", BarcodePolicyData.BaseData.TypeId),
                                                    new XAttribute("MstId", BarcodePolicyData.BaseData.Id),
                                                    new XAttribute("RNo", tRNO),
                                                    new XAttribute("Options", item.Option),
                                                    new XAttribute("Sequence", item.Sequence),
                                                    new XAttribute("Separator", item.Separator),
                                                    new XAttribute("OptionLength", item.Length)
                                                    );
                tParentXE.Add(tChildXE);
            }

            return tParentXE;
        }
        private XElement SaveBarcodeIncrementalDataXElement()
        {
            XElement BarcodeIncrementalXElement = new XElement("BarcodeIncremental");
            // The parent holds exactly one BarcodeIncrementalData child, with the same MenuItemId,
            // TransId and MstId that the detail rows carry.
            XElement BarcodeIncrementalDataXElement = new XElement("BarcodeIncrementalData",
                                                                  new XAttribute("MenuItemId", BarcodePolicyData.BaseData.TypeId),
                                                                  new XAttribute("TransId", BarcodePolicyData.BaseData.TypeId),
                                                                  new XAttribute("MstId", BarcodePolicyData.BaseData.Id),
                                                                   new XAttribute("IncrementalDigits", BarcodePolicyData.IncrementalDigit),
                                                                   new XAttribute("StartsWith", BarcodePolicyData.StartsWith),
                                                                   new XAttribute("IsUnique", Convert.ToInt32(BarcodePolicyData.IsUnique)),
                                                                   new XAttribute("BarcodeLength", BarcodePolicyData.BarcodeLength),
                                                                   new XAttribute("DoubleDesignPanel",Convert.ToInt32 (BarcodePolicyData.DoubleDesignPanel))
                                                                 );
            BarcodeIncrementalXElement.Add(BarcodeIncrementalDataXElement);

            return BarcodeIncrementalXElement;
        }
        /// <summary>
        /// Resets only the text, incremental and detail fields. BaseData's Id, TypeId, ParentId,
        /// GroupId and Inactive keep their values, and policyDetailData, the single row being
        /// entered, is cleared separately from the saved list.
        /// </summary>
        public void ClearingValues()
        {
            BarcodePolicyData.BaseData.Name = string.Empty;
            BarcodePolicyData.BaseData.Code = string.Empty;
            BarcodePolicyData.BaseData.Description = string.Empty;
            BarcodePolicyData.BarcodeLength = 0;
            BarcodePolicyData.IncrementalDigit = 0;          
            BarcodePolicyData.StartsWith = 0;
            BarcodePolicyData.IsUnique = false ;
            BarcodePolicyData.DoubleDesignPanel = false;
            policyDetailData.Length = 0;
            policyDetailData.Separator = string.Empty;
            policyDetailData.Option = string.Empty;
            // Emptying the list, together with the zeroed incremental fields above, makes both
            // condition checks in SaveSizeMstDataXElement fail on the next save.
            BarcodePolicyData.PolicyDetailDataSource.Clear();

        }

    }
}
