namespace ZendaVan.LandevelDesigner
{
    using GarlaRex.ControlFactory;
    using GarlaRex.Rules;

    /// <summary>
    /// The window of a popup button action: the design stored for the button
    /// (dbo.LandevelButtonActionDesign), laid out as the transaction screens lay out theirs.
    /// </summary>
    public class LandevelButtonActionDesignUC : LandevelBaseTrans
    {
        public CustomGrid mainGrid = new CustomGrid();

        public void GetPopupDesignProcess(FTransFeaturesData configData)
        {
            this._configData = configData;
            LandevelTransDesigner dh = new LandevelTransDesigner(this);
            this.Content = new LandevelTransProcess().MainGridProcess(this.mainGrid);
            dh.GetHeaderDesignProcess(this._configData, this.mainGrid);
            this.mainGrid = dh.BodyDesignProcess(this._configData, this.mainGrid);
        }
    }
}
