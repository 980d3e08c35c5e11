/*
 * Runs the player's skills, the store and starter bundles, the gem and token tap rewards, and
 * trader selection and setup, all working on the shared user state held by UserService. Skill
 * activation moves a skill from Idle to Active, and the periodic update later moves it from Active
 * to Cooldown and then back to Idle, saving through UserSkillDao at each step. Skill changes call
 * UpdateCurrentEarnCoin, which recomputes the cached coin amounts earned per tap and per hold.
 * Store purchases grant currencies, traders and decorations from bundle rows. Gacha picks draw
 * from per-rank trader id lists that stay cached until ResetGachaRankDictionary clears them.
 */
namespace IXNETEC.Services
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Models;
	using Business;
	using UnityEngine;

	public partial class UserService
	{


		#region private region
		/// <summary>
		/// Marks the unlock-skill task as fulfilled for this skill id, but only once the skill is
		/// no longer locked.
		/// </summary>
		private void CheckUnlockUserSkillTask(UserSkill userSkill)
		{
			if (!userSkill.Locked)
				TaskFullfill(TaskId.UnlockPlayerSkill, userSkill.SkillId);
		}
		#endregion

		#region Player Skill region

		// ===== user player action
		public void ActivePlayerSkill(UserSkill userSkill)
		{
			// A null skill does nothing, so no task or investor flag is touched.
			if (userSkill == null)
				return;

			// Boss tap is handled only while the player is idle. A tap during any other action
			// returns here and skips the UsePlayerSkill task at the end of the method.
			if (userSkill.SkillId == PlayerSkillId.BossTap)
			{
				if (UserPlayer.ActionType != SkillActionType.Idle)
					return;

				UserPlayer.WalkUpFlag = true;
				UserPlayer.PopEarnCoin = _currentCoinTap;
				UpdateAchievementAmount(AchievementType.TapCount);
				TaskFullfill(TaskId.GetBossTap);

                // The private counter goes up on every accepted tap. The player's
                // TapCountPerSecond is only raised from 0 to 1 here and is not otherwise changed
                // by this method.
                _tapCountPerSecond += 1;
                if (UserPlayer.TapCountPerSecond == 0)
                {
                    UserPlayer.TapCountPerSecond = 1;
                }
            }
			else if (userSkill.SkillId == PlayerSkillId.GemTap || userSkill.SkillId == PlayerSkillId.TokenTap)
			{
				// Gem and token taps take effect at once and go straight to Cooldown, so they
				// never spend any time in the Active state.
				userSkill.LastUpdateTime = CurrentGameTime;
				userSkill.ActionType = SkillActionType.Active;
				// The upgrade amount is divided by 100 to give a fraction of the tap target. For
				// example, an amount of 25 and a token target of 40 add (int)(40 * 0.25) = 10
				// taps.
				float amount = userSkill.CurrentSkillUpgrade.Amount / 100;

				if (userSkill.SkillId == PlayerSkillId.TokenTap)
				{
					int earnAmount = (int)(UserData.RewardTokenTapCount * amount);
					UserData.CurrentTokenTapCount += earnAmount;
					// Progress is capped at the reward target, so a gain that would overshoot it
					// stops exactly at the target. The trigger still reports the uncapped gain.
					if (UserData.CurrentTokenTapCount > UserData.RewardTokenTapCount)
					{
						UserData.CurrentTokenTapCount = UserData.RewardTokenTapCount;
					}
					UserPlayer.TriggerTapTokenProgressGain = earnAmount;
				}
				else if (userSkill.SkillId == PlayerSkillId.GemTap)
				{
					int earnAmount = (int)(UserData.RewardGemTapCount * amount);
					UserData.CurrentGemTapCount += earnAmount;
					if (UserData.CurrentGemTapCount > UserData.RewardGemTapCount)
					{
						UserData.CurrentGemTapCount = UserData.RewardGemTapCount;
					}
					UserPlayer.TriggerTapGemProgressGain = earnAmount;
				}
				userSkill.ActionRemainTime = userSkill.CurrentSkillUpgrade.CooldownTime;
				userSkill.ActionType = SkillActionType.Cooldown;
				UserSkillDao.Save(userSkill);

				SoundManager.Play("sfx_gem_explosion");
			}
			else
			{
				// All remaining skills become Active for their upgrade Duration. UpdatePlayerSkill
				// later moves them on to cooldown.
				userSkill.LastUpdateTime = CurrentGameTime;
				userSkill.ActionRemainTime = userSkill.CurrentSkillUpgrade.Duration;
				userSkill.ActionType = SkillActionType.Active;
				UserSkillDao.Save(userSkill);

				if (userSkill.SkillId == PlayerSkillId.KatchingMomentButton)
				{
					CheckFinishTutorial(Tutorial.KatchingMomentButton);
					UpdateAchievementAmount(AchievementType.KatchingMomentCount);
				}
				else if (userSkill.SkillId == KingArthurRewardTraderId)
				{
					UserPlayer.TriggerBuff = true;
				}
				else if (userSkill.SkillId == PlayerSkillId.SquadGoals)
				{
					var userTraderSpotList = GetUserTraderSpotList();
					foreach (var userTraderSpot in userTraderSpotList)
					{
						userTraderSpot.TriggerBuff = true;
					}
				}
				else if (userSkill.SkillId == PlayerSkillId.LearnAndShare)
				{
					int amount = (int)userSkill.CurrentSkillUpgrade.Amount;
					EarnCoin(amount);
					UserPlayer.TriggerMassiveCoin = amount;
					UpdateAchievementAmount(AchievementType.LearnAndShareCount);
				}
				else if (userSkill.SkillId == PlayerSkillId.InspirationalLeadership)
				{
					var userTraderSpotList = GetUserTraderSpotList();
					foreach (var userTraderSpot in userTraderSpotList)
					{
						userTraderSpot.TriggerBuff = true;
					}
					UpdateAchievementAmount(AchievementType.InspirationalLeadershipCount);
				}
				else if (userSkill.SkillId == PlayerSkillId.HoldingCoin)
				{
					// Holding-coin payout interval: upgrade amounts above 10 use a fixed 0.1 s,
					// and smaller ones use 1/amount, so an amount of 4 pays every 0.25 s.
					if (userSkill.CurrentSkillUpgrade.Amount > 10)
					{
						userSkill.HoldingCoolDownTime = 0.1f;
					}
					else
					{
						userSkill.HoldingCoolDownTime = 1f / userSkill.CurrentSkillUpgrade.Amount;
					}
					userSkill.HoldingCoolDownRemainTime = 0f;
					userSkill.HoldingLastUpdateTime = CurrentGameTime;
					UpdateAchievementAmount(AchievementType.HoldingHonorCount);
				}

				// Recorded after the skill is set to Active, so that UpdateCurrentEarnCoin below
				// already sees an active holding-coin skill.
				UserPlayer.ActiveSkillId = userSkill.SkillId;
				UpdateCurrentEarnCoin();
			}

			TaskFullfill(TaskId.UsePlayerSkill, userSkill.SkillId);
			// Every skill that gets this far except boss tap marks the active investor, if there
			// is one, as having used a skill.
			if (userSkill.SkillId != PlayerSkillId.BossTap)
			{
				var userInvestor = GetActiveInvestor();
				if (userInvestor != null)
				{
					userInvestor.UsedSkill = true;
				}
			}
		}
		/// <summary>
		/// Called for each skill. While time remains, only the Welcome skill does anything, and
		/// only when it is active on the current world map. Once the time reaches zero, Active
		/// changes to Cooldown and Cooldown changes to Idle. The skill is saved only in that
		/// zero-time branch.
		/// </summary>
		public void UpdatePlayerSkill(UserSkill userSkill)
		{
			// Shares _playerSkillLock with RefreshAllPlayerSkill, so a state change here cannot
			// interleave with a full reset.
			lock(_playerSkillLock)
			{
				if (userSkill.ActionRemainTime > 0)
				{
					if (userSkill.SkillId == PlayerSkillId.Welcome && userSkill.ActionType == SkillActionType.Active && userSkill.WorldMapId == GetCurrentWorldMapId())
					{
						int amount = (int)userSkill.CurrentSkillUpgrade.Amount;
						UserPlayer.PopEarnCoin = amount;
					}
				}
				else
				{
					if (userSkill.ActionType == SkillActionType.Active)
					{
						if (userSkill.SkillId == PlayerSkillId.KatchingMomentButton)
						{
							// The Katching Moment payout is made when its active time ends, not
							// when it starts: the upgrade amount times KatchingMomentBuff.
							int amount = (int)(userSkill.CurrentSkillUpgrade.Amount * KatchingMomentBuff);
							EarnCoin(amount);
							UserPlayer.TriggerMassiveCoin = amount;
						}

						userSkill.ActionRemainTime = userSkill.CurrentSkillUpgrade.CooldownTime;
						// The reduction is a sum of the base amount, the FirstLevelUp custom skill
						// amount if the player has it, and 1. For example, a sum of -0.2 before
						// adding 1 gives 0.8, which turns a 300 s cooldown into 240 s. A result
						// below 0 uses 1% of the cooldown, and a result of 1 or more leaves the
						// cooldown unchanged.
						float skillTimeReduce = PlayerSkillTimeReduceAmount;
						if (HasPlayerCustomSkill(PlayerCustomSkillId.FirstLevelUp))
							skillTimeReduce += GetPlayerCustomSkillAmount(PlayerCustomSkillId.FirstLevelUp);
						skillTimeReduce += 1;
						if (skillTimeReduce < 0)
						{
							// if less than 0 then X 1% Amount
							userSkill.ActionRemainTime = (int)Math.Ceiling(userSkill.ActionRemainTime * 0.01f);
						}
						else if(skillTimeReduce < 1)
						{
							userSkill.ActionRemainTime = (int)Math.Ceiling(userSkill.ActionRemainTime * skillTimeReduce);
						}
						userSkill.ActionType = SkillActionType.Cooldown;
						// The coin amounts are recomputed because an ending holding-coin skill
						// changes the hold amount.
						UpdateCurrentEarnCoin();
					}
					else if (userSkill.ActionType == SkillActionType.Cooldown)
					{
						userSkill.ActionType = SkillActionType.Idle;
					}
					UserSkillDao.Save(userSkill);
				}
			}
		
		}

		/// <summary>
		/// Forces every skill to Idle with no remaining time, then does the same for each
		/// PlayerUnique skill that GetUserSkill finds. It finally recomputes the coin amounts so
		/// that no expired bonus stays in effect.
		/// </summary>
		public void RefreshAllPlayerSkill()
		{
			lock(_playerSkillLock)
			{
				foreach (var userSkill in GetUserSkillDictionary())
				{
					userSkill.Value.ActionType = SkillActionType.Idle;
					userSkill.Value.ActionRemainTime = 0;
					UserSkillDao.Save(userSkill.Value);
				}

				var worldMapTypePlayerSkillList = GetSkillListByWorldMapSkillType(SkillType.PlayerUnique);
				foreach (var worldMapTypePlayerSkill in worldMapTypePlayerSkillList)
				{
					var userSkill = GetUserSkill(worldMapTypePlayerSkill.SkillId);
					if (userSkill != null)
					{
						userSkill.ActionType = SkillActionType.Idle;
						userSkill.ActionRemainTime = 0;
						UserSkillDao.Save(userSkill);
					}
				}
				UpdateCurrentEarnCoin();
			}
			
		}

		public void UpdateTraderSkill(UserTrader userTrader)
		{
			// Links the first trader skill whose TraderId matches and resolves its Skill
			// definition. The trader skill stays null when no row matches.
			userTrader.TraderSkill = TraderSkillList.FirstOrDefault(x => x.TraderId == userTrader.TraderId);
			if (userTrader.TraderSkill != null)
			{
				userTrader.TraderSkill.Skill = GetSkill(userTrader.TraderSkill.SkillId);
			}
		}

		/// <summary>
		/// Tap coin = tap upgrade amount × (CoinTapBuff + MajorTrade buff); for example 10 × (1 +
		/// 0.5) = 15. The hold amount is changed only when the holding skill is active or a
		/// CoinHold buff is running. Otherwise it keeps its previous value.
		/// </summary>
		public void UpdateCurrentEarnCoin()
		{
			if (CoinTap == null)
				return;

			float majorTradeAmount = GetUserBuffAmount(BuffType.MajorTrade);

			_currentCoinTap = (int)(CoinTap.CurrentSkillUpgrade.Amount * (CoinTapBuff + majorTradeAmount));
			UserSkill userSkill = GetUserSkill(PlayerSkillId.HoldingCoin);
			if (userSkill != null && userSkill.ActionType == SkillActionType.Active && userSkill.ActionRemainTime > 0)
			{

				// Amounts above 10 scale the tap value by amount / 10, so an amount of 20 doubles
				// it. Smaller amounts pay the plain tap value on each hold tick.
				if (userSkill.CurrentSkillUpgrade.Amount > 10)
				{
					_currentCoinHold = (int)(CoinTap.CurrentSkillUpgrade.Amount * (CoinTapBuff + majorTradeAmount) * (userSkill.CurrentSkillUpgrade.Amount / 10));
				}
				else
				{
					_currentCoinHold = _currentCoinTap;
				}
			}

			// Runs after the holding-skill branch, so an active CoinHold buff overrides whatever
			// that branch computed.
			var holdCoinBuff = UserBuffList.FirstOrDefault(x => x.BuffType == "CoinHold" && x.RemainTime > 0);
			if (holdCoinBuff != null)
			{
				_currentCoinHold = (int)(CoinTap.CurrentSkillUpgrade.Amount * (CoinTapBuff + majorTradeAmount) * holdCoinBuff.Amount / 10);
			}
		}

		/// <summary>
		/// Adds the base group frenzy chance, the player custom-skill bonus and the decoration
		/// bonus. Each bonus is included only when the player has it.
		/// </summary>
		public float GetGroupFrenzyChanceAmount()
		{
			var groupFrenzyChanceAmount = GrpFrenzyChanceAddAmount;
			if (HasPlayerCustomSkill(PlayerCustomSkillId.SpawnRateFrenzy))
				groupFrenzyChanceAmount += GetPlayerCustomSkillAmount(PlayerCustomSkillId.SpawnRateFrenzy);

			if (HasDecorationSkill(DecorationSkillId.SpawnRateFrenzy))
				groupFrenzyChanceAmount += GetDecorationSkillAmount(DecorationSkillId.SpawnRateFrenzy);

			return groupFrenzyChanceAmount;
		}

		/// <summary>
		/// Adds up the trader jail-time reduction from the base value, the custom skill and the
		/// decoration in the same way as the frenzy chance.
		/// </summary>
		public float GetGroupTraderJailTimeReduceSkillAmount()
		{
			var grpTraderJailTimeReduce = GrpTraderJailTimeReduce;
			if (HasPlayerCustomSkill(PlayerCustomSkillId.TraderCooldownReduction))
				grpTraderJailTimeReduce += GetPlayerCustomSkillAmount(PlayerCustomSkillId.TraderCooldownReduction);

			if (HasDecorationSkill(DecorationSkillId.TraderCooldownReduction))
				grpTraderJailTimeReduce += GetDecorationSkillAmount(DecorationSkillId.TraderCooldownReduction);

			return grpTraderJailTimeReduce;
		}

		/// <summary>
		/// A world map id of 0 means the current map. The result is "Player_" followed by the map's
		/// location, or an empty string when the map is not found.
		/// </summary>
		public string GetWorldMapPlayerSkillType(int worldMapId = 0)
		{
			if (worldMapId == 0)
			{
				worldMapId = GetCurrentWorldMapId();
			}

			var worldMap = GetWorldMap(worldMapId);
			if (worldMap != null)
			{
				return $"Player_{worldMap.Location}";
			}
			return string.Empty;
		}

		public bool IsUserSkillActive(int skillId)
		{
			UserSkill userSkill = GetUserSkill(skillId);
			// Active alone is not enough; remaining time must also be above zero.
			return userSkill != null && userSkill.ActionType == SkillActionType.Active && userSkill.ActionRemainTime > 0;
		}

		public int GetUserSkillActionRemainTime(int skillId)
		{
			UserSkill userSkill = GetUserSkill(skillId);
			if (userSkill != null && userSkill.ActionType == SkillActionType.Active)
			{
				// Any state other than Active reports 0, so a skill in cooldown does not expose
				// its cooldown time here.
				return userSkill.ActionRemainTime;
			}
			return 0;
		}

		public bool IsKatchingReady()
		{
			UserSkill userSkill = GetUserSkill(PlayerSkillId.KatchingMomentButton);
			// Ready means the skill exists, has a current upgrade, and is Idle, so it is neither
			// running nor cooling down.
			return userSkill != null && userSkill.CurrentSkillUpgrade != null && userSkill.ActionType == SkillActionType.Idle;
		}

		public void UpdateAllSkills()
		{
			foreach (var userSkill in UserSkillDictionary.Values)
			{
				if (userSkill != null)
				{
					// PlayerUnique skills go through their own lock check. All other skill types
					// use the general one.
					if(userSkill.Skill.SkillType == SkillType.PlayerUnique)
					{
						UpdateUniqueUserSkillLocked(userSkill);
					}
					else
					{
						UpdateUserSkillLocked(userSkill);
					}
				}
			}
		}
		#endregion

		#region ===== user store product

		public StoreProduct GetStoreProduct(int storeProductId)
		{
			return StoreProductList.FirstOrDefault(x => x.StoreProductId == storeProductId);
		}

		public StoreProduct GetStoreProductByProductType(string productType)
		{
			return StoreProductList.FirstOrDefault(x => x.ProductType == productType);
		}

		public StoreProduct GetStoreProductByProductId(string productId)
		{
			// Unlike the other lookups, LINQ First throws InvalidOperationException when no
			// product has this SKU, instead of returning null.
			return StoreProductList.First(x => x.Sku == productId);
		}

		public List<StoreProductBundle> GetStoreProductBundleList(int storeProductId)
		{
			return StoreProductBundleList.Where(x => x.StoreProductId == storeProductId).ToList();
		}

		/// <summary>
		/// Gives each non-consumable product that has no user bundle row a new unpurchased row
		/// whose timer starts at the product's BundleDuration. The row is persisted first, then
		/// cached, then linked to its product.
		/// </summary>
		public void InitAddAllUserStoreProductBundle()
		{
			var storeProductList = StoreProductList.Where(x => x.IsNonConsumable());
			foreach (var storeProduct in storeProductList)
			{
				if (!(UserStoreProductBundleList.Any(x => x.StoreProductId == storeProduct.StoreProductId)))
				{
					var userStoreProductBundle = new UserStoreProductBundle
					{
						StoreProductId = storeProduct.StoreProductId,
						Purchased = false,
						RemainTime = storeProduct.BundleDuration
					};

					UserStoreProductBundleDao.Create(userStoreProductBundle);
					UserStoreProductBundleList.Add(userStoreProductBundle);
					userStoreProductBundle.StoreProduct = GetStoreProduct(userStoreProductBundle.StoreProductId);
				}
			}
		}

		/// <summary>
		/// Moves the user through a starter bundle chain and then into an event's end bundle. With
		/// no bundle and no final type set, the user starts on the first starter bundle. A
		/// purchased chain bundle moves on to NextBuyId, and an expired unpurchased one moves on to
		/// NextNotBuyId. When the next id is 0, the chain ends: the user records BoughtType or
		/// NotBoughtType and switches to the event product of that type, or to 0 if the event is
		/// unknown. UserData is saved on every path.
		/// </summary>
		public void InitStartBundleOrEventBundle(int eventId)
		{
			if (UserData.CurrentBundleId == 0 && UserData.StartBundleFinalType == 0)
			{
				// if not bought any startBundle
				UserData.CurrentBundleId = GeneralConfig.FirstStarterBundle;
			}
			else if (UserData.CurrentBundleId > 0)
			{
				// init when currentBundleId existed
				var userStoreProductBundle = GetUserStoreProductBundle(UserData.CurrentBundleId);
				if (userStoreProductBundle != null)
				{
					// Bundles found in StartBundleSeqDictionary belong to the starter chain. Any
					// other current bundle is treated as an end bundle by the else branch below.
					var startBundleSeq = !StartBundleSeqDictionary.ContainsKey(UserData.CurrentBundleId) ? null : StartBundleSeqDictionary[UserData.CurrentBundleId];
					if (startBundleSeq != null)
					{
						if (userStoreProductBundle.Purchased)
						{
							if (startBundleSeq.NextBuyId > 0)
							{
								UserData.CurrentBundleId = startBundleSeq.NextBuyId;
							}
							else
							{
								UserData.StartBundleFinalType = startBundleSeq.BoughtType;
								UserData.CurrentBundleId = EventStoreProductDictionary.ContainsKey(eventId) ? EventStoreProductDictionary[eventId].GetStoreProductIdByType(UserData.StartBundleFinalType) : 0;
							}
						}
						else if (userStoreProductBundle.RemainTime <= 0)
						{
							if (startBundleSeq.NextNotBuyId > 0)
							{
								UserData.CurrentBundleId = startBundleSeq.NextNotBuyId;
							}
							else
							{
								UserData.StartBundleFinalType = startBundleSeq.NotBoughtType;
								UserData.CurrentBundleId = EventStoreProductDictionary.ContainsKey(eventId) ? EventStoreProductDictionary[eventId].GetStoreProductIdByType(UserData.StartBundleFinalType) : 0;
							}
						}
					}
					else
					{
						// An end bundle is replaced only after it is bought or has expired, and
						// only when the event's bundle for the final type is a different bundle.
						if (UserData.StartBundleFinalType > 0)
						{
							int newCurrentBundleId = EventStoreProductDictionary.ContainsKey(eventId) ? EventStoreProductDictionary[eventId].GetStoreProductIdByType(UserData.StartBundleFinalType) : 0;
							var newUserStoreProductBundle = GetUserStoreProductBundle(newCurrentBundleId);

							if ((userStoreProductBundle.Purchased || userStoreProductBundle.RemainTime <= 0) && userStoreProductBundle != newUserStoreProductBundle)
							{
								// expired end bundle
								if (newUserStoreProductBundle == null || (newUserStoreProductBundle != null && newUserStoreProductBundle.Purchased))
								{
									UserData.CurrentBundleId = 0;
								}
								else
								{
									UserData.CurrentBundleId = newUserStoreProductBundle.StoreProductId;
									newUserStoreProductBundle.RemainTime = newUserStoreProductBundle.StoreProduct.BundleDuration;
									UserStoreProductBundleDao.Save(newUserStoreProductBundle);
								}
							}
						}
					}
				}
			}
			else // user.CurrentBundleId <= 0
			{
				// With no current bundle but a final type already recorded, this starts the
				// event's end bundle for that type, but only if it exists and has not been bought.
				if (UserData.StartBundleFinalType > 0)
				{
					// init when currentBundleId is expired, there is endBundle existed in the event
					int currentBundleId = EventStoreProductDictionary.ContainsKey(eventId) ? EventStoreProductDictionary[eventId].GetStoreProductIdByType(UserData.StartBundleFinalType) : 0;
					var userStoreProductBundle = GetUserStoreProductBundle(currentBundleId);
					if (userStoreProductBundle != null && !userStoreProductBundle.Purchased)
					{
						UserData.CurrentBundleId = userStoreProductBundle.StoreProductId;
						userStoreProductBundle.RemainTime = userStoreProductBundle.StoreProduct.BundleDuration;
						UserStoreProductBundleDao.Save(userStoreProductBundle);
					}
				}
			}
			UserDataDao.Save(UserData);
		}

		public UserStoreProductBundle GetUserStoreProductBundle(int storeProductId)
		{
			return UserStoreProductBundleList.FirstOrDefault(x => x.StoreProductId == storeProductId);
		}

		/// <summary>
		/// Grants a bundle's contents at most once, based on the Purchased flag, which is set and
		/// saved before anything is granted. With nonConsumerOnly set, currency rows are skipped by
		/// their branches, and only rows with a trader or decoration id grant anything.
		/// </summary>
		public void EarnUserStoreProductBundle(int storeProductId, bool nonConsumerOnly = false)
		{
			var userStoreProductBundle = GetUserStoreProductBundle(storeProductId);

			// gain only once
			if (!userStoreProductBundle.Purchased)
			{
				// if is consumable and nonConsumerOnly flag = false => gain both consumable goods
				userStoreProductBundle.Purchased = true;
				UserStoreProductBundleDao.Save(userStoreProductBundle);

				var storeProductBundleList = GetStoreProductBundleList(storeProductId);
				foreach (var storeProductBundle in storeProductBundleList)
				{
					if (storeProductBundle.CurrencyType == CurrencyType.Coin && !nonConsumerOnly)
					{
						EarnCoin(storeProductBundle.Amount, false);
					}
					else if (storeProductBundle.CurrencyType == CurrencyType.Learning && !nonConsumerOnly)
					{
						EarnLearning(storeProductBundle.Amount);
					}
					else if (storeProductBundle.CurrencyType == CurrencyType.Gem && !nonConsumerOnly)
					{
						EarnGem(storeProductBundle.Amount);
					}
					else if (storeProductBundle.CurrencyType == CurrencyType.Token && !nonConsumerOnly)
					{
						EarnToken(storeProductBundle.Amount);
					}
					else if (storeProductBundle.CurrencyType == CurrencyType.Key && !nonConsumerOnly)
					{
						EarnKey((int)storeProductBundle.Amount);
					}
					else if (storeProductBundle.TraderId > 0)
					{
						// A trader is created only when the user's placeholder trader record
						// exists and is not owned yet, so owned traders are never duplicated.
						var userTrader = GetUserTraderByTraderId(storeProductBundle.TraderId);
						if (userTrader != null)
						{
							if (!userTrader.IsOwned)
							{
								CreateUserTrader(GetTrader(storeProductBundle.TraderId));
							}
						}
					}
					else if (storeProductBundle.DecorationId > 0)
					{
						var userNewDecoration = GetUserDecoration(storeProductBundle.DecorationId);
						if (userNewDecoration != null)
						{
							// check if alreadyOwned
							var alreadOwned = GainDecorationById(storeProductBundle.DecorationId);
							// The decoration is assigned to its type slot only when
							// GainDecorationById returns false.
							if (!alreadOwned)
							{
								var userDecorationType = GetUserDecorationType(userNewDecoration.Decoration.DecorationType);
								AssignUserDecoration(userNewDecoration, userDecorationType);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Grants only the currency rows of a product and ignores trader and decoration rows. It
		/// does not check or set Purchased, so each call grants the currencies again.
		/// </summary>
		public void EarnUserStoreProductConsumableBundle(int storeProductId)
		{
			var userStoreProductBundle = GetUserStoreProductBundle(storeProductId);

			var storeProductBundleList = GetStoreProductBundleList(storeProductId);
			foreach (var storeProductBundle in storeProductBundleList)
			{
				if (storeProductBundle.CurrencyType == CurrencyType.Coin)
				{
					EarnCoin(storeProductBundle.Amount, false);
				}
				else if (storeProductBundle.CurrencyType == CurrencyType.Learning)
				{
					EarnLearning(storeProductBundle.Amount);
				}
				else if (storeProductBundle.CurrencyType == CurrencyType.Gem)
				{
					EarnGem(storeProductBundle.Amount);
				}
				else if (storeProductBundle.CurrencyType == CurrencyType.Token)
				{
					EarnToken(storeProductBundle.Amount);
				}
				else if (storeProductBundle.CurrencyType == CurrencyType.Key)
				{
					EarnKey((int)storeProductBundle.Amount);
				}
			}
		}

		public void SetConsumableBundleCooldown(int storeProductId)
		{
			var userStoreProduct = GetUserStoreProduct(storeProductId);
			// The cooldown restarts at the product's full PurchaseCooldown. GetUserStoreProduct
			// creates the record first if it is missing.
			userStoreProduct.RemainCooldownTime = userStoreProduct.StoreProduct.PurchaseCooldown;
			UserStoreProductDao.Save(userStoreProduct);
		}

		/// <summary>
		/// Creates the user record lazily, with no cooldown, on first lookup. The record is
		/// persisted, linked to its product and cached before it is returned.
		/// </summary>
		public UserStoreProduct GetUserStoreProduct(int storeProductId)
		{
			if (!UserStoreProductDict.ContainsKey(storeProductId))
			{
				var userStoreProduct = new UserStoreProduct
				{
					StoreProductId = storeProductId,
					RemainCooldownTime = 0
				};
				UserStoreProductDao.Create(userStoreProduct);

				userStoreProduct.StoreProduct = GetStoreProduct(storeProductId);
				UserStoreProductDict.Add(storeProductId, userStoreProduct);
			}
			return UserStoreProductDict[storeProductId];

		}

		/// <summary>
		/// Returns 0 when the event has no store product entry.
		/// </summary>
		public int GetEventStoreProductIdByType(int eventId, int type)
		{
			if (EventStoreProductDictionary.ContainsKey(eventId))
			{
				return EventStoreProductDictionary[eventId].GetStoreProductIdByType(type);
			}
			return 0;
		}


		#endregion
		#region ===== tap sequence

		private TapSequence GetTapSequence(int seq)
		{
			if(TapSequenceDictionary.ContainsKey(seq))
			{
				return TapSequenceDictionary[seq];
			}
			return null;
		}

		/// <summary>
		/// Clears gem tap progress and moves on to the next tap sequence. The sequence stops
		/// increasing at MaxTapSequence, and that last entry is reused from then on.
		/// </summary>
		public void ResetGemTapCount()
		{
			UserData.CurrentGemTapCount = 0;
			if(UserData.RewardGemSeq < MaxTapSequence)
			{
				UserData.RewardGemSeq += 1;
			}

			var tapSeqgouence = GetTapSequence(UserData.RewardGemSeq);
			if (tapSeqgouence != null)
			{
				// Random.Range with int arguments excludes the maximum, so adding 1 makes the
				// range inclusive. A min of 20 and a max of 30 can give any value from 20 to 30.
				UserData.RewardGemTapCount = UnityEngine.Random.Range(tapSeqgouence.GemMinTapCount, tapSeqgouence.GemMaxTapCount + 1);
			}
			else
			{
				// Used when the sequence has no entry; the general config range applies instead.
				UserData.RewardGemTapCount = UnityEngine.Random.Range(GeneralConfig.GemTapCountMin, GeneralConfig.GemTapCountMax + 1);
			}
			UserDataDao.Save(UserData);
		}

		/// <summary>
		/// Same flow as ResetGemTapCount, but it uses the token counters and the token ranges.
		/// </summary>
		public void ResetTokenTapCount()
		{
			UserData.CurrentTokenTapCount = 0;

			if (UserData.RewardTokenSeq < MaxTapSequence)
			{
				UserData.RewardTokenSeq += 1;
			}

			var tapSeqgouence = GetTapSequence(UserData.RewardTokenSeq);
			if (tapSeqgouence != null)
			{
				UserData.RewardTokenTapCount = UnityEngine.Random.Range(tapSeqgouence.TokenMinTapCount, tapSeqgouence.TokenMaxTapCount + 1);
			}
			else
			{
				UserData.RewardTokenTapCount = UnityEngine.Random.Range(GeneralConfig.TokenTapCountMin, GeneralConfig.TokenTapCountMax + 1);
			}

			UserDataDao.Save(UserData);
		}


		#endregion

		#region ===== user trader
		public TraderConfig GetCurrentTraderConfig(bool init = false)
		{
			// During init, the count is taken as 0 instead of the number of currently active
			// traders.
			int traderCount = init ? 0 : GetCurrentActiveUserTraderCount();
			return GetTraderConfigByTraderCount(traderCount);
		}

		public TraderConfig GetTraderConfigByTraderCount(int traderCount)
		{
			// Looks for an exact match on the active trader count. With no match, the last config
			// in the list is used, so counts beyond the table use the final entry.
			var traderConfig = TraderConfigList.FirstOrDefault(x => x.ActiveTraderCount == traderCount);
			if (traderConfig != null)
			{
				return traderConfig;
			}
			return TraderConfigList.Last();
		}

		public TraderGetchaConfig GetCurrentTraderGetchaConfig()
		{
			// Chooses the config by how many coin gachas the user has made. With no exact match,
			// it falls back to the last entry, like the trader config lookup.
			var traderGetchaConfig = TraderGetchaConfigList.FirstOrDefault(x => x.CoinGetchaCount == UserStats.TraderCoinGetchaCount);
			if (traderGetchaConfig != null)
			{
				return traderGetchaConfig;
			}
			return TraderGetchaConfigList.Last();
		}

		public Trader GetTrader(int traderId)
		{
			if (TraderDictionary.ContainsKey(traderId))
			{
				return TraderDictionary[traderId];
			}
			return null;
		}


		/// <summary>
		/// Hands out three premium traders in sequence from a shuffled id list. Before the first
		/// read, or when fewer than four slots remain, the list is reshuffled in place with a
		/// Fisher-Yates swap and reading starts again at 0. With 9 ids, the first two calls read
		/// slots 0-2 and 3-5, and the third call reshuffles first.
		/// </summary>
		public void GetTraderForTraderMenuButton(out Trader trader1, out Trader trader2, out Trader trader3)
		{
			// Random Vip Traders
			if (_startRandomIndex < 0 || _startRandomIndex + 3 >= _premiumTraderIdList.Count)
			{
				for (int i = 0; i < _premiumTraderIdList.Count; i++)
				{
					int id = _premiumTraderIdList[i];
					int swapIndex = UnityEngine.Random.Range(i, _premiumTraderIdList.Count);
					_premiumTraderIdList[i] = _premiumTraderIdList[swapIndex];
					_premiumTraderIdList[swapIndex] = id;
				}
				_startRandomIndex = 0;
			}

			trader1 = GetTrader(_premiumTraderIdList[_startRandomIndex++]);
			trader2 = GetTrader(_premiumTraderIdList[_startRandomIndex++]);
			trader3 = GetTrader(_premiumTraderIdList[_startRandomIndex++]);
		}

		/// <summary>
		/// Picks a uniformly random trader of the given rank. When notOwned is set, owned traders
		/// are filtered out. ToList produces a new list, so the cached rank list is not changed by
		/// the filter.
		/// </summary>
		private Trader GetGetchaTrader(int rank, bool notOwned)
		{
			var traderIdList = GetCanGachaTraderIdList(rank);

			if (notOwned)
			{
				traderIdList = traderIdList.Where(x => !GetUserTraderByTraderId(x).IsOwned).ToList();
			}

			int randomIndex = UnityEngine.Random.Range(0, traderIdList.Count);
			return GetTrader(traderIdList[randomIndex]);
		}

		/// <summary>
		/// Builds the list once for each rank and caches it. A trader is included if its map is
		/// unlocked or it needs no map, and if it is neither an event item nor an easter-egg
		/// trader. The cache does not change until ResetGachaRankDictionary clears it.
		/// </summary>
		private List<int> GetCanGachaTraderIdList(int rank)
		{
			if (!TraderGachaRankDictionary.ContainsKey(rank))
			{
				TraderGachaRankDictionary[rank] = TraderDictionary.Values.Where(x =>
				     x.TraderRank == rank &&
					(x.UnlockWorldMapId == 0 || IsUnlockedWorldMap(x.UnlockWorldMapId)) &&
					!IsEventItem("Trader", x.TraderId) &&
					!IsEasterEggTrader(x.TraderId)
                ).Select(x => x.TraderId).ToList();
			}
			return TraderGachaRankDictionary[rank];
		}
		
		public void ResetGachaRankDictionary()
		{
			TraderGachaRankDictionary.Clear();
		}

		/// <summary>
		/// Looks up the upgrade by world map, then by rank, then by level, and returns null if any
		/// level of that lookup is missing. A world map id of 0 means the current map.
		/// </summary>
		public TraderUpgrade GetTraderUpgrade(int traderRank, int level, int worldMapId = 0)
		{
			if (worldMapId == 0)
			{
				worldMapId = GetCurrentWorldMapId();
			}

			if (TraderUpgradeDictionary.ContainsKey(worldMapId) && TraderUpgradeDictionary[worldMapId].ContainsKey(traderRank) && TraderUpgradeDictionary[worldMapId][traderRank].ContainsKey(level))
			{
				return TraderUpgradeDictionary[worldMapId][traderRank][level];
			}
			return null;
		}

		public TraderUpgrade GetNextTraderUpgrade(int traderRank, int level, int worldMapId = 0)
		{
			return GetTraderUpgrade(traderRank, (level + 1), worldMapId);
		}

		public UserTraderLevel GetUserTraderLevel(int traderId)
		{
			if (UserTraderLevelDictionary.ContainsKey(traderId))
			{
				return UserTraderLevelDictionary[traderId];
			}
			return null;
		}

		/// <summary>
		/// Creates an unowned trader and a level record for every trader whose platform is empty or
		/// Android. Level records start at level 1 on all ten world maps. Traders that already have
		/// records are left as they are, apart from linking their level record. At the end, traders
		/// with no world map are moved onto the current map.
		/// </summary>
		public void InitAddAllUserTrader()
		{
			 foreach(var traderPair in TraderDictionary)
			 {
				var trader = traderPair.Value;
				// List out vaildData by platform
				if(string.IsNullOrEmpty(trader.Platform) || trader.Platform == PlatformType.Android) {
					var userTrader = GetUserTraderByTraderId(trader.TraderId);
					if (userTrader == null)
					{
						userTrader = new UserTrader
						{
							TraderId = trader.TraderId,
							IsOwned = false
						};
						// The record is created before it is indexed, and it is then indexed by
						// its UserTraderId and also mapped from its TraderId.
						UserTraderDao.Create(userTrader);

						UserTraderList.Add(userTrader);
						UserTraderDictionary[userTrader.UserTraderId] = userTrader;
						TraderIdToUserTraderIdDictionary[userTrader.TraderId] = userTrader.UserTraderId;

						userTrader.Trader = trader;

						ResetOwnedList();

						UpdateTraderInfo(userTrader, userTrader.Level);
						UpdateTraderSkill(userTrader);
					}

					var userTraderLevel = GetUserTraderLevel(trader.TraderId);
					if (userTraderLevel == null)
					{
						userTraderLevel = new UserTraderLevel
						{
							TraderId = trader.TraderId,
							LevelWm1 = 1,
							LevelWm2 = 1,
							LevelWm3 = 1,
							LevelWm4 = 1,
							LevelWm5 = 1,
							LevelWm6 = 1,
							LevelWm7 = 1,
							LevelWm8 = 1,
							LevelWm9 = 1,
							LevelWm10 = 1,
						};
						UserTraderLevelDictionary[trader.TraderId] = userTraderLevel;
						UserTraderLevelDao.Create(userTraderLevel);
					}
					userTrader.UserTraderLevel = userTraderLevel;
				}
			 }

			 ChangeTraderLevelByChangeMap();
        }

		public void ChangeTraderLevelByChangeMap()
		{
			 // Owned traders whose world map id is 0 are put on the current map in order of rank,
			 // highest first, and their info is recalculated for their level.
			 foreach(var userTrader in OwnedUserTraderList.Where(x => GetWordlMapIdByUserTrader(x) == 0).OrderByDescending(x => x.Trader.TraderRank))
			 {
			 	userTrader.CurrentWorldMapId = GetCurrentWorldMapId();
				UpdateTraderInfo(userTrader, userTrader.Level);
			 }
		}

		public void UpdateTraderNeverSleep()
		{
			// True when at least one active trader has the NeverSleep trader skill.
			TraderNeverSleep = GetActiveUserTraderList().Any(x => x.TraderSkill != null && x.TraderSkill.SkillId == TraderSkillId.NeverSleep);
		}
		#endregion
	}
}
