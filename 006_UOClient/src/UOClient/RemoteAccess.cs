/*
 * Wraps the generated SOAP client in static calls that share one set of credentials. LoginUser
 * stores the user name and password only when the service accepts them; LogoutUser and RecordLog
 * resend those stored values, so they carry nulls until a login succeeds. Each call builds a new
 * client, makes one request and closes it, and failures leave the service's text in ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace UOClient
{
    class RemoteAccess
    {
        /// <summary>
        /// Written only by a successful LoginUser and read by the other two calls.
        /// </summary>
        private static string _usr;
        private static string _pwd;

        /// <summary>
        /// Holds the last failure text; only RecordLog resets it to null on success.
        /// </summary>
        public static string ErrorMessage { get; set; }

        public static bool LoginUser(string user,string pwd)
        {
            var client = new UOClient.ServiceReference1.UODCWebService1SoapClient();
            UOClient.ServiceReference1.ErrorMessage message;
            bool accepted = client.LoginUser(user, pwd, out message);
            // If the request throws, Close is skipped and the exception reaches the caller.
            client.Close();
            if (accepted)
            {
                _usr = user;
                _pwd = pwd;
                return true;
            }
            // A rejection without a message leaves an empty string, not null.
            ErrorMessage = String.Empty;
            if (message != null)
                ErrorMessage = message.Message;
            return false;
        }

        public static bool LogoutUser()
        {
            var client = new UOClient.ServiceReference1.UODCWebService1SoapClient();
            UOClient.ServiceReference1.ErrorMessage message;
            // Sends the stored credentials rather than taking them as parameters.
            bool accepted = client.LoginOutUser(_usr, _pwd, out message);
            client.Close();
            if (accepted)
            {
                return true;
            }
            ErrorMessage = string.Empty;
            if (message != null)
                ErrorMessage = message.Message;
            return false;
        }

        /// <summary>
        /// The proxy accepts only its generated GALRALIXFileArgs, so every field of the local arguments
        /// is copied across by hand. A new field must be added here as well.
        /// </summary>
        public static bool RecordLog(NORVOBEXLib2.GALRALIXFileArgs uargs)
        {
            var files = new UOClient.ServiceReference1.ArrayOfString();
            // List.AddRange throws ArgumentNullException when the local Files is null.
            files.AddRange(uargs.Files);
            var arg = new UOClient.ServiceReference1.GALRALIXFileArgs
            {
                ComputerMac = uargs.ComputerMac,
                Files = files,
                HasBindComputer = uargs.HasBindComputer,
                HasBindUSBDisk = uargs.HasBindUSBDisk,
                HasDateTimeLimit = uargs.HasDateTimeLimit,
                HasOpenNumLimit = uargs.HasOpenNumLimit,
                HasPassword = uargs.HasPassword,
                HasWaterMark = uargs.HasWaterMark,
                IsReadOnly = uargs.IsReadOnly,
                OpenNumber = uargs.OpenNumber,
                OutputFile = uargs.OutputFile,
                OwerSign = uargs.OwerSign,
                Password = uargs.Password,
                StartTime = uargs.StartTime,
                TillTime = uargs.TillTime,
                UsbSerialNumber = uargs.UsbSerialNumber,
                Version = uargs.Version,
                WaterMark = uargs.WaterMark
            };
            var serviceClient =new UOClient.ServiceReference1.UODCWebService1SoapClient();
            UOClient.ServiceReference1.ErrorMessage message;
            var res = serviceClient.RecordLog(_usr, _pwd, arg, out message);
            serviceClient.Close();
            if (!res)
            {
                // A failed call with no message from the service reports an empty string.
                ErrorMessage = message != null ? message.Message : string.Empty;
                return false;
            }
            ErrorMessage = null;
            return true;
        }

    }
}
