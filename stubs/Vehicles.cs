// Stand-in for Unity's vehicle scripts: driving is the engine's physics, not rebuilt here. GamePlay finds them by
// name on the player's vehicle and enables them.
using UnityEngine;

public class CarController : MonoBehaviour { }
public class CarAudio : MonoBehaviour { }
public class CarUserControl : MonoBehaviour { }
