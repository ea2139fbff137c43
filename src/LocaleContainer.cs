/*
 * Scene component listing language codes with their database configs. LocaleManager looks for it
 * first and uses Resources only when none is in the scene.
 */
using UnityEngine;
using System;


public class LocaleContainer : MonoBehaviour {

    public LocaleContainer.Locale[] _locales;


    public LocaleContainer.Locale[] Locales
    {
        get { return _locales; }
    }

    public LangDatabaseCfg GetLocaleDataBase( string lang )
    {
        LangDatabaseCfg returnValue = null;

        if( _locales.Length > 0 ){
            foreach (LocaleContainer.Locale l in _locales ) {
                // Only the stored code is upper-cased, so lang must already be upper case: "EN"
                // matches an entry "en", but "en" matches nothing. The first match wins, and no
                // match returns null.
                if( l.Lang.ToUpper() == lang ){
                    returnValue = l.LangDatabaseCfg;
                    break;
                }
            }
        }
        
        return returnValue;
    }

    [Serializable]
    public class Locale {
        public string _lang;
        public LangDatabaseCfg _langDatabaseCfg;

        public LangDatabaseCfg LangDatabaseCfg
        {
            get { return _langDatabaseCfg; }
        }

        public string Lang
        {
            get { return _lang; }
        }
    }

}
