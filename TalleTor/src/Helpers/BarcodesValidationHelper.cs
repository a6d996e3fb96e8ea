/*
 * Answers whether a numeric barcode type id belongs to one of several fixed groups of
 * PrivoLia.BarcodeTypeId values. Each method compares the given Int64 with the int form of each
 * member in its group and returns true on the first match. Any other id, including zero or a
 * negative number, gives false. The methods keep no state, so one instance can serve any number of
 * calls.
 */
using System;

namespace TalleTor.Helpers
{
    public class BarcodesValidationHelper
    {
        public BarcodesValidationHelper()
        { }

        /// <summary>
        /// Widest group: SerialNoBarcodeProduct, ManualBarcodeProduct, BatchBarcodeProduct,
        /// BatchBarcodeWithPLU and ThanBarcodeProduct.
        /// </summary>
        public bool ValidationForAllBarcodeTypes(Int64 IsSerialNoProduct)
        {
            // The int from Convert.ToInt32 is widened to Int64 before Equals runs, so the
            // comparison is numeric: an argument of 3L matches a member whose underlying value is
            // 3.
            if ((IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct)) ||
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct)) ||
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)) ||
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeWithPLU))) || IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same as the widest group without ManualBarcodeProduct.
        /// </summary>
        public bool ValidationForSerialAndBatchBarcodeTypes(Int64 IsSerialNoProduct)
        {
            if ((IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct)) ||

            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)) ||
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeWithPLU))) || IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct)))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Only BatchBarcodeProduct, BatchBarcodeWithPLU and ThanBarcodeProduct match.
        /// </summary>
        public bool ValidationForBatchBarcodeTypes(Int64 IsSerialNoProduct)
        {
            if ((
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)) ||
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeWithPLU))) || IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct)))
                return true;
            else
                return false;
        }
        /// <summary>
        /// The batch group of ValidationForBatchBarcodeTypes plus ManualBarcodeProduct.
        /// </summary>
        public bool ValidationForBatchAndManualBarcodeTypes(Int64 IsSerialNoProduct)
        {
            if ((

            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeProduct)) ||
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BatchBarcodeWithPLU)) || IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ThanBarcodeProduct))) ||

            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only SerialNoBarcodeProduct and ManualBarcodeProduct match; unlike the other serial
        /// checks, ThanBarcodeProduct gives false here.
        /// </summary>
        public bool ValidationForSerialAndManualBarcodeTypes(Int64 IsSerialNoProduct)
        {
            if (
            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.SerialNoBarcodeProduct)) ||

            IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.ManualBarcodeProduct)))
                return true;
            else
                return false;
        }
    }
}
