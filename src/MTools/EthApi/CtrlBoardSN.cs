using System;

namespace MTools.EthApi
{   /// <summary>
    /// getCtrlBoardSN
    /// </summary>
    class CtrlBoardSN
    {
        /// <summary>
        /// 将一段json字符串根据所定义的<see cref="CtrlBoardSN"/>类格式，分割成字段。
        /// </summary>
        /// <param name="jString">json字符串</param>
        /// <returns>类型为 <see cref="CtrlBoardSN"/> 的类</returns>
        public static string jsonToObj(string jString)
        {
            StandardType.Key sKey = StandardType.jsonToObj(jString);
            if (sKey == null)
                return "";
            // A nonzero code is treated like a null reply: both give an empty string, so a failure
            // looks the same as an empty serial.
            if (sKey.code != 0)
                return "";
            return sKey.data.Trim();
        }
    }
}
