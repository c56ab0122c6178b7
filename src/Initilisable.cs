/// <summary>
/// Declares a single Initialize method for objects that need an explicit setup step.
/// </summary>
public interface Initilisable
{
    void Initialize();
}
