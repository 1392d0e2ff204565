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
public partial class ExceedingContent {
    
    private bool bottomField;
    
    private bool boxField;
    
    private int containerBottomField;
    
    private int containerLeftField;
    
    private int containerRightField;
    
    private int containerTopField;
    
    private string descriptionField;
    
    private int exceedingBoxBottomField;
    
    private int exceedingBoxLeftField;
    
    private int exceedingBoxRightField;
    
    private int exceedingBoxTopField;
    
    private string htmlField;
    
    private bool leftField;
    
    private int pageBottomField;
    
    private int pageLeftField;
    
    private int pageNumberField;
    
    private int pageRightField;
    
    private int pageTopField;
    
    private int[] pathField;
    
    private bool rightField;
    
    private string summaryField;
    
    private bool topField;

    /// <remarks/>
    public bool bottom {
        get {
            return this.bottomField;
        }
        set {
            this.bottomField = value;
        }
    }

    /// <remarks/>
    public bool box {
        get {
            return this.boxField;
        }
        set {
            this.boxField = value;
        }
    }

    /// <remarks/>
    public int containerBottom {
        get {
            return this.containerBottomField;
        }
        set {
            this.containerBottomField = value;
        }
    }

    /// <remarks/>
    public int containerLeft {
        get {
            return this.containerLeftField;
        }
        set {
            this.containerLeftField = value;
        }
    }

    /// <remarks/>
    public int containerRight {
        get {
            return this.containerRightField;
        }
        set {
            this.containerRightField = value;
        }
    }

    /// <remarks/>
    public int containerTop {
        get {
            return this.containerTopField;
        }
        set {
            this.containerTopField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }

    /// <remarks/>
    public int exceedingBoxBottom {
        get {
            return this.exceedingBoxBottomField;
        }
        set {
            this.exceedingBoxBottomField = value;
        }
    }

    /// <remarks/>
    public int exceedingBoxLeft {
        get {
            return this.exceedingBoxLeftField;
        }
        set {
            this.exceedingBoxLeftField = value;
        }
    }

    /// <remarks/>
    public int exceedingBoxRight {
        get {
            return this.exceedingBoxRightField;
        }
        set {
            this.exceedingBoxRightField = value;
        }
    }

    /// <remarks/>
    public int exceedingBoxTop {
        get {
            return this.exceedingBoxTopField;
        }
        set {
            this.exceedingBoxTopField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string html {
        get {
            return this.htmlField;
        }
        set {
            this.htmlField = value;
        }
    }

    /// <remarks/>
    public bool left {
        get {
            return this.leftField;
        }
        set {
            this.leftField = value;
        }
    }

    /// <remarks/>
    public int pageBottom {
        get {
            return this.pageBottomField;
        }
        set {
            this.pageBottomField = value;
        }
    }

    /// <remarks/>
    public int pageLeft {
        get {
            return this.pageLeftField;
        }
        set {
            this.pageLeftField = value;
        }
    }

    /// <remarks/>
    public int pageNumber {
        get {
            return this.pageNumberField;
        }
        set {
            this.pageNumberField = value;
        }
    }

    /// <remarks/>
    public int pageRight {
        get {
            return this.pageRightField;
        }
        set {
            this.pageRightField = value;
        }
    }

    /// <remarks/>
    public int pageTop {
        get {
            return this.pageTopField;
        }
        set {
            this.pageTopField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public int[] path {
        get {
            return this.pathField;
        }
        set {
            this.pathField = value;
        }
    }

    /// <remarks/>
    public bool right {
        get {
            return this.rightField;
        }
        set {
            this.rightField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
    public string summary {
        get {
            return this.summaryField;
        }
        set {
            this.summaryField = value;
        }
    }

    /// <remarks/>
    public bool top {
        get {
            return this.topField;
        }
        set {
            this.topField = value;
        }
    }
}

#pragma warning restore 1591
