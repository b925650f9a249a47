// Level 5, the social network plugin's test screen: its three buttons call the Android plugin.
using UnityEngine;

public static partial class Levels
{
	static void Level5()
	{
		Make.Obj("Main Camera", typeof(Camera));
		Make.Obj("SocialNetwork", typeof(SocialNetworkGUIScript));
	}
}
