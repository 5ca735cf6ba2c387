// Stand-in for UNet's NetworkClient (not here): the game runs no network client.
namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        public static bool active { get { return false; } }
    }
}
