namespace IXNETEC.Views
{
    /// <summary>
    /// A tile of the store's product lists, whatever its prefab, so the store panel can refresh and
    /// release every tile the same way.
    /// </summary>
    public interface IStoreElementView
    {
        void Resubscribe();

        void UpdateTranslateText();

        void ClearDisposables();
    }
}
