/*
 * GetLanguage and GetCountry forward to private helpers that return fixed strings whatever the
 * device.
 */
using UnityEngine;

public class LocalizationInfo {
	
	private static string APP_GetLanguage () {
		return "unkown_Language";
	}
	
	private static string APP_GetCountry () {
		return "unkown_Country";
	}
	
	public static string GetLanguage () {
		return APP_GetLanguage();
	}
	
	public static string GetCountry () {
		return APP_GetCountry();
	}
}
