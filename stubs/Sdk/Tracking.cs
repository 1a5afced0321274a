// Stand-in for the analytics SDK's Tracking singleton (no analytics service here): calls are logged.
using UnityEngine;

public class Tracking
{
    public static readonly Tracking Instance = new Tracking();

    public void init(string appKey, string channelId) => Debug.Log("Tracking: init appKey=" + appKey + " channel=" + channelId);
    public void login(string accountId) => Debug.Log("Tracking: login " + accountId);
    public void register(string accountId) => Debug.Log("Tracking: register " + accountId);
}
