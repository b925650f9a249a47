// Stand-in for the HSVPicker store asset (a colour picker); not its code. A pick by the user is the
// host calling AssignColor and invoking onValueChanged.
using UnityEngine;

public class HSVPicker : MonoBehaviour
{
	public HSVSliderEvent onValueChanged = new HSVSliderEvent();

	public void AssignColor(Color color) { }
}
