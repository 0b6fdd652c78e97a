using System;



using System.Windows.Forms;



using System.Collections.Generic;
using HttpTest;
using MTools.ApiCmdRet;
using MTools.ClassDataGridView;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace MTools
{
    public class ApiFreqSet_Thread
    {
        public string api { get; set; }
        public string vol { get; set; }
        public string freq { get; set; }
        public string note { get; set; }
        public DataGridViewRow curRow { get; set; }

        public Form fm { get; set; }

        public void runApi()
        {
            try
            {
                ClsDGV.setCellValue(fm, curRow, "col_SetResult", "正在" + note);

                string ip = curRow.Cells["col_IP"].Value.ToString();
                string url = @"http://" + ip + api;
                Dictionary<string, string> volFreqDic = new Dictionary<string, string>();
                volFreqDic["effi_pll"] = freq;
                volFreqDic["effi_volt"] = vol;
                ACmdRet.jCmdRet setRlt = HttpUtil.HttpManagerAPI(url, LitJson.JsonMapper.ToJson(volFreqDic));

                // A code of 0 counts as success and any other code as failure, each shown after
                // the note prefix; for example, note "重启" gives "重启失败".
                if (setRlt.code == 0)
                {
                    ClsDGV.setCellValue(fm, curRow, "col_SetResult", note + "成功");
                }
                else
                {
                    ClsDGV.setCellValue(fm, curRow, "col_SetResult", note + "失败");
                }
            }catch(Exception er)
            {
                ClsDGV.setCellValue(fm, curRow, "col_SetResult", @"错误：" + er.Message);
            }
        }

    }
}
