namespace PeldaRix
{
    /// <summary>
    /// What a data table draws, as its datatype number.
    /// </summary>
    public enum EvrovoDataType
    {
        Pin = 0,
        Route = 1,
        Polygon = 2
    }
}
