/*
 * Contract that turns a named file into a list of locale text entries.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IDictionaryLanguageParser  {

    List<LocaleTextEntry> Parse(string fileName);
}
