using UnityEngine;

public class SocialNetworkGUIScript : MonoBehaviour {

	public SocialNetworkGUIScript()
	{
	}

	void OnGUI()
	{
		// n is the y position. Each button adds nMove, giving y 5, 50 and 95; with a height of 40
		// that leaves 5-pixel gaps.
		float n = 5;
			
		// Used as the x position of every button.
		float upEdge = 20;
		float wd = 210;
		float ht = 40;
		float nMove = 45;
		//#####Post to Facebook wall
		if (GUI.Button(new Rect(upEdge, n, wd, ht), "Facebook wall post"))
		{ 
			RRSocialNetworkPluginKit.postToFacebookWall("Tellatix Studio, Inc. Facebook Plugin Test.");
		}

		//***Post to Twitter
		if(GUI.Button(new Rect(upEdge, n += nMove, wd, ht),"Twitter Post"))
		{
			RRSocialNetworkPluginKit.postToTwitter("Tellatix Studio, Inc. Twitter Plugin Test.");
		}

		if(GUI.Button(new Rect(upEdge, n += nMove, wd, ht),"Send Mail"))
		{
			RRSocialNetworkPluginKit.sendMail("Mail Subject", "Mail Body!");
		}
	}
}
