using System;
using IxneTor;
using PrivoLia;

namespace ZendaVan.DataModel
{
    /// <summary>
    /// The company details of the Company Info screen: the printable company fields, with the
    /// logo path of the print tab and the voucher number separator.
    /// </summary>
    public class CompanyInfoData : PrintableCompanyIntoData
    {
        private string imagePath = string.Empty;
        private CommonMstData voucherCharacter = new CommonMstData();

        public string ImagePath { get { return this.imagePath; } set { this.imagePath = value; FirePropertyChanged("ImagePath"); } }
        public CommonMstData VoucherCharacter { get { return this.voucherCharacter; } set { this.voucherCharacter = value; FirePropertyChanged("VoucherCharacter"); } }
    }
}
