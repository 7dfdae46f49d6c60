/*
 * Same pattern for the Google Play payload: Data runs the Base64 bytes, order table and key
 * through the shared decoder, and the fixed IsPopulated value keeps the null branch unreachable.
 */
using System;

namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayTangle
    {
        private static byte[] data = System.Convert.FromBase64String("R09PR0xFX1BMQVlfUFVCTElDX0tFWV9QTEFDRUhPTERFUg==");
        private static int[] order = new int[] { 4,5,7,4,4,12,12,9,10,12,11,11,13,13,14 };
        private static int key = 137;

        public static readonly bool IsPopulated = true;

        public static byte[] Data()
        {
            if (!IsPopulated) { return null; }
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
