/// <summary>
/// IsEnabled is always false, so an ARObjectEnabler given one deactivates its object.
/// </summary>
public class ARInteractor
{
    public bool IsEnabled => false;
}
