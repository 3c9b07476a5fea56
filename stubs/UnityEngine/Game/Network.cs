// Stand-in for Unity's UnityWebRequest.Post with a raw body: adds to stubs/UnityEngine/Assets/Network.cs.
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest
    {
        public static UnityWebRequest Post(string uri, string postData, string contentType) =>
            new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandlerBuffer(), m_content = new StringContent(postData, Encoding.UTF8, contentType) };
    }
}
