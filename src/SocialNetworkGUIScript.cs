using UnityEngine;

public class SocialNetworkGUIScript : MonoBehaviour {

	public SocialNetworkGUIScript()
	{
	}

	void OnGUI()
	{
		// Each button adds yMove, giving y 5, 50 and 95; with a height of 40 that leaves 5-pixel
		// gaps.
		float y = 5;
			
		float leftEdge = 20;
		float wd = 210;
		float ht = 40;
		float yMove = 45;
		//#####Post to Facebook wall
		if (GUI.Button(new Rect(leftEdge, y, wd, ht), "Facebook wall post"))
		{ 
			RRSocialNetworkPluginKit.postToFacebookWall("Tellatix Studio, Inc. Facebook Plugin Test.");
		}

		//***Post to Twitter
		if(GUI.Button(new Rect(leftEdge, y += yMove, wd, ht),"Twitter Post"))
		{
			RRSocialNetworkPluginKit.postToTwitter("Tellatix Studio, Inc. Twitter Plugin Test.");
		}

		if(GUI.Button(new Rect(leftEdge, y += yMove, wd, ht),"Send Mail"))
		{
			RRSocialNetworkPluginKit.sendMail("Mail Subject", "Mail Body!");
		}
	}
}
