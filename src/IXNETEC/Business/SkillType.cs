/*
 * Holds four string constants; PlayerAllWorld and PlayerUnique do not match their values, which
 * are Player_All and Player_Unique.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    public class SkillType
    {
        public const string Player = "Player";
        public const string Trader = "Trader";
        public const string PlayerAllWorld = "Player_All";
        public const string PlayerUnique = "Player_Unique";
    }
}
