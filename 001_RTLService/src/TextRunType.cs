namespace RTLService
{
    /// <summary>
    /// The kind of run that RTL.cs is reading while it splits a line into pieces.
    /// </summary>
    public enum TextRunType
    {
        None,
        Alpha,
        Numeric,
        MultiliplicativeMinus,
        Directional,
    }
}
