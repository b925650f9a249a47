// Level 2, the credits: CreditsMover moves the starred sky, fades and goes back to the menu.
using UnityEngine;
using UnityEngine.UI;

public static partial class Levels
{
	static void Level2()
	{
		Make.Obj("Main Camera", typeof(Camera));
		Make.Audio(Make.Obj("CreditsMusic"), "Credits", true).enabled = false;

		Transform canvas = Make.UI("Canvas", null, typeof(Canvas)).transform;
		Image fade = Make.Image("FadeOut", canvas, Color.black);
		Text touch = Make.Text("TouchMessage", canvas, "Toque na tela para voltar");
		Text end = Make.Text("EndText", canvas, "Fim");
		Text thanks = Make.Text("ThanksText", canvas, "Obrigado por jogar!");

		// Turned about y, so moving back along its own z takes the sky towards z 45.
		GameObject sky = Make.Obj("Sky", null, new Vector3(0, 0, 15), typeof(CreditsMover));
		sky.transform.rotation = Quaternion.Euler(0, 180, 0);
		CreditsMover mover = sky.GetComponent<CreditsMover>();
		mover.fadeOutImage = fade;
		mover.touchMessage = touch;
		mover.endText = end;
		mover.thanksText = thanks;
	}
}
