/// <summary>
/// A world map id for UserService.GetCoinIconName: 0 is the current map's coin.
/// </summary>
public class CoinType
{
    public const int SingleCoin = 0;
}
