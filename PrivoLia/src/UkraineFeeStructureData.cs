/*
 * Plain data holder for a fee structure: a base record, a group, header choices and a list of fee
 * component rows, each exposed through a read-write property over a backing field.
 */
using System.Collections.Generic;
using TalleTor.Constants;

namespace PrivoLia
{
    public class UkraineFeeStructureData
    {
        CommonMstData baseData;
        public CommonMstData BaseData { get => baseData; set => baseData = value; }

        MstType groupData = new MstType();

        public MstType GroupData
        {
            get
            {
                return groupData;
            }

            set
            {
                groupData = value;
            }
        }

        UkraineFeeStructureJUCData feeStructureData = new UkraineFeeStructureJUCData();

        public UkraineFeeStructureJUCData FeeStructureData
        {
            get
            {
                return feeStructureData;
            }

            set
            {
                feeStructureData = value;
            }
        }

        List<UkraineFeeStructureFeeComponentDummyData> feeStructureFeeComponentData = new List<UkraineFeeStructureFeeComponentDummyData>();

        public List<UkraineFeeStructureFeeComponentDummyData> FeeStructureFeeComponentData
        {
            get
            {
                return feeStructureFeeComponentData;
            }

            set
            {
                feeStructureFeeComponentData = value;
            }
        }

        /// <summary>
        /// Every field except baseData is initialized where it is declared, so each constructor
        /// only has to create the base record and no property starts null.
        /// </summary>
        public UkraineFeeStructureData()
        {
            baseData = new CommonMstData();
        }

        /// <summary>
        /// Passes id and name straight to the CommonMstData constructor.
        /// </summary>
        public UkraineFeeStructureData(int id, string name)
        {
            baseData = new CommonMstData(id, name);
        }
    }
}
