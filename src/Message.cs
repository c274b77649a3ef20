using UnityEngine.Events;

/// <summary>
/// A progress message sent through MessageManager.
/// </summary>
public sealed class Message
{
}

/// <summary>
/// The Unity event that UI code listens to for messages.
/// </summary>
public sealed class MessageEvent : UnityEvent<Message>
{
}
