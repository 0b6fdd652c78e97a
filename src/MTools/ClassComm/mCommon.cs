/*
 * Windows Forms helpers used across the tool. One opens a save dialog seeded with a file name
 * whose filter follows that name's extension. One asks an OK/Cancel question. One opens a device's
 * web page in the default browser, with the user name and password looked up by device type in
 * MConfig.Types.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using MTools.configure;
using static MTools.configure.Conf;

namespace MTools.ClassComm
{
    public class mCommon
    {
        public static string ShowSaveFileDialog(string fname)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The extension is the text after the last dot, so "log.2.txt" gives "txt". A name
            // without a dot makes the whole name the extension.
            string[] arr = fname.Split('.');
            string ext = arr[arr.Length - 1];
            saveFileDialog.Filter = ext + " 文件（*." + ext + "）|*." + ext + "|所有文件（*.*）|*.*";//表示你只能保存这一种类型的文件，也可以自己设置如果保存类型也随之改变，例如txt文件就使用.txt
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = fname; //输入文件名
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filename = saveFileDialog.FileName; //这里设置文件路径名赋给变量 filename 字符串用于保存文件
                return filename;
            }
            else
            {
                // A cancelled dialog gives an empty string instead of a path, so callers test for
                // "" before saving.
                return "";
            }
        }

        public static bool confirmMsg(string mesg, string title)
        {
            bool isOk = false;
            // Button2 makes Cancel the default, so pressing Enter answers false.
            if (MessageBox.Show(mesg, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                isOk = true;
            }
            else
            {
                isOk = false;
            }
            return isOk;
        }

        public static void openWebExplorer(MConfig mConfig, string mType, string mIP)
        {
            string targetUser = string.Empty;
            string targetPswd =  string.Empty;
            bool find = false;
            // Only the first entry whose type equals mType is used; the break below stops the
            // search.
            for (int i = 0; i < mConfig.Types.Count; i++)
            {
                if (mConfig.Types[i].type == mType)
                {
                    targetUser = mConfig.Types[i].user;
                    targetPswd = mConfig.Types[i].pswd;
                    find = true;
                    Console.WriteLine("找到型号： " + mType + "  "+targetUser);
                    try
                    {
                        // The credentials go into the query string percent-escaped, and a null
                        // user or password becomes an empty value. Starting a bare URL relies on
                        // the shell to choose the default browser.
                        Process.Start("http://" + mIP + "/?username=" + Uri.EscapeDataString(targetUser ?? "") + "&password=" + Uri.EscapeDataString(targetPswd ?? ""));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("打开浏览器失败，请检查是否设置了默认浏览器。错误信息 ： " + ex.Message);
                    }
                    break;
                }
            }
            // The message appears only when no type matched, not when the browser failed to start.
            if (!find)
            {
                MessageBox.Show("没有设置型号： " + mType + "， 无法打开页面。");
            }
        }
    }
}
