/*
 * Provides the exception types used when a C++ module fails to load, and a process-wide stack of
 * cleanup callbacks that run when the application domain unloads or the process exits.
 * ModuleLoadExceptionHandlerException carries a second exception alongside the inner one. It keeps
 * that exception across serialization under the key "NestedException" and prints both exceptions
 * in its text. ModuleUninitializer is a single instance created by its static constructor.
 * AddHandler pushes callbacks under a shared lock, and the unload handler walks the stack under
 * the same lock, so registration and the unload run do not interleave.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;

namespace CrtImplementationDetails
{
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception " +
        "that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholders: {0} is the exception type, {1} the message, {2} the inner (primary)
        /// exception text and {3} the nested exception text, each wrapped in start and end marker
        /// lines.
        /// </summary>
        private const string formatString =
        "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n" +
        "--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        private Exception nestedException;

        protected ModuleLoadExceptionHandlerException(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // Reads back the value that GetObjectData stored, so the key must be the same in both
            // places or the read throws during deserialization.
            NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException,
            Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }


        public Exception NestedException
        {
            get { return nestedException; }
            set { nestedException = value; }
        }

        public override string ToString()
        {
            string innerExceptionStr;
            if (InnerException != null)
            {
                innerExceptionStr = InnerException.ToString();
            }
            else
            {
                innerExceptionStr = string.Empty;
            }
            string nestedExceptionStr;
            if (NestedException != null)
            {
                nestedExceptionStr = NestedException.ToString();
            }
            else
            {
                nestedExceptionStr = string.Empty;
            }
            // A missing message or exception shows as an empty section, so all four marker blocks
            // always appear in the text.
            return string.Format(
                formatString,
                GetType(),
                Message == null ? string.Empty : Message,
                innerExceptionStr == null ? string.Empty : innerExceptionStr,
                nestedExceptionStr == null ? string.Empty : nestedExceptionStr
                );
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stored with the declared type Exception, so the serialization constructor above can
            // read it back with the same key and type.
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
    }

    /// <summary>
    /// Callbacks are kept on a Stack, so enumerating it in SingletonDomainUnload runs them
    /// last-registered first.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool hasLock = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // The ref overload sets hasLock only once the lock is actually taken, so the
                // finally block releases the lock only in that case.
                Monitor.Enter(@lock, ref hasLock);
                // Prepares the delegate ahead of time, so running it later from the unload path
                // does not need fresh preparation there.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (hasLock)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock object is created before the instance, since both AddHandler and the unload
            // handler lock on it.
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // The handler is registered both as a domain unload listener and as a process exit listener.
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool hasLock = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref hasLock);

                // Stack enumeration starts at the top, so a handler added later runs before those
                // added earlier; a handler that throws ends the loop, and the finally block still
                // releases the lock.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (hasLock)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }




}
