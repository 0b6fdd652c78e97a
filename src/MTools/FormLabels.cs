/*
 * Shows a modal dialog that sends one HTTP API request to each selected device and shows a status
 * label for each one. The constructor stores the API path and the parameter strings, and
 * StartLables hands the device list to a background thread. That thread waits for the window
 * handle, adds one row of labels per device through addCtrls, and then starts one request thread
 * per device, 100 ms apart. Each request thread reports "OK" or "Err". All label changes go
 * through Invoke, and an InvalidOperationException from it is caught and ignored.
 */
using HttpTest;
using LitJson;
using MTools.ApiCmdRet;
using MTools.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;



namespace MTools
{
    public class FormLabels : Form
    {
        /// <summary>
        /// State for one device row: id holds the device's "col_ip" value, labl is the status label
        /// (not the IP label), and parms is the request parameter string.
        /// </summary>
        private struct labelsCtrlsStruct
        {
            public string id;
            public Label labl;
            public string parms;
        }

        private Panel panelLabels;
        List<labelsCtrlsStruct> labelsControlsList = new List<labelsCtrlsStruct> { };
        /// <summary>
        /// Parameter strings matched to the device list by index; entry i is sent to device i.
        /// </summary>
        List<string> VarList = new List<string> { };
        private string labelApi = string.Empty;
        private IContainer components = null;

        /// <summary>
        /// varList needs at least as many entries as urlList, because doLabels reads VarList[i] for
        /// every device.
        /// </summary>
        public FormLabels(List<Dictionary<string, object>> urlList, string strApi, List<string> varList)
        {
            InitializeComponent();
            this.Icon = Resources.X_48;
            labelApi = strApi;
            VarList = varList;
            StartLables(urlList);
        }

        /// <summary>
        /// ShowDialog blocks the caller until the dialog closes; the requests themselves run on
        /// background threads.
        /// </summary>
        public static void showLablesDialog(Form thisForm, List<Dictionary<string, object>> urlList, string strApi, List<string> varList)
        {
            FormLabels oFrmLable = new FormLabels(urlList, strApi, varList);
            oFrmLable.StartPosition = FormStartPosition.CenterParent;
            oFrmLable.ShowDialog(thisForm);
        }

        private void StartLables(List<Dictionary<string, object>> devList)
        {
            // An empty or null selection only shows the warning and closes as soon as it is
            // loaded, so that it can still be shown; nothing is sent.
            if (devList == null || devList.Count == 0)
            {
                MessageBox.Show("没有选择IP");
                Load += delegate { Close(); };
                return;
            }
            this.panelLabels.Controls.Clear();
            labelsControlsList.Clear();
            // As a background thread, it does not keep the process alive after the dialog and
            // application close.
            Thread thrDo = new Thread(doLabels);
            thrDo.IsBackground = true;
            thrDo.Start(devList);
        }

