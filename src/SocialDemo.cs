/*
 * Draws a social-login and sharing demo screen with IMGUI. It shows a title, a status label bound
 * to str, and one row per platform with a login button on the left and a share button on the
 * right. Login buttons call UMSocial.Authorize with a shared auth callback. Share buttons capture
 * a screenshot and pass its path to DirectShare. The callbacks write their results into str, which
 * the next OnGUI pass displays. Escape loads "Entry" and the back button loads "UmengDemo".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SocialDemo : MonoBehaviour
{
		public Texture2D texture;
		/// <summary>
		/// Status text shown under the title. It starts as "result" and the share and auth
		/// callbacks overwrite it.
		/// </summary>
		private string str = "result";
		
		
		
		public static void CaptureScreenshot(string name)
		{
				// On mobile platforms Unity writes a bare filename under persistentDataPath, which
				// is why the share calls build their image path from it.
				System.IO.File.Delete(Application.persistentDataPath + "/" + name);
				ScreenCapture.CaptureScreenshot(name);
		
		}
		
		// 截屏在帧末才写入文件，写好后再分享
		System.Collections.IEnumerator ShareWhenCaptured (Action share)
		{
				while (!System.IO.File.Exists (Application.persistentDataPath + "/Sceenshot.png")) {
						yield return null;
				}
				share ();
		}
		
		
		
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{
				// On Android the hardware back key also arrives as Escape.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.LoadLevel ("Entry");
				}
		}
		void OnGUI ()
		{
				// Button rows start at y = 200 and are 150 tall, so row n sits at 200 + n * 150;
				// for example, the WeChat row (n = 2) is at y = 500.
				int column = 200;
				int height = 150;
				
				// OnGUI can run several times a frame, and these styles and delegates are rebuilt
				// on every call.
				GUIStyle labelStyle = new GUIStyle();
				labelStyle.normal.background = null;
				labelStyle.normal.textColor = new Color(1, 1, 1);
				labelStyle.fontSize = 120;
				
				GUI.Label(new Rect(Screen.width / 2 -20, 0, Screen.width, 30), "U-Share", labelStyle);
				
				
				
				GUIStyle infoStyle = new GUIStyle();
				infoStyle.normal.background = null;
				infoStyle.normal.textColor = new Color(1, 1, 1);
				infoStyle.fontSize = 40;
				GUI.Label(new Rect(0, 100, Screen.width, 60), str, infoStyle);
				
				
				GUIStyle style = new GUIStyle();
				style.normal.background = null;
				style.normal.textColor = new Color (1, 1, 1);
				style.fontSize = 40;

				///////////////////////////分享


				
				
				UMSocial.ShareBoardDismissDelegate smDelegate = delegate (){
						//panel is closed
						Debug.Log("xxxxxx  dismiss");
				};
				
				UMSocial.ShareDelegate delegateShare = delegate(Platform platform, int stCode, string errorMsg) {
						// A status code of 200 counts as success. Any other code stores "fail"
						// plus the error message.
						if (stCode == 200) {
								Debug.Log ("xxxxxx  share success");
								str = "success";
								Debug.Log ("直接分享");
								
						} else {
								str = "fail" + errorMsg;
						}
			
				};
				
				

				
				//region authDelegate 授权代理
				UMSocial.AuthDelegate authDelegate = delegate(Platform platform, int stCode, Dictionary<string, string> message) {
						//根据指定平台获取授权信息，进行相关操作
						if (stCode == 200) {
								Debug.Log ("xxxxxx message=" + message.Count);

								// On success str lists every key:value pair in message after
								// "success", so the label shows the returned auth data.
								str = "success";
								foreach (KeyValuePair<string, string> pair in message)
								{
										string name = pair.Key;
										string authInfo = pair.Value;
										str = str + "   " + name + ":" + authInfo;
										Debug.Log ("xxxxxx key=" + pair.Key + "  value=" + pair.Value);
								}
						} else {
								// On failure the same pairs are appended after "fail=".
								str = "fail=";
								foreach (KeyValuePair<string, string> pair in message)
								{
										string name = pair.Key;
										string authInfo = pair.Value;
										str = str +  "   " + name + ":" + authInfo;
								}
						}
			
				};
				//endregion
				
				
				//新浪登录・分享
				if (GUI.Button (new Rect (0, column, Screen.width / 2, height), "新浪登录", style)) {
						// Each login button passes its platform and the shared authDelegate.
						UMSocial.Authorize (Platform.SINA, authDelegate);

				}
				if (GUI.Button (new Rect (Screen.width / 2, column, Screen.width / 2, height), "新浪分享", style)) {
						//截屏(需要在Android中进行相关配置)
						CaptureScreenshot ("Sceenshot.png");
						// The path must match the file just captured.
						StartCoroutine (ShareWhenCaptured (() => UMSocial.DirectShare (Platform.SINA,"Hello World", Application.persistentDataPath + "/Sceenshot.png", "", "", delegateShare)));
			
				}
				
				//qq登录 分享
				if (GUI.Button (new Rect (0, column + height, Screen.width / 2, height), "qq登录", style)) {
						UMSocial.Authorize (Platform.QQ, authDelegate);

				}
				if (GUI.Button (new Rect (Screen.width / 2, column + height, Screen.width / 2, height), "qq分享", style)) {
						//截屏(需要在Android中进行相关配置)
						CaptureScreenshot ("Sceenshot.png");
						StartCoroutine (ShareWhenCaptured (() => UMSocial.DirectShare (Platform.QQ,"Hello World", Application.persistentDataPath + "/Sceenshot.png", "", "", delegateShare)));
			
				}
				
				//微信登录 分享
				if (GUI.Button (new Rect (0, column + 2 * height, Screen.width / 2, height), "微信登录", style)) {
						UMSocial.Authorize (Platform.WEIXIN, authDelegate);
				}
				if (GUI.Button (new Rect (Screen.width / 2, column + 2 * height, Screen.width / 2, height), "微信分享", style)) {
						//截屏(需要在Android中进行相关配置)
						CaptureScreenshot ("Sceenshot.png");
						StartCoroutine (ShareWhenCaptured (() => UMSocial.DirectShare (Platform.WEIXIN,"Hello World", Application.persistentDataPath + "/Sceenshot.png", "", "", delegateShare)));
			
				}
				
				//twitter登录 分享
				if (GUI.Button (new Rect (0, column + 3 * height, Screen.width / 2, height), "twitter登录", style)) {
						UMSocial.Authorize (Platform.TWITTER, authDelegate);

				}
				if (GUI.Button (new Rect (Screen.width / 2, column + 3 * height, Screen.width / 2, height), "twitter分享", style)) {
						//截屏(需要在Android中进行相关配置)
						CaptureScreenshot ("Sceenshot.png");
						StartCoroutine (ShareWhenCaptured (() => UMSocial.DirectShare (Platform.TWITTER,"Hello World", Application.persistentDataPath + "/Sceenshot.png", "", "", delegateShare)));
			
				}
				
				//facebook登录 分享
				if (GUI.Button (new Rect (0, column + 4 * height, Screen.width / 2, height), "facebook登录", style)) {
						UMSocial.Authorize (Platform.FACEBOOK, authDelegate);

				}
				if (GUI.Button (new Rect (Screen.width / 2, column + 4 * height, Screen.width / 2, height), "facebook分享", style)) {
						//截屏(需要在Android中进行相关配置)
						CaptureScreenshot ("Sceenshot.png");
						StartCoroutine (ShareWhenCaptured (() => UMSocial.DirectShare (Platform.FACEBOOK,"Hello World", Application.persistentDataPath + "/Sceenshot.png", "", "", delegateShare)));
			
				}
				
				
				
				
				//直接分享截图
				if (GUI.Button (new Rect (Screen.width / 2 - 30, column + 5 * height, Screen.width, height), "打开分享面板", style)) {
						//设定分享展示的面板
						Platform[] platList = new Platform[] { Platform.QQ, Platform.QZONE, Platform.SINA, Platform.WEIXIN, Platform.WEIXIN_CIRCLE};
						
						// The panel lists five platforms and shares the screenshot path, but no
						// capture happens here. Its image is whatever file a share button last
						// saved.
						UMSocial.setDismissDelegate(smDelegate);
						//调用分享组件
						UMSocial.OpenShareWithImagePath(platList, "Hello World", Application.persistentDataPath + "/Sceenshot.png", "umeng", "http://www.umeng.com/", delegateShare);
				}
				


				// Anchored to the bottom-left by subtracting the row height from Screen.height.
				if (GUI.Button (new Rect (0, Screen.height - height, Screen.width / 2, height), "back", style)) {
						Application.LoadLevel ("UmengDemo");
				}
		
		}
}
