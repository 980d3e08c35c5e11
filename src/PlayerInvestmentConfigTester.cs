/*
 * Empty BaseView subclass that adds no fields or behaviour of its own.
 */
using UnityEngine;
using IXNETEC.Business;
using IXNETEC.Views;
using UnityEngine.UI;
using Melsatra;

public class PlayerInvestmentConfigTester : BaseView
{
}
