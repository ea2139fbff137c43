// The prefabs and assets the game's code loads from Resources by path, as the game's project would hold them.
using UnityEngine;

public partial class GameScene
{
    /// <summary>
    /// Registers four resources by path, each built in full before it is added: whatever loads one
    /// of these paths finds the prefab with its components and children already attached.
    /// GameScene.Load calls this first, ahead of LocaleManager.LoadDatabase and before any scene
    /// object exists.
    /// </summary>
    public static void FillResources()
    {
        var ads = EngineHost.Prefab(new GameObject("AdsManager"));
        ads.AddComponent<AdsManager>();
        EngineHost.AddResource("Ads/AdsManager", ads);

        var analitics = EngineHost.Prefab(new GameObject("AnaliticsManager"));
        analitics.AddComponent<AnaliticsManager>();
        EngineHost.AddResource("Analitics/AnaliticsManager", analitics);

        EngineHost.AddResource("Popup/PopupController", PopupPrefab());
        EngineHost.AddResource("Databases/Locale/LocaleCfg/LangDatabaseCfgEN", EnglishDatabase());
    }

    // A root holding PopupCamera/Anchor/PopupController, hidden until a popup is asked for.
    static GameObject PopupPrefab()
    {
        // The nesting is root, then PopupCamera, then Anchor, then the PopupController object.
        // Only the root is returned, so the camera and the popup travel with it as one prefab.
        var root = EngineHost.Prefab(new GameObject("PopupController"));
        var camera = Node("PopupCamera", root);
        camera.AddComponent<Camera>();
        var popupObject = Node("PopupController", Node("Anchor", camera));
        // The object is deactivated before PopupController is added. Unity does not run a
        // component's Awake on an inactive object, so the controller does not wake while the
        // label, anchor and button fields below are still unset.
        popupObject.SetActive(false);
        var popup = popupObject.AddComponent<PopupController>();
        popup._titleTextLabel = Node("Title", popupObject).AddComponent<UILabel>();
        popup._mainTextLabel = Node("Text", popupObject).AddComponent<UILabel>();
        popup._backGroundAnchor = Node("Background", popupObject).AddComponent<UIAnchor>();
        popup._buttonSingle = Node("SingleButton", popupObject).AddComponent<UIButtonMessage>();
        popup._buttonYes = Node("YesButton", popupObject).AddComponent<UIButtonMessage>();
        popup._buttonNo = Node("NoButton", popupObject).AddComponent<UIButtonMessage>();
        // Each button's text label is a child named "Label" of that button's own object, not of
        // the popup.
        popup._buttonTextSingleLabel = Node("Label", popup._buttonSingle.gameObject).AddComponent<UILabel>();
        popup._buttonTextYesLabel = Node("Label", popup._buttonYes.gameObject).AddComponent<UILabel>();
        popup._buttonTextNoLabel = Node("Label", popup._buttonNo.gameObject).AddComponent<UILabel>();
        // The input blocker is a separate prefab with no parent, so it is not part of the returned
        // hierarchy.
        popup._inputBlocker = EngineHost.Prefab(new GameObject("InputBlocker"));
        return root;
    }

    /// <summary>
    /// Builds the English configuration from a flat array of alternating keys and texts.
    /// </summary>
    static LangDatabaseCfg EnglishDatabase()
    {
        var texts = new[] {
            "ok", "OK",
            "Player", "Player",
            "NoConnection", "No connection",
            "NoConnectionMessage", "Please check your internet connection and try again.",
            "LoginFailedTitle", "Login failed",
            "LoginFailed", "Facebook login failed. Please try again.",
            "PostSucessTitle", "Posted",
            "PostSucess", "Your post is on Facebook.",
            "AdsFailedTitle", "No video",
            "AdsFailed", "No video is available right now. Please try again later.",
            "SponsorCurrencyTitle", "Thank you!",
            "SponsorCurrency", "Our sponsor gave you",
            "SponsorCurrencyCoins", "coins",
            "MBZoneTitleText", "A word from our sponsor",
            "MBZoneLoadingText", "Loading...",
            "MBFlexTitleText", "A word from our sponsor",
            "MBFlexLoadingText", "Loading..." };
        var database = ScriptableObject.CreateInstance<LangDatabase>();
        // There is one entry per key and text pair. The 34 strings give 17 entries. With an odd
        // count, integer division would silently drop the last key.
        database.stringTable = new LocaleTextEntry[texts.Length / 2];
        for (int i = 0; i < database.stringTable.Length; i++)
        {
            // Entry i takes its key from slot 2i and its text from slot 2i+1. For example, i = 3
            // takes "NoConnectionMessage" from slot 6 and its message from slot 7.
            database.stringTable[i] = new LocaleTextEntry { key = texts[2 * i], text = texts[2 * i + 1] };
        }
        var font = EngineHost.Prefab(new GameObject("GameFont")).AddComponent<UIFont>();
        var englishFont = EngineHost.Prefab(new GameObject("EnglishFont")).AddComponent<UIFont>();
        var cfg = ScriptableObject.CreateInstance<LangDatabaseCfg>();
        cfg._langDB = database;
        // The default font is stored by object name, not as a reference to the font component.
        cfg._defaultFont = englishFont.name;
        // The single font entry maps the reference font "GameFont" to the English font, so text
        // set in the reference font is drawn with the English one.
        cfg._fontCfg = new[] { new FontCfg { _referenceFont = font, _fontToUse = englishFont } };
        return cfg;
    }
}
