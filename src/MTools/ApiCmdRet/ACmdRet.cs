namespace MTools.ApiCmdRet
{
    /// <summary>
    /// 矿机 API 的通用回复：{"code":…,"data":…,"msg":…}。
    /// </summary>
    public class ACmdRet
    {
        public class jCmdRet
        {
            public int code { get; set; }
            public string data { get; set; }
            public string msg { get; set; }
        }

        public static jCmdRet jsonToObj(string jString)
        {
            return LitJson.JsonMapper.ToObject<jCmdRet>(jString);
        }
    }
}
