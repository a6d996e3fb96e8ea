namespace PrivoLia
{
    /// <summary>
    /// The option masters that the out-patient consultation (OPViewModel) loads.
    /// </summary>
    public static class MstOptions
    {
        public const MstTypeId Gender = MstTypeId.Gender;
    }
}
