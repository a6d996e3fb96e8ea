/*
 * Defines a master user control for stages, and each constructor passes the Stages master type id,
 * converted to an int, to the base control.
 */
using TalleTor;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen.Masters
{
    public class Stages : BaseMasterUC
    {
        public Stages() : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Stages))
        {

        }
        public Stages(bool forConfiguration) : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Stages))
        {

        }
    }
}
