namespace DorriRio
{
    /// <summary>
    /// One entry of a list built from an enum (or a module list): the value's number and the text
    /// shown for it.
    /// </summary>
    public class EnumData
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