        private void doLabels(object argList)
        {
            // Spins without sleeping until the form is shown, because Invoke in addCtrls needs a
            // window handle.
            while (!this.IsHandleCreated)
            {
            }
            List<Dictionary<string, object>> devList = (List<Dictionary<string, object>>)argList;

            for (int i = 0; i < devList.Count; i++)
            {
                // Rows are 30 px apart starting at y = 30; for example, the third device (i = 2)
                // sits at y = 90.
                labelsCtrlsStruct lablCtrl = addCtrls(5, 30 + (30 * i), i, this.panelLabels, devList[i]["col_ip"].ToString());
                lablCtrl.id = devList[i]["col_ip"].ToString();
                lablCtrl.parms = VarList[i];
                labelsControlsList.Add(lablCtrl);
            }

            foreach (labelsCtrlsStruct lablCtrl in labelsControlsList)
            {
                // Once the dialog's handle is gone, no further devices are sent to. "running" is
                // shown before the request starts, so that it never hides a quick result.
                if (this.IsHandleCreated)
                {
                    try
                    {
                        this.Invoke((EventHandler)delegate (object sender, EventArgs e) 
                        { lablCtrl.labl.Text = "running"; });
                    }
                    catch (InvalidOperationException)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
                // Each device gets its own thread, so a slow device does not hold up the others.
                // The 100 ms sleep spaces out the starts, so ten devices take about a second to
                // all be started.
                Thread thrDo = new Thread(doLabel_thread);
                thrDo.IsBackground = true;
                thrDo.Start(lablCtrl);
                Thread.Sleep(100);
            }
        }

        private void doLabel_thread(object oCtrlsArg)
        {
            string strResult = string.Empty;
            labelsCtrlsStruct oCtrls = (labelsCtrlsStruct)oCtrlsArg;
            ACmdRet.jCmdRet oRet = null;
            try
            {
                oRet = HttpUtil.HttpManagerAPI("http://" + oCtrls.id + labelApi, oCtrls.parms);
                Console.WriteLine("cmdSend:" + oCtrls.parms);
                Console.WriteLine("cmdRet:" + JsonMapper.ToJson(oRet));
            }
            catch
            {
            }
            // Any exception above leaves oRet null, so it ends here as "Err".
            strResult = "Err";
            // Only a reply with code 0 counts as success.
            if (oRet != null && oRet.code == 0)
            {
                strResult = "OK";
            }
            // If the dialog has closed, even while this call is made, the result is dropped rather
            // than shown.
            if (this.IsHandleCreated)
            {
                try
                {
                    this.Invoke((EventHandler)delegate (object sender, EventArgs e) 
                    { oCtrls.labl.Text = strResult; });
                }
                catch (InvalidOperationException)
                {
                }
            }

        }

        private labelsCtrlsStruct addCtrls(int x, int y, int index, Panel panel, string text)
        {
            labelsCtrlsStruct labelCtrl = new labelsCtrlsStruct();
            Label labl_ip = new Label();
            labl_ip.Name = "UP_LBIP_" + index.ToString();
            // D3 pads the index to three digits, so row 2 reads "002 : " followed by the IP.
            labl_ip.Text = index.ToString("D3") + " : " + text;
            labl_ip.Tag = index;
            labl_ip.Location = new Point(x, y);
            labl_ip.Font = new Font("微软雅黑", 9.75f);
            labl_ip.Size = new Size(150, 26);
            Label labl_stauts = new Label();
            labl_stauts.Name = "UP_LBSTS_" + index.ToString();
            labl_stauts.Text = "ready";
            labl_stauts.Tag = index;
            // The status label sits just to the right of the 150 px wide IP label.
            labl_stauts.Location = new Point(x + 150, y);
            labl_stauts.Font = new Font("微软雅黑", 9.75f);
            labl_stauts.Size = new Size(80, 26);
            // The labels are built on the worker thread but may only be added to the panel on the
            // UI thread. Once the dialog has closed they are not added.
            try
            {
                this.Invoke((EventHandler)delegate (object sender, EventArgs e) 
                {
                    panelLabels.Controls.Add(labl_ip);
                    panelLabels.Controls.Add(labl_stauts);
                });
            }
            catch (InvalidOperationException)
            {
            }

            // doLabels later sets id again to the same "col_ip" value.
            labelCtrl.id = text;
            labelCtrl.labl = labl_stauts;
            return labelCtrl;
        }

        /// <summary>
        /// Frees the designer components container, then runs the base Form cleanup.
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
        /// The panel scrolls on its own, so rows beyond its 434 px height stay reachable.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLabels = new Panel();
            this.SuspendLayout();
            this.panelLabels.AutoScroll = true;
            this.panelLabels.Location = new Point(13, 14);
            this.panelLabels.Margin = new Padding(4, 5, 4, 5);
            this.panelLabels.Name = "panelLabels";
            this.panelLabels.Size = new Size(388, 434);
            this.panelLabels.TabIndex = 1;
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(414, 462);
            this.Controls.Add(this.panelLabels);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLabels";
            this.Text = "执行结果";
            this.ResumeLayout(false);
        }
    }
}
