/// <summary>
/// Holds the event-name strings for tutorial steps, mail prompt actions, trader acquisition,
/// investor and index trading outcomes, and quests, plus helpers that turn names or ids into other
/// values. GetPrefIndexByTapEvent maps each tutorial step name to its own number from 1 to 60 and
/// gives 0 for every other name, so a nonzero result marks a tutorial step. Quest event names are
/// not constants; they are built at call time from a quest id. One premium trader name is a format
/// template that needs an argument before use. Every member is const or static, so there is no
/// shared state and no call order to respect.
/// </summary>
public class TapjoyEvent 
{
	/// <summary>
	/// Each constant's text matches its identifier, so the name shows the exact string a caller
	/// gets; index_success_rate further down is the one case where the two differ.
	/// </summary>
	public const string tutorial_step_001_imyourinvestor = "tutorial_step_001_imyourinvestor";
	public const string tutorial_step_002_tapnext = "tutorial_step_002_tapnext";
	public const string tutorial_step_003_name = "tutorial_step_003_name";
	public const string tutorial_step_004_male = "tutorial_step_004_male";
	/// <summary>
	/// Two outcomes share step number 004, and GetPrefIndexByTapEvent gives them separate numbers,
	/// 4 and 5, so from here on a step's mapped number runs ahead of its step number.
	/// </summary>
	public const string tutorial_step_004_female = "tutorial_step_004_female";
	public const string tutorial_step_005_tapstarttrading = "tutorial_step_005_tapstarttrading";
	public const string tutorial_step_006_okayname = "tutorial_step_006_okayname";
	public const string tutorial_step_007_tapnext = "tutorial_step_007_tapnext";

	public const string tutorial_step_008_justtapthescreen = "tutorial_step_008_justtapthescreen";
	public const string tutorial_step_009_tapokay = "tutorial_step_009_tapokay";
	public const string tutorial_step_010_taptoearn = "tutorial_step_010_taptoearn";
	public const string tutorial_step_011_nowyouhave = "tutorial_step_011_nowyouhave";
	public const string tutorial_step_012_tapokay = "tutorial_step_012_tapokay";
	public const string tutorial_step_013_pointplayerskillpanel = "tutorial_step_013_pointplayerskillpanel";
	public const string tutorial_step_014_tapplayerskillpanel = "tutorial_step_014_tapplayerskillpanel";
	public const string tutorial_step_015_taplevelup = "tutorial_step_015_taplevelup";
	public const string tutorial_step_016_tapcloseplayerskill = "tutorial_step_016_tapcloseplayerskill";
	public const string tutorial_step_017_greatnowlets = "tutorial_step_017_greatnowlets";
	public const string tutorial_step_018_tapokay = "tutorial_step_018_tapokay";
	/// <summary>
	/// Success and fail are alternatives for step 019 and map to 20 and 21, adding a second extra
	/// slot to the numbering.
	/// </summary>
	public const string tutorial_step_019_success = "tutorial_step_019_success";
	public const string tutorial_step_019_fail = "tutorial_step_019_fail";
	public const string tutorial_step_020_impressive = "tutorial_step_020_impressive";
	public const string tutorial_step_021_tapokay = "tutorial_step_021_tapokay";

	public const string tutorial_step_022_pointtrader = "tutorial_step_022_pointtrader";
	public const string tutorial_step_023_taptraderpanel = "tutorial_step_023_taptraderpanel";
	public const string tutorial_step_024_tapgettraders = "tutorial_step_024_tapgettraders";
	public const string tutorial_step_025_tapfreetrader = "tutorial_step_025_tapfreetrader";
	public const string tutorial_step_026_tapopendoor = "tutorial_step_026_tapopendoor";
	public const string tutorial_step_027_yougottrader = "tutorial_step_027_yougottrader";
	/// <summary>
	/// The okay and x variants of step 028 map to 30 and 31, the third doubled step before step
	/// 046.
	/// </summary>
	public const string tutorial_step_028_tapokay = "tutorial_step_028_tapokay";
	public const string tutorial_step_028_tapx = "tutorial_step_028_tapx";
	public const string tutorial_step_029_traderdetails = "tutorial_step_029_traderdetails";
	public const string tutorial_step_030_tapx = "tutorial_step_030_tapx";

	public const string tutorial_step_031_pointtraderbuy = "tutorial_step_031_pointtraderbuy";
	public const string tutorial_step_032_taptraderbuy = "tutorial_step_032_taptraderbuy";
	public const string tutorial_step_033_lookslike = "tutorial_step_033_lookslike";
	public const string tutorial_step_034_tapokay = "tutorial_step_034_tapokay";
	public const string tutorial_step_035_traderrecommend = "tutorial_step_035_traderrecommend";
	public const string tutorial_step_036_tapbuy = "tutorial_step_036_tapbuy";

