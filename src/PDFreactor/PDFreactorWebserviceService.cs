#pragma warning disable 1591

namespace pdfreactor
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PDFreactorSoapBinding", Namespace="http://webservice.pdfreactor.velrilin.com/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ByteArrayWrapper))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ExceedingContent))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PDFreactorWebserviceFontData))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PDFreactorWebserviceAttachmentData))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PDFreactorWebserviceXsltStyleSheetData))]
    public class PDFreactorWebserviceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getPDFreactorIdentifierOperationCompleted;
        
        private System.Threading.SendOrPostCallback renderDocumentFromContentAsArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback renderDocumentFromURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback renderDocumentFromURLAsArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback renderDocumentFromByteArrayOperationCompleted;
        
        private System.Threading.SendOrPostCallback renderDocumentFromContentOperationCompleted;
        
        private System.Threading.SendOrPostCallback renderDocumentFromByteArrayAsArrayOperationCompleted;
        
        public PDFreactorWebserviceService(string url) {
            this.Url = url;
        }
        
        public PDFreactorWebserviceService() {
            this.Url = "http://localhost:9423/pdfreactor/services/PDFreactor";
        }
        
        public event getPDFreactorIdentifierCompletedEventHandler getPDFreactorIdentifierCompleted;
        
        public event renderDocumentFromContentAsArrayCompletedEventHandler renderDocumentFromContentAsArrayCompleted;
        
        public event renderDocumentFromURLCompletedEventHandler renderDocumentFromURLCompleted;
        
        public event renderDocumentFromURLAsArrayCompletedEventHandler renderDocumentFromURLAsArrayCompleted;
        
        public event renderDocumentFromByteArrayCompletedEventHandler renderDocumentFromByteArrayCompleted;
        
        public event renderDocumentFromContentCompletedEventHandler renderDocumentFromContentCompleted;
        
        public event renderDocumentFromByteArrayAsArrayCompletedEventHandler renderDocumentFromByteArrayAsArrayCompleted;

        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPDFreactorIdentifierReturn")]
        public string getPDFreactorIdentifier() {
            object[] results = this.Invoke("getPDFreactorIdentifier", new object[0]);
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BegingetPDFreactorIdentifier(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getPDFreactorIdentifier", new object[0], callback, asyncState);
        }
        
        public string EndgetPDFreactorIdentifier(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        public void getPDFreactorIdentifierAsync() {
            this.getPDFreactorIdentifierAsync(null);
        }
        
        public void getPDFreactorIdentifierAsync(object userState) {
            if ((this.getPDFreactorIdentifierOperationCompleted == null)) {
                this.getPDFreactorIdentifierOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPDFreactorIdentifierOperationCompleted);
            }
            this.InvokeAsync("getPDFreactorIdentifier", new object[0], this.getPDFreactorIdentifierOperationCompleted, userState);
        }
        
        private void OngetPDFreactorIdentifierOperationCompleted(object arg) {
            if ((this.getPDFreactorIdentifierCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPDFreactorIdentifierCompleted(this, new getPDFreactorIdentifierCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("renderDocumentFromContentAsArrayReturn")]
        public PDFreactorWebserviceResult renderDocumentFromContentAsArray(string in0, PDFreactorWebserviceConfiguration in1) {
            object[] results = this.Invoke("renderDocumentFromContentAsArray", new object[] {
                        in0,
                        in1});
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public System.IAsyncResult BeginrenderDocumentFromContentAsArray(string in0, PDFreactorWebserviceConfiguration in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("renderDocumentFromContentAsArray", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        public PDFreactorWebserviceResult EndrenderDocumentFromContentAsArray(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public void renderDocumentFromContentAsArrayAsync(string in0, PDFreactorWebserviceConfiguration in1) {
            this.renderDocumentFromContentAsArrayAsync(in0, in1, null);
        }
        
        public void renderDocumentFromContentAsArrayAsync(string in0, PDFreactorWebserviceConfiguration in1, object userState) {
            if ((this.renderDocumentFromContentAsArrayOperationCompleted == null)) {
                this.renderDocumentFromContentAsArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenderDocumentFromContentAsArrayOperationCompleted);
            }
            this.InvokeAsync("renderDocumentFromContentAsArray", new object[] {
                        in0,
                        in1}, this.renderDocumentFromContentAsArrayOperationCompleted, userState);
        }
        
        private void OnrenderDocumentFromContentAsArrayOperationCompleted(object arg) {
            if ((this.renderDocumentFromContentAsArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renderDocumentFromContentAsArrayCompleted(this, new renderDocumentFromContentAsArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("renderDocumentFromURLReturn")]
        public PDFreactorWebserviceResult renderDocumentFromURL(string in0, PDFreactorWebserviceConfiguration in1) {
            object[] results = this.Invoke("renderDocumentFromURL", new object[] {
                        in0,
                        in1});
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public System.IAsyncResult BeginrenderDocumentFromURL(string in0, PDFreactorWebserviceConfiguration in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("renderDocumentFromURL", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        public PDFreactorWebserviceResult EndrenderDocumentFromURL(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public void renderDocumentFromURLAsync(string in0, PDFreactorWebserviceConfiguration in1) {
            this.renderDocumentFromURLAsync(in0, in1, null);
        }
        
        public void renderDocumentFromURLAsync(string in0, PDFreactorWebserviceConfiguration in1, object userState) {
            if ((this.renderDocumentFromURLOperationCompleted == null)) {
                this.renderDocumentFromURLOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenderDocumentFromURLOperationCompleted);
            }
            this.InvokeAsync("renderDocumentFromURL", new object[] {
                        in0,
                        in1}, this.renderDocumentFromURLOperationCompleted, userState);
        }
        
        private void OnrenderDocumentFromURLOperationCompleted(object arg) {
            if ((this.renderDocumentFromURLCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renderDocumentFromURLCompleted(this, new renderDocumentFromURLCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("renderDocumentFromURLAsArrayReturn")]
        public PDFreactorWebserviceResult renderDocumentFromURLAsArray(string in0, PDFreactorWebserviceConfiguration in1) {
            object[] results = this.Invoke("renderDocumentFromURLAsArray", new object[] {
                        in0,
                        in1});
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public System.IAsyncResult BeginrenderDocumentFromURLAsArray(string in0, PDFreactorWebserviceConfiguration in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("renderDocumentFromURLAsArray", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        public PDFreactorWebserviceResult EndrenderDocumentFromURLAsArray(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public void renderDocumentFromURLAsArrayAsync(string in0, PDFreactorWebserviceConfiguration in1) {
            this.renderDocumentFromURLAsArrayAsync(in0, in1, null);
        }
        
        public void renderDocumentFromURLAsArrayAsync(string in0, PDFreactorWebserviceConfiguration in1, object userState) {
            if ((this.renderDocumentFromURLAsArrayOperationCompleted == null)) {
                this.renderDocumentFromURLAsArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenderDocumentFromURLAsArrayOperationCompleted);
            }
            this.InvokeAsync("renderDocumentFromURLAsArray", new object[] {
                        in0,
                        in1}, this.renderDocumentFromURLAsArrayOperationCompleted, userState);
        }
        
        private void OnrenderDocumentFromURLAsArrayOperationCompleted(object arg) {
            if ((this.renderDocumentFromURLAsArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renderDocumentFromURLAsArrayCompleted(this, new renderDocumentFromURLAsArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("renderDocumentFromByteArrayReturn")]
        public PDFreactorWebserviceResult renderDocumentFromByteArray([System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] in0, PDFreactorWebserviceConfiguration in1) {
            object[] results = this.Invoke("renderDocumentFromByteArray", new object[] {
                        in0,
                        in1});
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public System.IAsyncResult BeginrenderDocumentFromByteArray(byte[] in0, PDFreactorWebserviceConfiguration in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("renderDocumentFromByteArray", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        public PDFreactorWebserviceResult EndrenderDocumentFromByteArray(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public void renderDocumentFromByteArrayAsync(byte[] in0, PDFreactorWebserviceConfiguration in1) {
            this.renderDocumentFromByteArrayAsync(in0, in1, null);
        }
        
        public void renderDocumentFromByteArrayAsync(byte[] in0, PDFreactorWebserviceConfiguration in1, object userState) {
            if ((this.renderDocumentFromByteArrayOperationCompleted == null)) {
                this.renderDocumentFromByteArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenderDocumentFromByteArrayOperationCompleted);
            }
            this.InvokeAsync("renderDocumentFromByteArray", new object[] {
                        in0,
                        in1}, this.renderDocumentFromByteArrayOperationCompleted, userState);
        }
        
        private void OnrenderDocumentFromByteArrayOperationCompleted(object arg) {
            if ((this.renderDocumentFromByteArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renderDocumentFromByteArrayCompleted(this, new renderDocumentFromByteArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("renderDocumentFromContentReturn")]
        public PDFreactorWebserviceResult renderDocumentFromContent(string in0, PDFreactorWebserviceConfiguration in1) {
            object[] results = this.Invoke("renderDocumentFromContent", new object[] {
                        in0,
                        in1});
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public System.IAsyncResult BeginrenderDocumentFromContent(string in0, PDFreactorWebserviceConfiguration in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("renderDocumentFromContent", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        public PDFreactorWebserviceResult EndrenderDocumentFromContent(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public void renderDocumentFromContentAsync(string in0, PDFreactorWebserviceConfiguration in1) {
            this.renderDocumentFromContentAsync(in0, in1, null);
        }
        
        public void renderDocumentFromContentAsync(string in0, PDFreactorWebserviceConfiguration in1, object userState) {
            if ((this.renderDocumentFromContentOperationCompleted == null)) {
                this.renderDocumentFromContentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenderDocumentFromContentOperationCompleted);
            }
            this.InvokeAsync("renderDocumentFromContent", new object[] {
                        in0,
                        in1}, this.renderDocumentFromContentOperationCompleted, userState);
        }
        
        private void OnrenderDocumentFromContentOperationCompleted(object arg) {
            if ((this.renderDocumentFromContentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renderDocumentFromContentCompleted(this, new renderDocumentFromContentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://webservice.pdfreactor.velrilin.com/", ResponseNamespace="http://webservice.pdfreactor.velrilin.com/")]
        [return: System.Xml.Serialization.SoapElementAttribute("renderDocumentFromByteArrayAsArrayReturn")]
        public PDFreactorWebserviceResult renderDocumentFromByteArrayAsArray([System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] in0, PDFreactorWebserviceConfiguration in1) {
            object[] results = this.Invoke("renderDocumentFromByteArrayAsArray", new object[] {
                        in0,
                        in1});
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public System.IAsyncResult BeginrenderDocumentFromByteArrayAsArray(byte[] in0, PDFreactorWebserviceConfiguration in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("renderDocumentFromByteArrayAsArray", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        public PDFreactorWebserviceResult EndrenderDocumentFromByteArrayAsArray(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PDFreactorWebserviceResult)(results[0]));
        }
        
        public void renderDocumentFromByteArrayAsArrayAsync(byte[] in0, PDFreactorWebserviceConfiguration in1) {
            this.renderDocumentFromByteArrayAsArrayAsync(in0, in1, null);
        }
        
        public void renderDocumentFromByteArrayAsArrayAsync(byte[] in0, PDFreactorWebserviceConfiguration in1, object userState) {
            if ((this.renderDocumentFromByteArrayAsArrayOperationCompleted == null)) {
                this.renderDocumentFromByteArrayAsArrayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrenderDocumentFromByteArrayAsArrayOperationCompleted);
            }
            this.InvokeAsync("renderDocumentFromByteArrayAsArray", new object[] {
                        in0,
                        in1}, this.renderDocumentFromByteArrayAsArrayOperationCompleted, userState);
        }
        
        private void OnrenderDocumentFromByteArrayAsArrayOperationCompleted(object arg) {
            if ((this.renderDocumentFromByteArrayAsArrayCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.renderDocumentFromByteArrayAsArrayCompleted(this, new renderDocumentFromByteArrayAsArrayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    #pragma warning restore 1591
}
