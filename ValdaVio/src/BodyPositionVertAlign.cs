namespace ValdaVio
{
    /// <summary>
    /// Which row a body's closing border line is drawn under, as the borderindex of
    /// BodyPrintableBorderLines: Bottom (1) is the last row laid out, Top (0) one row past it.
    /// </summary>
    public enum BodyPositionVertAlign
    {
        Top,
        Bottom
    }
}
