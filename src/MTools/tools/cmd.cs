using System;
using System.Diagnostics;

namespace MTools.tools
{
    class cmd
    {
        /// <summary>
        /// Only runThroughInput is used. The command is written to cmd.exe's standard input instead
        /// of being passed as an argument.
        /// </summary>
        public static string run(string command)
        {
            return runThroughInput(command); 
        }

        private static Process init()
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            return p;
        }

        private static string runAsArgument(string command)
        {
            Process p = init();
            // /c runs the one command and then ends the shell, so no exit is appended here.
            p.StartInfo.Arguments = "/c " + command;
            p.Start();
            p.BeginErrorReadLine();
            string sResult = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            Console.WriteLine("cmd func1 : " + sResult);
            return sResult;
        }

        private static string runThroughInput(string command)
        {
            Process p = init();
            p.Start();
            // Standard error is redirected too; it is read and dropped in the background, so a
            // command that writes much of it can't fill the pipe and stall.
            p.BeginErrorReadLine();
            // The appended &exit makes the shell quit after the command, which lets ReadToEnd
            // below reach the end of the stream.
            p.StandardInput.WriteLine(command + "&exit");
            p.StandardInput.AutoFlush = true;
            // Only standard output is returned. Because the command arrives on standard input, the
            // text also holds the shell's own banner and prompt lines.
            string sResult = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Close();
            Console.WriteLine("cmd func2 : " + sResult);
            return sResult;
        }

        private static string tryRunThroughInput(string command)
        {
            Process p = null;
            string output = String.Empty;
            try
            {
                p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.Start();
                p.BeginErrorReadLine();
                p.StandardInput.WriteLine(command + "&exit");
                p.StandardInput.AutoFlush = true;
                //获取cmd窗口的输出信息
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();//等待程序执行完退出进程
                p.Close();
                Console.WriteLine("cmd func3 : " + output);
                return output;
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception Occurred :{0},{1}", e.Message, e.StackTrace);
                // Any failure is logged and gives null, whereas runAsArgument and runThroughInput let
                // exceptions through.
                return null;
            }
        }
    }
}
