/*
 * Reads a key/value file line by line into locale entries. Each line is split at its first ';', or
 * at its first ',' when it has no ';', so "A,b;c" gives key "A,b" and text "c".
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class CsvDictionaryParser : IDictionaryLanguageParser {

	#region IDictionaryLanguageParser implementation

	public List<LocaleTextEntry> Parse (string fileName)
	{
		List<LocaleTextEntry> entries = new List<LocaleTextEntry>();
		if(fileName != null){
			TextReader reader = null;
			try{
				reader = new StreamReader(fileName);
				while(reader.Peek() != -1){
					string line = reader.ReadLine();
					int splitIndex = line.IndexOf(';');
					if(splitIndex == -1){
						splitIndex = line.IndexOf(',');
					}
					LocaleTextEntry entry = new LocaleTextEntry();
					// A blank line, or one with neither separator, leaves splitIndex at -1, so
					// Substring throws. The catch then stops reading, and entries parsed before
					// that line are still returned.
					entry.key = line.Substring(0, splitIndex);
					entry.text = line.Substring(splitIndex + 1);
					entries.Add(entry);
				}
				reader.Close();
			}catch(Exception e){
				if(reader != null) reader.Close();
				Debug.LogError("Error at: "+fileName+" ("+e.Message+") - Probably wrong line ending, blank lines or missing key/value separator.");
			}
		}
		return entries;
	}

	#endregion
}