	public const string tutorial_step_037_pointtradersell = "tutorial_step_037_pointtradersell";
	public const string tutorial_step_038_taptradersell = "tutorial_step_038_taptradersell";
	public const string tutorial_step_039_tapfbshare = "tutorial_step_039_tapfbshare";
	public const string tutorial_step_040_tapokay = "tutorial_step_040_tapokay";
	public const string tutorial_step_041_nowletssee = "tutorial_step_041_nowletssee";
	public const string tutorial_step_042_tapokay = "tutorial_step_042_tapokay";
	public const string tutorial_step_043_pointstockpanel = "tutorial_step_043_pointstockpanel";
	public const string tutorial_step_044_tapstockpanel = "tutorial_step_044_tapstockpanel";
	public const string tutorial_step_045_tapbuytrade = "tutorial_step_045_tapbuytrade";
	public const string tutorial_step_046_tapcrackacola = "tutorial_step_046_tapcrackacola";
	/// <summary>
	/// Buy and x are alternatives for step 047 and map to 50 and 51; after them, step 048 maps to
	/// 52, four above its step number.
	/// </summary>
	public const string tutorial_step_047_tapbuy = "tutorial_step_047_tapbuy";
	public const string tutorial_step_047_tapx = "tutorial_step_047_tapx";
	public const string tutorial_step_048_goodchoice = "tutorial_step_048_goodchoice";
	public const string tutorial_step_049_tapokay = "tutorial_step_049_tapokay";

	/// <summary>
	/// The mail prompt groups share a show, tap, tapnothanks, tapx, tapclaim pattern; none of them
	/// is in the tutorial mapping, so GetPrefIndexByTapEvent returns 0 for them.
	/// </summary>
	public const string mail_watchvideogem_show = "mail_watchvideogem_show";
	public const string mail_watchvideogem_tap = "mail_watchvideogem_tap";
	public const string mail_watchvideogem_tapnothanks = "mail_watchvideogem_tapnothanks";	

	public const string mail_watchvideogem_tapx = "mail_watchvideogem_tapx";
	public const string mail_watchvideogem_tapclaim = "mail_watchvideogem_tapclaim";

	public const string mail_gem_show = "mail_gem_show";
	public const string mail_gem_tap = "mail_gem_tap";

	public const string mail_watchvideobonus_show = "mail_watchvideobonus_show";
	public const string mail_watchvideobonus_tap = "mail_watchvideobonus_tap";
	public const string mail_watchvideobonus_tapnothanks = "mail_watchvideobonus_tapnothanks";

	public const string mail_watchvideobonus_tapx = "mail_watchvideobonus_tapx";
	public const string mail_watchvideobonus_tapclaim = "mail_watchvideobonus_tapclaim";

	public const string get_trader_coin = "get_trader_coin";
	public const string get_trader_gem = "get_trader_gem";
	public const string makeitrain_tap = "makeitrain_tap";

	public const string traders_69 = "traders_69";
	public const string get_trader_duplicate = "get_trader_duplicate";
	/// <summary>
	/// The value is a string.Format template, not a finished name: formatting it with 12 gives
	/// "get_premium_unique_trader_12", and used as is it keeps the literal {0}.
	/// </summary>
	public const string get_premium_unique_trader_nnn = "get_premium_unique_trader_{0}";

	/// <summary>
	/// mail_show is a general mail event, separate from the per-prompt show events in the mail
	/// groups above.
	/// </summary>
	public const string mail_show = "mail_show";
	public const string investor_success = "investor_success";
	public const string investor_fail = "investor_fail";
	
