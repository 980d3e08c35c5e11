/*
 * Fixed character ids for the male and female player characters.
 */
namespace IXNETEC.Business
{
    public class PlayerCharacter
    {
        public const int MaleCharacterId = 101;
        public const int FemaleCharacterId = 201;
    }
}
