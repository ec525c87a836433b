/*
 * Base for a reader process: the constructor subscribes the subclass's handlers to the
 * Communicator's TagRead and ResponseReceived events, Start sends the process's command, and a
 * handler calls ProcessFinished to raise Finished with the result. Dispose unsubscribes and drops
 * the Communicator; a second call does nothing.
 */
namespace Generic_RFID.Utilities.ReaderProcess
{
    using System;

    public abstract class BaseReaderProcess<TIn, TOut>  : IDisposable
    {
        protected Communicator rfid;

        public delegate void FinishedEventHandler(object sender, TOut data);
        public event FinishedEventHandler Finished;

        public BaseReaderProcess(Communicator rfid)
        {
            this.rfid = rfid;

            rfid.TagRead += TagReadHandler;
            rfid.ResponseReceived += ResponseReceivedHandler;
        }

        public void Dispose()
        {
            if (rfid == null)
                return;
            rfid.TagRead -= TagReadHandler;
            rfid.ResponseReceived -= ResponseReceivedHandler;

            rfid = null;
        }

        public abstract void Start(TIn input);
        public abstract void TagReadHandler(object sender, Generic_RFID.Interfaces.TagReadEventArgs e);
        public abstract void ResponseReceivedHandler(object sender, char[] data);

        protected void ProcessFinished(TOut data)
        {
            Finished?.Invoke(this, data);
        }
    }
}
