/*
 * Carries a server start's outcome to handlers: a result object and an exception, both fixed at
 * construction.
 */
using System;

namespace ClientCategorizer
{
    public class EventArgs_ServerStart : EventArgs
    {
        public Exception Error { get; private set; }
        public Object Result { get; private set; }

        public EventArgs_ServerStart(Object result, Exception error)
        {
            Result = result;
            Error = error;
        }
    }
}
