/*
 * String states for a trader's actions, each value equal to its own name.
 */
namespace IXNETEC.Business
{
    public class TraderActionType
    {
        /// <summary>
        /// Idle and its variants: frenzy, stop, sleep and awake.
        /// </summary>
        public const string Idle = "Idle";
        public const string IdleFrenzy = "IdleFrenzy";
        public const string IdleStop = "IdleStop";
        public const string IdleSleep = "IdleSleep";
        public const string IdleAwake = "IdleAwake";
        /// <summary>
        /// Buy and sell each have a transition, a recommend state and a return state with a
        /// separate Fail variant.
        /// </summary>
        public const string BuyTransition = "BuyTransition";
        public const string BuyRecommend = "BuyRecommend";
        public const string SellTransition = "SellTransition";
        public const string SellRecommend = "SellRecommend";
        public const string BuyReturn = "BuyReturn";
        public const string BuyReturnFail = "BuyReturnFail";
        public const string SellReturn = "SellReturn";
        public const string SellReturnFail = "SellReturnFail";
        //Police Mechanism
        public const string Disabled = "Disabled";
        /// <summary>
        /// Police states, plus Jail with its transition; Disabled above belongs to the same group.
        /// </summary>
        public const string PoliceActive = "PoliceActive";
        public const string PoliceSuccess = "PoliceSuccess";
        public const string JailTransition = "JailTransition";
        public const string Jail = "Jail";
    }
}