	/// <summary>
	/// Returns a number from a contiguous 1 to 60 range, one per tutorial step constant, numbered
	/// in the order the cases are listed. For example, tutorial_step_046_tapcrackacola returns 49,
	/// three above its step number because steps 004, 019 and 028 each take two slots. A null or
	/// unknown name matches no case and falls through to return 0.
	/// </summary>
	public static int GetPrefIndexByTapEvent( string name )
	{
		// Matching is exact and case-sensitive, so "Tutorial_step_001_imyourinvestor" or a name
		// with extra spaces returns 0.
		switch (name)
		{
			case tutorial_step_001_imyourinvestor: return 1;
			case tutorial_step_002_tapnext: return 2;
			case tutorial_step_003_name: return 3;
			case tutorial_step_004_male: return 4;
			case tutorial_step_004_female: return 5;
			case tutorial_step_005_tapstarttrading: return 6;
			case tutorial_step_006_okayname: return 7;
			case tutorial_step_007_tapnext: return 8;
			case tutorial_step_008_justtapthescreen: return 9;
			case tutorial_step_009_tapokay: return 10;
			case tutorial_step_010_taptoearn: return 11;
			case tutorial_step_011_nowyouhave: return 12;
			case tutorial_step_012_tapokay: return 13;
			case tutorial_step_013_pointplayerskillpanel: return 14;
			case tutorial_step_014_tapplayerskillpanel: return 15;
			case tutorial_step_015_taplevelup: return 16;
			case tutorial_step_016_tapcloseplayerskill: return 17;
			case tutorial_step_017_greatnowlets: return 18;
			case tutorial_step_018_tapokay: return 19;
			case tutorial_step_019_success: return 20;
			case tutorial_step_019_fail: return 21;
			case tutorial_step_020_impressive: return 22;
			case tutorial_step_021_tapokay: return 23;
			case tutorial_step_022_pointtrader: return 24;
			case tutorial_step_023_taptraderpanel: return 25;
			case tutorial_step_024_tapgettraders: return 26;
			case tutorial_step_025_tapfreetrader: return 27;
			case tutorial_step_026_tapopendoor: return 28;
			case tutorial_step_027_yougottrader: return 29;
			case tutorial_step_028_tapokay: return 30;
			case tutorial_step_028_tapx: return 31;
			case tutorial_step_029_traderdetails: return 32;
			case tutorial_step_030_tapx: return 33;
			case tutorial_step_031_pointtraderbuy: return 34;
			case tutorial_step_032_taptraderbuy: return 35;
			case tutorial_step_033_lookslike: return 36;
			case tutorial_step_034_tapokay: return 37;
			case tutorial_step_035_traderrecommend: return 38;
			case tutorial_step_036_tapbuy: return 39;
			case tutorial_step_037_pointtradersell: return 40;
			case tutorial_step_038_taptradersell: return 41;
			case tutorial_step_039_tapfbshare: return 42;
			case tutorial_step_040_tapokay: return 43;
			case tutorial_step_041_nowletssee: return 44;
			case tutorial_step_042_tapokay: return 45;
			case tutorial_step_043_pointstockpanel: return 46;
			case tutorial_step_044_tapstockpanel: return 47;
			case tutorial_step_045_tapbuytrade: return 48;
			case tutorial_step_046_tapcrackacola: return 49;
			case tutorial_step_047_tapbuy: return 50;
			case tutorial_step_047_tapx: return 51;
			case tutorial_step_048_goodchoice: return 52;
			case tutorial_step_049_tapokay: return 53;

			// These cases refer to constants declared after the method, which C# allows because
			// const members are in scope across the whole class. Case labels must be distinct, so
			// giving two step constants the same text would stop the class from compiling.
			case tutorial_step_050_open_index: return 54;
			case tutorial_step_051_buy_low: return 55;
			case tutorial_step_052_buy_high: return 56;
			case tutorial_step_053_open_result: return 57;
			case tutorial_step_054_claim_reward: return 58;

			// The quest steps take 59 and 60. Adding a new step as 61 leaves every existing
			// mapping as it is, while renumbering in the middle changes the number returned for
			// names already in use.
			case tutorial_step_055_quest_open: return 59;
			case tutorial_step_056_questcomplete_open: return 60;
		}
		// No case returns 0, so 0 is free to mean the name is not a tutorial step.
		return 0;
	}

	public const string tutorial_step_050_open_index = "tutorial_step_050_open_index";
	public const string tutorial_step_051_buy_low = "tutorial_step_051_buy_low";
	public const string tutorial_step_052_buy_high = "tutorial_step_052_buy_high";
	public const string tutorial_step_053_open_result = "tutorial_step_053_open_result";
	public const string tutorial_step_054_claim_reward = "tutorial_step_054_claim_reward";

	public const string get_trader_merdinus = "get_trader_merdinus";
	/// <summary>
	/// index_trade_success and index_trade_fail form an outcome pair, like investor_success and
	/// investor_fail above.
	/// </summary>
	public const string index_trade_success = "index_trade_success";
	public const string index_trade_fail = "index_trade_fail";
	/// <summary>
	/// The text here is "index_trading_success_rate", not the identifier, so code that compares
	/// against the constant still works, while a literal "index_success_rate" would not match.
	/// </summary>
	public const string index_success_rate = "index_trading_success_rate";

	public const string tutorial_step_055_quest_open = "tutorial_step_055_quest_open";
	public const string tutorial_step_056_questcomplete_open = "tutorial_step_056_questcomplete_open";
	/// <summary>
	/// Builds the name from the id with no check on it: 3 gives "new_user_start_quest_3", and a
	/// negative id is formatted with its minus sign.
	/// </summary>
	public static string GetStartQuestEvent( int questId ) { return string.Format("new_user_start_quest_{0}", questId );}
	/// <summary>
	/// Uses the same pattern as GetStartQuestEvent with "finish" in place of "start", so id 7 gives
	/// "new_user_finish_quest_7". Neither quest name is a switch case, so GetPrefIndexByTapEvent
	/// returns 0 for both.
	/// </summary>
	public static string GetFinishQuestEvent( int questId ) { return string.Format("new_user_finish_quest_{0}", questId );}
}
