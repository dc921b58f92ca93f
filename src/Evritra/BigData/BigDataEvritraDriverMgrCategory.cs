namespace Evritra.BigData
{
    /// <summary>
    /// Event categories; BigDataMethod sends their names through ToString().
    /// </summary>
    public enum BigDataEvritraDriverMgrCategory
    {
        Click,
        Business
    }
}
