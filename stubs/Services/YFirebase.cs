// Stand-in for the real analytics service, not the real one: it does nothing.

/// <summary>
/// Analytics start.
/// </summary>
public class YFirebase
{
    public static void Init()
    {
    }
}
