// Stand-in for the older SQLite mapping that the Business classes still carry: a Table attribute taking
// the table's name, and the names of the config tables. Nothing maps the Business classes with it;
// the DAOs read the row classes of IXNETEC.Models.DB.
using System;

namespace OutdatedSQLite
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
        public TableAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class TableName
    {
        public const string SkillUpgrade = "skill_upgrade";
        public const string StartBundleSeq = "start_bundle_seq";
        public const string StoreProduct = "store_product";
        public const string StoreProductBundle = "store_product_bundle";
        public const string TapEvent = "tap_event";
        public const string TapEventNew = "tap_event_new";
        public const string TapSequence = "tap_sequence";
        public const string TaskGroup = "task_group";
        public const string TaskList = "task_list";
        public const string Trader = "trader";
        public const string TraderConfig = "trader_config";
        public const string TraderDialog = "trader_dialog";
        public const string TraderGetcha = "trader_getcha";
        public const string TraderGetchaConfig = "trader_getcha_config";
        public const string TraderInvestment = "trader_investment";
        public const string TraderInvestmentConfig = "trader_investment_config";
        public const string TraderSkill = "trader_skill";
        public const string TraderUpgrade = "trader_upgrade";
        public const string Translation = "translation";
        public const string TranslationNew = "translation_new";
    }
}
