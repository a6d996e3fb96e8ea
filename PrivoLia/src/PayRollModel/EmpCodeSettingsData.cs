namespace PrivoLia
{
    /// <summary>
    /// How employee codes are numbered: on or off, the series, an optional branch part, the
    /// separator ("None" for none) and the first number. Written from its callers.
    /// </summary>
    public class EmpCodeSettingsData
    {
        public bool EmpCodeAutoGeneration { get; set; }
        public string Series { get; set; } = string.Empty;
        public bool IsBranch { get; set; }
        public string Seperator { get; set; } = "None";
        public int StartingNo { get; set; } = 1;
    }
}
