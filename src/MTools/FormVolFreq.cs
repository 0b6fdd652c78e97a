/*
 * Shows one grid row per device IP with its bin, uptime, board hash, nonce and voltage and
 * frequency settings, and lets the user set voltage and frequency or reboot, per row or for every
 * row. On Shown the rows and two button columns are added. Refresh rebuilds the rows and starts
 * scanHash on a background thread, which starts one doScanHash worker per IP; each worker GETs
 * /api/FreqVoltageGet and passes the reply to ModifyRow on the UI thread. Row buttons post
 * synchronously; the all-row buttons start one ApiFreqSet_Thread per row.
 */
using System;



using System.Windows.Forms;

using System.Threading;


using System.Collections.Generic;
using HttpTest;
using System.Drawing;
using MTools.ClassFastDG;

namespace MTools
{
    public class FormVolFreq : System.Windows.Forms.Form
    {
        private System.Windows.Forms.DataGridView dataGV_VolFreq;

        /// <summary>
        /// IPs in row order: row i of the grid is built from entry i, and scan workers rely on that
        /// to know which row to fill.
        /// </summary>
        List<string> gipList = new List<string>();

        //成员变量
        private struct ipAndIndex
        {
            /// <summary>
            /// Argument handed to each scan worker: the IP to query and the grid row its result
            /// belongs to.
            /// </summary>
            public string ip;
            public int rowindex;
        };

        /// <summary>
        /// Count of scan workers currently inside their HTTP GET, changed only under scanLocker;
        /// scanHash waits while it is 30 or more, and a refresh is ignored while it is above zero.
        /// </summary>
        int scanThreadCount = 0;
        object scanLocker = new object();

        #region Windows 窗体设计器生成的代码

        private Button btn_getData;
        private System.ComponentModel.IContainer components = null;
        private DataGridViewTextBoxColumn col_ip;
        private DataGridViewTextBoxColumn col_bin;
        private DataGridViewTextBoxColumn col_RunTime;
        private DataGridViewTextBoxColumn col_HashNum;
        private DataGridViewTextBoxColumn col_AllHash;
        private DataGridViewTextBoxColumn col_SingleHash;
        private DataGridViewTextBoxColumn col_hErr;
        private DataGridViewTextBoxColumn col_hErrR;
        private DataGridViewTextBoxColumn col_PwrType;
        private DataGridViewTextBoxColumn col_Vol;
        private DataGridViewTextBoxColumn col_VolSet;
        private DataGridViewTextBoxColumn col_FreqSet;
        private DataGridViewTextBoxColumn col_VolNew;
        private DataGridViewTextBoxColumn col_FreqNew;
        private DataGridViewTextBoxColumn col_SetResult;
        private TextBox tbox_freqAll;
        private Button btn_SetAll;
        private TextBox tbox_volAll;
        private Label label6;
        private Label label1;
        private Button btn_RebootAll;
        private Label label_powerType;
        #endregion

        public FormVolFreq(List<string> ipList)
        {
            // The caller's list object itself is kept, so the gipList.Clear() done on refresh acts
            // on that same object.
            gipList = ipList;
            InitializeComponent();

            this.Icon = Properties.Resources.X_48;
        }

        /**
         * @brief 刷新Bin，算力，电压
         */
        private void scanHash(object obj)
        {
            // Runs on its own background thread so the throttling wait below does not block the
            // UI; obj must be a List<string> of IPs in grid row order.
            List<string> lst = (List<string>)obj;

            for (int i = 0; i < lst.Count; ++i)
            {
                ipAndIndex  argObj;

                argObj.ip = lst[i];
                argObj.rowindex = i;
                

                Thread thread = new Thread(new ParameterizedThreadStart(doScanHash));
                thread.IsBackground = true;
                thread.Start(argObj);

                // Polls every 200 ms while 30 or more workers are counted, so with 100 IPs new
                // workers start only as running ones finish their GET.
                while (scanThreadCount >= 30)
                {
                    Thread.Sleep(200);
                }
            }
        }

