/*
 * Rack master screen that reuses BaseMasterUC, passing the Rack master type id converted to int.
 */
using PrivoLia;
using PrivoLia.MastersModel;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using TalleTor.Rules;

namespace RalbeFen.Masters
{
    public class RackMaster : BaseMasterUC
    {
        public RackMaster()
            : base(Convert.ToInt32(MstTypeId.Rack))
        {
        }

        /// <summary>
        /// Passes true to the base whatever value forConfiguration holds.
        /// </summary>
        public RackMaster(bool forConfiguration)
            : base(true, Convert.ToInt32(MstTypeId.Rack))
        {
        }
    }
}
