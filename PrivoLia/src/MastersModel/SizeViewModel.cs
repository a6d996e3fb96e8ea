/*
 * Holds a size master record with its display sequence, resets the form between entries, and turns
 * the record into XML for saving. GetSequenceXElementData nests a Sequence element inside the
 * common master element and wraps both in an Mst root.
 */
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Xml.Linq;

namespace PrivoLia.MastersModel
{
    public class SizeViewModel
    {
        public SizeMstData _sizeMstData;
        public List<MstType> GroupList; 

        public SizeViewModel()
        {
            _sizeMstData = new SizeMstData();
            GroupList = new List<MstType>();
        }

        public void ClearingValues()
        {
            _sizeMstData.BaseData.Name = string.Empty;
            _sizeMstData.BaseData.Code = string.Empty;
            _sizeMstData.BaseData.Description = string.Empty;
            _sizeMstData.Sequence = 0;
        }

        public XElement GetMasterXElementData()
        {
            // A new ListHelper is created on each call, because this class keeps no helper in a
            // field.
            return new ListHelper().GetMasterDataXElement(_sizeMstData.BaseData);
        }
        public XElement GetSequenceXElementData()
        {
            XElement SizeXElementData = new XElement("Mst");

            XElement MasterXElementData = GetMasterXElementData();

            // For TypeId 5, Id 12 and Sequence 3 this gives <Sequence><SequenceData TypeId="5"
            // MstId="12" Sequence="3" /></Sequence>, added as the last child of the master
            // element.
            XElement SequenceXElementData = new XElement("Sequence",
                                                         new XElement("SequenceData",
                                                         new XAttribute("TypeId", _sizeMstData.BaseData.TypeId),
                                                         new XAttribute("MstId", _sizeMstData.BaseData.Id),
                                                         new XAttribute("Sequence", _sizeMstData.Sequence)
                                                         ));

            MasterXElementData.Add(SequenceXElementData);
            SizeXElementData.Add(MasterXElementData);

            return SizeXElementData;
        }

    }
}
