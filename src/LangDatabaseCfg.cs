/*
 * Per-language asset that ties a string table to a default font name and a list of font swaps.
 * LocaleManager.LoadDatabase points each FontCfg's reference font at its fontToUse.
 */
using UnityEngine;

public class LangDatabaseCfg : ScriptableObject {

    public LangDatabase _langDB;
    public string       _defaultFont;
    public FontCfg[] _fontCfg;


    public LangDatabase LangDB
    {
        get{ return _langDB; }
    }

    public string DefaultFont
    {
        get{ return _defaultFont; }
    }

    public FontCfg[] FontCfg
    {
        get{ return _fontCfg; }
    }
}

[System.Serializable]
public class FontCfg
{
    public UIFont _referenceFont;
    public UIFont _fontToUse;

    public UIFont ReferenceFont
    {
        get{ return _referenceFont; }
    }
    public UIFont fontToUse
    {
        get{ return _fontToUse; }
    }
}
