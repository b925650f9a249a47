/*
 * Runs scripted sessions through three scenes and checks what they leave behind: the Android
 * plugin calls logged by the share buttons, the anchors of a dragged panel, and the labels and
 * planet rotation of game mode -1.
 */
using UnityEngine;
using Xunit;

public class SmallPartsTests
{
	[Fact]
	public void Job23_SocialNetworkButtonsCallTheAndroidPlugin()
	{
		Session.Start(5);
		// Each click must leave its exact Android call in Engine.Log, and the wall post sets a
		// message field before calling the post method.
		Session.Do("click Facebook wall post", "click Twitter Post", "click Send Mail");
		Assert.Contains("Android: com.ratrodstudio.androidplugin.SocialNetworkManager.FB_POST_MSG = \"Tellatix Studio, Inc. Facebook Plugin Test.\"", Engine.Log);
		Assert.Contains("Android: com.ratrodstudio.androidplugin.RRAndroidPluginActivity.PostToFacebook()", Engine.Log);
		Assert.Contains("Android: com.ratrodstudio.androidplugin.SocialNetworkManager.twitterPostToWall(\"Tellatix Studio, Inc. Twitter Plugin Test.\")", Engine.Log);
		Assert.Contains("Android: com.ratrodstudio.androidplugin.SocialNetworkManager.sendEmail(\"Mail Subject\", \"Mail Body!\")", Engine.Log);
	}

	[Fact]
	public void Job24_DraggableFoldsTheDragIntoItsAnchors()
	{
		InGameGUI.gameMode = 0;
		Session.Start(1, Session.Profile("Ana", 0));
		Session.Do("set WaveInput", "press PlayButton", "drag WarningsPanel 128 72");
		RectTransform panel = Session.Find<RectTransform>("WarningsPanel");
		// Both anchors move by the same 0.1 and offsetMin stays zero, so the drag is stored in the
		// anchors rather than as pixel offsets.
		Assert.Equal(new Vector2(0.1f, 0.1f), panel.anchorMin);
		Assert.Equal(new Vector2(1.1f, 1.1f), panel.anchorMax);
		Assert.Equal(Vector2.zero, panel.offsetMin);
	}

	[Fact]
	public void Job24_RocknRollSpinsThePlanetAndDrawsItsLabels()
	{
		InGameGUI.gameMode = -1;
		InGameGUI.restartWave = 3;
		Session.Start(3);
		Transform planet = Session.Find<Transform>("PlanetRed");
		// The rotation is read before any time passes, so one second of play has to change it.
		Quaternion before = planet.rotation;
		string screen = Session.Do("wait 1");
		Assert.Contains("[label] Health:", screen);
		Assert.Contains("[label] Score:", screen);
		Assert.NotEqual(before, planet.rotation);
	}
}
