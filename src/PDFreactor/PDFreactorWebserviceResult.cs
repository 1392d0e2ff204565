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
public partial class PDFreactorWebserviceResult {
    
    private byte[] pDFField;
    
    private string errorField;
    
    private ExceedingContent[] exceedingContentsField;
    
    private string logField;
    
    private int numberOfPagesField;
    
    private int numberOfPagesPDFField;
    
    private ByteArrayWrapper[] outputArrayField;

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary", IsNullable=true)]
    public byte[] PDF {
        get {
            return this.pDFField;
        }
        set {
            this.pDFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string error {
        get {
            return this.errorField;
        }
        set {
            this.errorField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public ExceedingContent[] exceedingContents {
        get {
            return this.exceedingContentsField;
        }
        set {
            this.exceedingContentsField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string log {
        get {
            return this.logField;
        }
        set {
            this.logField = value;
        }
    }

    /// <remarks/>
    public int numberOfPages {
        get {
            return this.numberOfPagesField;
        }
        set {
            this.numberOfPagesField = value;
        }
    }

    /// <remarks/>
    public int numberOfPagesPDF {
        get {
            return this.numberOfPagesPDFField;
        }
        set {
            this.numberOfPagesPDFField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public ByteArrayWrapper[] outputArray {
        get {
            return this.outputArrayField;
        }
        set {
            this.outputArrayField = value;
        }
    }
}

#pragma warning restore 1591
