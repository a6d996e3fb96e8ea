namespace RalbeFen.Helpers
{
    /// <summary>
    /// The master screens' configuration call of ConfigHelperForTrans; it opens the master
    /// configuration dialog through MasterConfigurationHelper.
    /// </summary>
    public partial class ConfigHelperForTrans
    {
        public void ConfigurationInMaster(int masterTypeId) => new MasterConfigurationHelper().ConfigurationInMaster(masterTypeId);
    }
}
