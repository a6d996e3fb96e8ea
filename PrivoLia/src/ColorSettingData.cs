namespace PrivoLia
{
    /// <summary>
    /// A colour setting by status code: the colour (a System.Drawing colour name), the second
    /// colour where a screen uses two, and the count of items with that status.
    /// </summary>
    public class ColorSettingData
    {
        public string Code { get; set; } = string.Empty;
        public string Color { get; set; } = string.Empty;
        public string HColor { get; set; } = string.Empty;
        public int Count { get; set; }
    }
}
