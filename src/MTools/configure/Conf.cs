using System.Collections.Generic;

namespace MTools.configure
{
    public class Conf
    {
        /// <summary>
        /// 机型，及其网页的用户名和密码
        /// </summary>
        public class ConfType
        {
            public string type { get; set; }
            public string user { get; set; }
            public string pswd { get; set; }
        }
    }

    public class MConfig
    {
        public List<Conf.ConfType> Types { get; set; } = new List<Conf.ConfType>();
    }
}
