/*
 * Caches one AndroidJavaClass for the ad plugin so that JNI calls can reuse it. On Android the
 * calling thread is attached to the JVM before the class is returned, and other platforms get
 * null.
 */
using UnityEngine;

namespace SDKTools
{
    public class SdkMag
    {
        //由于AndroidJavaObject对象在析构的时候会申请从JVM释放字节码对象的引用,在多线程里面这种场景很常见,所以在这里进行优化缓存Android方法
        private static AndroidJavaClass androidClass;
        private static AndroidJavaClass getAndroidJavaClass()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidJNI.AttachCurrentThread ();
                if (androidClass == null)
                {
                    androidClass = new AndroidJavaClass ("com.ixlator.adplugin.AdPlugIn");
                }
                return androidClass;
            }
            return null;
        }
    }
}
