/*
 * Defines a master screen that hands the Units type id, converted to int, to BaseMasterUC.
 */
using PrivoLia;
using TalleTor.Rules;
using System.Windows;
using System.Windows.Controls;
using System;
using TalleTor;

namespace RalbeFen.Masters
{
    public class Units : BaseMasterUC
    {
        public Units() : base(Convert.ToInt32(MstTypeId.Units))
        {
        }
        /// <summary>
        /// Passes true to the base constructor ahead of the same Units type id.
        /// </summary>
        public Units(bool forConfiguration) : base(true, Convert.ToInt32(MstTypeId.Units))
        {
        }
    }
}
