/*
 * Holds achievement type names as string constants, with static helpers that sort a type string
 * into the theme-collection, event or max-coin groups and turn theme and event types into integer
 * ids. Every check is exact, case-sensitive string equality, so null or an unknown string fails
 * each group test and makes both id lookups return -1. Each group test and its id lookup list the
 * same constants by hand, so a type added to only one of them would pass the group test yet map to
 * -1.
 */
namespace IXNETEC.Business
{
    public class AchievementType
	{
		public const string TraderSellStock = "TraderSellStock";
		public const string TraderSellBond = "TraderSellBond";
		public const string TraderSellArtifact = "TraderSellArtifact";
		public const string CollectCoin = "CollectCoin";
		public const string CollectDecoration = "CollectDecoration";
		public const string CoinPerSecond = "CoinPerSecond";
		/// <summary>
		/// CoinPerSecond2, TraderLevelUpCount2 and MailCollectCount2 are keys of their own, and
		/// nothing here ties them to their unsuffixed names.
		/// </summary>
		public const string CoinPerSecond2 = "CoinPerSecond2";
		public const string InvestorSuccessCount = "InvestorSuccessCount";
		public const string InvestorSuccessCountJp = "InvestorSuccessCountJp";
		public const string TapCount = "TapCount";
		public const string TraderLevelUpCount = "TraderLevelUpCount";
		public const string TraderLevelUpCount2 = "TraderLevelUpCount2";
		public const string MailCollectCount = "MailCollectCount";
		public const string MailCollectCount2 = "MailCollectCount2";
		public const string KatchingMomentCount = "KatchingMomentCount";
		public const string CollectTheme01 = "CollectTheme01";
		public const string CollectTheme02 = "CollectTheme02";
		public const string CollectTheme03 = "CollectTheme03";
		public const string CollectTheme04 = "CollectTheme04";
		public const string CollectPlayerCustomization = "CollectPlayerCustomization";
		/// <summary>
		/// Only these two event keys are recognised by IsEventType and GetEventId.
		/// </summary>
		public const string EventId1 = "EventId1";
		public const string EventId4 = "EventId4";
		public const string MaxCoin = "MaxCoin";
		/// <summary>
		/// There is no CollectTheme05 constant; GetCollectThemeId maps this one to 6.
		/// </summary>
		public const string CollectTheme06 = "CollectTheme06";

		public const string HoldingHonorCount = "HoldingHonorCount";
		public const string InspirationalLeadershipCount = "InspirationalLeadershipCount";
		public const string LearnAndShareCount = "LearnAndShareCount";
		public const string MarginalTradingCount = "MarginalTradingCount";
		public const string MaxCoinUS = "MaxCoinUS";
		public const string MaxCoinJapan = "MaxCoinJapan";
		public const string MaxCoinSpooky = "MaxCoinSpooky";
		public const string MaxCoinEngland = "MaxCoinEngland";

		public static bool IsCollectThemeType(string type)
		{
			//this must be modify with New theme added
			return type == AchievementType.CollectTheme01 || type == AchievementType.CollectTheme02 || type == AchievementType.CollectTheme03 ||
			type == AchievementType.CollectTheme04 || type == AchievementType.CollectTheme06;
		}

		public static bool IsEventType(string type)
		{
			//this must be modify with New event added
			return type == AchievementType.EventId1 || type == AchievementType.EventId4;

		}

		/// <summary>
		/// Groups MaxCoin with its four region-suffixed forms into one family, while each stays a
		/// separate key.
		/// </summary>
		public static bool IsMaxCoinType(string type)
		{
			return type == AchievementType.MaxCoin || type == AchievementType.MaxCoinUS || type == AchievementType.MaxCoinJapan || type == AchievementType.MaxCoinSpooky || type == AchievementType.MaxCoinEngland;

		}

		/// <summary>
		/// The id does not follow the suffix: CollectTheme01 gives 2, 02 gives 3, 03 gives 4 and 04
		/// gives 1, and only 06 matches with 6.
		/// </summary>
		public static int GetCollectThemeId(string type)
        {
            if (type == AchievementType.CollectTheme01)
            {
                return 2;
            }
            else if (type == AchievementType.CollectTheme02)
            {

				return 3;
			}
			else if (type == AchievementType.CollectTheme03)
            {
				return 4;
            }
            else if (type == AchievementType.CollectTheme04)
            {
				return 1;
            }
			else if (type == CollectTheme06)
            {
				return 6;
            }
			else
            {
				return -1;
            }

        }
		

		/// <summary>
		/// Returns the number in the constant's name, so EventId1 gives 1 and EventId4 gives 4,
		/// which matches the set IsEventType accepts.
		/// </summary>
		public static int GetEventId(string type)
        {

			if (type == AchievementType.EventId1)
            {
				return 1;
            }
			else if (type == AchievementType.EventId4)
            {
				return 4;
            }
			else
            {
				return -1;
            }

        }
    }
}
