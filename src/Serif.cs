/*
 * One line of dialogue: an id, the speaking character and the text, set by the constructor.
 */
using UnityEngine;

/// <summary>
/// セリフ
/// </summary>
public class Serif
{
	public int Id;
	public Constants.CCharacter Speaker;
	public string Content;

	public Serif(int id, Constants.CCharacter speaker, string content)
	{
		this.Id = id;
		this.Speaker = speaker;
		this.Content = content;
	}
}
