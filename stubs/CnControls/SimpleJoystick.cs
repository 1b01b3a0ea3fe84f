// Stand-in for the on-screen joystick package: the host sets the robot's input itself (HeroCtrl.h, v);
// releasing the stick raises ResetPlayerRotation.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public delegate void ResetRotation();
        public static event ResetRotation ResetPlayerRotation;

        public void OnPointerUp()
        {
            if (ResetPlayerRotation != null)
            {
                ResetPlayerRotation();
            }
        }
    }
}
