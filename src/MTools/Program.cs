using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MTools
{
    static class Program
    {
        /// <summary>
        /// 启动：命令行中的每个地址（host 或 host:port）为电压频率窗口的一行。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new FormVolFreq(new List<string>(args)));
        }
    }
}
