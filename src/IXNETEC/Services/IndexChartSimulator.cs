/*
 * Tallies how index-chart recommendations turn out by running the chart and offers many times with
 * random numbers. A 20-point chart moves one step at a time using random moves driven by the
 * current pattern. Each company then gets a weighted-random recommendation that matches the
 * current index price. ProgressChart is one step of the loop: it shifts the chart, counts down
 * held offers, then buys new offers and claims finished ones. Each recommendation id gets a
 * session count and a high/low count in SimulationResultDict. The constructor builds every lookup
 * and seeds the chart, so it must run before anything else.
 */
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using UnityEngine;

namespace IXNETEC.Services
{
    public class IndexChartSimulator
    {
        /// <summary>
        /// Highest and lowest IndexPrice over all pattern rows; ClampIndexValue keeps every
        /// generated point between them.
        /// </summary>
        public long IndexChartMax { get; set; }
        public long IndexChartMin { get; set; }
        
        public IEnumerable<IndexChartPattern> IndexChartPatternList;
        /// <summary>
        /// Each PatternId maps to its rows, one per index price. Rows are found by exact price with
        /// First(), which throws when no row matches, so every pattern needs a row for each price
        /// the chart can reach.
        /// </summary>
        public Dictionary<int, List<IndexChartPattern>> IndexChartPatternDict { get; set; }
        /// <summary>
        /// Holds the PatternType of each pattern's first row; GenerateNextIndextPoint reads it to
        /// avoid moving from a Stable row to another Stable pattern.
        /// </summary>
        public Dictionary<int, string> IndexChartPatternToTypeDict { get; set; }
        public Dictionary<long, List<IndexRecommendationConfig>> IndexPriceToRecommendationDict { get; set; }
        /// <summary>
        /// Lookup from company id to trading price to the configs that may appear, read by
        /// GenerateNextIndexRecommendation.
        /// </summary>
        public Dictionary<int, Dictionary<long, List<IndexRecommendationConfig>>> IndexCompanyToIndexPriceToRecommendationDict { get; set; }
        public Dictionary<int, IndexRecommendationConfig> IndexRecommendationDict { get; set; }
        
        public List<UserIndexCompany> UserIndexCompanyList { get; set; }
        public Dictionary<int, IndexCompany> IndexCompanyDict { get; set; }
        
        /// <summary>
        /// Holds one counter per config id, all created in the constructor; CountSession and
        /// CountResult index it directly, so an unknown id throws.
        /// </summary>
        public Dictionary<int, IndexPriceSumulationResult> SimulationResultDict { get; set; }

        public string DebugText { get; set; }

        public UserIndexChart UserIndexChart { get; set; }

        public IndexChartSimulator(IEnumerable<IndexCompany> allCompanies, IEnumerable<IndexChartPattern> allPatterns, IEnumerable<IndexRecommendationConfig> allRecommendations)
        {
            // ToDictionary throws on duplicate company ids, and the same holds for duplicate
            // config ids below.
            IndexCompanyDict = allCompanies.ToDictionary(x => x.IndexCompanyId);
            // Every company starts unlocked with no lots, so the first step gives each one a
            // recommendation.
            UserIndexCompanyList = allCompanies.Select(x => new UserIndexCompany { IndexCompanyId = x.IndexCompanyId, IndexCompany = x, IsUnlocked = true }).ToList();
            
            IndexChartPatternList = allPatterns;
            IndexChartPatternDict = allPatterns.GroupBy(x => x.PatternId).ToDictionary(x => x.Key, x => x.ToList());
            IndexChartPatternToTypeDict = new Dictionary<int, string>();
            foreach (var patternId in IndexChartPatternDict.Keys)
            {
                IndexChartPatternToTypeDict.Add(patternId, IndexChartPatternDict[patternId].First().PatternType);
            }

            // Max and Min throw when the pattern list is empty.
            IndexChartMax = allPatterns.Max(x => x.IndexPrice);
            IndexChartMin = allPatterns.Min(x => x.IndexPrice);

            IndexRecommendationDict = allRecommendations.ToDictionary(x => x.IndexRecommendationConfigId);
            IndexCompanyToIndexPriceToRecommendationDict = allRecommendations.GroupBy(x => x.IndexCompanyId).ToDictionary(x => x.Key, x => x.GroupBy(y => y.IndexTradingPrice).ToDictionary(z => z.Key, z => z.ToList()));
            IndexPriceToRecommendationDict = allRecommendations.GroupBy(x => x.IndexTradingPrice).ToDictionary(x => x.Key, x=> x.ToList());
            
            SimulationResultDict = allRecommendations.GroupBy(x => x.IndexRecommendationConfigId).ToDictionary(x => x.Key, x => new IndexPriceSumulationResult());
            
            UserIndexChart = new UserIndexChart();
            // CurrentPattern starts at 0, so this call takes the seeding branch and fills all 20
            // points.
            UpdateUserIndexChart(UserIndexChart);
            DebugText = string.Empty;
        }

