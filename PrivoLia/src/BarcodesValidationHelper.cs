/*
 * Checks whether a barcode type id falls in one of five fixed groups of BarcodeTypeId values. Each
 * method compares the long id with the int value of each listed enum member and returns true on
 * the first match. The groups run from serial, manual, batch, batch-with-PLU and Than barcodes in
 * the widest check down to just serial and manual in the narrowest. No state is kept, so the
 * methods can be called in any order on any instance.
 */
using System;
using System.Windows;

namespace PrivoLia
{
    public class BarcodesValidationHelper
    {
        public BarcodesValidationHelper()
        {
        }

        public bool ValidationForAllBarcodeTypes(long IsSerialNoProduct)
        {
            // The int from Convert.ToInt32 widens to long, so each Equals is a plain numeric
            // comparison. An id of 0, or any value not listed, falls through to false.
            if (IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)) ||
                                IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)))
                return true;
            else return false;
        }
        /// <summary>
        /// Same set as ValidationForAllBarcodeTypes minus ManualBarcodeProduct, so a manual-barcode
        /// product returns true there but false here.
        /// </summary>
        public bool ValidationForSerialAndBatchBarcodeTypes(long IsSerialNoProduct)
        {
            if (IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)) ||
                                IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)))
                return true;
            else return false;
        }
        public bool ValidationForBatchBarcodeTypes(long IsSerialNoProduct)
        {
         
             if (IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU))
                                || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct)))
                return true;
            else return false;
        }
        /// <summary>
        /// The batch group plus ManualBarcodeProduct; SerialNoBarcodeProduct is the one member of
        /// the widest set that this check leaves out.
        /// </summary>
        public bool ValidationForBatchAndManualBarcodeTypes(long IsSerialNoProduct)
        {
            if (IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeProduct))
               || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchBarcodeWithPLU))
               || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ThanBarcodeProduct))
               || IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct))) 
                return true;
            else return false;
        }
        public bool ValidationForSerialAndManualBarcodeTypes(long IsSerialNoProduct)
        {
            if (IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNoBarcodeProduct)) ||
                                IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.ManualBarcodeProduct)))
                return true;
            else return false;
        }
    }

   
}
