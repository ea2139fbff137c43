/*
 * At Awake, picks one texture per language for this object's renderer, using
 * LocaleManager.CurrentLang. The language must therefore be loaded before this component wakes.
 */
using UnityEngine;

public class LocaleTexture : MonoBehaviour {

    public Textures[] _localizedTextures;


    [System.Serializable]
    public class Textures
    {
        public string _lang;
        public Texture2D _locTexture;

        public string Lang
        {
            get { return _lang; }
        }

        public Texture2D LocTexture
        {
            get{ return _locTexture; }
        }
    }

	public static Texture2D GetTexture( LocaleTexture.Textures[] localizedTextures )
	{
		Textures defaultTexture = null;

		foreach ( Textures l in localizedTextures ) {
			if( l.Lang == "EN" ){
				// The last "EN" entry seen before a match is kept as the fallback; an exact match
				// of CurrentLang returns at once.
				defaultTexture = l;
			}
			if (l.Lang == LocaleManager.CurrentLang) {
				return l.LocTexture;
			}
		}

		if( defaultTexture != null ){
			return defaultTexture.LocTexture;
		}

        Debug.LogWarning("Missing Texture Locale Cfg!");

        return null;
	}

    public void Awake()
    {
		// Sets the shared material, so every renderer using that material shows the chosen
		// texture.
		renderer.sharedMaterial.mainTexture = GetTexture( _localizedTextures ); 
    }
}
