/// <summary>
/// Receives each NotificationType sent by a subject it is registered with.
/// </summary>
public interface Observer
{
    void OnNotify(NotificationType notificationType);
}
