using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace MTools.Tests
{
    public class FormCgLogTests
    {
        /// <summary>Opens the log window as the program does: a double-click on the address's row.</summary>
        private static List<string> DoubleClickRow(FormVolFreq main, object address)
        {
            main.Show();
            DataGridView grid = Ui.Find<DataGridView>(main, "dataGV_VolFreq");
            Ui.PumpUntil(() => grid.RowCount == 1);
            grid.Rows[0].Cells["col_ip"].Value = address;
            return Ui.Answer(() => Ui.Raise(grid, "OnCellMouseDoubleClick",
                new DataGridViewCellMouseEventArgs(0, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0))));
        }

        private static FormCgLog Open(FormVolFreq main, string address)
        {
            DoubleClickRow(main, address);
            FormCgLog form = Application.OpenForms.OfType<FormCgLog>().Single();
            Ui.PumpUntil(() => form.Visible);
            Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
            return form;
        }

        [Fact]
        public void DoubleClickOpensTheRowsLogWindow()
        {
            using (FormVolFreq main = new FormVolFreq(new List<string> { "127.0.0.1:18181" }))
            {
                using (FormCgLog form = Open(main, "127.0.0.1:18181"))
                {
                    Assert.Equal("当前IP：127.0.0.1:18181", form.Text);
                }
                Assert.Equal(new[] { "IP为空" }, DoubleClickRow(main, null));
                Assert.Empty(Application.OpenForms.OfType<FormCgLog>());
            }
        }

        [Fact]
        public void LogShowsTheMachinesLogAndSearchKeepsMatchingLines()
        {
            using (Miners miners = new Miners())
            using (FormVolFreq main = new FormVolFreq(new List<string> { miners[0].address }))
            using (FormCgLog form = Open(main, miners[0].address))
            {
                miners[0].log.Add("fan 1 warn");
                miners[0].log.Add("chain 2 warn");
                Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 0;
                TextBox log = Ui.Find<TextBox>(form, "tbox_log");
                Ui.Find<Button>(form, "btn_getLog").PerformClick();
                Assert.Equal(string.Join("\r\n", miners[0].log), log.Text);

                Ui.Find<Button>(form, "btn_logSearch").PerformClick();
                Assert.Equal(string.Join("\r\n", miners[0].log), log.Text);
                Ui.Find<TextBox>(form, "tbox_logSearch").Text = "warn";
                Ui.Find<Button>(form, "btn_logSearch").PerformClick();
                Assert.Equal("fan 1 warn\r\nchain 2 warn\r\n", log.Text);
            }
            using (FormVolFreq main = new FormVolFreq(new List<string> { Miners.Nowhere }))
            using (FormCgLog form = Open(main, Miners.Nowhere))
            {
                Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 0;
                List<string> messages = Ui.Answer(() => Ui.Find<Button>(form, "btn_getLog").PerformClick());
                Assert.StartsWith("机器不支持此操作", messages.Single());
            }
        }

        [Fact]
        public void CurveHasOneSeriesPerBoardPlusTotalAndFollowsTheMouse()
        {
            // A summer stamp in a zone with daylight saving, whose offset then is not the epoch's.
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
            TimeZoneInfo.ClearCachedData();
            using (Miners miners = new Miners())
            using (FormVolFreq main = new FormVolFreq(new List<string> { miners[0].address }))
            using (FormCgLog form = Open(main, miners[0].address))
            {
                long summer = new DateTimeOffset(2026, 7, 1, 12, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();
                miners[0].samples.Insert(0, new KeyValuePair<long, double[]>(summer, new[] { 12345678.0, 20000000.0 }));
                Ui.Find<Button>(form, "btn_getStats").PerformClick();

                Chart chart = Ui.Find<Chart>(form, "chart_HashStats");
                Assert.Equal(new[] { "board0", "board1", "Total" }, chart.Series.Select(s => s.Name));
                Assert.Equal(new[] { 12.35, 38.0 }, chart.Series[0].Points.Select(p => p.YValues[0]));
                Assert.Equal(new[] { 32.35, 75.0 }, chart.Series[2].Points.Select(p => p.YValues[0]));
                Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(summer).LocalDateTime.ToOADate(), chart.Series[1].Points[0].XValue, 6);

                AxisScaleView view = chart.ChartAreas[0].AxisX.ScaleView;
                double whole = view.ViewMaximum - view.ViewMinimum;
                Ui.Raise(chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
                Assert.Equal(whole * 28 / 30, view.ViewMaximum - view.ViewMinimum, 6);
                Ui.Raise(chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, -120));
                Assert.Equal(whole, view.ViewMaximum - view.ViewMinimum, 6);

                Ui.Raise(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 200, 100, 0));
                double under = chart.ChartAreas[0].CursorX.Position;
                Assert.InRange(under, view.ViewMinimum, view.ViewMaximum);
                Assert.Equal(DateTime.FromOADate(under).ToString("MM/dd-HH:mm") + " ", Ui.Find<TextBox>(form, "tbox_stats").Text);
            }
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }

        [Fact]
        public void CurveOfAReplyWithoutJsonDataShowsDataError()
        {
            HttpListener machine = new HttpListener();
            machine.Prefixes.Add("http://127.0.0.1:18188/");
            machine.Start();
            machine.BeginGetContext(result =>
            {
                HttpListenerContext context = machine.EndGetContext(result);
                byte[] reply = Encoding.UTF8.GetBytes("{\"code\":0,\"msg\":\"\",\"data\":\"no curve\"}");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }, null);
            using (FormVolFreq main = new FormVolFreq(new List<string> { "127.0.0.1:18188" }))
            using (FormCgLog form = Open(main, "127.0.0.1:18188"))
            {
                List<string> messages = Ui.Answer(() => Ui.Find<Button>(form, "btn_getStats").PerformClick());
                Assert.StartsWith("数据错误", messages.Single());
            }
            machine.Close();
        }
    }
}
