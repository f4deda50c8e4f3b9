namespace UOClient.ServiceReference1 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.tallarix.com/u-norvobex", ConfigurationName="ServiceReference1.UODCWebService1Soap")]
    public interface UODCWebService1Soap {
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.tallarix.com/u-norvobex/LoginUser", ReplyAction="*")]
        UOClient.ServiceReference1.LoginUserResponse LoginUser(UOClient.ServiceReference1.LoginUserRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.tallarix.com/u-norvobex/LoginOutUser", ReplyAction="*")]
        UOClient.ServiceReference1.LoginOutUserResponse LoginOutUser(UOClient.ServiceReference1.LoginOutUserRequest request);
        
        // CODEGEN: Generating message contract since the operation has multiple return values.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.tallarix.com/u-norvobex/RecordLog", ReplyAction="*")]
        UOClient.ServiceReference1.RecordLogResponse RecordLog(UOClient.ServiceReference1.RecordLogRequest request);
    }
}
