/*
 * Holds one record read by XmlSerializer, each field taken from the XML attribute named beside it.
 * Every value stays a string, and an absent attribute leaves its field null.
 */
using System.Xml.Serialization;

[System.Serializable]
public class XML_CRank
{
    [XmlAttribute("hid")]			public string hid;
    [XmlAttribute("uid")]			public string uid;
	[XmlAttribute("gid")]			public string gid;
	[XmlAttribute("best_score")]	public string best_score;
	[XmlAttribute("star_point")]	public string star_point;
	[XmlAttribute("wdate")]			public string wdate;
	[XmlAttribute("try_count")]		public string try_count;
	[XmlAttribute("rank")]			public string rank;


}
