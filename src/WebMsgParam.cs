/// <summary>
/// Fixed byte lengths and counts for the web and game-server messages. Several match buffer sizes
/// declared on the message classes: 34 for caName, 16 for caVerify, 4 for the version and IP bytes,
/// and 512 for the website buffer.
/// </summary>
[System.Serializable]
public class WebMsgParam 
{
	public const int MAX_USER_NAME_LEN					= 34;
    public const int MAX_TOP_LIST_CNT					= 30;
    public const int MAX_CAR_COUNT						= 8;
    public const int MAX_IMEI_CODE_LENGTH				= 32;
    public const int MAX_EMPTY_LENGTH					= 20;
    public const int MAX_DEVICE_NAME_LENGTH				= 66;
    public const int MAX_ITEM_COUNT						= 4;
    public const int MAX_AWARD_DES_LEN					= 32;
    public const int MAX_LC_INFO_LEN					= 256;
    public const int MAX_RANK_INFO						= 256;
    public const int MAX_MD5_LEN						= 16;
    public const int MAX_VERSION_LENGTH					= 4;
    public const int MAX_IP_LENGTH						= 4;
    public const int MAX_FIRST_GAME_COUNT				= 4;
    public const int MAX_WEB_SITE_LENGTH				= 512;
    public const int MAX_ACTION_EMPTY					= 30;
    
    public const int SWITCH_COUNT						= 50;
    
    public const int CHEST_NUMBER_LENGTH				= 52;
    public const int CHEST_KEY_LENGTH					= 52;
    
    public const int CLIENT_SWITCH_RESERVE_LEN			= 296;
    
    /// <summary>
    /// Title, message and link lengths for promote messages. The link length equals
    /// MAX_WEB_SITE_LENGTH.
    /// </summary>
    public const int PROMOTE_TITLE_LEN					= 50;
    public const int PROMOTE_MSG_LEN					= 256;
    public const int PROMOTE_LINK_LEN					= 512;
    
    public const int UPLOAD_IAP_EMPTY					= 59;
}
