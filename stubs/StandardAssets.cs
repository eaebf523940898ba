// Stand-in for the three outside pieces the scripts use: two screen effects (they draw nothing
// here) and the first-person controller (a behaviour that is only enabled and disabled).
namespace UnityStandardAssets.ImageEffects
{
	public class Blur : UnityEngine.MonoBehaviour
	{
		public static float iterations = 3f;
	}

	public class SimulateColorBlindness : UnityEngine.MonoBehaviour
	{
		public enum ColorBlindnessType { NormalVision, Protanopia, Protanomaly, Deuteranopia, Deuteranomaly, Tritanopia, Tritanomaly, Achromatopsia, Achromanomaly }
		public static ColorBlindnessType type;
	}
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : UnityEngine.MonoBehaviour { }
}
