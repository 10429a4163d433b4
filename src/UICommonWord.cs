/*
 * Holds one UI text entry under a key, with one text each in JAWord, ENWord and CHSWord; choosing
 * the language is left to the caller.
 */
using UnityEngine;

/// <summary>
/// UI共通のワード
/// </summary>
public class UICommonWord
{
	public int Id;
	public string Key;
	public string JAWord;
	public string ENWord;
	public string CHSWord;
 
	public UICommonWord(int id, string key, string jaWord, string enWord, string chsWord)
	{
		this.Id = id;
		this.Key = key;
		this.JAWord = jaWord;
		this.ENWord = enWord;
		this.CHSWord = chsWord;
	}
}
