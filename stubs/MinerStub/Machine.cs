/*
 * Stand-in for one mining machine's web API (see Program.cs): its state, and the replies computed
 * from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

namespace MinerStub
{
    public class Board
    {
        public int chips;
        public int temp;
        public int volt;
    }

    public class Machine
    {
        // From the machines file.
        public string address;
        public string bin;
        public string powerType;
        public bool hashing;
        public int effi_pll;
        public int effi_volt;
        public Board[] boards;

        public DateTime started = DateTime.Now;
        public Dictionary<string, string> settings = new Dictionary<string, string>();
        public List<string> log = new List<string>();
        public List<KeyValuePair<long, double[]>> samples = new List<KeyValuePair<long, double[]>>();
        private HttpListener listener;

        public static List<Machine> Load(string json)
        {
            return JsonMapper.ToObject<List<Machine>>(json);
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + "/");
            listener.Start();
            Log("started, effi_pll " + effi_pll + ", effi_volt " + effi_volt);
            RecordSample();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                object reply;
                lock (this)
                {
                    try
                    {
                        reply = Answer(context.Request);
                    }
                    catch (Exception ex)
                    {
                        reply = Result(1, ex.Message, null);
                    }
                }
                if (reply == null)
                {
                    status = 404;
                    reply = Result(1, "not found", null);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(JsonMapper.ToJson(reply));
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <returns>the reply, or null for an unknown GET</returns>
        private object Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "GET")
            {
                if (path == "/api/FreqVoltageGet") return FreqVoltageGet();
                if (path == "/api/cgminerLog")
                {
                    return new Dictionary<string, object> { { "success", true }, { "logs", string.Join("\n", log) } };
                }
                if (path == "/api/getHashRatesFunc") return Result(0, "ok", HashRates());
                return null;
            }
            byte[] body;
            using (MemoryStream memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            if ((request.ContentType ?? "").StartsWith("multipart/form-data"))
            {
                return Upload(request.ContentType, body);
            }
            if (path == "/api/reboot")
            {
                started = DateTime.Now;
                Log("reboot");
                return Result(0, "rebooting", null);
            }
            JsonData fields;
            try
            {
                fields = JsonMapper.ToObject(Encoding.UTF8.GetString(body));
            }
            catch (Exception)
            {
                fields = null;
            }
            if (fields == null || !fields.IsObject)
            {
                return Result(1, "body is not a JSON object", null);
            }
            if (path == "/api/FreqVoltageSet")
            {
                return FreqVoltageSet(fields);
            }
            foreach (string key in fields.Keys)
            {
                settings[key] = fields[key] == null ? null : fields[key].IsString ? (string)fields[key] : fields[key].ToJson();
            }
            Log(path + " " + fields.ToJson());
            return Result(0, "ok", null);
        }

        private object FreqVoltageGet()
        {
            double[] rates = RecordSample();
            Dictionary<string, object> reply = new Dictionary<string, object>();
            reply["success"] = hashing;
            reply["uptime"] = (long)(DateTime.Now - started).TotalSeconds;
            reply["effi_pll"] = effi_pll;
            reply["effi_volt"] = effi_volt;
            reply["bin"] = bin;
            reply["powerType"] = powerType;
            if (!hashing)
            {
                return reply;
            }
            List<object> boardList = new List<object>();
            double all = 0;
            for (int i = 0; i < boards.Length; i++)
            {
                all += rates[i];
                boardList.Add(new Dictionary<string, object> {
                    { "dHash", rates[i] }, { "dHErr", 0 }, { "sCHid", i }, { "sHash", rates[i] }, { "sChip", boards[i].chips },
                    { "sTemp", boards[i].temp }, { "sVola", boards[i].volt }, { "sPLLa", effi_pll }, { "dAlve", "12V" } });
            }
            reply["nonceRatio"] = "0.00%";
            reply["AllHash"] = Math.Round(all / 1000000.0, 2);
            reply["Boards"] = boardList;
            return reply;
        }

        private object FreqVoltageSet(JsonData fields)
        {
            int pll, volt;
            if (!fields.ContainsKey("effi_pll") || !fields.ContainsKey("effi_volt")
                || !int.TryParse(fields["effi_pll"].ToString(), out pll) || !int.TryParse(fields["effi_volt"].ToString(), out volt))
            {
                return Result(1, "effi_pll and effi_volt must be whole numbers", null);
            }
            effi_pll = pll;
            effi_volt = volt;
            foreach (Board board in boards)
            {
                board.volt = volt;
            }
            Log("set effi_pll " + pll + ", effi_volt " + volt);
            return Result(0, "ok", null);
        }

        private object Upload(string contentType, byte[] body)
        {
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9);
            // Latin-1 keeps one character per byte, so string positions are byte positions.
            string raw = Encoding.GetEncoding(28591).GetString(body);
            int partStart = raw.IndexOf(boundary);
            int headEnd = raw.IndexOf("\r\n\r\n", partStart);
            int partEnd = raw.IndexOf("\r\n" + boundary, headEnd);
            string head = Encoding.UTF8.GetString(body, partStart, headEnd - partStart);
            int nameAt = head.IndexOf("filename=\"") + 10;
            string name = head.Substring(nameAt, head.IndexOf('"', nameAt) - nameAt);
            int count = partEnd - headEnd - 4;
            Log("upload " + name + " " + count + " bytes");
            return count > 0 ? Result(0, "ok", null) : Result(1, "empty file", null);
        }

        /// <summary>
        /// {"code":…,"msg":…,"data":…}; data is the text of an array of {unix time: {board: rate}}.
        /// </summary>
        private string HashRates()
        {
            List<object> points = new List<object>();
            foreach (KeyValuePair<long, double[]> sample in samples)
            {
                Dictionary<string, object> rates = new Dictionary<string, object>();
                for (int i = 0; i < sample.Value.Length; i++)
                {
                    rates["board" + i] = sample.Value[i];
                }
                points.Add(new Dictionary<string, object> { { sample.Key.ToString(), rates } });
            }
            return JsonMapper.ToJson(points);
        }

        /// <summary>
        /// A board hashes in proportion to its chips and the frequency; a machine that does not hash
        /// records zero.
        /// </summary>
        private double[] RecordSample()
        {
            double[] rates = new double[boards.Length];
            for (int i = 0; i < boards.Length; i++)
            {
                rates[i] = hashing ? boards[i].chips * effi_pll * 1000.0 : 0;
            }
            samples.Add(new KeyValuePair<long, double[]>(DateTimeOffset.UtcNow.ToUnixTimeSeconds(), rates));
            return rates;
        }

        private void Log(string text)
        {
            log.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text);
        }

        private static Dictionary<string, object> Result(int code, string msg, string data)
        {
            return new Dictionary<string, object> { { "code", code }, { "msg", msg }, { "data", data } };
        }
    }
}
