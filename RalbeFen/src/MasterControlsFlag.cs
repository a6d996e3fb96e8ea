namespace RalbeFen
{
    /// <summary>
    /// What a master screen's SaveMaster returns; the master window takes 1 as success. The code
    /// names only this member.
    /// </summary>
    public enum MasterControlsFlag
    {
        MasterWasSavedSuccessfully = 1
    }
}
