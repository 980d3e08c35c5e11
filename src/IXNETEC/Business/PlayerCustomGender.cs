/*
 * Gender values for custom items, where Both marks an item usable by either gender.
 */
namespace IXNETEC.Business
{
    public class PlayerCustomGender
    {
        public const string Male = "Male";
        public const string Female = "Female";
        public const string Both = "Both";
    }
}
