/*
 * Specializes BaseMasterUC for the Grade master type, converting that enum member to an integer id
 * for the base constructor.
 */
using PrivoLia;
using BrivaVio;
using TalleTor;
using System;
using System.Windows.Controls;

namespace RalbeFen
{
    public class ECMAcademicYear : BaseMasterUC
    {
        public ECMAcademicYear() : base(Convert.ToInt32(LandevelEnums.MstTypeId.Grade))
        {
        }
        /// <summary>
        /// Calls the base overload that takes true ahead of the Grade id.
        /// </summary>
        public ECMAcademicYear(Boolean forConfiguration) : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.Grade)) 
        { 
        }
    }
}