        /// <summary>
        /// Order matters: the chart moves first, so countdowns and new recommendations use the
        /// fresh price. A config with TargetPriceRefreshCount 3 is generated and bought on step 1,
        /// and counts down to 2 and then 1. On step 4 it reaches 0, the price is recorded and it is
        /// claimed in that same step.
        /// </summary>
        public void ProgressChart()
        {
            UpdateUserIndexChart(UserIndexChart);
            UpdateUserIndexRecommendations(1, UserIndexChart.ChartIndexCurrent);
            foreach (var indexCompany in UserIndexCompanyList)
            {
                // A company with no lot, or one just claimed, is bought again; a held lot is
                // claimed once its countdown hits 0.
                if (indexCompany.OwnedLots == 0 || indexCompany.IsClaimed)
                {
                    SimulateBuyOffer(indexCompany);
                }
                else if (indexCompany.RemainRefreshCount == 0 && !indexCompany.IsClaimed)
                {
                    SimulateClaimOffer(indexCompany);
                }
            }
        }

        private long GenerateNextIndextPoint(long currentValue, UserIndexChart userIndexChart)
        {
            // Returns the next chart value by reading the current pattern's row at the current
            // price.
            var currentPricePattern = IndexChartPatternDict[userIndexChart.CurrentPattern].Where(x => x.IndexPrice == currentValue).First();
            // When the pattern's step budget is used up, another pattern is chosen at random. If
            // the current row is Stable, Stable patterns are excluded. Ordering by Random.value
            // picks a uniform candidate, and First throws if none are left.
            if (userIndexChart.RemainPatternCount <= 0)
            {
                var isStableTrend = currentPricePattern.PatternType == "Stable";
                userIndexChart.CurrentPattern = IndexChartPatternDict.Keys.Where(x => x != userIndexChart.CurrentPattern && (!isStableTrend || IndexChartPatternToTypeDict[x] != "Stable")).OrderBy(x => Random.value).First();
                currentPricePattern = IndexChartPatternDict[userIndexChart.CurrentPattern].Where(x => x.IndexPrice == currentValue).First();
                // The new step budget comes from the new pattern's row at the same price.
                userIndexChart.RemainPatternCount = currentPricePattern.PatternCount;
            }

            // A flat move keeps the value but still uses up one step of the pattern.
            if (Random.Range(0f, 1f) <= currentPricePattern.PriceFlatChance)
            {
                userIndexChart.RemainPatternCount--;
                return ClampIndexValue(currentValue);
            }

            var moveUp = Random.Range(0f, 1f) <= currentPricePattern.PriceRiseChance;
            // The int overload of Random.Range leaves out the upper bound, so the move is 1 to
            // MaxUnitChange units. For example, unit 50 with max 3 gives 50, 100 or 150.
            var indexChange = currentPricePattern.ChangePriceUnit * Random.Range(1, currentPricePattern.MaxUnitChange + 1);

            userIndexChart.RemainPatternCount--;
            return ClampIndexValue(currentValue + (moveUp ? indexChange : -indexChange));
        }

        private long ClampIndexValue(long currentValue)
        {
            if (currentValue > IndexChartMax)
                return IndexChartMax;
            if (currentValue < IndexChartMin)
                return IndexChartMin;

            return currentValue;
        }

