// Stand-in for the UMJDemo_Joystick store asset (an on-screen joystick); not its code. The scripts
// only hold a reference to it.
using UnityEngine;

public class UMJDemo_Joystick : MonoBehaviour
{
}
