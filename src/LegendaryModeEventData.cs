/*
 * Describes one legendary-mode event: its id, date, name, description, image and video URLs, and
 * text. The id and date are fixed by the constructor, while the text fields have setters.
 */
using System;
using UnityEngine;

[Serializable]
public class LegendaryModeEventData
{
    //EventId,Eventdate,EventName,EventDesc,Img_Url,Vedio_Url,EventText
    [SerializeField] private int mEventId;
    [SerializeField] private string mEventdate;
    public string _DebugDateTime;
    [SerializeField] private string mEventName;
    [SerializeField] private string mEventDesc;
    [SerializeField] private string mImgUrl;
    [SerializeField] private string mVideoUrl;
    [SerializeField] private string mEventText;

    /// <summary>
    /// Private, so outside code builds instances only through the full constructor.
    /// </summary>
    private LegendaryModeEventData()
    {
    }

    public LegendaryModeEventData(int aEventId, string aEventdate, string aEventName, string aEventDesc, string aImgUrl, string aVideoUrl, string aEventText)
    {
        mEventId = aEventId;
        mEventdate = aEventdate;
        mEventName = aEventName;
        mEventDesc = aEventDesc;
        mImgUrl = aImgUrl;
        mVideoUrl = aVideoUrl;
        mEventText = aEventText;
    }

    public int pEventId
    {
        get { return mEventId; }
    }

    /// <summary>
    /// Parses mEventdate on every read with DateTime.Parse, which follows the current culture and
    /// throws when the string is null or not a date.
    /// </summary>
    public DateTime pEventdate
    {
        get { return DateTime.Parse( mEventdate); }
    }

    public string pEventName
    {
        get { return mEventName; }
        set { mEventName = value; }
    }

    public string pEventDesc
    {
        get { return mEventDesc; }
        set { mEventDesc = value; }
    }

    public string pImgUrl
    {
        get { return mImgUrl; }
        set { mImgUrl = value; }
    }

    public string pVideoUrl
    {
        get { return mVideoUrl; }
        set { mVideoUrl = value; }
    }

    public string pEventText
    {
        get { return mEventText; }
        set { mEventText = value; }
    }
}
