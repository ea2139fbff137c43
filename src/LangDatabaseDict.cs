/*
 * Asset storing a serialized list of symbol strings, exposed through Symbols.
 */
using UnityEngine;
using System.Collections.Generic;

public class LangDatabaseDict : ScriptableObject {

	public List<string> _symbols;

	public List<string> Symbols
	{
		get { return _symbols; }
		set { _symbols = value; }
	}
}
