// Example of util: a few of its helpers on this machine.
using System;
using System.IO;
using util;

static class Program
{
    static void Main()
    {
        Console.WriteLine("program directory: " + ProgramHelper.ProgramDirectory);
        Console.WriteLine("..\\data.ini from there: " + PathHelper.GetAbsolutePath(ProgramHelper.ProgramDirectory, "..\\data.ini"));
        string secret = EncryptHelper.Encrypt("hello");
        Console.WriteLine("encrypted: " + secret + ", decrypted: " + EncryptHelper.Decrypt(secret));
        var ini = new IniHelper(Path.Combine(Path.GetTempPath(), "util-example.ini"));
        ini.WriteInt("OPTIONS", "count", 3);
        Console.WriteLine("count from the ini: " + ini.ReadInt("OPTIONS", "count", 0));
        Console.WriteLine("free memory: " + HardWareHelper.GetFreeMemoryOfBytes() / 1024 / 1024 + " MB");
        Console.WriteLine("first unused drive letter: " + DiskHelper.GetUnusedDrive()[0]);
        Console.WriteLine("MAC addresses: " + string.Join(", ", NetworkHelper.GetMacAddresses()));
        Console.WriteLine("size of 1025 bytes: " + FileHelper.GetFileSizeKB(1025));
    }
}
