/*
 * Stores an encoded payload for Unity IAP's security code. Data passes the Base64-decoded bytes,
 * the order table and the key to a shared decoding routine and returns whatever that routine
 * produces. All three fields are static, so every caller shares them.
 */
using System;

namespace UnityEngine.Purchasing.Security
{
    public class AppleStoreKitTestTangle
    {
        /// <summary>
        /// Converted from Base64 once, when the type is first initialized. These bytes are still
        /// encoded and are only usable after Data runs them through the decoder.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("2Ot3p6CnYqjO1WciacPAJgRfI+wLDAMHXHtgfWpEZns+Hj8ACQxaC2gqtqRjPGqi182Vd0cA5sPOKALJ6GDvFOkCZ8IqYcx5B/pFBKF1ezM/UD4ePwAJDFoLDAMHXHtgfWpEZop3R8HPyh0eZQADoSAKxWB1a3AvAwdce2B9akRmez4EPwYJDFoLCRw+Hj8ACQxaCwQDB1x7YH1qRGZ7Pj8FCQckCQ4KCggMDD8CCQYliUeJbKSYlSTMJdffve7aVQI2FGBoJ6YjeulDvh3c8uwQUQJyt1fYr3PrcMumBLzAbQD0u7P41ItRJ+RIAv7iArQ3n2QJy/MC6ppfwp7HtSr7V8ZOqnEGgrUyMsJ/WNfi4NrVeMecC4PuftRFSvwiFpkMWY6pS+F6eFRcb3k4XePwoxZSAxoghQD6hsfYJBI+FZ6PtrDqA8QztAFLbSn1Cya5RoSj+pC/BjesYXTEKV8FFe6G3n15R4n4Ag4GDhkHXHtgfWpEZns/jQ4ENkPEQGHPvFC4mrW2p1JFe6TgYBIcDg7wCwo/DA4O8D8BCQxaEgAOez4ePwAJDFoLBQMHXHtgfWpEZnv4Ag4OBAoPDI0ODg+9D+8z/ufmbTo9PDpVGAI7Pz88PTg+ODo9PDpVwHejUrUxUF8kUyaD0s3YJRjQLbsPP40OBQ2NDg4P1HCfMyN8ANSYKR2M2Yh3YpayUbwF75fB+eXMgWJmlvS8hVqQ4BInt1Al3nyQOkg4tElEnLQF964uMcdu1ivHURB6MdWc1LLP2RJPkVi2N594eV3dp0R/Ybdo5LhPjjKIMn9e3stSgqrTcGVXFdHceR/9/2bjwm2WfvZvhYtHN8uyhFx7YH1qRGZ7PxEYAj0/Pzs/Pj44wGszYo9WPIPFOQklHhSCRsEH8GkO8AsLDA0Niz8ZCQxaEioODvALAyWJR4n4Ag4OBAoPP1A+Hj8ACQxaP40Mez+NDVOvDA0ODQ0ODj8CCQbPSCdE5FXOJAZZI6qlBgx0PT7T5wQ/BgkMWgsJHA1aXD4YPxoJBiWJBQMHXHtgfWpEZns+Hj8ACQxaCwQtPwIJBiWJR4n4Ag4ODgoPDI0OABPgBod3asGO/YJ96AgVYSkd+D2+DVpcPhg/GgkGJYlHifgCDgYOGQfN9OlQHc4NDA4PDqw0PzY/AAkMWhHjJJ4KqDJA");
        /// <summary>
        /// Handed to the decoder unchanged, together with data and key. Nothing else in this class
        /// reads it.
        /// </summary>
        private static int[] order = new int[] { 26, 2, 35, 17, 8, 38, 8, 10, 30, 40, 39, 18, 23, 21, 24, 43, 16, 19, 23, 20, 28, 40, 31, 39, 25, 25, 41, 33, 43, 32, 42, 34, 42, 36, 42, 35, 41, 37, 39, 43, 40, 42, 43, 43, 44 };
        /// <summary>
        /// Integer key given to the decoder on every Data call, without alteration.
        /// </summary>
        private static int key = 15;

        /// <summary>
        /// Fixed at true with no other assignment, so the null return in Data is never reached.
        /// </summary>
        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Runs the decoder on every call, and nothing here caches the result.
        /// </summary>
        public static byte[] Data()
        {
            if (!IsPopulated) { return null; }
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
