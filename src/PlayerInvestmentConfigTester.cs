using UnityEngine;
using IXNETEC.Business;
using IXNETEC.Views;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Init;

public class PlayerInvestmentConfigTester : BaseView
{
}
