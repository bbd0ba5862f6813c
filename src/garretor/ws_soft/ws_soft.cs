using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace garretor.ws_soft
{
    [DesignerCategory("code"), WebServiceBinding(Name="softSoap", Namespace="http://tempuri.org/"), GeneratedCode("System.Web.Services", "4.8.3761.0"), DebuggerStepThrough]
    public class SoftService : SoapHttpClientProtocol
    {
        private bool useDefaultCredentialsSetExplicitly;
        private RUCompletedEventHandler RUCompleted;
        private RU2CompletedEventHandler RU2Completed;
        private RCompletedEventHandler RCompleted;
        private R2CompletedEventHandler R2Completed;
        private CCompletedEventHandler CCompleted;
        private LCCompletedEventHandler LCCompleted;
        private LCSCompletedEventHandler LCSCompleted;
        private OffLineCompletedEventHandler OffLineCompleted;
        private MPCompletedEventHandler MPCompleted;
        private FPCompletedEventHandler FPCompleted;
        private CheckVersionCompletedEventHandler CheckVersionCompleted;
        private GTCompletedEventHandler GTCompleted;
        private IPCompletedEventHandler IPCompleted;
        private SendOrPostCallback RUOperationCompleted;
        private SendOrPostCallback RU2OperationCompleted;
        private SendOrPostCallback ROperationCompleted;
        private SendOrPostCallback R2OperationCompleted;
        private SendOrPostCallback COperationCompleted;
        private SendOrPostCallback LCOperationCompleted;
        private SendOrPostCallback LCSOperationCompleted;
        private SendOrPostCallback OffLineOperationCompleted;
        private SendOrPostCallback MPOperationCompleted;
        private SendOrPostCallback FPOperationCompleted;
        private SendOrPostCallback CheckVersionOperationCompleted;
        private SendOrPostCallback GTOperationCompleted;
        private SendOrPostCallback IPOperationCompleted;
    }

    [GeneratedCode("System.Xml", "4.8.3761.0"), DebuggerStepThrough, DesignerCategory("code"), XmlType(Namespace="http://tempuri.org/")]
    [Serializable]
    public class LoginResult
    {
        private string soft_cookieField;
        private string str_lcField;
        private byte[] inst_ccField;
        private string enkeyField;
        private string[] enparsField;
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0"), DebuggerStepThrough, DesignerCategory("code")]
    public class RUCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RUCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void RUCompletedEventHandler(object sender, RUCompletedEventArgs e);

    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public class RU2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RU2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void RU2CompletedEventHandler(object sender, RU2CompletedEventArgs e);

    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public class RCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void RCompletedEventHandler(object sender, RCompletedEventArgs e);

    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public class R2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal R2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void R2CompletedEventHandler(object sender, R2CompletedEventArgs e);

    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public class CCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal CCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void CCompletedEventHandler(object sender, CCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3761.0"), DebuggerStepThrough, DesignerCategory("code")]
    public class LCCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal LCCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void LCCompletedEventHandler(object sender, LCCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3761.0"), DebuggerStepThrough, DesignerCategory("code")]
    public class LCSCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal LCSCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void LCSCompletedEventHandler(object sender, LCSCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3761.0"), DesignerCategory("code"), DebuggerStepThrough]
    public class OffLineCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal OffLineCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void OffLineCompletedEventHandler(object sender, OffLineCompletedEventArgs e);

    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public class MPCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal MPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void MPCompletedEventHandler(object sender, MPCompletedEventArgs e);

    [DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public class FPCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal FPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void FPCompletedEventHandler(object sender, FPCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3761.0"), DesignerCategory("code"), DebuggerStepThrough]
    public class CheckVersionCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal CheckVersionCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void CheckVersionCompletedEventHandler(object sender, CheckVersionCompletedEventArgs e);

    [DebuggerStepThrough, GeneratedCode("System.Web.Services", "4.8.3761.0"), DesignerCategory("code")]
    public class GTCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal GTCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void GTCompletedEventHandler(object sender, GTCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.3761.0"), DebuggerStepThrough, DesignerCategory("code")]
    public class IPCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal IPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }
    }

    [GeneratedCode("System.Web.Services", "4.8.3761.0")]
    public delegate void IPCompletedEventHandler(object sender, IPCompletedEventArgs e);
}
