namespace PrivoLia
{
    /// <summary>
    /// The master types of the out-patient consultation (OPViewModel), under the names it uses.
    /// </summary>
    public static class Consultation
    {
        public const MstTypeId Specialization = MstTypeId.Specialization;
        public const MstTypeId Disease = MstTypeId.Disease;
        public const MstTypeId Doctor = MstTypeId.Doctor;
        public const MstTypeId PatientGroup = MstTypeId.PatientGroup;
    }
}
