// Stand-in for Photon PUN classic: Photon.MonoBehaviour, a MonoBehaviour that reaches its object's PhotonView.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
