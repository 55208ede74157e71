// Stand-in for Simple Waypoint System (SWS), a bought-in package that cannot be had here: a
// splineMove walks its object along a path while enabled; the walking is the engine's part and is
// not rebuilt.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
    }
}
