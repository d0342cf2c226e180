/*
 * Holds a reply's type string together with its raw payload bytes.
 */
namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 服务器回复：Type为请求的action，Payload为回复内容
    /// </summary>
    public class Message
    {
        public string Type { get; set; }

        public byte[] Payload { get; set; }
    }
}
