/*
 * Passes each reported Message to the public Handler event, so code written against
 * IProgress<Message> can reach its listeners.
 */
using System;
using UnityEngine;

public sealed class MessageManager : IProgress<Message>
{
    public MessageEvent Handler;

    public MessageManager()
    {
        Handler = new MessageEvent();
    }

    public void Report(Message value)
    {
        Notify(value);
    }

    private void Notify(Message value)
    {
        // Checking and invoking one local copy means a later reassignment of Handler cannot change
        // which event gets invoked.
        MessageEvent handler = Handler;
        if (handler != null)
        {
            // Any exception from the event's invocation is caught and discarded, so Report returns
            // normally to its caller.
            try
            {
                handler.Invoke(value);
            }
            catch
            {
            }
        }
    }
}
