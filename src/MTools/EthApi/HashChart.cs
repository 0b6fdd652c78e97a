/*
 * Parses a reply with StandardType.jsonToObj and returns its data text trimmed, or an empty string
 * when nothing was parsed or code is not zero.
 */
using System;

namespace MTools.EthApi
{ /// 将一段json字符串根据所定义的<see cref="HashChart"/>类格式，分割成字段。
    class HashChart
    {/// <summary>
     /// </summary>
     /// <param name="jString">json字符串</param>
     /// <returns>类型为 <see cref="HashChart"/> 的类</returns>
        public static string jsonToObj(string jString)
        {
            StandardType.Key sKey = StandardType.jsonToObj(jString);
            if (sKey == null)
                return "";
            if (sKey.code != 0)
                return "";
            return sKey.data.Trim();
        }
    }
}
