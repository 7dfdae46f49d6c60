/*
 * Matches the OAuth token response; JsonUtility fills these fields by their exact names.
 */
namespace ET
{
    [System.Serializable]
    public class VerifyGGPay
    {
        public string access_token;
        public int expires_in;
        public string scope;
        public string token_type;
    }
}