        /// <summary>
        /// Seeds the chart on first use; after that it shifts the points left by refreshCount and
        /// generates new points for the tail.
        /// </summary>
        public void UpdateUserIndexChart(UserIndexChart userIndexChart, int refreshCount = 1)
        {
            if (userIndexChart.CurrentPattern == 0)
            {
                var firstPattern = IndexChartPatternList.First();
                userIndexChart.CurrentPattern = firstPattern.PatternId;
                // Point 0 is the first pattern row's price, and each later point grows out of the
                // one before it.
                for (int i = 0; i < 20; i++)
                {
                    if (i == 0)
                        userIndexChart.SetIndexPointValue(i, firstPattern.IndexPrice);
                    else
                        userIndexChart.SetIndexPointValue(i, GenerateNextIndextPoint(userIndexChart.GetIndexPointValue(i - 1), userIndexChart));
                }
            }
            else
            {
                // New tail points continue from NextChartIndex10, and each one after that
                // continues from the point just written.
                var prevValue = userIndexChart.NextChartIndex10;
                for (int i = 0; i < 20; i++)
                {
                    var indexPoint = i + refreshCount;
                    if (indexPoint < 20)
                    {
                        // The source index i + refreshCount is always ahead of i, so it is read
                        // before being overwritten. With refreshCount 1, points 1–19 move to 0–18
                        // and point 19 is newly generated.
                        userIndexChart.SetIndexPointValue(i, userIndexChart.GetIndexPointValue(indexPoint));
                    }
                    else
                    {
                        userIndexChart.SetIndexPointValue(i, GenerateNextIndextPoint(prevValue, userIndexChart));
                        prevValue = userIndexChart.GetIndexPointValue(i);
                    }
                }
            }
        }

        public void UpdateUserIndexRecommendations(int refreshCount, long currentIndexPrice)
        {
            foreach (var indexCompany in IndexCompanyDict.Values)
            {
                // First throws if the company is missing from UserIndexCompanyList; the
                // constructor builds that list from the same companies.
                var userIndexCompany = UserIndexCompanyList.Where(x => x.IndexCompanyId == indexCompany.IndexCompanyId).First();
                if (userIndexCompany.IsUnlocked)
                {
                    if (userIndexCompany.OwnedLots > 0)
                    {
                        if (userIndexCompany.RemainRefreshCount > 0)
                        {
                            userIndexCompany.RemainRefreshCount--;
                        }
                            
                        // Records the outcome price once, when the countdown reaches 0; the
                        // ResultIndexPrice == 0 check stops later steps from overwriting it.
                        if (userIndexCompany.RemainRefreshCount == 0 && userIndexCompany.ResultIndexPrice == 0)
                        {
                            userIndexCompany.ResultIndexPrice = currentIndexPrice;
                        }
                    }
                    else if (userIndexCompany.IsClaimed || userIndexCompany.OwnedLots == 0)
                    {
                        GenerateNextIndexRecommendation(userIndexCompany, currentIndexPrice);
                    }
                }
            }
        }

        private void GenerateNextIndexRecommendation(UserIndexCompany userIndexCompany, long indexTradingPrice)
        {
            List<IndexRecommendationConfig> appearableRecommendations = null;
            Dictionary<long, List<IndexRecommendationConfig>> priceToRecommendations;
            if (IndexCompanyToIndexPriceToRecommendationDict.TryGetValue(userIndexCompany.IndexCompanyId, out priceToRecommendations))
            {
                priceToRecommendations.TryGetValue(indexTradingPrice, out appearableRecommendations);
            }
            // With no config for this company at this exact price, the company's state is cleared
            // and its recommendation set to null, so SimulateBuyOffer skips it.
            if (appearableRecommendations == null || appearableRecommendations.Count == 0)
            {
                userIndexCompany.CurrentIndexRecommendationId = 0;
                userIndexCompany.RemainRefreshCount = 0;
                userIndexCompany.OwnedLots = 0;
                userIndexCompany.BuyPrice = 0;
                userIndexCompany.IsClaimed = false;
                userIndexCompany.ResultIndexPrice = 0;
                userIndexCompany.CurrentIndexRecommendation = null;
                return;
            }

            // Weighted pick: with chances 1 and 3 the sum is 4; a roll of 2.5 passes the running
            // totals 1 and then 4 and selects the second config.
            float sumAppearChance = appearableRecommendations.Sum(x => x.AppearChance);
            float chance = Random.Range(0, sumAppearChance);
            float currentChanceTotal = 0;

            IndexRecommendationConfig indexRecommendation = null;
            foreach (var appearableRecommendation in appearableRecommendations)
            {
                currentChanceTotal += appearableRecommendation.AppearChance;
                if (chance <= currentChanceTotal)
                {
                    indexRecommendation = appearableRecommendation;
                    break;
                }
            }

            // If no running total reached the roll, one config is picked uniformly at random
            // instead.
            if (indexRecommendation == null)
            {
                indexRecommendation = appearableRecommendations.OrderBy(x => Random.value).First();
            }
                
            userIndexCompany.CurrentIndexRecommendationId = indexRecommendation.IndexRecommendationConfigId;
            // The countdown starts from the config's TargetPriceRefreshCount, and
            // UpdateUserIndexRecommendations lowers it by one each step.
            userIndexCompany.RemainRefreshCount = indexRecommendation.TargetPriceRefreshCount;
            userIndexCompany.OwnedLots = 0;
            userIndexCompany.BuyPrice = 0;
            userIndexCompany.IsClaimed = false;
            userIndexCompany.CurrentIndexRecommendation = indexRecommendation;
        }

