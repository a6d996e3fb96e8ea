/*
 * A master-data control that leaves its behaviour to BaseMasterUC and picks the EmployeeTypes
 * master type by passing that enum member's integer value.
 */
using DevExpress.Xpf.Grid;
using GarlaRex;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RalbeFen
{
    /// <summary>
    /// EmployeeTypes 的交互逻辑
    /// </summary>
    public class EmployeeTypes : BaseMasterUC
    {
        public EmployeeTypes()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EmployeeTypes))
        {

        }

        /// <summary>
        /// The two-argument base overload always receives true, whatever flag the caller passes.
        /// </summary>
        public EmployeeTypes(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.EmployeeTypes))
        {

        }
    }
}
