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
public partial class PDFreactorWebserviceFontData {
    
    private bool boldField;
    
    private string familyField;
    
    private bool italicField;
    
    private string sourceField;

    /// <remarks/>
    public bool bold {
        get {
            return this.boldField;
        }
        set {
            this.boldField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string family {
        get {
            return this.familyField;
        }
        set {
            this.familyField = value;
        }
    }

    /// <remarks/>
    public bool italic {
        get {
            return this.italicField;
        }
        set {
            this.italicField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string source {
        get {
            return this.sourceField;
        }
        set {
            this.sourceField = value;
        }
    }
}

#pragma warning restore 1591
