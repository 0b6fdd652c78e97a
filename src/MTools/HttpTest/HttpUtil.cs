using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using MTools.ApiCmdRet;

namespace HttpTest
{
    /// <summary>
    /// 矿机 HTTP API 的请求。失败时抛出异常，由调用者处理（Upload_Request 除外，它把结果写到标签上）。
    /// </summary>
    public class HttpUtil
    {
        /// <param name="timeout">超时，秒</param>
        public static string HttpGet(string url, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeout * 1000;
            request.ReadWriteTimeout = timeout * 1000;
            return readReply(request);
        }

        /// <summary>
        /// POST 一段 JSON，回复按 ACmdRet 解析。
        /// </summary>
        public static ACmdRet.jCmdRet HttpManagerAPI(string url, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";
            byte[] data = Encoding.UTF8.GetBytes(body);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            return ACmdRet.jsonToObj(readReply(request));
        }

        /// <summary>
        /// 以 multipart/form-data 上传一个文件。发送时推进进度条；发完后标签为 "waiting"，
        /// 收到回复后按 code 显示 "success" 或 "failed"，任何错误也显示 "failed"。
        /// </summary>
        public static void Upload_Request(string url, string filePath, string fileName, Form fm, ProgressBar pgBar, Label labl)
        {
            string result = "failed";
            try
            {
                string boundary = "----MTools" + DateTime.Now.Ticks.ToString("x");
                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\""
                    + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.AllowWriteStreamBuffering = false;
                using (FileStream file = File.OpenRead(filePath))
                {
                    request.ContentLength = head.Length + file.Length + tail.Length;
                    fm.Invoke((EventHandler)delegate { pgBar.Maximum = 100; pgBar.Value = 0; });
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(head, 0, head.Length);
                        byte[] buffer = new byte[65536];
                        long sent = 0;
                        int count, percent = 0;
                        while ((count = file.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            stream.Write(buffer, 0, count);
                            sent += count;
                            if (sent * 100 / file.Length > percent)
                            {
                                percent = (int)(sent * 100 / file.Length);
                                fm.Invoke((EventHandler)delegate { pgBar.Value = percent; });
                            }
                        }
                        stream.Write(tail, 0, tail.Length);
                    }
                }
                fm.Invoke((EventHandler)delegate { pgBar.Value = 100; labl.Text = "waiting"; });
                if (ACmdRet.jsonToObj(readReply(request)).code == 0)
                {
                    result = "success";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Upload_Request : " + ex.Message);
            }
            try
            {
                fm.Invoke((EventHandler)delegate { labl.Text = result; });
            }
            catch (Exception ex)
            {
                Console.WriteLine("Upload_Request : " + ex.Message);
            }
        }

        private static string readReply(WebRequest request)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
