using UnityEngine.Events;

/// <summary>
/// A progress message sent through MessageManager.
/// </summary>
public sealed class Message
{
    public string Text { get; }

    public Message(string text)
    {
        Text = text;
    }
}

/// <summary>
/// The Unity event that UI code listens to for messages.
/// </summary>
public sealed class MessageEvent : UnityEvent<Message>
{
}
