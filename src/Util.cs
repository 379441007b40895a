/// <summary>
/// Returns AndroidChannel.id, which the host and the tests set.
/// </summary>
public class Util
{
    public static string GetChannelId()
    {
        return AndroidChannel.id;
    }
}
