/*
 * Pairs an id with the text of one remark for the sister event.
 */
using UnityEngine;

/// <summary>
/// 姉イベントのつぶやき
/// </summary>
public class SisterEventTweet
{
    public int Id;
    public string Content;

    public SisterEventTweet(int id, string content)
    {
        this.Id = id;
        this.Content = content;
    }
}
