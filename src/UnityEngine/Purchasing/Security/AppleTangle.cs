/*
 * Holds the Apple payload for Unity IAP's security code in encoded form. Data converts nothing
 * itself: it passes the Base64-decoded array, the order table and the key to the shared decoder
 * and returns that call's result. IsPopulated guards the call, and because it is fixed at true,
 * callers always reach the decoder.
 */
using System;

namespace UnityEngine.Purchasing.Security
{
    public class AppleTangle
    {
        /// <summary>
        /// Static initializer: Base64 conversion happens once, at type initialization, and a
        /// malformed string would surface as a type initialization failure on first use.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("RsiCRx4Jsly0ByDddLJv+w4VDLUA/lxQJU4ZD0hHLYru0npiHvqMNlFyX1hcXF5bWE9HMS0tKSpjdnYuPtZR7XmukvV1eTYp72ZYadXuGpZ9u7KI7imGVhy4fpOoNCG0vuxOTnk4Nz15OjwrLTA/MDo4LTA2N3kpX1oMRFddT11NcokwHs0vUKetMtQtMD8wOjgtPHk7IHk4NyB5KTgrLT1sekwSTABE6s2ur8XHlgnjmAEJUQdp21hIX1oMRHld21hRadtYXWkrODotMDo8eSotOC08NDw3LSp3afGFJ3tsk3yMgFaPMo37fXpIrvj1MD8wOjgtMDY3eRgsLTE2KzAtIGh2adiaX1FyX1hcXF5bW2nY70PY6nkaGGnbWHtpVF9Qc98R365UWFhY8vooyx4KDJj2dhjqoaK6KZS/+hXWKtg5n0ICUHbL66EdEak5YcdMrF1fSlsMCmhKaUhfWgxdU0pTGCkp7GP0rVZXWctS6HhPdy2MZVSCO09z3xHfrlRYWFxcWWk7aFJpUF9aDHV5OjwrLTA/MDo4LTx5KTY1MDog6GkBtQNda9Ux6tZEhzwqpj4HPOV5Nj95LTE8eS0xPDd5OCkpNTA6OCB5OCoqLDQ8Knk4Ojo8KS04Nzo8aUhfWgxdU0pTGCkpNTx5EDc6d2iAbyaY3gyA/sDgaxuigYwoxyf4C2/AFXQh7rTVwoWqLsKrL4suaRaYadtd4mnbWvr5WltYW1tYW2lUX1DbWFlfUHPfEd+uOj1cWGnYq2lzXyk1PHkLNjYteRoYaUdOVGlvaW1rCzw1MDg3Ojx5Njd5LTEwKnk6PCvMxyNV/R7SAo1PbmqSnVYUl00wiOetKsK3iz1WkiAWbYH7Z6AhpjKRdxn/rh4UJlEHaUZfWgxEel1BaU/SQNCHoBI1rF7ye2lbsUFnoQlQil9pVl9aDERKWFimXVxpWlhYpmlEEIEvxmpNPPguzZB0W1pYWVj621hetSRg2tIKeYphnejmwxZTMqZypVbEZKpyEHFDkaeX7OBXgAdFj5JkkEArrARXjCYGwqt8WuMM1hQEVKhkfz5502ozrlTbloey+nagCjMCPZk6ai6uY151D7KDVnhXg+MqQBbsRtza3ELAZB5uq/DCGdd1jejJS4E3PXk6Njc9MC0wNjcqeTY/eSwqPC4udzgpKTU8dzo2NHY4KSk1PDo47kLkyht9S3OeVkTvFMUHOpES2U47NTx5Ki04Nz04Kz15LTwrNCp5OH9pfV9aDF1SSkQYKSk1PHkaPCstLTE2KzAtIGhPaU1fWgxdWkpUGClPaU1fWgxdWkpUGCkpNTx5CzY2LVxZWttYVllp21hTW9tYWFm9yPBQKTU8eRo8Ky0wPzA6OC0wNjd5GCwmGPHBoIiTP8V9MkiJ+uK9QnOaRhwnRhUyCc8Y0J0tO1JJ2hjeatPY2U1yiTAezS9Qp60y1HcZ/64eFCYjadtYL2lXX1oMRFZYWKZdXVpbWGxraG1pam8DTlRqbGlraWBraG1pam8DaTtoUmlQX1oMXV9KWwwKaEpUX1Bz3xHfrlRYWFxcWVrbWFhZBTU8eRA3Ondof2l9X1oMXVJKRBgpCfPTjIO9pYlQXm7pLCx4");
        /// <summary>
        /// Index table passed as-is to the decoder, together with data and key. It is only read in
        /// Data.
        /// </summary>
        private static int[] order = new int[] { 15, 52, 35, 21, 53, 45, 30, 39, 20, 33, 46, 54, 54, 37, 37, 24, 55, 35, 23, 52, 44, 26, 41, 40, 33, 58, 48, 33, 34, 30, 38, 40, 50, 40, 55, 38, 40, 51, 41, 52, 56, 57, 49, 43, 56, 59, 49, 49, 59, 54, 51, 53, 57, 58, 58, 55, 57, 57, 58, 59, 60 };
        /// <summary>
        /// Integer key used unchanged by Data on every decode.
        /// </summary>
        private static int key = 89;

        /// <summary>
        /// Readonly and set to true, with no static constructor to change it, so the guard below
        /// never returns null.
        /// </summary>
        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Each call decodes again rather than reusing an earlier result, so the decoder's cost is
        /// paid per call.
        /// </summary>
        public static byte[] Data()
        {
            if (!IsPopulated) { return null; }
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
