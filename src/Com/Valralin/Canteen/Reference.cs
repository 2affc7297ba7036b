namespace Com.Valralin.Canteen
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "MobileClientSoap", Namespace = "http://www.valralin.com/")]
    public class MobileClient : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback ExecuteOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public MobileClient()
        {
            this.Url = "http://service.example/Admin/Api/MobileClient.asmx";
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get { return base.Url; }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                    && !this.useDefaultCredentialsSetExplicitly
                    && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get { return base.UseDefaultCredentials; }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event ExecuteCompletedEventHandler ExecuteCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.valralin.com/Execute", RequestNamespace = "http://www.valralin.com/", ResponseNamespace = "http://www.valralin.com/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Execute(string methodName, string jsonData)
        {
            object[] results = this.Invoke("Execute", new object[] { methodName, jsonData });
            return (string)results[0];
        }

        public void ExecuteAsync(string methodName, string jsonData)
        {
            this.ExecuteAsync(methodName, jsonData, null);
        }

        public void ExecuteAsync(string methodName, string jsonData, object userState)
        {
            if (this.ExecuteOperationCompleted == null)
            {
                this.ExecuteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExecuteOperationCompleted);
            }
            this.InvokeAsync("Execute", new object[] { methodName, jsonData }, this.ExecuteOperationCompleted, userState);
        }

        private void OnExecuteOperationCompleted(object arg)
        {
            if (this.ExecuteCompleted != null)
            {
                var invokeArgs = (System.Web.Services.Protocols.InvokeCompletedEventArgs)arg;
                this.ExecuteCompleted(this, new ExecuteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url == string.Empty)
            {
                return false;
            }
            var wsUri = new System.Uri(url);
            if (wsUri.Port >= 1024 && string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void ExecuteCompletedEventHandler(object sender, ExecuteCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ExecuteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal ExecuteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }
}
