// Stand-in for the Online Invoice 3.0 service (the tax authority's invoice API): starts NavService on 127.0.0.1.
// Start (from the repository root, after dotnet build stubs/NavService/NavService.csproj):
//   mono stubs/NavService/bin/Debug/net48/NavService.exe --port 5081 --user LOGIN,PASSWORD,SIGNKEY,EXCHANGEKEY,TAXNUMBER
//     [--taxpayer TAXNUMBER,NAME,POSTALCODE,CITY,STREET] [--data FILE]
// FILE holds the same options, one per line (e.g. "--user ..."); --user and --taxpayer may be repeated.
// The exchange key must be 16 characters (AES-128). The service's base address is then http://127.0.0.1:5081/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace NavStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = new List<string>(args);
            var port = 5081;
            for (int i = 0; i + 1 < options.Count; i += 2)
            {
                if (options[i] == "--data")
                    options.AddRange(File.ReadAllLines(options[i + 1]).Where(x => x.Trim() != "").SelectMany(x => x.Trim().Split(new[] { ' ' }, 2)));
                else if (options[i] == "--port")
                    port = int.Parse(options[i + 1]);
            }
            var service = new NavService(port);
            for (int i = 0; i + 1 < options.Count; i += 2)
            {
                var v = options[i + 1].Split(',');
                if (options[i] == "--user")
                    service.AddUser(v[0], v[1], v[2], v[3], v[4]);
                else if (options[i] == "--taxpayer")
                    service.AddTaxpayer(v[0], v[1], v.ElementAtOrDefault(2), v.ElementAtOrDefault(3), v.ElementAtOrDefault(4));
            }
            service.Start();
            Console.WriteLine($"Online Invoice 3.0 stand-in listening on {service.BaseAddress}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
