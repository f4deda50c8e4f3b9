/*
 * Encrypts and decrypts files, byte arrays and strings with Rijndael in ECB mode with PKCS7
 * padding, and also produces MD5 hex digests and random passwords. The file and byte-array methods
 * take their key from the caller, and when asked to they first fill the caller's array with random
 * bytes, so that array must be kept to decrypt later. The string methods use one fixed key and
 * pass text through UTF-8 and Base64. File encryption and decryption share one streaming loop and
 * differ only in the transform handed to it.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace util
{
    public class EncryptHelper
    {
        /// <summary>
        /// This 16-byte IV is shared by the file and byte-array methods, and nothing writes to it.
        /// </summary>
        static byte[] _key1_iv = new byte[16];

        static readonly string _key = "KEY_PLACEHOLDER_0000000000000000";
        /// <summary>
        /// Encrypt and Decrypt both use this array, so text only decrypts while the same key string
        /// is in place. Its UTF-8 length must be a key size Rijndael accepts (16, 24 or 32 bytes),
        /// or setting Key throws.
        /// </summary>
        static readonly byte[] _keyArray = UTF8Encoding.UTF8.GetBytes(_key);//加密字符串与解密数组需要一致

        public static void EncryptFile(string fromFile, string toFile, ref byte[] key, bool useNewKey)
        {
            // With useNewKey, the existing array is overwritten in place with random bytes. Its
            // length therefore sets the key size (16 bytes gives a 128-bit key), and the caller
            // must keep it for DecryptFile.
            if (useNewKey)
            {
                RNGCryptoServiceProvider secRandom = new RNGCryptoServiceProvider();
                secRandom.GetBytes(key);
            }

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = key;
            rDel.IV = _key1_iv;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // FileMode.Create truncates any existing toFile before the copy starts.
            using (FileStream sourceStream = new FileStream(fromFile, FileMode.Open, FileAccess.Read))
            using (FileStream destStream = new FileStream(toFile, FileMode.Create, FileAccess.Write))
            {

                Encrypt_Read(sourceStream, destStream, cTransform);
            }

        }



        public static void DecryptFile(string fromFile, string toFile, byte[] key)
        {
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = key;
            rDel.IV = _key1_iv;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateDecryptor();

            using (FileStream sourceStream = new FileStream(fromFile, FileMode.Open, FileAccess.Read))
            using (FileStream destStream = new FileStream(toFile, FileMode.Create, FileAccess.Write))
            {

                // Passing the decryptor to the same loop reverses EncryptFile. A wrong key usually
                // ends in a CryptographicException when the final padding is checked.
                Encrypt_Read(sourceStream, destStream, cTransform);
            }

        }


        /// <summary>
        /// Reads sin through a CryptoStream, so the bytes arrive already transformed, and copies
        /// them to sout in chunks of up to 100. The CryptoStream buffers whole 16-byte blocks
        /// itself, so the chunk size need not be a multiple of the block size. Padding is added or
        /// stripped when the source runs out.
        /// </summary>
        private static void Encrypt_Read(Stream sin, Stream sout,
  ICryptoTransform ict)
        {

            using (CryptoStream cStream = new CryptoStream(sin, ict, CryptoStreamMode.Read))
            {
                byte[] bytearrayinput = new byte[100];
                int readlen;
                while ((readlen = cStream.Read(bytearrayinput, 0, 100)) > 0)
                {
                    sout.Write(bytearrayinput, 0, readlen);
                }
            }
        }

        public static string GetMD5Str(string filePath)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] hash = null;
            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {

                // The 16-byte digest is then formatted byte by byte as two uppercase hex digits
                // each, giving a 32-character string.
                hash = md5.ComputeHash(stream);

            }

            string str = "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}{12:X2}{13:X2}{14:X2}{15:X2}";
            str = string.Format(str, hash[0], hash[1], hash[2], hash[3], hash[4], hash[5], hash[6], hash[7], hash[8], hash[9], hash[10], hash[11], hash[12], hash[13], hash[14], hash[15]);

            return str;
        }

        /// <summary>
        /// 对字符串进行MD5加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns>加密之后的唯一字符串</returns>
        public static string GetMD5StrOfString(string str)
        {

            System.Security.Cryptography.MD5CryptoServiceProvider md5 =
            new System.Security.Cryptography.MD5CryptoServiceProvider();

            // Encoding.Unicode is UTF-16 little-endian, so "A" is hashed as the two bytes 0x41
            // 0x00, and the result differs from an MD5 of the UTF-8 text.
            byte[] sourceByteArray = Encoding.Unicode.GetBytes(str);

            byte[] hash = md5.ComputeHash(sourceByteArray);

            string targetStr = "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}" +
               "{11:X2}{12:X2}{13:X2}{14:X2}{15:X2}";
            targetStr = string.Format(targetStr, hash[0], hash[1], hash[2], hash[3], hash[4], hash[5],
               hash[6], hash[7], hash[8], hash[9], hash[10], hash[11], hash[12], hash[13], hash[14], hash[15]);
            return targetStr;
        }


        /// <summary>
        /// 使用128位AES算法加密字符串
        /// </summary>
        /// <param name="toEncrypt"></param>
        /// <returns></returns>
        public static string Encrypt(string toEncrypt)
        {

            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = _keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            // PKCS7 always adds padding: a 5-byte input becomes one 16-byte block (24 Base64
            // characters), and a 16-byte input becomes 32 bytes (44 characters).
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// 使用128位AES算法解密字符串
        /// </summary>
        /// <param name="toDecrypt"></param>
        /// <returns></returns>
        public static string Decrypt(string toDecrypt)
        {

            // Input must be Base64 text from Encrypt; invalid Base64 throws a FormatException
            // before any decryption.
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = _keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return UTF8Encoding.UTF8.GetString(resultArray);
        }


        /// <summary>
        /// 使用128位AESSymmetricKey1加密数组,如果useNewKey为true,创建一个新的key
        /// </summary>
        /// <param name="toEncrypt"></param>
        /// <returns></returns>
        public static byte[] EncryptData(byte[] toEncrypt, ref byte[] key, bool useNewKey)
        {
            // Key handling matches EncryptFile: the array's length sets the key size, and its new
            // random contents must be kept for DecryptData.
            if (useNewKey)
            {
                RNGCryptoServiceProvider secRandom = new RNGCryptoServiceProvider();
                secRandom.GetBytes(key);
            }

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = key;
            rDel.IV = _key1_iv;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);
            return resultArray;
        }


        /// <summary>
        /// 使用128位AES算法解密数组
        /// </summary>
        /// <param name="toDecrypt"></param>
        /// <returns></returns>
        public static byte[] DecryptData(byte[] toDecrypt, byte[] key)
        {

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = key;
            rDel.IV = _key1_iv;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            // toDecrypt must be a whole number of 16-byte blocks, as produced by EncryptData with
            // the same key.
            byte[] resultArray = cTransform.TransformFinalBlock(toDecrypt, 0, toDecrypt.Length);
            return resultArray;
        }


        #region "产生随机密码"
        /// <summary>
        /// Builds the password one character at a time. Each step draws 4 random bytes, reads them
        /// as a uint and takes that modulo the charset length to pick an index; for example, 1000 %
        /// 26 = 12 picks the 13th character. An empty PwdChars makes the modulo divide by zero and
        /// throw, and a PwdLength of zero or less returns an empty string.
        /// </summary>
        private static string MakePassword(string PwdChars, int PwdLength)
        {
            string Password = string.Empty;
            int Lenghts = PwdChars.Length;
            int Seek;
            using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < PwdLength; i++)
                {
                    random.GetBytes(buffer);
                    Seek = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)Lenghts);
                    Password = Password + PwdChars[Seek];
                }
            }
            return Password;
        }

        /// <summary>
        /// GetRandomPassword()方法来还糟糕的密码，最少含有12位
        /// </summary>
        /// <returns></returns>
        public static string GetRandomPassword()
        {
            // Most punctuation characters appear three times in this set, so each one is drawn
            // more often than any single letter or digit.
            string pwdchars = "abcdefghijklmnopqrstuvwxyz~!@#$%^&*()_+-={}|[]\\:\";'<>?,./0123456789~!@#$%^&*()_+-={}|[]\\:\";'<>?,." +
              "ABCDEFGHIJKLMNOPQRSTUVWXYZ~!@#$%^&*()_+-={}|[]\\:\";'<>?,.";
            // The length is fixed at 12 characters.
            int pwdlength = 12;
            return MakePassword(pwdchars, pwdlength);
        }
        #endregion


    }
}
