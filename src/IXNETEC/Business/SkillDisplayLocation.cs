/*
 * Holds three string constants, Menu, Index and Bank, each equal to its own name.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    public class SkillDisplayLocation
    {
        public const string Menu = "Menu";
        public const string Index = "Index";
        public const string Bank = "Bank";
    }
}
