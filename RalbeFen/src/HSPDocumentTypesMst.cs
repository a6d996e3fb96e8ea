/*
 * Mirrors the charges master: this BaseMasterUC subclass adds no members and passes the
 * HSPDocumentTypesMst type id, converted to an int, to a base constructor.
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
   public class HSPDocumentTypesMst : BaseMasterUC
   {
      #region - Constructors -

      public HSPDocumentTypesMst()
         : base(Convert.ToInt32(LandevelEnums.MstTypeId.HSPDocumentTypesMst))
      {
      }

      /// <summary>
      /// The base receives true whatever forConfiguration holds, so both call forms reach the same
      /// overload.
      /// </summary>
      public HSPDocumentTypesMst(bool forConfiguration)
         : base(true, Convert.ToInt32(LandevelEnums.MstTypeId.HSPDocumentTypesMst))
      {
      }

      #endregion
   }
}
