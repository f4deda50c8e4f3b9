/*
 * Keeps receiver names and the program's registration state in a local SQLite file beside the
 * executable, and checks registration codes against this machine's MAC addresses. Open must be
 * called first: it builds the connection and, when the file is missing, creates it with a Receiver
 * table (MAC to display name) and a Program key/value table. Each data method then opens and
 * closes that one connection around its own statements. In Program, the row named 'pc' holds the
 * encrypted code written by WritePCValue or ChangeToFormal, and the row named 'submit' holds the
 * registration web site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data.SQLite;
using System.IO;
using System.Xml;

using util;

namespace UOClient
{
    /// <summary>
    /// Common base for registration-code failures, so callers can catch every code error with one
    /// clause while the subclasses tell an expired code from a malformed one.
    /// </summary>
    class PollCodeException : Exception
    {
        public PollCodeException()
            : base()
        { }
    }

    class PollCodeTimeOut : PollCodeException
    {
        public PollCodeTimeOut()
            : base()
        { }
    }

    class PollCodeFormatError : PollCodeException
    {
        public PollCodeFormatError()
            : base()
        { }
    }

    class PollCodeEmpty : PollCodeException
    {
        public PollCodeEmpty()
            : base()
        { }
    }

    class ReciverControl
    {
        /// <summary>
        /// One database file per install directory, shared by every instance.
        /// </summary>
        static private readonly string _conifgFile = Path.Combine(ProgramHelper.ProgramDirectory, "user.db");

        private SQLiteConnection conn;
        private XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// Text whose MD5 string marks the stored code as being in the formal state.
        /// </summary>
        private string _formalStr = "formal";

        public ReciverControl()
        {
        }

        public void Open()
        {
            SQLiteConnectionStringBuilder conn_str = new SQLiteConnectionStringBuilder();
            conn_str.DataSource = _conifgFile;

            string connString = conn_str.ToString();
            conn = new SQLiteConnection(connString);

            // Schema setup runs only when the file did not exist. An existing file is used as is,
            // so a file without these tables makes later queries fail.
            if (!File.Exists(_conifgFile))
            {
                SQLiteConnection.CreateFile(_conifgFile);
                conn.Open();

                const string sqlCreateTbl = 
        "CREATE TABLE [Receiver] ([MAC] NVARCHAR(30)  NULL PRIMARY KEY," +
        "[Name] NVARCHAR(100)  NULL);" +
        "CREATE TABLE [Program] ([Name] NVARCHAR(30) NOT NULL PRIMARY KEY, " +
        "[Value] NVARCHAR(300) NOT NULL);";

                SQLiteCommand cmd = new SQLiteCommand(sqlCreateTbl, conn);
                cmd.ExecuteNonQuery();
                conn.Close();

            }
        }

        /// <summary>
        /// Returns true when the decrypted 'pc' value starts with the MD5 string of _formalStr, as
        /// ChangeToFormal writes it. A missing row, a failed decryption or any other error gives
        /// false rather than an exception.
        /// </summary>
        internal bool IsChangedToFormal()
        {
            string pollCode = EncryptHelper.GetMD5StrOfString(this._formalStr);

            string sqlSelect = "select Value from [Program] where Name='pc';";
            try
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand(sqlSelect, conn);
                string value = cmd.ExecuteScalar().ToString();

                value = EncryptHelper.Decrypt(value);
                return value.StartsWith(pollCode);
            }
            catch(Exception)
            {
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        internal void ChangeToFormal()
        {
            string pollCode = EncryptHelper.GetMD5StrOfString(this._formalStr);
            // The current time follows the MD5 string, so the stored value differs on each call
            // but still passes the prefix test in IsChangedToFormal.
            pollCode += DateTime.Now.ToString();
            pollCode = EncryptHelper.Encrypt(pollCode);
            
            string sqlSelect = "select count(*) from [Program] where Name='pc';";
            conn.Open();
            SQLiteCommand cmd = new SQLiteCommand(sqlSelect, conn);
            // Counting first and then inserting or updating keeps a single 'pc' row. Name is the
            // primary key, so a plain insert would fail once the row exists.
            int cnt = int.Parse(cmd.ExecuteScalar().ToString());

            if (cnt == 0)
                sqlSelect = @"insert into [Program] values('pc', @value);";
            else
                sqlSelect = @"update [Program] set Value=@value where Name='pc';";

            cmd = new SQLiteCommand(sqlSelect, conn);
            cmd.Parameters.AddWithValue("@value", pollCode);
            cmd.ExecuteNonQuery();
            conn.Close();
        }

        public Dictionary<string, string> GetReceivers()
        {
            conn.Open();
            Dictionary<string, string> macNames = new Dictionary<string, string>();

            string sqlGetMACNames =
        @"select * from Receiver";
            SQLiteCommand command = new SQLiteCommand(sqlGetMACNames, conn);
            try
            {
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string mac = reader.GetString(0);
                        string name = reader.GetString(1);
                        // Assigning by indexer rather than Add means a repeated MAC overwrites the
                        // earlier entry instead of throwing.
                        macNames[mac] = name;
                    }
                }
            }
            finally
            {
                conn.Close();
            }

            return macNames;
        }

        public void ModifyName(string mac, string name)
        {
            string sqlUpdateUserInfo =
        @"update Receiver set Name=@name where MAC=@mac";

            conn.Open();
            SQLiteCommand command = new SQLiteCommand(sqlUpdateUserInfo, conn);
            command.Parameters.AddWithValue("@name", name);
            command.Parameters.AddWithValue("@mac", mac);
            command.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// A MAC that is already present breaks the primary key and the insert throws; the finally
        /// block still closes the connection.
        /// </summary>
        public void AddUser(string mac, string name)
        {
            try
            {
                string sqlInsert =
            @"insert into Receiver values(@mac,@name)";

                conn.Open();
                SQLiteCommand command = new SQLiteCommand(sqlInsert, conn);
                command.Parameters.AddWithValue("@mac", mac);
                command.Parameters.AddWithValue("@name", name);
                command.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        public void DeleteUser(string mac)
        {
            string sqlDelete =
        @"delete from [Receiver] where MAC=@mac";

            conn.Open();
            SQLiteCommand command = new SQLiteCommand(sqlDelete, conn);
            command.Parameters.AddWithValue("@mac", mac);
            command.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// Checks the stored 'pc' code with the same rules as a newly entered one. A missing row
        /// makes ExecuteScalar return null, whose ToString throws. That, like any database error,
        /// comes out as PollCodeFormatError.
        /// </summary>
        public bool VerifyUser()
        {
            string sqlSelect = "select Value from [Program] where Name='pc';";
            try
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand(sqlSelect, conn);
                string value = cmd.ExecuteScalar().ToString();
                VerifyPollCode(value);
            }
            catch (PollCodeException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new PollCodeFormatError();
            }

            return true;
        }

        public void WritePCValue(string value)
        {
            // Validation comes first, so an invalid or expired code throws before the database is
            // opened and nothing is stored.
            VerifyPollCode(value);
            
            string sqlSelect = "select count(*) from [Program] where Name='pc';";
            conn.Open();
            SQLiteCommand cmd = new SQLiteCommand(sqlSelect, conn);
            int cnt = int.Parse(cmd.ExecuteScalar().ToString());

            if (cnt == 0)
                sqlSelect = @"insert into [Program] values('pc', @value);";
            else
                sqlSelect = @"update [Program] set Value=@value where Name='pc';";

            cmd = new SQLiteCommand(sqlSelect, conn);
            cmd.Parameters.AddWithValue("@value", value);
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        
        /// <summary>
        /// A decrypted code is 32 characters, compared case-insensitively with the MD5 string of
        /// each local MAC address, followed by date text. The code counts as malformed when no MAC
        /// matches or any step fails. It counts as expired once local time passes 23:59:59 on that
        /// date, so a code dated the 5th of a month stays valid through the end of the 5th.
        /// </summary>
        private void VerifyPollCode(string pcode)
        {
            string decodePollCode;
            string md5Mac;
            string strDate;
            int foundIndex;

            try
            {
                decodePollCode = EncryptHelper.Decrypt(pcode);
                md5Mac = decodePollCode.Substring(0, 32);
                strDate = decodePollCode.Substring(32);

                string[] macs = NetworkHelper.GetMacAddresses();

                foundIndex = macs.Count(mac => EncryptHelper.GetMD5StrOfString(mac).Equals(md5Mac, StringComparison.CurrentCultureIgnoreCase));
                if (foundIndex == 0)
                    throw new PollCodeFormatError();

                DateTime codeTime = DateTime.Parse(strDate);
                DateTime the24Hour = new DateTime(codeTime.Year, codeTime.Month,
                    codeTime.Day, 23, 59, 59);
                if (DateTime.Now.Ticks > the24Hour.Ticks)
                    throw new PollCodeTimeOut();
            }
            catch(PollCodeException)
            {
                // Code errors raised above are rethrown unchanged, so the general catch below does
                // not turn a timeout into a format error.
                throw;
            }
            catch
            {
                throw new PollCodeFormatError();
            }
        }

        /// <summary>
        /// Encrypts the first address from NetworkHelper.GetMacAddresses as the machine serial, or
        /// returns an empty string when there is none. VerifyPollCode checks codes against the MD5
        /// of every address in that same list.
        /// </summary>
        static internal string GetMachineSN()
        {
            string[] macs = NetworkHelper.GetMacAddresses();
            if (macs.Length == 0)
                return string.Empty;
            return EncryptHelper.Encrypt(macs[0]);
        }

        /// <summary>
        /// Returns the 'submit' value, or null when that row is absent.
        /// </summary>
        public string GetSumbitWebSite()
        {
            string webSite = null;
            conn.Open();
            string sqlGetMACNames = string.Format(@"select Value from Program where Name='submit'");
            SQLiteCommand command = new SQLiteCommand(sqlGetMACNames, conn);
            object val = command.ExecuteScalar();
            if (val != null)
              webSite = val.ToString();
            conn.Close();

            return webSite;
        }

        /// <summary>
        /// Only closes the connection; each write above is already committed by its own statement.
        /// </summary>
        public void Save()
        {
            conn.Close();
        }
    }
}
