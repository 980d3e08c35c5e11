/*
 * String names for the four custom item slots, also gathered in an array in the order Accessory,
 * Head, Body, Fire.
 */
namespace IXNETEC.Business
{
    public class PlayerCustomType
    {
        public const string Accessory = "Accessory";
        public const string Head = "Head";
        public const string Body = "Body";
        public const string Fire = "Fire";

        public static readonly string[] PlayerCustomTypeArr = {
            Accessory, Head, Body, Fire,
        };
    }
}
