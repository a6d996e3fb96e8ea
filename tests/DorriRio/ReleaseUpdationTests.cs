using System;
using System.IO;
using System.Reflection;
using DorriRio;
using Xunit;

namespace Tests.DorriRio
{
    public class ReleaseUpdationTests
    {
        [Fact]
        public void TheMenuAndMasterTypeValuesAreTakenFromTheReleasesInsertFileBetweenTheirMarkers()
        {
            // the release's insert file, beside the program
            string path = AppDomain.CurrentDomain.BaseDirectory + "LandevelDataInsert.sql";
            try
            {
                File.WriteAllLines(path, new[] { "INSERT INTO dbo.Other Values(1)", "/**@MstTypeVal**/", "INSERT INTO dbo.MstType Values(3)",
                    "/**MstTypeVal@**/", "/**@MenuVal**/", "INSERT INTO dbo.Menu Values(5)", "INSERT INTO dbo.Menu Values(6)", "/**MenuVal@**/", "GO" });
                var helper = new ReleaseUpdationHelper();
                string nl = Environment.NewLine;

                Assert.Equal("/**@MenuVal**/" + nl + "INSERT INTO dbo.Menu Values(5)" + nl + "INSERT INTO dbo.Menu Values(6)" + nl + "/**MenuVal@**/" + nl,
                    helper.GetMenuDefaultValuesFromFile());
                Assert.Equal("/**@MstTypeVal**/" + nl + "INSERT INTO dbo.MstType Values(3)" + nl + "/**MstTypeVal@**/" + nl,
                    helper.GetMstTypeDefaultValuesFromFile());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheInsertFileBuiltBesideTheSetUpHoldsTheMenuAndMasterTypesThatTheReleasesScreenNeeds()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "LandevelDataInsert.sql";
            try
            {
                // as DorriRio's build puts it beside DorriRio.exe
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "FUSIL", "bin", "Debug", "net48", "LandevelDataInsert.sql"), path, true);

                Assert.True(new ReleaseUpdationHelper().VerifyRelNoInBothDataBaseAndInsertFile());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AProcedureWithoutParametersIsFoundByItsOwnName()
        {
            MethodInfo getSPName = typeof(ReleaseUpdationHelper).GetMethod("GetSPName", BindingFlags.NonPublic | BindingFlags.Instance);
            string nl = Environment.NewLine;

            Assert.Equal("GetX", getSPName.Invoke(new ReleaseUpdationHelper(), new object[] { "CREATE Procedure [dbo].[GetX]" + nl + "AS" + nl + "SELECT 1" }));
        }

        [Fact]
        public void TheServiceAddressIsReadFromTheClientEndpointInTheProgramsConfig()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "DorriRio.exe.config";
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            try
            {
                File.WriteAllText(path, "<configuration><system.serviceModel><client><endpoint address=\"http://127.0.0.1:59875/ServerServices.svc\" />" +
                    "</client></system.serviceModel></configuration>");

                Assert.Equal("http://127.0.0.1:59875/ServerServices.svc", AddressesSession.GetEndPointAddress());
            }
            finally
            {
                if (saved != null) File.WriteAllText(path, saved); else File.Delete(path);
            }
        }
    }
}
