// Stand-in for the third-party camera asset MSCameraController: nothing beyond what the game uses
// of it, a behaviour that can be turned off.
using UnityEngine;

public class MSCameraController : MonoBehaviour { }
