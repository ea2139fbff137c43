/*
 * Asset holding the key/text entries that LocaleManager copies into its lookup table.
 */
using UnityEngine;

public class LangDatabase : ScriptableObject {

	public LocaleTextEntry[] stringTable;

}
