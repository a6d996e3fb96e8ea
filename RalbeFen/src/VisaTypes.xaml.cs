/*
 * Defines a visa-types master-data control whose two constructors pass the VisaTypes master type
 * id, converted to int, to the BaseMasterUC base constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BrivaVio;
using TalleTor;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using FensaLia;
using System.Windows.Threading;

namespace RalbeFen
{
    public class VisaTypes : BaseMasterUC
    {

        /// <summary>
        /// Unlike the configuration constructor below, this one omits the leading true base
        /// argument.
        /// </summary>
        public VisaTypes()
            : base(Convert.ToInt32(LandevelEnums.MstTypeId.VisaTypes))
        {
            
        }

        //for configuration
        public VisaTypes(bool forConfiguration) :
            base(true, Convert.ToInt32(LandevelEnums.MstTypeId.VisaTypes))
        {
            
        }
    }
}
