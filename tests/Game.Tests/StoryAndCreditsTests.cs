/*
 * Plays the story and credits scenes with timed waits and touches, then checks the typed text,
 * camera movement, audio fade and which scene index is loaded at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryAndCreditsTests
{
	[Fact]
	public void Job13_StoryTypesCompletesOnTouchAndLoadsPlay()
	{
		Session.Start(4);
		Text text = Session.Find<Text>("HistoryText");
		// Nothing is typed in about the first three seconds, and at 3.6 seconds the first line has
		// started but is still shorter than its full text.
		Session.Do("wait 2.9");
		Assert.Equal(string.Empty, text.text);
		Session.Do("wait 0.7");
		Assert.StartsWith("A humanidade", text.text);
		Assert.NotEqual(text.text.Length, "A humanidade sempre apresentou grande dificuldade no respeito a vida. Em um mundo governado por humanos, uns \"viveram\", outros morreram tentando.".Length);
		// A touch while a line is typing completes that line and does not move on to the next one.
		Session.Do("touch", "wait 0.1");
		Assert.EndsWith("morreram tentando.", text.text);
		Vector3 before = Session.Find<Transform>("Main Camera").position;
		// A later touch moves to the next line, and the camera must end closer to the fixed target
		// point than it was before.
		Session.Do("touch", "wait 2");
		Assert.StartsWith("Em meados de 2312", text.text);
		Assert.True((Session.Find<Transform>("Main Camera").position - new Vector3(22.719f, 55.284f, 98.565f)).magnitude < (before - new Vector3(22.719f, 55.284f, 98.565f)).magnitude);
		for (int i = 0; i < 12; i++) Session.Do("touch", "wait 0.1");
		Assert.StartsWith("Par", text.text);
		// The last text ends on its own; a touch during the fade does not stop it.
		Session.Do("wait 10", "touch", "wait 1", "touch");
		// The camera's audio volume drops below 1 as the ending fades out, and scene 3 loads about
		// five seconds later.
		Assert.True(Session.Find<AudioSource>("Main Camera").volume < 1);
		Session.Do("wait 5");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void Job14_CreditsFadeOnTouchAndReturnToMenu()
	{
		Session.Start(2);
		Transform sky = Session.Find<Transform>("Sky");
		float z = sky.localPosition.z;
		Session.Do("wait 1");
		Assert.True(sky.localPosition.z > z);
		Assert.Equal(Color.clear, Session.Find<Image>("FadeOut").color);
		// A touch starts the fade and hides the touch message while scene 2 stays loaded, and
		// scene 0 loads only after the fade.
		Session.Do("touch", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Session.Find<Text>("TouchMessage").enabled);
		Session.Do("wait 3");
		Assert.Equal(0, Application.loadedLevel);
	}
}
