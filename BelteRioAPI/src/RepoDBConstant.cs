namespace BelteRio.API
{
    /// <summary>Codes under which the GSP data of a transaction is stored (dbo.GSP_MetaData: category and type).</summary>
    public static class RepoDBConstant
    {
        public static class Enums
        {
            public static class GSPDataCodes
            {
                public const int GenIRN = 1;
                public const int GenEWB = 2;
                public const int Cancel = 3;
            }

            public static class GSPDataTypes
            {
                public const int request = 1;
                public const int response = 2;
                public const int error = 3;
            }
        }
    }
}