        /// <summary>
        /// Holds one lot and counts a session for the current config; does nothing when no
        /// recommendation exists.
        /// </summary>
        public void SimulateBuyOffer(UserIndexCompany userIndexCompany)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null)
                return;
            userIndexCompany.OwnedLots = 1;
            CountSession(userIndexCompany.CurrentIndexRecommendationId);
        }
        
        public void SimulateClaimOffer(UserIndexCompany userIndexCompany)
        {
            // Needs a non-null CurrentIndexRecommendation; a result equal to the target counts as
            // high.
            var isHigh = userIndexCompany.ResultIndexPrice >= userIndexCompany.CurrentIndexRecommendation.TargetIndexPrice;
            CountResult(userIndexCompany.CurrentIndexRecommendationId, isHigh);
            
            // IsClaimed with zero lots makes the next step generate a new recommendation, and that
            // call clears IsClaimed again.
            userIndexCompany.IsClaimed = true;
            userIndexCompany.OwnedLotType = null;
            userIndexCompany.OwnedLots = 0;
            userIndexCompany.BuyPrice = 0;
            userIndexCompany.ResultIndexPrice = 0;
        }

        public void CountSession(int id)
        {
            SimulationResultDict[id].TotalSessions++;
        }

        public void CountResult(int id, bool isHigh)
        {
            if (isHigh)
            {
                SimulationResultDict[id].Highs++;
            }
            else
            {
                SimulationResultDict[id].Lows++;
            }
        }

        /// <summary>
        /// Builds a semicolon-separated table with one row per config id and logs it. When
        /// writeToFile is set, it also writes the table to IndexChartSimulationResult.txt in the
        /// working directory.
        /// </summary>
        public void PrintResult(bool writeToFile)
        {
            var result = "CheckId;Total;Highs;Lows" + System.Environment.NewLine;
            foreach (var id in SimulationResultDict.Keys)
            {
                result += $"{id};{SimulationResultDict[id].TotalSessions};{SimulationResultDict[id].Highs};{SimulationResultDict[id].Lows}{System.Environment.NewLine}";
            }
            
            Debug.Log(result);
            if (writeToFile)
            {
                Debug.LogError("Simulation Finished");
                System.IO.File.WriteAllText("IndexChartSimulationResult.txt", result);
            }
            else
            {
                Debug.Log(result);
            }
        }

        /// <summary>
        /// Returns true only when every config id has at least 100 sessions, and also when there
        /// are no ids at all.
        /// </summary>
        public bool CanFinishSimulation()
        {
            var result = true;
            var text = "Chart Simulation Progress: " + System.Environment.NewLine;
            foreach (var id in SimulationResultDict.Keys)
            {
                if (SimulationResultDict[id].TotalSessions < 100)
                {
                    result = false;
                    text += $"Id: {id}, Sessions: {SimulationResultDict[id].TotalSessions}{System.Environment.NewLine}";
                }
            }

            return result;
        }
    }
    
    /// <summary>
    /// Counters for one recommendation config: purchases, plus claimed outcomes split into high and
    /// low.
    /// </summary>
    public class IndexPriceSumulationResult
    {
        public int TotalSessions { get; set; }
        public int Highs { get; set; }
        public int Lows { get; set; }
    }
}
