using Newtonsoft.Json.Linq;
using Xunit;
using ZendaVan.VEFD;

namespace Tests.ZendaVan
{
    public class VEFDJSONPreparationTests
    {
        // The fiscal request carries each item's members as JSON; a product name with a quote
        // or a backslash must come back as it was written.
        [Fact]
        public void AnItemNameWithAQuoteAndABackslashStaysOneJsonString()
        {
            string item = new VEFDJSONPreparation().PrepareBodyScript(1, "12\" pipe \\ bend", "890", 1m, 10m, 0m, "A", 10m, true, 0m, 1m);

            Assert.Equal("12\" pipe \\ bend", (string)JObject.Parse("{" + item + "}")["Description"]);
        }
    }
}
