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
[System.Xml.Serialization.SoapIncludeAttribute(typeof(PDFreactorWebserviceStyleSheetData))]
[System.Xml.Serialization.SoapIncludeAttribute(typeof(PDFreactorWebserviceScriptData))]
[System.SerializableAttribute()]
public partial class PDFreactorWebserviceXsltStyleSheetData {
    
    private string uRIField;
    
    private string contentField;

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string URI {
        get {
            return this.uRIField;
        }
        set {
            this.uRIField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string content {
        get {
            return this.contentField;
        }
        set {
            this.contentField = value;
        }
    }
}

#pragma warning restore 1591
