/*
 * Reuses the customer accounts base class for captains by passing the captains master type id,
 * converted to an integer, to each base constructor.
 */
using TalleTor;
using System;
using System.Windows;

namespace RalbeFen
{
    public class Captains : Masters.CustomerAccounts
    {
        public Captains() : base(Convert.ToInt32(LandevelEnums.MstTypeId.captains)) { }
        public Captains(bool forConfiguration) : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.captains)) { }
    }
}
