/*
 * Picks a parser by file extension: ".txt" gives the text parser and ".csv" the CSV one. The match
 * is case-sensitive, and any other extension returns null.
 */
using UnityEngine;
using System.IO;

public class DictionaryParserCreator {
	public static IDictionaryLanguageParser Create(string fileName)
	{
		string fileExtension = Path.GetExtension(fileName);
		
		if(fileExtension.Equals(".txt")){
			return new TextDictionaryParser();
		}
		else if(fileExtension.Equals(".csv")){
			return new CsvDictionaryParser();
		}
		
		return null;
	}
}
