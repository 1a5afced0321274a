// Stand-in for the share/sign-in SDK's UMSocial and Platform (no share or sign-in service here):
// sign-in always fails with a message; a share succeeds (200) when its image file exists.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum Platform { SINA, QQ, QZONE, WEIXIN, WEIXIN_CIRCLE, TWITTER, FACEBOOK }

public static class UMSocial
{
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);
    public delegate void AuthDelegate(Platform platform, int stCode, Dictionary<string, string> message);
    public delegate void ShareBoardDismissDelegate();

    static ShareBoardDismissDelegate dismiss;

    public static void Authorize(Platform platform, AuthDelegate callback)
    {
        Debug.Log("UMSocial: authorize " + platform);
        callback?.Invoke(platform, 503, new Dictionary<string, string> { { "message", "no sign-in service here" } });
    }

    public static void DirectShare(Platform platform, string text, string imagePath, string title, string targetUrl, ShareDelegate callback)
    {
        bool ok = File.Exists(imagePath);
        Debug.Log("UMSocial: share to " + platform + " \"" + text + "\" image " + imagePath + (ok ? "" : " (missing)"));
        callback?.Invoke(platform, ok ? 200 : 404, ok ? "" : "image file not found: " + imagePath);
    }

    // The share board would let the user pick one platform; here the first listed one is chosen,
    // then the board closes (dismiss delegate).
    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, string title, string targetUrl, ShareDelegate callback)
    {
        DirectShare(platforms.Length > 0 ? platforms[0] : Platform.WEIXIN, text, imagePath, title, targetUrl, callback);
        dismiss?.Invoke();
    }

    public static void setDismissDelegate(ShareBoardDismissDelegate callback) => dismiss = callback;
}
