/*
 * Static store of localized strings and font settings for the current language.
 * LoadDatabase(string) picks a LangDatabaseCfg from a LocaleContainer in the scene, or from
 * Resources if there is none, and applies its font swaps. It then hands the config to
 * LoadDatabase(LangDatabaseCfg), which merges the entries into _textTable and sets Initialized.
 * GetString and GetUnformattedString read that table and fall back to the key itself.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Linq;

public static class LocaleManager {
	
	private static bool _initialized = false;
	private static Dictionary<string, string> _textTable;
	private static string _currentLang;
    private static FontCfg[] _currentFontCfg;
    private static string _currentDefaultFont;

	public static bool Initialized{
		get{ return _initialized; }
	}
	
	public static string CurrentLang{
		get{ return _currentLang; }
	}
    public static FontCfg[] CurrentFontCfg
    {
        get{ return _currentFontCfg; }
    }

    public static void LoadDatabase(string lang = ""){
        if( string.IsNullOrEmpty(lang) ){
            // An empty or omitted lang falls back to the device language from CurSystemLang.
            lang = CurSystemLang;
            Debug.Log( lang );
        }

        // Cleared before the lookup, so if no database is found below, GetString returns keys
        // unchanged until a later load succeeds.
        _initialized = false;
        
        LangDatabaseCfg database = null;

        LocaleContainer localeContainer = (LocaleContainer)UnityEngine.Object.FindObjectOfType(typeof(LocaleContainer));
        if( localeContainer != null )
        {
            database = localeContainer.GetLocaleDataBase( lang.ToUpper() );
        }
        else
        {
            // The asset name ends in the upper-cased language, so "en" loads "LangDatabaseCfgEN"
            // from that folder.
            database = Resources.Load("Databases/Locale/LocaleCfg/LangDatabaseCfg"+ lang.ToUpper(), typeof(LangDatabaseCfg)) as LangDatabaseCfg;   
        }
        
        if (database != null){
            foreach (FontCfg cfg in database.FontCfg )
            {
                cfg.ReferenceFont.replacement = cfg.fontToUse;
            }

            // Stored as passed, not upper-cased, and LocaleTexture compares against it exactly.
            _currentLang = lang;
            LoadDatabase(database);
        }else{
            Debug.LogError("lang database "+lang+" not found.");
        }
    }

    public static void LoadDatabase(LangDatabaseCfg database)
    {
        // The table is created once and not cleared here, so keys missing from a newly loaded
        // language keep the previous language's text.
        if(_textTable == null){
            _textTable = new Dictionary<string, string>();
        }

        foreach(LocaleTextEntry t in database.LangDB.stringTable){
            _textTable[t.key] = t.text;
        }

        _currentFontCfg = database.FontCfg;
        _currentDefaultFont = database.DefaultFont;

        _initialized = true;
    }

    private static void LoadAditionalFile(string file)
    {
        // Merges extra entries from a .txt or .csv file into the same table, with later values
        // overwriting earlier ones for the same key. Other extensions are ignored, and Initialized
        // is left unchanged.
        IDictionaryLanguageParser parser = DictionaryParserCreator.Create(file);
        if(parser != null){ 
            if(_textTable == null){
                _textTable = new Dictionary<string, string>();
            }
            List<LocaleTextEntry> entries = parser.Parse(file);
            foreach(LocaleTextEntry entry in entries){
                _textTable[entry.key] = entry.text;
            }
        }
    }
	
	public static string GetString(string key){

		string returnValue = key;

		// Before the first successful load, or for a null or empty key, the key itself is
		// returned. A known key yields its stored text, which may be null.
		if (!string.IsNullOrEmpty(key) && _initialized) 
		{
			if(_textTable.ContainsKey(key)){
				returnValue = _textTable[key];
			}
		}
		return returnValue;
	}
	
	public static string GetUnformattedString(string key){
       string returnValue = GetString(key);
        // A null stored text comes back as the key.
        if (returnValue == null)
            return key;
        
        int idTagPos = 0;
        while (returnValue.Contains("[#"))
        {
            idTagPos = returnValue.IndexOf("[#");
            // Each pass removes nine characters starting at the first "[#", so "ab[#1234567c"
            // becomes "abc". If fewer than nine characters remain from that point, Remove throws.
            returnValue = returnValue.Remove(idTagPos, 9);
        }

        return returnValue; 
	}


    public static string CurSystemLang
    {
        get
        {
            string _curSystemLang = string.Empty;
            AndroidJavaClass javaLocaleClass = new AndroidJavaClass("java/util/Locale");
            AndroidJavaObject localeObject = javaLocaleClass.CallStatic<AndroidJavaObject>("getDefault");
            AndroidJavaObject enLocale = javaLocaleClass.GetStatic<AndroidJavaObject>("US");
            string displayLanguage = localeObject.Call<string>("getDisplayLanguage", enLocale);

            SystemLanguage systemLanguage;
            try
            {
                // Enum.Parse matches the English display name against SystemLanguage names, for
                // example "French". Any name it cannot parse falls back to English.
                systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), displayLanguage);
            }
            catch
            {
                systemLanguage = SystemLanguage.English;
            }
            _curSystemLang = systemLanguage.ToString();
            Debug.Log("SELECTED LANGUAGE: " + _curSystemLang);

            if (_curSystemLang.Equals("Chinese"))
            {
                _curSystemLang = "zh";
            }
            else if (_curSystemLang.Equals("Japanese"))
            {
                _curSystemLang = "ja";
            }
            else if (_curSystemLang.Equals("Korean"))
            {
                _curSystemLang = "ko";
            }
            else if (_curSystemLang.Equals("Russian"))
            {
                _curSystemLang = "ru";
            }
            else if (_curSystemLang.Equals("Portuguese"))
            {
                _curSystemLang = "pt";
            }
            else if (_curSystemLang.Equals("French"))
            {
                _curSystemLang = "fr";
            }
            else if (_curSystemLang.Equals("Spanish"))
            {
                _curSystemLang = "es";
            }
            else
            {
                _curSystemLang = "en";
            }
            _curSystemLang = "en";

            // Returned upper-cased, the form that LocaleContainer and the Resources path expect.
            return _curSystemLang.ToUpper();
        }
    }

}
