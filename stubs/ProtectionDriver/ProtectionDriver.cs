// Stand-in for the reader's protection driver, a Windows kernel driver that is not rebuilt here.
// Installing it only registers what the reader looks for: the driver's service key, and the key
// SOFTWARE\Microsoft\Windows that Windows always has and Mono's registry starts without (the
// reader keeps its open counts below it). Nothing is guarded.
//   mono ProtectionDriver.exe          installs
//   mono ProtectionDriver.exe remove   removes the service key
using System;
using Microsoft.Win32;

namespace ProtectionDriver
{
    public static class Driver
    {
        public const string ServiceName = "DirectoryPtn";
        private const string Services = @"SYSTEM\CurrentControlSet\Services";

        public static void Install()
        {
            using (RegistryKey service = Registry.LocalMachine.CreateSubKey(Services + "\\" + ServiceName))
            {
                service.SetValue("Type", 1, RegistryValueKind.DWord);
                service.SetValue("Start", 3, RegistryValueKind.DWord);
                service.SetValue("ImagePath", @"system32\drivers\" + ServiceName + ".sys", RegistryValueKind.ExpandString);
            }
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows").Close();
        }

        public static void Remove()
        {
            using (RegistryKey services = Registry.LocalMachine.OpenSubKey(Services, true))
            {
                if (services != null && services.OpenSubKey(ServiceName) != null)
                    services.DeleteSubKeyTree(ServiceName);
            }
        }

        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "remove")
            {
                Remove();
                Console.WriteLine("removed the " + ServiceName + " service key");
            }
            else
            {
                Install();
                Console.WriteLine("registered the " + ServiceName + " service key");
            }
        }
    }
}
