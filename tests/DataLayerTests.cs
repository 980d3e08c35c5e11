/*
 * Checks the SQLite data layer against real files. Each test gets a fresh data folder through
 * GAME_DATA_DIR and a run of Player.Install. Open initialises the database and stores its
 * connection and a new unit of work in the static fields that the DAO extension methods use.
 * Dispose disconnects and clears those fields again. The tests cover the user tables of a fresh
 * save, that config DAOs return rows, a create, save and remove round trip, and upgrading an older
 * save file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using IXNETEC.Models;
using Melsatra.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test and calls Dispose after it, so each test gets its
    /// own folder and its own connection.
    /// </summary>
    public class DataLayerTests : IDisposable
    {
        private readonly TTBSQLiteDatabaseService _database = new TTBSQLiteDatabaseService();

        public DataLayerTests()
        {
            // A new GUID-named temp folder keeps one test's save files away from every other
            // test's.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
            Player.Install.Run();
        }

        /// <summary>
        /// Must run before any DAO call. The upgrade test first writes an old user file and only
        /// then calls it.
        /// </summary>
        private void Open()
        {
            _database.Init("user.gamedata", "app.gamedata");
            IDataAccessObjectExtensionMethods.Connection = _database.Connection;
            // These statics are shared by all DAO calls; Dispose sets them back to null so a later
            // test cannot reach a closed connection.
            IDataAccessObjectExtensionMethods.UnitOfWork = new UnitOfWork { Connection = _database.Connection };
        }

        public void Dispose()
        {
            _database.Disconnect();
            IDataAccessObjectExtensionMethods.Connection = null;
            IDataAccessObjectExtensionMethods.UnitOfWork = null;
        }

        /// <summary>
        /// The schema name is put straight into the query; "main" holds the user tables of
        /// user.gamedata.
        /// </summary>
        private List<string> TablesOf(string schema)
        {
            return _database.Connection.QueryScalars<string>("select name from " + schema + ".sqlite_master where type = 'table'");
        }

        [Fact]
        public void FreshSaveHasTheUserTables()
        {
            Open();

            var tables = TablesOf("main");
            Assert.Contains("user_player", tables);
            Assert.Contains("user_trader", tables);
            Assert.Contains("user_world_map", tables);
            Assert.Contains("user_tutorial", tables);
            // The config table world_map must not be in the user file's main schema.
            Assert.DoesNotContain("world_map", tables);
        }

        [Fact]
        public void EveryConfigDaoReadsTheShippedRows()
        {
            Open();

            // Finds every type in the models namespace whose name ends in Dao and does not start
            // with User. It calls each type's public static parameterless GetAll and counts the
            // rows returned. A type with no such method makes GetMethod return null, and the test
            // then fails on Invoke.
            var counts = typeof(AchievementDao).Assembly.GetTypes()
                .Where(t => t.Namespace == "IXNETEC.Models" && t.Name.EndsWith("Dao") && !t.Name.StartsWith("User"))
                .ToDictionary(t => t.Name, t => ((System.Collections.IEnumerable)t.GetMethod("GetAll", Type.EmptyTypes).Invoke(null, null)).Cast<object>().Count());

            // Only these DAOs must return rows; the other config DAOs only need GetAll to run.
            foreach (var dao in new[] { "WorldMapDao", "TraderDao", "TraderUpgradeDao", "SkillDao", "StoreProductDao", "AchievementDao", "QuestDao", "DailyBonusDao" })
            {
                Assert.True(counts[dao] > 0, dao + " read no rows");
            }
            // The general config holds exactly one row.
            Assert.Single(GeneralConfigDao.GetAll());
        }

        [Fact]
        public void UserRowRoundTripsThroughItsDao()
        {
            Open();
            UserAchievementDao.GetAll();
            var achievement = new IXNETEC.Business.UserAchievement { AchievementType = "TapCount", Rating = 0, Amount = 3 };

            achievement.Create();
            // Create gives the new row its id, so a nonzero id shows the insert happened.
            Assert.NotEqual(0, achievement.UserAchievementId);

            achievement.Amount = 7;
            achievement.Save();
            // The change is held by the shared unit of work until Commit, so the read-back comes
            // after the commit.
            IDataAccessObjectExtensionMethods.UnitOfWork.Commit();
            Assert.Equal(7, UserAchievementDao.GetAll().Single(x => x.UserAchievementId == achievement.UserAchievementId).Amount);

            achievement.Remove();
            IDataAccessObjectExtensionMethods.UnitOfWork.Commit();
            Assert.DoesNotContain(UserAchievementDao.GetAll(), x => x.UserAchievementId == achievement.UserAchievementId);
        }

        [Fact]
        public void UpgradeBringsAnOlderSaveUpToDate()
        {
            var path = _database.GetFilePath("user.gamedata");
            // Disposing the old connection releases the file before Open reads it.
            using (var old = new SQLite.SQLiteConnection(path))
            {
                // A user_world_map with only two columns stands for a save made before the later
                // columns existed.
                old.Execute("create table user_world_map (world_map_id integer primary key, user_coin bigint)");
            }

            Open();
            Assert.DoesNotContain("user_tutorial", TablesOf("main"));
            _database.Upgrade(new List<int> { 1, 2, 0 });

            // After Upgrade the missing table exists and the older table has gained the newer
            // columns.
            Assert.Contains("user_tutorial", TablesOf("main"));
            var columns = _database.Connection.GetTableInfo("user_world_map").Select(c => c.Name).ToList();
            Assert.Contains("is_key_earned", columns);
            Assert.Contains("offline_coin", columns);
        }
    }
}
