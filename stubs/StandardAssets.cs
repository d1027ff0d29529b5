// Stand-ins for the two Standard Assets classes the scripts use (the first-person controller and the
// twirl image effect): plain components with only the fields the scripts read and write.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson {
	public class FirstPersonController : MonoBehaviour {
		public float stamina = 100;
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class Vortex : MonoBehaviour {
		public float angle;
	}
}
