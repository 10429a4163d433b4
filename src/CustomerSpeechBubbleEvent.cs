/*
 * Pairs a customer speech bubble's id with its text, both set once by the constructor.
 */
using UnityEngine;

/// <summary>
/// 顧客吹き出しイベント
/// </summary>
public class CustomerSpeechBubbleEvent
{
    public int Id;
    public string Content;

    public CustomerSpeechBubbleEvent(int id, string content)
    {
        this.Id =  id;
        this.Content = content;
    }
}
