/*
 * TableMgr is a lazily created singleton MonoBehaviour that holds two kinds of data: read-only
 * game tables loaded from CSV resources, and the player's mutable progress, social and event
 * state. The instance getter calls Init, which builds a host GameObject, sets file and prefs
 * names, allocates the player-side lists and default settings, and then loads settings from file.
 * LoadInfoData later fills the config tables and reads one constant from them. InitDefaultPlayer
 * then builds a fresh player with a starter stock. IsDirExists and CreatePath check and create the
 * config directory that Init resolves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using static Plugins.NativePlugin.NativePlugin;

using Odnoklassniki;

public partial class TableMgr : MonoBehaviour
{
    /// <summary>
    /// Plain public limits with field initialisers; the shown code only declares them.
    /// </summary>
    public int maxKeyCount = 3;
    public int maxHeartCount = 5;
    /// <summary>
    /// Both start at -1; nothing in the shown code assigns them.
    /// </summary>
    public int clearEventLevelCount = -1;
    public int clearEventId = -1;

    private bool isNoThreadSave = true;

    /// <summary>
    /// ObscuredInt comes from the anti-cheat library and keeps its value encoded in memory, so a
    /// memory editor cannot find the plain number.
    /// </summary>
    private ObscuredInt tmpmarathoncount = 0;
    private ObscuredInt marathonkey = 1;

    /// <summary>
    /// Both statics are assigned only inside Init's guard, so there is at most one host object and
    /// one component per run unless they are cleared elsewhere.
    /// </summary>
    private static GameObject go;
    private static TableMgr _instance;

    /// <summary>
    /// Config tables from mainstruct down to winstreakgotrewardarr are filled by LoadInfoData and
    /// stay null until it runs. The exceptions are persarr, pantheoninfo, friend, gift, marathon
    /// and sale lists and winstreakgotrewardarr, which Init allocates empty first.
    /// </summary>
    public List<StructInfo> mainstruct;
    public List<StructInfo> specialstruct;
    public List<ConstInfo> constarr;
    public List<StoreInfo> storearr;
    public List<StoreSpecialInfo> storespecialarr;
    public List<SpecialOfferInfo> specialofferarr;
    public List<SpecialOfferStartInfo> specialofferstartarr;
    public List<OfferProgressInfo> offerprogressinfo;
    public List<StoreBonusInfo> storebonusarr;
    public List<StoreSoftInfo> storesoftarr;
    public List<SoftGeneratorInfo> soft2generatorarr;
    public List<SoftGeneratorInfo> soft1generatorarr;
    public List<SoftReloadVer> softreloadarr;
    public List<BoosterUnlockedInfo> boosterunlockedarr;
    public List<PersUnlockedInfo> persunlockedarr;
    public List<EventUnlockedInfo> eventunlockedinfo;
    public List<EventCollectionInfo> eventcollectioninfo;
    public List<AmuletInfo> amuletinfo;
    public List<ChestLevelInfo> chestlevelinfo;
    public List<ChestInfo> chest1info;
    public List<AchievInfo> achievinfo;
    public List<FriendInfo> friendarr;
    public List<FriendInfo> friendlcarr;
    public List<GiftInfo> giftinfo;
    /// <summary>
    /// marathoncsvinfo is read from the MarathonInfo table, while marathoninfo is a separate
    /// runtime list that Init starts empty.
    /// </summary>
    public List<MarathonInfo> marathoncsvinfo;
    public List<MarathonData> marathoninfo;
	public List<PantheonInfo> pantheoninfo;
    public List<SaleQueue> cursaleinfo;
    public List<SaleQueue> selsaleinfo;
    public List<SaleQueue> nextsaleinfo;
    public List<SaleQueue> selnextsaleinfo;
    public List<MarathonResultData> marathonresultinfo;
    public List<ActiveGiftInfoData> activegiftinfo;
    public List<DailyBonusInfo> dailybonusarr;
    public List<DailySurpriceInfo> levellosesurpricearr;
    public List<LevelOutOfMovesInfo> leveloutofmovesarr;
    public List<PersInfo> persarr;
    public List<WinStreakInfo> winstreakarr;
    public List<WinStreakGotReward> winstreakgotrewardarr;
	
	public List<string> keyforsend;
    public List<string> usedkeysenderarr;
    public List<string> keysenderarr;
    
    public List<string> asklife;
    public List<string> usedasklifearr;
    public List<string> sendlife;
    public List<string> usedsendlifearr;

    public List<TipsInfo> tipsarr;

    public List<LocPointsInfo> locpoints;

    public List<PantheonPointsInfo> pantheonpoints;
	
    public List<int> invitedvkfriendsarr;
    public List<int> askedvkfriendsarr;
    public List<string> invitedokfriendsarr;
    public List<string> askedokfriendsarr;
    public List<string> invitedfbfriendsarr;
    public List<string> askedfbfriendsarr;

    public List<ContentInfo> contentinfo;

    /// <summary>
    /// Init assigns these names once; they are private, so only TableMgr code can change where data
    /// and settings are stored.
    /// </summary>
    private string datafilename;
    private string datafilenamebak;
    private string datafilenamebakonstart;
    private string settingsfilename;
    private string dataprefsname;
    private string settingsprefsname;

    public GameSettings settings;

    public PlayerData player;
    public List<PlayerBonusData> playerbonusarr;
    public List<PlayerSoftData> playersoftarr;
    public List<PlayerStoreSpecialData> playerstorespecialarr;
    public List<LevelData> levelarr;
    /// <summary>
    /// Unlike the other player lists, this one is allocated in LoadInfoData, not Init, so it is
    /// null until the tables are loaded.
    /// </summary>
    private List<LevelData> star3countcheckarr;
    public List<ActiveTipsData> distipsarr;
    public List<int> disdtdtipsarr;
    public List<PlayerAchievData> achivarr;
    public List<PlayerAchivActionData> achivactarr;
    public List<DisableLevelComixData> disablelevelcomixarr;
    public List<DisableLevelChestData> disablelevelchestarr;
    public List<DisableLevelChestData> disablelevelsoarr;
    public List<ActiveEventData> activeeventarr;
    public List<EventCollectData> eventcollectarr;
    public List<PlayerAmuletData> amuletarr;
    public List<PurchaseResultData> purchaserr;
    public List<PlayerPersData> playerpersarr;
    public List<MarathonPlayerResultData> playermarathonresultarr;

    public List<LevelsComplexityInfo> levelcomplexityarr;
    public List<PlayerChestInfo> playerchestinfo;
    public List<PlayerPantheonInfo> playerpantheonarr;
    public List<int> dispsk;

    /// <summary>
    /// Both flags start false; the shown code never sets them.
    /// </summary>
    private bool canSaveData = false;
    private bool comparedServerData = false;

    /// <summary>
    /// Resolved by Utilites.GetPathConfig in Init and read by IsDirExists and CreatePath through
    /// the singleton.
    /// </summary>
    private string pathConfig;
    public List<LogInfo> loglist;

    public Player gpPlayer;
    public Purchase lostPurchase;
    public int lostMoney;

    private int infinitelifetime;

    public Complexity complexity;
    public int downcomplcount;

    public List<int> tipsanal;

    private int activemarathonid;
    /// <summary>
    /// Init sets this to marathonlinehor, so a marathon type is defined before any marathon data
    /// arrives.
    /// </summary>
    private MarathonType activemarathontype;
    private int activemaratontimeend;
    private int serversynctime;
    private int timetonextmarathon;
    private MarathonType nextmarathontype;
    public bool marathonchecked;

    private int couponlosestage;
    private int couponloselevel;
    private int couponlosecount;

    private int couponpersprice;

    private List<PlayerBonus> couponBonusList;

    public List<RewardPlayer> purchaserlist;

    public int selectuserindex = -1;
    private bool checkserverafterpause;
    private bool waitsociallogin;

    public int playeramuletcount;
    public int playerbonuscount;
    public int playerbuildcount;

    public int playerpantheonspeechshow;

    public ServerInfo topinfo;
    public PantheonPlayerType selectusertype;
    
    public List<PlayerPantheonInfo> playerpantheoncashe;
    /// <summary>
    /// Init sets this to an empty array rather than null, so code that walks it sees zero entries
    /// before anything is cached.
    /// </summary>
    private string[] savestrcashearr;

    private List<TestChestInfo> testdict;
    

    /// <summary>
    /// Every access calls Init, but Init does nothing once _instance exists, so repeated reads
    /// return the same component. If deleted is set before the first creation, the getter returns
    /// null.
    /// </summary>
    public static TableMgr instance
    {
        get
        {

            Init();
            return _instance;
        }
    }

    /// <summary>
    /// The guard needs both conditions: an existing instance, or the deleted flag, blocks creation.
    /// AddComponent runs the component's own Awake and OnEnable before the assignments below, so
    /// those callbacks would see unset fields. The host object is not marked to survive scene loads
    /// here.
    /// </summary>
    public static void Init()
    {
        if (_instance == null && !deleted)
        {
            go = new GameObject("TableMgr");
            _instance = go.AddComponent<TableMgr>();
            _instance.datafilename = "player.data";
            _instance.datafilenamebak = "player.bak";
            _instance.datafilenamebakonstart = "playeronstart.bak";
            _instance.settingsfilename = "settings.data";
            _instance.dataprefsname = "player_main";
            _instance.settingsprefsname = "settings_main";
            // SetDefault runs before LoadSettingsFromFile at the end of Init, so defaults are
            // already in place when the file is read.
            _instance.settings = new GameSettings();
            _instance.settings.SetDefault();
            _instance.levelarr = new List<LevelData>();
            _instance.playerbonusarr = new List<PlayerBonusData>();
            _instance.playersoftarr = new List<PlayerSoftData>();
            _instance.playerstorespecialarr = new List<PlayerStoreSpecialData>();
            _instance.invitedvkfriendsarr = new List<int>();
            _instance.askedvkfriendsarr = new List<int>();
            _instance.invitedokfriendsarr = new List<string>();
            _instance.askedokfriendsarr = new List<string>();
            _instance.invitedfbfriendsarr = new List<string>();
            _instance.askedfbfriendsarr = new List<string>();
            _instance.friendarr = new List<FriendInfo>();
            _instance.friendlcarr = new List<FriendInfo>();
            _instance.giftinfo = new List<GiftInfo>();
            _instance.marathoninfo = new List<MarathonData>();
            _instance.marathonresultinfo = new List<MarathonResultData>();
            _instance.cursaleinfo = new List<SaleQueue>();
            _instance.selsaleinfo = new List<SaleQueue>();
            _instance.nextsaleinfo = new List<SaleQueue>();
            _instance.selnextsaleinfo = new List<SaleQueue>();
            _instance.activegiftinfo = new List<ActiveGiftInfoData>();
            _instance.amuletarr = new List<PlayerAmuletData>();
            _instance.persarr = new List<PersInfo>();
            _instance.purchaserr = new List<PurchaseResultData>();
            _instance.playerpersarr = new List<PlayerPersData>();
            _instance.playermarathonresultarr = new List<MarathonPlayerResultData>();
            _instance.playerchestinfo = new List<PlayerChestInfo>();
            _instance.distipsarr = new List<ActiveTipsData>();
            _instance.disdtdtipsarr = new List<int>();
            _instance.achivarr = new List<PlayerAchievData>();
            _instance.achivactarr = new List<PlayerAchivActionData>();
            _instance.usedkeysenderarr = new List<string>();
            _instance.keysenderarr = new List<string>();
            _instance.keyforsend = new List<string>();
            _instance.usedasklifearr = new List<string>();
            _instance.sendlife = new List<string>();
            _instance.usedsendlifearr = new List<string>();
            _instance.asklife = new List<string>();
            _instance.disablelevelcomixarr = new List<DisableLevelComixData>();
            _instance.disablelevelchestarr = new List<DisableLevelChestData>();
            _instance.disablelevelsoarr = new List<DisableLevelChestData>();
            _instance.activeeventarr = new List<ActiveEventData>();
            _instance.eventcollectarr = new List<EventCollectData>();

            // This is assigned before LoadSettingsFromFile runs, so the directory path is known by
            // the time settings are read.
            _instance.pathConfig = Utilites.GetPathConfig();
            _instance.tipsanal = new List<int>();

            _instance.activemarathontype = MarathonType.marathonlinehor;

            _instance.couponBonusList = new List<PlayerBonus>();
            _instance.purchaserlist = new List<RewardPlayer>();

            _instance.winstreakgotrewardarr = new List<WinStreakGotReward>();

            _instance.pantheoninfo = new List<PantheonInfo>();
            _instance.playerpantheonarr = new List<PlayerPantheonInfo>();
            _instance.playerpantheoncashe = new List<PlayerPantheonInfo>();

            _instance.dispsk = new List<int>();

            // This placeholder player has empty strings, so gpPlayer is never null after Init.
            _instance.gpPlayer = new Player(string.Empty, string.Empty);
            _instance.loglist = new List<LogInfo>();

            _instance.savestrcashearr = new string[0];

            // This is the last step, after every field it could touch has been set.
            LoadSettingsFromFile();

        }
    }

    /// <summary>
    /// Each line goes through the instance getter first, which guarantees Init has run, then writes
    /// through _instance. Calling this again reloads and replaces every table. That includes
    /// persarr and pantheoninfo, whose empty lists from Init are discarded.
    /// </summary>
    public static void LoadInfoData()
    {
        instance.mainstruct = _instance.GetCSVArray<StructInfo>("Tables/Structure");
        instance.specialstruct = _instance.GetCSVArray<StructInfo>("Tables/SpecialStructure");
        instance.constarr = _instance.GetCSVArray<ConstInfo>("Tables/ConstInfo");
        instance.storearr = _instance.GetCSVArray<StoreInfo>("Tables/StoreInfo");
        instance.storespecialarr = _instance.GetCSVArray<StoreSpecialInfo>("Tables/StoreSpecialInfo");
        // Sorted ascending by gamecount read as an int.
        instance.storearr.Sort((StoreInfo el1, StoreInfo el2) => { return ObjectToInt(el1.gamecount).CompareTo(ObjectToInt(el2.gamecount)); });
        // Unlike storearr, these tables keep the row order returned by GetCSVArray.
        instance.specialofferarr = _instance.GetCSVArray<SpecialOfferInfo>("Tables/SpecialOffer2");
        instance.specialofferstartarr = _instance.GetCSVArray<SpecialOfferStartInfo>("Tables/SpecialOffer2Start");
        instance.storebonusarr = _instance.GetCSVArray<StoreBonusInfo>("Tables/StoreBonus");
        instance.offerprogressinfo = _instance.GetCSVArray<OfferProgressInfo>("Tables/OfferProgress");
        instance.storesoftarr = _instance.GetCSVArray<StoreSoftInfo>("Tables/StoreSoft");
        instance.soft1generatorarr = _instance.GetCSVArray<SoftGeneratorInfo>("Tables/Soft1Generator");
        instance.soft2generatorarr = _instance.GetCSVArray<SoftGeneratorInfo>("Tables/Soft2Generator");
        instance.boosterunlockedarr = _instance.GetCSVArray<BoosterUnlockedInfo>("Tables/BoosterUnlocked");
        instance.softreloadarr = _instance.GetCSVArray<SoftReloadVer>("Tables/SoftReloadVer");
        instance.persunlockedarr = _instance.GetCSVArray<PersUnlockedInfo>("Tables/PersUnlocked");
        instance.eventunlockedinfo = _instance.GetCSVArray<EventUnlockedInfo>("Tables/EventUnlocked");
        instance.eventcollectioninfo = _instance.GetCSVArray<EventCollectionInfo>("Tables/EventCollection");
        instance.contentinfo = _instance.GetCSVArray<ContentInfo>("Tables/DownloadContent");
        instance.dailybonusarr = _instance.GetCSVArray<DailyBonusInfo>("Tables/DailyBonus");
        instance.tipsarr = _instance.GetCSVArray<TipsInfo>("Tables/Tips");
		instance.locpoints = _instance.GetCSVArray<LocPointsInfo>("Tables/LocPoints");
        instance.pantheonpoints = _instance.GetCSVArray<PantheonPointsInfo>("Tables/PantheonPoints");
        instance.amuletinfo = _instance.GetCSVArray<AmuletInfo>("Tables/AmuletInfo");
        instance.achievinfo = _instance.GetCSVArray<AchievInfo>("Tables/AchievInfo");
        instance.chestlevelinfo = _instance.GetCSVArray<ChestLevelInfo>("Tables/ChestLevelInfo");
        instance.chest1info = _instance.GetCSVArray<ChestInfo>("Tables/ChestInfo");
        instance.levellosesurpricearr = _instance.GetCSVArray<DailySurpriceInfo>("Tables/LevelLoseInfo");
        instance.persarr = _instance.GetCSVArray<PersInfo>("Tables/PersInfo");
        instance.leveloutofmovesarr = _instance.GetCSVArray<LevelOutOfMovesInfo>("Tables/LevelOutOfMovesInfo");
        instance.marathoncsvinfo = _instance.GetCSVArray<MarathonInfo>("Tables/MarathonInfo");
        instance.levelcomplexityarr = _instance.GetCSVArray<LevelsComplexityInfo>("Tables/LevelsComplexity");
        instance.winstreakarr = _instance.GetCSVArray<WinStreakInfo>("Tables/WinStreak");
        instance.pantheoninfo = _instance.GetCSVArray<PantheonInfo>("Tables/PantheonInfo");

        // This is recreated on every call, so any entries from an earlier load are dropped.
        instance.star3countcheckarr = new List<LevelData>();

        // A purchase with empty token and productId so lostPurchase is non-null after loading.
        instance.lostPurchase = new Purchase
        {
            token = string.Empty,
            productId = string.Empty,
        };
        // This runs after every table, constarr included, has been loaded; the result is cached in
        // infinitelifetime.
        instance.infinitelifetime = GetConst("infinitelifetime");
    }

    /// <summary>
    /// This replaces any existing player with a default PlayerData and a starter stock. Five line,
    /// lightning, bomb and multicolor boosters get 3 each, and four tool boosters get 2 each, so
    /// 5×3 + 4×2 = 23 items. One pers00 card is added, and the bonus and build counters are reset
    /// to zero. playeramuletcount and the other player lists are not touched here.
    /// </summary>
    public static void InitDefaultPlayer()
    {
        instance.player = new PlayerData();
        instance.player.SetDefault();
        instance.player.GetConst();
        // AddPlayerBonusCount and AddPersCard update the player lists allocated in Init, so Init
        // must have run, which the instance access above ensures.
        AddPlayerBonusCount(PlayerBonus.linehor, 3, true);
        AddPlayerBonusCount(PlayerBonus.linevert, 3, true);
        AddPlayerBonusCount(PlayerBonus.lightning, 3, true);
        AddPlayerBonusCount(PlayerBonus.bomb, 3, true);
        AddPlayerBonusCount(PlayerBonus.multicolor, 3, true);
        AddPlayerBonusCount(PlayerBonus.hammer, 2, true);
        AddPlayerBonusCount(PlayerBonus.hand, 2, true);
        AddPlayerBonusCount(PlayerBonus.fan, 2, true);
        AddPlayerBonusCount(PlayerBonus.dynamite, 2, true);
        AddPersCard(PersType.pers00, 1);
        instance.playerbonuscount = 0;
        instance.playerbuildcount = 0;
    }

    /// <summary>
    /// Returns true only when the directory at pathConfig exists. If an IOException is thrown, it
    /// is logged and the method returns false; it never creates anything.
    /// </summary>
    bool IsDirExists()
    {
        string fullPath = instance.pathConfig;
        bool ret = false;

        try
        {
            if (Directory.Exists(fullPath))
            {
                ret = true;
            }
        }
        catch (IOException ex)
        {
            Debug.LogError("========>can't create dir [" + fullPath + "] =>error: " + ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// On web builds this returns at once and creates no folder. Otherwise it creates the directory
    /// only when it is missing. An IOException is logged and swallowed, while other exception
    /// types, such as access denial, propagate to the caller.
    /// </summary>
    void CreatePath()
    {
		if (Service.IsWebApp)
		{
			return;
		}
		
        string fullPath = instance.pathConfig;

        try
        {
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
                Debug.Log("Players directory [" + fullPath + "] created");
            }
        }
        catch (IOException ex)
        {
            Debug.LogError("========>can't create dir [" + fullPath + "] =>error: " + ex.Message);
        }
    }
}
