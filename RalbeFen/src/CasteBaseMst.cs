/*
 * Subclasses BaseMasterUC, passing the Caste member of MstTypeId, converted to an integer, to its
 * constructor.
 */
using System;
using System.Windows;

using TalleTor;
using BrivaVio;

namespace RalbeFen
{
    public class CasteBaseMst : BaseMasterUC
    {
        /// <summary>
        /// The enum member is converted to its numeric value before the base constructor receives
        /// it.
        /// </summary>
        public CasteBaseMst()   : base(Convert.ToInt32(LandevelEnums.MstTypeId.Caste))
        {

        }
    }
}
