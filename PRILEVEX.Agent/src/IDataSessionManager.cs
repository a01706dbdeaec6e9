namespace PRILEVEX.Agent
{
    /// <summary>
    /// Hands out a new session on each call; the caller disposes it.
    /// </summary>
    public interface IDataSessionManager
    {
        IDataSession GetSession();
    }
}