        //线程：扫描Hash
        void  doScanHash(object ipIdx)
        { 
            {
                // Worker for one IP; ipIdx must be an ipAndIndex boxed by scanHash.
                string ip;
                int rowindex;

                ipAndIndex thisIpIdx = (ipAndIndex)ipIdx;

                ip = thisIpIdx.ip;
                rowindex = thisIpIdx.rowindex;

                

                // Timeout passed to HttpGet; its unit is whatever HttpUtil uses.
                int scanTimeout = 2;
                string url = "http://" + ip + "/api/FreqVoltageGet";
                string str_json = string.Empty;

                lock (scanLocker)
                {
                    ++scanThreadCount;
                }

                // Any failure of the GET is swallowed and leaves str_json empty, which ModifyRow
                // turns into the 错误 result because its length is below 10.
                try
                {
                    str_json = HttpUtil.HttpGet(url, scanTimeout);
                }
                catch
                {
                }

                // The count is lowered before the UI update, so it covers only requests still in
                // flight.
                lock (scanLocker)
                {
                    --scanThreadCount;
                }

                // Grid cells may only be changed on the UI thread, so the result is passed through
                // Invoke. Invoke blocks this worker until ModifyRow has finished. Once the window
                // has closed, the result is dropped.
                try
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        ModifyRow(dataGV_VolFreq,str_json, rowindex);
                    }));
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        /// <summary>
        /// 修改行
        /// </summary>
        /// <returns>true:产生UI修改；false：无UI修改</returns>
        private bool ModifyRow(DataGridView dataGV, string jsonStr, int rowIndex)
        {

            // Runs on the UI thread via doScanHash. The reply is mapped twice: first into
            // FreqVoltageJsonFalse to read success and the fields shared by both shapes, then,
            // only when success is true, into FreqVoltageJsonTrue for the board data.
            FreqVoltageJsonTrue jsonTrue;

           

            // Replies shorter than 10 characters, including the empty string from a failed GET,
            // are marked as errors without parsing.
            if (jsonStr.Length < 10)
            {
                dataGV.Rows[rowIndex].Cells["col_SetResult"].Value = "错误";
                return false;
            }

            try
            {



                FreqVoltageJsonFalse jsonfalse= LitJson.JsonMapper.ToObject<FreqVoltageJsonFalse>(jsonStr);

                if (jsonfalse.success == true)
                {
                    jsonTrue = LitJson.JsonMapper.ToObject<FreqVoltageJsonTrue>(jsonStr);

                    dataGV.Rows[rowIndex].Cells["col_HashNum"].Value = jsonTrue.Boards.Length;

                    string tmp_SingleHash = "";
                    string tmp_hErrstr = "";
                    string tmp_vol = "";


                    foreach (var vBoard in jsonTrue.Boards)
                    {
                        // Each board adds its hash divided by 1,000,000 and rounded to one
                        // decimal, so dHash 13500000 adds "13.5, "; the three strings keep a
                        // trailing comma and space.
                        tmp_SingleHash = tmp_SingleHash + (Math.Round(vBoard.dHash / 1000000.0, 1)).ToString() + ", ";
                        tmp_hErrstr = tmp_hErrstr + vBoard.dHErr.ToString() + ", ";
                        tmp_vol = tmp_vol + vBoard.sVola.ToString() + ", ";
                    }


                    dataGV.Rows[rowIndex].Cells["col_AllHash"].Value = (jsonTrue.AllHash);

                    dataGV.Rows[rowIndex].Cells["col_SingleHash"].Value = (tmp_SingleHash);
                    dataGV.Rows[rowIndex].Cells["col_hErr"].Value = (tmp_hErrstr);
                    dataGV.Rows[rowIndex].Cells["col_Vol"].Value = (tmp_vol);
                    dataGV.Rows[rowIndex].Cells["col_hErrR"].Value = (jsonTrue.nonceRatio);

                }
                else
                {
                    // With success false no board columns are touched, but the shared fields after
                    // this branch are still written, including uptime divided by 3600 and rounded
                    // to two places, so 5400 shows as 1.5.
                    dataGV.Rows[rowIndex].Cells["col_SetResult"].Value = "无算力";
                }

                //time,bin都赋值
                dataGV.Rows[rowIndex].Cells["col_RunTime"].Value = Math.Round(jsonfalse.uptime/3600.0, 2);
                dataGV.Rows[rowIndex].Cells["col_bin"].Value = jsonfalse.bin;
                dataGV.Rows[rowIndex].Cells["col_FreqSet"].Value = (jsonfalse.effi_pll);
                dataGV.Rows[rowIndex].Cells["col_VolSet"].Value = (jsonfalse.effi_volt);
                dataGV.Rows[rowIndex].Cells["col_PwrType"].Value = (jsonfalse.powerType);
                

            }
            catch (Exception ex)
            {
                // Any mapping or cell error marks the row 错误 and returns false; cells written
                // before the exception keep their new values.
                dataGV.Rows[rowIndex].Cells["col_SetResult"].Value = "错误";
                Console.WriteLine($" ModifyRow failed:{ex.Message}");
                return false;
            }

            // doScanHash ignores this return value.
            return true;
        }

