/*
 * Keeps the state for sharing a trophy pickup or a finished episode. init records a trophy type
 * and a body-part string. Private fields hold the share's message, title, description, caption,
 * link and picture, alongside a _didShare flag. The two private message setters pick their case
 * from the stored trophy type, so init has to run before them.
 */
using UnityEngine;

public class SocialShareController {

    /// <summary>
    /// The APP Identifier for Unity Facebook
    /// </summary>
    private const string APP_ID = "";

    /// <summary>
    /// The trophy type
    /// </summary>
    private TrophyType _trophyType;

    /// <summary>
    /// The trophy type is body part
    /// </summary>
    private string _bodyPartStr;

    /// <summary>
    /// Just for indication if the user sucessly shared the article on facebook
    /// </summary>
    private bool _didShare;

    /// <summary>
    /// The message to be shared
    /// </summary>
    private string _message;
    /// <summary>
    /// title of the share
    /// </summary>
    private string _name;
    /// <summary>
    /// description of the share
    /// </summary>
    private string _description;
    /// <summary>
    /// caption of the share
    /// </summary>
    private string _caption;
    /// <summary>
    /// the share url
    /// </summary>
    private string _link;
    /// <summary>
    /// the picture being shared
    /// </summary>
    private string _picture;

    /// <summary>
    /// Initializes a new instance of the <see cref="SocialShareController"/> class.
    /// </summary>
    public SocialShareController()
    {
    }

    /// <summary>
    /// Stores both values on the instance until the next init call overwrites them; a null
    /// bodyPartStr is stored as it is.
    /// </summary>
    public void init(TrophyType type, string bodyPartStr)
    {
        this._trophyType = type;
        this._bodyPartStr = bodyPartStr;
    }


    public void startShare()
    {
    }
    /// <summary>
    /// Sets up the content for trophy pickup view
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="bodyPart">Body part.</param>
    private void setTrophyMessage(TrophyType type, string bodyPart)
    {
        // The case comes from the _trophyType field set by init, not from the type argument. Every
        // TrophyType value, and any other value through default, leaves all the share fields as
        // they were.
        switch (this._trophyType)
        {
            case TrophyType.Head:
                break;
            case TrophyType.Arm:
                break;
            case TrophyType.Body:
                break;
            case TrophyType.Leg:
                break;
            case TrophyType.Soul:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets up the content for episode finished view
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="bodyPart">Body part.</param>
    private void setEpisodeFinishedMessage(TrophyType type, string bodyPart)
    {
        // As in setTrophyMessage, the stored _trophyType decides the branch, so passing a
        // different type here does not change which case runs.
        switch (this._trophyType)
        {
            case TrophyType.Head:
                break;
            case TrophyType.Arm:
                break;
            case TrophyType.Body:
                break;
            case TrophyType.Leg:
                break;
            case TrophyType.Soul:
                break;
            default:
                break;

        }
    }
}
