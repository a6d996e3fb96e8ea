/*
 * Defines the institute medium master screen, which passes its master type id to BaseMasterUC and
 * leaves the rest to it.
 */
#region NameSpaces

using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using ZendaVan;
using System;

#endregion

namespace RalbeFen
{
    public class InstituteMediumBaseMst : BaseMasterUC
    {
        public InstituteMediumBaseMst()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.InstituteMediumBaseMst))
        {

        }

        /// <summary>
        /// Passes true to the base, along with the same id.
        /// </summary>
        public InstituteMediumBaseMst(bool forConfiguration)
            : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.InstituteMediumBaseMst))
        {

        }
    }
}
