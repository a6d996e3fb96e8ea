/*
 * A BaseMasterUC subclass that adds no members of its own and only hands the HSPChargesMst type
 * id, converted to an int, to a base constructor.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using Microsoft.Win32;
using TalleTor;
using ValdaVio;
using FenlaTra;

namespace RalbeFen
{
   public class HSPChargesMst : BaseMasterUC
   {
      #region - Constructors -

      public HSPChargesMst()
         : base(Convert.ToInt32(LandevelEnums.MstTypeId.HSPChargesMst))
      {
      }

      /// <summary>
      /// Uses the two-argument base overload with true first, whichever value forConfiguration has.
      /// </summary>
      public HSPChargesMst(bool forConfiguration)
         : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.HSPChargesMst))
      {
      }

      #endregion
   }
}
