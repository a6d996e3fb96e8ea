/*
 * A master-data control that leaves its behaviour to BaseMasterUC and names the EmploymentTypes
 * master type by that enum member's integer value.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// EmploymentTypes 的交互逻辑
    /// </summary>
    public class EmploymentTypes : BaseMasterUC
    {
        public EmploymentTypes()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EmploymentTypes))
        {

        }

        /// <summary>
        /// The two-argument base overload always receives true, not the caller's flag.
        /// </summary>
        public EmploymentTypes(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EmploymentTypes))
        {

        }
    }
}
