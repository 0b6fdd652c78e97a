/*
 * Classes that mirror a JSON reply of the form code, data and msg, where data.minerInfo carries
 * the device's model, serial number, versions, uptime and network fields as strings. jsonToObj
 * hands the text to LitJson's JsonMapper, which fills these classes by property name. So the
 * property names must match the JSON keys as written.
 */
namespace MTools.EthApi
{ /// <summary>
  /// minerInfo 对象
  /// </summary>
    class MinerDetail
    {
        /// <summary>
        /// 1. Miner Info:Miner Info内容.
        /// </summary>
        public class MinerInfo
        {
            public string model { get; set; }
            public string sn { get; set; }
            public string os { get; set; }
            public string hardwareVersion { get; set; }
            public string kernelVersion { get; set; }
            public string minerVersion { get; set; }
            public string releaseDate { get; set; }
            public string uptime { get; set; }
            public string loadAverage { get; set; }
            public string protocol { get; set; }
            public string ip { get; set; }
            public string macAddress { get; set; }
        }

        /// <summary>
        /// 2. data对象：包含了手册中的对象string.
        /// /// </summary>
        public class Data
        {
            public MinerInfo minerInfo { get; set; }
        }

        /// <summary>
        /// 3. ApiEthDetail对象
        /// </summary>
        public class ApiEthDetail
        {
            public int code { get; set; }
            public Data data { get; set; }
            public string msg { get; set; }
        }

        /// <summary>
        /// 将一段json字符串根据所定义的<see cref="MinerDetail"/>类格式，分割成字段。
        /// </summary>
        /// <param name="jString">json字符串</param>
        /// <returns>类型为 <see cref="MinerDetail.ApiEthDetail"/> 的类</returns>
        public static ApiEthDetail jsonToObj(string jString)
        {
            // The code and msg fields are filled but not checked here, so the caller decides
            // whether the reply succeeded.
            return LitJson.JsonMapper.ToObject<ApiEthDetail>(jString);
        }
    }
}
