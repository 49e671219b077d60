/*
 * Serializable save record. Play time is written to XML as a Duration string, not as a TimeSpan.
 */
using System;

namespace NextWar
{
    [Serializable]
    public class SaveGame
    {
        public CampaignState CampaignState { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan PlayTime { get; set; }
        [System.Xml.Serialization.XmlElement("Duration")]
        public string XmlPlayTime { get { return PlayTime.ToString(); } set { PlayTime = TimeSpan.Parse(value); } }
        public DateTime Timestamp { get; set; }
        public string LastMission { get; set; }
    }
}
