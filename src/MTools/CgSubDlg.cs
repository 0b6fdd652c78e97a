/*
 * Two dialogs: one reads a log and hash-rate history from a device over HTTP, the other lets the
 * user pick which grid columns to show. FormCgLog keeps the fetched log in cgLog so the search
 * button can filter it line by line without another request. Hash-rate entries keyed by Unix
 * timestamps become one dictionary per time point, drawn as one spline series per board plus a
 * Total series. The chart's wheel and mouse-move handlers zoom the time axis and move a cursor
 * whose time is shown in tbox_stats. FormColsVisible builds a checkbox per named column when shown
 * and collects the unchecked names into hideList when it closes, so callers read hideList only
 * after closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using LitJson;
using MTools.ApiCmdRet;
using HttpTest;

namespace MTools
{
    /// <summary>
    /// Each instance is bound to one device: the IP given to the constructor is used for every
    /// request and shown in the title.
    /// </summary>
    public class FormCgLog : Form
    {
        /// <summary>
        /// Target of JsonMapper in getCgLog; property names must match the JSON keys of the
        /// response, and only logs is read.
        /// </summary>
        public class JsonCgLog
        {
            public bool success { get; set; }
            public string logs { get; set; }
        }

        public class JsonHsStats
        {
            public bool success { get; set; }
            public string logs { get; set; }
        }

        private TextBox tbox_log;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Button btn_getLog;
        private TextBox tbox_logSearch;
        private Button btn_logSch_4;
        private Button btn_logSch_3;
        private Button btn_logSch_2;
        private Button btn_logSch_1;
        private Button btn_logSearch;
        private Button btn_getStats;
        private Chart chart_HsStats;
        private TextBox tbox_stats;

        /// <summary>
        /// Last fetched log with CRLF line ends; searches split this copy rather than the text box,
        /// and before any fetch it is empty, so a search then yields an empty box.
        /// </summary>
        string cgLog = string.Empty;
        string devIP = string.Empty;

        private System.ComponentModel.IContainer components = null;

        public FormCgLog(string ipAddr)
        {

            devIP = ipAddr;

            // InitializeComponent must run first, because the chart area and buttons configured
            // below are created there.
            InitializeComponent();
            this.Icon = Properties.Resources.X_48;
            this.Text = "当前IP：" + devIP;
            btn_logSch_1.Enabled = false;
            btn_logSch_2.Enabled = false;
            btn_logSch_3.Enabled = false;
            btn_logSch_4.Enabled = false;

            //关闭X轴网格线
            this.chart_HsStats.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
            //让表格可进行缩放
            this.chart_HsStats.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            this.chart_HsStats.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            //设置Y轴网格线颜色
            this.chart_HsStats.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.Gray;
            // X values are DateTime, so labels and the cursor step in minutes; the MouseMove
            // handler formats cursor positions with the same pattern.
            this.chart_HsStats.ChartAreas[0].AxisX.LabelStyle.IntervalType = DateTimeIntervalType.Minutes;
            this.chart_HsStats.ChartAreas[0].AxisX.LabelStyle.Format = "MM/dd-HH:mm";
            this.chart_HsStats.ChartAreas[0].CursorX.IsUserEnabled = true;
            this.chart_HsStats.ChartAreas[0].CursorX.LineWidth = 2;
            this.chart_HsStats.ChartAreas[0].CursorX.IntervalType = DateTimeIntervalType.Minutes;

        }

        /// <summary>
        /// Converts seconds since the Unix epoch; for example 60 becomes 00:01 on the epoch day in
        /// UTC before the local conversion.
        /// </summary>
        private DateTime timestamp2time(long unixTimeStamp)
        {
            // The raw seconds are added to the Unix epoch in UTC, and the moment is then shown in
            // local time with the offset in force at that moment, daylight saving included.
            System.DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return dtStart.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        private void getCgLog(string ipAddr)
        {
            string ret = string.Empty;
            // The device is addressed by a fixed API path; HttpUtil.HttpGet receives 5 as its
            // second argument.
            string apiUrl = "http://" + ipAddr + "/api/cgminerLog";
            try
            {
                ret = HttpUtil.HttpGet(apiUrl, 5);
                JsonCgLog js = JsonMapper.ToObject<JsonCgLog>(ret);
                // Each LF becomes CRLF because a multiline TextBox breaks lines on CRLF, and the
                // search splits on the same sequence.
                cgLog = js.logs.Replace("\n", "\r\n");
                tbox_log.Text = cgLog;
            }
            catch (Exception err)
            {
                // Any failure, whether the request, the parse or a missing logs value, ends here
                // before cgLog is assigned, so the old log and text stay.
                MessageBox.Show("机器不支持此操作，请更新Web或固件：" + err.Message, "错误信息");
            }
        }

        /// <summary>
        /// Fetch, flatten and redraw run in order; each failing stage shows its own message and
        /// returns before the chart is cleared, so an error leaves the previous curves in place.
        /// </summary>
        private void updateHashStats(string ipAddr)
        {
            JsonData ret_hs;
            bool test = false;
            if (!test)
            {
                String ret = string.Empty;
                String apiUrl = "http://" + ipAddr + "/api/getHashRatesFunc";
                try
                {
                    ret = HttpUtil.HttpGet(apiUrl, 5);
                }
                catch (Exception err)
                {
                    MessageBox.Show("机器不支持此操作，请更新Web或固件：" + err.Message, "错误信息");
                    return;
                }

                ApiCmdRet.ACmdRet.jCmdRet jRet;
                try
                {
                    // The response is unwrapped by ACmdRet, and its data member is turned back
                    // into text and parsed again into JsonData that the loop below iterates.
                    jRet = ApiCmdRet.ACmdRet.jsonToObj(ret);
                    ret_hs = JsonMapper.ToObject(jRet.data.ToString());
                }
                catch (Exception err)
                {
                    MessageBox.Show("数据错误：" + err.Message, "错误信息");
                    return;
                }
            }
            else
            {
                string statsJson = MTools.rwFile.MFile.fileRead("stats.json");
                ret_hs = JsonMapper.ToObject(statsJson);
            }

            //结构体列表
            var dictList = new List<Dictionary<string, object>>();

            //Hs数据，数据转换为图表显示数据
            // Each element of ret_hs is an object whose keys are Unix timestamps. Each timestamp
            // maps to an object of board name and raw hash rate.
            foreach (JsonData hsData in ret_hs)
            {
                //取出结构体
                string strHsData = hsData.ToJson();
                // Each element is serialized and parsed again so its Keys can be enumerated as an
                // object.
                JsonData jHsData = JsonMapper.ToObject(strHsData);
                //遍历结构体中的每一个 
                foreach (string key in jHsData.Keys)
                {
                    // Null values and keys shorter than five characters are skipped; a longer key
                    // that fails to parse keeps timeStamp at 0 and so maps to the epoch.
                    if ((jHsData[key] == null) || (key.Length < 5)) continue;
                    //生成一个列表，用于存储一个点的数据
                    Dictionary<string, object> dictHashStats = new Dictionary<string, object>();

                    //时间戳
                    long timeStamp = 0;
                    long.TryParse(key, out timeStamp);
                    // Time is a reserved key: chart_addData uses it as X and skips it as a series
                    // name.
                    dictHashStats["Time"] = timestamp2time(timeStamp);
                    //逐个取出小结构体中每一个数据

                    string str = jHsData[key].ToJson();
                    JsonData jsStats = JsonMapper.ToObject(str);
                    foreach (string k in jsStats.Keys)
                    {
                        // Values stay JsonData here; chart_addData reads them through their text
                        // form.
                        dictHashStats[k] = jsStats[k];
                    }
                    //生成列表
                    if (dictHashStats != null)
                    {
                        dictList.Add(dictHashStats);
                    }
                }
            }
            //打印
            foreach (var item in dictList)
            {
                foreach (var key in item.Keys)
                {
                    Console.WriteLine(item[key]);
                }
            }

            //构建Chart
            this.chart_HsStats.Series.Clear();
            // The clear above also removes the designer's Series1, so series are recreated by
            // board name as points arrive; points are added in list order, which follows the
            // response order.
            for (int i = 0; i < dictList.Count; i++)
            {
                chart_addData(ref chart_HsStats, dictList[i], i);
            }
        }

        /// <summary>
        /// Each non-Time key adds a point to the series of that name; raw values are divided by
        /// 1,000,000 and rounded to two places, e.g. 13500000000 becomes 13500. The rounded values
        /// are summed, and Total gets a point only when that sum is positive.
        /// </summary>
        private void chart_addData(ref Chart ichart,
                                        Dictionary<string, object> dictHashStats,
                                        int pointIndex)
        {
            //系列
            Double TotalData = 0;
            foreach (var key in dictHashStats.Keys)
            {
                if (key == "Time") continue;
                System.Windows.Forms.DataVisualization.Charting.Series series = ichart.Series.FindByName(key);
                if (series == null)
                {
                    series = ichart.Series.Add(key);
                    series.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
                }
                Double dTmp = 0;
                // A value that does not parse counts as 0 and is still plotted.
                Double.TryParse(dictHashStats[key].ToString(), out dTmp);
                Double ydata = dTmp / (1000 * 1000);
                ydata = Math.Round(ydata, 2);
                TotalData += ydata;
                chart_addPoint(ref ichart, series, dictHashStats["Time"], ydata);
            }
            //总和计算
            if (TotalData > 0)
            {
                System.Windows.Forms.DataVisualization.Charting.Series series = ichart.Series.FindByName("Total");
                //单线
                if (series == null)
                {
                    series = ichart.Series.Add("Total");
                    series.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
                }
                chart_addPoint(ref ichart, series, dictHashStats["Time"], TotalData);

            }


        }

        /// <summary>
        /// Style is reapplied on every point. The Y minimum is pinned at 0, and the maximum is
        /// replaced only when the new value is greater than it.
        /// </summary>
        private void chart_addPoint( ref Chart ichart,
                                     System.Windows.Forms.DataVisualization.Charting.Series series,
                                     object pointX,
                                     Double ydata)
        {

            //样式  
            series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series.BorderWidth = 2;//设置线宽
            var chartArea = ichart.ChartAreas[0];
            chartArea.AxisY.Minimum = 0;
            chartArea.AxisY.Maximum = ydata > chartArea.AxisY.Maximum ? ydata : chartArea.AxisY.Maximum;

            // pointX must hold a boxed DateTime, as set under the Time key; any other type makes
            // the cast throw.
            series.Points.AddXY((DateTime)pointX, ydata);
        }

        private void btn_getLog_Click(object sender, EventArgs e)
        {
            // The request runs on the UI thread, so the form does not respond until it returns;
            // disabling the button only marks that span.
            btn_getLog.Enabled = false;
            this.getCgLog(this.devIP);
            btn_getLog.Enabled = true;
        }

        private void btn_logSearch_Click(object sender, EventArgs e)
        {
            // Empty search text returns at once and leaves the current view, filtered or not,
            // unchanged.
            if (tbox_logSearch.Text.Length == 0) return;
            String[] temp_line = cgLog.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            tbox_log.Clear();
            string ret = string.Empty;
            foreach (var oneLine in temp_line)
            {
                // Matching is a case-sensitive substring test against the stored cgLog, not the
                // shown text, so successive searches do not narrow each other.
                if (oneLine.IndexOf(tbox_logSearch.Text) >= 0)
                {
                    ret += oneLine + "\r\n";
                }
            }
            tbox_log.Text = ret;
        }

        private void btn_getStats_Click(object sender, EventArgs e)
        {
            btn_getStats.Enabled = false;
            // As with the log button, the whole fetch and redraw blocks the UI thread between
            // these two lines.
            updateHashStats(this.devIP);
            btn_getStats.Enabled = true;
        }

        /// <summary>
        /// Each wheel event moves both ends of the visible X range by one thirtieth of the full
        /// axis length: for an axis spanning 300 units and a view of 100–200, scrolling down gives
        /// 90–210 and scrolling up 110–190.
        /// </summary>
        private void chart_HashStats_MouseWheel(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataVisualization.Charting.Chart hs_chart
                = sender as System.Windows.Forms.DataVisualization.Charting.Chart;

            // Any exception is caught and ignored, so the view is left as it was.
            try
            {
                //向下滚动
                if (e.Delta < 0)
                {
                    double xMax = hs_chart.ChartAreas[0].AxisX.Maximum;
                    double xMin = hs_chart.ChartAreas[0].AxisX.Minimum;
                    double viewMin = hs_chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                    double viewMax = hs_chart.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                    //扩大显示范围（X轴全长的1/30）
                    double posXStart = (xMax - xMin) / 30;
                    double posXFinish = (xMax - xMin) / 30;
                    //设置显示范围
                    hs_chart.ChartAreas[0].AxisX.ScaleView.Zoom(viewMin - posXStart, viewMax + posXFinish);

                }
                //向上滚动
                if (e.Delta > 0)
                {
                    double xMax = hs_chart.ChartAreas[0].AxisX.Maximum;
                    double xMin = hs_chart.ChartAreas[0].AxisX.Minimum;
                    double viewMin = hs_chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                    double viewMax = hs_chart.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                    //缩小显示范围（X轴全长的1/30）
                    double posXStart = (xMax - xMin) / 30;
                    double posXFinish = (xMax - xMin) / 30;
                    //设置显示范围
                    hs_chart.ChartAreas[0].AxisX.ScaleView.Zoom(viewMin + posXStart, viewMax - posXFinish);

                }
            }
            catch
            { }
        }

        private void chart_HashStats_MouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataVisualization.Charting.Chart hs_chart
                = sender as System.Windows.Forms.DataVisualization.Charting.Chart;

            try
            {
                ChartArea area;
                area = hs_chart.ChartAreas[0];
                // The axis holds DateTime points as OLE Automation dates, so the pixel position
                // converts to such a value and FromOADate turns it back into a time.
                Double xValue = area.AxisX.PixelPositionToValue(e.X);
                hs_chart.ChartAreas[0].CursorX.Position = xValue;
                // Only the time, followed by a space, is written; conversion errors are swallowed
                // by the catch below.
                tbox_stats.Text = DateTime.FromOADate(xValue).ToString("MM/dd-HH:mm") + " ";
            }
            catch
            { }
        }

        /// <summary>
        /// components is never assigned in this form, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs: the first holds the log box, search field and buttons, the second the
        /// time box and chart, whose MouseMove and MouseWheel handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tbox_log = new TextBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.btn_logSch_4 = new Button();
            this.btn_logSch_3 = new Button();
            this.btn_logSch_2 = new Button();
            this.btn_logSch_1 = new Button();
            this.btn_logSearch = new Button();
            this.tbox_logSearch = new TextBox();
            this.btn_getLog = new Button();
            this.tabPage2 = new TabPage();
            this.tbox_stats = new TextBox();
            this.chart_HsStats = new Chart();
            this.btn_getStats = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_HsStats)).BeginInit();
            this.SuspendLayout();
            // 
            // tbox_log
            // 
            this.tbox_log.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbox_log.Location = new Point(6, 44);
            this.tbox_log.Multiline = true;
            this.tbox_log.Name = "tbox_log";
            this.tbox_log.ReadOnly = true;
            this.tbox_log.ScrollBars = ScrollBars.Both;
            this.tbox_log.Size = new Size(740, 342);
            this.tbox_log.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(760, 418);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btn_logSch_4);
            this.tabPage1.Controls.Add(this.btn_logSch_3);
            this.tabPage1.Controls.Add(this.btn_logSch_2);
            this.tabPage1.Controls.Add(this.btn_logSch_1);
            this.tabPage1.Controls.Add(this.btn_logSearch);
            this.tabPage1.Controls.Add(this.tbox_logSearch);
            this.tabPage1.Controls.Add(this.btn_getLog);
            this.tabPage1.Controls.Add(this.tbox_log);
            this.tabPage1.Font = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.Location = new Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(752, 388);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Cg日志";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btn_logSch_4
            // 
            this.btn_logSch_4.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_logSch_4.Location = new Point(596, 6);
            this.btn_logSch_4.Name = "btn_logSch_4";
            this.btn_logSch_4.Size = new Size(60, 32);
            this.btn_logSch_4.TabIndex = 14;
            this.btn_logSch_4.Text = "搜索4";
            this.btn_logSch_4.UseVisualStyleBackColor = true;
            // 
            // btn_logSch_3
            // 
            this.btn_logSch_3.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_logSch_3.Location = new Point(530, 6);
            this.btn_logSch_3.Name = "btn_logSch_3";
            this.btn_logSch_3.Size = new Size(60, 32);
            this.btn_logSch_3.TabIndex = 14;
            this.btn_logSch_3.Text = "搜索3";
            this.btn_logSch_3.UseVisualStyleBackColor = true;
            // 
            // btn_logSch_2
            // 
            this.btn_logSch_2.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_logSch_2.Location = new Point(464, 6);
            this.btn_logSch_2.Name = "btn_logSch_2";
            this.btn_logSch_2.Size = new Size(60, 32);
            this.btn_logSch_2.TabIndex = 14;
            this.btn_logSch_2.Text = "搜索2";
            this.btn_logSch_2.UseVisualStyleBackColor = true;
            // 
            // btn_logSch_1
            // 
            this.btn_logSch_1.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_logSch_1.Location = new Point(398, 6);
            this.btn_logSch_1.Name = "btn_logSch_1";
            this.btn_logSch_1.Size = new Size(60, 32);
            this.btn_logSch_1.TabIndex = 14;
            this.btn_logSch_1.Text = "搜索1";
            this.btn_logSch_1.UseVisualStyleBackColor = true;
            // 
            // btn_logSearch
            // 
            this.btn_logSearch.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_logSearch.Location = new Point(332, 6);
            this.btn_logSearch.Name = "btn_logSearch";
            this.btn_logSearch.Size = new Size(60, 32);
            this.btn_logSearch.TabIndex = 3;
            this.btn_logSearch.Text = "搜索";
            this.btn_logSearch.UseVisualStyleBackColor = true;
            this.btn_logSearch.Click += new EventHandler(this.btn_logSearch_Click);
            // 
            // tbox_logSearch
            // 
            this.tbox_logSearch.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tbox_logSearch.Location = new Point(107, 10);
            this.tbox_logSearch.Name = "tbox_logSearch";
            this.tbox_logSearch.Size = new Size(219, 25);
            this.tbox_logSearch.TabIndex = 2;
            // 
            // btn_getLog
            // 
            this.btn_getLog.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_getLog.Location = new Point(6, 6);
            this.btn_getLog.Name = "btn_getLog";
            this.btn_getLog.Size = new Size(95, 32);
            this.btn_getLog.TabIndex = 1;
            this.btn_getLog.Text = "更新日志";
            this.btn_getLog.UseVisualStyleBackColor = true;
            this.btn_getLog.Click += new EventHandler(this.btn_getLog_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbox_stats);
            this.tabPage2.Controls.Add(this.chart_HsStats);
            this.tabPage2.Controls.Add(this.btn_getStats);
            this.tabPage2.Location = new Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(752, 388);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "算力曲线";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tbox_stats
            // 
            this.tbox_stats.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbox_stats.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tbox_stats.Location = new Point(107, 10);
            this.tbox_stats.Name = "tbox_stats";
            this.tbox_stats.Size = new Size(639, 25);
            this.tbox_stats.TabIndex = 14;
            // 
            // chart_HsStats
            // 
            this.chart_HsStats.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            chartArea1.Name = "ChartArea1";
            this.chart_HsStats.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart_HsStats.Legends.Add(legend1);
            this.chart_HsStats.Location = new Point(6, 44);
            this.chart_HsStats.Name = "chart_HashStats";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Spline;
            series1.Legend = "Legend1";
            series1.MarkerStyle = MarkerStyle.Circle;
            series1.Name = "Series1";
            this.chart_HsStats.Series.Add(series1);
            this.chart_HsStats.Size = new Size(743, 338);
            this.chart_HsStats.TabIndex = 5;
            this.chart_HsStats.Text = "chart1";
            this.chart_HsStats.MouseMove += new MouseEventHandler(this.chart_HashStats_MouseMove);
            this.chart_HsStats.MouseWheel += new MouseEventHandler(this.chart_HashStats_MouseWheel);
            // 
            // btn_getStats
            // 
            this.btn_getStats.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btn_getStats.Location = new Point(6, 6);
            this.btn_getStats.Name = "btn_getStats";
            this.btn_getStats.Size = new Size(95, 32);
            this.btn_getStats.TabIndex = 1;
            this.btn_getStats.Text = "更新曲线";
            this.btn_getStats.UseVisualStyleBackColor = true;
            this.btn_getStats.Click += new EventHandler(this.btn_getStats_Click);
            // 
            // FormCgLog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 442);
            this.Controls.Add(this.tabControl1);
            this.Name = "FormCgLog";
            this.Text = "FormCgLog";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_HsStats)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Reads dgv but never changes column visibility; the caller applies hideList after the dialog
    /// closes.
    /// </summary>
    public class FormColsVisible : Form
    {
        /// <summary>
        /// 列控制面板
        /// </summary>
        private System.Windows.Forms.Panel panelColsVisible;
        /// <summary>
        /// 标签：请选择需要显示的列
        /// </summary>
        private Label label1;


        /// <summary>
        /// Filled only in FormClosing; entries are appended and never removed.
        /// </summary>
        public List<string> hideList = new List<string>();//需要隐藏的列

        private List<CheckBox> cboxList = new List<CheckBox>();

        DataGridView dgv;
        /// <summary>
        /// Compared against column Name, not header text; it must not be null, since the Shown
        /// handler iterates it.
        /// </summary>
        string[] hideNames = null;//预先隐藏的列名

        private System.ComponentModel.IContainer components = null;

        public FormColsVisible(DataGridView dgvArg, String[] hideColName)
        {
            hideNames = hideColName;
            dgv = dgvArg;
            this.InitializeComponent();

            this.Icon = Properties.Resources.X_48;
        }

        /// <summary>
        /// Creates a checkbox carrying the column index in Tag and adds it to the panel through
        /// Invoke, which needs the form's handle; when called from the Shown handler the handle
        /// exists.
        /// </summary>
        private CheckBox add_vCtrls(int x, int y, int index, Panel panel, string name, string text)
        {
            CheckBox colText = new CheckBox();
            colText.Name = name;
            colText.Text = text; //注意，使用跨线程函数外部更新，一定要Invoke @_@
            colText.Tag = index;
            colText.Location = new System.Drawing.Point(x, y);

            colText.Font = new Font("微软雅黑", 9.75f);
            colText.Size = new Size(150, 26);


            this.Invoke((EventHandler)delegate
            {
                //将控件添加到列显示面板
                panel.Controls.Add(colText);
            });

            return colText;
        }

        private void FormColsVisible_Shown(object sender, EventArgs e)
        {
            //依次取出列标题，生成checkbox添加到resultPanel
            CheckBox colCheckBox;
            for (int i = 0; i < dgv.ColumnCount; i++)
            {
                // Columns with empty header text get no checkbox, yet the y position still uses i,
                // so each skipped column leaves a 30-pixel gap.
                if (dgv.Columns[i].HeaderText == "")  //这里注意一个小细节，列标题名的宽度为0的列表头不生成当前列可见性选项
                {
                    continue;
                }
                // For example, column 3 is placed at y = 2 + 30 * 3 = 92.
                colCheckBox = add_vCtrls(5, 2 + 30 * i, i, panelColsVisible,
                                    dgv.Columns[i].Name, dgv.Columns[i].HeaderText);
                cboxList.Add(colCheckBox);
                colCheckBox.Checked = true;
                // Every box starts checked and is unchecked only if its column Name appears in
                // hideNames.
                foreach (var item in hideNames)
                {
                    if (item == colCheckBox.Name)
                    {
                        colCheckBox.Checked = false;
                        break;
                    }
                }
            }
        }

        private void FormColsVisible_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only columns that had a checkbox can enter hideList; columns with empty headers are
            // never added.
            foreach (var item in cboxList)
            {
                if (item.Checked == false)
                {
                    hideList.Add(item.Name);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires Shown and FormClosing, which build the checkboxes and collect the result; the
        /// panel scrolls so long column lists stay reachable.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelColsVisible = new System.Windows.Forms.Panel();
            this.label1 = new Label();
            this.panelColsVisible.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelColsVisible
            // 
            this.panelColsVisible.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelColsVisible.AutoScroll = true;
            this.panelColsVisible.Controls.Add(this.label1);
            this.panelColsVisible.Location = new Point(12, 12);
            this.panelColsVisible.Name = "panelColsVisible";
            this.panelColsVisible.Size = new Size(280, 417);
            this.panelColsVisible.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(62, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(126, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择需要显示的列";
            // 
            // FormColsVisible
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(304, 441);
            this.Controls.Add(this.panelColsVisible);
            this.MinimizeBox = false;
            this.Name = "FormColsVisible";
            this.Text = "FormColsVisible";
            this.FormClosing += new FormClosingEventHandler(this.FormColsVisible_FormClosing);
            this.Shown += new EventHandler(this.FormColsVisible_Shown);
            this.panelColsVisible.ResumeLayout(false);
            this.panelColsVisible.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
