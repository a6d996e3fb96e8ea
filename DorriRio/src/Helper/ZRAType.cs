using System.ComponentModel;

namespace DorriRio.Helper
{
    /// <summary>
    /// Whether the company's database works with ZRA fiscal devices; its number is stored as the
    /// company's IsZRA value (1 is on).
    /// </summary>
    public enum ZRAType
    {
        [Description("No")]
        No = 0,
        [Description("Yes")]
        Yes = 1
    }
}
