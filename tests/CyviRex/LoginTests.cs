using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.Helpers;
using TalleTor.Constants;
using Xunit;

namespace Tests.CyviRex
{
    public class LoginTests
    {
        // The login (UserLogin, 014) reads Mode from FUSIL's config into LoginUserSession, and lets
        // the maker's own account in without the licence check where ModeHelper.GetServerValidation
        // is false; under the shipped Mode it is refused, and the data goes to the database directly.
        [Fact]
        public void ShippedModeRefusesTheMakersAccountAndGoesToTheDatabase()
        {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FUSIL.exe.config");
            string mode = XDocument.Load(config).Descendants("add")
                .First(a => (string)a.Attribute("key") == "Mode").Attribute("value").Value;
            int saved = LoginUserSession._appConfigFileMode;
            try
            {
                LoginUserSession._appConfigFileMode = Convert.ToInt32(mode);
                Assert.True(new ModeHelper().GetServerValidation());
                Assert.True(new ModeHelper().GetDataBaseValidation());
            }
            finally
            {
                LoginUserSession._appConfigFileMode = saved;
            }
        }
    }
}
