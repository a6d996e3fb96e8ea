using System.Linq;
using System.Xml.Linq;
using Xunit;
using ZendaVan.DataModel;

namespace Tests.ZendaVan
{
    public class CompanyInfoViewModelTests
    {
        [Fact]
        public void LoadedCompanyInfoIsSavedBackWithItsLocksMailAndTypedPassword()
        {
            // The shape the screen reads: company and bank fields as attributes, period locks and
            // mail settings as child elements.
            XElement stored = XElement.Parse("<CompanyInfo CompanyName='Acme' City='Pune' AccountNo1='123' AccountingYearFromDate='2024-04-01' VoucherCharacterId='3' Unknown='x'>"
                + "<PeriodLocking FromDate='2024-04-01' ToDate='2024-06-30' PeriodLock='1'/>"
                + "<MailData SMTP='smtp.example.org' PortNo='587' FromMail='a@example.org' Password='old' Subject='S' Body='B'/></CompanyInfo>");
            CompanyInfoViewModel vm = new CompanyInfoViewModel(7);
            vm.SetCompanyInfoData(stored);
            vm.SetPeriodLockingData(stored);

            Assert.Equal("-", vm._companyInfoData.VoucherCharacter.Name);
            Assert.Equal("30-06-2024", vm._periodLockingDataSource.Single().ToDateStr);
            Assert.Equal(587, vm._mailData.PortNo);

            XElement saved = vm.CompanyInfoXElementData("new").Element("CompanyInfo");
            Assert.Equal("Acme", (string)saved.Attribute("CompanyName"));
            Assert.Equal("123", (string)saved.Attribute("AccountNo1"));
            Assert.Equal("2024-04-01", (string)saved.Attribute("AccountingYearFromDate"));
            Assert.Equal("3", (string)saved.Attribute("VoucherCharacterId"));
            Assert.Null(saved.Attribute("Unknown"));
            Assert.Equal("2024-06-30", (string)saved.Element("PeriodLocking").Attribute("ToDate"));
            Assert.Equal("new", (string)saved.Element("MailData").Attribute("Password"));
        }
    }
}
