namespace MTools.EthApi
{
    /// <summary>
    /// data 为字符串的回复：{"code":…,"data":"…"}。
    /// </summary>
    class StandardType
    {
        public class Key
        {
            public int code { get; set; }
            public string data { get; set; }
        }

        public static Key jsonToObj(string jString)
        {
            return LitJson.JsonMapper.ToObject<Key>(jString);
        }
    }
}
