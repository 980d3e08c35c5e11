-- The game's config database (app.gamedata). The Player builds it with sqlite3_exec from this file;
-- the game opens the save user.gamedata and ATTACHes this database, so the DAOs read these tables
-- unqualified. There is one table per config row class (src/IXNETEC/Models/DB and the row classes at
-- src/IXNETEC/*.cs), with the columns of their [Column] attributes and sqlite-net's types, and the fewest
-- rows that let every part of the game run.

BEGIN TRANSACTION;

-- general_config: the one row GeneralConfigDao.GetAll().First() reads (UserService.GeneralConfig).
-- Short timers so the idle jobs show results within a few minutes of game time; distinct_trader_count 2
-- keeps HireTrader's "not owned yet" draw satisfiable (every rank has an unowned trader until two are owned);
-- first_starter_bundle is store product 20 (InitStartBundleOrEventBundle); new_event is event 1 (EventMenuPanelView).
CREATE TABLE "general_config" (
  "general_config_id" integer primary key autoincrement not null,
  "max_trader_spot" integer,
  "getcha_gem_amount" integer,
  "coin_getcha_duplicate_learning" integer,
  "gem_getcha_duplicate_learning" integer,
  "tap_event_duration" integer,
  "tap_event_reward_gem_amount" integer,
  "tap_event_reward_token_amount" integer,
  "tap_event_learning_multiplier" float,
  "learning_tap_count_min" integer,
  "learning_tap_count_max" integer,
  "mail_cooldown_time" integer,
  "decoration_trader_period" integer,
  "decoration_trader_cooldown_time" integer,
  "recommend_trader_period" integer,
  "recommend_trader_cooldown_time" integer,
  "offline_vault_cap_multiplier" float,
  "news_cooldown_time" integer,
  "ads_gem_cooldown_time" integer,
  "player_disable_period" integer,
  "distinct_trader_count" integer,
  "bail_normal_require_gem_multiplier" float,
  "bail_premium_require_gem_multiplier" float,
  "police_success_normal_reward_gem" integer,
  "police_success_premium_reward_gem" integer,
  "police_success_count" integer,
  "mail_coin_min_value" integer,
  "facebook_gem_gain" integer,
  "event_start_gacha_requirement" integer,
  "five_star_gem_gacha_duplicate_token" integer,
  "four_star_gem_gacha_duplicate_token" integer,
  "event_gacha_unique_min" integer,
  "event_gacha_unique_max" integer,
  "token_gacha_duplicate_gem" integer,
  "offline_vault_cap_percentage" float,
  "mail_coin_cap" bigint,
  "daily_bonus_player_custom_duplicate_token" integer,
  "gem_tap_count_min" integer,
  "gem_tap_count_max" integer,
  "token_tap_count_min" integer,
  "token_tap_count_max" integer,
  "base_trader_gem_trade_chance" float,
  "index_chart_refresh_interval" integer,
  "index_trading_success_count" integer,
  "index_trading_success_token_reward" integer,
  "index_trading_refresh_learning_cost_per_minute" integer,
  "lend_success_count" integer,
  "lend_success_token_reward" integer,
  "min_default_rate" float,
  "max_default_rate" float,
  "lender_refresh_heart_spend" integer,
  "lend_chart_refresh_interval" integer,
  "decoration_trader_max_coin_multiplier" float,
  "new_event" integer,
  "actual_buffer" float,
  "max_trade_chance" float,
  "quest_refresh_time" integer,
  "first_starter_bundle" integer
);
INSERT INTO "general_config" ("general_config_id", "max_trader_spot", "getcha_gem_amount", "coin_getcha_duplicate_learning", "gem_getcha_duplicate_learning", "tap_event_duration", "tap_event_reward_gem_amount", "tap_event_reward_token_amount", "tap_event_learning_multiplier", "learning_tap_count_min", "learning_tap_count_max", "mail_cooldown_time", "decoration_trader_period", "decoration_trader_cooldown_time", "recommend_trader_period", "recommend_trader_cooldown_time", "offline_vault_cap_multiplier", "news_cooldown_time", "ads_gem_cooldown_time", "player_disable_period", "distinct_trader_count", "bail_normal_require_gem_multiplier", "bail_premium_require_gem_multiplier", "police_success_normal_reward_gem", "police_success_premium_reward_gem", "police_success_count", "mail_coin_min_value", "facebook_gem_gain", "event_start_gacha_requirement", "five_star_gem_gacha_duplicate_token", "four_star_gem_gacha_duplicate_token", "event_gacha_unique_min", "event_gacha_unique_max", "token_gacha_duplicate_gem", "offline_vault_cap_percentage", "mail_coin_cap", "daily_bonus_player_custom_duplicate_token", "gem_tap_count_min", "gem_tap_count_max", "token_tap_count_min", "token_tap_count_max", "base_trader_gem_trade_chance", "index_chart_refresh_interval", "index_trading_success_count", "index_trading_success_token_reward", "index_trading_refresh_learning_cost_per_minute", "lend_success_count", "lend_success_token_reward", "min_default_rate", "max_default_rate", "lender_refresh_heart_spend", "lend_chart_refresh_interval", "decoration_trader_max_coin_multiplier", "new_event", "actual_buffer", "max_trade_chance", "quest_refresh_time", "first_starter_bundle") VALUES (1, 6, 50, 10, 20, 30, 2, 2, 0.5, 10, 20, 60, 120, 180, 120, 240, 1.0, 30, 600, 5, 2, 0.1, 0.2, 5, 10, 3, 100, 20, 10, 20, 10, 2, 4, 5, 10.0, 1000000, 5, 50, 100, 80, 150, 0.1, 10, 3, 5, 1, 3, 5, 0.0, 0.9, 1, 10, 1.0, 1, 0.1, 0.95, 60, 20);

-- initial_config: the one row InitialConfigDao.GetAll().First() reads. The new player starts in world 1 (US)
-- with these coins, learning and gems; the first coin draw gives trader 101 (HireTrader with OwnedTraderCount 0).
CREATE TABLE "initial_config" (
  "initial_config_id" integer primary key autoincrement not null,
  "initial_coin" integer,
  "initial_gem" integer,
  "initial_learning" integer,
  "first_getcha_trader_id" integer,
  "initial_tap_event_require_amount" integer,
  "initial_trader_investment_profit_count" integer,
  "world_map_id" integer
);
INSERT INTO "initial_config" ("initial_config_id", "initial_coin", "initial_gem", "initial_learning", "first_getcha_trader_id", "initial_tap_event_require_amount", "initial_trader_investment_profit_count", "world_map_id") VALUES (1, 1000, 100, 20, 101, 100, 2, 1);

-- trader_config: GetTraderConfigByTraderCount falls back to the last row, so one row serves every count
-- (recommend timers, sleep cooldown, frenzy chances, marginal cooldown).
CREATE TABLE "trader_config" (
  "trader_config_id" integer primary key autoincrement not null,
  "active_trader_count" integer,
  "next_buy_recommend_time" integer,
  "next_sell_recommend_time" integer,
  "trader_sleep_cooldown_time" integer,
  "premium_frenzy_chance" float,
  "normal_frenzy_chance" float,
  "investor_tap_event_add" integer,
  "marginal_trade_cool_down_time" float
);
INSERT INTO "trader_config" ("trader_config_id", "active_trader_count", "next_buy_recommend_time", "next_sell_recommend_time", "trader_sleep_cooldown_time", "premium_frenzy_chance", "normal_frenzy_chance", "investor_tap_event_add", "marginal_trade_cool_down_time") VALUES (1, 0, 10, 10, 60, 0.3, 0.1, 0, 60.0);

-- police_config: GetCurrentPoliceConfig falls back to the last row; police_standby_count > 0 turns the police on
-- (two profitable sells bring it to Standby, then 2-3 more pick the accused trader).
CREATE TABLE "police_config" (
  "police_config_id" integer primary key autoincrement not null,
  "trader_count" integer,
  "police_standby_count" integer,
  "police_active_min_count" integer,
  "police_active_max_count" integer,
  "police_leave_min_count" integer,
  "police_leave_max_count" integer,
  "bribery_min_coin_portion" float,
  "bribery_max_coin_portion" float,
  "bribery_min_success_chance" float,
  "bribery_max_success_chance" float,
  "jail_time" integer,
  "fail_bribery_jail_time" integer
);
INSERT INTO "police_config" ("police_config_id", "trader_count", "police_standby_count", "police_active_min_count", "police_active_max_count", "police_leave_min_count", "police_leave_max_count", "bribery_min_coin_portion", "bribery_max_coin_portion", "bribery_min_success_chance", "bribery_max_success_chance", "jail_time", "fail_bribery_jail_time") VALUES (1, 0, 2, 2, 3, 2, 3, 0.05, 0.1, 0.5, 0.8, 60, 120);

-- world_map: the code ties features to fixed ids (LeaderboardInfo.Location): 1 US is the default map the new
-- player owns; 3 Spooky is where index trading runs (index skills, IndexTrading news, GetUserWorldMap(3));
-- 5 England is where lending runs (bank skills, GetUserWorldMap(5), UnlockWorldMap's lend reset). Maps 3 and 5
-- cost one key each (unlock_requirement other than "Locked"); a key is earned when the coins reach
-- gain_key_target: 1, 100 and 500 billion, the milestones EarnKeyPanelView has images for. display_name and the info_* columns hold translation keys.
CREATE TABLE "world_map" (
  "world_map_id" integer primary key autoincrement not null,
  "sequence" integer,
  "location" varchar,
  "unlock_By_world_may_id_currency" integer,
  "unlock_currency" varchar,
  "unlock_requirement" varchar,
  "unlock_amount" bigint,
  "gain_key_target" bigint,
  "difficulty" varchar,
  "icon_name" varchar,
  "min_gem_investment_cap" bigint,
  "max_gem_investment_cap" bigint,
  "min_trader_investment_cap" bigint,
  "max_trader_investment_cap" bigint,
  "initial_trader_id" integer,
  "default" integer,
  "display_name" varchar,
  "is_hidden" integer,
  "info_investor_dialog" varchar,
  "info_feature_title" varchar,
  "info_feature_description" varchar
);
INSERT INTO "world_map" ("world_map_id", "sequence", "location", "unlock_By_world_may_id_currency", "unlock_currency", "unlock_requirement", "unlock_amount", "gain_key_target", "difficulty", "icon_name", "min_gem_investment_cap", "max_gem_investment_cap", "min_trader_investment_cap", "max_trader_investment_cap", "initial_trader_id", "default", "display_name", "is_hidden", "info_investor_dialog", "info_feature_title", "info_feature_description") VALUES (1, 1, 'US', 0, 'Key', 'Key', 0, 1000000000, 'Easy', 'us', 5, 50, 1000, 100000, 101, 1, 'WorldMapName1', 0, 'WorldInfoInvestorDialog1', 'WorldInfoFeatureTitle1', 'WorldInfoFeatureDescription1');
INSERT INTO "world_map" ("world_map_id", "sequence", "location", "unlock_By_world_may_id_currency", "unlock_currency", "unlock_requirement", "unlock_amount", "gain_key_target", "difficulty", "icon_name", "min_gem_investment_cap", "max_gem_investment_cap", "min_trader_investment_cap", "max_trader_investment_cap", "initial_trader_id", "default", "display_name", "is_hidden", "info_investor_dialog", "info_feature_title", "info_feature_description") VALUES (3, 2, 'Spooky', 1, 'Key', 'Key', 1, 100000000000, 'Medium', 'spooky', 10, 100, 10000, 1000000, 106, 0, 'WorldMapName3', 0, 'WorldInfoInvestorDialog3', 'WorldInfoFeatureTitle3', 'WorldInfoFeatureDescription3');
INSERT INTO "world_map" ("world_map_id", "sequence", "location", "unlock_By_world_may_id_currency", "unlock_currency", "unlock_requirement", "unlock_amount", "gain_key_target", "difficulty", "icon_name", "min_gem_investment_cap", "max_gem_investment_cap", "min_trader_investment_cap", "max_trader_investment_cap", "initial_trader_id", "default", "display_name", "is_hidden", "info_investor_dialog", "info_feature_title", "info_feature_description") VALUES (5, 3, 'England', 3, 'Key', 'Key', 1, 500000000000, 'Hard', 'england', 20, 200, 100000, 10000000, 103, 0, 'WorldMapName5', 0, 'WorldInfoInvestorDialog5', 'WorldInfoFeatureTitle5', 'WorldInfoFeatureDescription5');

-- trader: a handful of traders. Ranks 1-5 each have a gacha-eligible trader (GetCanGachaTraderIdList), rank 1
-- has two so the second draw still finds an unowned one; 101 is the first trader (initial_config; the tutorial
-- shows its accuracy) and world 1's
-- initial trader. Premium 105, 106, 108 (3 or more, GetTraderForTraderMenuButton); 109 is the Presidential event's
-- gacha trader (so it is left out of the draws); 107 is the King Arthur easter egg (KingArthurRewardTraderId).
-- 103 and 104 have recommend_gem > 0 for the recommended-trader visit. platform '' = every platform (not "IOS").
-- movement_speed 10 walks a trader 2.5 office tiles a second (CharacterView: speed x 0.25), a few seconds from
-- the desk to the buy spot; the police and the investor walk at the code's default of 100.
CREATE TABLE "trader" (
  "trader_id" integer primary key autoincrement not null,
  "name" varchar,
  "description" varchar,
  "trader_type" varchar,
  "trader_grade" varchar,
  "trader_rank" integer,
  "platform" varchar,
  "body" varchar,
  "max_level" integer,
  "getcha_chance" float,
  "base_accuracy" float,
  "base_earn_coin" integer,
  "earn_coin_period" integer,
  "earn_learning_period" integer,
  "frenzy_coin_per_second" integer,
  "trade_success_reward_chance" float,
  "trade_success_reward_currency_type" varchar,
  "trade_success_reward_currency_amount" integer,
  "trade_success_learning_multiplier" float,
  "trade_fail_learning_multiplier" float,
  "trade_fail_disable_period" integer,
  "movement_speed" float,
  "teleport" integer,
  "recommend_gem" integer,
  "recommend_dialog" varchar,
  "unlock_world_map_id" integer
);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (101, 'Rookie Rick', 'Fresh out of business school and eager to trade.', 'Human', 'Normal', 1, '', '', 5, 0.0, 0.5, 5, 5, 10, 2, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue1', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (102, 'Penny Pincher', 'Never pays a cent more than a stock is worth.', 'Human', 'Normal', 1, '', '', 5, 0.0, 0.55, 6, 5, 10, 2, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue2', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (103, 'Bond Barbara', 'Safe, steady and fond of government bonds.', 'Human', 'Normal', 2, '', '', 5, 0.0, 0.6, 12, 5, 10, 4, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 20, 'RecommendDialogue3', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (104, 'Marginal Mike', 'Borrows to trade bigger than his wallet.', 'Human', 'Normal', 3, '', '', 5, 0.0, 0.65, 20, 5, 10, 6, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 30, 'RecommendDialogue4', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (105, 'Diamond Dana', 'Her hands have never sold at a loss.', 'Human', 'Premium', 4, '', '', 5, 0.0, 0.7, 40, 5, 10, 8, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue5', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (106, 'Oracle Olga', 'Reads the index like a crystal ball.', 'Human', 'Premium', 4, '', '', 5, 0.0, 0.72, 45, 5, 10, 8, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue6', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (108, 'Golden Gus', 'Keeps earning while you are away.', 'Human', 'Premium', 5, '', '', 5, 0.0, 0.8, 80, 5, 10, 10, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue7', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (109, 'Presidential Pete', 'Only found in the Presidential event.', 'Human', 'Premium', 4, '', '', 5, 0.0, 0.7, 50, 5, 10, 8, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue8', 0);
INSERT INTO "trader" ("trader_id", "name", "description", "trader_type", "trader_grade", "trader_rank", "platform", "body", "max_level", "getcha_chance", "base_accuracy", "base_earn_coin", "earn_coin_period", "earn_learning_period", "frenzy_coin_per_second", "trade_success_reward_chance", "trade_success_reward_currency_type", "trade_success_reward_currency_amount", "trade_success_learning_multiplier", "trade_fail_learning_multiplier", "trade_fail_disable_period", "movement_speed", "teleport", "recommend_gem", "recommend_dialog", "unlock_world_map_id") VALUES (107, 'King Arthur', 'Answers only to his true name.', 'Human', 'Premium', 5, '', '', 5, 0.0, 0.8, 90, 5, 10, 10, 0.2, 'Gem', 1, 1.0, 0.5, 10, 10.0, 0, 0, 'RecommendDialogue107', 0);

-- trader_upgrade: levels 1-5 (trader max_level) for ranks 1-5 on each of the three maps, since
-- UserTrader.EarnCoin/Accuracy need the row for the current map's rank and level (TraderUpgradeDictionary is
-- world -> rank -> level). Level 1 costs nothing; each next level costs coins (UpgradeUserTrader), but rank 1's
-- level 3 on map 1 costs learning, the other upgrade currency.
CREATE TABLE "trader_upgrade" (
  "trader_upgrade_id" integer primary key autoincrement not null,
  "trader_rank" integer,
  "level" integer,
  "earn_coin" integer,
  "accuracy" float,
  "upgrade_currency_type" varchar,
  "upgrade_currency_cost" bigint,
  "world_map_id" integer
);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (1, 1, 1, 0, 0.0, 'Coin', 0, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (2, 1, 2, 2, 0.02, 'Coin', 400, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (3, 1, 3, 4, 0.04, 'Learning', 20, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (4, 1, 4, 6, 0.06, 'Coin', 1600, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (5, 1, 5, 8, 0.08, 'Coin', 2500, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (6, 2, 1, 0, 0.0, 'Coin', 0, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (7, 2, 2, 4, 0.02, 'Coin', 800, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (8, 2, 3, 8, 0.04, 'Coin', 1800, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (9, 2, 4, 12, 0.06, 'Coin', 3200, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (10, 2, 5, 16, 0.08, 'Coin', 5000, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (11, 3, 1, 0, 0.0, 'Coin', 0, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (12, 3, 2, 6, 0.02, 'Coin', 1200, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (13, 3, 3, 12, 0.04, 'Coin', 2700, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (14, 3, 4, 18, 0.06, 'Coin', 4800, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (15, 3, 5, 24, 0.08, 'Coin', 7500, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (16, 4, 1, 0, 0.0, 'Coin', 0, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (17, 4, 2, 8, 0.02, 'Coin', 1600, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (18, 4, 3, 16, 0.04, 'Coin', 3600, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (19, 4, 4, 24, 0.06, 'Coin', 6400, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (20, 4, 5, 32, 0.08, 'Coin', 10000, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (21, 5, 1, 0, 0.0, 'Coin', 0, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (22, 5, 2, 10, 0.02, 'Coin', 2000, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (23, 5, 3, 20, 0.04, 'Coin', 4500, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (24, 5, 4, 30, 0.06, 'Coin', 8000, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (25, 5, 5, 40, 0.08, 'Coin', 12500, 1);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (26, 1, 1, 0, 0.0, 'Coin', 0, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (27, 1, 2, 20, 0.02, 'Coin', 4000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (28, 1, 3, 40, 0.04, 'Coin', 9000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (29, 1, 4, 60, 0.06, 'Coin', 16000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (30, 1, 5, 80, 0.08, 'Coin', 25000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (31, 2, 1, 0, 0.0, 'Coin', 0, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (32, 2, 2, 40, 0.02, 'Coin', 8000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (33, 2, 3, 80, 0.04, 'Coin', 18000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (34, 2, 4, 120, 0.06, 'Coin', 32000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (35, 2, 5, 160, 0.08, 'Coin', 50000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (36, 3, 1, 0, 0.0, 'Coin', 0, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (37, 3, 2, 60, 0.02, 'Coin', 12000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (38, 3, 3, 120, 0.04, 'Coin', 27000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (39, 3, 4, 180, 0.06, 'Coin', 48000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (40, 3, 5, 240, 0.08, 'Coin', 75000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (41, 4, 1, 0, 0.0, 'Coin', 0, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (42, 4, 2, 80, 0.02, 'Coin', 16000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (43, 4, 3, 160, 0.04, 'Coin', 36000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (44, 4, 4, 240, 0.06, 'Coin', 64000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (45, 4, 5, 320, 0.08, 'Coin', 100000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (46, 5, 1, 0, 0.0, 'Coin', 0, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (47, 5, 2, 100, 0.02, 'Coin', 20000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (48, 5, 3, 200, 0.04, 'Coin', 45000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (49, 5, 4, 300, 0.06, 'Coin', 80000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (50, 5, 5, 400, 0.08, 'Coin', 125000, 3);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (51, 1, 1, 0, 0.0, 'Coin', 0, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (52, 1, 2, 200, 0.02, 'Coin', 40000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (53, 1, 3, 400, 0.04, 'Coin', 90000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (54, 1, 4, 600, 0.06, 'Coin', 160000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (55, 1, 5, 800, 0.08, 'Coin', 250000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (56, 2, 1, 0, 0.0, 'Coin', 0, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (57, 2, 2, 400, 0.02, 'Coin', 80000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (58, 2, 3, 800, 0.04, 'Coin', 180000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (59, 2, 4, 1200, 0.06, 'Coin', 320000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (60, 2, 5, 1600, 0.08, 'Coin', 500000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (61, 3, 1, 0, 0.0, 'Coin', 0, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (62, 3, 2, 600, 0.02, 'Coin', 120000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (63, 3, 3, 1200, 0.04, 'Coin', 270000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (64, 3, 4, 1800, 0.06, 'Coin', 480000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (65, 3, 5, 2400, 0.08, 'Coin', 750000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (66, 4, 1, 0, 0.0, 'Coin', 0, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (67, 4, 2, 800, 0.02, 'Coin', 160000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (68, 4, 3, 1600, 0.04, 'Coin', 360000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (69, 4, 4, 2400, 0.06, 'Coin', 640000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (70, 4, 5, 3200, 0.08, 'Coin', 1000000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (71, 5, 1, 0, 0.0, 'Coin', 0, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (72, 5, 2, 1000, 0.02, 'Coin', 200000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (73, 5, 3, 2000, 0.04, 'Coin', 450000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (74, 5, 4, 3000, 0.06, 'Coin', 800000, 5);
INSERT INTO "trader_upgrade" ("trader_upgrade_id", "trader_rank", "level", "earn_coin", "accuracy", "upgrade_currency_type", "upgrade_currency_cost", "world_map_id") VALUES (75, 5, 5, 4000, 0.08, 'Coin', 1250000, 5);

-- trader_skill: one skill for three traders, each a skill id the code branches on: 228 marginal trades
-- (RecommendBuyTraderInvestmentNew, borrow share 0.6), 237 index forecast offers on map 3, 211 offline
-- earnings +10% (GetTraderOfflineBuff).
CREATE TABLE "trader_skill" (
  "trader_skill_id" integer primary key autoincrement not null,
  "trader_id" integer,
  "skill_id" integer,
  "skill_name" varchar,
  "skill_unlock_level" integer,
  "amount" float
);
INSERT INTO "trader_skill" ("trader_skill_id", "trader_id", "skill_id", "skill_name", "skill_unlock_level", "amount") VALUES (1, 104, 228, 'Margin Master', 1, 0.6);
INSERT INTO "trader_skill" ("trader_skill_id", "trader_id", "skill_id", "skill_name", "skill_unlock_level", "amount") VALUES (2, 106, 237, 'Crystal Ball', 1, 1.0);
INSERT INTO "trader_skill" ("trader_skill_id", "trader_id", "skill_id", "skill_name", "skill_unlock_level", "amount") VALUES (3, 108, 211, 'Night Shift', 1, 10.0);

-- trader_dialog: nothing reads it (GetTraderDialog has no caller; the screens use the Trader{Type}{id}
-- translation keys), so no rows.
CREATE TABLE "trader_dialog" (
  "trader_dialog_id" integer primary key autoincrement not null,
  "trader_id" integer,
  "trader_dialog_type" varchar,
  "dialog" varchar
);

-- trader_getcha: HireTrader walks these rows in order, subtracting each chance from one roll, for both coin and
-- gem draws (currency_type is not looked at), so the chances add up to more than 1 and a draw always lands;
-- ranks 1-4 alone also reach 1 for the second coin draw, which skips rank 5.
CREATE TABLE "trader_getcha" (
  "trader_getcha_id" integer primary key autoincrement not null,
  "currency_type" varchar,
  "trader_rank" integer,
  "chance" float
);
INSERT INTO "trader_getcha" ("trader_getcha_id", "currency_type", "trader_rank", "chance") VALUES (1, 'Coin', 1, 0.61);
INSERT INTO "trader_getcha" ("trader_getcha_id", "currency_type", "trader_rank", "chance") VALUES (2, 'Coin', 2, 0.25);
INSERT INTO "trader_getcha" ("trader_getcha_id", "currency_type", "trader_rank", "chance") VALUES (3, 'Coin', 3, 0.1);
INSERT INTO "trader_getcha" ("trader_getcha_id", "currency_type", "trader_rank", "chance") VALUES (4, 'Gem', 4, 0.05);
INSERT INTO "trader_getcha" ("trader_getcha_id", "currency_type", "trader_rank", "chance") VALUES (5, 'Gem', 5, 0.02);

-- trader_getcha_config: coin draw price by the number of coin draws made (falls back to the last row): the
-- first is free (UI_Trader_Free), then 500, then 2000.
CREATE TABLE "trader_getcha_config" (
  "trader_getcha_config_id" integer primary key autoincrement not null,
  "coin_getcha_count" integer,
  "trader_getcha_coin" bigint,
  "world_map_id" integer
);
INSERT INTO "trader_getcha_config" ("trader_getcha_config_id", "coin_getcha_count", "trader_getcha_coin", "world_map_id") VALUES (1, 0, 0, 1);
INSERT INTO "trader_getcha_config" ("trader_getcha_config_id", "coin_getcha_count", "trader_getcha_coin", "world_map_id") VALUES (2, 1, 500, 1);
INSERT INTO "trader_getcha_config" ("trader_getcha_config_id", "coin_getcha_count", "trader_getcha_coin", "world_map_id") VALUES (3, 2, 2000, 1);

-- trader_investment: what traders offer to buy. Map 1 (RecommendBuyTraderInvestment) has a coin stock, a coin
-- bond and a gem artifact; map 3 (RecommendBuyTraderInvestmentNew, where skill 228 makes marginal trades and
-- skill 237 index forecasts) has a coin stock. tid is the translation key of the name.
CREATE TABLE "trader_investment" (
  "trader_investment_id" integer primary key autoincrement not null,
  "investment_name" varchar,
  "icon" varchar,
  "investment_type" varchar,
  "currency_type" varchar,
  "max_price" float,
  "min_price" float,
  "change_price_unit" float,
  "lot" integer,
  "max_total_price" bigint,
  "max_total_price_reduce_portion" float,
  "investment_recommend_time" integer,
  "world_map_id" integer,
  "tid" varchar
);
INSERT INTO "trader_investment" ("trader_investment_id", "investment_name", "icon", "investment_type", "currency_type", "max_price", "min_price", "change_price_unit", "lot", "max_total_price", "max_total_price_reduce_portion", "investment_recommend_time", "world_map_id", "tid") VALUES (1, 'Blue Chip Stock', 'trader_investment_stock', 'Stock', 'Coin', 20.0, 10.0, 1.0, 10, 100000, 0.2, 30, 1, 'TraderInvestmentName1');
INSERT INTO "trader_investment" ("trader_investment_id", "investment_name", "icon", "investment_type", "currency_type", "max_price", "min_price", "change_price_unit", "lot", "max_total_price", "max_total_price_reduce_portion", "investment_recommend_time", "world_map_id", "tid") VALUES (2, 'Treasury Bond', 'trader_investment_bond', 'Bond', 'Coin', 15.0, 8.0, 1.0, 10, 100000, 0.2, 30, 1, 'TraderInvestmentName2');
INSERT INTO "trader_investment" ("trader_investment_id", "investment_name", "icon", "investment_type", "currency_type", "max_price", "min_price", "change_price_unit", "lot", "max_total_price", "max_total_price_reduce_portion", "investment_recommend_time", "world_map_id", "tid") VALUES (3, 'Golden Idol', 'trader_investment_artifact', 'Artifact', 'Gem', 5.0, 2.0, 1.0, 1, 50, 0.2, 30, 1, 'TraderInvestmentName3');
INSERT INTO "trader_investment" ("trader_investment_id", "investment_name", "icon", "investment_type", "currency_type", "max_price", "min_price", "change_price_unit", "lot", "max_total_price", "max_total_price_reduce_portion", "investment_recommend_time", "world_map_id", "tid") VALUES (4, 'Spooky Shares', 'trader_investment_stock', 'Stock', 'Coin', 20.0, 10.0, 1.0, 10, 100000, 0.2, 30, 3, 'TraderInvestmentName4');

-- trader_investment_config: one row per (map, investment type, currency, trader rank) of trader_investment, with
-- buy/sell accuracy 0 so every trader matches (map 1's RecommendBuyTraderInvestment offers nothing without a match,
-- and RecommendSellTraderInvestment's loss path dereferences it). Buy targets +20%, a missed sell returns 80%.
CREATE TABLE "trader_investment_config" (
  "trader_investment_config_id" integer primary key autoincrement not null,
  "investment_type" varchar,
  "currency_type" varchar,
  "trader_rank" integer,
  "buy_accuracy" float,
  "sell_accuracy" float,
  "buy_change_price_unit_multiplier" integer,
  "sell_change_price_unit_multiplier" integer,
  "coin_portion_buy_multiplier" float,
  "coin_portion_sell_multiplier" float,
  "investment_duration" integer,
  "min_portion" float,
  "max_portion" float,
  "min_marginal_portion" float,
  "max_marginal_portion" float,
  "recover_gem" integer,
  "world_map_id" integer
);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (1, 'Stock', 'Coin', 1, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (2, 'Stock', 'Coin', 2, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (3, 'Stock', 'Coin', 3, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (4, 'Stock', 'Coin', 4, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (5, 'Stock', 'Coin', 5, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (6, 'Bond', 'Coin', 1, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (7, 'Bond', 'Coin', 2, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (8, 'Bond', 'Coin', 3, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (9, 'Bond', 'Coin', 4, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (10, 'Bond', 'Coin', 5, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (11, 'Artifact', 'Gem', 1, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (12, 'Artifact', 'Gem', 2, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (13, 'Artifact', 'Gem', 3, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (14, 'Artifact', 'Gem', 4, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (15, 'Artifact', 'Gem', 5, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 1);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (16, 'Stock', 'Coin', 1, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 3);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (17, 'Stock', 'Coin', 2, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 3);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (18, 'Stock', 'Coin', 3, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 3);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (19, 'Stock', 'Coin', 4, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 3);
INSERT INTO "trader_investment_config" ("trader_investment_config_id", "investment_type", "currency_type", "trader_rank", "buy_accuracy", "sell_accuracy", "buy_change_price_unit_multiplier", "sell_change_price_unit_multiplier", "coin_portion_buy_multiplier", "coin_portion_sell_multiplier", "investment_duration", "min_portion", "max_portion", "min_marginal_portion", "max_marginal_portion", "recover_gem", "world_map_id") VALUES (20, 'Stock', 'Coin', 5, 0.0, 0.0, 3, 2, 1.2, 0.8, 20, 0.1, 0.3, 0.2, 0.5, 5, 3);

-- skill: ids the code names (PlayerSkillId, SkillId, UserSkillId and the numbers in the code). Player_All
-- skills get a user skill on every owned map (InitUpdatePlayerSkill): 101 the CEO's coin tap (BossTap, starts at
-- level 1, CoinTap), 102/103/104 stock/artifact/bond licenses (GetMaxLot), 105 Ka-ching Moment (HUD, tutorial),
-- 113 Gem Hunter (GemTap), 114 Look to the Stars (TokenTap), 108 Squad Goals (TraderView buff), 111 Power of
-- Holding (hold to tap); 105, 108, 111, 113 and 114 unlock with the CEO level (UI_Skill_NeedCeoLevel). DisplayLocation
-- Index skills live on map 3 (116 TradeBonusIncrease, 117 TradeInvestmentIncrease, 118 shortens the index
-- cooldown as index_company.upgrade_skill_id), Bank skills on map 5 (127 extra interest, 128 faster payments,
-- read by LendRecordElementView and LoanPanelView; 129 the debt collector's chance, SkillConst Debt, read by
-- ConfirmDebtPanelView). 107 is the major trade skill (KingArthurReward), shown as the
-- MajorTrade mail's and invite reward's icon (106, automated trading, the AutomatedTrading mail's); 211, 228, 237
-- trader skills; 308 a player custom's skill; 402 a
-- decoration's skill.
CREATE TABLE "skill" (
  "skill_id" integer primary key autoincrement not null,
  "name" varchar,
  "description" varchar,
  "require_skill_id" integer,
  "require_skill_level" integer,
  "require_competition_id" integer,
  "skill_type" varchar,
  "icon" varchar,
  "display_location" varchar
);
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (101, 'CEO', 'Earn [AMOUNT] coins per tap.', 0, 0, 0, 'Player_All', 'skill_101', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (102, 'Stock Trading License', 'Hold [AMOUNT]% more lots of each stock.', 101, 1, 0, 'Player_All', 'skill_102', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (103, 'Artifact Trading License', 'Hold [AMOUNT]% more lots of each artifact.', 101, 1, 0, 'Player_All', 'skill_103', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (104, 'Bond Trading License', 'Hold [AMOUNT]% more lots of each bond.', 101, 1, 0, 'Player_All', 'skill_104', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (105, 'Ka-ching Moment', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 101, 3, 0, 'Player_All', 'skill_105', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (113, 'Gem Hunter', 'Move [AMOUNT]% of the way to the next gem at once.', 101, 3, 0, 'Player_All', 'skill_113', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (114, 'Look to the Stars', 'Move [AMOUNT]% of the way to the next star at once.', 101, 3, 0, 'Player_All', 'skill_114', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (107, 'Major Trade', 'Taps and traders earn more for a while.', 0, 0, 0, 'Buff', 'skill_107', 'Mail');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (106, 'Automated Trading', 'Earns coins every second for a while.', 0, 0, 0, 'Buff', 'skill_106', 'Mail');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (108, 'Squad Goals', 'Cheers every trader on at his desk for [DURATION] seconds.', 101, 4, 0, 'Player_All', 'skill_108', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (111, 'Power of Holding', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 101, 2, 0, 'Player_All', 'skill_111', 'Menu');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (116, 'Bonus Hunter', 'Index trading bonuses +[AMOUNT]%.', 0, 0, 0, 'Player_Spooky', 'skill_116', 'Index');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (117, 'Deep Pockets', 'Buy [AMOUNT]% more lots of each index offer.', 0, 0, 0, 'Player_Spooky', 'skill_117', 'Index');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (118, 'Quick Recovery', 'Index offers come back [DURATION] seconds sooner.', 0, 0, 0, 'Player_Spooky', 'skill_118', 'Index');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (127, 'Money Owner', 'Lend at extra interest.', 0, 0, 0, 'Player_England', 'skill_127', 'Bank');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (128, 'Fast Collector', 'Borrowers pay their interest sooner.', 0, 0, 0, 'Player_England', 'skill_128', 'Bank');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (129, 'Debt Collector', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 0, 0, 0, 'Player_England', 'skill_129', 'Bank');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (211, 'Night Shift', 'Offline earnings +[AMOUNT]%.', 0, 0, 0, 'Trader', 'skill_211', '');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (228, 'Margin Master', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 0, 0, 0, 'Trader', 'skill_228', '');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (237, 'Crystal Ball', 'Brings index forecast offers in Spooky Hollow.', 0, 0, 0, 'Trader', 'skill_237', '');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (308, 'Lucky Charm', 'Coins per tap +[AMOUNT]%.', 0, 0, 0, 'PlayerCustom', 'skill_308', '');
INSERT INTO "skill" ("skill_id", "name", "description", "require_skill_id", "require_skill_level", "require_competition_id", "skill_type", "icon", "display_location") VALUES (402, 'Arcade Fever', 'Coins per tap +[AMOUNT]%.', 0, 0, 0, 'Decoration', 'skill_402', '');

-- skill_upgrade: one row per skill level (CurrentSkillUpgrade = level, NextSkillUpgrade = level + 1). The CEO
-- skill 101 goes to level 130 so the x10 and x100 upgrade buttons land on a real level; its amount is the coins
-- per tap. The other skills have two or three levels; 111's first level is free (UpgradeUserSkill). 129 also has
-- a level 0 row: the debt collector's chance before any upgrade (ConfirmDebtPanelView reads it at level 0).
CREATE TABLE "skill_upgrade" (
  "skill_upgrade_id" integer primary key autoincrement not null,
  "skill_id" integer,
  "level" integer,
  "currency_type" varchar,
  "currency_cost" bigint,
  "amount" float,
  "duration" integer,
  "cooldown_time" integer
);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (1, 101, 1, 'Learning', 0, 2.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (2, 101, 2, 'Learning', 10, 4.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (3, 101, 3, 'Learning', 15, 6.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (4, 101, 4, 'Learning', 20, 8.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (5, 101, 5, 'Learning', 25, 10.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (6, 101, 6, 'Learning', 30, 12.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (7, 101, 7, 'Learning', 35, 14.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (8, 101, 8, 'Learning', 40, 16.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (9, 101, 9, 'Learning', 45, 18.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (10, 101, 10, 'Learning', 50, 20.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (11, 101, 11, 'Learning', 55, 22.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (12, 101, 12, 'Learning', 60, 24.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (13, 101, 13, 'Learning', 65, 26.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (14, 101, 14, 'Learning', 70, 28.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (15, 101, 15, 'Learning', 75, 30.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (16, 101, 16, 'Learning', 80, 32.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (17, 101, 17, 'Learning', 85, 34.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (18, 101, 18, 'Learning', 90, 36.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (19, 101, 19, 'Learning', 95, 38.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (20, 101, 20, 'Learning', 100, 40.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (21, 101, 21, 'Learning', 105, 42.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (22, 101, 22, 'Learning', 110, 44.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (23, 101, 23, 'Learning', 115, 46.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (24, 101, 24, 'Learning', 120, 48.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (25, 101, 25, 'Learning', 125, 50.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (26, 101, 26, 'Learning', 130, 52.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (27, 101, 27, 'Learning', 135, 54.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (28, 101, 28, 'Learning', 140, 56.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (29, 101, 29, 'Learning', 145, 58.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (30, 101, 30, 'Learning', 150, 60.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (31, 101, 31, 'Learning', 155, 62.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (32, 101, 32, 'Learning', 160, 64.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (33, 101, 33, 'Learning', 165, 66.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (34, 101, 34, 'Learning', 170, 68.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (35, 101, 35, 'Learning', 175, 70.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (36, 101, 36, 'Learning', 180, 72.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (37, 101, 37, 'Learning', 185, 74.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (38, 101, 38, 'Learning', 190, 76.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (39, 101, 39, 'Learning', 195, 78.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (40, 101, 40, 'Learning', 200, 80.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (41, 101, 41, 'Learning', 205, 82.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (42, 101, 42, 'Learning', 210, 84.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (43, 101, 43, 'Learning', 215, 86.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (44, 101, 44, 'Learning', 220, 88.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (45, 101, 45, 'Learning', 225, 90.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (46, 101, 46, 'Learning', 230, 92.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (47, 101, 47, 'Learning', 235, 94.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (48, 101, 48, 'Learning', 240, 96.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (49, 101, 49, 'Learning', 245, 98.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (50, 101, 50, 'Learning', 250, 100.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (51, 101, 51, 'Learning', 255, 102.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (52, 101, 52, 'Learning', 260, 104.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (53, 101, 53, 'Learning', 265, 106.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (54, 101, 54, 'Learning', 270, 108.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (55, 101, 55, 'Learning', 275, 110.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (56, 101, 56, 'Learning', 280, 112.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (57, 101, 57, 'Learning', 285, 114.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (58, 101, 58, 'Learning', 290, 116.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (59, 101, 59, 'Learning', 295, 118.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (60, 101, 60, 'Learning', 300, 120.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (61, 101, 61, 'Learning', 305, 122.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (62, 101, 62, 'Learning', 310, 124.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (63, 101, 63, 'Learning', 315, 126.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (64, 101, 64, 'Learning', 320, 128.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (65, 101, 65, 'Learning', 325, 130.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (66, 101, 66, 'Learning', 330, 132.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (67, 101, 67, 'Learning', 335, 134.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (68, 101, 68, 'Learning', 340, 136.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (69, 101, 69, 'Learning', 345, 138.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (70, 101, 70, 'Learning', 350, 140.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (71, 101, 71, 'Learning', 355, 142.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (72, 101, 72, 'Learning', 360, 144.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (73, 101, 73, 'Learning', 365, 146.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (74, 101, 74, 'Learning', 370, 148.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (75, 101, 75, 'Learning', 375, 150.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (76, 101, 76, 'Learning', 380, 152.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (77, 101, 77, 'Learning', 385, 154.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (78, 101, 78, 'Learning', 390, 156.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (79, 101, 79, 'Learning', 395, 158.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (80, 101, 80, 'Learning', 400, 160.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (81, 101, 81, 'Learning', 405, 162.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (82, 101, 82, 'Learning', 410, 164.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (83, 101, 83, 'Learning', 415, 166.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (84, 101, 84, 'Learning', 420, 168.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (85, 101, 85, 'Learning', 425, 170.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (86, 101, 86, 'Learning', 430, 172.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (87, 101, 87, 'Learning', 435, 174.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (88, 101, 88, 'Learning', 440, 176.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (89, 101, 89, 'Learning', 445, 178.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (90, 101, 90, 'Learning', 450, 180.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (91, 101, 91, 'Learning', 455, 182.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (92, 101, 92, 'Learning', 460, 184.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (93, 101, 93, 'Learning', 465, 186.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (94, 101, 94, 'Learning', 470, 188.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (95, 101, 95, 'Learning', 475, 190.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (96, 101, 96, 'Learning', 480, 192.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (97, 101, 97, 'Learning', 485, 194.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (98, 101, 98, 'Learning', 490, 196.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (99, 101, 99, 'Learning', 495, 198.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (100, 101, 100, 'Learning', 500, 200.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (101, 101, 101, 'Learning', 505, 202.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (102, 101, 102, 'Learning', 510, 204.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (103, 101, 103, 'Learning', 515, 206.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (104, 101, 104, 'Learning', 520, 208.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (105, 101, 105, 'Learning', 525, 210.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (106, 101, 106, 'Learning', 530, 212.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (107, 101, 107, 'Learning', 535, 214.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (108, 101, 108, 'Learning', 540, 216.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (109, 101, 109, 'Learning', 545, 218.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (110, 101, 110, 'Learning', 550, 220.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (111, 101, 111, 'Learning', 555, 222.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (112, 101, 112, 'Learning', 560, 224.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (113, 101, 113, 'Learning', 565, 226.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (114, 101, 114, 'Learning', 570, 228.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (115, 101, 115, 'Learning', 575, 230.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (116, 101, 116, 'Learning', 580, 232.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (117, 101, 117, 'Learning', 585, 234.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (118, 101, 118, 'Learning', 590, 236.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (119, 101, 119, 'Learning', 595, 238.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (120, 101, 120, 'Learning', 600, 240.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (121, 101, 121, 'Learning', 605, 242.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (122, 101, 122, 'Learning', 610, 244.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (123, 101, 123, 'Learning', 615, 246.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (124, 101, 124, 'Learning', 620, 248.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (125, 101, 125, 'Learning', 625, 250.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (126, 101, 126, 'Learning', 630, 252.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (127, 101, 127, 'Learning', 635, 254.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (128, 101, 128, 'Learning', 640, 256.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (129, 101, 129, 'Learning', 645, 258.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (130, 101, 130, 'Learning', 650, 260.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (131, 102, 1, 'Learning', 10, 50.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (132, 102, 2, 'Learning', 30, 100.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (133, 102, 3, 'Learning', 90, 200.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (134, 103, 1, 'Learning', 10, 50.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (135, 103, 2, 'Learning', 30, 100.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (136, 103, 3, 'Learning', 90, 200.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (137, 104, 1, 'Learning', 10, 50.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (138, 104, 2, 'Learning', 30, 100.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (139, 104, 3, 'Learning', 90, 200.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (140, 105, 1, 'Learning', 20, 500.0, 10, 60);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (141, 105, 2, 'Learning', 60, 1500.0, 10, 60);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (142, 105, 3, 'Learning', 180, 4500.0, 10, 60);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (143, 113, 1, 'Learning', 30, 25.0, 0, 120);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (144, 113, 2, 'Learning', 90, 50.0, 0, 120);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (6001, 114, 1, 'Learning', 30, 25.0, 0, 120);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (6002, 114, 2, 'Learning', 90, 50.0, 0, 120);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (145, 108, 1, 'Learning', 40, 20.0, 30, 120);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (146, 108, 2, 'Learning', 120, 40.0, 30, 120);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (147, 111, 1, 'Learning', 0, 4.0, 20, 90);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (148, 111, 2, 'Learning', 50, 6.0, 20, 90);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (149, 116, 1, 'Coin', 5000, 10.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (150, 117, 1, 'Coin', 5000, 25.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (151, 118, 1, 'Coin', 5000, 0.0, 10, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (152, 116, 2, 'Coin', 20000, 20.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (153, 117, 2, 'Coin', 20000, 50.0, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (154, 118, 2, 'Coin', 20000, 0.0, 20, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (155, 127, 1, 'Coin', 50000, 0.01, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (156, 128, 1, 'Coin', 50000, 0.1, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (157, 127, 2, 'Coin', 200000, 0.02, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (158, 128, 2, 'Coin', 200000, 0.2, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (1010, 129, 0, 'Coin', 0, 0.5, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (1011, 129, 1, 'Coin', 50000, 0.6, 0, 0);
INSERT INTO "skill_upgrade" ("skill_upgrade_id", "skill_id", "level", "currency_type", "currency_cost", "amount", "duration", "cooldown_time") VALUES (1012, 129, 2, 'Coin', 200000, 0.7, 0, 0);

-- player_investment: one of each type the screens branch on (Stock, Bond, Artifact tabs) on map 1. 201 is
-- free so it starts unlocked (unlock amount 0; the Tapjoy quest code also names 201); 202 unlocks with coins,
-- 203 with gems. Prices move on a grid of change_price_unit between min and max.
CREATE TABLE "player_investment" (
  "player_investment_id" integer primary key autoincrement not null,
  "investment_name" varchar,
  "investment_description" varchar,
  "icon" varchar,
  "investment_type" varchar,
  "unlock_currency_type" varchar,
  "unlock_currency_amount" bigint,
  "max_price" float,
  "min_price" float,
  "accuracy_price" float,
  "change_price_unit" float,
  "lot" integer,
  "max_lot" integer,
  "max_coin_portion" float,
  "investment_refresh_time" integer,
  "world_map_id" integer
);
INSERT INTO "player_investment" ("player_investment_id", "investment_name", "investment_description", "icon", "investment_type", "unlock_currency_type", "unlock_currency_amount", "max_price", "min_price", "accuracy_price", "change_price_unit", "lot", "max_lot", "max_coin_portion", "investment_refresh_time", "world_map_id") VALUES (201, 'Acme Corp', 'A steady company that makes a bit of everything.', 'player_investment_201', 'Stock', 'Coin', 0, 50.0, 10.0, 0.5, 1.0, 10, 20, 0.5, 30, 1);
INSERT INTO "player_investment" ("player_investment_id", "investment_name", "investment_description", "icon", "investment_type", "unlock_currency_type", "unlock_currency_amount", "max_price", "min_price", "accuracy_price", "change_price_unit", "lot", "max_lot", "max_coin_portion", "investment_refresh_time", "world_map_id") VALUES (202, 'City Bond', 'Lend to the city and earn slow, safe interest.', 'player_investment_202', 'Bond', 'Coin', 2000, 30.0, 20.0, 0.5, 0.5, 10, 20, 0.5, 60, 1);
INSERT INTO "player_investment" ("player_investment_id", "investment_name", "investment_description", "icon", "investment_type", "unlock_currency_type", "unlock_currency_amount", "max_price", "min_price", "accuracy_price", "change_price_unit", "lot", "max_lot", "max_coin_portion", "investment_refresh_time", "world_map_id") VALUES (203, 'Ancient Vase', 'Old, rare and loved by collectors.', 'player_investment_203', 'Artifact', 'Gem', 10, 400.0, 100.0, 0.5, 10.0, 1, 5, 0.5, 120, 1);

-- player_investment_pattern: two patterns (mostly rising, mostly falling) per investment, because the next
-- pattern is drawn from the others than the current one and none left would price the investment at 0.
CREATE TABLE "player_investment_pattern" (
  "player_investment_pattern_id" integer primary key autoincrement not null,
  "investment_id" integer,
  "pattern" integer,
  "accuracy" float,
  "change_price_bound" integer,
  "count" integer
);
INSERT INTO "player_investment_pattern" ("player_investment_pattern_id", "investment_id", "pattern", "accuracy", "change_price_bound", "count") VALUES (1, 201, 1, 0.7, 3, 5);
INSERT INTO "player_investment_pattern" ("player_investment_pattern_id", "investment_id", "pattern", "accuracy", "change_price_bound", "count") VALUES (2, 201, 2, 0.3, 3, 5);
INSERT INTO "player_investment_pattern" ("player_investment_pattern_id", "investment_id", "pattern", "accuracy", "change_price_bound", "count") VALUES (3, 202, 1, 0.7, 3, 5);
INSERT INTO "player_investment_pattern" ("player_investment_pattern_id", "investment_id", "pattern", "accuracy", "change_price_bound", "count") VALUES (4, 202, 2, 0.3, 3, 5);
INSERT INTO "player_investment_pattern" ("player_investment_pattern_id", "investment_id", "pattern", "accuracy", "change_price_bound", "count") VALUES (5, 203, 1, 0.7, 3, 5);
INSERT INTO "player_investment_pattern" ("player_investment_pattern_id", "investment_id", "pattern", "accuracy", "change_price_bound", "count") VALUES (6, 203, 2, 0.3, 3, 5);

-- news: one item per news type the code pushes (PushNews), and "StartGame", which AssignGameStartNews
-- requires. The two OwnedPlayerInvestment items move investment 201 up or down by price_change_factor units
-- when they are read. The description column holds the English text; the screens read the News{id} key.
CREATE TABLE "news" (
  "news_id" integer primary key autoincrement not null,
  "description" varchar,
  "news_type" varchar,
  "investment_id" integer,
  "price_change_factor" integer
);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (1, 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'StartGame', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (2, '[TRADER_NAME] joins [PLAYER_NAME]''s office.', 'EarnNormalTrader', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (3, 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'EarnPremiumTrader', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (4, '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', 'BuyTraderInvestment', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (5, '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', 'SellTraderInvestment', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (6, 'Acme Corp reports record profits. Shares expected to rise!', 'OwnedPlayerInvestment', 201, 3);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (7, 'Acme Corp recalls its toasters. Shares expected to fall!', 'OwnedPlayerInvestment', 201, -3);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (8, '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', 'UnlockPlayerInvestment', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (9, 'Analysts agree: nobody knows anything.', 'NoEffect', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (10, 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'IndexTrading', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (11, '[TRADER_NAME] is waiting for a desk.', 'InactiveTrader', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (12, '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', 'BuyDecoration', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (13, 'New record: the biggest sale yet for [PLAYER_NAME]!', 'NewMaxProfit', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (14, 'The investor leaves impressed by [PLAYER_NAME].', 'TapEventSuccess', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (15, 'The investor leaves unimpressed.', 'TapEventFail', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (16, '[TRADER_NAME] goes on vacation.', 'SendOnVacation', 0, 0);
INSERT INTO "news" ("news_id", "description", "news_type", "investment_id", "price_change_factor") VALUES (17, '[PLAYER_NAME] learns a new skill.', 'UnlockPlayerSkill', 0, 0);

-- news_config: chances of the news types drawn when none is given (PushNews); IndexTrading is only drawn on
-- map 3 and OwnedPlayerInvestment everywhere else.
CREATE TABLE "news_config" (
  "news_config_id" integer primary key autoincrement not null,
  "news_type" varchar,
  "chance" float
);
INSERT INTO "news_config" ("news_config_id", "news_type", "chance") VALUES (1, 'OwnedPlayerInvestment', 0.4);
INSERT INTO "news_config" ("news_config_id", "news_type", "chance") VALUES (2, 'IndexTrading', 0.3);
INSERT INTO "news_config" ("news_config_id", "news_type", "chance") VALUES (3, 'InactiveTrader', 0.2);
INSERT INTO "news_config" ("news_config_id", "news_type", "chance") VALUES (4, 'NoEffect', 0.1);

-- index_company: company 1 is free, so it starts unlocked (GetUserIndexCompany, UnlockAmount 0) and pays its
-- bonus in coins; company 2 is unlocked with coins and pays a token bonus; company 3 is unlocked with gems and
-- pays a fixed win bonus (win_bonus), and makes the three different companies the index menu's buy button shows
-- (AnimatedBuyInvestmentButton). upgrade_skill_id 118 is the index skill that shortens cooldown_time.
CREATE TABLE "index_company" (
  "index_company_id" integer primary key autoincrement not null,
  "company_name" varchar,
  "company_description" varchar,
  "min_target_refresh_count" integer,
  "max_target_refresh_count" integer,
  "unlock_currency_type" varchar,
  "unlock_amount" bigint,
  "price_multiplier" float,
  "max_lot" integer,
  "icon" varchar,
  "cooldown_time" integer,
  "upgrade_skill_id" integer,
  "recover_gem" integer,
  "sequence" integer
);
INSERT INTO "index_company" ("index_company_id", "company_name", "company_description", "min_target_refresh_count", "max_target_refresh_count", "unlock_currency_type", "unlock_amount", "price_multiplier", "max_lot", "icon", "cooldown_time", "upgrade_skill_id", "recover_gem", "sequence") VALUES (1, 'Spooky Index Fund', 'Tracks the whole Spooky Hollow market.', 3, 3, 'Coin', 0, 0.1, 10, 'index_company_1', 30, 118, 5, 1);
INSERT INTO "index_company" ("index_company_id", "company_name", "company_description", "min_target_refresh_count", "max_target_refresh_count", "unlock_currency_type", "unlock_amount", "price_multiplier", "max_lot", "icon", "cooldown_time", "upgrade_skill_id", "recover_gem", "sequence") VALUES (2, 'Haunted Holdings', 'Pays its bonus in tokens.', 3, 3, 'Coin', 50000, 0.2, 5, 'index_company_2', 60, 118, 10, 2);
INSERT INTO "index_company" ("index_company_id", "company_name", "company_description", "min_target_refresh_count", "max_target_refresh_count", "unlock_currency_type", "unlock_amount", "price_multiplier", "max_lot", "icon", "cooldown_time", "upgrade_skill_id", "recover_gem", "sequence") VALUES (3, 'Phantom Partners', 'Pays a fixed bonus on every win.', 3, 3, 'Gem', 20, 0.5, 3, 'index_company_3', 45, 118, 15, 3);

-- index_chart_pattern: the index moves on a grid of 5000 between 10000 and 30000, and every pattern (Bull,
-- Bear, Stable) has a row for every grid price, since GenerateNextIndextPoint looks up the row of the current
-- price (First()). The seeding loop needs the current point 5000 inside both bounds, which 15000-25000 are.
-- The first row (20000) is the chart's starting price.
CREATE TABLE "index_chart_pattern" (
  "index_chart_pattern_id" integer primary key autoincrement not null,
  "pattern_id" integer,
  "pattern_type" varchar,
  "index_price" bigint,
  "price_flat_chance" float,
  "change_price_unit" bigint,
  "max_unit_change" integer,
  "price_rise_chance" float,
  "pattern_count" integer,
  "chart_type" varchar
);
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (1, 1, 'Bull', 20000, 0.2, 5000, 1, 0.75, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (2, 1, 'Bull', 10000, 0.2, 5000, 1, 0.75, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (3, 1, 'Bull', 15000, 0.2, 5000, 1, 0.75, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (4, 1, 'Bull', 25000, 0.2, 5000, 1, 0.75, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (5, 1, 'Bull', 30000, 0.2, 5000, 1, 0.75, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (6, 2, 'Bear', 20000, 0.2, 5000, 1, 0.25, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (7, 2, 'Bear', 10000, 0.2, 5000, 1, 0.25, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (8, 2, 'Bear', 15000, 0.2, 5000, 1, 0.25, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (9, 2, 'Bear', 25000, 0.2, 5000, 1, 0.25, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (10, 2, 'Bear', 30000, 0.2, 5000, 1, 0.25, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (11, 3, 'Stable', 20000, 0.6, 5000, 1, 0.5, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (12, 3, 'Stable', 10000, 0.6, 5000, 1, 0.5, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (13, 3, 'Stable', 15000, 0.6, 5000, 1, 0.5, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (14, 3, 'Stable', 25000, 0.6, 5000, 1, 0.5, 5, 'Index');
INSERT INTO "index_chart_pattern" ("index_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (15, 3, 'Stable', 30000, 0.6, 5000, 1, 0.5, 5, 'Index');

-- index_recommendation_config: an offer for each company at each grid price (looked up by company and the
-- chart's current price). The target is the trading price, so buying High wins when the index ends at or above
-- it and Low when it ends below, three refreshes later.
CREATE TABLE "index_recommendation_config" (
  "index_recommendation_config_id" integer primary key autoincrement not null,
  "index_company_id" integer,
  "index_trading_price" bigint,
  "target_price_refresh_count" integer,
  "target_index_price" bigint,
  "high_bonus" float,
  "low_bonus" float,
  "bonus_currency_type" varchar,
  "appear_chance" float,
  "win_bonus" float
);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (1, 1, 10000, 3, 10000, 0.2, 0.3, 'Coin', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (2, 1, 15000, 3, 15000, 0.2, 0.3, 'Coin', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (3, 1, 20000, 3, 20000, 0.2, 0.3, 'Coin', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (4, 1, 25000, 3, 25000, 0.2, 0.3, 'Coin', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (5, 1, 30000, 3, 30000, 0.2, 0.3, 'Coin', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (6, 2, 10000, 3, 10000, 2.0, 3.0, 'Token', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (7, 2, 15000, 3, 15000, 2.0, 3.0, 'Token', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (8, 2, 20000, 3, 20000, 2.0, 3.0, 'Token', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (9, 2, 25000, 3, 25000, 2.0, 3.0, 'Token', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (10, 2, 30000, 3, 30000, 2.0, 3.0, 'Token', 1.0, 0.0);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (11, 3, 10000, 3, 10000, 0.0, 0.0, 'Coin', 1.0, 0.5);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (12, 3, 15000, 3, 15000, 0.0, 0.0, 'Coin', 1.0, 0.5);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (13, 3, 20000, 3, 20000, 0.0, 0.0, 'Coin', 1.0, 0.5);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (14, 3, 25000, 3, 25000, 0.0, 0.0, 'Coin', 1.0, 0.5);
INSERT INTO "index_recommendation_config" ("index_recommendation_config_id", "index_company_id", "index_trading_price", "target_price_refresh_count", "target_index_price", "high_bonus", "low_bonus", "bonus_currency_type", "appear_chance", "win_bonus") VALUES (15, 3, 30000, 3, 30000, 0.0, 0.0, 'Coin', 1.0, 0.5);

-- lender_class_type_unlock: class 1 costs nothing, so InitAddAllLend opens it at once; class 2 is unlocked with
-- coins (LendRecordElementView, UnlockLenderClass).
CREATE TABLE "lender_class_type_unlock" (
  "lender_class_type" integer primary key autoincrement not null,
  "lender_class_name" varchar,
  "lender_class_description" varchar,
  "requirement_type" varchar,
  "requirement_amount" bigint
);
INSERT INTO "lender_class_type_unlock" ("lender_class_type", "lender_class_name", "lender_class_description", "requirement_type", "requirement_amount") VALUES (1, 'Neighbours', 'Small loans to people you know.', 'Coin', 0);
INSERT INTO "lender_class_type_unlock" ("lender_class_type", "lender_class_name", "lender_class_description", "requirement_type", "requirement_amount") VALUES (2, 'Merchants', 'Bigger loans. Unlock for [AMOUNT] coins.', 'Coin', 100000);

-- lender: three borrowers, the least GetLenderForLoanMenuButton shows at once; each class has one with a
-- display chance. All use the lend period "Short" that lender_config and interest_default_config are keyed by.
CREATE TABLE "lender" (
  "lender_id" integer primary key autoincrement not null,
  "lender_name" varchar,
  "lender_class_type" integer,
  "lend_period" varchar,
  "display_chance" float
);
INSERT INTO "lender" ("lender_id", "lender_name", "lender_class_type", "lend_period", "display_chance") VALUES (1, 'Tom the Tailor', 1, 'Short', 1.0);
INSERT INTO "lender" ("lender_id", "lender_name", "lender_class_type", "lend_period", "display_chance") VALUES (2, 'Widow Wilkins', 1, 'Short', 1.0);
INSERT INTO "lender" ("lender_id", "lender_name", "lender_class_type", "lend_period", "display_chance") VALUES (3, 'Captain Crane', 2, 'Short', 1.0);

-- lender_config: what a borrower of each class asks for (LendRecordGenLender): coins, a share of the player's
-- coins between the bounds, 2-3 or 3-4 payments, one every 20 or 30 seconds.
CREATE TABLE "lender_config" (
  "lender_config_id" integer primary key autoincrement not null,
  "currency" varchar,
  "lender_class_type" integer,
  "chance" float,
  "lend_period" varchar,
  "min_lend_amount" bigint,
  "investment_cap" bigint,
  "min_lend_portion" float,
  "max_lend_portion" float,
  "min_period_count" integer,
  "max_period_count" integer,
  "interest_return_period" integer
);
INSERT INTO "lender_config" ("lender_config_id", "currency", "lender_class_type", "chance", "lend_period", "min_lend_amount", "investment_cap", "min_lend_portion", "max_lend_portion", "min_period_count", "max_period_count", "interest_return_period") VALUES (1, 'Coin', 1, 1.0, 'Short', 500, 50000, 0.1, 0.3, 2, 4, 20);
INSERT INTO "lender_config" ("lender_config_id", "currency", "lender_class_type", "chance", "lend_period", "min_lend_amount", "investment_cap", "min_lend_portion", "max_lend_portion", "min_period_count", "max_period_count", "interest_return_period") VALUES (2, 'Coin', 2, 1.0, 'Short', 5000, 500000, 0.2, 0.4, 3, 5, 30);

-- lender_refresh: wait before the next borrower by lend popularity; the highest popularity (2) is the cap
-- (MaxLendPopularity).
CREATE TABLE "lender_refresh" (
  "lender_refresh_id" integer primary key autoincrement not null,
  "popularity" integer,
  "refresh_time" integer
);
INSERT INTO "lender_refresh" ("lender_refresh_id", "popularity", "refresh_time") VALUES (1, 0, 20);
INSERT INTO "lender_refresh" ("lender_refresh_id", "popularity", "refresh_time") VALUES (2, 1, 15);
INSERT INTO "lender_refresh" ("lender_refresh_id", "popularity", "refresh_time") VALUES (3, 2, 10);

-- lend_chart_pattern: the interest rate chart moves by 1 between 5% and 9%; each pattern has a row for every
-- rate (GetLendChartPattern looks the rate up exactly). Pattern 1 is the fallback of GetNextInterestPattern.
CREATE TABLE "lend_chart_pattern" (
  "lend_chart_pattern_id" integer primary key autoincrement not null,
  "pattern_id" integer,
  "pattern_type" varchar,
  "index_price" integer,
  "price_flat_chance" float,
  "change_price_unit" integer,
  "max_unit_change" integer,
  "price_rise_chance" float,
  "pattern_count" integer,
  "chart_type" varchar
);
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (1, 1, 'Stable', 7, 0.6, 1, 1, 0.5, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (2, 1, 'Stable', 5, 0.6, 1, 1, 0.5, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (3, 1, 'Stable', 6, 0.6, 1, 1, 0.5, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (4, 1, 'Stable', 8, 0.6, 1, 1, 0.5, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (5, 1, 'Stable', 9, 0.6, 1, 1, 0.5, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (6, 2, 'Bull', 7, 0.2, 1, 1, 0.75, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (7, 2, 'Bull', 5, 0.2, 1, 1, 0.75, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (8, 2, 'Bull', 6, 0.2, 1, 1, 0.75, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (9, 2, 'Bull', 8, 0.2, 1, 1, 0.75, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (10, 2, 'Bull', 9, 0.2, 1, 1, 0.75, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (11, 3, 'Bear', 7, 0.2, 1, 1, 0.25, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (12, 3, 'Bear', 5, 0.2, 1, 1, 0.25, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (13, 3, 'Bear', 6, 0.2, 1, 1, 0.25, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (14, 3, 'Bear', 8, 0.2, 1, 1, 0.25, 5, 'Bank');
INSERT INTO "lend_chart_pattern" ("lend_chart_pattern_id", "pattern_id", "pattern_type", "index_price", "price_flat_chance", "change_price_unit", "max_unit_change", "price_rise_chance", "pattern_count", "chart_type") VALUES (15, 3, 'Bear', 9, 0.2, 1, 1, 0.25, 5, 'Bank');

-- interest_default_config: default chance for every class and chart rate (GetDefaultRate treats a missing row
-- as a sure default); a defaulted debt is recovered for gems (ConfirmDebtPanelView).
CREATE TABLE "interest_default_config" (
  "interest_default_config_id" integer primary key autoincrement not null,
  "lender_class_type" integer,
  "interest_rate" integer,
  "lend_period" varchar,
  "max_default_rate" float,
  "min_default_rate" float,
  "recover_currency" varchar,
  "recover_amount" integer
);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (1, 1, 5, 'Short', 0.15, 0.05, 'Gem', 5);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (2, 1, 6, 'Short', 0.17, 0.06, 'Gem', 5);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (3, 1, 7, 'Short', 0.19, 0.07, 'Gem', 5);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (4, 1, 8, 'Short', 0.21, 0.08, 'Gem', 5);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (5, 1, 9, 'Short', 0.23, 0.09, 'Gem', 5);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (6, 2, 5, 'Short', 0.2, 0.05, 'Gem', 10);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (7, 2, 6, 'Short', 0.22, 0.06, 'Gem', 10);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (8, 2, 7, 'Short', 0.24, 0.07, 'Gem', 10);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (9, 2, 8, 'Short', 0.26, 0.08, 'Gem', 10);
INSERT INTO "interest_default_config" ("interest_default_config_id", "lender_class_type", "interest_rate", "lend_period", "max_default_rate", "min_default_rate", "recover_currency", "recover_amount") VALUES (10, 2, 9, 'Short', 0.28, 0.09, 'Gem', 10);

-- historical_default_config: extra default chance by the borrower's past failure ratio (GetDefaultRate, sorted by
-- historical_default_rate).
CREATE TABLE "historical_default_config" (
  "historical_default_config_id" integer primary key autoincrement not null,
  "historical_default_rate" float,
  "default_rate" float
);
INSERT INTO "historical_default_config" ("historical_default_config_id", "historical_default_rate", "default_rate") VALUES (1, 0.25, 0.0);
INSERT INTO "historical_default_config" ("historical_default_config_id", "historical_default_rate", "default_rate") VALUES (2, 0.5, 0.05);
INSERT INTO "historical_default_config" ("historical_default_config_id", "historical_default_rate", "default_rate") VALUES (3, 1.0, 0.1);

-- default_period_count: preloaded into DefaultPeriodDictionary (grouped by total_payment_count); two weights for
-- one group.
CREATE TABLE "default_period_count" (
  "default_period_count_id" integer primary key autoincrement not null,
  "total_payment_count" integer,
  "payment_count" integer,
  "chance" float
);
INSERT INTO "default_period_count" ("default_period_count_id", "total_payment_count", "payment_count", "chance") VALUES (1, 3, 1, 0.5);
INSERT INTO "default_period_count" ("default_period_count_id", "total_payment_count", "payment_count", "chance") VALUES (2, 3, 2, 0.5);

-- lender_dialogue: nothing reads it (GetLenderDialogText uses the Lender{TextType}{id} translation keys), so no
-- rows.
CREATE TABLE "lender_dialogue" (
  "lender_dialogue_id" integer primary key autoincrement not null,
  "lender_id" integer,
  "TextType" varchar,
  "Text" varchar
);

-- investor: the tap-event visitors (InitAddUserInvestor); one unlocked with map 1 (coins) and one with map 3
-- (tokens, InvestorView's token branch). Each jump moves the tap event sequence by 0 or 1.
CREATE TABLE "investor" (
  "investor_id" integer primary key autoincrement not null,
  "investor_name" varchar,
  "unlock_world_mapId" integer,
  "tap_event_jump" integer,
  "image_name" varchar,
  "currency_type" varchar,
  "min_tap_event_jump" integer,
  "max_tap_event_jump" integer
);
INSERT INTO "investor" ("investor_id", "investor_name", "unlock_world_mapId", "tap_event_jump", "image_name", "currency_type", "min_tap_event_jump", "max_tap_event_jump") VALUES (1, 'Mr. Moneybags', 1, 1, 'investor_01', 'Coin', 0, 1);
INSERT INTO "investor" ("investor_id", "investor_name", "unlock_world_mapId", "tap_event_jump", "image_name", "currency_type", "min_tap_event_jump", "max_tap_event_jump") VALUES (2, 'Count Coinula', 3, 1, 'investor_02', 'Token', 0, 1);

-- tap_event_new: the tap event sequence, ids 1..3 in order (a map's TapSeqId starts at 1): coins to tap during
-- the event, how far a fast finish may jump, and the cooldown range before the next visit.
CREATE TABLE "tap_event_new" (
  "tap_event_new_id" integer primary key autoincrement not null,
  "coin_tap_requirement" integer,
  "max_jump_bound" integer,
  "min_rand_cool_down_time" integer,
  "max_rand_cool_down_time" float
);
INSERT INTO "tap_event_new" ("tap_event_new_id", "coin_tap_requirement", "max_jump_bound", "min_rand_cool_down_time", "max_rand_cool_down_time") VALUES (1, 30, 1, 20, 40.0);
INSERT INTO "tap_event_new" ("tap_event_new_id", "coin_tap_requirement", "max_jump_bound", "min_rand_cool_down_time", "max_rand_cool_down_time") VALUES (2, 100, 1, 20, 40.0);
INSERT INTO "tap_event_new" ("tap_event_new_id", "coin_tap_requirement", "max_jump_bound", "min_rand_cool_down_time", "max_rand_cool_down_time") VALUES (3, 300, 1, 30, 60.0);

-- tap_sequence: taps needed for the next gem and token pop (PlayerTapProgressBar, ResetGemTapCount); the
-- sequence stops at the last row.
CREATE TABLE "tap_sequence" (
  "tap_sequence_id" integer primary key autoincrement not null,
  "sequence" integer,
  "gem_min_tap_count" integer,
  "gem_max_tap_count" integer,
  "token_min_tap_count" integer,
  "token_max_tap_count" integer,
  "gem_reward_amount" integer,
  "token_reward_amount" integer
);
INSERT INTO "tap_sequence" ("tap_sequence_id", "sequence", "gem_min_tap_count", "gem_max_tap_count", "token_min_tap_count", "token_max_tap_count", "gem_reward_amount", "token_reward_amount") VALUES (1, 1, 30, 50, 50, 80, 1, 1);
INSERT INTO "tap_sequence" ("tap_sequence_id", "sequence", "gem_min_tap_count", "gem_max_tap_count", "token_min_tap_count", "token_max_tap_count", "gem_reward_amount", "token_reward_amount") VALUES (2, 2, 60, 100, 80, 150, 2, 2);

-- tap_event: the older tap event table; nothing reads it (TapEventDao has no caller), so no rows.
CREATE TABLE "tap_event" (
  "tap_event_id" integer primary key autoincrement not null,
  "sequence" integer,
  "coin_tap_multiplier" integer,
  "trader_earn_coin_multiplier" integer,
  "cooldown_portion_1" float,
  "cooldown_multiplier_1" float,
  "cooldown_portion_2" float,
  "cooldown_multiplier_2" float,
  "cooldown_portion_3" float,
  "cooldown_multiplier_3" float,
  "cooldown_time" integer
);

-- decoration: defaults (world 0, owned from the start, InitUserDecorationType puts them in their slots) for
-- Desk, Computer, Chair, Boss Spot and Background; then things to buy on map 1 (new_player_only, as the
-- switch panel lists them): 10 for coins with decoration skill 402, 11 a Fortune Spot earning coins every
-- minute, 14 a second desk (the quest reward); 12 is sold only by the decoration seller (trader_only, with a
-- seller chance and a discount range, gem priced so it is always offered); 13 and 15 are the Presidential
-- event's gacha and bonus items. Themes 1 and 2 feed the CollectTheme04 and CollectTheme01 achievements.
-- Types the office shows as one object (Background, Entertainment, Fortune Spot, Wall Piece, Decoration Piece,
-- Office Companion) name their prefab in Resources/Decorations; the others are map atlas sprites of their image.
CREATE TABLE "decoration" (
  "decoration_id" integer primary key autoincrement not null,
  "prefab_id" integer,
  "sequence" integer,
  "name" varchar,
  "description" varchar,
  "sell_dialog" varchar,
  "decoration_type" varchar,
  "can_remove" integer,
  "default" integer,
  "trader_only" integer,
  "image" varchar,
  "prefab" varchar,
  "currency_type" varchar,
  "currency_amount" bigint,
  "min_discount" float,
  "max_discount" float,
  "earn_currency_type" varchar,
  "earn_currency_amount" integer,
  "earn_cooldown_time" integer,
  "decoration_trader_chance" float,
  "theme_id" integer,
  "skill_id" integer,
  "skill_amount" float,
  "skill_rank" integer,
  "world_map_id" integer,
  "new_player_only" integer
);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (1, 1, 1, 'Office Desk', 'Office Desk', 'DecorationSellDialog1', 'Desk', 0, 1, 0, 'decoration_1', '', 'Coin', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (2, 2, 2, 'Office Computer', 'Office Computer', 'DecorationSellDialog2', 'Computer', 0, 1, 0, 'decoration_2', '', 'Coin', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (3, 3, 3, 'Office Chair', 'Office Chair', 'DecorationSellDialog3', 'Chair', 0, 1, 0, 'decoration_3', '', 'Coin', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (4, 4, 4, 'Boss Desk', 'Boss Desk', 'DecorationSellDialog4', 'Boss Spot', 0, 1, 0, 'decoration_4', '', 'Coin', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (5, 5, 5, 'Plain Wall', 'Plain Wall', 'DecorationSellDialog5', 'Background', 0, 1, 0, 'decoration_5', 'decoration_5', 'Coin', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (10, 10, 6, 'Arcade Machine', 'Arcade Machine', 'DecorationSellDialog10', 'Entertainment', 1, 0, 0, 'decoration_10', 'decoration_10', 'Coin', 5000, 0.0, 0.0, '', 0, 0, 0.0, 1, 402, 10.0, 0, 1, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (11, 11, 7, 'Lucky Cat', 'Lucky Cat', 'DecorationSellDialog11', 'Fortune Spot', 1, 0, 0, 'decoration_11', 'decoration_11', 'Gem', 30, 0.0, 0.0, 'Coin', 500, 60, 0.0, 1, 0, 0.0, 0, 1, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (12, 12, 8, 'Rare Painting', 'Rare Painting', 'DecorationSellDialog12', 'Wall Piece', 1, 0, 1, 'decoration_12', 'decoration_12', 'Gem', 40, 0.5, 0.8, '', 0, 0, 1.0, 2, 0, 0.0, 0, 1, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (13, 13, 9, 'Presidential Bust', 'Presidential Bust', 'DecorationSellDialog13', 'Decoration Piece', 1, 0, 0, 'decoration_13', 'decoration_13', 'Gem', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (14, 14, 10, 'Executive Desk', 'Executive Desk', 'DecorationSellDialog14', 'Desk', 0, 0, 0, 'decoration_14', '', 'Coin', 20000, 0.0, 0.0, '', 0, 0, 0.0, 2, 0, 0.0, 0, 1, 1);
INSERT INTO "decoration" ("decoration_id", "prefab_id", "sequence", "name", "description", "sell_dialog", "decoration_type", "can_remove", "default", "trader_only", "image", "prefab", "currency_type", "currency_amount", "min_discount", "max_discount", "earn_currency_type", "earn_currency_amount", "earn_cooldown_time", "decoration_trader_chance", "theme_id", "skill_id", "skill_amount", "skill_rank", "world_map_id", "new_player_only") VALUES (15, 15, 11, 'Presidential Eagle', 'Presidential Eagle', 'DecorationSellDialog15', 'Office Companion', 1, 0, 0, 'decoration_15', 'decoration_15', 'Gem', 0, 0.0, 0.0, '', 0, 0, 0.0, 0, 0, 0.0, 0, 0, 1);

-- player_custom: ids under 100 are the starting looks, owned and worn by default (DefaultPlayerCustomIdBelow),
-- a head and a body for each gender. Then one of each unlock the code branches on: bought with coins (101,
-- carrying player custom skill 308) or gems (102), claimed at a max coin (103, "Max Coin"), for an
-- achievement ("Title_Rating" of achievement CollectPlayerCustomization), from the event gacha (105) and from
-- the daily bonus (106).
CREATE TABLE "player_custom" (
  "player_custom_id" integer primary key autoincrement not null,
  "sequence" integer,
  "item_name" varchar,
  "gender" varchar,
  "type" varchar,
  "skill_id" integer,
  "skill_amount" float,
  "skill_rank" integer,
  "unlock_type" varchar,
  "unlock_value" varchar,
  "image_name" varchar
);
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (1, 1, 'Classic Hair', 'Male', 'Head', 0, 0.0, 0, 'Coin', '0', 'custom_1');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (2, 2, 'Grey Suit', 'Male', 'Body', 0, 0.0, 0, 'Coin', '0', 'custom_2');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (3, 3, 'Classic Bob', 'Female', 'Head', 0, 0.0, 0, 'Coin', '0', 'custom_3');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (4, 4, 'Grey Dress Suit', 'Female', 'Body', 0, 0.0, 0, 'Coin', '0', 'custom_4');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (101, 5, 'Gold Watch', 'Both', 'Accessory', 308, 10.0, 0, 'Coin', '5000', 'custom_101');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (102, 6, 'Top Hat', 'Both', 'Head', 0, 0.0, 0, 'Gem', '20', 'custom_102');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (103, 7, 'Money Aura', 'Both', 'Fire', 0, 0.0, 0, 'Max Coin', '1000000', 'custom_103');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (104, 8, 'Trophy Pin', 'Both', 'Accessory', 0, 0.0, 0, 'Achievement', 'CollectPlayerCustomization_1', 'custom_104');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (105, 9, 'Presidential Suit', 'Both', 'Body', 0, 0.0, 0, 'Event', '1', 'custom_105');
INSERT INTO "player_custom" ("player_custom_id", "sequence", "item_name", "gender", "type", "skill_id", "skill_amount", "skill_rank", "unlock_type", "unlock_value", "image_name") VALUES (106, 10, 'Daily Cap', 'Both', 'Head', 0, 0.0, 0, 'Daily', '1', 'custom_106');

-- store_product: one product of each kind the store code branches on. Tab 1 (gems) and tab 2 (special) are
-- the NewStorePanelView tabs; real-money products (IAP) answer unpaid through the billing stand-in, products
-- priced in gems (Make It Rain, CoinHold, Overpowered, RefreshSkill) are the game's own. The skus are the ones
-- StoreElementView/StorePackageElementView switch on ("ixnetec_star_1" and "key_pack_3" are the video gifts;
-- "ixnetec_gem_1" is hidden from the tabs but is the gem pack the gem store sells). 20 is the first starter
-- bundle (general_config), 21/22 the Presidential event's bundles (event_store_product), 23 a plain Bundle.
-- 24..26 are those bundles at their full price, disabled: the bundles' bonus_sku, whose price the bundle
-- offer (NewStoreProductBundleView) shows as the value. 101/102 are the store packs that the settings' cheat
-- buttons buy (OnCheatBuyStarterPack1/2), in no tab.
CREATE TABLE "store_product" (
  "store_product_id" integer primary key autoincrement not null,
  "name" varchar,
  "product_type" varchar,
  "duration" integer,
  "amount" bigint,
  "bonus" varchar,
  "description" varchar,
  "sku" varchar,
  "purchase_type" varchar,
  "purchase_cost" float,
  "icon" varchar,
  "bundle_duration" integer,
  "bundle_value" varchar,
  "sequence" integer,
  "is_enabled" integer,
  "purchase_cooldown" integer,
  "tab" integer,
  "remove_ads" integer,
  "bonus_percentage" float,
  "bonus_sku" varchar
);
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (1, 'Handful of Gems', 'Gem', 0, 30, '', '[AMOUNT] gems to spend as you like.', 'ixnetec_gem_1', 'IAP', 0.99, 'store_product_1', 0, '', 1, 1, 0, 1, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (3, 'Gem Pack', 'PackageBundle', 0, 0, '', '100 gems and 5 tokens.', 'ixnetec_gem_pack_1', 'IAP', 1.99, 'store_product_3', 0, '', 2, 1, 0, 1, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (4, 'Free Tokens', 'Token', 0, 10, '', 'Watch a video for [AMOUNT] tokens.', 'ixnetec_star_1', 'IAP', 0.0, 'store_product_4', 0, '', 3, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (5, 'Free Key', 'Key', 0, 1, '', 'Watch a video for [AMOUNT] key.', 'key_pack_3', 'IAP', 0.0, 'store_product_5', 0, '', 4, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (6, 'Make It Rain', 'Coin', 0, 5, '', 'Get [AMOUNT] coins right now.', '', 'Gem', 10.0, 'store_product_6', 0, '', 5, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (7, 'Power of Holding', 'CoinHold', 60, 20, '', 'Hold to tap 20 times a second for one minute.', '', 'Gem', 20.0, 'store_product_7', 0, '', 6, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (8, 'Overpowered', 'Overpowered', 60, 2, '', 'Everything earns double for one minute.', '', 'Gem', 30.0, 'store_product_8', 0, '', 7, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (9, 'Refresh Skills', 'RefreshSkill', 0, 0, '', 'Make every skill ready again.', '', 'Gem', 5.0, 'store_product_9', 0, '', 8, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (10, 'Supply Crate', 'ConsumableBundle', 0, 0, '', '50K coins and 100 learning, once an hour.', 'ixnetec_consumable_1', 'IAP', 2.99, 'store_product_10', 0, '', 9, 1, 3600, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (11, 'Share on Facebook', 'FacebookShare', 0, 10, '', 'Share the game and get [AMOUNT] gems.', '', 'FacebookShare', 0.0, 'store_product_11', 0, '', 10, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (12, 'Free Gem Offers', 'TapjoyOfferwall', 0, 0, '', 'Complete offers for free gems.', '', 'TapjoyOfferwall', 0.0, 'store_product_12', 0, '', 11, 1, 0, 2, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (20, 'Starter Pack', 'StarterBundle', 0, 0, '', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', 'ixnetec_starter_1', 'IAP', 4.99, 'store_product_20', 86400, '19.99', 12, 1, 0, 0, 1, 0.75, 'ixnetec_starter_1_value');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (21, 'Presidential Pack', 'EventBundle', 0, 0, '', '50 tokens and Presidential Pete.', 'ixnetec_event_1', 'IAP', 9.99, 'store_product_21', 86400, '29.99', 13, 1, 0, 0, 0, 0.66, 'ixnetec_event_1_value');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (22, 'Presidential Deal', 'EventBundle', 0, 0, '', '20 tokens for the Presidential event.', 'ixnetec_event_2', 'IAP', 2.99, 'store_product_22', 86400, '9.99', 14, 1, 0, 0, 0, 0.7, 'ixnetec_event_2_value');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (23, 'Office Bundle', 'Bundle', 0, 0, '', '50 gems and an Executive Desk.', 'ixnetec_bundle_1', 'IAP', 3.99, 'store_product_23', 0, '12.99', 15, 1, 0, 0, 0, 0.7, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (24, 'Starter Pack', 'StarterBundle', 0, 0, '', 'The Starter Pack at its full price.', 'ixnetec_starter_1_value', 'IAP', 19.99, 'store_product_20', 0, '', 16, 0, 0, 0, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (25, 'Presidential Pack', 'EventBundle', 0, 0, '', 'The Presidential Pack at its full price.', 'ixnetec_event_1_value', 'IAP', 29.99, 'store_product_21', 0, '', 17, 0, 0, 0, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (26, 'Presidential Deal', 'EventBundle', 0, 0, '', 'The Presidential Deal at its full price.', 'ixnetec_event_2_value', 'IAP', 9.99, 'store_product_22', 0, '', 18, 0, 0, 0, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (101, 'Store Pack', 'Gem', 0, 150, '', '[AMOUNT] gems in the first store pack.', 'ixnetec_store_pack_1', 'IAP', 2.99, 'store_product_101', 0, '', 19, 1, 0, 0, 0, 0.0, '');
INSERT INTO "store_product" ("store_product_id", "name", "product_type", "duration", "amount", "bonus", "description", "sku", "purchase_type", "purchase_cost", "icon", "bundle_duration", "bundle_value", "sequence", "is_enabled", "purchase_cooldown", "tab", "remove_ads", "bonus_percentage", "bonus_sku") VALUES (102, 'Super Store Pack', 'Gem', 0, 500, '', '[AMOUNT] gems in the super store pack.', 'ixnetec_store_pack_2', 'IAP', 9.99, 'store_product_102', 0, '', 20, 1, 0, 0, 0, 0.0, '');

-- store_product_bundle: the contents of the bundle products (EarnUserStoreProductBundle,
-- EarnUserStoreProductConsumableBundle): currency lines, and lines with an empty currency that give a trader
-- or a decoration.
CREATE TABLE "store_product_bundle" (
  "store_product_bundle_id" integer primary key autoincrement not null,
  "store_product_id" integer,
  "currency_type" varchar,
  "amount" bigint,
  "trader_id" integer,
  "decoration_id" integer
);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (1, 3, 'Gem', 100, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (2, 3, 'Token', 5, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (3, 10, 'Coin', 50000, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (4, 10, 'Learning', 100, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (5, 20, 'Gem', 200, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (6, 20, 'Coin', 100000, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (7, 20, '', 0, 105, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (8, 20, '', 0, 0, 11);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (9, 21, 'Token', 50, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (10, 21, '', 0, 109, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (11, 22, 'Token', 20, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (12, 23, 'Gem', 50, 0, 0);
INSERT INTO "store_product_bundle" ("store_product_bundle_id", "store_product_id", "currency_type", "amount", "trader_id", "decoration_id") VALUES (13, 23, '', 0, 0, 14);

-- start_bundle_seq: the starter bundle chain (InitStartBundleOrEventBundle): after bundle 20 is bought or runs
-- out, the event bundle of type 1 (bought) or 2 (not bought) is offered.
CREATE TABLE "start_bundle_seq" (
  "store_product_id" integer primary key not null,
  "next_buy_id" integer,
  "next_not_buy_id" integer,
  "bought_type" integer,
  "not_bought_type" integer
);
INSERT INTO "start_bundle_seq" ("store_product_id", "next_buy_id", "next_not_buy_id", "bought_type", "not_bought_type") VALUES (20, 0, 0, 1, 2);

-- event_store_product: the Presidential event's (id 1, the stand-in server's running event) bundle for each
-- final starter type.
CREATE TABLE "event_store_product" (
  "event_store_product_id" integer primary key autoincrement not null,
  "event_id" integer,
  "store_product_id" integer,
  "type" integer
);
INSERT INTO "event_store_product" ("event_store_product_id", "event_id", "store_product_id", "type") VALUES (1, 1, 21, 1);
INSERT INTO "event_store_product" ("event_store_product_id", "event_id", "store_product_id", "type") VALUES (2, 1, 22, 2);

-- event_gacha: the token draws of event 1, one item of each kind (Trader, Decoration, PlayerCustom, the Rare
-- frame), and the Bonus item given once all the others are collected (EventData.BonusItem).
CREATE TABLE "event_gacha" (
  "event_gacha_id" integer primary key autoincrement not null,
  "item_name" varchar,
  "item_rare_type" varchar,
  "item_type" varchar,
  "item_id" integer,
  "event_code" varchar,
  "event_id" integer,
  "chance" float
);
INSERT INTO "event_gacha" ("event_gacha_id", "item_name", "item_rare_type", "item_type", "item_id", "event_code", "event_id", "chance") VALUES (1, 'Presidential Pete', 'Rare', 'Trader', 109, 'Presidential', 1, 0.2);
INSERT INTO "event_gacha" ("event_gacha_id", "item_name", "item_rare_type", "item_type", "item_id", "event_code", "event_id", "chance") VALUES (2, 'Presidential Bust', 'Normal', 'Decoration', 13, 'Presidential', 1, 0.4);
INSERT INTO "event_gacha" ("event_gacha_id", "item_name", "item_rare_type", "item_type", "item_id", "event_code", "event_id", "chance") VALUES (3, 'Presidential Suit', 'Normal', 'PlayerCustom', 105, 'Presidential', 1, 0.4);
INSERT INTO "event_gacha" ("event_gacha_id", "item_name", "item_rare_type", "item_type", "item_id", "event_code", "event_id", "chance") VALUES (4, 'Presidential Eagle', 'Bonus', 'Decoration', 15, 'Presidential', 1, 0.0);

-- achievement: a row for every achievement type the code counts (AchievementType and Constants.TaskType),
-- because UpdateAchievementAmount reads the achievement of the type it is given and would fail without one.
-- Rating 1 is the first goal; TapCount has a second tier to show the next goal after a claim. new_player_only
-- so a new player's progress counts; title is the name GetAchievementByName and the player custom unlock
-- ("CollectPlayerCustomization_1") use; achievement_title_id is the translation key shown.
CREATE TABLE "achievement" (
  "achievement_id" integer primary key autoincrement not null,
  "social_achievement_id" varchar,
  "title" varchar,
  "rating" integer,
  "achievement_type" varchar,
  "icon" varchar,
  "background_icon" varchar,
  "amount" bigint,
  "reward_type" varchar,
  "reward_amount" integer,
  "new_player_only" integer,
  "achievement_title_id" varchar
);
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (1, 'stock_trade', 'TraderSellStock', 1, 'TraderSellStock', 'achievement_tradersellstock', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle1');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (2, 'bonds_trade', 'TraderSellBond', 1, 'TraderSellBond', 'achievement_tradersellbond', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle2');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (3, 'artifact_trade', 'TraderSellArtifact', 1, 'TraderSellArtifact', 'achievement_tradersellartifact', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle3');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (4, 'collect_coins', 'CollectCoin', 1, 'CollectCoin', 'achievement_collectcoin', 'achievement_bg_1', 10000, 'Gem', 5, 1, 'AchievementTitle4');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (5, 'funiture_collector', 'CollectDecoration', 1, 'CollectDecoration', 'achievement_collectdecoration', 'achievement_bg_1', 2, 'Gem', 5, 1, 'AchievementTitle5');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (6, 'coin_second_breakthrough', 'CoinPerSecond', 1, 'CoinPerSecond', 'achievement_coinpersecond', 'achievement_bg_1', 50, 'Gem', 5, 1, 'AchievementTitle6');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (7, '', 'CoinPerSecond2', 1, 'CoinPerSecond2', 'achievement_coinpersecond2', 'achievement_bg_1', 500, 'Gem', 10, 1, 'AchievementTitle7');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (8, 'impress_investors', 'InvestorSuccessCount', 1, 'InvestorSuccessCount', 'achievement_investorsuccesscount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle8');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (9, '', 'InvestorSuccessCountJp', 1, 'InvestorSuccessCountJp', 'achievement_investorsuccesscountjp', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle9');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (10, '', 'TapCount', 1, 'TapCount', 'achievement_tapcount', 'achievement_bg_1', 50, 'Gem', 5, 1, 'AchievementTitle10');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (11, '', 'TapCount', 2, 'TapCount', 'achievement_tapcount', 'achievement_bg_2', 500, 'Gem', 10, 1, 'AchievementTitle11');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (12, 'level_up_traders', 'TraderLevelUpCount', 1, 'TraderLevelUpCount', 'achievement_traderlevelupcount', 'achievement_bg_1', 5, 'Gem', 5, 1, 'AchievementTitle12');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (13, '', 'TraderLevelUpCount2', 1, 'TraderLevelUpCount2', 'achievement_traderlevelupcount2', 'achievement_bg_1', 20, 'Gem', 10, 1, 'AchievementTitle13');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (14, 'open_gift_mails', 'MailCollectCount', 1, 'MailCollectCount', 'achievement_mailcollectcount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle14');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (15, '', 'MailCollectCount2', 1, 'MailCollectCount2', 'achievement_mailcollectcount2', 'achievement_bg_1', 10, 'Gem', 10, 1, 'AchievementTitle15');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (16, '', 'KatchingMomentCount', 1, 'KatchingMomentCount', 'achievement_katchingmomentcount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle16');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (17, '', 'CollectTheme01', 1, 'CollectTheme01', 'achievement_collecttheme01', 'achievement_bg_1', 2, 'Gem', 10, 1, 'AchievementTitle17');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (18, '', 'CollectTheme02', 1, 'CollectTheme02', 'achievement_collecttheme02', 'achievement_bg_1', 1, 'Gem', 10, 1, 'AchievementTitle18');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (19, '', 'CollectTheme03', 1, 'CollectTheme03', 'achievement_collecttheme03', 'achievement_bg_1', 1, 'Gem', 10, 1, 'AchievementTitle19');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (20, '', 'CollectTheme04', 1, 'CollectTheme04', 'achievement_collecttheme04', 'achievement_bg_1', 2, 'Gem', 10, 1, 'AchievementTitle20');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (21, '', 'CollectPlayerCustomization', 1, 'CollectPlayerCustomization', 'achievement_collectplayercustomization', 'achievement_bg_1', 2, 'Gem', 5, 1, 'AchievementTitle21');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (22, '', 'EventId1', 1, 'EventId1', 'achievement_eventid1', 'achievement_bg_1', 4, 'Gem', 10, 1, 'AchievementTitle22');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (23, '', 'EventId4', 1, 'EventId4', 'achievement_eventid4', 'achievement_bg_1', 4, 'Gem', 10, 1, 'AchievementTitle23');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (24, '', 'MaxCoin', 1, 'MaxCoin', 'achievement_maxcoin', 'achievement_bg_1', 100000, 'Gem', 10, 1, 'AchievementTitle24');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (25, '', 'CollectTheme06', 1, 'CollectTheme06', 'achievement_collecttheme06', 'achievement_bg_1', 1, 'Gem', 10, 1, 'AchievementTitle25');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (26, '', 'HoldingHonorCount', 1, 'HoldingHonorCount', 'achievement_holdinghonorcount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle26');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (27, '', 'InspirationalLeadershipCount', 1, 'InspirationalLeadershipCount', 'achievement_inspirationalleadershipcount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle27');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (28, '', 'LearnAndShareCount', 1, 'LearnAndShareCount', 'achievement_learnandsharecount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle28');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (29, '', 'MarginalTradingCount', 1, 'MarginalTradingCount', 'achievement_marginaltradingcount', 'achievement_bg_1', 3, 'Gem', 5, 1, 'AchievementTitle29');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (30, '', 'MaxCoinUS', 1, 'MaxCoinUS', 'achievement_maxcoinus', 'achievement_bg_1', 1000000, 'Gem', 10, 1, 'AchievementTitle30');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (31, '', 'MaxCoinJapan', 1, 'MaxCoinJapan', 'achievement_maxcoinjapan', 'achievement_bg_1', 1000000, 'Gem', 10, 1, 'AchievementTitle31');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (32, '', 'MaxCoinSpooky', 1, 'MaxCoinSpooky', 'achievement_maxcoinspooky', 'achievement_bg_1', 10000000, 'Gem', 10, 1, 'AchievementTitle32');
INSERT INTO "achievement" ("achievement_id", "social_achievement_id", "title", "rating", "achievement_type", "icon", "background_icon", "amount", "reward_type", "reward_amount", "new_player_only", "achievement_title_id") VALUES (33, '', 'MaxCoinEngland', 1, 'MaxCoinEngland', 'achievement_maxcoinengland', 'achievement_bg_1', 100000000, 'Gem', 10, 1, 'AchievementTitle33');

-- quest: Quest.QuestType maps "Main" to QuestType.Main and anything else to Dynamic; NextQuest starts General
-- quests first, then Dynamic ones (never the one just finished), so two Dynamic quests take turns. Quest 1 is a
-- Main quest. Rewards: gems, coins, and decoration 14.
CREATE TABLE "quest" (
  "quest_id" integer primary key not null,
  "type" varchar,
  "location" integer,
  "coin_unlock" bigint,
  "prerequisite_quest_id " integer,
  "task_group_id" integer,
  "reward_type" varchar,
  "reward_amount" bigint,
  "reward_amount_2" bigint
);
INSERT INTO "quest" ("quest_id", "type", "location", "coin_unlock", "prerequisite_quest_id ", "task_group_id", "reward_type", "reward_amount", "reward_amount_2") VALUES (1, 'Main', 0, 0, 0, 1, 'Gem', 10, 0);
INSERT INTO "quest" ("quest_id", "type", "location", "coin_unlock", "prerequisite_quest_id ", "task_group_id", "reward_type", "reward_amount", "reward_amount_2") VALUES (2, 'Dynamic', 0, 0, 0, 2, 'Coin', 500, 0);
INSERT INTO "quest" ("quest_id", "type", "location", "coin_unlock", "prerequisite_quest_id ", "task_group_id", "reward_type", "reward_amount", "reward_amount_2") VALUES (3, 'Dynamic', 0, 0, 0, 3, 'Decoration', 14, 0);

-- task_group: the tasks of each quest (rows with the quest's task_group_id as group_id); task_id is the TaskId
-- value TaskFullfill counts (type holds its name): 11 HireNewTrader, 13 UpgradeTrader (trader type_id_1 to level
-- task_amount), 7 UnlockPlayerInvestment (investment type_id_1), 19 HaveDecoration (decoration type_id_1).
CREATE TABLE "task_group" (
  "task_group_id" integer primary key not null,
  "group_id" integer,
  "task_id" integer,
  "type" varchar,
  "type_id_1" integer,
  "type_id_2" integer,
  "task_amount" float
);
INSERT INTO "task_group" ("task_group_id", "group_id", "task_id", "type", "type_id_1", "type_id_2", "task_amount") VALUES (1, 1, 11, 'HireNewTrader', 0, 0, 1.0);
INSERT INTO "task_group" ("task_group_id", "group_id", "task_id", "type", "type_id_1", "type_id_2", "task_amount") VALUES (2, 2, 13, 'UpgradeTrader', 101, 0, 2.0);
INSERT INTO "task_group" ("task_group_id", "group_id", "task_id", "type", "type_id_1", "type_id_2", "task_amount") VALUES (3, 3, 7, 'UnlockPlayerInvestment', 202, 0, 1.0);
INSERT INTO "task_group" ("task_group_id", "group_id", "task_id", "type", "type_id_1", "type_id_2", "task_amount") VALUES (4, 3, 19, 'HaveDecoration', 10, 0, 1.0);

-- task_list: nothing reads it; it names the task ids task_group uses, as TaskId members.
CREATE TABLE "task_list" (
  "task_id" integer primary key not null,
  "task_type" varchar
);
INSERT INTO "task_list" ("task_id", "task_type") VALUES (11, 'HireNewTrader');
INSERT INTO "task_list" ("task_id", "task_type") VALUES (13, 'UpgradeTrader');
INSERT INTO "task_list" ("task_id", "task_type") VALUES (7, 'UnlockPlayerInvestment');
INSERT INTO "task_list" ("task_id", "task_type") VALUES (19, 'HaveDecoration');

-- daily_bonus: two weeks of group 1, a day for each reward type ClaimDailyBonus branches on: Gem, MaxCoin,
-- Learning, Token, Skill (503, the trader accuracy buff), PlayCustom (player custom 106, the same look for
-- both genders) and Trader (105; an owned rank-4 trader turns into tokens), the second week as the first.
-- ClaimDailyBonus sets the collected day back to 0 after day 14, so the bonus starts again at day 1.
CREATE TABLE "daily_bonus" (
  "daily_bonus_id" integer primary key autoincrement not null,
  "group_id" integer,
  "day" integer,
  "reward_type" varchar,
  "reward_id" integer,
  "reward_id_female" integer,
  "reward_amount" bigint
);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (1, 1, 1, 'Gem', 0, 0, 10);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (2, 1, 2, 'MaxCoin', 0, 0, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (3, 1, 3, 'Learning', 0, 0, 20);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (4, 1, 4, 'Token', 0, 0, 5);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (5, 1, 5, 'Skill', 503, 503, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (6, 1, 6, 'PlayCustom', 106, 106, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (7, 1, 7, 'Trader', 105, 105, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (8, 1, 8, 'Gem', 0, 0, 10);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (9, 1, 9, 'MaxCoin', 0, 0, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (10, 1, 10, 'Learning', 0, 0, 20);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (11, 1, 11, 'Token', 0, 0, 5);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (12, 1, 12, 'Skill', 503, 503, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (13, 1, 13, 'PlayCustom', 106, 106, 0);
INSERT INTO "daily_bonus" ("daily_bonus_id", "group_id", "day", "reward_type", "reward_id", "reward_id_female", "reward_amount") VALUES (14, 1, 14, 'Trader', 105, 105, 0);

-- mail: the present box's draws (UpdateMailAction): coins (amount = % of max coin), gems with and without a
-- video, and the two timed buffs; mail 3 is the ad gem mail AdsGemMail picks (GemDrop with watch_ads), which
-- must exist while ads are on.
CREATE TABLE "mail" (
  "mail_id" integer primary key autoincrement not null,
  "description" varchar,
  "mail_type" varchar,
  "watch_ads" integer,
  "amount" float,
  "duration" integer,
  "chance" float,
  "unique" integer
);
INSERT INTO "mail" ("mail_id", "description", "mail_type", "watch_ads", "amount", "duration", "chance", "unique") VALUES (1, 'A bag of coins', 'CoinDrop', 0, 5.0, 0, 0.4, 0);
INSERT INTO "mail" ("mail_id", "description", "mail_type", "watch_ads", "amount", "duration", "chance", "unique") VALUES (2, 'A few gems', 'GemDrop', 0, 2.0, 0, 0.3, 0);
INSERT INTO "mail" ("mail_id", "description", "mail_type", "watch_ads", "amount", "duration", "chance", "unique") VALUES (3, 'Gems for a video', 'GemDrop', 1, 10.0, 0, 0.0, 1);
INSERT INTO "mail" ("mail_id", "description", "mail_type", "watch_ads", "amount", "duration", "chance", "unique") VALUES (4, 'Major trade', 'MajorTrade', 0, 0.5, 60, 0.15, 0);
INSERT INTO "mail" ("mail_id", "description", "mail_type", "watch_ads", "amount", "duration", "chance", "unique") VALUES (5, 'Automated trading', 'AutomatedTrading', 0, 1.0, 30, 0.15, 0);

-- facebook_invite: invite milestones (FBInviteFriendElementView branches on the reward type): gems, the major
-- trade buff for a while, and a trader (reward_amount is the trader id); one for each count from 1 to 20, which
-- the invite panel and the settings' invite reset walk.
CREATE TABLE "facebook_invite" (
  "invite_amount" integer primary key not null,
  "reward_type" varchar,
  "reward_amount" bigint,
  "duration" integer
);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (1, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (2, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (3, 'MajorTrade', 1, 600);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (4, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (5, 'Trader', 108, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (6, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (7, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (8, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (9, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (10, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (11, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (12, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (13, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (14, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (15, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (16, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (17, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (18, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (19, 'Gem', 20, 0);
INSERT INTO "facebook_invite" ("invite_amount", "reward_type", "reward_amount", "duration") VALUES (20, 'Gem', 20, 0);

-- bubble_text: one generic line (trader_id 0) for each speech bubble the code asks for (GetBubbleText); the
-- police, debt collector and TraderAccused lines are read without a null check, the others are optional.
-- bubble_text_key is the translation key shown.
CREATE TABLE "bubble_text" (
  "bubble_text_id" integer primary key autoincrement not null,
  "bubble_text_key" varchar,
  "bubble_text_type" varchar,
  "bubble_character_type" varchar,
  "trader_id" integer,
  "text" varchar
);
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (1, 'BubbleTraderAccused', 'TraderAccused', 'Trader', 0, 'It was not me, officer!');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (2, 'BubbleTraderPoliceSuccess', 'TraderPoliceSuccess', 'Trader', 0, 'Phew, that was close.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (3, 'BubbleTraderPoliceFail', 'TraderPoliceFail', 'Trader', 0, 'Boss, get me out of here!');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (4, 'BubbleFrenzyEnd', 'FrenzyEnd', 'Trader', 0, 'What a rush!');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (5, 'BubbleDebtCollectorOffer', 'DebtCollectorOffer', 'DebtCollector', 0, 'I can get your money back, for a fee.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (6, 'BubbleDebtCollectorSuccess', 'DebtCollectorSuccess', 'DebtCollector', 0, 'Got it. Pleasure doing business.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (7, 'BubbleDebtCollectorFail', 'DebtCollectorFail', 'DebtCollector', 0, 'They got away. Sorry, boss.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (8, 'BubbleTapEventSuccess', 'TapEventSuccess', 'Investor', 0, 'Impressive! Here is my money.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (9, 'BubbleTapEventFail', 'TapEventFail', 'Investor', 0, 'Too slow. Maybe next time.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (10, 'BubbleTraderInvestmentBuyAccept', 'TraderInvestmentBuyAccept', 'Player', 0, 'Buy it!');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (11, 'BubbleTraderInvestmentBuyReject', 'TraderInvestmentBuyReject', 'Player', 0, 'Not this time.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (12, 'BubbleTraderInvestmentSellProfit', 'TraderInvestmentSellProfit', 'Player', 0, 'Ka-ching!');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (13, 'BubbleTraderInvestmentSellLoss', 'TraderInvestmentSellLoss', 'Player', 0, 'We will win it back.');
INSERT INTO "bubble_text" ("bubble_text_id", "bubble_text_key", "bubble_text_type", "bubble_character_type", "trader_id", "text") VALUES (14, 'BubbleTraderInvestmentSellRecover', 'TraderInvestmentSellRecover', 'Player', 0, 'Saved by the gems.');

-- npc_text: nothing reads it (GetNpcText uses the NpcText{type} translation keys), so no rows.
CREATE TABLE "npc_text" (
  "npc_text_id" integer primary key autoincrement not null,
  "trader_id" integer,
  "npc_text_type" varchar,
  "text" varchar
);

-- translation: the older translation table; nothing reads it (TranslationDao.GetAll has no caller), so no rows.
CREATE TABLE "translation" (
  "en" varchar primary key not null,
  "zhtw" varchar,
  "zhcn" varchar
);

-- translation_new: the text of every key the screens ask for (GetTranslatedNewMessage): the UI_ keys the code
-- names, and the keys built from the rows above (TraderName{id}, SkillName{id}, DecorationName{id},
-- StoreProduct{id}, News{id}, TaskDescription{id}, ...). English (eng) is the real text; the most shown words of
-- the HUD, settings and menus also have short cn/zh/jp/fr/ptbr/kr text, the rest repeat the English.
-- The police overlay's texts (NpcTextPoliceBribery*) are typed in two parts split at [BREAK] (PoliceOverlayView).
CREATE TABLE "translation_new" (
  "translation_id" integer primary key autoincrement not null,
  "key" varchar,
  "eng" varchar,
  "cn" varchar,
  "zh" varchar,
  "jp" varchar,
  "fr" varchar,
  "ptbr" varchar,
  "kr" varchar
);
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (1, 'DecorationDescriptionCoin', 'Earns [AMOUNT] coins every [DURATION].', 'Earns [AMOUNT] coins every [DURATION].', 'Earns [AMOUNT] coins every [DURATION].', 'Earns [AMOUNT] coins every [DURATION].', 'Earns [AMOUNT] coins every [DURATION].', 'Earns [AMOUNT] coins every [DURATION].', 'Earns [AMOUNT] coins every [DURATION].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (2, 'DecorationDescriptionGem', 'Earns [AMOUNT] gems every [DURATION].', 'Earns [AMOUNT] gems every [DURATION].', 'Earns [AMOUNT] gems every [DURATION].', 'Earns [AMOUNT] gems every [DURATION].', 'Earns [AMOUNT] gems every [DURATION].', 'Earns [AMOUNT] gems every [DURATION].', 'Earns [AMOUNT] gems every [DURATION].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (3, 'DecorationDescriptionLearning', 'Earns [AMOUNT] learning every [DURATION].', 'Earns [AMOUNT] learning every [DURATION].', 'Earns [AMOUNT] learning every [DURATION].', 'Earns [AMOUNT] learning every [DURATION].', 'Earns [AMOUNT] learning every [DURATION].', 'Earns [AMOUNT] learning every [DURATION].', 'Earns [AMOUNT] learning every [DURATION].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (4, 'DecorationDescriptionToken', 'Earns [AMOUNT] tokens every [DURATION].', 'Earns [AMOUNT] tokens every [DURATION].', 'Earns [AMOUNT] tokens every [DURATION].', 'Earns [AMOUNT] tokens every [DURATION].', 'Earns [AMOUNT] tokens every [DURATION].', 'Earns [AMOUNT] tokens every [DURATION].', 'Earns [AMOUNT] tokens every [DURATION].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (5, 'UI_Achievement_AndroidAchievement', 'Achievements', 'Achievements', 'Achievements', 'Achievements', 'Achievements', 'Achievements', 'Achievements');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (6, 'UI_Btn_LevelUp', 'Level Up', '升级', '升級', 'レベルアップ', 'Améliorer', 'Melhorar', '레벨업');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (7, 'UI_Btn_Locked', 'Locked', '未解锁', '未解鎖', 'ロック中', 'Verrouillé', 'Bloqueado', '잠김');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (8, 'UI_Btn_NormalClaim', 'Claim', '领取', '領取', '受け取る', 'Récupérer', 'Resgatar', '받기');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (9, 'UI_Btn_SmallBuy', 'Buy', '购买', '購買', '購入', 'Acheter', 'Comprar', '구매');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (10, 'UI_Btn_SmallSell', 'Sell', '卖出', '賣出', '売却', 'Vendre', 'Vender', '판매');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (11, 'UI_Buff_AutomatedTrading', 'Automated Trading: +{0} coins a second ({1}s left)', 'Automated Trading: +{0} coins a second ({1}s left)', 'Automated Trading: +{0} coins a second ({1}s left)', 'Automated Trading: +{0} coins a second ({1}s left)', 'Automated Trading: +{0} coins a second ({1}s left)', 'Automated Trading: +{0} coins a second ({1}s left)', 'Automated Trading: +{0} coins a second ({1}s left)');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (12, 'UI_Buff_CoinHold', 'Power of Holding: {0} left', 'Power of Holding: {0} left', 'Power of Holding: {0} left', 'Power of Holding: {0} left', 'Power of Holding: {0} left', 'Power of Holding: {0} left', 'Power of Holding: {0} left');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (13, 'UI_Buff_GemRecoverReduce', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])', 'Recovering costs [AMOUNT]% fewer gems ([DURATION])');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (14, 'UI_Buff_GrpPlayerInvestRefreshReduce', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])', 'Investment prices refresh [AMOUNT]% sooner ([DURATION])');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (15, 'UI_Buff_GrpTraderAccuracyIncrease', 'Traders +[AMOUNT]% accuracy ([DURATION])', 'Traders +[AMOUNT]% accuracy ([DURATION])', 'Traders +[AMOUNT]% accuracy ([DURATION])', 'Traders +[AMOUNT]% accuracy ([DURATION])', 'Traders +[AMOUNT]% accuracy ([DURATION])', 'Traders +[AMOUNT]% accuracy ([DURATION])', 'Traders +[AMOUNT]% accuracy ([DURATION])');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (16, 'UI_Buff_MajorTrade', 'Major Trade: +{0}% ({1}s left)', 'Major Trade: +{0}% ({1}s left)', 'Major Trade: +{0}% ({1}s left)', 'Major Trade: +{0}% ({1}s left)', 'Major Trade: +{0}% ({1}s left)', 'Major Trade: +{0}% ({1}s left)', 'Major Trade: +{0}% ({1}s left)');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (17, 'UI_Buff_MarginalTradersBorrowAdd', 'Marginal traders borrow [AMOUNT]% more ([DURATION])', 'Marginal traders borrow [AMOUNT]% more ([DURATION])', 'Marginal traders borrow [AMOUNT]% more ([DURATION])', 'Marginal traders borrow [AMOUNT]% more ([DURATION])', 'Marginal traders borrow [AMOUNT]% more ([DURATION])', 'Marginal traders borrow [AMOUNT]% more ([DURATION])', 'Marginal traders borrow [AMOUNT]% more ([DURATION])');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (18, 'UI_Buff_Overpowered', 'Overpowered: {0} left', 'Overpowered: {0} left', 'Overpowered: {0} left', 'Overpowered: {0} left', 'Overpowered: {0} left', 'Overpowered: {0} left', 'Overpowered: {0} left');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (19, 'UI_Common_Coin', 'Coins', '金币', '金幣', 'コイン', 'Pièces', 'Moedas', '코인');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (20, 'UI_Common_Gem', 'Gems', '钻石', '鑽石', 'ジェム', 'Gemmes', 'Gemas', '보석');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (21, 'UI_Common_Key', 'Keys', '钥匙', '鑰匙', 'カギ', 'Clés', 'Chaves', '열쇠');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (22, 'UI_Common_LV', 'LV', '等级', '等級', 'LV', 'NIV', 'NV', 'LV');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (23, 'UI_Common_Learning', 'Learning', '学识', '學識', '経験', 'Savoir', 'Conhecimento', '지식');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (24, 'UI_Common_Max', 'LV Max', '满级', '滿級', '最大', 'Max', 'Máx', '최대');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (25, 'UI_Common_Token', 'Tokens', '代币', '代幣', 'トークン', 'Jetons', 'Fichas', '토큰');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (26, 'UI_Common_Unlock', 'Unlock', '解锁', '解鎖', '解放', 'Débloquer', 'Desbloquear', '잠금 해제');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (27, 'UI_ConfirmDebt_RanOff', '[LENDER_NAME] ran off without paying!', '[LENDER_NAME] ran off without paying!', '[LENDER_NAME] ran off without paying!', '[LENDER_NAME] ran off without paying!', '[LENDER_NAME] ran off without paying!', '[LENDER_NAME] ran off without paying!', '[LENDER_NAME] ran off without paying!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (28, 'UI_DailyReward_Day', 'Day {0}', '第{0}天', '第{0}天', '{0}日目', 'Jour {0}', 'Dia {0}', '{0}일차');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (29, 'UI_DecorationSalesman_ArriveIn', 'The salesman arrives in', 'The salesman arrives in', 'The salesman arrives in', 'The salesman arrives in', 'The salesman arrives in', 'The salesman arrives in', 'The salesman arrives in');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (30, 'UI_DecorationSalesman_Arrived', 'The salesman is here!', 'The salesman is here!', 'The salesman is here!', 'The salesman is here!', 'The salesman is here!', 'The salesman is here!', 'The salesman is here!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (31, 'UI_Decoration_Background', 'Background', 'Background', 'Background', 'Background', 'Background', 'Background', 'Background');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (32, 'UI_Decoration_BossFailSpot', 'Boss Fail Spot', 'Boss Fail Spot', 'Boss Fail Spot', 'Boss Fail Spot', 'Boss Fail Spot', 'Boss Fail Spot', 'Boss Fail Spot');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (33, 'UI_Decoration_BossSpot', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (34, 'UI_Decoration_Chair', 'Chair', 'Chair', 'Chair', 'Chair', 'Chair', 'Chair', 'Chair');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (35, 'UI_Decoration_Computer', 'Computer', 'Computer', 'Computer', 'Computer', 'Computer', 'Computer', 'Computer');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (36, 'UI_Decoration_DecorationPiece', 'Decoration', 'Decoration', 'Decoration', 'Decoration', 'Decoration', 'Decoration', 'Decoration');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (37, 'UI_Decoration_Desk', 'Desk', 'Desk', 'Desk', 'Desk', 'Desk', 'Desk', 'Desk');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (38, 'UI_Decoration_Entertainment', 'Entertainment', 'Entertainment', 'Entertainment', 'Entertainment', 'Entertainment', 'Entertainment', 'Entertainment');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (39, 'UI_Decoration_FortuneSpot', 'Fortune Spot', 'Fortune Spot', 'Fortune Spot', 'Fortune Spot', 'Fortune Spot', 'Fortune Spot', 'Fortune Spot');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (40, 'UI_Decoration_FromSalesman', 'Only sold by the decoration salesman.', 'Only sold by the decoration salesman.', 'Only sold by the decoration salesman.', 'Only sold by the decoration salesman.', 'Only sold by the decoration salesman.', 'Only sold by the decoration salesman.', 'Only sold by the decoration salesman.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (41, 'UI_Decoration_LockedByEvent', 'Only found in events.', 'Only found in events.', 'Only found in events.', 'Only found in events.', 'Only found in events.', 'Only found in events.', 'Only found in events.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (42, 'UI_Decoration_Mat', 'Mat', 'Mat', 'Mat', 'Mat', 'Mat', 'Mat', 'Mat');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (43, 'UI_Decoration_OfficeCompanion', 'Office Companion', 'Office Companion', 'Office Companion', 'Office Companion', 'Office Companion', 'Office Companion', 'Office Companion');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (44, 'UI_Decoration_OfficePiece', 'Office Piece', 'Office Piece', 'Office Piece', 'Office Piece', 'Office Piece', 'Office Piece', 'Office Piece');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (45, 'UI_Decoration_Remove', 'Remove', '移除', '移除', '外す', 'Retirer', 'Remover', '제거');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (46, 'UI_Decoration_Switch', 'Switch', '更换', '更換', '変更', 'Changer', 'Trocar', '변경');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (47, 'UI_Decoration_Use', 'Use', '使用', '使用', '使う', 'Utiliser', 'Usar', '사용');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (48, 'UI_Decoration_WallPiece', 'Wall Piece', 'Wall Piece', 'Wall Piece', 'Wall Piece', 'Wall Piece', 'Wall Piece', 'Wall Piece');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (49, 'UI_EarnCurrency_Acquired', '{0} acquired!', '{0} acquired!', '{0} acquired!', '{0} acquired!', '{0} acquired!', '{0} acquired!', '{0} acquired!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (50, 'UI_EarnCurrency_Duplicate', 'Duplicate! You get {0} instead.', 'Duplicate! You get {0} instead.', 'Duplicate! You get {0} instead.', 'Duplicate! You get {0} instead.', 'Duplicate! You get {0} instead.', 'Duplicate! You get {0} instead.', 'Duplicate! You get {0} instead.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (51, 'UI_EarnCurrency_PurchaseSuccess', 'Purchase successful![NEW_LINE]You got {0}.', 'Purchase successful![NEW_LINE]You got {0}.', 'Purchase successful![NEW_LINE]You got {0}.', 'Purchase successful![NEW_LINE]You got {0}.', 'Purchase successful![NEW_LINE]You got {0}.', 'Purchase successful![NEW_LINE]You got {0}.', 'Purchase successful![NEW_LINE]You got {0}.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (52, 'UI_EarnCurrency_TraderEarn', 'Your traders earned {0}.', 'Your traders earned {0}.', 'Your traders earned {0}.', 'Your traders earned {0}.', 'Your traders earned {0}.', 'Your traders earned {0}.', 'Your traders earned {0}.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (53, 'UI_EarnCurrency_TraderGain', 'Already on your team![NEW_LINE]You get {0} instead.', 'Already on your team![NEW_LINE]You get {0} instead.', 'Already on your team![NEW_LINE]You get {0} instead.', 'Already on your team![NEW_LINE]You get {0} instead.', 'Already on your team![NEW_LINE]You get {0} instead.', 'Already on your team![NEW_LINE]You get {0} instead.', 'Already on your team![NEW_LINE]You get {0} instead.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (54, 'UI_EarnTrader_Got', 'New trader! Rank', 'New trader! Rank', 'New trader! Rank', 'New trader! Rank', 'New trader! Rank', 'New trader! Rank', 'New trader! Rank');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (55, 'UI_EaterEgg_KingArthur', 'Only answers to the name of a legendary king.', 'Only answers to the name of a legendary king.', 'Only answers to the name of a legendary king.', 'Only answers to the name of a legendary king.', 'Only answers to the name of a legendary king.', 'Only answers to the name of a legendary king.', 'Only answers to the name of a legendary king.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (56, 'UI_EventElement_StartIn', 'Starts in [DURATION]', 'Starts in [DURATION]', 'Starts in [DURATION]', 'Starts in [DURATION]', 'Starts in [DURATION]', 'Starts in [DURATION]', 'Starts in [DURATION]');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (57, 'UI_EventStore_Collected', 'Collected', 'Collected', 'Collected', 'Collected', 'Collected', 'Collected', 'Collected');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (58, 'UI_EventStore_CollectionReward', 'Collection reward', 'Collection reward', 'Collection reward', 'Collection reward', 'Collection reward', 'Collection reward', 'Collection reward');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (59, 'UI_EventStore_ExpireIn', 'Ends in', 'Ends in', 'Ends in', 'Ends in', 'Ends in', 'Ends in', 'Ends in');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (60, 'UI_EventStore_NoEvent', 'No event is running right now.', 'No event is running right now.', 'No event is running right now.', 'No event is running right now.', 'No event is running right now.', 'No event is running right now.', 'No event is running right now.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (61, 'UI_EventStore_StartIn', 'Starts in', 'Starts in', 'Starts in', 'Starts in', 'Starts in', 'Starts in', 'Starts in');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (62, 'UI_EventStore_Theme', 'Collection', 'Collection', 'Collection', 'Collection', 'Collection', 'Collection', 'Collection');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (63, 'UI_Event_Unlock', 'The {0} event is open!', 'The {0} event is open!', 'The {0} event is open!', 'The {0} event is open!', 'The {0} event is open!', 'The {0} event is open!', 'The {0} event is open!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (64, 'UI_FB_CurrentSaveText', 'Current save', 'Current save', 'Current save', 'Current save', 'Current save', 'Current save', 'Current save');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (65, 'UI_FB_DateText', 'Saved on', 'Saved on', 'Saved on', 'Saved on', 'Saved on', 'Saved on', 'Saved on');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (66, 'UI_FB_DownloadText', 'Download', 'Download', 'Download', 'Download', 'Download', 'Download', 'Download');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (67, 'UI_FB_GetFreeFBGemText', 'Log in[SPACE]for free gems', 'Log in[SPACE]for free gems', 'Log in[SPACE]for free gems', 'Log in[SPACE]for free gems', 'Log in[SPACE]for free gems', 'Log in[SPACE]for free gems', 'Log in[SPACE]for free gems');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (68, 'UI_FB_InviteRewardMessageText', 'Invite friends to earn rewards.', 'Invite friends to earn rewards.', 'Invite friends to earn rewards.', 'Invite friends to earn rewards.', 'Invite friends to earn rewards.', 'Invite friends to earn rewards.', 'Invite friends to earn rewards.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (69, 'UI_FB_NoThanks', 'No thanks', 'No thanks', 'No thanks', 'No thanks', 'No thanks', 'No thanks', 'No thanks');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (70, 'UI_FB_SaveVersionNotMatchText', 'This save comes from another version of the game. Download the latest version?', 'This save comes from another version of the game. Download the latest version?', 'This save comes from another version of the game. Download the latest version?', 'This save comes from another version of the game. Download the latest version?', 'This save comes from another version of the game. Download the latest version?', 'This save comes from another version of the game. Download the latest version?', 'This save comes from another version of the game. Download the latest version?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (71, 'UI_FB_TraderCount', 'Traders', 'Traders', 'Traders', 'Traders', 'Traders', 'Traders', 'Traders');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (72, 'UI_IndexChart_Bonus', 'Bonus', 'Bonus', 'Bonus', 'Bonus', 'Bonus', 'Bonus', 'Bonus');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (73, 'UI_IndexChart_CurrentIndex', 'Current index', 'Current index', 'Current index', 'Current index', 'Current index', 'Current index', 'Current index');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (74, 'UI_IndexChart_HighBonus', 'High bonus', 'High bonus', 'High bonus', 'High bonus', 'High bonus', 'High bonus', 'High bonus');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (75, 'UI_IndexChart_InvestedHigh', 'Invested high', 'Invested high', 'Invested high', 'Invested high', 'Invested high', 'Invested high', 'Invested high');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (76, 'UI_IndexChart_InvestedLow', 'Invested low', 'Invested low', 'Invested low', 'Invested low', 'Invested low', 'Invested low', 'Invested low');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (77, 'UI_IndexChart_LowBonus', 'Low bonus', 'Low bonus', 'Low bonus', 'Low bonus', 'Low bonus', 'Low bonus', 'Low bonus');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (78, 'UI_IndexChart_Now', 'Now', 'Now', 'Now', 'Now', 'Now', 'Now', 'Now');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (79, 'UI_IndexChart_Profit', 'Profit', 'Profit', 'Profit', 'Profit', 'Profit', 'Profit', 'Profit');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (80, 'UI_IndexChart_TargetHigher', 'Target: higher', 'Target: higher', 'Target: higher', 'Target: higher', 'Target: higher', 'Target: higher', 'Target: higher');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (81, 'UI_IndexChart_TargetLower', 'Target: lower', 'Target: lower', 'Target: lower', 'Target: lower', 'Target: lower', 'Target: lower', 'Target: lower');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (82, 'UI_IndexChart_Wins', 'wins', 'wins', 'wins', 'wins', 'wins', 'wins', 'wins');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (83, 'UI_IndexChart_YouLost', 'You lost', 'You lost', 'You lost', 'You lost', 'You lost', 'You lost', 'You lost');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (84, 'UI_Lend_Borrow', 'Borrow', 'Borrow', 'Borrow', 'Borrow', 'Borrow', 'Borrow', 'Borrow');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (85, 'UI_Lend_Collectable', 'Collectable', 'Collectable', 'Collectable', 'Collectable', 'Collectable', 'Collectable', 'Collectable');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (86, 'UI_Lend_Collected', 'Collected', 'Collected', 'Collected', 'Collected', 'Collected', 'Collected', 'Collected');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (87, 'UI_Lend_DebtFail', 'The debt is lost', 'The debt is lost', 'The debt is lost', 'The debt is lost', 'The debt is lost', 'The debt is lost', 'The debt is lost');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (88, 'UI_Lend_DebtReturn', '[LENDER_NAME] paid the collector', '[LENDER_NAME] paid the collector', '[LENDER_NAME] paid the collector', '[LENDER_NAME] paid the collector', '[LENDER_NAME] paid the collector', '[LENDER_NAME] paid the collector', '[LENDER_NAME] paid the collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (89, 'UI_Lend_DebtSuccess', 'Debt recovered!', 'Debt recovered!', 'Debt recovered!', 'Debt recovered!', 'Debt recovered!', 'Debt recovered!', 'Debt recovered!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (90, 'UI_Lend_DirectFail', 'You lost [AMOUNT]', 'You lost [AMOUNT]', 'You lost [AMOUNT]', 'You lost [AMOUNT]', 'You lost [AMOUNT]', 'You lost [AMOUNT]', 'You lost [AMOUNT]');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (91, 'UI_Lend_DirectReturn', '[LENDER_NAME] paid you back', '[LENDER_NAME] paid you back', '[LENDER_NAME] paid you back', '[LENDER_NAME] paid you back', '[LENDER_NAME] paid you back', '[LENDER_NAME] paid you back', '[LENDER_NAME] paid you back');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (92, 'UI_Lend_DirectSuccess', 'You earned [AMOUNT]!', 'You earned [AMOUNT]!', 'You earned [AMOUNT]!', 'You earned [AMOUNT]!', 'You earned [AMOUNT]!', 'You earned [AMOUNT]!', 'You earned [AMOUNT]!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (93, 'UI_Lend_Fail', '[LENDER_NAME] could not pay you back', '[LENDER_NAME] could not pay you back', '[LENDER_NAME] could not pay you back', '[LENDER_NAME] could not pay you back', '[LENDER_NAME] could not pay you back', '[LENDER_NAME] could not pay you back', '[LENDER_NAME] could not pay you back');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (94, 'UI_Lend_Lent', 'loans repaid', 'loans repaid', 'loans repaid', 'loans repaid', 'loans repaid', 'loans repaid', 'loans repaid');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (95, 'UI_Lend_NewClient', 'Next client in [SECOND]', 'Next client in [SECOND]', 'Next client in [SECOND]', 'Next client in [SECOND]', 'Next client in [SECOND]', 'Next client in [SECOND]', 'Next client in [SECOND]');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (96, 'UI_Lend_NextPaym', 'Next payment', 'Next payment', 'Next payment', 'Next payment', 'Next payment', 'Next payment', 'Next payment');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (97, 'UI_Lend_Period', 'Period', 'Period', 'Period', 'Period', 'Period', 'Period', 'Period');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (98, 'UI_Loading_Loading', 'Loading...', '载入中...', '載入中...', 'ロード中...', 'Chargement...', 'Carregando...', '로드 중...');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (99, 'UI_MailReward_ForSecond', 'for {0} seconds', 'for {0} seconds', 'for {0} seconds', 'for {0} seconds', 'for {0} seconds', 'for {0} seconds', 'for {0} seconds');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (100, 'UI_PlayerCustom_Achievement', 'Unlocked by the achievement {0}', 'Unlocked by the achievement {0}', 'Unlocked by the achievement {0}', 'Unlocked by the achievement {0}', 'Unlocked by the achievement {0}', 'Unlocked by the achievement {0}', 'Unlocked by the achievement {0}');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (101, 'UI_PlayerCustom_LockedByDailyBonus', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (102, 'UI_PlayerCustom_LockedByEvent', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (103, 'UI_PlayerCustom_MaxCoin', 'Unlocks at {0} max coins', 'Unlocks at {0} max coins', 'Unlocks at {0} max coins', 'Unlocks at {0} max coins', 'Unlocks at {0} max coins', 'Unlocks at {0} max coins', 'Unlocks at {0} max coins');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (104, 'UI_PlayerInvestment_Artifact', 'Artifacts', '古董', '古董', '骨董品', 'Objets d''art', 'Artefatos', '골동품');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (105, 'UI_PlayerInvestment_Bond', 'Bonds', '债券', '債券', '債券', 'Obligations', 'Títulos', '채권');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (106, 'UI_PlayerInvestment_BuyMax', 'Buy Max', 'Buy Max', 'Buy Max', 'Buy Max', 'Buy Max', 'Buy Max', 'Buy Max');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (107, 'UI_PlayerInvestment_Expired', 'expired', 'expired', 'expired', 'expired', 'expired', 'expired', 'expired');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (108, 'UI_PlayerInvestment_LatestNews', 'Latest news', 'Latest news', 'Latest news', 'Latest news', 'Latest news', 'Latest news', 'Latest news');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (109, 'UI_PlayerInvestment_LevelUpToMax', 'Level up to hold more', 'Level up to hold more', 'Level up to hold more', 'Level up to hold more', 'Level up to hold more', 'Level up to hold more', 'Level up to hold more');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (110, 'UI_PlayerInvestment_MaxLotCount', 'Max lots', 'Max lots', 'Max lots', 'Max lots', 'Max lots', 'Max lots', 'Max lots');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (111, 'UI_PlayerInvestment_MaxStockShares', '{0}max shares', '{0}max shares', '{0}max shares', '{0}max shares', '{0}max shares', '{0}max shares', '{0}max shares');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (112, 'UI_PlayerInvestment_RefreshEvery', 'Refreshes every', 'Refreshes every', 'Refreshes every', 'Refreshes every', 'Refreshes every', 'Refreshes every', 'Refreshes every');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (113, 'UI_PlayerInvestment_SellAll', 'Sell All', 'Sell All', 'Sell All', 'Sell All', 'Sell All', 'Sell All', 'Sell All');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (114, 'UI_PlayerInvestment_Shares', 'shares', 'shares', 'shares', 'shares', 'shares', 'shares', 'shares');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (115, 'UI_PlayerInvestment_Stock', 'Stocks', '股票', '股票', '株式', 'Actions', 'Ações', '주식');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (116, 'UI_PlayerSkill_CEOText', 'CEO', 'CEO', 'CEO', 'CEO', 'CEO', 'CEO', 'CEO');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (117, 'UI_Player_WakeUp', 'Wake up, team!', 'Wake up, team!', 'Wake up, team!', 'Wake up, team!', 'Wake up, team!', 'Wake up, team!', 'Wake up, team!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (118, 'UI_Police_BribePolice', 'Bribe', 'Bribe', 'Bribe', 'Bribe', 'Bribe', 'Bribe', 'Bribe');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (119, 'UI_Police_Caught', '{0} has been caught!', '{0} has been caught!', '{0} has been caught!', '{0} has been caught!', '{0} has been caught!', '{0} has been caught!', '{0} has been caught!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (120, 'UI_Police_Investment', 'a trade', 'a trade', 'a trade', 'a trade', 'a trade', 'a trade', 'a trade');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (121, 'UI_Police_Proven', '{0} has been proven innocent!', '{0} has been proven innocent!', '{0} has been proven innocent!', '{0} has been proven innocent!', '{0} has been proven innocent!', '{0} has been proven innocent!', '{0} has been proven innocent!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (122, 'UI_Purchase_Fail', 'The purchase failed.[NEW_LINE]Please try again later.', 'The purchase failed.[NEW_LINE]Please try again later.', 'The purchase failed.[NEW_LINE]Please try again later.', 'The purchase failed.[NEW_LINE]Please try again later.', 'The purchase failed.[NEW_LINE]Please try again later.', 'The purchase failed.[NEW_LINE]Please try again later.', 'The purchase failed.[NEW_LINE]Please try again later.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (123, 'UI_Quest_AnyTrader', 'any trader', 'any trader', 'any trader', 'any trader', 'any trader', 'any trader', 'any trader');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (124, 'UI_Quest_NextQuestIn', 'Next quest in ', 'Next quest in ', 'Next quest in ', 'Next quest in ', 'Next quest in ', 'Next quest in ', 'Next quest in ');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (125, 'UI_Quest_NoQuest', 'No quest right now.', '暂无任务。', '暫無任務。', '今はクエストがありません。', 'Aucune quête pour le moment.', 'Nenhuma missão agora.', '지금은 퀘스트가 없습니다.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (126, 'UI_Setting_LastUpload', 'Last upload:', 'Last upload:', 'Last upload:', 'Last upload:', 'Last upload:', 'Last upload:', 'Last upload:');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (127, 'UI_Setting_Music', 'Music', '音乐', '音樂', '音楽', 'Musique', 'Música', '음악');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (128, 'UI_Setting_Notification', 'Notifications', '通知', '通知', '通知', 'Notifications', 'Notificações', '알림');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (129, 'UI_Setting_Reset', 'Reset', '重置', '重置', 'リセット', 'Réinitialiser', 'Redefinir', '초기화');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (130, 'UI_Setting_ResetGame', 'Reset Game', '重置游戏', '重置遊戲', 'ゲームをリセット', 'Réinitialiser le jeu', 'Reiniciar o jogo', '게임 초기화');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (131, 'UI_Setting_SignLeaderboard', 'Sign in to see the leaderboard.', 'Sign in to see the leaderboard.', 'Sign in to see the leaderboard.', 'Sign in to see the leaderboard.', 'Sign in to see the leaderboard.', 'Sign in to see the leaderboard.', 'Sign in to see the leaderboard.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (132, 'UI_Setting_Sound', 'Sound', '音效', '音效', '効果音', 'Son', 'Som', '효과음');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (133, 'UI_Setting_UploadCloud', 'Back up your progress to the cloud.', 'Back up your progress to the cloud.', 'Back up your progress to the cloud.', 'Back up your progress to the cloud.', 'Back up your progress to the cloud.', 'Back up your progress to the cloud.', 'Back up your progress to the cloud.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (134, 'UI_Setting_high', 'High', '高', '高', '高', 'Élevé', 'Alto', '높음');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (135, 'UI_Setting_low', 'Low', '低', '低', '低', 'Faible', 'Baixo', '낮음');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (136, 'UI_Setting_medium', 'Medium', '中', '中', '中', 'Moyen', 'Médio', '중간');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (137, 'UI_Setting_off', 'Off', '关', '關', 'オフ', 'Désactivé', 'Desligado', '끄기');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (138, 'UI_Setting_on', 'On', '开', '開', 'オン', 'Activé', 'Ligado', '켜기');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (139, 'UI_SkillReward_ForHours', 'for {0} hours', 'for {0} hours', 'for {0} hours', 'for {0} hours', 'for {0} hours', 'for {0} hours', 'for {0} hours');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (140, 'UI_Skill_EarnPerTap', '{0} per tap', '每次点击 {0}', '每次點擊 {0}', 'タップごと {0}', '{0} par tap', '{0} por toque', '탭당 {0}');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (141, 'UI_Skill_NeedCeoLevel', 'Needs CEO level', 'Needs CEO level', 'Needs CEO level', 'Needs CEO level', 'Needs CEO level', 'Needs CEO level', 'Needs CEO level');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (142, 'UI_Skill_ReachMax', 'Max level reached', 'Max level reached', 'Max level reached', 'Max level reached', 'Max level reached', 'Max level reached', 'Max level reached');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (143, 'UI_Skill_Skill', 'Skill', 'Skill', 'Skill', 'Skill', 'Skill', 'Skill', 'Skill');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (144, 'UI_StoreBundle_Off', '{0}% OFF', '{0}% OFF', '{0}% OFF', '{0}% OFF', '{0}% OFF', '{0}% OFF', '{0}% OFF');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (145, 'UI_StoreBundle_Remaining', 'Ends in {0}', 'Ends in {0}', 'Ends in {0}', 'Ends in {0}', 'Ends in {0}', 'Ends in {0}', 'Ends in {0}');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (146, 'UI_StoreBundle_USD', 'USD', 'USD', 'USD', 'USD', 'USD', 'USD', 'USD');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (147, 'UI_StoreBundle_Value', 'Worth {0}', 'Worth {0}', 'Worth {0}', 'Worth {0}', 'Worth {0}', 'Worth {0}', 'Worth {0}');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (148, 'UI_TapEvent_Earn', 'Earn', 'Earn', 'Earn', 'Earn', 'Earn', 'Earn', 'Earn');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (149, 'UI_TapProgress_Tap', 'taps', '次点击', '次點擊', 'タップ', 'taps', 'toques', '탭');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (150, 'UI_Tapjoy_GetCurrencyFail', 'Could not get your free gems. Please try again.', 'Could not get your free gems. Please try again.', 'Could not get your free gems. Please try again.', 'Could not get your free gems. Please try again.', 'Could not get your free gems. Please try again.', 'Could not get your free gems. Please try again.', 'Could not get your free gems. Please try again.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (151, 'UI_Tapjoy_LoadWallFail', 'Could not load the offers. Please try again.', 'Could not load the offers. Please try again.', 'Could not load the offers. Please try again.', 'Could not load the offers. Please try again.', 'Could not load the offers. Please try again.', 'Could not load the offers. Please try again.', 'Could not load the offers. Please try again.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (152, 'UI_Tapjoy_SpendCurrencyFail', 'Could not collect your free gems. Please try again.', 'Could not collect your free gems. Please try again.', 'Could not collect your free gems. Please try again.', 'Could not collect your free gems. Please try again.', 'Could not collect your free gems. Please try again.', 'Could not collect your free gems. Please try again.', 'Could not collect your free gems. Please try again.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (153, 'UI_Time_min', 'min', '分', '分', '分', 'min', 'min', '분');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (154, 'UI_TraderInvestment_Lost', 'Lost', 'Lost', 'Lost', 'Lost', 'Lost', 'Lost', 'Lost');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (155, 'UI_TraderInvestment_Profit', 'Profit', 'Profit', 'Profit', 'Profit', 'Profit', 'Profit', 'Profit');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (156, 'UI_Trader_DailyReward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward', 'A daily bonus reward');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (157, 'UI_Trader_Disable', 'Resting', 'Resting', 'Resting', 'Resting', 'Resting', 'Resting', 'Resting');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (158, 'UI_Trader_EventOnly', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events', 'Only found in events');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (159, 'UI_Trader_Free', 'Free', '免费', '免費', '無料', 'Gratuit', 'Grátis', '무료');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (160, 'UI_Trader_HiredIn', 'Hired in [LOCATION]', 'Hired in [LOCATION]', 'Hired in [LOCATION]', 'Hired in [LOCATION]', 'Hired in [LOCATION]', 'Hired in [LOCATION]', 'Hired in [LOCATION]');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (161, 'UI_Trader_NotADesk', 'No desk', 'No desk', 'No desk', 'No desk', 'No desk', 'No desk', 'No desk');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (162, 'UI_Trader_WorkingIn', 'Working in [LOCATION]', 'Working in [LOCATION]', 'Working in [LOCATION]', 'Working in [LOCATION]', 'Working in [LOCATION]', 'Working in [LOCATION]', 'Working in [LOCATION]');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (163, 'UI_WorldInfo_NotEnoughKey', 'You need a key to unlock this city.', 'You need a key to unlock this city.', 'You need a key to unlock this city.', 'You need a key to unlock this city.', 'You need a key to unlock this city.', 'You need a key to unlock this city.', 'You need a key to unlock this city.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (164, 'UI_WorldInfo_ReachAsset', 'Reach [AMOUNT] coins to earn a key', 'Reach [AMOUNT] coins to earn a key', 'Reach [AMOUNT] coins to earn a key', 'Reach [AMOUNT] coins to earn a key', 'Reach [AMOUNT] coins to earn a key', 'Reach [AMOUNT] coins to earn a key', 'Reach [AMOUNT] coins to earn a key');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (165, '{0} has been released from jail', '{0} has been released from jail', '{0} has been released from jail', '{0} has been released from jail', '{0} has been released from jail', '{0} has been released from jail', '{0} has been released from jail', '{0} has been released from jail');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (166, 'WorldMapName1', 'United States', '美利坚', '美利堅', 'アメリカ', 'États-Unis', 'Estados Unidos', '미국');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (167, 'WorldMapName3', 'Spooky Hollow', '咒怨城市', '幽靈谷', 'スプーキー谷', 'Spooky Hollow', 'Spooky Hollow', '스푸키 할로우');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (168, 'WorldMapName5', 'England', '绅士国', '英格蘭', 'イギリス', 'Angleterre', 'Inglaterra', '영국');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (169, 'WorldInfoInvestorDialog1', 'Welcome to Wall Street! Tap fast when an investor shows up.', 'Welcome to Wall Street! Tap fast when an investor shows up.', 'Welcome to Wall Street! Tap fast when an investor shows up.', 'Welcome to Wall Street! Tap fast when an investor shows up.', 'Welcome to Wall Street! Tap fast when an investor shows up.', 'Welcome to Wall Street! Tap fast when an investor shows up.', 'Welcome to Wall Street! Tap fast when an investor shows up.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (170, 'WorldInfoInvestorDialog3', 'The index never sleeps in Spooky Hollow. Will it go up or down?', 'The index never sleeps in Spooky Hollow. Will it go up or down?', 'The index never sleeps in Spooky Hollow. Will it go up or down?', 'The index never sleeps in Spooky Hollow. Will it go up or down?', 'The index never sleeps in Spooky Hollow. Will it go up or down?', 'The index never sleeps in Spooky Hollow. Will it go up or down?', 'The index never sleeps in Spooky Hollow. Will it go up or down?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (171, 'WorldInfoInvestorDialog5', 'In London money is lent, not spent. Choose your borrowers well.', 'In London money is lent, not spent. Choose your borrowers well.', 'In London money is lent, not spent. Choose your borrowers well.', 'In London money is lent, not spent. Choose your borrowers well.', 'In London money is lent, not spent. Choose your borrowers well.', 'In London money is lent, not spent. Choose your borrowers well.', 'In London money is lent, not spent. Choose your borrowers well.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (172, 'WorldInfoFeatureTitle1', 'Stocks, bonds and artifacts', 'Stocks, bonds and artifacts', 'Stocks, bonds and artifacts', 'Stocks, bonds and artifacts', 'Stocks, bonds and artifacts', 'Stocks, bonds and artifacts', 'Stocks, bonds and artifacts');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (173, 'WorldInfoFeatureTitle3', 'Index trading', 'Index trading', 'Index trading', 'Index trading', 'Index trading', 'Index trading', 'Index trading');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (174, 'WorldInfoFeatureTitle5', 'Lending', 'Lending', 'Lending', 'Lending', 'Lending', 'Lending', 'Lending');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (175, 'WorldInfoFeatureDescription1', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.', 'Hire traders, invest in stocks, bonds and artifacts, and grow your first fortune.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (176, 'WorldInfoFeatureDescription3', 'Bet on the index going high or low and collect the bonus when you are right.', 'Bet on the index going high or low and collect the bonus when you are right.', 'Bet on the index going high or low and collect the bonus when you are right.', 'Bet on the index going high or low and collect the bonus when you are right.', 'Bet on the index going high or low and collect the bonus when you are right.', 'Bet on the index going high or low and collect the bonus when you are right.', 'Bet on the index going high or low and collect the bonus when you are right.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (177, 'WorldInfoFeatureDescription5', 'Lend coins to borrowers, collect the interest and chase the ones who run off.', 'Lend coins to borrowers, collect the interest and chase the ones who run off.', 'Lend coins to borrowers, collect the interest and chase the ones who run off.', 'Lend coins to borrowers, collect the interest and chase the ones who run off.', 'Lend coins to borrowers, collect the interest and chase the ones who run off.', 'Lend coins to borrowers, collect the interest and chase the ones who run off.', 'Lend coins to borrowers, collect the interest and chase the ones who run off.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (178, 'TraderName101', 'Rookie Rick', 'Rookie Rick', 'Rookie Rick', 'Rookie Rick', 'Rookie Rick', 'Rookie Rick', 'Rookie Rick');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (179, 'TraderDescription101', 'Fresh out of business school and eager to trade.', 'Fresh out of business school and eager to trade.', 'Fresh out of business school and eager to trade.', 'Fresh out of business school and eager to trade.', 'Fresh out of business school and eager to trade.', 'Fresh out of business school and eager to trade.', 'Fresh out of business school and eager to trade.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (180, 'RecommendDialogue101', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (181, 'TraderBuy101', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (182, 'TraderSellProfit101', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (183, 'TraderSellLoss101', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (184, 'TraderName102', 'Penny Pincher', 'Penny Pincher', 'Penny Pincher', 'Penny Pincher', 'Penny Pincher', 'Penny Pincher', 'Penny Pincher');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (185, 'TraderDescription102', 'Never pays a cent more than a stock is worth.', 'Never pays a cent more than a stock is worth.', 'Never pays a cent more than a stock is worth.', 'Never pays a cent more than a stock is worth.', 'Never pays a cent more than a stock is worth.', 'Never pays a cent more than a stock is worth.', 'Never pays a cent more than a stock is worth.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (186, 'RecommendDialogue102', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (187, 'TraderBuy102', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (188, 'TraderSellProfit102', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (189, 'TraderSellLoss102', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (190, 'TraderName103', 'Bond Barbara', 'Bond Barbara', 'Bond Barbara', 'Bond Barbara', 'Bond Barbara', 'Bond Barbara', 'Bond Barbara');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (191, 'TraderDescription103', 'Safe, steady and fond of government bonds.', 'Safe, steady and fond of government bonds.', 'Safe, steady and fond of government bonds.', 'Safe, steady and fond of government bonds.', 'Safe, steady and fond of government bonds.', 'Safe, steady and fond of government bonds.', 'Safe, steady and fond of government bonds.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (192, 'RecommendDialogue103', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (193, 'TraderBuy103', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (194, 'TraderSellProfit103', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (195, 'TraderSellLoss103', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (196, 'TraderName104', 'Marginal Mike', 'Marginal Mike', 'Marginal Mike', 'Marginal Mike', 'Marginal Mike', 'Marginal Mike', 'Marginal Mike');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (197, 'TraderDescription104', 'Borrows to trade bigger than his wallet.', 'Borrows to trade bigger than his wallet.', 'Borrows to trade bigger than his wallet.', 'Borrows to trade bigger than his wallet.', 'Borrows to trade bigger than his wallet.', 'Borrows to trade bigger than his wallet.', 'Borrows to trade bigger than his wallet.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (198, 'RecommendDialogue104', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (199, 'TraderBuy104', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (200, 'TraderSellProfit104', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (201, 'TraderSellLoss104', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (202, 'TraderName105', 'Diamond Dana', 'Diamond Dana', 'Diamond Dana', 'Diamond Dana', 'Diamond Dana', 'Diamond Dana', 'Diamond Dana');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (203, 'TraderDescription105', 'Her hands have never sold at a loss.', 'Her hands have never sold at a loss.', 'Her hands have never sold at a loss.', 'Her hands have never sold at a loss.', 'Her hands have never sold at a loss.', 'Her hands have never sold at a loss.', 'Her hands have never sold at a loss.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (204, 'RecommendDialogue105', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (205, 'TraderBuy105', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (206, 'TraderSellProfit105', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (207, 'TraderSellLoss105', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (208, 'TraderName106', 'Oracle Olga', 'Oracle Olga', 'Oracle Olga', 'Oracle Olga', 'Oracle Olga', 'Oracle Olga', 'Oracle Olga');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (209, 'TraderDescription106', 'Reads the index like a crystal ball.', 'Reads the index like a crystal ball.', 'Reads the index like a crystal ball.', 'Reads the index like a crystal ball.', 'Reads the index like a crystal ball.', 'Reads the index like a crystal ball.', 'Reads the index like a crystal ball.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (210, 'RecommendDialogue106', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (211, 'TraderBuy106', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (212, 'TraderSellProfit106', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (213, 'TraderSellLoss106', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (214, 'TraderName108', 'Golden Gus', 'Golden Gus', 'Golden Gus', 'Golden Gus', 'Golden Gus', 'Golden Gus', 'Golden Gus');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (215, 'TraderDescription108', 'Keeps earning while you are away.', 'Keeps earning while you are away.', 'Keeps earning while you are away.', 'Keeps earning while you are away.', 'Keeps earning while you are away.', 'Keeps earning while you are away.', 'Keeps earning while you are away.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (216, 'RecommendDialogue108', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (217, 'TraderBuy108', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (218, 'TraderSellProfit108', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (219, 'TraderSellLoss108', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (220, 'TraderName109', 'Presidential Pete', 'Presidential Pete', 'Presidential Pete', 'Presidential Pete', 'Presidential Pete', 'Presidential Pete', 'Presidential Pete');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (221, 'TraderDescription109', 'Only found in the Presidential event.', 'Only found in the Presidential event.', 'Only found in the Presidential event.', 'Only found in the Presidential event.', 'Only found in the Presidential event.', 'Only found in the Presidential event.', 'Only found in the Presidential event.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (222, 'RecommendDialogue109', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (223, 'TraderBuy109', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (224, 'TraderSellProfit109', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (225, 'TraderSellLoss109', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (226, 'TraderName107', 'King Arthur', 'King Arthur', 'King Arthur', 'King Arthur', 'King Arthur', 'King Arthur', 'King Arthur');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (227, 'TraderDescription107', 'Answers only to his true name.', 'Answers only to his true name.', 'Answers only to his true name.', 'Answers only to his true name.', 'Answers only to his true name.', 'Answers only to his true name.', 'Answers only to his true name.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (228, 'RecommendDialogue107', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!', 'Boss, I can make you rich. Hire me for a few gems!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (229, 'TraderBuy107', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?', 'I have a good feeling about this one. Shall we buy?');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (230, 'TraderSellProfit107', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.', 'Told you! Time to cash in the profit.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (231, 'TraderSellLoss107', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.', 'The market turned against us. Better sell before it gets worse.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (232, 'TraderSkillName104', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (233, 'TraderSkillName106', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (234, 'TraderSkillName108', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (235, 'TraderInvestmentName1', 'Blue Chip Stock', 'Blue Chip Stock', 'Blue Chip Stock', 'Blue Chip Stock', 'Blue Chip Stock', 'Blue Chip Stock', 'Blue Chip Stock');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (236, 'TraderInvestmentName2', 'Treasury Bond', 'Treasury Bond', 'Treasury Bond', 'Treasury Bond', 'Treasury Bond', 'Treasury Bond', 'Treasury Bond');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (237, 'TraderInvestmentName3', 'Golden Idol', 'Golden Idol', 'Golden Idol', 'Golden Idol', 'Golden Idol', 'Golden Idol', 'Golden Idol');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (238, 'TraderInvestmentName4', 'Spooky Shares', 'Spooky Shares', 'Spooky Shares', 'Spooky Shares', 'Spooky Shares', 'Spooky Shares', 'Spooky Shares');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (239, 'SkillName101', 'CEO', 'CEO', 'CEO', 'CEO', 'CEO', 'CEO', 'CEO');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (240, 'SkillDescription101', 'Earn [AMOUNT] coins per tap.', 'Earn [AMOUNT] coins per tap.', 'Earn [AMOUNT] coins per tap.', 'Earn [AMOUNT] coins per tap.', 'Earn [AMOUNT] coins per tap.', 'Earn [AMOUNT] coins per tap.', 'Earn [AMOUNT] coins per tap.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (241, 'SkillName102', 'Stock Trading License', 'Stock Trading License', 'Stock Trading License', 'Stock Trading License', 'Stock Trading License', 'Stock Trading License', 'Stock Trading License');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (242, 'SkillDescription102', 'Hold [AMOUNT]% more lots of each stock.', 'Hold [AMOUNT]% more lots of each stock.', 'Hold [AMOUNT]% more lots of each stock.', 'Hold [AMOUNT]% more lots of each stock.', 'Hold [AMOUNT]% more lots of each stock.', 'Hold [AMOUNT]% more lots of each stock.', 'Hold [AMOUNT]% more lots of each stock.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (243, 'SkillName103', 'Artifact Trading License', 'Artifact Trading License', 'Artifact Trading License', 'Artifact Trading License', 'Artifact Trading License', 'Artifact Trading License', 'Artifact Trading License');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (244, 'SkillDescription103', 'Hold [AMOUNT]% more lots of each artifact.', 'Hold [AMOUNT]% more lots of each artifact.', 'Hold [AMOUNT]% more lots of each artifact.', 'Hold [AMOUNT]% more lots of each artifact.', 'Hold [AMOUNT]% more lots of each artifact.', 'Hold [AMOUNT]% more lots of each artifact.', 'Hold [AMOUNT]% more lots of each artifact.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (245, 'SkillName104', 'Bond Trading License', 'Bond Trading License', 'Bond Trading License', 'Bond Trading License', 'Bond Trading License', 'Bond Trading License', 'Bond Trading License');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (246, 'SkillDescription104', 'Hold [AMOUNT]% more lots of each bond.', 'Hold [AMOUNT]% more lots of each bond.', 'Hold [AMOUNT]% more lots of each bond.', 'Hold [AMOUNT]% more lots of each bond.', 'Hold [AMOUNT]% more lots of each bond.', 'Hold [AMOUNT]% more lots of each bond.', 'Hold [AMOUNT]% more lots of each bond.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (247, 'SkillName105', 'Ka-ching Moment', 'Ka-ching Moment', 'Ka-ching Moment', 'Ka-ching Moment', 'Ka-ching Moment', 'Ka-ching Moment', 'Ka-ching Moment');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (248, 'SkillDescription105', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.', 'After [DURATION] seconds of celebration, earn [AMOUNT] coins at once.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (249, 'SkillName113', 'Gem Hunter', 'Gem Hunter', 'Gem Hunter', 'Gem Hunter', 'Gem Hunter', 'Gem Hunter', 'Gem Hunter');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (250, 'SkillDescription113', 'Move [AMOUNT]% of the way to the next gem at once.', 'Move [AMOUNT]% of the way to the next gem at once.', 'Move [AMOUNT]% of the way to the next gem at once.', 'Move [AMOUNT]% of the way to the next gem at once.', 'Move [AMOUNT]% of the way to the next gem at once.', 'Move [AMOUNT]% of the way to the next gem at once.', 'Move [AMOUNT]% of the way to the next gem at once.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (6001, 'SkillName114', 'Look to the Stars', 'Look to the Stars', 'Look to the Stars', 'Look to the Stars', 'Look to the Stars', 'Look to the Stars', 'Look to the Stars');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (6002, 'SkillDescription114', 'Move [AMOUNT]% of the way to the next star at once.', 'Move [AMOUNT]% of the way to the next star at once.', 'Move [AMOUNT]% of the way to the next star at once.', 'Move [AMOUNT]% of the way to the next star at once.', 'Move [AMOUNT]% of the way to the next star at once.', 'Move [AMOUNT]% of the way to the next star at once.', 'Move [AMOUNT]% of the way to the next star at once.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (251, 'SkillName107', 'Major Trade', 'Major Trade', 'Major Trade', 'Major Trade', 'Major Trade', 'Major Trade', 'Major Trade');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (252, 'SkillDescription107', 'Taps and traders earn more for a while.', 'Taps and traders earn more for a while.', 'Taps and traders earn more for a while.', 'Taps and traders earn more for a while.', 'Taps and traders earn more for a while.', 'Taps and traders earn more for a while.', 'Taps and traders earn more for a while.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (253, 'SkillName108', 'Squad Goals', 'Squad Goals', 'Squad Goals', 'Squad Goals', 'Squad Goals', 'Squad Goals', 'Squad Goals');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (254, 'SkillDescription108', 'Cheers every trader on at his desk for [DURATION] seconds.', 'Cheers every trader on at his desk for [DURATION] seconds.', 'Cheers every trader on at his desk for [DURATION] seconds.', 'Cheers every trader on at his desk for [DURATION] seconds.', 'Cheers every trader on at his desk for [DURATION] seconds.', 'Cheers every trader on at his desk for [DURATION] seconds.', 'Cheers every trader on at his desk for [DURATION] seconds.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (255, 'SkillName111', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (256, 'SkillDescription111', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.', 'Hold the button to tap [AMOUNT] times a second for [DURATION] seconds.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (257, 'SkillName116', 'Bonus Hunter', 'Bonus Hunter', 'Bonus Hunter', 'Bonus Hunter', 'Bonus Hunter', 'Bonus Hunter', 'Bonus Hunter');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (258, 'SkillDescription116', 'Index trading bonuses +[AMOUNT]%.', 'Index trading bonuses +[AMOUNT]%.', 'Index trading bonuses +[AMOUNT]%.', 'Index trading bonuses +[AMOUNT]%.', 'Index trading bonuses +[AMOUNT]%.', 'Index trading bonuses +[AMOUNT]%.', 'Index trading bonuses +[AMOUNT]%.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (259, 'SkillName117', 'Deep Pockets', 'Deep Pockets', 'Deep Pockets', 'Deep Pockets', 'Deep Pockets', 'Deep Pockets', 'Deep Pockets');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (260, 'SkillDescription117', 'Buy [AMOUNT]% more lots of each index offer.', 'Buy [AMOUNT]% more lots of each index offer.', 'Buy [AMOUNT]% more lots of each index offer.', 'Buy [AMOUNT]% more lots of each index offer.', 'Buy [AMOUNT]% more lots of each index offer.', 'Buy [AMOUNT]% more lots of each index offer.', 'Buy [AMOUNT]% more lots of each index offer.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (261, 'SkillName118', 'Quick Recovery', 'Quick Recovery', 'Quick Recovery', 'Quick Recovery', 'Quick Recovery', 'Quick Recovery', 'Quick Recovery');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (262, 'SkillDescription118', 'Index offers come back [DURATION] seconds sooner.', 'Index offers come back [DURATION] seconds sooner.', 'Index offers come back [DURATION] seconds sooner.', 'Index offers come back [DURATION] seconds sooner.', 'Index offers come back [DURATION] seconds sooner.', 'Index offers come back [DURATION] seconds sooner.', 'Index offers come back [DURATION] seconds sooner.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (263, 'SkillName127', 'Money Owner', 'Money Owner', 'Money Owner', 'Money Owner', 'Money Owner', 'Money Owner', 'Money Owner');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (264, 'SkillDescription127', 'Lend at extra interest.', 'Lend at extra interest.', 'Lend at extra interest.', 'Lend at extra interest.', 'Lend at extra interest.', 'Lend at extra interest.', 'Lend at extra interest.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (265, 'SkillName128', 'Fast Collector', 'Fast Collector', 'Fast Collector', 'Fast Collector', 'Fast Collector', 'Fast Collector', 'Fast Collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (266, 'SkillDescription128', 'Borrowers pay their interest sooner.', 'Borrowers pay their interest sooner.', 'Borrowers pay their interest sooner.', 'Borrowers pay their interest sooner.', 'Borrowers pay their interest sooner.', 'Borrowers pay their interest sooner.', 'Borrowers pay their interest sooner.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (1003, 'SkillName129', 'Debt Collector', 'Debt Collector', 'Debt Collector', 'Debt Collector', 'Debt Collector', 'Debt Collector', 'Debt Collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (1004, 'SkillDescription129', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].', 'Chance that the debt collector gets a defaulted loan back: [AMOUNT].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (267, 'SkillName211', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift', 'Night Shift');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (268, 'SkillDescription211', 'Offline earnings +[AMOUNT]%.', 'Offline earnings +[AMOUNT]%.', 'Offline earnings +[AMOUNT]%.', 'Offline earnings +[AMOUNT]%.', 'Offline earnings +[AMOUNT]%.', 'Offline earnings +[AMOUNT]%.', 'Offline earnings +[AMOUNT]%.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (269, 'SkillName228', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master', 'Margin Master');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (270, 'SkillDescription228', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 'Trades on margin, borrowing [AMOUNT]% of the deal.', 'Trades on margin, borrowing [AMOUNT]% of the deal.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (271, 'SkillName237', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball', 'Crystal Ball');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (272, 'SkillDescription237', 'Brings index forecast offers in Spooky Hollow.', 'Brings index forecast offers in Spooky Hollow.', 'Brings index forecast offers in Spooky Hollow.', 'Brings index forecast offers in Spooky Hollow.', 'Brings index forecast offers in Spooky Hollow.', 'Brings index forecast offers in Spooky Hollow.', 'Brings index forecast offers in Spooky Hollow.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (273, 'SkillName308', 'Lucky Charm', 'Lucky Charm', 'Lucky Charm', 'Lucky Charm', 'Lucky Charm', 'Lucky Charm', 'Lucky Charm');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (274, 'SkillDescription308', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (275, 'SkillName402', 'Arcade Fever', 'Arcade Fever', 'Arcade Fever', 'Arcade Fever', 'Arcade Fever', 'Arcade Fever', 'Arcade Fever');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (276, 'SkillDescription402', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.', 'Coins per tap +[AMOUNT]%.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (277, 'SkillName501', 'Gem Saver', 'Gem Saver', 'Gem Saver', 'Gem Saver', 'Gem Saver', 'Gem Saver', 'Gem Saver');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (278, 'SkillDescription501', 'Recovering costs [AMOUNT]% fewer gems.', 'Recovering costs [AMOUNT]% fewer gems.', 'Recovering costs [AMOUNT]% fewer gems.', 'Recovering costs [AMOUNT]% fewer gems.', 'Recovering costs [AMOUNT]% fewer gems.', 'Recovering costs [AMOUNT]% fewer gems.', 'Recovering costs [AMOUNT]% fewer gems.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (279, 'SkillName502', 'Margin Boost', 'Margin Boost', 'Margin Boost', 'Margin Boost', 'Margin Boost', 'Margin Boost', 'Margin Boost');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (280, 'SkillDescription502', 'Marginal traders borrow [AMOUNT]% more.', 'Marginal traders borrow [AMOUNT]% more.', 'Marginal traders borrow [AMOUNT]% more.', 'Marginal traders borrow [AMOUNT]% more.', 'Marginal traders borrow [AMOUNT]% more.', 'Marginal traders borrow [AMOUNT]% more.', 'Marginal traders borrow [AMOUNT]% more.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (281, 'SkillName503', 'Sharp Eyes', 'Sharp Eyes', 'Sharp Eyes', 'Sharp Eyes', 'Sharp Eyes', 'Sharp Eyes', 'Sharp Eyes');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (282, 'SkillDescription503', 'Every trader is [AMOUNT]% more accurate.', 'Every trader is [AMOUNT]% more accurate.', 'Every trader is [AMOUNT]% more accurate.', 'Every trader is [AMOUNT]% more accurate.', 'Every trader is [AMOUNT]% more accurate.', 'Every trader is [AMOUNT]% more accurate.', 'Every trader is [AMOUNT]% more accurate.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (283, 'SkillName504', 'Fast Market', 'Fast Market', 'Fast Market', 'Fast Market', 'Fast Market', 'Fast Market', 'Fast Market');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (284, 'SkillDescription504', 'Investment prices refresh [AMOUNT]% sooner.', 'Investment prices refresh [AMOUNT]% sooner.', 'Investment prices refresh [AMOUNT]% sooner.', 'Investment prices refresh [AMOUNT]% sooner.', 'Investment prices refresh [AMOUNT]% sooner.', 'Investment prices refresh [AMOUNT]% sooner.', 'Investment prices refresh [AMOUNT]% sooner.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (285, 'InvestmentName201', 'Acme Corp', 'Acme Corp', 'Acme Corp', 'Acme Corp', 'Acme Corp', 'Acme Corp', 'Acme Corp');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (286, 'InvestmentDescription201', 'A steady company that makes a bit of everything.', 'A steady company that makes a bit of everything.', 'A steady company that makes a bit of everything.', 'A steady company that makes a bit of everything.', 'A steady company that makes a bit of everything.', 'A steady company that makes a bit of everything.', 'A steady company that makes a bit of everything.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (287, 'InvestmentName202', 'City Bond', 'City Bond', 'City Bond', 'City Bond', 'City Bond', 'City Bond', 'City Bond');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (288, 'InvestmentDescription202', 'Lend to the city and earn slow, safe interest.', 'Lend to the city and earn slow, safe interest.', 'Lend to the city and earn slow, safe interest.', 'Lend to the city and earn slow, safe interest.', 'Lend to the city and earn slow, safe interest.', 'Lend to the city and earn slow, safe interest.', 'Lend to the city and earn slow, safe interest.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (289, 'InvestmentName203', 'Ancient Vase', 'Ancient Vase', 'Ancient Vase', 'Ancient Vase', 'Ancient Vase', 'Ancient Vase', 'Ancient Vase');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (290, 'InvestmentDescription203', 'Old, rare and loved by collectors.', 'Old, rare and loved by collectors.', 'Old, rare and loved by collectors.', 'Old, rare and loved by collectors.', 'Old, rare and loved by collectors.', 'Old, rare and loved by collectors.', 'Old, rare and loved by collectors.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (291, 'News1', 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'Breaking: [PLAYER_NAME] opens a brand new trading office!', 'Breaking: [PLAYER_NAME] opens a brand new trading office!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (292, 'News2', '[TRADER_NAME] joins [PLAYER_NAME]''s office.', '[TRADER_NAME] joins [PLAYER_NAME]''s office.', '[TRADER_NAME] joins [PLAYER_NAME]''s office.', '[TRADER_NAME] joins [PLAYER_NAME]''s office.', '[TRADER_NAME] joins [PLAYER_NAME]''s office.', '[TRADER_NAME] joins [PLAYER_NAME]''s office.', '[TRADER_NAME] joins [PLAYER_NAME]''s office.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (293, 'News3', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!', 'Star trader [TRADER_NAME] signs with [PLAYER_NAME]!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (294, 'News4', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.', '[TRADER_NAME] invests [INVESTMENT_AMOUNT] for the office.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (295, 'News5', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].', '[TRADER_NAME] sells an investment for [INVESTMENT_AMOUNT].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (296, 'News6', 'Acme Corp reports record profits. Shares expected to rise!', 'Acme Corp reports record profits. Shares expected to rise!', 'Acme Corp reports record profits. Shares expected to rise!', 'Acme Corp reports record profits. Shares expected to rise!', 'Acme Corp reports record profits. Shares expected to rise!', 'Acme Corp reports record profits. Shares expected to rise!', 'Acme Corp reports record profits. Shares expected to rise!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (297, 'News7', 'Acme Corp recalls its toasters. Shares expected to fall!', 'Acme Corp recalls its toasters. Shares expected to fall!', 'Acme Corp recalls its toasters. Shares expected to fall!', 'Acme Corp recalls its toasters. Shares expected to fall!', 'Acme Corp recalls its toasters. Shares expected to fall!', 'Acme Corp recalls its toasters. Shares expected to fall!', 'Acme Corp recalls its toasters. Shares expected to fall!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (298, 'News8', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].', '[PLAYER_NAME] can now trade [INVESTMENT_NAME].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (299, 'News9', 'Analysts agree: nobody knows anything.', 'Analysts agree: nobody knows anything.', 'Analysts agree: nobody knows anything.', 'Analysts agree: nobody knows anything.', 'Analysts agree: nobody knows anything.', 'Analysts agree: nobody knows anything.', 'Analysts agree: nobody knows anything.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (300, 'News10', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].', 'Insiders say the index will be at [INDEXPRICE] in [FUTUREPOINT].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (301, 'News11', '[TRADER_NAME] is waiting for a desk.', '[TRADER_NAME] is waiting for a desk.', '[TRADER_NAME] is waiting for a desk.', '[TRADER_NAME] is waiting for a desk.', '[TRADER_NAME] is waiting for a desk.', '[TRADER_NAME] is waiting for a desk.', '[TRADER_NAME] is waiting for a desk.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (302, 'News12', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].', '[PLAYER_NAME] decorates the office with [DECORATION_NAME].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (303, 'News13', 'New record: the biggest sale yet for [PLAYER_NAME]!', 'New record: the biggest sale yet for [PLAYER_NAME]!', 'New record: the biggest sale yet for [PLAYER_NAME]!', 'New record: the biggest sale yet for [PLAYER_NAME]!', 'New record: the biggest sale yet for [PLAYER_NAME]!', 'New record: the biggest sale yet for [PLAYER_NAME]!', 'New record: the biggest sale yet for [PLAYER_NAME]!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (304, 'News14', 'The investor leaves impressed by [PLAYER_NAME].', 'The investor leaves impressed by [PLAYER_NAME].', 'The investor leaves impressed by [PLAYER_NAME].', 'The investor leaves impressed by [PLAYER_NAME].', 'The investor leaves impressed by [PLAYER_NAME].', 'The investor leaves impressed by [PLAYER_NAME].', 'The investor leaves impressed by [PLAYER_NAME].');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (305, 'News15', 'The investor leaves unimpressed.', 'The investor leaves unimpressed.', 'The investor leaves unimpressed.', 'The investor leaves unimpressed.', 'The investor leaves unimpressed.', 'The investor leaves unimpressed.', 'The investor leaves unimpressed.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (306, 'News16', '[TRADER_NAME] goes on vacation.', '[TRADER_NAME] goes on vacation.', '[TRADER_NAME] goes on vacation.', '[TRADER_NAME] goes on vacation.', '[TRADER_NAME] goes on vacation.', '[TRADER_NAME] goes on vacation.', '[TRADER_NAME] goes on vacation.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (307, 'News17', '[PLAYER_NAME] learns a new skill.', '[PLAYER_NAME] learns a new skill.', '[PLAYER_NAME] learns a new skill.', '[PLAYER_NAME] learns a new skill.', '[PLAYER_NAME] learns a new skill.', '[PLAYER_NAME] learns a new skill.', '[PLAYER_NAME] learns a new skill.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (308, 'IndexCompany1', 'Spooky Index Fund', 'Spooky Index Fund', 'Spooky Index Fund', 'Spooky Index Fund', 'Spooky Index Fund', 'Spooky Index Fund', 'Spooky Index Fund');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (309, 'IndexCompanyDescription1', 'Tracks the whole Spooky Hollow market.', 'Tracks the whole Spooky Hollow market.', 'Tracks the whole Spooky Hollow market.', 'Tracks the whole Spooky Hollow market.', 'Tracks the whole Spooky Hollow market.', 'Tracks the whole Spooky Hollow market.', 'Tracks the whole Spooky Hollow market.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (310, 'IndexCompany2', 'Haunted Holdings', 'Haunted Holdings', 'Haunted Holdings', 'Haunted Holdings', 'Haunted Holdings', 'Haunted Holdings', 'Haunted Holdings');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (311, 'IndexCompanyDescription2', 'Pays its bonus in tokens.', 'Pays its bonus in tokens.', 'Pays its bonus in tokens.', 'Pays its bonus in tokens.', 'Pays its bonus in tokens.', 'Pays its bonus in tokens.', 'Pays its bonus in tokens.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (1001, 'IndexCompany3', 'Phantom Partners', 'Phantom Partners', 'Phantom Partners', 'Phantom Partners', 'Phantom Partners', 'Phantom Partners', 'Phantom Partners');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (1002, 'IndexCompanyDescription3', 'Pays a fixed bonus on every win.', 'Pays a fixed bonus on every win.', 'Pays a fixed bonus on every win.', 'Pays a fixed bonus on every win.', 'Pays a fixed bonus on every win.', 'Pays a fixed bonus on every win.', 'Pays a fixed bonus on every win.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (312, 'LenderClassName1', 'Neighbours', 'Neighbours', 'Neighbours', 'Neighbours', 'Neighbours', 'Neighbours', 'Neighbours');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (313, 'LenderClassDescription1', 'Small loans to people you know.', 'Small loans to people you know.', 'Small loans to people you know.', 'Small loans to people you know.', 'Small loans to people you know.', 'Small loans to people you know.', 'Small loans to people you know.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (314, 'LenderClassName2', 'Merchants', 'Merchants', 'Merchants', 'Merchants', 'Merchants', 'Merchants', 'Merchants');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (315, 'LenderClassDescription2', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.', 'Bigger loans for bigger interest. Unlock for [AMOUNT] coins.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (316, 'LenderName1', 'Tom the Tailor', 'Tom the Tailor', 'Tom the Tailor', 'Tom the Tailor', 'Tom the Tailor', 'Tom the Tailor', 'Tom the Tailor');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (317, 'LenderBorrowDialogue1', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (318, 'LenderPaymentSuccess1', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (319, 'LenderPaymentFail1', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (320, 'LenderName2', 'Widow Wilkins', 'Widow Wilkins', 'Widow Wilkins', 'Widow Wilkins', 'Widow Wilkins', 'Widow Wilkins', 'Widow Wilkins');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (321, 'LenderBorrowDialogue2', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (322, 'LenderPaymentSuccess2', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (323, 'LenderPaymentFail2', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (324, 'LenderName3', 'Captain Crane', 'Captain Crane', 'Captain Crane', 'Captain Crane', 'Captain Crane', 'Captain Crane', 'Captain Crane');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (325, 'LenderBorrowDialogue3', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.', 'Could you lend me some coins? I will pay you back with interest, I promise.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (326, 'LenderPaymentSuccess3', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!', 'Here is every coin I owe you. Thank you kindly!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (327, 'LenderPaymentFail3', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.', 'I am sorry... I cannot pay you back.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (328, 'InvestorName1', 'Mr. Moneybags', 'Mr. Moneybags', 'Mr. Moneybags', 'Mr. Moneybags', 'Mr. Moneybags', 'Mr. Moneybags', 'Mr. Moneybags');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (329, 'InvestorName2', 'Count Coinula', 'Count Coinula', 'Count Coinula', 'Count Coinula', 'Count Coinula', 'Count Coinula', 'Count Coinula');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (330, 'DecorationName1', 'Office Desk', 'Office Desk', 'Office Desk', 'Office Desk', 'Office Desk', 'Office Desk', 'Office Desk');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (331, 'DecorationSellDialog1', 'A fine office desk for a fine office. Special price, just for you!', 'A fine office desk for a fine office. Special price, just for you!', 'A fine office desk for a fine office. Special price, just for you!', 'A fine office desk for a fine office. Special price, just for you!', 'A fine office desk for a fine office. Special price, just for you!', 'A fine office desk for a fine office. Special price, just for you!', 'A fine office desk for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (332, 'DecorationName2', 'Office Computer', 'Office Computer', 'Office Computer', 'Office Computer', 'Office Computer', 'Office Computer', 'Office Computer');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (333, 'DecorationSellDialog2', 'A fine office computer for a fine office. Special price, just for you!', 'A fine office computer for a fine office. Special price, just for you!', 'A fine office computer for a fine office. Special price, just for you!', 'A fine office computer for a fine office. Special price, just for you!', 'A fine office computer for a fine office. Special price, just for you!', 'A fine office computer for a fine office. Special price, just for you!', 'A fine office computer for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (334, 'DecorationName3', 'Office Chair', 'Office Chair', 'Office Chair', 'Office Chair', 'Office Chair', 'Office Chair', 'Office Chair');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (335, 'DecorationSellDialog3', 'A fine office chair for a fine office. Special price, just for you!', 'A fine office chair for a fine office. Special price, just for you!', 'A fine office chair for a fine office. Special price, just for you!', 'A fine office chair for a fine office. Special price, just for you!', 'A fine office chair for a fine office. Special price, just for you!', 'A fine office chair for a fine office. Special price, just for you!', 'A fine office chair for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (336, 'DecorationName4', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk', 'Boss Desk');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (337, 'DecorationSellDialog4', 'A fine boss desk for a fine office. Special price, just for you!', 'A fine boss desk for a fine office. Special price, just for you!', 'A fine boss desk for a fine office. Special price, just for you!', 'A fine boss desk for a fine office. Special price, just for you!', 'A fine boss desk for a fine office. Special price, just for you!', 'A fine boss desk for a fine office. Special price, just for you!', 'A fine boss desk for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (338, 'DecorationName5', 'Plain Wall', 'Plain Wall', 'Plain Wall', 'Plain Wall', 'Plain Wall', 'Plain Wall', 'Plain Wall');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (339, 'DecorationSellDialog5', 'A fine plain wall for a fine office. Special price, just for you!', 'A fine plain wall for a fine office. Special price, just for you!', 'A fine plain wall for a fine office. Special price, just for you!', 'A fine plain wall for a fine office. Special price, just for you!', 'A fine plain wall for a fine office. Special price, just for you!', 'A fine plain wall for a fine office. Special price, just for you!', 'A fine plain wall for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (340, 'DecorationName10', 'Arcade Machine', 'Arcade Machine', 'Arcade Machine', 'Arcade Machine', 'Arcade Machine', 'Arcade Machine', 'Arcade Machine');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (341, 'DecorationSellDialog10', 'A fine arcade machine for a fine office. Special price, just for you!', 'A fine arcade machine for a fine office. Special price, just for you!', 'A fine arcade machine for a fine office. Special price, just for you!', 'A fine arcade machine for a fine office. Special price, just for you!', 'A fine arcade machine for a fine office. Special price, just for you!', 'A fine arcade machine for a fine office. Special price, just for you!', 'A fine arcade machine for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (342, 'DecorationName11', 'Lucky Cat', 'Lucky Cat', 'Lucky Cat', 'Lucky Cat', 'Lucky Cat', 'Lucky Cat', 'Lucky Cat');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (343, 'DecorationSellDialog11', 'A fine lucky cat for a fine office. Special price, just for you!', 'A fine lucky cat for a fine office. Special price, just for you!', 'A fine lucky cat for a fine office. Special price, just for you!', 'A fine lucky cat for a fine office. Special price, just for you!', 'A fine lucky cat for a fine office. Special price, just for you!', 'A fine lucky cat for a fine office. Special price, just for you!', 'A fine lucky cat for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (344, 'DecorationName12', 'Rare Painting', 'Rare Painting', 'Rare Painting', 'Rare Painting', 'Rare Painting', 'Rare Painting', 'Rare Painting');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (345, 'DecorationSellDialog12', 'A fine rare painting for a fine office. Special price, just for you!', 'A fine rare painting for a fine office. Special price, just for you!', 'A fine rare painting for a fine office. Special price, just for you!', 'A fine rare painting for a fine office. Special price, just for you!', 'A fine rare painting for a fine office. Special price, just for you!', 'A fine rare painting for a fine office. Special price, just for you!', 'A fine rare painting for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (346, 'DecorationName13', 'Presidential Bust', 'Presidential Bust', 'Presidential Bust', 'Presidential Bust', 'Presidential Bust', 'Presidential Bust', 'Presidential Bust');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (347, 'DecorationSellDialog13', 'A fine presidential bust for a fine office. Special price, just for you!', 'A fine presidential bust for a fine office. Special price, just for you!', 'A fine presidential bust for a fine office. Special price, just for you!', 'A fine presidential bust for a fine office. Special price, just for you!', 'A fine presidential bust for a fine office. Special price, just for you!', 'A fine presidential bust for a fine office. Special price, just for you!', 'A fine presidential bust for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (348, 'DecorationName14', 'Executive Desk', 'Executive Desk', 'Executive Desk', 'Executive Desk', 'Executive Desk', 'Executive Desk', 'Executive Desk');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (349, 'DecorationSellDialog14', 'A fine executive desk for a fine office. Special price, just for you!', 'A fine executive desk for a fine office. Special price, just for you!', 'A fine executive desk for a fine office. Special price, just for you!', 'A fine executive desk for a fine office. Special price, just for you!', 'A fine executive desk for a fine office. Special price, just for you!', 'A fine executive desk for a fine office. Special price, just for you!', 'A fine executive desk for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (350, 'DecorationName15', 'Presidential Eagle', 'Presidential Eagle', 'Presidential Eagle', 'Presidential Eagle', 'Presidential Eagle', 'Presidential Eagle', 'Presidential Eagle');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (351, 'DecorationSellDialog15', 'A fine presidential eagle for a fine office. Special price, just for you!', 'A fine presidential eagle for a fine office. Special price, just for you!', 'A fine presidential eagle for a fine office. Special price, just for you!', 'A fine presidential eagle for a fine office. Special price, just for you!', 'A fine presidential eagle for a fine office. Special price, just for you!', 'A fine presidential eagle for a fine office. Special price, just for you!', 'A fine presidential eagle for a fine office. Special price, just for you!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (352, 'PlayerCustomName1', 'Classic Hair', 'Classic Hair', 'Classic Hair', 'Classic Hair', 'Classic Hair', 'Classic Hair', 'Classic Hair');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (353, 'PlayerCustomName2', 'Grey Suit', 'Grey Suit', 'Grey Suit', 'Grey Suit', 'Grey Suit', 'Grey Suit', 'Grey Suit');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (354, 'PlayerCustomName3', 'Classic Bob', 'Classic Bob', 'Classic Bob', 'Classic Bob', 'Classic Bob', 'Classic Bob', 'Classic Bob');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (355, 'PlayerCustomName4', 'Grey Dress Suit', 'Grey Dress Suit', 'Grey Dress Suit', 'Grey Dress Suit', 'Grey Dress Suit', 'Grey Dress Suit', 'Grey Dress Suit');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (356, 'PlayerCustomName101', 'Gold Watch', 'Gold Watch', 'Gold Watch', 'Gold Watch', 'Gold Watch', 'Gold Watch', 'Gold Watch');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (357, 'PlayerCustomName102', 'Top Hat', 'Top Hat', 'Top Hat', 'Top Hat', 'Top Hat', 'Top Hat', 'Top Hat');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (358, 'PlayerCustomName103', 'Money Aura', 'Money Aura', 'Money Aura', 'Money Aura', 'Money Aura', 'Money Aura', 'Money Aura');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (359, 'PlayerCustomName104', 'Trophy Pin', 'Trophy Pin', 'Trophy Pin', 'Trophy Pin', 'Trophy Pin', 'Trophy Pin', 'Trophy Pin');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (360, 'PlayerCustomName105', 'Presidential Suit', 'Presidential Suit', 'Presidential Suit', 'Presidential Suit', 'Presidential Suit', 'Presidential Suit', 'Presidential Suit');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (361, 'PlayerCustomName106', 'Daily Cap', 'Daily Cap', 'Daily Cap', 'Daily Cap', 'Daily Cap', 'Daily Cap', 'Daily Cap');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (362, 'PlayerCustomAccessory', 'Accessories', 'Accessories', 'Accessories', 'Accessories', 'Accessories', 'Accessories', 'Accessories');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (363, 'PlayerCustomHead', 'Hair & Hats', 'Hair & Hats', 'Hair & Hats', 'Hair & Hats', 'Hair & Hats', 'Hair & Hats', 'Hair & Hats');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (364, 'PlayerCustomBody', 'Outfits', 'Outfits', 'Outfits', 'Outfits', 'Outfits', 'Outfits', 'Outfits');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (365, 'PlayerCustomFire', 'Auras', 'Auras', 'Auras', 'Auras', 'Auras', 'Auras', 'Auras');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (366, 'StoreProduct1', 'Handful of Gems', 'Handful of Gems', 'Handful of Gems', 'Handful of Gems', 'Handful of Gems', 'Handful of Gems', 'Handful of Gems');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (367, 'StoreDescription1', '30 gems to spend as you like.', '30 gems to spend as you like.', '30 gems to spend as you like.', '30 gems to spend as you like.', '30 gems to spend as you like.', '30 gems to spend as you like.', '30 gems to spend as you like.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (368, 'StoreProduct3', 'Gem Pack', 'Gem Pack', 'Gem Pack', 'Gem Pack', 'Gem Pack', 'Gem Pack', 'Gem Pack');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (369, 'StoreDescription3', '100 gems and 5 tokens.', '100 gems and 5 tokens.', '100 gems and 5 tokens.', '100 gems and 5 tokens.', '100 gems and 5 tokens.', '100 gems and 5 tokens.', '100 gems and 5 tokens.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (370, 'StoreProduct4', 'Free Tokens', 'Free Tokens', 'Free Tokens', 'Free Tokens', 'Free Tokens', 'Free Tokens', 'Free Tokens');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (371, 'StoreDescription4', 'Watch a video for [AMOUNT] tokens.', 'Watch a video for [AMOUNT] tokens.', 'Watch a video for [AMOUNT] tokens.', 'Watch a video for [AMOUNT] tokens.', 'Watch a video for [AMOUNT] tokens.', 'Watch a video for [AMOUNT] tokens.', 'Watch a video for [AMOUNT] tokens.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (372, 'StoreProduct5', 'Free Key', 'Free Key', 'Free Key', 'Free Key', 'Free Key', 'Free Key', 'Free Key');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (373, 'StoreDescription5', 'Watch a video for [AMOUNT] key.', 'Watch a video for [AMOUNT] key.', 'Watch a video for [AMOUNT] key.', 'Watch a video for [AMOUNT] key.', 'Watch a video for [AMOUNT] key.', 'Watch a video for [AMOUNT] key.', 'Watch a video for [AMOUNT] key.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (374, 'StoreProduct6', 'Make It Rain', 'Make It Rain', 'Make It Rain', 'Make It Rain', 'Make It Rain', 'Make It Rain', 'Make It Rain');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (375, 'StoreDescription6', 'Get [AMOUNT] coins right now.', 'Get [AMOUNT] coins right now.', 'Get [AMOUNT] coins right now.', 'Get [AMOUNT] coins right now.', 'Get [AMOUNT] coins right now.', 'Get [AMOUNT] coins right now.', 'Get [AMOUNT] coins right now.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (376, 'StoreProduct7', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding', 'Power of Holding');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (377, 'StoreDescription7', 'Hold to tap 20 times a second for one minute.', 'Hold to tap 20 times a second for one minute.', 'Hold to tap 20 times a second for one minute.', 'Hold to tap 20 times a second for one minute.', 'Hold to tap 20 times a second for one minute.', 'Hold to tap 20 times a second for one minute.', 'Hold to tap 20 times a second for one minute.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (378, 'StoreProduct8', 'Overpowered', 'Overpowered', 'Overpowered', 'Overpowered', 'Overpowered', 'Overpowered', 'Overpowered');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (379, 'StoreDescription8', 'Everything earns double for one minute.', 'Everything earns double for one minute.', 'Everything earns double for one minute.', 'Everything earns double for one minute.', 'Everything earns double for one minute.', 'Everything earns double for one minute.', 'Everything earns double for one minute.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (380, 'StoreProduct9', 'Refresh Skills', 'Refresh Skills', 'Refresh Skills', 'Refresh Skills', 'Refresh Skills', 'Refresh Skills', 'Refresh Skills');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (381, 'StoreDescription9', 'Make every skill ready again.', 'Make every skill ready again.', 'Make every skill ready again.', 'Make every skill ready again.', 'Make every skill ready again.', 'Make every skill ready again.', 'Make every skill ready again.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (382, 'StoreProduct10', 'Supply Crate', 'Supply Crate', 'Supply Crate', 'Supply Crate', 'Supply Crate', 'Supply Crate', 'Supply Crate');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (383, 'StoreDescription10', '50K coins and 100 learning, once an hour.', '50K coins and 100 learning, once an hour.', '50K coins and 100 learning, once an hour.', '50K coins and 100 learning, once an hour.', '50K coins and 100 learning, once an hour.', '50K coins and 100 learning, once an hour.', '50K coins and 100 learning, once an hour.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (384, 'StoreProduct11', 'Share on Facebook', 'Share on Facebook', 'Share on Facebook', 'Share on Facebook', 'Share on Facebook', 'Share on Facebook', 'Share on Facebook');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (385, 'StoreDescription11', 'Share the game and get [AMOUNT] gems.', 'Share the game and get [AMOUNT] gems.', 'Share the game and get [AMOUNT] gems.', 'Share the game and get [AMOUNT] gems.', 'Share the game and get [AMOUNT] gems.', 'Share the game and get [AMOUNT] gems.', 'Share the game and get [AMOUNT] gems.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (386, 'StoreProduct12', 'Free Gem Offers', 'Free Gem Offers', 'Free Gem Offers', 'Free Gem Offers', 'Free Gem Offers', 'Free Gem Offers', 'Free Gem Offers');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (387, 'StoreDescription12', 'Complete offers for free gems.', 'Complete offers for free gems.', 'Complete offers for free gems.', 'Complete offers for free gems.', 'Complete offers for free gems.', 'Complete offers for free gems.', 'Complete offers for free gems.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (388, 'StoreProduct20', 'Starter Pack', 'Starter Pack', 'Starter Pack', 'Starter Pack', 'Starter Pack', 'Starter Pack', 'Starter Pack');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (389, 'StoreDescription20', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!', '200 gems, 100K coins, Diamond Dana and a Lucky Cat. No more ads!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (390, 'StoreProduct21', 'Presidential Pack', 'Presidential Pack', 'Presidential Pack', 'Presidential Pack', 'Presidential Pack', 'Presidential Pack', 'Presidential Pack');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (391, 'StoreDescription21', '50 tokens and Presidential Pete.', '50 tokens and Presidential Pete.', '50 tokens and Presidential Pete.', '50 tokens and Presidential Pete.', '50 tokens and Presidential Pete.', '50 tokens and Presidential Pete.', '50 tokens and Presidential Pete.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (392, 'StoreProduct22', 'Presidential Deal', 'Presidential Deal', 'Presidential Deal', 'Presidential Deal', 'Presidential Deal', 'Presidential Deal', 'Presidential Deal');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (393, 'StoreDescription22', '20 tokens for the Presidential event.', '20 tokens for the Presidential event.', '20 tokens for the Presidential event.', '20 tokens for the Presidential event.', '20 tokens for the Presidential event.', '20 tokens for the Presidential event.', '20 tokens for the Presidential event.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (394, 'StoreProduct23', 'Office Bundle', 'Office Bundle', 'Office Bundle', 'Office Bundle', 'Office Bundle', 'Office Bundle', 'Office Bundle');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (395, 'StoreDescription23', '50 gems and an Executive Desk.', '50 gems and an Executive Desk.', '50 gems and an Executive Desk.', '50 gems and an Executive Desk.', '50 gems and an Executive Desk.', '50 gems and an Executive Desk.', '50 gems and an Executive Desk.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (396, 'EventName1', 'Presidential', 'Presidential', 'Presidential', 'Presidential', 'Presidential', 'Presidential', 'Presidential');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (397, 'UI_Whatsnew_EventTitle1', 'The Presidential event is here!', 'The Presidential event is here!', 'The Presidential event is here!', 'The Presidential event is here!', 'The Presidential event is here!', 'The Presidential event is here!', 'The Presidential event is here!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (398, 'UI_Whatsnew_EventDescription1', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.', 'Draw with tokens to collect Presidential Pete, a bust, a suit and a golden eagle.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (399, 'AchievementTitle1', 'Stock Broker', 'Stock Broker', 'Stock Broker', 'Stock Broker', 'Stock Broker', 'Stock Broker', 'Stock Broker');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (400, 'AchievementTitle2', 'Bond Dealer', 'Bond Dealer', 'Bond Dealer', 'Bond Dealer', 'Bond Dealer', 'Bond Dealer', 'Bond Dealer');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (401, 'AchievementTitle3', 'Art Collector', 'Art Collector', 'Art Collector', 'Art Collector', 'Art Collector', 'Art Collector', 'Art Collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (402, 'AchievementTitle4', 'Coin Collector', 'Coin Collector', 'Coin Collector', 'Coin Collector', 'Coin Collector', 'Coin Collector', 'Coin Collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (403, 'AchievementTitle5', 'Interior Designer', 'Interior Designer', 'Interior Designer', 'Interior Designer', 'Interior Designer', 'Interior Designer', 'Interior Designer');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (404, 'AchievementTitle6', 'Money Machine', 'Money Machine', 'Money Machine', 'Money Machine', 'Money Machine', 'Money Machine', 'Money Machine');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (405, 'AchievementTitle7', 'Money Factory', 'Money Factory', 'Money Factory', 'Money Factory', 'Money Factory', 'Money Factory', 'Money Factory');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (406, 'AchievementTitle8', 'Investor Charmer', 'Investor Charmer', 'Investor Charmer', 'Investor Charmer', 'Investor Charmer', 'Investor Charmer', 'Investor Charmer');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (407, 'AchievementTitle9', 'Tokyo Charmer', 'Tokyo Charmer', 'Tokyo Charmer', 'Tokyo Charmer', 'Tokyo Charmer', 'Tokyo Charmer', 'Tokyo Charmer');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (408, 'AchievementTitle10', 'Tapper', 'Tapper', 'Tapper', 'Tapper', 'Tapper', 'Tapper', 'Tapper');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (409, 'AchievementTitle11', 'Tapper 2', 'Tapper 2', 'Tapper 2', 'Tapper 2', 'Tapper 2', 'Tapper 2', 'Tapper 2');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (410, 'AchievementTitle12', 'Team Builder', 'Team Builder', 'Team Builder', 'Team Builder', 'Team Builder', 'Team Builder', 'Team Builder');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (411, 'AchievementTitle13', 'Team Leader', 'Team Leader', 'Team Leader', 'Team Leader', 'Team Leader', 'Team Leader', 'Team Leader');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (412, 'AchievementTitle14', 'Mail Opener', 'Mail Opener', 'Mail Opener', 'Mail Opener', 'Mail Opener', 'Mail Opener', 'Mail Opener');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (413, 'AchievementTitle15', 'Mail Hoarder', 'Mail Hoarder', 'Mail Hoarder', 'Mail Hoarder', 'Mail Hoarder', 'Mail Hoarder', 'Mail Hoarder');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (414, 'AchievementTitle16', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (415, 'AchievementTitle17', 'Art Lover', 'Art Lover', 'Art Lover', 'Art Lover', 'Art Lover', 'Art Lover', 'Art Lover');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (416, 'AchievementTitle18', 'Theme Two', 'Theme Two', 'Theme Two', 'Theme Two', 'Theme Two', 'Theme Two', 'Theme Two');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (417, 'AchievementTitle19', 'Theme Three', 'Theme Three', 'Theme Three', 'Theme Three', 'Theme Three', 'Theme Three', 'Theme Three');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (418, 'AchievementTitle20', 'Fun Office', 'Fun Office', 'Fun Office', 'Fun Office', 'Fun Office', 'Fun Office', 'Fun Office');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (419, 'AchievementTitle21', 'Fashionista', 'Fashionista', 'Fashionista', 'Fashionista', 'Fashionista', 'Fashionista', 'Fashionista');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (420, 'AchievementTitle22', 'Presidential Collector', 'Presidential Collector', 'Presidential Collector', 'Presidential Collector', 'Presidential Collector', 'Presidential Collector', 'Presidential Collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (421, 'AchievementTitle23', 'Spooky Collector', 'Spooky Collector', 'Spooky Collector', 'Spooky Collector', 'Spooky Collector', 'Spooky Collector', 'Spooky Collector');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (422, 'AchievementTitle24', 'Rich', 'Rich', 'Rich', 'Rich', 'Rich', 'Rich', 'Rich');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (423, 'AchievementTitle25', 'Theme Six', 'Theme Six', 'Theme Six', 'Theme Six', 'Theme Six', 'Theme Six', 'Theme Six');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (424, 'AchievementTitle26', 'Holding On', 'Holding On', 'Holding On', 'Holding On', 'Holding On', 'Holding On', 'Holding On');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (425, 'AchievementTitle27', 'Inspiring Boss', 'Inspiring Boss', 'Inspiring Boss', 'Inspiring Boss', 'Inspiring Boss', 'Inspiring Boss', 'Inspiring Boss');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (426, 'AchievementTitle28', 'Mentor', 'Mentor', 'Mentor', 'Mentor', 'Mentor', 'Mentor', 'Mentor');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (427, 'AchievementTitle29', 'Margin Trader', 'Margin Trader', 'Margin Trader', 'Margin Trader', 'Margin Trader', 'Margin Trader', 'Margin Trader');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (428, 'AchievementTitle30', 'American Millionaire', 'American Millionaire', 'American Millionaire', 'American Millionaire', 'American Millionaire', 'American Millionaire', 'American Millionaire');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (429, 'AchievementTitle31', 'Tokyo Millionaire', 'Tokyo Millionaire', 'Tokyo Millionaire', 'Tokyo Millionaire', 'Tokyo Millionaire', 'Tokyo Millionaire', 'Tokyo Millionaire');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (430, 'AchievementTitle32', 'Spooky Tycoon', 'Spooky Tycoon', 'Spooky Tycoon', 'Spooky Tycoon', 'Spooky Tycoon', 'Spooky Tycoon', 'Spooky Tycoon');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (431, 'AchievementTitle33', 'London Banker', 'London Banker', 'London Banker', 'London Banker', 'London Banker', 'London Banker', 'London Banker');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (432, 'MainQuestTitle1', 'Build your team', 'Build your team', 'Build your team', 'Build your team', 'Build your team', 'Build your team', 'Build your team');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (433, 'MainQuestTitle2', 'Train a trader', 'Train a trader', 'Train a trader', 'Train a trader', 'Train a trader', 'Train a trader', 'Train a trader');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (434, 'MainQuestTitle3', 'Grow the office', 'Grow the office', 'Grow the office', 'Grow the office', 'Grow the office', 'Grow the office', 'Grow the office');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (435, 'TaskDescription11', 'Hire [AMOUNT] new trader', 'Hire [AMOUNT] new trader', 'Hire [AMOUNT] new trader', 'Hire [AMOUNT] new trader', 'Hire [AMOUNT] new trader', 'Hire [AMOUNT] new trader', 'Hire [AMOUNT] new trader');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (436, 'TaskDescription13', 'Upgrade a trader to level [AMOUNT]', 'Upgrade a trader to level [AMOUNT]', 'Upgrade a trader to level [AMOUNT]', 'Upgrade a trader to level [AMOUNT]', 'Upgrade a trader to level [AMOUNT]', 'Upgrade a trader to level [AMOUNT]', 'Upgrade a trader to level [AMOUNT]');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (437, 'TaskDescription7', 'Unlock a new investment', 'Unlock a new investment', 'Unlock a new investment', 'Unlock a new investment', 'Unlock a new investment', 'Unlock a new investment', 'Unlock a new investment');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (438, 'TaskDescription19', 'Buy a new decoration', 'Buy a new decoration', 'Buy a new decoration', 'Buy a new decoration', 'Buy a new decoration', 'Buy a new decoration', 'Buy a new decoration');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (439, 'MailBuffDescription4', 'Taps and traders earn 50% more.', 'Taps and traders earn 50% more.', 'Taps and traders earn 50% more.', 'Taps and traders earn 50% more.', 'Taps and traders earn 50% more.', 'Taps and traders earn 50% more.', 'Taps and traders earn 50% more.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (440, 'MailBuffDescription5', 'Earn [AMOUNT] coins every second.', 'Earn [AMOUNT] coins every second.', 'Earn [AMOUNT] coins every second.', 'Earn [AMOUNT] coins every second.', 'Earn [AMOUNT] coins every second.', 'Earn [AMOUNT] coins every second.', 'Earn [AMOUNT] coins every second.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (441, 'BubbleTraderAccused', 'It was not me, officer!', 'It was not me, officer!', 'It was not me, officer!', 'It was not me, officer!', 'It was not me, officer!', 'It was not me, officer!', 'It was not me, officer!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (442, 'BubbleTraderPoliceSuccess', 'Phew, that was close.', 'Phew, that was close.', 'Phew, that was close.', 'Phew, that was close.', 'Phew, that was close.', 'Phew, that was close.', 'Phew, that was close.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (443, 'BubbleTraderPoliceFail', 'Boss, get me out of here!', 'Boss, get me out of here!', 'Boss, get me out of here!', 'Boss, get me out of here!', 'Boss, get me out of here!', 'Boss, get me out of here!', 'Boss, get me out of here!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (444, 'BubbleFrenzyEnd', 'What a rush!', 'What a rush!', 'What a rush!', 'What a rush!', 'What a rush!', 'What a rush!', 'What a rush!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (445, 'BubbleDebtCollectorOffer', 'I can get your money back, for a fee.', 'I can get your money back, for a fee.', 'I can get your money back, for a fee.', 'I can get your money back, for a fee.', 'I can get your money back, for a fee.', 'I can get your money back, for a fee.', 'I can get your money back, for a fee.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (446, 'BubbleDebtCollectorSuccess', 'Got it. Pleasure doing business.', 'Got it. Pleasure doing business.', 'Got it. Pleasure doing business.', 'Got it. Pleasure doing business.', 'Got it. Pleasure doing business.', 'Got it. Pleasure doing business.', 'Got it. Pleasure doing business.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (447, 'BubbleDebtCollectorFail', 'They got away. Sorry, boss.', 'They got away. Sorry, boss.', 'They got away. Sorry, boss.', 'They got away. Sorry, boss.', 'They got away. Sorry, boss.', 'They got away. Sorry, boss.', 'They got away. Sorry, boss.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (448, 'BubbleTapEventSuccess', 'Impressive! Here is my money.', 'Impressive! Here is my money.', 'Impressive! Here is my money.', 'Impressive! Here is my money.', 'Impressive! Here is my money.', 'Impressive! Here is my money.', 'Impressive! Here is my money.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (449, 'BubbleTapEventFail', 'Too slow. Maybe next time.', 'Too slow. Maybe next time.', 'Too slow. Maybe next time.', 'Too slow. Maybe next time.', 'Too slow. Maybe next time.', 'Too slow. Maybe next time.', 'Too slow. Maybe next time.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (450, 'BubbleTraderInvestmentBuyAccept', 'Buy it!', 'Buy it!', 'Buy it!', 'Buy it!', 'Buy it!', 'Buy it!', 'Buy it!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (451, 'BubbleTraderInvestmentBuyReject', 'Not this time.', 'Not this time.', 'Not this time.', 'Not this time.', 'Not this time.', 'Not this time.', 'Not this time.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (452, 'BubbleTraderInvestmentSellProfit', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!', 'Ka-ching!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (453, 'BubbleTraderInvestmentSellLoss', 'We will win it back.', 'We will win it back.', 'We will win it back.', 'We will win it back.', 'We will win it back.', 'We will win it back.', 'We will win it back.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (454, 'BubbleTraderInvestmentSellRecover', 'Saved by the gems.', 'Saved by the gems.', 'Saved by the gems.', 'Saved by the gems.', 'Saved by the gems.', 'Saved by the gems.', 'Saved by the gems.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (455, 'NpcTextPoliceIntro', 'Police! One of your traders is suspected of insider trading.', 'Police! One of your traders is suspected of insider trading.', 'Police! One of your traders is suspected of insider trading.', 'Police! One of your traders is suspected of insider trading.', 'Police! One of your traders is suspected of insider trading.', 'Police! One of your traders is suspected of insider trading.', 'Police! One of your traders is suspected of insider trading.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (456, 'NpcTextPoliceBriberySuccess', 'Hmm, I must have been mistaken.[BREAK]Carry on.', 'Hmm, I must have been mistaken.[BREAK]Carry on.', 'Hmm, I must have been mistaken.[BREAK]Carry on.', 'Hmm, I must have been mistaken.[BREAK]Carry on.', 'Hmm, I must have been mistaken.[BREAK]Carry on.', 'Hmm, I must have been mistaken.[BREAK]Carry on.', 'Hmm, I must have been mistaken.[BREAK]Carry on.');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (457, 'NpcTextPoliceBriberyFail', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!', 'Trying to bribe an officer?[BREAK]Your trader is coming with me!');
INSERT INTO "translation_new" ("translation_id", "key", "eng", "cn", "zh", "jp", "fr", "ptbr", "kr") VALUES (458, 'NpcTextTraderAccuse', 'Boss, help! I did nothing wrong!', 'Boss, help! I did nothing wrong!', 'Boss, help! I did nothing wrong!', 'Boss, help! I did nothing wrong!', 'Boss, help! I did nothing wrong!', 'Boss, help! I did nothing wrong!', 'Boss, help! I did nothing wrong!');

COMMIT;
