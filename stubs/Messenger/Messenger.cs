// Replaces the Messenger event hub (Broadcast, Cleanup); the game registers no listener, so there is no one to deliver to.
public static class Messenger
{
    public static void Broadcast<T>(string eventType, T arg1)
    {
    }

    public static void Cleanup()
    {
    }
}
