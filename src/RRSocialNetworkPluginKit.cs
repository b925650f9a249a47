/*
 * Static wrappers that send Facebook, Twitter and email requests to Android Java classes through
 * AndroidJavaClass. Class names are built from the package prefix in SNPluginCONST.
 */
using UnityEngine;

public class RRSocialNetworkPluginKit : System.IDisposable 
{
	public RRSocialNetworkPluginKit()
	{
	}
	
	void System.IDisposable.Dispose()
	{
	}
	
	public static void postToFacebookWall(string fbMessage)//AndroidPlatform only!
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass(SNPluginCONST.PLUGIN_PKG+".SocialNetworkManager");
		AndroidJavaClass activityClass = new AndroidJavaClass(SNPluginCONST.PLUGIN_PKG+".RRAndroidPluginActivity");
		// The message goes into a static field of SocialNetworkManager rather than being passed to
		// PostToFacebook, so it must be set before that call.
		pluginClass.SetStatic("FB_POST_MSG",fbMessage);
		activityClass.CallStatic("PostToFacebook");
	}
	
	public static void postToTwitter(string tweetmsg)
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass(SNPluginCONST.PLUGIN_PKG+".SocialNetworkManager");
		pluginClass.CallStatic("twitterPostToWall",tweetmsg);
	}

	public static void sendMail(string subject, string body)
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass(SNPluginCONST.PLUGIN_PKG+".SocialNetworkManager");
		pluginClass.CallStatic("sendEmail",subject,body);
	}
}
