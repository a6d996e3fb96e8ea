/*
 * Adds no members of its own and hands the WardsMst type id, converted to int, to BaseMasterUC.
 */
using TalleTor;
using System.Windows.Controls;
using System;

namespace RalbeFen.HospitalManagement
{
	public class HSPWardsMst : BaseMasterUC
	{

		public HSPWardsMst() : base(Convert.ToInt32(LandevelEnums.MstTypeId.WardsMst))
		{
		}

		/// <summary>
		/// Uses the other base constructor, passing true before the same type id.
		/// </summary>
		public HSPWardsMst(bool forConfiguration) : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.WardsMst))
		{
		}
	}
}
