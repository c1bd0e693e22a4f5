/*
 * Adds Money through GameData when a story completes, skipped or not. A non-empty Message is a
 * format string, so "Paid {0}" with 100 gives "Paid 100".
 */
using System;
using UnityEngine;

[Serializable]
public class MoneyReward : IOnComplete
{
    public int Money = 100;
    public string Message = "";

    public void CheckRequirements(Story story)
    {
    }

    public void OnComplete(Story story, bool skipped)
    {
        string message = Message;

        if (message != string.Empty)
        {
            message = string.Format(message, Money);
        }

        GameManager.GameData.ModifyMoney(Money, message);
    }
}
