/*
 * Pairs a message text with a counter that starts at zero.
 */
using UnityEngine;

internal class GestureMessage
{
    public GestureMessage(string text)
    {
        timeToLiveCounter = 0;
        Text = text;
    }
    public int timeToLiveCounter;
    public string Text;
}
