#pragma warning disable 1591

namespace pdfreactor
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Each delegate pairs with the event-args class of the same name, so a handler reads a typed
    /// Result and needs no cast of its own.
    /// </summary>
    public delegate void getPDFreactorIdentifierCompletedEventHandler(object sender, getPDFreactorIdentifierCompletedEventArgs e);
    public delegate void renderDocumentFromContentAsArrayCompletedEventHandler(object sender, renderDocumentFromContentAsArrayCompletedEventArgs e);
    public delegate void renderDocumentFromURLCompletedEventHandler(object sender, renderDocumentFromURLCompletedEventArgs e);
    public delegate void renderDocumentFromURLAsArrayCompletedEventHandler(object sender, renderDocumentFromURLAsArrayCompletedEventArgs e);
    public delegate void renderDocumentFromByteArrayCompletedEventHandler(object sender, renderDocumentFromByteArrayCompletedEventArgs e);
    public delegate void renderDocumentFromContentCompletedEventHandler(object sender, renderDocumentFromContentCompletedEventArgs e);
    public delegate void renderDocumentFromByteArrayAsArrayCompletedEventHandler(object sender, renderDocumentFromByteArrayAsArrayCompletedEventArgs e);

    /// <summary>The results of a completed asynchronous call: the first one is the call's return value.</summary>
    public class PDFreactorCompletedEventArgs<T> : AsyncCompletedEventArgs {
        /// <summary>
        /// These are the raw results of the finished call, and only index 0 is ever read, so an
        /// empty array makes Result throw IndexOutOfRangeException.
        /// </summary>
        private readonly object[] results;

        /// <summary>
        /// The constructor is internal, so only this assembly creates these arguments; exception,
        /// cancelled and userState go to AsyncCompletedEventArgs, which Result checks before
        /// reading the results.
        /// </summary>
        internal PDFreactorCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public T Result {
            get {
                // Throws TargetInvocationException wrapping the stored error if there is one, or
                // InvalidOperationException if the call was cancelled, before any cast is tried.
                this.RaiseExceptionIfNecessary();
                // An element of another type fails here with InvalidCastException; a null element
                // comes back as null, because every T used in this file is a reference type.
                return ((T)(this.results[0]));
            }
        }
    }

    public class getPDFreactorIdentifierCompletedEventArgs : PDFreactorCompletedEventArgs<string> {
        internal getPDFreactorIdentifierCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class renderDocumentFromContentAsArrayCompletedEventArgs : PDFreactorCompletedEventArgs<PDFreactorWebserviceResult> {
        internal renderDocumentFromContentAsArrayCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class renderDocumentFromURLCompletedEventArgs : PDFreactorCompletedEventArgs<PDFreactorWebserviceResult> {
        internal renderDocumentFromURLCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class renderDocumentFromURLAsArrayCompletedEventArgs : PDFreactorCompletedEventArgs<PDFreactorWebserviceResult> {
        internal renderDocumentFromURLAsArrayCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class renderDocumentFromByteArrayCompletedEventArgs : PDFreactorCompletedEventArgs<PDFreactorWebserviceResult> {
        internal renderDocumentFromByteArrayCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class renderDocumentFromContentCompletedEventArgs : PDFreactorCompletedEventArgs<PDFreactorWebserviceResult> {
        internal renderDocumentFromContentCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }

    public class renderDocumentFromByteArrayAsArrayCompletedEventArgs : PDFreactorCompletedEventArgs<PDFreactorWebserviceResult> {
        internal renderDocumentFromByteArrayAsArrayCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(results, exception, cancelled, userState) { }
    }
}

#pragma warning restore 1591
