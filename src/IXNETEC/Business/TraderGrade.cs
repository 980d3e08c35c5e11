/*
 * Two grade strings, Premium and Normal, each equal to its name.
 */
namespace IXNETEC.Business
{
    public class TraderGrade
    {
        public const string Premium = "Premium";
        public const string Normal = "Normal";
    }
}
