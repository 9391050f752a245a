// Stand-ins for Unity's UI Text and the EVP vehicle package: plain fields.
namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace EVP
{
    public class RigidbodyPause : UnityEngine.MonoBehaviour { public bool pause; }
    public class VehicleCameraController : UnityEngine.MonoBehaviour { public bool follow = true; }
}
