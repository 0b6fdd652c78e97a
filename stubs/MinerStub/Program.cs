/*
 * Stand-in for the mining machines' web API, for trying MTools where no machine is reachable.
 * It is not a machine's firmware: it plays every machine listed in a JSON file (stubs/miners.json),
 * each on its own loopback address, and answers the endpoints MTools calls from that machine's
 * own state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace MinerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            List<Machine> machines = Machine.Load(File.ReadAllText(args.Length > 0 ? args[0] : "miners.json"));
            foreach (Machine machine in machines)
            {
                machine.Start();
                Console.WriteLine("machine on http://" + machine.address + "/");
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
