/*
 * Tests the shared helpers that sit outside any one form: mCommon's confirm and save-file dialogs
 * and its model web-page opener, the ClsDGV grid helpers, the EthApi jsonToObj readers, and
 * tools.cmd.run. Ui.Answer supplies the dialog answers. A grid write from another thread is
 * checked by pumping messages until the worker ends. The command test puts the stubs directory
 * first on PATH before it runs shell lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MTools.ClassComm;
using MTools.ClassDataGridView;
using MTools.configure;
using MTools.EthApi;
using Xunit;

namespace MTools.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CommonDialogsGiveTheUsersAnswer()
        {
            bool confirmed = false;
            // OK gives true and Cancel gives false. The box text is the question passed in.
            Assert.Equal(new[] { "确定退出吗？" }, Ui.Answer(() => confirmed = mCommon.confirmMsg("确定退出吗？", "退出确认")));
            Assert.True(confirmed);
            Ui.Answer(() => confirmed = mCommon.confirmMsg("确定退出吗？", "退出确认"), DialogResult.Cancel);
            Assert.False(confirmed);

            string path = null;
            // Answer sees the save dialog as an ordinary form, and onTick cancels it.
            // ShowSaveFileDialog then returns an empty string rather than null.
            Ui.Answer(() => path = mCommon.ShowSaveFileDialog("hash.csv"), onTick: form => form.DialogResult = DialogResult.Cancel);
            Assert.Equal("", path);
        }

        [Fact]
        public void OpenWebExplorerNeedsTheModelsLogin()
        {
            MConfig config = new MConfig();
            config.Types.Add(new Conf.ConfType { type = "M1", user = "root", pswd = "a&b" });

            // Only M1 has a login in the config, so asking for M2 yields a message that names the
            // missing model.
            Assert.StartsWith("没有设置型号： M2", Ui.Answer(() => mCommon.openWebExplorer(config, "M2", "127.0.0.1:18181")).Single());
            // Mono here has no browser to open the page with, so the known model ends in the browser message.
            Assert.StartsWith("打开浏览器失败", Ui.Answer(() => mCommon.openWebExplorer(config, "M1", "127.0.0.1:18181")).Single());
        }

        [Fact]
        public void GridHelpersReadAndWriteRowsByColumnName()
        {
            using (Form form = new Form())
            {
                // With AllowUserToAddRows off, RowCount counts only the added rows. selCol is the
                // checkbox column that marks rows as ticked.
                DataGridView grid = new DataGridView { AllowUserToAddRows = false };
                grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "selCol" });
                grid.Columns.Add("col_ip", "IP");
                grid.Columns.Add("col_bin", "BIN");
                form.Controls.Add(grid);
                form.Show();
                ClsDGV.AddRow(grid, new List<object> { "127.0.0.1", "1" }, true);
                ClsDGV.AddRow(grid, new List<object> { "127.0.0.2", "2" }, true);
                grid.Rows[1].Cells["selCol"].Value = true;

                // Only row 1 is ticked, so one dictionary comes back, holding the requested column
                // plus its row index 1.
                List<Dictionary<string, object>> ticked = ClsDGV.getColumns(grid, new List<string> { "col_ip" });
                Assert.Equal("127.0.0.2", ticked.Single()["col_ip"]);
                Assert.Equal(1, ticked.Single()["index"]);
                Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, ClsDGV.getAllIP(grid));
                Assert.Equal("1", ClsDGV.getCellValue(grid.Rows[0], "col_bin"));
                // A missing column yields a plain object rather than null, so GetType does not
                // throw.
                Assert.Equal(typeof(object), ClsDGV.getCellValue(grid.Rows[0], "col_none").GetType());

                // setCellValue runs on a worker thread with the form passed in, and the loop pumps
                // messages until the worker ends. That way, a write handed over to this thread can
                // still complete.
                Thread worker = new Thread(() => ClsDGV.setCellValue(form, grid.Rows[0], "col_bin", "9"));
                worker.Start();
                Ui.PumpUntil(() => !worker.IsAlive);
                Assert.Equal("9", grid.Rows[0].Cells["col_bin"].Value);

                // A known column returns true and writes "3" to row 1. col_none returns false.
                Assert.True(ClsDGV.modifyRow(grid, new Dictionary<string, object> { { "col_bin", "3" } }, 1));
                Assert.False(ClsDGV.modifyRow(grid, new Dictionary<string, object> { { "col_none", "3" } }, 1));
                Assert.Equal("3", grid.Rows[1].Cells["col_bin"].Value);

                grid.Columns.Remove("selCol");
                ClsDGV.AddRow(grid, new List<object> { "127.0.0.3", "3" }, false);
                Assert.Equal("127.0.0.3", grid.Rows[2].Cells["col_ip"].Value);
                ClsDGV.Clear(grid);
                Assert.Equal(0, grid.RowCount);
            }
        }

        [Fact]
        public void EthApiReadersTakeTheirPartOfTheReply()
        {
            // The SN and chart readers return data only when code is 0, trimmed of surrounding
            // whitespace. Any other code gives an empty string.
            Assert.Equal("SN01", CtrlBoardSN.jsonToObj("{\"code\":0,\"data\":\" SN01\\n\"}"));
            Assert.Equal("", CtrlBoardSN.jsonToObj("{\"code\":1,\"data\":\"SN01\"}"));
            Assert.Equal("[1,2]", HashChart.jsonToObj("{\"code\":0,\"data\":\"[1,2] \"}"));
            Assert.Equal("", HashChart.jsonToObj("{\"code\":2,\"data\":\"[1,2]\"}"));

            MinerDetail.ApiEthDetail detail = MinerDetail.jsonToObj("{\"code\":0,\"msg\":\"ok\",\"data\":{\"minerInfo\":{\"model\":\"M1\",\"sn\":\"X9\"}}}");
            Assert.Equal("X9", detail.data.minerInfo.sn);

            // The network text is KEY=value lines. The line without an equals sign does not
            // disturb the five mapped fields.
            NetworkInfo.strNetwork network = NetworkInfo.jsonToObj(
                "{\"code\":0,\"msg\":\"\",\"data\":{\"network\":\"NETWORKTYPE=dhcp\\nIP_ADDR=10.1.1.5\\nBROKEN\\nMAC_ADDR=aa:bb\\nNETMASK=255.255.255.0\\nGATEWAY=10.1.1.1\"}}");
            Assert.Equal(new[] { "dhcp", "10.1.1.5", "aa:bb", "255.255.255.0", "10.1.1.1" }, new[] { network.type, network.ip, network.mac, network.mask, network.gw });

            Assert.Equal("95.5", getMinerAgingInfo.jsonToObj("{\"code\":0,\"msg\":\"\",\"data\":{\"hashActual\":\"95.5\"}}").hashActual);
            Assert.Equal("120", Summary.jsonToObj("{\"code\":0,\"msg\":\"\",\"data\":{\"summary\":[{\"NAME\":\"cg\",\"hrt\":\"120\"}]}}").Single().hrt);
        }

        [Fact]
        public void CmdRunReturnsTheCommandsOutput()
        {
            // stubs is expected five directories above the test output. Putting it first on PATH
            // makes its commands be found before the system ones.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Assert.Equal("hello mining", tools.cmd.run("echo hello mining").Trim());

            // Much text on standard error must not stall the command.
            string output = null;
            // 30000 lines go to standard error in the background while "after" goes to standard
            // output. The thread is a background one so that a stall cannot keep the process
            // alive, and Join fails the test after 15 seconds.
            Thread run = new Thread(() => output = tools.cmd.run("seq 1 30000 >/dev/stderr & echo after")) { IsBackground = true };
            run.Start();
            Assert.True(run.Join(15000), "cmd.run stalled");
            Assert.Equal("after", output.Trim());
        }
    }
}
