using System;
using PrivoLia;
using Xunit;

namespace Tests.PrivoLia
{
    public class NoticeBoardViewModelTests
    {
        [Fact]
        public void NoticeIsSavedWithItsDateAndLines()
        {
            var vm = new NoticeBoardViewModel(77);
            vm._headerData.Date = new DateTime(2024, 3, 9, 15, 30, 0);
            vm._headerData.Narration1 = "Holiday on Monday";
            vm._headerData.Narration4 = "Office";

            var row = vm.GetHeaderDataXElement().Element("NoticeBoardData");

            Assert.Equal("77", row.Attribute("MenuItemId").Value);
            Assert.Equal("2024-03-09", row.Attribute("Date").Value);
            Assert.Equal("Holiday on Monday", row.Attribute("Narration1").Value);
            Assert.Equal("", row.Attribute("Narration2").Value);
            Assert.Equal("Office", row.Attribute("Narration4").Value);
        }
    }
}
