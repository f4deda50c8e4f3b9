using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace UOClient.ServiceReference1
{
    [Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [DataContract(Name = "GALRALIXFileArgs", Namespace = "http://service.example/u-norvobex")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    public class GALRALIXFileArgs : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        private bool HasDateTimeLimitField;

        private DateTime StartTimeField;

        private DateTime TillTimeField;

        private bool HasPasswordField;

        [OptionalField]
        private string PasswordField;

        private bool HasWaterMarkField;

        [OptionalField]
        private string WaterMarkField;

        private bool HasBindComputerField;

        [OptionalField]
        private string ComputerMacField;

        private bool HasBindUSBDiskField;

        [OptionalField]
        private string UsbSerialNumberField;

        private bool HasOpenNumLimitField;

        private int OpenNumberField;

        [OptionalField]
        private string OutputFileField;

        [OptionalField]
        private string OwerSignField;

        private byte VersionField;

        private bool IsReadOnlyField;

        [OptionalField]
        private ArrayOfString FilesField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember(IsRequired = true)]
        public bool HasDateTimeLimit
        {
            get { return this.HasDateTimeLimitField; }
            set
            {
                if (this.HasDateTimeLimitField.Equals(value) != true)
                {
                    this.HasDateTimeLimitField = value;
                    this.RaisePropertyChanged("HasDateTimeLimit");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public DateTime StartTime
        {
            get { return this.StartTimeField; }
            set
            {
                if (this.StartTimeField.Equals(value) != true)
                {
                    this.StartTimeField = value;
                    this.RaisePropertyChanged("StartTime");
                }
            }
        }

        [DataMember(IsRequired = true)]
        public DateTime TillTime
        {
            get { return this.TillTimeField; }
            set
            {
                if (this.TillTimeField.Equals(value) != true)
                {
                    this.TillTimeField = value;
                    this.RaisePropertyChanged("TillTime");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 3)]
        public bool HasPassword
        {
            get { return this.HasPasswordField; }
            set
            {
                if (this.HasPasswordField.Equals(value) != true)
                {
                    this.HasPasswordField = value;
                    this.RaisePropertyChanged("HasPassword");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string Password
        {
            get { return this.PasswordField; }
            set
            {
                if (object.ReferenceEquals(this.PasswordField, value) != true)
                {
                    this.PasswordField = value;
                    this.RaisePropertyChanged("Password");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 5)]
        public bool HasWaterMark
        {
            get { return this.HasWaterMarkField; }
            set
            {
                if (this.HasWaterMarkField.Equals(value) != true)
                {
                    this.HasWaterMarkField = value;
                    this.RaisePropertyChanged("HasWaterMark");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string WaterMark
        {
            get { return this.WaterMarkField; }
            set
            {
                if (object.ReferenceEquals(this.WaterMarkField, value) != true)
                {
                    this.WaterMarkField = value;
                    this.RaisePropertyChanged("WaterMark");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 7)]
        public bool HasBindComputer
        {
            get { return this.HasBindComputerField; }
            set
            {
                if (this.HasBindComputerField.Equals(value) != true)
                {
                    this.HasBindComputerField = value;
                    this.RaisePropertyChanged("HasBindComputer");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string ComputerMac
        {
            get { return this.ComputerMacField; }
            set
            {
                if (object.ReferenceEquals(this.ComputerMacField, value) != true)
                {
                    this.ComputerMacField = value;
                    this.RaisePropertyChanged("ComputerMac");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 9)]
        public bool HasBindUSBDisk
        {
            get { return this.HasBindUSBDiskField; }
            set
            {
                if (this.HasBindUSBDiskField.Equals(value) != true)
                {
                    this.HasBindUSBDiskField = value;
                    this.RaisePropertyChanged("HasBindUSBDisk");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string UsbSerialNumber
        {
            get { return this.UsbSerialNumberField; }
            set
            {
                if (object.ReferenceEquals(this.UsbSerialNumberField, value) != true)
                {
                    this.UsbSerialNumberField = value;
                    this.RaisePropertyChanged("UsbSerialNumber");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 11)]
        public bool HasOpenNumLimit
        {
            get { return this.HasOpenNumLimitField; }
            set
            {
                if (this.HasOpenNumLimitField.Equals(value) != true)
                {
                    this.HasOpenNumLimitField = value;
                    this.RaisePropertyChanged("HasOpenNumLimit");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 12)]
        public int OpenNumber
        {
            get { return this.OpenNumberField; }
            set
            {
                if (this.OpenNumberField.Equals(value) != true)
                {
                    this.OpenNumberField = value;
                    this.RaisePropertyChanged("OpenNumber");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 13)]
        public string OutputFile
        {
            get { return this.OutputFileField; }
            set
            {
                if (object.ReferenceEquals(this.OutputFileField, value) != true)
                {
                    this.OutputFileField = value;
                    this.RaisePropertyChanged("OutputFile");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 14)]
        public string OwerSign
        {
            get { return this.OwerSignField; }
            set
            {
                if (object.ReferenceEquals(this.OwerSignField, value) != true)
                {
                    this.OwerSignField = value;
                    this.RaisePropertyChanged("OwerSign");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 15)]
        public byte Version
        {
            get { return this.VersionField; }
            set
            {
                if (this.VersionField.Equals(value) != true)
                {
                    this.VersionField = value;
                    this.RaisePropertyChanged("Version");
                }
            }
        }

        [DataMember(IsRequired = true, Order = 16)]
        public bool IsReadOnly
        {
            get { return this.IsReadOnlyField; }
            set
            {
                if (this.IsReadOnlyField.Equals(value) != true)
                {
                    this.IsReadOnlyField = value;
                    this.RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 17)]
        public ArrayOfString Files
        {
            get { return this.FilesField; }
            set
            {
                if (object.ReferenceEquals(this.FilesField, value) != true)
                {
                    this.FilesField = value;
                    this.RaisePropertyChanged("Files");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [CollectionDataContract(Name = "ArrayOfString", Namespace = "http://service.example/u-norvobex", ItemName = "string")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    public class ArrayOfString : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    public class LoginUserRequest
    {
        [MessageBodyMember(Name = "LoginUser", Namespace = "http://service.example/u-norvobex", Order = 0)]
        public LoginUserRequestBody Body;

        public LoginUserRequest()
        {
        }

        public LoginUserRequest(LoginUserRequestBody Body)
        {
            this.Body = Body;
        }
    }

    [DataContract(Namespace = "http://service.example/u-norvobex")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class LoginUserRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string pwd;

        public LoginUserRequestBody()
        {
        }

        public LoginUserRequestBody(string userName, string pwd)
        {
            this.userName = userName;
            this.pwd = pwd;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class LoginUserResponse
    {
        [MessageBodyMember(Name = "LoginUserResponse", Namespace = "http://service.example/u-norvobex", Order = 0)]
        public LoginUserResponseBody Body;

        public LoginUserResponse()
        {
        }

        public LoginUserResponse(LoginUserResponseBody Body)
        {
            this.Body = Body;
        }
    }

    [DataContract(Namespace = "http://service.example/u-norvobex")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class LoginUserResponseBody
    {
        [DataMember(Order = 0)]
        public bool LoginUserResult;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public ErrorMessage message;

        public LoginUserResponseBody()
        {
        }

        public LoginUserResponseBody(bool LoginUserResult, ErrorMessage message)
        {
            this.LoginUserResult = LoginUserResult;
            this.message = message;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    public class LoginOutUserRequest
    {
        [MessageBodyMember(Name = "LoginOutUser", Namespace = "http://service.example/u-norvobex", Order = 0)]
        public LoginOutUserRequestBody Body;

        public LoginOutUserRequest()
        {
        }

        public LoginOutUserRequest(LoginOutUserRequestBody Body)
        {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [DataContract(Namespace = "http://service.example/u-norvobex")]
    public class LoginOutUserRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string userName;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string pwd;

        public LoginOutUserRequestBody()
        {
        }

        public LoginOutUserRequestBody(string userName, string pwd)
        {
            this.userName = userName;
            this.pwd = pwd;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class LoginOutUserResponse
    {
        [MessageBodyMember(Name = "LoginOutUserResponse", Namespace = "http://service.example/u-norvobex", Order = 0)]
        public LoginOutUserResponseBody Body;

        public LoginOutUserResponse()
        {
        }

        public LoginOutUserResponse(LoginOutUserResponseBody Body)
        {
            this.Body = Body;
        }
    }

    [DataContract(Namespace = "http://service.example/u-norvobex")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class LoginOutUserResponseBody
    {
        [DataMember(Order = 0)]
        public bool LoginOutUserResult;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public ErrorMessage message;

        public LoginOutUserResponseBody()
        {
        }

        public LoginOutUserResponseBody(bool LoginOutUserResult, ErrorMessage message)
        {
            this.LoginOutUserResult = LoginOutUserResult;
            this.message = message;
        }
    }

    [MessageContract(IsWrapped = false)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class RecordLogRequest
    {
        [MessageBodyMember(Name = "RecordLog", Namespace = "http://service.example/u-norvobex", Order = 0)]
        public RecordLogRequestBody Body;

        public RecordLogRequest()
        {
        }

        public RecordLogRequest(RecordLogRequestBody Body)
        {
            this.Body = Body;
        }
    }

    [DataContract(Namespace = "http://service.example/u-norvobex")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class RecordLogRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public string usr;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string pwd;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public GALRALIXFileArgs args;

        public RecordLogRequestBody()
        {
        }

        public RecordLogRequestBody(string usr, string pwd, GALRALIXFileArgs args)
        {
            this.usr = usr;
            this.pwd = pwd;
            this.args = args;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    public class RecordLogResponse
    {
        [MessageBodyMember(Name = "RecordLogResponse", Namespace = "http://service.example/u-norvobex", Order = 0)]
        public RecordLogResponseBody Body;

        public RecordLogResponse()
        {
        }

        public RecordLogResponse(RecordLogResponseBody Body)
        {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [DataContract(Namespace = "http://service.example/u-norvobex")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class RecordLogResponseBody
    {
        [DataMember(Order = 0)]
        public bool RecordLogResult;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public ErrorMessage message;

        public RecordLogResponseBody()
        {
        }

        public RecordLogResponseBody(bool RecordLogResult, ErrorMessage message)
        {
            this.RecordLogResult = RecordLogResult;
            this.message = message;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public class UODCWebService1SoapClient : ClientBase<UODCWebService1Soap>, UODCWebService1Soap
    {
        public UODCWebService1SoapClient()
        {
        }

        public UODCWebService1SoapClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public UODCWebService1SoapClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public UODCWebService1SoapClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public UODCWebService1SoapClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        LoginUserResponse UODCWebService1Soap.LoginUser(LoginUserRequest request)
        {
            return base.Channel.LoginUser(request);
        }

        public bool LoginUser(string userName, string pwd, out ErrorMessage message)
        {
            LoginUserRequest inValue = new LoginUserRequest();
            inValue.Body = new LoginUserRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.pwd = pwd;
            LoginUserResponse retVal = ((UODCWebService1Soap)(this)).LoginUser(inValue);
            message = retVal.Body.message;
            return retVal.Body.LoginUserResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        LoginOutUserResponse UODCWebService1Soap.LoginOutUser(LoginOutUserRequest request)
        {
            return base.Channel.LoginOutUser(request);
        }

        public bool LoginOutUser(string userName, string pwd, out ErrorMessage message)
        {
            LoginOutUserRequest inValue = new LoginOutUserRequest();
            inValue.Body = new LoginOutUserRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.pwd = pwd;
            LoginOutUserResponse retVal = ((UODCWebService1Soap)(this)).LoginOutUser(inValue);
            message = retVal.Body.message;
            return retVal.Body.LoginOutUserResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RecordLogResponse UODCWebService1Soap.RecordLog(RecordLogRequest request)
        {
            return base.Channel.RecordLog(request);
        }

        public bool RecordLog(string usr, string pwd, GALRALIXFileArgs args, out ErrorMessage message)
        {
            RecordLogRequest inValue = new RecordLogRequest();
            inValue.Body = new RecordLogRequestBody();
            inValue.Body.usr = usr;
            inValue.Body.pwd = pwd;
            inValue.Body.args = args;
            RecordLogResponse retVal = ((UODCWebService1Soap)(this)).RecordLog(inValue);
            message = retVal.Body.message;
            return retVal.Body.RecordLogResult;
        }
    }
}
