// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.Obfuscator (receipt validation not available here): decodes nothing.
using System;

namespace UnityEngine.Purchasing.Security
{
    public static class Obfuscator
    {
        public static byte[] DeObfuscate(byte[] data, int[] order, int key) =>
            throw new NotSupportedException("Receipt validation data is not decoded by this stand-in.");
    }
}
