/*
 * Keeps request settings and an access token string, and extracts named parameters from the part
 * of the token after '#'.
 */
using UnityEngine;

public class VkontakteSettings : ScriptableObject
{
	private const string	assetPath = "Assets/Resources/VkontakteSettings.asset";
	private VkontakteSettings instance;
	
	public string	apiUrl = "https://api.vk.com/method";
	public string 	oauthUrl = "https://oauth.vk.com/authorize?client_id={0}&v={1}&scope={2}&redirect_uri=http://oauth.vk.com/blank.html&display=page&response_type=token";
	public string	version = "5.63";
	public string	access_token = string.Empty;
	public string 	https = "1";
	public string 	test_mode = "0";
	public int		groupID = 0;
	public int		gamesID = 0;
	
	public string GetTokenEditor ()
	{
        return Get("access_token");
	}

    public string GetUserEditor ()
    {
        return Get("user_id");
    }

    /// <summary>
    /// Returns the value of the first pair whose key equals param, or an empty string; for
    /// "a#access_token=t1&amp;user_id=42" and "user_id" this gives "42".
    /// </summary>
    private string Get (string param)
    {
        if (string.IsNullOrEmpty(access_token))
        {
            return string.Empty;
        }

        // Only the text between the first and second '#' is searched.
        var tokenKeys = access_token.Split('#');
        if (tokenKeys == null || tokenKeys.Length < 2 || string.IsNullOrEmpty(tokenKeys[1]))
        {
            return string.Empty;
        }

        tokenKeys = tokenKeys[1].Split('&');

        var result = string.Empty;

        for (var i = 0; i < tokenKeys.Length; ++i)
        {
            if (string.IsNullOrEmpty(tokenKeys[i]))
            {
                continue;
            }
            // Splitting on '=' keeps only the second piece, so "k=v=w" yields "v"; a pair with an
            // empty value is skipped.
            var keyValue = tokenKeys[i].Split('=');
            if (keyValue == null || keyValue.Length < 2 || string.IsNullOrEmpty(keyValue[1]) || keyValue[0] != param)
            {
                continue;
            }

            result = keyValue[1];
            break;
        }
        return result;
    }
}
