/*
 * Reads a JSON reply whose data.network field is a block of KEY=value lines and turns it into a
 * strNetwork holding type, IP, MAC, mask and gateway. The JSON is mapped with LitJson into Data
 * and Key, and then the text is split by hand.
 */
using System;
/// getNetworkInfo interface 

namespace MTools.EthApi
{
    class NetworkInfo
    {
        public class strNetwork
        {
            public string type { get; set; }
            public string ip { get; set; }
            public string mac { get; set; }
            public string mask { get; set; }
            public string gw { get; set; }
        }

        public class Key
        {
            public string network { get; set; }
        }

        public class Data
        {
            public int code { get; set; }
            public string msg { get; set; }
            public Key data { get; set; }
        }

        /// <summary>
        /// 将一段json字符串根据所定义的<see cref="NetworkInfo"/>中的 <see cref="strNetwork"/>类格式，分割成字段。
        /// </summary>
        /// <param name="jString">json字符串</param>
        /// <returns>类型为 <see cref="strNetwork"/> 的类</returns>
        public static NetworkInfo.strNetwork jsonToObj(string jString)
        {
            NetworkInfo.strNetwork objNetwork = new NetworkInfo.strNetwork();
            NetworkInfo.Data objJR = LitJson.JsonMapper.ToObject<NetworkInfo.Data>(jString);
            // A reply without data or without network gives null rather than an empty strNetwork.
            if (objJR == null || objJR.data == null || objJR.data.network == null)
                return null;
            string dString = objJR.data.network;
            // Lines are split on '\n' only, so a reply with "\r\n" line ends keeps the '\r' at the
            // end of each value.
            string[] getStatus = dString.Split('\n');
            foreach (var item in getStatus)
            {
                string[] arrString = item.Split('=');
                // A line must split into exactly two parts, so a value that itself contains '=' is
                // skipped along with blank lines.
                if (arrString.Length != 2)
                    continue;
                // Keys are matched case-sensitively. Unknown keys are ignored, a repeated key
                // keeps its last value, and a missing key leaves its field null.
                if (string.Compare(arrString[0], "NETWORKTYPE") == 0)
                {
                    objNetwork.type = arrString[1];
                }
                else if (string.Compare(arrString[0], "IP_ADDR") == 0)
                {

                    objNetwork.ip = arrString[1];
                }
                else if (string.Compare(arrString[0], "MAC_ADDR") == 0)
                {

                    objNetwork.mac = arrString[1];
                }
                else if (string.Compare(arrString[0], "NETMASK") == 0)
                {

                    objNetwork.mask = arrString[1];
                }
                else if (string.Compare(arrString[0], "GATEWAY") == 0)
                {

                    objNetwork.gw = arrString[1];
                }
            }
            return objNetwork;
        }
    }
}
