// Plain stand-in for the vendor's sign-in and update service: the command-line start.
// Build: dotnet build stubs/VendorService/VendorService.csproj
// Start: MONO_IOMAP=all mono stubs/VendorService/bin/Debug/net48/VendorService.exe --port 5080 --user "demo:secret1:Demo Kft" --updates ./updates
//   --user name:password:company (repeatable); update files go to {updates}/{software}/{prev|dev|stable}/{version}.zip.
//   The program's TestAddress setting (MiroZa.C2.Properties.Settings) then is http://127.0.0.1:5080/api/
using System;
using System.Collections.Generic;
using System.Threading;

namespace VendorService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 5080;
            string updates = "updates";
            var users = new List<User>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--updates") updates = args[i + 1];
                else if (args[i] == "--user")
                {
                    string[] u = args[i + 1].Split(new[] { ':' }, 3);
                    users.Add(new User { Name = u[0], Password = u[1], Company = u[2] });
                }
            }
            var server = new VendorServer(port, users, updates);
            server.Start();
            Console.WriteLine($"Vendor service on {server.BaseAddress}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
