/*
 * Starts the game when the scene loads by chaining three steps through callbacks: the cloud
 * service, then the SQLite database, then the user service, each begun only when the previous one
 * reports back. Once those are up, a coroutine loads user data inside one database transaction and
 * then registers the remaining services and scene managers in the service container SC. The stored
 * "ixnetec_app_version" preference marks an existing install; it decides whether a cloud restore
 * is offered, whether the user is set up as new, and which database upgrade runs. The flags
 * _firstLaunch and _appUpdate are set during setup and read by later registration steps, while
 * _gameInited gates pause handling until loading finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using SQLite4Unity3d;
using Melsatra.Data;
using IXNETEC.Managers;
using IXNETEC.Models;
using IXNETEC.Services;
using Melsatra;
using Melsatra.iCloudService;
using IXNETEC.Business;
using UnityEngine.SceneManagement;

public class ProjectRoot : MonoBehaviour {
  public TTBSQLiteDatabaseService Database;
  public UserService UserService;
  public IAPService IAPService;

  public ApplicationSkin ApplicationSkin;
  public IXNETECApplicationDetails[] ApplicationDetailsSettings;

  /// <summary>
  /// Indexes ApplicationDetailsSettings by the skin's integer value, so the array must list entries
  /// in ApplicationSkin enum order and cover every value, or this throws an index error.
  /// </summary>
  public ApplicationDetails CurrentApplicationDetails
  {
    get
    { return ApplicationDetailsSettings[(int)this.ApplicationSkin]; }
  }

  private bool _firstLaunch;
  private bool _gameInited;
  private bool _appUpdate;

  private ViewManager _viewManager;

  protected ViewManager ViewManager
  {
    get
    {
      // Looks up the "ViewManager" scene object on first access and caches it; if that object is
      // absent, GetComponent is called on null and throws.
      if (_viewManager == null)
      {
        _viewManager = GameObject.Find("ViewManager").GetComponent<ViewManager>();
      }
      return _viewManager;
    }
  }

  private void Awake()
  {
    Application.targetFrameRate = 30;
    // Adds each skin's details to the static ApplicationDetails table once; the Has check skips
    // skins already present, for example when Awake runs again after a scene reload.
    foreach (var applicationSkin in System.Enum.GetValues(typeof(ApplicationSkin)))
    {
      var applicationSkinTyped = (ApplicationSkin)applicationSkin;
      if (!ApplicationDetails.Has(applicationSkinTyped))
      {
        ApplicationDetails.Add(applicationSkinTyped, ApplicationDetailsSettings[(int)applicationSkinTyped]);
      }
    }
    ApplicationDetails.CurrentSkin = this.ApplicationSkin;

    // Copies the version from the older "app_version" key into "ixnetec_app_version". Both the cloud
    // check and the database setup treat a missing "ixnetec_app_version" as a fresh install.
    if(PlayerPrefs.HasKey("app_version") && !PlayerPrefs.HasKey("ixnetec_app_version"))
    {
      PlayerPrefs.SetString("ixnetec_app_version", PlayerPrefs.GetString("app_version"));
    }

    // The user service is registered only when the database reports success, and the database is
    // registered only after the cloud step calls back.
    RegisteriCloudService(() =>
    {
      RegisterDatabase((success) =>
      {
        if (success)
        {
          RegisterUserService();
        }
      });
    });
  }

  private void RegisteriCloudService(System.Action cb = null)
  {
    iCloudService cloudServ = new iCloudService();
    cloudServ.Init();
    SC.RegisterSingleton<IiCloudService>(cloudServ);

    // With no stored version the install counts as fresh: any existing cloud backup is offered for
    // restore instead of uploading local data.
    if(PlayerPrefs.HasKey("ixnetec_app_version"))
    {
      if(PlayerPrefs.HasKey("last_icloud_date"))
      {
        var iCloudData = CommonCloudFunction.GetiCloudData("user.gamedata");
        var dateStr = iCloudData.GetStringByKey("last_icloud_date");
        // Uploads the local user database and records the date only when the upload succeeds; the
        // callback below runs without waiting for this result.
        cloudServ.AddDataToCloud(iCloudData, (result) =>
        {
          if(result)
          {
            PlayerPrefs.SetString("last_icloud_date", dateStr);
          }
        });
      }

      if (cb != null)
      {
        cb();
      }

    }
    else
    {
      cloudServ.GetFileFromCloud((data) =>
      {
      // A restore is offered only when the cloud data holds a "cloud_db" file entry.
      if (data != null && data.HasFileKey("cloud_db"))
      {
        var viewManager = GameObject.Find("ViewManager").GetComponent<ViewManager>();
        viewManager.iCloudBackupRestorePanelView.Show();
        viewManager.iCloudBackupRestorePanelView.Init((restore) =>
        {
          viewManager.iCloudBackupRestorePanelView.Close();
          if(restore)
          {
            CommonCloudFunction.RestoreDataFromCloud(data, "user.gamedata");
            // After restoring, the active scene is reloaded and cb is skipped, so startup begins
            // again in the new scene with the restored data.
            UnityEngine.SceneManagement.SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            return;
          }

          if (cb != null)
          {
            cb();
          }
        });

      }
      else
      {
        if (cb != null)
        {
          cb();
        }
      }
      });
    }
  }


  private void RegisterDatabase(System.Action<bool> cb = null)
  {
    // The unit of work is registered first because both connection handlers below resolve it from
    // SC.
    SC.RegisterSingleton<IUnitOfWork>(new UnitOfWork());
    Database = new TTBSQLiteDatabaseService();
    var dbInited = false;
    // Runs on the first connection and again on every reconnect, such as on resume; only the first
    // run migrates versions and reports success.
    Database.Connected += (connection) =>
    {
      IUnitOfWork uow;
      SC.TryResolve(out uow);

      if (!dbInited)
      {
        if (PlayerPrefs.HasKey("app_version") && !PlayerPrefs.HasKey("ixnetec_app_version")) {
          PlayerPrefs.SetString("ixnetec_app_version", PlayerPrefs.GetString("app_version"));
        }
        // A missing version key here means a fresh install, so the user is marked as new.
        if (!PlayerPrefs.HasKey("ixnetec_app_version"))
        {
          UserService.SetNewUser();
        }
        // Falls back to the current version when nothing is stored, so a fresh install compares
        // equal and _appUpdate stays false. A stored "1.2.5" against a current "1.3.0" sets
        // _appUpdate.
        var previousVersion = PlayerPrefs.GetString("ixnetec_app_version", IXNETECApplicationDetails.CurrentDetails.ApplicationVersion);
        if(previousVersion != IXNETECApplicationDetails.CurrentDetails.ApplicationVersion)
        {
          _appUpdate = true;
        }

        Debug.Log("previous version: " + previousVersion + ", current version: " + IXNETECApplicationDetails.CurrentDetails.ApplicationVersion);

        var appPrevVersion = ApplicationDetails.GetApplicationVersion(previousVersion);
        Database.Upgrade(appPrevVersion);

        // Only a three-part previous version whose first two parts are 1 and 2 flags the user; for
        // example [1,2,5] does, while [1,3,0] or [1,2] do not.
        if(appPrevVersion.Count == 3 && appPrevVersion[0] == 1 && appPrevVersion[1] == 2) {
          UserService.SetIsOldUserBefore1_3_0();
        }

        // The current version is stored only after the upgrade, so the next launch compares
        // against it and does not repeat this upgrade.
        PlayerPrefs.SetString("ixnetec_app_version", IXNETECApplicationDetails.CurrentDetails.ApplicationVersion);

        // The DAO extension methods read the unit of work and connection from these static fields,
        // so both must point at the live connection before any data access.
        IDataAccessObjectExtensionMethods.UnitOfWork = uow;
        uow.Connection = connection;
        IDataAccessObjectExtensionMethods.Connection = connection;
        dbInited = true;
        if (cb != null)
        {
          cb(true);
        }
      }
      else
      {
        IDataAccessObjectExtensionMethods.UnitOfWork = uow;
        uow.Connection = connection;
        IDataAccessObjectExtensionMethods.Connection = connection;
      }
    };

    // Clears the static connection references so no data access uses a closed connection.
    Database.Disconnected += () =>
    {
      IUnitOfWork uow;
      SC.TryResolve(out uow);
      IDataAccessObjectExtensionMethods.UnitOfWork = null;
      uow.Connection = null;
      IDataAccessObjectExtensionMethods.Connection = null;
    };
    // The handlers are attached before Init so any Connected event it raises reaches them.
    Database.Init("user.gamedata"
    , "app.gamedata"
    );
    SC.RegisterSingleton<TTBSQLiteDatabaseService>(Database);
  }

  // Update is called once per frame
  void Update ()
  {
    // Holding M and pressing T adds a "MajorTrade" buff to the user.
    if (Input.GetKey(KeyCode.M) && Input.GetKeyDown(KeyCode.T))
    {
      Debug.Log("1111111111111");
      UserService.AddUserBuff("MajorTrade", 1000f , 60);
    }
  }

  private void RegisterUserService()
  {
    // Replaces whatever UserService was assigned in the inspector with a fresh instance.
    UserService = new UserService();
    SC.RegisterSingleton<UserService>(UserService);

    // The language is initialised before the loading message is read, so the message comes out in
    // that language.
    UserService.InitLanguage();
    if(ViewManager.LoadingMessage != null)
    {
      ViewManager.LoadingMessage.text = UserService.GetInitLoadingMessage();
    }

    StartCoroutine(PreloadUserService());
  }

  private System.Collections.IEnumerator PreloadUserService()
  {
    // Each WaitForEndOfFrame lets a frame finish rendering, such as the loading message, before
    // the next block of work.
    yield return new WaitForEndOfFrame();

    RegisterSoundManager();

    yield return new WaitForEndOfFrame();

    Debug.Log(Application.persistentDataPath);
    UserService.SetLang(IXNETEC.Business.Translation.Language.zhcn, true);
    Debug.LogError("my专属log----------这里设置语言");
    RegisterStatisticsService();
    RegisterFacebookService();
    RegisterAdService();
    RegisterTapjoyManager();
    RegisterAppsFlyerService();

    Debug.Log("start loading!");
    Debug.Log(Application.persistentDataPath);
    
	  // The event service gets the region game code before user data is preloaded.
	  Melsatra.EventService.EventService.Instance.Init(GetGameCode());
    yield return StartCoroutine(UserService.PreloadAsync());

    // All the Init calls below run in one transaction that is committed after them; an already
    // open transaction is reused rather than nested.
    if (!Database.Connection.IsInTransaction) {
      Database.Connection.BeginTransaction();
    }

    // The first-launch check runs before the Init calls that create user records.
    _firstLaunch = UserService.CheckFirstLaunch();
    UserService.InitUserPlayer();
    UserService.InitAddUserWorldMap();
    UserService.InitAddAllUserAchievement();
    UserService.InitAddAllUserDecoration();
    UserService.InitUserDecorationType();
    UserService.InitUpdatePlayerSkill();
    UserService.UpdateTraderSkillAmount();
    UserService.InitAddAllUserTrader();
    UserService.InitUserTraderSpot(true);
    UserService.InitAddAllTraderInvestment();
    UserService.InitAddAllPlayerInvestment();
    UserService.InitAddUserPolice();
    UserService.InitUserMail();
    UserService.InitAddAllNewsRecord();
    UserService.InitUserDecorationTrader();
    UserService.InitUserRecommendTrader();
    UserService.InitAddAllUserBuff();
    UserService.InitAddAllUserStoreProductBundle();

    UserService.InitUserTutorial();
    UserService.InitAddAllUserPlayerCustom();
    UserService.InitAddUserInvestor();
    UserService.InitAddAllLend();
    UserService.InitAndAddQuest();
    UserService.InitUserData();
    UserService.InitFacebookInvite();
    UserService.UpdateCurrentEarnCoin();
    // For an updated app whose user finished the "FinishDialog" tutorial but has zero successful
    // trades, sets SuccessTrade to 2 and saves it.
    if(_appUpdate && UserService.IsTutorialFinished("FinishDialog") && UserService.UserStats != null && UserService.UserStats.SuccessTrade == 0)
    {
      var us = UserService.UserStats;
      us.SuccessTrade = 2;
      UserStatsDao.Save(us);
    }

    Database.Connection.Commit();
    Debug.Log("complete loading!");

    // Sets DOTween's capacity to 250 tweeners and 70 sequences.
    DOTween.SetTweensCapacity(250, 70);

    // These registrations come after the commit and read the flags set above: GameTimeManager uses
    // _firstLaunch, and ViewManager uses _appUpdate and _firstLaunch.
    RegisterSocialService();
    RegisterIAPService();
    RegisterIsoSortingManager();
    RegisterGameTimeManager();
    RegisterEffectManager();
    RegisterViewManager();
    RegisterNotificationService();

    UserService.InitCheckingAchievement();

    // The mail service keeps this connection; on resume it is handed the new connection again.
    Melsatra.MailService.MailService.Instance.Init(
      Database.Connection,
      SystemInfo.deviceUniqueIdentifier,
      GetGameCode()
    );

    // The first-launch tutorial event is sent only when a Tapjoy callback has been set.
    if(_firstLaunch && UserService.TapjoyTrackEventOnceCB != null)
    {
      UserService.TapjoyTrackEventOnceCB("tutorial_step_001_imyourinvestor", 1);
    }

    AppsFlyer.trackAppLaunch();

    // Set only at the very end, so pauses during loading are ignored.
    _gameInited = true;
  }

  /// <summary>
  /// The game code tells regions apart for the event and mail services. Skins that are neither JP
  /// nor KO use "ixnetec".
  /// </summary>
  public string GetGameCode()
  {
    // For example, the Japanese skin gives "ixnetec_jp", and any other skin except the Korean one
    // gives "ixnetec".
    var gameCode = "ixnetec";
    if (ApplicationSkin == ApplicationSkin.E1_TapTapTrillionaireJp)
    {
      gameCode = "ixnetec_jp";
    }
    else if (ApplicationSkin == ApplicationSkin.E2_TapTapTrillionaireKo)
    {
      gameCode = "ixnetec_ko";
    }
    return gameCode;
  }

  public void RegisterStatisticsService()
  {
    var statisticsService = new StatisticsService();
    SC.RegisterSingleton<StatisticsService>(statisticsService);
    statisticsService.Init();
  }

  public void RegisterAdService()
  {
    // Uses the IronSource component already in the scene rather than creating one.
    var ironSourceService = FindObjectOfType<Melsatra.AdsService.IronSourceService>() as Melsatra.AdsService.IAdsService;
    var clientConfig = new Melsatra.AdsService.ClientIronSourceConfig();
    clientConfig.UserId = SystemInfo.deviceUniqueIdentifier;
    clientConfig.AppVersion = CurrentApplicationDetails.ApplicationVersion;
    clientConfig.IronSourceAppKey = IXNETECApplicationDetails.CurrentDetails.IronSourceInfo.AppId;
    // Copies each zone name and its ID into the config; a repeated name keeps the last ID.
    foreach (var zoneInfo in IXNETECApplicationDetails.CurrentDetails.IronSourceInfo.ZoneInfo)
    {
      clientConfig.ZoneIdDictionary[zoneInfo.Name] = zoneInfo.ZoneID;
    }

    ironSourceService.Init(clientConfig, IXNETECApplicationDetails.CurrentDetails.EnableCheat);
    SC.RegisterSingleton<Melsatra.AdsService.IAdsService>(ironSourceService);
  }

  public void RegisterNotificationService()
  {
    var appInfo = IXNETECApplicationDetails.CurrentDetails.OneSignalInfo;
    var notifService = new NotificationService();
    SC.RegisterSingleton<NotificationService>(notifService);
    notifService.Init(appInfo.AppId, appInfo.GoogleProjectId);
  }

  public void RegisterSocialService()
  {
    var socialService = new SocialService();
    SC.RegisterSingleton<SocialService>(socialService);
    // When CanInitAtBegin is false, the service is registered but not initialised here.
    if (socialService.CanInitAtBegin()) {
      socialService.Init(UserService.GetSocialAchievementProgress(), null);
    }
  }

  public void RegisterIAPService()
  {
    IAPService = new IAPService();
    SC.RegisterSingleton<IAPService>(IAPService);
    // Needs the UserService created in RegisterUserService.
    IAPService.Init(UserService);
    Debug.Log("my专属log--------RegisterIAPService");
  }

  private void RegisterFacebookService()
  {
    var facebookService = new IXNETECFacebookService();
    SC.RegisterSingleton<IXNETECFacebookService>(facebookService);
    // Wraps the FacebookService component found in the scene.
    facebookService.Init(FindObjectOfType<Melsatra.SocialPlatformService.FacebookService>(), null);
  }

  private void RegisterGameTimeManager()
  {
    var gameTimeManager = GameObject.Find("GameTimeManager").GetComponent<GameTimeManager>();
    SC.RegisterSingleton<GameTimeManager>(gameTimeManager);
    gameTimeManager.Init(_firstLaunch);
    Debug.Log("my专属log--------RegisterGameTimeManager");
  }

  private void RegisterEffectManager()
  {
    var effectManager = GameObject.Find("EffectManager").GetComponent<EffectManager>();
    SC.RegisterSingleton<EffectManager>(effectManager);
    effectManager.Init();
    Debug.Log("my专属log--------RegisterEffectManager");
  }

  private void RegisterViewManager()
  {

    SC.RegisterSingleton<ViewManager>(ViewManager);
    ViewManager.Init(_appUpdate);
    // On first launch the tutorial starts at "AskForNameDialog".
    if (_firstLaunch)
    {
      UserService.CheckStartTutorial("AskForNameDialog");
    }
    Debug.Log("my专属log--------RegisterViewManager");
  }

  private void RegisterIsoSortingManager()
  {
    var isoSortingManager = GameObject.Find("IsoSortingManager").GetComponent<IsoSortingManager>();
    SC.RegisterSingleton<IsoSortingManager>(isoSortingManager);
    isoSortingManager.Init();
    Debug.Log("my专属log--------RegisterIsoSortingManager");
  }

  private void RegisterSoundManager()
  {
    var soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    SC.RegisterSingleton<SoundManager>(soundManager);
    soundManager.Init();
  }

  public void RegisterTapjoyManager()
  {
    var tapjoyManager = GameObject.Find("TapjoyUnity").GetComponent<TapjoyManager>();
    SC.RegisterSingleton<TapjoyManager>(tapjoyManager);
    tapjoyManager.Init(UserService);
  }

  public void RegisterAppsFlyerService()
  {
    var afService = new AppsFlyerService();
    SC.RegisterSingleton<AppsFlyerService>(afService);
    afService.Init();
  }

  void OnApplicationQuit()
  {
    QuitGame();
  }

  /// <summary>
  /// Shuts down for quit: clears IAP delegates, schedules local notifications, stops game time,
  /// closes the database, which clears the static connection references, then restores normal time
  /// scale and kills all tweens.
  /// </summary>
  public void QuitGame()
  {
    if (IAPService != null)
    {
      IAPService.ClearAllDelegate();
    }
    SC.Resolve<NotificationService>().ScheduleLocalNotification();
    SC.Resolve<GameTimeManager>().QuitGame();
    Database.Disconnect();
    Time.timeScale = 1;
    DOTween.Clear(true);
  }

  /// <summary>
  /// Tears down like QuitGame but without scheduling notifications, then destroys every GameObject,
  /// this one included, and reloads the current scene by build index.
  /// </summary>
  public void ResetGame()
  {
    var originScale = Time.timeScale;
    // Time is frozen during teardown and restored after LoadScene is called; the load itself
    // completes on a later frame.
    Time.timeScale = 0f;

    if (IAPService != null)
    {
      IAPService.ClearAllDelegate();
    }
    SC.Resolve<GameTimeManager>().QuitGame();
    Database.Disconnect();
    Database.GetFilePath("user.gamedata");

    var objs = FindObjectsOfType(typeof(GameObject));
    foreach (GameObject o in objs)
    {
      // Stops coroutines only on the first MonoBehaviour found on each object before destroying
      // it.
      var compo = o.GetComponent<MonoBehaviour>();
      if (compo != null)
      {
        compo.StopAllCoroutines();
      }
      Destroy(o);
    }
    DOTween.Clear(true);
    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    Time.timeScale = originScale;
  }

  /// <summary>
  /// On pause, stops game time and closes the database; on resume, reconnects, which rewires the
  /// connection references through the Connected handler, then resumes game time and any pending
  /// IAP promotion.
  /// </summary>
  void OnApplicationPause(bool pause)
  {
    if (!_gameInited)
    {
      return;
    }

    GameTimeManager gameTimeManager;
    SC.TryResolve(out gameTimeManager);
    if (pause)
    {
      Debug.Log("pause game");
      if (gameTimeManager != null)
      {
        gameTimeManager.PauseGame();
      }
      UserService.ResetConnection();
      if (Database != null)
      {
        Database.Disconnect();
      }
    }
    else
    {
      Debug.Log("resume game");
      if (Database != null)
      {
        Database.Connect();
      }
      // Read after Connect so the mail service gets the connection that was just opened.
      Melsatra.MailService.MailService.Instance.SetSQLiteConnection(Database.Connection);
      if (gameTimeManager != null)
      {
        gameTimeManager.ResumeGame(true);
      }
      ViewManager.ContinuePromotionIap();
    }
  }
}
