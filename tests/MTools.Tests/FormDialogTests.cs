/*
 * Exercises four dialogs through the Ui helpers: the labels dialog and the upgrade form against
 * the Miners machines plus an address where nothing listens, the type-setting grid's save button,
 * and the column-visibility checkbox form. Each test builds a form and pumps the message loop
 * until the state it waits for appears. It then asserts on status labels found by name, on
 * captured message-box texts, or on the machines' recorded settings and log. Tests run one at a
 * time because the assembly disables parallelization.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using MTools.configure;
using Xunit;

namespace MTools.Tests
{
    public class FormDialogTests
    {
        /// <summary>
        /// Reads the labels named UP_LBSTS_0 to UP_LBSTS_{count-1}, searching child controls
        /// recursively. A missing label gives null in its slot instead of throwing, so a poll can
        /// run before the form has built every row. For count 3 the result always has three
        /// entries, in index order.
        /// </summary>
        private static string[] Statuses(Form form, int count)
        {
            return Enumerable.Range(0, count).Select(i => form.Controls.Find("UP_LBSTS_" + i, true).FirstOrDefault()?.Text).ToArray();
        }

        [Fact]
        public void LabelsDialogSendsEachMachineItsOwnParameters()
        {
            using (Miners miners = new Miners())
            {
                // Each row has a col_ip value and an index of 0, the same shape ClsDGV.getColumns
                // returns. The third address has no listener, so its send has to fail.
                List<Dictionary<string, object>> rows = new[] { miners[0].address, miners[1].address, Miners.Nowhere }
                    .Select(address => new Dictionary<string, object> { { "col_ip", address }, { "index", 0 } }).ToList();
                string[] statuses = null;
                // The three JSON bodies pair with the rows by position. onTick polls the open
                // dialog on each timer tick until all three labels show a final text, then saves a
                // copy of them and closes the form so that Answer can return.
                Ui.Answer(() => FormLabels.showLablesDialog(null, rows, "/api/setPool",
                    new List<string> { "{\"pool\":\"a\"}", "{\"pool\":\"b\"}", "{\"pool\":\"c\"}" }), onTick: form =>
                    {
                        string[] now = Statuses(form, 3);
                        if (now.All(text => text == "OK" || text == "Err"))
                        {
                            statuses = now;
                            form.Close();
                        }
                    });

                // Only the unreachable address ends as Err. The machines' pool settings then show
                // that each row got its own body, not the same one.
                Assert.Equal(new[] { "OK", "OK", "Err" }, statuses);
                Assert.Equal("a", miners[0].settings["pool"]);
                Assert.Equal("b", miners[1].settings["pool"]);
            }
            // With no rows, the dialog shows a message box, and Answer returns that single text.
            List<string> messages = Ui.Answer(() => FormLabels.showLablesDialog(null, new List<Dictionary<string, object>>(), "/api/setPool", new List<string>()));
            Assert.Equal(new[] { "没有选择IP" }, messages);
        }

        [Fact]
        public void UpgradeUploadsEachMachinesFileInTurnThenSaysDone()
        {
            // A file of a known size lets the logged byte count and the progress value be matched
            // exactly.
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[300000]);
            using (Miners miners = new Miners())
            {
                List<Dictionary<string, string>> devices = new[] { miners[0].address, miners[1].address, Miners.Nowhere }
                    .Select(address => new Dictionary<string, string> { { "ipAddr", address }, { "filePath", file } }).ToList();
                FormUpgrade form = null;
                // expect: 1 makes Answer pump until the completion message box appears. The
                // assertions below rely on it appearing after every device has finished.
                List<string> messages = Ui.Answer(() => { form = new FormUpgrade(devices, "/api/upgrade"); form.Show(); }, expect: 1);

                Assert.Equal(new[] { "升级完成" }, messages);
                Assert.Equal(new[] { "success", "success", "failed" }, Statuses(form, 3));
                // Row 1's bar reaching 100 shows that its upload ran to the end.
                Assert.Equal(100, ((ProgressBar)form.Controls.Find("UP_PBAR_1", true)[0]).Value);
                // The second machine's last log line must name the temporary file and its full
                // 300000-byte length.
                Assert.EndsWith("upload " + Path.GetFileName(file) + " 300000 bytes", miners[1].log.Last());
                form.Close();
            }
            FormUpgrade empty = null;
            // An empty device list raises a message box during ShowDialog, and the form must not
            // stay visible afterwards.
            Assert.Equal(new[] { "没有选择IP" }, Ui.Answer(() => (empty = new FormUpgrade(new List<Dictionary<string, string>>(), "/api/upgrade")).ShowDialog()));
            Assert.False(empty.Visible);
        }

        [Fact]
        public void ClosingUpgradeWhileBusyAsksFirst()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "firmware");
            // This listener is started but never accepts or replies, so the upload stays at
            // waiting and gives the form a busy state to close from.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 18187);
            silent.Start();
            FormUpgrade form = new FormUpgrade(new List<Dictionary<string, string>> {
                new Dictionary<string, string> { { "ipAddr", "127.0.0.1:18187" }, { "filePath", file } } }, "/api/upgrade");
            form.Show();
            Ui.PumpUntil(() => Statuses(form, 1)[0] == "waiting");

            // Answering Cancel to the confirmation must leave the form open.
            Assert.Equal(new[] { "确定退出吗？" }, Ui.Answer(() => form.Close(), DialogResult.Cancel));
            Assert.True(form.Visible);
            // Answering OK on the second close lets the form close and be disposed.
            Ui.Answer(() => form.Close());
            Assert.True(form.IsDisposed);
            silent.Stop();
        }

        [Fact]
        public void TypeSetSavesOnlyCompleteRows()
        {
            // M2 has an empty password, so only M1 and M3 are complete. The test expects a saved
            // count of 2 and the kept rows in their original order.
            List<Conf.ConfType> types = new List<Conf.ConfType> {
                new Conf.ConfType { type = "M1", user = "root", pswd = "p1" },
                new Conf.ConfType { type = "M2", user = "admin", pswd = "" },
                new Conf.ConfType { type = "M3", user = "root", pswd = "p3" } };
            using (FormTypeSet form = new FormTypeSet(types))
            {
                form.Show();
                DataGridView grid = Ui.Find<DataGridView>(form, "dataGV_TypeSet");
                // The grid fills after Show, so the save click waits until the third row's
                // password cell holds a value.
                Ui.PumpUntil(() => grid.Rows.Count >= 3 && grid.Rows[2].Cells["col_password"].Value != null);

                List<string> messages = Ui.Answer(() => Ui.Find<Button>(form, "btn_SaveType").PerformClick());
                Assert.Equal(new[] { "保存完毕，数量：2" }, messages);
                Assert.Equal(new[] { "M1 root p1", "M3 root p3" }, form.retTypes.Select(t => t.type + " " + t.user + " " + t.pswd));
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void ColsVisibleListsTheUntickedColumns()
        {
            using (DataGridView grid = new DataGridView())
            {
                // col_select must get no checkbox, while the other three columns each get one
                // named after the column.
                grid.Columns.Add("col_ip", "IP");
                grid.Columns.Add("col_bin", "BIN");
                grid.Columns.Add("col_select", "");
                grid.Columns.Add("col_hash", "算力");
                // col_bin is passed in as already hidden, so its box starts unticked. Unticking
                // col_hash then adds it, and hideList, read after Close, lists both in column
                // order.
                using (FormColsVisible form = new FormColsVisible(grid, new[] { "col_bin" }))
                {
                    form.Show();
                    Ui.PumpUntil(() => form.Controls.Find("col_hash", true).Length == 1);
                    Assert.Empty(form.Controls.Find("col_select", true));
                    Assert.False(Ui.Find<CheckBox>(form, "col_bin").Checked);
                    Ui.Find<CheckBox>(form, "col_hash").Checked = false;
                    form.Close();
                    Assert.Equal(new[] { "col_bin", "col_hash" }, form.hideList);
                }
            }
        }
    }
}
