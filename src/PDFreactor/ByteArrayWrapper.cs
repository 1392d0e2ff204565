#pragma warning disable 1591

using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://soapinterop.org/xsd")]
[System.SerializableAttribute()]
public partial class ByteArrayWrapper {
    
    private byte[] byteArrayField;

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary", IsNullable=true)]
    public byte[] byteArray {
        get {
            return this.byteArrayField;
        }
        set {
            this.byteArrayField = value;
        }
    }
}

#pragma warning restore 1591
