using System;
using System.Linq;

namespace Generic_RFID.Utilities
{
    using ReaderProcess;

    /// <summary>
    /// This is a class that helps you start a software trigger. You create a handler like in the following example.
    /// </summary>
    /// <example>
    /// <code>
    /// softwareTrigger.Finished += (s, args) =>
    /// {
    ///     bool tagRead = args.TagRead; //You know if the tag was read or not from the event
    ///     resetEvent.Set();
    /// };
    /// </code>
    /// 
    /// You start it by:
    /// <code language="C#">
    /// softwareTrigger.Start();
    /// resetEvent.WaitOne(); //Wait until its done
    /// </code>
    /// </example>
    public class SoftwareTrigger : BaseReaderProcess<object, SoftwareTriggerResult>
    {
        /// <summary>
        /// Sent moves to Confirmed on a "Q" OK. Confirmed moves to Finished on a tag or a "Q" NO.
        /// Sent moves to Denied on a "Q" NO.
        /// </summary>
        SoftwareTriggerStates CurrentState;

        public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
        public class ErrorEventArgs
        {
            public ErrorReasons Reason { get; set; }

            internal ErrorEventArgs(ErrorReasons reason)
            {
                this.Reason = reason;
            }
        }

        /// <summary>
        /// Raises when the reader rejects a software trigger. 
        /// </summary>
        public event ErrorEventHandler Error;

        public SoftwareTrigger(Communicator rfid) : base(rfid)
        {

        }
    
        public override void TagReadHandler(object sender, Interfaces.TagReadEventArgs e)
        {
            // Tags that arrive before the reader confirms are ignored, and only the first tag
            // after confirmation finishes the trigger.
            if(CurrentState == SoftwareTriggerStates.Confirmed)
            {
                CurrentState = SoftwareTriggerStates.Finished;
                ProcessFinished(new SoftwareTriggerResult(true,e));
            }
        }

        public override void ResponseReceivedHandler(object sender, char[] response)
        {
            // Replies are handled one at a time, so the state checks and changes below are not
            // interleaved.
            lock (this)
            {
                string responseString = new string(response);

                if (responseString.StartsWith(rfid.ConnectedReader.SoftwareTrigger))
                {
                    // Whether a "NO" is a rejection or an empty read depends on the state at the
                    // time.
                    if (responseString.Contains(rfid.ConnectedReader.CommandOk) && CurrentState == SoftwareTriggerStates.Sent)
                    {
                        CurrentState = SoftwareTriggerStates.Confirmed;
                    }
                    else if (responseString.Contains(rfid.ConnectedReader.CommandNotOk) && CurrentState == SoftwareTriggerStates.Confirmed)
                    {
                        CurrentState = SoftwareTriggerStates.Finished;
                        ProcessFinished(new SoftwareTriggerResult(false, null));
                    }
                    else if (responseString.Contains(rfid.ConnectedReader.CommandNotOk) && CurrentState == SoftwareTriggerStates.Sent)
                    {
                        CurrentState = SoftwareTriggerStates.Denied;
                        // The error code is two decimal digits at characters 3-4. For example,
                        // "QNO05" gives reason 5.
                        byte code = byte.Parse(responseString.Substring(3, 2));
                        Error?.Invoke(this, new ErrorEventArgs((ErrorReasons)code));
                    }
                }
            }
        }

        /// <summary>
        /// Triggers the software trigger
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Thrown when the communicator is not connected or when the reader doesn't support
        /// software triggers.
        /// </exception>
        public override void Start(object input = null)
        {
            if (!rfid.IsConnected)
                throw new InvalidOperationException("Communicator must be opened first.");

            if (!rfid.ConnectedReader.SupportsSoftwareTrigger)
                throw new InvalidOperationException("Connected reader must support software triggers.");

            // The state is set before sending so that a fast OK reply is matched. A duration of
            // 0xff is sent as "Qff".
            CurrentState = SoftwareTriggerStates.Sent;
            rfid.DoCommand(rfid.ConnectedReader.StartSoftwareTrigger(0xff));
        }
    }
}
