using System;
using Microsoft.Win32;
namespace NORVOBEX
{
    public  class RegAccess
    {

        public static bool IsRegistKeyExist(string Key)
        {
            RegistryKey CRK = Registry.LocalMachine;

            RegistryKey CreateKey = CRK.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell");

            if (CreateKey == null)
            {
                return false;
            }
            string[] manyKey = CreateKey.GetValueNames();
            CreateKey.Close();
            foreach (string tmp in manyKey)
            {
                if (tmp.ToUpper() == Key.ToUpper())
                    return true;
            }
            return false;

        }
        public static string GetRegistValue(string Key)
        {
            RegistryKey CRK = Registry.LocalMachine;

            RegistryKey CreateKey = CRK.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell");

            if (CreateKey == null)
            {
                return string.Empty;
            }

            string result = CreateKey.GetValue(Key) as string;
            CreateKey.Close();
            return result;

        }
        /// <summary>
        /// 向本机注册表添加键值
        /// </summary>
        /// <param name="key">健名</param>
        /// <param name="value">值</param>
        public static void WriteRegistData(string key, string value)
        {
            RegistryKey CRK = Registry.LocalMachine;

            RegistryKey CreateKey = CRK.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell", true);

            if (CreateKey == null)
            {
                RegistryKey CreateKey2 = CRK.OpenSubKey(@"SOFTWARE\MicroSoft\Windows", true);
                CreateKey2.CreateSubKey("Shell").Close();
                CreateKey2.Close();

                CreateKey = CRK.OpenSubKey(@"SOFTWARE\MicroSoft\Windows\Shell", true);
            }
            CreateKey.SetValue(key, value, RegistryValueKind.String);
            CreateKey.Close();
        }
    }
}
