/// <summary>
/// State of the cached yo-yo promo images (yoyoImg_&lt;n&gt;.yoyo in persistentDataPath) that the
/// end screen shows. No yo-yo promotion is configured, so nothing is cached and yoyoLoaded stays
/// false.
/// </summary>
public static class RALVENIXYoYocaching
{
    public static bool yoyoLoaded;
}
