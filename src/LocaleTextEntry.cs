/*
 * Serializable key/text pair whose equality compares both fields while hashing uses only the key,
 * so equal entries always hash alike. A null key makes GetHashCode throw.
 */
using System;

[System.Serializable]
public class LocaleTextEntry{
	public string key;
	public string text;
	
	public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
		
        LocaleTextEntry entryObj = obj as LocaleTextEntry;
        // Casting to object makes this a reference check and avoids calling the overloaded ==
        // below.
        if ((object)entryObj == null) {
            return false;
        }

        return ((this.key == entryObj.key) && (this.text == entryObj.text));
	}
	
	public override int GetHashCode() {
        return this.key.GetHashCode();
	}
	
    /// <summary>
    /// Null equals only null; otherwise key and text are compared.
    /// </summary>
    public static bool operator ==(LocaleTextEntry a, LocaleTextEntry b) {
        if ((object)a == null || (object)b == null) {
            return (object)a == (object)b;
        }
        return ((a.key == b.key) && (a.text == b.text));
    }

    public static bool operator !=(LocaleTextEntry a, LocaleTextEntry b) {
        return !(a == b);
    }
}
