namespace TalleTor.FusilEnums
{
    /// <summary>
    /// What a pay component's amount range is tested against (a component's BasisType): the
    /// slip's net earnings, its gross salary or another pay component. The code gives no values;
    /// they are numbered in order from 1 (0, the absent BasisType, matches none).
    /// </summary>
    public enum PayComponentRelType
    {
        Net_Earnings = 1,
        Gross_Earnings,
        Given_PayComponent
    }
}
