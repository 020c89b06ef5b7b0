/*
 * Describes a list of stage records for XmlSerializer. XML_Stage gathers repeated STAGE elements
 * into an array, and each XML_CStage fills every field from an attribute of its own STAGE element.
 * All fields are strings, so coordinates and counts need parsing before use, and any absent
 * attribute leaves its field null.
 */
using System.Xml.Serialization;

[System.Serializable]
public class XML_Stage
{
	/// <summary>
	/// No wrapper element is used: each STAGE element sits directly under the root and becomes one
	/// array entry, in document order.
	/// </summary>
	[XmlElement("STAGE")]
	public XML_CStage[] m_Stage;
}

[System.Serializable]
public class XML_CStage
{
	// INFO
	[XmlAttribute("sid")]				public string sid;
	[XmlAttribute("name")]				public string name;
	[XmlAttribute("world_map")]			public string world_map;
	[XmlAttribute("ingame")]			public string ingame;
	[XmlAttribute("landmark_img_en")]	public string landmark_img_en;
	[XmlAttribute("landmark_img_dis")]	public string landmark_img_dis;
	[XmlAttribute("landmark_x")]		public string landmark_x;
	[XmlAttribute("landmark_y")]		public string landmark_y;

	[XmlAttribute("epilogue_message")] 	public string epilogue_message;
	[XmlAttribute("epilogue_image")]   	public string epilogue_image;

	/// <summary>
	/// The objectives come as three fixed, numbered groups of attributes rather than a list.
	/// Reading a fourth would need new fields here.
	/// </summary>
	[XmlAttribute("obj_1_pre")]		public string obj_1_pre;
	[XmlAttribute("obj_1_post")]	public string obj_1_post;
	[XmlAttribute("obj_1_script")]	public string obj_1_script;
	[XmlAttribute("obj_2_pre")]		public string obj_2_pre;
	[XmlAttribute("obj_2_post")]	public string obj_2_post;
	[XmlAttribute("obj_2_script")]	public string obj_2_script;
	[XmlAttribute("obj_3_pre")]		public string obj_3_pre;
	[XmlAttribute("obj_3_post")]	public string obj_3_post;
	[XmlAttribute("obj_3_script")]	public string obj_3_script;

	[XmlAttribute("share_img_src")]			public string share_img_src;
	[XmlAttribute("share_stage_open")]		public string share_stage_open;
	[XmlAttribute("share_stage_complete")]	public string share_stage_complete;
	
	[XmlAttribute("level_count")]	public string level_count;
}
