using UnityEngine;
using Xunit;

public class SmallPartsTests
{
	[Fact]
	public void Job23_SocialNetworkButtonsCallTheAndroidPlugin()
	{
		Session.Start(5);
		Session.Do("click Facebook wall post", "click Twitter Post", "click Send Mail");
		Assert.Equal("Tellatix Studio, Inc. Facebook Plugin Test.", AndroidJavaClass.StaticFields["com.ratrodstudio.androidplugin.SocialNetworkManager.FB_POST_MSG"]);
		Assert.Contains("Android: com.ratrodstudio.androidplugin.RRAndroidPluginActivity.PostToFacebook()", Engine.Log);
		Assert.Contains("Android: com.ratrodstudio.androidplugin.SocialNetworkManager.twitterPostToWall(\"Tellatix Studio, Inc. Twitter Plugin Test.\")", Engine.Log);
		Assert.Contains("Android: com.ratrodstudio.androidplugin.SocialNetworkManager.sendEmail(\"Mail Subject\", \"Mail Body!\")", Engine.Log);
	}
}
