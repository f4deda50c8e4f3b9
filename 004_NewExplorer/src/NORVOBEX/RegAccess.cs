using System;
using Microsoft.Win32;
namespace NORVOBEX
{
    public  class RegAccess
    {

        public static bool IsRegistKeyExist(string key)
        {
            RegistryKey localMachine = Registry.LocalMachine;

            RegistryKey shellKey = localMachine.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell");

            if (shellKey == null)
            {
                return false;
            }
            string[] valueNames = shellKey.GetValueNames();
            shellKey.Close();
            foreach (string name in valueNames)
            {
                if (name.ToUpper() == key.ToUpper())
                    return true;
            }
            return false;

        }
        public static string GetRegistValue(string key)
        {
            RegistryKey localMachine = Registry.LocalMachine;

            RegistryKey shellKey = localMachine.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell");

            if (shellKey == null)
            {
                return string.Empty;
            }

            string result = shellKey.GetValue(key) as string;
            shellKey.Close();
            return result;

        }
        /// <summary>
        /// 向本机注册表添加键值
        /// </summary>
        /// <param name="key">健名</param>
        /// <param name="value">值</param>
        public static void WriteRegistData(string key, string value)
        {
            RegistryKey localMachine = Registry.LocalMachine;

            RegistryKey shellKey = localMachine.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell", true);

            if (shellKey == null)
            {
                RegistryKey windowsKey = localMachine.OpenSubKey(@"SOFTWARE\MicroSoft\Windows", true);
                windowsKey.CreateSubKey("Shell").Close();
                windowsKey.Close();

                shellKey = localMachine.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell", true);
            }
            shellKey.SetValue(key, value, RegistryValueKind.String);
            shellKey.Close();
        }
    }
}
