/*
 * Holds the state of a barcode modification screen: a header with the chosen storage bin, an
 * observable list of body rows and a footer of totals. UpdateSummaryData recomputes the footer
 * from the body rows. BarcodeENcodeRepetationValidation checks the rows for clashing barcodes and
 * EN codes, and GetSMBarcodesDataXElementRowWiseInput turns the rows into XML through
 * VoucherDataHelper. The constructor creates the header, footer and body objects, so a new
 * instance has none of them null. The XML builder reads _headerData.StorageBin, so a bin must be
 * set on the header before it runs.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class SMBarcodeModificationViewModel
    {
        #region Data objects and List objects
        public SMBarcodeModificationHeaderData _headerData;
        public SMBarcodeModificationData _barcodePrpertiesData;
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();


        public ObservableCollection<SMBarcodeModificationData> _bodyDataSource;
        public ObservableCollection<SMBarcodeModificationFooterData> _footerDataSource;
        public List<BarcodePolicyMstData> BarcodePolicyList;
        public SMBarcodeModificationFooterData _footerData;
        #endregion Data objects and List objects
        #region constructoe
        public SMBarcodeModificationViewModel()
        {
            BarcodePolicyList = new List<BarcodePolicyMstData>();
            _barcodePrpertiesData = new SMBarcodeModificationData();
            _footerDataSource = new ObservableCollection<SMBarcodeModificationFooterData>();
            _footerData = new SMBarcodeModificationFooterData();
            _headerData = new SMBarcodeModificationHeaderData();
            _bodyDataSource = new ObservableCollection<SMBarcodeModificationData>();
        }
        #endregion constructoe

        /// <summary>
        /// Overwrites each footer amount with the sum of that column over all body rows; with no
        /// rows it returns at once, and the footer keeps whatever totals it held before.
        /// </summary>
        public void UpdateSummaryData()
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
                _footerData.Gross = _bodyDataSource.Sum(x => x.Gross);
                _footerData.Disc1 = _bodyDataSource.Sum(x => x.Disc1);
                _footerData.Disc2 = _bodyDataSource.Sum(x => x.Disc2);
                _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
                _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            }
        }
        /// <summary>
        /// Builds one child per body row, in list order, under an SMBarcodes root. Rows are
        /// numbered from 1, and the same number goes into both serial positions, so three rows give
        /// 1, 2 and 3.
        /// </summary>
        public XElement GetSMBarcodesDataXElementRowWiseInput()
        {
            VoucherDataHelper helper = new VoucherDataHelper();
            int SLNo = 0;
            XElement details = new XElement("SMBarcodes");
            foreach (var eachRowData in _bodyDataSource)
            {
                SLNo++;
                string passingBarcode = string.Empty;
                // A non-empty PLUCode is sent in place of the barcode: PLUCode "P7" with Barcode
                // "B7" sends "P7", while an empty PLUCode sends "B7".
                if (!string.IsNullOrEmpty(eachRowData.PLUCode))
                {
                    passingBarcode = eachRowData.PLUCode;
                }
                else
                {
                    passingBarcode = eachRowData.Barcode;
                }
                XElement SMBarcode = helper.GetSMBarcodesXelementData(0, 0, SLNo, SLNo, _headerData.StorageBin.Id, eachRowData.Product.Id, passingBarcode, eachRowData.ENCode, 0, 0, eachRowData.MRP, eachRowData.SalesPrice, eachRowData.ExpiryDateAsyyyyMMdd, eachRowData.SalesDiscount);
                details.Add(SMBarcode);
            }
            return details;
        }
        /// <summary>
        /// Returns false at the first row that clashes with any row in the list, itself included,
        /// and returns true only if every row passes all five checks; all string comparisons ignore
        /// case.
        /// </summary>
        public bool BarcodeENcodeRepetationValidation()
        {
            foreach (var row in _bodyDataSource)
            {
                // A barcode may not equal any row's EN code, so a row whose own barcode and EN
                // code are equal also fails.
                if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.Barcode) &&
                     !string.IsNullOrEmpty(row.ENCode) &&
                     x.Barcode.ToLower().Equals(row.ENCode.ToLower())).ToList().Count() > 0)
                {
                    return false;
                }
                if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.ENCode) &&
                x.ENCode.ToLower().Equals(row.Barcode.ToLower())).ToList().Count() > 0)
                {
                    return false;
                }
                // One barcode belongs to one product: rows "ab1" for product 5 and "AB1" for
                // product 7 fail here.
                if (_bodyDataSource.Where(x => x.Barcode.ToLower().Equals(row.Barcode.ToLower()) &&
                 x.Product.Id != row.Product.Id).ToList().Count() > 0)
                {
                    return false;
                }
                // Rows that share both barcode and EN code must also agree on product, MRP, sales
                // price and expiry date, comparing the date part only.
                if (_bodyDataSource.Where(x => x.Barcode.ToLower().Equals(row.Barcode.ToLower()) &&
                x.ENCode.ToLower().Equals(row.ENCode.ToLower()) && (!(x.Product.Id == row.Product.Id &&
                x.MRP == row.MRP && x.SalesPrice == row.SalesPrice) || x.ExpiryDate.Date != row.ExpiryDate.Date)).ToList().Count() > 0)
                {
                    return false;
                }
                // A non-empty EN code must map to a single pair of product and barcode.
                if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.ENCode) &&
                x.ENCode.ToLower().Equals(row.ENCode.ToLower()) &&
                (x.Product.Id != row.Product.Id || x.Barcode.ToLower() != row.Barcode.ToLower())).ToList().Count() > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
