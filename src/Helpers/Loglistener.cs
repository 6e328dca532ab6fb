/*
 * Exposes one shared ILogEventListener instance through the static Instance property. Both
 * LogEvent overloads catch and discard any exception, so a logging call never throws to its
 * caller.
 */
using System;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace PowerSuite.ApplicationBase.Module.Helpers
{
    public class Loglistener : ILogEventListener
    {
        //Implementation of the Singleton Pattern
        private static readonly ILogEventListener listener = new Loglistener();
        
        public static ILogEventListener Instance
        {
            get { return Loglistener.listener; }
        }

        #region ILogEventListener Members

        public void LogEvent(LogEventTypeEnum eventType, string eventSource, string message)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        public void LogEvent(LogEventTypeEnum eventType, string eventSource, string message, string parameters)
        {
            try
            {
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
