namespace IXNETEC.Business
{
    /// <summary>
    /// A world map id for UserService.GetCoinIconName: 0 is the current map's coin.
    /// </summary>
    public class Catalog
    {
        public const int DnaTypeCoin = 0;
    }
}
