/*
 * Lists currency and reward-item type strings, with a lookup from a currency type to its UI text
 * key.
 */
namespace IXNETEC.Business {

    public class CurrencyType
    {
	    public const string Coin = "Coin";
	    public const string Gem = "Gem";
	    public const string Learning = "Learning";
	    public const string Token = "Token";
	    public const string Key = "Key";
	    /// <summary>
	    /// Item kinds that event draws hand out beside the currencies.
	    /// </summary>
	    public const string Trader = "Trader";
	    public const string Decoration = "Decoration";
	    public const string PlayerCustom = "PlayerCustom";
	    /// <summary>
	    /// Only the five currencies have UI keys; Trader, Decoration, PlayerCustom, null and
	    /// unknown strings all return string.Empty, so an empty result means the type has no label.
	    /// </summary>
	    public static string GetKey(string type)
	    {
		    if (type == CurrencyType.Coin) {
			    return "UI_Common_Coin";
		    } else if (type == CurrencyType.Gem) {
			    return "UI_Common_Gem";
		    } else if (type == CurrencyType.Learning) {
			    return "UI_Common_Learning";
		    } else if (type == CurrencyType.Token) {
			    return "UI_Common_Token";
		    } else if (type == CurrencyType.Key) {
			    return "UI_Common_Key";
		    }

		    return string.Empty;
	    }
    }
}
