/*
 * Describes a list of box records for XmlSerializer. XML_TBOX gathers repeated TBOX elements into
 * an array, and each box reads its settings from attributes. Each box carries sender data in two
 * shapes: three numbered groups of attributes, and a nested KEYSENDER element whose SENDER
 * children fill XML_CKEYSENDER entries. All values are kept as strings.
 */
using System.Xml.Serialization;

[System.Serializable]
public class XML_TBOX
{
	[XmlElement("TBOX")]
	public XML_CTBOX[] m_TBox;
}

[System.Serializable]
public class XML_CTBOX
{
	[XmlAttribute("tid")]                   public string tid;
	[XmlAttribute("level_requirement")]     public string level_requirement;
	[XmlAttribute("key_requirement")]       public string key_requirement;
	[XmlAttribute("key_price")]             public string key_price;
	[XmlAttribute("level_zone")]            public string level_zone;
	[XmlAttribute("map_x")]                 public string map_x;
	[XmlAttribute("map_y")]                 public string map_y;
	[XmlAttribute("key_waiting_time")]      public string key_waiting_time;
	[XmlAttribute("opened")]                public string opened;
	[XmlAttribute("free_key_waiting_time")] public string free_key_waiting_time;

	/// <summary>
	/// The uid, name and image attributes that share a number form one group. The three slots are
	/// fixed in count and are read separately from the nested sender list.
	/// </summary>
	[XmlAttribute("senduid_1")]				        public string senduid_1;
	[XmlAttribute("senduid_2")]				        public string senduid_2;
	[XmlAttribute("senduid_3")]				        public string senduid_3;
	[XmlAttribute("senduid_1_fb_fname")]	        public string senduid_1_fb_fname;
	[XmlAttribute("senduid_2_fb_fname")]			public string senduid_2_fb_fname;
	[XmlAttribute("senduid_3_fb_fname")]	        public string senduid_3_fb_fname;
	[XmlAttribute("senduid_1_fb_imgsrc")]			public string senduid_1_fb_imgsrc;
	[XmlAttribute("senduid_2_fb_imgsrc")]	        public string senduid_2_fb_imgsrc;
	[XmlAttribute("senduid_3_fb_imgsrc")]	        public string senduid_3_fb_imgsrc;
	
	/// <summary>
	/// This is a single nested element, not a repeated one. If it is absent, the field stays null.
	/// </summary>
	[XmlElement("KEYSENDER")]
	public XML_KEYSENDER m_KeySenderInfo;


}

[System.Serializable]
public class XML_KEYSENDER
{
	[XmlElement("SENDER")]
	public XML_CKEYSENDER[] m_KeySender;

}


[System.Serializable]
public class XML_CKEYSENDER
{
	[XmlAttribute("uid")]			public string uid;
	[XmlAttribute("fb_fname")]		public string fb_fname;
	[XmlAttribute("fb_imgsrc")]		public string fb_imgsrc;
}
