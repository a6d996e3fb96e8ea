/*
 * Describes a hidden "Against Inv No" string column with tooltip "Against Invoice No", filled from
 * fixed settings plus the caller's position and address.
 */
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct FAgainstInvNo
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public FAgainstInvNo(int position, string address)
        {
            // No table mapping or read-only flag is set, unlike FAgainstTransId, which binds to
            // FLinkedData.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.AgainstInvNo.ToString(),
                DataType = FDataTypes.STRING.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                Caption = "Against Inv No",
                ToolTip = "Against Invoice No"
            };
        }

        #endregion
    }
}
