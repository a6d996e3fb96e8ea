using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CyviRex.Helpers;
using PrivoLia.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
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

        // After the login the session's module list holds what the licensed module's description
        // names, and Auto with an Auto Service module; the menus are fetched for that list.
        [Fact]
        public void LicensedModuleFillsTheSessionModuleList()
        {
            List<string> savedList = LoginUserSession._AppConfigModulesList;
            int savedModule = LoginUserSession._moduleId;
            long savedUser = LoginUserSession._userId;
            string savedMachine = LoginUserSession._serverMachineId;
            try
            {
                LoginUserSession._AppConfigModulesList = new List<string>();
                LoginUserSession._moduleId = (int)Module.AutoServiceAccounting;
                LoginUserSession._userId = 5;
                LoginUserSession._serverMachineId = "0000AAAA0001";
                Assert.True(new GettingMenusHelper().SetModuleList());
                Assert.Equal(new[] { "General", "Auto", "Auto Service", "Accounting", "Finance" }, LoginUserSession._AppConfigModulesList);
            }
            finally
            {
                LoginUserSession._AppConfigModulesList = savedList;
                LoginUserSession._moduleId = savedModule;
                LoginUserSession._userId = savedUser;
                LoginUserSession._serverMachineId = savedMachine;
            }
        }
    }
}
