/*
 * Pairs a customer remark id with its text; both are public fields set by the constructor.
 */
using UnityEngine;

/// <summary>
/// お客つぶやき
/// </summary>
public class CustomerTweet
{
    public int Id;
     public string Content;
     
    public CustomerTweet(int id, string content)
    {
        this.Id = id;
        this.Content = content;
    }
}
