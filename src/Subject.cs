using System.Collections.Generic;

/// <summary>
/// Keeps a list of observers and tells each of them about a notification.
/// </summary>
public abstract class Subject
{
    private List<Observer> observers = new List<Observer>();

    public void AddObserver(Observer observer)
    {
        observers.Add(observer);
    }

    public void RemoveObserver(Observer observer)
    {
        observers.Remove(observer);
    }

    public void Notify(NotificationType notificationType)
    {
        foreach (Observer observer in observers.ToArray())
        {
            observer.OnNotify(notificationType);
        }
    }
}
