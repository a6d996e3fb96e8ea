using System.Linq;
using TalleTor.Constants;
using TalleTor.SettingsModel;
using Xunit;

namespace Tests.TalleTor
{
    public class AdvancedVoucherSeriesConfigurationViewModelTests
    {
        [Fact]
        public void SavedAdvancedSeriesReadsBackAndTurnsDefaultSeriesOff()
        {
            var saving = new AdvancedVoucherSeriesConfigurationViewModel();
            saving._data.AdvanceVS = 1;
            saving._data.IncludeUser = true;
            saving._data.UserSequence = "2";
            saving._data.UserSeparator = "/";
            saving._data.DefaultVoucherSeriesText = "SI";
            saving._data.IncludeDate = true;
            saving._data.DateFormat = "yyMMdd";
            var transaction = new LandevelMenuItemData { MenuItemId = 7, MenuItemName = "SalesInvoice" };

            var xml = saving.GetVoucherSeriesConfigurationInputXElementForSave(transaction);
            var data = xml.Element("AdvancedVoucherSeries").Elements("AdvancedVoucherSeriesData").Single();
            Assert.Equal("7", (string)xml.Attribute("MenuItemId"));

            var reading = new AdvancedVoucherSeriesConfigurationViewModel();
            reading._defaultData.DefaultVS = 1;
            reading.SetTheRetrivedVSConfigXElementData(data);

            Assert.Equal(1, reading._data.AdvanceVS);
            Assert.True(reading._data.IncludeUser);
            Assert.Equal("2", reading._data.UserSequence);
            Assert.Equal("/", reading._data.UserSeparator);
            Assert.Equal("SI", reading._data.DefaultVoucherSeriesText);
            Assert.True(reading._data.IncludeDate);
            Assert.Equal("yyMMdd", reading._data.DateFormat);
            Assert.False(reading._data.IncludeBranch);
            Assert.Equal(0, reading._defaultData.DefaultVS);
        }
    }
}
