/*
 * Defines the waiters master as a CustomerAccounts screen bound to the Waiters master type id; the
 * configuration constructor passes true with that id, whatever its argument.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Windows.Controls;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using TalleTor;
using System.Windows.Markup;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using TalleTor.Rules;
using RalbeFen.Helpers;

namespace RalbeFen
{
    public class Waiters : Masters.CustomerAccounts
    {
        public Waiters() : base(Convert.ToInt32(LandevelEnums.MstTypeId.Waiters))
        {
            
        }
        public Waiters(bool forConfiguration):base(true, Convert.ToInt32(LandevelEnums.MstTypeId.Waiters))
        {

        }
    }
}
