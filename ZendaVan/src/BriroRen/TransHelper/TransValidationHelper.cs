using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Xml.Linq;

namespace ZendaVan.BriroRen.TransHelper
{
    public struct TransValidationHelper
    {
        public int CheckPendingsExecuted(string vs, int vn, int _menuItemId)
        {
            int _toReturn = 0;
            XElement _condDoc = new XElement("Voucher",
             new XElement("VoucherData",
                           new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("VS", vs), new XAttribute("VN", vn)));
            string _dataOf = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spTransHelpers.ToString(), _condDoc, TalleTor.LandevelEnums.TransType.CheckPendingsExecuted.ToString());
            _toReturn = Convert.ToInt32(_dataOf);
            return _toReturn;
        }

        public long GivenIdIsValid(string voucherSeries, int voucherNo, int menuItemId)
        {
            long _toReturn = 0;
            XElement _conDoc = new XElement("Trans", new XElement("VoucherData", new XAttribute("MenuItemId", menuItemId),
                new XAttribute("VS", voucherSeries), new XAttribute("VN", voucherNo)));
            string _dou = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spGetValidIdOrNot.ToString(),
                _conDoc, TalleTor.LandevelEnums.TransType.ValidId.ToString());
            if (!string.IsNullOrEmpty(_dou))
            {
                _toReturn = Convert.ToInt64(_dou);
                if (_toReturn > 0)
                {
                    if ((LoginUserSession._userId == 1 || LoginUserSession._dataBaseMode.Equals("Online")) ||
                        (LoginUserSession._dataBaseMode.Equals("Offline") && _dou.StartsWith(LoginUserSession._lCodeId)))
                    {
                        return _toReturn;
                    }
                }
            }
            return _toReturn;
        }

        public bool CheckForVoucherCancellation(string vs, int vn, int _menuItemId)
        {
            XElement _condDoc = new XElement("Voucher",
             new XElement("VoucherData",
                           new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("VS", vs), new XAttribute("VN", vn)));
            string _dataOf = new DataConnHelper().GetResultFromDataBase(TalleTor.LandevelEnums.SPName.spVoucherCancellation.ToString(), _condDoc, TalleTor.LandevelEnums.TransType.FVoucherCancelled.ToString());
            if (!string.IsNullOrEmpty(_dataOf))
            {
                if (_dataOf == "1")
                {
                    return false;
                }
            }
            return true;
        }

        public bool GenerateOTPForDeletionOrEditionProcess(string _deleteVoucherSeries, int _deleteVoucherNo,
                FusilMenuItemData _fmData, bool type, object headerObj, object footerObj)
        {
            //bool type true---->for deleting
            //false----->for editing
            if ((type && LoginUserOptions.OTPWhileDeleting) || (!type && LoginUserOptions.OTPWhileEditing))
            {
                GenerataOTPForDeleteAndEditProcess(_deleteVoucherSeries, _deleteVoucherNo,
                    _fmData, type);
            }
            else if (_fmData.EditAuth != 1 && _fmData.DeleteAuth != 1)
            {
                return true;
            }
            return false;
        }

        bool GenerataOTPForDeleteAndEditProcess(string _deleteVoucherSeries, int _deleteVoucherNo,
                FusilMenuItemData _fmData, bool type)
        {
            return false;
        }
    }
}
