/*
 * Plain stand-in for the Unity engine's networking: the host runs server and client in one, so
 * every behaviour is the server and a ClientRpc method simply runs.
 */
namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer { get { return true; } }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SyncVarAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class ClientRpcAttribute : System.Attribute
    {
    }
}
