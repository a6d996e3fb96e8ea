namespace RalbeFen
{
    /// <summary>
    /// Marks the hospital screens that hold a patient search panel (the medicine sales and
    /// returns and the final bill), the owners that the patient search window is given.
    /// </summary>
    public interface HSPPatientCommonProperties
    {
    }
}
