/*
 * Hosts the cataloger as a Windows service. The constructor makes sure the service's event source
 * is registered under its own log, builds the Cataloger and hands it the service name and event
 * log. OnStart starts the worker, and OnStop only sets its IsStopped flag. Startup failures are
 * logged and end in Stop.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Text;
using System.Diagnostics;

namespace Welbeza.Services.WindowsService.CatalogerService
{
    public partial class CatalogerService : ServiceBase
    {
        #region private member variables
        private Cataloger CatalogerObj;
        private EventLog EventLogObj;
        private StringBuilder ErrorMessage;

        string strLogType;
        string strMachine;
        string strSource;
        string LogName;
        #endregion private member variables

        #region constructor
        public CatalogerService()
        {
            try
            {
                ErrorMessage = new StringBuilder();
                // Must run before strSource is read, since it sets ServiceName.
                InitializeComponent();

                // Define source for log entry     
                //to show service name as source instead of application in the event log       
                strLogType = "GARRETRA MOM";
                strMachine = ".";
                strSource = ServiceName;
                
                // The source name is the service name, so entries show the service rather than a
                // generic application as their source.
                if (EventLog.SourceExists(strSource))
                {
                    LogName = EventLog.LogNameFromSourceName(strSource, strMachine);
                    // A source registered under another log is moved to GARRETRA MOM so that
                    // entries appear there. Creating or deleting a source requires administrative
                    // rights.
                    if (String.Compare(LogName, strLogType, true) != 0)
                    {
                        EventLog.DeleteEventSource(strSource);
                        EventLog.CreateEventSource(strSource, strLogType);
                    }

                }
                else
                {
                   // Creating an event source requires administrative rights; a failure here goes
                   // to the catch below.
                   EventLog.CreateEventSource(strSource, strLogType);
                }

                // Create log     
                EventLogObj = new EventLog(strLogType, strMachine, strSource);

                // ServiceName and EventLogObj are set before OnStart calls Start, which needs
                // both.
                CatalogerObj = new Cataloger();
                CatalogerObj.ServiceName = this.ServiceName;
                CatalogerObj.EventLogObj = EventLogObj;
                
            }
            catch (Exception Exp)
            {
                ErrorMessage.Remove(0, ErrorMessage.Length);
                ErrorMessage.AppendFormat("Exception thrown by Cataloger service. Message : {0}."
                                         , Exp.Message);
                // When the failure happened before the event log was created, the message goes to
                // Trace instead.
                if (EventLogObj != null)
                    EventLogObj.WriteEntry(ErrorMessage.ToString(), EventLogEntryType.Error);
                else
                    Trace.TraceError(ErrorMessage.ToString());

                Stop();
            }
        }
        #endregion constructor
        
        #region methods
        protected override void OnStart(string[] args)
        {
            try
            {
                // Returns once the worker thread is started; the queue loop runs on that thread.
                CatalogerObj.Start();
            }
            catch (Exception Exp)
            {
                ErrorMessage.Remove(0, ErrorMessage.Length);
                ErrorMessage.AppendFormat("Exception thrown by cataloger service. Message : {0}."
                                         , Exp.Message);
                EventLogObj.WriteEntry(ErrorMessage.ToString(), EventLogEntryType.Error);

                Stop();
            }
        }

        protected override void OnStop()
        {           
            // The worker notices the flag only after its current queue wait and job run, which can
            // take up to the configured wait period.
            CatalogerObj.IsStopped = true;
        }
        #endregion methods
    }
}