        /// <summary>
        /// 根据ipList增加行
        /// </summary>
        private void volFreqAddRow(System.Windows.Forms.DataGridView dataGV, List<string> ipList)
        {
            //序号
            int i = 0;

            // Appends one row per IP, with the IP in cell 0 (col_ip, the first column added in
            // InitializeComponent) and "..." as the pending status; existing rows are kept, so a
            // rebuild must clear first.
            for (i = 0; i < ipList.Count; ++i)
            {
                System.Windows.Forms.DataGridViewRow k = new System.Windows.Forms.DataGridViewRow();
                int a;

                //增加行
                a = dataGV.Rows.Add(k);

                dataGV.Rows[a].Cells[0].Value = ipList[i];
                dataGV.Rows[a].Cells["col_SetResult"].Value = "...";
            }

        }

        //增加功能按钮
        private void addButton(DataGridViewColumnCollection xColumns)
        {
            //增加修改按钮
            DataGridViewButtonColumn btn_modify = new DataGridViewButtonColumn();
            // Blank button cells show their text through NullValue; the Name values are what the
            // click handler matches on.
            btn_modify.Name = "btnModify";
            btn_modify.HeaderText = "操作";
            btn_modify.DefaultCellStyle.NullValue = "设置";
            xColumns.Add(btn_modify);
            xColumns["btnModify"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            //增加重启按钮
            DataGridViewButtonColumn btn_reboot = new DataGridViewButtonColumn();
            btn_reboot.Name = "btnReboot";
            btn_reboot.HeaderText = "操作";
            btn_reboot.DefaultCellStyle.NullValue = "重启";
            xColumns.Add(btn_reboot);
            xColumns["btnReboot"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            // Moves the result column to the far right, after both button columns; only its
            // display position changes, not its index.
            xColumns["col_SetResult"].DisplayIndex = xColumns.Count - 1;
        }

        /// <summary>
        /// 频率配置页面按钮按键
        /// </summary>
        private void dataGV_VolFreq_CellMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // Both row buttons run their HTTP call here on the UI thread, so the window waits
            // until each call returns.
            DataGridView dataGV = sender as DataGridView;
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            //前两列没有功能按钮
            if (e.ColumnIndex < 2)
                return;

            //修改按钮
            if (e.RowIndex >= 0 && dataGV.Columns[e.ColumnIndex].Name == "btnModify")
            {
                dataGV.Rows[e.RowIndex].Cells["col_SetResult"].Value = "设置中";

                //ip
                string ip = dataGV.Rows[e.RowIndex].Cells["col_IP"].Value.ToString();
                //改矿机电压频率的URL

                string setFreqVolurl = @"http://" + ip + @"/api/FreqVoltageSet";

                // Only a null cell counts as missing; the status already reads 设置中 when this
                // message appears.
                if ((dataGV.Rows[e.RowIndex].Cells["col_FreqNew"].Value == null)
                    || (dataGV.Rows[e.RowIndex].Cells["col_VolNew"].Value == null))
                {
                    MessageBox.Show("没有填写要设置的频率或电压");
                    return;
                }

                Dictionary<string, string> volFreqDic = new Dictionary<string, string>();

                volFreqDic["effi_pll"] = dataGV.Rows[e.RowIndex].Cells["col_FreqNew"].Value.ToString();
                volFreqDic["effi_volt"] = dataGV.Rows[e.RowIndex].Cells["col_VolNew"].Value.ToString();
                ApiCmdRet.ACmdRet.jCmdRet setRlt = null;

                // Exceptions from the call are swallowed; setRlt then stays null and the row shows
                // 设置失败.
                try
                {
                    setRlt = HttpUtil.HttpManagerAPI(setFreqVolurl, LitJson.JsonMapper.ToJson(volFreqDic));
                }
                catch
                {
                }

                if (setRlt != null && setRlt.code == 0)
                {
                    dataGV.Rows[e.RowIndex].Cells["col_SetResult"].Value = "设置成功";
				}
                else
                {
                    dataGV.Rows[e.RowIndex].Cells["col_SetResult"].Value = "设置失败";
                }

            }

            //重启按钮
            if (e.RowIndex >= 0 && dataGV.Columns[e.ColumnIndex].Name == "btnReboot")
            {
                dataGV.Rows[e.RowIndex].Cells["col_SetResult"].Value = "重启中";

                //ip
                string ip = dataGV.Rows[e.RowIndex].Cells["col_IP"].Value.ToString();

                string rebootUrl = @"http://" + ip + @"/api/reboot";

                ApiCmdRet.ACmdRet.jCmdRet setRlt = null;

                try
                {
                    // Reboot posts an empty JSON object; success again means code 0.
                    setRlt = HttpUtil.HttpManagerAPI(rebootUrl, "{}");
                }
                catch
                {
                }

                if (setRlt != null && setRlt.code == 0)
                {
                    dataGV.Rows[e.RowIndex].Cells["col_SetResult"].Value = "重启成功";
                }
                else
                {
                    dataGV.Rows[e.RowIndex].Cells["col_SetResult"].Value = "重启失败";
                }

            }

        }

        /// <summary>
        /// Opens a log window for the double-clicked row's IP; right clicks, an empty grid and
        /// header clicks (row index below 0) do nothing.
        /// </summary>
        private void dataGV_VolFreq_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }

