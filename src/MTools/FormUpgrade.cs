/*
 * Uploads a file to each listed device one at a time and shows each device's progress. The
 * constructor starts a background thread that waits for the window handle and adds a row of
 * controls per device through Invoke. For each device it then starts an upload thread and polls
 * that device's status label until its text is no longer "uploading". upControlsList holds each
 * device's address, file path and controls. updateBusy is true from the first upload until all
 * labels settle, and while it is true, closing asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HttpTest;
using System.IO;
using System.Threading;
using MTools.ClassComm;

namespace MTools {
	public partial class FormUpgrade : Form {

		string upgradeApi = string.Empty;
		bool updateBusy = false;
		upCtrlsStruct upControls = new upCtrlsStruct();
		List<upCtrlsStruct> upControlsList = new List<upCtrlsStruct>();

		public FormUpgrade( List<Dictionary<string, string>> devList, string mApi) {
			this.upgradeApi = mApi;
			InitializeComponent();
			this.Icon = global::MTools.Properties.Resources.X_48;
			this.StartUpgrade(devList);
		}

		/// <summary>
		/// With no devices, the form reports it and closes as soon as it is loaded, before any
		/// thread starts.
		/// </summary>
		private void StartUpgrade(List<Dictionary<string, string>> devList) {
			if (devList == null || devList.Count == 0) {
				MessageBox.Show("没有选择IP");
				this.Load += delegate { this.Close(); };
				return;
			}
			this.panelUpgrade.Controls.Clear();
			this.upControlsList.Clear();
			Thread thrd_Upgrade = new Thread(doUpgrade);
			thrd_Upgrade.IsBackground = true;
			thrd_Upgrade.Start(devList);
		}

		private void doUpgrade(object argList) {
			Console.WriteLine("doUpgrade 获取列表");
			List<Dictionary<string, string>> getlist = (List<Dictionary<string, string>>)argList;
			// Spins until the window handle exists, since every Invoke below needs it and the
			// constructor starts this thread before the form is shown.
			while (!this.IsHandleCreated) { }

			Console.WriteLine("doUpgrade 获取列表完成，开始构建控件");
			for (int i = 0; i < getlist.Count; i++) {
				// Rows are 30 pixels apart starting at y = 30, so the third device (index 2) sits
				// at y = 90. Because upCtrlsStruct is a struct, the file path must be set on
				// upControls before Add, which stores a copy.
				this.upControls = this.add_UpCtrls(5, 30 + 30*i, i, panelUpgrade, getlist[i]["ipAddr"].ToString());
				this.upControls.ipaddr = getlist[i]["ipAddr"].ToString();
				this.upControls.upFilePath = getlist[i]["filePath"].ToString();
				this.upControlsList.Add(this.upControls);
			}
			Console.WriteLine("doUpgrade 构建控件完成");

			this.updateBusy = true;

			// Uploads run one at a time. The label reads "uploading" before the upload starts, and
			// the next one starts only when this device's label no longer reads so.
			foreach (upCtrlsStruct upCtrl in this.upControlsList) {
				if (!this.IsHandleCreated) return;
				try {
					this.Invoke((EventHandler)delegate { upCtrl.labl.Text = "uploading"; });
				} catch (InvalidOperationException) {
					return;
				}
				Thread thrd_Upload = new Thread(upload_thread);
				thrd_Upload.IsBackground = true;
				thrd_Upload.Start(upCtrl);
				// upload_thread passes this label to HttpUtil.Upload_Request, and this loop relies
				// on that call changing the label's text; the text is checked every 100 ms.
				while (upCtrl.labl.Text == "uploading") {
					Thread.Sleep(100);
				}
			}
			// Any label still reading "waiting" is checked every 200 ms until it changes, and only
			// then does the completion message appear.
			foreach (upCtrlsStruct upCtrl in this.upControlsList) {
				while (upCtrl.labl.Text == "waiting") {
					Thread.Sleep(200);
				}
			}
			this.updateBusy = false;
			if(this.IsHandleCreated)
				try {
					this.Invoke((EventHandler)delegate { MessageBox.Show("升级完成"); });
				} catch (InvalidOperationException) {
					// The form closed between the check and the call.
				}
		}

		private void upload_thread(object upCtrlsArg) {
			upCtrlsStruct upCtrl = (upCtrlsStruct)upCtrlsArg;
			HttpUtil.Upload_Request("http://" + upCtrl.ipaddr + this.upgradeApi, upCtrl.upFilePath, Path.GetFileName(upCtrl.upFilePath), this, upCtrl.pgBar, upCtrl.labl);
		}

		private upCtrlsStruct add_UpCtrls( int x, int y, int index, Panel panelUp, string text) {
			upCtrlsStruct retCtrls = new upCtrlsStruct();

			Label labl_ip = new Label();
			labl_ip.Name = "UP_LBIP_" + index.ToString();
			// Index 2 gives "002 : " followed by the address; the progress bar sits 150 pixels
			// right of x and the status label 260 pixels right of x.
			labl_ip.Text = index.ToString("D3") + " : " + text;
			labl_ip.Tag = index;
			labl_ip.Location = new System.Drawing.Point(x, y);
			labl_ip.Font = new System.Drawing.Font("微软雅黑", 9.75F);
			labl_ip.Size = new System.Drawing.Size(150, 26);

			ProgressBar pbar = new ProgressBar();
			pbar.Name = "UP_PBAR_" + index.ToString();
			pbar.Tag = index;
			pbar.Location = new System.Drawing.Point(x +150, y);
			pbar.Font = new System.Drawing.Font("微软雅黑", 9.75F);
			pbar.Size = new System.Drawing.Size(100, 20);

			Label labl_stauts = new Label();
			labl_stauts.Name = "UP_LBSTS_" + index.ToString();
			labl_stauts.Text = "ready";
			labl_stauts.Tag = index;
			labl_stauts.Location = new System.Drawing.Point(x + 150 + 100 + 10, y);
			labl_stauts.Font = new System.Drawing.Font("微软雅黑", 9.75F);
			labl_stauts.Size = new System.Drawing.Size(80, 26);
			// Once the form has closed, the controls are not added.
			try {
				this.Invoke( (EventHandler)delegate {
					panelUp.Controls.Add(labl_ip);
					panelUp.Controls.Add(labl_stauts);
					panelUp.Controls.Add(pbar);
				});
			} catch (InvalidOperationException) {
			}
			retCtrls.ipaddr = text;
			retCtrls.pgBar = pbar;
			retCtrls.labl = labl_stauts;
			return retCtrls;
		}

		/// <summary>
		/// While uploads run, closing needs confirmation, and declining cancels the close.
		/// </summary>
		private void FormUpgrade_FormClosing( object sender, FormClosingEventArgs e ) {
			if (this.updateBusy) {
				if (!mCommon.confirmMsg("确定退出吗？", "退出确认")) {
					e.Cancel = true;
					return;
				}
			}
			e.Cancel = false;
		}

		/// <summary>
		/// Copies share the same ProgressBar and Label objects, so status read through a list entry
		/// reflects what the upload changed.
		/// </summary>
		public struct upCtrlsStruct {
			public string ipaddr;
			public string upFilePath;
			public ProgressBar pgBar;
			public Label labl;
		}
	}
}
