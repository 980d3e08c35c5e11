/// <summary>
/// The builds of the game. The values index ProjectRoot.ApplicationDetailsSettings, so that array
/// must list the details in this order.
/// </summary>
public enum ApplicationSkin
{
	E0_Default,
	E1_TapTapTrillionaireJp,
	E2_TapTapTrillionaireKo
}
