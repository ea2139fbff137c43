/*
 * Reads key=value lines into locale entries, trimming double quotes from both ends of the value.
 * The key is kept as written, so A = "x" gives key "A " and text ' "x', because only the trailing
 * quote is at an end.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class TextDictionaryParser : IDictionaryLanguageParser {
	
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
					
                    // Only the first '=' splits, so an '=' inside the text stays in it.
                    string[] tmp = line.Split(new char[] { '=' }, 2);

					LocaleTextEntry entry = new LocaleTextEntry();
					entry.key = tmp[0];

                    // A line with no '=' splits into a single part, so tmp[1] throws. The catch
                    // then stops reading, and the entries parsed so far are returned.
                    entry.text = tmp[1].Trim(new char[] { '\"' });					
                    entries.Add(entry);
				}
				reader.Close();
			}catch(Exception e){
				if(reader != null) reader.Close();
				Debug.LogError(e.Message);
			}
		}
		return entries;
	}

	#endregion
}
