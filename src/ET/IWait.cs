/*
 * Waits report an int Error code, and WaitTypeError lists the codes, 0 meaning success.
 */
namespace ET
{
    public interface IWaitType
    {
        int Error { get; set; }
    }

    public static class WaitTypeError
    {
        public const int Success = 0;
        public const int Destroy = 1;
        public const int Cancel = 2;
        public const int Timeout = 3;
    }
}
