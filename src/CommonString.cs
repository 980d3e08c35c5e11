/// <summary>
/// Key names shared by the cloud backup code and PlayerPrefs. AppVersion_1_6_0 and AppVersion hold
/// the same version value and are read as a fallback pair during sync.
/// </summary>
public class CommonString {
    public const string CloudDB = "cloud_db";
    public const string AppVersion_1_6_0 = "app_version";
    public const string AppVersion = "ixnetec_app_version";
    public const string HasCheatedKey = "has_cheated";
    public const string IsOldUserBefore1_3_0Key = "old_user_before_1_3_0";
    public const string DontShowMarginalAlertKey = "dont_show_marginal_alert_key";
    public const string StorePanelFacebookShareKey = "store_panel_facebook_share_completed";
    public const string LANGUAGE_SETTING = "language_setting";
    public const string LastiCloudDate = "last_icloud_date";
    public const string NewUser = "new_user";

}
