// Stand-in for the bought-in vehicle physics package, which cannot be had here: the members that the
// game's scripts call on a rival's motor and AI and on the bus's nitro. No driving is rebuilt.
using UnityEngine;

public class GasMotor : MonoBehaviour
{
    public AnimationCurve inputCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
}

/// <summary>
/// The rival's follow AI; nothing is called on it.
/// </summary>
public class FollowAI : MonoBehaviour
{
}

public class VehicleNitro : MonoBehaviour
{
    public bool nitro;

    public void NitroButtonClickedDown1()
    {
        nitro = true;
    }

    public void NitroButtonClickedUp1()
    {
        nitro = false;
    }
}
