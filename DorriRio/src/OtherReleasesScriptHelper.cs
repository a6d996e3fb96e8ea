using System;

namespace DorriRio
{
    /// <summary>
    /// Rows of dbo.OtherReleaseInfo: the releases of the company's other programs that go with a
    /// database release.
    /// </summary>
    public class OtherReleasesScriptHelper
    {
        /// <summary>The rows for a new database at release relNo.</summary>
        public string GetScript(int relNo, string releaseDate)
        {
            return GetInsertScriptForOtherReleases(null, relNo, releaseDate, true);
        }

        /// <summary>
        /// The rows for release relNo. The list of the other programs' releases is not among
        /// these files, so no release adds rows.
        /// </summary>
        public string GetInsertScriptForOtherReleases(string connectionString, int relNo, string releaseDate, bool isNewDataBase)
        {
            return string.Empty;
        }
    }
}
