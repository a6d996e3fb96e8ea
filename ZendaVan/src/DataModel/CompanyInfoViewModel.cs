using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using PrivoLia;
using TalleTor.Constants;
using ZendaVan.Tools;
using VoucherCharacter = TalleTor.LandevelEnums.VoucherCharacter;
using StkValuationMethod = TalleTor.LandevelEnums.StkValuationMethod;

namespace ZendaVan.DataModel
{
    /// <summary>
    /// The Company Info screen's data: company details and bank accounts (filled and saved by
    /// attribute name), the period locks and the mail settings kept as child elements.
    /// </summary>
    public class CompanyInfoViewModel
    {
        int _menuItemId;
        public CompanyInfoData _companyInfoData;
        public AccountBankInfoData _bankInfoData;
        public EMailData _mailData;
        public PeriodLockingData _periodLockingData;
        public ObservableCollection<PeriodLockingData> _periodLockingDataSource;
        public List<CommonMstData> StkValuationList;
        public List<CommonMstData> StatesList;
        public List<CommonMstData> VoucherCharacterlist;

        public CompanyInfoViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _companyInfoData = new CompanyInfoData();
            _bankInfoData = new AccountBankInfoData();
            _mailData = new EMailData();
            _periodLockingData = new PeriodLockingData();
            _periodLockingDataSource = new ObservableCollection<PeriodLockingData>();
            StkValuationList = Enum.GetValues(typeof(StkValuationMethod)).Cast<StkValuationMethod>().Select(x => new CommonMstData(Convert.ToInt32(x), LoginUserSession.GetEnumDescription(x))).ToList();
            VoucherCharacterlist = Enum.GetValues(typeof(VoucherCharacter)).Cast<VoucherCharacter>().Select(x => new CommonMstData(Convert.ToInt32(x), LoginUserSession.GetEnumDescription(x))).ToList();
            StatesList = LoginUserSession._StatesList;
            ClearFields();
        }

        public void SetCompanyInfoData(XElement xCompanyInfo)
        {
            SetByAttributeName(_companyInfoData, xCompanyInfo);
            SetByAttributeName(_bankInfoData, xCompanyInfo);
            if (xCompanyInfo.Attribute("ImagePath") != null) _companyInfoData.ImagePath = xCompanyInfo.Attribute("ImagePath").Value;
            if (xCompanyInfo.Attribute("VoucherCharacterId") != null)
            {
                _companyInfoData.VoucherCharacter = VoucherCharacterlist.FirstOrDefault(x => x.Id == Convert.ToInt64(xCompanyInfo.Attribute("VoucherCharacterId").Value)) ?? new CommonMstData();
            }
        }

        public void SetPeriodLockingData(XElement xCompanyInfo)
        {
            _periodLockingDataSource.Clear();
            foreach (XElement xLock in xCompanyInfo.Elements("PeriodLocking"))
            {
                PeriodLockingData lockData = new PeriodLockingData();
                lockData.FromDate = Convert.ToDateTime(xLock.Attribute("FromDate").Value);
                lockData.ToDate = Convert.ToDateTime(xLock.Attribute("ToDate").Value);
                lockData.FromDateStr = lockData.FromDateAsString;
                lockData.ToDateStr = lockData.ToDateAsString;
                lockData.PeriodLock = Convert.ToInt32(xLock.Attribute("PeriodLock").Value);
                _periodLockingDataSource.Add(lockData);
            }
            XElement xMail = xCompanyInfo.Element("MailData");
            if (xMail != null)
            {
                _mailData.SMTP = (string)xMail.Attribute("SMTP");
                _mailData.PortNo = Convert.ToInt32((string)xMail.Attribute("PortNo") ?? "0");
                _mailData.From = (string)xMail.Attribute("FromMail");
                _mailData.Password = (string)xMail.Attribute("Password");
                _mailData.Subject = (string)xMail.Attribute("Subject");
                _mailData.Body = (string)xMail.Attribute("Body");
            }
        }

        public XElement CompanyInfoXElementData(string password)
        {
            XElement xCompanyInfo = new XElement("CompanyInfo", new XAttribute("MenuItemId", _menuItemId));
            AddAttributes(xCompanyInfo, _companyInfoData);
            AddAttributes(xCompanyInfo, _bankInfoData);
            xCompanyInfo.SetAttributeValue("ImagePath", _companyInfoData.ImagePath ?? string.Empty);
            xCompanyInfo.SetAttributeValue("VoucherCharacterId", _companyInfoData.VoucherCharacter == null ? 0 : _companyInfoData.VoucherCharacter.Id);
            foreach (PeriodLockingData lockData in _periodLockingDataSource)
            {
                xCompanyInfo.Add(new XElement("PeriodLocking", new XAttribute("FromDate", lockData.FromDate.ToString("yyyy-MM-dd")),
                    new XAttribute("ToDate", lockData.ToDate.ToString("yyyy-MM-dd")), new XAttribute("PeriodLock", lockData.PeriodLock)));
            }
            xCompanyInfo.Add(new XElement("MailData", new XAttribute("SMTP", _mailData.SMTP ?? string.Empty), new XAttribute("PortNo", _mailData.PortNo),
                new XAttribute("FromMail", _mailData.From ?? string.Empty), new XAttribute("Password", password ?? string.Empty),
                new XAttribute("Subject", _mailData.Subject ?? string.Empty), new XAttribute("Body", _mailData.Body ?? string.Empty)));
            return new XElement("CompanyInfoData", xCompanyInfo);
        }

        public void ClearFields()
        {
            _periodLockingData.FromDate = DateTime.Today;
            _periodLockingData.ToDate = DateTime.Today;
            _periodLockingData.PeriodLock = 0;
        }

        private static void SetByAttributeName(object data, XElement xEle)
        {
            foreach (XAttribute xAtt in xEle.Attributes())
            {
                PropertyInfo pi = data.GetType().GetProperty(xAtt.Name.LocalName);
                if (pi != null && pi.CanWrite && (pi.PropertyType == typeof(string) || pi.PropertyType == typeof(DateTime) || pi.PropertyType == typeof(long)))
                {
                    pi.SetValue(data, Convert.ChangeType(xAtt.Value, pi.PropertyType), null);
                }
            }
        }

        private static void AddAttributes(XElement xEle, object data)
        {
            foreach (PropertyInfo pi in data.GetType().GetProperties().Where(x => x.CanWrite && x.DeclaringType != typeof(CompanyInfoData)))
            {
                object value = pi.GetValue(data, null);
                xEle.SetAttributeValue(pi.Name, value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value));
            }
        }
    }
}
