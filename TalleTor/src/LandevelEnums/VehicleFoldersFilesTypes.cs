namespace TalleTor.LandevelEnums
{
    /// <summary>
    /// The vehicle master's import grids and photo folder; a member's name is its grid's (and
    /// sheet's) name. The code names these four, numbered from 1.
    /// </summary>
    public enum VehicleFoldersFilesTypes
    {
        General = 1,
        VehicleInfo,
        CRM,
        Photo
    }
}