            DataGridView dataGV = sender as DataGridView;

            int rowIndex = e.RowIndex;

            if (dataGV.RowCount == 0)
            {
                return;
            }
            if (e.RowIndex < 0)
            {
                return;
            }
            //ip
            if (ClassDataGridView.ClsDGV.getCellValue(dataGV.Rows[rowIndex],"col_ip")==null)
            {
                MessageBox.Show("IP为空");
                return;
            }
            string ip = ClassDataGridView.ClsDGV.getCellValue(dataGV.Rows[rowIndex], "col_ip").ToString();
            FormCgLog fmCgLog = new FormCgLog(ip);
            fmCgLog.StartPosition = FormStartPosition.CenterParent;
            // Show is modeless, so the grid stays usable while the log window is open.
            fmCgLog.Show();
        }


        //刷新
        private void btn_getData_Click(object sender, EventArgs e)
        {
            // A refresh is ignored while any scan worker is still counted as busy.
            if (scanThreadCount > 0)
            {
                return;
            }

            gipList.Clear();
            // The new list is taken from the grid before Rows.Clear, and the rows are rebuilt from
            // it, so row i matches IP i for scanHash.
            gipList = ClassDataGridView.ClsDGV.getAllIP(dataGV_VolFreq);

            dataGV_VolFreq.Rows.Clear();
            volFreqAddRow(dataGV_VolFreq, gipList);


            Thread scanHashThread = new Thread(new ParameterizedThreadStart(scanHash));
            scanHashThread.IsBackground = true;
            scanHashThread.Start(gipList);
        }

        //设置全部频率和电压
        private void btn_SetAll_Click(object sender, EventArgs e)
        {

            DataGridView dataGV = dataGV_VolFreq;

            // Only emptiness is checked; the text box contents are sent unchanged as effi_pll and
            // effi_volt.
            if ( (tbox_freqAll.Text == "") || (tbox_volAll.Text == ""))
            {
                MessageBox.Show("没有填写要设置的频率或电压");
                return;
            }

            foreach (DataGridViewRow row in dataGV.Rows)
            {
                // Each row gets its own request object and thread, so every row is posted at once,
                // with none of the 30-worker throttling used by scans.
                ApiFreqSet_Thread TH = new ApiFreqSet_Thread();
                TH.fm = this;
                TH.curRow = row;
                TH.freq = tbox_freqAll.Text;
                TH.vol = tbox_volAll.Text;
                TH.api = "/api/FreqVoltageSet";

                //填写要运行的方法
                TH.note = "设置";

                Thread apiThread = new Thread(new ThreadStart(TH.runApi));
                apiThread.IsBackground = true;
                apiThread.Start();
            }

        }

        //重启api
        private void btn_RebootAll_Click(object sender, EventArgs e)
        {
            DataGridView dataGV = dataGV_VolFreq;

            foreach (DataGridViewRow row in dataGV.Rows)
            {
                ApiFreqSet_Thread TH = new ApiFreqSet_Thread();
                TH.fm = this;
                TH.curRow = row;
                // freq and vol are still filled because runApi posts them as the body for any api,
                // including /api/reboot.
                TH.freq = tbox_freqAll.Text;
                TH.vol = tbox_volAll.Text;
                TH.api = "/api/reboot";
                TH.note = "重启";
                Thread apiThread = new Thread(new ThreadStart(TH.runApi));
                apiThread.IsBackground = true;
                apiThread.Start();
            }

        }


        private void FormVolFreq_Shown(object sender, EventArgs e)
        {
            Console.WriteLine(gipList);
            // Rows are added here, after the form is shown; no scan runs until the refresh button
            // is clicked.
            volFreqAddRow(dataGV_VolFreq, gipList);
            addButton(this.dataGV_VolFreq.Columns);

            // Double buffering reduces flicker while many workers update cells.
            ClassFastDataGridView.DoubleBuffered(this.dataGV_VolFreq, true);//开启某个控件的双缓冲模式. 

        }

        //成功的JSON文件
        public class FreqVoltageJsonTrue
        {
            /// <summary>
            /// Property names must match the reply's JSON keys, because LitJson maps them by name.
            /// </summary>
            public BoardJson[] Boards { get; set; }
            public bool success { get; set; }

            public double AllHash { get; set; }

            public long uptime { get; set; }

            public int effi_pll { get; set; }

            public int effi_volt { get; set; }

            public string bin { get; set; }

            public string nonceRatio { get; set; }

            public string powerType { get; set; }



        }
        //错误的JSON文件
        public class FreqVoltageJsonFalse
        {
            /// <summary>
            /// Mapped first for every reply; its success flag decides whether the full
            /// FreqVoltageJsonTrue mapping is done.
            /// </summary>
            public bool success { get; set; }

            public long uptime { get; set; }

            public int effi_pll { get; set; }

            public int effi_volt { get; set; }

            public string bin { get; set; }

            public string powerType { get; set; }

        }


        /// <summary>
        /// 单个板的hash
        /// </summary>
        public class BoardJson
        {
            // 单板实时算力
            public double dHash { get; set; }

            //单板硬错误数量
            public long dHErr { get; set; }

            // 单板号
            public int sCHid { get; set; }

            // 单板折算算力
            public double sHash { get; set; }


            // 单板芯片数量
            public int sChip { get; set; }

            // 单板温度
            public int sTemp { get; set; }

            // 单板电压给定值
            public int sVola { get; set; }

            // 单板频率给定值
            public int sPLLa { get; set; }

            //上电类型，10V、12V
            public string dAlve { get; set; }

        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit dispose, then lets the base form
            // release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the grid and its 15 text columns; each column Name is the string used in the
        /// Cells lookups, and the Shown, button click, cell click and double-click handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGV_VolFreq = new System.Windows.Forms.DataGridView();
            this.col_ip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_bin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_RunTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_HashNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_AllHash = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_SingleHash = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_hErr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_hErrR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_PwrType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_Vol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_VolSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_FreqSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_VolNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_FreqNew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_SetResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_getData = new System.Windows.Forms.Button();
            this.tbox_freqAll = new System.Windows.Forms.TextBox();
            this.btn_SetAll = new System.Windows.Forms.Button();
            this.tbox_volAll = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_RebootAll = new System.Windows.Forms.Button();
            this.label_powerType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGV_VolFreq)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGV_VolFreq
            // 
            this.dataGV_VolFreq.AllowUserToAddRows = false;
            this.dataGV_VolFreq.AllowUserToOrderColumns = true;
            this.dataGV_VolFreq.AllowUserToResizeRows = false;
            this.dataGV_VolFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGV_VolFreq.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGV_VolFreq.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGV_VolFreq.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGV_VolFreq.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_ip,
            this.col_bin,
            this.col_RunTime,
            this.col_HashNum,
            this.col_AllHash,
            this.col_SingleHash,
            this.col_hErr,
            this.col_hErrR,
            this.col_PwrType,
            this.col_Vol,
            this.col_VolSet,
            this.col_FreqSet,
            this.col_VolNew,
            this.col_FreqNew,
            this.col_SetResult});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGV_VolFreq.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGV_VolFreq.Location = new System.Drawing.Point(12, 43);
            this.dataGV_VolFreq.Name = "dataGV_VolFreq";
            this.dataGV_VolFreq.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGV_VolFreq.RowTemplate.Height = 23;
            this.dataGV_VolFreq.Size = new System.Drawing.Size(984, 507);
            this.dataGV_VolFreq.TabIndex = 6;
            this.dataGV_VolFreq.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGV_VolFreq_CellMouseClick);
            this.dataGV_VolFreq.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGV_VolFreq_CellMouseDoubleClick);
            // 
            // col_ip
            // 
            this.col_ip.HeaderText = "IP";
            this.col_ip.Name = "col_ip";
            this.col_ip.ReadOnly = true;
            // 
            // col_bin
            // 
            this.col_bin.HeaderText = "BIN";
            this.col_bin.Name = "col_bin";
            this.col_bin.ReadOnly = true;
            this.col_bin.Width = 50;
            // 
            // col_RunTime
            // 
            this.col_RunTime.HeaderText = "时长";
            this.col_RunTime.Name = "col_RunTime";
            this.col_RunTime.ReadOnly = true;
            this.col_RunTime.Width = 40;
            // 
            // col_HashNum
            // 
            this.col_HashNum.HeaderText = "数量";
            this.col_HashNum.Name = "col_HashNum";
            this.col_HashNum.ReadOnly = true;
            this.col_HashNum.Width = 40;
            // 
            // col_AllHash
            // 
            this.col_AllHash.HeaderText = "总算力";
            this.col_AllHash.Name = "col_AllHash";
            this.col_AllHash.ReadOnly = true;
            this.col_AllHash.Width = 60;
            // 
            // col_SingleHash
            // 
            this.col_SingleHash.HeaderText = "单板算力";
            this.col_SingleHash.Name = "col_SingleHash";
            this.col_SingleHash.ReadOnly = true;
            this.col_SingleHash.Width = 120;
            // 
            // col_hErr
            // 
            this.col_hErr.HeaderText = "Nonce";
            this.col_hErr.Name = "col_hErr";
            this.col_hErr.ReadOnly = true;
            this.col_hErr.Width = 120;
            // 
            // col_hErrR
            // 
            this.col_hErrR.HeaderText = "NonceR";
            this.col_hErrR.Name = "col_hErrR";
            this.col_hErrR.Width = 60;
            // 
            // col_PwrType
            // 
            this.col_PwrType.HeaderText = "电源";
            this.col_PwrType.Name = "col_PwrType";
            this.col_PwrType.Width = 40;
            // 
            // col_Vol
            // 
            this.col_Vol.HeaderText = "当前电压";
            this.col_Vol.Name = "col_Vol";
            this.col_Vol.ReadOnly = true;
            this.col_Vol.Width = 120;
            // 
            // col_VolSet
            // 
            this.col_VolSet.HeaderText = "设定电压";
            this.col_VolSet.Name = "col_VolSet";
            this.col_VolSet.ReadOnly = true;
            this.col_VolSet.Width = 70;
            // 
            // col_FreqSet
            // 
            this.col_FreqSet.HeaderText = "设定频率";
            this.col_FreqSet.Name = "col_FreqSet";
            this.col_FreqSet.ReadOnly = true;
            this.col_FreqSet.Width = 70;
            // 
            // col_VolNew
            // 
            this.col_VolNew.HeaderText = "新电压";
            this.col_VolNew.Name = "col_VolNew";
            this.col_VolNew.Width = 70;
            // 
            // col_FreqNew
            // 
            this.col_FreqNew.HeaderText = "新频率";
            this.col_FreqNew.Name = "col_FreqNew";
            this.col_FreqNew.Width = 70;
            // 
            // col_SetResult
            // 
            this.col_SetResult.HeaderText = "配置结果";
            this.col_SetResult.Name = "col_SetResult";
            this.col_SetResult.ReadOnly = true;
            this.col_SetResult.Width = 200;
            // 
            // btn_getData
            // 
            this.btn_getData.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_getData.Location = new System.Drawing.Point(12, 12);
            this.btn_getData.Name = "btn_getData";
            this.btn_getData.Size = new System.Drawing.Size(70, 25);
            this.btn_getData.TabIndex = 1;
            this.btn_getData.Text = "刷新数据";
            this.btn_getData.UseVisualStyleBackColor = true;
            this.btn_getData.Click += new System.EventHandler(this.btn_getData_Click);
            // 
            // tbox_freqAll
            // 
            this.tbox_freqAll.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbox_freqAll.Location = new System.Drawing.Point(711, 12);
            this.tbox_freqAll.Name = "tbox_freqAll";
            this.tbox_freqAll.Size = new System.Drawing.Size(80, 25);
            this.tbox_freqAll.TabIndex = 3;
            // 
            // btn_SetAll
            // 
            this.btn_SetAll.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_SetAll.Location = new System.Drawing.Point(797, 12);
            this.btn_SetAll.Name = "btn_SetAll";
            this.btn_SetAll.Size = new System.Drawing.Size(70, 25);
            this.btn_SetAll.TabIndex = 4;
            this.btn_SetAll.Text = "全部设置";
            this.btn_SetAll.UseVisualStyleBackColor = true;
            this.btn_SetAll.Click += new System.EventHandler(this.btn_SetAll_Click);
            // 
            // tbox_volAll
            // 
            this.tbox_volAll.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbox_volAll.Location = new System.Drawing.Point(584, 12);
            this.tbox_volAll.Name = "tbox_volAll";
            this.tbox_volAll.Size = new System.Drawing.Size(80, 25);
            this.tbox_volAll.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.label6.Location = new System.Drawing.Point(543, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 19);
            this.label6.TabIndex = 19;
            this.label6.Text = "电压";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.label1.Location = new System.Drawing.Point(670, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 19);
            this.label1.TabIndex = 20;
            this.label1.Text = "频率";
            // 
            // btn_RebootAll
            // 
            this.btn_RebootAll.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_RebootAll.Location = new System.Drawing.Point(873, 12);
            this.btn_RebootAll.Name = "btn_RebootAll";
            this.btn_RebootAll.Size = new System.Drawing.Size(70, 25);
            this.btn_RebootAll.TabIndex = 5;
            this.btn_RebootAll.Text = "全部重启";
            this.btn_RebootAll.UseVisualStyleBackColor = true;
            this.btn_RebootAll.Click += new System.EventHandler(this.btn_RebootAll_Click);
            // 
            // label_powerType
            // 
            this.label_powerType.AutoSize = true;
            this.label_powerType.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.label_powerType.Location = new System.Drawing.Point(123, 15);
            this.label_powerType.Name = "label_powerType";
            this.label_powerType.Size = new System.Drawing.Size(336, 19);
            this.label_powerType.TabIndex = 21;
            this.label_powerType.Text = "电源类型：1-单片机（高斯宝）；2-数字电位器（天铜）";
            // 
            // FormVolFreq
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 562);
            this.Controls.Add(this.label_powerType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbox_volAll);
            this.Controls.Add(this.tbox_freqAll);
            this.Controls.Add(this.btn_RebootAll);
            this.Controls.Add(this.btn_SetAll);
            this.Controls.Add(this.btn_getData);
            this.Controls.Add(this.dataGV_VolFreq);
            this.Name = "FormVolFreq";
            this.Text = "FormVolFreq";
            this.Shown += new System.EventHandler(this.FormVolFreq_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGV_VolFreq)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

      

    }
}
