using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward bar counting successful trades toward a token reward: the fill shows progress over the
/// target, and the owning panel fills in the texts and shows the claim button.
/// </summary>
public class IndexTradeWinBar : MonoBehaviour
{
    public Image ProgressBar;
    public Text RewardTokenAmountText;
    public Text RewardProcessText;
    public Button ClaimButton;

    /// <summary>
    /// Fills the bar by progress over target, capped at full; 3 of 10 gives 0.3. A target of 0 or
    /// less shows the bar full.
    /// </summary>
    public void UpdateBarProgress(int progress, int target)
    {
        ProgressBar.fillAmount = target <= 0 ? 1f : Mathf.Clamp01((float)progress / target);
    }
}
