/*
 * Adds accessory, head, body and fire ids to CharacterAnimator and overrides
 * UpdateAnimationDictionary with an empty body, so calling it here does nothing.
 */
using UnityEngine;

public class AdvanceCharacterAnimator : CharacterAnimator
{
    //------------------------------------------------------------

    public int AccessoryId;
    public int HeadId;
    public int BodyId;
    public int FireId; //霹靂虎火焰ID

    //------------------------------------------------------------

    public override void UpdateAnimationDictionary(int characterId = 0, string body = "")
    {
    }
}
