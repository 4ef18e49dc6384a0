// Stand-in for Unity's networking (UnityEngine.Networking): NetworkBehaviour, a MonoBehaviour.
namespace UnityEngine.Networking {

	public class NetworkBehaviour : MonoBehaviour {
	}
}
