/*
 * Sales accounts screen that reuses the CustomerAccounts control. It differs only in the
 * SalesAccounts master type id passed to the base constructors.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using TalleTor;
using TalleTor.FusilEnums;
using TalleTor.Rules;
using DevExpress.Xpf.Grid;

namespace RalbeFen.Masters
{
    public class SalesAccounts : CustomerAccounts
    {
        public SalesAccounts()
            : base(Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SalesAccounts))
        {

        }

        /// <summary>
        /// forConfiguration is never read: this overload always passes true to the CustomerAccounts
        /// constructor, with the same type id.
        /// </summary>
        public SalesAccounts(bool forConfiguration)
            : base(true, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.SalesAccounts))
        {

        }
    }
}
