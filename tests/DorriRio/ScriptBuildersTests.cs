using DorriRio;
using Xunit;

namespace Tests.DorriRio
{
    public class ScriptBuildersTests
    {
        [Fact]
        public void ReleaseChainAppendsEachReleaseTablesGuarded()
        {
            // As the release updation does: every release after the recorded one, in order.
            TablesScript tablesScript = new TablesScript();
            string script = string.Empty;
            for (int i = 464; i <= 465; i++)
                script = tablesScript.GetTablesScript(i, script);

            int guard = script.IndexOf("IF  not EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[ZalmeVik]') AND type in (N'U'))");
            Assert.True(guard >= 0);
            Assert.True(script.IndexOf("CREATE TABLE [dbo].[ZalmeVik](", guard) > guard);
            Assert.True(script.IndexOf("OBJECT_ID(N'[dbo].[ZalmeVikStatus]')") > guard);
            Assert.Equal("before", tablesScript.GetTablesScript(464, "before"));
        }

        [Fact]
        public void ValueUpdatesOfRelease395ResetAuthorizationOnlyFromRelease317()
        {
            TablesScript tablesScript = new TablesScript();
            Assert.Contains("update dbo.SecurityAuthorization set Status=9", tablesScript.GetTableValuesUpdationScript(395, string.Empty, 317));
            Assert.Equal(string.Empty, tablesScript.GetTableValuesUpdationScript(395, string.Empty, 316));
        }

        [Fact]
        public void DatabaseNameKeepsOnlyLettersAndDigitsOfCompanyName()
        {
            SetUpData data = new SetUpData();
            data.PropertyChanged += (s, e) => { };
            data.CompanyName = "Acme & Sons, Ltd. 2";
            Assert.Equal("AcmeSonsLtd2", data.DataBaseName);
        }
    }
}
