using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// The fee component master: the record with its account, flags, type and late fee tiers,
    /// the lists its combos show, and the save XML (read back in the same shape by the screen).
    /// </summary>
    public class FeeComponentViewModel
    {
        public LocalFeeComponentData _feeComponentMstData;
        public List<MstType> GroupList;
        public List<CommonMstData> TypeList;
        public List<PartyMstData> FeeAccountList;

        public FeeComponentViewModel()
        {
            _feeComponentMstData = new LocalFeeComponentData();
            GroupList = new List<MstType>();
            TypeList = new List<CommonMstData>();
            FeeAccountList = new ListHelper().GetTop50PartyMstDataList(MstTypeId.FeeAccount);
            _feeComponentMstData.LateFeeStructureDataSource.Add(new LateFeeStructureData());
        }

        public void ClearingValues()
        {
            _feeComponentMstData.BaseData.Name = string.Empty;
            _feeComponentMstData.BaseData.Code = string.Empty;
            _feeComponentMstData.BaseData.Description = string.Empty;
            _feeComponentMstData.IsExaminationFee = 0;
            _feeComponentMstData.TransportationFee = 0;
            _feeComponentMstData.Type = new CommonMstData();
            _feeComponentMstData.FeeComponentBodyDataSource.Clear();
            _feeComponentMstData.LateFeeStructureDataSource.Clear();
            _feeComponentMstData.LateFeeStructureDataSource.Add(new LateFeeStructureData());
        }

        /// <summary>
        /// Mst > master element > FeeComponents (account and flags), LateFee (the tiers but the
        /// last, blank, row) and Attributes (the type).
        /// </summary>
        public XElement GetXElementDataForSave()
        {
            XElement masterEle = new ListHelper().GetMasterDataXElement(_feeComponentMstData.BaseData);
            masterEle.Add(new XElement("FeeComponents",
                                       new XElement("FeeComponentsData",
                                                    new XAttribute("MstId", _feeComponentMstData.BaseData.Id),
                                                    new XAttribute("FinancialAccountId", _feeComponentMstData.FinancialAccount != null && _feeComponentMstData.FinancialAccount.BaseData != null ? _feeComponentMstData.FinancialAccount.BaseData.Id : 0),
                                                    new XAttribute("IsExaminationFee", _feeComponentMstData.IsExaminationFee),
                                                    new XAttribute("TransportationFee", _feeComponentMstData.TransportationFee))));
            XElement lateFeeEle = new XElement("LateFee");
            for (int i = 0; i < _feeComponentMstData.LateFeeStructureDataSource.Count - 1; i++)
            {
                LateFeeStructureData data = _feeComponentMstData.LateFeeStructureDataSource[i];
                lateFeeEle.Add(new XElement("LateFeeData",
                                            new XAttribute("RNo", i + 1),
                                            new XAttribute("MstId", _feeComponentMstData.BaseData.Id),
                                            new XAttribute("FromDueDays", data.FromDueDays),
                                            new XAttribute("ToDueDays", data.ToDueDays),
                                            new XAttribute("Modifier", data.Modifier ?? string.Empty),
                                            new XAttribute("Charge", data.Charge)));
            }
            masterEle.Add(lateFeeEle);
            masterEle.Add(new XElement("Attributes",
                                       new XElement("AttributesData",
                                                    new XAttribute("MstId", _feeComponentMstData.BaseData.Id),
                                                    new XAttribute("TypeId", _feeComponentMstData.Type != null ? _feeComponentMstData.Type.Id : 0))));
            return new XElement("Mst", masterEle);
        }
    }
}
