/*
 * Builds the model behind a credit voucher register report. The constructor creates a header
 * record and a summary record, and it puts that same summary instance in a one-item data source
 * list. It also fills CreditVRList with id and name pairs taken from every member of
 * CreditVoucherTypeEnums.
 */
using PrivoLia.Constants;
using BrivaVio;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;

namespace PrivoLia.ReportsModel
{
    public class CreditVoucherRegisterViewModel
    {
        //Properties
        public CreditVoucherRegisterData _summaryData;
        public CreditVoucherRegisterData _HeaderData;
        public List<CreditVoucherRegisterData> _summaryDataSource;
        public List<MstType> CreditVRList;
        //Construct
        public CreditVoucherRegisterViewModel()
        {
            CreditVRList = new List<MstType>();
            _summaryData = new CreditVoucherRegisterData();
            _HeaderData = new CreditVoucherRegisterData();

            _summaryDataSource = new List<CreditVoucherRegisterData>();
            // The list holds the same instance as _summaryData, so a change made through either
            // one shows in both.
            _summaryDataSource.Add(_summaryData);
            CreditVRList = this.GetCreditVRList();
        }

        public List<MstType> GetCreditVRList()
        {
            List<MstType> list = new List<MstType>();
            foreach (CreditVoucherTypeEnums creditVouctyp in Enum.GetValues(typeof(CreditVoucherTypeEnums)))
            {
                // Each enum member becomes one entry, with its underlying integer as the id and
                // its description from LoginUserSession.GetEnumDescription as the name, in the
                // order Enum.GetValues returns them.
                var id = Convert.ToInt32(creditVouctyp);
                var name = LoginUserSession.GetEnumDescription(creditVouctyp);
                var type = new MstType(id, name);
                list.Add(type);
            }
            return list;
        }   
    }
}
