using System.Collections.Generic;

namespace MTools.EthApi
{
    class Summary
    {
        public class Key
        {
            public string NAME { get; set; }
            public string VER { get; set; }
            public string API { get; set; }
            public string ALGO { get; set; }
            public string CPUS { get; set; }
            public string hrt { get; set; }
            public string havg { get; set; }
            public string SOLV { get; set; }
            public string ACC { get; set; }
            public string REJ { get; set; }
            public string ACCMN { get; set; }
            public string DIFF { get; set; }
            public string temp { get; set; }
            public string fan { get; set; }
            public string voltage { get; set; }
            public string current { get; set; }
            public string uptime { get; set; }
            public string pool { get; set; }
            public string port { get; set; }
            public string user { get; set; }
            public string pass { get; set; }
            public string TS { get; set; }
        }

        public class Data
        {
            /// <summary>
            /// The reply carries a list of summary entries, and every field, numbers included, is
            /// mapped as a string.
            /// </summary>
            public List<Key> summary { get; set; }
        }

        public class ApiEthSmy
        {
            public int code { get; set; }
            public Data data { get; set; }
            public string msg { get; set; }
        }

       /// <summary>
     /// 将一段json字符串根据所定义的<see cref="Summary"/>类格式，分割成字段。
       /// </summary>
       /// <param name="jString">json字符串</param>
       /// <returns>类型为 <see cref="Summary"/> 的类</returns>
        public static List<Key> jsonToObj(string jString)
        {
            // Only data.summary is returned. Code and msg are not looked at; a reply without data
            // gives null, so the caller can tell a failed reply from an empty list.
            ApiEthSmy apiEthSmy = LitJson.JsonMapper.ToObject<ApiEthSmy>(jString);
            return apiEthSmy.data?.summary;
        }

    }
}
