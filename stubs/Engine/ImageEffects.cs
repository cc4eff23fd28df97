// Stand-in for the six image effects that settingsManager looks up on the camera (not the real effects):
// components that can be turned on and off; a renderer would apply them.
using UnityEngine;

public class DepthOfFieldScatter : MonoBehaviour { }
public class FastBloom : MonoBehaviour { }
public class SunShafts : MonoBehaviour { }
public class ContrastStretchEffect : MonoBehaviour { }
public class ScreenOverlay : MonoBehaviour { }
public class NoiseAndGrain : MonoBehaviour { }
