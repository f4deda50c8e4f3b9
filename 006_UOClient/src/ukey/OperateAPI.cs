using System;
using System.Security.Cryptography;
using System.Text;

namespace ukey
{
    /// <summary>
    /// Checks the USB key through DCKeyHidAPI. The driver files are verified (InitDLL) before any
    /// import is called.
    /// </summary>
    class OperateAPI
    {
        // The key's user PIN and the public key of its signing pair are secrets that the source
        // does not hold.
        static readonly string _userPin = "PIN_PLACEHOLDER";
        static readonly string _publicKey = "PUBLIC_KEY_PLACEHOLDER";

        /// <summary>
        /// True when the driver files pass their check and a key connects.
        /// </summary>
        public static bool IsUkeyIn()
        {
            if (!DCKeyHidAPI.InitDLL())
                return false;
            IntPtr hScard = IntPtr.Zero;
            if (DCKeyHidAPI.LCardConnectOneCard(ref hScard) != DCKeyHidAPI.SAR_OK)
                return false;
            DCKeyHidAPI.LCardDisConnectCard(hScard);
            return true;
        }

        /// <summary>
        /// Logs in to the key with the PIN, has it sign random data and checks that signature
        /// with the public key; each failing step throws its UsbKeyException.
        /// </summary>
        public void RSA_Test()
        {
            if (!DCKeyHidAPI.InitDLL())
                throw new UsbLibInitFail();
            IntPtr hScard = IntPtr.Zero;
            if (DCKeyHidAPI.LCardConnectOneCard(ref hScard) != DCKeyHidAPI.SAR_OK)
                throw new UsbDevNotFound();
            try
            {
                byte[] pin = Encoding.ASCII.GetBytes(_userPin);
                if (DCKeyHidAPI.LCardVerifyUserPin(hScard, pin, (uint)pin.Length) != DCKeyHidAPI.SAR_OK)
                    throw new UsbPinNotValid();

                byte[] data = new byte[32];
                RandomNumberGenerator.Create().GetBytes(data);
                byte[] sign = new byte[256];
                uint signLen;
                if (DCKeyHidAPI.LCardRSASign(hScard, data, (uint)data.Length, sign, out signLen) != DCKeyHidAPI.SAR_OK)
                    throw new UsbSignFail();

                byte[] pubKey = Encoding.ASCII.GetBytes(_publicKey);
                if (DCKeyHidAPI.MSRSAVerify(data, (uint)data.Length, sign, signLen, pubKey, (uint)pubKey.Length) != DCKeyHidAPI.SAR_OK)
                    throw new UsbVerifyFail();
            }
            finally
            {
                DCKeyHidAPI.LCardDisConnectCard(hScard);
            }
        }
    }
}
