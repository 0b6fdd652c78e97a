/*
 * Loads three Machine objects from the inline JSON, starts them all in the constructor and stops
 * them all on Dispose, so a test holds them in a using block. Tests reach each machine by index
 * through the indexer. Nowhere is a loopback address that none of them uses.
 */
using System;
using System.Collections.Generic;
using MinerStub;

namespace MTools.Tests
{
    /// <summary>
    /// Three stand-in machines on loopback (the third does not hash) for one test, and an address
    /// where nothing listens.
    /// </summary>
    sealed class Miners : IDisposable
    {
        public const string Nowhere = "127.0.0.9:18189";

        /// <summary>
        /// The JSON is written with single quotes, which Replace turns into double quotes before
        /// Load parses it. Machine 2 has hashing set to false.
        /// </summary>
        public readonly List<Machine> All = Machine.Load(@"[
            { 'address': '127.0.0.1:18181', 'bin': '1', 'powerType': '1', 'hashing': true, 'effi_pll': 500, 'effi_volt': 1300,
              'boards': [ { 'chips': 76, 'temp': 61, 'volt': 1300 }, { 'chips': 74, 'temp': 60, 'volt': 1300 } ] },
            { 'address': '127.0.0.2:18181', 'bin': '2', 'powerType': '2', 'hashing': true, 'effi_pll': 450, 'effi_volt': 1250,
              'boards': [ { 'chips': 70, 'temp': 58, 'volt': 1250 } ] },
            { 'address': '127.0.0.3:18181', 'bin': '1', 'powerType': '1', 'hashing': false, 'effi_pll': 500, 'effi_volt': 1300,
              'boards': [ { 'chips': 76, 'temp': 35, 'volt': 1300 } ] } ]".Replace('\'', '"'));

        public Miners()
        {
            foreach (Machine machine in All)
            {
                machine.Start();
            }
        }

        public Machine this[int index]
        {
            get { return All[index]; }
        }

        public void Dispose()
        {
            foreach (Machine machine in All)
            {
                machine.Stop();
            }
        }
    }
}
