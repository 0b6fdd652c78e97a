/*
 * Maps a JSON reply with LitJson into Key and returns only its data part, which holds hashActual.
 * Code and msg are read but dropped, so callers see just the data object.
 */
namespace MTools.EthApi
{
    class getMinerAgingInfo
    {/// <summary>
     /// 将一段json字符串根据所定义的<see cref="getMinerAgingInfo"/>类格式，分割成字段。
     /// </summary>
     /// <param name="jString">json字符串</param>
     /// <returns>类型为 <see cref="data"/> 的类</returns>
        public static data jsonToObj(string jString)
        {
            Key sKey = LitJson.JsonMapper.ToObject<Key>(jString);
            return sKey.data;
        }

        public class Key
        {
            public int code { get; set; }
            public string msg { get; set; }
            public data data { get; set; }
        }

        public class data
        {
            public string hashActual { get; set; }
        }
    }


}
